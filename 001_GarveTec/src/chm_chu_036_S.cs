/*
 * Runs a gas-pouring experiment scene. Start sets up the experiment camera and scene labels, finds
 * the beaker and gas jar among Lab3D.labObjs, and refills the jar with CO2. Each frame, Update
 * slides the jar's glass plate open while the jar's point is over the beaker. While the jar is
 * tilted there, CO2 moves into the beaker in fixed steps. It then compares the CO2 layer with each
 * candle's height; once a candle is reached, its smoke plays once and its flame stops. Update
 * relies on fields that Start assigns.
 */
using UnityEngine;
using UnityEngine.SceneManagement;//跳转场景
using UnityEngine.UI;//调用UI相关
using UnityEngine.Events;//调用事件
using UnityEngine.EventSystems;//鼠标悬停事件

//气体的反应
public class chm_chu_036_S : MonoBehaviour
{

    public GameObject gmeShaoBei;//烧杯
    public GameObject gmeJiQiPing;//集气瓶
    public GameObject gmeFireA;//蜡烛
    public GameObject gmeFireB;//蜡烛
    GameObject gmeSmokeA;//烟
    GameObject gmeSmokeB;//烟
    GameObject point;//小尖尖
    LabObjectChem LabShaoBei;
    LabObjectChem LabJiQiPing;
    GameObject GmeBoLiPian;//玻璃片
    /// <summary>
    /// Latches at 1 once candle A is out and is never reset here; the 0 to 1 step lets the smoke
    /// Play only once instead of restarting every frame.
    /// </summary>
    int SmokeA=0;//蜡烛A是否已熄灭
    int SmokeB=0;//蜡烛B是否已熄灭
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);//实验摄像机初始化位置
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);//实验摄像机初始化朝向
        Lab3D.labScene.initfieldOfView1 = 60;//实验摄像机初始化视野
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255.0f, 80 / 255.0f, 80 / 255.0f);//实验背景颜色
        Lab3D.labScene.initCamrea(GameObject.Find("ExperimentCamera").GetComponent<Camera>(), 1);//初始化实验摄像机
        Lab3D.currentSceneName = "HSRSA";//当前场景名字，用于回收场景和存贮实验提交情况
        Lab3D.currentSceneTitleName = "启普发生器制取气体4";//当前场景标题名字
        Lab3D.currentSceneNotesName = "其他年级容量瓶的介绍。";//当前场景注释名字
        Lab3D.titleNamePY = "chmchugaikuang1";
        // Objects are matched by GameObject reference; if none match, the LabObjectChem fields
        // stay null and Update throws.
        foreach (LabObject n in Lab3D.labObjs)
        {
            if (n.gmeObj == gmeShaoBei)
            {
                LabShaoBei = n as LabObjectChem;
            }
            if (n.gmeObj == gmeJiQiPing)
            {
                LabJiQiPing = n as LabObjectChem;
                // Clearing first leaves the jar with CO2 alone, at 25f/1000 = 0.025.
                LabJiQiPing.chemContainer.ClearYP();
                LabJiQiPing.chemContainer.AddYP("CO2", 25f / 1000);
            }
        }
        // The smoke is a child particle system, while the flame is the ParticleSystem on the
        // candle object itself, stopped further down.
        gmeSmokeA = Lab3D.GetChildGameObjectStartsWith(gmeFireA, "Particle System");
        gmeSmokeB = Lab3D.GetChildGameObjectStartsWith(gmeFireB, "Particle System");
        point = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, "point");
        GmeBoLiPian = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, "BoLiPian");
    }

    void Update()
    {
        float tmpSBx;
        // These menu states are written again every frame, so any other change to them lasts at
        // most one frame.
        LabJiQiPing.labMenu.iMenuState[0] = 0;
        LabJiQiPing.labMenu.iMenuState[3] = -1;
        bool isContralThingS = false;//集气瓶口是否在烧杯上方
        //集气瓶口在烧杯上方时推开玻璃片
        if (point.transform.position.y <= 0.2606297f
            && point.transform.position.x >= gmeShaoBei.transform.position.x - 0.0425f
            && point.transform.position.x <= gmeShaoBei.transform.position.x + 0.0425f)
        {
            // The window is point y at or below 0.2606297 and x within 0.0425 of the beaker's
            // centre; a beaker at x = 0.1 accepts 0.0575 to 0.1425.
            float tmpX = GmeBoLiPian.transform.localPosition.x;
            // The check comes before the step of 0.05 per second, so the plate can end slightly
            // past 0.046.
            if (tmpX <= 0.046f)
            {
                tmpX += 0.05f * Time.deltaTime;
            }
            GmeBoLiPian.transform.localPosition = new Vector3(tmpX,
                GmeBoLiPian.transform.localPosition.y, GmeBoLiPian.transform.localPosition.z);
            if (tmpX > 0.0237f)
            {
                // Nothing here sets isMiFeng back to true, so moving the jar away does not reseal
                // it.
                LabJiQiPing.chemContainer.isMiFeng = false;
            }
            isContralThingS = true;
        }
        //集气瓶打开并倾倒时，CO2倒入烧杯
        if (!LabJiQiPing.chemContainer.isMiFeng && LabJiQiPing.labRongQi.isQingDao && isContralThingS)
        {
            // Once CO2 is at or below the CO2Gas floor, it is clamped to that floor and pouring
            // stops for this frame.
            bool isYouQiTi = true;//集气瓶中是否还有多余的CO2
            for (int i = 0; i < LabJiQiPing.chemContainer.yp.Count; i++)
            {
                if (LabJiQiPing.chemContainer.yp[i].symbol == "CO2")
                {
                    if (LabJiQiPing.chemContainer.yp_mol[i] <= CO2Gas(LabJiQiPing.chemContainer))
                    {
                        isYouQiTi = false;
                        LabJiQiPing.chemContainer.yp_mol[i] = CO2Gas(LabJiQiPing.chemContainer);
                    }
                }
            }
            if (isYouQiTi)
            {
                bool isContral = false;
                for (int i = 0; i < LabJiQiPing.chemContainer.yp.Count; i++)//判断气体的类型
                {
                    if (LabJiQiPing.chemContainer.yp[i].symbol == "CO2")
                    {
                        if (LabJiQiPing.chemContainer.yp_mol[i] > CO2Gas(LabJiQiPing.chemContainer))
                        {
                            isContral = true;
                            // The jar loses 0.0001 per frame while the beaker gains 0.00025, so
                            // the transfer rate follows the frame rate.
                            LabJiQiPing.chemContainer.yp_mol[i] -= 0.0001f;
                            LabShaoBei.chemContainer.AddYP("CO2", 0.00025f);
                        }
                    }
                }
                if (isContral)
                {
                    XuanZhuan();
                    LabRongQi.UpdateChemContainer(LabJiQiPing.chemContainer, 0);//更新集气瓶内的化学容器
                    LabRongQi.UpdateChemContainer(LabShaoBei.chemContainer, 0);//更新烧杯内的化学容器
                    // A point within 0.005 of a candle's x puts the candle out directly, before
                    // the gas layer rises to it.
                    if (point.transform.position.x > gmeFireA.transform.position.x - 0.005f
                        && point.transform.position.x < gmeFireA.transform.position.x + 0.005f)//小尖尖对准蜡烛A
                    {
                        if (SmokeA == 0)
                        {
                            gmeSmokeA.GetComponent<ParticleSystem>().Play();
                        }
                        SmokeA = 1;
                    }
                    if (point.transform.position.x > gmeFireB.transform.position.x - 0.005f
                        && point.transform.position.x < gmeFireB.transform.position.x + 0.005f)//小尖尖对准蜡烛B
                    {
                        if (SmokeB == 0)
                        {
                            gmeSmokeB.GetComponent<ParticleSystem>().Play();
                        }
                        SmokeB = 1;
                    }
                }
            }
        }
        //烧杯中CO2的高度
        tmpSBx = QiTitiji(LabShaoBei.chemContainer, "CO2") * LabShaoBei.labRongQi.HVStep[LabShaoBei.labRongQi.HVCount - 1, 0];
        // With no liquid, the layer starts at the beaker's origin and covers a candle once its top
        // passes the candle's height above it.
        if (LabShaoBei.labRongQi.liquidHeight == 0)
        {
            if (tmpSBx > gmeFireA.transform.position.y - gmeShaoBei.transform.position.y)
            {
                if (SmokeA == 0)
                {
                    gmeSmokeA.GetComponent<ParticleSystem>().Play();
                }
                SmokeA = 1;
            }
            if (tmpSBx > gmeFireB.transform.position.y - gmeShaoBei.transform.position.y)
            {
                if (SmokeB == 0)
                {
                    gmeSmokeB.GetComponent<ParticleSystem>().Play();
                }
                SmokeB = 1;
            }
        }
        else
        {
            // With liquid, the CO2 sits on top of it: the candle must be above liquidHeight and
            // below liquidHeight + tmpSBx. With liquid 0.02, layer 0.03 and a candle at 0.04, both
            // tests pass.
            if (gmeFireA.transform.position.y - gmeShaoBei.transform.position.y > LabShaoBei.labRongQi.liquidHeight
                && tmpSBx + LabShaoBei.labRongQi.liquidHeight > gmeFireA.transform.position.y - gmeShaoBei.transform.position.y)
            {
                if (SmokeA == 0)
                {
                    gmeSmokeA.GetComponent<ParticleSystem>().Play();
                }
                SmokeA = 1;
            }
            if (gmeFireB.transform.position.y - gmeShaoBei.transform.position.y > LabShaoBei.labRongQi.liquidHeight
                && tmpSBx + LabShaoBei.labRongQi.liquidHeight > gmeFireB.transform.position.y - gmeShaoBei.transform.position.y)
            {
                if (SmokeB == 0)
                {
                    gmeSmokeB.GetComponent<ParticleSystem>().Play();
                }
                SmokeB = 1;
            }
        }
        //蜡烛熄灭
        if (SmokeA == 1)
        {
            // Stop is called every frame while the latch is set; nothing here restarts the flame.
            gmeFireA.GetComponent<ParticleSystem>().Stop();
        }
        if (SmokeB == 1)
        {
            gmeFireB.GetComponent<ParticleSystem>().Stop();
        }
        //集气瓶放回时摆正
        if (!LabJiQiPing.labRongQi.isQingDao)
        {
            // Zeroing the angles undoes the rotation that XuanZhuan built up while pouring.
            gmeJiQiPing.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
    }
    /// <summary>
    /// 返回标题页按钮
    /// </summary>
    public void CXSY()
    {
        // Reloads the HSRSA scene, then calls Lab3D.Init1.
        SceneManager.LoadScene("HSRSA");
        Lab3D.Init1();
    }
    #region
    float CO2Gas(ChemContainer chemContainer)
    {
        // Scales the jar's maximum volume by the standard volume (standardV * 0.001) and by
        // standardT / wenduK. If fMaxV equals standardV * 0.001 and wenduK equals standardT, the
        // floor is 0.00031.
        float quan = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
        return quan * 0.00031f;
    }
    /// <summary>
    /// 计算一种气体的体积
    /// </summary>
    /// <param name="ChemContainer">气体盒</param>
    /// <param name="symbol">气体的化学式</param>
    /// <returns></returns>
    private float QiTitiji(ChemContainer ChemContainer, string symbol)//气体的种类,体积
    {
        // Returns a fraction of all_qiti_tiji, not a volume; 0.01 of 0.04 gives 0.25. It is 0 when
        // the symbol is absent, and the last match wins.
        float quanti = 0;
        for (int i = 0; i < ChemContainer.yp.Count; i++)
        {
            if (ChemContainer.yp[i].symbol == symbol)
            {
                quanti = ChemContainer.yp_tiji[i];
            }
        }
        float qiti_fenshu = quanti / ChemContainer.all_qiti_tiji;
        return qiti_fenshu;
    }
    //集气瓶旋转动作
    void XuanZhuan()
    {
        // Any entry with wutai "g" blocks rotation. Otherwise, while the point stays within the
        // beaker's 0.0425 x window, each call tilts the jar 0.1 degrees about the world z axis
        // through the point.
        bool isContral = true;
        for (int i = 0; i < LabJiQiPing.chemContainer.yp.Count; i++)
        {
            if (LabJiQiPing.chemContainer.yp[i].wutai == "g")
            {
                isContral = false;
            }
        }
        if (isContral)
        {
            if (point.transform.position.x >= gmeShaoBei.transform.position.x - 0.0425f)
            {
                if (point.transform.position.x <= gmeShaoBei.transform.position.x + 0.0425f)
                {
                    LabJiQiPing.gmeObj.transform.RotateAround(point.transform.position, Vector3.forward, 0.1f);
                }
            }
        }
    }
    #endregion 
}
