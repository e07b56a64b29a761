// Stand-in for Unity's object model (GameObject, Component, Transform, MonoBehaviour) and, in Engine, for
// the engine's own loop: scenes, Awake/Start/Update, coroutines and frame time. Only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool _isActive = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => _isActive;
        public bool activeInHierarchy => _isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) { _isActive = value; }
        /// <summary>
        /// An undefined tag just compares false in this stub, where Unity reports the tag as not
        /// defined.
        /// </summary>
        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // calls the method of that name, private too, on each of the object's MonoBehaviours
        public void SendMessage(string method, object value)
        {
            // A MonoBehaviour without the method is skipped silently, where Unity's SendMessage by
            // default reports a message with no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(behaviour, method, value);
        }

        // finds active objects only
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string value) => gameObject.CompareTag(value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool isStarted;

        /// <summary>
        /// This returns nothing, where Unity's StartCoroutine returns a Coroutine that can be
        /// yielded or stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A child's world position is its parent's plus its localPosition: nothing here rotates or scales a parent.
    public class Transform : Component
    {
        Transform _parent;
        readonly List<Transform> _children = new List<Transform>();
        Vector3 _eulerAngles;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent => _parent;

        public void SetParent(Transform value)
        {
            Vector3 _position = position;
            _parent?._children.Remove(this);
            _parent = value;
            _parent?._children.Add(this);
            position = _position;
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        // read back in [0, 360), as Unity's are
        public Vector3 eulerAngles
        {
            get => new Vector3(Wrap(_eulerAngles.x), Wrap(_eulerAngles.y), Wrap(_eulerAngles.z));
            set => _eulerAngles = value;
        }

        static float Wrap(float angle) => (angle % 360 + 360) % 360;

        // by name or by "a/b/c" path, inactive children too
        public Transform FindChild(string path)
        {
            Transform _found = this;
            foreach (string name in path.Split('/'))
            {
                _found = _found._children.FirstOrDefault(c => c.gameObject.name == name);
                if (_found == null) return null;
            }
            return _found;
        }

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        // turns +z toward the target
        public void LookAt(Transform target)
        {
            Vector3 _dir = target.position - position;
            double _flat = Math.Sqrt(_dir.x * _dir.x + _dir.z * _dir.z);
            _eulerAngles = new Vector3((float)(Math.Atan2(-_dir.y, _flat) * 180 / Math.PI),
                (float)(Math.Atan2(_dir.x, _dir.z) * 180 / Math.PI), 0);
        }

        // rotates by the euler angles as Unity does: Z, then X, then Y
        public Vector3 TransformDirection(Vector3 v)
        {
            double x = _eulerAngles.x * Math.PI / 180, y = _eulerAngles.y * Math.PI / 180, z = _eulerAngles.z * Math.PI / 180;
            double x1 = v.x * Math.Cos(z) - v.y * Math.Sin(z), y1 = v.x * Math.Sin(z) + v.y * Math.Cos(z);
            double y2 = y1 * Math.Cos(x) - v.z * Math.Sin(x), z2 = y1 * Math.Sin(x) + v.z * Math.Cos(x);
            return new Vector3((float)(x1 * Math.Cos(y) + z2 * Math.Sin(y)), (float)y2, (float)(-x1 * Math.Sin(y) + z2 * Math.Cos(y)));
        }
    }

    // Stand-in only: the engine's part. Scenes are built by builders the host registers; Frame() runs one
    // frame at 60 frames a second: Start, then Update of enabled behaviours on active objects, then coroutines.
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        public const int FRAME_RATE = 60;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string sceneName;
        public static bool isQuit;
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> _routines = new List<Routine>();
        static List<Component> _building;
        static int _nFrame;
        internal static string sceneToLoad;

        public static void RegisterScene(string name, Action builder) { _builders[name] = builder; }

        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour behaviour) _behaviours.Add(behaviour);
            if (_building != null) _building.Add(component);
            else Call(component, "Awake", null);
        }

        internal static void Call(Component component, string method, object value)
        {
            MethodInfo _method = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            _method?.Invoke(component, _method.GetParameters().Length == 0 ? null : new[] { value });
        }

        static bool IsRunning(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine _routine = new Routine { owner = owner, body = body };
            if (Step(_routine)) _routines.Add(_routine);
        }

        static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext()) return false;
            // Any yielded value other than WaitForSeconds waits just one frame here. Unity runs a
            // yielded IEnumerator as a nested coroutine and waits for it to finish.
            routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds _wait ? _wait.seconds : 0);
            return true;
        }

        public static void Frame()
        {
            _nFrame++;
            Time.time = (float)_nFrame / FRAME_RATE;
            List<Routine> _waiting = _routines.ToList();
            foreach (MonoBehaviour behaviour in _behaviours.ToList().Where(IsRunning))
            {
                if (!behaviour.isStarted)
                {
                    behaviour.isStarted = true;
                    Call(behaviour, "Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in _behaviours.ToList().Where(IsRunning))
                Call(behaviour, "Update", null);
            foreach (Routine routine in _waiting)
            {
                GameObject _owner = routine.owner.gameObject;
                if (!_owner.activeInHierarchy) _routines.Remove(routine);
                else if (Time.time >= routine.resumeAt && !Step(routine)) _routines.Remove(routine);
            }
            if (sceneToLoad != null) Load();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * FRAME_RATE); i > 0 && !isQuit; i--) Frame();
        }

        // unloads the current scene's objects and builds the named one, then wakes its components
        static void Load()
        {
            objects.Clear();
            _behaviours.Clear();
            _routines.Clear();
            sceneName = sceneToLoad;
            sceneToLoad = null;
            _building = new List<Component>();
            _builders[sceneName]();
            List<Component> _built = _building;
            _building = null;
            // Awake runs here, and in Added, for every component, including those on inactive
            // objects. Unity holds Awake back until the object is first active.
            foreach (Component component in _built) Call(component, "Awake", null);
        }
    }
}
