/*
 * Sets up a container lab object on this GameObject and keeps it in step with the scene each
 * frame. Awake picks an mlType from the GameObject's name prefix and renames the object. It then
 * builds a LabObjectChem with movement limits, link properties and a seven-entry menu, and adds it
 * to Lab3D.labObjs. Start, which depends on Awake's mlType, labObj and scales, fills the labRongQi
 * height/volume/pour tables scaled by the body's size, caches and stops the particle systems,
 * restores the saved transform and runs Update once. Every frame Update refreshes menu states,
 * drawing, mass and rigidbody flags, and moves, clamps and resyncs the link positions; LateUpdate
 * then corrects each particle system.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_ShaoBei_S : MonoBehaviour
{

    /// <summary>
    /// The GameObject this component sits on; Awake renames it, and its layer drives the physics,
    /// shadow and link branches in Update.
    /// </summary>
    private GameObject gmeObjMain;
    private GameObject gmeBody;

    /// <summary>
    /// Its world position is copied into labMenu.screen2DCenterPosition at the end of Update and of
    /// UpdateTransFormForLink.
    /// </summary>
    private GameObject gmeScreen2DCenter;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;
    // 此Mesh的Scale参数，因高度而定
    private float initMeshScale = 0.2f;
    /// <summary>
    /// Replaced in Awake by the body's x scale divided by 0.513, so a body scale of 0.513 gives 1;
    /// Start uses it for the pour point, solid steps, daoGuan axis and pour height.
    /// </summary>
    private float initOtherScale = 1f;

    private GameObject gmeQingDaoPoint;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children named "ke li0" to "ke li9" and passed by ref to
    /// DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    // 两个Solid气泡
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public, so it has to be assigned on the component before Start, which calls Stop on it first
    /// thing; Update passes it to DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam;

    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// Shared record for this object: built in Awake, extended with labRongQi tables in Start, and
    /// read and written by Lab3D and by this class every frame.
    /// </summary>
    private LabObjectChem labObj;

    /// <summary>
    /// Stays "0" if no name prefix in Awake matches, which makes both switches log an error; Start
    /// then uses the "500" volume table, and every scaled QDStep value becomes 0.
    /// </summary>
    private string mlType = "0";
    /// <summary>
    /// Inset taken off the desktop x and z limits so the object's footprint stays on the desktop;
    /// it remains 0 when mlType is unmatched.
    /// </summary>
    private float halfR;

    /// <summary>
    /// Must run before Start, because Start reads mlType, initMeshScale, initOtherScale and labObj.
    /// The name is read before it is changed, so the prefix tests see the instance name the object
    /// starts with.
    /// </summary>
    void Awake()
    {
        gmeObjMain = gameObject;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(
            gmeObjMain, "body");

        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(
            gmeObjMain, "screen 2d center");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(
            gameObject, "ps qi pao");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(
            gameObject, "ps liquid qi pao");

        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(
            gameObject, "ps fennerel dian");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(
            gameObject, "ps fennerel dian b");

        gmePointText = Lab3D.GetChildGameObjectStartsWith(
            gmeObjMain, "point1");

        // The prefixes are tested in this order and only the first match counts, so an object
        // renamed here no longer starts with any of them.
        if (gmeObjMain.name.StartsWith("shaobei-s1"))
        {
            mlType = "250";
            // ObjNameNO++ is a post-increment. With ObjNameNO at 7 the name becomes
            // "shaobei-S250-7" and the counter moves to 8; showName later subtracts one to reuse
            // that same 7.
            gmeObjMain.name = "shaobei-S250-" + Lab3D.ObjNameNO++;
        }
        else
        {
            if (gmeObjMain.name.StartsWith("shuang cp"))
            {
                mlType = "500";
                gmeObjMain.name = "shaobei-S500-" + Lab3D.ObjNameNO++;
            }
            else
            {
                if (gmeObjMain.name.StartsWith("S2-B"))
                {
                    mlType = "1000";
                    gmeObjMain.name = "shaobei-S1000-" + Lab3D.ObjNameNO++;
                }
                else
                {
                    if (gmeObjMain.name.StartsWith("shaobei-s3"))
                    {
                        mlType = "1500";
                        gmeObjMain.name = "shaobei-S1500-" + Lab3D.ObjNameNO++;
                    }
                    else
                    {
                        if (gmeObjMain.name.StartsWith("shaobei-s2-50"))
                        {
                            mlType = "2000";
                            gmeObjMain.name = "shaobei-S2000-" + Lab3D.ObjNameNO++;
                        }
                    }
                }
            }
        }

        // Derived from the body's x scale: 0.3 gives 1 and 0.15 gives 0.5. It replaces the field
        // default of 0.2 and scales the menu position and the HRStep, yBottomQD and first HVStep
        // heights in Start.
        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(
            gmeObjMain, "liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(
            gmeObjMain, "gas");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(
            gmeObjMain, "solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(
            gmeObjMain, "solid fen mo");

        // Each index i looks up the child whose name starts with "ke li" followed by i, so there
        // must be a child for every number from 0 to 9.
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(
                gmeObjMain, "ke li" + i);
        }

        // labObj双链表构造
        labObj = new LabObjectChem();

        Lab3D.LinkToProperty linkToProperty;
        Lab3D.LinkByProperty linkByPropertyTCA;

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Uses ObjNameNO - 1 so the display number matches the suffix written into the name. If no
        // prefix matched, the counter was not advanced and this shows the previous object's
        // number.
        labObj.showName = "可抓取" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        // Back-reference from the container to its owning record, set before the record is
        // registered.
        labObj.chemContainer.labObj = labObj;

        // 定义位置下限
        switch (mlType)
        {
            case "250":
                labObj.prefabName = "shaobei-s1";
                labObj.type = "shaobei 250";
                // halfR grows with the capacity label, from 0.025 for "250" to 0.0425 for "2000",
                // and narrows the allowed x/z range set further down.
                halfR = 0.025f;
                break;
            case "500":
                labObj.prefabName = "shuang cp";
                labObj.type = "shaobei 500";
                halfR = 0.03f;
                break;
            case "1000":
                labObj.prefabName = "S2-B";
                labObj.type = "shaobei 1000";
                halfR = 0.0325f;
                break;
            case "1500":
                labObj.prefabName = "shaobei-s3";
                labObj.type = "shaobei 1500";
                halfR = 0.035f;
                break;
            case "2000":
                labObj.prefabName = "shaobei-s2-50";
                labObj.type = "shaobei 2000";
                halfR = 0.0425f;
                break;
            // An unmatched mlType leaves prefabName and type unset and halfR at 0, so the position
            // limits become the bare desktop bounds.
            default:
                Debug.LogError("shaobei: unknown ml type");
                break;
        }

        // Snapshot of the starting transform; Start writes these values back onto the object.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;


        // The Rigidbody's own settings are saved so Update can restore gravity and kinematic state
        // after overriding them while the object is held or pouring. Without a Rigidbody the
        // defaults are no gravity, not kinematic and mass 1.
        Rigidbody gmeRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gmeRigidbody != null)
        {
            labObj.isRigidbody = true;

            labObj.isUseGravity =
                              gmeRigidbody.useGravity;

            labObj.isKinematic =
                              gmeRigidbody.isKinematic;

            labObj.mass =
                   gmeRigidbody.mass;
        }
        else
        {
            labObj.isRigidbody = false;

            labObj.isUseGravity = false;

            labObj.isKinematic = false;

            labObj.mass = 1f;
        }
        // 移动范围限制
        // 位置
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only x and z are inset by halfR. For example, with desktopMin.x at -1 and halfR 0.03
        // (the "500" case) the minimum x is -0.97, while y uses desktopMin.y unchanged.
        labObj.limitMinPosition = new Vector3(
            Lab3D.labScene.desktopMin.x + halfR,
            Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + halfR
            );
        labObj.limitMaxPosition = new Vector3(
                           Lab3D.labScene.desktopMax.x - halfR,
                           Lab3D.labScene.desktopMax.y,
                           Lab3D.labScene.desktopMax.z - halfR
                           );


        // 角度
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);


        // 速度
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // This pair bounds the velocity components: y can range from -10 to 0, and x and z have 0
        // at both ends.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);


        // Accepts up to five links of the text type matched by "cn qingdao.Am", inside a box of
        // ±0.03 in x, 0.0018 to 0.05 in y and ±0.055 in z; UpdateLinkByPropertys resets its
        // position to the object's position.
        linkByPropertyTCA = new Lab3D.LinkByProperty();
        linkByPropertyTCA.linkType = Lab3D.LINK_TYPE_TEXT;
        linkByPropertyTCA.linkNameSW = "cn qingdao.Am";
        linkByPropertyTCA.maxLinkCount = 5;

        // 范围控制
        linkByPropertyTCA.rangeMin.x = -0.03f;
        linkByPropertyTCA.rangeMax.x = 0.03f;
        linkByPropertyTCA.rangeMin.y = 0.0018f;
        linkByPropertyTCA.rangeMax.y = 0.05f;
        linkByPropertyTCA.rangeMin.z = -0.055f;
        linkByPropertyTCA.rangeMax.z = 0.055f;

        labObj.linkByPropertys.Add(linkByPropertyTCA);


        // Six LinkToProperty entries follow, all anchored to "body" with their positions refreshed
        // by UpdateLinkToPropertys. "link a", "link d" and "link e" set rev types and zero
        // minimums on all three axes; "link c", "link f" and the text entry set only y.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "link a";
        linkToProperty.linkNameSW = "body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        // Link
        linkToProperty = new Lab3D.LinkToProperty();
        // The text-type entry also sets ryRevType, with ry 0.02 for the "250" size and 0.01 for
        // every other size.
        linkToProperty.linkType = Lab3D.LINK_TYPE_TEXT;
        linkToProperty.linkNameSW = "body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0;
        if (mlType == "250")
        {
            linkToProperty.ry = 0.02f;
        }
        else
        {
            linkToProperty.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "link c";
        linkToProperty.linkNameSW = "body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "link d";
        linkToProperty.linkNameSW = "body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "link e";
        linkToProperty.linkNameSW = "body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "link f";
        linkToProperty.linkNameSW = "body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj,
            "Temperature"
            );

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // The menu offset scales with the body: at a body scale of 0.3 it is (30, 30, 0), and at
        // 0.15 it is (15, 15, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);

        // iCount and both arrays must agree on seven entries. Entries 0 and 1 start at state 1 and
        // the rest at 2; Update rewrites only indices 0 and 1, and only when their state is not
        // -1.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new String[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "less equal";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "less equal";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "less equal";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "drop point";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "drop";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "next to";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "TCBoxsel.A.phyical...";
        labObj.labMenu.iMenuState[6] = 2;

        labObj.settingDialogName = "caozuo.shaobei-s";

        // Registration happens last, so Lab3D sees the record only once every field above has been
        // filled in.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Builds the geometry and volume tables that depend on Awake's scales and mlType. It then
    /// restores the transform, clamps it, syncs the link positions and runs Update once so the
    /// first frame starts from a consistent state.
    /// </summary>
    void Start()
    {
        psParticleSteam.Stop();

        // real
        labObj.labRongQi.HRCount = 9;
        // Nine rows of two values, both multiplied by initMeshScale, with the first column rising
        // from 0.002 to 0.0688. The table is complete before CreatInitMeshShaoBei is called with
        // the same scale.
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0159f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0195f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0213f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0229f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.008f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0236f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.01f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.024f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.056f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0249f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.064f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.026f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0688f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0267f * initMeshScale;

        labObj.labRongQi.CreatInitMeshShaoBei(
            true, true, true, initMeshScale
        );

        // QD Prop
        labObj.labRongQi.qingDaoPoint = new Vector3(
            -0.06f * initOtherScale,
            0.11752f * initOtherScale, // H最大值
            0
            );

        // 固体球数量计数
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        // 固体结构体 y x
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        // Three rows, mirrored about the middle: angle -90 with offset 0.04, angle 0 with offset
        // 0, and angle 90 with offset -0.04, the offsets scaled by initOtherScale.
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // Only the 0.1172 part is scaled; the 0.05 margin is fixed. At initOtherScale 1 the result
        // is 0.1672.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

        // The daoGuan axis runs from the scaled bottom height 0.002 up to the scaled 0.123 and has
        // a scaled radius of 0.04.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(
            0, 0.002f * initMeshScale, 0
            );
        labObj.labRongQi.daoGuanAxisMax = new Vector3(
            0, 0.123f * initOtherScale, 0
            );
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        // virtual
        switch (mlType)
        {
            case "2000":
                labObj.labRongQi.HVCount = 7;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.0262f;
                labObj.labRongQi.HVStep[1, 1] = 100;
                labObj.labRongQi.HVStep[2, 0] = 0.04419f;
                labObj.labRongQi.HVStep[2, 1] = 200;
                labObj.labRongQi.HVStep[3, 0] = 0.0622f;
                labObj.labRongQi.HVStep[3, 1] = 300;
                labObj.labRongQi.HVStep[4, 0] = 0.0802f;
                labObj.labRongQi.HVStep[4, 1] = 400;
                labObj.labRongQi.HVStep[5, 0] = 0.0982f;
                labObj.labRongQi.HVStep[5, 1] = 500;
                // Unlike the four-row tables, the "2000" top height is not multiplied by the body
                // scale.
                labObj.labRongQi.HVStep[6, 0] = 0.1172f;
                labObj.labRongQi.HVStep[6, 1] = 650;
                break;
            case "1500":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.0216f;
                labObj.labRongQi.HVStep[1, 1] = 50;
                labObj.labRongQi.HVStep[2, 0] = 0.0789f;
                labObj.labRongQi.HVStep[2, 1] = 250;
                // 0.1172 times the body scale over 0.513 is the same as 0.1172 * initOtherScale,
                // written out here.
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 310;
                break;
            case "1000":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.01937f;
                labObj.labRongQi.HVStep[1, 1] = 40;
                labObj.labRongQi.HVStep[2, 0] = 0.0724f;
                labObj.labRongQi.HVStep[2, 1] = 200;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 250;
                break;
            case "250":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.01475f;
                labObj.labRongQi.HVStep[1, 1] = 20;
                labObj.labRongQi.HVStep[2, 0] = 0.05693f;
                labObj.labRongQi.HVStep[2, 1] = 100;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 125;
                break;
            default:
                Debug.LogError("shaobei: unknown ml type at start");
                // C# does not allow falling through between case sections, so goto sends an
                // unmatched mlType into the "500" table after logging.
                goto case "500";
            case "500":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.01882f;
                labObj.labRongQi.HVStep[1, 1] = 30;
                labObj.labRongQi.HVStep[2, 0] = 0.06692f;
                labObj.labRongQi.HVStep[2, 1] = 150;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 185;
                break;
        }

        // Eight rows: the angle column drops from 90 to 15, the middle column is a base value
        // times mlType/500, and the third column is 0. For "250", row 3 gives 250 * 250 / 500 =
        // 125; for "2000", row 7 gives 650 * 4 = 2600.
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90; // y
        labObj.labRongQi.QDStep[0, 1] = 0; // x
        labObj.labRongQi.QDStep[0, 2] = 0; // z
        labObj.labRongQi.QDStep[1, 0] = 70;
        // float.Parse uses the current culture; the whole-number strings set in Awake parse the
        // same way everywhere.
        labObj.labRongQi.QDStep[1, 1] = 20 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 60;
        labObj.labRongQi.QDStep[2, 1] = 100 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 50;
        labObj.labRongQi.QDStep[3, 1] = 250 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 40;
        labObj.labRongQi.QDStep[4, 1] = 350 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 400 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[5, 2] = 0;
        labObj.labRongQi.QDStep[6, 0] = 20;
        labObj.labRongQi.QDStep[6, 1] = 500 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[6, 2] = 0;
        labObj.labRongQi.QDStep[7, 0] = 15;
        labObj.labRongQi.QDStep[7, 1] = 650 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[7, 2] = 0;

        // Scales the last HVStep volume by 1e-6: 185 for "500" gives 0.000185 and 650 for "2000"
        // gives 0.00065. It must come after the switch so that HVCount and HVStep are set.
        labObj.chemContainer.fMaxV =
            labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // Called only after fMaxV is set on the same container.
        LabRongQi.initGasDX(labObj.chemContainer);

        // 气泡位置 相应与ps
        labObj.labRongQi.psSolidQiPaoPosition =
              new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition =
              new Vector3(0, 0.005f, 0);
        // 沉淀物位置 相应与ps
        labObj.labRongQi.psFennerelDianTypeAPosition =
              new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition =
              new Vector3(0, 0.05f, 0);

        // Solid qipao
        labObj.labRongQi.psSolidQiPao =
        gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao =
          labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao =
          labObj.labRongQi.psSolidQiPao.shape;
        // Every particle system is stopped at start-up, so none of them emits until the drawing
        // code starts it.
        labObj.labRongQi.psSolidQiPao.Stop();

        // liq qipao
        labObj.labRongQi.psLiquidQiPao =
        gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao =
          labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao =
          labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();

        // chendian
        labObj.labRongQi.psFennerelDianTypeA =
        gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeA =
          labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA =
          labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.psFennerelDianTypeA.Stop();

        labObj.labRongQi.psFennerelDianTypeB =
        gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB =
          labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB =
          labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        // Resetting the rotation to identity and then calling Rotate with the saved angles in self
        // space gives the same orientation as Quaternion.Euler of eulerAngles0.
        labObj.gmeObj.transform.position = labObj.position0;

        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Reapplies the saved gravity and kinematic flags only when Awake found a Rigidbody.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity =
                          labObj.isUseGravity;

            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic =
            labObj.isKinematic;
        }
        // The position is clamped before the link positions are synced, so linked objects read the
        // clamped position. Update is then called directly, one frame ahead of Unity's own first
        // call.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
    }

    /// <summary>
    /// Runs after every Update in the frame. It passes each particle system with its child's local
    /// position and a mode number (0, 0, 1, 2) to PSXiuZheng.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj,
                             gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj,
                             gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj,
                             gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj,
                             gmePSFennerelDianTypeB.transform.localPosition, 2);

    }

    void Update()
    {
        Rigidbody rigidbody;

        // Cleared at the top of every frame, before the menu check and the steam check below read
        // it.
        labObj.chemContainer.isMiFeng = false;

        // Entries set to -1 are left alone. Entry 0 goes to 1 and then to 0 if the container is
        // isMiFeng, isQingDao or isDaoZhi, or has anything linked to it. Entry 1 is 1 only while
        // isDaoZhi or isQingDao is true.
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

        // The mesh references are passed by ref, so the drawing code can replace the GameObjects
        // this component holds.
        labObj.labRongQi.DrawAll(labObj,
                                        ref gmeLiquidMesh,
                                        ref gmeGasMesh,
                                        ref gmeSolidMeshFenMo,
                                        ref gmeSolidMeshKeLi
                                        );
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // Steam is drawn only while the isMiFeng flag is false.
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from zero every frame so additions do not pile up. Example: rigidbody
        // mass 0.2, all_zhi_liang 150 and all_fuli 0.01 give 0.2 + 0.15 - 0.01 = 0.34, plus the
        // mass of each linked-by object.
        labObj.mass = 0;

        rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }

        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labObjLink;

            // Links whose object can no longer be found are skipped instead of dereferenced.
            if (Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid) == null)
            {
                continue;
            }

            labObjLink = Lab3D.FindLabObjectByGuid(
                linkedBy.linkByGuid
                );

            // While the mouse state is 1, a linked object on the "Furnace1 Ball Mesh" layer
            // contributes no mass.
            if (Lab3D.mouseState == 1 &&
                labObjLink.gmeObj.layer == LayerMask.NameToLayer("Furnace1 Ball Mesh"))
            {
                continue;
            }

            labObj.mass += labObjLink.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While this object is on that layer with mouse state 1, or while it is pouring, physics
        // is suspended: gravity off, asleep and velocity zeroed every frame. Otherwise the saved
        // flags are restored, the body is woken and only vertical velocity is kept.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Furnace1 Ball Mesh") && Lab3D.mouseState == 1) ||
            labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(
                    0,
                    labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,
                    0);
            }
        }

        // Shadows are cast only when the global flag is set or the object is on the "Furnace1 Ball
        // Mesh" layer.
        if (Lab3D.isAlwaysShowShadow ||
            gmeObjMain.layer == LayerMask.NameToLayer("Furnace1 Ball Mesh"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // The link positions are synced before UpdateLinkTos and UpdateTransFormForLink, which may
        // move the object, and again after FixPosition and FixVelocity clamp it. The second sync
        // keeps the stored positions equal to the final, clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }

    /// <summary>
    /// Overwrites every LinkByProperty position with the object's current world position, so it has
    /// to be called again after anything moves the object.
    /// </summary>
    public void UpdateLinkByPropertys()
    {

        foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
        {
            linkByProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Same refresh for the LinkToProperty entries, which Lab3D uses when linking this object to
    /// others.
    /// </summary>
    public void UpdateLinkToPropertys()
    {

        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Snaps this object to what it is linked to; it does nothing while the object is on the
    /// "Furnace1 Ball Mesh" layer with mouse state 1. Non-text links set the body kinematic and
    /// place it at the link's position plus the stored offset, so a later link overrides an earlier
    /// one.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        GameObject labObjGme;

        if (gmeObjMain.layer == LayerMask.NameToLayer("Furnace1 Ball Mesh") &&
            Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != Lab3D.LINK_TYPE_TEXT)
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position =
                    linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A text link moves the object only when it is on that layer or has exactly one link,
            // and then only its z is copied from the linked object.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Furnace1 Ball Mesh") &&
                labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            labObjGme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                labObj.gmeObj.transform.position.y,
                                labObjGme.transform.position.z);
        }

        // Refreshed here too because the snapping above may have moved the object after Update's
        // earlier steps.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
