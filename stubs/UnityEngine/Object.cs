// Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop, coroutines and
// scene loading, with only the members that the game's scripts call. Nothing is drawn. The host
// (example/) drives it through UnityHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        // A destroyed object equals null and is false, as in Unity.
        public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { UnityHost.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            if (root.gameObject.roots == UnityHost.keptRoots) return;
            root.gameObject.roots.Remove(root.gameObject);
            root.gameObject.roots = UnityHost.keptRoots;
            UnityHost.keptRoots.Add(root.gameObject);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)UnityHost.Clone((GameObject)(Object)original);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return UnityHost.AllRoots().SelectMany(r => r.GetComponentsInChildren<Component>()).Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // The root list this object belongs to while it has no parent; null for a prefab.
        internal List<GameObject> roots;
        bool active = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            roots = UnityHost.sceneRoots;
            roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : roots != null); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) UnityHost.Activation(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && !UnityHost.building) UnityHost.Wake(c as MonoBehaviour);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.children) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return list.ToArray();
        }

        /// <summary>Finds an active object by name, or by a path "A/B/C" whose first part stands anywhere.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject root in UnityHost.AllRoots())
            {
                GameObject found = FindFrom(root, parts);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindFrom(GameObject go, string[] parts)
        {
            if (!go.activeInHierarchy) return null;
            if (go.name == parts[0])
            {
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                GameObject found = FindFrom(child.gameObject, parts);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Calls the named method, public or not, on each component that has one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToList())
            {
                MethodInfo m = UnityHost.FindMethod(c.GetType(), methodName);
                if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject.activeInHierarchy && this is MonoBehaviour mb && mb.awoken)
                    UnityHost.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine, frame = UnityHost.frameCount };
            UnityHost.coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopCoroutine(IEnumerator routine) { UnityHost.coroutines.RemoveAll(c => c.routine == routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
        internal int frame;

        // Runs the routine to its next yield, unless it is still waiting (scaled game time).
        internal void Step()
        {
            if (wait > 0) { wait -= Time.deltaTime; if (wait > 1e-4f) return; }
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { UnityHost.LogException(e); more = false; }
            if (!more) { UnityHost.coroutines.Remove(this); return; }
            wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        }
    }
}
