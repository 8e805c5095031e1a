/*
 * Sets up and runs a Unity chemistry scene: Start finds each lab object by its GameObject, fills
 * its chemical container and locks some menus. Each frame, Update looks up the indices of "c2h4"
 * and "c2h5oh" and holds or caps the flask's temperature. LateUpdate then tints the flask liquid
 * by its "c2h5oh" volume and shakes the lamp once the temperature reaches 170. CXSY restarts the
 * experiment by reloading the scene under the name Start stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class chm_zenvano_103_S : MonoBehaviour
{
    #region 自定义变量

    public GameObject gmeShaoPing;
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiGuan3;
    public GameObject gmeTieJiaTai;

    /// <summary>
    /// Filled in Start by matching each entry of Lab3D.labObjs to the public GameObjects above;
    /// null if no entry matches.
    /// </summary>
    private LabObjectChem labShaoPing;
    private LabObjectChem labShiGuan1;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labShiGuan3;
    private LabObject labTieJiaTai;

    public GameObject gmeJiuJingDeng;
    private LabObject labJiuJingDeng;
    bool isMoving = false;

    Material materialLiq;

    public GameObject gmeDaoGuan1;
    public GameObject gmeDaoGuan2;

    float timer = 0;

    float timerShow = 0;

    /// <summary>
    /// Set to -1 until Update finds the species in the flask, and LateUpdate skips the tint until
    /// then.
    /// </summary>
    int state = 0;

    public GameObject buttonCXSY; //重新实验

    bool isFirstUpdate = true;

    int indexC2H4 = -1;
    int indexC2H5OH = -1;

    #endregion




    // Use this for initialization
    void Start()
    {
        if (true)                     //初始化摄像机视角
        {
            Lab3D.labScene.initCameraPosition1 = new Vector3(0.13f, 0.36f, -0.77f);
            Lab3D.labScene.initLookAtPosition1 = new Vector3(0.13f, 0.3f, 0);
            Lab3D.labScene.initfieldOfView1 = 60;
            Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f);
            Lab3D.labScene.initCamrea(GameObject.Find("Flare Camera").GetComponent<Camera>(), 1);
        }
        // Each lab object is matched by reference to its GameObject, so a slot left unassigned in
        // the inspector leaves its field null.
        foreach (LabObject lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeShaoPing)
            {
                // Setting every menu state to -1 locks the flask's context menu, while the tubes
                // below use isMenuEnable instead.
                for (int i = 0; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = -1;
                }
                labShaoPing = lab as LabObjectChem;
                labShaoPing.chemContainer.AddYP_By_ml("c2h5oh", 20);
                labShaoPing.chemContainer.AddYP_By_ml("unknown_yp_a", 60);
                // Automatic reaction is turned off here and on the first tube, but left as is on
                // the other two tubes.
                labShaoPing.chemContainer.isAutoFanYing = false;
                labShaoPing.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("ch2oh2o")]);
                labShaoPing.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("unknown_fcs_a")]);
                labShaoPing.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("unknown_fcs_b")]);
                labShaoPing.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("unknown_fcs_c")]);
                // Hides the list entries at indices 2 and 3 from display while they stay in the
                // container.
                labShaoPing.chemContainer.fcs[2].canBeShow = false;
                labShaoPing.chemContainer.fcs[3].canBeShow = false;
            }

            else if (lab.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = lab as LabObjectChem;
                labShiGuan1.chemContainer.AddYP_By_ml("unknown_yp_b", 40);
                labShiGuan1.chemContainer.AddYP("na", 0.05f);
                labShiGuan1.isMenuEnable = false;
                labShiGuan1.chemContainer.isAutoFanYing = false;
            }
            else if (lab.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = lab as LabObjectChem;
                labShiGuan2.chemContainer.AddYP_By_ml("unknown_yp_b", 10);
                labShiGuan2.chemContainer.AddYP("koh", 0.002f);
                labShiGuan2.chemContainer.AddYP("cuso4", 0.006f);
                labShiGuan2.isMenuEnable = false;
            }
            else if (lab.gmeObj == gmeShiGuan3)
            {
                labShiGuan3 = lab as LabObjectChem;
                labShiGuan3.chemContainer.AddYP_By_ml("unknown_yp_c", 10);
                labShiGuan3.chemContainer.AddYP("novp", 0.005f);
                labShiGuan3.isMenuEnable = false;
            }
            else if (lab.gmeObj == gmeTieJiaTai)
            {
                labTieJiaTai = lab;
                labTieJiaTai.intDates[2] = 0;
            }
            else if (lab.gmeObj == gmeJiuJingDeng)
            {
                labJiuJingDeng = lab;
            }
        }
        Lab3D.mouseState = 0; //设置鼠标正常状态
        // A reference to the flask liquid's material is kept so LateUpdate can change its colour
        // every frame.
        materialLiq = Lab3D.GetChildGameObjectByName(gmeShaoPing, "Liq").GetComponent<MeshRenderer>().material;
        Lab3D.currentSceneTitleName = "乙醇制乙烯";
        Lab3D.currentSceneName = "chm_zenvano_103_S";
        Lab3D.currentSceneNotesName = "chm_zenvano_103_S";
        Lab3D.titleNamePY = "第一步：加入相应的药品 (摇晃至溶液浑浊) ；第二步：点击手动计算和手动控制按钮发生反应(得到气体生成）；第三步：现象结论加以辨别（看完按R）";

        // Moves the restart button that CXSY handles.
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);//按钮控件更新位置 
    }

    void LateUpdate()
    {
        if (indexC2H5OH != -1)
        {
            // Colour runs from dark at 10 ml or less to light at 20 ml, and Color.Lerp clamps t to
            // 0..1. For example, 15 ml gives t = (15 - 10) / 10 = 0.5, the midpoint.
            materialLiq.color = Color.Lerp(new Color(50 / 255f, 50 / 255f, 50 / 255f, 150 / 255f),
                new Color(143 / 255f, 157 / 255f, 166 / 255f, 80 / 255f),
               (labShaoPing.chemContainer.yp_tiji[indexC2H5OH] - 10) / (20 - 10));
        }

        // Update runs before LateUpdate and clamps the temperature to 170, so this test holds
        // every frame once that cap is reached.
        if (labShaoPing.chemContainer.wendu >= 170)
        {
            // Skipping while a tween runs keeps shakes from stacking, so a new one starts only
            // after the last completes.
            if (DOTween.IsTweening(gmeJiuJingDeng.transform, false))
                return;


            // Moves 0.01 to the left over 1 s, and eight yoyo loops (an even count) end the lamp
            // back where it started.
            gmeJiuJingDeng.transform.DOMove(gmeJiuJingDeng.transform.position - new Vector3(0.01f,0,0), 1)
                .OnStart(() => 
                {
                    foreach(Lab3D.LinkToProperty tmp in labJiuJingDeng.linkToPropertys)
                    {
                        tmp.isEnable = false;
                    }
                    // Links and gravity are switched off for the shake and restored in OnComplete,
                    // so the tween is not pulled back by attached objects.
                    Lab3D.RemoveLinkTos(labJiuJingDeng, true);
                    labJiuJingDeng.isUseGravity = false;
                })
                .SetLoops(8, LoopType.Yoyo)
                .OnComplete(()=> 
                {
                    foreach(Lab3D.LinkToProperty tmp in labJiuJingDeng.linkToPropertys)
                    {
                        tmp.isEnable = true;
                    }
                    labJiuJingDeng.isUseGravity = true;
                })
                ;
        }
    }

    void Update()
    {
        if(isFirstUpdate)
        {
            // The two tubes are placed after 0.2 s instead of in Start, and only once.
            timer += Time.deltaTime;
            if (timer > 0.2f)
            {
                gmeDaoGuan1.transform.position = new Vector3(-0.189003f, 0.427f, 0);//放置到视角内
                gmeDaoGuan2.transform.position = new Vector3(-0.0745f, 0.3412f, 0);//放置到视角内
                isFirstUpdate = false;
            }

        }

        // The lookup is retried every frame for as long as the index stays -1.
        if (indexC2H4 == -1)
            indexC2H4 = labShaoPing.chemContainer.GetYPIndex("c2h4");

        if (indexC2H5OH == -1)
            indexC2H5OH = labShaoPing.chemContainer.GetYPIndex("c2h5oh");

        // While timerShow is under 5, the temperature is held at 140 for about 5 s in total.
        // timerShow is never reset, so this hold happens once per scene load and keeps the 170
        // check below from firing during it.
        if (labShaoPing.chemContainer.wendu > 140)
        {
            if (timerShow < 5)
            {
                timerShow += Time.deltaTime;
                labShaoPing.chemContainer.wendu = 140;
            }
        }


        if (labShaoPing.chemContainer.wendu >= 170)
        {
            labShaoPing.chemContainer.wendu = 170;
        }
    }

    //按重新实验按钮
    public void CXSY()
    {
        // Links are cleared and Lab3D re-initialised before the reload, and the reload uses the
        // scene name set in Start.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
