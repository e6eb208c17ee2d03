// Stand-in for the engine (UnityEngine): objects, components, transforms, the one scene, its
// frame step and its keys. Plain, not a rebuild: only what the command set and the other
// stand-ins call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this Object does not override ==, so a destroyed object still compares unequal
    /// to null; only the destroyed flag marks it.
    /// </summary>
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Scene.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// Clones a GameObject with its children and components, or a component with its
        /// GameObject. References inside the clone point at the clone's own parts, and arrays and
        /// lists are the clone's own copies.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneObject(source, map);
            clone.name = source.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            if (parent == null)
            {
                clone.transform.localPosition = source.transform.position;
                clone.transform.localEulerAngles = source.transform.eulerAngles;
            }
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            return (T)map[original];
        }

        private static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            map[source] = clone;
            clone.activeSelf = source.activeSelf;
            clone.layer = source.layer;
            clone.tag = source.tag;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localEulerAngles = source.transform.localEulerAngles;
            clone.transform.localScale = source.transform.localScale;
            map[source.transform] = clone.transform;
            foreach (Component component in source.components)
                if (!(component is Transform))
                    map[component] = clone.AddComponent(component.GetType());
            foreach (Transform child in source.transform.children.ToArray())
                CloneObject(child.gameObject, map).transform.SetParent(clone.transform, false);
            return clone;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour behaviour)
                ((Behaviour)to).enabled = behaviour.enabled;
            // Every instance field below MonoBehaviour is copied, private and non-serialized ones
            // too, while Unity's Instantiate copies only serialized fields and leaves the rest at
            // their defaults.
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(to, CloneValue(field.GetValue(from), map));
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.ContainsKey(o))
                return map[o];
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(CloneValue(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Destruction happens at once here, while Unity defers Destroy to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.SetParent(null, true);
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    Scene.Objects.Remove(t.gameObject);
                }
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public int layer;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Scene.Objects.Add(this);
        }

        public bool active
        {
            get { return activeSelf; }
            set { activeSelf = value; }
        }

        /// <summary>
        /// Valid while the object is in the one scene.
        /// </summary>
        public SceneManagement.Scene scene
        {
            get { return new SceneManagement.Scene(Scene.Objects.Contains(this)); }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes, with no OnEnable or OnDisable sent as Unity does.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Unity sends Awake and OnEnable to a new component at once; here none is sent, and a
        /// MonoBehaviour's first message is Start, from Step.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            component.OnAdded();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeSelf)
                return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>
        /// The whole name must match, while Unity also reads a name containing slashes as a path
        /// down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Scene.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// Any tag string is accepted and one that no object has gives null, unlike Unity, which
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Scene.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal virtual void OnAdded()
        {
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Calls the named method, public or not, once time seconds have passed. A name the
        /// object lacks does nothing.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Scene.Invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () => Scene.CallByName(this, methodName)));
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Vector3 worldAngles = eulerAngles;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                eulerAngles = worldAngles;
            }
        }

        /// <summary>
        /// The world position composes the parents' positions; rotations stay plain Euler angles
        /// added down the hierarchy.
        /// </summary>
        public Vector3 position
        {
            // A child's offset is neither rotated nor scaled by its parents here, unlike Unity,
            // and localScale moves nothing.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }
    }

    /// <summary>
    /// The one scene: every live GameObject, the pending Invoke calls, and the frame step that
    /// tests and the example call.
    /// </summary>
    public static class Scene
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<float, Action>> Invokes = new List<KeyValuePair<float, Action>>();

        internal static void Clear()
        {
            foreach (GameObject go in Objects)
                go.destroyed = true;
            Objects.Clear();
            Invokes.Clear();
        }

        /// <summary>
        /// Advances Time.time by deltaTime, calls Start once, then Update, then LateUpdate on the
        /// enabled MonoBehaviours of active objects, and runs the Invoke calls that are due. Keys
        /// pressed before it count as pressed during it.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Call("Start", b => !b.started, b => b.started = true);
            Call("Update", b => true, b => { });
            foreach (KeyValuePair<float, Action> due in Invokes.Where(i => i.Key <= Time.time).ToArray())
            {
                Invokes.Remove(due);
                due.Value();
            }
            Call("LateUpdate", b => true, b => { });
            Input.Pressed.Clear();
        }

        private static void Call(string method, Func<MonoBehaviour, bool> which, Action<MonoBehaviour> before)
        {
            MonoBehaviour[] live = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.destroyed || behaviour.gameObject.destroyed || !behaviour.enabled || !which(behaviour))
                    continue;
                before(behaviour);
                // An exception from Start, Update or LateUpdate ends the whole Step here, skipping
                // later scripts and the due Invoke calls, while Unity logs it and goes on.
                CallByName(behaviour, method);
            }
        }

        /// <summary>
        /// Calls the object's method of that name without parameters, public or not, as the engine
        /// does; a name it lacks does nothing. An error in the method escapes as itself.
        /// </summary>
        internal static void CallByName(MonoBehaviour behaviour, string method)
        {
            try
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Input
    {
        internal static readonly HashSet<string> Pressed = new HashSet<string>();

        /// <summary>
        /// The host presses a key; GetKeyDown sees it during the next frame step only.
        /// </summary>
        public static void Press(string key)
        {
            Pressed.Add(key);
        }

        /// <summary>
        /// Any key name is accepted, while Unity throws for a name it does not know.
        /// </summary>
        public static bool GetKeyDown(string key)
        {
            return Pressed.Contains(key);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly bool valid;

        public Scene(bool valid)
        {
            this.valid = valid;
        }

        public bool IsValid()
        {
            return valid;
        }
    }
}
