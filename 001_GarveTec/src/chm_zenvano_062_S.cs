/*
 * Sets up a Unity chemistry lab scene with three reagent bottles, their droppers, four test tubes
 * and a measuring cylinder, then watches two of the test tubes every frame. Start writes scene
 * settings into the shared Lab3D statics, initialises the camera, then walks Lab3D.labObjs once to
 * cache each matching LabObjectChem, preload reagents and mark menu entries. Update depends on
 * those cached references: it shows a message while both watched tubes hold
 * YP_MingZhi_Liangtongshui, then runs CheckShiGuan on each tube with that tube's own flags and
 * particle system. CXSY removes links, calls Init1 and reloads the scene by its name.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Lab3D;

public class chm_zenvano_062_S : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector; Start matches them by reference against each LabObject's gmeObj,
    /// so an unassigned field leaves its lab counterpart null.
    /// </summary>
    public GameObject gmeShiJiPing, gmeShiJiPingDiGuan, gmeShiJiPing2, gmeShiJiPingDiGuan2, gmeShiJiPing3, gmeShiJiPingDiGuan3, gmeShiGuan, gmeShiGuan2, gmeShiGuan3, gmeShiGuan4, gmeLiangTong;

    LabObjectChem labShiJiPing, labShiJiPingDiGuan, labShiJiPing2, labShiJiPingDiGuan2, labShiJiPing3, labShiJiPingDiGuan3, labShiGuan, labShiGuan2, labShiGuan3, labShiGuan4, labLiangTong;

    ParticleSystem psShaoBeiFennerelDianTypeA, psShiGuanFennerelDianTypeA;

    /// <summary>
    /// Per-tube flags passed by ref to CheckShiGuan: isHeart_n latches true and is never cleared
    /// here, while isZhengDanging_n remembers whether the tube was shaking on the previous frame.
    /// </summary>
    bool isHeart_1, isHeart_2, isZhengDanging_1, isZhengDanging_2;

    int state = 0;

    public GameObject buttonCXSY;

    void Start()
    {
        Lab3D.currentSceneNotesName = "chm_zenvano_062_Notes";

        Lab3D.labScene.initCameraPosition1 = new Vector3(0.03f, 0.23f, -0.49f);

        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.03f, 0.18f, 0f);

        Lab3D.labScene.initfieldOfView1 = 60f;

        Lab3D.currentSceneTitleName = "mysgks_akys2";

        /*取消拖拽拉伸大小*/ Lab3D.mouseState = 0;

        Lab3D.currentSceneName = "chm_zenvano";

        Lab3D.titleNamePY = "plMengFei";

        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255);

        //摄像机始化
        Lab3D.labScene.initCamrea(GameObject.Find("Camera_ChemThree").GetComponent<Camera>(), 1);

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        _MessageTiShi_S._instance.ShowMessage("mysgks_akys3", "12121");

        // Each lab object is checked against the GameObjects in turn, and only the first matching
        // branch runs for it.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeLiangTong)
            {
                // Entries from index 2 upward are set to -1, leaving the first two untouched; with
                // iCount 5, indices 2, 3 and 4 change.
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labLiangTong = item as LabObjectChem;
            }

            else if (item.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = item as LabObjectChem;
                // Bottle and dropper get the same ratio of powder to water: 0.1 per 50 ml and
                // 0.004 per 2 ml are both 0.002 per ml.
                labShiJiPing.chemContainer.AddYP_By_ml("YP_MingZhi_Shuizi", 50);
                labShiJiPing.chemContainer.AddYP("YP_MingZhi_NiuRuFenMo", 0.1f);
                labShiJiPing.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = item as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("YP_MingZhi_Shuizi", 2);
                labShiJiPingDiGuan.chemContainer.AddYP("YP_MingZhi_NiuRuFenMo", 0.004f);
            }
            else if (item.gmeObj == gmeShiGuan2)
            {
                // Every entry except index 2 is set to -1, so that one entry keeps its state.
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    if (i != 2)
                    {
                        item.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan2 = item as LabObjectChem;
                psShiGuanFennerelDianTypeA = Lab3D.GetChildGameObjectByName(gmeShiGuan2, "psShaoBeiFennerelDianTypeA").GetComponent<ParticleSystem>();

            }
            else if (item.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = item as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("YP_MingZhi_Shuizi", 50);
                labShiJiPing2.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = item as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("YP_MingZhi_Shuizi", 2);
            }
            else if (item.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = item as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("YP_MingZhi_Shuizi", 50);
                // Again matched to its dropper: 0.01 per 50 ml and 0.0004 per 2 ml are both 0.0002
                // per ml.
                labShiJiPing3.chemContainer.AddYP("YP_MingZhi_Jiaobanqi", 0.01f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = item as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("YP_MingZhi_Shuizi", 2);
                labShiJiPingDiGuan3.chemContainer.AddYP("YP_MingZhi_Jiaobanqi", 0.0004f);
            }
            else if (item.gmeObj == gmeShiGuan)
            {
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    if (i != 2)
                    {
                        item.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan = item as LabObjectChem;
                // This field takes the particle system found under gmeShiGuan, while
                // psShiGuanFennerelDianTypeA takes the one under gmeShiGuan2, even though both
                // children share the name "psShaoBeiFennerelDianTypeA".
                psShaoBeiFennerelDianTypeA = Lab3D.GetChildGameObjectByName(gmeShiGuan, "psShaoBeiFennerelDianTypeA").GetComponent<ParticleSystem>();

            }
        }
    }

    void Update()
    {
        // Checked every frame, so the message is requested again on each frame while both tubes
        // hold it.
        if (labShiGuan.chemContainer.GetYPIndex("YP_MingZhi_Liangtongshui") != -1
            && labShiGuan2.chemContainer.GetYPIndex("YP_MingZhi_Liangtongshui") != -1)
        {
            _MessageTiShi_S._instance.ShowMessage("mysgks_akys7", "ltyszhjz");
        }

        CheckShiGuan(labShiGuan, ref isHeart_1, ref isZhengDanging_1, psShaoBeiFennerelDianTypeA);
        CheckShiGuan(labShiGuan2, ref isHeart_2, ref isZhengDanging_2, psShiGuanFennerelDianTypeA);
    }

    void CheckShiGuan(LabObjectChem labShiGuan, ref bool hasHeart, ref bool isZhengDanging, ParticleSystem ps)
    {
        // GetYPIndex returns -1 when the reagent is absent.
        int yi = labShiGuan.chemContainer.GetYPIndex("YP_MingZhi_NiuRuFenMo");

        // Latches once the powder is gone and temperature exceeds 50; a later drop in temperature
        // leaves it set.
        if (yi == -1 && labShiGuan.chemContainer.wendu > 50)
        {
            hasHeart = true;
        }
        // Clearing the flag when shaking stops lets the next shake count as a fresh start.
        if (labShiGuan.labRongQi.isZhenDang == false)
        {
            isZhengDanging = false;
            return;
        }
        // Runs only on the first frame of a shake, while powder remains, before the heated latch
        // and while particles play; it swaps the live particles for the same number of newly
        // emitted ones, e.g. 120 cleared then 120 emitted.
        if (isZhengDanging == false && yi != -1 && hasHeart == false && ps.isPlaying)
        {
            var count = ps.particleCount;
            ps.Clear();
            ps.Emit(count);
        }
        isZhengDanging = true;
    }

    public void CXSY()
    {
        // Links are removed and Init1 runs before the scene is reloaded from currentSceneName.
        RemoveAllLinkeds();
        Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
