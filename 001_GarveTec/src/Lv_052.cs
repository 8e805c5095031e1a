/*
 * Registers this lab tool with Lab3D as a LabObject in Awake, restores its saved transform and
 * physics flags in Start, and then each frame switches between two modes. The first mode applies
 * when the object is on the "Glass" layer while Lab3D.mouseState is 1: it is held at a fixed tilt,
 * with a trigger collider, no gravity, zero velocity and a raised floor. Otherwise it stands
 * upright with a solid collider and gravity, and only its vertical velocity is kept. Update then
 * rebuilds its mass from its Rigidbody plus linked-by objects, pushes mass onto those objects at
 * most once per frame, and refreshes link positions. It then snaps itself to linked targets and
 * lets Lab3D clamp position and velocity.
 */
using UnityEngine;

public class Lv_052 : MonoBehaviour
{
    //对象显示名称前缀
    private const string ObjName = "Lv_052";
    //类实体、属性
    private LabObject labObj;
    public Material MatBody;
    public GameObject gmeBodyCube;
    /// <summary>
    /// Its Rigidbody mass is added on top of this tool's mass for Glass-layer linked-by objects in
    /// UpdateLinkByPropertys; if it is null, only this tool's mass is pushed.
    /// </summary>
    public GameObject gmeScratch;
    private GameObject gmeNieZi;
    private GameObject gmeCarvePoint;
    //
    private GameObject tmpScratch;
    //本帧是否已累加过联动对象质量
    private int massPushedFrame = -1;
    //
    void Awake()
    {
        //对象重命名
        this.gameObject.name = ObjName + Lab3D.ObjNameNO++;
        //
        labObj = new LabObject();
        //
        labObj.gmeObj = this.gameObject;
        // The name uses ObjNameNO before the increment and showName subtracts one afterwards, so
        // both carry the same number: with a counter of 5, both become "Lv_0525" and the counter
        // ends at 6.
        labObj.name = this.gameObject.name;
        labObj.showName = ObjName + (Lab3D.ObjNameNO - 1);
        // Awake needs a Rigidbody on this object; GetComponent returning null here would throw.
        labObj.mass = this.gameObject.GetComponent<Rigidbody>().mass;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;
        //地面的最大与最小位置Desktop
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
                                                   Lab3D.labScene.desktopMin.y,
                                                   Lab3D.labScene.desktopMin.z);
        // The upper Y limit sits 3 units above the desktop maximum.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x,
                                                   Lab3D.labScene.desktopMax.y + 3,//可放到网上
                                                   Lab3D.labScene.desktopMax.z);
        //
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);//约束机械手进来的时候欧拉角
        labObj.limitMaxEulerAngles = new Vector3(45, 90, 90);
        //
        labObj.limitPXType = 2;
        labObj.limitEXType = 2;
        labObj.limitPYType = 2;
        labObj.limitEYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEZType = 2;
        //
        Lab3D.AddTCBoxA(labObj, ObjName);
        //
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "剥离";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        //
        labObj.isMenuEnable = false;
        //添加到labObjs列表中
        Lab3D.labObjs.Add(labObj);
        //
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.position0 = this.transform.position;
        labObj.scale0 = this.transform.localScale;
        //
        labObj.parentName = string.Empty;
    }
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate makes the saved Euler angles absolute rather than
        // added to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        //
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        //
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);//
        //更新联动属性
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        //
        gmeNieZi = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "NieZi");
    }
    void Update()
    {
        //如果工具在玻璃托盘上并且拿在机械臂上时：固定欧拉角、抬高最低位置、停止刚体运动
        if (this.gameObject.layer == LayerMask.NameToLayer("Glass") && 1 == Lab3D.mouseState)
        {
            // This is the same tilt as limitMaxEulerAngles set in Awake.
            labObj.gmeObj.transform.rotation = Quaternion.Euler(45, 90, 90);//更新欧拉角
            gmeBodyCube.GetComponent<Collider>().isTrigger = true;
            // The floor is raised by 0.0742 above the desktop while the tool is held over the
            // tray.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
                                                      Lab3D.labScene.desktopMin.y + 0.0742f,
                                                     Lab3D.labScene.desktopMin.z);
            //
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;//
                // The body is put to sleep and its velocity is zeroed, so no leftover motion
                // carries over while it is held.
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            //其他情况：恢复欧拉角与最低位置，只保留竖直方向速度
            labObj.gmeObj.transform.rotation = Quaternion.Euler(0, 0, 0);//更新欧拉角
            gmeBodyCube.GetComponent<Collider>().isTrigger = false;//作为第三方物体进行碰撞
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
                                                      Lab3D.labScene.desktopMin.y,
                                                     Lab3D.labScene.desktopMin.z);
            //
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Horizontal velocity is dropped but vertical velocity is kept, so the tool can
                // still fall under restored gravity.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,
                                                        labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,
                                                        0);
            }
        }
        //重新计算质量
        labObj.mass = 0f;
        Rigidbody tmpBody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (tmpBody != null)
        {
            labObj.mass = tmpBody.mass;
        }
        //累加关联在其上的对象质量
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject l = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (l == null)
            {
                continue;
            }
            // While dragging, linked objects on the Glass layer are left out of this tool's mass.
            if (1 == Lab3D.mouseState && l.gmeObj.layer == LayerMask.NameToLayer("Glass"))
            {
                continue;
            }
            labObj.mass += l.mass;
        }
        /***Lab3D的联动与刷新属性****/
        //更新联动属性
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        //更新联动对象
        Lab3D.UpdateLinkTos(labObj);
        //关联处理
        UpdateTransFormForLink();
        //固定位置
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);//
        //更新联动属性
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    //更新联动属性
    public void UpdateLinkByPropertys()
    {
        // Link output positions are brought up to date before linked objects are handled.
        UpdateLinkToPropertys();
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            //通过键值从labObjs对象里寻找对象
            LabObject l = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (l != null)
            {
                if (1 == Lab3D.mouseState && massPushedFrame != Time.frameCount)
                {
                    if (gmeScratch != null && l.gmeObj.layer == LayerMask.NameToLayer("Glass"))
                    {
                        //至少能够有一个工具在托盘上面
                        l.mass += (labObj.mass + gmeScratch.GetComponent<Rigidbody>().mass);
                    }
                    else
                    {
                        l.mass += labObj.mass;
                    }
                }
            }
        }
        // The frame is recorded even when mouseState is not 1, so later calls in the same frame
        // push nothing.
        massPushedFrame = Time.frameCount;
        // Unlike Update, this choice depends only on the layer. A Glass-layer tool that is not
        // being dragged therefore ends the call with the raised floor.
        if (this.gameObject.layer != LayerMask.NameToLayer("Glass"))
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
                                                      Lab3D.labScene.desktopMin.y,
                                                     Lab3D.labScene.desktopMin.z);
        }
        else
        {
            ////如果在玻璃托盘上面的，则恢复offset的位置
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
                                                      Lab3D.labScene.desktopMin.y+0.0742f,
                                                     Lab3D.labScene.desktopMin.z);
        }

    }
    //更新联动输出,仅仅刷新它的位置属性
    public void UpdateLinkToPropertys()
    {
        // Only position is copied into each output property.
        for (int i = 0; i < labObj.linkToPropertys.Count; i++)
        {
            labObj.linkToPropertys[i].position = labObj.gmeObj.transform.position;
        }
    }
    //更新关联对象的位置关系
    public void UpdateTransFormForLink()
    {
        //在玻璃托盘上并且拿在机械臂上时不处理
        if (this.gameObject.layer == LayerMask.NameToLayer("Glass") && 1 == Lab3D.mouseState)
        {
            return;
        }
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            // A non-bind link places the tool at the source position plus the stored offset and
            // makes it kinematic, so physics does not move it afterwards.
            if (labObj.linkedTos[i].linkType != "bind")
            {
                labObj.gmeObj.transform.position =
                labObj.linkedTos[i].linkByProperty.position + labObj.linkedTos[i].relativePosition;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                continue;
            }
            // Bind links act only on the Glass layer or when this is the only link. Only Z is
            // copied from the target, while X and Y stay free.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Glass") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) != null)
                {
                    GameObject c = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).gmeObj;
                    //锁定坐标
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                                    labObj.gmeObj.transform.position.y,
                                                                    c.transform.position.z);
                }
            }
        }
    }
}
