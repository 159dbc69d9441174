// A stand-in for the Unity engine: time, screen, input, saved prefs, the application and the GUI
// boxes that src/ uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / 60;

        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public enum TouchPhase
    {
        Began
    }

    public enum KeyCode
    {
        Space,
        UpArrow,
        Escape
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // The host fills these for one frame; they are cleared after it.
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool mouseDown;
        public static Vector3 mousePosition;

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void Clear()
        {
            touches.Clear();
            keys.Clear();
            mouseDown = false;
        }
    }

    // Saved prefs are lines of key=value in a file, read back on the next run.
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        // The host may keep them elsewhere; they are then read from there.
        public static string path
        {
            get => file;
            set
            {
                file = value;
                values = null;
            }
        }

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Application
    {
        // The level replaces the scene at the end of the frame.
        public static void LoadLevel(int index)
        {
            Console.WriteLine("LoadLevel " + index);
            Host.pendingLevel = index;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Host.quit = true;
        }
    }

    public class Texture2D
    {
        readonly int width;
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        internal Color GetPixel(int x, int y) => pixels[y * width + x];

        // There is no graphics card to send the pixels to.
        public void Apply()
        {
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
    }

    public class GUIContent
    {
        public static readonly GUIContent none = new GUIContent();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        // The colour of each box drawn in the last frame, for the host to show.
        public static readonly List<Color> boxes = new List<Color>();

        public static void Box(Rect position, GUIContent content)
        {
            boxes.Add(skin.box.normal.background.GetPixel(0, 0));
        }
    }
}
