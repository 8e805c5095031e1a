/*
 * Registers this GameObject with Lab3D as a lab object in Awake. It records the starting
 * transform, desktop-relative position bounds and a one-entry settings menu, then adds the object
 * to Lab3D.labObjs. Start restores that transform and applies any Rigidbody flags. Each frame,
 * Update does the following: adjusts the lower Y bound from isHaveLvBo, tweens the object onto a
 * nearby "chm_zenvano_014_Guo", and switches Rigidbody settings depending on the IgnoreRaycast
 * layer and Lab3D.mouseState. It then runs the link and clamping steps in a fixed order.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_013_GanGuoQian_S : MonoBehaviour
{
    /// <summary>
    /// Shared record created in Awake and read by Start, Update and the link methods, so Awake must
    /// run before any of them.
    /// </summary>
    private LabObject labObj;
    /// <summary>
    /// Public flag; when true, Update raises the minimum Y bound by 0.1 and enables the snap onto
    /// the nearby object.
    /// </summary>
    [HideInInspector]
    public bool isHaveLvBo = false;

    // Use this for initialization
    void Awake()
    {
        //名字
        this.gameObject.name = "物体" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = gameObject;
        labObj.name = this.gameObject.name;
        // The counter was already incremented above, so subtracting 1 gives the same number as the
        // name: if ObjNameNO was 5, the name is "物体5", the counter becomes 6 and showName is again
        // "物体5".
        labObj.showName = "物体" + (Lab3D.ObjNameNO - 1);
        //父物体名称
        labObj.parentName = "";
        //预制体名称
        labObj.prefabName = "chm_zenvano_013_GanGuoQian";

        /* 以下为编辑器自动加入代码块 */
        //重置位置: 用坐标
        labObj.position0 = this.transform.position;
        //重置角度: 用欧拉表示
        labObj.eulerAngles0 = this.transform.eulerAngles;

        //缩放
        labObj.scale0 = this.transform.localScale;

        //是否投影
        labObj.isCastShadows = true;

        //刚体状态，是否布娃娃物体
        labObj.isRigidbody = false;
           
        //是否有重力
        labObj.isUseGravity = false;
        //是否约束
        labObj.isKinematic = false;

        //坐标越界处理
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
        labObj.limitPZType = 2;
		
        //用偏移坐标限制
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f,
                                            Lab3D.labScene.desktopMin.y,
                                            Lab3D.labScene.desktopMin.z + 0.04f);
        // The bounds are inset 0.08 on x and 0.04 on z from each desktop edge; a desktop spanning
        // x from -1 to 1 allows x from -0.92 to 0.92.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f,
                                            Lab3D.labScene.desktopMax.y,
                                            Lab3D.labScene.desktopMax.z - 0.04f);

        //角度越界处理
		labObj.limitEXType = 1;labObj.limitEYType = 0;
		labObj.limitEZType = 0;
        
        //用偏移角度限制
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		//速度越界处理
		labObj.limitVXType = 1;labObj.limitVYType = 1;
		labObj.limitVZType = 1;

        labObj.limitMinVelocity = Vector3.zero;

        //添加自定义表格
        Lab3D.AddTCBoxA(labObj, "物体行为设定");

        //是否是可拖动物体
        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        //菜单UI栏
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount must match the length of both arrays created below.
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu[0] = "设置";
        labObj.labMenu.iMenuState[0] = -1;

        //对话框
        labObj.settingDialogName = "";
        /* 编辑器添加结束 */

        Lab3D.labObjs.Add(labObj);
      
    }

    // Use this for initialization
    void Start()
    {
        this.gameObject.transform.position = labObj.position0;
        // Rotate is relative, so the rotation is reset first; otherwise eulerAngles0 would be
        // added to the prefab's existing rotation.
        this.gameObject.transform.rotation = Quaternion.identity;//新加的代码，为文件存储的旋转设计的
        this.gameObject.transform.Rotate(labObj.eulerAngles0);
        this.gameObject.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            // These GetComponent calls assume a Rigidbody exists whenever isRigidbody is true.
            this.gameObject.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            this.gameObject.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update directly applies the per-frame rules once before the first frame is
        // drawn.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        if (labObj.limitEYType == 0
            && this.gameObject.layer == LayerMask.NameToLayer("IgnoreRaycast")
            && Lab3D.mouseState == 1)
        {
            // This runs only on the first frame the condition holds, because limitEYType no longer
            // equals 0 afterwards; local rotation is zeroed at that moment.
            labObj.limitEYType = 1;
            this.gameObject.transform.localEulerAngles = Vector3.zero;
        }

        if (isHaveLvBo)
        {
            //如果在滤波器上
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f,
                                                Lab3D.labScene.desktopMin.y+0.1f,
                                                Lab3D.labScene.desktopMin.z + 0.04f);
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f,
                                                Lab3D.labScene.desktopMin.y ,
                                                Lab3D.labScene.desktopMin.z + 0.04f);
        }

        // ShowLine.IsResUse is set true while this object is being tweened and is ShowLine.UseObj;
        // nothing in this class sets it back to false.
        if (DOTween.IsTweening(this.transform) && ShowLine.UseObj == this.gameObject)
        {
            ShowLine.IsResUse = true;
        }

        if (isHaveLvBo
            && this.gameObject.layer == LayerMask.NameToLayer("IgnoreRaycast")
            && Lab3D.mouseState == 0)
        {
            // The snap runs only after release (mouseState 0) with a filter attached, and only
            // onto an object named exactly "chm_zenvano_014_Guo" within 0.15 units of this object's
            // position.
            Collider[] cols = Physics.OverlapSphere(this.transform.position, 0.15f);
            foreach (Collider col in cols)
            {
                if (col.name != "chm_zenvano_014_Guo") continue;
                // Skipping while a tween is active prevents a new DOMove from being started on top
                // of one already running.
                if (DOTween.IsTweening(this.transform)) continue;
                // The target is offset 0.02 in -x and 0.12 up, reached over 0.5 s; an object at
                // (1, 0.8, 0) gives (0.98, 0.92, 0).
                this.gameObject.transform.DOMove(col.transform.position +new Vector3(-0.02f,0.12f,0), 0.5f);
            }
        }

        // In this state gravity is off and velocity is zeroed. Otherwise the flags are restored
        // from labObj and only the vertical velocity is kept, which removes horizontal drift.
        if (this.gameObject.layer == LayerMask.NameToLayer("IgnoreRaycast") && Lab3D.mouseState == 1)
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

        // Link positions are refreshed, links are applied, then the position and velocity are
        // clamped. The final refresh makes the link positions reflect the clamped position.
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

    }
    /// <summary>
    /// Copies this object's world position into each entry of linkToPropertys for the objects
    /// linked to it.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;

        }

    }
    public void UpdateTransFormForLink()
    {
        // Links are not applied in the IgnoreRaycast state with mouseState 1.
        if (this.gameObject.layer == LayerMask.NameToLayer("IgnoreRaycast") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link other than BandTransformScale moves this object to the linked position and
            // makes it kinematic when it has a Rigidbody.
            if (linkedTo.linkType != "BandTransformScale")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("IgnoreRaycast") || labObj.linkedTos.Count == 1)
            {
                // For BandTransformScale only z is taken from the linked object found by guid.
                // With the linked object at z = 0.3, this object keeps its x and y and moves to z
                // = 0.3.
                GameObject getLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                               labObj.gmeObj.transform.position.y,         
                                                               getLink.transform.position.z);
            }
        }
    }
}
