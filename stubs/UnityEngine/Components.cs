// Stand-in for Unity's built-in components and assets: each holds the state the scripts set and the host shows.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite
    {
        public string name;
    }

    public class AudioClip
    {
        public string name;
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1.0f;
        public bool loop;
        bool _isPlaying;
        float _fEndTime;

        public void Play()
        {
            _isPlaying = true;
            _fEndTime = Time.time + (clip == null ? 0 : clip.length);
        }

        // a clip that doesn't loop stops when its length has played
        public bool isPlaying => _isPlaying && enabled && gameObject.activeInHierarchy && (loop || Time.time < _fEndTime);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { _bools[name] = value; }
        public bool GetBool(string name) => _bools.TryGetValue(name, out bool _value) && _value;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
        public Transform transform => gameObject.transform;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60.0f;
    }

    // a UI object's rectangle: its size, placed at its transform's position
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// In Unity a RectTransform is the object's Transform itself, not an added component. Here
        /// it is a separate component that only forwards position to the transform.
        /// </summary>
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in _listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
        public int fontSize = 14;
    }

    public class Button : Behaviour
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Setting value here neither clamps it to a range nor raises a change event, unlike
        /// Unity's Slider.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
