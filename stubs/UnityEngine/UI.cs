// Stand-in for the engine's UI widgets (UnityEngine.UI): they hold their values and call their
// listeners when a value changes or a click is delivered; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public class Font : Object { }

    public struct TextGenerationSettings
    {
        public int fontSize;
        public float lineSpacing;
        public Vector2 generationExtents;
    }

    public struct UIVertex
    {
        public Vector3 position;
    }

    /// <summary>Lays text out in fixed-width cells: four vertices a character, line by line.</summary>
    public class TextGenerator
    {
        readonly System.Collections.Generic.List<UIVertex> m_Verts;
        public TextGenerator(int initialCapacity) { m_Verts = new System.Collections.Generic.List<UIVertex>(initialCapacity * 4); }
        public System.Collections.Generic.IList<UIVertex> verts { get { return m_Verts; } }
        public int vertexCount { get { return m_Verts.Count; } }
        /// <summary>
        /// Every character gets a fixed cell 0.6 × fontSize wide and 1.15 × fontSize × lineSpacing
        /// tall (a lineSpacing of 0 counts as 1). Cells start at the upper-left corner of the
        /// extents and are never wrapped or aligned. Unity instead lays glyphs out from the font's
        /// own metrics.
        /// </summary>
        public bool Populate(string str, TextGenerationSettings settings)
        {
            m_Verts.Clear();
            float w = settings.fontSize * 0.6f, h = settings.fontSize * 1.15f * (settings.lineSpacing == 0f ? 1f : settings.lineSpacing);
            float x = -settings.generationExtents.x / 2f, y = settings.generationExtents.y / 2f;
            foreach (char c in str)
            {
                if (c == '\n') { x = -settings.generationExtents.x / 2f; y -= h; continue; }
                m_Verts.Add(new UIVertex { position = new Vector3(x, y, 0f) });
                m_Verts.Add(new UIVertex { position = new Vector3(x + w, y, 0f) });
                m_Verts.Add(new UIVertex { position = new Vector3(x + w, y - h, 0f) });
                m_Verts.Add(new UIVertex { position = new Vector3(x, y - h, 0f) });
                x += w;
            }
            return true;
        }
    }

    /// <summary>The text editor the program uses to put text on the clipboard.</summary>
    public class TextEditor
    {
        public static string clipboard { get; private set; } = "";
        public string text { get; set; } = "";
        /// <summary>
        /// Copies the whole text into a static string that only this stub keeps. Unity's Copy puts
        /// the selected text on the system clipboard.
        /// </summary>
        public void Copy() { clipboard = text; }
        public void OnFocus() { }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public virtual Material material { get; set; }
        public RectTransform rectTransform { get { return transform as RectTransform ?? (RectTransform)gameObject.AddComponent(typeof(RectTransform)); } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        /// <summary>The order the canvas drew this graphic in; nothing is drawn here, so -1.</summary>
        public int depth { get { return -1; } }
        public virtual bool Raycast(Vector2 sp, Camera eventCamera) { return isActiveAndEnabled; }
    }
    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.rect.size; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        /// <summary>
        /// The width is estimated as the longest line times 0.6 × fontSize, and preferredHeight as
        /// the line count times the cell height, without any font. Unity measures the text with its
        /// font.
        /// </summary>
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in m_Text.Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * fontSize * 0.6f;
            }
        }
        public virtual float preferredHeight { get { return m_Text.Split('\n').Length * fontSize * 1.15f * lineSpacing; } }
        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { fontSize = fontSize, lineSpacing = lineSpacing, generationExtents = extents };
        }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
                    selectedColor = new Color(0.96f, 0.96f, 0.96f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f,
                };
            }
        }
    }

    public class Selectable : UIBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic { get; set; }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public bool IsInteractable() { return interactable && isActiveAndEnabled; }
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        /// <summary>
        /// Fires for any pointer button, whereas Unity's Button reacts only to the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
    }

    public class ToggleGroup : UIBehaviour
    {
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool m_IsOn;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public ToggleGroup group { get; set; }
        public Graphic graphic { get; set; }
        public bool isOn
        {
            get { return m_IsOn; }
            // Only the toggle's own listeners hear the change. The group is ignored, so turning
            // one toggle on does not turn the others off as Unity's ToggleGroup does.
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float m_Value;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        float m_Value;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float size { get; set; } = 0.2f;
        public float value
        {
            get { return m_Value; }
            set { float v = Mathf.Clamp01(value); if (m_Value == v) return; m_Value = v; onValueChanged.Invoke(v); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        /// <summary>
        /// A plain stored value that never moves the content, unlike Unity, whose setter scrolls
        /// the content.
        /// </summary>
        public float horizontalNormalizedPosition { get; set; }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        string m_Text = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public bool isFocused { get; private set; }
        public Graphic placeholder { get; set; }
        public string text
        {
            get { return m_Text; }
            set { string v = value ?? ""; if (m_Text == v) return; m_Text = v; onValueChanged.Invoke(v); }
        }
        /// <summary>
        /// The field is focused at once, whereas Unity activates it on its next update.
        /// </summary>
        public void ActivateInputField() { isFocused = true; }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        int m_Value;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public Text captionText { get; set; }
        public int value
        {
            get { return m_Value; }
            set
            {
                int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (m_Value == v) return;
                m_Value = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }
        public void AddOptions(List<string> texts) { foreach (string t in texts) options.Add(new OptionData(t)); }
        /// <summary>
        /// Neither overload refreshes the caption, which Unity's AddOptions does.
        /// </summary>
        public void AddOptions(List<OptionData> list) { options.AddRange(list); }
        public void RefreshShownValue() { if (captionText != null && m_Value < options.Count) captionText.text = options[m_Value].text; }
    }

    public class Shadow : UIBehaviour
    {
    }
    public class Outline : Shadow { }
    public class Mask : UIBehaviour
    {
    }
    public abstract class LayoutGroup : UIBehaviour {  public virtual float preferredHeight { get { float h = 0f; foreach (Transform c in transform) { RectTransform r = c as RectTransform; if (c.gameObject.activeSelf && r != null) h += r.rect.height; } return h; } } }
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
    }
    public class GraphicRaycaster : BaseRaycaster
    {
        /// <summary>
        /// The body is empty, so no UI element is ever hit. Unity's raycaster appends the graphics
        /// under the pointer.
        /// </summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }

    /// <summary>The graphics each canvas holds: the active ones under it whose nearest canvas it is.</summary>
    public static class GraphicRegistry
    {
        public static IList<Graphic> GetGraphicsForCanvas(Canvas canvas)
        {
            var list = new List<Graphic>();
            foreach (Graphic g in canvas.GetComponentsInChildren<Graphic>())
                if (g.canvas == canvas) list.Add(g);
            return list;
        }
    }
}
