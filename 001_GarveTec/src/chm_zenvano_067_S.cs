/*
 * Builds a chemistry lab scene. Start sets the camera and scene titles, matches each entry in
 * Lab3D.labObjs against the inspector GameObjects, and fills the matched containers with their
 * starting substances. LateUpdate then runs JingShui for the three tubes at a throttled rate. Each
 * tube passes its own slot of isZhenDang and timers, so the tubes advance independently. JingShui
 * changes the NaCl amounts and drives the messages and particle colours according to which other
 * substances are in the tube. CXSY resets Lab3D and reloads the scene under the name that Start
 * composed.
 */
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;
using UnityEngine;

public class chm_zenvano_067_S : MonoBehaviour
{
    public GameObject gmeShiGuan_1;
    public GameObject gmeShiGuan_2;
    public GameObject gmeShiGuan_3;
    public GameObject gmeGuangKouPing;
    public GameObject gmeGuangKouPing2;
    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;

    private LabObjectChem labShiGuan_1;//试管
    private LabObjectChem labShiGuan_2;//试管
    private LabObjectChem labShiGuan_3;//试管
    private LabObjectChem labGuangKouPing;//广口瓶
    private LabObjectChem labGuangKouPing2;//广口瓶
    private LabObjectChem labShiJiPing;//试剂瓶
    private LabObjectChem labShiJiPingDiGuan;//试剂瓶滴管
    /// <summary>
    /// Shared by all three tubes: 0 becomes 1 when the message without H2SO4 is shown, and 1
    /// becomes 2 when the H2SO4 message is shown. Each message therefore appears once, and the
    /// second only after the first.
    /// </summary>
    int state;
    /// <summary>
    /// time_ZhenDang collects frame time until the next JingShui pass.
    /// </summary>
    float time_ZhenDang = 0, preTime_ZhenDang = 0;

