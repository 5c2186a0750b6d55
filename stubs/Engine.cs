// Stand-in for the engine's player loop: object registry, message order, frame loop, destroys, coroutines, scene loads
// and prefab copies. Members marked host-facing are how host/ and tests/ drive it; the scripts never call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int PersistentSceneHandle = -1;
        /// <summary>
        /// Unlike the engine, whose frame length varies, every frame here is 5 of these ticks (1/60
        /// s) and every fixed step is 6 (1/50 s, the engine's default fixedDeltaTime). So 6 frames
        /// (30 ticks) hold 5 FixedUpdates, and frame 1, which ends at tick 5, holds none.
        /// </summary>
        private const int TicksPerSecond = 300;
        private const int TicksPerFrame = 5;
        private const int TicksPerFixedStep = 6;

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<GameObject> _pending = new List<GameObject>();
        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static readonly Dictionary<int, string> _sceneNames = new Dictionary<int, string>();
        private static readonly List<(Object target, float time)> _destroyQueue = new List<(Object, float)>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        private static int _sceneHandle;
        private static int _lastHandle;
        private static string _pendingScene;
        private static bool _building;
        private static int _suspendActivation;
        private static long _ticks;
        private static long _fixedTicks;
        private static bool _inFixedStep;
        private static int _frameCount;

        /// <summary>host-facing: where log, error and exception lines go.</summary>
        public static TextWriter Out = Console.Out;

        /// <summary>host-facing: called with the scene's name when a scene is loaded, before its objects awake.</summary>
        public static event Action<string> SceneLoaded;

        /// <summary>host-facing: set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static float CurrentTime => (_inFixedStep ? _fixedTicks : _ticks) / (float)TicksPerSecond;

        internal static float DeltaTime => _inFixedStep ? TicksPerFixedStep / (float)TicksPerSecond : TicksPerFrame / (float)TicksPerSecond;

        internal static int SceneHandle => _sceneHandle;

        internal static string SceneName(int handle)
        {
            if (handle == PersistentSceneHandle)
            {
                return "DontDestroyOnLoad";
            }
            return _sceneNames.TryGetValue(handle, out string name) ? name : "";
        }

        /// <summary>host-facing: forgets every object, scene, coroutine and the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in _objects)
            {
                gameObject._destroyed = true;
                gameObject._components.ForEach(component => component._destroyed = true);
            }
            _objects.Clear();
            _pending.Clear();
            _builders.Clear();
            _sceneNames.Clear();
            _destroyQueue.Clear();
            _coroutines.Clear();
            _sceneHandle = 0;
            _lastHandle = 0;
            _pendingScene = null;
            _building = false;
            _suspendActivation = 0;
            _ticks = 0;
            _fixedTicks = 0;
            _inFixedStep = false;
            _frameCount = 0;
            QuitRequested = false;
            SceneLoaded = null;
            Input.Reset();
            Physics.ResetState();
        }

        /// <summary>host-facing: the code that builds the scene of that name.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            _builders[name] = builder;
        }

        /// <summary>host-facing: loads a scene at once, as the engine does with the first scene.</summary>
        public static void LoadSceneNow(string name)
        {
            DoLoadScene(name);
        }

        /// <summary>host-facing: makes a GameObject and its children a prefab asset: no messages, never found, kept across loads.</summary>
        public static void MarkAsset(GameObject gameObject)
        {
            gameObject._isAsset = true;
            foreach (GameObject member in Hierarchy(gameObject))
            {
                member._live = false;
                _pending.Remove(member);
            }
        }

        /// <summary>host-facing: runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            long frameEnd = _ticks + TicksPerFrame;
            while (_fixedTicks + TicksPerFixedStep <= frameEnd)
            {
                _fixedTicks += TicksPerFixedStep;
                _inFixedStep = true;
                RunStarts();
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                _inFixedStep = false;
            }
            _ticks = frameEnd;
            _frameCount++;
            RunStarts();
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            RunDestroys();
            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                DoLoadScene(scene);
            }
            Input.EndFrame();
        }

        /// <summary>host-facing: runs frames for that many seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * TicksPerSecond / TicksPerFrame);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step();
            }
        }

        internal static void RequestSceneLoad(string name)
        {
            if (!_builders.ContainsKey(name))
            {
                Out.WriteLine("error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            _pendingScene = name;
        }

        private static void DoLoadScene(string name)
        {
            _sceneHandle = 0;
            for (int round = 0; round < 10; round++)
            {
                List<GameObject> doomed = _objects.FindAll(o => o.transform.parent == null && !o._isAsset && !o._persistent);
                if (doomed.Count == 0)
                {
                    break;
                }
                foreach (GameObject gameObject in doomed)
                {
                    DestroyNow(gameObject);
                }
            }
            _pending.Clear();
            _destroyQueue.RemoveAll(entry => !entry.target);
            _sceneHandle = ++_lastHandle;
            _sceneNames[_sceneHandle] = name;
            _building = true;
            try
            {
                _builders[name]();
            }
            finally
            {
                _building = false;
            }
            SceneLoaded?.Invoke(name);
            List<GameObject> created = new List<GameObject>(_pending);
            _pending.Clear();
            foreach (GameObject gameObject in created)
            {
                gameObject._live = true;
            }
            ActivateObjects(created);
        }

        internal static void Register(GameObject gameObject)
        {
            gameObject._sceneHandle = _sceneHandle;
            _objects.Add(gameObject);
            if (_building)
            {
                _pending.Add(gameObject);
            }
            else
            {
                gameObject._live = true;
            }
        }

        private static bool IsLive(GameObject gameObject)
        {
            if (gameObject._destroyed || !gameObject._live)
            {
                return false;
            }
            GameObject root = gameObject.transform.root.gameObject;
            return !root._isAsset && (root._persistent || gameObject._sceneHandle == _sceneHandle);
        }

        /// <summary>Every component of type T on live, active objects, in creation order (T may be an interface).</summary>
        internal static IEnumerable<T> Live<T>()
        {
            // Every broadcast goes out in object creation order, then in component order on each
            // object, where the engine promises no such order and lets its Script Execution Order
            // settings change it.
            int count = _objects.Count;
            for (int i = 0; i < count && i < _objects.Count; i++)
            {
                GameObject gameObject = _objects[i];
                if (!IsLive(gameObject) || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (gameObject is T self)
                {
                    yield return self;
                }
                List<Component> components = gameObject._components;
                int componentCount = components.Count;
                for (int j = 0; j < componentCount && j < components.Count; j++)
                {
                    if (components[j] is T found && !components[j]._destroyed)
                    {
                        yield return found;
                    }
                }
            }
        }

        private static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> result = new List<GameObject>();
            void Visit(GameObject gameObject)
            {
                result.Add(gameObject);
                foreach (Transform child in gameObject.transform._children.ToArray())
                {
                    Visit(child.gameObject);
                }
            }
            Visit(root);
            return result;
        }

        // ---- messages ----

        private static MethodInfo FindMessage(Type type, string message)
        {
            if (_messages.TryGetValue((type, message), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type current = type; current != null && found == null && current != typeof(Object); current = current.BaseType)
            {
                foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == message && method.GetParameters().Length <= 1 && !method.IsAbstract)
                    {
                        found = method;
                        break;
                    }
                }
            }
            _messages[(type, message)] = found;
            return found;
        }

        private static void Call(Component component, string message, object argument = null)
        {
            MethodInfo method = FindMessage(component.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine && component is MonoBehaviour behaviour)
                {
                    StartCoroutine(behaviour, routine);
                }
            }
            catch (TargetInvocationException exception)
            {
                PrintException(exception.InnerException);
            }
        }

        internal static void PrintException(Exception exception)
        {
            MethodBase site = exception.TargetSite;
            string where = site == null ? "" : " (" + site.DeclaringType?.Name + "." + site.Name + ")";
            Out.WriteLine("exception: " + exception.GetType().Name + ": " + exception.Message + where);
        }

        /// <summary>Sends a message to every component of the object that has it (collision and trigger messages).</summary>
        internal static void SendMessage(GameObject gameObject, string message, object argument)
        {
            if (!IsLive(gameObject))
            {
                return;
            }
            foreach (Component component in gameObject._components.ToArray())
            {
                if (!component._destroyed && component._awoken)
                {
                    Call(component, message, argument);
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (Component component in Live<Component>())
            {
                if (component._started && component.IsEnabled && !component._destroyed && component.gameObject.activeInHierarchy)
                {
                    Call(component, message);
                }
            }
        }

        private static void RunStarts()
        {
            foreach (Component component in Live<Component>())
            {
                if (component._awoken && !component._started && component.IsEnabled && !component._destroyed && component.gameObject.activeInHierarchy)
                {
                    component._started = true;
                    Call(component, "Start");
                }
            }
        }

        // ---- activation ----

        private static void Activate(Component component)
        {
            if (component._destroyed || !component.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!component._awoken)
            {
                component._awoken = true;
                Call(component, "Awake");
            }
            if (!component._destroyed && component.IsEnabled && !component._onEnableCalled && component.gameObject.activeInHierarchy)
            {
                component._onEnableCalled = true;
                Call(component, "OnEnable");
            }
        }

        private static void ActivateObjects(List<GameObject> gameObjects)
        {
            foreach (GameObject gameObject in gameObjects)
            {
                if (!IsLive(gameObject))
                {
                    continue;
                }
                foreach (Component component in gameObject._components.ToArray())
                {
                    Activate(component);
                }
            }
        }

        private static void Disable(Component component)
        {
            if (component._onEnableCalled)
            {
                component._onEnableCalled = false;
                Call(component, "OnDisable");
            }
        }

        internal static void OnComponentAdded(Component component)
        {
            if (_suspendActivation == 0 && IsLive(component.gameObject))
            {
                Activate(component);
            }
        }

        internal static void OnActivityChanged(GameObject gameObject, bool wasActive)
        {
            if (_suspendActivation > 0 || !IsLive(gameObject) || gameObject.activeInHierarchy == wasActive)
            {
                return;
            }
            List<GameObject> hierarchy = Hierarchy(gameObject);
            if (gameObject.activeInHierarchy)
            {
                ActivateObjects(hierarchy);
            }
            else
            {
                foreach (GameObject member in hierarchy)
                {
                    foreach (Component component in member._components.ToArray())
                    {
                        Disable(component);
                    }
                    _coroutines.RemoveAll(routine => routine._owner.gameObject == member);
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour behaviour)
        {
            if (_suspendActivation > 0 || !IsLive(behaviour.gameObject) || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (behaviour.enabled)
            {
                Activate(behaviour);
            }
            else
            {
                Disable(behaviour);
            }
        }

        // ---- destroy ----

        internal static void Destroy(Object target, float delay)
        {
            if (!target)
            {
                return;
            }
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            // Destroying a prefab asset is silently ignored here, where the engine refuses it and
            // logs an error about destroying assets.
            if (gameObject != null && gameObject.transform.root.gameObject._isAsset)
            {
                return;
            }
            _destroyQueue.Add((target, CurrentTime + delay));
        }

        private static void RunDestroys()
        {
            float now = CurrentTime;
            List<(Object target, float time)> due = _destroyQueue.FindAll(entry => entry.time <= now + 1e-4f);
            _destroyQueue.RemoveAll(entry => entry.time <= now + 1e-4f);
            foreach ((Object target, float _) in due)
            {
                if (target is GameObject gameObject)
                {
                    DestroyNow(gameObject);
                }
                else if (target is Component component && !(component is Transform) && !component._destroyed)
                {
                    Disable(component);
                    if (component._awoken)
                    {
                        Call(component, "OnDestroy");
                    }
                    component._destroyed = true;
                    component.gameObject._components.Remove(component);
                    _coroutines.RemoveAll(routine => routine._owner == component);
                }
                else if (target is ScriptableObject)
                {
                    // A destroyed ScriptableObject is only marked here, where the engine would
                    // also send it OnDisable and OnDestroy.
                    target._destroyed = true;
                }
            }
        }

        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject._destroyed)
            {
                return;
            }
            List<GameObject> hierarchy = Hierarchy(gameObject);
            foreach (GameObject member in hierarchy)
            {
                foreach (Component component in member._components.ToArray())
                {
                    Disable(component);
                }
            }
            foreach (GameObject member in hierarchy)
            {
                foreach (Component component in member._components.ToArray())
                {
                    if (component._awoken && !component._destroyed)
                    {
                        Call(component, "OnDestroy");
                    }
                }
            }
            gameObject.transform.parent?._children.Remove(gameObject.transform);
            foreach (GameObject member in hierarchy)
            {
                member._destroyed = true;
                foreach (Component component in member._components)
                {
                    component._destroyed = true;
                }
                _objects.Remove(member);
                _coroutines.RemoveAll(routine => routine._owner.gameObject == member);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { _owner = owner, _startFrame = _frameCount };
            coroutine._stack.Push(routine);
            Advance(coroutine);
            if (!coroutine._done)
            {
                _coroutines.Add(coroutine);
            }
            return coroutine;
        }

        private static void Advance(Coroutine coroutine)
        {
            while (coroutine._stack.Count > 0)
            {
                IEnumerator top = coroutine._stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception exception)
                {
                    PrintException(exception);
                    break;
                }
                if (!moved)
                {
                    coroutine._stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    coroutine._stack.Push(nested);
                    continue;
                }
                // Any other yielded value, null or not, only waits for the next frame's coroutine
                // pass, where the engine resumes WaitForFixedUpdate after a fixed step and
                // WaitForEndOfFrame after rendering.
                coroutine._waitFor = yielded as Coroutine;
                coroutine._resumeTime = yielded is WaitForSeconds wait ? CurrentTime + wait._seconds : 0f;
                coroutine._startFrame = _frameCount;
                return;
            }
            coroutine._done = true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (coroutine._done || coroutine._startFrame == _frameCount || CurrentTime + 1e-4f < coroutine._resumeTime
                    || (coroutine._waitFor != null && !coroutine._waitFor._done))
                {
                    continue;
                }
                if (!coroutine._owner || !coroutine._owner.gameObject.activeInHierarchy)
                {
                    coroutine._done = true;
                }
                else
                {
                    Advance(coroutine);
                }
            }
            _coroutines.RemoveAll(routine => routine._done);
        }

        // ---- prefab copies ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original is ScriptableObject asset)
            {
                ScriptableObject copy = ScriptableObject.CreateInstance(asset.GetType());
                CopyFields(asset, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = asset.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            List<GameObject> sources = Hierarchy(source);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> copies = new List<GameObject>();
            _suspendActivation++;
            try
            {
                foreach (GameObject from in sources)
                {
                    GameObject to = new GameObject(from.name) { layer = from.layer };
                    to._activeSelf = from._activeSelf;
                    map[from] = to;
                    map[from.transform] = to.transform;
                    to.transform.localPosition = from.transform.localPosition;
                    to.transform.localRotation = from.transform.localRotation;
                    to.transform.localScale = from.transform.localScale;
                    if (from != source)
                    {
                        to.transform.SetParent((Transform)map[from.transform.parent], false);
                    }
                    foreach (Component component in from._components)
                    {
                        if (!(component is Transform) && !component._destroyed)
                        {
                            Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                            made._gameObject = to;
                            to._components.Add(made);
                            map[component] = made;
                        }
                    }
                    copies.Add(to);
                }
                foreach (GameObject from in sources)
                {
                    foreach (Component component in from._components)
                    {
                        if (map.TryGetValue(component, out object made) && !(component is Transform))
                        {
                            if (component is Behaviour behaviour)
                            {
                                ((Behaviour)made)._enabled = behaviour._enabled;
                            }
                            CopyFields(component, made, map);
                        }
                    }
                }
                GameObject root = copies[0];
                root.name = source.name + "(Clone)";
                if (parent != null)
                {
                    root.transform.SetParent(parent, false);
                }
                if (position.HasValue)
                {
                    root.transform.position = position.Value;
                    root.transform.rotation = rotation.Value;
                }
            }
            finally
            {
                _suspendActivation--;
            }
            if (!_building)
            {
                ActivateObjects(copies);
            }
            return (Object)map[original];
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool stubType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type type = from.GetType(); type != null && type != typeof(Object) && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour) && type != typeof(ScriptableObject) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || (field.IsInitOnly && !stubType))
                    {
                        continue;
                    }
                    if (!stubType && !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    if (TryCopyValue(field.GetValue(from), map, out object value))
                    {
                        field.SetValue(to, value);
                    }
                }
            }
        }

        private static bool TryCopyValue(object value, Dictionary<object, object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (value is Object obj)
            {
                copy = map.TryGetValue(obj, out object mapped) ? mapped : obj;
                return true;
            }
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (!TryCopyValue(array.GetValue(i), map, out object element))
                    {
                        return false;
                    }
                    result.SetValue(element, i);
                }
                copy = result;
                return true;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    if (!TryCopyValue(item, map, out object element))
                    {
                        return false;
                    }
                    list.Add(element);
                }
                copy = list;
                return true;
            }
            if (type.IsSerializable && !(value is Delegate))
            {
                object made = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, made, map);
                copy = made;
                return true;
            }
            return false;
        }
    }
}
