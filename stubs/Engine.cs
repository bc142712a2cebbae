/*
 * Stand-in for the Unity engine's core, written here because Unity can't run outside its editor:
 * objects and components, their lifecycle (Awake, Start, Update, OnDestroy), coroutines and the
 * frames that drive them. Engine is this stand-in's own class: the start (player/) and the tests use
 * it in place of Unity's player loop to register scenes, run frames and find what is on screen.
 * The screen is the console: each change is printed once, as one line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;

        public static bool Quit;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        internal static List<string> sceneNames = new List<string>();
        internal static List<Action> sceneBuilders = new List<Action>();
        internal static Scene building;

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Registers a scene under its name; the order of registration gives its build index.</summary>
        public static void RegisterScene(string name, Action build)
        {
            sceneNames.Add(name);
            sceneBuilders.Add(build);
        }

        /// <summary>Destroys every object and forgets every scene, for a fresh game.</summary>
        public static void Reset()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
                DestroyNow(root);
            coroutines.Clear();
            toDestroy.Clear();
            sceneNames.Clear();
            sceneBuilders.Clear();
            SceneManager.loaded.Clear();
            SceneManager.active = null;
            Time.time = 0f;
            Time.timeScale = 1f;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Quit = false;
        }

        /// <summary>The components of type T on the objects that are shown, in creation order.</summary>
        public static List<T> Shown<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameStep) && !Quit; i++)
                Frame();
        }

        public static void Frame()
        {
            // Every frame advances exactly FrameStep seconds scaled by timeScale, which is 0.02 at
            // a scale of 1. In Unity, deltaTime follows the real time the frame took.
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> scripts = Shown<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts)
            {
                if (script && script.awoken && !script.started && script.isActiveAndEnabled)
                {
                    script.started = true;
                    IEnumerator routine = Call(script, "Start") as IEnumerator;
                    if (routine != null)
                        script.StartCoroutine(routine);
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script && script.started && script.isActiveAndEnabled)
                    Call(script, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
                coroutine.Step();

            foreach (GameObject obj in toDestroy.ToList())
                if (obj)
                    DestroyNow(obj);
            toDestroy.Clear();
        }

        internal static void Print(string line)
        {
            if (building == null)
                Console.WriteLine(line);
        }

        /// <summary>Calls Awake on the scripts of an object that is shown and of its shown children.</summary>
        internal static void Wake(GameObject obj)
        {
            if (building != null || !obj.activeInHierarchy)
                return;
            foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToList())
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
            }
            foreach (Transform child in obj.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static void DestroyNow(GameObject obj)
        {
            foreach (Transform child in obj.transform.children.ToList())
                DestroyNow(child.gameObject);
            foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>())
                if (script.awoken)
                    Call(script, "OnDestroy");
            foreach (Component component in obj.components)
                component.destroyed = true;
            obj.destroyed = true;
            obj.transform.Attach(null);
            objects.Remove(obj);
        }

        static object Call(MonoBehaviour script, string name)
        {
            MethodInfo method;
            if (!methods.TryGetValue((script.GetType(), name), out method))
            {
                for (Type type = script.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                  BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(script.GetType(), name)] = method;
            }
            try
            {
                return method == null ? null : method.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.destroyed;
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here: passing a component throws an
            // InvalidCastException, whereas Unity removes just that component.
            Engine.toDestroy.Add((GameObject)obj);
        }

        /// <summary>Copies an object with its children and components; references inside the copied
        /// hierarchy, button listeners included, point at the copies.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            foreach (Component clone in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                               BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(clone);
                        if (value is Object && map.ContainsKey((Object)value))
                            field.SetValue(clone, map[(Object)value]);
                        else if (value is UnityEvent)
                            field.SetValue(clone, ((UnityEvent)value).Copy(map));
                    }
                }
            }
            Engine.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.active = original.active;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        Scene ownScene;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            ownScene = Engine.building ?? SceneManager.active;
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        internal Scene scene
        {
            get { return transform.parent == null ? ownScene : transform.parent.gameObject.scene; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Showing or hiding calls no OnEnable or OnDisable here, unlike Unity; showing only wakes
        /// the scripts that haven't yet had Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Print(name + (value ? " shown" : " hidden"));
            Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine up to its first yield, then once a frame while it waits.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        internal override Component Clone()
        {
            MonoBehaviour clone = (MonoBehaviour)base.Clone();
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// This is a plain value that moving the parent doesn't change. In Unity, position is the
        /// world position and follows the parent's transform.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            Attach(parent);
            Engine.Wake(gameObject);
        }

        internal void Attach(Transform parent)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent != null)
                parent.children.Add(this);
        }

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation.x, translation.y, translation.z);
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool isDone
        {
            // Always true, so a load counts as finished at once; in Unity, isDone is true only
            // when the load has completed.
            get { return true; }
        }
    }

    public sealed class Coroutine
    {
        MonoBehaviour owner;
        IEnumerator routine;
        object waitFor;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void MoveNext()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    Finish();
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish();
                return;
            }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds)
                resumeAt = Time.time + ((WaitForSeconds)waitFor).seconds;
        }

        /// <summary>A coroutine stops with its owner's object being destroyed or hidden.</summary>
        internal void Step()
        {
            if (done)
                return;
            if (!owner || !owner.gameObject.activeInHierarchy)
                Finish();
            else if (waitFor is WaitForSeconds ? Time.time >= resumeAt : !(waitFor is Coroutine) || ((Coroutine)waitFor).done)
                MoveNext();
        }

        void Finish()
        {
            done = true;
            Engine.coroutines.Remove(this);
        }
    }
}
