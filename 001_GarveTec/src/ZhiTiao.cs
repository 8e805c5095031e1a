/*
 * Registers this object in the shared Lab3D list during Awake, as a LabObject record holding its
 * starting transform, its Rigidbody settings and its position, rotation and velocity limits. Start
 * writes that record back onto the transform and the body, then runs one pass of Update straight
 * away. Each frame, Update asks LabRongQi which container the position falls in. It lowers the
 * object while the object is parented to that container and starts a colour tween under a set
 * condition. It then switches physics and shadows on the hand layer state, follows links, and
 * clamps position and velocity through Lab3D.
 */
using UnityEngine;

public class ZhiTiao : MonoBehaviour
{
    //*变量区域切记勿动*//
    public float changeColorTime;
    private LabObject labObj = null;

    private Material material;

    private void Awake()
    {
        material = transform.GetComponent<MeshRenderer>().material;
        // The counter is post-incremented, so the name gets the old value and showName recovers
        // the same number with ObjNameNO - 1. For example, with a counter of 4, the name is
        // "ZhiTiao4", the counter becomes 5, and the showName number is again 4.
        gameObject.name = "ZhiTiao" + Lab3D.ObjNameNO++;

        //*生成新实体对象切记勿动*//
        labObj = new LabObject
        {
            gmeObj = gameObject,
            name = gameObject.name,
            showName = "直条" + (Lab3D.ObjNameNO - 1),
            parentName = string.Empty,

            type = "ZhiTiao",//玻璃仪器类型名[ 编辑类型时手工添加]
            position0 = transform.position,
            eulerAngles0 = transform.eulerAngles,
            scale0 = transform.localScale,

            isCastShadows = true,
            isSeparateXZ = false
        };
        // With no Rigidbody, the record gets flags of false and a fixed mass of 0.03f. Start and
        // Update check isRigidbody or GetComponent before touching physics.
        Rigidbody rigd = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigd != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigd.useGravity;
            labObj.isKinematic = rigd.isKinematic;
            labObj.mass = rigd.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 0.03f;
        }
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The position limits are component-wise copies of the scene's desktop bounds. Only the
        // lower velocity limit gets a nonzero value (y = -10), and the rotation limit has only a
        // minimum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        Lab3D.AddTCBoxA(labObj, "ZhiTiao");
        labObj.settingDialogName = string.Empty;
        //*添加实体到数组切记勿动*//
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // The rotation is reset to identity and then rotated by the recorded Euler angles.
        // Starting from identity, this gives the same orientation as the recorded angles.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Update is called by hand here, so a full frame of linking and clamping runs before the
        // first real frame.
        Update();
    }

    private void Update()
    {
        float minZ;
        LabObjectChem labObjectChem =
        LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, transform.position, out minZ);

        if (labObjectChem != null)
        {
            if (transform.parent == labObjectChem.gmeObj.transform)
            {
                Vector3 localPosition = transform.localPosition;
                // The object moves down in the parent's local space at 0.1 units per second until
                // it reaches y = 0.002, where it is held. At 60 fps each step is about 0.00167.
                if (localPosition.y > 0.002f)
                {
                    transform.localPosition += Vector3.down * Time.deltaTime * 0.1f;
                }
                else
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, 0.002f, transform.localPosition.z);
                }
            }

            // The colour tween needs both a negative minZ from the container lookup and the named
            // entry being present in that container (an index other than -1).
            if (minZ < 0.0f && labObjectChem.chemContainer.GetYPIndex("CuSO4CONSO4") != -1)
            {
                iTween.ColorTo(gameObject, new Color(1, 0.78431374f, 0.627451f), changeColorTime);
            }
        }

        // While the object is on the hand layer and mouseState is 1, its body is stopped: gravity
        // is off, it is not kinematic, it sleeps and its velocity is zeroed. Otherwise the
        // recorded flags come back and only the vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("CuollisionHand") && Lab3D.mouseState == 1)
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

        if (Lab3D.isAlwaysShowShadow)
        {
            gameObject.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer("CuollisionHand"))
        {// 玻璃仪器被移动中也显示影子
            gameObject.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {// 玻璃仪器没有被移动也不显示影子
            gameObject.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link data is refreshed first, then Lab3D updates the links and the transform snaps to
        // them. Position and velocity are clamped last, so the snapped position still stays inside
        // the limits.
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
    public void UpdateLinkToPropertys()
    {
    }

    /// <summary>
    /// Nothing is done while the object is being held. A link other than "LinkZ" makes the body
    /// kinematic and places the object at the linked position plus its offset. A later link in the
    /// list overwrites the position set by an earlier one.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("CuollisionHand") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo item in labObj.linkedTos)
        {
            if (item.linkType != "LinkZ")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                }
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                continue;
            }

            // A "LinkZ" link applies only while the object is on the hand layer or when it is the
            // only link. It copies just the z coordinate of the linked object, and a guid that
            // finds nothing is skipped.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("CuollisionHand") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(item.guid) == null)//查找一下，插入物体
            {
                continue;
            }

            GameObject linkedTo = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedTo.transform.position.z);
        }
    }

}
