// Engine stand-in: the object model (objects, game objects, components, behaviours) with the
// engine's fake null after Destroy, Instantiate's deep clone and the lifecycle hooks of the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;
        public HideFlags hideFlags;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Unity's ToString adds the type in parentheses after the name. This stub returns the name
        /// alone.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Destruction takes effect at the end of the frame, or once the delay has passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
                return;
            EngineLoop.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity applies DontDestroyOnLoad only to a root object or a component on one, and
            // warns otherwise. This stub marks the root of whatever hierarchy the target belongs
            // to.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    return go;
                Component c = go.FindComponent(type);
                if (c != null)
                    return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;
        internal bool keepOnLoad;
        /// <summary>Stands in for scene or asset content: Find makes missing children, GetComponent adds missing engine components.</summary>
        internal bool placeholder;
        /// <summary>The asset this object was made from, for the asset table.</summary>
        internal string assetName;
        Transform ownTransform;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            // Every game object here gets a RectTransform. Unity gives a plain Transform unless
            // the object is UI.
            ownTransform = new RectTransform();
            ownTransform.AttachTo(this);
            components.Add(ownTransform);
            if (inScene)
                EngineLoop.Register(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parent)
                    if (!t.gameObject.active)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (value && inScene && activeInHierarchy)
                EngineLoop.AwakeTree(this);
        }

        public bool CompareTag(string value) { return tag == value; }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public Component GetComponent(Type type)
        {
            Component found = FindComponent(type);
            if (found == null && placeholder && !type.IsAbstract && type.Assembly == typeof(GameObject).Assembly)
                found = AddComponent(type);
            return found;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T)
                    found.Add((T)(object)c);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform))
                return ownTransform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.AttachTo(this);
            components.Add(c);
            c.OnAdded();
            if (inScene && c is MonoBehaviour && activeInHierarchy)
                EngineLoop.Awake((MonoBehaviour)c);
            return c;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            foreach (Transform child in new List<Transform>(ownTransform.children))
                child.gameObject.DestroyNow();
            foreach (Component c in components)
                c.destroyed = true;
            ownTransform.SetParentRaw(null);
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        GameObject owner;

        internal void AttachTo(GameObject go) { owner = go; }
        internal virtual void OnAdded() { }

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

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }

        internal override void DestroyNow()
        {
            if (owner != null)
                owner.components.Remove(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { value };
            return StartCoroutine((IEnumerator)method.Invoke(this, args));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.stopped = true;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool stopped;
        internal float resumeTime;
        internal int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Instantiate's deep clone: the hierarchy, its components and their field values, with references inside the clone remapped.</summary>
    static class Cloner
    {
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneObjects(source, null, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
                CopyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            EngineLoop.RegisterTree(root);
            if (root.activeInHierarchy)
                EngineLoop.AwakeTree(root);
            return map[original];
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject clone = new GameObject(source.name, false);
            clone.active = source.active;
            clone.layer = source.layer;
            clone.tag = source.tag;
            clone.placeholder = source.placeholder;
            clone.assetName = source.assetName;
            clone.transform.SetParentRaw(parent);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            ((RectTransform)clone.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AttachTo(clone);
                clone.components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.children)
                CloneObjects(child.gameObject, clone.transform, map, pairs);
            return clone;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour)
                ((Behaviour)copy).enabled = ((Behaviour)source).enabled;
            Assembly engine = typeof(Object).Assembly;
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engineType = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // For types outside the engine assembly, this stub copies only public fields.
                    // Unity also copies private fields marked SerializeField.
                    if (f.IsInitOnly || (!engineType && !f.IsPublic))
                        continue;
                    object value;
                    if (TryCopy(f.GetValue(source), f.FieldType, map, out value))
                        f.SetValue(copy, value);
                }
            }
        }

        /// <summary>Copies what the engine serializes: values, strings, object references and lists or arrays of them.</summary>
        static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object mapped;
                if (value != null && map.TryGetValue((Object)value, out mapped))
                    result = mapped;
                return true;
            }
            if (type.IsValueType || type == typeof(string))
                return true;
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            // Unity also deep-copies fields of Serializable classes and lists of them. This stub
            // leaves such a field as the copy's constructor set it.
            if (element == null || !(element.IsValueType || element == typeof(string) || typeof(Object).IsAssignableFrom(element)))
                return false;
            if (value == null)
                return true;
            IList items = (IList)value;
            IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < items.Count; i++)
            {
                object item;
                TryCopy(items[i], element, map, out item);
                if (type.IsArray)
                    list[i] = item;
                else
                    list.Add(item);
            }
            result = list;
            return true;
        }
    }
}
