/*
 * Registers its GameObject as a lab object and keeps it tied to other lab objects each frame,
 * without touching any Rigidbody state in Update. Awake builds a numbered LabObject from the
 * current transform, bounds it to the desktop and adds it to Lab3D's tcbox and labObjs list; Start
 * clamps it and runs one Update pass. Each Update pushes its position to linkToPropertys, lets
 * Lab3D.UpdateLinkTos refresh links, follows linkedTos, clamps, then pushes again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_011_LvZhi : MonoBehaviour
{
    private LabObject labObj;

    void Awake()
    {
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        this.gameObject.name = "chm_zenvano_011_LvZhi" + Lab3D.ObjNameNO++;

        //label对象
        labObj.name = gameObject.name;
        // Uses ObjNameNO - 1 because the name line already incremented the counter, so both carry
        // the same number.
        labObj.showName = "LvZhi" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = string.Empty;
        labObj.parentName = string.Empty;
        labObj.settingDialogName = string.Empty;
        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        // Position stays 0.08 inside the desktop on x and 0.04 on z, while y is held between the
        // desktop's own minimum and maximum.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f,
            Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMinEulerAngles = new Vector3(0, 180, 0);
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
        Lab3D.AddTCBoxA(labObj, "chm_zenvano_011_LvZhi");
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // The transform captured in Awake is not reapplied here; Start only clamps and then calls
        // Update for an immediate pass.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    void Update()
    {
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
            // Only source properties 0 and 2 write the world position into the link.
            switch (linkToProperty.sourceProperty)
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
        // Link following is skipped while the object is on the DisableLabGrab layer and mouseState
        // is 1.
        if (gameObject.layer == LayerMask.NameToLayer("DisableLabGrab") && Lab3D.mouseState == 1) return;
        foreach (var linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "Free")
            {
                // A non-Free link sets the object kinematic when it has a Rigidbody.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else
            {
                // Free links copy only the linked object's z, and only on the DisableLabGrab layer
                // or when this is the sole link.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("DisableLabGrab") || labObj.linkedTos.Count == 1)
                {
                    LabObject labObjB = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                    // Skips the z alignment when the guid no longer resolves to a LabObject.
                    if (labObjB != null)
                    {
                        GameObject labgmeObjB = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                        transform.position = new Vector3(transform.position.x, transform.position.y, labgmeObjB.transform.position.z);
                    }
                }
            }
        }
    }
}
