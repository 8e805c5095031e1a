/*
 * Registers a small bottle-cap object with the shared Lab3D scene, then each frame keeps it
 * upright or flipped and within bounds. Awake builds a LabObject holding its start transform,
 * physics flags, position limits and two link properties, then adds it to Lab3D.labObjs. Start
 * applies the stored values to the transform and Rigidbody. Update tilts it by height, pauses
 * physics while the object is in the NoMouseHit layer with mouseState 1, sets shadows, and
 * refreshes link data before and after Lab3D's position and velocity fixes.
 */
using UnityEngine;
public class _BottlePinGai_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody;
    string mlType;

    LabObject labObj;
    
    void Awake()
    {
        gmeObjMain = this.gameObject;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Object001");

        // Post-increment of the shared counter gives each instance a distinct name: with ObjNameNO
        // at 3 this yields "_BottlePinGai_S3" and leaves the counter at 4.
        gmeObjMain.name = "_BottlePinGai_S"+Lab3D.ObjNameNO++;

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;

        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        labObj.type = "_BottlePinGai_S";
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.mass = 0.02f;
        labObj.isRigidbody = true;
        labObj.isKinematic = false;
        labObj.isUseGravity = true;
        labObj.isCastShadows = true;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        // The x and z limits sit 0.005 inside the desktop edges, and the minimum y is raised 0.006
        // above the desktop.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.LinkToProperty linkToProperty;

        // UpdateLinkToPropertys writes to indexes 0 and 1, so these two entries must stay in this
        // order.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "isLinkTos";
        linkToProperty.zRevType = 1;
        linkToProperty.position = new Vector3(0, 0, 0);
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "isStrong";
        linkToProperty.linkNameSW = "_BottlePinGai_S";
        linkToProperty.isStrong = true;
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;

        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0;

        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "_BottlePinGai_S");

        // Registration comes last so the scene list only receives a fully configured object.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first makes Rotate apply eulerAngles0 from zero rather than on top
        // of the prefab's rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            // Assumes a Rigidbody is attached whenever isRigidbody is true.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
        // One Update pass runs at once, so tilt, physics state and link data are set before the
        // first regular frame.
        this.Update();
    }

    void Update()
    {
        if (this.gameObject.transform.position.y < 0.04f)
        {
            // The rotation turns toward 180 on z by up to 10 degrees per frame.
            this.gameObject.transform.rotation = Quaternion.RotateTowards(this.gameObject.transform.rotation, Quaternion.Euler(0, 0, 180), 10);

            // While z reads below 179 (for example 90), y is pinned at 0.04 so the cap does not
            // sink while flipping; from 179 upward it is released.
            if (this.gameObject.transform.eulerAngles.z < 179f)
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 0.04f, this.gameObject.transform.position.z);
        }
        else
        {
            // At or above 0.04 the cap turns back toward upright at the same 10 degrees per frame.
            this.gameObject.transform.rotation = Quaternion.RotateTowards(this.gameObject.transform.rotation, Quaternion.Euler(0, 0, 0), 10);
        }

        if (gmeObjMain.layer == LayerMask.NameToLayer("NoMouseHit") && Lab3D.mouseState == 1) // forbid mouse hit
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
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else if (gmeObjMain.layer == LayerMask.NameToLayer("NoMouseHit")) // forbid mouse hit
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        // Link data is refreshed before Lab3D.UpdateLinkTos and again after the fixes, so stored
        // link positions match the final transform.
        this.UpdateLinkByPropertys();

        this.UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        this.UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        this.UpdateLinkByPropertys();

        this.UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {

    }

    public void UpdateLinkToPropertys()
    {
        // Both link entries track the current position, so linked objects see where the cap
        // actually is.
        labObj.linkToPropertys[0].position = this.gameObject.transform.position;
        labObj.linkToPropertys[1].position = this.gameObject.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // Links are not applied while the object is in the NoMouseHit layer and mouseState is 1.
        if (gmeObjMain.layer == LayerMask.NameToLayer("NoMouseHit") && Lab3D.mouseState == 1)
            return;
        
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Non-strong links make the body kinematic and place it at the linked object's
            // position plus the stored offset.
            if (linkedTo.linkType != "isStrong")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A strong link only applies in the NoMouseHit layer or when it is the sole link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("NoMouseHit") && labObj.linkedTos.Count != 1) //forbidden mouse hit
                continue;

            // The guid lookup can return null, so such a link is skipped.
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                continue;

            GameObject linkedGmeObj;
            linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj; // get linked player's gameobject

            // Only z is taken from the linked object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
        }
    }
}
