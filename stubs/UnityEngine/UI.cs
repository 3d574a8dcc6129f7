// Stand-in for the Unity engine's UI: UnityEvent, the event system with its pointer events and raycasts,
// and the UI controls (Graphic, Image, RawImage, Text, Canvas, Button, Toggle, Slider, Dropdown, ScrollRect).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() => calls.ToList().ForEach(c => c());
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) => calls.ToList().ForEach(c => c(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public Vector2 position { get; set; }
        public InputButton button { get; set; }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem
    {
        /// <summary>
        /// Always one shared instance that is no component of the scene, whereas Unity's current is
        /// null until an EventSystem component is enabled.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        internal GameObject selected;

        // Active UI graphics whose rect holds the point, topmost first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (UI.Graphic graphic in Host.Graphics().Where(g => g.raycastTarget && g.Contains(eventData.position)))
                raycastResults.Add(new RaycastResult { gameObject = graphic.gameObject });
        }
    }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    /// <summary>
    /// Only PointerEnter and PointerExit entries can ever run here, as just those two handlers
    /// exist; Unity's EventTrigger also runs its down, up and click entries.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();

        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.Where(e => e.eventID == id).ToList()) entry.callback.Invoke(eventData);
        }

        public virtual void OnPointerEnter(PointerEventData eventData) => Execute(EventTriggerType.PointerEnter, eventData);
        public virtual void OnPointerExit(PointerEventData eventData) => Execute(EventTriggerType.PointerExit, eventData);
    }
}

namespace UnityEngine.UI
{
    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    // Positions are screen pixels: the rect of its RectTransform around the pivot at its position.
    public class Graphic : Behaviour
    {
        private float alpha = 1f, fadeFrom, fadeTo = 1f, fadeTime, fadeDuration;
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;

        internal bool Contains(Vector2 point)
        {
            Rect rect = rectTransform?.rect ?? default;
            return new Rect(transform.position.x + rect.x, transform.position.y + rect.y, rect.width, rect.height).Contains(point);
        }

        // Reaches the alpha over the duration.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = this.alpha;
            fadeTo = alpha;
            fadeTime = 0;
            fadeDuration = duration;
            Tick(0);
        }

        internal override void Tick(float deltaTime)
        {
            fadeTime += deltaTime;
            alpha = fadeDuration <= 0 || fadeTime >= fadeDuration ? fadeTo : fadeFrom + (fadeTo - fadeFrom) * fadeTime / fadeDuration;
        }

