/*
 * Runs one chemistry lab scene. Start links each public scene object to its lab wrapper, fills the
 * bottles and the beaker with starting reagents, and caches the smoke particle system on the iron
 * plate. Each frame, Update watches the iron plate container: water there triggers a one-time
 * ammonia water addition, NH4Cl drives smoke scaled by NH3 moles, and NH3 found in the plate or in
 * the YanBo reactions sets haveAnChou, which shows or hides a hint. The QK methods empty single
 * containers and reset flags, and CXSY reloads the scene. Update depends on references that only
 * Start assigns.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class chm_chu_081_S : MonoBehaviour
{
    public GameObject gmeGuangKouPingNH4HCO3;
    public GameObject gmeGuangKouPingNH4CL;
    public GameObject gmeGuangKouPingNH42SO4;
    public GameObject gmeGuangKouPingKCl;
    public GameObject gmeGuangKouPingK2SO4;
    public GameObject gmeGuangKouPingCa10PO46F2;
    public GameObject gmeGuangKouPingCaH2PO42;
    public GameObject gmeGuangKouPing60mlCaOH2;
    public GameObject gmeShaoBei;
    public GameObject gmeYanBo;
    public GameObject gmeTiePian;
    public GameObject gmeTieJiaTai;
    /// <summary>
    /// Wrappers found in Start by matching the public GameObjects above. One with no match stays
    /// null, and so does a match that is not a LabObjectChem, because of the `as` cast.
    /// </summary>
    LabObjectChem labGuangKouPingNH4HCO3;
    LabObjectChem labGuangKouPingNH4CL;
    LabObjectChem labGuangKouPingNH42SO4;
    LabObjectChem labGuangKouPingKCl;
    LabObjectChem labGuangKouPingK2SO4;
    LabObjectChem labGuangKouPingCa10PO46F2;
    LabObjectChem labGuangKouPingCaH2PO42;
    LabObjectChem labGuangKouPing60mlCaOH2;
    LabObjectChem labShaoBei;
    LabObjectChem labYanBo;
    LabObjectChem labTiePian;
    LabObject labTieJiaTai;
    GameObject smokeNH4Cl;
    ParticleSystem psSmoke;
    /// <summary>
    /// A copy of the emission module, but in Unity writes to it still change psSmoke's emission.
    /// </summary>
    ParticleSystem.EmissionModule empsSmoke;
    public GameObject gmeMessage;
    private Text txtMessage;
    /// <summary>
    /// True while NH3 is detected in the plate or the YanBo container; it decides whether the hint
    /// message is shown.
    /// </summary>
    private bool haveAnChou;
    /// <summary>
    /// Guards the one-time ammonia water addition. Only QKTP clears it.
    /// </summary>
    private bool isAddNH3H2O;

    // Use this for initialization
    void Start ()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.1f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chu-076-S";
        Lab3D.currentSceneTitleName = "教材实验7：氨的催化氧化";
        Lab3D.currentSceneNotesName = "2-4-2氨的催化氧化";
        Lab3D.titleNamePY = "jiangu7yannibingqian-yantouhu-bacao-Pg05";
        // Every lab object is checked against every public reference, so each reference gets its
        // wrapper and starting contents from whichever object matches it.
        foreach (LabObject lab in Lab3D.labObjs)
        {
            if (lab.gmeObj==gmeGuangKouPingNH4HCO3)
            {
                labGuangKouPingNH4HCO3 = lab as LabObjectChem;
                labGuangKouPingNH4HCO3.chemContainer.AddYP_By_ml("NH4HCO3", 30f);
            }
            if (lab.gmeObj==gmeGuangKouPingNH4CL)
            {
                labGuangKouPingNH4CL = lab as LabObjectChem;
                labGuangKouPingNH4CL.chemContainer.AddYP_By_ml("NH4Cl", 30f);
            }
            if (lab.gmeObj==gmeGuangKouPingNH42SO4)
            {
                labGuangKouPingNH42SO4 = lab as LabObjectChem;
                labGuangKouPingNH42SO4.chemContainer.AddYP_By_ml("(NH4)2SO4", 30f);
            }
            if (lab.gmeObj==gmeGuangKouPingKCl)
            {
                labGuangKouPingKCl = lab as LabObjectChem;
                labGuangKouPingKCl.chemContainer.AddYP_By_ml("KCl", 30f);
            }
            if (lab.gmeObj==gmeGuangKouPingK2SO4)
            {
                labGuangKouPingK2SO4 = lab as LabObjectChem;
                labGuangKouPingK2SO4.chemContainer.AddYP_By_ml("K2SO4", 30f);
            }
            if (lab.gmeObj==gmeGuangKouPingCa10PO46F2)
            {
                labGuangKouPingCa10PO46F2 = lab as LabObjectChem;
                labGuangKouPingCa10PO46F2.chemContainer.AddYP_By_ml("Ca[PO4] F", 30f);
            }
            if (lab.gmeObj==gmeGuangKouPingCaH2PO42)
            {
                labGuangKouPingCaH2PO42 = lab as LabObjectChem;
                labGuangKouPingCaH2PO42.chemContainer.AddYP_By_ml("Ca(H2PO4)2",30f);
            }
            if (lab.gmeObj==gmeGuangKouPing60mlCaOH2)
            {
                labGuangKouPing60mlCaOH2 = lab as LabObjectChem;
                labGuangKouPing60mlCaOH2.chemContainer.AddYP_By_ml("Ca(OH)2", 30f);
            }
            if (lab.gmeObj==gmeShaoBei)
            {
                labShaoBei = lab as LabObjectChem;
                labShaoBei.chemContainer.AddYP_By_ml("水", 80f);
                labShaoBei.chemContainer.isDissolving = true;
            }
            if (lab.gmeObj==gmeYanBo)
            {
                labYanBo = lab as LabObjectChem;
                labYanBo.chemContainer.isDissolving = true;
                labYanBo.isMenuEnable = false;
            }
            if (lab.gmeObj==gmeTiePian)
            {
                labTiePian = lab as LabObjectChem;
                labTiePian.chemContainer.isDissolving = true;
            }
            if (lab.gmeObj==gmeTieJiaTai)
            {
                labTieJiaTai = lab;
                labTieJiaTai.intDates[0] = 0;
                labTieJiaTai.intDates[1] = 0;
            }

        }

        // The smoke child is looked up by name under the iron plate. It starts inactive and
        // stopped until NH4Cl appears in the plate.
        smokeNH4Cl = Lab3D.GetChildGameObjectByName(gmeTiePian, "氯化铵");
        psSmoke = smokeNH4Cl.GetComponent<ParticleSystem>();
        empsSmoke = psSmoke.emission;
        smokeNH4Cl.SetActive(false);
        psSmoke.Stop();
        txtMessage = Lab3D.GetChildGameObjectByName(gmeMessage, "txtMessage").GetComponent<Text>();

    }

    // Update is called once per frame
    void Update ()
    {
        float molH2O;
        float molNH3;
        float molNH4CL;

        // Once water is on the iron plate, NH3·H2O is added once at one third of the water's
        // moles. For example, 0.3 mol H2O adds 0.1 mol, however long the water stays.
        if (labTiePian.chemContainer.GetYPIndex("H2O") != -1)
        {
            molH2O = labTiePian.chemContainer.yp_mol[labTiePian.chemContainer.GetYPIndex("H2O")];
            if (!isAddNH3H2O)
            {
                labTiePian.chemContainer.AddYP("NH3·H2O", molH2O / 3f);
                isAddNH3H2O = true;
            }
            // A true set here can still be replaced later in the same frame by the ChemHaveNH3
            // calls.
            if (labTiePian.chemContainer.yp_mol[labTiePian.chemContainer.GetYPIndex("NH3")] > 0f)
            {
                haveAnChou = true;
            }
        }

        // Smoke is only updated while both NH3 and NH4OH are present. Otherwise it keeps whatever
        // state the last frame left.
        if (labTiePian.chemContainer.GetYPIndex("NH3") != -1 && labTiePian.chemContainer.GetYPIndex("NH4OH") != -1)
        {
            molNH3 = labTiePian.chemContainer.yp_mol[labTiePian.chemContainer.GetYPIndex("NH3")];
            molNH4CL = labTiePian.chemContainer.GetYPIndex("NH4Cl") != -1 ? labTiePian.chemContainer.yp_mol[labTiePian.chemContainer.GetYPIndex("NH4Cl")] : 0f;
            if (molNH4CL > 0) {
                smokeNH4Cl.SetActive(true);
                // The ammonia particle child is stopped so that only the NH4Cl smoke shows.
                Lab3D.GetChildGameObjectByName(gmeTiePian, "氨").GetComponent<ParticleSystem>().Stop();
                if (!psSmoke.isPlaying) {
                    psSmoke.Play();
                }
                empsSmoke.type = ParticleSystemEmissionType.Time;
                // The rate grows with NH3 moles: 0.002 mol gives 10000 × 0.002 = 20 particles per
                // second.
                empsSmoke.rate = new ParticleSystem.MinMaxCurve(10000f * molNH3);
                smokeNH4Cl.transform.localPosition = new Vector3(0.0f, 0.01f, 0.0f);
            } else {
                psSmoke.Stop();
            }
        }

        // The order matters. If both containers have reactions, the YanBo check replaces the
        // plate's result; a container with no reactions leaves the flag unchanged.
        ChemHaveNH3(labTiePian);
        ChemHaveNH3(labYanBo);

        if (haveAnChou)
        {
            // The text is set only when the message becomes visible, not rewritten every frame.
            if (!gmeMessage.activeInHierarchy) {
                gmeMessage.SetActive(true);
                txtMessage.text = "注：本实验解释中不能出现Ca2+,HCO3等离子。";
            }
        }
        else
        {
            // With no NH3, the message is hidden and its text cleared on every frame.
            gmeMessage.SetActive(false);
            txtMessage.text = string.Empty;
        }
    }

    public void CXSY()
    {
        // Resets Lab3D state before reloading, so the scene starts again with fresh containers.
        Lab3D.Init1();
        SceneManager.LoadScene("chu-076-S");
    }

    /// <summary>
    /// 清空试剂烧杯
    /// </summary>
    public void QKSB()
    {
        labShaoBei.chemContainer.ClearYP();
        LabRongQi.initGasDX(labShaoBei.chemContainer);

        // Refills the beaker with the same 80 ml of water that Start gives it.
        labShaoBei.chemContainer.AddYP_By_ml("水", 80f);
    }

    /// <summary>
    /// 清空铁片烧杯
    /// </summary>
    public void QKTP()
    {
        labTiePian.chemContainer.ClearYP();
        // The reaction list is cleared too, so ChemHaveNH3 no longer finds old NH3 products in it.
        labTiePian.chemContainer.fcs.Clear();
        LabRongQi.initGasDX(labTiePian.chemContainer);

        if (smokeNH4Cl.activeInHierarchy)
        {
            smokeNH4Cl.SetActive(false);
        }
        // Clears the flags so the hint hides on the next frame and water put on the plate again
        // brings its ammonia water again.
        haveAnChou = false;
        isAddNH3H2O = false;
    }

    /// <summary>
    /// 清空盐铂烧杯
    /// </summary>
    public void QKYB()
    {
        labYanBo.chemContainer.ClearYP();
        labYanBo.chemContainer.fcs.Clear();
        LabRongQi.initGasDX(labYanBo.chemContainer);
        // Only the hint flag is cleared here; isAddNH3H2O keeps its value.
        haveAnChou = false;
    }

    private void ChemHaveNH3(LabObjectChem labObj)
    {
        // With no reactions the flag is left as it was, not cleared.
        if (labObj.chemContainer.fcs.Count <= 0)
            return;

        foreach(ChemFCS fcs in labObj.chemContainer.fcs)
        {
            for(int j = 0; j < fcs.productCount; j++)
            {
                // Any remaining amount above 1e-30 mol counts as present, and a match returns at
                // once with the flag true.
                if(fcs.strProduct[j] == "NH3" && fcs.fLastMol > 1e-30)
                {
                    haveAnChou = true;
                    return;
                }
                // Each product that does not match sets the flag false, so with no NH3 product the
                // loop ends false.
                haveAnChou = false;
            }
        }
    }

    private void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
    {
        // The child whose name starts with BiaoQian is turned to 270 degrees about Y while
        // isQingDao is true, and back to 0 otherwise.
        if (Labobj.labRongQi.isQingDao)
        {
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0.0f, 90.0f * 3f, 0.0f);
        }
        else
        {
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0.0f, 90.0f * 0f, 0.0f);
        }

    }
}
