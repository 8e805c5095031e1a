/*
 * Switches this camera rig between display modes by reordering Unity camera depths, and moves UI
 * input between the mouse-driven standalone module and a VR input module. ChangeLEDShow picks the
 * depths for each mode string; of its three modes only the third sets IsChange and calls
 * ChangeUiControl, which reads IsChange to toggle input modules, raycasters and canvas event
 * cameras. N3D loads a camera prefab under cameraMain, points the two main canvases at it, and
 * hides three layers from cameraMain.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class CameraMain_S : MonoBehaviour
{
    /// <summary>
    /// These strings are compared with ==, so a mode or 3D type only matches on an exact,
    /// case-sensitive value.
    /// </summary>
    private const string DisplayModeA = "DisplayModeA";
    private const string DisplayModeB = "DisplayModeB";
    private const string DisplayModeC = "DisplayModeC";
    private const string Type3DA = "Type3DA";
    private const string Type3DB = "Type3DB";
    private const string Type3DHideCursor = "Type3DHideCursor";
    private const string HiddenLayerA = "HiddenLayerA";
    private const string CanvasLayer = "CanvasLayer";
    private const string HiddenLayerB = "HiddenLayerB";

    /// <summary>
    /// 切换屏幕方式
    /// </summary>
    /// <param name="model"></param>
    public void ChangeLEDShow(string model)
    {
        // Higher depth renders later, so depth 2 draws this camera over lower-depth cameras; a
        // string matching no mode changes nothing.
        if (model == DisplayModeA)
        {
            gameObject.GetComponent<Camera>().depth = 2;
            UnityEngine.Cursor.visible = true;
            if (Is3D || IsVR)
            {
                Cl_UICamera.GetComponent<Camera>().depth = 2;
            }
            if (IsVR)
            {
                ShowLine.VR_Head.GetComponent<Camera>().depth = -1;
            }
        }
        else if (model == DisplayModeB)
        {
            // For these two 3D types under Is3D the method returns before touching any depth or
            // the cursor.
            if ((Lab3D.typeOf3D == Type3DA || Lab3D.typeOf3D == Type3DB) && Is3D)
            {
                return;
            }
            gameObject.GetComponent<Camera>().depth = -1;
            if (Lab3D.typeOf3D == Type3DHideCursor)
            {
                UnityEngine.Cursor.visible = false;
            }
            // The UI camera at 0 sits above this camera at -1, so UI draws on top.
            Cl_UICamera.GetComponent<Camera>().depth = 0;
            if (IsVR)
            {
                ShowLine.VR_Head.GetComponent<Camera>().depth = 0;
                Cl_CavMainCamer.GetComponent<Camera>().depth = 0;
            }
        }
        else if (model == DisplayModeC)
        {
            // Resulting order is -2 for this camera and the UI camera, 1 for the VR head and 2 for
            // Cl_CavMainCamer, which therefore draws last.
            gameObject.GetComponent<Camera>().depth = -2;
            Cl_UICamera.GetComponent<Camera>().depth = -2;
            ShowLine.VR_Head.GetComponent<Camera>().depth = 1;
            Cl_CavMainCamer.GetComponent<Camera>().depth = 2;
            // Must be set before ChangeUiControl, which reads it for every toggle.
            IsChange = true;

            ChangeUiControl();

            if (Is3D)
            {
                L_E.GetComponent<Camera>().depth = -2;
                R_Cam.GetComponent<Camera>().depth = -2;
            }
        }
    }



    /// <summary>
    /// With IsChange true the VR module and WorldCanvasRaycast are enabled; with it false the
    /// standalone module and GraphicRaycaster are, so exactly one of each pair is active.
    /// </summary>
    public void ChangeUiControl()
    {

        //VR操作UI
        EnveManger.GetComponent<VRInputModule>().enabled = IsChange;
        EnveManger.GetComponent<StandaloneInputModule>().enabled = !IsChange;

        // These canvases are optional and null-checked; gmeCanvas and gme_CanvasMain are not, so
        // they must exist.
        if (gmeCanvas_VR_2 != null)
        {
            gmeCanvas_VR_2.GetComponent<GraphicRaycaster>().enabled = !IsChange;
            gmeCanvas_VR_2.GetComponent<WorldCanvasRaycast>().enabled = IsChange;
        }

        ChangeUICanvas(gmeCanvas);
        ChangeUICanvas(gme_CanvasMain);

        if (PlaneBackUI != null)
        {
            PlaneBackUI.GetComponent<GraphicRaycaster>().enabled = !IsChange;
            PlaneBackUI.GetComponent<WorldCanvasRaycast>().enabled = IsChange;
            if (IsChange)
            {
                // The VR head camera becomes the event camera in VR mode; null clears it
                // otherwise.
                PlaneBackUI.GetComponent<Canvas>().worldCamera = ShowLine.VR_Head.GetComponent<Camera>();
            }
            else
            {
                PlaneBackUI.GetComponent<Canvas>().worldCamera = null;
            }
        }


        if (gmeCanvas_VR_1 != null)
        {
            if (IsChange)
            {
                gmeCanvas_VR_1.GetComponent<Canvas>().worldCamera = ShowLine.VR_Head.GetComponent<Camera>();

            }
            else
            {
                gmeCanvas_VR_1.GetComponent<Canvas>().worldCamera = null;

            }
        }
        if(gmeCanvas_VR_2 != null)
        {
            if (IsChange)
            {
                gmeCanvas_VR_2.GetComponent<Canvas>().worldCamera = ShowLine.VR_Head.GetComponent<Camera>();

            }
            else
            {

                gmeCanvas_VR_2.GetComponent<Canvas>().worldCamera = null;
            }
        }


    }
    /// <summary>
    /// 改变UI 世界空间和世界空间
    /// </summary>
    /// <param name="obj"></param>
    private void ChangeUICanvas(GameObject obj)
    {
        if (IsChange)
        {
            obj.GetComponent<GraphicRaycaster>().enabled = !IsChange;
            obj.GetComponent<WorldCanvasRaycast>().enabled = IsChange;
        }
        else
        {
            obj.GetComponent<GraphicRaycaster>().enabled = !IsChange;
            obj.GetComponent<WorldCanvasRaycast>().enabled = IsChange;
        }
        // The event camera is set to the UI camera whatever IsChange is.
        obj.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();

    }
    /// <summary>
    /// 切换屏幕的3D显示
    /// </summary>
    private void N3D()
    {
        // The prefab must sit under a Resources folder at this path.
        GameObject offcial = (GameObject)Instantiate(Resources.Load("Model/Offical_3D"), Vector3.zero, Quaternion.identity);


        // Parenting and then zeroing the local pose places the new camera exactly on cameraMain.
        offcial.transform.parent = cameraMain.transform;
        offcial.transform.localPosition = Vector3.zero;
        offcial.transform.localRotation = Quaternion.identity;
        gmeCanvas.GetComponent<Canvas>().worldCamera = offcial.GetComponent<Camera>();
        gme_CanvasMain.GetComponent<Canvas>().worldCamera = offcial.GetComponent<Camera>();


        // The three layer bits are ORed and inverted, so cameraMain renders every layer except
        // these three.
        cameraMain.cullingMask = ~(1 << LayerMask.NameToLayer(HiddenLayerA) | 1 << LayerMask.NameToLayer(CanvasLayer) | 1 << LayerMask.NameToLayer(HiddenLayerB));

        gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;

        // Moving the canvas onto a layer excluded above keeps cameraMain from drawing it.
        gmeCanvas.layer = LayerMask.NameToLayer(CanvasLayer);
        gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;

        UnityEngine.Cursor.visible = false;



    }





}
