/*
 * Sets up one lab container object and drives it every frame. Awake picks one of five variants
 * from the GameObject's name prefix and renames the object with a running counter. It then builds
 * a LabObjectChem holding position limits, link points, a menu and rigidbody settings, and adds it
 * to Lab3D.labObjs. Start relies on that object: it fills the labRongQi tables, builds the mesh,
 * caches and stops the particle effects, and runs Update once. Each Update redraws the contents
 * and effects, recomputes mass and menu states, sets rigidbody and shadow state, gates one
 * reaction on nearby Ps1/Ps2 particles, and moves the object to follow its links.
 */
using System;
using UnityEngine;

public class chm_chu_040_ShaoBei : MonoBehaviour
{
    //化学容器类型
    GameObject gmeObjMain;//物体对象
    /// <summary>
    /// The x scale of this child sets initMeshScale and initOtherScale in Awake, and Update
    /// switches its renderer's shadow casting.
    /// </summary>
    GameObject gmeBody;//玻璃体
    /// <summary>
    /// Update and UpdateTransFormForLink copy this child's world position into
    /// labMenu.screen2DCenterPosition every frame.
    /// </summary>
    GameObject gmeScreen2DCenter;//normal模式下面板中心
    GameObject gmeTextNoraml;//显示模式时的文本容器
    GameObject gmePointText;//文本定位物体
    /// <summary>
    /// Body x scale divided by 0.3, so a body scale of 0.6 gives 2. It multiplies the HRStep table,
    /// the menu offset and the bottom heights, so those follow the body's size.
    /// </summary>
    float initMeshScale;//网格物体初始大小
    /// <summary>
    /// Body x scale divided by 0.513, so a body scale of 0.513 gives exactly 1. It scales the
    /// qingDaoPoint, QDSolidStep, maxHeightQD and the upper axis point.
    /// </summary>
    float initOtherScale;//部分物体初始大小

    GameObject gmeQingDaoPoint;

    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Filled in Awake with ten children found by the same prefix plus a digit from 0 to 9, then
    /// passed by ref to DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;//蒸汽粒子体系
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;
    //插件标准属性参考
    LabObjectChem labObj;

    /// <summary>
    /// Set from the name prefix in Awake. It selects prefabName, type, halfR and one linkTo offset
    /// there, and the HVStep table in Start. It stays null if no prefix matches.
    /// </summary>
    string mlType;

    /// <summary>
    /// Margin taken off the desktop bounds on x and z, so the object's position stays at least this
    /// far inside each edge.
    /// </summary>
    float halfR;

