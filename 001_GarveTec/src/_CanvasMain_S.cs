/*
 * Runs the main canvas of the lab scene. Start copies two text values into Lab3D, caches the
 * camera script and hides the drop-down panels. Each frame it closes those panels on a mouse state
 * of 1, averages the frame rate and hides the warning panel after two seconds. Each panel has a
 * pointer-down handler that sets a flag and Lab3D.isMouseCtrlButton. Its click handler then
 * toggles the panel and clears that flag. Other buttons set Lab3D.showModel and call
 * UpdateShowModel, or pass file actions to the RunChemLab_S object.
 */
using UnityEngine;
using UnityEngine.UI;


public class _CanvasMain_S : MonoBehaviour {

    public GameObject gmePanelWaring;
    public Text textFrameNumber;
    public Text textWaring;
    public Image imageWaring;
    public Image imageTiShi;
    /// <summary>
    /// Time.time at which the warning panel was shown; zero means no hide timer is running.
    /// </summary>
    public float fTimeWaring;




    public GameObject gmeImageLogoDemo;
    public GameObject gmeImageLogoZenvoBexDemo;
    public GameObject gmePanelShowModels;
    public GameObject gmePanelShowModel_3D;
    public GameObject gmePanelShowModel_VR;
    public GameObject gmePanelShowModel_MIX;
    public GameObject gmePanelFilesOperate;
    public GameObject gmePanelSetting;


    /// <summary>
    /// Cached in Start from "CameraMain1"; used by the SetShowModel_* handlers.
    /// </summary>
    private GameObject gmeCameraMain;
    private CameraMain_S scriptCameraMain;
    public GameObject gmeTextS;
    public GameObject gmeTextFN;
    public GameObject gmeNotesBox, ButtonsMenu;
    public static bool islinkedfromqck;
    public static int qcknum;





    /// <summary>
    /// Set by a panel's pointer-down handler and cleared by its click handler; while true,
    /// update_01 leaves that panel open even when mouseState is 1.
    /// </summary>
    bool isSettingShowModelDown = false;
    bool isFileoOperateDown = false;


    bool isShowSettingDown = false;


    bool isFirstUpdate;

    public bool isModuleOpened;

    /// <summary>
    /// Running sum of per-frame rates (1 / deltaTime) over the current window of iAddedCount
    /// frames.
    /// </summary>
    float fAddedFrameConut;
    int iAddedCount;





    void Start()
    {

        // int.Parse throws a FormatException if the text is not an integer.
        Lab3D.iDllSize = int.Parse(gmeTextS.GetComponent<Text>().text);
        Lab3D.strDllPath = gmeTextFN.GetComponent<Text>().text;

        // The canvas renames itself; ShowHideLogo and OnSettingClick find it again under this
        // name.
        name = "_Canvas_Main";

        gmeCameraMain = GameObject.Find("CameraMain1");
        // Throws if no object named "CameraMain1" exists, because GetComponent is then called on
        // null.
        scriptCameraMain = gmeCameraMain.GetComponent<CameraMain_S>();


        gmePanelWaring.SetActive(false);

        gmePanelShowModels.SetActive(false);
        gmePanelSetting.SetActive(false);
        gmePanelFilesOperate.SetActive(false);


        //结合ChemLabX和虚拟现实的Demo
        gmeImageLogoDemo.SetActive(true);
        gmeImageLogoZenvoBexDemo.SetActive(false);



        //非演示版方法
        Lab3D.is3DEnabled = false;
        Lab3D.isVREnabled = false;
        Lab3D.isCameraLocked = false;


        isModuleOpened = true;
    }













    /// <summary>
    /// The order matters only in that update_01 runs first, so panels close before the other
    /// per-frame work.
    /// </summary>
    void Update()
    {

        update_01();
        update_Valuables();
        update_Note();






    }





    void update_01(){

        if (isFirstUpdate)
        {
            isFirstUpdate = false;

            Lab3D.isUnlocked = true;
            isModuleOpened = true;
        }

        // All three checks use the same condition. Each panel closes unless its own pointer-down
        // flag is set, so clicking a panel's button does not close it before its click handler
        // runs.
        if (Lab3D.mouseState == 1)
        {
            if (!isShowSettingDown)
                gmePanelSetting.SetActive(false);
        }

        if (Lab3D.mouseState == 1)
        {
            if (!isFileoOperateDown)
                gmePanelFilesOperate.SetActive(false);
        }

        if (Lab3D.mouseState == 1)
        {
            if (!isSettingShowModelDown)
                gmePanelShowModels.SetActive(false);
        }
    }



