// Stand-in for the Unity engine's object model (the engine itself is not here): objects, components,
// the transform hierarchy and the lifecycle messages the engine sends to scripts by name. Plain: no
// rendering, physics or scene files; every object carries a RectTransform; world positions ignore
// rotation and scale.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every GameObject in a static list, each owning a component list whose first entry is
    /// its RectTransform, with children linked through Transform. SetActive, SetParent,
    /// AddComponent and Destroy call RefreshActive, which walks the tree and has each component's
    /// Refresh send Awake, OnEnable or OnDisable through Send. Send finds a method by name via
    /// reflection and caches it per type. Instantiate copies a tree with CloneTree using
    /// MemberwiseClone, then PointAtClone redirects fields that referred into the original tree.
    /// </summary>
    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;

        // A component goes by its object's name.
        public string name
        {
            get { return this is Component ? ((Component)this).gameObject.name : m_Name; }
            set
            {
                if (this is Component)
                {
                    ((Component)this).gameObject.name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        // A destroyed object compares equal to null and tests false, as in the engine.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> l_Map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.CloneTree(source, null, l_Map);
            copy.name = source.name + "(Clone)";
            foreach (Component component in l_Map.Values.OfType<Component>())
            {
                component.PointAtClone(l_Map);
            }
            copy.SetActive(source.activeSelf);
            return (T)l_Map[original];
        }

        /// <summary>
        /// Destruction happens at once here: the object tests false and OnDisable has run before
        /// this returns, whereas Unity marks the object and destroys it only after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                gameObject.DestroyTree();
            }
            else if (obj is Component component)
            {
                // Any component is removed here, a Transform included, whereas Unity refuses to
                // destroy a Transform and asks for the GameObject to be destroyed instead.
                component.m_Destroyed = true;
                component.Refresh();
                component.gameObject.m_Components.Remove(component);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            // There is one scene, so nothing is unloaded.
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_Running, m_Started;

        static Dictionary<(Type, string), MethodInfo> ms_Methods = new Dictionary<(Type, string), MethodInfo>();

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        // Awake the first time the object is active, then OnEnable/OnDisable as the component starts
        // or stops running (active in the hierarchy, enabled and not destroyed).
        internal void Refresh()
        {
            if (m_Destroyed || !m_GameObject.m_Live)
            {
                if (m_Running)
                {
                    m_Running = false;
                    Send("OnDisable");
                }
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                Send("Awake");
                if (m_Destroyed || !m_GameObject.m_Live)
                {
                    return;
                }
            }
            bool l_bRun = !(this is Behaviour) || ((Behaviour)this).enabled;
            if (l_bRun != m_Running)
            {
                m_Running = l_bRun;
                Send(l_bRun ? "OnEnable" : "OnDisable");
            }
        }

        // Calls a method of this component by name, private ones too, as the engine does; a string
        // value is converted to the method's parameter type. Returns false when there is none.
        internal bool Send(string methodName, object value = null)
        {
            MethodInfo method;
            if (!ms_Methods.TryGetValue((GetType(), methodName), out method))
            {
                for (Type type = GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                ms_Methods[(GetType(), methodName)] = method;
            }
            if (method == null)
            {
                return false;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new object[] { ConvertValue(value, parameters[0].ParameterType) };
            try
            {
                method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        static object ConvertValue(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, (string)value);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        // After cloning, references into the original tree are pointed at the matching clones.
        internal void PointAtClone(Dictionary<Object, Object> map)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    Object target;
                    if (value is Object obj && map.TryGetValue(obj, out target))
                    {
                        field.SetValue(this, target);
                    }
                    else if (value is Object[] array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < array.Length; ++i)
                        {
                            if (!ReferenceEquals(array[i], null) && map.TryGetValue(array[i], out target))
                            {
                                copy.SetValue(target, i);
                            }
                        }
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                if (m_GameObject != null)
                {
                    Refresh();
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> ms_All = new List<GameObject>();

        internal List<Component> m_Components = new List<Component>();
        internal bool m_Live = true;
        bool m_ActiveSelf = true;

        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            Attach(transform);
            ms_All.Add(this);
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            m_ActiveSelf = value;
            RefreshActive();
        }

        // Sends Awake/OnEnable/OnDisable down the tree when its active-in-hierarchy state changed.
        internal void RefreshActive()
        {
            bool l_bLive = !m_Destroyed && activeInHierarchy;
            if (l_bLive == m_Live)
            {
                return;
            }
            m_Live = l_bLive;
            foreach (Component component in m_Components.ToArray())
            {
                if (m_Live != l_bLive)
                {
                    return;
                }
                component.Refresh();
            }
            foreach (Transform child in transform.m_Children.ToArray())
            {
                child.gameObject.RefreshActive();
            }
        }

        void Attach(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            component.Refresh();
            return component;
        }

        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> l_Found = new List<T>();
            Collect(this, includeInactive, l_Found);
            return l_Found.ToArray();
        }

        static void Collect<T>(GameObject obj, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !obj.activeInHierarchy)
            {
                return;
            }
            found.AddRange(obj.m_Components.OfType<T>());
            foreach (Transform child in obj.transform.m_Children)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool l_bReceived = false;
            foreach (Component component in m_Components.ToArray())
            {
                l_bReceived |= component is Behaviour && component.Send(methodName, value);
            }
            if (!l_bReceived)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
            }
        }

        public static GameObject Find(string name)
        {
            return ms_All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_ActiveSelf = false;
            copy.m_Live = false;
            copy.layer = source.layer;
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)copy.transform;
            to.SetParent(parent, false);
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            to.sizeDelta = from.sizeDelta;
            map[source] = copy;
            map[from] = to;
            foreach (Component component in source.m_Components.Skip(1))
            {
                Component clone = (Component)ms_Clone.Invoke(component, null);
                clone.m_Awoken = clone.m_Running = clone.m_Started = false;
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.m_Children)
            {
                CloneTree(child.gameObject, to, map).m_ActiveSelf = child.gameObject.activeSelf;
            }
            return copy;
        }

        static MethodInfo ms_Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal void DestroyTree()
        {
            foreach (Transform child in transform.m_Children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            m_Destroyed = true;
            foreach (Component component in m_Components)
            {
                component.m_Destroyed = true;
                component.Refresh();
            }
            transform.SetParent(null, false);
            ms_All.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        Vector3 m_EulerAngles;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return m_Parent; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
        }

        // Angles are kept in 0..360, as the engine reads them back.
        public Vector3 localEulerAngles
        {
            get { return m_EulerAngles; }
            set { m_EulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        static float Wrap(float angle)
        {
            return ((angle % 360.0f) + 360.0f) % 360.0f;
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = newParent;
            if (newParent != null)
            {
                newParent.m_Children.Add(this);
            }
            if (worldPositionStays)
            {
                localPosition = newParent == null ? world : world - newParent.position;
            }
            gameObject.RefreshActive();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        // Centred on the object's position.
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2.0f, -sizeDelta.y / 2.0f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
