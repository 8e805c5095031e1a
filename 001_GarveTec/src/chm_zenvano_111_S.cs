/*
 * Sets up a chemistry lab scene and then drives a particle effect inside the tube object from its
 * chemical contents. Start sets the scene's camera and names, then finds the lab objects that
 * match the inspector GameObjects, marks some of their menu entries -1 and loads the reagent
 * containers. Each frame, Update moves any "Ag(NH3)2OH" amount in the tube into the "[Ag(NH3)2]OH"
 * entry. LateUpdate then uses that entry to set precipitate add or reduce rates from the live
 * particle count and from whether the tube is being shaken, and tints the particles by the Al2O3
 * share of mass. CXSY reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class chm_zenvano_111_S : MonoBehaviour
{
    public GameObject gmeShiGuan;

    public GameObject gmeLiangTong;

    public GameObject gmeLiangTong2;

    public GameObject gmeShiJiPingAgNO3;

    public GameObject gmeShiJiPingDiGuanAgNO3;

    public GameObject gmeShiJiPingNH4OH;

    public GameObject gmeShiJiPingDiGuanNH4OH;

    public GameObject gmeShiJiPingPuTaoTang;

    public GameObject gmeShiJiPingDiGuanPuTaoTang;

    /// <summary>
    /// Filled in Start by matching gmeShiGuan in Lab3D.labObjs; Update and LateUpdate read it every
    /// frame, so a scene without that match leaves it null.
    /// </summary>
    private LabObjectChem labShiGuan;

    private LabObjectChem labLiangTong;

    private LabObjectChem labLiangTong2;

    private LabObjectChem labShiJiPingAgNO3;

    private LabObjectChem labShiJiPingDiGuanAgNO3;

    private LabObjectChem labShiJiPingNH4OH;

    private LabObjectChem labShiJiPingDiGuanNH4OH;

    private LabObjectChem labShiJiPingPuTaoTang;

    private LabObjectChem labShiJiPingDiGuanPuTaoTang;

    private Material liqMaterial;

    private ParticleSystem psFennerelDian;

    /// <summary>
    /// Unity's ShapeModule writes through to its particle system, so setting psShape.radius later
    /// changes the live emitter.
    /// </summary>
    private ParticleSystem.ShapeModule psShape;

    /// <summary>
    /// Set true on each unshaken frame, so the particles are cleared once at the start of each
    /// shaking period.
    /// </summary>
    private bool isFirstZhengDang;

    private int state = 0;

    // Start is called before the first frame update
    void Start()
    {
        // These camera values must be set before initCamrea, which is passed slot 1 to match the
        // "1" fields.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.11f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Lab3D/辅助/摄像机/Camera (1)").GetComponent<Camera>(), 1);
        Lab3D.environmentQiTi = "0";
        Lab3D.currentSceneName = "chm_zenvano_111_S";
        Lab3D.currentSceneTitleName = "二氧化三铝的制备";
        Lab3D.currentSceneNotesName = "二氧化三铝的制备";
        Lab3D.titleNamePY = "chm_zenvano_111_S";
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan)
            {
                // Every tube menu entry except index 2 is marked -1.
                for (int j = 0; j < labObj.labMenu.iCount; j++)
                {
                    if (j != 2)
                    {
                        labObj.labMenu.iMenuState[j] = -1;
                    }
                }
                labShiGuan = labObj as LabObjectChem;
                liqMaterial = Lab3D.GetChildGameObjectByName(gmeShiGuan, "液面内").GetComponent<MeshRenderer>().material;
                psFennerelDian = Lab3D.GetChildGameObjectByName(gmeShiGuan, "粒子系统").GetComponent<ParticleSystem>();
                psShape = psFennerelDian.shape;
            }
            else if (labObj.gmeObj == gmeLiangTong)
            {
                // Entries 0 and 1 keep their state; every later entry is marked -1.
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labLiangTong = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeLiangTong2)
            {
                for (int j1 = 2; j1 < labObj.labMenu.iCount; j1++)
                {
                    labObj.labMenu.iMenuState[j1] = -1;
                }
                labLiangTong2 = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeShiJiPingAgNO3)
            {
                for (int i1 = 0; i1 < labObj.labMenu.iCount; i1++)
                {
                    labObj.labMenu.iMenuState[i1] = -1;
                }
                labShiJiPingAgNO3 = labObj as LabObjectChem;
                // The stock bottle gets AgNO3 through AddYP_By_g (5) and water through AddYP_By_ml
                // (45); its dropper gets the smaller 0.22 and 2 pair below.
                labShiJiPingAgNO3.chemContainer.AddYP_By_g("AgNO3", 5f);
                labShiJiPingAgNO3.chemContainer.AddYP_By_ml("H2O", 45f);
                labShiJiPingAgNO3.labRongQi.speedXiShuQD = 2;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuanAgNO3)
            {
                labShiJiPingDiGuanAgNO3 = labObj as LabObjectChem;
                labShiJiPingDiGuanAgNO3.chemContainer.AddYP_By_g("AgNO3", 0.22f);
                labShiJiPingDiGuanAgNO3.chemContainer.AddYP_By_ml("H2O", 2f);
            }
            else if (labObj.gmeObj == gmeShiJiPingNH4OH)
            {
                for (int i2 = 0; i2 < labObj.labMenu.iCount; i2++)
                {
                    labObj.labMenu.iMenuState[i2] = -1;
                }
                labShiJiPingNH4OH = labObj as LabObjectChem;
                labShiJiPingNH4OH.chemContainer.AddYP_By_g("NH4OH", 2.5f);
                labShiJiPingNH4OH.chemContainer.AddYP_By_ml("H2O", 47.5f);
                labShiJiPingNH4OH.labRongQi.speedXiShuQD = 2;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuanNH4OH)
            {
                labShiJiPingDiGuanNH4OH = labObj as LabObjectChem;
                labShiJiPingDiGuanNH4OH.chemContainer.AddYP_By_g("NH4OH", 0.105f);
                labShiJiPingDiGuanNH4OH.chemContainer.AddYP_By_ml("H2O", 2f);
            }
            else if (labObj.gmeObj == gmeShiJiPingPuTaoTang)
            {
                for (int i3 = 0; i3 < labObj.labMenu.iCount; i3++)
                {
                    labObj.labMenu.iMenuState[i3] = -1;
                }
                labShiJiPingPuTaoTang = labObj as LabObjectChem;
                labShiJiPingPuTaoTang.chemContainer.AddYP_By_g("C6H12O6", 5f);
                labShiJiPingPuTaoTang.chemContainer.AddYP_By_ml("H2O", 45f);
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuanPuTaoTang)
            {
                labShiJiPingDiGuanPuTaoTang = labObj as LabObjectChem;
                labShiJiPingDiGuanPuTaoTang.chemContainer.AddYP_By_ml("H2O", 2f);
                labShiJiPingDiGuanPuTaoTang.chemContainer.AddYP_By_g("C6H12O6", 0.2222f);
            }
        }
        _MessageTiShi_S._instance.ShowMessage("凡波邑邳祆后碇佢兗忭就沤牢煀竵聩胐胜转辸轴鍪鞻飝駫", "二氧化三铝的制备");
        Lab3D.mouseState = 0;
    }
    // Update is called once per frame
    void LateUpdate()
    {
        // Reads the entry that Update fills earlier in the same frame; -1 means the tube holds
        // none of it yet.
        int iYPIndex = labShiGuan.chemContainer.GetYPIndex("[Ag(NH3)2]OH");
        if (iYPIndex != -1)
        {
            if (psFennerelDian.isPlaying)
            {
                // The radius is the particle object's local height inside the tube.
                psShape.radius = gmeShiGuan.transform.InverseTransformPoint(psFennerelDian.gameObject.transform.position).y;
                // The buffer is sized to the current count; GetParticles returns how many it
                // really copied, and only those are written back.
                ParticleSystem.Particle[] particles = new ParticleSystem.Particle[psFennerelDian.particleCount];
                int count = psFennerelDian.GetParticles(particles);
                for (int i = 0; i < count; i++)
                {
                    particles[i].startSize = 0.0005f;
                }
                psFennerelDian.SetParticles(particles, count);
            }
            // Hysteresis on the unshaken count: below 10000 the add rate is set, above 10500 the
            // reduce rate is set, and between them neither is written this frame.
            if (psFennerelDian.particleCount < 10000)
            {
                labShiGuan.chemContainer.chendian_mol_add[labShiGuan.chemContainer.GetYPIndex("[Ag(NH3)2]OH")] = 0.0002f;
            }
            if (labShiGuan.labRongQi.isZhenDang)
            {
                if (isFirstZhengDang)
                {
                    psFennerelDian.Clear();
                    isFirstZhengDang = false;
                }
                // While shaking, the add rate 0.001 replaces the 0.0002 written above whenever the
                // count is under 15000, so shaking grows the count faster and to a higher cap.
                if (psFennerelDian.particleCount < 15000)
                {
                    labShiGuan.chemContainer.chendian_mol_add[labShiGuan.chemContainer.GetYPIndex("[Ag(NH3)2]OH")] = 0.001f;
                }
            }
            else
            {
                isFirstZhengDang = true;
                if (psFennerelDian.particleCount > 10500)
                {
                    labShiGuan.chemContainer.chendian_mol_reduce[labShiGuan.chemContainer.GetYPIndex("[Ag(NH3)2]OH")] = 0.0002f;
                }
            }
        }
        int index = labShiGuan.chemContainer.GetYPIndex("Al2O3");
        if (index != -1)
        {
            // The blend weight is the Al2O3 mass over the sum of the Al2O3 and complex masses;
            // with 0.3 and 0.1 it is 0.75, three quarters of the way to the orange color, and
            // Color.Lerp clamps it to 0..1.
            Color color = Color.Lerp(new Color(0f, 0.039215688f, 1f, 0.78431374f), new Color(0.9254902f, 0.49411765f, 0.22352941f), labShiGuan.chemContainer.yp_zhiliang[index] / (labShiGuan.chemContainer.yp_zhiliang[index] + labShiGuan.chemContainer.yp_zhiliang[iYPIndex]));
            ChangeColor(psFennerelDian, color);
        }
    }

    private void Update()
    {
        // Moves the whole "Ag(NH3)2OH" amount into "[Ag(NH3)2]OH" and zeroes the source, so the
        // amount is carried over once and LateUpdate only has to track one entry.
        int iYPIndex = labShiGuan.chemContainer.GetYPIndex("Ag(NH3)2OH");
        if (iYPIndex != -1 && labShiGuan.chemContainer.yp_mol[iYPIndex] > 0f)
        {
            labShiGuan.chemContainer.AddYP("[Ag(NH3)2]OH", labShiGuan.chemContainer.yp_mol[iYPIndex]);
            labShiGuan.chemContainer.yp_mol[iYPIndex] = 0;
        }
    }
    /// <summary>
    /// Recolors every live particle and resets it to the same 0.0005 size that LateUpdate uses; it
    /// does nothing while the system is stopped.
    /// </summary>
    void ChangeColor(ParticleSystem ps, Color A)
    {
        if (!ps.isPlaying)
        {
            return;
        }
        ParticleSystem.Particle[] particleArray = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(particleArray);
        for (int i = 0; i < count; i++)
        {
            particleArray[i].startColor = A;
            particleArray[i].startSize = 0.0005f;
        }
        ps.SetParticles(particleArray, count);
    }

    public void CXSY()
    {
        // Frees unused assets and links, reinitializes Lab3D, and then reloads the scene named in
        // Start, so Start runs again and rebuilds every container.
        Resources.UnloadUnusedAssets();
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