    /// <summary>
    /// Shows the mean frame rate over 100 samples. Example: deltaTime 0.02 for 100 frames adds 50
    /// each time, giving a sum of 5000 and a shown value of 50. The frame that shows the value adds
    /// no sample.
    /// </summary>
    void update_Valuables()
    {
        if (iAddedCount >= 100)
        {
            textFrameNumber.text = (fAddedFrameConut / 100f).ToString();
            fAddedFrameConut = 0;
            iAddedCount = 0;
        }
        else
        {
            fAddedFrameConut += 1.0f / Time.deltaTime;
            iAddedCount++;
        }
    }



    void update_Note()
    {
        // Runs only when a start time was recorded. Example: fTimeWaring 10.0 hides the panel on
        // the first frame after Time.time passes 12.0, then resets the timer to 0.
        if (gmePanelWaring.activeSelf && fTimeWaring != 0.0f)
        {
            if (Time.time - fTimeWaring > 2.0f)
            {
                gmePanelWaring.SetActive(false);
                fTimeWaring = 0.0f;
            }
        }
    }




















    public void InitCamera()
    {
            if (isModuleOpened)
            {
                Lab3D.isMouseCtrlButton = true;
                Lab3D.isCameraInit = true;

                // Looks up "CameraMain", not the "CameraMain1" cached in Start, and destroys it at
                // once if it is present.
                GameObject gmeCameraMain = GameObject.Find("CameraMain");
                if (gmeCameraMain != null)
                {
                    DestroyImmediate(gmeCameraMain);
                }
            }
    }











    public void ShowNotes()
    {
        //结合ChemLabX和虚拟现实的Demo
        if (!isModuleOpened)
            return;

        // Falls back to a second camera name; if neither object exists, the next lines throw.
        GameObject gmeUICamera = GameObject.Find("CameraMain1");
        if (gmeUICamera == null)
            gmeUICamera = GameObject.Find("CameraChemLabX");


        // "3D-1" is the value set by SetShowModel_3D. It gives a 60° view from the origin at
        // height 0.7 looking along +z. Every other mode uses 78.54° from z 1.26 at height 0.8. In
        // both cases the look target is also stored in Lab3D.labScene.
        if (Lab3D.showModel == "3D-1")
        {
            gmeUICamera.GetComponent<Camera>().fieldOfView = 60f;

            gmeUICamera.transform.position = new Vector3(0f, 0.7f, 0f);
            gmeUICamera.transform.LookAt(new Vector3(0f, 0.7f, 3f));
            Lab3D.labScene.lookAtPositionNow1 = new Vector3(0f, 0.7f, 3f);
        }
        else
        {
            gmeUICamera.GetComponent<Camera>().fieldOfView = 78.54f;

            gmeUICamera.transform.position = new Vector3(0f, 0.8f, 1.26f);
            gmeUICamera.transform.LookAt(new Vector3(0f, 0.8f, 3f));
            Lab3D.labScene.lookAtPositionNow1 = new Vector3(0f, 0.8f, 3f);
        }
    }