        internal string Alpha => " at " + transform.position.x.ToString("0") + "," + transform.position.y.ToString("0") + (alpha * color.a < 0.995f ? " alpha " + (alpha * color.a).ToString("0.00") : "");
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        internal override string Describe() => sprite != null ? "image " + sprite.name + Alpha : null;
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
        internal override string Describe() => texture != null ? "image " + texture.name + Alpha : null;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        internal override string Describe() => text.Length > 0 ? "text \"" + text + "\"" + (font != null ? " in " + font.name : "") + Alpha : null;
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
    }

    public class Selectable : Behaviour
    {
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white };
        public void Select() => EventSystem.current.selected = gameObject;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        /// <summary>
        /// Any pointer button clicks here, with no check of being active or interactable; Unity
        /// answers only the left button on an active, interactable button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }

    // Turning one of its toggles on turns the others off; the one that is on stays on (allowSwitchOff off,
    // as the scenes' groups have it).
    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        private bool on;
        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();
        private ToggleGroup toggleGroup;

        public ToggleGroup group
        {
            get => toggleGroup;
            set
            {
                toggleGroup?.toggles.Remove(this);
                toggleGroup = value;
                value?.toggles.Add(this);
            }
        }

        public bool isOn
        {
            get => on;
            set => Set(value, false);
        }

        private void Set(bool value, bool byGroup)
        {
            if (on == value || (!value && !byGroup && group != null)) return;
            on = value;
            if (value && group != null)
                foreach (Toggle other in group.toggles.Where(t => t != this)) other.Set(false, true);
            onValueChanged.Invoke(value);
        }

        public void OnPointerClick(PointerEventData eventData) => isOn = !isOn;
        internal override string Describe() => "toggle " + (on ? "on" : "off");
    }

    public class Slider : Selectable, IPointerClickHandler
    {
        private float current;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                value = Mathf.Clamp(value, minValue, maxValue);
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        // A click sets the value at the pointer's place along the slider.
        public void OnPointerClick(PointerEventData eventData)
        {
            Rect rect = ((RectTransform)transform).rect;
            value = minValue + (maxValue - minValue) * (eventData.position.x - transform.position.x - rect.x) / rect.width;
        }

        internal override string Describe() => "slider " + current.ToString("0.00") + "/" + maxValue.ToString("0.##");
    }

    public class ScrollRect : Behaviour
    {
        public Vector2 normalizedPosition { get; set; } = new Vector2(0, 1);
        internal float rowHeight, viewHeight;

        // Lays out the rows below it, showing only those inside the view.
        internal override void Tick(float deltaTime)
        {
            List<Transform> rows = transform.children.ToList();
            float hidden = Math.Max(0, rows.Count * rowHeight - viewHeight) * (1 - normalizedPosition.y);
            for (int i = 0; i < rows.Count; i++)
            {
                float y = -(i + 0.5f) * rowHeight + hidden;
                rows[i].localPosition = new Vector3(0, y, 0);
                rows[i].gameObject.SetActive(y <= 0 && y >= -viewHeight);
            }
        }

        internal override string Describe() => "scroll " + normalizedPosition.y.ToString("0.00");
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        public class OptionData
        {
            public string text { get; set; }
            public OptionData(string text) { this.text = text; }
        }

        private int current;
        private GameObject list, blocker;
        public List<OptionData> options { get; } = new List<OptionData>();
        public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

        public int value
        {
            get => current;
            set
            {
                value = Math.Max(0, Math.Min(value, options.Count - 1));
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            current = 0;
        }

        public void AddOptions(List<string> options) => this.options.AddRange(options.Select(o => new OptionData(o)));

        public void OnPointerClick(PointerEventData eventData) => Show();

        // Opens the list as a child with its own canvas and a scroll view, over a screen-wide blocker
        // one order below it; a pick or a click on the blocker closes it.
        public void Show()
        {
            if (list) return;
            Vector2 size = ((RectTransform)transform).sizeDelta;
            blocker = new GameObject("Blocker", typeof(RectTransform), typeof(Canvas), typeof(Image), typeof(Button));
            blocker.GetComponent<Canvas>().sortingOrder = 29999;
            blocker.GetComponent<RectTransform>().position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            blocker.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            blocker.GetComponent<Button>().onClick.AddListener(Hide);
            list = new GameObject("Dropdown List", typeof(RectTransform), typeof(Canvas), typeof(ScrollRect));
            list.transform.parent = transform;
            list.transform.localPosition = new Vector3(0, -size.y / 2, 0);
            list.GetComponent<Canvas>().sortingOrder = 30000;
            var scroll = list.GetComponent<ScrollRect>();
            scroll.rowHeight = size.y;
            scroll.viewHeight = size.y * 5;
            for (int i = 0; i < options.Count; i++)
            {
                int index = i;
                var item = new GameObject("Item " + i + ": " + options[i].text, typeof(RectTransform), typeof(Toggle), typeof(Text));
                item.transform.parent = list.transform;
                item.GetComponent<RectTransform>().sizeDelta = size;
                item.GetComponent<Text>().text = options[i].text;
                item.GetComponent<Toggle>().isOn = i == current;
                item.GetComponent<Toggle>().onValueChanged.AddListener(_ =>
                {
                    value = index;
                    Hide();
                });
            }
            scroll.Tick(0);
        }

        /// <summary>
        /// Destroys the list and the blocker at once; Unity fades the list out over a short time
        /// before destroying it.
        /// </summary>
        private void Hide()
        {
            if (list) Host.DestroyNow(list);
            if (blocker) Host.DestroyNow(blocker);
        }

        internal override string Describe() => "dropdown " + (options.Count > current ? options[current].text : "-") + (list ? " (open)" : "");
    }
}
