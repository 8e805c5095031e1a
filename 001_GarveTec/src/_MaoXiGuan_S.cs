/*
 * Registers its object as a chemistry lab object, draws liquid up from a container it sits in,
 * and, while its selected bulb child is held down with the mouse, releases drops into the
 * container found below it. Awake builds the LabObjectChem record and adds it to Lab3D.labObjs.
 * Start fills the height tables that the container code works from and then runs one Update pass.
 * Each frame, Update handles suction, detects mouse transitions that call OnPointDown and
 * OnPointUp, drives the bulb animation and hint timer, recomputes mass and rigidbody state, and
 * settles link positions in a fixed order. OnDianDi decides whether to spawn a drop or show a hint
 * message.
 */
using UnityEngine;

public class _MaoXiGuan_S : MonoBehaviour
{
    private GameObject gmeObjMain;	//  主物体	
    /// <summary>
    /// Found under the first child whose name starts with "MengGuBao_jiaotou"; Awake expects that
    /// child and its "MengGuBao_jiaotou_XMZZFU" child to exist, or the chained call throws. Update
    /// switches its shadow casting on or off.
    /// </summary>
    private SkinnedMeshRenderer meshRenderJiaoTou;	//  脚头蒙古包动画
    private GameObject gmeLiquidMesh;	//	液体部分
    /// <summary>
    /// Fixed at 1 in Awake, so the HRStep and HVStep heights and the menu position that are
    /// multiplied by it keep their literal values.
    /// </summary>
    private float initMeshScale;	//	液体模型与原始液体之间的初始倍数
    private GameObject gmeGasMesh;	//	气体部分
    private GameObject gmeSolidMesh;	//	固体部分
    private GameObject gmeSolidMeshFenMo;	//	固体粉末形状
    /// <summary>
    /// Ten slots filled from children named "solidMeshKeLi00" to "solidMeshKeLi09", and passed by
    /// ref to DrawAll every frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;	//	固体颗粒

    //---LabObjectChem extension--
    private LabObjectChem labObj;

    /// <summary>
    /// Set true by suction in Update; the next Update pass that is not dropping plays the bulb
    /// animation from its end and then clears it.
    /// </summary>
    public bool isXiQu;

    /// <summary>
    /// Root object last hit by OnDianDi's downward ray; Update compares it with the current hit to
    /// withdraw the hint when the container below changes.
    /// </summary>
    private GameObject GmeTmpYiqi;	//	滴管下方的容器
    /// <summary>
    /// Start reuses an existing "水滴" child of the Canvas; if there is none, Update creates it from
    /// "tishi_prefab".
    /// </summary>
    private GameObject Tishi;	//	水滴提示
    private GameObject Canvas;	//	画布

    public bool isDianDi;
    private GameObject jiaoTou;	//  蒙古包脚头
    private Animator JiaoTouClip;	//	脚头动画

    /// <summary>
    /// Container that the tip is in, filled by the suction lookup in Update.
    /// </summary>
    LabObjectChem parentLab = null;	//	搜寻结果对应的LabObject脚本
    /// <summary>
    /// Out value of that lookup; a negative value is what triggers suction.
    /// </summary>
    float fWater = 0;	//	搜寻结果里的液体高度

    /* 用于水滴提示的变量*/
    private float time_TiShi = 0;
    /// <summary>
    /// Seconds a hint stays counted; OnDianDi copies it into time_TiShi, so a hint counts down from
    /// 3.
    /// </summary>
    private int shiJian = 3;//修改提示所持续的时间
    /// <summary>
    /// True from OnPointDown until OnPointUp; Update only repeats drops and starts the squeeze
    /// animation while it is set.
    /// </summary>
    bool _InDianDi = false;//是否正在滴滴

    private float fDianDiTime = 0;
    /// <summary>
    /// Seconds between repeated drops while held. Example: press at t=10 with fDianDiTime still 0;
    /// the first repeat comes after t=10.5, and the next after t=12.5 or later.
    /// </summary>
    private float fDianDiStep = 2;
    private float startTime;//记录鼠标开始按住时间

    /// <summary>
    /// Previous frame's Lab3D.mouseState, so OnPointDown fires only when the state changes to 1 and
    /// OnPointUp only when it changes from 1 to 0.
    /// </summary>
    private int lastMouseState = 0;

