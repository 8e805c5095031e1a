/*
 * Handles press, click and release for a VR pointer watcher, driven by the trigger or axis buttons
 * read from ShowLine. With no press active, holding a button sends pointer-down up the hierarchy
 * of each raycast hit in order until one handles it, and that object is recorded. With a press
 * active, releasing the button sends a click. Holding keeps the press only while a hovered object
 * lies under the pressed one. Whenever the press ends, pointer-up is sent and the press is
 * cleared.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic ;

public class UI_DownUpClick : VRPointer.IWatcher {
    public void Process( PointerEventData pointerData , List<RaycastResult> raycastResults ) {
        pointerData.eligibleForClick = ( ShowLine.isTriggerPressed || ShowLine.isAxisPressed )  ;//按键左键按下，或者手柄按下
        if ( pointerData.pointerPress == null ) {
            if ( pointerData.eligibleForClick ) {
                // rawPointerPress takes the nearest hit even if nothing handles the press; with no
                // hits it is null.
                pointerData.rawPointerPress = raycastResults.Count == 0 ? null : raycastResults[ 0 ].gameObject ;

                // search for the control that will receive the press
                foreach ( var curRaycast in raycastResults ) {
                    var go = ExecuteEvents.ExecuteHierarchy( curRaycast.gameObject , pointerData , ExecuteEvents.pointerDownHandler ) ;
                    if ( go != null ) {
                        pointerData.pointerPressRaycast = curRaycast ;
                        pointerData.pointerPress = go ;
                        pointerData.pressPosition = pointerData.position ;
                        break ;
                    }
                }
            }


        }
        else {
            if ( !pointerData.eligibleForClick ) //手柄松开按键
            {
                // The click is sent on release regardless of what is hovered now. The block below
                // then sends pointer-up and clears the press.
                ExecuteEvents.ExecuteHierarchy( pointerData.pointerPress , pointerData , ExecuteEvents.pointerClickHandler ) ;
            }
            else {
                if ( ShowLine.TriggerPressedThisFrame ) //用于UI的点击
                {
                    ShowLine.TriggerPressedThisFrame = false ;
                }

                // Still holding: the press is kept only while the pointer still hovers
                // the pressed object.
                pointerData.eligibleForClick = false ;
                foreach ( var curHovered in pointerData.hovered ) {
                    if ( curHovered.transform.BeToHi( pointerData.pointerPress.transform ) ) {
                        pointerData.eligibleForClick = true ;
                    }
                }
            }

            if ( !pointerData.eligibleForClick ) {
                ExecuteEvents.ExecuteHierarchy( pointerData.pointerPress , pointerData , ExecuteEvents.pointerUpHandler ) ;
                pointerData.pointerPress = null ;
                pointerData.rawPointerPress = null ;
                pointerData.rawPointerPress = null ;
            }
        }
    }
}
