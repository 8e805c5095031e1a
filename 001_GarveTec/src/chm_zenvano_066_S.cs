/*
 * Sets up and runs one chemistry lab scene. Awake sets the environment gas. Start positions the
 * camera, records the scene names, and matches each entry of Lab3D.labObjs against the inspector
 * GameObjects to fill and configure their containers. It then schedules TianChongYP one second
 * later. Each frame, Update moves a one-way state sequence forward from the contents of
 * labShaoBei1, labLouDou and labShiJiPing, which Start must have assigned. Update also calls
 * QingDao, which pours from labLvZhi's container into any open, upright container found straight
 * below labLouDou's pour point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class chm_zenvano_066_S : MonoBehaviour
{
    public GameObject gmeShaoBei1;
    public GameObject gmeShaoBei2;
    public GameObject gmeYaSuoQiPing1;
    public GameObject gmeYaSuoQiPing2;
    public GameObject gmeShiJiPing;
    public GameObject gmeLouDou;
    public GameObject gmeLvZhi;
    public GameObject gmeZhengFaMin;
    LabObjectChem labShaoBei1;
    LabObjectChem labShaoBei2;
    LabObjectChem labYaSuoQiPing1;
    LabObjectChem labYaSuoQiPing2;
    LabObjectChem labShiJiPing;
    LabObjectChem labLouDou;
    LabObjectChem labLvZhi;
    LabObjectChem labZhengFaMin;
    /// <summary>
    /// Stage of Update's sequence. It only goes up, from 0 to 3, and nothing here sets it back
    /// except reloading the scene through CXSY.
    /// </summary>
    int state = 0;
    void Awake()
    {
        // Awake runs before this component's Start, so the gas is set before the containers are
        // filled.
        Lab3D.environmentQiTi = ChemCommon.QT_Vacuum;
    }
    // Start is called before the first frame update
    void Start()
    {
        //Init Scene
        #region
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.11f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("CameraMouseDragTest").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_zenvano_066";
        Lab3D.currentSceneTitleName = "人教版九上 in P93 实验11-1（1）";
        Lab3D.currentSceneNotesName = "该实验为课本原实验，高锰酸钾直接钾热分解法制氧气";
        Lab3D.titleNamePY = "药剂";
        #endregion
        // Each object is compared with the inspector references in this order. The first match
        // takes its branch, and objects matching none are left unchanged.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShaoBei1)
            {
                labShaoBei1 = labObj as LabObjectChem;
                labShaoBei1.chemContainer.fanYingSpeed = 10f;//加快反应速度流程
                labShaoBei1.chemContainer.AddYP_By_ml("H2O2", 40);
                labShaoBei1.chemContainer.AddYP_By_g("Fe2O3", 12.72f);
                labShaoBei1.chemContainer.isAutoFanYing = false;
                // Appends three entries, found by name in ChemCommon.all_fcs, in the order KMnO4,
                // MnO2, H2O2.
                labShaoBei1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("KMnO4")]);
                labShaoBei1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("MnO2")]);
                labShaoBei1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("H2O2")]);
            }
            else if (labObj.gmeObj == gmeShaoBei2)
            {
                labShaoBei2 = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeYaSuoQiPing1)
            {
                labYaSuoQiPing1 = labObj as LabObjectChem;
                // Both YaSuoQiPing objects get the same value in slot 0 of floatDates.
                labYaSuoQiPing1.floatDates[0] = 300f;
            }
            else if (labObj.gmeObj == gmeYaSuoQiPing2)
            {
                labYaSuoQiPing2 = labObj as LabObjectChem;
                labYaSuoQiPing2.floatDates[0] = 300f;
            }
            else if (labObj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = labObj as LabObjectChem;
                labShiJiPing.chemContainer.AddYP_By_ml("H2O2", 50);
            }
            else if (labObj.gmeObj == gmeLouDou)
            {
                labLouDou = labObj as LabObjectChem;
                // Menu slots 0 and 1 of labLouDou are both set to 1.
                labLouDou.labMenu.iMenuState[0] = 1;
                labLouDou.labMenu.iMenuState[1] = 1;
            }
            else if (labObj.gmeObj == gmeLvZhi)
            {
                labLvZhi = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeZhengFaMin)
            {
                labZhengFaMin = labObj as LabObjectChem;
                labZhengFaMin.isMenuEnable = false;
            }
        }
        // Fills the gas cylinders one second after Start.
        Invoke("TianChongYP", 1f);
        Lab3D.mouseState = 0;
        _MessageTiShi_S._instance.ShowMessage("补倒药品：碰撞药品即可", "");
    }

    // Update is called once per frame
    void Update()
    {
        if (state == 0)
        {
            // GetYPIndex returns -1 when the substance is absent. The state leaves 0 as soon as
            // KMnO4 appears, so the amount check below runs only once. It warns only when the
            // amount is below 0.21765915 mol.
            if (labShaoBei1.chemContainer.GetYPIndex("KMnO4") != -1)
            {
                state = 1;
                if (labShaoBei1.chemContainer.yp_mol[labShaoBei1.chemContainer.GetYPIndex("KMnO4")] < 0.21765915f)
                {
                    _MessageTiShi_S._instance.ShowMessage("KM/nO4实验量不足！高锰酸钾的质量必须不少于0.6g", "Calcium permanganate amount of experimental is insufficient! amount is not less than 0.6g.");
                }
            }
        }
        else if (state == 1)
        {
            if (labShaoBei1.chemContainer.GetYPIndex("O2") != -1)
            {
                // Moves on only when O2 is present and Fe2O3 is either gone or down to zero moles
                // or less.
                if (labShaoBei1.chemContainer.GetYPIndex("Fe2O3") == -1 || labShaoBei1.chemContainer.yp_mol[labShaoBei1.chemContainer.GetYPIndex("Fe2O3")] <= 0f)
                {
                    state = 2;
                    _MessageTiShi_S._instance.ShowMessage("实验结束，生成的氧气在右边烧杯内", "Experiment over, oxygen gas at right beaker.");
                }
            }
        }
        else if (state == 2)
        {
            if (labLouDou.chemContainer.GetYPIndex("O2") != -1)
            {
                // All three conditions must hold at once: O2 in labLouDou, no liquid left in
                // labShaoBei1, and under 45 of liquid in labShiJiPing. If any of them fails, the
                // check repeats on the next frame.
                if (labShaoBei1.labRongQi.liquidV <= 0f && labShiJiPing.chemContainer.liquidV < 45)
                {
                    state = 3;
                    _MessageTiShi_S._instance.ShowMessage("过氧化氢实验量不足！每瓶过氧化氢的体积必须不少于45ml", "Hydrogen peroxide insufficient experimental volume! and the volume of each hydrogen peroxide must not be less than 45ml.");
                }
            }
        }

        // Pouring runs every frame, whatever the state.
        QingDao();
    }

    public void CXSY()
    {
        // Links are removed and Lab3D reset before the reload, so the reloaded scene starts fresh.
        // currentSceneName is the value Start set.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    void TianChongYP()
    {
        // Clearing first leaves each cylinder with only the one substance added below.
        labYaSuoQiPing1.chemContainer.ClearYP();
        labYaSuoQiPing2.chemContainer.ClearYP();
        labYaSuoQiPing1.chemContainer.AddYP("CO", 1f);
        labYaSuoQiPing2.chemContainer.AddYP("NaOH", 1f);
    }
    void QingDao()
    {
        Vector3 sendYaoPinPosition = labLouDou.gmeObj.transform.TransformPoint(labLouDou.labRongQi.qingDaoPoint);
        Ray ray = new Ray(sendYaoPinPosition, Vector3.down);
        // The bit shift builds a mask for the RaycastTox layer only. The ray is cast 0.5 units
        // downward.
        int layerMask = 1 << LayerMask.NameToLayer("RaycastTox");
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
        {
            GameObject goLab = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
            // A hit on labLouDou itself is ignored. The check compares names, not references.
            if (goLab.name == labLouDou.name)
                return;
            LabObjectChem lab = Lab3D.FindLabObjectByGameObject(goLab) as LabObjectChem;
            if (lab != null)
            {
                if (lab.labRongQi.isQingDao)
                    return;
                if (lab.chemContainer.isMiFeng)
                    return;
                Vector3 eulerAngles = goLab.transform.eulerAngles;
                // Upright test on the z angle: within 1 degree of 0, or within 11 degrees of 360.
                // For example, z = 355 passes and z = 5 fails.
                if (UnityEngine.Mathf.Abs(eulerAngles.z) < 1 || UnityEngine.Mathf.Abs(eulerAngles.z - 360) < 11)
                {
                    Vector3 labLocalPoint = goLab.transform.TransformPoint(0, lab.labRongQi.yBottomQD, 0);
                    float levvel = labLocalPoint.y;
                    // Pours only when the pour point is less than maxHeightQD above the target's
                    // bottom, which is converted to world space on the line above.
                    if (sendYaoPinPosition.y - levvel < lab.labRongQi.maxHeightQD)
                    {
                        // The amount per frame is 0.05 × deltaTime × speedXiShuQD, so the rate
                        // depends on time, not frame rate. At 60 fps with a factor of 1, that is
                        // about 0.00083 per frame, or 0.05 per second. The source is labLvZhi's
                        // container.
                        LabRongQi.SendYaoPin("SolidLiquid", labLvZhi.chemContainer, lab.chemContainer, 0.05f * Time.deltaTime * labLvZhi.labRongQi.speedXiShuQD);
                        lab.labRongQi.isNeedInitSolid = true;
                    }
                }
            }
        }
    }
}
