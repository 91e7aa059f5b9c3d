// Engine stand-in: the part of the Unity engine that the game's scripts rely on (objects and
// components, activation and messages, frames, coroutines, Invoke, Instantiate, Destroy, scenes),
// run by a host program through Engine. It is not Unity and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original); }

        public static void Destroy(Object obj) { if (obj != null) Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Engine.kept.Add(go.transform.root.gameObject);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.ActiveObjects().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }

        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform ownTransform;
        private bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool atRoot)
        {
            this.name = name;
            ownTransform = new RectTransform();
            Attach(ownTransform);
            if (atRoot) Engine.roots.Add(ownTransform);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Engine.Sync(this);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public static GameObject Find(string name) { return Engine.ActiveObjects().FirstOrDefault(g => g.name == name); }

        /// <summary>Calls the method of that name on every script of this object, as Unity does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = Engine.FindMethod(script.GetType(), methodName);
                if (method == null) continue;
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = parameters.Length == 0 ? null
                    : new[] { value is IConvertible && parameters[0].ParameterType != typeof(object)
                        ? Convert.ChangeType(value, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : value };
                Engine.Invoke(script, method, args);
            }
            if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled == value) return; isEnabled = value; if (gameObject != null) Engine.Sync(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Engine.Error("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartRoutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Invoke(this, Engine.FindMethod(GetType(), methodName), null));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time });
        }

        public static void print(object message) { Console.WriteLine(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal Coroutine waitingFor;
        internal int lastFrame;
        internal bool done;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        /// <summary>World position: the parents' positions plus the local one (no rotation or scale).</summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            Siblings().Remove(this);
            parentTransform = newParent;
            Siblings().Add(this);
            if (worldPositionStays) position = world;
            Engine.Sync(gameObject);
        }

        private List<Transform> Siblings() { return parentTransform == null ? Engine.roots : parentTransform.children; }

        public Transform GetChild(int index) { return children[index]; }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings();
            siblings.Remove(this);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
        }

        /// <summary>A child by name, or a descendant by an "a/b/c" path; inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found == null) return null;
            }
            return found;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    /// <summary>
    /// The host's side of the engine: the one static world of objects, the frame loop, scenes,
    /// and the errors that scripts threw (printed, as Unity's console shows them).
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;
        private static bool loading;
        internal static string sceneName = "";

        public static readonly List<string> errors = new List<string>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Clears the world, the clock and the in-memory preferences (for tests).</summary>
        public static void Reset()
        {
            roots.Clear(); kept.Clear(); destroyQueue.Clear(); routines.Clear(); invokes.Clear(); errors.Clear();
            DG.Tweening.DOTween.active.Clear();
            pendingScene = null; sceneName = "";
            Time.time = 0; Time.frameCount = 0;
            Application.isPlaying = true;
            PlayerPrefs.DeleteAll();
            Social.reported.Clear();
        }

        public static IEnumerable<GameObject> Roots() { return roots.Select(t => t.gameObject).ToList(); }

        /// <summary>
        /// The object at a path of names from a root joined by "/", or null; "name#2" is the second
        /// of the objects of that name there.
        /// </summary>
        public static GameObject FindPath(string path)
        {
            IEnumerable<Transform> level = roots;
            Transform found = null;
            foreach (string part in path.Split('/'))
            {
                string[] nameAndIndex = part.Split('#');
                int index = nameAndIndex.Length > 1 && int.TryParse(nameAndIndex[1], out int n) ? n - 1 : 0;
                found = level.Where(t => t.name == nameAndIndex[0]).Skip(index).FirstOrDefault();
                if (found == null) return null;
                level = found.children;
            }
            return found.gameObject;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Step();
        }

        public static void Step()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            List<MonoBehaviour> scripts = ActiveObjects().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started || !Live(script)) continue;
                script.started = true;
                Message(script, "Start");
            }
            foreach (MonoBehaviour script in scripts)
                if (script.started && Live(script)) Message(script, "Update");

            foreach (Coroutine routine in routines.ToList())
            {
                if (routine.done || routine.lastFrame == Time.frameCount) continue;
                if (routine.waitingFor != null ? routine.waitingFor.done : Time.time >= routine.resumeAt - 1e-4f) Advance(routine);
            }

            foreach (Invocation due in invokes.Where(i => Time.time >= i.at - 1e-4f).ToList())
            {
                invokes.Remove(due);
                if (!due.owner.destroyed) Invoke(due.owner, FindMethod(due.owner.GetType(), due.method), null);
            }

            DG.Tweening.DOTween.Tick(Time.deltaTime);
            Input.keysUp.Clear();
            EndOfFrame();
        }

        private static void EndOfFrame()
        {
            foreach (Object obj in destroyQueue.ToList()) DestroyNow(obj);
            destroyQueue.Clear();
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (Transform root in roots.ToList())
                if (!kept.Contains(root.gameObject)) DestroyNow(root.gameObject);
            sceneName = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (Transform root in roots.ToList()) Sync(root.gameObject);
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            pendingScene = name;
        }

        private static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            if (go.destroyed) return;
            MarkDestroyed(go);
            Sync(go, true);
            go.transform.parent?.children.Remove(go.transform);
            roots.Remove(go.transform);
            kept.Remove(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components) component.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        private static bool Live(MonoBehaviour script) { return script.enabled && script.gameObject.activeInHierarchy; }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (Transform root in roots.ToList()) Collect(root, found);
            return found;
        }

        private static void Collect(Transform t, List<GameObject> found)
        {
            if (!t.gameObject.activeSelf) return;
            found.Add(t.gameObject);
            foreach (Transform child in t.children.ToList()) Collect(child, found);
        }

        /// <summary>
        /// Brings the scripts below go in line with their activation: Awake then OnEnable when
        /// they become active in the hierarchy, OnDisable (and their coroutines stopped) when not.
        /// </summary>
        internal static void Sync(GameObject go, bool force = false)
        {
            if (loading && !force) return;
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                if (!script.awoken && go.activeInHierarchy)
                {
                    script.awoken = true;
                    Message(script, "Awake");
                }
                if (!script.onEnabled && script.awoken && Live(script))
                {
                    script.onEnabled = true;
                    Message(script, "OnEnable");
                }
                else if (script.onEnabled && !Live(script))
                {
                    script.onEnabled = false;
                    Message(script, "OnDisable");
                }
                if (!go.activeInHierarchy) StopRoutines(script);
            }
            foreach (Transform child in go.transform.children.ToList()) Sync(child.gameObject, force);
        }

        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            loading = wasLoading;
            copy.name = source.name + "(Clone)";
            roots.Add(copy.transform);
            Sync(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = CopyTree(child.gameObject, map).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        /// <summary>Public fields copied; references into the cloned tree point at the clone's own objects.</summary>
        private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour behaviour) ((Behaviour)copy).enabled = behaviour.enabled;
            foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.IsInitOnly) continue;
                object value = field.GetValue(source);
                if (value is IList list && !(value is Array && ((Array)value).Rank > 1))
                {
                    IList listCopy = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType());
                    for (int i = 0; i < list.Count; i++)
                        if (value is Array) listCopy[i] = Remap(list[i], map); else listCopy.Add(Remap(list[i], map));
                    value = listCopy;
                }
                field.SetValue(copy, Remap(value, map));
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            return value is Object obj && map.TryGetValue(obj, out Object mapped) ? mapped : value;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            routines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Coroutine routine in routines.Where(r => r.owner == owner).ToList())
            {
                routine.done = true;
                routines.Remove(routine);
            }
        }

        private static void Advance(Coroutine routine)
        {
            routine.lastFrame = Time.frameCount;
            routine.waitingFor = null;
            while (routine.stack.Count > 0)
            {
                bool more;
                try { more = routine.stack.Peek().MoveNext(); }
                catch (Exception e) { Error(e.ToString()); more = false; routine.stack.Clear(); }
                if (routine.done) return;
                if (!more)
                {
                    routine.stack.Pop();
                    continue;
                }
                object current = routine.stack.Peek().Current;
                if (current is IEnumerator nested) { routine.stack.Push(nested); continue; }
                routine.resumeAt = current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
                routine.waitingFor = current as Coroutine;
                return;
            }
            routine.done = true;
            routines.Remove(routine);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        private static void Message(MonoBehaviour script, string name)
        {
            MethodInfo method = FindMethod(script.GetType(), name);
            if (method == null) return;
            object result = Invoke(script, method, null);
            if (result is IEnumerator routine) script.StartCoroutine(routine);
        }

        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            if (method == null) return null;
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Error(e.InnerException.ToString()); return null; }
        }

        public static void Error(string message)
        {
            errors.Add(message);
            Console.WriteLine("error: " + message);
        }
    }
}
