/*
 * Sets up and runs one chemistry lab scene. Start configures the camera and scene names through
 * the static Lab3D state. It then walks Lab3D.labObjs to bind the inspector GameObjects to their
 * LabObjectChem entries, fill their chemical containers and restrict their menus. Each frame,
 * Update watches tubes 2 to 5: it makes a one-time addition when liquid first appears, records
 * when solid volume last changed, and calls CheckDaoXi to swap a hot tube's liquid visual and stop
 * its dissolving and reaction. CXSY clears Lab3D state and reloads the scene named in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_018_S : MonoBehaviour
{
    public GameObject gmeShiGuan_1;//开水倒水瓶
    public GameObject gmeShiGuan_2;//盐酸+石灰石
    public GameObject gmeShiGuan_3;//盐酸+碳酸钠
    public GameObject gmeShiGuan_4;//盐酸+铁钉
    public GameObject gmeShiGuan_5;//开口瓶倒水+（石灰石和碳酸钠）
    public GameObject gmeShiGuan_6;//开水
    public GameObject gmeShui;//水
    public GameObject gmeFenTai;//分台


    LabObjectChem labShiGuan_1;//开水倒水瓶
    LabObjectChem labShiGuan_2;//盐酸+石灰石
    LabObjectChem labShiGuan_3;//盐酸+碳酸钠
    LabObjectChem labShiGuan_4;//盐酸+铁钉
    LabObjectChem labShiGuan_5;//开口瓶倒水+（石灰石和碳酸钠）
    LabObjectChem labShiGuan_6;//开水
    LabObjectChem labShui;//水
    LabObjectChem labFenTai;//分台

    /// <summary>
    /// Accumulated seconds per tube for CheckDaoXi's over-100 case. They are passed by ref, so the
    /// time keeps growing across frames instead of restarting.
    /// </summary>
    float[] timers = new float[4];

    Text tiShi;

    public GameObject buttonCXSY;//重新实验

    /// <summary>
    /// One-shot flags that Start sets all true. Index 0 to 3 maps to tubes 2 to 5, and Update
    /// clears each flag after its tube's first addition.
    /// </summary>
    bool[] isAddH2o = new bool[4];
    /// <summary>
    /// Last solid volume recorded per tube, in the same index order as isAddH2o. Each entry starts
    /// at 0.
    /// </summary>
    float[] zhiLiang_Solid = new float[4];
    /// <summary>
    /// Time.time when each tube's recorded solid volume last changed.
    /// </summary>
    float[] timeForTiShi = new float[4];

    void Awake()
    {
        // This runs in Awake, so the value is already in Lab3D before any Start in the scene runs.
        Lab3D.environmentQiTi = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
    }
    // Use this for initialization
    void Start()
    {
        tiShi = GameObject.Find("text_tiShi").GetComponent<Text>();//获取提示语句
        tiShi.transform.parent.gameObject.SetActive(false);
        Lab3D.mouseState = 0;

        //进行初始化视角
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.03f, 0.23f, 0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.03f, 0.32f, -0.64f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 255 / 255f);
        // Applies the look-at point, camera position, field of view and background colour assigned
        // above to camera slot 1. Those fields must therefore be set before this call.
        Lab3D.labScene.initCamrea(GameObject.Find("Camera3D_1_S").GetComponent<Camera>(), 1);
        // CXSY reloads the scene by this name, so it must match the scene's build name.
        Lab3D.currentSceneName = "ExpCommon_SceneK38_1_chm_zenvano_018_S";
        Lab3D.currentSceneNotesName = "实验注意事项";
        Lab3D.currentSceneTitleName = "搭建碳酸钙制备CO2的装置";

        Lab3D.titleNamePY = "SHIYANGUOCHENG_1_";

        Lab3D.labScene.isCanGiveB(new float[] { 0.1f, 0.8f, 30f, 60f, 140f, 150f });//B按键

        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.03f, 0.32f, -0.64f);

        //实验界面按键C的初化
        Lab3D.labScene.isCanGiveC_HIDE(new float[] { 0.1f, 0.8f, 30f, 60f, 140f, 150f });
        Lab3D.labScene.changeVs1[0].changeVects = new Vector3[] { new Vector3(-0.03f, 0.32f, -0.64f) };
        Lab3D.labScene.changeVs1[1].changeVects = Lab3D.labScene.ScreenZhongJian_Vs3s();

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f,0f);
        // Relies on Lab3D.labObjs already being filled when Start runs. Each entry is matched to
        // an inspector field by GameObject reference, and its container is then given its starting
        // contents.
        foreach (LabObject a in Lab3D.labObjs)
        {
            if (a.gmeObj == gmeShiGuan_1)
            {
                // The as cast yields null if the entry is not a LabObjectChem, and the next line
                // would then throw.
                labShiGuan_1 = a as LabObjectChem;
                labShiGuan_1.chemContainer.AddYP("汽态水", 0.01f);
                labShiGuan_1.chemContainer.AddYP("液态水", 0.6f);
                labShiGuan_1.chemContainer.AddYP("固态二氧化碳", 0.00001f);
            }
            else if (a.gmeObj == gmeShiGuan_2)
            {
                labShiGuan_2 = a as LabObjectChem;
                
                labShiGuan_2.chemContainer.AddYP("二氧化碳", 0.04f);
                labShiGuan_2.chemContainer.isDissolving = true;
                // Triples whatever dissolving speed the container already had and turns off
                // automatic reactions. Tubes 3, 4 and 5 get the same setup with different starting
                // contents.
                labShiGuan_2.chemContainer.rongJieSpeed *= 3f;
                labShiGuan_2.chemContainer.isAutoFanYing = false;
                
            }
            else if (a.gmeObj == gmeShiGuan_3)
            {
                labShiGuan_3 = a as LabObjectChem;
                labShiGuan_3.chemContainer.AddYP("二氧化碳", 0.04f);
                labShiGuan_3.chemContainer.isDissolving = true;
                labShiGuan_3.chemContainer.rongJieSpeed *= 3f;
                labShiGuan_3.chemContainer.isAutoFanYing = false;
                labShiGuan_3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("彩色火焰_1")]);
            }
            else if (a.gmeObj == gmeShiGuan_4)
            {
                labShiGuan_4 = a as LabObjectChem;
                labShiGuan_4.chemContainer.AddYP("固态氢气", 0.012f);
                labShiGuan_4.chemContainer.isDissolving = true;
                labShiGuan_4.chemContainer.rongJieSpeed *= 3f;
                labShiGuan_4.chemContainer.isAutoFanYing = false;
            }
            else if (a.gmeObj == gmeShiGuan_5)
            {
                labShiGuan_5 = a as LabObjectChem;
                labShiGuan_5.chemContainer.AddYP("固态二氧化碳", 0.013f);
                labShiGuan_5.chemContainer.isDissolving = true;
                labShiGuan_5.chemContainer.rongJieSpeed *= 3f;
                labShiGuan_5.chemContainer.isAutoFanYing = false;

                labShiGuan_5.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("彩色火焰_1")]);
            }
            else if (a.gmeObj == gmeShiGuan_6)
            {
                labShiGuan_6 = a as LabObjectChem;
                labShiGuan_6.chemContainer.AddYP("汽态水", 0.01f);
                labShiGuan_6.chemContainer.AddYP("液态水", 0.6f);
                labShiGuan_6.chemContainer.AddYP("固态二氧化碳", 0.00001f);
            }
            else if (a.gmeObj == gmeShui)
            {
                // Menu entries from index 2 upward are set to state 0. Entries 0 and 1 keep their
                // existing state.
                for (int i = 2; i < a.labMenu.iCount; i++)
                {
                    a.labMenu.iMenuState[i] = 0;
                }
                labShui = a as LabObjectChem;
                labShui.chemContainer.AddYP("液态水", 2);
                labShui.labRongQi.speedXiShuQD = 1;
            }
            else if (a.gmeObj == gmeFenTai)
            {
                for (int i = 2; i < a.labMenu.iCount; i++)
                {
                    a.labMenu.iMenuState[i] = 0;
                }
                labFenTai = a as LabObjectChem;
                labFenTai.chemContainer.AddYP("液态水", 1.5f);
                labFenTai.chemContainer.AddYP("试剂_1", 0.1f);
            }
            else if (a.gmeObj.name.StartsWith("对象名前缀_1"))
            {
                a.intDates[2] = 0;
            }
            // This is a separate if, so it applies to any object with this prefix, including one
            // already matched above.
            if (a.gmeObj.name.StartsWith("对象名前缀_2"))
            {
                for (int i = 0; i < a.labMenu.iCount; i++)
                {
                    // Every menu entry except indices 2, 5 and 7 gets state -1.
                    if (i != 2 && i != 5 && i != 7)
                    {
                        a.labMenu.iMenuState[i] = -1;
                    }
                }
            }
        }

        for (int i = 0; i < 4; i++)
        {
            isAddH2o[i] = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Update assumes Start found tubes 2 to 5; a missing one leaves its field null. On the
        // first frame a tube holds any liquid, it gets a small amount of "固态二氧化碳" and its flag is
        // cleared. Each tube therefore receives this addition once.
        if(isAddH2o[0])
        {
            if(labShiGuan_2.labRongQi.liquidV > 0f)
            {
                labShiGuan_2.chemContainer.AddYP("固态二氧化碳", 0.00001f);
                isAddH2o[0] = false;
            }
        }
        if(isAddH2o[1])
        {
            if(labShiGuan_3.labRongQi.liquidV > 0f)
            {
                labShiGuan_3.chemContainer.AddYP("固态二氧化碳", 0.0000003f);
                isAddH2o[1] = false;
            }
        }
        if(isAddH2o[2])
        {
            if(labShiGuan_4.labRongQi.liquidV > 0f)
            {
                labShiGuan_4.chemContainer.AddYP("固态二氧化碳", 0.000005f);
                isAddH2o[2] = false;
            }
        }
        if(isAddH2o[3])
        {
            if(labShiGuan_5.labRongQi.liquidV > 0f)
            {
                labShiGuan_5.chemContainer.AddYP("固态二氧化碳", 0.0000001f);
                isAddH2o[3] = false;
            }
        }

        // While liquid is strictly between 0.7 and 20 and some solid remains, a solid volume
        // change above 0.00001 refreshes the time and stored volume. For example, a stored 0.5
        // against a current 0.49 differs by 0.01, so both are updated. Because the stored value
        // starts at 0, the first qualifying frame always records.
        if(labShiGuan_2.labRongQi.liquidV > 0.7f && labShiGuan_2.labRongQi.liquidV < 20f && labShiGuan_2.labRongQi.solidV > 0f)
        {
            if(UnityEngine.Mathf.Abs(zhiLiang_Solid[0] - labShiGuan_2.labRongQi.solidV) > 0.00001f)
            {
                timeForTiShi[0] = Time.time;
                zhiLiang_Solid[0] = labShiGuan_2.labRongQi.solidV;
            }
        }
        if(labShiGuan_3.labRongQi.liquidV > 0.7f && labShiGuan_3.labRongQi.liquidV < 20f && labShiGuan_3.labRongQi.solidV > 0f)
        {
            if(UnityEngine.Mathf.Abs(zhiLiang_Solid[1] - labShiGuan_3.labRongQi.solidV) > 0.00001f)
            {
                timeForTiShi[1] = Time.time;
                zhiLiang_Solid[1] = labShiGuan_3.labRongQi.solidV;
            }
        }
        // Tubes 4 and 5 use a narrower liquid window, with an upper bound of 6 instead of 20.
        if(labShiGuan_4.labRongQi.liquidV > 0.7f && labShiGuan_4.labRongQi.liquidV < 6f && labShiGuan_4.labRongQi.solidV > 0f)
        {
            if(UnityEngine.Mathf.Abs(zhiLiang_Solid[2] - labShiGuan_4.labRongQi.solidV) > 0.00001f)
            {
                timeForTiShi[2] = Time.time;
                zhiLiang_Solid[2] = labShiGuan_4.labRongQi.solidV;
            }
        }
        if(labShiGuan_5.labRongQi.liquidV > 0.7f && labShiGuan_5.labRongQi.liquidV < 6f && labShiGuan_5.labRongQi.solidV > 0f)
        {
            if(UnityEngine.Mathf.Abs(zhiLiang_Solid[3] - labShiGuan_5.labRongQi.solidV) > 0.00001f)
            {
                timeForTiShi[3] = Time.time;
                zhiLiang_Solid[3] = labShiGuan_5.labRongQi.solidV;
            }
        }

        // Each tube has its own timer slot. The slot order here is not the same as the index order
        // of isAddH2o.
        CheckDaoXi(labShiGuan_2, ref timers[1]);
        CheckDaoXi(labShiGuan_3, ref timers[2]);
        CheckDaoXi(labShiGuan_4, ref timers[3]);
        CheckDaoXi(labShiGuan_5, ref timers[0]);
    }

    /// <summary>
    /// Has two triggers with the same effect on the given tube. The effect hides the
    /// "conical_bottle_liquid" child, shows the "guanneixiaodai" child, stops dissolving and sets
    /// reaction speed to 0. The first trigger, more than 0.1 liquid above 50 degrees, acts within
    /// the same frame.
    /// </summary>
    void CheckDaoXi(LabObjectChem labShiGuan,ref float timer)
    {
        if (labShiGuan.chemContainer.all_yeti_tiji > 0.1f && labShiGuan.chemContainer.wendu > 50f)
        {
            Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "conical_bottle_liquid").SetActive(false);
            Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "guanneixiaodai").SetActive(true);
            labShiGuan.chemContainer.isDissolving = false;
            labShiGuan.chemContainer.fanYingSpeed = 0;
        }
        // The second trigger still applies when liquid is 0.1 or less. It needs the temperature
        // above 100, intDates[0] above -80, and a "固态二氧化碳" entry in the container.
        if (labShiGuan.chemContainer.wendu > 100f && labShiGuan.intDates[0] > -80
            && labShiGuan.chemContainer.GetYPIndex("固态二氧化碳") != -1)
        {
            timer += Time.deltaTime;
            // The effect fires on every frame after the accumulated time passes 8 seconds. The
            // timer only grows while all three conditions hold.
            if (timer > 8)
            {
                Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "conical_bottle_liquid").SetActive(false);
                Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "guanneixiaodai").SetActive(true);
                labShiGuan.chemContainer.isDissolving = false;
                labShiGuan.chemContainer.fanYingSpeed = 0;
            }
        }
    }

    //重现实验
    public void CXSY()
    {
        // Static fields survive SceneManager.LoadScene, so Lab3D state is cleared first. The
        // reloaded scene then runs Awake and Start again on fresh objects.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
