/*
 * Sets up a chemistry lab scene and tints a particle effect each frame to follow the test tube's
 * contents. Start positions the main camera, sets the scene and title names, and places the
 * restart button. It then walks Lab3D.labObjs, matches each object against the inspector-assigned
 * GameObjects, caches its LabObjectChem and fills its container with starting reagents. The test
 * tube also has its menu states reset, automatic reaction switched off, three reaction entries
 * added, and its child particle system cached. Update recolours that particle system's particles
 * by the mole ratio of KMnO4 to K2MnO4 in the tube, and CXSY reloads the scene from scratch.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_091_S : MonoBehaviour
{
    /// <summary>
    /// These are compared by reference with each lab.gmeObj in Start; a field matching no lab
    /// object leaves its LabObjectChem null.
    /// </summary>
    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    
    LabObjectChem labShiJiPing;
    LabObjectChem labShiJiPingDiGuan;
    LabObjectChem labShiGuan1;
    LabObjectChem labShiJiPing2;
    LabObjectChem labShiJiPingDiGuan2;
    LabObjectChem labShiJiPing3;
    LabObjectChem labShiJiPingDiGuan3;
    /// <summary>
    /// Assigned only in the test tube branch of Start, yet Update reads it every frame, so the tube
    /// must be among Lab3D.labObjs.
    /// </summary>
    ParticleSystem psFennerelDian;
    int state = 0;
    public GameObject buttonCXSY;
    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.22f, -0.53f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.21f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80.00f / 255, 80.00f / 255, 80.00f / 255, 255.00f / 255);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_zenvano_091";
        Lab3D.currentSceneTitleName = "T_知识标题_实验19-1";
        Lab3D.currentSceneNotesName = "T_实验_实验19_ZLCQ";
        Lab3D.titleNamePY = "T_实验_实验18_PY_WD";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        // The else-if chain lets each lab object match at most one field; objects matching none
        // are ignored.
        foreach (LabObject lab in Lab3D.labObjs)
        {
            if(lab.gmeObj == gmeShiJiPing){//高锰酸钾瓶子
                    labShiJiPing = lab as LabObjectChem;
                    // Bottles receive 50 g of solid and droppers 2 g, each with a much smaller
                    // amount of its dissolved reagent.
                    labShiJiPing.chemContainer.AddYP_By_g("固体氧化物", 50);
                    labShiJiPing.chemContainer.AddYP("REAGENT_A", 0.1f);
            }else if(lab.gmeObj == gmeShiJiPingDiGuan){//第一次使用酒精灯那套
                    labShiJiPingDiGuan = lab as LabObjectChem;
                    labShiJiPingDiGuan.chemContainer.AddYP_By_g("固体氧化物", 2f);
                    labShiJiPingDiGuan.chemContainer.AddYP("REAGENT_A", 0.004f);
            }else if(lab.gmeObj == gmeShiGuan1){
                    // Sets every menu state entry below iCount to 0 except indices 4 and 10, which
                    // keep their existing value.
                    for (int i = 0; i < lab.labMenu.iCount; i++)
                    {
                        if (i == 4 || i == 10)
                        {
                            continue;
                        }
                        lab.labMenu.iMenuState[i] = 0;
                    }
                    labShiGuan1 = lab as LabObjectChem;
                    psFennerelDian = Lab3D.GetChildGameObjectByName(gmeShiGuan1, "高锰酸钾沉淀").GetComponent<ParticleSystem>();
                    labShiGuan1.chemContainer.isAutoFanYing = false;
                    // Reaction entries are looked up by name in ChemCommon.all_fcs and appended to
                    // this tube's own list.
                    labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("非金属气态单质（液态）")]);
                    labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("FCS_B")]);
                    labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("FCS_C")]);
            }else if(lab.gmeObj == gmeShiJiPing2){
                    labShiJiPing2 = lab as LabObjectChem;
                    labShiJiPing2.chemContainer.AddYP_By_g("固体氧化物", 50);
                    labShiJiPing2.chemContainer.AddYP("待命反应中", 0.005f);
            }else if(lab.gmeObj == gmeShiJiPingDiGuan2){
                    labShiJiPingDiGuan2 = lab as LabObjectChem;
                    labShiJiPingDiGuan2.chemContainer.AddYP_By_g("固体氧化物", 2f);
                    labShiJiPingDiGuan2.chemContainer.AddYP("待命反应中", 0.0002f);
            }else if(lab.gmeObj == gmeShiJiPing3){
                    labShiJiPing3 = lab as LabObjectChem;
                    labShiJiPing3.chemContainer.AddYP_By_g("固体氧化物", 50);
                    labShiJiPing3.chemContainer.AddYP("REAGENT_B", 0.0025f);
            }else if(lab.gmeObj == gmeShiJiPingDiGuan3){
                    labShiJiPingDiGuan3 = lab as LabObjectChem;
                    labShiJiPingDiGuan3.chemContainer.AddYP_By_g("固体氧化物", 2);
                    labShiJiPingDiGuan3.chemContainer.AddYP("REAGENT_B", 0.0001f);
            }
        }
        // Reset only after every lab object has been configured.
        Lab3D.mouseState = 0;
    }
    // Update is called once per frame
    void Update()
    {
        ChangeColor(psFennerelDian);
    }
    void ChangeColor(ParticleSystem ps){
        // While the system is stopped nothing is read or written, so particles keep their last
        // colours.
        if (ps.isPlaying)
        {
            // The buffer is sized to the current particle count each frame; GetParticles returns
            // how many were actually copied.
            ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[ps.particleCount];
            //获取粒子(实际上是获取所有粒子，不过我们可以逐个遍历)
            int count = ps.GetParticles(m_Particles);
            float numK = 0;
            float numM = 0;
            // An absent substance keeps its amount at 0, so KMnO4 alone gives a ratio of 1 and
            // tints every particle, while K2MnO4 alone gives 0 and tints only particle 0.
            if (labShiGuan1.chemContainer.GetYPIndex("K2MnO4") != -1)
            {
                numK = labShiGuan1.chemContainer.yp_mol[labShiGuan1.chemContainer.GetYPIndex("K2MnO4")];
            }
            if (labShiGuan1.chemContainer.GetYPIndex("KMnO4") != -1)
            {
                numM = labShiGuan1.chemContainer.yp_mol[labShiGuan1.chemContainer.GetYPIndex("KMnO4")];
            }
            for (int i = 0; i < count; i++)
            {
                // Colours particles from index 0 up to the KMnO4 share of the count, inclusive.
                // Example: numM 0.3, numK 0.1, count 40 gives 30, so particles 0 to 30 are tinted.
                // If neither substance is present the division is 0/0 (NaN) and Convert.ToInt16
                // throws.
                if (i <= Convert.ToInt16(numM / (numM + numK) * count))
                {
                    // Particles above the cutoff are not assigned, so they keep whatever start
                    // colour they already had.
                    m_Particles[i].startColor = new Color(148.00f / 255, 65.00f / 255, 0);
                }
            }
            //将粒子应用到预制体上
            ps.SetParticles(m_Particles, count);
        }

    }

    /// <summary>
    /// Clears links and reinitialises Lab3D before reloading, so the reloaded scene's Start runs
    /// against reset shared state; it reloads the name set in Start.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
