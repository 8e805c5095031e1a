/*
 * Sets up a lab vessel object and runs its physics, link and contents logic each frame. Awake
 * finds child objects by name prefix and picks one of three sizes from the object's name. It then
 * builds a LabObjectChem with movement limits, link points and a seven-entry menu, and registers
 * it in Lab3D.labObjs. Start fills the container's step tables, scaled by the body's scale and the
 * size, caches four particle systems, and runs Update once. Each Update works out whether the
 * vessel is sealed, sets menu states, redraws contents and particles, recomputes mass, and
 * re-syncs link data around Lab3D.UpdateLinkTos. LateUpdate then passes every particle system to
 * LabRongQi.PSXiuZheng.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;

public class _XiLvPing_S : MonoBehaviour
{
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;
    private GameObject linkByCenter;
    private GameObject LinkByCenterLine01;
    private GameObject cylinder;
    private GameObject sphere;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratio of the Body child's x scale to a fixed reference, used to scale mesh-profile values; a
    /// Body scaled at exactly 2.751778 gives 1. It is set in Awake and must be set before Start
    /// reads it.
    /// </summary>
    private float initMeshScale;
    /// <summary>
    /// Same idea as initMeshScale with a different reference value: a Body x scale of 4.70577 gives
    /// 1.
    /// </summary>
    private float initOtherScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled in Awake from children named SolidMeshKeLi_0 to SolidMeshKeLi_9, then
    /// handed by ref to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// The shared record for this vessel. Every other method reads or writes it, so Awake must run
    /// first.
    /// </summary>
    private LabObjectChem labObj;
    /// <summary>
    /// "250", "500" or "1000", taken from the object's name prefix. Start parses it as a number to
    /// scale every volume column.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Inset applied to the desktop x and z bounds so the vessel stays on the desk. It is 0.034,
    /// 0.04 or 0.05 by size.
    /// </summary>
    private float halfR;

    /// <summary>
    /// Runs once, before Start. It looks up children, fixes the size, renames the object with a
    /// running number, and builds and registers labObj.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");
        LinkByCenterLine01 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenterLine01");
        cylinder = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder");
        sphere = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sphere");

        // The name must begin with one of these three prefixes. If none matches, mlType stays
        // null, the switch below logs an error, and halfR stays 0. With Lab3D.ObjNameNO at 7, the
        // name becomes "LabXiLvPing250_7" and the counter moves to 8.
        if (gmeObjMain.name.StartsWith("LabXiLvPing250"))
        {
            mlType = "250";
            gmeObjMain.name = "LabXiLvPing250_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("LabXiLvPing500"))
        {
            mlType = "500";
            gmeObjMain.name = "LabXiLvPing500_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("LabXiLvPing1000"))
        {
            mlType = "1000";
            gmeObjMain.name = "LabXiLvPing1000_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        // Both scales come from the Body child, so a resized prefab shifts every table in Start
        // proportionally.
        initMeshScale = gmeBody.transform.localScale.x / 2.751778f;
        initOtherScale = gmeBody.transform.localScale.x / 4.70577f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for(int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi_" + i);
        }

        Lab3D.LinkToProperty linkToProperty;
        Lab3D.LinkByProperty linkByProperty;

        // The rename above happens first, so labObj.name gets the numbered name, not the prefab's.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        switch (mlType)
        {
            case "250":
                labObj.prefabName = "_XiLvPing250";
                labObj.type = "Lab_XiLvPing250";
                halfR = 0.034f;
                break;
            case "500":
                labObj.prefabName = "_XiLvPing500";
                labObj.type = "Lab_XiLvPing500";
                halfR = 0.04f;
                break;
            case "1000":
                labObj.prefabName = "_XiLvPing1000";
                labObj.type = "Lab_XiLvPing1000";
                halfR = 0.05f;
                break;
            default:
                Debug.LogError("mlType error");
                break;
        }
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Requires a Rigidbody on this object. The mass read here is only the starting value;
        // Update rebuilds it each frame.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only x and z are inset by halfR. For the 500 size, a desktop running from -1 to 1 in x
        // allows -0.96 to 0.96.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // The order of these two Add calls sets their list indices. UpdateLinkByPropertys writes
        // index 0 from LinkByCenter and index 1 from LinkByCenterLine01, so the two must stay in
        // step.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "ShuiPing";
        linkByProperty.linkNameSW = "LinkByCenter";
        linkByProperty.maxLinkCount = 1;
        // Box around the LinkByCenter point, ±0.03 in x and z and ±0.05 in y. At most one object
        // may link here.
        linkByProperty.rangeMin = new Vector3(-0.03f, -0.05f, -0.03f);
        linkByProperty.rangeMax = new Vector3(0.03f, 0.05f, 0.03f);
        labObj.linkByPropertys.Add(linkByProperty);
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "TCBoxA";
        linkByProperty.linkNameSW = "LinkByCenterLine01";
        linkByProperty.maxLinkCount = 1;
        // Much tighter box, ±0.01 in x and y and only ±0.001 in z.
        linkByProperty.rangeMin = new Vector3(-0.01f, -0.01f, -0.001f);
        linkByProperty.rangeMax = new Vector3(0.01f, 0.01f, 0.001f);
        labObj.linkByPropertys.Add(linkByProperty);

        // Three ways this vessel can attach to others, all through the TCBoxA link name. Only the
        // first also sets ry and ryRevType.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "HengGang";
        linkToProperty.linkNameSW = "TCBoxA";
        // These zero positions are placeholders; UpdateLinkToPropertys overwrites each one with
        // the object's world position from Start onward.
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0.01f;
        linkToProperty.ry = 0.026f;
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "15_HengGang";
        linkToProperty.linkNameSW = "TCBoxA";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "40_HengGang";
        linkToProperty.linkNameSW = "TCBoxA";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);
        // Called after all three link-to entries exist, with the same link name they use.
        Lab3D.AddTCBoxA(labObj, "TCBoxA");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Both offsets grow with the body scale: 30 units at initMeshScale 1.
        labObj.labMenu.menuPosition = new Vector3(30*initMeshScale, 30*initMeshScale, 0);
        labObj.labMenu.iCount=7;
        // Seven parallel entries. Entries 0 and 1 start at state 1 and the rest at -1. Update's
        // auto-control only touches entries whose state is not -1, so entries 2–6 keep the states
        // set here.
        labObj.labMenu.strMenu=new string[7];
        labObj.labMenu.iMenuState= new int[7];
        labObj.labMenu.strMenu[0] = "启动";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "开盖";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "弃溶液";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "弃气体";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "排气";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "排电流";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = "排力";
        labObj.labMenu.iMenuState[6] = -1;
        labObj.settingDialogName = "_XiLvPingSettingDialog";
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Runs after every Awake. It fills the container tables, caches the particle systems, applies
    /// the rigidbody flags, and then runs one Update pass directly.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // psParticleSteam is public and never looked up here, so it must be assigned on the
        // component or this line throws.
        psParticleSteam.Stop();
        // Nine rows, in increasing order of the first column, all scaled by initMeshScale.
        // CreatInitMesh is called only after the whole table is filled.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3.0F;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002F * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0241F * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.004F * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0272F * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.006F * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0286F * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.008F * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0298F * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.01F * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0305F * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.012F * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0308F * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0783F * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.011F * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.095F * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.011F * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.1005F * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0125F * initMeshScale;
        labObj.labRongQi.CreatInitMesh(true, true, true);
        // Ten rows. The first column is scaled by initOtherScale except row 0, which uses
        // initMeshScale. The second column is scaled by size/500, so for the 250 size row 8 gives
        // 500*250/500 = 250 and row 9 gives 290.
        labObj.labRongQi.HVCount = 10;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002F * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0F;
        labObj.labRongQi.HVStep[1, 0] = 0.0203F * initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 100F * float.Parse(mlType) / 500F;
        labObj.labRongQi.HVStep[2, 0] = 0.0372F * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 200F * float.Parse(mlType) / 500F;
        labObj.labRongQi.HVStep[3, 0] = 0.0474F * initOtherScale;
        labObj.labRongQi.HVStep[3, 1] = 250F * float.Parse(mlType) / 500F;
        labObj.labRongQi.HVStep[4, 0] = 0.0603F * initOtherScale;
        labObj.labRongQi.HVStep[4, 1] = 300F * float.Parse(mlType) / 500F;
        labObj.labRongQi.HVStep[5, 0] = 0.0732F * initOtherScale;
        labObj.labRongQi.HVStep[5, 1] = 350F * float.Parse(mlType) / 500F;
        labObj.labRongQi.HVStep[6, 0] = 0.0889F * initOtherScale;
        labObj.labRongQi.HVStep[6, 1] = 400F * float.Parse(mlType) / 500F;
        labObj.labRongQi.HVStep[7, 0] = 0.1041F * initOtherScale;
        labObj.labRongQi.HVStep[7, 1] = 450F * float.Parse(mlType) / 500F;
        labObj.labRongQi.HVStep[8, 0] = 0.1232F * initOtherScale;
        labObj.labRongQi.HVStep[8, 1] = 500F * float.Parse(mlType) / 500F;
        labObj.labRongQi.HVStep[9, 0] = 0.172F * initOtherScale;
        labObj.labRongQi.HVStep[9, 1] = 580F * float.Parse(mlType) / 500F;
        // Seven rows. The first column falls from 105 to 30, the second uses the same size/500
        // volume scaling as HVStep, and the third is always 0.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 105.0F;
        labObj.labRongQi.QDStep[0, 1] = 0.0F;
        labObj.labRongQi.QDStep[0, 2] = 0.0F;
        labObj.labRongQi.QDStep[1, 0] = 92.0F;
        labObj.labRongQi.QDStep[1, 1] = 100F * float.Parse(mlType) / 500F;
        labObj.labRongQi.QDStep[1, 2] = 0.0F;
        labObj.labRongQi.QDStep[2, 0] = 83.43069F;
        labObj.labRongQi.QDStep[2, 1] = 200F * float.Parse(mlType) / 500F;
        labObj.labRongQi.QDStep[2, 2] = 0.0F;
        labObj.labRongQi.QDStep[3, 0] = 76.8317F;
        labObj.labRongQi.QDStep[3, 1] = 300F * float.Parse(mlType) / 500F;
        labObj.labRongQi.QDStep[3, 2] = 0.0F;
        labObj.labRongQi.QDStep[4, 0] = 70.9F;
        labObj.labRongQi.QDStep[4, 1] = 400F * float.Parse(mlType) / 500F;
        labObj.labRongQi.QDStep[4, 2] = 0.0F;
        labObj.labRongQi.QDStep[5, 0] = 61.0F;
        labObj.labRongQi.QDStep[5, 1] = 500F * float.Parse(mlType) / 500F;
        labObj.labRongQi.QDStep[5, 2] = 0.0F;
        labObj.labRongQi.QDStep[6, 0] = 30.0F;
        labObj.labRongQi.QDStep[6, 1] = 580F * float.Parse(mlType) / 500F;
        labObj.labRongQi.QDStep[6, 2] = 0.0F;
        // Symmetric rows: -105 pairs with +0.04, 0 with 0, and 105 with -0.04, each length scaled
        // by initOtherScale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -105.0F;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04F * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.0F;
        labObj.labRongQi.QDSolidStep[1, 1] = 0.0F;
        labObj.labRongQi.QDSolidStep[2, 0] = 105.0F;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04F * initOtherScale;
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0218F * initOtherScale, 0.1715F * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002F * initMeshScale;
        // Only the 0.172 part is scaled; the 0.05 added on is fixed.
        labObj.labRongQi.maxHeightQD = 0.172F * initOtherScale + 0.05F;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002F * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1719F * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.016F * initOtherScale;
        // Uses the last HVStep volume times 1e-6. For the 500 size that is 580 * 0.000001 =
        // 0.00058. initGasDX runs only after fMaxV is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005F, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005F, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05F, 0);

        // Each emission and shape module is cached from its own system; all four systems are
        // stopped so none play until DrawQiPao or DrawFennerelDian starts them.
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

        // Applies the gravity and kinematic flags from Awake to the real Rigidbody;
        // labObj.isRigidbody is true there.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running Update here performs one full frame of the logic at once, before the engine's
        // own first Update call.
        Update();
    }

    /// <summary>
    /// Runs after Update each frame, so PSXiuZheng sees the positions Update just set. The last
    /// argument is 0 for both bubble systems and 1 and 2 for the other two.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// Per-frame logic. Its order matters: the sealed flag is settled before the menu and steam use
    /// it, the draw calls run before mass is rebuilt, and the link sync at the end runs last.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        LabObject labObjTemp;
        Rigidbody rigTemp;

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Cleared every frame and set again only if a matching object sits on LinkByCenter. The
        // first linked object within 0.001 with a known prefix ends the search, whether or not it
        // seals. Another vessel always seals. The other three types seal only when they have more
        // than 0, 1 or 2 links of their own.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            labObjTemp = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (Vector3.Distance(labObjTemp.gmeObj.transform.position, linkByCenter.transform.position) < 0.001)
            {
                if (labObjTemp.name.StartsWith("LabXiLvPing"))
                {
                    labObj.chemContainer.isMiFeng = true;
                    break;
                }
                if (labObjTemp.name.StartsWith("Lab_BoLiLengNiNingGuan"))
                {
                    if (labObjTemp.linkedBys.Count > 0)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
                if (labObjTemp.name.StartsWith("Lab_FennerelDian"))
                {
                    if (labObjTemp.linkedBys.Count > 1)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
                if (labObjTemp.name.StartsWith("Lab_Other"))
                {
                    if (labObjTemp.linkedBys.Count > 2)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
            }
        }

        // Runs only when auto-control is on. Entry 0 is 1 unless the vessel is sealed, in either
        // state flag, or linked by anything; any one of these sets it to 0. Entry 1 is 1 only
        // while isDaoZhi or isQingDao is true.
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

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        // The liquid bubble position must be set before DrawQiPao reads it. It moves to y 0.1627
        // while isDaoZhi is true and stays at 0.005 otherwise.
        if (labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.1627F, 0);
        }
        else
        {
            labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005F, 0);
        }
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // While sealed, steam is kept stopped and DrawZhengQi is not called.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Rebuilt from scratch so earlier frames never add up. The Rigidbody mass is added to
        // all_zhi_liang * 0.001, minus all_fuli, plus every linked object's mass. For example, a
        // 0.2 rigidbody with all_zhi_liang 100 and all_fuli 0 gives 0.3 before linked masses.
        labObj.mass = 0;
        rigTemp = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigTemp != null)
        {
            labObj.mass = rigTemp.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            labObjTemp = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked object being dragged on LinkingLayer while mouseState is 1 is left out of
            // the sum until it is released.
            if (Lab3D.mouseState == 1 && labObjTemp.gmeObj.layer == LayerMask.NameToLayer("LinkingLayer"))
            {
                continue;
            }
            labObj.mass += labObjTemp.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While this vessel is dragged, or while isQingDao is true, gravity is off and it is put
        // to sleep with zero velocity. Otherwise the labObj flags are restored, the body is woken,
        // and x and z velocity are cleared while falling speed is kept.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("LinkingLayer") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if ((rigTemp = labObj.gmeObj.GetComponent<Rigidbody>()) != null)
            {
                rigTemp.useGravity = false;
                rigTemp.isKinematic = false;
                rigTemp.Sleep();
                rigTemp.velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if ((rigTemp = labObj.gmeObj.GetComponent<Rigidbody>()) != null)
        {
            rigTemp.useGravity = labObj.isUseGravity;
            rigTemp.isKinematic = labObj.isKinematic;
            rigTemp.WakeUp();
            rigTemp.velocity = new Vector3(0, rigTemp.velocity.y, 0);
        }

        // The cylinder is visible only while something is linked through LinkByCenterLine01.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkByCenterLine01") == null)
        {
            cylinder.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            cylinder.GetComponent<Renderer>().enabled = true;
        }

        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("LinkingLayer"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link data is refreshed before Lab3D.UpdateLinkTos uses it. UpdateTransFormForLink may
        // then move the object, so the position is clamped again and the link data refreshed a
        // second time. Without this, other objects would read positions from before the snap.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Index 0 must be the LinkByCenter entry and index 1 the LinkByCenterLine01 entry, matching
    /// the Add order in Awake. It copies world position and rotation from each child.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        labObj.linkByPropertys[0].eulerAngles = linkByCenter.transform.rotation.eulerAngles;
        labObj.linkByPropertys[1].position = LinkByCenterLine01.transform.position;
        labObj.linkByPropertys[1].eulerAngles = LinkByCenterLine01.transform.rotation.eulerAngles;
    }

    /// <summary>
    /// Every link-to entry gets the object's own world position, whatever its link type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToPropertyTemp in labObj.linkToPropertys)
        {
            linkToPropertyTemp.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Moves the vessel to follow the objects it is linked to. It does nothing while the vessel is
    /// being dragged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("LinkingLayer") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any non-"GD" link makes the body kinematic and places it at the partner's link point
            // plus the stored offset. With several such links, the last one in the list decides
            // the final position.
            if (linkedTo.linkType != "GD")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A "GD" link is applied only while the vessel is on LinkingLayer or when it is the
            // only link. It is skipped if the partner's guid is not found, and otherwise copies
            // just the partner's z, keeping x and y.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("LinkingLayer") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            LabObject linkToObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
            if (linkToObject == null)
            {
                continue;
            }
            GameObject gmeGDObj = linkToObject.gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeGDObj.transform.position.z);
        }
    }
}
