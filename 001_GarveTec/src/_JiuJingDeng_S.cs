/*
 * Registers its game object with Lab3D as a draggable LabObject, with desktop position limits,
 * link anchors and a two-entry menu, and then runs a per-frame state machine on iDianRanState.
 * Awake builds the LabObject and adds it to Lab3D.labObjs. Start restores the state from
 * intDates[0], builds the inner mesh and reapplies the saved transform. Update tweens gmeHuoChai
 * to a point above the object and starts the gmeFlare_JJD particles when it arrives, then lowers
 * labObj.mass while the state is 2. Each frame ends by writing the state back to intDates[0].
 */
using System.Collections;
using UnityEngine;

public class _JiuJingDeng_S : MonoBehaviour {

    // 对象的游戏物体

    private GameObject gmeObjMain;
    private GameObject linkByCenter;
    public GameObject gmeHuoChai;
    public GameObject gmeFire;
    public GameObject gmeFlare_JJD;

    private MeshFilter innerMeshFilter;

    // 对象的数据
    private Mesh initMesh;
    private float initMeshScale;

    private LabObject labObj;

    // 当前 iDianRanState 状态，动画状态
    public int iDianRanState;  // 0:无动作；1:点燃；2:静置

    private float _addiTween;

    private void Awake() {  // 运行顺序：先 Awake，再 Start
        // In load mode this removes the first child whose name contains "Y4linkTos" from
        // Lab3D.labObjs and destroys it at once. The break means any later matching children are
        // left in place.
        if (Lab3D.isLoading == true) {  // 当是加载模式时走这个分支。
            IEnumerator iEnum = this.transform.GetEnumerator();
            while (iEnum.MoveNext()) {
                Transform transform_Child = (Transform)iEnum.Current;
                if (transform_Child.gameObject.name.IndexOf("Y4linkTos") != -1) {
                    Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(transform_Child.gameObject));
                    UnityEngine.Object.DestroyImmediate(transform_Child.gameObject);
                    break;
                }
            }
        }

