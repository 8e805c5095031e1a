/*
 * Sets up a draggable weight object in the lab scene and keeps its physics and link data in step
 * each frame. Awake registers a movement control and a LabObject record with the shared Lab3D
 * lists, including seven attach points taken from its child objects. Start applies the recorded
 * pose and rigidbody flags. On each frame, Update and LateUpdate switch gravity and velocity
 * depending on whether the weight is being dragged on the desktop layer. LateUpdate also ties the
 * weight's z to an "AL"-type object it is linked to, lets non-"AL" links carry it, clamps it and
 * republishes its attach-point positions.
 */
using UnityEngine;

public class _FaMaXiang_S : MonoBehaviour
{
    /// <summary>
    /// Same object as gameObject; Update and UpdateTransFormForLink read its layer to tell whether
    /// a drag on the desktop is in progress.
    /// </summary>
    private GameObject gmeObjMain;
    //中心对照被链接者
    private GameObject linkByCenter;
    /// <summary>
    /// Child markers whose world positions UpdateLinkByPropertys copies into linkByPropertys
    /// entries 0 to 6 on every refresh.
    /// </summary>
    private GameObject linkByCenter100;
    private GameObject linkByCenter50;
    private GameObject linkByCenter20;
    private GameObject linkByCenter10_1, linkByCenter10_2;
    private GameObject linkByCenter5_1, linkByCenter5_2;

    //编辑组件对照
    private LabObject labObj;

    void Awake()
    {
        // Registers this component's own object directly, so a same-named object elsewhere in the
        // scene is never picked up instead of this one.
        this.gmeObjMain = this.gameObject;

        // Renames this object with a shared running number so each weight gets a distinct
        // name, and labObj.name below copies this numbered name.
        this.gmeObjMain.name = this.name + (Lab3D.ObjNameNO++);

        #region 查检测子对象
        // Each child is matched by name prefix, and the same prefix strings reappear as linkNameSW
        // further down, so renaming a child means changing both places.
        linkByCenter5_1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Fm5-");
        linkByCenter5_2 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Fm5+");
        linkByCenter10_1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Fm10-");
        linkByCenter10_2 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Fm10+");
        linkByCenter20 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Fm20+");
        linkByCenter50 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Fm50+");
        linkByCenter100 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Fm100+");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Fm");
        #endregion

        #region 平移控制
        // Drag control bounds sit 0.05 inside the desktop edges in x and 0.04 in z, so with a
        // desktop x range of 0 to 1 the weight can be dragged from 0.05 to 0.95.
        Lab3D.TranslateControl tranCtrl = new Lab3D.TranslateControl();
        tranCtrl.gameObject = this.gameObject;
        tranCtrl.type = 1;
        tranCtrl.isCheckMinMax = true;
        tranCtrl.min = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        tranCtrl.max = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
        tranCtrl.position = Vector3.zero;
        tranCtrl.rotate = new Vector3(0f, 0f, 0f);
        Lab3D.tranCtrls.Add(tranCtrl);
        #endregion

        #region 编辑组件对照

        // Record that the shared Lab3D helpers FixPosition, FixVelocity and UpdateLinkTos read and
        // adjust for this weight.
        labObj = new LabObject();

        labObj.gmeObj = gmeObjMain;

        labObj.name = gmeObjMain.name;

        labObj.type = "Fm";

        labObj.prefabName = "Fama";

        labObj.parentName = string.Empty;

        #region 本体
        // Pose captured here is what Start writes back onto the transform.
        labObj.scale0 = transform.localScale;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.isCastShadows = true;

        labObj.settingDialogName = string.Empty;
        #endregion

        #region rigidbody
        labObj.isRigidbody = true;
        // Needs a Rigidbody on this object; the mass is read from it, not set here.
        labObj.mass = gmeObjMain.GetComponent<Rigidbody>().mass;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        #endregion

        #region 坐标限制
        labObj.isSeparateXZ = true;
        // These desktop insets are only starting values, because LateUpdate rewrites
        // limitMinPosition every frame with a 0.058 x inset and either a 0.055 z inset or the
        // linked object's z.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        #endregion

