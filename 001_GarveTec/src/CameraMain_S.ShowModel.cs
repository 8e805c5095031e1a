/*
 * UpdateShowModel reads Lab3D.showModel and sets up the camera rig for one of three modes:
 * default, a stereo "TextModel" view, or a VR "noPoint" view. The three checks are separate ifs on
 * fixed strings, and each records its mode in NowShowModel and passes it to ChangeLEDShow. Is3D
 * and IsVR remember which setup has already run, so the outcome of a call depends on earlier
 * calls. The VR setup moves the UI canvases into world space, adds VR input components, creates a
 * UI camera rig and a second camera, and lowers the cameras' depth. JudgeShowModel finds or
 * creates a room model and hides the one shown before.
 */
#region

using UnityEngine;
using UnityEngine.UI;

#endregion

public partial class CameraMain_S : MonoBehaviour
{
    /// <summary>
    /// Any value of Lab3D.showModel other than the three strings changes nothing. When a branch
    /// returns early, the later checks are skipped too.
    /// </summary>
    public void UpdateShowModel()
    {
        if (Lab3D.showModel == "DefaultModel")
        {
            if (Mouse3D)
            {
                Mouse3D.SetActive(false);
            }

            // If neither mode was ever entered, there is nothing to switch back from, so the
            // method returns without updating NowShowModel. Mouse3D is still hidden first.
            if (Is3D == false && IsVR == false)
            {
                return;
            }

            NowShowModel = "DefaultModel";
            ChangeLEDShow(NowShowModel);
        }

        if (Lab3D.showModel == "TextModel")
        {
            if (Mouse3D)
            {
                Mouse3D.SetActive(true);
            }

            // Once the 3D setup has run, only the LED display is switched, so displays are
            // activated and the resolution is set just once.
            if (Is3D)
            {
                NowShowModel = "TextModel";
                ChangeLEDShow(NowShowModel);
            }
            else
            {
                // typeOf3D picks the output: "N3D" and "None" use a 1600x900 full-screen mode,
                // "NoPoint" needs a second display and "Point" needs a third.
                if (Lab3D.typeOf3D == "N3D")
                {
                    N3D();
                    Screen.SetResolution(1600, 900, true);
                }
                else if (Lab3D.typeOf3D == "None")
                {
                    All3DChange(Lab3D.typeOf3D);
                    Screen.SetResolution(1600, 900, true);
                    UnityEngine.Cursor.visible = false;
                }
                else if (Lab3D.typeOf3D == "NoPoint")
                {
                    // With fewer than two displays, NoPoint falls back to the "None" setup, so
                    // Display.displays[1] is read only when it exists.
                    if (Display.displays.Length >= 2)
                    {
                        All3DChange(Lab3D.typeOf3D);

                        if (Is3D == false)
                        {
                            Display.displays[1].Activate();
                        }

                        // The resolution is copied from the second display's rendering size.
                        Screen.SetResolution(Display.displays[1].renderingWidth,
                            Display.displays[1].renderingHeight, true);
                    }
                    else
                    {
                        All3DChange("None");
                        Screen.SetResolution(1600, 900, true);
                        UnityEngine.Cursor.visible = false;
                    }
                }
                else if (Lab3D.typeOf3D == "Point")
                {
                    // With fewer than three displays, Point returns without setting NowShowModel
                    // or Is3D, so a later call tries the setup again.
                    if (Display.displays.Length < 3)
                    {
                        return;
                    }

                    All3DChange(Lab3D.typeOf3D);

                    if (Is3D == false)
                    {
                        Display.displays[1].Activate();
                    }

                    Display.displays[2].Activate();
                    Screen.SetResolution(Display.displays[1].renderingWidth,
                        Display.displays[1].renderingHeight, true);
                }

                // A typeOf3D outside the four known values skips display setup but still marks the
                // 3D mode as done.
                NowShowModel = "TextModel";
                ChangeLEDShow(NowShowModel);
                Is3D = true;
            }
        }

        if (Lab3D.showModel == "noPoint")
        {
            if (Mouse3D)
            {
                Mouse3D.SetActive(false);
            }

            // Once in VR, only the LED display changes. Returning here keeps the components,
            // canvases and cameras below from being added a second time.
            if (IsVR)
            {
                NowShowModel = "noPoint";
                ChangeLEDShow(NowShowModel);
                return;
            }

            // The main camera's AudioListener is turned off only when both the object and the
            // component exist.
            if (gmeCameraMain != null && gmeCameraMain.GetComponent<AudioListener>() != null)
            {
                gmeCameraMain.GetComponent<AudioListener>().enabled = false;
            }

            // The Cardboard switch runs as a coroutine over later frames, after this method has
            // returned. It is started only when no cameraMain_M20 clone is in the scene.
            if (GameObject.Find("TetrisDest/Main_M40/cameraMain_M20(Clone)") == null)
            {
                StartCoroutine(ChangeVRSDK("Cardboard"));
            }

            GameObject eventSystem = GameObject.Find("EventSystem");

            if (eventSystem != null)
            {
                eventSystem.AddComponent<VRInputModule>();
                eventSystem.AddComponent<VRPointer>();
            }

            // gmeCanvas and gme_CanvasMain are used without null checks, so both must be set
            // before this branch runs. These lines act on the gme_CanvasMain held now, before it
            // is looked up again by path below.
            gmeCanvas.AddComponent<WorldCanvasRaycast>();
            gme_CanvasMain.AddComponent<WorldCanvasRaycast>();

            if (gmePlaneBlackboard != null)
            {
                gmePlaneBlackboard.transform.Find("blackboard_term").gameObject.AddComponent<WorldCanvasRaycast>();
                gmePlaneBlackboard.transform.Find("blackboard_term").GetComponent<GraphicRaycaster>().enabled = false;
                gmePlaneBlackboard.transform.Find("blackboard_term").GetComponent<Canvas>().renderMode =
                    RenderMode.WorldSpace;
            }

            gme_CanvasMain.GetComponent<GraphicRaycaster>().enabled = false;
            gmeCanvas.GetComponent<GraphicRaycaster>().enabled = false;

            // Three scenes place both canvases at a different spot and turn them 90 degrees about
            // Y; all other scenes use one position with no rotation set. A scale of 0.0035 turns
            // the 800x450 canvas into 2.8 by 1.575 world units.
            if (Lab3D.currentSceneName != "Lab3-Hardness" && Lab3D.currentSceneName != "Lab3-Model3DCar" &&
                Lab3D.currentSceneName != "Lab3-Model3D4P")
            {
                gme_CanvasMain = GameObject.Find("TetrisDest/Main_M40/UGUI+ProUGUIFor4P/CanvasForScreen");
                gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                gme_CanvasMain.transform.position = new Vector3(-0.025f, 0.803f, 0.584f);
                gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 1f);

                gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                gmeCanvas.tag = "Untagged";
                gmeCanvas.layer = LayerMask.NameToLayer("Default");
                gmeCanvas.transform.position = new Vector3(-0.025f, 0.803f, 0.584f);
                gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 1f);
                gmeCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 450);
            }
            else
            {
                gme_CanvasMain = GameObject.Find("TetrisDest/Main_M40/UGUI+ProUGUIFor4P/CanvasForScreen");
                gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                gme_CanvasMain.transform.position = new Vector3(2.721956f, 0.577f, -3.515f);
                gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 1f);
                gme_CanvasMain.transform.localEulerAngles = new Vector3(0, 90, 0);

                gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                gmeCanvas.tag = "Untagged";
                gmeCanvas.layer = LayerMask.NameToLayer("Default");
                gmeCanvas.transform.position = new Vector3(2.721956f, 0.577f, -3.515f);
                gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 1f);
                gmeCanvas.transform.localEulerAngles = new Vector3(0, 90, 0);
                gmeCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 450);
            }

            // The UI camera rig is created only when no clone is found and Cl_UICamera is still
            // unset.
            if (GameObject.Find("TetrisDest/Main_M40/cameraUICanvasMain(Clone)") == null && Cl_UICamera == null)
            {
                if (Lab3D.currentSceneName != "Lab3-Hardness" && Lab3D.currentSceneName != "Lab3-Model3DCar" &&
                    Lab3D.currentSceneName != "Lab3-Model3D4P")
                {
                    // The rig is placed behind the canvas along -Z by half the canvas height in
                    // world units divided by tan 30°, so a 60° vertical view just fits the canvas.
                    // For example, 450/2 × 0.0035 = 0.7875, and 0.7875 / 0.577 ≈ 1.364 units.
                    if (GameObject.Find("TetrisDest/Main_M40/cameraUICanvasMain(Clone)") == null)
                    {
                        //通过当前有的canvas的位置创造出UI照相机，作为canvas的渲染相机
                        Cl_UICamera = (GameObject)Instantiate(
                            Resources.Load("LabOfCar3D/UI/VRUI/UI/carUI/cameraUICanvasMain"),
                            gmeCanvas.transform.position +
                            new Vector3(0, 0,
                                -gmeCanvas.GetComponent<RectTransform>().rect.height / 2 *
                                gmeCanvas.transform.localScale.y /
                                Mathf.Tan(30 * Mathf.Deg2Rad)),
                            Quaternion.identity);
                    }
                }
                else
                {
                    if (GameObject.Find("TetrisDest/Main_M40/cameraUICanvasMain(Clone)") == null)
                    {
                        Cl_UICamera = (GameObject)Instantiate(Resources.Load("LabOfCar3D/UI/VRUI/UI/carUI/cameraUICanvasMain"),
                            new Vector3(1.355f, 0.5769958f, -3.515f), Quaternion.identity);
                    }
                    else
                    {
                        Cl_UICamera.transform.position = new Vector3(1.355f, 0.5769958f, -3.515f);
                    }

                    Cl_UICamera.transform.localEulerAngles = new Vector3(0, 90, 0);
                }

                // The children named "CarModelSelectUICamera" and "change" are kept in L_UI and
                // R_UI, given render textures from Resources, and deactivated. The null checks
                // keep only the first match of each name.
                foreach (Transform tra in Cl_UICamera.transform)
                {
                    if (tra.name == "CarModelSelectUICamera" && L_UI == null)
                    {
                        L_UI = tra.gameObject;

                        L_UI.GetComponent<Camera>().targetTexture =
                            Resources.Load("UI_rennerTexture/L_UI_Model") as RenderTexture;

                        tra.gameObject.SetActive(false);
                    }
                    else if (tra.name == "change" && R_UI == null)
                    {
                        R_UI = tra.gameObject;

                        R_UI.GetComponent<Camera>().targetTexture =
                            Resources.Load("UI_rennerTexture/R_UI_Model") as RenderTexture;

                        tra.gameObject.SetActive(false);
                    }
                }
            }

            // This second camera is created at the UI rig's position on every pass through this
            // branch, so Cl_UICamera must be set by this point.
            Cl_CavMainCamer = (GameObject)Instantiate(
                Resources.Load("LabOfCar3D/UI/VRUI/UI/carUI/CaveMainCamer"), Cl_UICamera.transform.position,
                Quaternion.identity);

            if (Lab3D.currentSceneName != "Lab3-Hardness" && Lab3D.currentSceneName != "Lab3-Model3DCar" &&
                Lab3D.currentSceneName != "Lab3-Model3D4P")
            {
                Cl_CavMainCamer.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                Cl_CavMainCamer.transform.localEulerAngles = new Vector3(0, 90, 0);
            }

            // This camera and the UI camera both get depth -2.
            gameObject.GetComponent<Camera>().depth = -2;
            Cl_UICamera.GetComponent<Camera>().depth = -2;

            NowShowModel = "noPoint";
            // IsVR is set last, and the early return above then guards every later call.
            IsVR = true;
        }
    }

    /// <summary>
    /// Shows the room model named modelName (ButtonMovies passes gme_LabRoom for the lab and
    /// gme_new for the other rooms): the one in the scene, or else a copy of the prefab of that
    /// name. The room shown before is hidden, and the new one is kept in gmeLabRoom. Callers
    /// pass 0 for the second argument, which picks nothing else.
    /// </summary>
    public void JudgeShowModel(string modelName, int index)
    {
        // GameObject.Find returns only active objects, so a room hidden earlier by this method is
        // not found here, and a new prefab copy is made.
        GameObject model = GameObject.Find(modelName);
        if (model == null)
        {
            Object prefab = Resources.Load(modelName);
            if (prefab != null)
            {
                // The copy is renamed to modelName, dropping Unity's "(Clone)" suffix, so a later
                // Find by that name can match it.
                model = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                model.name = modelName;
            }
        }
        // The old room is hidden only when it is a different object, so asking again for the room
        // already shown leaves it active.
        if (gmeLabRoom != null && gmeLabRoom != model)
        {
            gmeLabRoom.SetActive(false);
        }
        // gmeLabRoom becomes null when neither a scene object nor a prefab has that name, after
        // the old room has been hidden, so no room is shown.
        gmeLabRoom = model;
        if (model != null)
        {
            model.SetActive(true);
        }
    }
}
