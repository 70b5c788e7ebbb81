// Stand-in of the Unity engine for running the game without it: objects, the scene graph
// (GameObject, components, Transform hierarchy) and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's object model is imitated here: an object compares equal to null once destroyed, a
    /// game object holds its components and a Transform, and transforms form a parent-child tree
    /// that gives world position, rotation and scale from local values. Unlike Unity, some lookups
    /// that find nothing create a blank object or component.
    /// </summary>
    public class Object
    {
        string objName = "";
        internal bool destroyed;

        internal Object() { }

        public virtual string name { get => objName; set => objName = value ?? ""; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Scene.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Scene.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go == null) return;
            while (go.tr.parentT != null) go = go.tr.parentT.go;
            // The mark goes on the root even when a child, or a component of a child, is passed;
            // Unity accepts only root objects and logs a warning for others.
            go.keep = true;
        }
        public static Object Instantiate(Object original) => Scene.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Scene.Instantiate(original, position, rotation);

        // Copy of a non-scene object (material, texture) for Instantiate.
        internal virtual Object CloneAsset() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform tr;
        internal bool active = true, inScene, indexed, listed, keep;
        internal int layer;
        string goName;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            goName = name ?? "";
            tr = new Transform();
            AddComponent(tr);
            this.inScene = inScene;
            if (inScene) Scene.Index(this);
        }

        public override string name
        {
            get => goName;
            set
            {
                value ??= "";
                if (indexed) { Scene.Unindex(this); goName = value; Scene.Index(this); }
                else goName = value;
            }
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
        public Camera camera => (Camera)GetComponent(typeof(Camera));
        internal Animation animation => (Animation)GetComponent(typeof(Animation));

        public T GetComponent<T>() where T : Component => GetComponent(typeof(T)) as T;

        public Component GetComponent(Type type)
        {
            if (type == null) return null;
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // When nothing matches and Scene.BlankType gives a type, a new blank component of that
            // type is added and returned; Unity returns null here.
            var blank = Scene.BlankType(type);
            return blank == null ? null : AddComponent((Component)Activator.CreateInstance(blank, true));
        }

        public Component GetComponent(string type)
        {
            foreach (var c in components)
                if (!c.destroyed && c.GetType().Name == type) return c;
            // A name not found on the object is looked up as a UnityEngine type and passed to
            // GetComponent(Type), so this too can add a blank component where Unity returns null.
            var t = typeof(GameObject).Assembly.GetType("UnityEngine." + type);
            return t == null ? null : GetComponent(t);
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (var c in tr.children) c.go.SetActiveRecursively(state);
        }

        public static GameObject Find(string name) => Scene.Find(name);

        internal Component AddComponent(Component c)
        {
            c.go = this;
            components.Add(c);
            Scene.Track(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal Component() { }
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public Renderer renderer => go.renderer;
        public Camera camera => go.camera;
        public Animation animation => go.animation;
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();

        // Called on a fresh clone after Instantiate copied the fields.
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal Behaviour() { }
        public bool enabled { get => isEnabled; set => isEnabled = value; }
    }

    public class Coroutine { internal Coroutine() { } }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        Scene.Msgs msgs;
        internal Scene.Msgs Msgs => msgs ??= Scene.MsgsOf(GetType());

        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Scene.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get => parentT;
            set
            {
                if (ReferenceEquals(value, parentT)) return;
                for (var t = value; t != null; t = t.parentT)
                    if (t == this) { Debug.Log("Cannot make a transform a child of itself"); return; }
                var wp = position; var wr = rotation; var ws = lossyScale;
                parentT?.children.Remove(this);
                parentT = value;
                if (value != null) { value.children.Add(this); Scene.SetInScene(go, value.go.inScene); }
                position = wp; rotation = wr;
                var ps = value == null ? Vector3.one : value.lossyScale;
                ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        internal Vector3 TransformPoint(Vector3 p)
        {
            for (var t = this; t != null; t = t.parentT) p = t.lr * Vector3.Scale(t.ls, p) + t.lp;
            return p;
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            p = lr.Inverse() * (p - lp);
            return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion localRotation { get => lr; set => lr = value.Fixed(); }
        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value.Fixed() : parentT.rotation.Inverse() * value.Fixed();
        }
        public Vector3 localEulerAngles { get => lr.EulerAngles(); set => lr = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 lossyScale
        {
            get
            {
                var s = ls;
                for (var t = parentT; t != null; t = t.parentT) s = Vector3.Scale(s, t.ls);
                return s;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Rotate(Vector3 eulerAngles) => Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z);
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
        }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up { set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        // A path part that is missing below an existing object is made as a blank child (scenes are not written).
        public Transform Find(string name)
        {
            // Unity's Find returns null for a missing part instead of creating it.
            var parts = (name ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);
            return FindPath(parts, 0, true);
        }
        public Transform FindChild(string name) => Find(name);

        internal Transform FindPath(string[] parts, int start, bool create)
        {
            var t = this;
            for (int i = start; i < parts.Length; i++)
            {
                Transform next = null;
                foreach (var c in t.children)
                    if (!c.destroyed && c.go.name == parts[i]) { next = c; break; }
                if (next == null)
                {
                    if (!create) return null;
                    next = Host.Create(parts[i], t.go).tr;
                }
                t = next;
            }
            return t;
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            return children[index];
        }
        public int GetChildCount() => children.Count;
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
