// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only
// the members that the game calls, and a small player loop that the host (player/) runs.
// Not Unity: nothing is drawn; sounds, animations and physics are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    /// <summary>
    /// The player loop: frames, the clock, calls for the next frame, pausing the app.
    /// </summary>
    public static class PlayerLoop {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Action> _nextFrame = new List<Action>();
        private static DateTime _lastFrame = DateTime.Now;
        internal static double now;
        internal static bool loading;
        public static bool running = true;

        public static bool HasNextFrameCalls { get { return _nextFrame.Count > 0; } }

        public static void NextFrame(Action call) {
            _nextFrame.Add(call);
        }

        /// <summary>
        /// One frame: the clock moves on by the real time since the last frame plus skipped
        /// seconds; the calls asked for the next frame run, then Start, Update and coroutines.
        /// </summary>
        public static void Frame(double skippedSeconds = 0) {
            DateTime time = DateTime.Now;
            now += (time - _lastFrame).TotalSeconds + skippedSeconds;
            _lastFrame = time;
            Action[] calls = _nextFrame.ToArray();
            _nextFrame.Clear();
            foreach (Action call in calls) call();
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (!behaviour.started && behaviour.live) {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (behaviour.started && behaviour.live) behaviour.Send("Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray()) {
                if (coroutine.resumeAt <= now && coroutines.Contains(coroutine)) coroutine.Step();
            }
        }

        /// <summary>Lets the seconds pass, a frame every tenth of a second.</summary>
        public static void Wait(double seconds) {
            for (double waited = 0; waited < seconds; waited += 0.1) Frame(0.1);
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool pause) {
            foreach (MonoBehaviour behaviour in Behaviours()) behaviour.Send("OnApplicationPause", pause);
        }

        private static MonoBehaviour[] Behaviours() {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
        }
    }

    /// <summary>
    /// Unity makes a destroyed object compare equal to null; here == is not overloaded, so a
    /// destroyed object stays non-null and only the destroyed flag marks it.
    /// </summary>
    public class Object {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Unity destroys at the end of the frame and sends OnDestroy; here the object, its
        /// children and its components go at once, with OnDisable for live behaviours but no
        /// OnDestroy.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null) {
                foreach (Transform child in gameObject.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (Component component in gameObject.components.ToArray()) Destroy(component);
                PlayerLoop.objects.Remove(gameObject);
            } else {
                Component component = (Component)obj;
                if (component is MonoBehaviour) ((MonoBehaviour)component).Sleep();
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.kept = true;
        }

        /// <summary>
        /// Clones the object of the original with its components; fields that point into the
        /// original object point into the clone.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.activeSelf = source.activeSelf;
            List<Component> sourceComponents = source.components.Skip(1).ToList();
            foreach (Component component in sourceComponents) {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                MonoBehaviour behaviour = clone as MonoBehaviour;
                if (behaviour != null) behaviour.awoken = behaviour.live = behaviour.started = false;
                copy.components.Add(clone);
            }
            foreach (Component clone in copy.components.Skip(1)) {
                foreach (FieldInfo field in clone.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                    object value = field.GetValue(clone);
                    int index = sourceComponents.IndexOf(value as Component);
                    if (index >= 0) field.SetValue(clone, copy.components[index + 1]);
                    else if (value == source) field.SetValue(clone, copy);
                }
                if (clone is MonoBehaviour) copy.Wake((MonoBehaviour)clone);
            }
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; internal set; }
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name) {
            return PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour) Wake((MonoBehaviour)(Component)component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() {
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value) {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy) Activate(value);
        }

        /// <summary>
        /// Unity reports an error when no component has the method; here the message just goes
        /// nowhere.
        /// </summary>
        public void SendMessage(string methodName, object value) {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
                if (behaviour.live) behaviour.Send(methodName, value);
            }
        }

        private void Activate(bool active) {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
                if (active) Wake(behaviour);
                else behaviour.Sleep();
            }
            foreach (Transform child in transform.children.ToArray()) {
                if (child.gameObject.activeSelf) child.gameObject.Activate(active);
            }
        }

        /// <summary>Awake once, then OnEnable, when the object is active and not loading.</summary>
        internal void Wake(MonoBehaviour behaviour) {
            if (behaviour.live || !activeInHierarchy || PlayerLoop.loading) return;
            if (!behaviour.awoken) {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
            if (!behaviour.destroyed && behaviour.enabled) {
                behaviour.live = true;
                behaviour.Send("OnEnable");
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() {
            return gameObject.GetComponents<T>();
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) {
            return children[index];
        }

        /// <summary>
        /// worldPositionStays is ignored and position is a plain field, where Unity keeps or resets
        /// the world position and ties it to the parent's.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays) {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }
    }

    public class Behaviour : Component {
        /// <summary>
        /// Setting enabled here neither calls OnEnable or OnDisable nor stops Update, unlike Unity;
        /// it only counts when the object next wakes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, live, started;

        /// <summary>
        /// Unity returns a Coroutine and refuses to start one on an inactive object; here nothing
        /// is returned, and a routine whose owner is not live, as inside Awake, runs to its first
        /// yield and stops.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            new Coroutine(this, routine).Step();
        }

        internal void Send(string methodName, params object[] args) {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>OnDisable, and its coroutines stop.</summary>
        internal void Sleep() {
            PlayerLoop.coroutines.RemoveAll(c => c.owner == this);
            if (live) {
                live = false;
                Send("OnDisable");
            }
        }
    }

    public class Coroutine {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator _routine;
        internal double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            _routine = routine;
        }

        internal void Step() {
            PlayerLoop.coroutines.Remove(this);
            if (!_routine.MoveNext() || !owner.live) return;
            WaitForSeconds wait = _routine.Current as WaitForSeconds;
            resumeAt = PlayerLoop.now + (wait != null ? wait.seconds : 0);
            PlayerLoop.coroutines.Add(this);
        }
    }

    public class WaitForSeconds {
        public readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Time {
        public static float time { get { return (float)PlayerLoop.now; } }
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3 { x = v.x, y = v.y };
        }

        public override string ToString() {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3 {
        public float x, y, z;
    }

    public static class Random {
        private static readonly System.Random _random = new System.Random();

        public static int Range(int min, int max) {
            return _random.Next(min, max);
        }
    }

    /// <summary>
    /// Fixed at 1080 by 1920, where Unity reports the real screen's size.
    /// </summary>
    public static class Screen {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Input {
        public static bool multiTouchEnabled = true;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum TextAnchor { LowerCenter }

    public static class Application {
        /// <summary>The device's network; the host switches it.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Unity closes the player; here only running is cleared, so the host finishes the current
        /// command.
        /// </summary>
        public static void Quit() {
            PlayerLoop.running = false;
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine("[Debug] " + message);
        }

        public static void LogError(object message) {
            Console.WriteLine("[Error] " + message);
        }
    }

    /// <summary>Kept in the file that the setting PLAYERPREFS names (playerprefs.txt by default).</summary>
    public static class PlayerPrefs {
        private static Dictionary<string, string> _values;
        private static readonly string _path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        private static Dictionary<string, string> Values() {
            if (_values == null) {
                _values = new Dictionary<string, string>();
                if (File.Exists(_path)) {
                    foreach (string line in File.ReadAllLines(_path)) {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) _values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
            return _values;
        }

        public static string GetString(string key, string defaultValue) {
            string value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Each set rewrites the whole file, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetString(string key, string value) {
            Values()[key] = value;
            File.WriteAllLines(_path, _values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public bool loop;
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip) {
            Console.WriteLine("[Sound] " + clip.name);
        }
    }

    public class Animator : Behaviour {
        public void SetTrigger(string name) {
            Console.WriteLine("[Animator] " + gameObject.name + ": " + name);
        }
    }

    public class Rigidbody2D : Component {
        public float gravityScale;
        public float angularVelocity;

        public void AddForce(Vector2 force) {
            Console.WriteLine("[Rigidbody2D] " + gameObject.name + " falls: gravity " + gravityScale + ", force " + force);
        }
    }
}

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text = string.Empty;
    }

    public class Image : Behaviour {
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        /// <summary>The host's part: builds the named scene.</summary>
        public static Action<string> build;

        /// <summary>
        /// On the next frame every object not kept by DontDestroyOnLoad goes, the host builds the
        /// scene, then its objects wake.
        /// </summary>
        public static void LoadScene(string sceneName) {
            PlayerLoop.NextFrame(() => {
                foreach (GameObject gameObject in PlayerLoop.objects.ToArray()) {
                    if (!gameObject.kept && gameObject.transform.parent == null) Object.Destroy(gameObject);
                }
                PlayerLoop.loading = true;
                build(sceneName);
                PlayerLoop.loading = false;
                foreach (GameObject gameObject in PlayerLoop.objects.ToArray()) {
                    foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>()) gameObject.Wake(behaviour);
                }
            });
        }
    }
}
