/*
 * Drives one Unity chemistry lab scene in which water in an inverted flask is made to spray
 * through a tube. Start sets up the camera and buttons, finds this scene's lab objects in
 * Lab3D.labObjs and fills their containers. Each frame, Update checks the beaker for "SO2", tracks
 * whether the clamp holds the rubber tube, and then runs either the dropper path or the towel
 * path. Either path ends in PenShui or StopPenShui, which move flask water and drive the two
 * particle systems. LateUpdate tints the flask water once SO2 has been seen, and the public button
 * handlers clear links and reload a scene.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public partial class chm_zenvano_035_S : MonoBehaviour
{
    /// <summary>
    /// World position of the tube's "kou2" child, where the water column is spawned; Update
    /// re-reads it every frame so it follows the tube when it moves.
    /// </summary>
    private Vector3 DaoGuanKou2;
    /// <summary>
    /// Prefab scale captured in Start; the column's height is this y times shuiZhuIndex, so index
    /// 50 gives fifty times the prefab height.
    /// </summary>
    private Vector3 shuiZhuScale;
    //烧杯
    public GameObject gmeShaoBei;
    //铁架台
    public GameObject gmeTieJiaTai;
    //容量瓶
    public GameObject gmeRongLiangPing;
    //胶头滴管
    public GameObject gmeJiaoTouDiGuan;
    //导管
    public GameObject gmeDaoGuan1;
    //试剂瓶
    public GameObject gmeShiJiPing;
    //试剂瓶滴管
    public GameObject gmeShiJiPingDiGuan;
    //止水夹
    public GameObject gmeZhiShuiJia;
    //毛巾
    public GameObject gmeMaoJin;
    //导管内的水柱
    public GameObject daoGuanWaterPrefab;
    //橡胶软管
    public GameObject bianRuanGuan;
    /// <summary>
    /// 流水粒子系统
    /// </summary>
    public ParticleSystem liuShuiPS;
    //烧杯实验对象
    private LabObjectChem labShaoBei;
    //容量瓶实验对象
    private LabObjectChem labRLP;
    //铁架台实验对象
    private LabObject labTieJiaTai;
    //胶头滴管实验对象
    private LabObjectChem labJiaoTouDiGuan ;
    //导管实验对象
    private LabObjectChem labDaoGuan1;
    //试剂瓶实验对象
    private LabObjectChem labShiJiPing;
    //试剂瓶滴管实验对象
    private LabObjectChem labShiJiPingDiGuan;
    //止水夹实验对象
    private LabObject labZhiShuiJia;
    //毛巾实验对象
    private LabObject labMaoJin;
    //容量瓶水的材质
    private Material waterMaterial;
    //喷水粒子系统
    private ParticleSystem penShuiPS;
    //喷水状态
    private bool isPenShui;
    //喷水材质
    private Material psMaterial;
    //喷水喷出的水的材质
    private Material lsMaterial;
    //导管S段
    private GameObject DaoGuanShapeH;
    //倒置软管
    private GameObject gmeDaoGuanRuan;
    //计时器
    private float timer;
    /// <summary>
    /// Time gathered since the last step of shuiZhuIndex; it is reset to 0 at each step.
    /// </summary>
    private float shuiZhuTimer;
    //装置中是否含有酚酞
    private bool isContainFenTai;
    //是否可以生成水珠
    private bool canCreatWater;
    //是否可以喷水
    private bool isCanAddShui;
    //导管中的水柱
    private GameObject shuiZhu;
    //水柱的增长次数
    private int shuiZhuIndex;
    //是否开始进水
    private bool startJinShui;
    //止水夹是否与软管连接
    private bool isZhiShuiJiaLinkRuanGuan;
    //毛巾脚本
    private chm_zenvano_035_MaoJin maojin;
    //计时
    private float lastTime;
    //两个装置是否连线
    private bool isLinked;
    //流水粒子的初始速度
    private float speed;
    //串行实验UI
    public GameObject buttonCXSY, buttonCXSY2, buttonCXSY3, buttonCXSY4;
    /// <summary>
    /// 初始化场景并获取实验对象
    /// </summary>
    private void Start()
    {
        // These camera values must be set before initCamrea, which reads them for camera slot 1.
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.09f, 0.31f, 0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.09f, 0.38f, -0.73f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("cameraMain").GetComponent<Camera>(), 1);
        // The four restart buttons are stacked about 40 UI units apart on a shared x.
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 61);
        buttonCXSY2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 21);
        buttonCXSY3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, -18);
        buttonCXSY4.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, -58);

        Lab3D.currentSceneName = "chm_zenvano_035_2";
        Lab3D.currentSceneTitleName = "实验业务属性_II_（实验1）";
        Lab3D.currentSceneNotesName = "2.3_SiShiSuan_YSZ_SY_1";
        Lab3D.titleNamePY = "实验业务属性_III_（实验1）";
        // Each lab object is matched by GameObject reference, so a field stays null when its
        // object is absent; the "as" casts also give null for objects that are not LabObjectChem.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShaoBei)
            {
                labShaoBei = obj as LabObjectChem;
                labShaoBei.chemContainer.AddYP("Na2CO3", 16);
                labShaoBei.chemContainer.isCanBeSendYaoPin = true;
                labShaoBei.isMenuEnable = false;
            }
            else if (obj.gmeObj == gmeTieJiaTai)
            {
                labTieJiaTai = obj ;
                labTieJiaTai.intDates[2] = 0;
                labTieJiaTai.isMenuEnable = false;
            }
            else if (obj.gmeObj == gmeRongLiangPing)
            {
                labRLP = obj as LabObjectChem;
                // The flask starts with 297 ml of water; PenShui compares its volume against 150
                // ml and Update compares it against 2 ml.
                labRLP.chemContainer.AddYP_By_ml("H2O", 297);
                LabRongQi.ToStandardAPGasDX(labRLP.chemContainer);
                labRLP.chemContainer.isDissolving = true;
                labRLP.labRongQi.isDaoZhi = true;
                labRLP.isMenuEnable = false;
                // Cached so LateUpdate can recolour the flask water without looking up the "shui"
                // child each frame.
                waterMaterial = Lab3D.GetChildGameObjectByName(gmeRongLiangPing, "shui")
                    .GetComponent<MeshRenderer>().material;
            }
            else if (obj.gmeObj == gmeJiaoTouDiGuan)
            {
                labJiaoTouDiGuan = obj as LabObjectChem;
                labJiaoTouDiGuan.chemContainer.AddYP_By_ml("Na2CO3", 1);
                labJiaoTouDiGuan.labMenu.iMenuState[0] = 0;
                labJiaoTouDiGuan.position0 = new Vector3(-0.1147f, 0.2657f, 0);
            }
            else if (obj.gmeObj == gmeDaoGuan1)
            {
                labDaoGuan1 = obj as LabObjectChem;
                // The spray particle system and the outlet position both come from children of the
                // tube.
                penShuiPS = Lab3D.GetChildGameObjectByName(labDaoGuan1.gmeObj, "penShui")
                    .GetComponent<ParticleSystem>();
                DaoGuanKou2 = Lab3D.GetChildGameObjectByName(labDaoGuan1.gmeObj, "kou2")
                    .transform.position;
            }
            else if (obj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = obj as LabObjectChem;
                labShiJiPing.chemContainer.AddYP("air", 2);
                labShiJiPing.chemContainer.AddYP("Na2CO3", 3);
                labShiJiPing.isMenuEnable = false;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = obj as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP("air", 0.01f);
                labShiJiPingDiGuan.chemContainer.AddYP("Na2CO3", 0.15f);
            }
            else if (obj.gmeObj == gmeZhiShuiJia)
            {
                labZhiShuiJia = obj ;
            }
            else if (obj.gmeObj == gmeMaoJin)
            {
                labMaoJin = obj ;
                maojin = labMaoJin.gmeObj.GetComponent<chm_zenvano_035_MaoJin>();
            }
        }
        // The material and the speed are cached only when the particle systems exist.
        if (penShuiPS != null)
            psMaterial = penShuiPS.GetComponent<Renderer>().material;
        if (liuShuiPS != null)
        {
            // Keeps the stream's design speed so PenShui can restore it after StopPenShui has
            // slowed it down.
            speed = liuShuiPS.startSpeed;
            lsMaterial = liuShuiPS.GetComponent<Renderer>().material;
        }

        // Read from the prefab rather than from a spawned instance, so every column shares the
        // same base scale.
        shuiZhuScale = daoGuanWaterPrefab.transform.localScale;

        _MessageTiShi_S._instance.ShowMessage(WaringMessage.strHelp,
            "（1）先把锥形瓶、丙装置用乳胶管和玻璃导管连接好。\n（2）打开分液漏斗的活塞和玻璃管活塞一端，滴入8滴硅酸钠溶液，看到乙装置中的硅酸钠溶液由澄清液变为白色胶状物。\n（3）关闭分液漏斗的活塞和玻璃管活塞，振荡试管，观察实验现象。");
        Lab3D.mouseState = 0;
    }
    //含有酚酞时改变容量瓶中水的颜色
    private void LateUpdate()
    {
        if (isContainFenTai)
        {
            waterMaterial.color = new Color(0.5882353f, 0.0f, 0.4509804f, 0.5882353f);
        }
    }
    /// <summary>
    /// 检测烧杯、止水夹、胶头滴管与毛巾的状态并控制喷水
    /// </summary>
    private void Update()
    {
        DaoGuanKou2 = Lab3D.GetChildGameObjectByName(labDaoGuan1.gmeObj, "kou2")
            .transform.position;
        // Only the first "SO2" entry counts; the loop breaks there. The scene's hint is shown
        // again on every frame while SO2 remains.
        for (int i = 0; i < labShaoBei.chemContainer.yp.Count; i++)
        {
            if (labShaoBei.chemContainer.yp[i].name == "SO2")
            {
                isContainFenTai = true;
                if (SceneManager.GetActiveScene().name == "chm_zenvano_035_3")
                {
                    _MessageTiShi_S._instance.ShowMessage(WaringMessage.strHelp,
                        "（1）向丙装置的水槽中加入清水，直到完全没过倒置的试管；\n（2）向烧杯或铁架台的大烧杯中加入较多的清水，打开开关");
                }
                else if (SceneManager.GetActiveScene().name == "chm_zenvano_035_6")
                {
                    _MessageTiShi_S._instance.ShowMessage(WaringMessage.strHelp,
                        "（5）水浴加热铂锰矿，当温度高于30℃时溶液由无色变为紫红色。");
                }
                else if (SceneManager.GetActiveScene().name == "chm_zenvano_035_2")
                {
                    _MessageTiShi_S._instance.ShowMessage(WaringMessage.strHelp,
                        "（6）温度低于30℃时把橡胶导管连在二氧化硫气体发生装置与\n容量瓶之间，准备给铂锰矿加热。");
                }
                break;
            }
        }

        // Column growth: the index rises by one every 0.06 s up to 101, about 6 s. It then waits
        // over 1 s to reach 102 and stays there, since neither branch fires at 102. Growth pauses
        // while the clamp holds the rubber tube.
        if (startJinShui)
        {
            if (shuiZhuIndex < 103 && !isZhiShuiJiaLinkRuanGuan)
            {
                shuiZhuTimer += Time.deltaTime;
                if (shuiZhuTimer > 0.06f && shuiZhuIndex < 101)
                {
                    shuiZhuIndex++;
                    shuiZhuTimer = 0;
                }
                else if (shuiZhuIndex == 101 && shuiZhuTimer > 1)
                {
                    shuiZhuIndex++;
                    shuiZhuTimer = 0;
                }
            }
        }

        // Looks the clamp up again if Start did not find it, since the next step reads its links.
        if (labZhiShuiJia == null)
        {
            foreach (LabObject obj in Lab3D.labObjs)
            {
                if (obj.gmeObj == gmeZhiShuiJia)
                {
                    labZhiShuiJia = obj;
                }
            }
        }

        // More than one link means the clamp is attached to something; a linked object whose name
        // starts with "EvenCilinderContainer2" is taken as the rubber tube.
        if (labZhiShuiJia.linkedTos.Count > 1)
        {
            for (int i = 0; i < labZhiShuiJia.linkedTos.Count; i++)
            {
                LabObject linkedobj = Lab3D.FindLabObjectByGuid(labZhiShuiJia.linkedTos[i].guid);
                if (linkedobj.gmeObj.name.StartsWith("EvenCilinderContainer2"))
                {
                    gmeDaoGuanRuan = linkedobj.gmeObj;
                    isZhiShuiJiaLinkRuanGuan = true;
                }
            }
            // The first frame only finds the straight tube segment; the visual swap to
            // bianRuanGuan happens on a later frame.
            if (gmeDaoGuanRuan != null)
            {
                if (DaoGuanShapeH == null)
                {
                    DaoGuanShapeH =
                        Lab3D.GetChildGameObjectStartsWith(gmeDaoGuanRuan, "DaoGuanShapeH");
                }
                else
                {
                    DaoGuanShapeH.SetActive(false);
                    bianRuanGuan.SetActive(true);
                }
            }
            // While the clamp is attached, the flask cannot send its contents.
            labRLP.chemContainer.isCanBeSendYaoPin = false;
        }
        else
        {
            // The reverse of the swap above; it restores the straight segment once the clamp has
            // been removed.
            if (gmeDaoGuanRuan != null)
            {
                if (DaoGuanShapeH == null)
                {
                    DaoGuanShapeH =
                        Lab3D.GetChildGameObjectStartsWith(gmeDaoGuanRuan, "DaoGuanShapeH");
                }
                else
                {
                    DaoGuanShapeH.SetActive(true);
                    bianRuanGuan.SetActive(false);
                }
            }
            isZhiShuiJiaLinkRuanGuan = false;
        }

        // The dropper path and the towel path exclude each other: the towel logic runs only when
        // this scene has no dropper.
        if (labJiaoTouDiGuan != null)
        {
            // The dropper counts as emptied below 0.01 ml of liquid.
            if (labJiaoTouDiGuan.chemContainer.all_yeti_tiji < 0.01f)
            {
                if (!isContainFenTai)
                {
                    //显示提示信息
                    WaringMessage._instance.ShowMessageTiShi(WaringMessage.strTipsWaring);
                }
                // When the flask holds 2 ml or less, spraying is allowed only after 2 s have built
                // up; with more liquid it is allowed at once.
                if (labRLP.chemContainer.all_yeti_tiji <= 2)
                {
                    timer += Time.deltaTime;
                    if (timer > 2)
                    {
                        isCanAddShui = true;
                        timer = 0;
                    }
                }
                else
                {
                    isCanAddShui = true;
                }

                // StopPenShui clears isCanAddShui, so the spray must be allowed again on a later
                // frame before PenShui can run.
                if (!isZhiShuiJiaLinkRuanGuan && isCanAddShui)
                {
                    PenShui();
                }
                else if (isPenShui)
                {
                    StopPenShui(1.5f);
                }
            }
        }
        else if (labMaoJin != null)
        {
            // Each link of the towel is checked; an attached clamp stops any spray and skips the
            // link.
            for (int k = 0; k < labMaoJin.linkedTos.Count; k++)
            {
                if (isZhiShuiJiaLinkRuanGuan)
                {
                    if (isPenShui)
                    {
                        StopPenShui(1.5f);
                    }
                    continue;
                }
                // Only a "soot" link lets the towel warm or cool the flask, and its effect depends
                // on maoJinWenDu against environmentT minus standardT.
                if (labMaoJin.linkedTos[k].linkNameSW == "soot")
                {
                    if (!isContainFenTai)
                    {
                        WaringMessage._instance.ShowMessageTiShi(WaringMessage.strTipsWaring);
                    }
                    // lastTime builds up only on frames with a "soot" link. Water is added while
                    // it is 1 s or more, and it resets at 3 s, so water flows for about 2 s of
                    // every 3.
                    lastTime += Time.deltaTime;
                    labRLP.chemContainer.isCanBeSendYaoPin = true;
                    if (maojin.maoJinWenDu > (Lab3D.environmentT - Lab3D.standardT))
                    {
                        // A warm towel adds 0.2 ml/s only before a column exists or once the
                        // column has reached index 101.
                        if (shuiZhu == null || shuiZhuIndex >= 101)
                        {
                            if (lastTime >= 1)
                            {
                                labRLP.chemContainer.AddYP_By_ml("H2O", 0.2f * Time.deltaTime);
                                isLinked = true;
                            }
                        }
                        if (lastTime >= 3)
                        {
                            WaringMessage._instance.ShowMessageTiShi("请注意观察实验现象");
                            lastTime = 0;
                        }
                    }
                    // A cold towel removes 0.5 ml/s, so the flask pressure can fall below
                    // standardAP.
                    if (maojin.maoJinWenDu < (Lab3D.environmentT - Lab3D.standardT))
                    {
                        labRLP.chemContainer.AddYP_By_ml("H2O", -0.5f * Time.deltaTime);
                        isLinked = true;
                    }
                }

                // The steps below run once per frame, on the last link only, after every link has
                // been handled.
                if (k < labMaoJin.linkedTos.Count - 1)
                {
                    continue;
                }

                // While flask pressure is at or above standardAP, water keeps draining if the
                // towel has one link or sits exactly at the threshold temperature.
                if (isLinked && Lab3D.standardAP <= labRLP.chemContainer.fPa)
                {
                    if (labMaoJin.linkedTos.Count <= 1
                        || maojin.maoJinWenDu == (Lab3D.environmentT - Lab3D.standardT))
                    {
                        labRLP.chemContainer.AddYP_By_ml("H2O", -0.5f * Time.deltaTime);
                    }
                }

                if (isLinked)
                {
                    //生成水珠
                    if (canCreatWater && Lab3D.standardAP > labRLP.chemContainer.fPa)
                    {
                        shuiZhu = Instantiate(daoGuanWaterPrefab, DaoGuanKou2, Quaternion.identity);
                        canCreatWater = false;
                    }
                    if (shuiZhu != null)
                    {
                        // startJinShui is what lets the index grow in the timer block above.
                        startJinShui = true;
                        // The column shows its growth until index 100, and at index 0 it has zero
                        // height. From 100 on, the flask can send again and the spray starts.
                        if (shuiZhuIndex < 100)
                        {
                            shuiZhu.transform.localScale = new Vector3(shuiZhuScale.x,
                                shuiZhuScale.y * shuiZhuIndex,
                                shuiZhuScale.z);
                            if (SceneManager.GetActiveScene().name == "chm_zenvano_035_6")
                            {
                                labRLP.chemContainer.isCanBeSendYaoPin = false;
                            }
                        }
                        else
                        {
                            labRLP.chemContainer.isCanBeSendYaoPin = true;
                            PenShui();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 开始喷水，容量瓶中液体不足时停止喷水
    /// </summary>
    private void PenShui()
    {
        if (!isContainFenTai)
        {
            WaringMessage._instance.ShowMessageTiShi(WaringMessage.strTipsWaring);
        }
        // The spray runs only while the flask holds under 150 ml. At or above that, it ramps down
        // at 0.1 per second.
        if (labRLP.chemContainer.all_yeti_tiji < 150)
        {
            labShaoBei.chemContainer.isCanBeSendYaoPin = false;
            // Water leaves the flask at 8.2 ml/s while "light" moves between the beaker and the
            // flask at 8 units/s, and the beaker cannot send during the spray.
            labRLP.chemContainer.AddYP_By_ml("H2O", -8.2f * Time.deltaTime);
            LabRongQi.SendYaoPin("light", labShaoBei.chemContainer, labRLP.chemContainer, 8f * Time.deltaTime);
            if (isContainFenTai)
            {
                // "nH2" is added only when SO2 was found in the beaker.
                labRLP.chemContainer.AddYP("nH2", 0.01f * Time.deltaTime);
            }
            if (psMaterial != null)
            {
                psMaterial.color = new Color(0.7058824f, 0.7764706f, 0.8f, 0.039215688f);
            }
            if (lsMaterial != null)
            {
                // The stream takes a pink tint with SO2 and otherwise matches the spray colour.
                if (isContainFenTai)
                    lsMaterial.SetColor("_TintColor", new Color(0.98039216f, 0.6862745f, 0.8627451f, 0.078431375f));
                else
                    lsMaterial.SetColor("_TintColor", psMaterial.color);
            }
            penShuiPS.Play();
            // The speed is set on every call, so a spray that was slowing jumps back to 0.6 and
            // the stream goes back to its cached speed.
            penShuiPS.startSpeed = 0.6f;
            liuShuiPS.Play();
            liuShuiPS.startSpeed = speed;
            isPenShui = true;
        }
        else
        {
            StopPenShui(0.1f);
        }
    }
    /// <summary>
    /// 逐渐减弱并停止喷水
    /// </summary>
    /// <param name="speed">喷水速度每秒的减少量</param>
    private void StopPenShui(float speed)
    {
        // Here speed is the parameter and hides the field. From 0.6, a ramp of 1.5/s gets below
        // 0.3 in 0.2 s and a ramp of 0.1/s in 3 s; below 0.3 both systems stop.
        if (penShuiPS.startSpeed < 0.3f)
        {
            penShuiPS.Stop();
            liuShuiPS.Stop();
            isPenShui = false;
        }
        else
        {
            // "light" keeps moving while the spray slows, at half the PenShui rate.
            LabRongQi.SendYaoPin("light", labShaoBei.chemContainer, labRLP.chemContainer, 4f * Time.deltaTime);
            penShuiPS.startSpeed -= Time.deltaTime * speed;
            // The stream slows more slowly than the spray, faster in chm_zenvano_035_2; once its speed
            // reaches zero its lifetime is set to 0.
            if (liuShuiPS.startSpeed > 0)
            {
                if (SceneManager.GetActiveScene().name == "chm_zenvano_035_2")
                    liuShuiPS.startSpeed -= Time.deltaTime * 0.09f;
                else
                    liuShuiPS.startSpeed -= Time.deltaTime * 0.075f;
            }
            else
            {
                liuShuiPS.startSpeed = 0;
                liuShuiPS.startLifetime = 0f;
            }
            if (isContainFenTai)
            {
                lsMaterial.SetColor("_TintColor", new Color(0.98039216f, 0.6862745f, 0.8627451f, 0.078431375f));
            }
        }
        // Every call removes the spray permission, including calls that stop the spray outright.
        isCanAddShui = false;
    }
    public void CXSY()
    {
        // Links are cleared and Lab3D is reset before the reload, so the reloaded scene's Start
        // works on fresh objects.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        Scene scene=SceneManager.GetActiveScene();
        SceneManager.LoadScene(scene.name);
    }
    /// <summary>
    /// Loads the chm_zenvano_035_2 variant; ReFuFa and LengFuFa load the _3 and _6 variants the same
    /// way.
    /// </summary>
    public void FanYingFa()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_zenvano_035_2");
    }
    public void ReFuFa()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_zenvano_035_3");
    }
    public void LengFuFa()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_zenvano_035_6");
    }
}
