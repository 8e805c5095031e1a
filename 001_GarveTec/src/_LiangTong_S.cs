/*
 * Builds one lab container object when its prefab is instantiated, registers it in Lab3D.labObjs,
 * and then each frame keeps its drawing, mass, physics and links in step with its contents. The
 * capacity comes from the prefab name prefix and is turned into two scales: one for mesh sizes and
 * one for volumes. Awake fills the LabObjectChem record, its limits, links and menu. Start fills
 * the labRongQi geometry and volume tables and the particle systems, which Awake cannot do because
 * it runs first. Update and LateUpdate read and write that shared labObj and the shared Lab3D
 * state, such as mouseState and the link lists.
 */
using UnityEngine;

/// <summary>
/// Every field below is filled in Awake or Start and used only through labObj and the Draw and Deal
/// calls in Update.
/// </summary>
public class _LiangTong_S : MonoBehaviour
{

    private GameObject gmeBody;
    private GameObject gmeQingDaoPoint;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;
    private LabObjectChem labObj;
    private string mlType;
    /// <summary>
    /// Inset in world units from each x and z edge of the desktop limits. It is set per capacity in
    /// Awake.
    /// </summary>
    private float halfR;
    /// <summary>
    /// Ratio of the Body x scale to 0.4343. Every length table in Start and the menu position are
    /// multiplied by it.
    /// </summary>
    private float initMeshScale;
    /// <summary>
    /// Capacity divided by 500. Every volume table entry in Start is multiplied by it.
    /// </summary>
    private float initmlScale;
    private GameObject gmeCamera;
    private GameObject gmeShow;
    private GameObject gmeLiquidSign;
    /// <summary>
    /// Blink period for gmeLiquidSign. Nothing in this class assigns it.
    /// </summary>
    private float gapTime;
    private float blinkTime;
    private bool isDisPlay;
    private RenderTexture renderTexture;

