/*
 * Registers its GameObject as a LabObjectChem in Lab3D.labObjs and then runs it each frame. Awake
 * picks a size variant from the object's name prefix and sets the object's limits, link properties
 * and menu. Start fills the labRongQi lookup tables, scaled from the body's x scale and the
 * variant, and sets up the particle systems. Update clamps the object's position, works out
 * chemContainer.isMiFeng from what is linked at linkByCenter, redraws through labRongQi,
 * recomputes mass and runs a fire, flare and smoke state held in iHeatingType. LateUpdate carries
 * particles of the shared Lab3D.psWorlds systems along when the object moves, and OnDestroy
 * removes its smoke system from that list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class _ZhuiXingPing_C : MonoBehaviour
{
    /// <summary>
    /// The component's own GameObject, cached in Awake and renamed there from its prefix.
    /// </summary>
    private GameObject gmeObjMain;

    private GameObject gmeBody;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;
    /// <summary>
    /// Child whose world position anchors the single LinkByProperty, and against which Update
    /// measures linked objects with a 0.001 distance test.
    /// </summary>
    private GameObject linkByCenter;

    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Body x scale divided by 2.751778; it multiplies the HRStep table, the first HVStep height,
    /// yBottomQD and the menu offset. A body x scale of 2.751778 gives 1, so those table values are
    /// used exactly as written.
    /// </summary>
    private float initMeshScale;
    /// <summary>
    /// Body x scale divided by 4.70577; it multiplies the other HVStep heights, QDSolidStep,
    /// qingDaoPoint and the pour and axis limits set in Start.
    /// </summary>
    private float initOtherScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled in Awake by child-name prefix plus digit, then handed by ref to
    /// labRongQi.DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;


    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Assigned in the inspector; stopped in Start and, in Update, drawn by DrawZhengQi only while
    /// isMiFeng is false.
    /// </summary>
    public ParticleSystem psParticleSteam;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// These four inspector references must be set, because Start reads their ParticleSystem or
    /// Light components without null checks.
    /// </summary>
    public GameObject gmePointLight;
    public GameObject gmeFire_P;
    public GameObject gmeFlare_P;
    public GameObject gmeSmoke_P2O5;

    private GameObject gmeRongQi;

    private ParticleSystem psFire_P;
    private ParticleSystem psFlare_P;
    private ParticleSystem psSmoke_P2O5;

    /// <summary>
    /// The lab record built in Awake and registered with Lab3D; every other method of this
    /// component reads or writes it.
    /// </summary>
    private LabObjectChem labObj;

    /// <summary>
    /// Set from the name prefix in Awake. It chooses the prefab, type, halfR, one link's ry and
    /// Start's mlValue. With no matching prefix it stays null, the switch logs an error, halfR
    /// stays 0 and mlValue falls through to 500.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Inset from the desktop x and z bounds, so the object's centre keeps this distance from the
    /// edges.
    /// </summary>
    private float halfR;

    /// <summary>
    /// Builds and registers labObj. It must finish before Start, which fills labObj's container
    /// tables.
    /// </summary>
    void Awake()
    {
        gmeObjMain = gameObject;
        // Children are found by name prefix, so these strings must match the prefab's child names
        // exactly.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "—àÃø”Ê");
        gmeRongQi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Ãin__ÕÍ¡ÀŒÔÃÂ_qiu_night");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS17431_‘Ê÷÷∆¯≈›‘‰");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS17431_“∫‘Ê∆¯≈›‘‰ ");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS_–Èœ›≥Ω µ_–Èœ›≥Ω µ—∞—ß»‰_ ");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSÕº øRed(4)");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "«Ú“ªÃÂ");

        // The prefix picks mlType and renames the object with the post-incremented counter. For
        // example, with Lab3D.ObjNameNO at 5 the name ends in 5 and the counter becomes 6.
        if (gmeObjMain.name.StartsWith("FlaskPrefixA"))
        {
            mlType = "MlTypeA";
            gmeObjMain.name = "FlaskNameA" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("FlaskPrefixB"))
        {
            mlType = "MlTypeB";
            gmeObjMain.name = "FlaskNameB" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("FlaskPrefixC"))
        {
            mlType = "MlTypeC";
            gmeObjMain.name = "FlaskNameC" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("FlaskPrefixD"))
        {
            mlType = "MlTypeD";
            gmeObjMain.name = "FlaskNameD" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "—àÃø”Ê—∫");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Áî—àÃø”Ê");
        // Both scale factors come only from the body's x scale, so gmeBody must be found before
        // this line.
        initMeshScale = gmeBody.transform.localScale.x/2.751778f;
        initOtherScale = gmeBody.transform.localScale.x / 4.70577f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "£∂—àÃø”Ê");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "£∂—àÃø”ÊΩ¦ƒ©");
        // Looks up prefix plus digit for i = 0 to 9; for example, slot 3 takes the child whose
        // name starts with the prefix followed by "3".
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i=0;i<10;i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "¡£¡£”Ê" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is the number just appended to the name, so the name and showName carry
        // the same index (5 in the example above).
        labObj.showName = "FlaskShowName" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // halfR grows with the variant, from 0.03 for MlTypeA to 0.05 for MlTypeD, and feeds the
        // position limits below.
        string ml = mlType;
        switch (ml)
        {
            case "MlTypeA":
                labObj.prefabName = "Lab3D/LabObject/_ZhuiXingPing_P_A";
                labObj.type = "FlaskKindA";
                halfR = 0.03f;
                break;
            case "MlTypeB":
                labObj.prefabName = "Lab3D/LabObject/_ZhuiXingPing_P_B";
                labObj.type = "FlaskKindB";
                halfR = 0.034f;
                break;
            case "MlTypeC":
                labObj.prefabName = "Lab3D/LabObject/_ZhuiXingPing_P_C";
                labObj.type = "FlaskKindC";
                halfR = 0.04f;
                break;
            case "MlTypeD":
                labObj.prefabName = "Lab3D/LabObject/_ZhuiXingPing_P_D";
                labObj.type = "FlaskPrefixD";
                halfR = 0.05f;
                break;
            default:
                Debug.LogError("Unknown mlType");
                break;
        }

        // Snapshot of the starting transform; Start restores the object from these three values.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads mass from the root Rigidbody, so the prefab root must carry one.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        // Only x and z are inset by halfR; y keeps the desktop bounds. With desktop x from -1 to 1
        // and halfR 0.05, x is limited to -0.95 through 0.95.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(
            Lab3D.labScene.desktopMin.x + halfR,
            Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(
            Lab3D.labScene.desktopMax.x - halfR,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.LinkToProperty lp;
        Lab3D.LinkByProperty lbp;

        // The single link-by entry accepts at most one object inside a box of ±0.03 in x and z and
        // ±0.05 in y. Update reads it as linkByPropertys[0], so it must be the first entry added.
        lbp = new Lab3D.LinkByProperty();
        lbp.linkType = "LinkByType";
        lbp.linkNameSW = "«Ú“ªÃÂ";
        lbp.maxLinkCount = 1;
        lbp.rangeMin.x = -0.03f;
        lbp.rangeMax.x = 0.03f;
        lbp.rangeMin.y = -0.05f;
        lbp.rangeMax.y = 0.05f;
        lbp.rangeMin.z = -0.03f;
        lbp.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(lbp);

        // Seven link-to entries follow, all with the same linkNameSW. Their zero positions are
        // overwritten with the root position on every UpdateLinkToPropertys call.
        lp = new Lab3D.LinkToProperty();
        lp.linkType = "LinkToTypeA";
        lp.linkNameSW = "≥Ë“©∆ø";
        lp.position = new Vector3(0, 0, 0);
        lp.xRevType = 1;
        lp.rangeMin.x = 0;
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        lp.zRevType = 1;
        lp.rangeMin.z = 0;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "LinkToTypeB";
        lp.linkNameSW = "≥Ë“©∆ø";
        lp.position = new Vector3(0, 0, 0);
        lp.yRevType = 1;
        lp.ryRevType = 1;
        lp.rangeMin.y = 0;
        // MlTypeA gets ry 0.02; every other variant, including an unmatched one, gets 0.01.
        if (mlType == "MlTypeA")
            lp.ry = 0.02f;
        else
            lp.ry = 0.01f;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "LinkToTypeC";
        lp.linkNameSW = "≥Ë“©∆ø";
        lp.position = new Vector3(0, 0, 0);
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "LinkToTypeD";
        lp.linkNameSW = "≥Ë“©∆ø";
        lp.position = new Vector3(0, 0, 0);
        lp.xRevType = 1;
        lp.rangeMin.x = 0;
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        lp.zRevType = 1;
        lp.rangeMin.z = 0;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "LinkToTypeE";
        lp.linkNameSW = "≥Ë“©∆ø";
        lp.position = new Vector3(0, 0, 0);
        lp.xRevType = 1;
        lp.rangeMin.x = 0;
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        lp.zRevType = 1;
        lp.rangeMin.z = 0;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "LinkToTypeF";
        lp.linkNameSW = "≥Ë“©∆ø";
        lp.position = new Vector3(0, 0, 0);
        lp.xRevType = 1;
        lp.rangeMin.x = 0;
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        lp.zRevType = 1;
        lp.rangeMin.z = 0;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "LinkToTypeG";
        lp.linkNameSW = "≥Ë“©∆ø";
        lp.position = new Vector3(0, 0, 0);
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        labObj.linkToPropertys.Add(lp);

        Lab3D.AddTCBoxA(labObj, "≥Ë“©∆ø");
        labObj.isMenuEnable = true;

        // The menu offset scales with initMeshScale; at scale 1 it is (30, 30, 0).
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30*initMeshScale,30 * initMeshScale, 0);
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        // Entries 0, 1 and 6 start at -1 and entries 2 to 5 at 2. Update rewrites entries 0 and 1
        // only while their state is not -1.
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "º”»»";
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "≥Ë“©";
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = "º”Àÿ";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "º”ŒÔ";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "ÀÿÕ‚";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "ŒÔÕ‚";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "MenuItem6";
        labObj.labMenu.iMenuState[6] = -1;

        labObj.settingDialogName = "SettingDialog";
        // Once added here, the record is visible to Lab3D lookups such as FindLabObjectByGuid.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Runs after Awake and relies on labObj.chemContainer and labObj.labRongQi being non-null.
    /// </summary>
    void Start()
    {
        psParticleSteam.Stop();
        // Detaching the fire leaves it in world space; Update moves it to gmeRongQi every frame,
        // and OnDestroy handles it separately.
        gmeFire_P.transform.SetParent(null);
        // Resources.Load returns the loaded asset itself, so the renderQueue of 2010 applies to
        // every user of that material.
        Material material =
                 Resources.Load("LabObject/LiquidTest/shader/LiquidSimulationWithRefraction_1", typeof(Material)) as Material;
        material.renderQueue = 2010;
        psFire_P = gmeFire_P.GetComponent<ParticleSystem>();
        psFlare_P = gmeFlare_P.GetComponent<ParticleSystem>();
        psSmoke_P2O5 = gmeSmoke_P2O5.GetComponent<ParticleSystem>();
        psFire_P.Stop();
        psFlare_P.Stop();
        psSmoke_P2O5.Stop();
        labObj.chemContainer.iHeatingType = 0;
        // Registering the smoke lets LateUpdate move its particles with any container they fall
        // inside; OnDestroy removes it again.
        Lab3D.psWorlds.Add(psSmoke_P2O5);

        // Nine rows of two columns, both scaled by initMeshScale. CreatInitMesh reads the table
        // right after it is filled, so every row must be set before that call.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.002f*initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0241f*initMeshScale;

        labObj.labRongQi.HRStep[1, 0] = 0.004f*initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0272f*initMeshScale;

        labObj.labRongQi.HRStep[2, 0] = 0.006f*initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0286f*initMeshScale;

        labObj.labRongQi.HRStep[3, 0] = 0.008f*initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0298f*initMeshScale;

        labObj.labRongQi.HRStep[4, 0] = 0.01f*initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0305f*initMeshScale;

        labObj.labRongQi.HRStep[5, 0] = 0.012f*initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0308f*initMeshScale;

        labObj.labRongQi.HRStep[6, 0] = 0.0783f*initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.011f*initMeshScale;

        labObj.labRongQi.HRStep[7, 0] = 0.095f*initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.011f*initMeshScale;

        labObj.labRongQi.HRStep[8, 0] = 0.1005f*initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0125f*initMeshScale;

        labObj.labRongQi.CreatInitMesh(true,true,true);

        // Ten rows; the second column is the base value times mlValue / 500. For MlTypeA (100),
        // row 1 gives 100 * 100 / 500 = 20 and the last row gives 580 * 100 / 500 = 116. Row 0's
        // first column uses initMeshScale while the others use initOtherScale.
        labObj.labRongQi.HVCount = 10;
        // The type names are not numbers; the volume tables scale by each type's size in ml.
        float mlValue = mlType == "MlTypeA" ? 100f : mlType == "MlTypeB" ? 150f : mlType == "MlTypeC" ? 250f : 500f;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.002f*initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;

        labObj.labRongQi.HVStep[1, 0] = 0.0203f * initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 100f * mlValue / 500f;

        labObj.labRongQi.HVStep[2, 0] = 0.0372f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 200f * mlValue / 500f;

        labObj.labRongQi.HVStep[3, 0] = 0.0474f * initOtherScale;
        labObj.labRongQi.HVStep[3, 1] = 250f * mlValue / 500f;

        labObj.labRongQi.HVStep[4, 0] = 0.0603f * initOtherScale;
        labObj.labRongQi.HVStep[4, 1] = 300f * mlValue / 500f;

        labObj.labRongQi.HVStep[5, 0] = 0.0732f * initOtherScale;
        labObj.labRongQi.HVStep[5, 1] = 350f * mlValue / 500f;

        labObj.labRongQi.HVStep[6, 0] = 0.0889f * initOtherScale;
        labObj.labRongQi.HVStep[6, 1] = 400f * mlValue / 500f;

        labObj.labRongQi.HVStep[7, 0] = 0.1041f * initOtherScale;
        labObj.labRongQi.HVStep[7, 1] = 450f * mlValue / 500f;

        labObj.labRongQi.HVStep[8, 0] = 0.1232f * initOtherScale;
        labObj.labRongQi.HVStep[8, 1] = 500f * mlValue / 500f;

        labObj.labRongQi.HVStep[9, 0] = 0.172f * initOtherScale;
        labObj.labRongQi.HVStep[9, 1] = 580f * mlValue / 500f;

        // Seven rows of three columns. The first column falls from 105 to 30, the second is scaled
        // by mlValue / 500 like HVStep, and the third is 0 in every row.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 105;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 92;
        labObj.labRongQi.QDStep[1, 1] = 100f * mlValue / 500f;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 83.43069f;
        labObj.labRongQi.QDStep[2, 1] = 200f * mlValue / 500f;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 76.8317f;
        labObj.labRongQi.QDStep[3, 1] = 300f * mlValue / 500f;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 70.9f;
        labObj.labRongQi.QDStep[4, 1] = 400f * mlValue / 500f;
        labObj.labRongQi.QDStep[4, 2] = 0;

        labObj.labRongQi.QDStep[5, 0] = 61;
        labObj.labRongQi.QDStep[5, 1] = 500f * mlValue / 500f;
        labObj.labRongQi.QDStep[5, 2] = 0;

        labObj.labRongQi.QDStep[6, 0] = 30;
        labObj.labRongQi.QDStep[6, 1] = 580f * mlValue / 500f;
        labObj.labRongQi.QDStep[6, 2] = 0;

        // Three rows, symmetric about zero: -105 maps to +0.04 * initOtherScale, 0 to 0, and 105
        // to -0.04 * initOtherScale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -105;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f*initOtherScale;

        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;

        labObj.labRongQi.QDSolidStep[2, 0] = 105;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f*initOtherScale;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0218f * initOtherScale, 0.1715f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // Only the 0.172 part scales; the added 0.05 stays constant whatever the body size.
        labObj.labRongQi.maxHeightQD = 0.172f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1719f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.016f * initOtherScale;

        // Takes the last HVStep volume times 1e-6. For MlTypeC (250), that is 580 * 250 / 500 =
        // 290, so fMaxV is 0.00029. initGasDX is called after this, so fMaxV must already be set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // For each of the four systems, the emission and shape module handles are cached for
        // labRongQi and the system is stopped until drawing starts it.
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

        // Rotate from identity applies eulerAngles0 in local space, which leaves the object at its
        // starting rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity =
                labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic =
                labObj.isKinematic;
        }

        // After clamping and refreshing the link positions, Update is called directly so the first
        // frame's state exists before Unity's own Update runs in that frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// Corrects the four container particle systems, then keeps world-space particles inside this
    /// container attached to it when it moves or rotates.
    /// </summary>
    private void LateUpdate()
    {
        // The last argument is 0 for both bubble systems, 1 for the A-type system and 2 for the
        // B-type one.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);

        // Runs only when the pose differs from the pose recorded at the end of the previous
        // LateUpdate.
        if (labObj.oldPosition != gameObject.transform.position ||
            labObj.oldEulerAngles != gameObject.transform.eulerAngles)
        {
            Vector3 posNow = gameObject.transform.position;
            Vector3 eulerAnglesNow = gameObject.transform.eulerAngles;

            foreach (ParticleSystem ps in Lab3D.psWorlds)
            {
                // Each system's particles are copied, adjusted and written back in full through
                // SetParticles with the same count.
                ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
                int count = ps.GetParticles(particles);

                for (int i = 0; i < count; i++)
                {
                    // The transform is put back to last frame's pose so the containment test and
                    // InverseTransformPoint see the pose the particle was placed in.
                    // TransformPoint then maps the same local offset into the new pose. For
                    // example, after a move of +0.1 in x with no rotation, a particle inside
                    // shifts +0.1 in x.
                    gameObject.transform.position = labObj.oldPosition;
                    gameObject.transform.eulerAngles = labObj.oldEulerAngles;
                    float fValue;
                    if (LabRongQi.WorldPositionInWitchRongQiByHRStep(null, particles[i].position, out fValue) == labObj)
                    {
                        Vector3 local = transform.InverseTransformPoint(particles[i].position);
                        gameObject.transform.position = posNow;
                        gameObject.transform.eulerAngles = eulerAnglesNow;
                        particles[i].position = transform.TransformPoint(local);
                    }
                }

                ps.SetParticles(particles, count);
            }

            // Restores the current pose, which the loop can leave at the old one when the last
            // particle tested lies outside this container.
            gameObject.transform.position = posNow;
            gameObject.transform.eulerAngles = eulerAnglesNow;
        }

        // Recorded every frame, so the next comparison is always against the latest pose.
        labObj.oldPosition = gameObject.transform.position;
        labObj.oldEulerAngles = gameObject.transform.eulerAngles;
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_P2O5);
    }

    /// <summary>
    /// Per-frame driver. It clamps the object, works out isMiFeng and menu states, draws through
    /// labRongQi, recomputes mass, sets physics for dragging and runs the heating and flame state,
    /// then re-links and clamps again.
    /// </summary>
    void Update()
    {
        float ldValue = 0;
        int ldIndex;
        Rigidbody _Rigidbody;

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // The fire was detached in Start, so it is moved here to follow gmeRongQi.
        gmeFire_P.transform.position = gmeRongQi.transform.position;

        // Cleared and recomputed each frame. Only linked objects within 0.001 of linkByCenter
        // count, and the first one matching one of the four prefixes decides and ends the loop.
        // The first prefix always sets true; the others need more than 0, 1 and 2 linked-by
        // objects respectively. For example, a third-prefix object with 1 linked-by leaves it
        // false and stops the search.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject objLinkby = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (Vector3.Distance(objLinkby.gmeObj.transform.position, linkByCenter.transform.position) >= 0.001f)
                continue;

            if (objLinkby.name.StartsWith("Î“¥≤"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (objLinkby.name.StartsWith("—°‘Ò∆ø"))
            {
                if (objLinkby.linkedBys.Count > 0)
                    labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (objLinkby.name.StartsWith("”Ù Ïøÿ◊∞÷√"))
            {
                if (objLinkby.linkedBys.Count > 1)
                    labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (objLinkby.name.StartsWith("µ‰æ∆µ∆"))
            {
                if (objLinkby.linkedBys.Count > 2)
                    labObj.chemContainer.isMiFeng = true;
                break;
            }
        }

        // Entry 0 becomes 1, then drops to 0 if isMiFeng, isQingDao or isDaoZhi is set or anything
        // is linked to this object. Entry 1 is 1 only while isDaoZhi or isQingDao is true.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0)
                    labObj.labMenu.iMenuState[0] = 0;
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
        }

        // The mesh and particle objects are passed by ref, so labRongQi can replace the objects
        // these fields hold.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // Steam is stopped whenever isMiFeng is true and is otherwise left to DrawZhengQi.
        if (labObj.chemContainer.isMiFeng)
            psParticleSteam.Stop();
        else
            labObj.labRongQi.DrawZhengQi(psParticleSteam);

        labObj.labRongQi.DealQingDao(labObj,0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is the Rigidbody mass plus all_zhi_liang * 0.001 minus all_fuli, plus the mass of
        // each linked-by object. For example, 0.2 + 50 * 0.001 - 0.01 = 0.24 before linked
        // objects. Linked objects on the Default layer are skipped while mouseState is 1.
        labObj.mass = 0;
        _Rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (_Rigidbody != null)
            labObj.mass = _Rigidbody.mass;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy tcBox in labObj.linkedBys)
        {
            LabObject objLink = Lab3D.FindLabObjectByGuid(tcBox.linkByGuid);
            if (Lab3D.mouseState == 1 && objLink.gmeObj.layer == LayerMask.NameToLayer("Default"))
                continue;
            labObj.mass += objLink.mass;
        }

        if (gmeTextNoraml != null)
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);

        // While the object is held (Default layer with mouseState 1) or isQingDao is true, gravity
        // is off and the body sleeps with zero velocity. Otherwise the saved flags return, the
        // body wakes, and horizontal velocity is zeroed while y is kept, so it can only fall.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1) ||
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
                Destroy(gmeTextNoraml);
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity =
                labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic =
                labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(
                0,
                labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,
                0);
        }

        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Default"))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;

        // Above 40, the fire starts only if iHeatingType was 0, and the type becomes 3 either way.
        if (labObj.chemContainer.wendu > 40f)
        {
            if (labObj.chemContainer.iHeatingType == 0)
                psFire_P.Play();
            labObj.chemContainer.iHeatingType = 3;
        }

        // ldValue is the "qingdao" moles over total gas moles, or 0 when that entry is missing or
        // the total is under 1e-10, which avoids dividing by zero. For example, 0.3 out of 1.0
        // gives 0.3.
        ldValue = 0;
        if (labObj != null)
        {
            float ypValue = 0;
            ldIndex = labObj.chemContainer.GetYPIndex("qingdao");
            if (ldIndex != -1)
                ypValue = labObj.chemContainer.yp_mol[ldIndex];
            if (labObj.chemContainer.all_qiti_mol < 1e-10)
                ldValue = 0;
            else
                ldValue = ypValue / labObj.chemContainer.all_qiti_mol;
        }
        else
        {
            ldValue = 0.21f;
        }

        // The result picks one of three bands: above 0.22, light, flare and smoke at rate 75;
        // above 0.1, flare off and smoke at 30; otherwise heating returns to 0 and all three
        // effects stop.
        if (labObj.chemContainer.iHeatingType == 3)
        {
            if (ldValue > 0.22f)
            {
                gmePointLight.GetComponent<Light>().enabled = true;
                if (!psFlare_P.isPlaying) { psFlare_P.Play(); }
                if (!psSmoke_P2O5.isPlaying)
                {
                    psSmoke_P2O5.Play();
                }
                else
                {
                    // When the smoke is already playing, its emission is set back to 75,
                    // overriding the 30 that the middle band may have set.
                    ParticleSystem.EmissionModule em = psSmoke_P2O5.emission;
                    em.enabled = true;
                    em.type = ParticleSystemEmissionType.Time;
                    em.rate = 75;
                }
            }
            else if (ldValue > 0.1f)
            {
                gmePointLight.GetComponent<Light>().enabled = false;
                psFlare_P.Stop();
                ParticleSystem.EmissionModule em = psSmoke_P2O5.emission;
                em.enabled = true;
                em.type = ParticleSystemEmissionType.Time;
                em.rate = 30;
            }
            else
            {
                labObj.chemContainer.iHeatingType = 0;
                gmePointLight.GetComponent<Light>().enabled = false;
                psFire_P.Stop();
                psFlare_P.Stop();
                psSmoke_P2O5.Stop();
            }
        }

        // Fires when the "YP_B" entry exists and its amount is not greater than 0, a test that NaN
        // also passes. This stops only the fire and light, leaving flare and smoke as they were.
        if (labObj.chemContainer.GetYPIndex("YP_B") != -1 &&
            !(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("YP_B")] > 0))
        {
            labObj.chemContainer.iHeatingType = 0;
            gmePointLight.GetComponent<Light>().enabled = false;
            psFire_P.Stop();
        }

        // Being in a parent liquid overrides every earlier branch and stops all effects.
        if (labObj.chemContainer.isInParentLiquid)
        {
            labObj.chemContainer.iHeatingType = 0;
            gmePointLight.GetComponent<Light>().enabled = false;
            psFire_P.Stop();
            psFlare_P.Stop();
            psSmoke_P2O5.Stop();
        }

        // Pinning wendu at 400 keeps it above 40, so the heated state carries into the next frame
        // until a branch above resets it.
        if (labObj.chemContainer.iHeatingType == 3)
        {
            labObj.chemContainer.wendu = 400f;
        }

        // Link positions are refreshed before UpdateLinkTos and UpdateTransFormForLink move the
        // object, then clamped and refreshed again so they match the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
        // Writes only index 0, the single link-by entry added in Awake.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }
    public void UpdateLinkToPropertys()
    {
        // Every link-to entry takes the root's world position, replacing the zero positions set in
        // Awake.
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }

    }
    /// <summary>
    /// Snaps this object to whatever it is linked to, except while it is held by the mouse on the
    /// Default layer.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            return;
        }

        GameObject gmeObjtemp = null;
        foreach (Lab3D.LinkedTo ltp in labObj.linkedTos)
        {
            // Non-"Sphere" links make the body kinematic and place it at the link position plus
            // the stored offset; with several such links, the last one wins.
            if (ltp.linkType != "Sphere")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = ltp.linkByProperty.position + ltp.relativePosition;
                continue;
            }

            // "Sphere" links only copy the target's z, and only when the object is on the Default
            // layer or has exactly one link; links whose guid no longer resolves are skipped.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(ltp.guid) == null)
                continue;

            gmeObjtemp = Lab3D.FindLabObjectByGuid(ltp.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(
                labObj.gmeObj.transform.position.x,
                labObj.gmeObj.transform.position.y,
                gmeObjtemp.transform.position.z);
        }
    }
    /// <summary>
    /// Removes the smoke from the shared list so LateUpdate stops moving it. The fire object was
    /// detached in Start and is not destroyed with this one; only its ParticleSystem component is
    /// destroyed here.
    /// </summary>
    void OnDestroy()
    {
        Lab3D.psWorlds.Remove(psSmoke_P2O5);
        UnityEngine.Object.DestroyImmediate(psFire_P);
    }
}