    public void ShowHideLogo()
    {

        //结合ChemLabX和虚拟现实的Demo
        LabObjectChem labChem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        // Instantiate returns the clone unparented. Its scale is reset after SetParent, and its
        // anchored x is set to minus half the canvas width. Example: a 1920-wide canvas puts it at
        // x -960.
        GameObject gme = Instantiate(Resources.Load("Prefabs/Small"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        GameObject gmeCanvas = GameObject.Find("_Canvas_Main");

        gme.transform.SetParent(gmeCanvas.transform);
        gme.transform.localScale = new Vector3(1f, 1f, 1f);


        RectTransform rt = gme.GetComponent<RectTransform>();
        Rect rt1 = gmeCanvas.GetComponent<RectTransform>().rect;
        rt.anchoredPosition = new Vector2(-rt1.width / 2.0f, 0f);


        isShowSettingDown = false;
        gmePanelSetting.SetActive(false);



    }









    /// <summary>
    /// Resets the lab in order: pauses audio, stops running tweens, removes links while
    /// Lab3D.labObjs still holds the objects, clears that list and resets the player. It then
    /// returns to the "3D" view before loading the lab model's content.
    /// </summary>
    public void OnHomeClick()
    {
        UnityEngine.AudioListener.pause = true;


        iTween.Stop();


        Lab3D.RemoveAllLinkeds();


        Lab3D.labObjs.Clear();



        //重置玩家
        Lab3D.UpdatePlayerAndPlayerControl();



        Lab3D.showModel = "3D";


        GameObject gmeUICamera = GameObject.Find("CameraMain1");
        CameraMain_S script0 = gmeUICamera.GetComponent<CameraMain_S>();
        script0.UpdateShowModel();


        if (Lab3D.LabModel == "ChemLab")
        {
            GameObject gmeVT = GameObject.Find("VT_all");
            if (gmeVT == null)
            {
                // Instantiate names the copy with a "(Clone)" suffix, so the name is set back to
                // "VT_all" and later Find calls still match.
                gmeVT = Instantiate(Resources.Load("Prefabs/Player/VT_all"), Vector3.zero, Quaternion.identity) as GameObject;
            }

            gmeVT.name = "VT_all";
            gmeVT.SetActive(true);
        }
        else if (Lab3D.LabModel == "BioLab")
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("RunBioLab", UnityEngine.SceneManagement.LoadSceneMode.Single);

        }

    }





    public void Quit()
    {
        // Calls a JavaScript function in the hosting web page before quitting.
        Application.ExternalCall("addOnCloseFun", "");
        Application.Quit();
    }






    public void OnButtonDown()
    {
        Lab3D.isMouseCtrlButton = true;
    }







    public void OnCameraLockClick()
    {
        if (!isModuleOpened)
        {
            //演示版模式
            Application.Quit();
        }


        // The "unlock" and "lock" children serve only as holders of the two sprites copied onto
        // Image_Lock; only Image_Lock is checked for null.
        GameObject gmeImageNow = Lab3D.GetChildGameObjectByName(this.gameObject, "Image_Lock");
        GameObject unlock = Lab3D.GetChildGameObjectByName(this.gameObject, "unlock");
        GameObject _lock = Lab3D.GetChildGameObjectByName(this.gameObject, "lock");


        if (gmeImageNow == null)
        {
            Debug.LogError("Image_Lock not found");
            return;
        }


        // Flips Lab3D.isCameraLocked and shows the sprite for the new state.
        if (Lab3D.isCameraLocked)
        {
            Lab3D.isCameraLocked = false;
            gmeImageNow.GetComponent<Button>().GetComponent<Image>().sprite = unlock.GetComponent<Button>().GetComponent<Image>().sprite;
        }
        else
        {
            Lab3D.isCameraLocked = true;
            gmeImageNow.GetComponent<Button>().GetComponent<Image>().sprite = _lock.GetComponent<Button>().GetComponent<Image>().sprite;
        }


    }
























    public void OnSettingShowModelDown()
    {
        Lab3D.isMouseCtrlButton = true;
        isSettingShowModelDown = true;
    }



    public void OnShowModelSettingClick()
    {
        if (isModuleOpened)
        {
            if (gmePanelShowModels.activeSelf)
            {
                gmePanelShowModels.SetActive(false);
            }
            else
            {
                gmePanelShowModels.SetActive(true);
                // Moves the panel last among its siblings so the canvas draws it above them.
                gmePanelShowModels.transform.SetAsLastSibling();
            }


        }
        else
        {
            return;
        }


        isSettingShowModelDown = false;



    }





    /// <summary>
    /// The four SetShowModel_* handlers differ only in the mode string: "3D" here, then "3D-1",
    /// "VR" and "Mixed". Each closes the panel and has the camera script apply the mode.
    /// </summary>
    public void SetShowModel_Normal()
    {

        if (isModuleOpened)
        {
            Lab3D.showModel = "3D";

            gmePanelShowModels.SetActive(false);
            scriptCameraMain.UpdateShowModel();
        }
        else
        {
            return;
        }

        isSettingShowModelDown = false;
        return;
    }



    public void SetShowModel_3D()
    {
        if (isModuleOpened)
        {
            Lab3D.showModel = "3D-1";

            gmePanelShowModels.SetActive(false);
            scriptCameraMain.UpdateShowModel();
        }
        else
        {
            return;
        }

        isSettingShowModelDown = false;
        return;
    }


















    public void SetShowModel_VR()
    {
        if (isModuleOpened)
        {
            Lab3D.showModel = "VR";

            gmePanelShowModels.SetActive(false);
            scriptCameraMain.UpdateShowModel();
        }
        else
        {
            return;
        }

        isSettingShowModelDown = false;
        return;
    }







    public void SetShowModel_MixA()
    {
        if (isModuleOpened)
        {
            Lab3D.showModel = "Mixed";

            gmePanelShowModels.SetActive(false);
            scriptCameraMain.UpdateShowModel();
        }
        else
        {
            return;
        }

        isSettingShowModelDown = false;
        return;
    }
















    public void OnFileDown()
    {
        Lab3D.isMouseCtrlButton = true;
        isFileoOperateDown = true;
    }


    public void OnFileClick()
    {
        if (isModuleOpened)
        {
            if (gmePanelFilesOperate.activeSelf)
            {
                gmePanelFilesOperate.SetActive(false);
            }
            else
            {
                gmePanelFilesOperate.SetActive(true);
            }

        }
        else
        {
            return;
        }


        isFileoOperateDown = false;
    }





    /// <summary>
    /// Like the other file handlers, finds "RunChemLab" on every call; it throws if that object is
    /// missing. Afterwards it closes the file panel and clears its pointer-down flag.
    /// </summary>
    public void OnFileNewClick()
    {
        if (isModuleOpened)
        {
            RunChemLab_S script0 = GameObject.Find("RunChemLab").GetComponent<RunChemLab_S>();
            // ClearAll knows type 0, a new lab, and type 1, the clear before a load.
            script0.ClearAll(0);
        }
        else
        {
            return;
        }

        gmePanelFilesOperate.SetActive(false);
        isFileoOperateDown = false;
        return;
    }



    public void OnFileOpenClick()
    {
        if (isModuleOpened)
        {
            RunChemLab_S script1 = GameObject.Find("RunChemLab").GetComponent<RunChemLab_S>();
            script1.LoadFromFile();
        }
        else
        {
            return;
        }

        gmePanelFilesOperate.SetActive(false);
        isFileoOperateDown = false;
        return;


    }


    public void OnFileSaveClick()
    {
        if (isModuleOpened)
        {
            RunChemLab_S script0 = GameObject.Find("RunChemLab").GetComponent<RunChemLab_S>();
            script0.SaveToFile();
        }
        else
        {
            return;
        }

        gmePanelFilesOperate.SetActive(false);
        isFileoOperateDown = false;
        return;
    }





    public void OnFileSaveAsClick()
    {
        if (isModuleOpened)
        {
            RunChemLab_S script0 = GameObject.Find("RunChemLab").GetComponent<RunChemLab_S>();
            script0.SaveAsToFile();
        }
        else
        {
            return;
        }

        gmePanelFilesOperate.SetActive(false);
        isFileoOperateDown = false;
        return;
    }






    //结合ChemLabX和虚拟现实的Demo

    public void OnImageLogoDemoPointEnter()
    {

        // Full opacity while hovered; exit sets it back to partly transparent.
        gmeImageLogoDemo.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
    }





    public void OnImageLogoDemoPointExit()
    {

        gmeImageLogoDemo.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.7529412f);
    }




