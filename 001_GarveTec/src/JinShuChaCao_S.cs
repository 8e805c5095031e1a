/*
 * Registers a lab tool with the shared Lab3D registry and keeps its physics and link state in step
 * each frame. Awake builds a LabObject holding its rigidbody settings, its position, velocity and
 * angle limits, two link-by points and one link-to point, then adds it to Lab3D.labObjs. Start
 * puts back the captured transform and clamps it. Update and LateUpdate switch the rigidbody
 * between a dragged state (layer "Grab" with Lab3D.mouseState 1) and a released state, refresh the
 * link points, and match the object's z to a linked "TongGuanBig" partner.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;



public class JinShuChaCao_S :  MonoBehaviour {


    /// <summary>
    /// Cached copy of this.gameObject; its layer is the test for whether the object is being
    /// dragged.
    /// </summary>
    private GameObject gmeObjMain;

    /// <summary>
    /// The world positions of these two objects are copied into link-by entries 0 and 1 on every
    /// refresh, so both must be set before Start runs.
    /// </summary>
    public GameObject gmeLinkByCenter1;
    public GameObject gmeLinkByCenter2;



    /// <summary>
    /// The record shared with Lab3D. Awake builds it, and Start and Update read it, so they depend
    /// on Awake having run first.
    /// </summary>
    LabObject labObj;




    public JinShuChaCao_S() {
    }


	void Awake ()
    {
        gmeObjMain = this.gameObject;

		// The post-increment gives each instance its own suffix: a counter at 3 names this one
		// "jinshuchacao_3" and leaves the counter at 4.
		gameObject.name = "jinshuchacao_"+Lab3D.ObjNameNO++;

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;

        labObj.name = labObj.gmeObj.name;
        labObj.parentName = string.Empty;

        labObj.type = "Tool";

        labObj.isCastShadows = true;

        // A Rigidbody, if present, has its settings copied so they can be restored after a drag;
        // without one the record falls back to mass 1 with no gravity.
        if (gmeObjMain.GetComponent<Rigidbody>() != null)
        {
            Rigidbody rig = labObj.gmeObj.GetComponent<Rigidbody>();
            labObj.mass = rig.mass;
            labObj.isKinematic = rig.isKinematic;
            labObj.isUseGravity = rig.useGravity;
            labObj.isRigidbody = true;
        }
        else
        {
            labObj.isKinematic = false;
            labObj.isUseGravity = false;
            labObj.isRigidbody = false;
            labObj.mass = 1.0f;
        }


        // Captured so Start can put the object back into exactly this transform.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Keeps the object inside the desktop bounds, inset by 0.05 on x and 0.04 on z; for
        // example, desktopMin.x = 0 gives a lower x limit of 0.05.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);

        labObj.limitVXType = 1;
        labObj.limitVYType = 0;
        labObj.limitVZType = 1;

        // Allowed vertical velocity runs from -10 to 0, and x and z are given a range of 0 to 0.
        labObj.limitMinVelocity = new Vector3(0.0f, -10.0f, 0.0f);
        labObj.limitMaxVelocity = new Vector3(0.0f, 0.0f, 0.0f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        labObj.limitMaxEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        //link_by

        //link_by1
        Lab3D.LinkByProperty linkByProperty1 = new Lab3D.LinkByProperty();
        // Two identical link-by entries, each accepting one link within a box of ±0.02 on x, -0.1
        // to 0 on y and ±0.01 on z. The order in which they are added fixes them at indices 0 and
        // 1.
        linkByProperty1.linkType = "TongGuanBig";

        linkByProperty1.rangeMin.x = -0.02f;
        linkByProperty1.rangeMax.x = 0.02f;
        linkByProperty1.rangeMin.y = -0.1f;
        linkByProperty1.rangeMax.y = 0.0f;
        linkByProperty1.rangeMin.z = -0.01f;
        linkByProperty1.rangeMax.z = 0.01f;

        linkByProperty1.maxLinkCount = 1;
        linkByProperty1.linkNameSW = "ChaCa";

        labObj.linkByPropertys.Add(linkByProperty1);

        //link_by2
        Lab3D.LinkByProperty linkByProperty2 = new Lab3D.LinkByProperty();
        linkByProperty2.linkType = "TongGuanBig";

        linkByProperty2.rangeMin.x = -0.02f;
        linkByProperty2.rangeMax.x =  0.02f;
        linkByProperty2.rangeMin.y = -0.1f;
        linkByProperty2.rangeMax.y =  0.0f;
        linkByProperty2.rangeMin.z = -0.01f;
        linkByProperty2.rangeMax.z =  0.01f;

        linkByProperty2.maxLinkCount = 1;
        linkByProperty2.linkNameSW = "ChaCa";

        labObj.linkByPropertys.Add(linkByProperty2);

        //link_to

        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "TongGuanBig";
        // Only a starting value; UpdateLinkToPropertys overwrites it every frame with the current
        // position.
        linkToProperty.position = this.gameObject.transform.position;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.rangeMin.y = 0.091f;
        linkToProperty.rangeMin.z = 0f;

        linkToProperty.linkNameSW = "LuTai";

        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;

        labObj.linkToPropertys.Add(linkToProperty);

        //tcbox
        Lab3D.AddTCBoxA(labObj, "TCBoxB");


        // Once registered, Lab3D lookups such as FindLabObjectByGuid can find this object.
        Lab3D.labObjs.Add(labObj);


	}

	// Use this for initialization
	void Start () {


        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate applies the stored angles from a clean start instead
        // of adding them to the current rotation.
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
        // Calling Update directly runs the first link and clamp pass inside Start, before the
        // first regular frame.
        Update();

    }

    void LateUpdate () {

        if (gmeObjMain.layer == LayerMask.NameToLayer("Grab") && Lab3D.mouseState == 1)
        {
            // While dragging, the link searched for is of type "TongGuanBig", so the Z-follow
            // branch runs only when such a link exists.
            Lab3D.LinkedTo lto = Lab3D.FindLinkedToByType(labObj, "TongGuanBig");
            if (lto != null && Lab3D.FindLabObjectByGuid(lto.guid) != null)
            {
                labObj.limitPZType = 1;

                GameObject gmeOther = Lab3D.FindLabObjectByGuid(lto.guid).gmeObj;

                // While dragging, the lower x limit moves to an inset of 0.15 instead of the 0.05
                // set in Awake, and the lower z limit follows the partner's z.
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, gmeOther.transform.position.z);

                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, gmeOther.transform.position.z);
            }
            else
            {
                labObj.limitPZType = 2;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
            }

            // Velocity is cleared each frame so the drag controls the motion on its own.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                // After release, only vertical velocity survives; horizontal drift is zeroed every
                // frame.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
            }
        }


    }

    // Update is called once per frame
    void Update () {

        if (gmeObjMain.layer == LayerMask.NameToLayer("Grab") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                // Sleep, together with zero velocity, stops the physics engine from moving the
                // body during the drag.
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
            }
        }

        // The order matters: link points are refreshed, Lab3D recomputes links, the object is
        // snapped and clamped, and then the points are refreshed again so they match the final
        // position.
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
    /// Writes by index, so it depends on the two entries Awake added.
    /// </summary>
    public void UpdateLinkByPropertys()
    {

        labObj.linkByPropertys[0].position = gmeLinkByCenter1.transform.position;
        labObj.linkByPropertys[1].position = gmeLinkByCenter2.transform.position;

    }


    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    //游戏方法
    public void UpdateTransFormForLink()
    {
        // Skipped while dragging, because LateUpdate does the z-follow in that state.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Grab") && Lab3D.mouseState == 1)
        {
            return;
        }


        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != "TongGuanBig")
            {
                // A non-"TongGuanBig" link makes the piece kinematic and pins it at the partner's
                // point plus its stored offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                // The position is the partner's link-by point plus the offset stored with the
                // link.
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                continue;
            }

            // A "TongGuanBig" link matches z only while the object is grabbed or when it is the
            // object's sole link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Grab") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            LabObject labOther = Lab3D.FindLabObjectByGuid(lt.guid);
            if (labOther != null)
            {
                GameObject gmeOther = labOther.gmeObj;

                // Only z changes; x and y are kept.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeOther.transform.position.z);
            }

        }
    }








}
