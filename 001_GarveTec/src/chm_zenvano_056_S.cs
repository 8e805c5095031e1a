/*
 * Runs one chemistry lab scene in which the scene's GameObjects are paired with their lab objects
 * in Lab3D, the containers are filled with their starting reagents, and each frame is watched for
 * new substances. Awake sets the scene's gas environment before Start runs. Start sets the shared
 * Lab3D scene state and camera, finds the LabObjectChem instance behind each Inspector-assigned
 * GameObject, fills the containers and shows the instructions. Update then steps istate from 0 to
 * 3, showing each observation message once. CXSY rebuilds the lab by clearing links and reloading
 * the scene whose name Start stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_056_S : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiJiPing4;
    public GameObject gmeShiJiPingDiGuan4;
    public GameObject gmeZhengFaMing;
    public GameObject gmeGuangKouPing;
    public GameObject gmeMianBao;

    /// <summary>
    /// These are filled only by the matching loop in Start, so they stay null until Start has run.
    /// </summary>
    private LabObjectChem labShiGuan;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labShiJiPing1;
    private LabObjectChem labShiJiPingDiGuan1;
    private LabObjectChem labShiJiPing2;
    private LabObjectChem labShiJiPingDiGuan2;
    private LabObjectChem labShiJiPing3;
    private LabObjectChem labShiJiPingDiGuan3;
    private LabObjectChem labShiJiPing4;
    private LabObjectChem labShiJiPingDiGuan4;
    private LabObjectChem labZhengFaMing;
    private LabObjectChem labGuangKouPing;
    private LabObjectChem labMianBao;

    /// <summary>
    /// Progress through the observations: 0 waits for CaCO3 in the first tube, 1 waits for NaOH, 2
    /// waits for NaCl in the labMianBao object, and 3 is final.
    /// </summary>
    private int istate;

    public GameObject buttonCXSY;

    //--------------------------------------------------------
    private void Awake()
    {
        // This is set in Awake so that the gas environment is in place before any Start method
        // reads it.
        Lab3D.environmentQiTi = ChemCommon.QiTi_chm_zenvano_056_S;
    }

    //--------------------------------------------------------
    void Start()
    {
        // CXSY later reloads the scene by this name, so it must match the scene's build name.
        Lab3D.currentSceneName = "chm_zenvano_056_S";
        Lab3D.currentSceneTitleName="环形石灰瓶";                 
        Lab3D.currentSceneNotesName = "初中_化学_耗电的问题";

        Lab3D.mouseState = 0;

        Lab3D.titleNamePY = "USB实验";

        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.28f, -0.61f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.23f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        // Matching is by reference against the Inspector fields. Each field must match an entry in
        // Lab3D.labObjs whose type is LabObjectChem; otherwise the "as" cast leaves it null and
        // the setup below throws.
        foreach (LabObject labObj1 in Lab3D.labObjs)
        {
            if (labObj1.gmeObj == gmeShiGuan)
            {
                // Menu entries from index 3 upward are set to -1, while entries 0 to 2 keep their
                // state.
                for (int i = 3; i < labObj1.labMenu.iCount; i++)
                {
                    labObj1.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = labObj1 as LabObjectChem;
            }
            if (labObj1.gmeObj == gmeShiGuan2)
            {
                for (int i = 3; i < labObj1.labMenu.iCount; i++)
                {
                    labObj1.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = labObj1 as LabObjectChem;
            }
            if (labObj1.gmeObj == gmeShiJiPing1) labShiJiPing1 = labObj1 as LabObjectChem;
            if (labObj1.gmeObj == gmeShiJiPingDiGuan1) labShiJiPingDiGuan1 = labObj1 as LabObjectChem;
            if (labObj1.gmeObj == gmeShiJiPing2) labShiJiPing2 = labObj1 as LabObjectChem;
            if (labObj1.gmeObj == gmeShiJiPingDiGuan2) labShiJiPingDiGuan2 = labObj1 as LabObjectChem;
            if (labObj1.gmeObj == gmeShiJiPing3) labShiJiPing3 = labObj1 as LabObjectChem;
            if (labObj1.gmeObj == gmeShiJiPingDiGuan3) labShiJiPingDiGuan3 = labObj1 as LabObjectChem;
            if (labObj1.gmeObj == gmeShiJiPing4) labShiJiPing4 = labObj1 as LabObjectChem;
            if (labObj1.gmeObj == gmeShiJiPingDiGuan4) labShiJiPingDiGuan4 = labObj1 as LabObjectChem;
            if (labObj1.gmeObj == gmeZhengFaMing) labZhengFaMing = labObj1 as LabObjectChem;
            if (labObj1.gmeObj == gmeGuangKouPing) labGuangKouPing = labObj1 as LabObjectChem;
            if (labObj1.gmeObj == gmeMianBao) labMianBao = labObj1 as LabObjectChem;
        }


        //---------------------------------------------------


        labShiGuan.chemContainer.AddYP_By_ml("H2O", 5);
        labShiGuan.chemContainer.isDissolving = true;
        // The tube gets two entries from the global fcs table, looked up by name.
        // NameToIndexALLFCS must find both names, or the index into all_fcs will be invalid.
        labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("容积为10mL量筒")]);
        labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("试管")]);
        // With automatic reaction turned off for this tube, substances poured into it stay as they
        // are and do not react on their own.
        labShiGuan2.chemContainer.isAutoFanYing = false;

        labShiJiPing1.chemContainer.AddYP("NaOH", 0.1f);
        labShiJiPing1.chemContainer.AddYP_By_ml("H2O", 50);
        // Each reagent bottle below gets the same speedXiShuQD value of 1, while the dropper tubes
        // keep their default.
        labShiJiPing1.labRongQi.speedXiShuQD = 1;

        labShiJiPingDiGuan1.chemContainer.AddYP("NaOH", 0.01f);
        labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("H2O", 2);

        labShiJiPing2.chemContainer.AddYP_By_ml("NaCl", 50);
        labShiJiPing2.labRongQi.speedXiShuQD = 1;

        labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("NaCl", 2);

        labShiJiPing3.chemContainer.AddYP_By_ml("H2O", 50);
        labShiJiPing3.chemContainer.AddYP("CO2", 0.01f);
        labShiJiPing3.labRongQi.speedXiShuQD = 1;

        labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("H2O", 2);
        labShiJiPingDiGuan3.chemContainer.AddYP("CO2", 0.0004f);

        labShiJiPing4.chemContainer.AddYP_By_ml("H2O", 50);
        labShiJiPing4.chemContainer.AddYP("HCl", 0.1f);
        labShiJiPing4.labRongQi.speedXiShuQD = 1;

        labShiJiPingDiGuan4.chemContainer.AddYP("HCl", 0.04f);
        labShiJiPingDiGuan4.chemContainer.AddYP_By_ml("H2O", 2);

        //---------------------------------------------
        labZhengFaMing.isMenuEnable = false;
        labGuangKouPing.chemContainer.AddYP("CaCO3", 0.2f);
        labGuangKouPing.isMenuEnable = false;


        _MessageTiShi_S._instance.ShowMessage("实验操作指南", "1.先用量筒将20mL的NaOH溶液倒入试管，迅速塞上带导管的胶塞。\n\n2.观察现象，其中气球会先膨胀后变瘪，澄清石灰水出现变浑浊的现象。\n\n3.可再次使用量筒取20mL的稀盐酸倒入广口瓶，观察试管内现象。\n\n<color=#FF0000>注：为了良好的实验效果，实验前请左右推拉并晃动广口瓶几次，将内壁的碳酸钙混均，或者试管内的二氧化碳尽量放到广口瓶内。</color>");
    }

    void Update()
    {
        // This runs every frame, so isDissolving always follows the current temperature:
        // dissolving is on at 20 or below and off above 20.
        if (labShiGuan.chemContainer.wendu > 20)
        {
            labShiGuan.chemContainer.isDissolving = false;
        }
        else
        {
            labShiGuan.chemContainer.isDissolving = true;
        }
        // These are separate ifs rather than else-ifs. If the conditions for later stages already
        // hold, one frame can move through several stages, and each message replaces the previous
        // one.
        if (istate == 0)
        {
            if (labShiGuan.chemContainer.GetYPIndex("CaCO3") != -1)
            {
                _MessageTiShi_S._instance.ShowMessage("现象", "气球膨胀试管内有气泡产生，试管口冒白雾。");
                istate = 1;
            }
        }
        if (istate == 1)
        {
            // GetYPIndex returns -1 when a substance is absent. The && short-circuit keeps yp_mol
            // from being indexed with -1, and the > 0 check ignores an NaOH entry whose amount is
            // zero.
            if (labShiGuan.chemContainer.GetYPIndex("NaOH") != -1
                || (labShiGuan2.chemContainer.GetYPIndex("NaOH") != -1
                    && labShiGuan2.chemContainer.yp_mol[labShiGuan2.chemContainer.GetYPIndex("NaOH")] > 0))
            {
                _MessageTiShi_S._instance.ShowMessage("现象", "溶液变白色浑浊。");
                istate = 2;
            }
        }
        if (istate == 2)
        {
            if (labMianBao.chemContainer.GetYPIndex("NaCl") != -1)
            {
                _MessageTiShi_S._instance.ShowMessage("现象", "气球变瘪，澄清石灰水变浑浊。");
                istate = 3;
            }
        }
    }

    /// <summary>
    /// CXSY restarts the experiment. Clearing the links and calling Init1 before loading keeps the
    /// static Lab3D state from the old scene from carrying into the reloaded one.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    
}
