/*
 * Sets up a two-test-tube chemistry scene, then each frame adjusts reaction speed and temperature,
 * advances an on-screen message stage, and tints a particle effect in each tube. Start matches
 * each lab object in Lab3D.labObjs to the inspector GameObjects, caches the LabObjectChem wrappers
 * and particle systems, and adds reagents. Update runs the tube checks and finds which container
 * the dropper tip sits in, which sets isHaveO2. LateUpdate reads that flag along with per-tube
 * timers to pick particle colors. Both tubes share state and parentLab, while their timers and
 * colors are kept apart through ref parameters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_116_S : MonoBehaviour
{
    #region 变量

    #region 物体接口
    /// <summary>
    /// Start matches each of these against item.gmeObj; one left unmatched keeps its lab field
    /// null, and Update dereferences the two tube fields and the dropper field every frame.
    /// </summary>
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeLiangTong;
    public GameObject gmeLiangTong2;
    public GameObject gmeGuangKouPing;
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeJiaoTouDiGuan;
    #endregion

    #region 物体
    private LabObjectChem labShiGuan1;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labLiangTong;
    private LabObjectChem labLiangTong2;
    private LabObjectChem labGuangKouPing;
    private LabObjectChem labShiJiPing1;
    private LabObjectChem labShiJiPingDiGuan1;
    private LabObjectChem labShiJiPing2;
    private LabObjectChem labShiJiPingDiGuan2;
    private LabObjectChem labJiaoTouDiGuan;
    #endregion

    #region 私有
    /// <summary>
    /// Taken in Update as the inverse of hasZhuFei for whichever tube parentLab is; it keeps its
    /// last value while parentLab is null or another container.
    /// </summary>
    private bool isHaveO2;

    /// <summary>
    /// Recomputed only when the tracked O2S amount rises enough (see CheckFennerelDianColor), so it
    /// holds between those samples.
    /// </summary>
    private bool isUnderWater;

    /// <summary>
    /// Per-tube particle state, passed by ref so one method can drive both tubes independently.
    /// </summary>
    private ParticleSystem psFennerelDian_ShiGuan1;
    private ParticleSystem psFennerelDian_ShiGuan2;
    private float molFennerelDian_ShiGuan1;
    private float molFennerelDian_ShiGuan2;
    private float timer_ShiGuan1;
    private float timer_ShiGuan2;
    private float nowTime_ShiGuan1;
    private float nowTime_ShiGuan2;
    private Color nowColor_ShiGuan1;
    private Color nowColor_ShiGuan2;

    /// <summary>
    /// Baseline liquid volume per tube, moved only when volume has grown by at least 1 over it.
    /// </summary>
    private float vLiquid_ShiGuan1;
    private float vLiquid_ShiGuan2;
    private bool hasZhuFei_ShiGuan1;
    private bool hasZhuFei_ShiGuan2;
    /// <summary>
    /// Dropper liquid volume from the previous frame, used to detect an increase.
    /// </summary>
    private float lastV_DiGuan;
    /// <summary>
    /// Message stage shared by both tubes: 0, then 1, then 2, with no way back except reloading the
    /// scene.
    /// </summary>
    private int state;
    private float fWaterDistance;
    private LabObjectChem parentLab;
    #endregion
    #endregion

    #region Unity方法
    //脚本实例加载时执行一次的方法
    private void Awake()
    {
        // Awake runs before Start, so the environment gas is set before any scene setup below.
        Lab3D.environmentQiTi = "空气";
    }

    //在启动后执行一次的方法
    void Start()
    {
        // These index-1 camera settings must be assigned before initCamrea is called with index 1
        // on the next line.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.2f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.18f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

        // GameObject.Find returns null when no object has this name, and GetComponent on null then
        // throws.
        Lab3D.labScene.initCamrea(GameObject.Find("Lab3DMainCamera").GetComponent<Camera>(), 1);

        //场景数据存储名一定要与脚本名一样
        Lab3D.currentSceneName = "chm_zenvano_116_S";
        Lab3D.currentSceneTitleName = "自制氧气与硫加热反应";
        Lab3D.currentSceneNotesName = "chm_zenvano_116_notes";

        Lab3D.titleNamePY = "gailongoushixiguanzhuifei";
        foreach (var item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiGuan1)
            {
                // Menu entries from index 3 upward are disabled with -1, so the first three stay
                // usable; the wide-mouth bottle below disables all of them.
                for (int i = 3; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiGuan1 = item as LabObjectChem;
                labShiGuan1.labRongQi.speedXiShuQD = 2;
                psFennerelDian_ShiGuan1 = Lab3D.GetChildGameObjectByName(gmeShiGuan1, "psFennerelDian").GetComponent<ParticleSystem>();
            }
            else if (item.gmeObj == gmeShiGuan2)
            {
                for (int i = 3; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = item as LabObjectChem;
                labShiGuan2.labRongQi.speedXiShuQD = 2;
                psFennerelDian_ShiGuan2 = Lab3D.GetChildGameObjectByName(gmeShiGuan2, "psFennerelDian").GetComponent<ParticleSystem>();
            }
            else if (item.gmeObj == gmeLiangTong)
            {
                labLiangTong = item as LabObjectChem;
                // Automatic reactions are turned off in both graduated cylinders.
                labLiangTong.chemContainer.isAutoFanYing = false;
            }
            else if (item.gmeObj == gmeLiangTong2)
            {
                labLiangTong2 = item as LabObjectChem;
                labLiangTong2.chemContainer.isAutoFanYing = false;
            }
            else if (item.gmeObj == gmeGuangKouPing)
            {
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labGuangKouPing = item as LabObjectChem;
                // Reagents are added in Start, so each scene load starts with these fixed amounts.
                labGuangKouPing.chemContainer.AddYP_By_ml("KClO3", 20);
            }
            else if (item.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = item as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP("MnO2", 0.05f);
                labShiJiPing1.chemContainer.AddYP("MnO2", 0.001f);
                labShiJiPing1.chemContainer.AddYP_By_ml("KClO3", 50);
                labShiJiPing1.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = item as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP("MnO2", 0.002f);
                labShiJiPingDiGuan1.chemContainer.AddYP("MnO2", 4e-5f);
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("KClO3", 2);
            }
            else if (item.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = item as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP("MnO2", 0.1f);
                labShiJiPing2.chemContainer.AddYP_By_ml("KClO3", 50);
                labShiJiPing2.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = item as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP("MnO2", 0.004f);
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("KClO3", 2);
            }
            else if (item.gmeObj == gmeJiaoTouDiGuan)
            {
                labJiaoTouDiGuan = item as LabObjectChem;
            }
        }

        _MessageTiShi_S._instance.ShowMessage("需要鼠标左键把集气瓶，放到气体释出口的水下方。", "");

        Lab3D.mouseState = 0;
    }

    private void Update()
    {
        // Order matters: CheckShiGuan runs after CheckState and can override the fanYingSpeed it
        // set, and CheckJiaoTouDiGuan updates parentLab before it is read below.
        CheckState(labShiGuan1);
        CheckState(labShiGuan2);
        CheckJiaoTouDiGuan();
        CheckShiGuan(labShiGuan1, ref vLiquid_ShiGuan1, ref hasZhuFei_ShiGuan1);
        CheckShiGuan(labShiGuan2, ref vLiquid_ShiGuan2, ref hasZhuFei_ShiGuan2);

        // Until the dropper has been found in a container, isHaveO2 stays at its default of false.
        if (parentLab == null)
        {
            return;
        }

        if (parentLab == labShiGuan1)
        {
            isHaveO2 = !hasZhuFei_ShiGuan1;
        }
        else if (parentLab == labShiGuan2)
        {
            isHaveO2 = !hasZhuFei_ShiGuan2;
        }
    }

    private void LateUpdate()
    {
        // LateUpdate runs after every Update, so the colors use this frame's isHaveO2.
        CheckFennerelDianColor(labShiGuan1, psFennerelDian_ShiGuan1, ref molFennerelDian_ShiGuan1, ref timer_ShiGuan1, ref nowTime_ShiGuan1, ref nowColor_ShiGuan1);
        CheckFennerelDianColor(labShiGuan2, psFennerelDian_ShiGuan2, ref molFennerelDian_ShiGuan2, ref timer_ShiGuan2, ref nowTime_ShiGuan2, ref nowColor_ShiGuan2);
    }
    #endregion

    #region 私有方法

    private void CheckState(LabObjectChem labShiGuan)
    {
        // Strictly above 90 slows the reaction: at 95 the speed is 0.01, at exactly 90 it is 1.
        if (labShiGuan.chemContainer.wendu > 90)
        {
            labShiGuan.chemContainer.fanYingSpeed = 0.01f;
        }
        else
        {
            labShiGuan.chemContainer.fanYingSpeed = 1;
        }

        int indexKClO3 = labShiGuan.chemContainer.GetYPIndex("KClO3");
        int indexKCl = labShiGuan.chemContainer.GetYPIndex("KClO3");

        // Because state is shared, the first tube to meet this moves the stage forward for both
        // tubes, and the message appears only once.
        if (indexKClO3 != -1 && labShiGuan.chemContainer.yp_mol[indexKClO3] <= 0 && state == 0 && indexKCl != -1)
        {
            state = 1;
            _MessageTiShi_S._instance.ShowMessage("硫需要加热至100-110℃后反应。", "需要让硫离开药着的火焰。这点对于下侧放有硫蜡烛的集气瓶也是一样。试管内曾无反应，因此集气瓶内包括硫在内，全部是氮气。没有氧气。");
        }

        int indexO2 = labShiGuan.chemContainer.GetYPIndex("MnO2");

        // Stage 2 needs stage 1 and a temperature strictly above 100 in the same tube.
        if (indexO2 != -1 && labShiGuan.chemContainer.wendu > 100 && state == 1)
        {
            state = 2;
            _MessageTiShi_S._instance.ShowMessage("当硫完全消失时，呈淡雅的紫色外焰。", "集气瓶内不再产生白烟。");
        }
    }

    private void CheckShiGuan(LabObjectChem labShiGuan, ref float vLiquid, ref bool hasZhuFei)
    {
        // Written as a negated comparison, so a NaN volume also returns early.
        if (!(labShiGuan.chemContainer.all_yeti_tiji > 0))
        {
            return;
        }

        if (labShiGuan.chemContainer.GetYPIndex("MnO2") == -1)
        {
            return;
        }

        // Example: baseline 5 and volume 5.6 give 0.6, so a temperature of 105 is clamped to 100
        // and hasZhuFei is set. Volume 6.2 gives 1.2, so the baseline moves to 6.2 and speed
        // resets to 1. Small gains add up until they reach 1 over the baseline.
        if (labShiGuan.chemContainer.all_yeti_tiji - vLiquid < 1)
        {
            if (labShiGuan.chemContainer.wendu > 100)
            {
                labShiGuan.chemContainer.wendu = 100;
                hasZhuFei = true;
                labShiGuan.chemContainer.fanYingSpeed = 0.01f;
            }
        }
        else
        {
            hasZhuFei = false;
            vLiquid = labShiGuan.chemContainer.all_yeti_tiji;
            labShiGuan.chemContainer.fanYingSpeed = 1;
        }
    }

    private void CheckFennerelDianColor(LabObjectChem labShiGuan, ParticleSystem psFennerelDian, ref float molFennerelDian, ref float timer, ref float nowTime, ref Color nowColor)
    {
        int indexO2 = labShiGuan.chemContainer.GetYPIndex("O2S");
        int indexKCl = labShiGuan.chemContainer.GetYPIndex("KCl");

        // KCl takes priority over the O2S path. Color.Lerp clamps t to 0..1, so the color holds at
        // the first value until the timer reaches 10 and reaches the second at 30.
        if (indexKCl != -1)
        {
            timer = timer + Time.deltaTime;
            Color ss = Color.Lerp((new Color(41f / 255f, 58f / 255f, 54f / 255f)), (new Color(56f / 255f, 1f / 255f, 0)), (timer - 10) / 20);
            ChangeColor(psFennerelDian, ss);
            return;
        }

        if (indexO2 == -1)
        {
            return;
        }

        timer = timer + Time.deltaTime;

        // Re-evaluates only on the first sample (below 0.001) or a rise of more than 0.0004 since
        // the last one. Example: last 0.002 and now 0.0025 is a rise of 0.0005, so the check runs
        // and 0.0025 is stored.
        if (molFennerelDian < 0.001f || labShiGuan.chemContainer.yp_mol[indexO2] - molFennerelDian > 0.0004f)
        {
            if (isHaveO2)
            {
                isUnderWater = false;
            }
            else
            {
                Vector3 titlePoint = gmeJiaoTouDiGuan.transform.position;
                // The tube's cut plane is turned into world space so its height can be compared
                // with the dropper tip's world y; a tip above it counts as out of the water.
                Vector3 cutPlanePoint = labShiGuan.gmeObj.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition);
                if (titlePoint.y > cutPlanePoint.y)
                {
                    isUnderWater = false;
                }
                else
                {
                    isUnderWater = true;
                }
            }
            molFennerelDian = labShiGuan.chemContainer.yp_mol[indexO2];
        }

        // Under water, the color follows the absolute timer. It is white below 600 and blends
        // toward teal from 600 to 720. From 720 on, t=(timer-600)/120 is at least 1, so the end
        // color shows. After 1200 the color is left as it was. nowTime marks the last underwater
        // moment.
        if (isUnderWater)
        {
            if (timer < 600)
            {
                nowColor = Color.white;
                ChangeColor(psFennerelDian, Color.white);
            }
            else if (timer < 720)
            {
                nowColor = Color.Lerp(Color.white, (new Color(0, 128f / 255f, 128f / 255f)), (timer - 600) / 120);
                ChangeColor(psFennerelDian, nowColor);
            }
            else if (timer < 1200)
            {
                nowColor = Color.Lerp((new Color(0, 128f / 255f, 128f / 255f)), (new Color(56f / 255f, 1f / 255f, 0)), (timer - 600) / 120);
                ChangeColor(psFennerelDian, nowColor);
            }
            nowTime = timer;
            return;
        }

        // Out of the water, the branch is picked by nowTime. If the tube was never under water,
        // nowTime is 0, so the first branch runs, timed from scene start.
        if (nowTime < 600)
        {
            if (timer - nowTime < 10)
            {
                ChangeColor(psFennerelDian, Color.white);
            }
            else if (timer - nowTime < 40)
            {
                //渐变为（舒服的墨绿）
                Color fadeColor = Color.Lerp(Color.white, (new Color(41f / 255f, 58f / 255f, 54f / 255f)), (timer - nowTime - 10) / 30);
                ChangeColor(psFennerelDian, fadeColor);
            }
            else if (timer - nowTime < 180)
            {
                // In this range elapsed is below 180, so t is negative and Color.Lerp clamps it to
                // 0, showing the dark green start color.
                Color dd = Color.Lerp((new Color(41f / 255f, 58f / 255f, 54f / 255f)), (new Color(56f / 255f, 1f / 255f, 0)), (timer - nowTime - 180) / 60);
                ChangeColor(psFennerelDian, dd);
            }
        }
        else if (nowTime < 720)
        {
            if (timer - nowTime < 30)
            {
                // Blends over 30 seconds from the last underwater color rather than from white.
                Color gg = Color.Lerp(nowColor, (new Color(41f / 255f, 58f / 255f, 54f / 255f)), (timer - nowTime) / 30);
                ChangeColor(psFennerelDian, gg);
            }
            else if (timer - nowTime < 180)
            {
                Color rr = Color.Lerp((new Color(41f / 255f, 58f / 255f, 54f / 255f)), (new Color(56f / 255f, 1f / 255f, 0)), (timer - nowTime - 180) / 60);
                ChangeColor(psFennerelDian, rr);
            }
        }
        else if (nowTime < 1200)
        {
            if (timer - nowTime < 180)
            {
                // Once elapsed reaches 180, no branch matches and the particles keep their last
                // color.
                Color mm = Color.Lerp(nowColor, (new Color(56f / 255f, 1f / 255f, 0)), (timer - nowTime - 180) / 60);
                ChangeColor(psFennerelDian, mm);
            }
        }
    }

    private void ChangeColor(ParticleSystem psFennerelDian, Color color)
    {
        // A stopped system is left alone, so its color changes only while it plays.
        if (!psFennerelDian.isPlaying)
        {
            return;
        }

        ParticleSystem.Particle[] particles;

        // The buffer is sized to the current count; GetParticles returns how many were copied, and
        // only that many are written back by SetParticles.
        particles = new ParticleSystem.Particle[psFennerelDian.particleCount];

        int particleAlive = psFennerelDian.GetParticles(particles);
        for (int i = 0; i < particleAlive; i++)
        {
            //修改粒子颜色
            particles[i].startColor = color;
        }
        //还原粒子，将修改后的粒子传回去
        psFennerelDian.SetParticles(particles, particleAlive);
    }


    private void CheckJiaoTouDiGuan()
    {
        // The container is looked up only when dropper liquid rises; a drop or no change keeps the
        // previous parentLab.
        if (labJiaoTouDiGuan.labRongQi.liquidV > lastV_DiGuan)
        {
            parentLab = LabRongQi.WorldPositionInWitchRongQi(gmeJiaoTouDiGuan.transform.position, out fWaterDistance);
        }

        // The stored volume follows any change, so the next rise is measured from the newest
        // value.
        if (labJiaoTouDiGuan.labRongQi.liquidV != lastV_DiGuan)
        {
            lastV_DiGuan = labJiaoTouDiGuan.labRongQi.liquidV;
        }
    }

    /// <summary>
    /// Restarts the experiment. It unloads unused assets, clears links, and re-initialises Lab3D
    /// before reloading the scene named in Start, so every field here is rebuilt from scratch.
    /// </summary>
    public void CXSY()
    {
        Resources.UnloadUnusedAssets();
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    #endregion
}
