/*
 * Sets up side-by-side stereo rendering from the main camera. Each eye gets a scene camera and a
 * depth-only overlay for the Interactive3D layer, and the two eyes render into two RenderTexture
 * assets. Two world-space canvases are then posed, and a UI camera is found or created so that its
 * L_UI and R_UI children draw the UI into the same two textures. All objects are kept in fields of
 * the partial class, and the L_Cam/R_Cam check makes the build run only once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class CameraMain_S : MonoBehaviour
{

    public void All3DChange(string Num)
    {
        // The main camera drops these four layers on every call, even when the guard below returns
        // early.
        cameraMain.cullingMask = ~(1 << LayerMask.NameToLayer("Interactive3D") | 1 << LayerMask.NameToLayer("Editormodel") | 1 << LayerMask.NameToLayer("ScreenBox") | 1 << LayerMask.NameToLayer("L_Game"));

        // If either eye camera already exists, nothing else is rebuilt or re-posed.
        if (L_Cam != null || R_Cam != null)
        {
            return;
        }

        // Mouse3D is shown only when Lab3D.showModel is exactly "Standard".
        Mouse3D = (GameObject)Instantiate(Resources.Load("Prefabs/CanvasMouthTrack"), Vector3.zero, Quaternion.identity);
        if (Lab3D.showModel == "Standard")
        {
            Mouse3D.SetActive(true);
        }
        else
        {
            Mouse3D.SetActive(false);
        }

        L_Cam = new GameObject();
        L_Cam.name = "L_Cam";
        L_Cam.AddComponent<Camera>();
        L_E = L_Cam.GetComponent<Camera>();
        L_E.transform.parent = gmeCameraMain.transform;
        // The eyes sit symmetrically on the main camera's local x axis. For example, EyeDis 0.03
        // and ChangeLR 1 put the left eye at -0.03 and the right eye at +0.03, while a negative
        // ChangeLR swaps their sides.
        L_Cam.transform.localPosition = new Vector3(-Lab3D.EyeDis * Lab3D.ChangeLR, 0, 0);
        L_Cam.transform.localRotation = Quaternion.identity;
        // The left eye writes to UIMask and the right eye to currentCamera. L_UI and R_UI later
        // target these same two assets.
        L_E.targetTexture = (RenderTexture)Resources.Load("Prefabs/UIMask");
        L_E.cullingMask = ~(1 << LayerMask.NameToLayer("Interactive3D") | 1 << LayerMask.NameToLayer("Editormodel") | 1 << LayerMask.NameToLayer("ScreenBox") | 1 << LayerMask.NameToLayer("L_Game"));
        L_E.nearClipPlane = 0.01f;
        L_E.fieldOfView = gmeCameraMain.GetComponent<Camera>().fieldOfView;
        // Depth 1 renders the eye before its overlay at depth 3.
        L_E.depth = 1;

        // Instantiate copies the configured eye camera, so the overlay inherits its target
        // texture, near plane, FOV and local offset. Only its clear flags, mask and depth are
        // changed, so Interactive3D is drawn over the eye image without clearing it.
        L_Mouse = Instantiate(L_Cam);
        L_Mouse.transform.parent = gmeCameraMain.transform;
        L_Mouse.transform.localPosition = new Vector3(-Lab3D.EyeDis * Lab3D.ChangeLR, 0, 0);
        L_Mouse.transform.localRotation = Quaternion.identity;
        L_Mouse.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
        L_Mouse.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("Interactive3D");
        L_Mouse.GetComponent<Camera>().depth = 3;

        R_Cam = new GameObject();
        R_Cam.name = "R_Cam";
        R_Cam.AddComponent<Camera>();
        R_E = R_Cam.GetComponent<Camera>();
        R_Cam.transform.parent = gmeCameraMain.transform;
        R_Cam.transform.localPosition = new Vector3(Lab3D.EyeDis * Lab3D.ChangeLR, 0, 0);
        R_Cam.transform.localRotation = Quaternion.identity;
        R_E.targetTexture = (RenderTexture)Resources.Load("Prefabs/currentCamera");
        R_E.cullingMask = ~(1 << LayerMask.NameToLayer("Interactive3D") | 1 << LayerMask.NameToLayer("Editormodel") | 1 << LayerMask.NameToLayer("ScreenBox") | 1 << LayerMask.NameToLayer("L_Game"));
        R_E.nearClipPlane = 0.01f;
        R_E.fieldOfView = gmeCameraMain.GetComponent<Camera>().fieldOfView;
        R_E.depth = 1;

        R_Mouse = Instantiate(R_Cam);
        R_Mouse.transform.parent = gmeCameraMain.transform;
        R_Mouse.transform.localPosition = new Vector3(Lab3D.EyeDis * Lab3D.ChangeLR, 0, 0);
        R_Mouse.transform.localRotation = Quaternion.identity;
        R_Mouse.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
        R_Mouse.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("Interactive3D");
        R_Mouse.GetComponent<Camera>().depth = 3;

        // Num "Mono" picks the mono scene-view prefab. Any other value picks the default prefab.
        if (Num == "Mono")
        {
            RendCame = (GameObject)Instantiate(Resources.Load("Prefabs/SceneViewCameraMono"), new Vector3(100, 100, 0), Quaternion.identity);
        }
        else
        {
            RendCame = (GameObject)Instantiate(Resources.Load("Prefabs/SceneViewCamera"), new Vector3(100, 100, 0), Quaternion.identity);
        }
        // "Display2" sends that camera to the second display, because targetDisplay is zero-based.
        if (Num == "Display2")
        {
            RendCame.GetComponent<Camera>().targetDisplay = 1;
        }

        // These three scenes use a fixed canvas pose turned 90° about Y instead of the default
        // pose.
        bool isFixedScene = Lab3D.currentSceneName == "ShowRoom" || Lab3D.currentSceneName == "SceneA005AudioExp" || Lab3D.currentSceneName == "SceneShowRoom2";

        if (!isFixedScene)
        {
            gme_CanvasMain = GameObject.Find("WorldCanvas");
            gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            // With size 800x450 at scale 0.0035, each canvas is 2.8 by 1.575 world units.
            Vector3 _gmeCansPos = new Vector3(-0.025f, 0.803f, 0.584f);
            gme_CanvasMain.transform.position = _gmeCansPos;
            gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 1);
            gme_CanvasMain.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 450);

            gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            // Putting gmeCanvas on L_Game hides it from the main and eye cameras, since all of
            // them exclude that layer.
            gmeCanvas.transform.tag = "L_Game";
            gmeCanvas.layer = LayerMask.NameToLayer("L_Game");
            gmeCanvas.transform.position = _gmeCansPos;
            gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 1);
            gmeCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 450);
        }
        else
        {
            gme_CanvasMain = GameObject.Find("WorldCanvas");
            gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            gme_CanvasMain.transform.position = new Vector3(2.721956f, 0.577f, -3.515f);
            gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 1);
            gme_CanvasMain.transform.localEulerAngles = new Vector3(0, 90, 0);
            gme_CanvasMain.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 450);

            gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            gmeCanvas.transform.tag = "L_Game";
            gmeCanvas.layer = LayerMask.NameToLayer("L_Game");
            gmeCanvas.transform.position = new Vector3(2.721956f, 0.577f, -3.515f);
            gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 1);
            gmeCanvas.transform.localEulerAngles = new Vector3(0, 90, 0);
            gmeCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 450);
        }

        //左下角 UI 
        LefeLow = gmeCanvas.transform.position + new Vector3(-gmeCanvas.GetComponent<RectTransform>().rect.width / 2 * gmeCanvas.transform.localScale.x, -gmeCanvas.GetComponent<RectTransform>().rect.height / 2 * gmeCanvas.transform.localScale.y, 0);

        // The UI camera is spawned back along -z at half the canvas height divided by tan(30°).
        // That is 0.7875 / 0.577 ≈ 1.364, so a 60° vertical field of view would frame the canvas
        // height exactly.
        if (!isFixedScene)
        {
            // If a clone already exists, Cl_UICamera keeps its previous value and position here.
            if (GameObject.Find("UICamera(Clone)") == null)
            {
                Cl_UICamera = (GameObject)Instantiate(Resources.Load("Prefabs/UICamera"), gmeCanvas.transform.position + new Vector3(0, 0, -gmeCanvas.GetComponent<RectTransform>().rect.height / 2 * gmeCanvas.transform.localScale.y / Mathf.Tan(0.5235988f)), Quaternion.identity);
            }
        }
        else
        {
            // In fixed scenes, the UI camera is either created or moved to this point, then turned
            // to face the rotated canvases.
            if (GameObject.Find("UICamera(Clone)") == null)
            {
                Cl_UICamera = (GameObject)Instantiate(Resources.Load("Prefabs/UICamera"), new Vector3(1.355f, 0.5769958f, -3.515f), Quaternion.identity);
            }
            else
            {
                Cl_UICamera.transform.position = new Vector3(1.355f, 0.5769958f, -3.515f);
            }
            Cl_UICamera.transform.localEulerAngles = new Vector3(0, 90, 0);
        }

        // "UIShow" sets the UI camera's depth to 0.
        if (Num == "UIShow")
        {
            Cl_UICamera.GetComponent<Camera>().depth = 0;
        }

        // Both world-space canvases use the UI camera as their event and render camera.
        gme_CanvasMain.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();
        gmeCanvas.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();

        // Only direct children of the UI camera are searched. The UI target textures match the
        // eyes: left goes to UIMask and right to currentCamera.
        foreach (Transform item in Cl_UICamera.transform)
        {
            if (item.transform.name == "L_UI")
            {
                L_UI = item.gameObject;
                L_UI.GetComponent<Camera>().targetTexture = (RenderTexture)Resources.Load("Prefabs/UIMask");
            }
            else if (item.transform.name == "R_UI")
            {
                R_UI = item.gameObject;
                R_UI.GetComponent<Camera>().targetTexture = (RenderTexture)Resources.Load("Prefabs/currentCamera");
            }
        }
        // If either child is not found, L_UI or R_UI keeps whatever it held before this call.
        L_UI.SetActive(true);
        R_UI.SetActive(true);
    }

}
