/*
 * Registers a test-paper object with the shared Lab3D scene, keeps it placed relative to linked
 * objects, and fades its top colour band while it touches certain triggers. Awake builds a
 * LabObjectChem with the paper's limits and starting transform, caches the band materials, and
 * adds the record to Lab3D.labObjs. Start reapplies that transform and runs one Update pass. Each
 * Update sets the Rigidbody according to the drag state, then publishes the paper's position,
 * applies linkedTos and calls Lab3D.FixPosition and FixVelocity. OnTriggerStay lowers tillingY
 * only while canChangeColor is true, which nothing in this class sets.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// 试纸：接触溶液时，表层色带随时间变化
/// </summary>
public class KITestPaper_065 : MonoBehaviour {
    /// <summary>
    /// The one record for this paper, created in Awake, added to Lab3D.labObjs and read by every
    /// later method, so Awake must run before any of them.
    /// </summary>
    private LabObjectChem labObj = null;

    /// <summary>
    /// 试纸表层色带，正面
    /// </summary>
    public GameObject gmeSurfaceTop;
    /// <summary>
    /// 试纸表层色带，背面
    /// </summary>
    public GameObject gmeSurfaceBottom;

    public GameObject gmeTestPaper;

    /// <summary>
    /// Gates the colour changes in OnTriggerStay; while it is false, touching pH_10 or pH_03
    /// changes nothing.
    /// </summary>
    [HideInInspector]
    public bool canChangeColor = false;

    //===========================================
    // private
    // variable:
    private Material dotMaterialTop;
    private Material dotMaterialBottom;
    private float oldMouseX;
    private float oldMouseY;
    //===========================================
    private float tillingY = 0;

    void Awake() {
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.prefabName = string.Empty;
        //----------
        this.gameObject.name = "KITestPaper" + (Lab3D.ObjNameNO++).ToString();
        labObj.showName = "试纸" + (Lab3D.ObjNameNO - 1);
        //----------
        labObj.name = this.gameObject.name;
        //----------
        //各个参数默认
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        // The position limits are inset by 0.005 on x and z from the desktop bounds, while y uses
        // the desktop values unchanged.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitEXType  = 0;
        labObj.limitEYType	= 1;
        labObj.limitEZType  = 0;
        labObj.limitPXType  = 2;
        labObj.limitPYType  = 2;
        labObj.limitPZType  = 2;
        labObj.limitVXType  = 1;
        labObj.limitVYType  = 1;
        labObj.limitVZType  = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitMinEulerAngles = new Vector3(90f, 0, 0);
        //----------
        labObj.parentName = string.Empty;
        //设定状态
        labObj.isRigidbody = false;
        //----------
        //能否投影
        labObj.isCastShadows = true;
        //更新开始位置
        labObj.position0 = this.transform.position;
        // The starting transform captured here is reapplied in Start.
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        //获取材质球信息
        dotMaterialTop = gmeSurfaceTop.GetComponent<MeshRenderer>().material;
        dotMaterialBottom = gmeSurfaceBottom.GetComponent<MeshRenderer>().material;
        Lab3D.AddTCBoxA(labObj, "KITestPaper");
        //加入
        Lab3D.labObjs.Add(labObj);
    }
    
    void Start() {
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Rotation is rebuilt from identity, so eulerAngles0 is applied once rather than added to
        // the rotation the object already had.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        //----------
        if (labObj.isRigidbody) {
            // Awake sets isRigidbody to false, so this branch runs only if something changes that
            // flag between Awake and Start.
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update directly runs one full pass of Rigidbody and link handling before the
        // first frame's own Update.
        Update();
    }
    //===================================================
    void Update() {
        // After the paper first reaches the PShadowReceive layer, limitEXType becomes 1 and the
        // minimum y is raised 0.02 above the desktop, so this branch is not taken again while
        // limitEXType stays 1.
        if (labObj.limitEXType == 0 && this.gameObject.layer == LayerMask.NameToLayer("PShadowReceive")) {
            //物体有新的固定位置
            labObj.limitEXType = 1;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f,
                                              Lab3D.labScene.desktopMin.y + 0.02f,
                                              Lab3D.labScene.desktopMin.z + 0.005f);
        }
        //----------
        if (this.gameObject.layer == LayerMask.NameToLayer("PShadowReceive") && Lab3D.mouseState == 1) {
            //先让它脱离其它规则的限制
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                // On PShadowReceive with mouseState 1, gravity is switched off and velocity
                // zeroed, so the Rigidbody adds no motion of its own in that state.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            //设置刚体状态
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            // Outside that state the stored physics flags are restored and the body is woken; the
            // next line clears horizontal velocity and keeps only the vertical part.
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            //修正速度
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }
        //*进行链接与被链接*
        UpdateLinkByPropertys();
        // The order matters: properties are published, Lab3D.UpdateLinkTos runs, linked positions
        // are applied, FixPosition and FixVelocity run, and the properties are published again so
        // linked objects read the position after those fixes.
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        //***更新到链接属性***
        UpdateLinkToPropertys();
    }
    //===================================================
    /// <summary>
    /// 之前属性更新链接的
    /// </summary>
    public void UpdateLinkByPropertys() {
    }
    /// <summary>
    /// 被链接
    /// </summary>
    public void UpdateLinkToPropertys() {
        //*更新被链接*
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
            //赋值对方可识别的信息
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// 更新连接者的信息
    /// </summary>
    public void UpdateTransFormForLink() {
        // Skipped in the same drag state in which Update holds the Rigidbody still, so links do
        // not move the paper then.
        if (this.gameObject.layer == LayerMask.NameToLayer("PShadowReceive") && Lab3D.mouseState == 1) {
            //否则和其它链接关系乱掉
            return;
        }
        //*更新links*
        foreach (Lab3D.LinkedTo link in labObj.linkedTos) {
            //------
            if (link.linkType == "Minor") {
                //和一条链接关系时
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("PShadowReceive") || labObj.linkedTos.Count == 1) {
                    //参考物体
                    GameObject gmeRef = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
                    //试纸
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeRef.transform.position.z);
                }
            } else {
                // A non-Minor link makes the paper kinematic when it has a Rigidbody.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // For any non-Minor link the paper follows the linking object: its published
                // position (0.1, 0.8, 0.2) plus a relativePosition of (0, 0.05, 0) puts the paper
                // at (0.1, 0.85, 0.2). A Minor link copies only the reference object's z.
                labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
            }
            //------
        }
    }

    
    //===================================================
    //试纸上端色条（采样后一点点消失）
    private void OnTriggerStay(Collider other) {
        //---
        if (other.name == "pH_10") {
            if (canChangeColor) {
                //初始位置-(Time.deltaTime/scale)
                if (tillingY > -3f) {
                    // tillingY drops by deltaTime/15 for each frame of contact, so going from 0 to
                    // -3 takes about 45 seconds of contact, and the texture's y scale follows it.
                    tillingY -= Time.deltaTime / 15;
                    dotMaterialTop.SetTextureScale("_MainTex", new Vector2(0, tillingY));
                }
                else {
                    Vector3 scale = gmeSurfaceTop.transform.localScale;
                    if (scale.z > 0) {
                        // Once tillingY is at or below -3, the band's z scale shrinks by 5 per
                        // second of contact.
                        gmeSurfaceTop.transform.localScale -= new Vector3(0, 0, 5) * Time.deltaTime;
                    }
                    else{
                        // When z is no longer positive, the scale becomes (20, 0, 0), which leaves
                        // y and z at zero.
                        gmeSurfaceTop.transform.localScale = new Vector3(20,0,0);
                    }
                }
            }
        }
        //---
        if (other.name == "pH_03") {
            //初始位置-(Time.deltaTime/scale)
            if (canChangeColor && tillingY > -0.8f) {
                // pH_03 lowers tillingY more slowly, by deltaTime/10, and stops at -0.8, which
                // takes about 8 seconds from 0. Because tillingY is shared with pH_10, contact
                // with one trigger changes where the other starts.
                tillingY -= Time.deltaTime / 10;
                dotMaterialTop.SetTextureScale("_MainTex", new Vector2(0, tillingY));
            }
        }
    }
}