    /// <summary>
    /// Lookups are by child name prefix, so the prefab hierarchy must keep these child name starts.
    /// </summary>
    void Awake()
    {
        gmeCamera = Lab3D.GetChildGameObjectStartsWith(gameObject, "Camera");
        gmeShow = Lab3D.GetChildGameObjectStartsWith(gameObject, "Show");
        gmeLiquidSign = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiquidSign");

        #region 显示JH

        if (gmeCamera != null)
        {
            // The camera's target texture is copied, and the copy is assigned back. Each instance
            // then renders into its own texture instead of the one on the prefab camera. The
            // RawImage under Show is pointed at that copy.
            renderTexture = Instantiate(gmeCamera.GetComponent<Camera>().targetTexture);
            gmeCamera.GetComponent<Camera>().targetTexture = renderTexture;
        }

        if (gmeShow != null)
        {
            if (renderTexture != null)
                Lab3D.GetChildGameObjectStartsWith(gmeShow, "RawImage").GetComponent<UnityEngine.UI.RawImage>().texture =
                    renderTexture;
            // The Show panel starts hidden. Update turns it on only while liquidV is positive and
            // isQingDao is false.
            gmeShow.SetActive(false);
        }

        #endregion

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSFennerelDianTypeB");

        // Capacity is chosen by name prefix, and the object is renamed with the next
        // Lab3D.ObjNameNO. For example, "LiangTongHu" with ObjNameNO 7 becomes "LiangTongHu7" with
        // mlType "500", and ObjNameNO becomes 8.
        if (gameObject.name.StartsWith("LiangTongFen"))
        {
            mlType = "10";
            gameObject.name = "LiangTongFen" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("LiangTongXi"))
        {
            mlType = "50";
            gameObject.name = "LiangTongXi" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("LiangTongSm"))
        {
            mlType = "250";
            gameObject.name = "LiangTongSm" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("LiangTongHu"))
        {
            mlType = "500";
            gameObject.name = "LiangTongHu" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("LiangTongLa"))
        {
            mlType = "1000";
            gameObject.name = "LiangTongLa" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("LiangTongLiTu"))
        {
            mlType = "2000";
            gameObject.name = "LiangTongLiTu" + Lab3D.ObjNameNO++;
        }

        // Worked example: a Body x scale of 0.4343 gives initMeshScale 1, and 0.8686 gives 2.
        initMeshScale = gmeBody.transform.localScale.x / 0.4343f;
        // Worked example: "10" gives 0.02, "500" gives 1 and "2000" gives 4.
        initmlScale = float.Parse(mlType) / 500f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeSolidFenMo");

        // Ten slots are filled from children named with prefix gmeMeshKeLi0 to gmeMeshKeLi9.
        // DrawAll receives the whole array.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeMeshKeLi" + i.ToString());

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was already incremented during the rename, so subtracting 1 reuses the same
        // number that was appended to the name.
        labObj.showName = "量筒" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        // The prefab name, type and halfR all follow the capacity. halfR grows from 0.01 for "10"
        // up to 0.05 for "2000".
        if (mlType == "10")
        {
            labObj.prefabName = "LiangTongFen";
            labObj.type = ((int)(LabObject.Type.LabRongQi)).ToString();
            halfR = 0.01f;
        }
        else if (mlType == "50")
        {
            labObj.prefabName = "LiangTongXi";
            labObj.type = ((int)(LabObject.Type.LabRongQi)).ToString();
            halfR = 0.015f;
        }
        else if (mlType == "250")
        {
            labObj.prefabName = "LiangTongSm";
            labObj.type = ((int)(LabObject.Type.LabRongQi)).ToString();
            halfR = 0.02f;
        }
        else if (mlType == "500")
        {
            labObj.prefabName = "LiangTongHu";
            labObj.type = ((int)(LabObject.Type.LabRongQi)).ToString();
            halfR = 0.03f;
        }
        else if (mlType == "1000")
        {
            labObj.prefabName = "LiangTongLa";
            labObj.type = ((int)(LabObject.Type.LabRongQi)).ToString();
            halfR = 0.04f;
        }
        else if (mlType == "2000")
        {
            labObj.prefabName = "LiangTongLiTu";
            labObj.type = ((int)(LabObject.Type.LabRongQi)).ToString();
            halfR = 0.05f;
        }
        else
            Debug.LogError(gameObject.name);

        // The initial position, rotation and scale are saved here. Start reapplies them.
        labObj.position0 = transform.position;

        labObj.eulerAngles0 = transform.eulerAngles;

        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = false;

        // The Rigidbody flags are recorded so that Update can restore them after it overrides them
        // while the object is held or during isQingDao.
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
        // The x and z limits are pulled in by halfR on both sides. For "500", halfR is 0.03, so x
        // may range from desktopMin.x + 0.03 to desktopMax.x - 0.03. The y limits stay at the
        // desktop limits.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // With y type 2, the y velocity limits are -10 to 0. The x and z types are 1, and their
        // limits are 0.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        Lab3D.LinkToProperty linkToProperty;


        #region 实体链接

        // Four link points are registered: Left, Right, Head and Down. Each is anchored to the
        // Body child and starts at the origin. UpdateLinkToPropertys moves them to the object's
        // world position.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = Lab3D.LinkType.Left.ToString();
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = Lab3D.LinkType.Right.ToString();
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0;
        // Capacities 10, 50, 250 and 500 get ry 0.02. Capacities 1000 and 2000 get 0.01.
        if (mlType == "500" || mlType == "50" || mlType == "250" || mlType == "10")
            linkToProperty.ry = 0.02f;
        else
            linkToProperty.ry = 0.01f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = Lab3D.LinkType.Head.ToString();
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = Lab3D.LinkType.Down.ToString();
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "Body");


