/*
 * Registers this object as a lab item in the shared Lab3D registry, then keeps its physics and
 * position in step with mouse dragging and with whatever it is linked to. Awake builds a
 * LabObjectChem holding the starting transform, physics flags, movement limits and one boolean
 * link property, and adds it to Lab3D.labObjs. Start restores that saved transform and runs the
 * link-update sequence, and Update repeats the sequence every frame. OnTriggerStay changes the
 * colour only once, picking the colour by how many links the object has.
 */
using UnityEngine;

public class chm_zenvano_056_JiPi : MonoBehaviour
{
    LabObjectChem labObj;
    Material jiPiMaterial;

    /// <summary>
    /// Stops the colour tween and warning from repeating; nothing in this class sets it back to
    /// true.
    /// </summary>
    bool changeColor = true;
    void Awake()
    {
        jiPiMaterial = gameObject.GetComponentInChildren<MeshRenderer>().material;
        this.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(127606);
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        // The suffix is one less than Lab3D.ObjNameNO, so if ObjNameNO is 3 the suffix is 2.
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(127618) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;

        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Copies the Rigidbody's mass when one exists, otherwise falls back to a mass of 1.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The bounds are copied component by component from the scene's desktop minimum and
        // maximum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;
        // UpdateTransFormForLink handles links of type "boolean" differently from all other link
        // types.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "boolean";
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(127606);
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = -0.001f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;

        labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(127606));
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.chemContainer.fMaxV = 10000;
        // Rotate is applied after resetting to identity so the final rotation equals eulerAngles0
        // and no earlier rotation is added on top.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // The properties are published, links are resolved, and then both steps run again so that
        // offsets from newly made links take effect before the first frame.
        UpdateLinkToPropertys();
        UpdateTransFormForLink();
        Lab3D.UpdateLinkTos(labObj);
        UpdateLinkToPropertys();
        UpdateTransFormForLink();
        this.Update();
    }
    void Update()
    {
        // With more than one link while the mouse state is 0, the collider becomes a trigger,
        // which lets OnTriggerStay fire; this class never switches it back.
        if (Lab3D.mouseState == 0 && labObj.linkedTos.Count > 1)
        {
            gameObject.GetComponent<BoxCollider>().isTrigger = true;
        }
        // While the object is on the RaycastTarget layer and the mouse state is 1, physics is
        // paused and velocity is cleared.
        if (gameObject.layer == LayerMask.NameToLayer("RaycastTarget") && Lab3D.mouseState == 1)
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
                // Keeps only the vertical velocity, so (2, -1, 3) becomes (0, -1, 0).
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0 * 1, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }
        Lab3D.UpdateLinkTos(labObj);
        UpdateLinkToPropertys();
        UpdateTransFormForLink();
    }

    /// <summary>
    /// Copies this object's world position into each of its link properties, where linked objects
    /// read it.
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
        // Positions are left alone while the object is on the RaycastTarget layer and the mouse
        // state is 1.
        if (gameObject.layer == LayerMask.NameToLayer("RaycastTarget"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }
        GameObject kBObj;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "boolean")
            {
                // A non-boolean link makes the body kinematic and places it at the linked
                // property's position plus the stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A boolean link is only applied when the object is on the RaycastTarget layer or has
            // exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("RaycastTarget"))
            {
                if (labObj.linkedTos.Count != 1)
                {
                    continue;
                }
            }
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                continue;
            kBObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            // Only z is taken from the linked object: at (1, 2, 3) with a linked object at z 5,
            // this object moves to (1, 2, 5).
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, kBObj.transform.position.z);

        }
    }

    void OnTriggerStay(Collider other)
    {
        // Reacts only to a collider named "HuaXueBenSheng".
        if (other.name != "HuaXueBenSheng")
            return;
        if (labObj.linkedTos.Count > 1)
        {
            // With several links, the colour changes only when GetYPIndex finds this entry,
            // meaning it does not return -1.
            if (labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(127626)) == -1)
                return;
            if (!changeColor)
                return;
            iTween.ColorTo(gameObject, new Color(210f / 255, 202f / 255, 105f / 255), 5);
            changeColor = false;
        }
        else
        {
            if (!changeColor)
                return;
            // With one link or none, the object fades to dark grey over 5 seconds and a warning is
            // shown for 4 seconds.
            iTween.ColorTo(gameObject, new Color(30f / 255, 30f / 255, 30f / 255), 5);
            WaringMessage._instance.ShowWarningMesssage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(127646), 0, 4f);
            changeColor = false;
        }

    }
}
