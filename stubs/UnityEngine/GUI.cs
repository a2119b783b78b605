// Stand-in for the Unity engine's immediate mode GUI, which cannot draw here: each OnGUI pass is
// recorded control by control so that the host can print the screen and press its buttons.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GUI
    {
        internal class Control
        {
            public string kind, text, name;
            public bool disabled, focus;
            public float? value;
        }

        internal static readonly List<Control> drawn = new List<Control>();
        internal static string focusName;
        static string nextName, pressTarget, slideTarget;
        static int pressNumber, pressSkip;
        static float slideValue;
        static bool repaint;
        internal static bool pressFound;

        public static Matrix4x4 matrix;
        public static GUISkin skin;
        public static Color color;
        public static bool enabled;

        /// <summary>The host presses the Nth button whose text or control name is the target in the next frame.</summary>
        internal static void Press(string target, int n)
        {
            pressTarget = target;
            pressNumber = n;
            pressFound = false;
        }

        /// <summary>The slider with that control name, or the Nth slider, returns the value in the next frame.</summary>
        internal static void Slide(string target, float value)
        {
            slideTarget = target;
            slideValue = value;
        }

        internal static bool Pending { get { return pressTarget != null || slideTarget != null; } }

        /// <summary>
        /// As in Unity, a frame with input has an input event pass before the repaint pass, which is the
        /// one recorded; a Button is true in the input pass, a RepeatButton in both.
        /// </summary>
        internal static void BeginPass(bool repaintPass)
        {
            repaint = repaintPass;
            pressSkip = pressNumber - 1;
            drawn.Clear();
        }

        /// <summary>Unity starts each script's OnGUI with the default matrix, skin, colour and enabled state.</summary>
        internal static void BeginScript()
        {
            matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
            skin = null;
            color = Color.white;
            enabled = true;
            nextName = null;
        }

        internal static void EndFrame() { pressTarget = slideTarget = null; }

        public static void SetNextControlName(string name) { nextName = name; }
        public static void FocusControl(string name) { focusName = name; }

        static Control Add(string kind, string text)
        {
            Control c = new Control { kind = kind, text = text, name = nextName, disabled = !enabled, focus = nextName != null && nextName == focusName };
            nextName = null;
            drawn.Add(c);
            return c;
        }

        static string Name(Texture t) { return t ? t.name : "(no texture)"; }

        static bool Pressed(Control c)
        {
            if (pressTarget == null || (c.text != pressTarget && c.name != pressTarget) || pressSkip-- != 0) return false;
            pressFound = true;
            return !c.disabled && (!repaint || c.kind == "RepeatButton");
        }

        public static void Box(Rect position, string text) { Add("Box", text); }
        public static void Box(Rect position, Texture image) { Add("Box", Name(image)); }
        public static void Label(Rect position, string text) { Add("Label", text); }
        public static void Label(Rect position, Texture image) { Add("Label", Name(image)); }
        public static void DrawTexture(Rect position, Texture image) { Add("DrawTexture", Name(image)); }
        public static bool Button(Rect position, string text) { return Pressed(Add("Button", text)); }
        public static bool Button(Rect position, Texture image) { return Pressed(Add("Button", Name(image))); }
        public static bool RepeatButton(Rect position, string text) { return Pressed(Add("RepeatButton", text)); }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            Control c = Add("Slider", null);
            string number = drawn.Count(d => d.kind == "Slider").ToString();
            if (slideTarget != null && !c.disabled && (slideTarget == c.name || slideTarget == number)) value = Mathf.Clamp(slideValue, leftValue, rightValue);
            c.value = value;
            return value;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            return HorizontalSlider(position, value, leftValue, rightValue);
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle horizontalSlider = new GUIStyle();
        public GUIStyle horizontalSliderThumb = new GUIStyle();
    }

    public class GUIStyle
    {
        public GUIStyleState active = new GUIStyleState();
        public GUIStyleState focused = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            active = other.active;
            focused = other.focused;
        }
    }

    public class GUIStyleState { }

    /// <summary>Art is not drawn here: a texture is a named blank placeholder.</summary>
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }
}
