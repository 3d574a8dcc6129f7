// Replacement for the adventure-game toolkit's scene components: the player, hotspots, markers, action
// lists, triggers and sounds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using UnityEngine;

namespace AC
{
    // Runs the steps the scene gives it. A cutscene holds the game in GameState.Cutscene until its last
    // step has run, and a step made by Wait holds the next one back that many seconds.
    public class ActionList : MonoBehaviour
    {
        public bool isCutscene;
        public List<Action> actions = new List<Action>();

        public void Interact()
        {
            if (isCutscene) StartCoroutine(RunCutscene());
            else actions.ToList().ForEach(a => a());
        }

        public static Action Wait(float seconds) => new Delay { seconds = seconds }.Step;

        private IEnumerator RunCutscene()
        {
            KickStarter.stateHandler.gameState = GameState.Cutscene;
            foreach (Action step in actions.ToList())
                if (step.Target is Delay delay) yield return new WaitForSeconds(delay.seconds);
                else step();
            KickStarter.stateHandler.gameState = GameState.Normal;
        }

        private class Delay
        {
            internal float seconds;
            internal void Step() { }
        }
    }

    public class ActionListAsset : ScriptableObject
    {
        [JsonIgnore] public List<Action> actions = new List<Action>();
        public void Interact() => actions.ToList().ForEach(a => a());
    }

    public class Marker : MonoBehaviour { }

    // An inventory interaction: the action list that using the item with this id runs.
    public class InvInteraction
    {
        public int invID;
        public bool isDisabled;
        public ActionList interaction;
    }

    public class Hotspot : MonoBehaviour
    {
        public Marker walkToMarker;
        public ActionList useInteraction;
        public List<InvInteraction> invButtons = new List<InvInteraction>();

        public bool IsOn() => isActiveAndEnabled;
        /// <summary>
        /// In this stub the iconID argument is ignored, and the single useInteraction runs whatever
        /// icon is passed. The toolkit instead runs the use interaction that matches the given
        /// icon.
        /// </summary>
        public void RunUseInteraction(int iconID = -1) => useInteraction.Interact();
    }

    // Runs its list when the player enters its collider, while it is on.
    public class AC_Trigger : MonoBehaviour
    {
        public ActionList interaction;
        private bool isOn = true;

