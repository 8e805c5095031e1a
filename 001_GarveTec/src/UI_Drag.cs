/*
 * Handles dragging for the same VR pointer watcher scheme, using ShowLine's trigger and axis
 * buttons. When nothing is dragged, each raycast hit in turn gets initialize-potential-drag,
 * begin-drag and drag events until one hierarchy handles drag, and that object becomes the dragged
 * one. A running drag continues only while a hovered object lies under the dragged one, and drag
 * is then resent each frame. Otherwise end-drag goes to the dragged object and drop goes to every
 * current hit, then the drag is cleared.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic ;

public class UI_Drag : VRPointer.IWatcher {
    public void Process( PointerEventData pointerData , List<RaycastResult> raycastResults ) {
        // Dragging needs the button held; starting one also needs a nonzero pointer movement this frame.
        pointerData.dragging = ( ShowLine.isTriggerPressed || ShowLine.isAxisPressed ) &&
                               ( pointerData.pointerDrag != null || pointerData.delta != Vector2.zero ) ; //按键左键按下，或者手柄按下
        if ( pointerData.pointerDrag == null ) {
            if ( pointerData.dragging ) {
                foreach ( var curRaycast in raycastResults ) {
                    // pointerPressRaycast is overwritten for each hit, so after the loop it holds
                    // the hit that took the drag, or the last hit if none did.
                    pointerData.pointerPressRaycast = curRaycast ;
                    ExecuteEvents.ExecuteHierarchy( curRaycast.gameObject , pointerData , ExecuteEvents.initializePotentialDrag ) ;
                    ExecuteEvents.ExecuteHierarchy( curRaycast.gameObject , pointerData , ExecuteEvents.beginDragHandler ) ;

                    var dragHandler = ExecuteEvents.ExecuteHierarchy( curRaycast.gameObject , pointerData , ExecuteEvents.dragHandler ) ;
                    if ( dragHandler != null ) {
                        pointerData.pointerDrag = dragHandler ;
                        break ;
                    }
                }
            }
        }
        else {
            if ( pointerData.dragging ) {
                pointerData.dragging = false ;
                foreach ( var curHovered in pointerData.hovered ) {
                    if ( curHovered.transform.BeToHi( pointerData.pointerDrag.transform ) ) {
                        pointerData.dragging = true ;
                    }
                }
            }


            if ( !pointerData.dragging ) {
                ExecuteEvents.ExecuteHierarchy( pointerData.pointerDrag , pointerData , ExecuteEvents.endDragHandler ) ;
                foreach ( var curRaycast in raycastResults )
                {
                    ExecuteEvents.ExecuteHierarchy( curRaycast.gameObject , pointerData , ExecuteEvents.dropHandler ) ;
                }

                pointerData.pointerDrag = null ;
            }
            else {
                ExecuteEvents.ExecuteHierarchy( pointerData.pointerDrag , pointerData , ExecuteEvents.dragHandler ) ;
            }
        }
    }
}
