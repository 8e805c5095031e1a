/*
 * Runs one chemistry lab scene. Start sets up the camera and titles, caches the scene's lab
 * objects by matching their GameObjects, loads reagents and locks some menus. Each frame, Update
 * runs the grinding, stirring and dropper checks, then a step counter (istate 0 to 3) that shows
 * the next hint once the beaker and glass sheet meet each condition. It also records the beaker's
 * solid NH4Cl moles, splitting readings by whether the glass sheet sits level with the beaker.
 * Once the level reading is more than 0.01 mol above the other, it attaches the sheet to the
 * beaker and starts a slow reaction. CXSY reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class chm_zenvano_042_S : MonoBehaviour
{ 
    public GameObject gmeShaoBei;
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeGuangKouPing1;
    public GameObject gmeGuangKouPing2;
    public GameObject gmeYanBo;
    public GameObject gmeBoLiBang, gmeBoLiPian;

    LabObjectChem labShaoBei, labShiJiPing1, labShiJiPingDiGuan1, labGuangKouPing1, labGuangKouPing2;
    LabObjectChem labYanBo, labBoLiBang, labBoLiPian;
    /// <summary>
    /// Step counter, raised from 0 to 3 only in order by the checks in Update.
    /// </summary>
    int istate = 0;
    float timer;
	/// <summary>
	/// Latched true by YanMoTest and never cleared here; it gates step 1 and picks the stirring
	/// reaction speed.
	/// </summary>
	bool hasYanMo = false;
    /// <summary>
    /// Child of the beaker shown in place of the glass rod while stirring.
    /// </summary>
    GameObject boLiBangJiaoBan;
    /// <summary>
    /// Last solid NH4Cl mole readings, split by glass sheet height; their difference triggers
    /// attaching the sheet.
    /// </summary>
    float NH4ClOutPian, NH4ClInPian;
    public GameObject gmeYouMa;
    public GameObject buttonCXSY;
    bool showTiShi;
	
    void Awake()
    {
        Lab3D.environmentQiTi = "氮气";
    }

    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.26f, -0.62f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.22f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        // Called after the position, look-at, field-of-view and colour fields above are set.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "Scene_1";
        Lab3D.currentSceneTitleName = "侯氏制碱法中关键的操作";
        Lab3D.currentSceneNotesName = "侯氏制碱法中关键的操作";
        Lab3D.titleNamePY = "侯氏制碱法中关键的操作";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        // Update uses these cached fields without null checks, so each assigned GameObject must be
        // present in Lab3D.labObjs.
        foreach (LabObject lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeShaoBei)
            {
                labShaoBei = lab as LabObjectChem;
                // Reaction speed starts at 0 with auto reaction off, so nothing reacts in the
                // beaker until jiaoBanTest or the sheet step raises the speed.
                labShaoBei.chemContainer.isDissolving = true;
                labShaoBei.isMenuEnable = false;
                labShaoBei.chemContainer.fanYingSpeed = 0;
                boLiBangJiaoBan = Lab3D.GetChildGameObjectByName(gmeShaoBei, "BoLiBangJiaoBan");
                labShaoBei.chemContainer.isAutoFanYing = false;
                labShaoBei.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("固体铁架(2个固定夹台)")]);
                continue;
            }
            if (lab.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = lab as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP_By_ml("饱和NaCl", 50);
                continue;
            }
            if (lab.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = lab as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("饱和NaCl", 2);
                continue;
            }
            if (lab.gmeObj == gmeGuangKouPing1)
            {
                labGuangKouPing1 = lab as LabObjectChem;
                labGuangKouPing1.chemContainer.AddYP("饱和NH3", 0.2f);
                labGuangKouPing1.isMenuEnable = false;
                continue;
            }
            if (lab.gmeObj == gmeGuangKouPing2)
            {
                labGuangKouPing2 = lab as LabObjectChem;
                labGuangKouPing2.chemContainer.AddYP("NAHCO3", 0.8f);
                labGuangKouPing2.isMenuEnable = false;
                continue;
            }
            if (lab.gmeObj == gmeYanBo)
            {
                // Leaves the first two menu entries and sets every later entry to -1.
                for (int j = 2; j < lab.labMenu.iCount; ++j)
                {
                    lab.labMenu.iMenuState[j] = -1;
                }
                labYanBo = lab as LabObjectChem;
                continue;
            }
            if (lab.gmeObj == gmeBoLiBang)
            {
                labBoLiBang = lab as LabObjectChem;
                continue;
            }
            if (lab.gmeObj == gmeBoLiPian)
            {
                labBoLiPian = lab as LabObjectChem;
                continue;
            }
        }

        _MessageTiShi_S._instance.ShowMessage("使用药匙将粉末状的NH4Cl取走。", "实验过程中请戴防护眼镜与橡皮手套。");

        Lab3D.mouseState = 0;
    }

    // Update is called once per frame
    void Update()
    {
        YanMoTest();
        jiaoBanTest();
        JiaoTouCtr();

        // Step 0 to 1 needs more than 19.5 of 饱和NH3 by yp_zhiliang in the beaker and grinding
        // already done.
        if (labShaoBei.chemContainer.GetYPIndex("饱和NH3") != -1
            && labShaoBei.chemContainer.yp_zhiliang[labShaoBei.chemContainer.GetYPIndex("饱和NH3")] > 19.5f
            && hasYanMo
            && istate == 0)
        {
            _MessageTiShi_S._instance.ShowMessage("StepHint1", "StepNote1");
            istate = 1;
        }

        // Runs only while the glass sheet holds 饱和NaCl and at least one object is linked to it.
        if (labBoLiPian.chemContainer.GetYPIndex("饱和NaCl") != -1 && labBoLiPian.linkedBys.Count > 0)
        {
            if (istate == 1)
            {
                _MessageTiShi_S._instance.ShowMessage("StepHint2", "StepNote2");
                istate = 2;
            }
            // Step 2 to 3 needs more than 9.5 of NAHCO3 in the beaker.
            if (istate == 2
                && labShaoBei.chemContainer.GetYPIndex("NAHCO3") != -1
                && labShaoBei.chemContainer.yp_zhiliang[labShaoBei.chemContainer.GetYPIndex("NAHCO3")] > 9.5f)
            {
                _MessageTiShi_S._instance.ShowMessage("StepHint3", "StepNote3");
                istate = 3;
            }
            if (labShaoBei.chemContainer.GetYPIndex("固体NH4Cl") != -1)
            {
                Vector3 pianPos = gmeBoLiPian.transform.position;
                // For example, beaker y 0.1000 and sheet y 0.1015 differ by 0.0015, which is under
                // 0.002, so the reading goes to NH4ClInPian.
                if (Mathf.Abs(pianPos.y - gmeShaoBei.transform.position.y) < 0.002f)
                    NH4ClInPian = labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex("固体NH4Cl")];
                else
                    NH4ClOutPian = labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex("固体NH4Cl")];
            }
        }
        else if (labShaoBei.chemContainer.GetYPIndex("固体NH4Cl") != -1)
        {
            // Without salt on the sheet or a link to it, only the out-of-sheet reading is updated.
            NH4ClOutPian = labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex("固体NH4Cl")];
        }

        // For example, In 0.05 and Out 0.03 give 0.02, above 0.01, so the sheet is attached.
        if (NH4ClInPian - NH4ClOutPian > 0.01f)
        {
            // The sheet is parented to the beaker below, so this block runs once.
            if ((gmeBoLiPian.transform.parent == null))
            {
                gmeBoLiPian.transform.parent = gmeShaoBei.transform;
                gmeBoLiPian.GetComponent<BoxCollider>().isTrigger = true;
                // With its Rigidbody gone and its collider a trigger, the sheet moves with the
                // beaker as a child.
                Destroy(gmeBoLiPian.GetComponent<Rigidbody>());
                Lab3D.RemoveLinkTos(labBoLiPian, true);
                // Needs at least one entry in linkToPropertys.
                labBoLiPian.linkToPropertys.RemoveAt(0);
                labShaoBei.isUseGravity = false;
                labShaoBei.isKinematic = false;
                labShaoBei.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.02f, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z + 0.02f);
                boLiBangJiaoBan.SetActive(false);
                // jiaoBanTest parks the rod at y 1000, so a height above 100 means it is parked
                // and is returned to the desk.
                if (gmeBoLiBang.transform.position.y > 100f)
                {
                    labBoLiBang.gmeObj.transform.position = new Vector3(-0.226f, 0, 0);
                }
                labShaoBei.chemContainer.fanYingSpeed = 0.1f;
                _MessageTiShi_S._instance.ShowMessage("StepHint4", "StepNote4");
            }
        }

        if (labShaoBei.chemContainer.GetYPIndex("固体NH4Cl") != -1)
        {
            float mol = labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex("固体NH4Cl")];
            // Shows the warning only while the mole amount is strictly between 0.01 and 0.015 and
            // showTiShi is true, then turns the flag off.
            if (mol > 0.01f && mol < 0.015f && showTiShi)
            {
                WaringMessage._instance.ShowWarningMesssage("WarningHint", 0, 100f);
                showTiShi = false;
            }
        }
    }

    void YouMaCtr()
    {
        // When the object is on the BoLiPian layer and mouseState is 0, clamps local x: any value
        // above 0.075 becomes 0.085.
        if (gmeYouMa.layer == LayerMask.NameToLayer("BoLiPian") && Lab3D.mouseState == 0)
        {
            if (gmeYouMa.transform.localPosition.x > 0.075f)
            {
                gmeYouMa.transform.localPosition = new Vector3(0.085f, gmeYouMa.transform.localPosition.y, gmeYouMa.transform.localPosition.z);
            }
        }
    }

    void JiaoTouCtr()
    {
        // Snaps the dropper's x to the sheet's x when it is within 0.025 sideways and less than
        // 0.1 above the sheet.
        if (gmeShiJiPingDiGuan1.layer == LayerMask.NameToLayer("BoLiPian") && Lab3D.mouseState == 0)
        {
            Vector3 v = gmeShiJiPingDiGuan1.transform.position;
            if (Mathf.Abs(v.x - gmeBoLiPian.transform.position.x) < 0.025f
                && gmeShiJiPingDiGuan1.transform.position.y - gmeBoLiPian.transform.position.y < 0.1f)
            {
                gmeShiJiPingDiGuan1.transform.position = new Vector3(gmeBoLiPian.transform.position.x, gmeShiJiPingDiGuan1.transform.position.y, gmeShiJiPingDiGuan1.transform.position.z);
            }
        }
    }

    public void CXSY()
    {
        // Clears links and reinitialises Lab3D before loading the same scene by name.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    void YanMoTest()
    {
        // Grinding counts as done once the grinding container's reaction speed exceeds 1 while it
        // holds 饱和NH3.
        if (labYanBo.chemContainer.fanYingSpeed > 1
            && labYanBo.chemContainer.GetYPIndex("饱和NH3") != -1) hasYanMo = true;
    }

    void jiaoBanTest()
    {
        // Finds the container the rod position lies in, if any.
        LabObjectChem witchObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labBoLiBang, gmeBoLiBang.transform.position, out float waterDistance);
        if (witchObj != null)
        {
            // Only the beaker with solids inside counts. The rod is hidden by moving it to
            // (0,1000,0) and is cleared from ShowLine if selected. Stirring speed is 1 after
            // grinding, otherwise 0.5.
            if (witchObj == labShaoBei && labShaoBei.chemContainer.all_guti_tiji > 0)
            {
                boLiBangJiaoBan.SetActive(true);
                if (ShowLine.UseObj == labBoLiBang.gmeObj)
                    ShowLine.UseObj = null;
                labBoLiBang.gmeObj.transform.position = new Vector3(0, 1000, 0);
                labShaoBei.labRongQi.isJiaoBan = true;
                if (hasYanMo) labShaoBei.chemContainer.fanYingSpeed = 1;
                else labShaoBei.chemContainer.fanYingSpeed = 0.5f;
            }
        }
    }
}
