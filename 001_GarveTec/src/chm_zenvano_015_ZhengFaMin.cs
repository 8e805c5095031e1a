/*
 * Sets up and drives one lab container object in a Unity scene. Awake builds a LabObjectChem
 * record with movement limits, link points and a menu, and registers it in Lab3D.labObjs. Start
 * then fills the labRongQi tables, which depend on initMeshScale and mlType from Awake. Each
 * frame, Update redraws the contents and particles through labRongQi, recomputes total mass,
 * switches the Rigidbody between held and free states, and sets shadows. It then resolves links,
 * refreshing the link positions both before and after the transform moves. LateUpdate corrects the
 * four particle systems.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// Update, LateUpdate and the link helpers use labObj and the cached children directly, so they
/// rely on Awake and Start having run first.
/// </summary>
public class chm_zenvano_015_ZhengFaMin : MonoBehaviour
{
    GameObject gmeObjMain;

    GameObject gmeBody, gmeJiaChi;
    /// <summary>
    /// Uniform factor of 0.96 applied to every geometric table entry in Start and to the menu
    /// position; for example, 0.0355 becomes 0.03408.
    /// </summary>
    float initMeshScale;
    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    /// <summary>
    /// Passed to DrawZhengQi each frame, but only while chemContainer.isMiFeng is false.
    /// </summary>
    public ParticleSystem psParticleSteam;

    GameObject gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;

    LabObjectChem labObj;
    /// <summary>
    /// Kept as a string and parsed in Start. Each volume-related entry is multiplied by its value
    /// over 75, so "75" leaves the entries unchanged and "150" would double them.
    /// </summary>
    string mlType;
    float halfR;
    /// <summary>
    /// Child whose world position is copied into the single LinkByProperty each time
    /// UpdateLinkByPropertys runs.
    /// </summary>
    GameObject gmeRongQi;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, string.Empty);
        gmeRongQi = Lab3D.GetChildGameObjectByName(gmeObjMain, "清导轴线参考点");
        gmeJiaChi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "钢制加持");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "强气泡A");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "强气泡B");

        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "沉淀A");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "沉淀B");
        mlType = "75";
        gmeObjMain.name = "ZhengFaMin" + Lab3D.ObjNameNO++;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "液相");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气相");
        initMeshScale = 0.96000004f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固相");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固相粉末");
        // Ten slots, filled from children whose names start with the prefix followed by 0 through
        // 9.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固相" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "蒸发皿" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "chem_alc_chm_zenvano_015_ZhengFaMin(Clone)";
        // Back-reference so the chemistry container can reach its owning record.
        labObj.chemContainer.labObj = labObj;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the Rigidbody mass once here, so the root object must carry a Rigidbody when Awake
        // runs.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Movement box inset 0.04 from the desktop edges in X and Z. In Y it runs from the desktop
        // minimum up to 3 above the desktop maximum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        // X and Y rotation limits use type 1 and Z uses type 0; only the minimum angles are set
        // here.
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // Accepts at most one incoming link, within ±0.03 in X and Z and ±0.05 in Y.
        // UpdateLinkByPropertys writes to index 0, so this entry must stay first in the list.
        Lab3D.LinkByProperty lBy = new Lab3D.LinkByProperty();
        lBy.linkType = "基准";
        lBy.linkNameSW = "清导轴线参考点";
        lBy.maxLinkCount = 1;
        lBy.rangeMin.x = -0.03f; lBy.rangeMax.x = 0.03f;
        lBy.rangeMin.y = -0.05f; lBy.rangeMax.y = 0.05f;
        lBy.rangeMin.z = -0.03f; lBy.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(lBy);

        // Four outgoing link points are added. Each zero position set here is overwritten with the
        // object's own position every time UpdateLinkToPropertys runs.
        Lab3D.LinkToProperty link = new Lab3D.LinkToProperty();
        link.linkType = "基准";
        link.linkNameSW = string.Empty;
        link.position = new Vector3(0, 0, 0);
        link.yRevType = 1;
        // The first entry sets only a Y range of 0.0035; the other three set reverse types and
        // ranges on all three axes.
        link.rangeMin.y = 0.0035f;
        labObj.linkToPropertys.Add(link);
        link = new Lab3D.LinkToProperty();
        link.linkType = "软管气出";
        link.linkNameSW = string.Empty;
        link.position = new Vector3(0, 0, 0);
        link.xRevType = 1; link.rangeMin.x = -0.001f;
        link.yRevType = 1; link.rangeMin.y = 0f;
        link.zRevType = 1; link.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(link);
        link = new Lab3D.LinkToProperty();
        link.linkType = "软管液出";
        link.linkNameSW = string.Empty;
        link.position = new Vector3(0, 0, 0);
        link.xRevType = 1; link.rangeMin.x = -0.001f;
        link.yRevType = 1; link.rangeMin.y = 0f;
        link.zRevType = 1; link.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(link);
        link = new Lab3D.LinkToProperty();
        link.linkType = "清导轴线参考点";
        link.linkNameSW = string.Empty;
        link.position = new Vector3(0, 0, 0);
        link.xRevType = 1; link.rangeMin.x = -0.001f;
        link.yRevType = 1; link.rangeMin.y = 0f;
        link.zRevType = 1; link.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(link);
        Lab3D.AddTCBoxA(labObj, string.Empty);

        // The menu starts disabled, so the auto-control branch in Update runs only after
        // isMenuEnable has been set true.
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        // 30 × 0.96 gives 28.8 for both X and Y.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // Entries 0 and 1 start at state 1 and the rest at -1. Update never changes entries whose
        // state is -1.
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "盖子";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "软管";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "过滤柱";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "底座";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "加热";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "倾倒";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.settingDialogName = "lab_alc_setting_dialog_128x128";
        // Registered last, after every field above has been set.
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        int i = 0;
        labObj.labRongQi.HRCount = 8;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[i, 0] = 0 * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.03524f * initMeshScale; i++;
        labObj.labRongQi.HRStep[i, 0] = 0.00575f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.04001f * initMeshScale; i++;
        labObj.labRongQi.HRStep[i, 0] = 0.01205f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.05002f * initMeshScale; i++;
        labObj.labRongQi.HRStep[i, 0] = 0.01579f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.05427f * initMeshScale; i++;
        labObj.labRongQi.HRStep[i, 0] = 0.02325F * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.05973f * initMeshScale; i++;
        labObj.labRongQi.HRStep[i, 0] = 0.02839f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.06258f * initMeshScale; i++;
        labObj.labRongQi.HRStep[i, 0] = 0.0332f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.0699f * initMeshScale; i++;
        labObj.labRongQi.HRStep[i, 0] = 0.0355f * initMeshScale; labObj.labRongQi.HRStep[i, 1] = 0.07f * initMeshScale; i++;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Four rows. Column 0 is scaled by initMeshScale, and column 1 by mlType over 75, which
        // gives 0, 24, 60 and 75 for "75".
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        int j = 0;
        labObj.labRongQi.HVStep[j, 0] = 0 * initMeshScale; labObj.labRongQi.HVStep[j, 1] = 0; j++;
        labObj.labRongQi.HVStep[j, 0] = 0.0131f * initMeshScale; labObj.labRongQi.HVStep[j, 1] = 24 * float.Parse(mlType) / 75F; j++;
        labObj.labRongQi.HVStep[j, 0] = 0.0267f * initMeshScale; labObj.labRongQi.HVStep[j, 1] = 60 * float.Parse(mlType) / 75F; j++;
        labObj.labRongQi.HVStep[j, 0] = 0.0353f * initMeshScale; labObj.labRongQi.HVStep[j, 1] = 75 * float.Parse(mlType) / 75F; j++;

        // Six rows with column 0 falling from 33 to 5 and column 1 rising from 0 to 250, scaled by
        // mlType over 75. Column 2 is always 0.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        int k = 0;
        labObj.labRongQi.QDStep[k, 0] = 33; labObj.labRongQi.QDStep[k, 1] = 0; labObj.labRongQi.QDStep[k, 2] = 0f;
        k++;
        labObj.labRongQi.QDStep[k, 0] = 25; labObj.labRongQi.QDStep[k, 1] = 5 * float.Parse(mlType) / 75F; labObj.labRongQi.QDStep[k, 2] = 0f;
        k++;
        labObj.labRongQi.QDStep[k, 0] = 20; labObj.labRongQi.QDStep[k, 1] = 30 * float.Parse(mlType) / 75F; labObj.labRongQi.QDStep[k, 2] = 0f;
        k++;
        labObj.labRongQi.QDStep[k, 0] = 15; labObj.labRongQi.QDStep[k, 1] = 80 * float.Parse(mlType) / 75F; labObj.labRongQi.QDStep[k, 2] = 0f;
        k++;
        labObj.labRongQi.QDStep[k, 0] = 10; labObj.labRongQi.QDStep[k, 1] = 150 * float.Parse(mlType) / 75F; labObj.labRongQi.QDStep[k, 2] = 0f;
        k++;
        labObj.labRongQi.QDStep[k, 0] = 5; labObj.labRongQi.QDStep[k, 1] = 250 * float.Parse(mlType) / 75F; labObj.labRongQi.QDStep[k, 2] = 0f;

        // Three rows pairing -33, 0 and 33 with 0.0288, 0 and -0.0288 after scaling by 0.96.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        int l = 0;
        labObj.labRongQi.QDSolidStep[l, 0] = -33; labObj.labRongQi.QDSolidStep[l, 1] = 0.03f * initMeshScale;
        l++;
        labObj.labRongQi.QDSolidStep[l, 0] = 0; labObj.labRongQi.QDSolidStep[l, 1] = 0;
        l++;
        labObj.labRongQi.QDSolidStep[l, 0] = 33; labObj.labRongQi.QDSolidStep[l, 1] = -0.03f * initMeshScale;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0156f * initMeshScale, 0.0046f * initMeshScale);
        labObj.labRongQi.yBottomQD = 0.00672f * initMeshScale;
        // 0.0355 × 0.96 + 0.05 gives 0.08408.
        labObj.labRongQi.maxHeightQD = 0.0355f * initMeshScale + 0.05f;
        labObj.labRongQi.SQXb2 = 4;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.0345f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initMeshScale;
        // Reads the last HVStep row, so HVStep must be filled first. With "75" this is 75 ×
        // 0.000001 = 0.000075.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Caches the emission and shape modules of each of the four particle systems and stops
        // each system, so none plays until a later draw call acts on it.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();
        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.psFennerelDianTypeA.Stop();
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        // Rotation is reset to identity before Rotate, so eulerAngles0 is applied from zero rather
        // than added to the prefab's current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one Update pass at once, so the contents, mass and link positions are set as soon
        // as Start returns.
        Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        labObj.chemContainer.isMiFeng = false;
        // Menu entries 0 and 1 are recomputed every frame: set to 1, then dropped to 0 by any
        // blocking condition.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng) { labObj.labMenu.iMenuState[0] = 0; }
                if (labObj.labRongQi.isQingDao) { labObj.labMenu.iMenuState[0] = 0; }
                if (labObj.labRongQi.isDaoZhi) { labObj.labMenu.iMenuState[0] = 0; }
                // Entry 0 is blocked while any other object is linked onto this one.
                if (labObj.linkedBys.Count > 0) { labObj.labMenu.iMenuState[0] = 0; }
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                // Entry 1 stays at 1 only while isDaoZhi or isQingDao is true.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // The cached children are passed by ref, so these calls can reassign the fields.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        // The child is looked up by name every frame. It is shown only while pouring with a solid
        // volume above zero.
        if (labObj.labRongQi.isQingDao && labObj.chemContainer.all_guti_tiji > 0)
        {
            Lab3D.GetChildGameObjectByName(labObj.gmeObj, "倾倒固体").SetActive(true);
        }
        else
        {
            Lab3D.GetChildGameObjectByName(labObj.gmeObj, "倾倒固体").SetActive(false);
        }

        float dengR = 0;
        labObj.labRongQi.DealQingDao(labObj, dengR);
        labObj.labRongQi.DealYiChu(labObj);

        // Total mass is the Rigidbody mass, plus all_zhi_liang × 0.001, minus all_fuli, plus the
        // mass of each linked-by object. For example, 0.1 + 20 × 0.001 - 0.005 gives 0.115 before
        // any links are added.
        labObj.mass = 0;
        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy lBy in labObj.linkedBys)
        {
            LabObject labObjBy = Lab3D.FindLabObjectByGuid(lBy.linkByGuid);
            // While the mouse state is 1, a linked object on the LabObj layer is skipped, so its
            // mass is not counted.
            if (Lab3D.mouseState == 1 && labObjBy.gmeObj.layer == LayerMask.NameToLayer("LabObj")) continue;
            labObj.mass += labObjBy.mass;
        }

        // Held means this object is on the LabObj layer while the mouse state is 1; gmeJiaChi is
        // shown only then.
        bool isHeld = gmeObjMain.layer == LayerMask.NameToLayer("LabObj") && Lab3D.mouseState == 1;
        if (isHeld)
        { gmeJiaChi.SetActive(true); }
        else
        { gmeJiaChi.SetActive(false); }

        // While held or pouring, gravity is off, the body sleeps and its velocity is zeroed, so
        // physics does not move it.
        if (isHeld || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            // Otherwise the stored flags are restored and the body is woken. Only horizontal
            // velocity is cleared, so the body can fall but not slide.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();

                Rigidbody rig = labObj.gmeObj.GetComponent<Rigidbody>();
                rig.velocity = new Vector3(0, rig.velocity.y, 0);
            }
        }

        // Shadows stay on when the global flag is set; otherwise they are on only while the object
        // is on the LabObj layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer == LayerMask.NameToLayer("LabObj"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        // Link positions are refreshed before links are applied and again after the transform
        // moves and is clamped, so the stored positions match the final pose.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // The fourth argument is 0 for both bubble systems and 1 and 2 for the two other systems.
        // Each call also receives that child's local position.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Index 0 is the single LinkByProperty added in Awake.
        labObj.linkByPropertys[0].position = gmeRongQi.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
        {
            // Every outgoing link point shares the root's world position.
            linkTo.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Nothing is snapped while the object is held.
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabObj") && Lab3D.mouseState == 1) return;
        foreach (Lab3D.LinkedTo lTo in labObj.linkedTos)
        {
            GameObject gmeTo;
            // Any link other than "基准" makes the body kinematic and places it at the other
            // object's link position plus the stored offset.
            if (lTo.linkType != "基准")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lTo.linkByProperty.position + lTo.relativePosition;
                continue;
            }

            // A "基准" link is applied only when the object is on the LabObj layer or has exactly
            // one link. Only Z is aligned to the target, and X and Y are kept.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("LabObj") && labObj.linkedTos.Count != 1) continue;
            if (Lab3D.FindLabObjectByGuid(lTo.guid) == null) { continue; }
            gmeTo = Lab3D.FindLabObjectByGuid(lTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTo.transform.position.z);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    Vector3 RoundPos(Vector3 center, float radius, float angle)
    {
        // Returns a point on a horizontal circle at the center's height. For example, center
        // (0,0,0), radius 1 and angle 90 give about (0, 0, 1).
        float pos_x = center.x + radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        float pos_y = center.y;
        float pos_z = center.z + radius * Mathf.Sin(angle * Mathf.Deg2Rad);
        return new Vector3(pos_x, pos_y, pos_z);
    }
}