    /// <summary>
    /// Per-tube progress written through ref: 0 means not started, 1 means just activated, 2 means
    /// running and drawing particle effects.
    /// </summary>
    int[] isZhenDang = new int[3];
    /// <summary>
    /// Per-tube elapsed time, used as the colour blend factor and for the 3-second velocity switch.
    /// </summary>
    float[] timers = new float[3];
    #region 场景基础脚本
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        // Awake runs before any Start, so this value is in place before scene setup reads Lab3D.
        Lab3D.environmentQiTi = " ";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // 80/255f is about 0.314 on each channel, a mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.24f, -0.64f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.2f, 0);
        Lab3D.currentSceneNotesName = "教学场景1/6化学实验（必修1）/实验1：探究电解质在水溶液中的行为/知识卡片";
        Lab3D.currentSceneTitleName = "电解质和非电解质的特征";
        Lab3D.titleNamePY = "教学场景1/6电解质和非电解质的特征";
        // Objects are matched by GameObject reference. A field whose object is never found leaves
        // its lab reference null, and unmatched objects are left unchanged.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShiGuan_1)
            {
                // All iCount menu entries of each tube are set to state -1.
                for (int j = 0; j < obj.labMenu.iCount; j++)
                {
                    obj.labMenu.iMenuState[j] = -1;
                }
                labShiGuan_1 = obj as LabObjectChem;
                labShiGuan_1.chemContainer.AddYP("H2O", 1.2f);
                labShiGuan_1.chemContainer.AddYP("NaCl", 0.03f);
                // With rongJieSpeed at 0 the NaCl does not dissolve yet. JingShui raises the speed
                // to 1 once the tube becomes active.
                labShiGuan_1.chemContainer.isDissolving = true;
                labShiGuan_1.chemContainer.rongJieSpeed = 0;
            }
            else if (obj.gmeObj == gmeShiGuan_2)
            {
                for (int j = 0; j < obj.labMenu.iCount; j++)
                {
                    obj.labMenu.iMenuState[j] = -1;
                }
                labShiGuan_2 = obj as LabObjectChem;
                labShiGuan_2.chemContainer.AddYP("H2O", 1.2f);
                labShiGuan_2.chemContainer.AddYP("NaCl", 0.03f);
                labShiGuan_2.chemContainer.isDissolving = true;
                labShiGuan_2.chemContainer.rongJieSpeed = 0;
            }
            else if (obj.gmeObj == gmeShiGuan_3)
            {
                for (int j = 0; j < obj.labMenu.iCount; j++)
                {
                    obj.labMenu.iMenuState[j] = -1;
                }
                labShiGuan_3 = obj as LabObjectChem;
                labShiGuan_3.chemContainer.AddYP("H2O", 1.2f);
                labShiGuan_3.chemContainer.AddYP("NaCl", 0.03f);
                labShiGuan_3.chemContainer.isDissolving = true;
                labShiGuan_3.chemContainer.rongJieSpeed = 0;
            }
            else if (obj.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = obj as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP("NaOH", 0.3f);
                // The two jars keep their contents but have their menu disabled.
                labGuangKouPing.isMenuEnable = false;
            }
            else if (obj.gmeObj == gmeGuangKouPing2)
            {
                labGuangKouPing2 = obj as LabObjectChem;
                labGuangKouPing2.chemContainer.AddYP("HCL", 0.2f);
                labGuangKouPing2.isMenuEnable = false;
            }
            else if (obj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = obj as LabObjectChem;
                // Water is given in millilitres, while H2SO4 goes through AddYP like the other
                // substances.
                labShiJiPing.chemContainer.AddYP_By_ml("H2O", 50f);
                labShiJiPing.chemContainer.AddYP("H2SO4", 5e-05f);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = obj as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("H2O", 2f);
                labShiJiPingDiGuan.chemContainer.AddYP("H2SO4", 2e-06f);
            }
        }
        _MessageTiShi_S._instance.ShowMessage("场景已加载完毕", "请打开知识卡片页面浏览相关知识");
        Lab3D.mouseState = 0;
        // GameObject.Find searches by name, so the camera must carry exactly this name.
        Lab3D.labScene.initCamrea(GameObject.Find("主摄像机").GetComponent<Camera>(), 1);
        // CXSY reloads the scene by this composed name.
        Lab3D.currentSceneName = Lab3D.currentSceneNotesName + "/" + Lab3D.currentSceneTitleName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        time_ZhenDang += Time.deltaTime;
        // At 60 fps (about 0.0167 s per frame), this passes roughly every seventh frame. Inside
        // JingShui, Time.deltaTime is still the last frame's step, not the accumulated 0.1 s.
        if (time_ZhenDang > 0.1f)
        {
            time_ZhenDang = 0;
            JingShui(labShiGuan_1, ref isZhenDang[0], ref timers[0]);
            JingShui(labShiGuan_2, ref isZhenDang[1], ref timers[1]);
            JingShui(labShiGuan_3, ref isZhenDang[2], ref timers[2]);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void JingShui(LabObjectChem labObj, ref int zhenDang, ref float timer)
    {
        int ypIndex_NaCl;
        GameObject g1;
        int ypIndex_NaOH;
        int ypIndex_HCL;
        ParticleSystem ps;
        int ypIndex_Cl;
        int ypIndex_OH;
        ParticleSystem.VelocityOverLifetimeModule vol, vol_temp;

        ypIndex_NaCl = labObj.chemContainer.GetYPIndex("NaCl");
        // A tube without NaCl is skipped entirely.
        if (ypIndex_NaCl == -1)
        {
            return;
        }
        g1 = Lab3D.GetChildGameObjectByName(labObj.gmeObj, "z_jingshui");
        // This starts a tube only once, on the first pass where solidV is above 0, because
        // zhenDang is nonzero after that.
        if (labObj.labRongQi.solidV > 0 && zhenDang == 0)
        {
            g1.SetActive(true);
            zhenDang = 1;
        }
        if (g1.activeSelf)
        {
            labObj.labRongQi.isJiaoBan = true;
            labObj.chemContainer.rongJieSpeed = 1.0f;
            zhenDang = 2;
            // Each pass adds deltaTime × 0.01 to the NaCl entry. At 60 fps that is about 0.000167
            // per pass.
            labObj.chemContainer.chendian_mol_add[ypIndex_NaCl] += Time.deltaTime * 0.01f;
            ypIndex_NaOH = labObj.chemContainer.GetYPIndex("NaOH");
            // NaCl falls ten times faster with H2SO4 present (0.01 × deltaTime) than without it
            // (0.001 × deltaTime).
            if (ypIndex_NaOH != -1 && labObj.chemContainer.yp_mol[ypIndex_NaCl] > 0)
            {
                if (labObj.chemContainer.GetYPIndex("H2SO4") != -1)
                {
                    labObj.chemContainer.yp_mol[ypIndex_NaCl] -= Time.deltaTime * 0.01f;
                    // The H2SO4 message appears only after state has already reached 1 through the
                    // other branch.
                    if (state == 1)
                    {
                        _MessageTiShi_S._instance.ShowMessage("显微镜视角下的氯化钠和水的反应", "二者在连接处解离，之后是实际意义解离，之后产生氯化钠和水分子结合。OH离子的氧会与氢产生氢键，Cl离子的一端也会产生氢键。");
                        state = 2;
                    }
                }
                else
                {
                    labObj.chemContainer.yp_mol[ypIndex_NaCl] -= Time.deltaTime * 0.001f;
                    if (state == 0)
                    {
                        _MessageTiShi_S._instance.ShowMessage("二分思考", "金属晶体导电的原因是什么，而氯化钠在固体状态不导电，熔融态却导电，试分析原因，填写实验报告单，写出现象和结论。");
                        state = 1;
                    }
                }
            }
            ypIndex_HCL = labObj.chemContainer.GetYPIndex("HCL");
            // HCL takes a further separate decrement. A tube holding NaOH, H2SO4 and HCL loses
            // 0.02 × deltaTime in this block.
            if (ypIndex_HCL != -1 && labObj.chemContainer.yp_mol[ypIndex_NaCl] > 0)
            {
                labObj.chemContainer.yp_mol[ypIndex_NaCl] -= Time.deltaTime * 0.01f;
            }
            timer += Time.deltaTime;
        }
        // Only running tubes reach the particle and colour logic below.
        if (zhenDang != 2)
        {
            return;
        }
        ps = Lab3D.GetChildGameObjectByName(labObj.gmeObj, "jsParticle").GetComponent<ParticleSystem>();
        // timer is advanced here as well as above. While z_jingshui is active, timer therefore
        // grows by twice the frame delta per pass.
        timer += Time.deltaTime;
        ypIndex_NaOH = labObj.chemContainer.GetYPIndex("NaOH");
        if (ypIndex_NaOH != -1 && labObj.chemContainer.yp_mol[ypIndex_NaCl] > 0)
        {
            if (labObj.chemContainer.GetYPIndex("H2SO4") == -1)
            {
                // Without H2SO4, NaCl is only reduced while it stays above 0.01 mol.
                if (labObj.chemContainer.yp_mol[ypIndex_NaCl] > 0.01f)
                {
                    labObj.chemContainer.yp_mol[ypIndex_NaCl] -= Time.deltaTime * 0.001f;
                }
                ChangeFennerelDianColor(ps, timer);
                // Color.Lerp clamps its factor to 0..1, so the tint reaches the end colour when
                // timer hits 2.5.
                ps.GetComponent<Renderer>().material.SetColor("_TintColor", Color.Lerp(new Color(76 / 255f, 82 / 255f, 58 / 255f, 40 / 255f), new Color(179 / 255f, 141 / 255f, 43 / 255f, 40 / 255f), timer / 2.5f));
            }
            else
            {
                labObj.chemContainer.yp_mol[ypIndex_NaCl] -= Time.deltaTime * 0.01f;
                ChangeFennerelDianColor(ps, timer);
                // (timer − 1) / 2 holds the start colour until timer reaches 1 and reaches the end
                // colour at timer 3.
                ps.GetComponent<Renderer>().material.SetColor("_TintColor", Color.Lerp(new Color(76 / 255f, 82 / 255f, 58 / 255f, 48 / 255f), new Color(150 / 255f, 75 / 255f, 0 / 255f, 40 / 255f), (timer - 1) / 2));
            }
        }
        ypIndex_HCL = labObj.chemContainer.GetYPIndex("HCL");
        if (ypIndex_HCL != -1 && labObj.chemContainer.yp_mol[ypIndex_NaCl] > 0)
        {
            labObj.chemContainer.yp_mol[ypIndex_NaCl] -= Time.deltaTime * 0.01f;
            ChangeFennerelDianColor(ps, timer);
            ps.GetComponent<Renderer>().material.SetColor("_TintColor", Color.Lerp(new Color(76 / 255f, 82 / 255f, 58 / 255f, 48 / 255f), new Color(100 / 255f, 50 / 255f, 50 / 255f, 40 / 255f), timer / 2.5f));
        }
        // The Cl and OH amounts are forced to zero on every pass, so they never build up in the
        // tube.
        ypIndex_Cl = labObj.chemContainer.GetYPIndex("Cl");
        if (ypIndex_Cl != -1)
        {
            labObj.chemContainer.yp_mol[ypIndex_Cl] = 0;
        }
        ypIndex_OH = labObj.chemContainer.GetYPIndex("OH");
        if (ypIndex_OH != -1)
        {
            labObj.chemContainer.yp_mol[ypIndex_OH] = 0;
        }
        if (timer > 3)
        {
            // The velocity module is a struct view. Setting enabled on the copy still writes
            // through to the particle system.
            vol = ps.velocityOverLifetime;
            if (!vol.enabled)
            {
                vol_temp = ps.velocityOverLifetime;
                vol_temp.enabled = true;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ChangeFennerelDianColor(ParticleSystem ps, float liveTime)
    {
        ParticleSystem.Particle[] ps_particles;
        int count;
        // Particles are only rewritten while the system is playing.
        if (ps.isPlaying)
        {
            // The array is sized to the live count, and GetParticles returns how many were copied
            // into it.
            ps_particles = new ParticleSystem.Particle[ps.particleCount];
            count = ps.GetParticles(ps_particles);
            for (int i = 0; i < count; i++)
            {
                // Every copied particle gets start size 0.001 before the array is written back.
                ps_particles[i].startSize = 0.001f;
            }
            ps.SetParticles(ps_particles, count);
        }
    }
    #endregion

    #region 场景简单交互类
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // Links are removed and Lab3D is re-initialised before the scene is loaded again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    #endregion
}
