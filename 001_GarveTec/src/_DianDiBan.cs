/*
 * Keeps a scene object at a fixed offset from its original parent without being its child, and
 * registers a LabObjectChem record for it with Lab3D. Awake captures the offset, unparents the
 * object, finds its mesh children and fills the record's limits and menu. Start builds the
 * labRongQi step tables, restores the stored transform and runs one Update. Each Update re-follows
 * the parent, redraws the meshes, recomputes mass and switches the Rigidbody between edit and play
 * handling. It then pushes its position to link properties and applies its own links, with Lab3D
 * position and velocity fixes in between.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class _DianDiBan : MonoBehaviour
{
    /// <summary>
    /// Parent position minus own position, taken in Awake. Update subtracts it from the parent's
    /// position every frame, so a parent at (1,0,0) and an object at (0.8,0,0) give (0.2,0,0), and
    /// a parent moved to (2,0,0) puts the object at (1.8,0,0).
    /// </summary>
    Vector3 distance;
    GameObject gmeObjMain;

    GameObject linkToCenter;

    MeshRenderer meshRenderJiaoTou;

    string mlType;

    //0-液体的棒
    //外部棒，疏水不动
    //一个液体棒
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Multiplies the tabled step values in Start; Awake sets it to 1, so those values are used as
    /// written.
    /// </summary>
    float initMeshScale;

    //气体
    //一个气体棒
    GameObject gmeGasMesh;
    //固体
    //一个大圆柱
    GameObject gmeSolidMesh;
    //一个分墨棒
    GameObject gmeSolidMeshFenMo;
    //固体条
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    LabObjectChem labObj;

    //静止不动，连接到底
    GameObject gmeParent;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        // Must run before SetParent(null), because both lines read transform.parent; the object
        // needs a parent here or this throws.
        distance = base.transform.parent.position - base.transform.position;
        gmeParent = base.transform.parent.gameObject;
        base.transform.SetParent(null);

        gmeObjMain = this.gameObject;
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "连接到中心");
        gmeObjMain.name = "DianDiBan" + Lab3D.ObjNameNO++;

        initMeshScale = 1f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "大圆柱");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "分墨棒");
        for(int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "小环" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;

        labObj.name = gmeObjMain.name;

        labObj.parentName = string.Empty;
        // Gives the container a back reference to the record that owns it.
        labObj.chemContainer.labObj = labObj;
        labObj.prefabName = string.Empty;

        labObj.type = "电地板" ;

        // Start writes these stored values back onto the transform.
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;    //没有刚体，杜绝碰撞影响

        labObj.isUseGravity = false;

        labObj.isKinematic = false;

        labObj.mass = 0.01f;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;//不限制Y轴向
        labObj.limitPZType = 2;

        // Insets x and z by 0.005 from the desktop bounds and leaves y unchanged, so a
        // desktopMin.x of -0.5 becomes -0.495.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f,
                                              Lab3D.labScene.desktopMin.y,
                                              Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f,
                                              Lab3D.labScene.desktopMax.y,
                                              Lab3D.labScene.desktopMax.z - 0.005f);

        labObj.limitEXType = 1;//先不允许移动
        labObj.limitEYType = 1;//
        labObj.limitEZType = 1;//
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f); //禁止转动

        //menu没有菜单项目
        labObj.isMenuEnable = false;

        // The menu is still filled, although isMenuEnable is false.
        labObj.labMenu = new LabMenu();

        labObj.labMenu.menuPosition = new Vector3(35, 0f, 0f);//每个个体的设置不一样
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "选项1";
        labObj.labMenu.strMenu[1] = "选项2";
        labObj.labMenu.iMenuState = new int[2];       //main清空，sub不清空
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 2;             //不显示

        Lab3D.labObjs.Add(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        // CreatInitMesh is called once HRStep is filled and before HVStep exists, so it can only
        // read the HR table set up here.
        labObj.labRongQi.HRCount = 5;

        labObj.labRongQi.degStep = 6;  //6度一个台阶

        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.0002f * initMeshScale; labObj.labRongQi.HRStep[0, 1] = 0.0007f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.0006f * initMeshScale; labObj.labRongQi.HRStep[1, 1] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.001f * initMeshScale; labObj.labRongQi.HRStep[2, 1] = 0.009f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.002f * initMeshScale; labObj.labRongQi.HRStep[3, 1] = 0.011f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.003f * initMeshScale; labObj.labRongQi.HRStep[4, 1] = 0.016f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;   labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.001f * initMeshScale; labObj.labRongQi.HVStep[1, 1] = 0.049f;
        labObj.labRongQi.HVStep[2, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[2, 1] = 0.82f;
        labObj.labRongQi.HVStep[3, 0] = 0.003f * initMeshScale; labObj.labRongQi.HVStep[3, 1] = 3f;

        // Takes the second column of the last HVStep row and scales it by 0.000001: 3 gives
        // 0.000003.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        labObj.labRongQi.qingDaoPoint = new Vector2(
                                                -0.0111f * initMeshScale,
                                                 0.3f);

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;

        labObj.labRongQi.maxHeightQD = 0.1f;

        labObj.chemContainer.isHydrogenion = true;

        labObj.gmeObj.transform.position = labObj.position0;

        // Resetting to identity before Rotate makes the result match eulerAngles0 instead of
        // adding it to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;

        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake set isRigidbody to false, so this branch is skipped unless the flag is changed in
        // between.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        //将Unity3d对应的物体属性关联到LabObject类对象
        UpdateLinkByPropertys();

        //打开动态Link到属性的关联连接
        UpdateLinkToPropertys();

        // Runs one frame of the update logic before Unity's first Update call.
        Update();
    }

    //游戏画面刷新之前被调用,Start后反复调用
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        base.transform.position = gmeParent.transform.position - distance;

        // Cleared again on every frame before the meshes are drawn.
        labObj.chemContainer.isMiFeng = false;

        //刷新网格
        labObj.labRongQi.DrawAll(labObj,
                                 ref gmeLiquidMesh,
                                 ref gmeGasMesh,
                                 ref gmeSolidMeshFenMo,
                                 ref gmeSolidMeshKeLi);

        labObj.labRongQi.DealYiChu(labObj);

        // Reset to the base value on every frame, so the mass does not build up. With
        // all_zhi_liang 20 and all_fuli 0.005, the base part is 0.01 + 0.02 - 0.005 = 0.025, and
        // then the mass of each linking object is added.
        labObj.mass = 0.01f;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy item in labObj.linkedBys)
        {
            LabObject byObj = Lab3D.FindLabObjectByGuid(item.linkByGuid);
            // While mouseState is 1, objects on the "游戏点位" layer are left out of the mass.
            if (Lab3D.mouseState == 1 && byObj.gmeObj.layer == LayerMask.NameToLayer("游戏点位"))
            {
                continue;
            }
            labObj.mass += byObj.mass;
        }

        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        // Edit case: the body is put to sleep with zero velocity. Otherwise its flags come from
        // labObj and only the vertical velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("游戏点位") && Lab3D.mouseState == 1)
        {
            //编辑模式，锚点在移动
            if (body != null)
            {
                body.useGravity = false;
                body.isKinematic = false;
                body.Sleep();
                body.velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (body != null)
        {
            body.useGravity = labObj.isUseGravity;
            body.isKinematic = labObj.isKinematic;
            body.WakeUp();
            body.velocity = new Vector3(0f, body.velocity.y, 0f);
        }

        // Order: link data is refreshed, Lab3D applies links, own links move the object, and the
        // fixes run. The refresh is repeated so that linkToPropertys hold the position after the
        // fixes.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {

    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        //循环LabObject自己拥有的Link属性
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every link property this object exposes gets its current world position; linked
            // objects read it through linkByProperty.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {

        // Links are not applied in edit mode, the same test Update uses for the Rigidbody.
        if (gmeObjMain.layer == LayerMask.NameToLayer("游戏点位") && Lab3D.mouseState == 1)
        {
            //编辑模式不刷新
            return;
        }

        foreach (Lab3D.LinkedTo item in labObj.linkedTos)
        {
            // Any link type other than "固定" snaps the object to the linked property's position
            // plus relativePosition and skips the rest of the loop body.
            if (item.linkType != "固定")
            {
                // Awake sets isRigidbody to false, so a Rigidbody may be absent here.
                Rigidbody linkBody = labObj.gmeObj.GetComponent<Rigidbody>();
                if (linkBody != null)
                {
                    linkBody.isKinematic = true;
                }
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                continue;
            }

            if (labObj.gmeObj.layer != LayerMask.NameToLayer("游戏点位"))
            {
                // A "固定" link off the "游戏点位" layer is only applied when there is exactly one
                // linkedTos entry.
                if (labObj.linkedTos.Count != 1)
                {//默认只有一个锚点
                    continue;
                }
            }
            if (Lab3D.FindLabObjectByGuid(item.guid) == null)
            {
                continue;
            }

            GameObject toObj = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;

            // Only z is taken from the target; x and y stay as they were.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                            labObj.gmeObj.transform.position.y,
                                                            toObj.transform.position.z);
        }//end foreach
    }
}
