// Stand-in for the Unity engine's rendering, physics, animation, audio, video and social parts: blank
// textures and sprites, renderers, Camera, Collider2D, Animator, AudioSource, VideoPlayer and Social.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            return block;
        }

        /// <summary>
        /// Keeps a copy of an array of any length, without Unity's check of that length against the
        /// texture's size.
        /// </summary>
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();

        // Uploads the pixels to the graphics card in the engine; there is none here.
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }
        public Bounds bounds { get; private set; }

        /// <summary>
        /// The pivot is ignored here, so only the bounds' size is set; Unity also uses the pivot
        /// for the sprite's pivot and the bounds' center.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, textureRect = rect, bounds = new Bounds(new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)) };
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        internal override string Describe() => enabled && sprite != null ? "sprite " + sprite.name + " at " + transform.position.x.ToString("0.0") + "," + transform.position.y.ToString("0.0") : null;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        internal override string Describe() => text.Length > 0 && color.a > 0 ? "text \"" + text + "\"" : null;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        /// <summary>
        /// Takes any Camera the search finds, with no check of tag or enabled state; Unity takes
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
        internal override string Describe() => "camera size " + orthographicSize;

        /// <summary>
        /// Acts as an unrotated orthographic camera and drops the point's z, which Unity reads as
        /// depth; at Screen.height 1000 and size 5, one pixel is 0.01 units.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, 0);
        }
    }

    // A box: offset from the object's position and size, in screen pixels under a canvas, else in world units.
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public bool isTrigger { get; set; }
        internal bool OnScreen => gameObject.GetComponentInParent<UI.Canvas>() != null;
        private Rect Box => new Rect(transform.position.x + offset.x - size.x / 2, transform.position.y + offset.y - size.y / 2, size.x, size.y);
        internal bool Contains(Vector2 point) => Box.Contains(point);
        internal bool Overlaps(Collider2D other) =>
            Box.x < other.Box.x + other.Box.width && other.Box.x < Box.x + Box.width && Box.y < other.Box.y + other.Box.height && other.Box.y < Box.y + Box.height;
    }

    // Scene data: each trigger's state lasts its clip's length and may show a list of sprites in turn; a
    // looping sequence of states starts by itself.
    public class RuntimeAnimatorController : Object
    {
        internal readonly Dictionary<string, (float length, Sprite[] sprites)> states = new Dictionary<string, (float, Sprite[])>();
        internal readonly Dictionary<string, string> next = new Dictionary<string, string>();
        internal string entry = "Empty";

        public RuntimeAnimatorController Add(string trigger, float length, params Sprite[] sprites)
        {
            states[trigger] = (length, sprites);
            return this;
        }

        public RuntimeAnimatorController Loop(params string[] order)
        {
            entry = order[0];
            for (int i = 0; i < order.Length; i++) next[order[i]] = order[(i + 1) % order.Length];
            return this;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
        /// <summary>
        /// Uses string.GetHashCode, not Animator.StringToHash as Unity does, so the values differ
        /// from Unity's and may change between runs.
        /// </summary>
        public int shortNameHash => state.GetHashCode();
    }

    public class Animator : Behaviour
    {
        private RuntimeAnimatorController controller;
        private string state = "Empty";
        private float stateTime;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set
            {
                controller = value;
                state = value?.entry ?? "Empty";
                stateTime = 0;
            }
        }

        /// <summary>
        /// Jumps at once to the state named like the trigger and shows its first sprite; Unity only
        /// sets a parameter for the controller's transitions to read.
        /// </summary>
        public void SetTrigger(string name)
        {
            if (controller == null || !controller.states.ContainsKey(name)) return;
            state = name;
            stateTime = 0;
            Tick(0);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        internal override void Tick(float deltaTime)
        {
            if (state == "Empty") return;
            var (length, sprites) = controller.states[state];
            stateTime += deltaTime;
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();
            if (renderer != null && sprites.Length > 0)
                renderer.sprite = sprites[Math.Min(sprites.Length - 1, (int)(stateTime / length * sprites.Length))];
            if (stateTime < length) return;
            state = controller.next.GetValueOrDefault(state, "Empty");
            stateTime = 0;
        }

        internal override string Describe() => state == "Empty" ? null : "animator " + state;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Plays its clip for the clip's length.
    public class AudioSource : Behaviour
    {
        private bool playing;
        private float playTime;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying => playing && enabled && gameObject.activeInHierarchy;

        public void Play()
        {
            playing = clip != null;
            playTime = 0;
        }

        public void Stop() => playing = false;
        /// <summary>
        /// Does the same as Stop here and keeps no position to resume from; Unity keeps the
        /// position for UnPause.
        /// </summary>
        public void Pause() => playing = false;

        internal override void Tick(float deltaTime)
        {
            if (playing && (playTime += deltaTime) >= clip.length) playing = false;
        }

        internal override string Describe() => isPlaying ? "playing " + clip.name + " at " + volume.ToString("0.00") : null;
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; }
        public VideoClip(string name, double length)
        {
            this.name = name;
            this.length = length;
        }
    }

    // Prepared a frame after Prepare; plays for the clip's length, from the start each time its object is
    // enabled while playOnAwake.
    public class VideoPlayer : Behaviour
    {
        private int preparedAt = int.MaxValue;
        private float playTime = -1;
        public VideoClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPrepared => Time.frameCount >= preparedAt;
        public bool isPlaying => playTime >= 0 && playTime < clip.length;
        public Texture texture { get; private set; }

        public void Prepare()
        {
            preparedAt = Time.frameCount + 1;
            texture = new Texture2D(16, 9) { name = clip.name };
        }

        public void Play() => playTime = 0;

        internal override void Activated()
        {
            if (playOnAwake) Play();
        }

        internal override void Tick(float deltaTime)
        {
            if (playTime >= 0) playTime += deltaTime;
        }

        internal override string Describe() => isPlaying ? "video " + clip.name + " at " + playTime.ToString("0.0") + " s" : null;
    }
}
