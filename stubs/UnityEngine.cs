// Stand-in for the Unity engine (UnityEngine), the host program: only the members that the plug-in
// and the host's part in example/ call. GameObject.SendMessage is how the host runs a component's
// Awake, Update, OnGUI, FixedUpdate and LateUpdate. GUI is the renderer and the mouse: it prints each
// control as one line, and the click that the host sets through Input.SetFrame makes the control
// under it answer.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return null;
        }

        /// <summary>
        /// Calls the named method, public or private, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(component, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component { }

    public enum KeyCode
    {
        None = 0, Escape = 27,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> basilanTuslar = new HashSet<KeyCode>();

        /// <summary>
        /// The left click of this frame, or null.
        /// </summary>
        public static Vector2? Tiklama { get; private set; }

        /// <summary>
        /// The host's part: the keys down and the left click of the frame about to run. The click
        /// counts as Mouse0 down.
        /// </summary>
        public static void SetFrame(Vector2? tiklama, params KeyCode[] tuslar)
        {
            Tiklama = tiklama;
            basilanTuslar.Clear();
            basilanTuslar.UnionWith(tuslar);
            if (tiklama != null) basilanTuslar.Add(KeyCode.Mouse0);
        }

        public static bool GetKeyDown(KeyCode key) => basilanTuslar.Contains(key);

        public static bool anyKeyDown => basilanTuslar.Count > 0;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0f, 0f);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0f, 0f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
    }

    public enum FontStyle { Normal, Bold }

    public enum TextAnchor { MiddleLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            normal.textColor = other.normal.textColor;
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public static int depth;
        public static GUISkin skin = new GUISkin();
        /// <summary>
        /// The screen position of the open scroll view, less its scroll position.
        /// </summary>
        private static Vector2 kayma = Vector2.zero;

        /// <summary>
        /// Prints the control at its screen rect and tells whether this frame's click is inside it.
        /// </summary>
        private static bool Ciz(string tur, Rect rect, string metin, out float tiklamaX)
        {
            Rect ekran = new Rect(rect.x + kayma.x, rect.y + kayma.y, rect.width, rect.height);
            Console.WriteLine($"{tur} {ekran.x},{ekran.y},{ekran.width},{ekran.height} {metin}");
            tiklamaX = Input.Tiklama?.x - ekran.x ?? 0f;
            return Input.Tiklama is Vector2 tiklama && ekran.Contains(tiklama);
        }

        public static void DrawTexture(Rect position, Texture2D image) { }

        public static void Label(Rect position, string text) => Ciz("Label", position, text, out _);
        public static void Label(Rect position, string text, GUIStyle style) => Label(position, text);

        public static bool Button(Rect position, string text) => Ciz("Button", position, text, out _);
        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);

        public static bool Toggle(Rect position, bool value, string text) => Ciz("Toggle", position, text, out _) ? !value : value;

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            return Ciz("HorizontalSlider", position, value.ToString(System.Globalization.CultureInfo.InvariantCulture), out float x)
                ? leftValue + x / position.width * (rightValue - leftValue) : value;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            kayma = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
            return scrollPosition;
        }

        public static void EndScrollView() { kayma = Vector2.zero; }
    }
}
