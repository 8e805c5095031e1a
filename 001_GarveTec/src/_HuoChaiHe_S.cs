/*
 * Registers this game object with the shared Lab3D registry as a LabObject in Awake, with no
 * gravity, position limits taken from the desktop bounds and one "HuoChaiSet" link-to property.
 * Start writes back the transform saved in Awake, calls Lab3D's position and velocity fixes, and
 * runs Update once straight away. Each frame Update freezes or restores the Rigidbody depending on
 * whether the object is on the "Grasping" layer while Lab3D.mouseState is 1. It then refreshes
 * links, moves the object to what it is linked to and fixes the position again. If the
 * "HuoChaiFrame" child has lost its parent, a new copy is made at the Dot child.
 */
using UnityEngine;

public class _HuoChaiHe_S : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObject labObj;
    GameObject GmeHuoChai;

    GameObject Dot; 
	void Awake()
    {
        // The object is this script's own game object, taken before it is renamed.
        gmeObjMain = gameObject;
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        gmeObjMain.name = "HuoChai" + Lab3D.ObjNameNO++;

        // Start writes this saved transform back onto the object.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.type = "HuoChai";
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "HuoChaiSet";

        GmeHuoChai = Lab3D.GetChildGameObjectStartsWith(gameObject, "HuoChaiFrame");


        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.isUseGravity = false;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only z is widened, by 0.025 on each side: a desktopMin.z of -0.5 gives -0.525, while x
        // and y use the desktop bounds as they are.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z - 0.025f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z + 0.025f);

        labObj.isCastShadows = true;

        linkToProperty.linkNameSW = "TCGJ";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.rangeMin.y = 0;
        linkToProperty.yRevType = 1;

        // This is the only link-to property. UpdateLinkToPropertys overwrites its position with
        // the object's position on every refresh.
        labObj.linkToPropertys.Add(linkToProperty);

        labObj.mass = 0;
        labObj.isSeparateXZ = true;


        Lab3D.AddTCBoxA(labObj, "HuoChai");

        Lab3D.labObjs.Add(labObj);
    }


    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Rotating from identity by the saved Euler angles restores the saved orientation rather
        // than adding to the current one.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so with those settings this branch is skipped.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Dot must be found before the direct Update call below, because Update places the new
        // frame copy at Dot's position.
        Dot = Lab3D.GetChildGameObjectStartsWith(gameObject, "HuoChai_Alcohol_Jar_Dot");
        Update();
    }

    void Update()
    {
        // While the object is held, the body sleeps with zero velocity. Otherwise the saved flags
        // return and only vertical velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Grasping") && Lab3D.mouseState == 1)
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

        // Refreshing before UpdateLinkTos lets it see the current position, and the second refresh
        // after the fixes matches the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // GmeHuoChai is pointed at the new copy, so the detached frame stays in the scene and is
        // no longer tracked here.
        if (GmeHuoChai.transform.parent == null)
        {
            GmeHuoChai = GameObject.Instantiate(GmeHuoChai, Dot.transform.position, Quaternion.identity);
            GmeHuoChai.transform.parent = transform;
            GmeHuoChai.transform.name = "HuoChaiFrame";
            GmeHuoChai.layer = LayerMask.NameToLayer("Default");
            Lab3D.UpdatePlayerAndPlayerControl();
        }
    }


    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Links never move the object while it is being held.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Grasping") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Each linked entry whose type is not "not" snaps the object to its linked position
            // plus offset, so a later entry overrides an earlier one.
            if (linkedTo.linkType != "not")
            {
                Vector3 v = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.position = v;
                labObj.gmeObj.transform.position = v;
                continue;
            }

            // Entries of type "not" act only while the object is grasped or when it has exactly
            // one entry, and they copy only the z coordinate of the object found by guid.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Grasping") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            GameObject linktoByPropertyObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linktoByPropertyObj.transform.position.z);
        }
    }
}
