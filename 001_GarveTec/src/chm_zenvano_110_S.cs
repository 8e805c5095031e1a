using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene controller for one experiment. Start pairs the scene's lab objects with the Inspector
/// fields, presets the menus and fills the containers. Update then holds the beaker's wendu and
/// runs CheckShiGuan on the three tubes every frame.
/// </summary>
public class chm_zenvano_110_S : MonoBehaviour
{

    /// <summary>
    /// Assigned in the Inspector. Start matches each one by reference against gmeObj in
    /// Lab3D.labObjs. A field that matches no lab object leaves its lab* counterpart null, and
    /// Update dereferences labShaoBei and labShiGuan1 to 3 unconditionally.
    /// </summary>
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiGuan3;
    public GameObject gmeShaoBei;
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiJiPing4;
    public GameObject gmeShiJiPingDiGuan4;
    public GameObject gmeShiJiPing5;
    public GameObject gmeShiJiPingDiGuan5;

    /// <summary>
    /// Filled only in Start through an as cast, so a matched object that is not a LabObjectChem
    /// also leaves the field null.
    /// </summary>
    private LabObjectChem labShiGuan1;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labShiGuan3;
    private LabObjectChem labShaoBei;
    private LabObjectChem labShiJiPing1;
    private LabObjectChem labShiJiPingDiGuan1;
    private LabObjectChem labShiJiPing2;
    private LabObjectChem labShiJiPingDiGuan2;
    private LabObjectChem labShiJiPing3;
    private LabObjectChem labShiJiPingDiGuan3;
    private LabObjectChem labShiJiPing4;
    private LabObjectChem labShiJiPingDiGuan4;
    private LabObjectChem labShiJiPing5;
    private LabObjectChem labShiJiPingDiGuan5;

    private int state;

    /// <summary>
    /// Awake runs before any Start, so environmentQiTi already holds this value when other scripts'
    /// Start methods run. Start assigns the same value again after the camera setup.
    /// </summary>
    void Awake()
    {
        Lab3D.environmentQiTi = "èµ°åå";
    }

    // Use this for initialization
    void Start()
    {
        // initCamrea below is called with index 1 and reads these four "1" settings, so they must
        // be assigned before that call.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.11f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

        // GameObject.Find returns null when no object is named "MainCamera", and GetComponent on
        // that null would throw here.
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.environmentQiTi = "èµ°åå";

        // CXSY reloads the scene by this name, so it must match the scene's build name.
        Lab3D.currentSceneName = "chm_zenvano_110_S";
        Lab3D.currentSceneTitleName = "ä½é¤æ¶²çéå¶";
        Lab3D.currentSceneNotesName = "ä½“éªå®-110_Q";
        Lab3D.titleNamePY = "shÃ­sÃ¨yÃ¨de zhÃ¬bÃ¨i";

        // Because of the else-if chain, each lab object fills at most one field, and the first
        // matching branch wins.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShiGuan1)
            {
                // Every one of the tube's iCount menu entries is set to -1, and the same is done
                // for all three tubes.
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan1 = obj as LabObjectChem;
            }
            else if (obj.gmeObj == gmeShiGuan2)
            {
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = obj as LabObjectChem;
            }
            else if (obj.gmeObj == gmeShiGuan3)
            {
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan3 = obj as LabObjectChem;
            }
            else if (obj.gmeObj == gmeShaoBei)
            {
                labShaoBei = obj as LabObjectChem;
                // The beaker's menu is disabled, and Update pins its wendu to 75 every frame,
                // overriding any other change.
                labShaoBei.chemContainer.AddYP_By_ml("HâO", 300);
                labShaoBei.isMenuEnable = false;
            }
            else if (obj.gmeObj == gmeShiJiPing1)
            {
                // Each dropper holds the same mix as its bottle at 2/50 = 0.04 of the amounts. For
                // example, 0.3 × 0.04 = 0.012 and 0.15 × 0.04 = 0.006 here; bottle 2 gives 0.45 ×
                // 0.04 = 0.018, and bottle 5 gives 0.05 × 0.04 = 0.002.
                labShiJiPing1 = obj as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP_By_ml("HâO", 50);
                labShiJiPing1.chemContainer.AddYP("Na2CO3", 0.3f);
                labShiJiPing1.chemContainer.AddYP("NaCl", 0.15f);
                // speedXiShuQD is set to 1 on all five bottles and on none of the droppers.
                labShiJiPing1.labRongQi.speedXiShuQD = 1;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = obj as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("HâO", 2);
                labShiJiPingDiGuan1.chemContainer.AddYP("Na2CO3", 0.012f);
                labShiJiPingDiGuan1.chemContainer.AddYP("NaCl", 0.006f);
            }
            else if (obj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = obj as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("HâO", 50);
                labShiJiPing2.chemContainer.AddYP("Na2SO4", 0.45f);
                labShiJiPing2.chemContainer.AddYP("NaOH", 0.45f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = obj as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("HâO", 2);
                labShiJiPingDiGuan2.chemContainer.AddYP("Na2SO4", 0.018f);
                labShiJiPingDiGuan2.chemContainer.AddYP("NaOH", 0.018f);
            }
            else if (obj.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = obj as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("HCl", 50);
                labShiJiPing3.labRongQi.speedXiShuQD = 1;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = obj as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("HCl", 2);
            }
            else if (obj.gmeObj == gmeShiJiPing4)
            {
                labShiJiPing4 = obj as LabObjectChem;
                labShiJiPing4.chemContainer.AddYP_By_ml("HâO", 50);
                labShiJiPing4.labRongQi.speedXiShuQD = 1;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan4)
            {
                labShiJiPingDiGuan4 = obj as LabObjectChem;
                labShiJiPingDiGuan4.chemContainer.AddYP_By_ml("HâO", 2);
            }
            else if (obj.gmeObj == gmeShiJiPing5)
            {
                labShiJiPing5 = obj as LabObjectChem;
                labShiJiPing5.chemContainer.AddYP_By_ml("HâO", 50);
                labShiJiPing5.chemContainer.AddYP("H2SO4", 0.05f);
                labShiJiPing5.labRongQi.speedXiShuQD = 1;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan5)
            {
                labShiJiPingDiGuan5 = obj as LabObjectChem;
                labShiJiPingDiGuan5.chemContainer.AddYP_By_ml("HâO", 2);
                labShiJiPingDiGuan5.chemContainer.AddYP("H2SO4", 0.002f);
            }
        }
        // The notice is shown only after every container is filled, and mouseState is reset to 0
        // for the new scene.
        _MessageTiShi_S._instance.ShowMessage("Notice", "Please follow the experiment steps.");
        Lab3D.mouseState = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Update writes 75 before the tube checks run each frame. That value sits above the 70
        // threshold CheckShiGuan applies, but only to each tube's own wendu.
        labShaoBei.chemContainer.wendu = 75f;
        CheckShiGuan(labShiGuan1);
        CheckShiGuan(labShiGuan2);
        CheckShiGuan(labShiGuan3);
    }

