/*
 * Lets a UI panel be dragged by a handle placed on one of its children, with positions computed in
 * the local space of the panel's parent. Pointer-down stores the pointer-to-panel offset, and each
 * drag reapplies that offset, then clamps the panel to the shared min/max. Lab3D.isMouseCtrlButton
 * is set while the pointer is down and during the drag, and cleared at drag end.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;

internal class PanelUIMove : MonoBehaviour, IDragHandler, IEventSystemHandler, IPointerDownHandler, IEndDragHandler, IBeginDragHandler
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public PanelUIMove()
	{
		mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnBeginDrag(PointerEventData eventData)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDrag(PointerEventData eventData)
	{
		RectTransform panel = base.transform.parent.GetComponent<RectTransform>();
		// If the conversion fails, the panel stays where it is, but clamping still runs.
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(base.transform.parent.parent.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out this.movePos))
		{
			panel.anchoredPosition = this.movePos + this.offset;
		}
		Lab3D.isMouseCtrlButton = true;
		Vector2 position = panel.anchoredPosition;
		// Each axis is clamped on its own; with min (-100,-50) and max (100,50), a drag to
		// (130,20) ends at (100,20).
		if (position.x <= PanelUIMove.min.x)
		{
			panel.anchoredPosition = new Vector2(PanelUIMove.min.x, panel.anchoredPosition.y);
		}
		else if (position.x >= PanelUIMove.max.x)
		{
			panel.anchoredPosition = new Vector2(PanelUIMove.max.x, panel.anchoredPosition.y);
		}
		position = panel.anchoredPosition;
		if (position.y <= PanelUIMove.min.y)
		{
			panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, PanelUIMove.min.y);
		}
		else if (position.y >= PanelUIMove.max.y)
		{
			panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, PanelUIMove.max.y);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEndDrag(PointerEventData eventData)
	{
		Lab3D.isMouseCtrlButton = false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPointerDown(PointerEventData eventData)
	{
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(base.transform.parent.parent.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out this.offset))
		{
			// Panel position minus pointer position, so pointer + offset in OnDrag keeps the
			// grabbed spot under the pointer instead of snapping the panel to it.
			this.offset = base.transform.parent.GetComponent<RectTransform>().anchoredPosition - this.offset;
		}
		Lab3D.isMouseCtrlButton = true;
	}

	public Vector2 offset;

	public Vector2 movePos;

	/// <summary>
	/// Static, so every PanelUIMove instance shares one clamp rectangle.
	/// </summary>
	public static Vector2 min;

	public static Vector2 max;
}