        #region 速度限制
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Velocity limits use type 1 for x and z and type 2 for y, with a y floor of -10; outside
        // a drag, Update and LateUpdate also zero x and z velocity.
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);
        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        #endregion

        #region 位置限制
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        #endregion

        #region 属性限制
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        #endregion

        #region 功能菜单
        labObj.isMenuEnable = true;
        #endregion

        #endregion

        #region 联动属性
        // Seven attach points, one per child marker, each accepting at most one link; for Fm100+
        // the range box spans 0.1 in x (-0.025 to 0.075) and 0.075 in z (-0.05 to 0.025).
        Lab3D.LinkByProperty linkByProperty100 = new Lab3D.LinkByProperty();
        linkByProperty100.linkNameSW = "Fm100+";
        linkByProperty100.linkType = "Fm3D_Scene";
        linkByProperty100.rangeMin = new Vector3(-0.025f, -0.015f, -0.05f);

        linkByProperty100.rangeMax = new Vector3(0.075f, 0.07700001f, 0.025f);
        linkByProperty100.maxLinkCount = 1;

        Lab3D.LinkByProperty linkByProperty50 = new Lab3D.LinkByProperty();
        linkByProperty50.linkNameSW = "Fm50+";
        linkByProperty50.linkType = "Fm3D_Scene";
        linkByProperty50.rangeMin = new Vector3(-0.06f, -0.015f, -0.05f);

        linkByProperty50.rangeMax = new Vector3(0.045f, 0.06915f, 0.025f);
        linkByProperty50.maxLinkCount = 1;

        Lab3D.LinkByProperty linkByProperty20 = new Lab3D.LinkByProperty();
        linkByProperty20.linkNameSW = "Fm20+";
        linkByProperty20.linkType = "Fm3D_Scene";
        linkByProperty20.rangeMin = new Vector3(-0.085f, -0.015f, -0.05f);

        linkByProperty20.rangeMax = new Vector3(0.015f, 0.063200004f, 0.025f);
        linkByProperty20.maxLinkCount = 1;

        Lab3D.LinkByProperty linkByProperty10_1 = new Lab3D.LinkByProperty();
        linkByProperty10_1.linkNameSW = "Fm10-";
        linkByProperty10_1.linkType = "Fm3D_Scene";
        linkByProperty10_1.rangeMin = new Vector3(-0.065f, -0.015f, -0.02f);

        linkByProperty10_1.rangeMax = new Vector3(0.04f, 0.058320004f, 0.055f);
        linkByProperty10_1.maxLinkCount = 1;

        Lab3D.LinkByProperty linkByProperty10_2 = new Lab3D.LinkByProperty();
        linkByProperty10_2.linkNameSW = "Fm10+";
        linkByProperty10_2.linkType = "Fm3D_Scene";
        linkByProperty10_2.rangeMin = new Vector3(-0.06f, -0.015f, -0.02f);

        linkByProperty10_2.rangeMax = new Vector3(0.04f, 0.058320004f, 0.055f);
        linkByProperty10_2.maxLinkCount = 1;

        Lab3D.LinkByProperty linkByProperty5_1 = new Lab3D.LinkByProperty();
        linkByProperty5_1.linkNameSW = "Fm5-";
        linkByProperty5_1.linkType = "Fm3D_Scene";
        linkByProperty5_1.rangeMin = new Vector3(-0.025f, -0.015f, -0.02f);

        linkByProperty5_1.rangeMax = new Vector3(0.075f, 0.055080004f, 0.055f);
        linkByProperty5_1.maxLinkCount = 1;

        Lab3D.LinkByProperty linkByProperty5_2 = new Lab3D.LinkByProperty();
        linkByProperty5_2.linkNameSW = "Fm5+";
        linkByProperty5_2.linkType = "Fm3D_Scene";
        linkByProperty5_2.rangeMin = new Vector3(-0.043f, -0.015f, -0.02f);

        linkByProperty5_2.rangeMax = new Vector3(0.06f, 0.055080004f, 0.055f);
        linkByProperty5_2.maxLinkCount = 1;
        #endregion

        // The Add order fixes each entry's index, and UpdateLinkByPropertys writes positions by
        // index 0 to 6 in this same order, so both must change together.
        labObj.linkByPropertys.Add(linkByProperty100);
        labObj.linkByPropertys.Add(linkByProperty50);
        labObj.linkByPropertys.Add(linkByProperty20);
        labObj.linkByPropertys.Add(linkByProperty10_1);
        labObj.linkByPropertys.Add(linkByProperty10_2);
        labObj.linkByPropertys.Add(linkByProperty5_1);
        labObj.linkByPropertys.Add(linkByProperty5_2);

        Lab3D.AddTCBoxA(labObj, "Fm");

        #region 菜单组件
        // One-entry context menu whose single item starts in state 2.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(0f, 0f, 0f);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "~法码~";
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 2;
        #endregion

        // The record is registered only after every field, link point and menu has been filled in.
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // Rotation is reset to identity and then rotated by the captured Euler angles, which
        // reproduces the rotation recorded in Awake.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Rigidbody flags come from the record, which Awake set to gravity on and not kinematic.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamp first, then publish attach-point and link-to positions so linked objects read the
        // settled pose.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }


    void LateUpdate()
    {
        // Sampled once at the start so every branch this frame agrees on whether the weight is
        // being dragged.
        bool isDragOnDesktop = gameObject.layer == LayerMask.NameToLayer("Fm3D_Desktop") && Lab3D.mouseState == 1;

        // While linked to an "AL" object, the minimum z becomes that object's z and the weight is
        // snapped to it; without such a link the limit falls back to the desktop inset with z type
        // 2.
        Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByType(labObj, "AL");
        if (linkedTo == null)
        {
            labObj.limitPZType = 2;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
        }
        else
        {
            labObj.limitPZType = 1;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
        }

        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // During a drag, gravity is off and velocity is zero; otherwise only vertical velocity
            // is kept, so the weight can fall but not slide.
            if (isDragOnDesktop)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }

        // Order matters: attach points are refreshed before UpdateLinkTos evaluates links, links
        // then move the weight, the result is clamped, and positions are republished so others see
        // the clamped pose.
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
    /// Runs before LateUpdate each frame; while dragging on the desktop layer it puts the body to
    /// sleep with no gravity, and otherwise wakes it and keeps only its y velocity.
    /// </summary>
    void Update()
    {
        //法码的情况
        if (gmeObjMain.layer == LayerMask.NameToLayer("Fm3D_Desktop") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                //禁用Rigidbody的重力属性
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                // In this file, this is the only place that clears the kinematic state
                // UpdateTransFormForLink sets when a link carries the weight.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }
    }

    #region update link by propertys
    /// <summary>
    /// Copies each child marker's world position into its matching attach point, relying on all
    /// seven children having been found in Awake and on the list order set there.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter100.transform.position;
        labObj.linkByPropertys[1].position = linkByCenter50.transform.position;
        labObj.linkByPropertys[2].position = linkByCenter20.transform.position;
        labObj.linkByPropertys[3].position = linkByCenter10_1.transform.position;
        labObj.linkByPropertys[4].position = linkByCenter10_2.transform.position;
        labObj.linkByPropertys[5].position = linkByCenter5_1.transform.position;
        labObj.linkByPropertys[6].position = linkByCenter5_2.transform.position;
    }
    #endregion

    #region update link to propertys
    /// <summary>
    /// Every link-to entry takes the weight's own root position.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    #endregion

    #region update trans form for link
    public void UpdateTransFormForLink()
    {
        // Skipped while dragging on the desktop layer, so the user's drag takes precedence over
        // any link.
        if (Lab3D.mouseState == 1 && gmeObjMain.layer == LayerMask.NameToLayer("Fm3D_Desktop")) return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // A non-"AL" link carries the weight: partner point (0.2, 0.1, 0.3) plus offset (0,
            // 0.02, 0) places it at (0.2, 0.12, 0.3), and the body turns kinematic so physics does
            // not pull it away.
            if (linkedTo.linkType != "AL")
            {
                Vector3 _position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.position = _position;
                labObj.gmeObj.transform.position = _position;

                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                continue;
            }

            // For an "AL" link only z is aligned, and only when the weight is on the desktop layer
            // or that link is its sole one.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Fm3D_Desktop") || labObj.linkedTos.Count == 1)
            {
                GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
            }
        }
    }
    #endregion
}
