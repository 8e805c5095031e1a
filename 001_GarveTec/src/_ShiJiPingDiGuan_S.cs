/*
 * Simulates a dropper: it draws liquid in from the container it is dipped into, and while its tip
 * is pressed it releases drops onto whatever container lies under the last selected object. Awake
 * builds a LabObjectChem record with position limits, a background link and a three-entry menu,
 * then adds it to Lab3D.labObjs; Start fills in the container profile tables and the maximum
 * volume and runs one Update straight away. Each Update draws liquid in, turns mouse edges on the
 * tip into OnPointDown and OnPointUp, repeats OnDianDi while the tip is held, drives the tip
 * animator, redraws the meshes, recomputes the mass and reapplies the link and position fixes.
 * OnDianDi either spawns a _ShuiDi_S drop that carries the source and target containers, or shows
 * a hint that lasts time_TiShi seconds.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class _ShiJiPingDiGuan_S : MonoBehaviour
{


    //gme
    private GameObject gmeObjMain;
    private GameObject linkToCenter;
    /// <summary>
    /// Renderer of the tip mesh; Update switches its shadow casting on or off every frame.
    /// </summary>
    private SkinnedMeshRenderer meshRenderJiaoTou;
    /// <summary>
    /// Variant tag taken in Awake from the object's original name prefix; it picks the prefab path
    /// and the profile table that Start builds.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Child meshes that DrawAll receives by ref each frame to show the liquid, gas and powder
    /// contents.
    /// </summary>
    private GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Fixed at 1 in Awake; it scales the menu position and every profile table value.
    /// </summary>
    private float initMeshScale;
    /// <summary>
    /// Ten granule children, looked up as SolidMeshGuTi0 through SolidMeshGuTi9.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    private LabObjectChem labObj;//仿真物体
    /// <summary>
    /// isXiQu is set in the frame that liquid is drawn in; the non-dripping branch of Update reads
    /// it to rewind the tip animation and then clears it.
    /// </summary>
    public bool isXiQu, isDianDi;
    /// <summary>
    /// Tip animator; a speed of 0 holds it on its current frame.
    /// </summary>
    private Animator JiaoTouClip;

    /// <summary>
    /// Parent captured in Awake; Start resolves it into labShiJiPing, the container that the draw
    /// step treats as exempt from the sealed check.
    /// </summary>
    private GameObject parentGameObject;
    private LabObjectChem labShiJiPing;
    /// <summary>
    /// Receives the out value of the container lookup in the draw step.
    /// </summary>
    private float fWater;
    //点滴
    private bool _InDianDi;
    /// <summary>
    /// Time of the last repeated drop; fDianDiStep is the minimum gap in seconds between two
    /// repeated drops.
    /// </summary>
    private float fDianDiTime;
    private float fDianDiStep = 2;
    //动作
    private float startTime;
    /// <summary>
    /// GmeTmpYiqi is the container root hit by the last drop raycast; Tishi is the hint canvas;
    /// jiaoTou is the tip, and its layer decides whether mouse edges trigger dripping.
    /// </summary>
    private GameObject GmeTmpYiqi, Tishi, Canvas, jiaoTou;


    /// <summary>
    /// Seconds left on the current hint; 0 means no hint is counted as showing, and the clearing
    /// checks only act while it is above 0.
    /// </summary>
    private float time_TiShi;
    /// <summary>
    /// Hint duration in seconds, copied into time_TiShi whenever OnDianDi shows a message.
    /// </summary>
    private int shiJian = 3;//修改提示所持续的时间
    /// <summary>
    /// Mouse state from the previous frame, used to detect the press and release edges.
    /// </summary>
    private int lastMouseState;

    //Init----------------
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        this.gmeObjMain = this.gameObject;
        this.linkToCenter = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "LinkToCenter");
        this.jiaoTou = Lab3D.GetChildGameObjectByName(this.gmeObjMain, "jiaoTou");
        this.meshRenderJiaoTou = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "jiaoTou").transform.Find("jiaoTou").GetComponent<SkinnedMeshRenderer>();
        // The animator starts frozen, so the tip stays still until it is pressed.
        JiaoTouClip = GetComponentInChildren<Animator>();
        JiaoTouClip.speed = 0f;

        // The prefix of the spawned name picks the variant, and the object is renamed with the
        // global counter so that labObj.name is unique. For example "DiGuanA(Clone)" with
        // ObjNameNO 5 becomes "ShiJiPingDiGuan_S5" and the counter moves to 6. An unknown prefix
        // logs an error, keeps the name and leaves mlType null.
        if (this.gmeObjMain.name.StartsWith("DiGuanA"))
        {
            this.mlType = "TypeA";
            this.gmeObjMain.name = "ShiJiPingDiGuan_S" + Lab3D.ObjNameNO++;
        }
        else if (this.gmeObjMain.name.StartsWith("DiGuanB"))
        {
            this.mlType = "TypeB";
            this.gmeObjMain.name = "ShiJiPingDiGuan_S" + Lab3D.ObjNameNO++;
        }
        else if (this.gmeObjMain.name.StartsWith("HangTianFu"))
        {
            this.mlType = "TypeC";
            this.gmeObjMain.name = "ShiJiPingDiGuan_S" + Lab3D.ObjNameNO++;
        }
        else if (this.gmeObjMain.name.StartsWith("DiGuanD"))
        {
            this.mlType = "TypeD";
            this.gmeObjMain.name = "ShiJiPingDiGuanB_S" + Lab3D.ObjNameNO++;
        }
        else
        {
            Debug.LogError("Error:缺少或找不到此物体的生成命令");
        }

        this.initMeshScale = 1f;
        this.gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "LiquidMesh");
        this.gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "GasMesh");
        this.gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "SolidMesh");
        this.gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "SolidMeshFenMo");
        for (int i = 0; i < 10; i++)
            this.gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "SolidMeshGuTi" + i);

        // Creates the simulation record; chemContainer gets a back-reference to it so the contents
        // can reach their owner.
        this.labObj = new LabObjectChem();
        this.labObj.gmeObj = this.gmeObjMain;
        this.labObj.name = this.gmeObjMain.name;
        this.labObj.parentName = "";
        this.labObj.chemContainer.labObj = labObj;

        // Prefab path stored for this variant; a null mlType only logs an error here.
        if (this.mlType == "TypeC")
        {
            this.labObj.prefabName = "Hierarchy/RongQi/ShiJiPingDiGuanC";
        }
        else if (this.mlType == "TypeD")
        {
            this.labObj.prefabName = "Hierarchy/RongQi/ShiJiPingDiGuanD";
        }
        else if (this.mlType == "TypeA")
        {
            this.labObj.prefabName = "Hierarchy/RongQi/ShiJiPingDiGuanA";
        }
        else if (this.mlType == "TypeB")
        {
            this.labObj.prefabName = "Hierarchy/RongQi/ShiJiPingDiGuanB";
        }
        else
        {
            Debug.LogError("Error:缺少或找不到此物体的生成命令");
        }
        this.labObj.type = "GuanDao";

        // Snapshot of the spawn transform, which Start writes back onto the object.
        this.labObj.position0 = this.transform.position;
        this.labObj.eulerAngles0 = this.transform.eulerAngles;
        this.labObj.scale0 = this.transform.localScale;
        this.labObj.isCastShadows = true;
        this.labObj.isRigidbody = false;
        this.labObj.isUseGravity = false;
        this.labObj.isKinematic = false;
        this.labObj.mass = 0.01f;
        this.labObj.limitPXType = Lab3D.PosotionLimitType.RelativeParent;//用相对父物体的方法
        this.labObj.limitPYType = Lab3D.PosotionLimitType.RelativeParent;//用相对父物体的方法
        this.labObj.limitPZType = Lab3D.PosotionLimitType.RelativeParent;//用相对父物体的方法
        // The x and z limits are inset by 0.005 from each edge of the desktop, while y uses the
        // desktop bounds unchanged.
        this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        // Rotation limits are disabled on all three axes.
        this.labObj.limitEXType = Lab3D.PosotionLimitType.Disable;
        this.labObj.limitEYType = Lab3D.PosotionLimitType.Disable;
        this.labObj.limitEZType = Lab3D.PosotionLimitType.Disable;
        this.labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        //默认联接到质量点
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "背景";
        linkToProperty.linkNameSW = "GuanDao";
        linkToProperty.isStrong = true;
        linkToProperty.position = new Vector3(0.0f, 0.0f, 0.0f);
        linkToProperty.xRevType = Lab3D.PosotionReverseType.Reverse;
        linkToProperty.yRevType = Lab3D.PosotionReverseType.Reverse;
        linkToProperty.zRevType = Lab3D.PosotionReverseType.Reverse;
        linkToProperty.rangeMin.x = 0.0f;
        linkToProperty.rangeMin.y = -0.065f;
        linkToProperty._rangeMin.y = -0.105f;
        linkToProperty._rangeMax.y = -0.025f;
        linkToProperty.rangeMin.z = 0.0f;
        this.labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(this.labObj, "GuanDao");

        // Menu with three entries; the first two start in state -1 and the delete entry starts in
        // state 0.
        this.labObj.isMenuEnable = true;
        //菜单
        this.labObj.labMenu = new LabMenu();
        this.labObj.labMenu.menuPosition = new Vector3(30.0f * initMeshScale, 30.0f * initMeshScale, 0.0f);
        this.labObj.labMenu.iCount = 3;
        this.labObj.labMenu.strMenu = new string[3];
        this.labObj.labMenu.iMenuState = new int[3];
        this.labObj.labMenu.strMenu[0] = "连接";
        this.labObj.labMenu.iMenuState[0] = -1;
        this.labObj.labMenu.strMenu[1] = "转动";
        this.labObj.labMenu.iMenuState[1] = -1;
        this.labObj.labMenu.strMenu[2] = "删除";
        this.labObj.labMenu.iMenuState[2] = 0;
        this.labObj.settingDialogName = "ShiJiPingDiGuan_S";
        // Registering here makes the record visible to every lookup through Lab3D.labObjs,
        // including the name and GameObject searches used below.
        Lab3D.labObjs.Add(this.labObj);
        // Only the parent GameObject is kept here; its lab record is looked up in Start, which
        // Unity runs after the Awake calls of the objects present at load.
        if (this.transform.parent != null)
        {
            this.parentGameObject = this.transform.parent.gameObject;
        }
    }
    //Init----------------
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        if (parentGameObject != null)
        {
            labShiJiPing = Lab3D.FindLabObjectByGameObject(parentGameObject) as LabObjectChem;
        }
        // A scene object named Canvas must exist. An existing TiShi1Canvas child is reused; if
        // there is none, Update instantiates one.
        Canvas = GameObject.Find("Canvas");
        if (Canvas.transform.Find("TiShi1Canvas") != null)
        {
            Tishi = Canvas.transform.Find("TiShi1Canvas").gameObject;
        }

        // Variants C and D get a nine-row profile and A and B get a four-row one. Both start at
        // 0.00023 and end at 0.07356 in column 0, and each row pairs that rising value with a
        // second per-row value. CreatInitMesh builds the container mesh from these rows.
        if (this.mlType == "TypeC" || this.mlType == "TypeD")
        {
            this.labObj.labRongQi.HRCount = 9;
            this.labObj.labRongQi.degStep = 6f;
            this.labObj.labRongQi.HRStep = new float[this.labObj.labRongQi.HRCount, 2];
            this.labObj.labRongQi.HRStep[0, 0] = 0.00023f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[0, 1] = 0.0009f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[1, 0] = 0.03453f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[1, 1] = 0.0009f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[2, 0] = 0.04f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[2, 1] = 0.0026f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[3, 0] = 0.0439f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[3, 1] = 0.0042f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[4, 0] = 0.0455f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[4, 1] = 0.0051f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[5, 0] = 0.0468f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[5, 1] = 0.0057f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[6, 0] = 0.0679f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[6, 1] = 0.0066f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[7, 0] = 0.069f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[7, 1] = 0.0062f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[8, 0] = 0.07356f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[8, 1] = 0.0035f * this.initMeshScale;
            this.labObj.labRongQi.CreatInitMesh(true, true, true);
        }
        else
        {
            this.labObj.labRongQi.HRCount = 4;
            this.labObj.labRongQi.degStep = 6f;
            this.labObj.labRongQi.HRStep = new float[this.labObj.labRongQi.HRCount, 2];
            this.labObj.labRongQi.HRStep[0, 0] = 0.00023f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[0, 1] = 0.0009f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[1, 0] = 0.01f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[1, 1] = 0.0009f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[2, 0] = 0.02f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[2, 1] = 0.0026f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[3, 0] = 0.07356f * this.initMeshScale;
            this.labObj.labRongQi.HRStep[3, 1] = 0.0026f * this.initMeshScale;
            this.labObj.labRongQi.CreatInitMesh(true, true, true);
        }

        // Volume table: column 0 rises from 0 to 0.07 and column 1 holds the matching volumes from
        // 0 to 3. The last volume sets fMaxV, so 3 becomes 3e-6, and Update multiplies by 1e6 to
        // compare it with liquidV.
        this.labObj.labRongQi.HVCount = 4;
        this.labObj.labRongQi.HVStep = new float[this.labObj.labRongQi.HVCount, 2];
        this.labObj.labRongQi.HVStep[0, 0] = 0f * this.initMeshScale;
        this.labObj.labRongQi.HVStep[0, 1] = 0f;
        this.labObj.labRongQi.HVStep[1, 0] = 0.0351f * this.initMeshScale;
        this.labObj.labRongQi.HVStep[1, 1] = 0.3f;
        this.labObj.labRongQi.HVStep[2, 0] = 0.046f * this.initMeshScale;
        this.labObj.labRongQi.HVStep[2, 1] = 1f;
        this.labObj.labRongQi.HVStep[3, 0] = 0.07f * this.initMeshScale;
        this.labObj.labRongQi.HVStep[3, 1] = 3f;
        this.labObj.chemContainer.fMaxV = this.labObj.labRongQi.HVStep[this.labObj.labRongQi.HVCount - 1, 1] * 1e-6f;

        // Writes the Awake snapshot back; the rotation is reset to identity first so that Rotate
        // applies the stored Euler angles absolutely.
        this.labObj.gmeObj.transform.position = this.labObj.position0;
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
        this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
        // With isRigidbody false from Awake this block is skipped.
        if (this.labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Fixes position and velocity and refreshes the links, then runs one Update immediately so
        // the meshes and mass are set before the first frame.
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        this.Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // Runs only on layer 8 while Lab3D.mouseState is 0. It snaps this object's x to the first
        // listed object whose name matches and whose x lies within 0.015. For example, at x 0.210
        // with a match at 0.200 the gap is 0.010, so x becomes 0.200.
        if (base.gameObject.layer != 8 || Lab3D.mouseState != 0)
            return;
        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            string labObjName = Lab3D.labObjs[i].name;
            if ((labObjName.StartsWith("BoLiZuoChudai") && !labObjName.StartsWith("JXFakeChange_S")) || labObjName.StartsWith("BoLiYouChuDai"))
            {
                Vector3 position = base.gameObject.transform.position;
                if (Mathf.Abs(position.x - Lab3D.labObjs[i].gmeObj.transform.position.x) < 0.015f)
                {
                    base.gameObject.transform.position = new Vector3(Lab3D.labObjs[i].gmeObj.transform.position.x, base.gameObject.transform.position.y, base.gameObject.transform.position.z);
                    return;
                }
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        //吸取
        if (labObj.chemContainer.fMaxV * 1e6f - labObj.labRongQi.liquidV > 0.05f && Lab3D.mouseState == 0)
        {
            for (int i = 0; i < labObj.linkedTos.Count; i++)
            {
                // Finds the container whose profile encloses this object's position; if there is
                // none, nothing is drawn in.
                LabObjectChem labRongQiIn = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, transform.position, out fWater);
                if (labRongQiIn == null)
                    continue;
                // Sealed containers are skipped unless the container is the parent resolved in
                // Start.
                if (labRongQiIn != labShiJiPing && labRongQiIn.chemContainer.isMiFeng)
                    continue;
                // Amount to take: capacity minus a 0.0103 margin minus the liquid already held,
                // clamped at 0. For example 3 - 0.0103 - 1.0 = 1.9897.
                float fV = labObj.chemContainer.fMaxV * 1e6f - 0.0103f - labObj.chemContainer.all_yeti_tiji;
                if (fV < 0f)
                    fV = 0f;
                Vector3 position = labObj.gmeObj.transform.position;
                // Liquid moves only when the dropper sits below the source container's cut plane
                // in world y. Both containers are flagged for a full redraw.
                if (position.y < labRongQiIn.gmeObj.transform.TransformPoint(labRongQiIn.labRongQi.cutPlanePosition).y)
                {
                    isXiQu = true;
                    LabRongQi.SendYaoPin("all", labRongQiIn.chemContainer, labObj.chemContainer, fV);
                    labObj.labRongQi.isReDrawAll = true;
                    labRongQiIn.labRongQi.isReDrawAll = true;
                }
            }
        }

        // Edge detection on the tip's layer: a press on this frame starts dripping and a release
        // ends it.
        if (jiaoTou.layer == UnityEngine.LayerMask.NameToLayer("WuE"))
        {
            if (lastMouseState != 1 && Lab3D.mouseState == 1)
            {
                OnPointDown();
            }
            else if (lastMouseState == 1 && Lab3D.mouseState == 0)
            {
                OnPointUp();
            }
        }

        //点滴
        if (_InDianDi)
        {
            // Repeated drops wait 0.5 s after the press and then come at most every 2 s. For
            // example, after a press at t=10 with the last drop at t=9, the next drop comes once t
            // passes 11.
            if (UnityEngine.Time.time - startTime > 0.5f && UnityEngine.Time.time - fDianDiTime > fDianDiStep)
            {
                OnDianDi();
                fDianDiTime = UnityEngine.Time.time;
            }
            // Starts the tip animation once, just past its start with dir 1; the non-zero speed
            // keeps this from restarting on later frames.
            if (JiaoTouClip.speed == 0f)
            {
                JiaoTouClip.speed = 1f;
                JiaoTouClip.Play("取液", 0, 0.02f);
                JiaoTouClip.SetFloat("dir", 1f);
            }
        }

        // Counts the hint time down to 0.
        if (time_TiShi > 0f)
        {
            time_TiShi -= UnityEngine.Time.deltaTime;
            if (time_TiShi <= 0f)
            {
                time_TiShi = 0f;
            }
        }

        // Creates the hint canvas when there is none, parents it to Canvas at a fixed anchored
        // position and clears its message.
        if (Tishi == null)
        {
            Tishi = Instantiate(Resources.Load("Message/TiShi1Canvas"), new Vector3(0.0f, 38.9f, 0f), Quaternion.identity) as GameObject;
            Tishi.name = "TiShi1Canvas";
            Tishi.transform.parent = Canvas.transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0.0f, 38.9f, 0);
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0f);
            Tishi.transform.localScale = new Vector3(1f, 1f, 1f);
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
        }
        // Stored after the edge checks so that the next frame compares against this frame's state.
        lastMouseState = Lab3D.mouseState;

        // Clears an active hint when the ray down from the selected object hits a container other
        // than the last drop target. It also clears it when the selected object, holding more than
        // 0.01 liquid, sits in another container whose DiMian_YeMian child is active.
        if ((Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem) != null)
        {
            LabObjectChem labObjSelected = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
            if (labObjSelected == null)
                return;

            Vector3 topPosition = labObjSelected.gmeObj.transform.position;
            Ray ray = new Ray(topPosition, Vector3.down);
            RaycastHit hit;
            int layerMask = 1 << UnityEngine.LayerMask.NameToLayer("DiMian_YeMian");
            int layerMask1 = 1 << UnityEngine.LayerMask.NameToLayer("DiNo_WuE_QuYu");
            layerMask |= layerMask1;
            if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
            {
                GameObject gmeHit = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                LabObjectChem lo = Lab3D.FindLabObjectByGameObject(gmeHit) as LabObjectChem;
                if (lo != null)
                {
                    Vector3 fromPo = gmeHit.transform.TransformPoint(0, lo.labRongQi.yBottomQD, 0);
                    float waterInThis = 0;
                    LabObjectChem labObjIn = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObjSelected, topPosition, out waterInThis);

                    if (GmeTmpYiqi != null && gmeHit != GmeTmpYiqi && Tishi != null && time_TiShi > 0f)
                    {
                        Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
                        time_TiShi = 0f;
                    }

                    if (labObjIn != null)
                    {
                        GameObject gmeLiquid = Lab3D.GetChildGameObjectByName(labObjIn.gmeObj, "DiMian_YeMian");
                        if (labObjIn != lo && gmeLiquid.activeSelf && labObjSelected.chemContainer.all_yeti_tiji > 0.01f && Tishi != null && time_TiShi > 0f)
                        {
                            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
                            time_TiShi = 0f;
                        }
                    }
                }
            }
        }

        if (!_InDianDi)
        {
            // After a draw-in the animation jumps to its end with dir set to -1; once normalized
            // time drops to 0 or below, it is reset to its first frame and frozen.
            if (isXiQu)
            {
                JiaoTouClip.speed = 1f;
                JiaoTouClip.Play("取液", 0, 1f);
                JiaoTouClip.Update(0f);
                JiaoTouClip.SetFloat("dir", -1f);
                isXiQu = false;
            }
            AnimatorStateInfo aStateInfo = JiaoTouClip.GetCurrentAnimatorStateInfo(0);
            if (aStateInfo.normalizedTime <= 0f)
            {
                JiaoTouClip.Play("取液", 0, 0f);
                JiaoTouClip.SetFloat("dir", 1.5f);
                JiaoTouClip.speed = 0f;
            }
        }

        // The sealed flag is cleared every frame, so other code's draw checks never find this
        // container sealed. The meshes are then redrawn and overflow is handled.
        labObj.chemContainer.isMiFeng = false;
        this.labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        this.labObj.labRongQi.DealYiChu(labObj);

        //质量
        labObj.mass = 0.01f;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy lk in labObj.linkedBys)
        {
            LabObject linkByLO = Lab3D.FindLabObjectByGuid(lk.linkByGuid);
            if (Lab3D.mouseState == 1 && linkByLO.gmeObj.layer == UnityEngine.LayerMask.NameToLayer("WuE"))
                continue;
            labObj.mass += linkByLO.mass;
        }

        // While this object is on layer WuE with the mouse state at 1, its rigidbody is put to
        // sleep with gravity off and zero velocity. Otherwise the stored physics flags are
        // restored and only the vertical velocity is kept.
        if (gmeObjMain.layer == UnityEngine.LayerMask.NameToLayer("WuE") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
        }

        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == UnityEngine.LayerMask.NameToLayer("WuE"))
        {
            meshRenderJiaoTou.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            meshRenderJiaoTou.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Order matters: the link properties are refreshed, linked objects are updated, this
        // transform follows its links, position and velocity are fixed, then the properties are
        // refreshed again so they hold the corrected position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();//更新此物体联接到其他物体的质量点状态
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(this.labObj);//固定位置
        Lab3D.FixVelocity(this.labObj);//固定速度
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        
    }

    /// <summary>
    /// Copies this object's world position into every link property, so objects linked to it read
    /// its current position.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()//联接到别的物体的质量点
    {
        //更新联接到别的物体的质量点状态
        foreach (Lab3D.LinkToProperty ltp in this.labObj.linkToPropertys)
        {
            ltp.position = this.labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Does nothing while this object is on layer WuE with the mouse state at 1. A non-background
    /// link moves the object to the linking property's position plus the relative offset. A
    /// background link copies only z from the linked object, and only when this object is on layer
    /// WuE or has exactly one link. Later links override earlier ones.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (this.gmeObjMain.layer == UnityEngine.LayerMask.NameToLayer("WuE") && Lab3D.mouseState == 1)
            return;
        foreach (Lab3D.LinkedTo lked in this.labObj.linkedTos)
        {
            if (lked.linkType != "背景")
            {
                this.labObj.gmeObj.transform.position = lked.linkByProperty.position + lked.relativePosition;
                continue;
            }
            if (this.labObj.gmeObj.layer != UnityEngine.LayerMask.NameToLayer("WuE") && this.labObj.linkedTos.Count != 1)
                continue;
            if (Lab3D.FindLabObjectByGuid(lked.guid) != null)
            {
                GameObject linkByGmeObj = Lab3D.FindLabObjectByGuid(lked.guid).gmeObj;
                this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkByGmeObj.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Marks the press time and starts repeated dripping.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnPointDown()
    {
        startTime = Time.time;
        _InDianDi = true;
        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// The release ends repeating and releases one last drop. If the animation was running with a
    /// positive dir, it jumps to its end with dir set to -2. At normalized time 0.05 or less, it is
    /// reset to its first frame and frozen.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnPointUp()
    {
        _InDianDi = false;
        OnDianDi();
        if (JiaoTouClip != null && JiaoTouClip.speed != 0f)
        {
            if (JiaoTouClip.GetFloat("dir") > 0f)
            {
                JiaoTouClip.Play("取液", 0, 1f);
                JiaoTouClip.SetFloat("dir", -2f);
            }
            AnimatorStateInfo aStateInfo = JiaoTouClip.GetCurrentAnimatorStateInfo(0);
            if (aStateInfo.normalizedTime <= 0.05f)
            {
                JiaoTouClip.Play("取液", 0, 0f);
                JiaoTouClip.SetFloat("dir", 1f);
                JiaoTouClip.speed = 0f;
            }
        }
    }

    /// <summary>
    /// Skipped while a dialog is open. It casts a ray 0.5 down from the last selected object onto
    /// the two layers and resolves the hit to a root container record; with no hit or no record it
    /// returns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void OnDianDi()
    {
        if (Lab3D.isShowingDialog)
            return;
        Lab3D.isMouseCtrlButton = true;
        LabObjectChem labObjOut = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (labObjOut == null)
            return;
        Vector3 position0 = labObjOut.gmeObj.transform.position;
        Ray ray = new Ray(position0, Vector3.down);
        int layerMask = 1 << UnityEngine.LayerMask.NameToLayer("DiMian_YeMian");
        int layerMask1 = 1 << UnityEngine.LayerMask.NameToLayer("DiNo_WuE_QuYu");
        layerMask |= layerMask1;
        RaycastHit raycastHit;
        if (!Physics.Raycast(ray, out raycastHit, 0.5f, layerMask))
            return;
        GameObject gmeC = Lab3D.GetRootGameObjectFormChild(raycastHit.transform.gameObject, 1);
        LabObjectChem labObjIn = Lab3D.FindLabObjectByGameObject(gmeC) as LabObjectChem;
        if (labObjIn == null)
            return;
        Vector3 bottomPosition = gmeC.transform.TransformPoint(0f, labObjIn.labRongQi.yBottomQD, 0f);
        float yBottom = bottomPosition.y;
        // Remembers the hit container so that Update can clear the hint once the ray hits a
        // different container.
        GmeTmpYiqi = gmeC;
        float waterIn = 0f;
        // Container, if any, whose profile encloses the source object's position.
        LabObjectChem labObjUnder = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObjOut, position0, out waterIn);
        GameObject gmeLiquid = null;
        if (labObjUnder != null)
        {
            gmeLiquid = Lab3D.GetChildGameObjectByName(labObjUnder.gmeObj, "DiMian_YeMian");
        }

        // A drop is released when the source is not inside any container, when it is inside
        // another container whose surface child is active, or in the named scene when the source
        // name starts with ShiJiPing_S.
        if (labObjUnder == null || (labObjUnder != labObjIn && gmeLiquid.activeSelf)
            || (Lab3D.currentSceneName == "ҙуС§ИҜС§КФСй" && labObjOut.name.StartsWith("ShiJiPing_S")))
        {
            // The drop is refused when the target has isQingDao or isDaoZhi set, when a
            // BoLiZuoChudai target has an absolute intDates[0] above 2, or when the source holds
            // 0.01 liquid or less.
            if (labObjIn.labRongQi.isQingDao)
                return;
            if (labObjIn.labRongQi.isDaoZhi)
                return;
            if (labObjIn.name.StartsWith("BoLiZuoChudai") && Mathf.Abs(labObjIn.intDates[0]) > 2f)
                return;
            if (!(labObjOut.chemContainer.all_yeti_tiji > 0.01f))
                return;

            // Spawns a drop tinted with the source liquid colour at alpha 0.5. It starts at the
            // source position and ends at the hit x and z, at the height of the target's cut
            // plane.
            GameObject break1 = Instantiate(Resources.Load("Hierarchy/RongQi/DiMian_YeMian_S"), position0, Quaternion.identity) as GameObject;
            break1.GetComponent<MeshRenderer>().material.color = new Color(labObjOut.labRongQi.liquidColor.r, labObjOut.labRongQi.liquidColor.g, labObjOut.labRongQi.liquidColor.b, 0.5f);
            _ShuiDi_S shuiDiS = break1.GetComponent<_ShuiDi_S>();
            shuiDiS.startPosition = position0;
            shuiDiS.endPosition = new Vector3(raycastHit.point.x, labObjIn.gmeObj.transform.TransformPoint(labObjIn.labRongQi.cutPlanePosition).y, raycastHit.point.z);
            shuiDiS.from = labObjOut;
            shuiDiS.to = labObjIn;
            // For LuoTiSiTong1 the end height grows with the horizontal distance d, where d = |dx|
            // - 0.002 and localHeight = 0.083 + d / 0.0413 * 0.063. For example dx 0.0433 gives d
            // 0.0413 and a height of 0.146. Within 0.002 of the centre the cut plane height is
            // used.
            if (gmeC.name.StartsWith("LuoTiSiTong1"))
            {
                float fJuLi = Mathf.Abs(position0.x - gmeC.transform.position.x) - 0.002f;
                if (fJuLi > 0f)
                {
                    float localHeight = 0.083f + fJuLi / 0.0413f * 0.063f;
                    shuiDiS.endPosition = new Vector3(raycastHit.point.x, labObjIn.gmeObj.transform.TransformPoint(new Vector3(labObjIn.labRongQi.cutPlanePosition.x, localHeight, labObjIn.labRongQi.cutPlanePosition.z)).y, raycastHit.point.z);
                }
                else
                {
                    shuiDiS.endPosition = new Vector3(raycastHit.point.x, labObjIn.gmeObj.transform.TransformPoint(labObjIn.labRongQi.cutPlanePosition).y, raycastHit.point.z);
                }
            }
            else if (gmeC.name.StartsWith("ShaoBei") && Lab3D.currentSceneName == "БҜТФПӯјмСй")
            {
                // For ShaoBei in the named scene the drop ends exactly at the ray hit point.
                shuiDiS.endPosition = raycastHit.point;
            }

            // A released drop clears any hint that is still active.
            if (Tishi != null && time_TiShi > 0f)
            {
                Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
                time_TiShi = 0f;
            }
            return;
        }

        // Otherwise a hint is shown for shiJian seconds, and the name of the collider's own
        // transform, not the root, picks follow-up handling.
        time_TiShi = shiJian;
        Tishi.GetComponent<_Message_S>().ShowMessage("ЛЙ¶ЬёЯУЪТә ГжЈЎ", 0);
        string name = raycastHit.transform.name;
        // Names starting dropLiquid_QD4 or dropLiquid_QD3 clear the hint again and still spawn a
        // drop when the source holds more than 0.01 liquid.
        if (name.Length > 14 && (name.Substring(0, 14) == "dropLiquid_QD4" || name.Substring(0, 14) == "dropLiquid_QD3"))
        {
            if (Tishi != null && time_TiShi > 0f)
            {
                Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
                time_TiShi = 0f;
            }
            if (labObjOut.chemContainer.all_yeti_tiji > 0.01f)
            {
                GameObject break2 = Instantiate(Resources.Load("Hierarchy/RongQi/DiMian_YeMian_S"), position0, Quaternion.identity) as GameObject;
                break2.GetComponent<MeshRenderer>().material.color = new Color(labObjOut.labRongQi.liquidColor.r, labObjOut.labRongQi.liquidColor.g, labObjOut.labRongQi.liquidColor.b, 0.5f);
                _ShuiDi_S shuiDiS = break2.GetComponent<_ShuiDi_S>();
                shuiDiS.startPosition = position0;
                shuiDiS.endPosition = new Vector3(raycastHit.point.x, labObjIn.gmeObj.transform.TransformPoint(labObjIn.labRongQi.cutPlanePosition).y, raycastHit.point.z);
                shuiDiS.from = labObjOut;
                shuiDiS.to = labObjIn;
            }
        }
        // A dropLiquid_D prefix replaces the hint with its own message and restarts the hint time.
        if (name.Length > 12 && name.Substring(0, 12) == "dropLiquid_D")
        {
            time_TiShi = shiJian;
            Tishi.GetComponent<_Message_S>().ShowMessage("өО¶Ё№Ь»·¸П»·ҹӨЧч·Я", 0);
        }
        if (name.Length > 9 && name.Substring(0, 9) == "BoLiYouChuDai")
        {
            time_TiShi = shiJian;
            Tishi.GetComponent<_Message_S>().ShowMessage("ёГТә ГжµШ·ЕЗшУтҝХЖшПаН¬", 0);
        }
        // A dropApp prefix replaces the hint with its own message and restarts the hint time.
        if (name.Length > 7)
        {
            string namePrefix = name.Substring(0, 7);
            if (namePrefix == "dropApp")
            {
                time_TiShi = shiJian;
                Tishi.GetComponent<_Message_S>().ShowMessage("µОФЪФв·ЕЗшУтҝХЖшЧоЧоОР±ң", 0);
            }
            else if (namePrefix == "BoLiZuoChudai")
            {
                time_TiShi = shiJian;
                Tishi.GetComponent<_Message_S>().ShowMessage("ТәГжЙПЛШЙХөП« Ө·Ф", 0);
            }
        }
    }
}