    //  启动
    //
    //------------------------------
    void Awake()
    {
        Lab3D.LinkToProperty linkToPropery;

        gmeObjMain = gameObject;

        // Matched by exact name; Update checks its layer to see whether the bulb itself is the
        // selected part.
        jiaoTou = Lab3D.GetChildGameObjectByName(gmeObjMain, "MengGuBao_jiaotou");
        meshRenderJiaoTou = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MengGuBao_jiaotou")
                                  .transform.Find("MengGuBao_jiaotou_XMZZFU").GetComponent<SkinnedMeshRenderer>();

        JiaoTouClip = base.GetComponentInChildren<Animator>();
        // Speed 0 freezes the animator until a drop or suction starts it.
        JiaoTouClip.speed = 0;

        // Unique name from a shared counter; labObj.name is copied from it below, so the rename
        // must come first.
        gmeObjMain.name = "obj_name_" + Lab3D.ObjNameNO++;

        initMeshScale = 1;	//	经测试固定比例非，可解决缩放比率不为1时，液位异常的问题

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "liquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gasMesh");

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMeshKeLi0" + i);

        //---LabObjectChem extension--
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        // Back-reference so the chemical container can reach its owning lab object.
        labObj.chemContainer.labObj = labObj;

        //---Physics--
        labObj.prefabName = "";
        labObj.type = "obj_type";

        //---Transform--
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Base mass; Update restarts from this same value every frame before adding contents and
        // linked objects.
        labObj.mass = 0.01f;

        //---Limit--
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Position limits are the desktop bounds inset by 0.005 on x and z, with y left at the
        // desktop values.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        //---Link--
        linkToPropery = new Lab3D.LinkToProperty();
        linkToPropery.linkType = "link_type";
        linkToPropery.linkNameSW = "MaoXiGuan";

