/*
 * Sets up a lab scene in which a tube holding a solid reacts, and reports the reaction's progress
 * with messages. Awake sets the environment gas in Lab3D. Start records the scene names, sets the
 * camera and restart button, matches Lab3D.labObjs to the Inspector GameObjects, locks menu
 * entries, fills the bottles and droppers, and takes the material of the tube's child named
 * 2_re_EditAndYeMian. Each frame Update finds the "O2" index and advances a small state machine as
 * the solid and then the O2 run out. LateUpdate runs after Update and tints that material from the
 * same index. CXSY reloads the scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class chm_zenvano_105_S : MonoBehaviour
{
    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiGuan;
    public GameObject gmeLiangTong;
    LabObjectChem labShiJiPing;
    LabObjectChem labShiJiPingDiGuan;
    LabObjectChem labShiJiPing2;
    LabObjectChem labShiJiPingDiGuan2;
    LabObjectChem labShiJiPing3;
    LabObjectChem labShiJiPingDiGuan3;
    LabObjectChem labShiGuan;
    LabObjectChem labLiangTong;
    Material material;
    /// <summary>
    /// 0 until the solid is used up, 1 while waiting for O2 to be gone with NO3- present, 2 once
    /// that message is shown. It only moves forward.
    /// </summary>
    int state;

    public GameObject buttonCXSY;

    void Awake()
    {
        // Set in Awake so the value is in place before any Start in the scene runs.
        Lab3D.environmentQiTi = "NH3";
    }
    void Start()
    {
        Lab3D.currentSceneName = "lab3d_chm_zenvano_105";//_re_SceneName
        Lab3D.currentSceneNotesName = "_sy105";//_re_SceneName
        Lab3D.currentSceneTitleName = "硝酸的制备及性质";//_re_SceneName

        Lab3D.titleNamePY = "硝酸的制备及性质";//_re_PartTitle

        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.19f, 0.0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.22f, -0.53f);
        Lab3D.labScene.initfieldOfView1 = 60.0f;
        Lab3D.labScene.initCamrea(GameObject.Find("CameraLook").GetComponent<Camera>(), 1);

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0.0f);

        foreach (LabObject a in Lab3D.labObjs)
        {
            if (a.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = a as LabObjectChem;
                labShiJiPing.chemContainer.AddYP_By_ml("水", 50.0f);
                labShiJiPing.labRongQi.speedXiShuQD = 1.0f;
            }
            else if (a.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = a as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("水", 2.0f);
            }
            else if (a.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = a as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("水", 50.0f);
                labShiJiPing2.chemContainer.AddYP("硫酸钾", 0.25f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1.0f;
            }
            else if (a.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = a as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("水", 2.0f);
                // 0.25 per 50 ml in the bottle is 0.005 per ml, so the 2 ml dropper gets 0.01, the
                // same concentration.
                labShiJiPingDiGuan2.chemContainer.AddYP("硫酸钾", 0.01f);
            }
            else if (a.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = a as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("水", 50.0f);
                labShiJiPing3.chemContainer.AddYP("亚硝酸钠", 0.25f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1.0f;
            }
            else if (a.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = a as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("水", 2.0f);
                labShiJiPingDiGuan3.chemContainer.AddYP("亚硝酸钠", 0.01f);
            }
            else if (a.gmeObj == gmeShiGuan)
            {
                // All menu states but index 2 become -1.
                for (int i = 0; i < a.labMenu.iCount; i++)
                {
                    if (i == 2)
                        continue;
                    a.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = a as LabObjectChem;
                labShiGuan.chemContainer.AddYP_By_g("铜", 0.5f);

                labShiGuan.chemContainer.isDissolving = true;

                // The renderer's material is cached so LateUpdate can recolour it every frame
                // without searching for the child again.
                material = Lab3D.GetChildGameObjectByName(gmeShiGuan, "2_re_EditAndYeMian").GetComponent<MeshRenderer>().material;
            }
            else if (a.gmeObj == gmeLiangTong)
            {
                for (int i = 2; i < a.labMenu.iCount; i++)
                    a.labMenu.iMenuState[i] = -1;
                labLiangTong = a as LabObjectChem;
            }
        }

        Lab3D.mouseState = 0;

        _MessageTiShi_S._instance.ShowMessage("实验安全提示", "1.实验点燃酒精灯要注意防止烧伤；\n2.硝酸具有腐蚀性，不能与皮肤接触。");//_message_安全提示
    }

    /// <summary>
    /// Holds the index of "O2" despite its name. It starts at 0, but Update sets it before each
    /// LateUpdate.
    /// </summary>
    int indexC6H6O;
    void LateUpdate()
    {
        // Color.Lerp clamps t to 0..1, so an O2 mass of 0.1 or more gives white with alpha
        // 150/255, and 0.05 gives the midpoint. At -1 the colour keeps its last value.
        if (indexC6H6O != -1)
            material.color = Color.Lerp(new Color(180.0f / 255.0f, 198.0f / 255.0f, 204.0f / 255.0f, (50.0f / 255.0f)), new Color(1.0f, 1.0f, 1.0f, 150.0f / 255.0f), labShiGuan.chemContainer.yp_zhiliang[indexC6H6O] / 0.1f);
    }

    void Update()
    {
        indexC6H6O = labShiGuan.chemContainer.GetYPIndex("O2");

        // When the moles of the solid added in Start reach zero, the message is shown only once,
        // because state moves to 1.
        if (labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("铜")] <= 0.0f)
        {
            if (state == 0)
            {
                _MessageTiShi_S._instance.ShowMessage("操作", "氮气正在产生...");//_message_操作

                state = 1;
            }
        }

        if (state == 1)
        {
            // An indexC6H6O of -1 means no O2 is present, which counts as used up.
            if (indexC6H6O == -1 || labShiGuan.chemContainer.yp_mol[indexC6H6O] <= 0.0f)
            {
                // The liquid message also needs "NO3-" to be present. Without it, state stays 1
                // and the check repeats next frame.
                if (labShiGuan.chemContainer.GetYPIndex("NO3-") != -1)
                {
                    _MessageTiShi_S._instance.ShowMessage("现象", "有液体生成");//_message_现象
                    state = 2;
                }
            }
 
        }
    }

    /// <summary>
    /// Reloads the scene named in Start after clearing links and re-initialising Lab3D, whose
    /// static fields outlive the scene.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

}
