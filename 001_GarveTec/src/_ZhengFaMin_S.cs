/*
 * Sets up a container lab object in Awake: a LabObjectChem record with rigidbody flags, desktop
 * placement limits, one link-by point, several link-to entries and a six-entry menu, then adds it
 * to Lab3D.labObjs. Start fills the container's shape and volume tables, scaling lengths by
 * initMeshScale and volumes by mlType, and binds four particle systems to the record. Each frame,
 * Update refreshes menu states, recomputes mass, and switches the rigidbody between held and free.
 * It then redraws contents and effects and re-resolves links around a position clamp. LateUpdate
 * then corrects particle positions. Awake must run before Start, because Start reads labObj.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class _ZhengFaMin_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeJiaChi;

    /// <summary>
    /// Multiplier for every length in the shape tables and for the menu position; it is set to 5.2
    /// in Awake, so for example 0.00759 in Start becomes 0.039468.
    /// </summary>
    float initMeshScale;

    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children found by the prefixes keli0 through keli9; the array is passed by ref to
    /// DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Assigned in the inspector rather than looked up; it is handed to DrawZhengQi only when the
    /// container is not flagged as sealed.
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    LabObjectChem labObj;
    /// <summary>
    /// Capacity string parsed in Start to scale the volume columns by mlType/75; with "75" the
    /// factor is exactly 1.
    /// </summary>
    string mlType;
    private float halfR = 0.006f;
    GameObject gmeRongQi;

    /// <summary>
    /// all_Mass and Height are written only by ShowRongZhi and hold its last result.
    /// </summary>
    float all_Mass;
    float Height;
    /// <summary>
    /// Cubes spawned by ShowRongZhi; its count checks cap how many it adds.
    /// </summary>
    List<GameObject> cubeList = new List<GameObject>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        gmeObjMain = gameObject;
        // Children are found by name prefix. body drives shadow toggling, rongqi supplies the
        // link-by position and jiachi is shown only while the object is dragged.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "body");
        gmeRongQi = Lab3D.GetChildGameObjectByName(gmeObjMain, "rongqi");
        gmeJiaChi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "jiachi");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS-GuTiTi");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS-YeTiTi");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS-QingDaoFennerelDianLiener");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS-QingDaoFennerelDianLianXu");

        mlType = "75";
        // ObjNameNO is post-incremented, so each instance gets its own number; showName below uses
        // ObjNameNO - 1 to reuse that same number.
        gmeObjMain.name = "ZhengFaMin" + Lab3D.ObjNameNO++;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas");
        // Must be set before Start, where every table length and the menu position are multiplied
        // by it.
        initMeshScale = 5.2f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "fenmo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "keli" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "Ň©Îď" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "Prefabs/Element/Syringe";
        labObj.chemContainer.labObj = labObj;

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the mass from a Rigidbody on the root, so the prefab is expected to carry one.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The X and Z limits are the desktop bounds pulled in by 0.04 on each side; Y may go from
        // the desktop minimum to 3 above the desktop maximum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 3.0f, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // Single link-by point accepting at most one object within a box of ±0.03, ±0.05, ±0.03
        // around it. Its position is overwritten every frame with the rongqi child's world
        // position by UpdateLinkByPropertys, which reads index 0.
        Lab3D.LinkByProperty l1 = new Lab3D.LinkByProperty();
        l1.linkType = "LinkByProperty";
        l1.linkNameSW = "rongqi";
        l1.maxLinkCount = 1;
        l1.rangeMin = new Vector3(-0.03f, -0.05f, -0.03f);
        l1.rangeMax = new Vector3(0.03f, 0.05f, 0.03f);
        labObj.linkByPropertys.Add(l1);

        // Link-to entries for this object; whatever position is given here is replaced by the
        // root's world position in UpdateLinkToPropertys.
        Lab3D.LinkToProperty tlp = new Lab3D.LinkToProperty();
        tlp.linkType = "LinkToPropertyFromGeometricalParts";
        tlp.linkNameSW = "body";
        tlp.position = new Vector3(0, 0, 0);
        tlp.yRevType = 1;
        tlp.rangeMin.y = 0.0035f;
        labObj.linkToPropertys.Add(tlp);

        tlp = new Lab3D.LinkToProperty();
        tlp.linkType = "LinkToPropertyFromGeometricalParts";
        tlp.linkNameSW = "body";
        tlp.position = new Vector3(0, 0, 0);
        tlp.xRevType = 1;
        tlp.yRevType = 1;
        tlp.zRevType = 1;
        tlp.rangeMin = new Vector3(-0.001f, 0f, 0);
        labObj.linkToPropertys.Add(tlp);

        tlp = new Lab3D.LinkToProperty();
        tlp.linkType = "LinkToPropertyFromGeometricalParts";
        tlp.linkNameSW = "body";
        tlp.position = new Vector3(0, 0, 0);
        tlp.xRevType = 1;
        tlp.yRevType = 1;
        tlp.zRevType = 1;
        tlp.rangeMin = new Vector3(-0.001f, 0f, 0);
        labObj.linkToPropertys.Add(tlp);

        tlp = new Lab3D.LinkToProperty();
        tlp.linkType = "LinkToPropertyFromGeometricalParts";
        tlp.linkNameSW = "body";
        tlp.position = new Vector3(0, 0, 0);
        tlp.xRevType = 1;
        tlp.yRevType = 1;
        tlp.zRevType = 1;
        tlp.rangeMin = new Vector3(-0.001f, 0f, 0);
        labObj.linkToPropertys.Add(tlp);

        // Pairs with the AddTCBoxA call below, which registers the box for the same body part.
        tlp = new Lab3D.LinkToProperty();
        tlp.linkType = "LinkToPropertyFromTC-BoxA";
        tlp.linkNameSW = "body";
        tlp.position = new Vector3(0, 0, 0);
        tlp.xRevType = 1;
        tlp.yRevType = 1;
        tlp.zRevType = 1;
        tlp.rangeMin = new Vector3(-0.001f, 0f, 0);
        labObj.linkToPropertys.Add(tlp);

        Lab3D.AddTCBoxA(labObj, "body");

        labObj.isMenuEnable = true;

        // Menu anchor becomes (156, 156, 0) after scaling. A state of 1 or 0 is recomputed by
        // Update when auto control is on; entries left at -1 are never touched there.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "šßÆź";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "ĎěŇ¤";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "×Ş¶Ż";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "ŌĆ¶Ż";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "˛ÁłýÎŰşŰ";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "Đ¶ÔŘ×°ÖĂ";
        labObj.labMenu.iMenuState[5] = -1;

        labObj.settingDialogName = "DialogItemChemistryObjects";

        // Registration makes the record reachable through Lab3D lookups such as
        // FindLabObjectByGuid.
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        labObj.labRongQi.degStep = 3;

        // Eight rows of two values, each scaled by initMeshScale; the first column rises from 0 to
        // 0.036088. Example: row 1 becomes 0.001508 and 0.042952. The table must be filled before
        // CreatInitMesh runs.
        labObj.labRongQi.HRCount = 8;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.00759f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.00029f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.00826f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.00207f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.01041f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.00344f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.01131f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.00405f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.01161f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.00456f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.01183f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.00571f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.01211f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.00694f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.01239f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // The first column reuses first-column values of HRStep rows 0, 3, 6 and 7. The second
        // column is 0, 24, 60 and 75 times mlType/75, so with "75" it stays 0, 24, 60 and 75.
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.00344f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 24 * float.Parse(mlType) / 75;
        labObj.labRongQi.HVStep[2, 0] = 0.00571f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 60 * float.Parse(mlType) / 75;
        labObj.labRongQi.HVStep[3, 0] = 0.00694f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 75 * float.Parse(mlType) / 75;

        // Six rows; the first column falls from 33 to 5 while the second rises from 0 to 250 times
        // mlType/75, and the third stays 0.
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

        // Three rows symmetric around zero: -33 maps to 0.052, 0 to 0 and 33 to -0.052 after
        // scaling.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -33;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.01f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 33;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.01f * initMeshScale;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.072f, 0.0414f);

        labObj.labRongQi.yBottomQD = 0.00672f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.0855f;

        labObj.labRongQi.speedXiShuQD = 5f;
        labObj.labRongQi.SQXb2 = 4f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(-0.0111f, 0, -0.0105f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.01188f, 0.007140f * initMeshScale, 0.0105f);
        labObj.labRongQi.daoGuanAxisR = 0.003f * initMeshScale;

        // Capacity comes from the last HVStep row: 75 times 0.000001 gives 7.5e-5 with mlType
        // "75". If HVCount or the table changes, this index must stay the last row.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.0004f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.0004f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Emission and shape modules are cached alongside each system, and every system is stopped
        // at start.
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

        // Rotation is cleared before Rotate applies eulerAngles0, so the saved angles are applied
        // once and not added to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.localScale = labObj.scale0;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Update is called directly so links, meshes and mass are set up before the first regular
        // frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // Runs after Update each frame, so corrections use the final transform. The last argument
        // is 0 for both bubble systems and 1 or 2 for the two remaining systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // ModuleA1 is the layer this code checks, together with the POINTER mouse state, to tell
        // that the object is being dragged.
        if (Lab3D.isAlwaysShowShadow || labObj.gmeObj.layer == LayerMask.NameToLayer("ModuleA1"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // These flags are reset every frame. Because isMiFeng is set false here, the isMiFeng
        // checks below see false and DrawZhengQi runs every frame.
        labObj.chemContainer.isMiFeng = false;
        labObj.chemContainer.isDissolving = true;

        // Entry 0 is enabled unless the container is pouring, isDaoZhi is set or something is
        // linked onto it. Entry 1 is enabled only while isDaoZhi or pouring is set.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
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
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // While pouring with two or more links, each link whose type is not TransFormLink is
        // removed through Lab3D.
        if (labObj.labRongQi.isQingDao && labObj.linkedTos.Count >= 2)
        {
            for (int i = 0; i < labObj.linkedTos.Count; i++)
            {
                if (labObj.linkedTos[i].linkType != "TransFormLink")
                {
                    Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkedTos[i].linkToProperty);
                }
            }
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        // The Liquid child is looked up by name every frame and shown only while pouring with a
        // positive all_guti_tiji.
        if (labObj.labRongQi.isQingDao && labObj.chemContainer.all_guti_tiji > 0)
        {
            Lab3D.GetChildGameObjectByName(labObj.gmeObj, "Liquid").SetActive(true);
        }
        else
        {
            Lab3D.GetChildGameObjectByName(labObj.gmeObj, "Liquid").SetActive(false);
        }

        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is the rigidbody mass plus all_zhi_liang times 0.001 minus all_fuli, plus each
        // linked-by object's mass. Example: 0.2 with all_zhi_liang 50 and no buoyancy term gives
        // 0.25. Linked objects on ModuleA1 are skipped while the mouse is in POINTER mode.
        labObj.mass = 0;
        Rigidbody rd = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rd != null)
        {
            labObj.mass = rd.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
        {
            LabObject objs = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
            if (Lab3D.mouseState == Lab3D.MouseState.POINTER && objs.gmeObj.layer == LayerMask.NameToLayer("ModuleA1")) continue;
            labObj.mass += objs.mass;
        }

        bool isDragged = gmeObjMain.layer == LayerMask.NameToLayer("ModuleA1") && Lab3D.mouseState == Lab3D.MouseState.POINTER;
        if (isDragged)
        {
            gmeJiaChi.SetActive(true);
        }
        else
        {
            gmeJiaChi.SetActive(false);
        }

        // While held or pouring, gravity is off, the body is put to sleep and velocity is zeroed
        // so physics cannot move it. Otherwise the saved flags return and only the vertical
        // velocity is kept, which stops horizontal sliding.
        if (isDragged || labObj.labRongQi.isQingDao)
        {
            if (rd != null)
            {
                rd.useGravity = false;
                rd.isKinematic = false;
                rd.Sleep();
                rd.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rd != null)
        {
            rd.useGravity = labObj.isUseGravity;
            rd.isKinematic = labObj.isKinematic;
            rd.WakeUp();
            rd.velocity = new Vector3(0, rd.velocity.y, 0);
        }

        // Link positions are refreshed, Lab3D updates the links, the object snaps to link targets
        // and is clamped, then positions are refreshed again so others read post-clamp values.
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
    public void UpdateLinkByPropertys()
    {
        // Index 0 is the only link-by entry added in Awake; it follows the rongqi child's world
        // position.
        labObj.linkByPropertys[0].position = gmeRongQi.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty lpr in labObj.linkToPropertys)
        {
            // Every link-to entry takes the root's world position, so all entries share one point.
            lpr.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Skipped while dragged, so the pointer keeps control over position.
        if (gmeObjMain.layer == LayerMask.NameToLayer("ModuleA1") && Lab3D.mouseState == Lab3D.MouseState.POINTER) return;
        foreach (Lab3D.LinkedTo lbr in labObj.linkedTos)
        {
            // For non-TransFormLink links, the object becomes kinematic and is placed at the
            // linked point plus the stored relative offset.
            if (lbr.linkType != "TransFormLink")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lbr.linkByProperty.position + lbr.relativePosition;
                continue;
            }

            // A TransFormLink is applied only while the object is on ModuleA1 or when it is the
            // sole link. It copies just the Z coordinate of the linked object and leaves X and Y
            // unchanged.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("ModuleA1") && labObj.linkedTos.Count != 1) continue;

            LabObject objLinked = Lab3D.FindLabObjectByGuid(lbr.guid);
            if (objLinked == null) continue;

            GameObject gmeTmp = objLinked.gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTmp.transform.position.z);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ShowRongZhi()
    {
        float liquidMass = 0;
        float solidMass = 0;
        // Masses are summed separately for entries whose wutai equals the liquid marker and for
        // those whose wutai equals the solid marker; other entries are ignored.
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "液体")
            {
                liquidMass += labObj.chemContainer.yp_zhiliang[i];
            }
            else if (labObj.chemContainer.yp[i].wutai == "固体")
            {
                solidMass += labObj.chemContainer.yp_zhiliang[i];
            }
        }
        all_Mass = liquidMass + solidMass;
        // Height scales 0.0015 by the liquid fraction. Example: liquid 30 and solid 10 give 0.75,
        // so Height is 0.001125. Radius is then sqrt((0.003 - 0.001125) / 54), about 0.00589.
        Height = 0.0015f * liquidMass / all_Mass;

        Vector3 center = new Vector3(0.0006f, -0.0016f - Height, 0f);
        float Radius = Mathf.Sqrt((0.003f - Height) / 54);

        // The loop runs while h is below ten times the liquid fraction, so 0.75 gives eight passes
        // (h = 0 to 7).
        for (int h = 0; h < 10f * liquidMass / all_Mass; h++)
        {
            if (-0.0016f - Height > 0 && cubeList.Count <= 50)
            {
                GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
                cubeList.Add(go);
                // Random.Range with integer arguments returns a whole degree from 0 to 359.
                float temp = UnityEngine.Random.Range(0, 360);
                go.transform.parent = labObj.gmeObj.transform;
                go.transform.localPosition = RoundPos(center, Radius, temp);
                go.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            }
            else if (cubeList.Count <= 100)
            {
                // This branch puts cubes on a plane at local y 0.0009, at a random radius up to
                // 0.006 and a random whole-degree angle.
                center.y = 0.0009f;
                Radius = UnityEngine.Random.Range(0f, 0.006f);
                float RandomAngle = UnityEngine.Random.Range(0, 360);
                GameObject goD = GameObject.CreatePrimitive(PrimitiveType.Cube);
                cubeList.Add(goD);
                goD.transform.parent = labObj.gmeObj.transform;
                goD.transform.localPosition = RoundPos(center, Radius, RandomAngle);
                goD.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            }
        }

        // When the Liquid child is inactive in the hierarchy the method returns and the cubes
        // stay; otherwise each cube in the list is destroyed.
        if (!base.gameObject.transform.Find("Liquid").gameObject.activeInHierarchy) return;

        for (int j = 0; j < cubeList.Count; j++)
        {
            Destroy(cubeList[j]);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Vector3 RoundPos(Vector3 center, float radius, float angle)
    {
        // Returns a point on a horizontal circle around center, keeping center.y. Example: radius
        // 0.006 at 90 degrees lands about 0.006 along +Z from center with X unchanged.
        float pos_x = center.x + radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        float pos_y = center.y;
        float pos_z = center.z + radius * Mathf.Sin(angle * Mathf.Deg2Rad);
        return new Vector3(pos_x, pos_y, pos_z);
    }
}
