/*
 * Sets up one reactor vessel in the 3D lab scene and drives it every frame. Awake finds the child
 * meshes and particle systems by name prefix and builds a LabObjectChem record: transform,
 * movement limits, one link-by point, eight link-to points and a seven-entry menu. It then
 * registers the record in Lab3D.labObjs. Start fills the labRongQi shape and volume tables, caches
 * the particle modules and restores the recorded transform before running one Update by hand.
 * Update redraws the contents, recomputes mass, switches the rigidbody between held and free, and
 * snaps the vessel to whatever it is linked to. LateUpdate then hands each particle system's local
 * position to LabRongQi.PSXiuZheng.
 */
using UnityEngine;

public class chm_119_BiaoMianMin_S : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector; UpdateLinkByPropertys copies its world position into
    /// linkByPropertys[0] every frame.
    /// </summary>
    public GameObject gmeLinkByCenter;
    float initMeshScale;
    /// <summary>
    /// Filled in Awake by child-name prefix lookup and passed by ref to the labRongQi drawing calls
    /// in Update.
    /// </summary>
    GameObject gmeQingDaoPoint, gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, looked up as children named with prefixes "gmeSolidMeshKeLi0" through
    /// "gmeSolidMeshKeLi9".
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    /// <summary>
    /// Must be assigned in the Inspector, because Start calls Stop on it without a null check.
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;
    LabObjectChem labObj;
    string mlType;
    float halfR;
    /// <summary>
    /// Child whose rotation is reset by iTween the first time the vessel is picked up.
    /// </summary>
    GameObject gmeRotate;
     /// <summary>
     /// Cleared after the first pick-up so the rotation reset in Update happens once per instance.
     /// </summary>
     bool isFirstClick = true;

    void Awake()
    {
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSQiPaoTypeB");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSQiPaoTypeA");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSFennerelDianTypeB");
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeLiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeGasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeSolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeSolidMeshFenMo");
        // The loop bound of 10 must match this array length, or the lookup goes out of range.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int iPos = 0; iPos < 10; iPos++)
            gmeSolidMeshKeLi[iPos] = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeSolidMeshKeLi" + iPos);
        gmeRotate = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeRotateVolumeMeasurer");

        // Every size, table entry and menu offset below is multiplied by this value, so changing
        // it from 1 rescales all the geometry together.
        initMeshScale = 1f;

        // Read before labObj exists so its physics settings can be copied into the record further
        // down.
        Rigidbody rbd = gameObject.GetComponent<Rigidbody>();

        // Post-increment: the name takes the current counter and the counter then moves on, so
        // showName uses ObjNameNO - 1 to repeat the same number. For example, with ObjNameNO at 5
        // the name ends in 5, the counter becomes 6, and showName again ends in 5.
        gameObject.name = "chm_119_BiaoMianMin_S" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.name = gameObject.name;
        labObj.gmeObj = gameObject;
        labObj.prefabName = "chm_119_BiaoMianMin_S";
        labObj.type = "isChem_119_BiaoMianMin_S";
        labObj.showName = "反应器" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;
        // These starting values are what Start writes back onto the transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        halfR = 0.05f;
        // The allowed area is the desktop shrunk by halfR on x and z only; y keeps the desktop
        // bounds. With a desktopMin.x of -1 and halfR 0.05 the minimum x becomes -0.95.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        if (rbd != null)
        {
            labObj.isRigidbody = true;
            labObj.isKinematic = rbd.isKinematic;
            labObj.isUseGravity = rbd.useGravity;
            labObj.mass = rbd.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }
        // Allowed velocity runs from -10 to 0 on y and is zero on x and z.
        labObj.limitMinVelocity = new Vector3(0, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // linkByProperty
        Lab3D.LinkByProperty propertyA = new Lab3D.LinkByProperty();
        propertyA.linkNameSW = "chm_119_BiaoMianMin_S_LinkByCenter";
        propertyA.linkType = "isChem_119_BiaoMianMin_S";

        // The box spans ±0.04 on x and z and ±0.03 on y, and accepts at most 10 links.
        propertyA.rangeMin.x = -0.04f;
        propertyA.rangeMin.y = -0.03f;
        propertyA.rangeMin.z = -0.04f;
        propertyA.rangeMax.x = 0.04f;
        propertyA.rangeMax.y = 0.03f;
        propertyA.rangeMax.z = 0.04f;

        propertyA.maxLinkCount = 10;

        // Must stay the first entry, because UpdateLinkByPropertys writes linkByPropertys[0]
        // directly.
        labObj.linkByPropertys.Add(propertyA);

        // linkToProperty
        Lab3D.LinkToProperty propertyB;

        // Eight link-to points follow. The position given to each one here is replaced every frame
        // by UpdateLinkToPropertys with the vessel's own position, so only the type, the rangeMin
        // values and the Rev flags stay as set.
        propertyB = new Lab3D.LinkToProperty();
        propertyB.linkNameSW = "chm_119_BiaoMianMin_S_LinkToDaoGuanA";
        propertyB.linkType = "isChem_1991_YaLiBian";

        propertyB.position = new Vector3(0f, 0f, 0f);

        propertyB.rangeMin.x = 0f;
        propertyB.rangeMin.y = 0f;
        propertyB.rangeMin.z = 0f;

        propertyB.xRevType = 1;
        propertyB.yRevType = 1;
        propertyB.zRevType = 1;
        labObj.linkToPropertys.Add(propertyB);

        // This one sets only rangeMin.y, at 0.002, and pairs the y flag with ryRevType instead of
        // the x and z flags.
        propertyB = new Lab3D.LinkToProperty();
        propertyB.linkNameSW = "chm_119_BiaoMianMin_S_LinkToGanLeng";
        propertyB.linkType = "isChem_118_GanLeng_S";

        propertyB.position = new Vector3(0f, 0f, 0f);

        propertyB.rangeMin.y = 0.002f;

        propertyB.yRevType = 1;
        propertyB.ryRevType = 1;
        labObj.linkToPropertys.Add(propertyB);

        propertyB = new Lab3D.LinkToProperty();
        propertyB.linkNameSW = "chm_119_BiaoMianMin_S_LinkToGasValveA";
        propertyB.linkType = "isChem_GasValve";

        propertyB.position = new Vector3(0f, 0f, 0f);

        propertyB.rangeMin.y = 0f;

        propertyB.yRevType = 1;
        labObj.linkToPropertys.Add(propertyB);

        // The two points of this type differ only in their y offset: -0.0018 here and -0.006 for
        // LinkToTop.
        propertyB = new Lab3D.LinkToProperty();
        propertyB.linkNameSW = "chm_119_BiaoMianMin_S_LinkToBottom";
        propertyB.linkType = "isChem_1992_JuJiaoPron";

        propertyB.position = new Vector3(0f, 0f, 0f);

        propertyB.rangeMin.x = 0f;
        propertyB.rangeMin.y = -0.0018f;
        propertyB.rangeMin.z = 0f;

        propertyB.xRevType = 1;
        propertyB.yRevType = 1;
        propertyB.zRevType = 1;
        labObj.linkToPropertys.Add(propertyB);

        // The three gas valve points differ in their y offset: 0 for A and C and -0.004 for B.
        propertyB = new Lab3D.LinkToProperty();
        propertyB.linkNameSW = "chm_119_BiaoMianMin_S_LinkToGasValveB";
        propertyB.linkType = "isChem_GasValve";

        propertyB.position = new Vector3(0f, 0f, 0f);

        propertyB.rangeMin.x = 0f;
        propertyB.rangeMin.y = -0.004f;
        propertyB.rangeMin.z = 0f;

        propertyB.xRevType = 1;
        propertyB.yRevType = 1;
        propertyB.zRevType = 1;
        labObj.linkToPropertys.Add(propertyB);

        propertyB = new Lab3D.LinkToProperty();
        propertyB.linkNameSW = "chm_119_BiaoMianMin_S_LinkToTop";
        propertyB.linkType = "isChem_1992_JuJiaoPron";

        propertyB.position = new Vector3(0f, 0f, 0f);

        propertyB.rangeMin.x = 0f;
        propertyB.rangeMin.y = -0.006f;
        propertyB.rangeMin.z = 0f;

        propertyB.xRevType = 1;
        propertyB.yRevType = 1;
        propertyB.zRevType = 1;
        labObj.linkToPropertys.Add(propertyB);

        propertyB = new Lab3D.LinkToProperty();
        propertyB.linkNameSW = "chm_119_BiaoMianMin_S_LinkToGasValveC";
        propertyB.linkType = "isChem_GasValve";

        propertyB.position = new Vector3(0f, 0f, 0f);

        propertyB.rangeMin.y = 0f;

        propertyB.yRevType = 1;
        labObj.linkToPropertys.Add(propertyB);

        propertyB = new Lab3D.LinkToProperty();
        propertyB.linkNameSW = "chm_119_BiaoMianMin_S_LinkToDaoGuanB";
        propertyB.linkType = "isChem_1991_YaLiBian";

        propertyB.position = new Vector3(0f, 0f, 0f);

        propertyB.rangeMin.x = 0f;
        propertyB.rangeMin.y = 0f;
        propertyB.rangeMin.z = 0f;

        propertyB.xRevType = 1;
        propertyB.yRevType = 1;
        propertyB.zRevType = 1;
        labObj.linkToPropertys.Add(propertyB);

        Lab3D.AddTCBoxA(labObj, "chm_119_BiaoMianMin_S");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();

        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        // iCount, strMenu and iMenuState must stay the same length, which is 7 here. Entries 0 and
        // 1 start in state 1 and the other five in state 2.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "挥发";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "显示/隐藏溶液";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "显示/隐藏固体";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "收集到容量筒A";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "收集到容量筒B";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "收集到容量筒C";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "收集到容量筒D";
        labObj.labMenu.iMenuState[6] = 2;
        labObj.settingDialogName = "chm_119_BiaoMianMin_S_Setting";

        // Registered only after the record is fully built.
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        // The steam system starts stopped; Update restarts it through DrawZhengQi.
        psParticleSteam.Stop();

        // 18 rows of (y, r) pairs. Column 0 rises from the bottom at 0.00105 to the rim at
        // 0.007185, and column 1 widens from 0.00544 to 0.050341. CreatInitMesh is called only
        // after every row is filled.
        labObj.labRongQi.HRCount = 18;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.00105f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.00544f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.00116f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.01339f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.001215f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.015f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.001311f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.016779f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.00149f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.01896f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.001676f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.020961f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.002035f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.024363f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.002296f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.026572f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.002604f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.029035f * initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.00333f * initMeshScale;
        labObj.labRongQi.HRStep[9, 1] = 0.03408f * initMeshScale;
        labObj.labRongQi.HRStep[10, 0] = 0.00387f * initMeshScale;
        labObj.labRongQi.HRStep[10, 1] = 0.03713f * initMeshScale;
        labObj.labRongQi.HRStep[11, 0] = 0.004398f * initMeshScale;
        labObj.labRongQi.HRStep[11, 1] = 0.03972f * initMeshScale;
        labObj.labRongQi.HRStep[12, 0] = 0.004951f * initMeshScale;
        labObj.labRongQi.HRStep[12, 1] = 0.042279f * initMeshScale;
        labObj.labRongQi.HRStep[13, 0] = 0.005541f * initMeshScale;
        labObj.labRongQi.HRStep[13, 1] = 0.044853f * initMeshScale;
        labObj.labRongQi.HRStep[14, 0] = 0.005912f * initMeshScale;
        labObj.labRongQi.HRStep[14, 1] = 0.046351f * initMeshScale;
        labObj.labRongQi.HRStep[15, 0] = 0.006197f * initMeshScale;
        labObj.labRongQi.HRStep[15, 1] = 0.047481f * initMeshScale;
        labObj.labRongQi.HRStep[16, 0] = 0.006656f * initMeshScale;
        labObj.labRongQi.HRStep[16, 1] = 0.049048f * initMeshScale;
        labObj.labRongQi.HRStep[17, 0] = 0.007185f * initMeshScale;
        labObj.labRongQi.HRStep[17, 1] = 0.050341f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Built from the last HRStep row, with x = -r and y = the rim height: (-0.050341,
        // 0.007185, 0).
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.050341f * initMeshScale, 0.007185f * initMeshScale, 0f);

        // Three rows: angles -90, 0 and 90 paired with offsets 0.04, 0 and -0.04, so the offset
        // sign is the opposite of the angle sign.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initMeshScale;

        labObj.labRongQi.yBottomQD = 0.00105f * initMeshScale;
        // The maximum height is 0.05 above the bottom height of 0.00105, giving 0.05105.
        labObj.labRongQi.maxHeightQD = 0.00105f * initMeshScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0f);
        // The axis runs from y = 0.002 up to the rim height 0.007185, with radius 0.04.
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.007185f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initMeshScale;

        // Eight (height, value) rows with increasing heights. The value at the rim height 0.007185
        // is 15.05, which equals fMaxV (0.00001505) times one million; the last row extends to
        // height 0.05 with value 200.
        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.00105f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 1f;
        labObj.labRongQi.HVStep[2, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 2f;
        labObj.labRongQi.HVStep[3, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 5f;
        labObj.labRongQi.HVStep[4, 0] = 0.005f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 8f;
        labObj.labRongQi.HVStep[5, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HVStep[5, 1] = 10f;
        labObj.labRongQi.HVStep[6, 0] = 0.007185f * initMeshScale;
        labObj.labRongQi.HVStep[6, 1] = 15.05f;
        labObj.labRongQi.HVStep[7, 0] = 0.05f * initMeshScale;
        labObj.labRongQi.HVStep[7, 1] = 200f;

        // Five rows; column 1 climbs 0, 3, 6, 10 and 15.05 while column 0 falls from 12 to 3, and
        // column 2 is always 0.
        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 12f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 9f;
        labObj.labRongQi.QDStep[1, 1] = 3f;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 6f;
        labObj.labRongQi.QDStep[2, 1] = 6f;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 4.5f;
        labObj.labRongQi.QDStep[3, 1] = 10f;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 3f;
        labObj.labRongQi.QDStep[4, 1] = 15.05f;
        labObj.labRongQi.QDStep[4, 2] = 0;

        // The same 15.05-times-1e-6 figure as the top of HVStep and QDStep.
        labObj.chemContainer.fMaxV = 0.0000150500f;
        labObj.chemContainer.fMaxSolidV = 0.0001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.004f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.004f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.005f, 0f);

        // Each system's emission and shape modules are cached alongside it, and the system is
        // stopped. This relies on Awake having found the four child objects, otherwise
        // GetComponent is called on null.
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

        // Rotation is set to identity first so that Rotate applies eulerAngles0 from zero rather
        // than on top of the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Rigidbody flags are reapplied from the record because Update switches them while the
        // vessel is held.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Called by hand so drawing, mass and link snapping are done before the first rendered
        // frame. Because this runs inside Start, the first-click check inside Update can also fire
        // here.
        Update();
    }
    void LateUpdate()
    {
        // Runs after Update, so each particle system is corrected using the vessel state from this
        // frame. The last argument is 0 for both bubble systems, then 1 and 2 for the other two.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }
    void Update()
    {
        // Runs once: the first time the reactor is taken up, the measurer turns back to zero
        // rotation over one second.
        if (isFirstClick && Lab3D.mouseState == 1 && gameObject.layer == LayerMask.NameToLayer("Selection"))
        {
            isFirstClick = false;
            iTween.RotateTo(gmeRotate, new Vector3(0, 0, 0), 1f);
        }

        // Reset before drawing and tested afterwards, so steam is drawn only when none of the
        // three draw calls in between sets it to true.
        labObj.chemContainer.isMiFeng = false;
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is the rigidbody mass, plus all_zhi_liang scaled by 0.001, minus all_fuli. For
        // example, 0.2 + 50 × 0.001 - 0.01 = 0.24. If there is no rigidbody the base is 0.
        labObj.mass = 0f;
        Rigidbody rbd = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rbd != null)
            labObj.mass = rbd.mass;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Each object linked onto this one adds its mass, unless it is on the Selection layer
        // while mouseState is 1, which is the held case that the nested else skips.
        foreach (Lab3D.LinkedBy iLinkBy in labObj.linkedBys)
        {
            LabObject iLabObjectTo = Lab3D.FindLabObjectByGuid(iLinkBy.linkByGuid);
            if (iLabObjectTo.gmeObj.layer != LayerMask.NameToLayer("Selection"))
                labObj.mass += iLabObjectTo.mass;
            else
                if (Lab3D.mouseState != 1)
                labObj.mass += iLabObjectTo.mass;
        }

        // The vessel counts as held while selected with mouseState 1, or while labRongQi.isQingDao
        // is set.
        bool isHold = (gameObject.layer == LayerMask.NameToLayer("Selection") && Lab3D.mouseState == 1)
            || labObj.labRongQi.isQingDao;
        if (rbd != null)
        {
            // While held, gravity is off and velocity is zeroed, so the vessel stays where the
            // drag puts it.
            if (isHold)
            {
                rbd.useGravity = false;
                rbd.isKinematic = false;
                rbd.Sleep();
                rbd.velocity = new Vector3(0f, 0f, 0f);
            }
            else
            {
                // When released, the stored flags come back and only vertical velocity survives.
                // For example, (0.3, -1, 0.2) becomes (0, -1, 0), so the vessel can fall but not
                // slide.
                rbd.useGravity = labObj.isUseGravity;
                rbd.isKinematic = labObj.isKinematic;
                rbd.WakeUp();
                rbd.velocity = new Vector3(0f, rbd.velocity.y, 0f);
            }
        }

        // Link points are refreshed before snapping and clamping, then again after, so other
        // objects read this frame's final position.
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
        // Index 0 is the only link-by property, the one added in Awake.
        labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
    }
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty iD in labObj.linkToPropertys)
        {
            // Every link-to point shares the vessel's current world position.
            iD.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Skipped while the vessel is being dragged so links do not fight the mouse.
        if (gameObject.layer == LayerMask.NameToLayer("Selection") && Lab3D.mouseState == 1)
            return;

        // If there are several non-AlignZ links, each one overwrites the position in turn and the
        // last in linkedTos wins. The isKinematic set here comes after Update's release branch, so
        // a linked vessel ends each frame kinematic.
        foreach (Lab3D.LinkedTo iLinked in labObj.linkedTos)
        {
            // Any link other than the Z-alignment link snaps this object onto the linking point
            // plus the stored offset and makes it kinematic so physics cannot pull it away.
            if (iLinked.linkType != "isChem_LinkAlignZ")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = iLinked.linkByProperty.position + iLinked.relativePosition;
                continue;
            }

            // When the vessel is not selected, Z alignment applies only if this is its single
            // link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Selection") && labObj.linkedTos.Count != 1)
                continue;

            // Only z is copied from the bound object; x and y keep the values already set.
            GameObject bind = Lab3D.FindLabObjectByGuid(iLinked.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                labObj.gmeObj.transform.position.y, bind.transform.position.z);
        }
    }
}