        // Initial link point; UpdateLinkToPropertys overwrites it with the current position on
        // every call.
        linkToPropery.position = base.gameObject.transform.position;
        linkToPropery.xRevType = 1;
        linkToPropery.yRevType = 1;
        linkToPropery.zRevType = 1;
        linkToPropery.rangeMin = new Vector3(0, 0, 0);
        linkToPropery.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToPropery);

        Lab3D.AddTCBoxA(labObj, "tcbox_name");

        //---Menu--
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Offset of 30, 30, scaled by initMeshScale (1), so it stays 30, 30.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // Three entries, and both arrays are sized to match iCount.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu[0] = "translate";
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "rotate";
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = "scale";
        labObj.labMenu.iMenuState[2] = 0;

        //---Setting--
        labObj.settingDialogName = "dialogLabObjChem";

        //---Save--
        Lab3D.labObjs.Add(labObj);
    }

    //  开始
    //
    //------------------------------
    void Start()
    {
        //  搜索场景中是否存在 Canvas
        Canvas = GameObject.Find("Canvas");
        // Start expects an object named Canvas in the scene; GameObject.Find returns null
        // otherwise and the next access throws.
        if (Canvas.transform.Find("水滴") != null)
        {
            //  如果存在则将其获得
            Tishi = Canvas.transform.Find("水滴").gameObject;
        }

        //---LabRongQi--
        labObj.labRongQi.HRCount = 3;
        // Height table of three rows [height, value]: heights 0, 0.05 and 0.09, each paired with
        // 0.0004. It is filled before CreatInitMesh is called.
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0004f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0004f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.09f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0004f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Height to volume table: 0 maps to 0, 0.05 to 0.025 and 0.09 to 0.045.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.05f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 0.025f;
        labObj.labRongQi.HVStep[2, 0] = 0.09f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 0.045f;

        // Capacity is the last row's volume times 1e-6: 0.045 becomes 4.5e-8. Update multiplies by
        // 1e6 again to get back to 0.045.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity before the saved euler angles are applied, so the result
        // does not depend on any earlier rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so this block runs only if something changes it before
        // Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one frame of logic at once, so meshes and links are correct before the first
        // regular frame.
        Update();
    }

    //  更新
    //
    //------------------------------
    /// <summary>
    /// 负责此物体的主逻辑
    /// </summary>
    private void Update()
    {
        GameObject gmeSelected;
        GameObject gmeGaiZi;
        LabObjectChem labObjSelected;
        LabObjectChem labObjTarget;
        LabObjectChem labObjInRongQi;
        Vector3 v3Selected;
        Ray ray;
        RaycastHit hit;
        int layerMask;
        float fV;
        float fDepth;

        //	管口在液面下时吸取液体
        if (labObj.labRongQi.liquidV < 0.03f && Lab3D.mouseState == 0)
        {
            parentLab = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, base.transform.position, out fWater);
            if (parentLab != null)
            {
                // Room left, in the same units as all_yeti_tiji: capacity 0.045 minus a 0.0103
                // margin minus current liquid. Example: 0.045 − 0.0103 − 0.01 = 0.0247. It is
                // clamped at 0 so a full tube takes nothing.
                fV = labObj.chemContainer.fMaxV * 1000000f - 0.0103f - labObj.chemContainer.all_yeti_tiji;
                if (fV < 0)
                    fV = 0;

                if (fWater < 0)
                {
                    isXiQu = true;
                    // Moves up to fV from the surrounding container into this one.
                    LabRongQi.SendYaoPin("MaoXiGuan_s/MaoXiGuanNaoXIn_HV/Mesh0", parentLab.chemContainer, labObj.chemContainer, fV);

                    //		强制刷新界面
                    labObj.labRongQi.isReDrawAll = true;
                    // Both containers must redraw, because both liquid levels changed.
                    parentLab.labRongQi.isReDrawAll = true;
                }
            }
        }

        //	脚头被选中时，处理鼠标按下与松开
        if (jiaoTou.layer == LayerMask.NameToLayer("_Lab_SelectedLabObj"))
        {
            // Transitions are handled only while the bulb child is on the selected layer; a
            // release that happens after deselection does not reach OnPointUp.
            if (lastMouseState != 1 && Lab3D.mouseState == 1)
                OnPointDown();
            else if (lastMouseState == 1 && Lab3D.mouseState == 0)
                OnPointUp();
        }

        if (_InDianDi)
        {
            // Repeat drops need the press to have lasted over 0.5 s and fDianDiStep seconds to
            // have passed since the last one.
            if (Time.time - startTime > 0.5f && Time.time - fDianDiTime > fDianDiStep)
            {
                OnDianDi();
                fDianDiTime = Time.time;
            }

            // Outside VR, a frozen animator is started near the beginning of the clip with weight
            // 1.
            if (!CameraMain_S.IsVR && JiaoTouClip.speed == 0)
            {
                JiaoTouClip.speed = 1;
                JiaoTouClip.Play("MaoXiGuan_xq", 0, 0.02f);
                JiaoTouClip.SetFloat("weight", 1f);
            }
        }

        //	修改提示
        if (time_TiShi > 0)
        {
            // Only the countdown is kept here; the message itself is withdrawn by the
            // ShowMessage(null, 0) calls.
            time_TiShi -= Time.deltaTime;
            if (time_TiShi <= 0)
            {
                time_TiShi = 0;
            }
        }

        if (Tishi == null)
        {
            // The hint is created under the Canvas at anchored position (0, 38.9), with local z at
            // 0 and unit scale, and starts with an empty message.
            Tishi = Instantiate(Resources.Load("tishi_prefab"), new Vector3(0, 38.9f, 0), Quaternion.identity) as GameObject;
            Tishi.name = "水滴";
            Tishi.transform.parent = Canvas.transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 38.9f);
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0);
            Tishi.transform.localScale = new Vector3(1, 1, 1);
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
        }

        // Stored after the transition check so the next frame compares against this frame.
        lastMouseState = Lab3D.mouseState;

        if ((Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem) != null)
        {
            //	搜索场景中上一个选中的物体
            labObjSelected = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
            // Returning here would skip everything that follows, including drawing, mass and link
            // updates.
            if (labObjSelected == null)
                return;

            v3Selected = labObjSelected.gmeObj.transform.position;
            ray = new Ray(v3Selected, Vector3.down);
            // The ray looks only at layers "_Lab_Layer_A" and "_Lab_Layer_B", within 0.5 below the
            // selected object; OnDianDi uses the same test.
            layerMask = 1 << LayerMask.NameToLayer("_Lab_Layer_A");
            layerMask |= 1 << LayerMask.NameToLayer("_Lab_Layer_B");

            if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
            {
                gmeSelected = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                labObjTarget = Lab3D.FindLabObjectByGameObject(gmeSelected) as LabObjectChem;
                if (labObjTarget != null)
                {
                    labObjInRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObjSelected, v3Selected, out fDepth);

                    //	下方换了容器时收回提示
                    if (GmeTmpYiqi != null && gmeSelected != GmeTmpYiqi && Tishi != null && time_TiShi > 0)
                    {
                        Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
                        time_TiShi = 0;
                    }

                    if (labObjInRongQi != null)
                    {
                        gmeGaiZi = Lab3D.GetChildGameObjectByName(labObjInRongQi.gmeObj, "_Lab_Layer_A");
                        // Also withdraws it when the tip is inside another container whose
                        // "_Lab_Layer_A" child is active and the selected object holds over 0.01
                        // liquid.
                        if (labObjInRongQi != labObjTarget && gmeGaiZi.activeSelf
                            && labObjSelected.chemContainer.all_yeti_tiji > 0.01f
                            && Tishi != null && time_TiShi > 0)
                        {
                            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
                            time_TiShi = 0;
                        }
                    }
                }
            }
        }

        if (!_InDianDi)
        {
            if (isXiQu)
            {
                JiaoTouClip.speed = 1;
                // After suction, the clip jumps to its end with weight -1, and Update(0f) applies
                // that pose in the same frame.
                JiaoTouClip.Play("MaoXiGuan_xq", 0, 1f);
                JiaoTouClip.Update(0f);
                //蒙古包体积增大
                JiaoTouClip.SetFloat("weight", -1f);
                isXiQu = false;
            }

            AnimatorStateInfo animatorinfo = JiaoTouClip.GetCurrentAnimatorStateInfo(0);
            // Once normalized time is at or below 0, the clip is rewound, weight is set to 1.5 and
            // the animator is frozen again.
            if (animatorinfo.normalizedTime <= 0)
            {
                //脚头动作结束，停止动画
                JiaoTouClip.Play("MaoXiGuan_xq", 0, 0f);
                JiaoTouClip.SetFloat("weight", 1.5f);
                JiaoTouClip.speed = 0;
            }
        }

        // Cleared every frame before DrawAll.
        labObj.chemContainer.isMiFeng = false;
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        //	质量的计算
        labObj.mass = 0.01f;
        // Mass is 0.01 + all_zhi_liang × 0.001 − all_fuli. Example: 5 and 0.001 give 0.014. Each
        // linked-by object adds its own mass, except the one being dragged while the mouse is
        // held.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labObjLinkedBy = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != 1 || labObjLinkedBy.gmeObj.layer != LayerMask.NameToLayer("_Lab_SelectedLabObj"))
                labObj.mass += labObjLinkedBy.mass;
        }

        // While this object is dragged, gravity is turned off and the body is put to sleep with
        // zero velocity. Otherwise the saved flags are restored, the body is woken, and only
        // vertical velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("_Lab_SelectedLabObj") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The bulb casts shadows when the global flag is set or when this object is selected.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("_Lab_SelectedLabObj"))
            meshRenderJiaoTou.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            meshRenderJiaoTou.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        // Link data is refreshed, linked transforms are applied and positions are corrected, then
        // link data is refreshed again so the stored positions match the corrected position.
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
    /// 更新LabObject.Link链接下其他物体相对本物体的位移和旋转
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// 更新本物体在被关联物体上的坐标值
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        // Copies the current world position into every link point.
        foreach (Lab3D.LinkToProperty linkToPropery in labObj.linkToPropertys)
        {
            linkToPropery.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// 接收到关联操作信息时（已关联）,自动修改相关物体（被关联物体）的位置和角度
    /// </summary>
    public void UpdateTransFormForLink()
    {
        GameObject gmeObjForLinked;

        // Dragging overrides link positioning.
        if (gmeObjMain.layer == LayerMask.NameToLayer("_Lab_SelectedLabObj") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "drop")
            {
                // Non-"drop" links place the object at the linked-by point plus the offset; with
                // several such links, the last one wins.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // "drop" links only align when this object is selected or has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("_Lab_SelectedLabObj") && labObj.linkedTos.Count != 1)
                continue;   //	多个物体附着水滴之间，需要这样避免闪烁

            // Links whose guid finds no lab object are skipped.
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                continue;
            else
                gmeObjForLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            //	Z坐标与被关联物体对齐
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjForLinked.transform.position.z);
        }
    }

    /// <summary>
    /// 鼠标在物体上按下时的处理
    /// </summary>
    public void OnPointDown()
    {
        // Start of the press, used for the 0.5 s delay before repeat drops.
        startTime = Time.time;
        _InDianDi = true;
        Lab3D.isMouseCtrlButton = true;//按滴管时禁用点击其他物体
    }
    /// <summary>
    /// 鼠标在物体上松开时的处理
    /// </summary>
    public void OnPointUp()
    {
        _InDianDi = false;
        // Every release fires one drop, whatever the length of the press.
        OnDianDi();

        if (CameraMain_S.IsVR)
            return;
        if (JiaoTouClip == null)
            return;
        if (JiaoTouClip.speed == 0)
            return;

        // A positive weight means the squeeze is still running; the clip jumps to its end with
        // weight -2.
        if (JiaoTouClip.GetFloat("weight") > 0)
        {
            JiaoTouClip.Play("MaoXiGuan_xq", 0, 1f);
            JiaoTouClip.SetFloat("weight", -2f);
        }

        AnimatorStateInfo animatorinfo = JiaoTouClip.GetCurrentAnimatorStateInfo(0);
        // Near the start of the clip (0.05 or less), the animator is reset to weight 1 and frozen.
        if (animatorinfo.normalizedTime <= 0.05f)
        {
            //脚头动作结束，停止动画
            JiaoTouClip.Play("MaoXiGuan_xq", 0, 0f);
            JiaoTouClip.SetFloat("weight", 1f);
            JiaoTouClip.speed = 0;
        }
    }
    //滴液处理
    private void OnDianDi()
    {
        Vector3 startPos;
        GameObject gmeSelected;
        GameObject gmeGaiZi;
        GameObject gmeShuiDi;
        LabObjectChem labObjFrom;
        LabObjectChem labObjTo;
        LabObjectChem labObjInRongQi;
        _ShuiDi_S shuiDi;
        Ray ray;
        RaycastHit hit;
        int layerMask;
        float fDepth;
        float fDistance;
        float fHeight;
        string strName;

        // Nothing happens while a dialog is showing.
        if (Lab3D.isShowingDialog)
            return;

        Lab3D.isMouseCtrlButton = true;

        // The source is the last selected object, looked up by name.
        labObjFrom = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (labObjFrom == null)
            return;

        startPos = labObjFrom.gmeObj.transform.position;

        //---寻找下方的容器---
        ray = new Ray(startPos, Vector3.down);
        layerMask = 1 << LayerMask.NameToLayer("_Lab_Layer_A");
        layerMask |= 1 << LayerMask.NameToLayer("_Lab_Layer_B");

        // No hit within 0.5 below means no drop and no hint.
        if (!Physics.Raycast(ray, out hit, 0.5f, layerMask))
            return;

        gmeSelected = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
        labObjTo = Lab3D.FindLabObjectByGameObject(gmeSelected) as LabObjectChem;
        if (labObjTo == null)
            return;

        // Remembered so Update can tell when the container below changes.
        GmeTmpYiqi = gmeSelected;

        labObjInRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObjFrom, startPos, out fDepth);
        gmeGaiZi = null;
        if (labObjInRongQi != null)
            gmeGaiZi = Lab3D.GetChildGameObjectByName(labObjInRongQi.gmeObj, "_Lab_Layer_A");

        // A drop is made when the tip is in no container, when it is in a container other than the
        // target whose "_Lab_Layer_A" child is active, or in the scene and name case. Otherwise
        // the else branch shows a hint.
        if (labObjInRongQi == null
            || (labObjInRongQi != labObjTo && gmeGaiZi.activeSelf)
            || (Lab3D.currentSceneName == "scene_a" && labObjFrom.name.StartsWith("from_name")))
        {
            //	容器正在倾倒或倒置时不滴液
            if (labObjTo.labRongQi.isQingDao)
                return;
            // Other cases that block a drop: a target named "rq_type" with |intDates[0]| above 2,
            // and a source holding 0.01 liquid or less.
            if (labObjTo.labRongQi.isDaoZhi)
                return;
            if (labObjTo.name.StartsWith("rq_type") && Mathf.Abs(labObjTo.intDates[0]) > 2f)
                return;
            if (!(labObjFrom.chemContainer.all_yeti_tiji > 0.01f))
                return;

            //	创建水滴
            gmeShuiDi = Instantiate(Resources.Load("shuidi_prefab"), startPos, Quaternion.identity) as GameObject;
            // Drop colour is the source liquid colour at alpha 0.5.
            gmeShuiDi.GetComponent<MeshRenderer>().material.color = new Color(labObjFrom.labRongQi.liquidColor.r, labObjFrom.labRongQi.liquidColor.g, labObjFrom.labRongQi.liquidColor.b, 0.5f);
            shuiDi = gmeShuiDi.GetComponent<_ShuiDi_S>();
            shuiDi.startPosition = startPos;
            // The landing point takes the hit x and z, and the y of the target's cutPlanePosition
            // in world space.
            shuiDi.endPosition = new Vector3(hit.point.x, labObjTo.gmeObj.transform.TransformPoint(labObjTo.labRongQi.cutPlanePosition).y, hit.point.z);
            shuiDi.from = labObjFrom;
            shuiDi.to = labObjTo;

            if (gmeSelected.name.StartsWith("root_name_a"))
            {
                // For "root_name_a" targets, the landing height rises with horizontal offset
                // beyond 0.002. Example: an offset of 0.0433 gives fDistance 0.0413 and fHeight
                // 0.083 + 0.063 = 0.146 in the target's local y.
                fDistance = Mathf.Abs(startPos.x - gmeSelected.transform.position.x) - 0.002f;
                if (fDistance > 0)
                {
                    fHeight = 0.083f + fDistance / 0.0413f * 0.063f;
                    shuiDi.endPosition = new Vector3(hit.point.x, labObjTo.gmeObj.transform.TransformPoint(new Vector3(labObjTo.labRongQi.cutPlanePosition.x, fHeight, labObjTo.labRongQi.cutPlanePosition.z)).y, hit.point.z);
                }
            }
            else if (gmeSelected.name.StartsWith("root_name_b") && Lab3D.currentSceneName == "scene_b")
            {
                // For "root_name_b" in "scene_b", the drop lands at the raycast hit itself.
                shuiDi.endPosition = hit.point;
            }

            //收回提示框
            if (Tishi != null && time_TiShi > 0)
            {
                Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
                time_TiShi = 0;
            }
        }
        else
        {
            //	显示提示
            time_TiShi = shiJian;
            Tishi.GetComponent<_Message_S>().ShowMessage("tishi_01", 0);

            strName = hit.transform.name;
            // Each prefix test needs the name to be longer than the prefix, so a name equal to the
            // prefix does not match. These two prefixes withdraw the hint and still drop if the
            // source holds over 0.01, without the tilt checks of the first branch.
            if (strName.Length > 14 && (strName.Substring(0, 14) == "rongqi_name_01" || strName.Substring(0, 14) == "rongqi_name_02"))
            {
                if (Tishi != null && time_TiShi > 0)
                {
                    Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
                    time_TiShi = 0;
                }

                if (labObjFrom.chemContainer.all_yeti_tiji > 0.01f)
                {
                    gmeShuiDi = Instantiate(Resources.Load("shuidi_prefab"), startPos, Quaternion.identity) as GameObject;
                    gmeShuiDi.GetComponent<MeshRenderer>().material.color = new Color(labObjFrom.labRongQi.liquidColor.r, labObjFrom.labRongQi.liquidColor.g, labObjFrom.labRongQi.liquidColor.b, 0.5f);
                    shuiDi = gmeShuiDi.GetComponent<_ShuiDi_S>();
                    shuiDi.startPosition = startPos;
                    shuiDi.endPosition = new Vector3(hit.point.x, labObjTo.gmeObj.transform.TransformPoint(labObjTo.labRongQi.cutPlanePosition).y, hit.point.z);
                    shuiDi.from = labObjFrom;
                    shuiDi.to = labObjTo;
                }
            }

            // A later match replaces the message and restarts the 3 s countdown.
            if (strName.Length > 12 && strName.Substring(0, 12) == "rongqi_nm_03")
            {
                time_TiShi = shiJian;
                Tishi.GetComponent<_Message_S>().ShowMessage("tishi_02", 0);
            }

            if (strName.Length > 9 && strName.Substring(0, 9) == "rongqi_04")
            {
                time_TiShi = shiJian;
                Tishi.GetComponent<_Message_S>().ShowMessage("tishi_03", 0);
            }

            if (strName.Length > 7)
            {
                if (strName.Substring(0, 7) == "rq_name")
                {
                    time_TiShi = shiJian;
                    Tishi.GetComponent<_Message_S>().ShowMessage("tishi_04", 0);
                }
                else if (strName.Substring(0, 7) == "rq_type")
                {
                    time_TiShi = shiJian;
                    Tishi.GetComponent<_Message_S>().ShowMessage("tishi_05", 0);
                }
            }
        }
    }
}
