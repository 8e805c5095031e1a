/*
 * Decides on each call whether a pop-up menu for a lab object is shown, hidden or moved, and where
 * it sits. It first turns a single touch into a long-press flag and records where a mouse press
 * hit a player object. If menus are globally off, it closes everything. Otherwise it opens a
 * show-type-2 menu after a click, release or long press on a root player or controller in
 * "PopMenuLayer", or a show-type-1 menu for objects in that layer while something is
 * mouse-selected. In 3D mode the panel is placed through L_E and L_UI, and in 2D mode it follows
 * the object's screen position at a stored offset. In VR the flat panel is parked at (1000,1000,0)
 * and the two VR panels take the same lab object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public partial class CameraMain_S : MonoBehaviour {
    void ShowPopMenu() {
        // In VR, an active first VR panel reactivates the flat panel, so the activeSelf checks
        // below treat the menu as open.
        if (IsVR)
        {
            if (gmePanelPopMenu_VR.activeSelf == true)
            {
                gmePanelPopMenu.SetActive(true);
            }
        }

        // When the touch count is not exactly one, including zero, the timer restarts on every
        // call. fTouchTime therefore holds the time just before the current single touch began,
        // and the moved flag is cleared for it.
        if (Input.touchCount != 1)
        {
            fTouchTime = Time.realtimeSinceStartup;
            isTouchMoved = false;
        }
        else
        {
            Touch touch_0 = Input.GetTouch(0);

            // The start position and whether the finger landed on UI are taken once, on the Began
            // phase. They are kept until the next touch begins.
            if (touch_0.phase == TouchPhase.Began)
            {
                vctTouchPosition = Input.GetTouch(0).position;
                is_LeftButtonUp_By_Touch = false;

                // Passing the fingerId asks the EventSystem about this touch rather than the mouse
                // pointer. A touch that starts on UI can never set the long-press flag and also
                // makes the open path return early.
                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    isFirstClickUI = true;
                }
                else
                {
                    isFirstClickUI = false;
                }
            }
            else
            {
                Touch touch_1 = Input.GetTouch(0);
                // A release counts as a long press only if it started off UI, was held more than
                // 0.5 seconds and never moved. For example, with fTouchTime 10.0 and release at
                // 10.7, 0.7 > 0.5 sets the flag. The flag is cleared only by the next Began.
                if (touch_1.phase == TouchPhase.Ended)
                {
                    if (isFirstClickUI == false)
                    {
                        if (Time.realtimeSinceStartup - fTouchTime > 0.5)
                        {
                            if (isTouchMoved == false)
                            {
                                is_LeftButtonUp_By_Touch = true;
                                // The timer is restarted so the same press time cannot be measured
                                // twice.
                                fTouchTime = Time.realtimeSinceStartup;
                            }
                        }
                    }
                }
            }

            // This runs on every frame of the touch, including Began, where the distance is 0.
            // Drifting more than 10 pixels from the start restarts the timer and marks the touch
            // as moved, which cancels the long press for the rest of the touch.
            if (Vector2.Distance(vctTouchPosition, Input.GetTouch(0).position) > 10.0f)
            {
                fTouchTime = Time.realtimeSinceStartup;
                isTouchMoved = true;
            }
        }

        Ray ray;
        RaycastHit hit;
        // The masks start at 0 and are filled below. The final mask hits every layer except the
        // two named ones.
        LayerMask layerLine = 0;
        LayerMask layerNothing = 0;
        LayerMask layerMask = 0;

        ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        {
            layerLine = 1 << LayerMask.NameToLayer("LabObjectLine");
        }

        {
            layerNothing = 1 << LayerMask.NameToLayer("Nothing");
        }

        {
            layerMask = ~(layerLine | layerNothing);
        }

        // The ray from the pointer is cast up to 100 units, ignoring the excluded layers.
        if (Physics.Raycast(ray, out hit, 100, layerMask))
        {
            foreach (GameObject poPlayer in Lab3D.Players)
            {
                if (poPlayer == null)
                {
                    continue;
                }

                if (hit.transform != poPlayer.transform)
                {
                    continue;
                }

                // The hit offset is recorded only while mouseState is 1 or 2.
                if (Lab3D.mouseState != 1 && Lab3D.mouseState != 2)
                {
                    continue;
                }

                // hitoffset is taken only on the frame a left or right button goes down over a
                // player. It is kept afterwards, so the 3D placement below anchors the menu near
                // the clicked point instead of the object's origin.
                if (UnityEngine.Input.GetMouseButtonDown(0) || UnityEngine.Input.GetMouseButtonDown(1))
                {
                    hitoffset = hit.point - poPlayer.transform.position;
                }
            }
        }

        // With menus globally disabled, an open panel is closed and every menu's isShowing is
        // reset. The next enabled open then goes through the full first-show setup.
        if (Lab3D.isMenuEnable == false)
        {
            if (gmePanelPopMenu.activeSelf == false)
            {
                return;
            }

            Lab3D.menuLabObject = null;
            gmePanelPopMenu.SetActive(false);

            if (IsVR)
            {
                gmePanelPopMenu_VR.gameObject.SetActive(false);
                gmePanelPopMenu_VR_2.gameObject.SetActive(false);
            }

            foreach (LabObject lo in Lab3D.labObjs)
            {
                if (lo.labMenu == null)
                {
                    continue;
                }

                lo.labMenu.isShowing = false;
            }

            return;
        }

        bool isMenuFound = false;

        // For mouseState 1 or 2, menus of objects outside "PopMenuLayer" are marked not showing.
        // isKeepMenu is overwritten by each "PopMenuLayer" object with a menu, so only the last
        // one in labObjs decides.
        if (Lab3D.mouseState == 1 || Lab3D.mouseState == 2)
        {
            bool isKeepMenu = false;

            foreach (LabObject lo in Lab3D.labObjs)
            {
                if (lo.labMenu == null)
                {
                    continue;
                }

                if (lo.gmeObj.layer == LayerMask.NameToLayer("PopMenuLayer"))
                {
                    isKeepMenu = lo.isMenuEnable && lo.isMenuAutoControl;
                }
                else
                {
                    lo.labMenu.isShowing = false;
                }
            }

            // The panel is closed unless that last object keeps it. The isShowing flags of
            // "PopMenuLayer" objects are left untouched here.
            if (isKeepMenu == false)
            {
                if (gmePanelPopMenu.activeSelf == true)
                {
                    Lab3D.menuLabObject = null;
                    gmePanelPopMenu.SetActive(false);

                    if (IsVR)
                    {
                        gmePanelPopMenu_VR.gameObject.SetActive(false);
                        gmePanelPopMenu_VR_2.gameObject.SetActive(false);
                    }
                }
            }
        }

        // This is the open path: mouseState 3 or 2, or a completed long press. It runs only when
        // Lab3D.iShowModalLevel is 0.
        if (Lab3D.mouseState == 3 || Lab3D.mouseState == 2 || is_LeftButtonUp_By_Touch)
        {
            if (Lab3D.iShowModalLevel == 0)
            {
                // A touch that began on UI returns immediately, which also skips the VR park at
                // the end.
                if (isFirstClickUI)
                {
                    return;
                }

                foreach (GameObject poPlayer in Lab3D.Players)
                {
                    if (poPlayer == null)
                    {
                        continue;
                    }

                    if (poPlayer.layer != LayerMask.NameToLayer("PopMenuLayer"))
                    {
                        continue;
                    }

                    // Only root player objects qualify. Objects with a parent are handled through
                    // the controller search below.
                    if (poPlayer.transform.parent != null)
                    {
                        continue;
                    }

                    LabObject lo = Lab3D.FindLabObjectByGameObject(poPlayer);
                    if (lo == null)
                    {
                        continue;
                    }

                    if (lo.labMenu == null)
                    {
                        continue;
                    }

                    if (lo.isMenuEnable == false)
                    {
                        continue;
                    }

                    // The loop does not stop at the first match. Every qualifying player is
                    // processed, and later matches overwrite the panel's target and position.
                    isMenuFound = true;

                    // This path uses show type 2 and the selection path uses type 1. Switching
                    // types clears isShowing, forcing a full rebuild instead of a reposition.
                    if (lo.labMenu.iShowType != 2)
                    {
                        lo.labMenu.iShowType = 2;
                        lo.labMenu.isShowing = false;
                    }

                    // On the first show the panel is bound to the object, rebuilt, activated and
                    // marked showing. Later calls only reposition it.
                    if (lo.labMenu.isShowing == false)
                    {
                        Lab3D.menuLabObject = lo;

                        _PanelPopMenu_S panel = gmePanelPopMenu.GetComponent<_PanelPopMenu_S>();
                        panel.labObj = lo;
                        panel.ReSetRect();

                        gmePanelPopMenu.SetActive(true);

                        if (IsVR)
                        {
                            Canvas3Script c3s = gmePanelPopMenu_VR.GetComponent<Canvas3Script>();
                            c3s.labObj = lo;
                            c3s.Rerect();
                            gmePanelPopMenu_VR.SetActive(true);

                            Canvas3Script c3s2 = gmePanelPopMenu_VR_2.GetComponent<Canvas3Script>();
                            c3s2.labObj = lo;
                            c3s2.Rerect();
                            gmePanelPopMenu_VR_2.SetActive(true);
                        }

                        lo.labMenu.isShowing = true;

                        if (Is3D)
                        {
                            // The world point (object + hitoffset + 0.03 on x) is projected to
                            // screen through L_E. The difference between L_E's and L_UI's
                            // transform positions is subtracted, and the result is unprojected
                            // through L_UI's camera at the same depth.
                            Vector3 vctScreen = L_E.WorldToScreenPoint(lo.gmeObj.transform.position + hitoffset + new Vector3(0.03f, 0f, 0f));
                            Vector3 vctOffset = L_E.transform.position - L_UI.transform.position;
                            Vector3 vctUI = vctScreen - vctOffset;
                            gmePanelPopMenu.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vctUI.x, vctUI.y, vctScreen.z));

                            // Scale is 0.6 times the panel's distance from L_UI divided by the
                            // canvas's distance, clamped to 0..0.8. A panel at 1 and canvas at 2
                            // gives 0.3, and a panel at 2 and canvas at 1 gives 1.2, clamped to
                            // 0.8.
                            float fScale = Mathf.Clamp(0.6f * Vector3.Distance(L_UI.transform.position, gmePanelPopMenu.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position), 0f, 0.8f);
                            gmePanelPopMenu.transform.localScale = new Vector3(fScale, fScale, 1f);
                        }
                        else
                        {
                            // In 2D the panel opens 15 pixels right of the pointer.
                            // tmpPopMenuPosition stores its offset from the object's screen point
                            // so later calls keep that gap as the object moves.
                            gmePanelPopMenu.transform.position = UnityEngine.Input.mousePosition + new UnityEngine.Vector3(15f, 0f, 0f);
                            tmpPopMenuPosition = gmePanelPopMenu.transform.position - cameraMain.WorldToScreenPoint(lo.gmeObj.transform.position);
                        }
                    }
                    else
                    {
                        if (Is3D)
                        {
                            Vector3 vctScreen = L_E.WorldToScreenPoint(lo.gmeObj.transform.position + hitoffset + new Vector3(0.03f, 0f, 0f));
                            Vector3 vctOffset = L_E.transform.position - L_UI.transform.position;
                            Vector3 vctUI = vctScreen - vctOffset;
                            gmePanelPopMenu.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vctUI.x, vctUI.y, vctScreen.z));

                            float fScale = Mathf.Clamp(0.6f * Vector3.Distance(L_UI.transform.position, gmePanelPopMenu.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position), 0f, 0.8f);
                            gmePanelPopMenu.transform.localScale = new Vector3(fScale, fScale, 1f);
                        }
                        else
                        {
                            // On later calls the panel follows the object's screen position at the
                            // offset saved when it opened.
                            gmePanelPopMenu.transform.position = cameraMain.WorldToScreenPoint(lo.gmeObj.transform.position) + tmpPopMenuPosition;
                        }
                    }

                    if (IsVR)
                    {
                        // In VR the flat panel is moved to (1000,1000,0), and the two VR panels
                        // show the menu instead.
                        gmePanelPopMenu.transform.position = new Vector3(1000, 1000, 0);
                    }
                }

                // Root players take priority: controllers are searched only when no player menu
                // was found.
                if (isMenuFound)
                {
                    return;
                }

                foreach (GameObject poPlayerController in Lab3D.PlayerControllers)
                {
                    if (poPlayerController.layer != LayerMask.NameToLayer("PopMenuLayer"))
                    {
                        continue;
                    }

                    // Each controller is mapped to its root object before looking up the lab
                    // object, so the menu belongs to the root. Unlike the player loop, controllers
                    // are not null-checked.
                    GameObject gmeRoot = Lab3D.GetRootGameObjectFormChild(poPlayerController, 1);
                    LabObject lo = Lab3D.FindLabObjectByGameObject(gmeRoot);
                    if (lo == null)
                    {
                        continue;
                    }

                    if (lo.labMenu == null)
                    {
                        continue;
                    }

                    if (lo.isMenuEnable == false)
                    {
                        continue;
                    }

                    isMenuFound = true;

                    if (lo.labMenu.iShowType != 2)
                    {
                        lo.labMenu.iShowType = 2;
                        lo.labMenu.isShowing = false;
                    }

                    if (lo.labMenu.isShowing == false)
                    {
                        Lab3D.menuLabObject = lo;

                        _PanelPopMenu_S panel = gmePanelPopMenu.GetComponent<_PanelPopMenu_S>();
                        panel.labObj = lo;
                        panel.ReSetRect();

                        gmePanelPopMenu.SetActive(true);

                        if (IsVR)
                        {
                            Canvas3Script c3s = gmePanelPopMenu_VR.GetComponent<Canvas3Script>();
                            c3s.labObj = lo;
                            c3s.Rerect();
                            gmePanelPopMenu_VR.SetActive(true);

                            Canvas3Script c3s2 = gmePanelPopMenu_VR_2.GetComponent<Canvas3Script>();
                            c3s2.labObj = lo;
                            c3s2.Rerect();
                            gmePanelPopMenu_VR_2.SetActive(true);
                        }

                        lo.labMenu.isShowing = true;

                        if (Is3D)
                        {
                            Vector3 vctScreen = L_E.WorldToScreenPoint(lo.gmeObj.transform.position + hitoffset + new Vector3(0.03f, 0f, 0f));
                            Vector3 vctOffset = L_E.transform.position - L_UI.transform.position;
                            Vector3 vctUI = vctScreen - vctOffset;
                            gmePanelPopMenu.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vctUI.x, vctUI.y, vctScreen.z));

                            float fScale = Mathf.Clamp(0.6f * Vector3.Distance(L_UI.transform.position, gmePanelPopMenu.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position), 0f, 0.8f);
                            gmePanelPopMenu.transform.localScale = new Vector3(fScale, fScale, 1f);
                        }
                        else
                        {
                            gmePanelPopMenu.transform.position = UnityEngine.Input.mousePosition + new UnityEngine.Vector3(15f, 0f, 0f);
                            tmpPopMenuPosition = gmePanelPopMenu.transform.position - cameraMain.WorldToScreenPoint(lo.gmeObj.transform.position);
                        }
                    }
                    else
                    {
                        if (Is3D)
                        {
                            Vector3 vctScreen = L_E.WorldToScreenPoint(lo.gmeObj.transform.position + hitoffset + new Vector3(0.03f, 0f, 0f));
                            Vector3 vctOffset = L_E.transform.position - L_UI.transform.position;
                            Vector3 vctUI = vctScreen - vctOffset;
                            gmePanelPopMenu.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vctUI.x, vctUI.y, vctScreen.z));

                            float fScale = Mathf.Clamp(0.6f * Vector3.Distance(L_UI.transform.position, gmePanelPopMenu.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position), 0f, 0.8f);
                            gmePanelPopMenu.transform.localScale = new Vector3(fScale, fScale, 1f);
                        }
                        else
                        {
                            gmePanelPopMenu.transform.position = cameraMain.WorldToScreenPoint(lo.gmeObj.transform.position) + tmpPopMenuPosition;
                        }
                    }

                    if (IsVR)
                    {
                        gmePanelPopMenu.transform.position = new Vector3(1000, 1000, 0);
                    }
                }
            }
        }

        // A menu opened by the click path suppresses the selection path for this call.
        if (isMenuFound)
        {
            return;
        }

        if (Lab3D.iShowModalLevel == 0)
        {
            // The selection path shows a type-1 menu for every "PopMenuLayer" object with an
            // enabled menu. It runs only while Lab3D.isMouseSelected is set.
            if (Lab3D.isMouseSelected)
            {
                foreach (LabObject lo in Lab3D.labObjs)
                {
                    if (lo.gmeObj.layer != LayerMask.NameToLayer("PopMenuLayer"))
                    {
                        continue;
                    }

                    if (lo.labMenu == null)
                    {
                        continue;
                    }

                    if (lo.isMenuEnable == false)
                    {
                        continue;
                    }

                    if (lo.labMenu.iShowType != 1)
                    {
                        lo.labMenu.iShowType = 1;
                        lo.labMenu.isShowing = false;
                    }

                    if (lo.labMenu.isShowing == false)
                    {
                        Lab3D.menuLabObject = lo;

                        _PanelPopMenu_S panel = gmePanelPopMenu.GetComponent<_PanelPopMenu_S>();
                        panel.labObj = lo;
                        panel.ReSetRect();

                        gmePanelPopMenu.SetActive(true);

                        if (IsVR)
                        {
                            Canvas3Script c3s = gmePanelPopMenu_VR.GetComponent<Canvas3Script>();
                            c3s.labObj = lo;
                            c3s.Rerect();
                            gmePanelPopMenu_VR.SetActive(true);

                            Canvas3Script c3s2 = gmePanelPopMenu_VR_2.GetComponent<Canvas3Script>();
                            c3s2.labObj = lo;
                            c3s2.Rerect();
                            gmePanelPopMenu_VR_2.SetActive(true);
                        }

                        lo.labMenu.isShowing = true;

                        if (Is3D)
                        {
                            Vector3 vctScreen = L_E.WorldToScreenPoint(lo.gmeObj.transform.position + hitoffset + new Vector3(0.03f, 0f, 0f));
                            Vector3 vctOffset = L_E.transform.position - L_UI.transform.position;
                            Vector3 vctUI = vctScreen - vctOffset;
                            gmePanelPopMenu.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vctUI.x, vctUI.y, vctScreen.z));

                            float fScale = Mathf.Clamp(0.6f * Vector3.Distance(L_UI.transform.position, gmePanelPopMenu.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position), 0f, 0.8f);
                            gmePanelPopMenu.transform.localScale = new Vector3(fScale, fScale, 1f);
                        }
                        else
                        {
                            gmePanelPopMenu.transform.position = UnityEngine.Input.mousePosition + new UnityEngine.Vector3(15f, 0f, 0f);
                            tmpPopMenuPosition = gmePanelPopMenu.transform.position - cameraMain.WorldToScreenPoint(lo.gmeObj.transform.position);
                        }

                        // The VR park runs per object in this path, both on first show and on the
                        // 3D reposition below.
                        if (IsVR)
                        {
                            gmePanelPopMenu.transform.position = new Vector3(1000, 1000, 0);
                        }
                    }
                    else if (Is3D)
                    {
                        Vector3 vctScreen = L_E.WorldToScreenPoint(lo.gmeObj.transform.position + hitoffset + new Vector3(0.03f, 0f, 0f));
                        Vector3 vctOffset = L_E.transform.position - L_UI.transform.position;
                        Vector3 vctUI = vctScreen - vctOffset;
                        gmePanelPopMenu.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(vctUI.x, vctUI.y, vctScreen.z));

                        float fScale = Mathf.Clamp(0.6f * Vector3.Distance(L_UI.transform.position, gmePanelPopMenu.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position), 0f, 0.8f);
                        gmePanelPopMenu.transform.localScale = new Vector3(fScale, fScale, 1f);

                        if (IsVR)
                        {
                            gmePanelPopMenu.transform.position = new Vector3(1000, 1000, 0);
                        }
                    }
                    else
                    {
                        // For an already shown 2D menu, only entries among the first iCount with
                        // iMenuState 1 are counted. If there are more than the panel has children,
                        // the panel is rebuilt: for example, 4 enabled entries and 3 children
                        // trigger ReSetRect.
                        int iEnabledCount = 0;
                        for (int i = 0; i < lo.labMenu.iCount; i++)
                        {
                            if (lo.labMenu.iMenuState[i] == 1)
                            {
                                iEnabledCount++;
                            }
                        }

                        if (iEnabledCount > gmePanelPopMenu.transform.childCount)
                        {
                            gmePanelPopMenu.GetComponent<_PanelPopMenu_S>().labObj = lo;
                            gmePanelPopMenu.GetComponent<_PanelPopMenu_S>().ReSetRect();
                        }

                        // The panel keeps the screen offset stored when it first opened.
                        gmePanelPopMenu.transform.position = cameraMain.WorldToScreenPoint(lo.gmeObj.transform.position) + tmpPopMenuPosition;

                        if (IsVR)
                        {
                            gmePanelPopMenu.transform.position = new Vector3(1000, 1000, 0);

                            // The VR panels are re-laid-out under the same test. The child count
                            // is read after the ReSetRect above has run.
                            if (iEnabledCount > gmePanelPopMenu.transform.childCount)
                            {
                                gmePanelPopMenu_VR.GetComponent<Canvas3Script>().Rerect();
                                gmePanelPopMenu_VR_2.GetComponent<Canvas3Script>().Rerect();
                            }
                        }
                    }
                }
            }
        }

        // The final park also covers calls where no menu was opened or repositioned.
        if (IsVR)
        {
            gmePanelPopMenu.transform.position = new Vector3(1000, 1000, 0);
        }
    }
}
