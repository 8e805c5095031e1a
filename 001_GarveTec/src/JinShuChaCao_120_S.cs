/*
 * Sets up a lab-scene object that registers itself with Lab3D as a LabObject of type
 * "JinChaTieSuo", with two link points that others attach to and one point by which it attaches to
 * others. Awake builds and registers the record, and Start restores the saved transform and
 * rigidbody flags. Each frame, Update refreshes link positions, lets Lab3D resolve links, moves
 * the object to its partners and clamps position and velocity. While the object is on the "Wall"
 * layer and Lab3D.mouseState is 1, Update and LateUpdate hold the rigidbody still, and LateUpdate
 * matches a linked partner's z.
 */
using UnityEngine;

public class JinShuChaCao_120_S : MonoBehaviour
{
    GameObject gmeObjMain;
    /// <summary>
    /// Link point 0 follows this child's world position and link point 1 follows gmeLinkByCenter2,
    /// so both must be assigned before Start runs.
    /// </summary>
    public GameObject gmeLinkByCenter1;
    public GameObject gmeLinkByCenter2;

    LabObject labObj;
    void Awake()
    {
        gmeObjMain = this.gameObject;

        // The post-increment gives each instance its own suffix: if ObjNameNO is 4, this object
        // becomes JinShuChaCao_4 and the counter moves to 5.
        gmeObjMain.name = "JinShuChaCao_" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.parentName = "";
        labObj.name = gmeObjMain.name;
        labObj.type = "JinChaTieSuo";

        //----------------------------摆正属性---------------------------------
        //  初始 位置
        labObj.position0 = transform.position;
        //  初始 旋转
        labObj.eulerAngles0 = transform.eulerAngles;
        //  初始 缩放
        labObj.scale0 = transform.localScale;
        //----------------------------摆正属性---------------------------------
       

        //----------------------g0基础属性--------------------
        //  是否投影 
        labObj.isCastShadows = true;
        //----------------------g0基础属性--------------------


        //----------------------g1物理属性--------------------
        Rigidbody rgb = labObj.gmeObj.GetComponent<Rigidbody>();
        // Without a Rigidbody the record still gets defined defaults: flagged non-rigid, no
        // gravity, not kinematic, mass 1.
        if (rgb != null)
        {
            labObj.isRigidbody = true;
            //  是否受到重力
            labObj.isUseGravity = rgb.useGravity;
            //  是否不受到力
            labObj.isKinematic = rgb.isKinematic;
            //  质量
            labObj.mass = rgb.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;

            labObj.mass = 1;
        }

        //  固定自己 X 方向移动
        labObj.limitPXType = 2;
        //  固定自己 Y 方向移动
        labObj.limitPYType = 2;
        //  固定自己 Z 方向移动
        labObj.limitPZType = 2;

        //  移动时以哪个作为最小值
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        //  移动时以哪个作为最大值
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);

        //  绕自己旋转到左右限制
        labObj.limitEXType = 1;
        //  绕自己旋转到上下限制
        labObj.limitEYType = 1;
        //  绕自己旋转到前后限制
        labObj.limitEZType = 0;