        gmeObjMain = base.gameObject;
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "linkByCenter");

        // The flare and gmeHuoChai start hidden. gmeHuoChai is also moved 1e8 units out on every
        // axis, and Update parks it at the same spot whenever it hides it again.
        this.gmeFlare_JJD.SetActive(false);
        this.gmeFlare_JJD.GetComponent<ParticleSystem>().Stop();

        this.gmeHuoChai.SetActive(false);
        this.gmeHuoChai.transform.position = new Vector3(100000000, 100000000, 100000000);

        // ObjNameNO is post-incremented, so each instance gets a unique name: a counter at 5 gives
        // "AV_5" and leaves the counter at 6.
        this.gmeObjMain.name = "AV_" + Lab3D.ObjNameNO++;
        innerMeshFilter = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "Cylinder").GetComponent<MeshFilter>();
        initMeshScale = 1f;

        // 对象的行为
        labObj = new LabObject();
        labObj.gmeObj = this.gmeObjMain;
        labObj.name = this.gmeObjMain.name;
        labObj.parentName = "";

        labObj.prefabName = "fl_JiuJingDeng_S";

        labObj.type = "DragObject3D";

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Only this copy of the mass is lowered while burning in Update; the code here never
        // writes it back to the Rigidbody.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        // 位置与角度的限制
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // X and Z are inset 0.03 from the desktop bounds, and Y may rise up to 3 above desktopMax.
        // For example, a desktopMin.x of -1 gives a limit of -0.97.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y + 3f, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // A single LinkBy anchor at linkByCenter that accepts one link, with ±0.02 tolerance on X
        // and Z and none on Y. UpdateLinkByPropertys only refreshes index 0, so this must stay the
        // first LinkBy entry.
        Lab3D.LinkByProperty lby = new Lab3D.LinkByProperty();
        lby.linkType = "LinkBy:Vector3";
        lby.linkNameSW = "linkByCenter";
        lby.maxLinkCount = 1;
        lby.rangeMin.x = -0.02f;
        lby.rangeMax.x = 0.02f;
        lby.rangeMin.y = 0;
        lby.rangeMax.y = 0;
        lby.rangeMin.z = -0.02f;
        lby.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(lby);

        // Four LinkTo entries are added. Only this first one sets ryRevType and ry, and the last
        // uses "LinkTo:Vector3" as its linkNameSW. Every position set here is overwritten with the
        // object's world position by UpdateLinkToPropertys.
        Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
        ltp.linkType = "LinkTo:Vector3";
        ltp.linkNameSW = "linkByCenter";
        ltp.position = new Vector3(0, 0, 0);
        ltp.yRevType = 1;
        ltp.ryRevType = 1;
        ltp.rangeMin.y = 0;
        ltp.ry = 0.01f;
        labObj.linkToPropertys.Add(ltp);

        ltp = new Lab3D.LinkToProperty();
        ltp.linkType = "LinkTo:Vector3";
        ltp.linkNameSW = "linkByCenter";
        ltp.position = new Vector3(0, 0, 0);
        ltp.yRevType = 1;
        ltp.rangeMin.y = 0;
        labObj.linkToPropertys.Add(ltp);

        ltp = new Lab3D.LinkToProperty();
        ltp.linkType = "LinkTo:Vector3";
        ltp.linkNameSW = "linkByCenter";
        ltp.position = new Vector3(0, 0, 0);
        ltp.yRevType = 1;
        ltp.rangeMin.y = 0;
        labObj.linkToPropertys.Add(ltp);

        ltp = new Lab3D.LinkToProperty();
        ltp.linkType = "LinkTo:Vector3";
        ltp.linkNameSW = "LinkTo:Vector3";
        ltp.position = new Vector3(0, 0, 0);
        ltp.yRevType = 1;
        ltp.rangeMin.y = 0;
        labObj.linkToPropertys.Add(ltp);

        Lab3D.AddTCBoxA(labObj, "linkByCenter");

        // Slot 0 of intDates carries iDianRanState: Start reads it back and Update writes it every
        // frame, so its index must not change.
        labObj.intDates.Add(iDianRanState);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        // Update switches iMenuState[0] between 1 and -1 according to the state, while entry 1
        // stays at 0.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[labObj.labMenu.iCount];
        labObj.labMenu.strMenu[0] = "点燃/不点燃";
        labObj.labMenu.strMenu[1] = "显示点燃区域/隐藏";
        labObj.labMenu.iMenuState = new int[labObj.labMenu.iCount];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 0;

        Lab3D.labObjs.Add(labObj);

        // Fills the link positions before Start and the first Update run.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    private void Start() {
        // Outside load mode, the first child whose name contains "Physics" is moved up to this
        // object's parent and its LabObject gets this object's name as parentName. Only that first
        // match is moved.
        if (Lab3D.isLoading == false) {
            foreach (Transform transform_Child in base.transform) {
                if (transform_Child.gameObject.name.IndexOf("Physics") != -1) {
                    transform_Child.SetParent(base.gameObject.transform.parent);
                    Lab3D.FindLabObjectByGameObject(transform_Child.gameObject).parentName = labObj.name;
                    break;
                }
            }
        }

        iDianRanState = labObj.intDates[0];

        // Builds a 3-row by 2-column table of values scaled by initMeshScale, which is 1 from
        // Awake, and passes it with s = 6 to LabMesh.CreatMesh for the inner "Cylinder" mesh.
        int iRows = 3;
        float s = 6;

        float[,] CL = new float[iRows, 2];
        CL[0, 0] = 0.008f * initMeshScale;
        CL[0, 1] = 0.0265f * initMeshScale;
        CL[1, 0] = 0.012f * initMeshScale;
        CL[1, 1] = 0.0267f * initMeshScale;
        CL[2, 0] = 0.036f * initMeshScale;
        CL[2, 1] = 0.0395f * initMeshScale;

        initMesh = new Mesh();
        initMesh = LabMesh.CreatMesh(iRows, s, CL, true, true, true);
        innerMeshFilter.mesh = initMesh;

        // The rotation is reset to identity before Rotate applies eulerAngles0, so the saved
        // angles are not added on top of the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    private void LateUpdate() { }
    private void Update() {
        // ——————————点燃————————— 
        if (labObj.isDianRaning) {
            // When linked to exactly one object, lighting only checks for a "shezhiA" target to
            // cancel the request. The state 0 and 1 branches never run while such a link exists.
            if (labObj.linkedBys.Count == 1) {
                // 放在这类对象上时不允许点燃
                if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid).gmeObj.name.StartsWith("shezhiA")) {
                    labObj.isDianRaning = false;
                    iDianRanState = 0;
                }
            }
            else if (this.iDianRanState == 0) {
                // 火柴归位后移向灯芯
                gmeHuoChai.transform.localPosition = new Vector3(0.123f, 0.1172f, 0);
                this.gmeHuoChai.SetActive(true);
                iTween.MoveTo(gmeHuoChai, this.transform.position + new Vector3(0.0226f, 0.1172f, 0f), 1);
                iDianRanState = 1;
            }
            else if (this.iDianRanState == 1) {
                // On arrival within 0.001, the request clears and the flare starts. The arrival
                // tween is stopped and the match moves 0.05 further along X, then the state
                // becomes 2.
                if (Vector3.Distance(this.gmeHuoChai.transform.position, this.transform.position + new Vector3(0.0226f, 0.1172f, 0f)) < 0.001f) {
                    // 火柴到达灯芯，点燃
                    labObj.isDianRaning = false;
                    this.gmeFlare_JJD.SetActive(true);
                    this.gmeFlare_JJD.GetComponent<ParticleSystem>().Play();
                    iDianRanState = 2;
                    iTween.Stop(this.gmeHuoChai);
                    iTween.MoveTo(gmeHuoChai, this.transform.position + new Vector3(0.0726f, 0.1172f, 0f), 1);
                }
                else if (Time.time - _addiTween > 1f) {
                    // 防止出现 tween 得完成执行期间，又移动 tween，相互干扰问题。
                    iTween.MoveTo(gmeHuoChai, this.transform.position + new Vector3(0.0226f, 0.1172f, 0f), 1);
                    _addiTween = Time.time;
                }
            }
        }
        // 静置（燃烧中）
        else if (this.iDianRanState == 2) {
            // Once the match's iTween component is gone, meaning its tween has finished, the match
            // is hidden and parked.
            if (this.gmeHuoChai.activeSelf && gmeHuoChai.GetComponent<iTween>() == null) {
                gmeHuoChai.SetActive(false);
                this.gmeHuoChai.transform.position = new Vector3(100000000, 100000000, 100000000);
            }
            if (gmeFlare_JJD.activeSelf == false) {
                this.gmeFlare_JJD.SetActive(true);
                this.gmeFlare_JJD.GetComponent<ParticleSystem>().Play();
            }
            // 燃烧消耗酒精
            if (labObj.mass > 0.1f) {
                labObj.mass -= 0.00003f * Time.deltaTime;
            }
        }
        else if (this.gmeHuoChai.activeSelf && gmeHuoChai.GetComponent<iTween>() == null) {
            gmeHuoChai.SetActive(false);
            this.gmeHuoChai.transform.position = new Vector3(100000000, 100000000, 100000000);
        }

        // A value of -1 marks menu entry 0 while lighting or burning, and 1 marks it otherwise.
        if (iDianRanState == 1 || iDianRanState == 2) {
            this.labObj.labMenu.iMenuState[0] = -1;
        }
        else {
            this.labObj.labMenu.iMenuState[0] = 1;
        }

        // ——————————放到其他物体上————————— 
        if (labObj.linkedBys.Count == 1) {
            if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid).gmeObj.name.StartsWith("shezhiA")) {
                iDianRanState = 0;
                this.gmeFlare_JJD.SetActive(false);
                this.gmeFlare_JJD.GetComponent<ParticleSystem>().Stop();
            }
            this.labObj.isMenuEnable = false;
        }
        else if (labObj.linkedBys.Count == 0) {
            this.labObj.isMenuEnable = true;
        }

        // On layer "TouSH" while mouseState is 1, gravity is switched off, the body sleeps and its
        // velocity is zeroed. Otherwise gravity is restored and the body is woken, keeping only
        // its vertical velocity.
        if (gmeObjMain.layer == LayerMask.NameToLayer("TouSH") && Lab3D.mouseState == 1) {  // 投射中且拖动中
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
            rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
        }

        // The order matters: refresh the link positions, let Lab3D resolve the links, follow them,
        // and clamp. The positions are then refreshed again so other objects read the clamped
        // transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // 一定要存，否则不能实时更新 iDianRanState 的值
        labObj.intDates[0] = iDianRanState;
    }

    // 功能通用代码
    public void UpdateLinkByPropertys() {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }
    public void UpdateLinkToPropertys() {
        // Every LinkTo entry tracks the object's world position, not the linkByCenter child.
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys) {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// 随对象移动进行更新
    /// </summary>
    public void UpdateTransFormForLink() {
        // While the object is being dragged on "TouSH", it is left free and does not follow its
        // links.
        if (gmeObjMain.layer == LayerMask.NameToLayer("TouSH") && Lab3D.mouseState == 1) return;  // 投射中且拖动中

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos) {
            // A "LinkBy:Vector3" link only copies the linked object's Z and keeps X and Y. It
            // applies only on "TouSH" or when there is exactly one link.
            if (lt.linkType == "LinkBy:Vector3") {
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("TouSH") && labObj.linkedTos.Count != 1) continue;

                LabObject labObjChild = Lab3D.FindLabObjectByGuid(lt.guid);
                if (labObjChild == null) continue;
                GameObject gme_YinshanYY = labObjChild.gmeObj;

                // -- 改变位置
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme_YinshanYY.transform.position.z);
            }
            else {
                // Other link types make the body kinematic and pin it to the anchor plus its
                // offset: an anchor at (1, 0.5, 0) with offset (0, 0.1, 0) gives (1, 0.6, 0).
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
            }
        }
    }
}
