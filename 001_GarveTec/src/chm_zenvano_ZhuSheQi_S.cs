/*
 * Registers this object with Lab3D in Awake, giving it position and rotation limits, one link-by
 * point, a box and one float value. Start restores the saved transform and sets container
 * settings. Each Update freezes physics while the object is dragged and shows Cylinder only while
 * something is linked at "linkToY-V001". It then refreshes its link points before and after
 * Lab3D.UpdateLinkTos, the snapping in UpdateTransFormForLink and the position and velocity fixes.
 */
using UnityEngine;

public class chm_zenvano_ZhuSheQi_S : MonoBehaviour
{
    LabObjectChem labObj;

    GameObject gmeBody;

    public GameObject linkByCenter;
    public GameObject Cylinder;

    void Awake()
    {
        // ObjNameNO is post-incremented, so showName's ObjNameNO - 1 gives the same number as the
        // name. For example, with the counter at 4 both end in 4, and the counter becomes 5.
        gameObject.name = "chm_zenvano_Z005_ZhuSheQi_S" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;

        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.showName = "注射器" + (Lab3D.ObjNameNO - 1);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The limits keep the object 0.05 inside the desktop bounds on x and z, while y uses the
        // desktop bounds unchanged.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 90, -90);

        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;

        labObj.isRigidbody = false;
        labObj.isCastShadows = true;

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        // A Rigidbody component must be present here, or reading mass fails.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        {
           var labPa = new Lab3D.LinkByProperty();
           labPa.linkNameSW = "linkToY-V001";
           labPa.linkType = "WaterToFan001";

            // At most one object can link at this point.
            labPa.maxLinkCount = 1;

            // The accepted box is ±0.01 on x and y but only ±0.0001 on z.
            labPa.rangeMin.x = -0.01f;
            labPa.rangeMin.y = -0.01f;
            labPa.rangeMin.z = -0.0001f;
            labPa.rangeMax.x = 0.01f;
            labPa.rangeMax.y = 0.01f;
            labPa.rangeMax.z = 0.0001f;

            labObj.linkByPropertys.Add(labPa);
        }
        {
            Lab3D.AddTCBoxA(labObj, "chm_zenvano_miaobiao_075_s_yiding001");
        }

        labObj.floatDates.Add(30);

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Resetting to identity first makes eulerAngles0 an absolute rotation rather than one
        // added to the current rotation.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        {
             // Link points are set before the first Update so Lab3D sees current positions.
             UpdateLinkByPropertys();
             UpdateLinkToPropertys();
        }

        labObj.chemContainer.isMiFeng = false;
        labObj.chemContainer.fMaxV = 1f;

        // Calling Update here applies cylinder visibility and link snapping at once.
        Update();
    }

    void Update()
    {
        // While dragged (layer "mouser L" with mouseState 1), gravity is off and velocity is
        // zeroed. Otherwise the labObj settings return and only vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("mouser L") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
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

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "linkToY-V001") == null)
        {
            Cylinder.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            Cylinder.GetComponent<Renderer>().enabled = true;
        }

        // Link points are refreshed before UpdateLinkTos and again at the end. This way the stored
        // positions match where this frame's snapping and fixes leave the object.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    // 由需要吸附的物体调用此函数来更新LinkByPropertys
    public void UpdateLinkByPropertys()
    {
        // Index 0 exists because Awake adds exactly one LinkByProperty.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position; // 第一个LinkByProperty的吸附点
    }

    // 由受吸附的物体调用此函数来更新LinkToPropertys
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    // 更新被吸附物体的位置和角度
    public void UpdateTransFormForLink()
    {
        // Snapping is skipped while the object is being dragged, so the drag is not overridden.
        if (gameObject.layer == LayerMask.NameToLayer("mouser L")) 
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "WaterToFan001")
            {
                // For other link types, the object becomes kinematic and follows the link point
                // offset by relativePosition.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // For "WaterToFan001" links when the object is not on the drag layer, snapping applies
            // only if it has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("mouser L"))
            {
                if (labObj.linkedTos.Count != 1)
                    continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            GameObject linkedBy = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            // Only z is taken from the linked object; x and y keep their current values.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedBy.transform.position.z);
        }
    }
}
