// Stand-in for the Unity engine's player loop, which cannot run here: the host registers the
// scenes, loads them and runs the frames, and this calls the scripts' messages as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<int, Action> builds = new Dictionary<int, Action>();
        static readonly Dictionary<string, int> indices = new Dictionary<string, int>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static object pendingLevel;

        internal const float frameTime = 0.02f;
        internal static int level;
        internal static bool quit;

        /// <summary>Forgets the scenes, objects, saved prefs, time and input, as on a fresh install.</summary>
        internal static void Reset()
        {
            scene.Clear(); builds.Clear(); indices.Clear(); doomed.Clear();
            pendingLevel = null; quit = false;
            PlayerPrefs.prefs.Clear();
            Input.Reset();
            GUI.focusName = null;
            Moga_ControllerManager.connected = Moga_ControllerManager.pro = false;
            Time.time = 0;
            Time.deltaTime = frameTime;
        }

        internal static void Register(int index, string name, Action build)
        {
            builds[index] = build;
            indices[name] = index;
        }

        internal static void Request(object levelIndexOrName) { pendingLevel = levelIndexOrName; }

        /// <summary>Destroys the current scene's objects, builds the scene, then sends Awake.</summary>
        internal static bool Load(object levelIndexOrName)
        {
            int index;
            if (levelIndexOrName is string n ? !indices.TryGetValue(n, out index) : !builds.ContainsKey(index = (int)levelIndexOrName))
            {
                Debug.LogError("Level '" + levelIndexOrName + "' couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            foreach (GameObject g in scene.ToList()) Kill(g);
            doomed.Clear();
            level = index;
            builds[index]();
            foreach (GameObject g in scene.ToList()) if (g.activeInHierarchy) Send(g, "Awake");
            Console.WriteLine("Loaded scene " + index + " \"" + indices.First(p => p.Value == index).Key + "\"");
            return true;
        }

        /// <summary>Takes a prefab's object out of the scene: it gets no messages and is only copied.</summary>
        internal static void Prefab(GameObject g) { scene.Remove(g); }

        /// <summary>
        /// One frame: Start, Update and OnGUI on active, enabled behaviours, then the due destroys and a
        /// requested scene load. Returns whether a scene was loaded.
        /// </summary>
        internal static bool Frame()
        {
            List<Behaviour> all = scene.SelectMany(g => g.components).OfType<Behaviour>().ToList();
            Func<Behaviour, bool> live = b => b && b.enabled && b.gameObject.activeInHierarchy;
            foreach (Behaviour b in all)
            {
                if (live(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in all) if (live(b)) Call(b, "Update");
            foreach (bool repaint in GUI.Pending ? new[] { false, true } : new[] { true })
            {
                GUI.BeginPass(repaint);
                foreach (Behaviour b in all)
                {
                    if (!live(b)) continue;
                    GUI.BeginScript();
                    Call(b, "OnGUI");
                }
            }
            GUI.EndFrame();
            Input.EndFrame();
            foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.Key);
            }
            Time.time += frameTime;
            object next = pendingLevel;
            pendingLevel = null;
            return !quit && next != null && Load(next);
        }

        internal static void Destroy(Object obj, float due) { doomed.Add(new KeyValuePair<Object, float>(obj, due)); }

        static void Kill(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (obj is GameObject g)
            {
                scene.Remove(g);
                if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
                foreach (Component part in g.components) part.destroyed = true;
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            }
        }

        /// <summary>Calls the message on each component of the object that has it, public or private.</summary>
        internal static void Send(GameObject g, string message, params object[] args)
        {
            foreach (Component c in g.components.ToList()) Call(c, message, args);
        }

        static void Call(Component c, string message, params object[] args)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }
}
