// Stand-in for the game engine's objects (namespace UnityEngine): game objects and their
// components, the transform hierarchy, Instantiate and Destroy, and the attributes the scripts
// carry. Not the engine: just enough for the game's scripts to run; SceneRunner drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj, float t = 0f) => SceneRunner.Destroy(obj, t);

        // One scene only: there is nothing to keep across loads.
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>Copies the whole hierarchy; references into it point at the copy's own parts.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = original.CloneTree(null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component))
                CopyFields(pair.Key, pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        // As the engine serializes: public and [SerializeField] fields are copied, the others keep
        // the values the new object was built with.
        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type type = source.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        field.SetValue(target, Remap(field.GetValue(source), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object part)) return part;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // In this stub, dictionaries are copied entry for entry. Unity does not serialize
            // dictionary fields, so a copy there gets only what its field initializer builds.
            if (value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
            return value;
        }

        internal Object CloneRaw() => (Object)MemberwiseClone();

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            SceneRunner.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            if (component is Transform rect)
            {
                // A RectTransform takes the place of the plain transform.
                rect.SetParent(transform.parent, false);
                transform.SetParent(null, false);
                components[0] = transform = rect;
            }
            else
                components.Add(component);
            if (activeInHierarchy) SceneRunner.Wake(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            // In this stub, turning an object off, or turning off its parent, calls nothing. Unity
            // runs OnDisable on the enabled behaviours beneath it.
            if (!wasActive && activeInHierarchy) SceneRunner.Activate(this);
        }

        public void SendMessage(string methodName) => SceneRunner.SendToObject(this, methodName);

        internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(name);
            copy.activeSelf = false;
            map[this] = copy;
            foreach (Component component in components)
            {
                var part = (Component)Activator.CreateInstance(component.GetType(), true);
                part.gameObject = copy;
                if (part is Transform transformPart)
                    copy.components[0] = copy.transform = transformPart;
                else
                    copy.components.Add(part);
                map[component] = part;
            }
            copy.transform.SetParent(parent, false);
            foreach (Transform child in transform.children)
                child.gameObject.CloneTree(copy.transform, map).activeSelf = child.gameObject.activeSelf;
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub, setting enabled only stores the flag. Unity calls OnEnable or OnDisable
        /// when the flag changes on an active object.
        /// </summary>
        [field: SerializeField] public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => SceneRunner.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => SceneRunner.Invoke(this, methodName, time);
    }

    /// <summary>Local position, rotation and scale, composed with the parent's.</summary>
    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }

        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }

        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 position
        {
            get => m_Parent is null ? m_LocalPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
            set
            {
                if (m_Parent is null) { m_LocalPosition = value; return; }
                Vector3 local = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position), scale = m_Parent.lossyScale;
                m_LocalPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Transform parent { get => m_Parent; set => SetParent(value, true); }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            m_Parent?.children.Remove(this);
            m_Parent = parent;
            parent?.children.Add(this);
            // In this stub, SetParent with worldPositionStays restores position and rotation but
            // leaves localScale unchanged. Unity also adjusts the local scale to keep the world
            // scale.
            if (!worldPositionStays) return;
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax = new Vector2(1f, 1f);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header) => this.header = header;
    }

    public sealed class ExecuteInEditMode : Attribute { }
}
