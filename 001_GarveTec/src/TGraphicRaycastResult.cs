using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One UI graphic that WorldCanvasRaycast's ray hits: the graphic, how far along the ray, the
/// screen point and the world point of the hit.
/// </summary>
public struct TGraphicRaycastResult
{
    public Graphic graphic;
    public float distance;
    public Vector2 pointerPosition;
    public Vector3 position;
}
