// A plain stand-in for the Unity engine, not the engine: objects, components and the behaviours'
// messages, timers and coroutines, which Engine.Frame drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject copy = (original as GameObject ?? (original as Component).gameObject).Copy();
            return (T)(original is GameObject ? copy : (Object)copy.GetComponent(original.GetType()));
        }

        /// <summary>
        /// Only a GameObject can be destroyed here: a component passed in fails the cast and
        /// throws, where Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public int layer;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        /// <summary>A new object joins the current scene.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Add(new Transform());
            Engine.scene.Add(this);
        }

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable message is sent, where Unity sends them.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Out of a scene load, a new behaviour wakes at once, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = Add(new T());
            if (!Engine.loading && Engine.scene.Contains(this)) (c as MonoBehaviour)?.Send("Awake");
            return c;
        }

        /// <summary>
        /// A message that no behaviour takes is dropped silently, where Unity by default logs an
        /// error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) b.Send(methodName, value);
        }

        T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Copies this object and its components into the scene; a field that refers to this object
        /// or one of its components refers to the copy's.
        /// </summary>
        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name + "(Clone)") { layer = layer, tag = tag };
            Dictionary<object, object> map = new Dictionary<object, object> { [this] = copy, [transform] = copy.transform };
            foreach (Component c in components.Skip(1))
                map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (Component c in components)
                for (Type t = c.GetType(); t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (t != typeof(MonoBehaviour)) // the copy's own timers and coroutines start empty
                        {
                            object value = f.GetValue(c);
                            f.SetValue(map[c], value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                        }
            if (!Engine.loading)
                copy.SendMessage("Awake");
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public override string ToString() => "";
    }

    /// <summary>A child keeps its local place and turn, so it moves and turns with its parent.</summary>
    public class Transform : Component
    {
        /// <summary>
        /// A plain field, so setting it keeps the local position and the object jumps, where
        /// Unity's parent setter keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // No scale enters here, unlike Unity, where the parents' scale stretches the child's
            // local position.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public override string ToString() => $"enabled={enabled}";
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Timer { public string method; public float next, rate; }
        internal class Routine { public IEnumerator steps; public float until; public int frame; }

        internal bool started;
        internal List<Timer> timers = new List<Timer>();
        internal List<Routine> routines = new List<Routine>();

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            timers.Add(new Timer { method = methodName, next = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => timers.RemoveAll(t => t.method == methodName);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName));

        /// <summary>Runs the routine to its first yield at once, as Unity does.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { steps = routine };
            if (Step(r)) routines.Add(r);
        }

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds that much game time.</summary>
        internal bool Step(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError($"{GetType().Name} coroutine: {e.GetType().Name}: {e.Message}");
                return false;
            }
            r.frame = Time.frameCount;
            r.until = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
            return true;
        }

        /// <summary>Calls a message by name, public or not; what it throws is printed, as Unity's console does.</summary>
        internal object Send(string method, object arg = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError($"{GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
                return null;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
