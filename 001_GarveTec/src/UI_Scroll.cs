/*
 * Sends the scroll event up the hierarchy of every raycast hit, not only the nearest, on each
 * frame where scrollDelta is non-zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary> 滚轮 </summary>
public class UI_Scroll : VRPointer.IWatcher
{
    public void Process(PointerEventData pointerData, List<RaycastResult> raycastResults)
    {
        foreach (RaycastResult item in raycastResults)
        {
            if (pointerData.scrollDelta != Vector2.zero)
            {
                GameObject downHandler = ExecuteEvents.ExecuteHierarchy(item.gameObject, pointerData, ExecuteEvents.scrollHandler);

            }
        }
    }
}
