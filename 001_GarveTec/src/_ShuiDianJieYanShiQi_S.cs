/*
 * A Unity component that builds a LabObjectChem for one lab container, registers it in
 * Lab3D.labObjs and drives it every frame. Awake finds the child objects by name prefix and fills
 * the object's transform, rigidbody, limit and menu data. Start fills the labRongQi lookup tables,
 * derives the maximum volume, wires the two bubble particle systems, reapplies the stored
 * transform and then runs Update once. Each Update refreshes menu states, redraws contents and
 * bubbles, works out tilting and overflow, recomputes total mass, switches rigidbody behaviour
 * while dragged or tilted, and re-syncs links before clamping position and velocity; LateUpdate
 * then adjusts both particle systems.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class _ShuiDianJieYanShiQi_S : MonoBehaviour
{

    /// <summary>
    /// Root object; holds the same reference as labObj.gmeObj, and both names are used for it
    /// below.
    /// </summary>
    GameObject gmeObjMain;

    GameObject gmeBody;

    GameObject gmeFanYingGuanZheng;
    GameObject gmeFanYingGuanFu;

    GameObject gmeTextNoraml;

    /// <summary>
    /// Both scales are set to 1 in Awake, so every product with them below leaves its constant
    /// unchanged.
    /// </summary>
    float initMeshScale;
    float initOtherScale;
    GameObject gmeQingDaoPoint;

    /// <summary>
    /// These mesh references are passed by ref to labRongQi.DrawAll each frame.
    /// </summary>
    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children whose names start with SolidMeshKeLi0 through SolidMeshKeLi9, filled in Awake.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA;//固体所产生的气泡
    GameObject gmePSQiPaoTypeB;//液体产生的气泡

    LabObjectChem labObj;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;
        // Post-increment gives each instance its own suffix: with ObjNameNO at 5 the name ends in
        // 5 and the counter becomes 6.
        gmeObjMain.name = "ShuiDianJieYanShiQi" + Lab3D.ObjNameNO++;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");

        gmeFanYingGuanZheng = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "FanYingGuanZheng");
        gmeFanYingGuanFu = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "FanYingGuanFu");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");//固体所产生的气泡
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");//液体所产生的气泡

        initMeshScale = 1;
        initOtherScale = 1;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        // The array size and the loop bound must both stay at 10 to match DrawAll's expectations
        // of gmeSolidMeshKeLi.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 recovers the number used in the name above, so name and showName share the
        // same suffix.
        labObj.showName = "ShuiDianJieYanShiQi_Name" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // Back-references let the container and labRongQi reach their owning LabObjectChem.
        labObj.chemContainer.labObj = labObj;
        labObj.labRongQi.labObj = labObj;

        // The initial transform is stored here and reapplied in Start.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // The rigidbody settings read here are what Start and the non-dragged branch of Update
        // restore; without a rigidbody the mass defaults to 1.
        Rigidbody rigib = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigib != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigib.useGravity;
            labObj.isKinematic = rigib.isKinematic;
            labObj.mass = rigib.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Position bounds are copied from the scene's desktop box, used with the limit types above
        // by Lab3D.FixPosition.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
            Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x,
            Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // Velocity bounds span (0,-10,0) to (0,0,0) and are applied by Lab3D.FixVelocity together
        // with these per-axis type codes.
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;

        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        Lab3D.AddTCBoxA(labObj, "ShuiDianJieYanShiQi");

        labObj.isMenuEnable = false;

        // The menu position is 30 * initMeshScale, which is 30 on both x and y.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount, strMenu and iMenuState must all agree on six entries; Update indexes entries 0
        // and 1 directly.
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];

        labObj.labMenu.strMenu[0] = Lab.s_changeInfo_S;
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = Lab.s_copyC;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = Lab.s_copyF;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = Lab.s_delete;
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "MenuItem4";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "MenuItem5";
        labObj.labMenu.iMenuState[5] = 2;

        labObj.settingDialogName = Lab.s_panelSetLabInfo;

        // The object joins the global list only after all of its fields are set.
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // HRStep holds seven rows of pairs: heights from 0 to 0.2 in the first column, and 0.0035
        // in every row of the second.
        labObj.labRongQi.HRCount = 7;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.033f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.066f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.099f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.132f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.165f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.2f * initMeshScale;

        labObj.labRongQi.HRStep[0, 1] = 0.0035f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0035f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0035f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0035f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0035f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0035f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0035f * initMeshScale;

        // Mesh creation runs only after the HRStep table above is filled.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // HVStep pairs the same seven heights with volumes from 0 to 120 in steps of 20; for
        // example a height of 0.099 pairs with 60.
        labObj.labRongQi.HVCount = 7;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[1, 0] = 0.033f;
        labObj.labRongQi.HVStep[2, 0] = 0.066f;
        labObj.labRongQi.HVStep[3, 0] = 0.099f;
        labObj.labRongQi.HVStep[4, 0] = 0.132f;
        labObj.labRongQi.HVStep[5, 0] = 0.165f;
        labObj.labRongQi.HVStep[6, 0] = 0.2f;

        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 1] = 20;
        labObj.labRongQi.HVStep[2, 1] = 40;
        labObj.labRongQi.HVStep[3, 1] = 60;
        labObj.labRongQi.HVStep[4, 1] = 80;
        labObj.labRongQi.HVStep[5, 1] = 100;
        labObj.labRongQi.HVStep[6, 1] = 120;

        labObj.labRongQi.qingDaoPoint = new Vector3(-0.0600f * initOtherScale, 0.11752f * initOtherScale, 0);

        // Three rows pair the angles -90, 0 and 90 with the offsets 0.04, 0 and -0.04.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;

        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f;

        labObj.labRongQi.yBottomQD = 0.0020f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.2503f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);//下
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        // QDStep rows pair the angles 90 down to 20 with the volumes 0 to 120 used in HVStep; the
        // third column is 0 in every row.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[1, 0] = 70;
        labObj.labRongQi.QDStep[2, 0] = 60;
        labObj.labRongQi.QDStep[3, 0] = 50;
        labObj.labRongQi.QDStep[4, 0] = 40;
        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[6, 0] = 20;

        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[1, 1] = 20;
        labObj.labRongQi.QDStep[2, 1] = 40;
        labObj.labRongQi.QDStep[3, 1] = 60;
        labObj.labRongQi.QDStep[4, 1] = 80;
        labObj.labRongQi.QDStep[5, 1] = 100;
        labObj.labRongQi.QDStep[6, 1] = 120;

        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 2] = 0;
        labObj.labRongQi.QDStep[6, 2] = 0;

        // Reads the last HVStep row, so HVStep must be filled first: 120 * 0.000001 gives 0.00012.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;//毫升转为立方米

        // Runs after fMaxV is set.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.05f, 0);

        // Emission and shape modules are cached alongside each system, and both systems are
        // stopped so no bubbles show before any reaction.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();

        // Rotation is rebuilt from the stored Euler angles by resetting to identity and then
        // rotating.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Reapplies the gravity and kinematic flags captured in Awake.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Update is run once by hand so contents and links are in place before the first regular
        // frame.
        Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // Runs after Update each frame, so it sees the bubble state that DrawQiPao set.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // isMiFeng is cleared at the start of every frame.
        labObj.chemContainer.isMiFeng = false;

        // Menu states are recomputed only when the menu is enabled and under automatic control; an
        // entry holding -1 is left as it is.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 is set to 1 and drops to 0 if any of the four conditions holds.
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
                // Entry 1 stays enabled only while the container is tilted or inverted.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // Drawing, bubbles, tilting and overflow are processed in this order each frame.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from scratch each frame: rigidbody mass plus all_zhi_liang * 0.001 minus
        // all_fuli, e.g. 1 + 200 * 0.001 - 0.05 = 1.15.
        labObj.mass = 0;
        Rigidbody rigid = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigid != null)
        {
            labObj.mass = rigid.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Each linked-by object's mass is added unless the mouse state is 1 and that object is on
        // the InMenu layer.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkByObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != 1 || linkByObject.gmeObj.layer != LayerMask.NameToLayer("InMenu"))
            {
                labObj.mass += linkByObject.mass;
            }
        }

        // While this object is on the InMenu layer with mouse state 1, or while isQingDao is set,
        // the rigidbody is held still with gravity off, and gmeTextNoraml is destroyed unless the
        // control button is held.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("InMenu") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            //工作1：刚体属性
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton)
            {
                if (gmeTextNoraml != null)
                {
                    Destroy(gmeTextNoraml);
                }
            }
        }
        else
        {
            //工作1：刚体属性
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                // Otherwise the stored gravity and kinematic flags return and horizontal velocity
                // is zeroed, keeping only y.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity
                    = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Body shadows are on whenever isAlwaysShowShadow is set or the object is on the InMenu
        // layer.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("InMenu"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link positions are published, links resolved and the transform moved before clamping;
        // the second publish makes linked objects see the clamped position.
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

    }

    /// <summary>
    /// Writes this object's current world position into each of its linkToPropertys, which the
    /// non-lianJie branch in UpdateTransFormForLink reads from the linked side.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Moves this object to follow the objects it is linked to, skipped entirely while it is on the
    /// InMenu layer with mouse state 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("InMenu") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            //Link于指定物体的位置
            GameObject gmeObj = null;

            // For a lianJie link the z coordinate is taken from the target, but only when this
            // object is on the InMenu layer or has exactly one linkedTo.
            if (linkedTo.linkType == Lab.s_lianJie)
            {
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("InMenu") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }
                // Links whose guid no longer resolves to an object are skipped.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                {
                    continue;
                }
                gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position
                    = new Vector3(labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    gmeObj.transform.position.z);
            }
            else
            {
                // Other link types pin the object, making it kinematic when it has a rigidbody, at
                // the link position plus the offset; for example (1, 0.8, 0) plus (0, 0.1, 0)
                // gives (1, 0.9, 0).
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }
    }
}
