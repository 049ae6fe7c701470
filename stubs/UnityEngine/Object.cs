// Stand-in for Unity's engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
                EngineHost.ScheduleDestroy(obj, Time.time + t);
        }

        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = (original is Component c ? c.gameObject : (GameObject)original).Clone(map);
            EngineHost.AwakeTree(clone);
            return map[original];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object result = Instantiate(original);
            Transform t = result is Component c ? c.transform : ((GameObject)result).transform;
            // Awake has already run by this point, with the copy still at the original's position.
            // Unity places the copy at the given position and rotation before its Awake is called.
            t.position = position;
            t.rotation = rotation;
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        private bool active = true;
        internal bool prefab;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            EngineHost.Register(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool inScene
        {
            get { return !destroyed && !transform.root.gameObject.prefab; }
        }

        public void SetActive(bool value)
        {
            // This stub only stores the flag. Unity's SetActive also calls OnEnable or OnDisable
            // on the scripts, and calls Awake on scripts that have not woken yet.
            active = value;
        }

        private void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.GetValue(c) == null && f.FieldType.IsClass && f.FieldType.IsSerializable && !f.IsNotSerialized
                    && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string) && !f.FieldType.IsArray
                    && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            Attach(c);
            if (c is MonoBehaviour m && !EngineHost.building && inScene && activeInHierarchy)
                EngineHost.Awake(m);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
                return null;
            Component found = GetComponent(type);
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren(type);
            return found;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return (T)GetComponentInChildren(typeof(T));
        }

        public static GameObject Find(string name)
        {
            return EngineHost.ActiveObjects().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineHost.ActiveObjects().FirstOrDefault(g => g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.ActiveObjects().Where(g => g.tag == tag).ToArray();
        }

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
                received |= EngineHost.Call(m, methodName);
            // This is logged as an ordinary message, whereas Unity's default SendMessage reports a
            // missing receiver as an error.
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        // Copies this object and its children: public fields of scripts, all state of the engine's
        // own components, with references inside the copied tree pointing at the copies.
        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            GameObject clone = CloneTree(map);
            clone.name = name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component source && !(source is Transform))
                    CopyFields(source, (Component)pair.Value, map);
            return clone;
        }

        private GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(name);
            clone.tag = tag;
            clone.layer = layer;
            clone.active = active;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            map[this] = clone;
            map[transform] = clone.transform;
            foreach (Component c in components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in transform.children)
                child.gameObject.CloneTree(map).transform.SetParent(clone.transform, false);
            return clone;
        }

        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            bool script = source is MonoBehaviour;
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // Scripts have only their public, serialized fields copied. Unity's
                    // Instantiate also copies private fields marked SerializeField.
                    if (f.Name == "owner" || (script && (!f.IsPublic || f.IsNotSerialized)))
                        continue;
                    object value = f.GetValue(source);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        value = mapped;
                    f.SetValue(copy, value);
                }
            copy.OnCloned();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        internal virtual void OnCloned()
        {
        }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }

        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public Animation animation { get { return owner.animation; } }
        public AudioSource audio { get { return owner.audio; } }
        public Collider collider { get { return owner.collider; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it calls nothing. In Unity, enabled is a property
        /// whose change calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.Pending { target = this, method = methodName, due = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.invokes.RemoveAll(p => p.target == this && p.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineHost.invokes.Exists(p => p.target == this && p.method == methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            EngineHost.Resume(c);
            return c;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        private Vector3 localPos;
        private Quaternion localRot = Quaternion.identity;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
            set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition - position != Vector3.zero)
                rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Vector3 TransformDirection(float x, float y, float z)
        {
            return rotation * new Vector3(x, y, z);
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.name == name);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
