/*
 * Drives one chemistry scene: it places reagents in the lab containers, then watches the
 * evaporating dish each frame and plays its stirring, colour and particle effects. Start links
 * each scene GameObject to its LabObjectChem and fills the bottles, and it must run before Update,
 * LateUpdate and CheckShaoBei use those references. Update looks up reagent indices until they are
 * found, starts or stops stirring and the particle system, and shows the tip messages in order.
 * LateUpdate shifts the liquid colour by the stirring time or by how full the particle system is.
 * PSXiuZheng then keeps live particles inside the vessel's tilted liquid surface and walls.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_072_S : MonoBehaviour
{
    public GameObject gmeShiJiPing;

    public GameObject gmeShiJiPing2;

    public GameObject gmeShiJiPing3;

    public GameObject gmeShiJiPing4;

    public GameObject gmeZhengFaMin;

    public GameObject gmeShaoBei;

    public GameObject gmeShaoBei2;

    public GameObject gmeShaBu;

    public GameObject gmeShuiCao;

    private LabObjectChem labShiJiPing;

    private LabObjectChem labShiJiPing2;

    private LabObjectChem labShiJiPing3;

    private LabObjectChem labShiJiPing4;

    private LabObjectChem labZhengFaMin;

    private LabObjectChem labShaoBei;

    private LabObjectChem labShaoBei2;

    private LabObjectChem labShaBu;

    /// <summary>
    /// Stirring-rod child of the evaporating dish; while it is active, stirring time builds up.
    /// </summary>
    private GameObject gmeBoLiBangJiaoBan;

    public GameObject gmeBoLiBang;

    /// <summary>
    /// Tip-message stage: 0 and 1 wait on stirring time, 2 waits for NaCl, and 3 ends the sequence.
    /// </summary>
    private int state;

    /// <summary>
    /// Reagent indices in the evaporating dish's container; -1 means not found yet, so Update asks
    /// again every frame.
    /// </summary>
    private int index_NaOH = -1;

    private int index_ZWY = -1;

    private int index_YC = -1;

    private int index_NaCl = -1;

    private int index_C3H8O3 = -1;

    private int index_ZZFZYT = -1;

    private Material liquid_ZFM;

    private CanBeFired_S canBeFired_S;

    /// <summary>
    /// Seconds spent stirring; LateUpdate adds to it only while the stirring rod is shown.
    /// </summary>
    private float heartTimer;

    private float coldTimer;

    /// <summary>
    /// Liquid colour when stirring began. It starts as the default all-zero colour, so its alpha of
    /// 0 tells LateUpdate to capture the colour.
    /// </summary>
    private Color startColor;

    private Color endColor;

    private ParticleSystem psFeiZao;

    /// <summary>
    /// Cached main module of psFeiZao. Assigning maxParticles through it changes the live particle
    /// system.
    /// </summary>
    private ParticleSystem.MainModule mainPS;

    private int index_ZZFZYT_2 = -1;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        Lab3D.environmentQiTi = "二氧化碳";
    }

    /// <summary>
    /// Sets up the camera and scene names, then finds the lab objects and fills them before any
    /// frame logic reads them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.11f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("mainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_zenvano_cplefsh";
        Lab3D.currentSceneTitleName = "铬酸铅高温分解";
        Lab3D.currentSceneNotesName = "铬酸铅分解";
        Lab3D.titleNamePY = "chm_zenvano_cplefsh";

        // The check for gmeShiJiPing stands apart from the else-if chain below, so that item is
        // also tested against the later branches.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = item as LabObjectChem;
                labShiJiPing.chemContainer.AddYP_By_ml("SiO2", 50f);
                labShiJiPing.labRongQi.speedXiShuQD = 1f;
            }

            if (item.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = item as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("SiO2", 50f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1f;
            }
            else if (item.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = item as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_g("NaOH", 15f);
                labShiJiPing3.chemContainer.AddYP_By_ml("SiO2", 35f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1f;
            }
            else if (item.gmeObj == gmeShiJiPing4)
            {
                labShiJiPing4 = item as LabObjectChem;
                labShiJiPing4.chemContainer.AddYP_By_g("NaCl", 12.72f);
                labShiJiPing4.chemContainer.AddYP_By_ml("SiO2", 40f);
                labShiJiPing4.labRongQi.speedXiShuQD = 5f;
            }
            else if (item.gmeObj == gmeZhengFaMin)
            {
                labZhengFaMin = item as LabObjectChem;
                // The dish's liquid material, particle system, heating component and stirring rod
                // are all looked up by child name inside gmeZhengFaMin.
                liquid_ZFM = Lab3D.GetChildGameObjectByName(gmeZhengFaMin, "正发泡_液1").GetComponent<MeshRenderer>().material;
                psFeiZao = Lab3D.GetChildGameObjectByName(gmeZhengFaMin, "喷雾000").GetComponent<ParticleSystem>();
                mainPS = psFeiZao.main;
                canBeFired_S = gmeZhengFaMin.GetComponentInChildren<CanBeFired_S>();
                gmeBoLiBangJiaoBan = Lab3D.GetChildGameObjectByName(gmeZhengFaMin, "玻璃棒样式2");
            }
            else if (item.gmeObj == gmeShaoBei)
            {
                labShaoBei = item as LabObjectChem;
                labShaoBei.chemContainer.AddYP_By_ml("SiO2", 40f);
                labShaoBei.labRongQi.speedXiShuQD = 5f;
            }
            else if (item.gmeObj == gmeShaoBei2)
            {
                labShaoBei2 = item as LabObjectChem;
                labShaoBei2.isMenuEnable = false;
            }
            else if (item.gmeObj == gmeShaBu)
            {
                labShaBu = item as LabObjectChem;
                labShaBu.isMenuEnable = false;
            }
        }

        Lab3D.mouseState = 0;
        _MessageTiShi_S._instance.ShowMessage("实验提示", "可倾倒两种原料也可用试剂瓶直接向烧杯中加入适量Na₂Cr₂O₇粉末");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // Colour effects run only once NaOH, Cr2O3 and SiO2 are all in the dish.
        if (index_NaOH != -1 && index_YC != -1 && index_ZWY != -1)
        {
            // Stirring colour applies while no NaCl is present and the Cr2O3 volume is under 10.
            if (index_NaCl == -1 && labZhengFaMin.chemContainer.yp_tiji[labZhengFaMin.chemContainer.GetYPIndex("Cr2O3")] < 10f)
            {
                if (gmeBoLiBangJiaoBan.activeSelf)
                {
                    heartTimer += Time.deltaTime;
                }

                if (startColor.a <= 0f)
                {
                    startColor = liquid_ZFM.color;
                }

                // The colour reaches the target after 15 seconds of stirring. For example, at
                // heartTimer 7.5 it is halfway, and Lerp holds it at the target past 15.
                liquid_ZFM.color = Color.Lerp(startColor, new Color(0.8235294f, 0.69803923f, 0.16862746f, 0.7058824f), heartTimer / 15f);
                endColor = liquid_ZFM.color;
            }
            else if (mainPS.maxParticles > 0)
            {
                Color color = liquid_ZFM.color;
                // Alpha fades from 0.706 toward 0.196 as the particle count nears maxParticles.
                // For example, 50 of 100 particles gives about 0.45.
                liquid_ZFM.color = Color.Lerp(new Color(color.r, color.g, color.b, 0.7058824f), new Color(color.r, color.g, color.b, 0.19607843f), (float)psFeiZao.particleCount / mainPS.maxParticles);
            }
        }

        if (psFeiZao.isPlaying)
        {
            // Particles are clamped first, then the emitter moves to the liquid surface height.
            PSXiuZheng(psFeiZao, labZhengFaMin, psFeiZao.gameObject.transform.localPosition);
            psFeiZao.transform.localPosition = new Vector3(0f, labZhengFaMin.labRongQi.cutPlanePosition.y, 0f);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // Caps the dish temperature at 101 degrees.
        if (labZhengFaMin.chemContainer.wendu > 101f)
        {
            labZhengFaMin.chemContainer.wendu = 101f;
        }

        CheckZFMPos();
        CheckShaoBei();
        // Each lookup repeats until the reagent shows up in the dish.
        if (index_NaOH == -1)
        {
            index_NaOH = labZhengFaMin.chemContainer.GetYPIndex("NaOH");
        }

        if (index_YC == -1)
        {
            index_YC = labZhengFaMin.chemContainer.GetYPIndex("Cr2O3");
        }

        if (index_ZWY == -1)
        {
            index_ZWY = labZhengFaMin.chemContainer.GetYPIndex("SiO2");
        }

        if (index_NaCl == -1)
        {
            index_NaCl = labZhengFaMin.chemContainer.GetYPIndex("NaCl");
        }

        if (index_ZZFZYT == -1)
        {
            index_ZZFZYT = labZhengFaMin.chemContainer.GetYPIndex("Na2CrO4");
        }

        if (index_NaOH != -1 && index_YC != -1 && index_ZWY != -1)
        {
            if (index_NaCl == -1)
            {
                // Stirring starts once the mixture is above 20 degrees and the rod is not already
                // shown. It records the current colour so the Lerp in LateUpdate starts from it.
                if (labZhengFaMin.chemContainer.wendu > 20f && index_C3H8O3 == -1 && !gmeBoLiBangJiaoBan.activeSelf)
                {
                    startColor = liquid_ZFM.color;
                    gmeBoLiBangJiaoBan.SetActive(true);
                    // Hides the loose glass rod by moving it 100 units on each axis while the
                    // stirring rod is shown.
                    gmeBoLiBang.transform.position += new Vector3(100f, 100f, 100f);
                }

                // After 15 seconds of stirring, it hides the stirring rod and puts the loose rod
                // back at y 0.002, z 0.
                if (heartTimer > 15f && gmeBoLiBangJiaoBan.activeSelf)
                {
                    gmeBoLiBangJiaoBan.SetActive(false);
                    gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x - 100f, 0.002f, 0f);
                }
            }
            else if (index_ZZFZYT != -1 && labZhengFaMin.labRongQi.liquidV > 20f && psFeiZao.particleCount < (int)(labZhengFaMin.chemContainer.yp_mol[index_ZZFZYT] * 100000f))
            {
                // With NaCl present, stirring and particles go on while Na2CrO4 is present, the
                // liquid volume is over 20 and the particle count is under moles×100000. For
                // example, 0.002 mol allows up to 200 particles.
                if (!gmeBoLiBangJiaoBan.activeSelf)
                {
                    startColor = liquid_ZFM.color;
                    gmeBoLiBangJiaoBan.SetActive(true);
                    gmeBoLiBang.transform.position += new Vector3(100f, 100f, 100f);
                }

                if (!psFeiZao.isPlaying)
                {
                    psFeiZao.Play();
                }
            }
            else if (gmeBoLiBangJiaoBan.activeSelf)
            {
                gmeBoLiBangJiaoBan.SetActive(false);
                gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x - 100f, 0.002f, 0f);
            }
        }

        // Each tip is shown once, because each one moves state forward.
        if (state == 0)
        {
            if (heartTimer > 5f)
            {
                _MessageTiShi_S._instance.ShowMessage("实验提示", "锌灰中少量的锌会与氢氧化钠溶液生成可溶于水的Na₂ZnO₂");
                state = 1;
            }
        }
        else if (state == 1)
        {
            if (heartTimer > 15f)
            {
                _MessageTiShi_S._instance.ShowMessage("实验提示", "锌灰中过量的金属zn会被反应空气中的氧气氧化为ZnO被去除");
                state = 2;
            }
        }
        else if (state == 2 && index_NaCl != -1)
        {
            _MessageTiShi_S._instance.ShowMessage("实验提示", "锌灰界面是白色絮状物");
            state = 3;
        }
    }

    /// <summary>
    /// Clears linked objects and lab state, then reloads the current scene to restart.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CheckZFMPos()
    {
        Vector3 position = gmeZhengFaMin.transform.position;
        // The dish counts as in the water trough when it is less than 0.03 above the trough (or
        // anywhere below it) and within 0.025 sideways. It then cools ten times faster.
        if (position.y - gmeShuiCao.transform.position.y < 0.03f && Mathf.Abs(position.x - gmeShuiCao.transform.position.x) < 0.025f)
        {
            canBeFired_S.ColdSpeed = 10f;
        }
        else
        {
            canBeFired_S.ColdSpeed = 1f;
        }
    }

    /// <summary>
    /// Clamps every live particle of ps into the liquid body of labObj. Height is the particle's z
    /// plus the emitter's local y, and radial position comes from x and y.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PSXiuZheng(ParticleSystem ps, LabObjectChem labObj, Vector3 localPosition)
    {
        if (ps == null)
        {
            return;
        }

        // The particle limit follows the amount of Na2CrO4, the same moles×100000 used in Update.
        mainPS.maxParticles = (int)(labZhengFaMin.chemContainer.yp_mol[index_ZZFZYT] * 100000f);
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int particlesNum = ps.GetParticles(particles);
        float tiltRad = 0f;
        // Uses the forced tilt angle when one is set, and otherwise the last pouring angle.
        if (labObj.labRongQi.isForceDeg)
        {
            tiltRad = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        }
        else
        {
            tiltRad = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }

        for (int j = 0; j < particlesNum; j++)
        {
            float height = particles[j].position.z + localPosition.y;
            float x = particles[j].position.x + localPosition.x;
            float maxDistance = 0f;
            float size = particles[j].GetCurrentSize(ps);
            // Particles taller than the liquid depth shrink by 20% each frame until they fit.
            if (size > labObj.labRongQi.liquidHeight)
            {
                particles[j].startSize *= 0.8f;
            }

            // Particles with an index past the limit are killed at once.
            if (j > mainPS.maxParticles)
            {
                particles[j].remainingLifetime = 0f;
            }

            // Lifetime falls into (0.8, 1.2] and is reset to 1 each frame. So as long as a frame
            // takes less than 0.2 s, a particle never expires by age.
            if (particles[j].remainingLifetime <= 1.2f && particles[j].remainingLifetime > 0.8f)
            {
                particles[j].remainingLifetime = 1f;
            }

            // Projects the particle's top onto the normal (sin, cos) of the tilted surface. If it
            // sits above the cut plane, it is pushed back along that normal by the overshoot. At
            // zero tilt this sets height to cutPlane.y minus half the size.
            if (x * Mathf.Sin(tiltRad) + height * Mathf.Cos(tiltRad) + size / 2f > labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(tiltRad) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(tiltRad))
            {
                float overshoot = x * Mathf.Sin(tiltRad) + height * Mathf.Cos(tiltRad) + size / 2f - (labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(tiltRad) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(tiltRad));
                height -= overshoot * Mathf.Cos(tiltRad);
                x -= overshoot * Mathf.Sin(tiltRad);
                particles[j].position = new Vector3(x - localPosition.x, particles[j].position.y, height - localPosition.y);
            }

            // HRStep[0,0] is the lowest height, so no particle's bottom goes below the vessel
            // floor.
            if (height - size / 2f < labObj.labRongQi.HRStep[0, 0])
            {
                height = labObj.labRongQi.HRStep[0, 0] + size / 2f;
                particles[j].position = new Vector3(particles[j].position.x, particles[j].position.y, height - localPosition.y);
            }

            float distanceSq = x * x + particles[j].position.y * particles[j].position.y;
            float angle = Math3D.XYToRad(x, particles[j].position.y);
            // HRStep rows are (height, radius) pairs. The band holding the height gives a linearly
            // interpolated radius. For example, rows (0, 0.02) and (0.04, 0.03) at height 0.01
            // give 0.0225.
            for (int k = 0; k < labObj.labRongQi.HRCount - 1; k++)
            {
                if (height >= labObj.labRongQi.HRStep[k, 0] && height < labObj.labRongQi.HRStep[k + 1, 0])
                {
                    float radius = labObj.labRongQi.HRStep[k, 1] + (1f - (labObj.labRongQi.HRStep[k + 1, 0] - height) / (labObj.labRongQi.HRStep[k + 1, 0] - labObj.labRongQi.HRStep[k, 0])) * (labObj.labRongQi.HRStep[k + 1, 1] - labObj.labRongQi.HRStep[k, 1]);
                    // A particle wider than 95% of the wall radius is reset to 20% of that radius.
                    if (size > radius * 0.95f)
                    {
                        particles[j].startSize = radius * 0.2f;
                    }

                    maxDistance = radius - size;
                    // Compares squared distances so no square root is needed. A particle outside
                    // radius maxDistance is moved back onto that circle at the same angle.
                    if (distanceSq > maxDistance * maxDistance)
                    {
                        particles[j].position = new Vector3(maxDistance * Mathf.Cos(angle) - localPosition.x, maxDistance * Mathf.Sin(angle), particles[j].position.z);
                    }

                    // Only the first matching band is used. Heights outside every band skip the
                    // wall clamp.
                    break;
                }
            }
        }

        // Writes the changed particles back; without this call none of the clamping takes effect.
        ps.SetParticles(particles, particlesNum);
    }

    /// <summary>
    /// Keeps the gauze's solid volume in step with the Na2CrO4 volume in the second beaker.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CheckShaoBei()
    {
        // On the frame the index is first found, no transfer happens because of the else.
        if (index_ZZFZYT_2 == -1)
        {
            index_ZZFZYT_2 = labShaoBei2.chemContainer.GetYPIndex("Na2CrO4");
        }
        else if (labShaBu.labRongQi.solidV < labShaoBei2.chemContainer.yp_tiji[index_ZZFZYT_2])
        {
            // Adds only the shortfall as Na2Cr2O7. For example, beaker volume 3 and gauze solid 1
            // adds 2.
            labShaBu.chemContainer.AddYP("Na2Cr2O7", labShaoBei2.chemContainer.yp_tiji[index_ZZFZYT_2] - labShaBu.labRongQi.solidV);
        }
    }
}
