// Stand-in for the Unity engine (not Unity): the built-in components that the scripts use,
// with no renderer, sound device or navigation mesh: they keep their state for reading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets isPlaying in this stub; Unity's also plays the clip through the audio
        /// output.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state;

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public void SetInteger(string name, int value) { parameters[name] = value; }

        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    // A sphere of a radius around the object's position.
    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// Every collider in this stub is a sphere with this radius; in Unity the base Collider has
        /// no radius, which belongs to SphereCollider.
        /// </summary>
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        internal float fallSpeed;
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1;
        /// <summary>
        /// A plain delegate in this stub, invoked directly; Unity's onValueChanged is a UnityEvent
        /// that takes listeners through AddListener.
        /// </summary>
        public Action<float> onValueChanged;

        public float value
        {
            get { return current; }
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == current)
                    return;
                current = clamped;
                onValueChanged?.Invoke(clamped);
            }
        }
    }
}

namespace UnityEngine.AI
{
    // Walks its object straight to the destination while enabled.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        /// <summary>
        /// SetDestination returns nothing in this stub; Unity's returns whether the destination was
        /// set.
        /// </summary>
        public void SetDestination(Vector3 target) { destination = target; }

        internal void Move()
        {
            if (destination == null)
                return;
            Vector3 to = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = to.magnitude <= step ? destination.Value : transform.position + to * (step / to.magnitude);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        // The scenes in the build, by index: the start registers how each is built.
        public static List<(string name, Action build)> scenesInBuild = new List<(string name, Action build)>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        static int requested = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenesInBuild.Count)
                Debug.Log("Scene " + sceneBuildIndex + " couldn't be loaded: it is not in the build");
            else
                requested = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName) { LoadScene(scenesInBuild.FindIndex(s => s.name == sceneName)); }

        internal static void LoadPending()
        {
            if (requested < 0)
                return;
            int index = requested;
            requested = -1;
            foreach (GameObject g in GameObject.all.Where(g => !g.kept).ToList())
                Engine.Remove(g);
            int first = GameObject.all.Count;
            scenesInBuild[index].build();
            foreach (MonoBehaviour b in Engine.Behaviours().Where(b => GameObject.all.IndexOf(b.gameObject) >= first))
            {
                Engine.Send(b, "Awake");
                Engine.Send(b, "OnEnable");
            }
            Engine.Guard(() => sceneLoaded?.Invoke(new Scene { name = scenesInBuild[index].name, buildIndex = index }, LoadSceneMode.Single));
        }
    }
}
