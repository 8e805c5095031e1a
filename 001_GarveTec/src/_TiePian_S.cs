/*
 * Builds a LabObjectChem for the GameObject this component sits on and adds it to Lab3D.labObjs at
 * the end of Awake, after filling its naming, physics limits, link properties, bounding box and
 * menu. Start fills the labRongQi step tables, scaled by initMeshScale and by the mlType volume.
 * It also takes the four child particle systems, restores the transform saved in Awake and runs
 * Update once by hand. Each Update draws the contents and particles, rebuilds mass from the
 * rigidbody, chemContainer and linked-by objects, and switches physics while the object is dragged
 * or isQingDao. It then refreshes link positions around the Lab3D link and clamp calls. LateUpdate
 * hands every particle system to LabRongQi.PSXiuZheng.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class _TiePian_S : MonoBehaviour
{
    /// <summary>
    /// The GameObject this component is attached to; labObj.gmeObj points to the same object, so
    /// writes through either one move the same transform.
    /// </summary>
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeJiaChi;
    /// <summary>
    /// Set to 0.8 in Awake before the menu position uses it, then multiplied into every geometric
    /// step value in Start.
    /// </summary>
    private float initMeshScale;
    private GameObject gmeQingDaoPoint;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Assigned from outside this class and passed to DrawZhengQi in Update whenever
    /// chemContainer.isMiFeng is false at that point.
    /// </summary>
    public ParticleSystem psParticleSteam;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;
    private LabObjectChem labObj;
    /// <summary>
    /// Parsed with float.Parse for each volume entry in Start, where every volume is multiplied by
    /// mlType / 75; with "300" that factor is 4.
    /// </summary>
    private string mlType;
    private float halfR;

    void Awake()
    {
        gmeObjMain = gameObject;
        // Update switches shadow casting on this child's Renderer.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");
        mlType = "300";
        // The counter is post-incremented, so the name and showName share one number: with
        // ObjNameNO at 5 the name is TiePian5, the counter becomes 6 and showName is built from 6
        // - 1 = 5.
        gmeObjMain.name = "TiePian" + Lab3D.ObjNameNO++;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        initMeshScale = 0.8f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        // Holds ten slots, one for each child found from SolidMeshKeLi0 to SolidMeshKeLi9; the
        // array is passed by ref to DrawAll every frame.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "对象" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "_TiePian_S";
        // Gives the container a back-reference to the object that owns it.
        labObj.chemContainer.labObj = labObj;
        // Snapshot of the starting transform; Start writes these three values back onto the
        // transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the Rigidbody mass once here; Update recomputes labObj.mass every frame from the
        // rigidbody plus the contents.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The position limits are the desktop bounds pulled in by 0.04 on X and Z, with Y running
        // from the desktop floor up to 3 above its top.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // The single link-by entry covers -0.5..0.5 on X and Z and 0..0.01 on Y;
        // UpdateLinkByPropertys writes index 0, so this must stay the first entry.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "position";
        linkByProperty.linkNameSW = "";
        linkByProperty.maxLinkCount = 30;
        linkByProperty.rangeMin.x = -0.5f;
        linkByProperty.rangeMax.x = 0.5f;
        linkByProperty.rangeMin.y = 0;
        linkByProperty.rangeMax.y = 0.01f;
        linkByProperty.rangeMin.z = -0.5f;
        linkByProperty.rangeMax.z = 0.5f;
        labObj.linkByPropertys.Add(linkByProperty);

        // This is the first of four link-to entries (position, rotation, eulerAngles, scale). name
        // here is already the renamed TiePian name set above, and UpdateLinkToPropertys overwrites
        // each entry's position every frame.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "position";
        linkToProperty.linkNameSW = name;
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "rotation";
        linkToProperty.linkNameSW = name;
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = -0.001f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.0001f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "eulerAngles";
        linkToProperty.linkNameSW = name;
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = -0.001f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.0001f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "scale";
        linkToProperty.linkNameSW = name;
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.0001f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, name);

        // The menu starts disabled; the menu-state block in Update runs only when both
        // isMenuEnable and isMenuAutoControl are true.
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // strMenu and iMenuState are sized to match iCount of 6; entries 0 and 1 start in state 0
        // and the rest in state 2.
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "记录";
        labObj.labMenu.iMenuState[0] = 0;
        labObj.labMenu.strMenu[1] = "上移";
        labObj.labMenu.iMenuState[1] = 0;
        labObj.labMenu.strMenu[2] = "下移";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "帮助";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "设置";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "清除";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.settingDialogName = "SettingDialogA";

        // Registration comes last, so the object appears in the shared list only once it is fully
        // configured.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // HRStep holds eight rows of two values, each scaled by initMeshScale; for example, row 7
        // column 0 is 0.0355 * 0.8 = 0.0284. The table must be filled before CreatInitMesh is
        // called below.
        labObj.labRongQi.HRCount = 8;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.00332f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.00575f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.01205f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.01579f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.02325f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.02839f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0332f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.0355f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.05f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // HVStep pairs a length scaled by initMeshScale with a volume scaled by mlType / 75. For
        // example, row 1 is 0.005 * 0.8 = 0.004 paired with 4 * 300 / 75 = 16, and the last row
        // gives 300.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.005f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 4 * float.Parse(mlType) / 75;
        labObj.labRongQi.HVStep[2, 0] = 0.0118f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 25 * float.Parse(mlType) / 75;
        labObj.labRongQi.HVStep[3, 0] = 0.0235f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 50 * float.Parse(mlType) / 75;
        labObj.labRongQi.HVStep[4, 0] = 0.0354f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 75 * float.Parse(mlType) / 75;

        // QDStep keeps column 0 unscaled, running down from 33 to 5, and scales the volume column
        // by mlType / 75 (row 5 is 250 * 4 = 1000); column 2 stays 0.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 33;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 25;
        labObj.labRongQi.QDStep[1, 1] = 5 * float.Parse(mlType) / 75;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 20;
        labObj.labRongQi.QDStep[2, 1] = 30 * float.Parse(mlType) / 75;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 15;
        labObj.labRongQi.QDStep[3, 1] = 80 * float.Parse(mlType) / 75;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 10;
        labObj.labRongQi.QDStep[4, 1] = 150 * float.Parse(mlType) / 75;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 5;
        labObj.labRongQi.QDStep[5, 1] = 250 * float.Parse(mlType) / 75;
        labObj.labRongQi.QDStep[5, 2] = 0;

        // QDSolidStep is symmetric about zero: -33 maps to 0.024, 0 maps to 0, and 33 maps to
        // -0.024 after scaling by 0.8.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -33;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.03f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 33;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.03f * initMeshScale;

        // fMaxV is the last HVStep volume times 1e-6, so 300 gives 0.0003. HVStep must be filled
        // before this line, and fMaxV is set before initGasDX is called.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Caches the emission and shape modules for the draw methods, then stops the system so
        // nothing emits until those methods run it.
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

        // Restores the transform from the Awake snapshot: the rotation is reset to identity and
        // then rotated by eulerAngles0, so the stored angles are not added to any earlier
        // rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // isRigidbody is set true in Awake, so this applies gravity on and kinematic off from the
        // labObj flags.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calls Update directly so that meshes, mass and links are set up during Start; Unity
        // still calls Update on its own afterwards.
        Update();
    }

    void Update()
    {
        // Both flags are reset at the top of every frame, before any drawing method reads the
        // container.
        labObj.chemContainer.isMiFeng = false;
        labObj.chemContainer.isDissolving = true;

        // Menu entries holding -1 are left alone; otherwise entries 0 and 1 end this block at 0.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 0;
                if (labObj.chemContainer.isMiFeng)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 0;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // The mesh and particle fields are passed by ref, so these calls may replace the
        // references this component holds.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is the rigidbody mass plus all_zhi_liang * 0.001 minus all_fuli, plus the mass of
        // each linked-by object. For example, 0.1 + 50 * 0.001 - 0.01 = 0.14 before any linked
        // objects are added.
        labObj.mass = 0f;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkedByLabObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked-by object's mass is skipped only while the mouse is in state 1 and that
            // object is on the MouseCtrl layer.
            if (Lab3D.mouseState != 1 || linkedByLabObject.gmeObj.layer != LayerMask.NameToLayer("MouseCtrl"))
            {
                labObj.mass += linkedByLabObject.mass;
            }
        }

        // While isQingDao is set, or while this object is dragged, the body floats: gravity is
        // turned off, it is put to sleep and its velocity is zeroed. Otherwise the labObj flags
        // are restored and horizontal velocity is zeroed, keeping only the fall speed.
        if (labObj.labRongQi.isQingDao || (gmeObjMain.layer == LayerMask.NameToLayer("MouseCtrl") && Lab3D.mouseState == 1))
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Shadows are cast when the global flag is set or the object is on the MouseCtrl layer,
        // and turned off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("MouseCtrl"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // Link positions are refreshed before Lab3D.UpdateLinkTos and the snap to linked objects,
        // then refreshed again after FixPosition so the stored positions match the final clamped
        // transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void LateUpdate()
    {
        // Each child's local position is passed along; the last argument is 0 for both bubble
        // systems and 1 or 2 for the two FennerelDian systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    public void UpdateLinkByPropertys()
    {
        // Only index 0 is written, which matches the single link-by entry added in Awake.
        labObj.linkByPropertys[0].position = gmeObjMain.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // All four link-to entries receive the same world position, whatever their linkType.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // No snapping happens while the object is being dragged.
        if (gmeObjMain.layer == LayerMask.NameToLayer("MouseCtrl") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any non-scale link makes the body kinematic and places it at the link-by position
            // plus relativePosition. Update restores isKinematic from labObj earlier in the same
            // frame, so this is applied again on every frame the link holds.
            if (linkedTo.linkType != "scale")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A scale link acts only while the object is on the MouseCtrl layer or it is the only
            // link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("MouseCtrl") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            // For a scale link, only Z is copied from the linked object, so X and Y keep their
            // current values.
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                GameObject linkedGameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGameObject.transform.position.z);
            }
        }
    }
}
