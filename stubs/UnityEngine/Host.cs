// Stands in for the Unity engine: the host's own part, kept together. It holds the objects, sends
// the messages (Awake, Start, FixedUpdate, Update, OnGUI, OnDestroy, OnMouseDown...), steps frames
// on simulated time, loads the scenes a player registers, makes copies of prefabs, takes the input
// a player feeds and records the sounds played and the URLs opened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> destroyTimers = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static bool building;
        static float gameTime, fixedTime;
        static GameObject clickTarget;

        internal static readonly List<string> sounds = new List<string>();
        internal static readonly List<string> music = new List<string>();
        internal static readonly List<string> urls = new List<string>();

        public static bool Quitted { get; internal set; }

        // Sounds effects played, music started and URLs opened, oldest first.
        public static List<string> Sounds { get { return sounds; } }
        public static List<string> Music { get { return music; } }
        public static List<string> Urls { get { return urls; } }

        // The labels and text fields the last frame drew.
        public static List<string> Gui { get { return GUI.drawn; } }

        // Errors the scripts threw; a frame goes on after one, as in Unity.
        public static readonly List<string> Errors = new List<string>();

        // A fresh start: no objects, time at zero, no input, the given file for PlayerPrefs.
        public static void Reset(string prefsFile)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            scenes.Clear();
            destroyQueue.Clear();
            destroyTimers.Clear();
            building = false;
            gameTime = fixedTime = 0f;
            clickTarget = null;
            sounds.Clear();
            music.Clear();
            urls.Clear();
            Errors.Clear();
            Quitted = false;
            Time.frameCount = 0;
            Time.realtimeSinceStartup = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.mouseDown = Input.mouseUp = Input.mouseHeld = false;
            Input.keyDown = KeyCode.None;
            Input.touches = new Touch[0];
            Input.mousePosition = Vector3.zero;
            Screen.Reset();
            GUI.Reset();
            Application.loadedLevelName = string.Empty;
            Application.pendingLevel = null;
            PlayerPrefs.Open(prefsFile);
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Marks an object and what is under it as a prefab: it gets no messages and is not in the scene.
        public static GameObject Prefab(GameObject go)
        {
            go.templateRoot = true;
            return go;
        }

        // Live objects of the scene, oldest first.
        public static IEnumerable<GameObject> Objects
        {
            get
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && !go.template)
                    {
                        yield return go;
                    }
                }
            }
        }

        public static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject go in Objects)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is T t && !c.destroyed)
                    {
                        yield return t;
                    }
                }
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (!building && c is MonoBehaviour mb && !c.gameObject.template)
            {
                Awake(mb);
            }
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Send(mb, "Awake");
        }

        static MethodInfo Find(System.Type type, string message)
        {
            MethodInfo m;
            if (!messages.TryGetValue((type, message), out m))
            {
                for (System.Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                        BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                }
                messages[(type, message)] = m;
            }
            return m;
        }

        static object Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = Find(mb.GetType(), message);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(mb.GetType().Name + "." + message + ": " + e.InnerException);
                Console.Error.WriteLine(Errors[Errors.Count - 1]);
                return null;
            }
        }

        static void SendAll(string message, bool onlyStarted)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
            {
                if (mb.awoken && (mb.started || !onlyStarted) && mb.enabled && !mb.destroyed)
                {
                    Send(mb, message);
                }
            }
        }

        internal static void Broadcast(string message)
        {
            SendAll(message, false);
        }

        // Copies the object with its children: new components get the original's public fields,
        // and references into the original's hierarchy point at the copy's own objects.
        internal static GameObject Instantiate(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = Clone(original.transform, null, map, pairs).gameObject;
            copy.name = original.name + "(Clone)";
            Func<object, object> remap = null;
            remap = value =>
            {
                object found;
                if (value != null && map.TryGetValue(value, out found))
                {
                    return found;
                }
                Array array = value as Array;
                if (array != null)
                {
                    Array copied = (Array)array.Clone();
                    for (int i = 0; i < copied.Length; i++)
                    {
                        copied.SetValue(remap(copied.GetValue(i)), i);
                    }
                    return copied;
                }
                return value;
            };
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                p.Value.CopyFrom(p.Key, remap);
            }
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                Added(p.Value);
            }
            return copy;
        }

        static Transform Clone(Transform original, Transform parent, Dictionary<object, object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(original.gameObject.name);
            go.tag = original.gameObject.tag;
            map[original.gameObject] = go;
            foreach (Component c in original.gameObject.components)
            {
                Component copy = c is Transform ? go.transform : go.Add((Component)Activator.CreateInstance(c.GetType()));
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            if (parent != null)
            {
                go.transform.parent = parent;
            }
            foreach (Transform child in original.children)
            {
                Clone(child, go.transform, map, pairs);
            }
            return go.transform;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (t > 0f)
            {
                destroyTimers.Add(new KeyValuePair<Object, float>(obj, gameTime + t));
            }
            else
            {
                destroyQueue.Add(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    Send(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform)
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    Send(mb, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.transform.parent = null;
            go.destroyed = true;
            objects.Remove(go);
        }

        // Loads a registered scene now: every object not kept is destroyed, then the scene is made
        // and its objects get Awake once their fields are set.
        public static void LoadLevel(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Errors.Add("no scene " + name);
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keep)
                {
                    DestroyNow(go);
                }
            }
            Application.loadedLevelName = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
            {
                if (!mb.awoken)
                {
                    Awake(mb);
                }
            }
        }

        // The mouse goes down over the object: its scripts get OnMouseDown in the next frame.
        public static void Click(GameObject go)
        {
            // The object's scripts get OnMouseDown whether or not it has a collider or something
            // lies in front of it. Unity finds the object under the mouse with a raycast against
            // colliders.
            Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
            MouseButton(true);
            clickTarget = go;
        }

        public static void MouseTo(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
        }

        public static void MouseButton(bool down)
        {
            if (down)
            {
                Input.mouseDown = true;
            }
            else if (Input.mouseHeld)
            {
                Input.mouseUp = true;
            }
            Input.mouseHeld = down;
        }

        public static bool MouseHeld { get { return Input.mouseHeld; } }

        public static void Key(KeyCode key)
        {
            Input.keyDown = key;
        }

        public static void Type(string text)
        {
            GUI.typed += text;
        }

        public static void Backspace()
        {
            GUI.backspaces++;
        }

        // One finger: it stays down, standing still, until it ends.
        public static void Touch(TouchPhase phase, Vector3 screenPoint)
        {
            Input.touches = new Touch[] { new Touch { phase = phase, position = new Vector2(screenPoint.x, screenPoint.y) } };
        }

        // One frame of dt seconds on the game's own clock.
        public static void Frame(float dt)
        {
            Time.frameCount++;
            Time.realtimeSinceStartup += dt;
            float delta = dt * Time.timeScale;
            Time.deltaTime = delta;
            gameTime += delta;
            if (clickTarget != null)
            {
                foreach (Component c in clickTarget.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken)
                    {
                        Send(mb, "OnMouseDown");
                    }
                }
                clickTarget = null;
            }
            StartNew();
            // A Start written as a coroutine runs to each yield, and goes on once the WWW it waits on is done.
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> r in routines.ToArray())
            {
                // Coroutines resume here, before FixedUpdate and Update, whereas Unity resumes a
                // coroutine that yielded null after Update. Any yielded value other than an
                // unfinished WWW waits exactly one frame, so a WaitForSeconds lasts one frame
                // instead of its seconds.
                if (r.Key.destroyed || !(r.Value.Current is WWW w && !w.isDone) && !r.Value.MoveNext())
                {
                    routines.Remove(r);
                }
            }
            fixedTime += delta;
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendAll("FixedUpdate", true);
                foreach (Rigidbody r in Live<Rigidbody>())
                {
                    r.Step(Time.fixedDeltaTime);
                }
            }
            Time.deltaTime = delta;
            SendAll("Update", true);
            foreach (Animation a in Live<Animation>())
            {
                a.Step(delta);
            }
            foreach (AudioSource a in Live<AudioSource>())
            {
                a.Step(dt);
            }
            for (int i = destroyTimers.Count - 1; i >= 0; i--)
            {
                if (gameTime >= destroyTimers[i].Value)
                {
                    destroyQueue.Add(destroyTimers[i].Key);
                    destroyTimers.RemoveAt(i);
                }
            }
            GUI.drawn.Clear();
            // OnGUI is sent once per frame, whereas Unity calls it several times per frame, once
            // for layout and once for each event, including repaint.
            SendAll("OnGUI", true);
            EndOfFrame();
        }

        static void StartNew()
        {
            bool more = true;
            while (more)
            {
                more = false;
                foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                {
                    // Start also reaches scripts that are disabled, whereas Unity holds back Start
                    // until a script is enabled for the first time.
                    if (mb.awoken && !mb.started && !mb.destroyed)
                    {
                        mb.started = more = true;
                        if (Send(mb, "Start") is IEnumerator routine)
                        {
                            routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(mb, routine));
                        }
                    }
                }
            }
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in queue)
                {
                    DestroyNow(obj);
                }
            }
            Input.mouseDown = Input.mouseUp = false;
            Input.keyDown = KeyCode.None;
            GUI.typed = string.Empty;
            GUI.backspaces = 0;
            if (Input.touches.Length > 0)
            {
                TouchPhase phase = Input.touches[0].phase;
                if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
                {
                    Input.touches = new Touch[0];
                }
                else
                {
                    Input.touches[0].phase = TouchPhase.Stationary;
                }
            }
            if (Application.pendingLevel != null)
            {
                string name = Application.pendingLevel;
                Application.pendingLevel = null;
                LoadLevel(name);
            }
        }
    }
}
