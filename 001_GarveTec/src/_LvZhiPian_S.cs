/*
 * Makes one movable lab object whose container changes shape and body while labRongQi.isQingDao is
 * set, and keeps its mass, physics and links in step with the rest of the scene. Awake builds the
 * LabObjectChem record held in labObj, with its bounds, link properties and menu, and adds it to
 * Lab3D.labObjs. Start then fills the labRongQi geometry tables, sets up the chemistry container
 * and the four particle systems, and puts the transform back to the recorded pose. Each Update
 * switches between the MainBody and WQBody children, draws the contents, recomputes mass, sets the
 * Rigidbody, and resolves links and limits. LateUpdate then corrects the particle systems against
 * the final transform.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The prefab must have the children looked up in Awake, because Start reads a ParticleSystem from
/// each particle child and Update toggles MainBody and WQBody without checking for null.
/// </summary>
public class _LvZhiPian_S : MonoBehaviour
{
    #region 字段
    /// <summary>
    /// Stays 1.0 after Awake, so every size multiplied by it is used as written. For example, 0.04f
    /// * initMeshScale gives 0.04.
    /// </summary>
    float initMeshScale;                                                                   //模型初始单位化后的缩放值

    GameObject gmeQingDaoPoint;                                                           //清刀预制体
    /// <summary>
    /// These are found in Awake and later passed by ref to the labRongQi drawing calls, so those
    /// calls may replace the stored references.
    /// </summary>
    GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB, gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;

    /// <summary>
    /// The record this component owns and shares with Lab3D. Every method here reads or writes it,
    /// so Awake must run first.
    /// </summary>
    LabObjectChem labObj;                                                                   //反应器对象

    string mlType;
    /// <summary>
    /// Margin taken off the desktop bounds on x and z only, so the object stays inside the desk
    /// edges.
    /// </summary>
    float halfR;
    /// <summary>
    /// Update keeps at most one of these active, depending on labRongQi.isQingDao and the solid
    /// volume.
    /// </summary>
    GameObject gmeMainBody, gmeWQBody;
    #endregion
    #region Awake Start Update LateUpdate
    /// <summary>
    /// NoInlining keeps the JIT from inlining this method. The same attribute is on every method
    /// here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        int i;

        #region 子物体
        // Children are found in Awake so that Start and Update can use them without searching
        // again.
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");
        gmeMainBody = Lab3D.GetChildGameObjectByName(gameObject, "MainBody");
        gmeWQBody = Lab3D.GetChildGameObjectByName(gameObject, "WQBody");
        #endregion
        #region 名称属性初始化
        gameObject.name = "LvZhiPian" + (Lab3D.ObjNameNO++);
        initMeshScale = 1.0f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshFenMo");
        // Ten slots, one for each numbered SolidMeshKeLi child. The array length and the loop
        // bound must change together.
        gmeSolidMeshKeLi = new GameObject[10];
        for (i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "滤纸片" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;               //容器类的反向引用，变量只是为了检测方便，并不用于计算
        #endregion
        #region 预制体名称
        labObj.prefabName = "_LvZhiPian_S";
        // The same string is used as linkNameSW for all five link properties below and as the
        // argument to AddTCBoxA, so keep them identical.
        labObj.type = "聚光灯1";
        #endregion
        #region 坐标初始化

        halfR = 0.05f;
        // The initial pose is recorded here. Start writes position, rotation and scale back from
        // these fields.
        labObj.position0 = transform.position;
        #endregion
        #region rotation初始化
        labObj.eulerAngles0 = transform.eulerAngles;
        #endregion
        #region scale初始化
        labObj.scale0 = transform.localScale;
        #endregion
        #region Obj基本参数
        labObj.isCastShadows = true;
        #endregion
        #region 物理引擎参数设置
        // The Rigidbody settings are copied now so that Update's else branch can restore gravity
        // and kinematic state after frames where it turned them off.
        Rigidbody rig = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rig != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rig.useGravity;
            labObj.isKinematic = rig.isKinematic;
            labObj.mass = rig.mass;                         //必须有Rigidbody
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            // This 1.0 lasts only until the first Update, which starts mass from 0 when there is
            // no Rigidbody.
            labObj.mass = 1.0f;                             //没有Rigidbody 
        }
        #endregion
        #region 包围盒相关

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The x and z bounds are pulled in by halfR, and y is not. For example, desktopMin.x = -1
        // gives a limit of -0.95.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);

        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);        

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        #endregion
        #region EulerAngles限制
        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        #endregion
        #region velocity限制
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Only vertical velocity gets a nonzero range, down to -10. On x and z, min and max are
        // both 0.
        labObj.limitMinVelocity = new Vector3(0.0f, -10.0f, 0.0f);
        labObj.limitMaxVelocity = new Vector3(0.0f, 0.0f, 0.0f);
        #endregion
        #region 联动关系初始化

        // Five link properties are added. Each starts with position zero, but
        // UpdateLinkToPropertys overwrites that with the object's world position, so the zero
        // holds only until Start.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "ChemCupGassing";
        linkToProperty.linkNameSW = "聚光灯1";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Dao";
        linkToProperty.linkNameSW = "聚光灯1";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        // This is the same 0.002 offset used as daoGuanAxisMin.y in Start.
        linkToProperty.rangeMin.y = 0.002f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "QingDao";
        linkToProperty.linkNameSW = "聚光灯1";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "FennerelDianTypeA";
        linkToProperty.linkNameSW = "聚光灯1";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.0005f;            //确定方向
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "ChemCupGasping";
        linkToProperty.linkNameSW = "聚光灯1";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        // Called only after all five link properties are in labObj.linkToPropertys.
        Lab3D.AddTCBoxA(labObj, "聚光灯1");
        #endregion
        #region 交互性设置
        // iCount, strMenu and iMenuState must all have 7 entries. Update changes only entries 0
        // and 1, swapping them between 0 and 1 when isMenuAutoControl is set. The other entries
        // stay at -1.
        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // With initMeshScale at 1 this is (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30.0f * initMeshScale, 30.0f * initMeshScale, 0.0f);
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "准隔板";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "设 置";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "通 用";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "物 性";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "组 分";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "取得文件";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = "快速清洗";
        labObj.labMenu.iMenuState[6] = -1;

        labObj.settingDialogName = "__设置";
        #endregion
        #region 保存Obj

        // The record is registered last, after every field above is set.
        Lab3D.labObjs.Add(labObj);

        #endregion
    }

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        #region 子类属性初始化
        // Three rows of two columns, scaled by initMeshScale. Update's else branch rebuilds this
        // same table when MainBody comes back, so any change here must also be made there.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 3.0f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 5e-5f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.04f * initMeshScale;

        labObj.labRongQi.HRStep[1, 0] = 6e-5f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.04f * initMeshScale;

        labObj.labRongQi.HRStep[2, 0] = 7e-5f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.04f * initMeshScale;

        // Called after HRStep is filled. Update's else branch keeps the same order.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // With initMeshScale 1 this is (-0.04, 0.00005, 0).
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.04f * initMeshScale, 0.000050f * initMeshScale, 0f);        //相对于_Level2的反应器的位置

        // The first column is -30, 0 and 30. The second column is the opposite-signed ±0.02, with
        // 0 in the middle row. Update replaces both outer rows with a value based on volume when
        // it switches to WQBody.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -30;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.02f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 30;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.02f * initMeshScale;

        // yBottomQD equals HVStep[0,0]. maxHeightQD works out to 0.00105 + 0.05 = 0.05105, and its
        // 0.05 is not scaled.
        labObj.labRongQi.yBottomQD = 0.00105f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.00105f * initMeshScale + 0.05f;

        // The axis runs from y 0.002 to 0.007185, the same heights as HVStep rows 1 and 6. Its
        // radius matches the 0.04 in HRStep's second column.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0.0f, 0.002f * initMeshScale, 0.0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.0f, 0.007185f * initMeshScale, 0.0f);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initMeshScale;

        // Eight rows. The first column rises from 0.00105 to 0.05 and the second from 0 to 200, so
        // both columns go up row by row. Update's else branch copies this table exactly.
        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.00105f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;

        labObj.labRongQi.HVStep[1, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 1;

        labObj.labRongQi.HVStep[2, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 2;

        labObj.labRongQi.HVStep[3, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 5;

        labObj.labRongQi.HVStep[4, 0] = 0.005f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 8;

        labObj.labRongQi.HVStep[5, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HVStep[5, 1] = 10f;

        labObj.labRongQi.HVStep[6, 0] = 0.007185f * initMeshScale;
        labObj.labRongQi.HVStep[6, 1] = 15.05f;

        labObj.labRongQi.HVStep[7, 0] = 0.05f * initMeshScale;
        labObj.labRongQi.HVStep[7, 1] = 200.0f;

        // Five rows: the first column drops by 6 from 30 to 6, the second rises by 0.02 from 0.02
        // to 0.1, and the third is all 0. Unlike the other tables, these values are not multiplied
        // by initMeshScale.
        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 30;
        labObj.labRongQi.QDStep[0, 1] = 0.02f;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 24;
        labObj.labRongQi.QDStep[1, 1] = 0.04f;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 18;
        labObj.labRongQi.QDStep[2, 1] = 0.06f;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 12;
        labObj.labRongQi.QDStep[3, 1] = 0.08f;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 6;
        labObj.labRongQi.QDStep[4, 1] = 0.1f;
        labObj.labRongQi.QDStep[4, 2] = 0;
        #endregion
        #region 初始化ChemContainer

        // Both capacities are set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = 1e-7f;
        labObj.chemContainer.fMaxSolidV = 5e-5f;
        LabRongQi.initGasDX(labObj.chemContainer);

        #endregion
        #region 粒子系统
        // The two bubble systems sit at y 0.004 and the two FennerelDian systems at y 0.005.
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0.0f, 0.004f, 0.0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0.0f, 0.004f, 0.0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0.0f, 0.005f, 0.0f);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0.0f, 0.005f, 0.0f);

        // For each of the four systems, the ParticleSystem and its emission and shape modules are
        // cached, then the system is stopped so that none of them is playing when the object
        // starts.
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

        // Rotation is reset to identity and then rotated by eulerAngles0. Starting from identity,
        // this gives the same result as assigning the recorded angles directly.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // The gravity and kinematic flags captured in Awake are applied again.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The position is clamped before the link properties record it.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Update is called directly so the configured state holds before the first frame is drawn.
        // Unity still calls Update in that same frame, so it runs twice on the first frame.
        Update();
    }

    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {

        int i;
        float targetH;

        // Cleared at the start of every frame. Nothing later in this method sets it again.
        labObj.chemContainer.isMiFeng = false;

        #region 菜单管理
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labRongQi.isQingDao)
            {
                labObj.labMenu.iMenuState[0] = 0;
                labObj.labMenu.iMenuState[1] = 1;
            }
            else
            {
                labObj.labMenu.iMenuState[0] = 1;
                labObj.labMenu.iMenuState[1] = 0;
            }
        }
        #endregion

        if (labObj.labRongQi.isQingDao)
        {
            // While isQingDao is set, the lower y bound is raised by 0.02. The else branch puts it
            // back to the value from Awake.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z + halfR);

            // This runs only when there are at least two links. Every link except those of type
            // "Matter" is then removed.
            if (labObj.linkedTos.Count >= 2)
            {
                for (i = 0; i < labObj.linkedTos.Count; i++)
                {
                    if (labObj.linkedTos[i].linkType != "Matter")
                    {
                        Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkedTos[i].linkToProperty);
                    }
                }
            }

            // Below 9 units of solid volume, MainBody is hidden. Because of the activeSelf check,
            // the tables are rebuilt only on the frame WQBody first appears, not on every frame.
            // At 9 or more nothing here changes.
            if (labObj.chemContainer.all_guti_tiji < 9.0f)
            {
                gmeMainBody.SetActive(false);

                if (!gmeWQBody.activeSelf)
                {
                    gmeWQBody.SetActive(true);

                    // This branch does not call CreatInitMesh. HVStep[1,0] here is 0.027 and is
                    // not scaled, unlike HRStep[1,0]. SQXb2 is set only in this branch.
                    labObj.labRongQi.HRCount = 2;
                    labObj.labRongQi.degStep = 3.0f;
                    labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
                    labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScale;
                    labObj.labRongQi.HRStep[0, 1] = 1f;
                    labObj.labRongQi.HRStep[1, 0] = 0.027f * initMeshScale;
                    labObj.labRongQi.HRStep[1, 1] = 1f;

                    labObj.labRongQi.HVCount = 2;
                    labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                    labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
                    labObj.labRongQi.HVStep[0, 1] = 0f;
                    labObj.labRongQi.HVStep[1, 0] = 0.027f;
                    labObj.labRongQi.HVStep[1, 1] = 30f;

                    labObj.labRongQi.SQXb2 = 1.5f;

                    // Computed once, when the switch happens. For example, a volume of 5 gives 5 *
                    // 0.0032 - 0.03 = -0.014, so row 0 gets 0.014 and row 2 gets -0.014. For any
                    // volume from 0 up to 9, targetH is at most -0.0012, so the signs match the
                    // ±0.02 set in Start.
                    targetH = labObj.chemContainer.all_guti_tiji * (0.0032f) - 0.03f;

                    labObj.labRongQi.QDSolidCount = 3;
                    labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
                    labObj.labRongQi.QDSolidStep[0, 0] = -30;
                    labObj.labRongQi.QDSolidStep[0, 1] = -targetH * initMeshScale;

                    labObj.labRongQi.QDSolidStep[1, 0] = 0;
                    labObj.labRongQi.QDSolidStep[1, 1] = 0;

                    labObj.labRongQi.QDSolidStep[2, 0] = 30;
                    labObj.labRongQi.QDSolidStep[2, 1] = targetH * initMeshScale;
                }
            }
        }
        else
        {
            // WQBody is hidden on every frame without isQingDao. The tables are rebuilt only on
            // the frame MainBody is turned back on. Only HRStep, the mesh and HVStep return to
            // their Start values; QDSolidStep and SQXb2 keep whatever was set last.
            gmeWQBody.SetActive(false);

            if (!gmeMainBody.activeSelf)
            {
                gmeMainBody.SetActive(true);

                labObj.labRongQi.HRCount = 3;
                labObj.labRongQi.degStep = 3.0f;
                labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
                labObj.labRongQi.HRStep[0, 0] = 5e-5f * initMeshScale;
                labObj.labRongQi.HRStep[0, 1] = 0.04f * initMeshScale;
                labObj.labRongQi.HRStep[1, 0] = 6e-5f * initMeshScale;
                labObj.labRongQi.HRStep[1, 1] = 0.04f * initMeshScale;
                labObj.labRongQi.HRStep[2, 0] = 7e-5f * initMeshScale;
                labObj.labRongQi.HRStep[2, 1] = 0.04f * initMeshScale;

                labObj.labRongQi.CreatInitMesh(true, true, true);

                labObj.labRongQi.HVCount = 8;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.00105f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[1, 1] = 1;
                labObj.labRongQi.HVStep[2, 0] = 0.003f * initMeshScale;
                labObj.labRongQi.HVStep[2, 1] = 2;
                labObj.labRongQi.HVStep[3, 0] = 0.004f * initMeshScale;
                labObj.labRongQi.HVStep[3, 1] = 5;
                labObj.labRongQi.HVStep[4, 0] = 0.005f * initMeshScale;
                labObj.labRongQi.HVStep[4, 1] = 8;
                labObj.labRongQi.HVStep[5, 0] = 0.006f * initMeshScale;
                labObj.labRongQi.HVStep[5, 1] = 10f;
                labObj.labRongQi.HVStep[6, 0] = 0.007185f * initMeshScale;
                labObj.labRongQi.HVStep[6, 1] = 15.05f;
                labObj.labRongQi.HVStep[7, 0] = 0.05f * initMeshScale;
                labObj.labRongQi.HVStep[7, 1] = 200.0f;
            }

            // Restores the lower y bound that the isQingDao branch raised.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        }

        // The meshes, bubbles and FennerelDian systems are drawn first, and the DealQingDao and
        // DealYiChu calls come after them.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt on every frame: the Rigidbody mass (or 0), plus all_zhi_liang * 0.001,
        // minus all_fuli. For example, 0.01 + 2 * 0.001 - 0.0005 = 0.0115. The masses of objects
        // linked to this one are then added on top.
        labObj.mass = 0.0f;
        Rigidbody rig = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rig != null)
        {
            labObj.mass = rig.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        LabObject TmplabObj;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            TmplabObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);

            // When mouseState is 1, objects on the Sensor layer are left out of the mass total.
            if (Lab3D.mouseState == 1 && TmplabObj.gmeObj.layer == LayerMask.NameToLayer("Sensor"))
            {
                continue;
            }

            labObj.mass = labObj.mass + TmplabObj.mass;
        }

        // When this object is on the Sensor layer with mouseState 1, or isQingDao is set, gravity
        // is turned off and the body is put to sleep with zero velocity. Otherwise the settings
        // from Awake come back and only the vertical velocity is kept. For example, (0.3, -1, 0.2)
        // becomes (0, -1, 0).
        if ((gameObject.layer == LayerMask.NameToLayer("Sensor") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }

        // The link properties are refreshed before the links are resolved. Links are updated only
        // when isQingDao is not set. After the transform follows its links and is clamped, the
        // properties are refreshed again so they carry the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        if (!labObj.labRongQi.isQingDao)
        {
            Lab3D.UpdateLinkTos(labObj);
        }

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    /// <summary>
    /// Unity calls LateUpdate after the Update methods of this frame, so these corrections see the
    /// position set by Update.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // The last argument picks the mode: 0 for both bubble systems, 1 and 2 for the two
        // FennerelDian systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }
    #endregion
    #region 针对联动体的处理
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Each link property is set to this object's current world position. It is called at the end
    /// of Start and twice in each Update, so the properties track both the pre-link and the
    /// post-clamp position.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Moves this object to follow the objects it is linked to.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        //依附体变化造成的变化
        if (gameObject.layer == LayerMask.NameToLayer("Sensor") && Lab3D.mouseState == 1)
        {
            // Nothing moves on the Sensor layer while mouseState is 1.
            return;
        }
        GameObject lockObj;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For each non-"Matter" link the body becomes kinematic and snaps to the linked
            // property's position plus the stored offset. If there are several such links, the
            // last one sets the final position.
            if (linkedTo.linkType != "Matter")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A "Matter" link is used only when this object is on the Sensor layer or has exactly
            // one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Sensor") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            lockObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            // Only z is taken from the locked object. For example, (1, 2, 3) with the locked
            // object at z 5 becomes (1, 2, 5).
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, lockObj.transform.position.z);
        }

    }
    #endregion
}
