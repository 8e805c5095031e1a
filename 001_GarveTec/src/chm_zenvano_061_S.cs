/*
 * Sets up a lab scene with the camera, the scene names, and four lab objects matched by
 * GameObject. It fills their chemical containers and marks some of their menu entries with -1.
 * Update then sizes two precipitate particle systems from the moles of a looked-up substance and
 * starts, fills or clears them. LateUpdate passes both systems to LabRongQi.PSXiuZheng. Start must
 * run first, since every later call dereferences the references it fills. A reference stays null
 * if no lab object matches its GameObject. CXSY resets the lab and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_061_S : MonoBehaviour {

    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    
    private LabObjectChem labShiJiPing;
    private LabObjectChem labShiJiPingDiGuan;
    private LabObjectChem labShiGuan;
    private LabObjectChem labShiGuan2;

    private ParticleSystem psShaoBeiFennerelDianTypeA;
    private ParticleSystem.MainModule main_ShiGuan1;

    private ParticleSystem psShiGuanFennerelDianTypeA;
    private ParticleSystem.MainModule main_ShiGuan2;

    private int state;

    public GameObject buttonCXSY;
    void Start () {

        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.21f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.17f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_zenvano_061";
        Lab3D.currentSceneTitleName = "CO2的制取和收集";
        Lab3D.currentSceneNotesName = "chm_zenvano_06_1";
        Lab3D.titleNamePY = "fennerel_zenvano_06_1";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        // Each lab object is compared against all four fields, so an object matching none is left
        // untouched.
        foreach (LabObject lab in Lab3D.labObjs) {
            if (lab.gmeObj == gmeShiJiPing) {
                labShiJiPing = lab as LabObjectChem;
                labShiJiPing.chemContainer.AddYP_By_ml("HCl", 50);
                labShiJiPing.chemContainer.AddYP("CaCO3", 0.1f);
            } else if (lab.gmeObj == gmeShiJiPingDiGuan) {
                labShiJiPingDiGuan = lab as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("HCl", 2);
                labShiJiPingDiGuan.chemContainer.AddYP("CaCO3", 0.004f);
            } else if (lab.gmeObj == gmeShiGuan) {
                // Every menu entry from index 3 up is set to -1 for this object.
                for (int i = 3; i < lab.labMenu.iCount; i++) {
                    lab.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = lab as LabObjectChem;
                labShiGuan.chemContainer.AddYP_By_ml("HCl", 5);
                labShiGuan.chemContainer.AddYP("Na2SO4", 0.005f);
                psShaoBeiFennerelDianTypeA = Lab3D.GetChildGameObjectByName(gmeShiGuan, "psSGChendian").GetComponent<ParticleSystem>();
                main_ShiGuan1 = psShaoBeiFennerelDianTypeA.main;
            } else if (lab.gmeObj == gmeShiGuan2) {
                // Every menu entry except index 2 is set to -1 for this object.
                for (int i = 0; i < lab.labMenu.iCount; i++) {
                    if (i == 2) continue;
                    lab.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = lab as LabObjectChem;
                labShiGuan2.chemContainer.AddYP_By_ml("HCl", 5);
                psShiGuanFennerelDianTypeA = Lab3D.GetChildGameObjectByName(gmeShiGuan2, "psSGChendian").GetComponent<ParticleSystem>();
                main_ShiGuan2 = psShiGuanFennerelDianTypeA.main;
            }
        }

        _MessageTiShi_S._instance.ShowMessage("", "已添加CaCO3和20mLHCl");
        Lab3D.mouseState = 0;
    }

    void LateUpdate() {
        // This runs after Update has set each system's localPosition for the frame, and the
        // correction uses that position.
        LabRongQi.PSXiuZheng(psShaoBeiFennerelDianTypeA, labShiGuan, psShaoBeiFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(psShiGuanFennerelDianTypeA, labShiGuan2, psShiGuanFennerelDianTypeA.transform.localPosition, 1);
    }

    int indexNa2SO4_ShiGuan1 = -1;
    int indexNa2SO4_ShiGuan2 = -1;
    int indexC12H22O11_ShiGuan2 = -1;
    void Update () {
        // The system is placed one startSize below the container's cut plane every frame, whatever
        // state the rest of Update is in.
        psShaoBeiFennerelDianTypeA.transform.localPosition = new Vector3(0f, labShiGuan.labRongQi.cutPlanePosition.y - psShaoBeiFennerelDianTypeA.startSize, 0f);
        // Fields start at -1, so this lookup branch runs until the substance is found.
        if (indexNa2SO4_ShiGuan1 == -1) {
            indexNa2SO4_ShiGuan1 = labShiGuan.chemContainer.GetYPIndex("CaCO3");
        } else if (labShiGuan.labRongQi.liquidV > 0.00001f) {
            if (psShaoBeiFennerelDianTypeA.isPlaying == false) {
                psShaoBeiFennerelDianTypeA.Play();
            }
            // The particle count is twice the moles divided by 0.0001, truncated by the int cast.
            // For example, about 0.001 mol gives roughly 10, so 20 particles.
            main_ShiGuan1.maxParticles = (int)(labShiGuan.chemContainer.yp_mol[indexNa2SO4_ShiGuan1] / 0.0001f) * 2;
            if (psShaoBeiFennerelDianTypeA.particleCount < main_ShiGuan1.maxParticles) {
                psShaoBeiFennerelDianTypeA.Emit(main_ShiGuan1.maxParticles - psShaoBeiFennerelDianTypeA.particleCount);
            }
        }
        // This check runs independently of the branch above, so a nearly empty container clears
        // and stops its particles even before the index is found.
        if (labShiGuan.labRongQi.liquidV < 0.00001f) {
            if (psShaoBeiFennerelDianTypeA.isPlaying) {
                psShaoBeiFennerelDianTypeA.Clear();
                psShaoBeiFennerelDianTypeA.Stop();
            }
        }

        psShiGuanFennerelDianTypeA.transform.localPosition = new Vector3(0f, labShiGuan2.labRongQi.cutPlanePosition.y - psShiGuanFennerelDianTypeA.startSize, 0f);
        // The two indices of the second tube are searched separately, and particles are only
        // driven once both have been found.
        if (indexNa2SO4_ShiGuan2 == -1) {
            indexNa2SO4_ShiGuan2 = labShiGuan2.chemContainer.GetYPIndex("CaCO3");
        }
        if (indexC12H22O11_ShiGuan2 == -1) {
            indexC12H22O11_ShiGuan2 = labShiGuan2.chemContainer.GetYPIndex("Na2SO4");
        }
        if (indexC12H22O11_ShiGuan2 != -1 && indexNa2SO4_ShiGuan2 != -1) {
            if (labShiGuan2.chemContainer.yp_mol[indexNa2SO4_ShiGuan2] > 0.0f) {
                if (psShiGuanFennerelDianTypeA.isPlaying == false) {
                    psShiGuanFennerelDianTypeA.Play();
                }
                main_ShiGuan2.maxParticles = (int)(labShiGuan2.chemContainer.yp_mol[indexNa2SO4_ShiGuan2] / 0.0001f) * 2;
                if (psShiGuanFennerelDianTypeA.particleCount < main_ShiGuan2.maxParticles) {
                    psShiGuanFennerelDianTypeA.Emit(main_ShiGuan2.maxParticles - psShiGuanFennerelDianTypeA.particleCount);
                }
                // Shaking zeroes the moles, so on the next frame the else branch clears and stops
                // this system.
                if (labShiGuan2.labRongQi.isZhenDang) {
                    labShiGuan2.chemContainer.yp_mol[indexNa2SO4_ShiGuan2] = 0.0f;
                }
            } else if (psShiGuanFennerelDianTypeA.isPlaying) {
                psShiGuanFennerelDianTypeA.Clear();
                psShiGuanFennerelDianTypeA.Stop();
            }
        }

        // Once the first index has been found, the message is blanked every frame, replacing the
        // text shown at Start.
        if (indexNa2SO4_ShiGuan1 != -1) {
            _MessageTiShi_S._instance.ShowMessage("", "");
        }
    }




    public void CXSY() {
        // Links are removed and Lab3D is reinitialised before the scene named in Start is loaded
        // again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