    public void OnImageLogoDemoPointClick()
    {

        // Opens a fixed web page in the system browser.
        Application.OpenURL("http://www.dalredex.cn/projects/ChemLabX/index.htm");
    }










    public void OnShowSettingDown()
    {
        Lab3D.isMouseCtrlButton = true;
        isShowSettingDown = true;
    }


    public void OnShowSettingClick()
    {
        if (isModuleOpened)
        {
            if (gmePanelSetting.activeSelf)
            {
                gmePanelSetting.SetActive(false);
            }
            else
            {
                gmePanelSetting.SetActive(true);
            }


        }
        else
        {
            return;
        }


        isShowSettingDown = false;
    }




    /// <summary>
    /// Same placement steps as ShowHideLogo, but with the "Prefabs/PanelSetting" prefab; the
    /// settings drop-down then closes.
    /// </summary>
    public void OnSettingClick()
    {
        LabObjectChem labChem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        GameObject gme = Instantiate(Resources.Load("Prefabs/PanelSetting"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        GameObject gmeCanvas = GameObject.Find("_Canvas_Main");

        gme.transform.SetParent(gmeCanvas.transform);
        gme.transform.localScale = new Vector3(1f, 1f, 1f);


        RectTransform rt = gme.GetComponent<RectTransform>();
        Rect rt1 = gmeCanvas.GetComponent<RectTransform>().rect;
        rt.anchoredPosition = new Vector2(-rt1.width / 2.0f, 0f);


        isShowSettingDown = false;
        gmePanelSetting.SetActive(false);



    }













    public void OnShowQJXClick()
    {

        // Toggles the child image if it exists, and closes the settings drop-down either way.
        GameObject gme = Lab3D.GetChildGameObjectByName(this.gameObject, "Image_QJX");
        if (gme != null)
        {
            gme.SetActive(!gme.activeSelf);
        }


        isShowSettingDown = false;
        gmePanelSetting.SetActive(false);


    }





    public void OnShowQJXDown()
    {
        Lab3D.isMouseCtrlButton = true;
        isShowSettingDown = true;
    }






    

    // Playback state of the rule clips and the canvas images the lordetia_* animation events
    // set; the scene fills the image, sprite and object.
    public bool isMove;
    public bool isFinsh;
    public bool isShow;
    public bool isEnterBlack;
    public Image playAndPauseImage;
    public Sprite play;
    public GameObject showImage;
}
