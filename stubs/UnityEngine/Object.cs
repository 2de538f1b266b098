// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Not the real engine: a plain version of what the game's scripts call,
// with the lifecycle that Host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be passed here, since a Component fails this cast, unlike
            // Unity, which copies the component's object and returns the matching component; the
            // copy also keeps the original's name, where Unity appends "(Clone)".
            GameObject go = ((GameObject)(Object)original).Copy();
            go.Refresh();
            return (T)(Object)go;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject go = ((GameObject)(Object)original).Copy();
            go.transform.localPosition = position;
            go.transform.localRotation = rotation;
            go.Refresh();
            return (T)(Object)go;
        }

        public static void Destroy(Object obj) => Host.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool self, live;
        internal readonly List<Component> comps = new List<Component>();

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type type in components)
                if (type == typeof(RectTransform))
                    comps[0] = new RectTransform { gameObject = this };
                else
                    AddComponent(type);
        }

        GameObject(string name, bool self)
        {
            this.name = name;
            this.self = self;
            comps.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
            Refresh();
        }

        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            self = value;
            Refresh();
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            // The object's own component is returned even when the object is inactive, unlike
            // Unity, which by default finds components only on active objects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null && child.gameObject.activeInHierarchy)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            comps.Add(c);
            if (live && c is MonoBehaviour mb)
                mb.Activate();
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            // A method name that no component has is silently skipped, unlike Unity's default,
            // which logs an error when there is no receiver.
            foreach (Component c in comps.ToArray())
                Host.Call(c, methodName, value);
        }

        // A copy of this hierarchy, built inactive so that its lifecycle starts once it is complete.
        internal GameObject Copy()
        {
            GameObject go = new GameObject(name, false) { tag = tag };
            go.comps.Clear();
            foreach (Component c in comps)
                go.comps.Add(c.CopyTo(go));
            foreach (Transform child in transform.children)
                child.gameObject.Copy().transform.SetParent(go.transform, false);
            go.self = self;
            return go;
        }

        // Runs Awake/OnEnable or OnDisable where this hierarchy's active state changed.
        internal void Refresh()
        {
            bool now = activeInHierarchy;
            if (now != live)
            {
                live = now;
                foreach (MonoBehaviour mb in comps.OfType<MonoBehaviour>().ToArray())
                    if (now)
                        mb.Activate();
                    else
                        mb.Deactivate();
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Refresh();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public new string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual Component CopyTo(GameObject go)
        {
            // The copy is shallow: fields that point into the copied hierarchy still point at the
            // original's objects, whereas Unity's Instantiate remaps them to the copies.
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                if (gameObject.live && this is MonoBehaviour mb)
                    Host.Call(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component CopyTo(GameObject go)
        {
            MonoBehaviour mb = (MonoBehaviour)base.CopyTo(go);
            mb.awoken = mb.started = false;
            return mb;
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Call(this, "Awake", null);
            }
            if (enabled && gameObject.live)
                Host.Call(this, "OnEnable", null);
        }

        internal void Deactivate()
        {
            StopAllCoroutines();
            if (enabled && awoken)
                Host.Call(this, "OnDisable", null);
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Routine { owner = this, name = methodName, resumeAt = Host.now + time, repeat = repeatRate });
        }

        public void StartCoroutine(string methodName) => Host.Start(this, methodName, (IEnumerator)Host.Call(this, methodName, null));

        public void StartCoroutine(IEnumerator routine) => Host.Start(this, null, routine);

        public void StopCoroutine(string methodName) => Host.routines.RemoveAll(r => r.owner == this && r.name == methodName);

        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        internal override Component CopyTo(GameObject go)
        {
            Transform t = (Transform)base.CopyTo(go);
            t.parentTransform = null;
            t.children = new List<Transform>();
            return t;
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity: the world position is just the
            // sum of the local positions up the chain.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
        public Transform parent => parentTransform;
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
                position = world;
            gameObject.Refresh();
        }

        /// <summary>
        /// Adds to localPosition without any rotation, unlike Unity's default Space.Self, which
        /// moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
