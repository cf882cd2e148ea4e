// Stand-in for the parts of the Unity engine (UnityEngine, UnityEngine.SceneManagement,
// UnityEngine.AI) that the game's scripts call: animation, sound, materials, physics queries,
// preferences, scenes and the navmesh agent. State only: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] internal readonly HashSet<int> triggers = new HashSet<int>();
        [NonSerialized] readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        [NonSerialized] readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        [NonSerialized] readonly Dictionary<int, string> states = new Dictionary<int, string>();

        public static int StringToHash(string name) => name.GetHashCode();
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) => triggers.Add(id);
        /// <summary>A trigger set this frame reads true.</summary>
        public bool GetBool(string name) => triggers.Contains(StringToHash(name));
        public void SetFloat(string name, float value) => floats[StringToHash(name)] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(StringToHash(name));
        public float GetLayerWeight(int layerIndex) => weights.GetValueOrDefault(layerIndex);
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
        public void Play(string stateName, int layer) => states[layer] = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = states.GetValueOrDefault(layerIndex) };
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => name == state;
    }

    public class Animation : Behaviour
    {
        [NonSerialized] string playing;
        public void Play(string animation) => playing = animation;
        public bool IsPlaying(string animation) => playing == animation;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void PlayOneShot(AudioClip clip) => playing = true;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
        public GameObject gameObject { get; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>Pushes the body away from the explosion's centre, lowered by upwardsModifier so
        /// that it lifts too, with a force that falls off to nothing at the radius (one physics step).</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance > explosionRadius) return;
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            velocity = velocity + (transform.position - from).normalized * (explosionForce * (1 - distance / explosionRadius) * 0.02f);
        }
    }

    public static class Physics
    {
        /// <summary>The enabled colliders of active objects whose position lies within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Host.objects.Where(g => g.running).SelectMany(g => g.components.OfType<Collider>())
                .Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    /// <summary>Scenes are not written: the host builds a scene's objects in sceneLoaded, before their Awake.</summary>
    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys the objects not kept by DontDestroyOnLoad and makes the named scene the active one.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var g in Host.objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(g);
            active = new Scene { name = sceneName };
            Host.Build(() => sceneLoaded?.Invoke(active, LoadSceneMode.Single));
        }

        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at its speed as frames pass; no navmesh is baked.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        [NonSerialized] Vector3 target;
        [NonSerialized] bool walking;
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get => target; set { target = value; walking = true; } }

        void Update()
        {
            if (!walking) return;
            Vector3 way = target - transform.position;
            walking = way.magnitude > speed * Time.deltaTime;
            velocity = walking ? way.normalized * speed : Vector3.zero;
            transform.position = walking ? transform.position + velocity * Time.deltaTime : target;
        }
    }
}
