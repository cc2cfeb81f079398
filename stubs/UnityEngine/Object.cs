// Stand-in for the Unity engine API (UnityEngine): the object tree, components and messages.
// Only the members that the game's scripts and the host call; Unity itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null and tests false, as in the engine.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a || !b) ? (!a && !b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0) => Engine.DestroyLater(obj, t);
        public static void DontDestroyOnLoad(Object target) => Root(target).keep = true;

        static GameObject Root(Object o)
        {
            var t = (o as GameObject ?? ((Component)o).gameObject).transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        public static Object FindObjectOfType(Type type) =>
            Engine.Scene.SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            var t = copy as Transform ?? (copy as GameObject ?? ((Component)copy).gameObject).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        // Copies the whole object tree into the scene; references inside the tree point to the copies.
        public static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is MonoBehaviour b)
                    foreach (var f in Engine.SerializedFields(b.GetType()))
                        f.SetValue(b, Remap(f.GetValue(b), map));
            return (Object)map[original];
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
            // Only arrays of engine objects are remapped element by element here, while Unity also
            // remaps references held in serialized List<T> fields of the copied scripts.
            if (value is System.Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (System.Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => c is not Transform))
            {
                var clone = c.CloneFor(copy);
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.SetParentLocal(copy.transform);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, keep, inScene;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Add(this);
        }

        public bool active { get => activeSelf; set => activeSelf = value; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Only an exact object name matches here, while Unity's Find also accepts a path of names
        /// separated by slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// An unknown tag gives an empty array here, while Unity throws when the tag is not defined
        /// in its tag manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();

        public Component[] GetComponentsInChildren(Type type) =>
            components.Where(type.IsInstanceOfType)
                .Concat(transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).SelectMany(t => t.gameObject.GetComponentsInChildren(type)))
                .ToArray();

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public Collider collider => GetComponent<Collider>();

        // Calls the method on every script of this object; false when none has it.
        public bool SendMessage(string methodName, object value = null) =>
            components.OfType<MonoBehaviour>().ToArray().Count(b => Engine.Call(b, methodName, value)) > 0;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        /// <summary>
        /// The tag is read-only on a component here, while Unity's Component.tag can also be set.
        /// </summary>
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
        public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);

        public Rigidbody rigidbody => gameObject.rigidbody;
        public Animation animation => gameObject.animation;
        public AudioSource audio => gameObject.audio;
        public GUIText guiText => gameObject.guiText;
        public GUITexture guiTexture => gameObject.guiTexture;
        public Collider collider => gameObject.collider;

        public void SendMessage(string methodName, object value = null)
        {
            // A missing receiver gives a plain log line here, while Unity logs an error under its
            // default RequireReceiver option.
            if (!gameObject.SendMessage(methodName, value)) Debug.Log($"SendMessage {methodName} has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (var t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            foreach (var b in GetComponentsInChildren(typeof(MonoBehaviour))) Engine.Call((MonoBehaviour)b, methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // A copy starts fresh, as a script's constructor sets it, and takes the serialized (public) fields.
        internal override Component CloneFor(GameObject owner)
        {
            var c = (MonoBehaviour)Activator.CreateInstance(GetType());
            c.gameObject = owner;
            c.enabled = enabled;
            foreach (var f in Engine.SerializedFields(GetType()))
                f.SetValue(c, f.GetValue(this) is System.Array a ? a.Clone() : f.GetValue(this));
            return c;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Resume(co);
            return co;
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var (p, r) = (position, rotation);
                SetParentLocal(value);
                (position, rotation) = (p, r);
            }
        }

        internal void SetParentLocal(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public int childCount => children.Count;

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Scale(Quaternion.Inverse(parent.rotation) * (value - parent.position), Vector3.Inverse(parent.lossyScale));
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
        internal float scale => Math.Max(Math.Abs(lossyScale.x), Math.Max(Math.Abs(lossyScale.y), Math.Abs(lossyScale.z)));

        public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Translate(Vector3 translation) => position = position + rotation * translation;
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            if ((worldPosition - position).sqrMagnitude > 0) rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }
}