        #endregion

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset scales with the mesh. initMeshScale 1 gives (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount, strMenu and iMenuState all use seven entries and must stay the same length.
        // Update rewrites entries 0 and 1 when isMenuAutoControl is set.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "显示切面";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "切面跟随";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "沸腾冒泡";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "串联粘棒";
        labObj.labMenu.iMenuState[3] = 0;
        labObj.labMenu.strMenu[4] = "倾倒溢出";
        labObj.labMenu.iMenuState[4] = 0;
        labObj.labMenu.strMenu[5] = "自然垂滴";
        labObj.labMenu.iMenuState[5] = 0;
        labObj.labMenu.strMenu[6] = "振荡摇晃";
        labObj.labMenu.iMenuState[6] = 0;
        labObj.settingDialogName = "LabDialogLiTongQP";

        // The object is registered before the first link refresh, so Lab3D can find it from then
        // on.
        Lab3D.labObjs.Add(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    // Start is called before the first frame update
    void Start()
    {
        #region 量筒物理贴图

        // Three rows pair a height with a second value, both scaled by initMeshScale.
        // CreatInitMesh runs after this table is filled and before the volume tables are set.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.0287f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.021f * initMeshScale;

        labObj.labRongQi.HRStep[1, 0] = 0.15f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.021f * initMeshScale;

        labObj.labRongQi.HRStep[2, 0] = 0.3893f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.021f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // This table maps heights to volumes. For "10", height 0 maps to 0, 0.3539 maps to 10 and
        // 0.3883 maps to 11, with heights times initMeshScale.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.0287f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;

        labObj.labRongQi.HVStep[1, 0] = 0.3539f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 500 * initmlScale;

        labObj.labRongQi.HVStep[2, 0] = 0.3883f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 550 * initmlScale;

        // Seven rows pair a first value that falls from 90 to 28 with a volume that rises from 0
        // to 550 × initmlScale. The third column is 0 in every row.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 85;
        labObj.labRongQi.QDStep[1, 1] = 150 * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 80;
        labObj.labRongQi.QDStep[2, 1] = 300 * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 75;
        labObj.labRongQi.QDStep[3, 1] = 400 * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 70;
        labObj.labRongQi.QDStep[4, 1] = 450 * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0;

        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 500 * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0;

        labObj.labRongQi.QDStep[6, 0] = 28;
        labObj.labRongQi.QDStep[6, 1] = 550 * initmlScale;
        labObj.labRongQi.QDStep[6, 2] = 0f;


        // The three rows are symmetric: the middle row is zero, and the outer rows mirror each
        // other's signs.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScale;

        // The top height 0.38998 × initMeshScale is shared by qingDaoPoint and daoGuanAxisMax.
        // maxHeightQD adds a fixed 0.004 on top of that.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.025f * initMeshScale, 0.38998f * initMeshScale);
        labObj.labRongQi.yBottomQD = 0.0287f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.38998f * initMeshScale + 0.004f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.0287f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.38998f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.016f * initMeshScale;

        // The capacity is taken from the last HVStep row, so the table must be filled first. For
        // "500" it is 550 × 1e-6 = 0.00055. initGasDX runs after this value is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // Each particle system's emission and shape modules are cached into labRongQi and then
        // stopped. The Draw calls in Update decide when they emit.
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

        #endregion

        // The rotation is reset to identity before applying the saved Euler angles, so the stored
        // rotation replaces the prefab rotation instead of adding to it.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The first clamp and link refresh run after the transform is restored. Calling Update
        // here draws the contents and applies the physics rules once before the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        // isMiFeng is cleared at the start of every frame.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // A state of -1 locks an entry. Otherwise entry 0 is 1 unless any of isMiFeng,
            // isQingDao, isDaoZhi or an existing linkedBy sets it to 0.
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
                // Entry 1 is 1 only while isDaoZhi or isQingDao is true.
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
        }

        // These run in this order every frame: contents, bubbles, the FennerelDian particles, then
        // the two Deal steps.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from scratch each frame. It is the Rigidbody mass (0 without one) plus
        // all_zhi_liang × 0.001 minus all_fuli. For example, 0.2 + 50 × 0.001 - 0.01 = 0.24.
        labObj.mass = 0f;
        Rigidbody ri = labObj.gmeObj.GetComponent<Rigidbody>();
        if (ri != null)
        {
            labObj.mass = ri.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // The masses of objects linked onto this one are added. An object is skipped only while
        // mouseState is 1 and it sits on layer obj5.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labObj2 = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != 1 || labObj2.gmeObj.layer != LayerMask.NameToLayer("obj5"))
            {
                labObj.mass += labObj2.mass;
            }
        }

        // While the object is on layer obj5 with mouseState 1, or while isQingDao is true, gravity
        // is off and the body is put to sleep with zero velocity.
        if ((gameObject.layer == LayerMask.NameToLayer("obj5") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            Rigidbody ri2 = labObj.gmeObj.GetComponent<Rigidbody>();
            if (ri2 != null)
            {
                ri2.useGravity = false;
                ri2.isKinematic = false;
                ri2.Sleep();
                ri2.velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            // Otherwise the saved gravity and kinematic flags come back. The x and z velocity are
            // zeroed each frame, so only y motion from physics survives.
            Rigidbody ri2 = labObj.gmeObj.GetComponent<Rigidbody>();
            if (ri2 != null)
            {
                ri2.useGravity = labObj.isUseGravity;
                ri2.isKinematic = labObj.isKinematic;
                ri2.WakeUp();

                float x = 0;

                ri2.velocity = new Vector3(x, ri2.velocity.y, 0f);
            }
        }

        // Body casts shadows when Lab3D.isAlwaysShowShadow is set or while the object is on layer
        // obj5.
        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("obj5"))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        if (labObj.labRongQi.liquidV > 0f && !labObj.labRongQi.isQingDao)
        {
            if (gmeShow != null)
            {
                if (!gmeShow.activeSelf)
                    gmeShow.SetActive(true);
                // The panel and camera keep their own x. They take the object's z and the object's
                // y plus cutPlanePosition.y, so they track the cut plane height. The camera also
                // keeps its local z offset.
                gmeShow.transform.position = new Vector3(gmeShow.transform.position.x,
                    gameObject.transform.position.y + labObj.labRongQi.cutPlanePosition.y,
                    gameObject.transform.position.z);
            }
            if (gmeCamera != null)
                gmeCamera.transform.position = new Vector3(gmeCamera.transform.position.x,
                    gameObject.transform.position.y + labObj.labRongQi.cutPlanePosition.y,
                    gameObject.transform.position.z + gmeCamera.transform.localPosition.z);
            if (gmeLiquidSign != null)
            {
                // The liquid sign blinks by toggling each time blinkTime reaches gapTime.
                // gapTime is never set here and stays 0, so the sign toggles every frame.
                blinkTime += Time.deltaTime;
                if (blinkTime >= gapTime)
                {
                    if (isDisPlay)
                    {
                        gmeLiquidSign.SetActive(false);
                        isDisPlay = false;
                    }
                    else
                    {
                        gmeLiquidSign.SetActive(true);
                        isDisPlay = true;
                    }
                    blinkTime = 0;
                }
            }
        }
        else
        {
            // The panel is hidden once liquidV drops to 0 or isQingDao is set. gmeLiquidSign keeps
            // whatever state it last had.
            if (gmeShow != null && gmeShow.activeSelf)
                gmeShow.SetActive(false);
        }

        // During isQingDao or isZhenDang, every linkBy and every linkTo except Up is disabled. All
        // of them are re-enabled once both flags clear.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != Lab3D.LinkType.Up.ToString())
                    linkToProperty.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
        }

        // Order matters here. The link points are refreshed, Lab3D resolves links, and the
        // transform snaps to them. Clamping runs after the snap, and the link points are refreshed
        // again so they match the clamped position.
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
    /// Empty, but still called alongside UpdateLinkToPropertys at every refresh point.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Every linkTo point is moved to the object's current world position, replacing the zero
    /// positions set in Awake.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = gameObject.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {

        // While the object is on layer obj5 with mouseState 1, link positioning is skipped
        // entirely.
        if (gameObject.layer == LayerMask.NameToLayer("obj5") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // A non-Up link makes the body kinematic and snaps it to the linking point plus
            // relativePosition. The loop then moves to the next link.
            if (linkedTo.linkType != Lab3D.LinkType.Up.ToString())
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // An Up link only copies the linked object's z, keeping x and y. This happens when the
            // object is on layer obj5 or that link is its only one.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("obj5") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gmeTemp = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y,
                        gmeTemp.transform.position.z);
                }
            }
        }
    }
    void LateUpdate()
    {
        //绘制量筒气泡
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        // This runs after Update, so the corrections use this frame's contents. Each system passes
        // its child's local position and a mode: 0 for both bubble systems, then 1 and 2.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }
}