        //  旋转时以哪个作为最小值
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);


        //  运动速度方X向移动限制
        labObj.limitVXType = 1;
        //  运动速度方向Y向移动限制
        labObj.limitVYType = 2;
        //  运动速度方向Z向移动限制
        labObj.limitVZType = 1;

        //  运动时以哪个作为最小值
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        //  运动时以哪个作为最大值
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        //----------------------g1物理属性--------------------

        //--------------------g13链条 用连接自己--------------------
        Lab3D.LinkByProperty LBP0 = new Lab3D.LinkByProperty();

        // Each link-by point takes at most one link, with a range box from rangeMin (-0.02, -0.1,
        // -0.01) to rangeMax (0.02, 0, 0.01).
        LBP0.linkType = "JinChaTieSuo";
        LBP0.linkNameSW = "JinChaTieSuo";

        //  最大连接数量
        LBP0.maxLinkCount = 1;


        LBP0.rangeMin.x = -0.02f;
        LBP0.rangeMin.y = -0.1f;
        LBP0.rangeMin.z = -0.01f;

        LBP0.rangeMax.x = 0.02f;
        LBP0.rangeMax.y = -0f;
        LBP0.rangeMax.z = 0.01f;

        // UpdateLinkByPropertys ties index 0 to gmeLinkByCenter1 and index 1, added next, to
        // gmeLinkByCenter2, so this add order matters.
        labObj.linkByPropertys.Add(LBP0);
        //--------------------g12链条 用连接自己--------------------

        Lab3D.LinkByProperty LBP1 = new Lab3D.LinkByProperty();
        LBP1.linkType = "JinChaTieSuo";
        LBP1.linkNameSW = "JinChaTieSuo";
         
        LBP1.maxLinkCount = 1;
        LBP1.rangeMin.x = -0.02f;
        LBP1.rangeMin.y = -0.1f;
        LBP1.rangeMin.z = -0.01f;

        LBP1.rangeMax.x = 0.02f;
        LBP1.rangeMax.y = 0f;
        LBP1.rangeMax.z = 0.01f;

        labObj.linkByPropertys.Add(LBP1);

        //--------------------g11链条 自己连接被--------------------

        Lab3D.LinkToProperty LTP0 = new Lab3D.LinkToProperty();

        LTP0.linkType = "JinChaTieSuo";
        LTP0.linkNameSW = "JinChaTieSuo";

        // This is only a starting value, because UpdateLinkToPropertys overwrites it with the
        // object's position every frame.
        LTP0.position = gmeObjMain.transform.position;

        LTP0.rangeMin.x = 0f;
        LTP0.rangeMin.y = 0.0724f;
        LTP0.rangeMin.z = 0f;

        LTP0._rangeMax.y = 0.07f;
        LTP0._rangeMin.y = -0.04f;

        LTP0.xRevType = 1;
        LTP0.yRevType = 1;
        LTP0.zRevType = 1;

        labObj.linkToPropertys.Add(LTP0);

        //--------------------g11链条 自己连接被--------------------

        Lab3D.AddTCBoxA(labObj, "JinShuChaCao");
        Lab3D.labObjs.Add(labObj);


    }

    // Use this for initialization
    void Start()
    {
        //  赋值 初始值
        labObj.gmeObj.transform.position = labObj.position0;

        // Resetting to identity before Rotate yields exactly the saved Euler angles instead of
        // adding them to whatever rotation the object had.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        //  赋值 初始值
        if (labObj.isRigidbody)
        {
            //  设置为"是否受到重力" 
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            //  设置为"是否不受到力"
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();
        // Calling Update directly runs one full link-and-clamp pass inside Start, so the object is
        // placed before its first regular frame.
        Update();

    }

    void LateUpdate()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Wall") && Lab3D.mouseState == 1)
        {
            Lab3D.LinkedTo LD = Lab3D.FindLinkedToByType(labObj, "JinChaTieSuo");

            if (LD != null)
            {
                labObj.limitPZType = 1;

                // With a partner found, z is locked to the partner's z, both as the lower position
                // limit and by moving the object there. The x lower limit uses a 0.15 inset here
                // instead of the 0.05 set in Awake.
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(LD.guid).gmeObj.transform.position.z);
                transform.position = new Vector3(transform.position.x, transform.position.y, Lab3D.FindLabObjectByGuid(LD.guid).gmeObj.transform.position.z);
            }
            else
            {
                // With no partner, z returns to free limits with the Awake inset of 0.04, but the
                // x inset stays at 0.15.
                labObj.limitPZType = 2;

                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
            }

            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                // Gravity off and zero velocity keep the object from drifting while this state
                // lasts.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                // Only vertical motion is kept, so the object can fall but not slide: a velocity
                // of (1, -2, 3) becomes (0, -2, 0).
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Wall") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                // Sleep plus zero velocity stops the physics step from moving the object in this
                // state; the else branch calls WakeUp to resume it.
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Link points are refreshed before Lab3D.UpdateLinkTos so links resolve against current
        // positions. They are refreshed again after the move and clamping so other objects read
        // the final positions.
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

        // Fixed indices rely on Awake having added exactly two link-by entries in this order.
        labObj.linkByPropertys[0].position = gmeLinkByCenter1.transform.position;
        labObj.linkByPropertys[1].position = gmeLinkByCenter2.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty LPP in labObj.linkToPropertys)
        {
            // Every link-to point sits at the object's own origin, so any offset lives in the
            // link's relativePosition.
            LPP.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // In the Wall/mouseState 1 state, links don't move the object; LateUpdate handles z
        // alignment there instead.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Wall") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo LDT in labObj.linkedTos)
        {
            // A link not typed DanGanJinChaTieSuo pins the object: it becomes kinematic and sits
            // at the partner's link point plus the stored offset. With several such links, the
            // last one processed sets the position.
            if (LDT.linkType != "DanGanJinChaTieSuo")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                }
                labObj.gmeObj.transform.position = LDT.linkByProperty.position + LDT.relativePosition;
                continue;
            }

            // A DanGanJinChaTieSuo link is applied only when the object is on the Wall layer or
            // has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Wall") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            // A partner guid that no longer resolves is skipped, so the next line never
            // dereferences a missing object.
            if (Lab3D.FindLabObjectByGuid(LDT.guid) == null)
            {
                continue;
            }

            GameObject gmeObjFu = Lab3D.FindLabObjectByGuid(LDT.guid).gmeObj;

            // Only z is copied from the partner, so the object slides into the partner's plane and
            // keeps its own x and y.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjFu.transform.position.z);
        }
    }


}