    //特效显示变量
    public ParticleSystem Ps1;
    /// <summary>
    /// Update checks Ps1 first and then this system, and uses whichever is playing as the particle
    /// source for the proximity test.
    /// </summary>
    public ParticleSystem Ps2;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;
        // Each lookup matches the first child whose name starts with the given prefix. Both
        // particle lookups and later Stop calls depend on these children existing.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "str_28966");
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "str_46164");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "str_29574");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "str_29614");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "str_29654");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "str_29700");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "str_33318");

        // The prefix picks the variant, and the object is renamed with the post-incremented global
        // counter. If the counter was 5, the name ends in 5 and the counter becomes 6. If no
        // prefix matches, neither the name nor the counter changes.
        if (gmeObjMain.name.StartsWith("str_46196"))
        {
            mlType = "str_38296";
            gmeObjMain.name = "str_46226" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("str_46256"))
        {
            mlType = "str_46286";
            gmeObjMain.name = "str_46296" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("str_46326"))
        {
            mlType = "str_46356";
            gmeObjMain.name = "str_46366" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("str_46396"))
        {
            mlType = "str_33100";
            gmeObjMain.name = "str_46426" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("str_46456"))
        {
            mlType = "str_33646";
            gmeObjMain.name = "str_46486" + Lab3D.ObjNameNO++;
        }

        // Computed before anything that needs a size, because Start and the menu offset below
        // multiply by them.
        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "str_29774");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "str_29798");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "str_29816");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "str_29838");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "str_29870" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is the number just used in the rename, because of the post-increment
        // above. A counter now at 6 gives a display suffix of 5.
        labObj.showName = "str_46516" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // The container gets a back-reference, so container code can reach the owning lab object.
        labObj.chemContainer.labObj = labObj;

        // An unmatched name logs an error and leaves halfR at 0, so the limits below then equal
        // the raw desktop bounds.
        switch (mlType)
        {
            case "str_38296":
                labObj.prefabName = "str_46524";
                labObj.type = "str_46604";
                halfR = 0.025f;
                break;
            case "str_46286":
                labObj.prefabName = "str_46632";
                labObj.type = "str_46712";
                halfR = 0.03f;
                break;
            case "str_46356":
                labObj.prefabName = "str_46740";
                labObj.type = "str_46820";
                halfR = 0.0325f;
                break;
            case "str_33100":
                labObj.prefabName = "str_46848";
                labObj.type = "str_46928";
                halfR = 0.035f;
                break;
            case "str_33646":
                labObj.prefabName = "str_46956";
                labObj.type = "str_47036";
                halfR = 0.0425f;
                break;
            default:
                Debug.LogError("chm_chu_040_ShaoBei:Awake()相关拷贝的拷贝命名未按照拷贝的规范生成");
                break;
        }

        // This starting transform is recorded so Start can reapply exactly the same position,
        // rotation and scale.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // With a rigidbody present, its gravity, kinematic and mass values become the saved
        // defaults that Update restores when the object is released. Without one, mass defaults to
        // 1.
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rb.useGravity;
            labObj.isKinematic = rb.isKinematic;
            labObj.mass = rb.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only x and z are inset by halfR; y keeps the desktop bounds. For example, desktopMin.x =
        // -1 with halfR 0.025 gives a minimum x of -0.975.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Only the y velocity gets a non-zero range, from -10 up to 0. Both x and z bounds are
        // zero.
        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

        // The first link-by point accepts up to five links inside a box from -0.03 to 0.03 on x,
        // 0.105 to 0.14 on y and -0.055 to 0.055 on z. The second accepts one link in a lower box.
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = "str_28966";
        linkBy.linkNameSW = "str_98244";
        linkBy.maxLinkCount = 5;
        linkBy.rangeMin.x = -0.03f;
        linkBy.rangeMax.x = 0.03f;
        linkBy.rangeMin.y = 0.105f;
        linkBy.rangeMax.y = 0.14f;
        linkBy.rangeMin.z = -0.055f;
        linkBy.rangeMax.z = 0.055f;
        labObj.linkByPropertys.Add(linkBy);

        linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = "str_90502";
        linkBy.linkNameSW = "str_98254";
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.03f;
        linkBy.rangeMax.x = 0.03f;
        linkBy.rangeMin.y = 0f;
        linkBy.rangeMax.y = 0.08f;
        linkBy.rangeMin.z = -0.01f;
        linkBy.rangeMax.z = 0.055f;
        labObj.linkByPropertys.Add(linkBy);

        // Six link-to properties follow, all with linkNameSW set to the same body prefix. They
        // differ in linkType and in which axes get a reversal type and a zero minimum range.
        Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "str_17620";
        linkTo.linkNameSW = "str_28966";
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.xRevType = 1;
        linkTo.rangeMin.x = 0f;
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0f;
        linkTo.zRevType = 1;
        linkTo.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "str_16974";
        linkTo.linkNameSW = "str_28966";
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.yRevType = 1;
        linkTo.ryRevType = 1;
        linkTo.rangeMin.y = 0f;
        // Only the first variant uses a larger ry offset: 0.02 against 0.01 for the other four.
        if (mlType == "str_38296")
            linkTo.ry = 0.02f;
        else
            linkTo.ry = 0.01f;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "str_17582";
        linkTo.linkNameSW = "str_28966";
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "str_18784";
        linkTo.linkNameSW = "str_28966";
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.xRevType = 1;
        linkTo.rangeMin.x = 0f;
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0f;
        linkTo.zRevType = 1;
        linkTo.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "str_18816";
        linkTo.linkNameSW = "str_28966";
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.xRevType = 1;
        linkTo.rangeMin.x = 0f;
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0f;
        linkTo.zRevType = 1;
        linkTo.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = "str_17604";
        linkTo.linkNameSW = "str_28966";
        linkTo.position = new Vector3(0f, 0f, 0f);
        linkTo.yRevType = 1;
        linkTo.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkTo);

        Lab3D.AddTCBoxA(labObj, "str_28966");

        // Seven menu entries are created. Entries 0 and 1 start in state 1 and the rest in state
        // 2. Update recomputes only entries 0 and 1, and only while isMenuAutoControl is set.
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset grows with the body, so initMeshScale 2 puts it at (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "str_30014";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "str_30122";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "str_30232";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "str_30336";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "str_30442";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "str_19292";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "str_17342";
        labObj.labMenu.iMenuState[6] = 2;
        labObj.settingDialogName = "str_30550";

        // Registration comes last, so the list only ever receives a fully configured object.
        Lab3D.labObjs.Add(labObj);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Start()
    {
        // The steam effect starts stopped. Update later calls DrawZhengQi with it.
        psParticleSteam.Stop();

        // Nine rows of value pairs, all scaled by initMeshScale, with the first column rising from
        // 0.002 to 0.0688. They must be filled before CreatInitMeshShaoBei below, which receives
        // the same scale.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3f;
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

        labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);//创建网格

        // The qingDaoPoint and the three QDSolidStep rows scale with initOtherScale. The rows map
        // -90, 0 and 90 to +0.04, 0 and -0.04 times that scale.
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0f);
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // The maximum tilt height is the scaled 0.1172 plus a fixed 0.05. With initOtherScale 1
        // that gives 0.1672.
        labObj.labRongQi.maxHeightQD = (0.1172f * initOtherScale) + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        // Each variant gets its own HVStep table. Each table starts at the scaled bottom height
        // with value 0 and ends at the variant's largest value: 650, 310, 250, 185 or 125.
        switch (mlType)
        {
            case "str_33646":
                labObj.labRongQi.HVCount = 7;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.0262f;
                labObj.labRongQi.HVStep[1, 1] = 100f;
                labObj.labRongQi.HVStep[2, 0] = 0.04419f;
                labObj.labRongQi.HVStep[2, 1] = 200f;
                labObj.labRongQi.HVStep[3, 0] = 0.0622f;
                labObj.labRongQi.HVStep[3, 1] = 300f;
                labObj.labRongQi.HVStep[4, 0] = 0.0802f;
                labObj.labRongQi.HVStep[4, 1] = 400f;
                labObj.labRongQi.HVStep[5, 0] = 0.0982f;
                labObj.labRongQi.HVStep[5, 1] = 500f;
                labObj.labRongQi.HVStep[6, 0] = 0.1172f;
                labObj.labRongQi.HVStep[6, 1] = 650f;
                break;
            case "str_33100":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.0216f;
                labObj.labRongQi.HVStep[1, 1] = 50f;
                labObj.labRongQi.HVStep[2, 0] = 0.0789f;
                labObj.labRongQi.HVStep[2, 1] = 250f;
                // gmeBody.transform.localScale.x / 0.513f is the same ratio stored in
                // initOtherScale.
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 310f;
                break;
            case "str_46356":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01937f;
                labObj.labRongQi.HVStep[1, 1] = 40f;
                labObj.labRongQi.HVStep[2, 0] = 0.0724f;
                labObj.labRongQi.HVStep[2, 1] = 200f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 250f;
                break;
            case "str_46286":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01882f;
                labObj.labRongQi.HVStep[1, 1] = 30f;
                labObj.labRongQi.HVStep[2, 0] = 0.06692f;
                labObj.labRongQi.HVStep[2, 1] = 150f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 185f;
                break;
            case "str_38296":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01475f;
                labObj.labRongQi.HVStep[1, 1] = 20f;
                labObj.labRongQi.HVStep[2, 0] = 0.05693f;
                labObj.labRongQi.HVStep[2, 1] = 100f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 125f;
                break;
            default:
                // An unmatched variant leaves HVStep and HVCount unset, and the steps below index
                // into them.
                Debug.LogError("str_47086");
                break;
        }

        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        // The nominal size is the mark below the brim, as the twin _ShaoBei_S gives it.
        float mlValue = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 2, 1];
        // Eight rows in which the first column falls from 90 to 15 and the second is a multiple of
        // mlValue: 0, 0.04, 0.2, 0.5, 0.7, 0.8, 1.0 and 1.3. For the first variant, mlValue is
        // HVStep[2,1] = 100, so row 1 gets 4 and row 7 gets 130.
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 70f;
        labObj.labRongQi.QDStep[1, 1] = 20f * mlValue / 500f;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 60f;
        labObj.labRongQi.QDStep[2, 1] = 100f * mlValue / 500f;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 50f;
        labObj.labRongQi.QDStep[3, 1] = 250f * mlValue / 500f;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 40f;
        labObj.labRongQi.QDStep[4, 1] = 350f * mlValue / 500f;
        labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 30f;
        labObj.labRongQi.QDStep[5, 1] = 400f * mlValue / 500f;
        labObj.labRongQi.QDStep[5, 2] = 0f;
        labObj.labRongQi.QDStep[6, 0] = 20f;
        labObj.labRongQi.QDStep[6, 1] = 500f * mlValue / 500f;
        labObj.labRongQi.QDStep[6, 2] = 0f;
        labObj.labRongQi.QDStep[7, 0] = 15f;
        labObj.labRongQi.QDStep[7, 1] = 650f * mlValue / 500f;
        labObj.labRongQi.QDStep[7, 2] = 0f;

        // fMaxV is the last HVStep value times 1e-6, so 125 becomes 1.25e-4 and 650 becomes
        // 6.5e-4. It is set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);//气体运动

        // These offsets are set before the particle systems are attached below.
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.05f, 0f);

        #region 固体起泡特效配置    
        // Each effect's emission and shape modules are cached next to its system, then the system
        // is stopped, so all four effects start idle.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();
        #endregion
        #region 液体起泡特效配置     
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();
        #endregion
        #region 沉淀中高温下化学反应特效配置
        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.psFennerelDianTypeA.Stop();
        #endregion
        #region 沉淀中低温下化学反应特效配置
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();
        #endregion

        // Reapplies the transform saved in Awake. Because rotation is reset to identity first,
        // Rotate leaves the object at exactly eulerAngles0.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // The saved rigidbody flags are restored only when Awake found a rigidbody.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Position and velocity are clamped and link positions are refreshed before the direct
        // Update call, so the first drawing already uses the corrected state.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Update()
    {
        labObj.chemContainer.isMiFeng = false;

        // Entry 0 is enabled unless the object is in qingDao or daoZhi state or anything is linked
        // to it. Entry 1 is enabled only in one of those two states. A state of -1 locks an entry
        // against these changes.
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

        // Redraws contents and effects from the container every frame, passing the cached child
        // objects by ref.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt each frame: the rigidbody mass plus all_zhi_liang times 0.001, minus
        // all_fuli. For example, 0.1 + 50 × 0.001 - 0.01 gives 0.14.
        labObj.mass = 0f;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        // The masses of objects linked to this one are added on top. An object in the Default
        // layer is skipped while mouseState is 1.
        foreach (Lab3D.LinkedBy lby in labObj.linkedBys)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(lby.linkByGuid);
            if (Lab3D.mouseState == 1 && linkByObj.gmeObj.layer == LayerMask.NameToLayer("Default"))
            {
                continue;
            }
            labObj.mass += linkByObj.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // In the Default layer with mouseState 1, or while qingDao is set, physics is frozen:
        // gravity off, body asleep, velocity zero.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
            if (!Lab3D.isMouseCtrlButton)
            {
                if (gmeTextNoraml != null)
                {
                    Destroy(gmeTextNoraml);
                }
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // Otherwise the saved gravity and kinematic flags come back and the body is woken.
            // Horizontal velocity is cleared and only y velocity is kept.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // Shadows are cast when the global flag is on or the object is in the Default layer.
        // Otherwise they are turned off.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer == LayerMask.NameToLayer("Default"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        // This reaction check runs only when the species is present with a positive amount and
        // wendu is above 40. In every other case fanYingSpeed is left as it was.
        if (labObj.chemContainer.GetYPIndex("str_97944") != -1)
        {
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("str_97944")] > 0d)
            {
                if (labObj.chemContainer.wendu > 40f)
                {
                    // The threshold is 0.21 of all_qiti_mol, so 2 total gas mol requires more than
                    // 0.42 mol of the second species.
                    if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("str_36002")] <= 0.21f * labObj.chemContainer.all_qiti_mol)
                    {
                        labObj.chemContainer.fanYingSpeed = 0f;
                    }
                    if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("str_36002")] > 0.21f * labObj.chemContainer.all_qiti_mol)
                    {
                        // When neither Ps1 nor Ps2 is playing, psFire stays null and fanYingSpeed
                        // and the child effect keep their previous state.
                        ParticleSystem psFire = null;
                        if (Ps1.isPlaying)
                        {
                            psFire = Ps1;
                        }
                        else if (Ps2.isPlaying)
                        {
                            psFire = Ps2;
                        }
                        if (psFire != null)
                        {
                            bool isNear = false;
                            // The array is sized to the current particle count. GetParticles
                            // returns how many it filled, and only that many are scanned.
                            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[psFire.particleCount];
                            int particleCount = psFire.GetParticles(particles);
                            for (int i = 0; i < particleCount; i++)
                            {
                                if (Vector3.Distance(gameObject.transform.position, particles[i].position) < 0.1f)
                                {
                                    isNear = true;
                                }
                            }
                            // Any single particle within 0.1 units of this object's position sets
                            // the reaction speed to 0.1 and starts the child effect. Otherwise the
                            // speed drops to 0 and the effect stops.
                            if (isNear)
                            {
                                labObj.chemContainer.fanYingSpeed = 0.1f;
                                if (!Lab3D.GetChildGameObjectByName(gameObject, "str_97964").GetComponent<ParticleSystem>().isPlaying)
                                {
                                    Lab3D.GetChildGameObjectByName(gameObject, "str_97964").GetComponent<ParticleSystem>().Play();
                                }
                            }
                            else
                            {
                                labObj.chemContainer.fanYingSpeed = 0f;
                                if (Lab3D.GetChildGameObjectByName(gameObject, "str_97964").GetComponent<ParticleSystem>().isPlaying)
                                {
                                    Lab3D.GetChildGameObjectByName(gameObject, "str_97964").GetComponent<ParticleSystem>().Stop();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Lab3D.GetChildGameObjectByName(gameObject, "str_97964").GetComponent<ParticleSystem>().isPlaying)
                        {
                            Lab3D.GetChildGameObjectByName(gameObject, "str_97964").GetComponent<ParticleSystem>().Stop();
                        }
                    }
                }
            }
            else
            {
                // With none of the first species left, the child effect is stopped regardless of
                // temperature.
                if (Lab3D.GetChildGameObjectByName(gameObject, "str_97964").GetComponent<ParticleSystem>().isPlaying)
                {
                    Lab3D.GetChildGameObjectByName(gameObject, "str_97964").GetComponent<ParticleSystem>().Stop();
                }
            }
        }

        // Link positions are refreshed before UpdateLinkTos and the link move, then clamped, then
        // refreshed again. This way linked objects read this frame's final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Keeps the menu anchored to the panel child after all of this frame's moves.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // Runs after every Update, so each of the four effects is passed to PSXiuZheng with the
        // object's final transform. The last argument is 0, 0, 1 and 2 respectively.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Copies the current world position into every link-by point, so these properties must be
        // refreshed after any move to stay current.
        foreach (Lab3D.LinkByProperty po in labObj.linkByPropertys)
        {
            po.position = labObj.gmeObj.transform.position;
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Same refresh for the link-to points.
        foreach (Lab3D.LinkToProperty po in labObj.linkToPropertys)
        {
            po.position = labObj.gmeObj.transform.position;
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        GameObject gmeBoundLabObj = null;
        // While the object is in the Default layer and mouseState is 1, links do not move it.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }
        foreach (Lab3D.LinkedTo lto in labObj.linkedTos)
        {
            // For a non-"dynkl" link, the body is made kinematic and snapped to the partner point
            // plus the stored offset. With several such links, the last one in the list decides
            // the position.
            if (lto.linkType != "dynkl")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lto.linkByProperty.position + lto.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
            {
                // For a "dynkl" link, applied only in the Default layer or when it is the only
                // link, just z is copied from the bound object, and x and y stay put.
                if (Lab3D.FindLabObjectByGuid(lto.guid) != null)
                {
                    gmeBoundLabObj = Lab3D.FindLabObjectByGuid(lto.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeBoundLabObj.transform.position.z);
                }
            }
        }
        // Re-anchors the menu after any snap made above.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
