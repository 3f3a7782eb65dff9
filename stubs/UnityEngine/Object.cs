// Stand-in for the Unity engine (not a rebuild): objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        private string m_Name = string.Empty;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.LiveObjects())
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_WasLive;
        internal bool m_IsAsset;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { Engine.Sync(this); }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            RectTransform t = new RectTransform();
            t.m_GameObject = this;
            m_Components.Add(t);
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool isAsset
        {
            get { return m_IsAsset || (transform.parent != null && transform.parent.gameObject.isAsset); }
        }

        public void SetActive(bool value)
        {
            m_ActiveSelf = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (m_WasLive && c is Behaviour) Engine.Activate((Behaviour)c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (GameObject go in transform.Hierarchy())
                if (includeInactive || go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>Calls the method of that name on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in m_Components.ToArray())
                if (c is Behaviour) Engine.Send((Behaviour)c, methodName, value);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.LiveObjects())
                if (go.name == name) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public override string name { get { return m_GameObject.name; } }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        internal Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.m_GameObject = owner;
            Behaviour b = c as Behaviour;
            if (b != null) b.m_Awoken = b.m_OnEnabled = b.m_Started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true, m_Awoken, m_OnEnabled, m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                if (!gameObject.m_WasLive) return;
                if (value) Engine.Activate(this);
                else Engine.Disable(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public sealed class Coroutine
    {
        internal IEnumerator m_Routine;
        internal MonoBehaviour m_Owner;
        internal object m_Wait;
        internal int m_Frame;
        internal float m_ResumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
