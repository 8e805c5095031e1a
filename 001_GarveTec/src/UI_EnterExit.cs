/*
 * Sends pointer-enter and pointer-exit events for a VR pointer. While nothing is entered, the
 * first hit whose hierarchy handles enter becomes pointerEnter, and that hit becomes the current
 * raycast. Once something is entered, exit fires when the hits vanish or when BeToHi on the top
 * hit's transform returns false.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary> 检测鼠标 射线进出UI`   进入触发器 Trigger ` </summary>
class UI_EnterExit : VRPointer.IWatcher
{
    public void Process(PointerEventData pointerData, List<RaycastResult> raycastResults)
    {
        if (pointerData.pointerEnter == null)
        {
            foreach (RaycastResult item in raycastResults)
            {
                GameObject enterObject = ExecuteEvents.ExecuteHierarchy(item.gameObject, pointerData, ExecuteEvents.pointerEnterHandler);
                if (enterObject != null)
                {
                    // Later watchers and VRPointer's published hit point read this hit.
                    pointerData.pointerCurrentRaycast = item;
                    pointerData.pointerEnter = enterObject;
                    break;
                }
            }
        }
        else if (raycastResults.Count == 0 || raycastResults[0].gameObject.transform.BeToHi(pointerData.pointerEnter.transform) == false)
        {
            ExecuteEvents.ExecuteHierarchy(pointerData.pointerEnter, pointerData, ExecuteEvents.pointerExitHandler);
            // 出发Exit的处理的函数
            pointerData.pointerEnter = null;
        }
    }
}
