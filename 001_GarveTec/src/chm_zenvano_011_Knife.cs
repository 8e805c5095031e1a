/*
 * Registers its GameObject as a lab object and keeps it tied to other lab objects every frame.
 * Awake builds a numbered LabObject from the current transform, bounds it to the desktop and adds
 * it to Lab3D's tcbox and labObjs list. Start restores the stored transform and clamps it. Update
 * then sets Rigidbody state by layer and mouse state, pushes its position out, follows linkedTos
 * and clamps. labObj and Lab3D's static counter and lists are the shared state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_011_Knife : MonoBehaviour
{
    private LabObject labObj;

    private bool isQieGe = false;

    void Awake()
    {
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        // ObjNameNO is read, then incremented, so showName uses ObjNameNO - 1 to match: with the
        // counter at 5, the name ends in 5, showName is Knife5 and the counter becomes 6.
        this.gameObject.name = "chm_zenvano_011_Knife" + Lab3D.ObjNameNO++;

        //label对象
        labObj.name = gameObject.name;
        labObj.showName = "Knife" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = string.Empty;
        labObj.parentName = string.Empty;
        labObj.settingDialogName = string.Empty;
        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        // Keeps the object 0.08 inside the desktop on x and 0.04 on z; the +2000 leaves almost no
        // ceiling, while the floor sits 0.0024 above the desktop.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f,
                    Lab3D.labScene.desktopMax.y + 2000,
                    Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f,
                    Lab3D.labScene.desktopMin.y + 0.0024f,
                    Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMinEulerAngles = new Vector3(90, 0, 0);
        labObj.limitMinVelocity = Vector3.zero;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.isFreeObject = true;
        //添加到tcbox
        Lab3D.AddTCBoxA(labObj, "chm_zenvano_011_Knife");
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Awake sets isRigidbody false, so this runs only if it was set true in between.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update here gives one full link and clamp pass at once, besides Unity's own
        // Update call.
        Update();
    }

    void Update()
    {
        // On the DisableLabGrab layer with mouseState 1, the Rigidbody is frozen and the tilt
        // floor drops to zero while the height floor rises to 0.008; these limits stay afterwards,
        // since the else branch restores only the Rigidbody flags.
        if (gameObject.layer == LayerMask.NameToLayer("DisableLabGrab") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f,
                    Lab3D.labScene.desktopMin.y + 0.008f,
                    Lab3D.labScene.desktopMin.z + 0.04f);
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
            // Horizontal velocity is cleared but vertical kept, so the object can fall without
            // sliding.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Outgoing links are refreshed before Lab3D resolves links, then again after clamping, so
        // linked objects see the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //更新关联到自身属性的更新
    public void UpdateLinkByPropertys()
    {

    }
    //更新自身属性到关联对象
    public void UpdateLinkToPropertys()
    {
        foreach(var linkToProperty in labObj.linkToPropertys)
        {
            // Source properties 0 and 2 copy the world position; 1, 3 and any other value leave
            // the link untouched.
            switch(linkToProperty.sourceProperty)
            {
                case 0:
                    linkToProperty.position = labObj.gmeObj.transform.position;
                    break;
                case 1:
                    break;
                case 2:
                    linkToProperty.position = labObj.gmeObj.transform.position;
                    break;
                case 3:
                    break;

            }
        }
    }

    //更新物品之间的拖拽联动
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("DisableLabGrab") && Lab3D.mouseState == 1) return;
        foreach (var linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "Free")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // Each non-Free link overwrites the position, so with several the last one wins.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else
            {
                // A Free link copies only the linked object's z, and only on the DisableLabGrab
                // layer (mouseState not 1, given the early return) or when it is the sole link.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("DisableLabGrab") || labObj.linkedTos.Count == 1)
                {
                    GameObject labgmeObjB = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    transform.position = new Vector3(transform.position.x, transform.position.y, labgmeObjB.transform.position.z);
                }
            }
        }
    }
}