    /// <summary>
    /// A tube reacts only while it holds a positive amount of both HCl and the key named by
    /// indexWater, and its wendu is above 70. The pH then picks the branch: above 7 needs NaOH,
    /// below 7 needs NaCl, and exactly 7 does nothing.
    /// </summary>
    private void CheckShiGuan(LabObjectChem labShiGuan)
    {
        int indexHCl = labShiGuan.chemContainer.GetYPIndex("HCl");
        int indexWater = labShiGuan.chemContainer.GetYPIndex("HâO");
        // GetYPIndex returns -1 for a species the container does not hold, and indexing yp_mol
        // with -1 would throw.
        if (indexHCl == -1 || indexWater == -1)
        {
            return;
        }
        if (labShiGuan.chemContainer.yp_mol[indexHCl] > 0 && labShiGuan.chemContainer.yp_mol[indexWater] > 0 && labShiGuan.chemContainer.wendu > 70)
        {
            if (labShiGuan.chemContainer.GetPH() > 7)
            {
                // GetYPIndex can return -1 here because only HCl and water were checked above, so
                // the NaOH index is checked before it is used.
                if (labShiGuan.chemContainer.GetYPIndex("NaOH") != -1 && labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("NaOH")] > 0)
                {
                    // Each line rereads yp_mol[indexHCl] instead of computing one step, so each
                    // step is 1/20 of the current HCl per second times deltaTime. For example,
                    // 0.02 mol at deltaTime 0.02 moves 0.02 / 20 × 0.02 = 0.00002. Since the step
                    // shrinks with HCl, the amount falls gradually instead of reaching zero in one
                    // frame.
                    labShiGuan.chemContainer.AddYP("HCl", -labShiGuan.chemContainer.yp_mol[indexHCl] / 20 * Time.deltaTime);
                    labShiGuan.chemContainer.AddYP("HâO", -labShiGuan.chemContainer.yp_mol[indexHCl] / 20 * Time.deltaTime);
                    labShiGuan.chemContainer.AddYP("NaOH", -labShiGuan.chemContainer.yp_mol[indexHCl] / 20 * Time.deltaTime);
                    labShiGuan.chemContainer.AddYP("Na+", labShiGuan.chemContainer.yp_mol[indexHCl] / 20 * Time.deltaTime);
                    labShiGuan.chemContainer.AddYP("Clâ»", labShiGuan.chemContainer.yp_mol[indexHCl] / 20 * Time.deltaTime);
                }
            }
            else if (labShiGuan.chemContainer.GetPH() < 7)
            {
                // Same pattern as the NaOH branch, but NaCl is consumed, and it runs only when pH
                // is below 7.
                if (labShiGuan.chemContainer.GetYPIndex("NaCl") != -1 && labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("NaCl")] > 0)
                {
                    labShiGuan.chemContainer.AddYP("HCl", -labShiGuan.chemContainer.yp_mol[indexHCl] / 20 * Time.deltaTime);
                    labShiGuan.chemContainer.AddYP("HâO", -labShiGuan.chemContainer.yp_mol[indexHCl] / 20 * Time.deltaTime);
                    labShiGuan.chemContainer.AddYP("NaCl", -labShiGuan.chemContainer.yp_mol[indexHCl] / 20 * Time.deltaTime);
                    labShiGuan.chemContainer.AddYP("Na+", labShiGuan.chemContainer.yp_mol[indexHCl] / 20 * Time.deltaTime);
                    labShiGuan.chemContainer.AddYP("Clâ»", labShiGuan.chemContainer.yp_mol[indexHCl] / 20 * Time.deltaTime);
                }
            }
        }
    }

    /// <summary>
    /// Links are cleared and Lab3D.Init1 runs before the reload. The new scene then runs Awake and
    /// Start again, which refill every container from scratch.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
