/*
 * Registers a lab object with the shared Lab3D lists in Awake, applies its stored starting
 * transform and physics flags in Start, and re-synchronizes it every frame. Update chooses a held
 * pose when the object is on the HYS layer and Lab3D.mouseState is 1, and normal physics
 * otherwise. It then runs link-property syncs, Lab3D.UpdateLinkTos, link-driven moves and Lab3D
 * position and velocity fixes. Every method relies on the labObj record that Awake builds.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_YanQiao : MonoBehaviour {
    private LabObject labObj;

    void Awake() {

        // Post-increment uses the current counter for the name and advances the shared counter,
        // e.g. suffix 5, counter becomes 6.
        gameObject.name = "实验器材_" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        
        // Subtracting 1 recovers the number just used, so showName and name carry the same suffix.
        labObj.showName = "烟桥" + (Lab3D.ObjNameNO - 1);
        labObj.name = gameObject.name;
        labObj.parentName = "";
        labObj.settingDialogName = "";
        labObj.prefabName = "";
        labObj.limitPXType = 2;  //2中间镜像 1最小 0最大
        // Allowed positions are the desktop bounds inset by 0.08 on x and 0.04 on z, with y
        // unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitPYType = 2;  //2中间镜像 1最小 0最大
        labObj.limitPZType = 2;  //2中间镜像 1最小 0最大
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitEXType = 1;  //2中间镜像 1最小 0最大
        labObj.limitEYType = 1;  //2中间镜像 1最小 0最大
        labObj.limitEZType = 1;  //2中间镜像 1最小 0最大
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1; //2中间镜像 1最小 0最大
        labObj.limitVYType = 1;  //2中间镜像 1最小 0最大
        labObj.limitVZType = 1; //2中间镜像 1最小 0最大
        labObj.limitMinVelocity = new Vector3(0, 0, 0);
        labObj.isUseGravity = false;
        labObj.isRigidbody = true;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        Lab3D.AddTCBoxA(labObj, "烟桥");

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        //设置初始化状态
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first makes eulerAngles0 an absolute orientation instead of adding
        // to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkToPropertys();
        UpdateLinkByPropertys();

        // Calling Update directly applies the per-frame sync once before the first frame is
        // rendered.
        Update();
    }

    void Update()
    {
        if (gameObject.layer == LayerMask.NameToLayer("HYS") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                // While held, the object is locked to a fixed local tilt, with physics paused and
                // velocity cleared.
                labObj.gmeObj.transform.localEulerAngles = new Vector3(0, 0, -90);

                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                
                //休眠
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                //速度0
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                // Restores the configured flags, undoing the held state and any kinematic flag set
                // by the previous frame's link move.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;

                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();

                Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
                // Keeps only vertical velocity, e.g. (0.3, -1, 0.2) becomes (0, -1, 0).
                rb.velocity = new Vector3(0, rb.velocity.y, 0);
            }
        }

        // Syncing both before and after the link moves and fixes leaves link positions matching
        // the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }   
    #region 建模用同步

    //跟新LinkBy和Local的属性
    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            switch(linkToProperty.linkNameSW)
            {
                case "可可DC接口":
                    linkToProperty.position = labObj.gmeObj.transform.position;
                    break;
                case "外部接口":
                    linkToProperty.position = labObj.gmeObj.transform.position;
                    break;
                default:
                    break;
            }
        }
    }

    public void UpdateTransFormForLink()
    {
        // Skips link-driven moves while held, matching the held branch in Update.
        if (gameObject.layer == LayerMask.NameToLayer("HYS") && Lab3D.mouseState == 1) return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            switch (linkedTo.linkType)
            {
                case "碰撞约束":
                    // Copies only the linked object's z, keeping this object's x and y.
                    if (labObj.gmeObj.layer == LayerMask.NameToLayer("HYS") || labObj.linkedTos.Count == 1)
                    {
                        GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
                    }
                    break;

                default:
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    // Snaps to the linked position plus the stored offset; with several entries,
                    // the last one processed wins.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    break;
            }
        }
    }

    #endregion

}
