// Stand-in for the Unity engine: input (mouse, keys, touches, and the FingerOver/FingerExit messages
// of the touch plugin) and the immediate-mode GUI. A touch also counts as mouse button 0, as
// Unity's mouse simulation does on a device.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static Vector3 mouse;
        static bool mouseDown;
        static List<Touch> touchList = new List<Touch>();
        static readonly HashSet<GUITexture> fingerOver = new HashSet<GUITexture>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && mouseDown;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];

        internal static void Press(float x, float y, bool touch)
        {
            mouse = new Vector3(x, y, 0);
            mouseDown = true;
            if (touch) touchList.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
        }

        internal static void FingerMessages()
        {
            foreach (GUITexture g in Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().Concat(fingerOver.ToArray()))
            {
                bool over = g && g.enabled && g.gameObject.activeInHierarchy
                    && touchList.Any(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled && g.HitTest(t.position));
                if (over && fingerOver.Add(g)) g.SendMessage("FingerOver");
                else if (!over && fingerOver.Remove(g) && g) g.SendMessage("FingerExit");
            }
        }

        internal static void EndFrame()
        {
            mouseDown = false;
            up.Clear();
            touchList = touchList.Where(t => t.phase == TouchPhase.Began).Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToList();
        }

        internal static void Clear()
        {
            EndFrame();
            touchList.Clear(); fingerOver.Clear(); held.Clear();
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

        public static bool Button(Rect position, string text) => Draw("Button", position, text);
        public static bool Button(Rect position, Texture image, GUIStyle style) => Draw("Button", position, image ? image.name : "");
        public static void Label(Rect position, string text) => Draw("Label", position, text);

        /// <summary>Notes what is drawn, in screen pixels; a button is pressed by a click inside it in this frame.</summary>
        static bool Draw(string kind, Rect r, string text)
        {
            Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
            var onScreen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
            Engine.Drawn.Add($"{kind} \"{text}\" at {onScreen}");
            Vector3 m = Input.mousePosition;
            return kind == "Button" && Input.GetMouseButtonDown(0) && onScreen.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
    }

    public class GUIStyle { }
}
