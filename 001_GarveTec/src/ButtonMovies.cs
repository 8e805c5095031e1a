/*
 * Drives one lobby button that opens a lab scene. On start it finds the home canvas and main
 * camera scripts, and unless the button is named 1, 9 or 11 it greys the button out and shows a
 * lock icon. Pressing the button rebuilds the main canvas from a prefab and sets it up for 3D or
 * VR viewing. It then resets the side menu, loads a lab model and turns on the scene object chosen
 * by the button's number. Hover and leave handlers swap the highlight colours and the cursor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Threading;

public class ButtonMovies : MonoBehaviour
{

    public Material[] mt;//设置按钮材质
    public static int num;//标识是哪个按钮
    public Texture2D sp1;
    public Texture Lock;


    public static bool isCanPlay;//是否可以进入展厅


    public GameObject canvasTongBu; 
    /// <summary>
    /// Holds the reference to the current main canvas, which Play replaces on every press.
    /// </summary>
    public _CanvasHomeTongBu_S canvasTongbu;
    public GameObject cameraMain;
    public CameraMain_S cameraMain_S;



    void Start()
    {
        canvasTongBu = GameObject.Find("CanvasHomeTongbu");
        canvasTongbu = canvasTongBu.transform.GetComponent<_CanvasHomeTongBu_S>();

        //设置摄像机
        cameraMain = GameObject.Find("Main Camera");
        cameraMain_S = cameraMain.GetComponent<CameraMain_S>();
        // isCanPlay is static, so one flag gates every button, and each button's Start sets it
        // back to true.
        isCanPlay = true;

        // The button's GameObject name must be an integer, or int.Parse throws; buttons named 1, 9
        // and 11 stay clickable and keep their normal look.
        if (int.Parse(transform.name) == 1 || int.Parse(transform.name) == 9 || int.Parse(transform.name) == 11)
        {
            return;
        }

        // Every other button is disabled and tinted 150/255 grey, and its icon (child 1,
        // grandchild 0) is replaced by the lock texture at 60×60.
        GetComponent<Button>().interactable = false;
        GetComponent<Image>().color = new Color(150f / 255, 150f / 255, 150f / 255, 255f / 255);
        transform.GetChild(1).GetChild(0).GetComponent<RawImage>().texture = Lock;
        transform.GetChild(1).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(60f, 60f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //按下了按钮
    public void Play()
    {
        if (!isCanPlay)
        {
            return;
        }

        float numButton;
        // Turns the name into a zero-based index: a button named "3" gives numButton 2, which
        // later picks the lab model, whether the table is shown and the mens entry.
        float.TryParse(transform.name, out numButton);
        lordetia_RulesSetting.numButton = (int)numButton-1;

        canvasTongbu.gme_CanvasMain = GameObject.Find("CanvasMain");
        GameObject relaxCamera = GameObject.Find("RelaxCamera");

        if (canvasTongbu.gme_CanvasMain != null)//销毁之前的场景
        {
            // DestroyImmediate removes the old canvas at once rather than at frame end, so the
            // Find("CanvasMain") calls below return only the new instance.
            DestroyImmediate(canvasTongbu.gme_CanvasMain);
            canvasTongbu.gme_CanvasMain = null;
        }

        if (canvasTongbu.gme_CanvasMain == null)
        {
            // The prefab is loaded from a Resources folder and renamed to CanvasMain so the name
            // lookups below find it.
            canvasTongbu.gme_CanvasMain = (GameObject)Instantiate(Resources.Load("gme_CanvasMain3D"), Vector3.zero, Quaternion.identity);
            canvasTongbu.gme_CanvasMain.name = "CanvasMain";

            if (CameraMain_S.Is3D)
            {
                canvasTongbu.gme_CanvasMain = GameObject.Find("CanvasMain");
                canvasTongbu.gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                //设置Canvas的朝向
                canvasTongbu.gme_CanvasMain.transform.position = new Vector3(0f, 0.43f, 0.584f);
                canvasTongbu.gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 1f);
                // A world-space canvas needs an event camera, so an object named RelaxCamera must
                // exist in the scene.
                canvasTongbu.gme_CanvasMain.GetComponent<Canvas>().worldCamera = relaxCamera.GetComponent<Camera>();
            }

            if (CameraMain_S.IsVR)
            {
                canvasTongbu.gme_CanvasMain = GameObject.Find("CanvasMain");
                // The VR path also hands the new canvas to the camera script.
                GameObject.Find("Main Camera").GetComponent<CameraMain_S>().gme_CanvasMain = canvasTongbu.gme_CanvasMain;
                canvasTongbu.gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                //设置Canvas的朝向
                canvasTongbu.gme_CanvasMain.transform.position = new Vector3(0f, 0.43f, 0.584f);
                canvasTongbu.gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 1f);

                if (canvasTongbu.gme_CanvasMain.GetComponent<WorldCanvasRaycast>() == null)
                {
                    canvasTongbu.gme_CanvasMain.AddComponent<WorldCanvasRaycast>();
                }
                //切换射线
                canvasTongbu.gme_CanvasMain.GetComponent<WorldCanvasRaycast>().enabled = CameraMain_S.IsChange;
                // IsChange picks the input mode: true enables WorldCanvasRaycast and disables the
                // standard GraphicRaycaster, and false does the reverse.
                canvasTongbu.gme_CanvasMain.GetComponent<GraphicRaycaster>().enabled = !CameraMain_S.IsChange;
                canvasTongbu.gme_CanvasMain.GetComponent<Canvas>().worldCamera = relaxCamera.GetComponent<Camera>();

                if (canvasTongbu.gme_CanvasMain.GetComponent<WorldCanvasRaycast>() == null)
                {
                    canvasTongbu.gme_CanvasMain.AddComponent<WorldCanvasRaycast>();
                }
            }
        }

        _CanvasMain_S _canvasMain_S = canvasTongbu.gme_CanvasMain.GetComponent<_CanvasMain_S>();

        _canvasMain_S.gmeNotesBox.SetActive(false);//关闭提示
        // The loop stops before the last child, which keeps its current state; children 0 to 4 are
        // hidden and children from index 5 on are shown.
        for (int i = 0; i < _canvasMain_S.ButtonsMenu.transform.childCount - 1; i++)
        {
            if (i < 5)
            {
                _canvasMain_S.ButtonsMenu.transform.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                _canvasMain_S.ButtonsMenu.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        _canvasMain_S.ButtonsMenu.GetComponent<RectTransform>().sizeDelta = new Vector2(50f, 150f);
        _canvasMain_S.ButtonsMenu.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        lordetia_RulesSetting.isEnter = true;

        // numButton 0 or 1 (buttons named 1 and 2) loads the lab-room model; every other index
        // loads gme_new.
        if (lordetia_RulesSetting.numButton == 0 || lordetia_RulesSetting.numButton == 1)//实验室
        {
            cameraMain_S.JudgeShowModel("gme_LabRoom", 0);
        }
        else
        {
            cameraMain_S.JudgeShowModel("gme_new", 0);
        }

        // Unfreezes the lab and hides the home canvas so the loaded scene takes over the view.
        Lab3D.isFreeze = false;
        canvasTongBu.SetActive(false);

        //初始化隐藏场景
        if (lordetia_RulesSetting.numButton == 11)
        {
            // Index 11, the button named 12, is the only case that hides the table.
            lordetia_RulesSetting.instance.table.SetActive(false);
        }
        else
        {
            lordetia_RulesSetting.instance.table.SetActive(true);
        }
        lordetia_RulesSetting.instance.labRoom.SetActive(true);
        lordetia_RulesSetting.instance.environmentBoxA.SetActive(false);
        lordetia_RulesSetting.instance.reflectionProbe.SetActive(false);
        lordetia_RulesSetting.instance.lightOut.SetActive(false);
        // mens must hold at least numButton + 1 entries, or this index throws.
        lordetia_RulesSetting.instance.mens[lordetia_RulesSetting.numButton].SetActive(true);
        lordetia_RulesSetting.isShow = false;

        // Calls the leave handler so the highlight and the custom cursor are reset after the scene
        // switch.
        Eixt();
    }

    //进入了按钮
    public void Enter()
    {
        // On hover, the background overlay alpha becomes 100/255 and the icon alpha 200/255, and
        // sp1 becomes the cursor with its hotspot at the top-left corner.
        transform.GetChild(1).GetComponent<RawImage>().color = new Color(50f / 255f, 50f / 255f, 50f / 255, 100f / 255f);
        transform.GetChild(1).GetChild(0).GetComponent<RawImage>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 200f / 255f);
        Cursor.SetCursor(sp1, new Vector2(0, 0), CursorMode.Auto);
    }

    //退出了按钮
    public void Eixt()
    {
        // On leave, the alphas drop back to 50/255 and 150/255, and a null texture restores the
        // system cursor.
        transform.GetChild(1).GetComponent<RawImage>().color = new Color(50f / 255f, 50f / 255f, 50f / 255, 50f / 255f);
        transform.GetChild(1).GetChild(0).GetComponent<RawImage>().color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 150f / 255f);
        Cursor.SetCursor(null, new Vector2(0, 0), CursorMode.Auto);
    }
}
