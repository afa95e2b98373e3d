// The Unity engine's stand-in (see ../shared/unity-standin.md): objects, game objects and the
// component types that every script builds on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal int id = Engine.NextId();

        internal Object CloneRaw()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = Engine.NextId();
            return copy;
        }

        /// <summary>Copies a game object, with copies of its components, into the scene at that place.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Engine.Copy(original, position, rotation);
        }

        /// <summary>Removes the object (a game object or a component) t seconds from now, at the end of that frame.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.DestroyLater(obj, t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelf_ = true;
        internal bool inScene;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object in the scene, with its Transform.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
            {
                Engine.Add(this);
            }
        }

        public bool activeSelf => activeSelf_;
        public Transform transform => (Transform)components[0];
        public IReadOnlyList<Component> Components => components;

        public void SetActive(bool value)
        {
            if (activeSelf_ && !value)
            {
                Engine.StopCoroutines(this);
            }
            activeSelf_ = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (inScene)
            {
                Engine.Message(c, "Awake");
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        /// <summary>The first active object of the scene with that tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.activeSelf && go.tag == tag)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>Called on a copy made by Instantiate, so that it owns its own state.</summary>
        internal virtual void Cloned()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartRoutine(this, routine);
        }

        /// <summary>Stops every coroutine that this behaviour started.</summary>
        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        /// <summary>Calls the method of that name on this behaviour after t seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.InvokeLater(this, methodName, time);
        }

        /// <summary>Drops the calls of that method that Invoke has queued on this behaviour.</summary>
        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = Quaternion.identity;
    }

    public class Camera : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);

        /// <summary>Host side: whether that bool is set.</summary>
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        /// <summary>Host side: the bools set to true and the triggers set, by name.</summary>
        public IEnumerable<string> SetBools { get { foreach (var b in bools) if (b.Value) yield return b.Key; } }
        public IReadOnlyCollection<string> Triggers => triggers;

        internal override void Cloned()
        {
            bools = new Dictionary<string, bool>(bools);
            triggers = new HashSet<string>(triggers);
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Host side: a clip known by its name; it holds no sound.</summary>
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>Plays nothing: the host reads a "sound" event with the clip's name.</summary>
        public void Play()
        {
            Engine.Event("sound " + (clip == null ? "(none)" : clip.name));
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal double wakeAt;
        internal long wakeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }
}
