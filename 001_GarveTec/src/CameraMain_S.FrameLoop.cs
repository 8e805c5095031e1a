using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class CameraMain_S : MonoBehaviour {

    void _zspace()
    {
        GameObject _gl = null;
        isMengTaiQi = false;
        _gl = GameObject.Find( "UNREADABLE_STRING_1" );
																			
 // 禁用默认的输入模块 
        if (_gl != null) {
            // Turn off the standalone module so the VR input module added next handles input.
            _gl.GetComponent<StandaloneInputModule>().enabled = false;
            _gl.AddComponent<VRInputModule>();
            _gl.AddComponent<VRPointer>();
																		}
    }

    void Start() {
        cameraMain = GetComponent<Camera>();
        gmeCanvas = GameObject.Find("Canvas");
        gmePanelQJXButtons = Lab3D.GetChildGameObjectStartsWith(gmePanelQiJianXiang, "_PanelQJXButtons");
        // The drag plane of the translate controls, found as the VR hand finds it (JD_VR_Ctr.Start).
        TCControlPlane = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(262)) ?? GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(294));
        Init_Frame();
    }

    void Update() {
        if (Screen.width != screenWidth || Screen.height != screenHeight) ReSize();
        Update_Frame();
        UpdateShowModel();

        // The init buttons (OnCameraInit, _CanvasMain_S.InitCamera) ask for the first view.
        if (Lab3D.isCameraInit) {
            Lab3D.initCamreraLinkedButton(cameraMain, 1);
            Lab3D.isCameraInit = false;
        }

        Ray ray = cameraMain.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // A press in the scene (not on a button, which sets isMouseCtrlButton) picks the lab object
        // under the mouse; a press on nothing clears the selection. As the VR hand does, mouseState
        // is 1 from the press to the release and 0 after.
        if (Input.GetMouseButtonDown(0) && !Lab3D.isMouseCtrlButton) {
            Lab3D.mouseState = 1;
            if (hitObjByMouse != null) hitObjByMouse.layer = hitObjLayer;
            LabObject lo = Physics.Raycast(ray, out hit, 100) ? Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 0)) : null;
            Lab3D.isMouseSelected = lo != null;
            hitObjByMouse = lo != null ? lo.gmeObj : null;
            if (lo != null) {
                Lab3D.lastSelectedGmeObjName = lo.name;
                hitObjLayer = hitObjByMouse.layer;
                RayCastPoint = hit.point;
                RayCastPointToPosition = relativeByHit = hit.point - hitObjByMouse.transform.position;
                oldPositionUsedByMove = hitObjByMouse.transform.position;
                isFirstMove = true;
            }
        }
        else if (Input.GetMouseButtonUp(0)) {
            Lab3D.mouseState = 0;
            Lab3D.isMouseCtrlButton = false;
            // Released, the picked object takes the layer ShowPopMenu opens the menu for.
            if (hitObjByMouse != null) hitObjByMouse.layer = LayerMask.NameToLayer("PopMenuLayer");
        }
        if (Input.GetMouseButton(0) && Lab3D.mouseState == 1 && hitObjByMouse != null) {
            MoveGameObjectByMouse(hitObjByMouse, tmpOldMouseX, tmpOldMouseY, Input.mousePosition.x, Input.mousePosition.y);
        }
        tmpOldMouseX = Input.mousePosition.x;
        tmpOldMouseY = Input.mousePosition.y;
        // A dialog held by its handle follows the mouse, moved from where the last frame left it.
        if (Lab3D.isPanelControlDown) OnPanelControlMove();
        Lab3D.mouseX = Input.mousePosition.x;
        Lab3D.mouseY = Input.mousePosition.y;

        // An item being placed from the apparatus box follows the mouse while the button is held;
        // released, its prefab is created where the mouse ray meets the desk, one fewer is left,
        // and its button goes back to the box (or away, with none left).
        foreach (LabQJX.QJXButton tem in Lab3D.labQJX.buttons) {
            if (!tem.isCreating) continue;
            GameObject gmeBtn = GameObject.Find(tem.gmeObjBtnName);
            if (Input.GetMouseButton(0)) {
                gmeBtn.transform.position = new Vector3(Input.mousePosition.x + relativeX, Input.mousePosition.y + relativeY, gmeBtn.transform.position.z);
                continue;
            }
            Instantiate(Resources.Load(tem.gmeObjPrefabName), Math3D.CrossPointOfLineAndPlane(ray.origin, ray.direction, Lab3D.labScene.desktopMin, Vector3.up), Quaternion.identity);
            Lab3D.UpdatePlayerAndPlayerControl();
            tem.Count--;
            tem.isCreating = false;
            isGloabCreating = false;
            if (tem.Count > 0) {
                gmeBtn.transform.SetParent(gmePanelQJXButtons.transform);
                gmeBtn.GetComponent<RectTransform>().anchoredPosition = tem.anchoredPosition;
            }
            else {
                Destroy(gmeBtn);
            }
        }
    }
    
    void LateUpdate() {
        
        foreach ( LabObject l in Lab3D.labObjs )
        {
            // Clear every flag before the position pass so each object starts the frame
            // un-updated; the link pass that follows can then tell which objects it has already
            // repositioned this frame.
            l.isUpdatedLinkTosPosition = false;
        }
        foreach ( LabObject l in Lab3D.labObjs )
        {
            if( Lab3D.mouseState == 1 )
            {
												// While mouseState is 1, objects on this layer keep
												// their position; any other mouseState value skips
												// the update for every object.
												if( l.gmeObj.layer == LayerMask.NameToLayer( "UNREADABLE_STRING_2" ) ) continue;
												Lab3D.LateFixedPositionForLink(l);
											}
											else if( Lab3D.mouseState == 0 )
											{
												Lab3D.LateFixedPositionForLink(l);
											}
        }
        
     // 创建并显示弹出菜单
        ShowPopMenu();
    }
    
    void ReSize() {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        
    }
}
