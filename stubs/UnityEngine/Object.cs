// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
// Not a rebuild of the engine: no rendering and no physics, only what the game scripts call,
// doing the real work (hierarchy, look-ups, messages, copies, end-of-frame destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !IsNull(o);
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().Name})";

        /// <summary>Marks the object for removal at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (!IsNull(o)) Host.destroyQueue.Add(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            // A child object marks its whole root tree as kept here, whereas Unity applies
            // DontDestroyOnLoad only when given a root object or a component on one.
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>The first component of that type on an active object.</summary>
        public static Object FindObjectOfType(Type type) =>
            Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        /// <summary>
        /// Copies the object with its children and components; fields that point inside the
        /// original point inside the copy. The copy is placed, active, and awakes at once.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = source.CopyTree(null, map);
            foreach (var component in map.Values.OfType<Component>()) component.Remap(map);
            copy.name = source.name + "(Clone)";
            // The copy is always made active here, even from an inactive original; Unity keeps the
            // original's active state, so cloning an inactive object gives an inactive clone.
            copy.activeField = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Awaken(copy);
            return original is GameObject ? copy : map[original];
        }

        internal object MemberwiseCopy() => MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeField = true, keptOnLoad;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }
        GameObject(string name, bool withTransform)
        {
            this.name = name;
            Host.objects.Add(this);
            if (withTransform) transform = (Transform)AddComponent(typeof(Transform));
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeField;
        public bool activeInHierarchy => !destroyed && activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeField == value) return;
            bool was = activeInHierarchy;
            activeField = value;
            if (was && !activeInHierarchy) Host.Deactivated(this);
            else if (!was && activeInHierarchy) Host.Awaken(this);
        }

        /// <summary>Finds an active object by name, or by a path from a root ("A/B").</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            var found = Host.Live().FirstOrDefault(g => g.name == parts[0] && g.activeInHierarchy && (parts.Length == 1 || g.transform.parent == null));
            if (found == null || parts.Length == 1) return found;
            var child = found.transform.Find(string.Join("/", parts.Skip(1)));
            return child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            components.Add(component);
            // Adding a second Transform replaces the object's transform in this stub; Unity
            // refuses to add another Transform to an object that already has one.
            if (component is Transform t) transform = t;
            if (!Host.loading && activeInHierarchy) Host.Awake(component);
            return component;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        public Component[] GetComponentsInChildren(Type type) =>
            transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.GetComponents(type)).ToArray();

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();

        /// <summary>Calls the named method on every component that has it, as the engine sends messages.</summary>
        public void SendMessage(string method) => Host.Send(this, method, null, false);
        public void SendMessage(string method, object value) => Host.Send(this, method, value, true);

        internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, false) { activeField = activeField, tag = tag, layer = layer };
            map[this] = copy;
            foreach (var component in components.Where(c => !c.destroyed))
            {
                // MemberwiseCopy copies every field, private and non-serialized ones included,
                // while Unity's Instantiate carries over only the fields it serializes.
                var clone = (Component)component.MemberwiseCopy();
                clone.owner = copy;
                clone.ResetCopy();
                map[component] = clone;
                copy.components.Add(clone);
                if (clone is Transform t) copy.transform = t;
            }
            copy.transform.parentField = parent;
            parent?.children.Add(copy.transform);
            foreach (var child in transform.children.ToList()) child.gameObject.CopyTree(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public Rigidbody rigidbody => owner.rigidbody;
        public Renderer renderer => owner.renderer;
        public AudioSource audio => owner.audio;
        public Collider collider => owner.collider;

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public Component GetComponent(string type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public Component[] GetComponents(Type type) => owner.GetComponents(type);
        public Component[] GetComponentsInChildren(Type type) => owner.GetComponentsInChildren(type);

        internal virtual void ResetCopy() { }

        /// <summary>After a copy, points fields that referred inside the original at the copy's parts.</summary>
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (var type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.Name == nameof(owner) || field.FieldType.IsValueType || field.FieldType == typeof(string)) continue;
                    var value = field.GetValue(this);
                    if (value is Object o) { if (map.TryGetValue(o, out var mapped)) field.SetValue(this, mapped); }
                    else if (value is System.Array array)
                    {
                        var copy = (System.Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out var m)) copy.SetValue(m, i);
                        field.SetValue(this, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var item in list) copy.Add(item is Object x && map.TryGetValue(x, out var m) ? m : item);
                        field.SetValue(this, copy);
                    }
                }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>A copy starts with no children; the copy's own children are added to it.</summary>
        internal override void ResetCopy() => children = new List<Transform>();

        public Transform parent
        {
            get => parentField;
            set
            {
                var p = position; var r = rotation;
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
                position = p; rotation = r;
            }
        }

        public Vector3 position
        {
            // World position here combines only parent positions and rotations and ignores
            // localScale, and the setter likewise; Unity's position also applies each parent's
            // scale.
            get => parentField == null ? localPosition : parentField.position + parentField.rotation * localPosition;
            set => localPosition = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * (value - parentField.position);
        }

        public Quaternion rotation
        {
            get => parentField == null ? localRotation : parentField.rotation * localRotation;
            set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Transform root => parentField == null ? this : parentField.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Looks up a child by name, or a path of names ("A/B").</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
                if ((current = current.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return current;
        }
        public Transform FindChild(string path) => Find(path);

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Translate(Vector3 move) => position += rotation * move;
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position);
        /// <summary>
        /// Scale is ignored here as well, unlike Unity's InverseTransformPoint, which also divides
        /// out the transform's scale.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in children.ToList())
                foreach (var t in child.SelfAndDescendants()) yield return t;
        }
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                    Host.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu path is dropped; Unity's attribute keeps it and exposes it through its
        /// componentMenu property.
        /// </summary>
        public AddComponentMenu(string menu) { }
    }
}
