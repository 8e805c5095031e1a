/*
 * Runs one Unity chemistry lab scene as a stage machine driven by the State field. Start links the
 * scene's LabObject entries to the GameObjects set in the inspector, seeds reagents and tuning
 * factors, and sets up the camera and titles. Update runs every frame: it turns bottle labels,
 * tints acidic liquids, updates hint text and moves the stage on. The UI click methods and named
 * coroutines also change State. From State 2 on, Update swaps the water tank and stick for a
 * spawned beaker and candle, then pours gas from the collecting bottle each frame until the candle
 * goes out and State becomes 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_039_S : MonoBehaviour
{

    #region 物体定义

    public GameObject gmeGuangKouPing;//广口瓶
    public GameObject gmeShiJiPing;//石棕瓶1（NaHCO3水溶液）
    public GameObject gmeJiQiPing;//集气瓶

    public GameObject gmeMuTiao;//木条
    public GameObject gmeShiGuan;//试管
    public GameObject gmeTieJiaTaiV;// 铁架台 V形夹

    public GameObject gmeLiangTong;//量筒
    public GameObject gmeShiGuanZhiJia;// 试管支架

    public GameObject gmeXiKouPing;//细口瓶

    /// <summary>
    /// Not set in the inspector; it is filled by InitObject when State 2 spawns the beaker, so it
    /// is null until then.
    /// </summary>
    private GameObject gmeShaoBei;// 小烧杯

    public GameObject gmeJiuJingDeng;// 酒精灯

    /// <summary>
    /// Spawned by InitObject in State 2; CO2QingDaoSY stops and starts particle systems on its
    /// children.
    /// </summary>
    private GameObject gmeLaZhu;// 蜡烛

    public GameObject gmeShiJiPingShui;// 石棕瓶1（NaHCO3水溶液）
    public GameObject gmeShiJiPingSR;// 石棕瓶2（稀盐酸）
    public GameObject gmeShiGuan1;//试管 
    public GameObject gmeShiGuan2;//试管
    public GameObject gmeShiGuan3;//试管
    private GameObject gmeShou;//手

    public GameObject QMXAnNiu;
    #endregion

    #region 物质

    /// <summary>
    /// The lab* fields are the LabObject records matching the gme* objects, bound in Start by
    /// comparing each entry's gmeObj; any not matched stays null.
    /// </summary>
    private LabObjectChem labGuangKouPing;//广口瓶
    private LabObjectChem labShiJiPing;//石棕瓶1（NaHCO3水溶液）
    private LabObjectChem labJiQiPing;//集气瓶

    private LabObjectChem labMuTiao;//木条
    private LabObjectChem labShiGuan;//试管
    private LabObject labTieJiaTaiV;// 铁架台 V形夹

    private LabObjectChem labLiangTong;//量筒

    private LabObjectChem labXiKouPing;//细口瓶

    private LabObjectChem labLiangTong10ml;// 10ml量筒
    private LabObject labDaoGuanL;// 导管
    private LabObjectChem labShaoBei;// 小烧杯
    private LabObjectChem labJiuJingDeng;// 酒精灯
    private LabObjectChem labLaZhu;// 蜡烛

    private LabObjectChem labShiJiPingShui;// 石棕瓶1（NaHCO3水溶液）
    private LabObjectChem labShiJiPingSR;// 石棕瓶2（稀盐酸）
    private LabObjectChem labShiGuan1;//试管 
    private LabObjectChem labShiGuan2;//试管
    private LabObjectChem labShiGuan3;//试管

    string SceneName;// 当前场景名字

    /// <summary>
    /// Child of the collecting bottle found in Start; CO2QingDaoSY uses its position as the pour
    /// mouth and as the pivot for tilting.
    /// </summary>
    GameObject QinDaoPingKou;

    GameObject QiTiQingDaoDian;
    #endregion


    public Text textTiShi;

    public GameObject gmeShuiCao;//水槽整体模型

    public GameObject ShaoBeiPrefab;// 烧杯预制件
    public GameObject LaZhuPrefab;// 蜡烛预制件

    public GameObject ShiGuanJiaPrefab;// 试管架预制件

    public GameObject mainStep;

    /// <summary>
    /// Stage of the run: 0 at start, 1 after the delayed step in waitQiPao, 2 from OnClickXZSY or
    /// waitFor2Sec, 3 right after the beaker and candle are spawned, 4 once the candle flame is
    /// stopped.
    /// </summary>
    public int State;//当前状态
    /// <summary>
    /// Gates tilting and gas transfer in CO2QingDaoSY; it is cleared there when the candle goes
    /// out.
    /// </summary>
    bool isXuanZhuan;// 正在旋转

    void Start()
    {
        // 获取当前的页面名称
        Scene currentScene;
        currentScene = SceneManager.GetActiveScene();
        SceneName = currentScene.name;

        // 查找气体清倒点位置
        QinDaoPingKou = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(90544));

        // The hand object is a child of the test tube; JCQMX shows it and waitShouXS hides it
        // again.
        gmeShou = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86768));// 手

        // 设置摄像机位置  
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);

        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0f); // 如果该值不设置，则为人物朝向

        Lab3D.labScene.initfieldOfView1 = 60;

        // 设置 屏幕背景颜色p1  
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

        // initCamrea receives the camera found by name in the scene; GameObject.Find returns null
        // if no active object has that name, and GetComponent would then throw.
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);

        // 加入显示的名称
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35962);

        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(90574);

        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(90604);

        // 设置UI显示名称和打印报告标题文字
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(90690);

        // A single pass over all registered lab objects. Each branch checks identity against one
        // inspector object, so an entry can match several branches only through the name-prefix
        // test for the tube.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            #region 将gme和lab联系起来，设定速度系数、初始药品和特殊属性

            if (labObject.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObject as LabObjectChem;
                labShiGuan.chemContainer.fanYingSpeed = 0.2f;
                labShiGuan.chemContainer.isDissolving = true;
                labShiGuan.labRongQi.maxHeightQD = 0.162f;
                // A tiny starting amount of the same substance that the wide-mouth bottle is
                // seeded with, so the tube's container already has an index for it.
                labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82352), 0.0001f);
            }

            // The bent tube is found by name prefix, not by reference, so the last matching entry
            // in the list wins.
            if (labObject.gmeObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84616)))
            {
                labDaoGuanL = labObject;
            }

            if (labObject.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = labObject;
                // The first three integer slots of the clamp's record are reset to 1, 0, 0 before
                // any linking happens.
                labTieJiaTaiV.intDates[0] = 1;
                labTieJiaTaiV.intDates[1] = 0;
                labTieJiaTaiV.intDates[2] = 0;
            }

            if (labObject.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = labObject as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82352), 51f);
                labGuangKouPing.chemContainer.isDissolving = false;
            }

            if (labObject.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = labObject as LabObjectChem;
                labShiJiPing.labRongQi.speedXiShuQD = 2;
                labShiJiPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 40f);
                labShiJiPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 5.455f);
            }

            if (labObject.gmeObj == gmeLiangTong)
            {
                labLiangTong = labObject as LabObjectChem;
                labLiangTong.labRongQi.speedXiShuQD = 6;
                labLiangTong.labRongQi.maxHeightQD = 0.15f;
            }

            if (labObject.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = labObject as LabObjectChem;
                labXiKouPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82396), 10f);
                labXiKouPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 40f);
                labXiKouPing.labRongQi.speedXiShuQD = 2;
            }

            if (labObject.gmeObj == gmeJiQiPing)
            {
                labJiQiPing = labObject as LabObjectChem;

                // 设定仪器菜单状态为隐藏
                for (int i = 0; i < labObject.labMenu.iCount; i++)
                {
                    labObject.labMenu.iMenuState[i] = 0;
                }
            }

            if (labObject.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = labObject as LabObjectChem;
                labShiGuan1.labRongQi.speedXiShuQD = 1;
            }

            if (labObject.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = labObject as LabObjectChem;
                labShiGuan2.labRongQi.speedXiShuQD = 1;
            }

            if (labObject.gmeObj == gmeShiGuan3)
            {
                labShiGuan3 = labObject as LabObjectChem;
                labShiGuan3.labRongQi.speedXiShuQD = 1;
            }

            if (labObject.gmeObj == gmeShiJiPingShui)
            {
                labShiJiPingShui = labObject as LabObjectChem;
                labShiJiPingShui.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 40f);
                labShiJiPingShui.labRongQi.speedXiShuQD = 0.8f;
            }

            if (labObject.gmeObj == gmeShiJiPingSR)
            {
                labShiJiPingSR = labObject as LabObjectChem;
                labShiJiPingSR.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126), 20f);
                labShiJiPingSR.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 40f);
                labShiJiPingSR.labRongQi.speedXiShuQD = 0.8f;
                // Only the first menu entry of this bottle is turned off; its other entries keep
                // their defaults.
                labShiJiPingSR.labMenu.iMenuState[0] = 0;
            }

            if (labObject.gmeObj == gmeShaoBei)
            {
                labShaoBei = labObject as LabObjectChem;
            }

            if (labObject.gmeObj == gmeJiuJingDeng)
            {
                labJiuJingDeng = labObject as LabObjectChem;
            }

            #endregion
        }
        // First hint shown before any interaction; Update overwrites it as the stages change.
        textTiShi.text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(90720);
    }

    void Update()
    {
        #region 试剂瓶标签角度控制 

        // Called every frame for four bottles, so a label follows the pouring flag on the same
        // frame it changes.
        BiaoQian_Rotate(labShiJiPing, gmeShiJiPing);
        BiaoQian_Rotate(labShiJiPingSR, gmeShiJiPingSR);
        BiaoQian_Rotate(labShiJiPingShui, gmeShiJiPingShui);
        BiaoQian_Rotate(labXiKouPing, gmeXiKouPing);

        #endregion

        #region 酸性液体变色

        // Each vessel is tinted only when its pH is below 7 and it also holds the looked-up
        // substance. The liquid child fades over 3 seconds to red with alpha 0.2. The same test
        // repeats for the three spare tubes and the cylinder.
        if (PH(labShiGuan.chemContainer) < 7 && labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126)) != -1)
        {
            iTween.ColorTo(Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)), new Color(0.88f, 0, 0.13f, 0.2f), 3);
        }

        if (PH(labShiGuan1.chemContainer) < 7 && labShiGuan1.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126)) != -1)
        {
            iTween.ColorTo(Lab3D.GetChildGameObjectByName(labShiGuan1.gmeObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)), new Color(0.88f, 0, 0.13f, 0.2f), 3);
        }

        if (PH(labShiGuan2.chemContainer) < 7 && labShiGuan2.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126)) != -1)
        {
            iTween.ColorTo(Lab3D.GetChildGameObjectByName(labShiGuan2.gmeObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)), new Color(0.88f, 0, 0.13f, 0.2f), 3);
        }

        if (PH(labShiGuan3.chemContainer) < 7 && labShiGuan3.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126)) != -1)
        {
            iTween.ColorTo(Lab3D.GetChildGameObjectByName(labShiGuan3.gmeObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)), new Color(0.88f, 0, 0.13f, 0.2f), 3);
        }

        if (PH(labLiangTong.chemContainer) < 7 && labLiangTong.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126)) != -1)
        {
            iTween.ColorTo(Lab3D.GetChildGameObjectByName(labLiangTong.gmeObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)), new Color(0.88f, 0, 0.13f, 0.2f), 3);
        }

        #endregion

        #region 提示文字

        // Both lookups resolve the last selected object name; the null check comes first so the
        // second call's .name access cannot fail.
        if (State == 0
            && Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) != null
            && Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName).name == gmeShiGuan.name)
        {
            textTiShi.text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(90738);
        }

        // Shown once the tube holds the substance that OnClickXZSY adds by mass, which marks that
        // reagents are in.
        if (State == 1 && labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378)) != -1)
        {
            textTiShi.text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(90828);
        }

        if (State == 3)
        {
            textTiShi.text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(90908);
        }

        #endregion

        #region 物体反应

        //气体通入集气瓶
        if (State == 1
            && gmeMuTiao.GetComponent<MuTiao_S>().iDianRanState == -1 // MuTiao_S.iDianRanState = -1 为未点燃
            && labJiQiPing.chemContainer.yp_mol[labJiQiPing.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504))] > 3.8e-6f)
        {
            StartCoroutine(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91018));
        }

        // Runs only while the bent tube's float slot 3 is -1 and slot 1 is non-zero; these slots
        // are set by code outside this class.
        if (State >= 1 && labDaoGuanL.floatDates[3] == -1 && labDaoGuanL.floatDates[1] != 0)
        {
            // 计算导管口位置在哪个玻璃仪器内
            float witchHeightLiang = 0;
            // Child index 3 of the bent tube is taken as its mouth, so the child order of that
            // model must not change.
            Vector3 daoGuanKou = labDaoGuanL.gmeObj.transform.GetChild(3).transform.position;
            // z is dropped to 0 before the container lookup, so only the x/y position decides
            // which vessel the mouth is in.
            Vector3 position = new Vector3(daoGuanKou.x, daoGuanKou.y, 0);
            LabObjectChem labWitchRongQi = LabRongQi.WorldPositionInWitchRongQi(position, out witchHeightLiang);

            // Tints the vessel under the mouth only if it holds the looked-up substance and its
            // gas amount exceeds CO2_mol's baseline by more than 1e-8 mol. With a baseline of
            // 1.0e-6, the vessel needs more than 1.00000001e-6 mol.
            if (labWitchRongQi != null
                && labWitchRongQi.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126)) != -1
                && labWitchRongQi.chemContainer.yp_mol[labWitchRongQi.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504))] - CO2_mol(labWitchRongQi.chemContainer) > 1e-8f)
            {
                iTween.ColorTo(Lab3D.GetChildGameObjectByName(labWitchRongQi.gmeObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)), new Color(0.88f, 0, 0.13f, 0.2f), 3);
            }
        }

        #endregion

        if (State == 2)
        {
            // Unity's null check on the tank keeps the delete-and-spawn work from repeating once
            // the tank has been removed.
            if (gmeShuiCao != null)
            {
                Lab3D.DeleteLabObject(gmeShuiCao.name);
                Lab3D.DeleteLabObject(gmeMuTiao.name);

                // The beaker is spawned at x 0.62 and the candle at x 0.55, 0.07 apart along x.
                InitObject(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966), new Vector3(0.62f, 0f, 0f));
                InitObject(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35948), new Vector3(0.55f, 0f, 0f));

                // Binds labShaoBei by searching Lab3D.labObjs for the newly spawned beaker. It
                // stays null if the spawned object is not registered in that list.
                foreach (LabObject labObject in Lab3D.labObjs)
                {
                    if (labObject.gmeObj == gmeShaoBei)
                    {
                        labShaoBei = labObject as LabObjectChem;
                    }
                }
            }

            //刷新玩家和玩家右手控制器 
            Lab3D.UpdatePlayerAndPlayerControl();
            // State 2 lasts one frame: setup runs, then State moves to 3 before the block below
            // checks State >= 2 on the same frame.
            State = 3;
        }

        if (State >= 2)
        {
            CO2QingDaoSY();
            CO2AndH2OFY();
        }
    }

    #region 需要协同调用的方法
    /// <summary>
    /// 加入CO2和加入H2O的实验现象的实现
    /// </summary>
    void CO2AndH2OFY()
    {

    }

    #endregion

    #region 点击功能方法
    /// <summary>
    /// 检测气密性
    /// </summary>
    public void JCQMX()
    {
        // Starts true and becomes false if any link holds the tube in the iron-stand clamp or the
        // tube holder.
        bool creatQP;

        #region 判断 检测气密性

        if (State == 0)
        {
            creatQP = true;

            // With nothing linked to the tube, the check stops and a hint is shown instead.
            if (labShiGuan.linkedBys.Count == 0)
            {
                textTiShi.text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91044);
                return;
            }

            //检测气密性  水槽有水
            if (!gmeShuiCao.GetComponent<chm_chu_039_WaterSC>().isInWater)
            {
                textTiShi.text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91130);
                return;
            }

            for (int i = 0; i < labShiGuan.linkedTos.Count; i++)
            {
                // 与之连接的目标体为铁架台V形夹或试管支架
                if (labShiGuan.linkedTos[i].linkType == gmeTieJiaTaiV.name
                    || labShiGuan.linkedTos[i].linkType == gmeShiGuanZhiJia.name)
                {
                    creatQP = false;
                }
            }

            if (creatQP)
            {
                // When the tube is not clamped, the hand appears and two named coroutines start;
                // waitShouXS later hides the hand.
                gmeShou.SetActive(true);
                StartCoroutine(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91152));
                StartCoroutine(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91176));
            }
        }
        #endregion
    }

    /// <summary>
    /// 加入药品
    /// </summary>
    public void OnClickXZSY()
    {
        // Sets State 2 directly, so the next Update swaps in the beaker and candle without waiting
        // for any coroutine.
        State = 2;

        QMXAnNiu.SetActive(false); // 隐藏按钮

        // Adds reagents only to the main tube and the first spare tube; the other two spare tubes
        // keep what Start gave them.
        labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82352), 0.045f);

        labShiGuan.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 10f);

        labShiGuan.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 5.6f);

        labShiGuan1.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 8f);

        labShiGuan1.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126), 3f);
    }

    /// <summary>
    /// 重新初始化实验
    /// </summary>
    public void OnClickZQSY()
    {
        // Links are cleared before the reload. LoadScene finishes on a later frame, so Init1 runs
        // before the new scene's Start here as well as in CXSY.
        Lab3D.RemoveAllLinkeds();
        SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35962));
        Lab3D.Init1();
    }

    /// <summary>
    /// 重新实验
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35962));
    }
    #endregion

    #region 使用协程的方法包括相对应的协程
    /// <summary>
    /// 二氧化碳倾倒入烧杯，蜡烛火焰熄灭
    /// </summary>
    void CO2QingDaoSY()
    {
        // While not pouring, the bottle's rotation is reset to zero every frame, so any tilt snaps
        // back when pouring stops.
        if (!labJiQiPing.labRongQi.isQingDao)
        {
            gmeJiQiPing.transform.localEulerAngles = new Vector3(0, 0, 0);
            return;
        }

        Vector3 pingKouPosition = QinDaoPingKou.transform.position;
        // Pouring only acts once the mouth is at height 0.11 or lower and within 0.05 of the
        // beaker on x.
        if (pingKouPosition.y > 0.11f)
        {
            return;
        }

        Vector3 startPosition = QinDaoPingKou.transform.position;
        Vector3 EndPosition = gmeShaoBei.transform.position;
        if (Mathf.Abs(startPosition.x - EndPosition.x) > 0.05f)
        {
            return;
        }

        GameObject gmeBoLiPian = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(37142));
        // The glass plate becomes a trigger so it stops pushing against other colliders while it
        // slides.
        gmeBoLiPian.GetComponent<BoxCollider>().isTrigger = true;

        float boLiPianX = gmeBoLiPian.transform.localPosition.x;

        // Tilts 0.1 degree per frame around the mouth until the bottle's local z angle goes above
        // 140.
        if (labJiQiPing.gmeObj.transform.localEulerAngles.z <= 140 && isXuanZhuan)
        {
            // 以QinDaoPingKou为中心 沿 Z 轴 旋转
            labJiQiPing.gmeObj.transform.RotateAround(QinDaoPingKou.transform.position, Vector3.forward, 0.1f);
        }

        if (boLiPianX < 0.025f)
        {
            // Slides at 0.03 units per second until local x reaches 0.025; from x 0 that takes
            // about 0.83 seconds.
            gmeBoLiPian.transform.localPosition = new Vector3(boLiPianX + (0.03f * Time.deltaTime), gmeBoLiPian.transform.localPosition.y, gmeBoLiPian.transform.localPosition.z);
        }

        if (!isXuanZhuan)
        {
            return;
        }

        int iJiQiPingCO2 = labJiQiPing.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504));
        int iwwww = labShaoBei.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504));

        // Removes 0.0001 mol per frame while at least 3.8e-6 remains, then pins the amount at
        // 3.7587e-6, just under the threshold used in Update.
        if (labJiQiPing.chemContainer.yp_mol[iJiQiPingCO2] >= 3.8e-6f)
        {
            labJiQiPing.chemContainer.yp_mol[iJiQiPingCO2] -= 0.0001f;
        }
        else
        {
            labJiQiPing.chemContainer.yp_mol[iJiQiPingCO2] = 3.7587e-06f;
        }

        // The beaker gains 2e-5 mol per frame, five times less than the bottle loses.
        labShaoBei.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504), 2e-05f);

        // 烧杯内气体高度达到后蜡烛熄灭
        if (labShaoBei.chemContainer.yp_tiji[iwwww] / labShaoBei.chemContainer.all_qiti_tiji * labShaoBei.labRongQi.HVStep[labShaoBei.labRongQi.HVCount - 1, 0] >= 0.02f)
        {
            isXuanZhuan = false;
            Lab3D.GetChildGameObjectStartsWith(gmeLaZhu, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35988)).GetComponent<ParticleSystem>().Stop();
            Lab3D.GetChildGameObjectStartsWith(gmeLaZhu, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35838)).GetComponent<ParticleSystem>().Play();
            State = 4;
        }
    }

    /// <summary>
    /// 等待后向试管加入药品并进入下一状态
    /// </summary>
    IEnumerator waitQiPao()
    {
        yield return new WaitForSeconds(1.5f);
        labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002), 5e-05f);
        State = 1;
        textTiShi.text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91232);
    }

    /// <summary>
    /// 等待2秒后进入状态2
    /// </summary>
    IEnumerator waitFor2Sec()
    {
        yield return new WaitForSeconds(2f);
        State = 2;
    }

    /// <summary>
    /// 按名称生成仪器
    /// </summary>
    /// <param name="objectName">仪器对象名称</param>
    /// <param name="position">仪器的位置</param>
    void InitObject(string objectName, Vector3 position)
    {
        if (objectName == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966))
        {
            gmeShaoBei = Instantiate(ShaoBeiPrefab, position, Quaternion.identity);// 烧杯

            QiTiQingDaoDian = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91198));// 气体清倒点位置
        }
        else if (objectName == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35948))
        {
            gmeLaZhu = Instantiate(LaZhuPrefab, position, Quaternion.identity);// 蜡烛
        }
        else if (objectName == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48280))
        {
            GameObject shijiajiaPrefab = Instantiate(ShiGuanJiaPrefab, position, Quaternion.identity);// 试管架
        }
    }
    #endregion
    /// <summary>
    /// The label child faces 270° about Y while the bottle is pouring and 0° otherwise. It is found
    /// by name prefix each call, so a bottle without such a child would throw.
    /// </summary>
    void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
    {
        if (!Labobj.labRongQi.isQingDao)
        {
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 270, 0);
        }
    }

    /// <summary>
    /// PH
    /// </summary>
    /// <returns>pH</returns>
    /// <param name="chemContainer">容器对像。</param>
    float PH(ChemContainer chemContainer)
    {
        // A thin wrapper, so all pH checks in Update go through ChemContainer.GetPH.
        float pH = chemContainer.GetPH();
        return pH;
    }

    #region 计算函数

    float CO2_mol(ChemContainer chemContainer)
    {
        // Free gas volume is fMaxV minus the solid and liquid volumes scaled by 1e-6. For example,
        // 0.0001 minus 20 × 1e-6 gives 0.00008.
        float fiVTestTiJi = chemContainer.fMaxV - ((chemContainer.all_guti_tiji + chemContainer.all_yeti_tiji) * 0.000001f);
        // Ideal-gas scaling to moles: divide by standardV × 0.001 and multiply by standardT /
        // wenduK. With standardV 22.4, 0.00008 / 0.0224 ≈ 0.00357, and a temperature ratio of
        // 0.916 gives ≈ 0.00327.
        float fMol = fiVTestTiJi / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
        // Takes 0.00031 of the total as the baseline amount. The example above gives about 1.01e-6
        // mol, which Update compares against the vessel's actual amount.
        float fCO2_mol = fMol * 0.00031f;
        return fCO2_mol;
    }
    #endregion
    /// <summary>
    /// Hides both the hand and the airtightness button after 3 seconds.
    /// </summary>
    IEnumerator waitShouXS()
    {
        yield return new WaitForSeconds(3f);
        gmeShou.SetActive(false);
        QMXAnNiu.SetActive(false); // 隐藏按钮
    }


}
