/*
 * Changes a selection on frames where ShowLine.isTriggerPressed is set. The selection is read and
 * written only through the two delegates passed to the constructor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

class UI_SelectDeslect : VRPointer.IWatcher
{
    private Func<GameObject> m_onGetSelectObject;
    private Action<GameObject> m_onSetSelectObject;

    public UI_SelectDeslect(Func<GameObject> onGetSelectObject, Action<GameObject> onSetSelectObject)
    {
        m_onGetSelectObject = onGetSelectObject;
        m_onSetSelectObject = onSetSelectObject;
    }

    public void Process(PointerEventData pointerData, List<RaycastResult> raycastResults)
    {
        if (ShowLine.isTriggerPressed)
        {
            GameObject selectObject = null;
            foreach (RaycastResult item in raycastResults)
            {
                // The first hit whose hierarchy handles select wins, because ExecuteHierarchy
                // returns null when no object in that hierarchy does.
                selectObject = ExecuteEvents.ExecuteHierarchy(item.gameObject, pointerData, ExecuteEvents.selectHandler);
                if (selectObject != null)
                    break;
            }

            // Deselect goes to the old selection only when no hit accepted select. The setter
            // below then receives null, which clears the selection.
            if (selectObject == null)
            {
                GameObject go = m_onGetSelectObject();
                if (go != null)
                {
                    ExecuteEvents.ExecuteHierarchy(go, pointerData, ExecuteEvents.deselectHandler);
                }
            }

            m_onSetSelectObject(selectObject);
        }
    }
}
