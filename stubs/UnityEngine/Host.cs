// Stand-in for the Unity engine's player loop and its static services (Time, Input, Screen, Application,
// PlayerPrefs, Resources, SceneManager, Debug, Cursor, GUI). Host is the host side, not engine API: it
// registers the build list, runs frames, feeds input, prints the screen and resets everything for a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static bool loading;
        private static int pendingScene = -1;
        private static List<GameObject> pointed = new List<GameObject>();
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static readonly List<string> gui = new List<string>();
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested { get; private set; }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.loaded = !loading;
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        public static void AddScene(string name, Action build) => buildList.Add((name, build));

        // Loads the first scene of the build list at once.
        public static void Start()
        {
            pendingScene = 0;
            LoadPending();
        }

        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
        }

        public static void Frame(float deltaTime = 1f / 30f)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                if (b.Message("Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            Physics();
            Pointer();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && b.started)) b.Message("Update");
            foreach (MonoBehaviour b in Behaviours())
            {
                foreach (var invoke in b.invokes.Where(i => i.at <= Time.time).ToList())
                {
                    b.invokes.Remove(invoke);
                    b.Message(invoke.method);
                }
                foreach (Coroutine routine in b.routines.Where(r => r.Due).ToList())
                    if (b.gameObject.activeInHierarchy) routine.Step();
                b.routines.RemoveAll(r => r.done);
            }
            foreach (Component c in Live().SelectMany(g => g.components).ToList())
                if (!(c is Behaviour b) || b.enabled) c.Tick(deltaTime);
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && b.started)) b.Message("LateUpdate");
            gui.Clear();
            // OnGUI runs once per frame here, only to record what it draws. Unity calls it several
            // times per frame, once per GUI event such as layout and repaint.
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled)) b.Message("OnGUI");
            LoadPending();
        }

        private static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        internal static void RequestScene(int index) => pendingScene = index;
        internal static int SceneIndex(string name) => buildList.FindIndex(s => s.name == name);

        private static void LoadPending()
        {
            if (pendingScene < 0) return;
            int index = pendingScene;
            pendingScene = -1;
            Scene old = SceneManager.active;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
            SceneManager.active = new Scene(buildList[index].name, index);
            loading = true;
            try { buildList[index].build(); }
            finally { loading = false; }
            List<GameObject> built = objects.Where(g => !g.loaded).ToList();
            built.ForEach(g => g.loaded = true);
            foreach (GameObject go in built.Where(g => g.transform.parent == null && g.activeInHierarchy)) Activate(go);
            SceneManager.Changed(old);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                b.Message("Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) b.Message("OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.Where(c => !(c is MonoBehaviour))) c.Activated();
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy) Wake(b);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken && b.enabled) b.Message("OnDisable");
                b.StopAllCoroutines();
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.self) Deactivate(child.gameObject);
        }

        internal static void DestroyNow(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) b.Message("OnDestroy");
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go.transform.parent = null;
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        // Trigger colliders overlapping another collider in the same space (screen or world) get
        // OnTriggerEnter2D and OnTriggerExit2D, both sides.
        private static void Physics()
        {
            // Only trigger overlaps are checked, once every frame, and no FixedUpdate is sent.
            // Unity runs physics at fixed steps with FixedUpdate, and it sends trigger messages
            // only when one of the two objects has a Rigidbody2D.
            List<Collider2D> colliders = Live().SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders.Where(c => c.isTrigger))
                foreach (Collider2D b in colliders.Where(c => c != a && c.OnScreen == a.OnScreen && c.Overlaps(a)))
                    now.Add((a, b));
            foreach (var (a, b) in now.Except(touching).ToList()) Contact(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in touching.Except(now).ToList()) Contact(a, b, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void Contact(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Message(message, b, true);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Message(message, a, true);
        }

        // The mouse sends pointer enter, exit and click to the UI under it, and OnMouseDown to the
        // world collider under it.
        private static void Pointer()
        {
            Vector2 mouse = Input.mousePosition;
            var hits = new List<RaycastResult>();
            EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = mouse }, hits);
            var under = new List<GameObject>();
            if (hits.Count > 0)
                for (Transform t = hits[0].gameObject.transform; t != null; t = t.parent) under.Add(t.gameObject);
            var data = new PointerEventData(EventSystem.current) { position = mouse };
            foreach (GameObject go in pointed.Except(under).Where(g => g))
                foreach (IPointerExitHandler h in go.GetComponents<IPointerExitHandler>()) h.OnPointerExit(data);
            foreach (GameObject go in under.Except(pointed))
                foreach (IPointerEnterHandler h in go.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
            pointed = under;
            foreach (int button in new[] { 0, 1 }.Where(Input.GetMouseButtonDown))
            {
                data.button = button == 0 ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right;
                // The click goes out as soon as the button is pressed. In Unity, OnPointerClick
                // comes on release, and only if the button went down over the same object.
                GameObject target = under.FirstOrDefault(g => g.GetComponents<IPointerClickHandler>().Length > 0);
                foreach (IPointerClickHandler h in target?.GetComponents<IPointerClickHandler>() ?? new IPointerClickHandler[0]) h.OnPointerClick(data);
            }
            if (Input.GetMouseButtonDown(0) && Camera.main != null)
            {
                Vector2 world = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Every enabled world collider under the point gets OnMouseDown, unlike Unity,
                // which sends it only to the nearest collider hit.
                foreach (Collider2D c in Live().SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled && !c.OnScreen && c.Contains(world)))
                    foreach (MonoBehaviour m in c.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Message("OnMouseDown");
            }
        }

        // The topmost UI graphics first: by their canvas's sorting order, then by drawing order.
        internal static List<UI.Graphic> Graphics()
        {
            var list = new List<UI.Graphic>();
            void Walk(Transform t)
            {
                if (!t.gameObject.activeInHierarchy) return;
                list.AddRange(t.gameObject.components.OfType<UI.Graphic>().Where(g => g.enabled));
                foreach (Transform child in t.children) Walk(child);
            }
            foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList()) Walk(root.transform);
            return list.Select((g, i) => (g, i)).OrderByDescending(p => p.g.gameObject.GetComponentInParent<UI.Canvas>()?.sortingOrder ?? 0)
                .ThenByDescending(p => p.i).Select(p => p.g).ToList();
        }

        // Feeding input: a Hold gives a Down next frame, a Release an Up; Press holds for one frame.
        public static void Hold(string name) => Input.pending.Add((name, true));
        public static void Release(string name) => Input.pending.Add((name, false));
        public static void Press(string name)
        {
            Hold(name);
            Frame();
            Release(name);
            Frame();
        }
        public static void Axis(string name, float value) => Input.axes[name] = value;
        public static void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
        public static void Joysticks(params string[] names) => Input.joysticks = names;

        public static void Send(string objectName, string method, string value = null)
        {
            GameObject target = objects.FirstOrDefault(g => g.name == objectName);
            if (target == null) Debug.LogWarning("No object named " + objectName);
            else target.SendMessage(method, value == null ? null : int.TryParse(value, out int i) ? i : float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : value);
        }

        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name);

        // The active scene and what each active object shows, the cursor and what OnGUI drew.
        public static string Screen()
        {
            var lines = new List<string> { "scene " + SceneManager.active.name };
            void Walk(Transform t, string path)
            {
                if (!t.gameObject.activeInHierarchy) return;
                path = path + "/" + t.name;
                string shown = string.Join(", ", t.gameObject.components.Where(c => !(c is Behaviour b) || b.enabled).Select(c => c.Describe()).Where(s => s != null));
                if (shown.Length > 0) lines.Add(path.Substring(1) + ": " + shown);
                foreach (Transform child in t.children.ToList()) Walk(child, path);
            }
            foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList()) Walk(root.transform, "");
            lines.Add("cursor: " + (Cursor.visible ? "visible" : "hidden") + ", " + Cursor.lockState + (Cursor.texture != null ? ", texture " + Cursor.texture.width + "x" + Cursor.texture.height : ""));
            lines.AddRange(gui.Select(g => "gui: " + g));
            return string.Join(Environment.NewLine, lines);
        }

        public static void Quit() => QuitRequested = true;

        internal static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);

        // Forgets every object, scene, input, preference and time, as a fresh start of the engine.
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            buildList.Clear();
            pointed.Clear();
            touching.Clear();
            gui.Clear();
            Log.Clear();
            pendingScene = -1;
            QuitRequested = false;
            Time.time = Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.Reset();
            UnityEngine.Screen.Reset();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Cursor.texture = null;
            Application.persistentDataPath = persistentDataPath;
            // The machine's UI language by its English name, e.g. "Chinese (Simplified)" for ChineseSimplified.
            CultureInfo culture = CultureInfo.CurrentUICulture.IsNeutralCulture ? CultureInfo.CurrentUICulture : CultureInfo.CurrentUICulture.Parent;
            Application.systemLanguage = Enum.TryParse(new string(culture.EnglishName.Where(char.IsLetter).ToArray()), out SystemLanguage language) ? language : SystemLanguage.Unknown;
            PlayerPrefs.values = null;
            SceneManager.Reset();
            Social.Active = null;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Only these keys exist, numbered from 0, so their numbers differ from Unity's, where Space is
    /// 32 and Escape is 27.
    /// </summary>
    public enum KeyCode { None, Space, Escape, LeftShift, RightShift, R, Mouse0, Mouse1 }

    public static class Input
    {
        internal static readonly List<(string name, bool hold)> pending = new List<(string, bool)>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static string[] joysticks = new string[0];
        public static Vector3 mousePosition { get; internal set; }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (var (name, hold) in pending)
                if (hold && held.Add(name)) down.Add(name);
                else if (!hold && held.Remove(name)) up.Add(name);
            pending.Clear();
        }

        internal static void Reset()
        {
            pending.Clear();
            axes.Clear();
            held.Clear();
            down.Clear();
            up.Clear();
            joysticks = new string[0];
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
        /// <summary>
        /// Button names are matched exactly as fed through Host, with no mapping from keys. An
        /// unknown button gives false here, where Unity throws for a button that is not set up.
        /// </summary>
        public static bool GetButtonDown(string button) => down.Contains(button);
        public static bool GetButtonUp(string button) => up.Contains(button);
        public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
        public static bool GetMouseButtonUp(int button) => up.Contains("Mouse" + button);
        /// <summary>
        /// Returns the fed value at once with no smoothing, and 0 for an unknown axis. Unity
        /// smooths keyboard axes and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float v) ? v : 0f;
        public static string[] GetJoystickNames() => joysticks;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }
        public static Resolution[] resolutions { get; private set; }

        internal static void Reset()
        {
            SetResolution(1920, 1080, true);
            // A fixed list of modes, unlike Unity, which reports the modes the display supports.
            resolutions = new[] { (800, 600), (1024, 576), (1024, 768), (1152, 864), (1280, 720), (1280, 800), (1280, 1024), (1366, 768), (1440, 900), (1600, 900), (1680, 1050), (1920, 1080) }
                .Select(r => new Resolution { width = r.Item1, height = r.Item2 }).ToArray();
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size applies at once; Unity switches resolution only when the current frame
            // ends.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum SystemLanguage { English, Ukrainian, Russian, German, Italian, French, Spanish, ChineseSimplified, ChineseTraditional, Japanese, Korean, Portuguese, Finnish, Unknown }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";
        public static SystemLanguage systemLanguage { get; set; }
        public static bool isEditor => false;
        /// <summary>
        /// Only raises QuitRequested, and frames keep running if the host calls them, unlike a
        /// Unity player, which closes.
        /// </summary>
        public static void Quit() => Host.Quit();
    }

    // Kept in a plain text file in persistentDataPath, written on each change.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('\t')))
                        values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                return values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Reads Resources/<path>.* beside the program.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Only a TextAsset can come back: for any other T the cast gives null, and the first
            // file with the name and any extension is read as text. Unity's Load returns whatever
            // asset type is built into Resources under the path.
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message);
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);

        private static void Write(string line)
        {
            Host.Log.Add(line);
            Console.WriteLine(line);
        }

        private static void Write(object message) => Write(message?.ToString() ?? "Null");
    }

    public enum CursorLockMode { None, Locked, Confined }
    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        internal static Texture2D texture;
        /// <summary>
        /// The hotspot and mode are ignored here; Unity uses the hotspot as the click point of the
        /// cursor image.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) => Cursor.texture = texture;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// Records the text and position for Host.Screen and ignores the style, where Unity draws
        /// the label with that style.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Host.gui.Add("label \"" + text + "\" at " + position.x.ToString("0") + "," + position.y.ToString("0"));
        public static void DrawTexture(Rect position, Texture image) => Host.gui.Add("texture " + image?.name + " at " + position.x.ToString("0") + "," + position.y.ToString("0") + " size " + position.width.ToString("0"));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        internal static Scene active;
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);

        public static void LoadScene(string sceneName)
        {
            if (Host.SceneIndex(sceneName) < 0) Debug.LogError("Scene '" + sceneName + "' is not in the build list");
            else Host.RequestScene(Host.SceneIndex(sceneName));
        }

        internal static void Changed(Scene old) => activeSceneChanged?.Invoke(old, active);

        internal static void Reset()
        {
            active = default;
            activeSceneChanged = null;
        }
    }
}
