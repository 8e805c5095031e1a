// Stand-in for the engine's RectTransform and Canvas: UI layout values are held; the rect follows
// from the size, as with anchors that meet in one point.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchoredPosition { get { return (Vector2)localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = (Vector2)rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return rect.rect.Contains((Vector2)rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, 0f)));
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector4 uv0;
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public float lineSpacing;
        public TextAnchor textAnchor;
        public Vector2 generationExtents;
    }

    // Lays text out as one quad (four vertices) per character on a fixed grid: each character is
    // 0.6 of the font size wide and each line 1.15 of the font size high; no glyph is rasterised.
    public class TextGenerator
    {
        readonly System.Collections.Generic.List<UIVertex> m_Verts;
        public TextGenerator(int initialCapacity) { m_Verts = new System.Collections.Generic.List<UIVertex>(initialCapacity * 4); }
        public System.Collections.Generic.IList<UIVertex> verts { get { return m_Verts; } }
        public int vertexCount { get { return m_Verts.Count; } }
        public bool Populate(string str, TextGenerationSettings settings)
        {
            m_Verts.Clear();
            float w = settings.fontSize * 0.6f, h = settings.fontSize * 1.15f * (settings.lineSpacing == 0f ? 1f : settings.lineSpacing);
            int line = 0, col = 0;
            foreach (char ch in str ?? "")
            {
                if (ch == '\n') { line++; col = 0; continue; }
                float x = col * w, y = -line * h;
                m_Verts.Add(new UIVertex { position = new Vector3(x, y, 0f) });
                m_Verts.Add(new UIVertex { position = new Vector3(x + w, y, 0f) });
                m_Verts.Add(new UIVertex { position = new Vector3(x + w, y - h, 0f) });
                m_Verts.Add(new UIVertex { position = new Vector3(x, y - h, 0f) });
                col++;
            }
            return true;
        }
    }

    // Holds what a UI element would draw; nothing is rendered.
    public class CanvasRenderer : Component { }
}
