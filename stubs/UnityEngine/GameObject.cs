// Stand-in for the engine's GameObject: a live hierarchy of objects with components, searched by
// name and tag, activated, cloned and destroyed for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool awoken;
        bool m_Active = true;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            m_Transform = (Transform)AddInternal(typeof(Transform));
            awoken = true;
            if (components != null) foreach (Type t in components) AddComponent(t);
        }
        GameObject(string name, bool bare) { this.name = name; All.Add(this); }

        internal static GameObject CreateBare(string name, Type transformType)
        {
            var go = new GameObject(name, false);
            go.m_Transform = (Transform)go.AddInternal(transformType);
            return go;
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept in this stub; Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string can be set here; Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool isStatic { get; set; }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get { return m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>
        /// Every object reports the active scene in this stub; in Unity this is the scene the
        /// object actually belongs to, which can differ when several scenes are loaded.
        /// </summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            bool now = activeInHierarchy;
            if (was == now) return;
            foreach (GameObject go in SelfAndDescendants())
            {
                if (now && !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                {
                    if (!(c is Behaviour b)) continue;
                    if (now) { if (!b.awoken) { b.awoken = true; Messages.Call(b, "Awake"); } if (b.enabled) Messages.Call(b, "OnEnable"); }
                    else { if (b.enabled) Messages.Call(b, "OnDisable"); Scheduler.StopCoroutines(b as MonoBehaviour); }
                }
            }
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in m_Transform.children.ToList())
                foreach (GameObject go in child.gameObject.SelfAndDescendants()) yield return go;
        }

        internal Component AddInternal(Type type)
        {
            if (m_Transform != null && typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(m_Transform)) return m_Transform;
                return ReplaceTransform(type);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            components.Add(c);
            return c;
        }

        Transform ReplaceTransform(Type type)
        {
            var t = (Transform)Activator.CreateInstance(type, true);
            t.m_GameObject = this;
            Transform old = m_Transform;
            old.CopyTo(t);
            t.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = t;
            foreach (Transform child in old.children) { child.m_Parent = t; t.children.Add(child); }
            components[components.IndexOf(old)] = t;
            m_Transform = t;
            return t;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            Component c = AddInternal(componentType);
            if (c is Behaviour b && activeInHierarchy && awoken)
            {
                b.awoken = true;
                Messages.Call(b, "Awake");
                if (b.enabled) Messages.Call(b, "OnEnable");
            }
            return c;
        }

        internal void AwakeTree()
        {
            foreach (GameObject go in SelfAndDescendants()) go.awoken = true;
            foreach (GameObject go in SelfAndDescendants().ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is Behaviour b && !b.awoken) { b.awoken = true; Messages.Call(b, "Awake"); if (b.enabled) Messages.Call(b, "OnEnable"); }
            }
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => c != null && type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c != null && c.GetType().Name == type); }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => c != null && type.IsInstanceOfType(c)).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return SelfAndDescendants().Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => go.components).Where(c => c != null && type.IsInstanceOfType(c)).ToArray();
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type) { return GetComponentsInParent(type, false).FirstOrDefault(); }
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            for (Transform t = m_Transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    list.AddRange(t.gameObject.components.Where(c => c != null && type.IsInstanceOfType(c)));
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour b) found |= Messages.Call(b, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored here, since each object is sent DontRequireReceiver,
            // so nothing is logged when no object in the tree has the method; Unity with
            // RequireReceiver logs an error in that case.
            foreach (GameObject go in SelfAndDescendants().ToList()) go.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in All.Where(g => g.activeInHierarchy && g.transform.parent == null && g.name == parts[0]))
                {
                    Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// No match gives null here for any string; Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return All.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshRenderer>();
            // In this stub the mesh is empty apart from its name, and Cylinder, Plane and Quad all
            // get a BoxCollider; Unity gives built-in geometry, a CapsuleCollider to Cylinder and
            // a MeshCollider to Plane and Quad.
            go.AddComponent(type == PrimitiveType.Sphere ? typeof(SphereCollider) : type == PrimitiveType.Capsule ? typeof(CapsuleCollider) : typeof(BoxCollider));
            return go;
        }

        internal void DestroyTree()
        {
            foreach (Transform child in m_Transform.children.ToList()) child.gameObject.DestroyTree();
            foreach (Component c in components.ToList())
                if (c is Behaviour b) { if (b.enabled && activeInHierarchy) Messages.Call(b, "OnDisable"); Messages.Call(b, "OnDestroy"); }
            foreach (Component c in components) { c.destroyed = true; Scheduler.StopCoroutines(c as MonoBehaviour); }
            if (m_Transform.parent != null) m_Transform.parent.children.Remove(m_Transform);
            All.Remove(this);
            destroyed = true;
        }

        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var go = CreateBare(name, m_Transform.GetType());
            go.layer = layer; go.tag = tag; go.m_Active = m_Active; go.isStatic = isStatic;
            map[this] = go;
            map[m_Transform] = go.m_Transform;
            m_Transform.CopyTo(go.m_Transform);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                var copy = c.CloneComponent();
                copy.m_GameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in m_Transform.children)
            {
                GameObject cc = child.gameObject.CloneTree(map);
                cc.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.children.Add(cc.m_Transform);
            }
            return go;
        }
    }
}
