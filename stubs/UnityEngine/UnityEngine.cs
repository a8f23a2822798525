// Stand-in for the Unity engine (not Unity): the members that src/ calls, and the engine's
// own part (Engine) that keeps the scene, runs frames and passes input on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Here this is only a null test. Unity's operator also gives false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object obiekt)
        {
            return (object)obiekt != null;
        }

        // Only scripts whose object is active in the scene are found, as in the engine.
        public static T FindFirstObjectByType<T>() where T : Object
        {
            foreach (GameObject obiekt in Engine.Scene)
            {
                T znaleziony = obiekt.activeInHierarchy ? obiekt.GetComponent<T>() : null;
                if (znaleziony != null)
                {
                    return znaleziony;
                }
            }
            return null;
        }

        public static T FindAnyObjectByType<T>() where T : Object
        {
            return FindFirstObjectByType<T>();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> skladniki = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.obiekty.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }
        public GameObject gameObject => this;

        /// <summary>
        /// Only stores the flag here. Unity also runs OnEnable or OnDisable, and Awake on first
        /// activation, on the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Calls no Awake or OnEnable on the new component, which Unity does when the object is
        /// active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T skladnik = new T();
            skladnik.gameObject = this;
            skladniki.Add(skladnik);
            return skladnik;
        }

        public T GetComponent<T>() where T : Object
        {
            foreach (Component skladnik in skladniki)
            {
                if (skladnik is T szukany)
                {
                    return szukany;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Object
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool wystartowal;
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        /// <summary>
        /// Only stored here. In Unity, position is in world space and children move with their
        /// parent; this stub does not do that.
        /// </summary>
        public Transform parent { get; set; }
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f);
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Pow(float f, float p)
        {
            return MathF.Pow(f, p);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// A plain static string here. Unity's reads and writes the system clipboard.
        /// </summary>
        public static string systemCopyBuffer { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1920 here. Unity returns the current screen or window height in pixels.
        /// </summary>
        public static int height => 1920;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector3 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Touch[] dotyki = new Touch[0];

        public static int touchCount => dotyki.Length;

        public static Touch GetTouch(int index)
        {
            return dotyki[index];
        }
    }

    // The engine's own part: the scene, the frame and the input it hands to the scripts.
    public static class Engine
    {
        internal static readonly List<GameObject> obiekty = new List<GameObject>();

        public static IReadOnlyList<GameObject> Scene => obiekty;

        public static void Clear()
        {
            obiekty.Clear();
            Input.dotyki = new Touch[0];
            GUIUtility.systemCopyBuffer = null;
        }

        // Start once on each script that has become active, then Update on every active one.
        public static void Frame()
        {
            List<MonoBehaviour> aktywne = new List<MonoBehaviour>();
            foreach (GameObject obiekt in obiekty.ToArray())
            {
                if (obiekt.activeInHierarchy)
                {
                    aktywne.AddRange(obiekt.skladniki.FindAll(s => s is MonoBehaviour).ConvertAll(s => (MonoBehaviour)s));
                }
            }
            foreach (MonoBehaviour skrypt in aktywne)
            {
                if (!skrypt.wystartowal)
                {
                    skrypt.wystartowal = true;
                    Wywolaj(skrypt, "Start");
                }
            }
            foreach (MonoBehaviour skrypt in aktywne)
            {
                if (skrypt.gameObject.activeInHierarchy)
                {
                    Wywolaj(skrypt, "Update");
                }
            }
        }

        // The touches that Input reports from now on; Touch() with none ends them.
        public static void Touch(params Touch[] touches)
        {
            Input.dotyki = touches;
        }

        public static void Click(GameObject obiekt)
        {
            UI.Button przycisk = obiekt.activeInHierarchy ? obiekt.GetComponent<UI.Button>() : null;
            if (przycisk != null)
            {
                przycisk.onClick.Invoke();
            }
        }

        public static void Tap(GameObject obiekt)
        {
            if (obiekt.activeInHierarchy)
            {
                foreach (Component skladnik in obiekt.skladniki.ToArray())
                {
                    Wywolaj(skladnik, "OnMouseDown");
                }
            }
        }

        static void Wywolaj(object skrypt, string metoda)
        {
            MethodInfo info = skrypt.GetType().GetMethod(metoda, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.Invoke(skrypt, null);
            }
        }
    }
}