        public void TurnOn() => isOn = true;
        public void TurnOff() => isOn = false;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (isOn && other.gameObject.GetComponentInParent<Player>() != null) interaction.Interact();
        }
    }

    // A toolkit sound: its AudioSource plays at relativeVolume times the volume of its type.
    public class Sound : MonoBehaviour
    {
        public SoundType soundType;
        public float relativeVolume = 1f;
        public float maxVolume = 1f;

        private void Awake() => ApplyVolume();

        internal void ApplyVolume() => GetComponent<AudioSource>().volume = relativeVolume * KickStarter.options.Volume(soundType);

        public void Play() => GetComponent<AudioSource>().Play();
        public void Stop() => GetComponent<AudioSource>().Stop();
    }

    // Walks straight to its target and shows on spriteChild a blank sprite named
    // <animation>_<direction>_<frame> for its state; right-hand directions flip the left-hand sprites.
    // While standing, an animation that spriteChild's animator began while the idle name was set
    // (an action list's own) shows until it ends; one begun while it was empty gives way once it is set.
    public class Player : MonoBehaviour
    {
        private const int Frames = 8;
        private const float FramesPerSecond = 12f, Speed = 3f;
        private static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        public Transform spriteChild;
        public Transform soundChild;
        public string idleAnimSprite = "AntIdle", walkAnimSprite = "AntWalkC", runAnimSprite = "AntRun";
        public float walkSpeedScale = 1f, runSpeedScale = 2f;
        public bool isRunning;
        public AudioClip walkSound;
        private Vector3? target;
        private CharDirection facing = CharDirection.Left;
        private bool directionLocked;
        private float animationTime;
        private int? animatorState;
        private bool stateHeld;
        private (Vector3 position, string idle, string walk, string run, float walkSpeed, float runSpeed, AudioClip walkSound) start;

        private void Awake() => start = (transform.position, idleAnimSprite, walkAnimSprite, runAnimSprite, walkSpeedScale, runSpeedScale, walkSound);

        internal void ResetState()
        {
            (transform.position, idleAnimSprite, walkAnimSprite, runAnimSprite, walkSpeedScale, runSpeedScale, walkSound) = start;
            Halt();
            isRunning = directionLocked = false;
        }

        public void SetSpriteDirection(CharDirection direction, bool isLocked = true)
        {
            facing = direction;
            directionLocked = isLocked;
        }

        /// <summary>
        /// The usePathfinding argument is ignored in this stub, so the player heads in a straight
        /// line to the point. The toolkit's own MoveToPoint with pathfinding on follows a path
        /// found through the scene's walkable area.
        /// </summary>
        public void MoveToPoint(Vector3 point, bool run = false, bool usePathfinding = false)
        {
            target = point;
            isRunning = run;
        }

        public bool IsMovingAlongPath() => target.HasValue;
        public Vector3 GetMoveDirection() => target.HasValue ? (target.Value - transform.position).normalized : Vector3.zero;
        public void Halt() => target = null;

        private void Update()
        {
            if (KickStarter.Runtime.isOff) return;
            animationTime += Time.deltaTime;
            if (target.HasValue)
            {
                Vector3 way = target.Value - transform.position;
                float step = Speed * (isRunning ? runSpeedScale : walkSpeedScale) * Time.deltaTime;
                if (!directionLocked && way.magnitude > 1e-3f) facing = Facing(way);
                transform.position = way.magnitude <= step ? target.Value : transform.position + way.normalized * step;
                if (way.magnitude <= step) target = null;
            }
        }

        // After the scene's animators, so that a named animation shows over them.
        private void LateUpdate()
        {
            if (KickStarter.Runtime.isOff) return;
            string animation = target.HasValue ? (isRunning ? runAnimSprite : walkAnimSprite) : idleAnimSprite;
            bool flipped = facing == CharDirection.Right || facing == CharDirection.UpRight || facing == CharDirection.DownRight;
            spriteChild.localScale = new Vector3(Mathf.Abs(spriteChild.localScale.x) * (flipped ? -1 : 1), spriteChild.localScale.y, spriteChild.localScale.z);
            AnimatorStateInfo? state = spriteChild.GetComponent<Animator>() is Animator animator ? animator.GetCurrentAnimatorStateInfo(0) : null;
            if (state?.shortNameHash != animatorState) (animatorState, stateHeld) = (state?.shortNameHash, !string.IsNullOrEmpty(idleAnimSprite));
            bool animatorPlays = stateHeld && !state.Value.IsName("Empty");
            if (!string.IsNullOrEmpty(animation) && (target.HasValue || !animatorPlays))
                spriteChild.GetComponent<SpriteRenderer>().sprite = Blank(animation + "_" + Suffix(facing) + "_" + ((int)(animationTime * FramesPerSecond) % Frames).ToString("000"));
            AudioSource steps = soundChild.GetComponent<AudioSource>();
            if (target.HasValue && walkSound != null && (!steps.isPlaying || steps.clip != walkSound))
            {
                steps.clip = walkSound;
                steps.Play();
            }
            else if (!target.HasValue && steps.clip == walkSound && steps.isPlaying) steps.Stop();
        }

        private static CharDirection Facing(Vector3 way)
        {
            float angle = (float)(Math.Atan2(way.y, way.x) * 180 / Math.PI);
            CharDirection[] byAngle = { CharDirection.Right, CharDirection.UpRight, CharDirection.Up, CharDirection.UpLeft, CharDirection.Left, CharDirection.DownLeft, CharDirection.Down, CharDirection.DownRight };
            return byAngle[((int)Math.Round(angle / 45f) + 8) % 8];
        }

        private static string Suffix(CharDirection direction) => direction switch
        {
            CharDirection.Up => "U",
            CharDirection.Down => "D",
            CharDirection.UpLeft or CharDirection.UpRight => "UL",
            CharDirection.DownLeft or CharDirection.DownRight => "DL",
            _ => "L",
        };

        private static Sprite Blank(string name)
        {
            if (!sprites.TryGetValue(name, out Sprite sprite))
            {
                sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                sprites[name] = sprite;
            }
            return sprite;
        }
    }
}
