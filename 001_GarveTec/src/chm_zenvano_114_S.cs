/*
 * Runs one chemistry-lab scene: Start sets the camera and scene texts on the shared Lab3D state.
 * It then matches each inspector-assigned GameObject against Lab3D.labObjs, keeping the
 * LabObjectChem, limiting its menu and pre-filling its container. Every frame Update runs two
 * checks on each of the four test tubes. CheckShiGuan turns one substance into another while a
 * tube is hot and moves a single state counter shared by all four tubes, which shows step
 * messages. CheckYinJin drives the visuals: a glass and liquid fade-in through iTween, flattening
 * of the liquid surface mesh, and a bubble particle system, helped by HeightY, GetR and
 * ChangeMesh. CXSY resets Lab3D and reloads the scene by the name stored in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The public gme* fields are matched by reference against each LabObject.gmeObj in Start, and the
/// private lab* fields receive the matching LabObjectChem; state goes 0 to 1 to 2 and is never set
/// back except by reloading the scene.
/// </summary>
public class chm_zenvano_114_S : MonoBehaviour
{
    #region  选择的实验内容对象
    //试管1
    public GameObject gmeShiGuan1;
    //试管2
    public GameObject gmeShiGuan2;
    //试管3
    public GameObject gmeShiGuan3;
    //试管4
    public GameObject gmeShiGuan4;
    //烧杯
    public GameObject gmeShaoBei;
    //广口瓶
    public GameObject gmeGuangKouPing;
    //量筒
    public GameObject gmeLiangTong;
    //试剂瓶1
    public GameObject gmeShiJiPing1;
    //试剂瓶1底部管
    public GameObject gmeShiJiPingDiGuan1;
    //试剂瓶2
    public GameObject gmeShiJiPing2;
    //试剂瓶2底部管
    public GameObject gmeShiJiPingDiGuan2;
    //试剂瓶3
    public GameObject gmeShiJiPing3;
    //试剂瓶3底部管
    public GameObject gmeShiJiPingDiGuan3;
    //试剂瓶4
    public GameObject gmeShiJiPing4;
    //试剂瓶4底部管
    public GameObject gmeShiJiPingDiGuan4;
    //试剂瓶5
    public GameObject gmeShiJiPing5;
    //试剂瓶5底部管
    public GameObject gmeShiJiPingDiGuan5;
    //试剂瓶6
    public GameObject gmeShiJiPing6;
    //试剂瓶6底部管
    public GameObject gmeShiJiPingDiGuan6;
    //酒精灯
    public GameObject gmePHTest;
    #endregion

    #region  选中的实验对象
    //试管1
    private LabObjectChem labShiGuan1;
    //试管2
    private LabObjectChem labShiGuan2;
    //试管3
    private LabObjectChem labShiGuan3;
    //试管4
    private LabObjectChem labShiGuan4;
    //烧杯
    private LabObjectChem labShaoBei;
    //广口瓶
    private LabObjectChem labGuangKouPing;
    //量筒
    private LabObjectChem labLiangTong;
    //试剂瓶1
    private LabObjectChem labShiJiPing1;
    //试剂瓶1底部管
    private LabObjectChem labShiJiPingDiGuan1;
    //试剂瓶2
    private LabObjectChem labShiJiPing2;
    //试剂瓶2底部管
    private LabObjectChem labShiJiPingDiGuan2;
    //试剂瓶3
    private LabObjectChem labShiJiPing3;
    //试剂瓶3底部管
    private LabObjectChem labShiJiPingDiGuan3;
    //试剂瓶4
    private LabObjectChem labShiJiPing4;
    //试剂瓶4底部管
    private LabObjectChem labShiJiPingDiGuan4;
    //试剂瓶5
    private LabObjectChem labShiJiPing5;
    //试剂瓶5底部管
    private LabObjectChem labShiJiPingDiGuan5;
    //试剂瓶6
    private LabObjectChem labShiJiPing6;
    //试剂瓶6底部管
    private LabObjectChem labShiJiPingDiGuan6;
    //酒精灯
    private LabObjectChem labPHTest;
    #endregion

    //反应状态 0未反应状态  1反应中状态  2反应完成状态
    private int state;

    /// <summary>
    /// Awake runs before Start, so Lab3D.environmentQiTi is already set when Start fills the
    /// containers.
    /// </summary>
    void Awake()
    {
        //用于建立环境气体
        Lab3D.environmentQiTi = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
    }

    // Use this for initialization
    void Start()
    {
        // The camera starts 0.5 units in front of the origin at height 0.13 and looks at a point
        // 0.11 high, a slight downward view.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.11f, 0f);
        //视场角
        Lab3D.labScene.initfieldOfView1 = 60f;
        //背景色
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        //添加进入场景中需要选择的摄像机
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
        //当前场景名称
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85848);
        //当前场景标题名称
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(145748);
        //当前场景实验注意事项
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(145770);
        //名称标题
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(145856);

        //添加需要选择的实验内容到列表里面
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            //试管1
            if (labObj.gmeObj == gmeShiGuan1)
            {
                //屏蔽第3项起的菜单
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    // Entries from index 2 upward are set to -1, so only the first two menu
                    // entries stay usable; the same loop repeats for each tube.
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan1 = labObj as LabObjectChem;
                // The tubes and the six reagent bottles all get speedXiShuQD 2; the bottom tubes,
                // beaker and cylinder keep their own value.
                labShiGuan1.labRongQi.speedXiShuQD = 2;
            }
            //试管2
            else if (labObj.gmeObj == gmeShiGuan2)
            {
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = labObj as LabObjectChem;
                labShiGuan2.labRongQi.speedXiShuQD = 2;
            }
            //试管3
            else if (labObj.gmeObj == gmeShiGuan3)
            {
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan3 = labObj as LabObjectChem;
                labShiGuan3.labRongQi.speedXiShuQD = 2;
            }
            //试管4
            else if (labObj.gmeObj == gmeShiGuan4)
            {
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan4 = labObj as LabObjectChem;
                labShiGuan4.labRongQi.speedXiShuQD = 2;
            }
            //烧杯
            else if (labObj.gmeObj == gmeShaoBei)
            {
                //屏蔽全部菜单
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    // This loop starts at 0, so every menu entry of the beaker is disabled, unlike
                    // the tubes.
                    labObj.labMenu.iMenuState[i] = -1;
                }
                // The liquid keyed 29556 is also the base liquid of every reagent bottle and
                // bottom tube below.
                labShaoBei = labObj as LabObjectChem;
                //烧杯中添加70ml实验试剂
                labShaoBei.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 70);
            }
            //广口瓶
            else if (labObj.gmeObj == gmeGuangKouPing)
            {
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                // The substance keyed 92400 is the one CheckShiGuan consumes once it reaches a
                // tube.
                labGuangKouPing = labObj as LabObjectChem;
                //广口瓶添加试剂
                labGuangKouPing.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92400), 20);
            }
            //量筒
            else if (labObj.gmeObj == gmeLiangTong)
            {
                labLiangTong = labObj as LabObjectChem;
                // Only the measuring cylinder has isAutoFanYing switched off; every other
                // container keeps its own setting.
                labLiangTong.chemContainer.isAutoFanYing = false;
            }
            //试剂瓶1
            else if (labObj.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = labObj as LabObjectChem;
                // Each reagent bottle gets its solute first and then its base liquid; bottle 1
                // holds 1 g in 50 ml, 0.02 g per ml.
                labShiJiPing1.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(98780), 1);
                labShiJiPing1.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50);
                labShiJiPing1.labRongQi.speedXiShuQD = 2;
            }
            //试剂瓶1底部管
            else if (labObj.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = labObj as LabObjectChem;
                // 0.04 g in 2 ml gives the bottom tube the same 0.02 g per ml as bottle 1.
                labShiJiPingDiGuan1.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(98780), 0.04f);
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);
            }
            //试剂瓶2
            else if (labObj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = labObj as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(130346), 1);
                labShiJiPing2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50);
                labShiJiPing2.labRongQi.speedXiShuQD = 2;
            }
            //试剂瓶2底部管
            else if (labObj.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = labObj as LabObjectChem;
                // 0.04 g in 2 ml matches bottle 2's 1 g in 50 ml.
                labShiJiPingDiGuan2.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(130346), 0.04f);
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);
            }
            //试剂瓶3
            else if (labObj.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = labObj as LabObjectChem;
                // Bottle 3 and its bottom tube hold only the base liquid, with no solute.
                labShiJiPing3.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50);
                labShiJiPing3.labRongQi.speedXiShuQD = 2;
            }
            //试剂瓶3底部管
            else if (labObj.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = labObj as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);
            }
            //试剂瓶4
            else if (labObj.gmeObj == gmeShiJiPing4)
            {
                labShiJiPing4 = labObj as LabObjectChem;
                // AddYP has no unit suffix here, unlike the _By_g calls; 0.1 in 50 ml is 0.002 per
                // ml.
                labShiJiPing4.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71010), 0.1f);
                labShiJiPing4.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50);
                labShiJiPing4.labRongQi.speedXiShuQD = 2;
            }
            //试剂瓶4底部管
            else if (labObj.gmeObj == gmeShiJiPingDiGuan4)
            {
                labShiJiPingDiGuan4 = labObj as LabObjectChem;
                labShiJiPingDiGuan4.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);
                // Here the liquid is added before the solute; 0.004 in 2 ml keeps bottle 4's 0.002
                // per ml.
                labShiJiPingDiGuan4.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71010), 0.004f);
            }
            //试剂瓶5
            else if (labObj.gmeObj == gmeShiJiPing5)
            {
                labShiJiPing5 = labObj as LabObjectChem;
                // Bottle 5 uses 45 ml, not 50, giving about 0.111 g per ml.
                labShiJiPing5.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92630), 5);
                labShiJiPing5.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 45);
                labShiJiPing5.labRongQi.speedXiShuQD = 2;
            }
            //试剂瓶5底部管
            else if (labObj.gmeObj == gmeShiJiPingDiGuan5)
            {
                labShiJiPingDiGuan5 = labObj as LabObjectChem;
                labShiJiPingDiGuan5.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);
                // 0.222 g in 2 ml is 0.111 g per ml, matching 5 g in 45 ml.
                labShiJiPingDiGuan5.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92630), 0.222f);
            }
            //试剂瓶6
            else if (labObj.gmeObj == gmeShiJiPing6)
            {
                labShiJiPing6 = labObj as LabObjectChem;
                labShiJiPing6.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 5);
                labShiJiPing6.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50);
                labShiJiPing6.labRongQi.speedXiShuQD = 2;
            }
            //试剂瓶6底部管
            else if (labObj.gmeObj == gmeShiJiPingDiGuan6)
            {
                labShiJiPingDiGuan6 = labObj as LabObjectChem;
                labShiJiPingDiGuan6.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);
                labShiJiPingDiGuan6.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 0.4f);
            }
            //酒精灯
            else if (labObj.gmeObj == gmePHTest)
            {
                labPHTest = labObj as LabObjectChem;
                //酒精灯默认不可以选择
                labPHTest.isMenuEnable = false;
            }
        }

        // The opening hint is shown through the _MessageTiShi_S singleton after all containers are
        // filled.
        _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107238), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(145878));
        Lab3D.mouseState = 0;		//默认false 鼠标是否可用
    }

    // Update is called once per frame
    void Update()
    {
        //更新试管实验数据
        CheckShiGuan(labShiGuan1);
        // All four tubes share the one state field, so the start and end messages each appear at
        // most once per scene load, whichever tube reaches them first.
        CheckShiGuan(labShiGuan2);
        CheckShiGuan(labShiGuan3);
        CheckShiGuan(labShiGuan4);

        //更新试管显示状态
        CheckYinJin(labShiGuan1);
        // CheckYinJin runs after CheckShiGuan, so it sees the amounts changed earlier in the same
        // frame.
        CheckYinJin(labShiGuan2);
        CheckYinJin(labShiGuan3);
        CheckYinJin(labShiGuan4);
    }

    //试管实验数据
    private void CheckShiGuan(LabObjectChem labShiGuan)
    {
        // GetYPIndex returning -1 is treated as the substance being absent; the three keys looked
        // up here differ from the ones CheckYinJin uses.
        int indexLong = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92400));
        int indexMhong = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(129890));
        int indexLong1 = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92630));
        if (indexLong != -1)
        {
            // When the reactant first appears, the product keyed 129890 is registered at 0 g, so
            // the conversion can only start on a later frame.
            if (indexMhong == -1)
            {
                labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(129890), 0f);
            }
            else if (labShiGuan.chemContainer.yp_zhiliang[indexMhong] / labShiGuan.chemContainer.all_yeti_tiji < 0.05f
                && labShiGuan.chemContainer.wendu > 70f
                && labShiGuan.chemContainer.yp_zhiliang[indexLong] > 0f)
            {
                //加热中进行反应
                labShiGuan.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(129890), 0.2f * Time.deltaTime);
                // Under the condition above, 0.2 × deltaTime g moves from 92400 to 129890, 0.2 g
                // per second whatever the frame rate. It stops at a product-to-volume ratio of
                // 0.05 (0.1 g in 2 ml), or when the temperature drops to 70 or below, or the
                // reactant runs out.
                labShiGuan.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92400), -0.2f * Time.deltaTime);
                // The start message needs state still at 0 and no substance keyed 92630 in this
                // tube.
                if (state == 0 && indexLong1 == -1)
                {
                    _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(145930));
                    state = 1;
                }
            }
        }

        //反应结束情况
        if (state == 1 && labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71088)) != -1)
        {
            // This class never adds the substance keyed 71088; the end message appears the first
            // frame any tube holds it while state is 1.
            _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107412), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(146106));
            state = 2;
        }
    }

    //试管里面的显示状态
    private void HeightY(GameObject yinJingZhi, LabObjectChem labShiGuan)
    {
        // Maps the liquid height above a 0.006 floor onto the span up to the last HVStep height,
        // times 0.1. Example: last step 0.056 and height 0.031 give 0.025 / 0.04953 × 0.1 ≈ 0.0505
        // as the Y scale; X and Z stay 0.1.
        yinJingZhi.transform.localScale = new Vector3(0.1f, (labShiGuan.labRongQi.liquidHeight - 0.006f) / (labShiGuan.labRongQi.HVStep[labShiGuan.labRongQi.HVCount - 1, 0] - 0.006470136f) * 0.1f, 0.1f);
    }

    //获取圆弧半径
    private float GetR(LabObjectChem labShiGuan)
    {
        // Stays 0 when the height is at or below the first step, or exactly equals an inner step
        // height, because the comparisons below are strict.
        float radius = 0;
        // At or above the last HRStep height, the last step's radius is used.
        if (labShiGuan.labRongQi.liquidHeight >= labShiGuan.labRongQi.HRStep[labShiGuan.labRongQi.HRCount - 1, 0])
        {
            radius = labShiGuan.labRongQi.HRStep[labShiGuan.labRongQi.HRCount - 1, 1];
        }
        else
        {
            for (int i = 0; i < labShiGuan.labRongQi.HRCount - 1; i++)
            {
                if (labShiGuan.labRongQi.liquidHeight > labShiGuan.labRongQi.HRStep[i, 0] && labShiGuan.labRongQi.liquidHeight < labShiGuan.labRongQi.HRStep[i + 1, 0])
                {
                    // The radius is the plain average of the two bracketing steps, not scaled by
                    // height: steps (0.01, 0.004) and (0.02, 0.006) give 0.005 for any height
                    // between them.
                    radius = (labShiGuan.labRongQi.HRStep[i, 1] + labShiGuan.labRongQi.HRStep[i + 1, 1]) / 2f;
                }
            }
        }
        return radius;
    }

    //修改试管里面液体的形状
    private void ChangeMesh(Mesh mesh, GameObject yinJingZhi, LabObjectChem labShiGuan)
    {
        // Unity's mesh.vertices returns a copy, so the edited array only takes effect when it is
        // assigned back at the end.
        Vector3[] vertices = mesh.vertices;
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            Vector3 worldVertex = yinJingZhi.transform.TransformPoint(vertices[i]);
            // cutPlanePosition is in the tube's local space; its world Y is the surface plane, and
            // any vertex at or above it is clamped down onto it.
            if (worldVertex.y >= labShiGuan.gmeObj.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y)
            {
                vertices[i].y = yinJingZhi.transform.InverseTransformPoint(new Vector3(yinJingZhi.transform.TransformPoint(vertices[i]).x, labShiGuan.gmeObj.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y, yinJingZhi.transform.TransformPoint(vertices[i]).z)).y;
            }
            else if (worldVertex.y < labShiGuan.gmeObj.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y)
            {
                // Vertices within |sin(tilt)| × radius below the plane are also raised to it. A
                // 30° tilt with radius 0.004 gives a band 0.002 deep; at 0° the band is empty.
                if (worldVertex.y >= labShiGuan.gmeObj.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y - Mathf.Abs(Mathf.Sin(labShiGuan.gmeObj.transform.localEulerAngles.z * Mathf.PI / 180f) * GetR(labShiGuan)))
                {
                    vertices[i].y = yinJingZhi.transform.InverseTransformPoint(new Vector3(yinJingZhi.transform.TransformPoint(vertices[i]).x, labShiGuan.gmeObj.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y, yinJingZhi.transform.TransformPoint(vertices[i]).z)).y;
                }
            }
        }
        mesh.vertices = vertices;
    }


    //检查试管是否有反应
    private void CheckYinJin(LabObjectChem labShiGuan)
    {
        //液体
        GameObject gmeLiquid = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "Yinjingye");
        //玻璃
        GameObject gmeGlass = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "Boli");
        // The glass colour is read before any change, and its RGB is reused as the fade target for
        // both glass and liquid.
        Color color = gmeGlass.GetComponent<MeshRenderer>().material.color;
        // MeshFilter.mesh gives this renderer its own mesh instance, so ChangeMesh edits only this
        // tube's liquid.
        Mesh mesh = gmeLiquid.GetComponent<MeshFilter>().mesh;
        //泡泡
        ParticleSystem particleSystem = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "Kuazhaoqi").GetComponent<ParticleSystem>();
        int indexHong = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(128522));
        int indexLong = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(130530));
        int indexLong1 = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(130510));
        // Nothing visual happens unless the substance keyed 128522 is present and the temperature
        // is above 70.
        if (indexHong == -1 || labShiGuan.chemContainer.wendu <= 70f)
        {
            return;
        }
        // A positive amount of the substance keyed 130530 is also required.
        if (indexLong == -1 || labShiGuan.chemContainer.yp_zhiliang[indexLong] <= 0f)
        {
            return;
        }

        // Fade-in branch: below 100 degrees, with none of 130510 and bubbles not yet playing.
        if (labShiGuan.chemContainer.wendu < 100f
            && (indexLong1 == -1 || labShiGuan.chemContainer.yp_zhiliang[indexLong1] <= 0f)
            && !particleSystem.isPlaying)
        {
            // The scale is set only when the liquid is first activated, fixing its height at that
            // moment.
            if (!gmeLiquid.activeSelf)
            {
                HeightY(gmeLiquid, labShiGuan);
            }
            gmeGlass.SetActive(true);
            gmeLiquid.SetActive(true);
            // Alpha follows the amount of 128522: 0.05 gives 0.5 and 0.1 gives 1; larger amounts
            // give more than 1.
            float targetAlpha = labShiGuan.chemContainer.yp_zhiliang[indexHong] / 0.1f;
            int indexLong2 = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(130346));
            // More than 0.1 of the substance keyed 130346 replaces that with a small fixed alpha
            // of about 0.0588.
            if (indexLong2 != -1 && labShiGuan.chemContainer.yp_zhiliang[indexLong2] > 0.1f)
            {
                targetAlpha = 0.05882353f;
            }
            // A tween starts only when no iTween component is on the glass, so a running 10-second
            // fade is not restarted every frame.
            if (gmeGlass.GetComponent<iTween>() == null)
            {
                // The fade only ever raises alpha; a target below the current alpha starts no
                // tween.
                if (gmeGlass.GetComponent<MeshRenderer>().material.color.a < targetAlpha)
                {
                    iTween.ColorTo(gmeGlass, new Color(color.r, color.g, color.b, targetAlpha), 10f);
                    iTween.ColorTo(gmeLiquid, new Color(color.r, color.g, color.b, targetAlpha), 10f);
                }
            }
            // The surface is flattened only while the glass alpha is below about 0.039, so it
            // stops changing once the fade passes that value.
            if (gmeGlass.GetComponent<MeshRenderer>().material.color.a < 0.039215688f)
            {
                ChangeMesh(mesh, gmeLiquid, labShiGuan);
            }
        }
        else if (labShiGuan.chemContainer.wendu > 100f || (indexLong1 != -1 && labShiGuan.chemContainer.yp_zhiliang[indexLong1] > 0f))
        {
            // Tweens are stopped and bubbles started only while the glass object is inactive, that
            // is, if the fade-in never ran.
            if (!gmeGlass.activeSelf)
            {
                iTween.Stop(gmeGlass);
                iTween.Stop(gmeLiquid);
                // Once the particles play, the fade-in branch is skipped on later frames through
                // its isPlaying check.
                particleSystem.Play();
            }
        }
    }

    //重新开始
    public void CXSY()
    {
        // Unused assets are freed and Lab3D links and state are reset before the reload, so Start
        // runs again on a fresh Lab3D and refills every container.
        Resources.UnloadUnusedAssets();
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        // currentSceneName was set in Start, so this reloads the same scene.
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
