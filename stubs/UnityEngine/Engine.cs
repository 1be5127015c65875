// Stand-in for the Unity engine (not Unity): the frame, the messages, coroutines, simple
// physics, time, input and the log. Engine is the stand-in's own: the start runs it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        // One frame, in Unity's order.
        public static void Frame()
        {
            SceneManager.LoadPending();
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Physics();
            foreach (MonoBehaviour b in Behaviours())
                Send(b, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (co.routine.Current is Coroutine inner ? inner.done : Time.time >= co.resumeAt)
                    Step(co);
            // Coroutines end here only when finished or when their owner's object is removed; in
            // Unity, deactivating the object also stops them.
            coroutines.RemoveAll(co => co.done || !GameObject.all.Contains(co.owner.gameObject));
            foreach (NavMeshAgent agent in Live<NavMeshAgent>().Where(a => a.enabled))
                agent.Move();
            foreach (MonoBehaviour b in Behaviours())
                Send(b, "LateUpdate");
            foreach (GameObject g in GameObject.all.Where(Dead).ToList())
                Remove(g);
            Time.time += Time.deltaTime;
        }

        // Ends every object and coroutine, as when the player quits.
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.ToList())
                Remove(g);
            coroutines.Clear();
            contacts.Clear();
            Time.time = 0;
            Input.mousePosition = Vector3.zero;
            Application.quitting = false;
        }

        static bool Dead(GameObject g) => g.destroyed || (g.transform.parent != null && Dead(g.transform.parent.gameObject));

        internal static void Remove(GameObject g)
        {
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>().Where(b => b.enabled && g.activeInHierarchy))
                Send(b, "OnDisable");
            GameObject.all.Remove(g);
        }

        static List<T> Live<T>() => GameObject.all.Where(g => g.activeInHierarchy && !g.destroyed).SelectMany(g => g.GetComponents<T>()).ToList();

        internal static List<MonoBehaviour> Behaviours() => Live<MonoBehaviour>().Where(b => b.enabled).ToList();

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine(e is TargetInvocationException ? e.InnerException : e); }
        }

        // Finds a message by name, private ones included, as Unity does.
        internal static bool Send(MonoBehaviour b, string method, object arg = null)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return false;
            ParameterInfo[] ps = m.GetParameters();
            Guard(() => m.Invoke(b, ps.Length == 0 ? null : new[] { arg is IConvertible ? Convert.ChangeType(arg, ps[0].ParameterType) : arg }));
            return true;
        }

        static void Message(GameObject g, string method, object arg)
        {
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>().Where(b => b.enabled))
                Send(b, method, arg);
        }

        internal static Coroutine Run(Coroutine co)
        {
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.done = true;
            Guard(() => co.done = !co.routine.MoveNext());
            if (co.routine.Current is WaitForSeconds wait)
                co.resumeAt = Time.time + wait.seconds;
        }

        // Gravity down to the ground at y = 0, then the spheres of the colliders: triggers get
        // OnTriggerStay, solid ones that a moving body overlaps are pushed apart and get
        // OnCollisionExit when they part.
        static void Physics()
        {
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                NavMeshAgent agent = body.GetComponent<NavMeshAgent>();
                Vector3 p = body.transform.position;
                if (!body.useGravity || body.isKinematic || (agent != null && agent.enabled) || p.y <= 0)
                {
                    body.fallSpeed = 0;
                    continue;
                }
                body.fallSpeed += 9.81f * Time.deltaTime;
                body.transform.position = new Vector3(p.x, Math.Max(0, p.y - body.fallSpeed * Time.deltaTime), p.z);
            }
            List<Collider> colliders = Live<Collider>();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Vector3 d = b.transform.position - a.transform.position;
                    float reach = a.radius + b.radius;
                    if (d.magnitude >= reach)
                        continue;
                    // Any overlapping pair gets OnTriggerStay in this stub, with no Rigidbody
                    // needed and no OnTriggerEnter or OnTriggerExit; Unity needs a Rigidbody on
                    // one side and sends all three.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Message(a.gameObject, "OnTriggerStay", b);
                        Message(b.gameObject, "OnTriggerStay", a);
                    }
                    else if (PushApart(a, b, d, reach))
                        touching.Add((a, b));
                }
            foreach ((Collider a, Collider b) in contacts.Where(c => !touching.Contains(c) && colliders.Contains(c.Item1) && colliders.Contains(c.Item2)))
            {
                // Only OnCollisionExit is sent in this stub; Unity also sends OnCollisionEnter and
                // OnCollisionStay.
                Message(a.gameObject, "OnCollisionExit", new Collision { gameObject = b.gameObject });
                Message(b.gameObject, "OnCollisionExit", new Collision { gameObject = a.gameObject });
            }
            contacts = touching;
        }

        static bool PushApart(Collider a, Collider b, Vector3 d, float reach)
        {
            Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
            bool movesA = ra != null && !ra.isKinematic, movesB = rb != null && !rb.isKinematic;
            if (!movesA && !movesB)
                return false;
            Vector3 flat = new Vector3(d.x, 0, d.z);
            Vector3 away = flat.magnitude > 0 ? flat * (1 / flat.magnitude) : new Vector3(1, 0, 0);
            float gap = (float)Math.Sqrt(reach * reach - d.y * d.y) - flat.magnitude + 0.01f;
            float share = movesA && movesB ? gap / 2 : gap;
            if (movesA)
                a.transform.position -= away * share;
            if (movesB)
                b.transform.position += away * share;
            return true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed, writable frame length in this stub; Unity's deltaTime is read-only and measures
        /// each real frame.
        /// </summary>
        public static float deltaTime = 1f / 60;
        public static float time;
    }

    public enum KeyCode { None, Space }

    // The start sets what the player holds for each frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static float horizontal, vertical;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>
        /// Returns the held value at once; Unity's GetAxis smooths keyboard input toward it over
        /// several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static bool quitting;

        /// <summary>
        /// Only sets a flag that the play loop checks; in Unity, the player application closes.
        /// </summary>
        public static void Quit() { quitting = true; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max) => generator.Next(min, max);
    }
}
