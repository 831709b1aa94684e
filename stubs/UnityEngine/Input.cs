// Stand-in for the Unity engine: input (mouse, keys, one finger that stays down until lifted, and
// the FingerOver/FingerExit messages of the touch plugin) and the immediate-mode GUI. A touch also
// counts as mouse button 0, as Unity's mouse simulation does on a device.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static Vector3 mouse;
        static bool buttonHeld, pressed;
        internal static bool released;
        static Touch? finger;
        static readonly HashSet<GUITexture> fingerOver = new HashSet<GUITexture>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && pressed;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static Touch[] touches => finger is Touch t ? new[] { t } : new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Holds the mouse button down at x y; with touch, puts the finger down there, or moves the finger that is down.</summary>
        internal static void Press(float x, float y, bool touch)
        {
            mouse = new Vector3(x, y, 0);
            if (touch) finger = new Touch { position = new Vector2(x, y), phase = finger == null ? TouchPhase.Began : TouchPhase.Moved };
            pressed = !buttonHeld;
            buttonHeld = true;
        }

        /// <summary>Lets the mouse button go and lifts the finger.</summary>
        internal static void Release()
        {
            released = buttonHeld;
            buttonHeld = false;
            if (finger is Touch t) finger = t with { phase = TouchPhase.Ended };
        }

        internal static void FingerMessages()
        {
            foreach (GUITexture g in Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().Concat(fingerOver.ToArray()))
            {
                bool over = g && g.enabled && g.gameObject.activeInHierarchy
                    && touches.Any(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled && g.HitTest(t.position));
                if (over && fingerOver.Add(g)) g.SendMessage("FingerOver");
                else if (!over && fingerOver.Remove(g) && g) g.SendMessage("FingerExit");
            }
        }

        internal static void EndFrame()
        {
            pressed = released = false;
            up.Clear();
            if (finger is Touch t) finger = t.phase == TouchPhase.Ended ? null : t with { phase = TouchPhase.Stationary };
        }

        internal static void Clear()
        {
            EndFrame();
            finger = null; buttonHeld = false; fingerOver.Clear(); held.Clear();
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { A, C, Q, S, W, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;
        public static int depth;
        static Behaviour owner;
        static int controls;
        static (Behaviour, int) hot;
        static readonly List<(int depth, (Behaviour, int) id)> underPress = new List<(int, (Behaviour, int))>();

        /// <summary>Before a script's OnGUI: the GUI state is its own, and its buttons are counted from the first.</summary>
        internal static void Begin(Behaviour script)
        {
            matrix = Matrix4x4.identity;
            color = Color.white;
            depth = 0;
            owner = script;
            controls = 0;
        }

        /// <summary>After every OnGUI of the frame: a press goes to the topmost button under it, the lowest depth and, among equal depths, the one drawn last.</summary>
        internal static void End()
        {
            if (Input.GetMouseButtonDown(0)) hot = underPress.Where(u => u.depth == underPress.Min(v => v.depth)).Select(u => u.id).LastOrDefault();
            else if (Input.released) hot = default;
            underPress.Clear();
        }

        public static bool Button(Rect position, string text) => Draw("Button", position, text);
        public static bool Button(Rect position, Texture image, GUIStyle style) => Draw("Button", position, image ? image.name : "");
        public static void Label(Rect position, string text) => Draw("Label", position, text);

        /// <summary>Notes what is drawn, in screen pixels from the bottom left; a button fires when the mouse is released inside it after a press that went to it.</summary>
        static bool Draw(string kind, Rect r, string text)
        {
            Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
            var onScreen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
            Engine.Drawn.Add($"{kind} \"{text}\" at {new Rect(a.x, Screen.height - b.y, onScreen.width, onScreen.height)}");
            if (kind != "Button") return false;
            var id = (owner, controls++);
            Vector3 m = Input.mousePosition;
            bool inside = onScreen.Contains(new Vector2(m.x, Screen.height - m.y));
            if (inside && Input.GetMouseButtonDown(0)) underPress.Add((depth, id));
            return inside && Input.released && hot == id;
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
    }

    public class GUIStyle { }
}
