// Stand-in for the game engine, which can't run here: the objects, components and frame loop that
// the scripts in src/ use. A scene is the list of its GameObjects; the start (example/) builds each
// scene through Engine.loader and runs its frames with Engine.Step.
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

        /// <summary>
        /// Only a null reference is false here; in Unity a destroyed object is also false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        public static Object FindObjectOfType(Type type) =>
            Engine.scene.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            // No Awake is sent in this stub, unlike Unity, which calls Awake before OnEnable.
            if (activeSelf) Engine.Send(component, "OnEnable");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var component in components.ToArray()) Engine.Send(component, value ? "OnEnable" : "OnDisable");
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The engine's own part: the loaded scene, its loader and one frame at 50 frames a second.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static Action<string> loader;
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines =
            new List<(MonoBehaviour, IEnumerator, float)>();

        public static void Load(string name)
        {
            foreach (var o in scene.ToArray()) o.SetActive(false);
            scene.Clear();
            started.Clear();
            routines.Clear();
            loader(name);
        }

        public static void Step()
        {
            Input.down = Input.pressed;
            Input.pressed = null;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // A component that is disabled on its first frame is still marked as started, so it
            // never gets Start; Unity would call Start once it is enabled.
            foreach (var c in Live()) if (started.Add(c)) Send(c, "Start");
            foreach (var c in Live()) Send(c, "Update");
            foreach (var r in routines.ToArray())
            {
                if (r.at > Time.time) continue;
                routines.Remove(r);
                if (r.owner.gameObject.activeSelf) Resume(r.owner, r.routine);
            }
            foreach (var c in Live()) Send(c, "OnGUI");
            Input.down = null;
        }

        static Component[] Live() => scene.Where(o => o.activeSelf).SelectMany(o => o.components).ToArray();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        /// <summary>Calls an engine message or a tapped button's method, public or private, as the engine does.</summary>
        public static void Send(Component component, string message)
        {
            if (component is Behaviour behaviour && !behaviour.enabled) return;
            var method = component.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { method?.Invoke(component, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }
}
