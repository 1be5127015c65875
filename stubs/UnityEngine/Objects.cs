// Stand-in for the Unity engine (not Unity): objects, components and the maths that the
// scripts use, with only the members that they (and the start, examples/Play) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, kept;

        public static void Destroy(Object obj) { obj.destroyed = true; }

        public static void DontDestroyOnLoad(Object obj) { obj.kept = true; }
    }

    public class GameObject : Object
    {
        // Every object of the loaded scenes, in creation order.
        public static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = this.AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only flips the flag in this stub; Unity's SetActive also sends OnEnable or OnDisable to
        /// the object's scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // No message is sent here, unlike Unity, whose AddComponent at runtime calls Awake and
            // OnEnable on a new script at once; scene-built objects get Awake from LoadPending.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T found = activeInHierarchy ? GetComponent<T>() : default;
            for (int i = 0; found == null && i < transform.children.Count; i++)
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            return found;
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.destroyed);

        public void SendMessage(string methodName, object value = null)
        {
            // A missing receiver is logged as a plain message in this stub; Unity reports it as an
            // error.
            if (!GetComponents<MonoBehaviour>().Select(b => Engine.Send(b, methodName, value)).ToList().Contains(true))
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        /// <summary>
        /// A plain field in this stub, so changing it turns nothing, children included; in Unity,
        /// rotation is a property that also turns the children.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // A child keeps its place relative to its parent when the parent moves.
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                foreach (Transform child in children)
                    child.position += value - worldPosition;
                worldPosition = value;
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(new Coroutine { owner = this, routine = routine });

        public static void print(object message) { Debug.Log(message); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00}, {w:0.00})";
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class ExecuteInEditMode : Attribute { }
}
