// Stand-in for the Unity engine's input, which cannot run here: the host presses keys and sets
// axes, and the scripts read them through these members.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W, Mouse0, Mouse1, Mouse2,
        Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5,
        Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11,
        Joystick1Button12, Joystick1Button13, Joystick1Button14, Joystick1Button15
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The key goes down in the next frame and stays held for that many frames.</summary>
        internal static void Hold(KeyCode key, int frames)
        {
            held[key] = Math.Max(frames, 1);
            down.Add(key);
        }

        internal static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); axes.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            foreach (KeyCode k in held.Keys.ToList()) if (--held[k] <= 0) held.Remove(k);
        }

        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
        /// <summary>
        /// This stub parses KeyCode member names in any case and returns false for an unknown name,
        /// whereas Unity takes its own key names such as "up" or "space" and throws for an unknown
        /// one.
        /// </summary>
        public static bool GetKey(string name) { return Enum.TryParse(name, true, out KeyCode key) && GetKey(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static Touch[] touches { get { return new Touch[0]; } }
    }
}
