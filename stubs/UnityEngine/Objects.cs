// A stand-in for the Unity engine: the scene objects and components that src/ uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The copy joins the scene with the original's tag, position and components, field values
        // and all, and wakes at once.
        public static Object Instantiate(Object original)
        {
            GameObject from = (GameObject)original;
            GameObject copy = new GameObject(from.name) { tag = from.tag, active = from.active };
            copy.components.Clear();
            copy.components.AddRange(from.components.Select(c => c.CopyTo(copy)));
            copy.Send("Awake");
            return copy;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            Host.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool active = true;
        internal bool started;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        // Only active objects are found, as in Unity.
        public static GameObject Find(string name) => Host.scene.FirstOrDefault(o => o.active && o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        // Messages are found by name, private or public, as Unity does.
        internal void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => Host.scene.Where(o => o.active).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Pixels from the bottom left of the screen to units: the view is 2 × orthographicSize
        // units high and centred on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float units = 2 * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * units, centre.y + (position.y - Screen.height / 2f) * units, centre.z + position.z);
        }
    }

    // A blank placeholder: only its name stands for the art.
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    // There is no sound device here: playing makes no sound.
    public class AudioSource : Component
    {
        public void Play()
        {
        }
    }

    public class Collider2D : Component
    {
    }

    // A box of the given size centred on its object.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public bool OverlapPoint(Vector2 point) => Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;

        internal bool Overlaps(BoxCollider2D other) => Math.Abs(other.transform.position.x - transform.position.x) < (size.x + other.size.x) / 2 && Math.Abs(other.transform.position.y - transform.position.y) < (size.y + other.size.y) / 2;
    }
}
