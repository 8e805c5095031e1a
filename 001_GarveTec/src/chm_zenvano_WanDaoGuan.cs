/*
 * Registers this GameObject as a lab object with two attachable link points, then keeps its
 * movement limits, physics state, link positions and visuals in step each frame. Awake builds the
 * LabObject and adds it to the shared Lab3D.labObjs list. Start applies the stored initial
 * transform and runs Update once. Update first changes the position limits based on selection and
 * on what links to this object, and switches rigidbody behaviour while the object is dragged. It
 * then shows or hides the Cylinder renderer, refreshes link positions, snaps to linked targets and
 * clamps the result through Lab3D.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class chm_zenvano_WanDaoGuan : MonoBehaviour
{

    LabObject labObj;
    GameObject gmeBody;

    public GameObject linkByCenter1;
    public GameObject linkByCenter2;
    public GameObject Cylinder;

    void Awake()
    {
        // ObjNameNO is post-incremented, so showName rebuilds the same number with ObjNameNO - 1;
        // a counter of 4 gives suffix 4 to both, and the counter becomes 5.
        this.gameObject.name = "万道灌" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = "万道灌" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lower bound sits 0.005 above the desktop in y, and both bounds are pulled 0.05
        // inside the desktop edges in z.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.05f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);

        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(-90, 0, 0);

        // UpdateLinkByPropertys reads these two entries by index: 0 follows linkByCenter1 and 1
        // follows linkByCenter2, so the order they are added in matters. Each accepts one link,
        // with a tolerance of ±0.01 in x and y but only ±0.0001 in z.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "3";
        linkByProperty.linkNameSW = "万道灌新";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin = new Vector3(-0.01f, -0.01f, -0.0001f);
        linkByProperty.rangeMax = new Vector3(0.01f, 0.01f, 0.0001f);
        labObj.linkByPropertys.Add(linkByProperty);

        Lab3D.LinkByProperty linkByProperty2 = new Lab3D.LinkByProperty();
        linkByProperty2.linkType = "3";
        linkByProperty2.linkNameSW = "万道灌新";
        linkByProperty2.maxLinkCount = 1;
        linkByProperty2.rangeMin = new Vector3(-0.01f, -0.01f, -0.0001f);
        linkByProperty2.rangeMax = new Vector3(0.01f, 0.01f, 0.0001f);
        labObj.linkByPropertys.Add(linkByProperty2);

        Lab3D.AddTCBoxA(labObj, "万道灌");

        // Data slots hold one int, four floats and the link centers' local positions as they were
        // at Awake; linkByCenter1 and linkByCenter2 must already be assigned here.
        labObj.intDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.vector3Dates.Add(linkByCenter1.transform.localPosition);
        labObj.vector3Dates.Add(linkByCenter2.transform.localPosition);

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Rotation is reset to identity before Rotate, so the stored euler angles are applied
        // absolutely, not on top of a rotation from the prefab.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // This branch only runs when isRigidbody is true; Awake sets it to false.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Update is called directly, so the limit, visibility and link steps also run once during
        // Start.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        // The first time the object is selected with mouseState 1, the minimum is raised (x +0.05,
        // y +0.02). Setting limitEXType to 1 keeps this from happening again.
        if (labObj.limitEXType == 0 && gameObject.layer == LayerMask.NameToLayer("SelectedFinish") && Lab3D.mouseState == 1)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z + 0.05f);
            labObj.limitEXType = 1;
        }

        // With exactly one object linked to this one, the top limit is 0.08 below that object. If
        // it sits at y = 1.0, the maximum y becomes 0.92.
        if (labObj.linkedBys.Count == 1)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, linkedObj.gmeObj.transform.position.y - 0.08f, Lab3D.labScene.desktopMax.z);
        }
        else
        {
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y + 0.005f, Lab3D.labScene.desktopMax.z - 0.05f);
        }

        // While the object is dragged, its rigidbody is put to sleep and stopped. Otherwise its
        // gravity and kinematic flags come from labObj, and only vertical velocity is kept, so the
        // object can fall but not slide.
        if (gameObject.layer == LayerMask.NameToLayer("SelectedFinish") && Lab3D.mouseState == 1)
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

        // Cylinder is visible only while a link with this link name is attached.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "万道灌新") != null)
        {
            Cylinder.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            Cylinder.GetComponent<Renderer>().enabled = false;
        }

        // Link properties are refreshed before UpdateLinkTos so it reads current positions. They
        // are refreshed again after snapping and clamping so other objects read the final
        // positions.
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
            labObj.linkByPropertys[0].position = linkByCenter1.transform.position;
            labObj.linkByPropertys[1].position = linkByCenter2.transform.position;

        }
    public void UpdateLinkToPropertys ()
        {
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                // Every link-to property shares the object's pivot position.
                linkToProperty.position = labObj.gmeObj.transform.position;
            }
        }

    public void UpdateTransFormForLink()
        {
                // While the object is dragged, snapping is skipped so the drag position wins.
                if (gameObject.layer == LayerMask.NameToLayer("SelectedFinish") && Lab3D.mouseState == 1)
                {
                    return;
                }
                foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
                {
                    if (linkTo.linkType == "1")
                    {
                        // Type "1" links copy only the target's z, and only when the object is
                        // selected or this is its single outgoing link.
                        if (labObj.gmeObj.layer == LayerMask.NameToLayer("SelectedFinish") || labObj.linkedTos.Count == 1)
                        {
                            GameObject gmeBodyNk = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;

                            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeBodyNk.transform.position.z);
                        }
                    }
                    else
                    {
                        // Other link types pin the object to the link point plus its stored
                        // offset. Making the rigidbody kinematic stops physics from pulling it
                        // away.
                        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                        labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                    }
                }
        }
}
