/*
 * Registers its GameObject as a chemistry lab object with Lab3D, then drives it each frame. Awake
 * sets up several things: a position box inside the desktop bounds, one link-to entry for the
 * "TCBoxA" child and a one-entry menu. Each frame it checks whether it is being dragged (layer
 * "MinObj" and Lab3D.mouseState 1). If so, mouse movement sets isJiaoBan on the container it sits
 * in, and the rigidbody is held still. Its chemContainer exchanges 0.05 of liquid with containers
 * through LabRongQi.SendYaoPin. Update ends by syncing links, applying linked positions, and
 * clamping position and velocity through Lab3D.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_066_BoLiBang : MonoBehaviour
{
    private LabObjectChem labObj;
    private GameObject gmeBody;

    private float oldMouseX;
    private float oldMouseY;

    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "TCBoxA");

        // ObjNameNO is post-incremented, so showName uses ObjNameNO - 1 to reuse the same number:
        // with the counter at 3, the name is "BoLiBang3", the counter becomes 4, and 4 - 1 gives 3
        // again.
        name = "BoLiBang" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "玻璃棒（" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = string.Empty;
        labObj.prefabName = "chm_chu_066_BoLiBang";

        // This starting transform is reapplied in Start before the first clamp.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The box is the desktop inset by 0.005 on x and z only; y keeps the desktop's own min and
        // max.
        labObj.limitMinPosition = new Vector3(
                Lab3D.labScene.desktopMin.x + 0.005f,
                Lab3D.labScene.desktopMin.y,
                Lab3D.labScene.desktopMin.z + 0.005f);

        labObj.limitMaxPosition = new Vector3(
                Lab3D.labScene.desktopMax.x - 0.005f,
                Lab3D.labScene.desktopMax.y,
                Lab3D.labScene.desktopMax.z - 0.005f);

        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.LinkToProperty tmpL;

        // This single link entry's position is copied from the object every frame by
        // UpdateLinkToPropertys.
        tmpL = new Lab3D.LinkToProperty();
        tmpL.linkType = "0";
        tmpL.linkNameSW = "TCBoxA";

        tmpL.position = gameObject.transform.position;
        tmpL.xRevType = 1;
        tmpL.yRevType = 1;
        tmpL.zRevType = 1;
        tmpL.rangeMin = new Vector3(0, 0, 0);
        tmpL.isCheckByColliderTrigger = false;

        labObj.linkToPropertys.Add(tmpL);

        Lab3D.AddTCBoxA(labObj, "TCBoxA");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        // Both arrays are sized to match iCount of 1.
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.settingDialogName = "chu";

        Lab3D.labObjs.Add(labObj);

    }

    // Use this for initialization
    void Start()
    {
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate makes the saved angles absolute rather than added to
        // the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody false, so this block is skipped unless that value changes.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update here runs the full per-frame logic once before the first frame.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.layer == LayerMask.NameToLayer("MinObj") && Lab3D.mouseState == 1)
        {
            // Holding liquid, it only logs the volume; when empty, it snaps its rotation back to
            // zero.
            if (labObj.chemContainer.all_yeti_tiji > 0)
            {
                Debug.Log(labObj.chemContainer.all_yeti_tiji);
            }
            else if (transform.eulerAngles != Vector3.zero)
            {
                transform.eulerAngles = Vector3.zero;
            }

            // The threshold is 0.1 on either axis, so moving 0.05 in x and 0.2 in y still counts.
            if (Mathf.Abs(oldMouseX - Lab3D.mouseX) > 0.1f || Mathf.Abs(oldMouseY - Lab3D.mouseY) > 0.1f)
            {
                LabObjectChem rq2 = LabRongQi.WorldPositionInWitchRongQiInWater(gameObject.transform.position);

                if (rq2 != null)
                {
                    rq2.labRongQi.isJiaoBan = true;
                }
            }
        }

        // These are refreshed every frame, dragged or not, so movement is always measured against
        // the previous frame.
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        // Below 0.05 of liquid, SendYaoPin is called with the container underneath first and its
        // own container second.
        if (labObj.chemContainer.all_yeti_tiji < 0.05f)
        {
            LabObjectChem rq = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);

            if (rq != null)
            {
                LabRongQi.SendYaoPin("Other", rq.chemContainer, labObj.chemContainer, 0.05f);
            }
        }

        // The rigidbody may be absent, so both branches check for null.
        Rigidbody thisRb = labObj.gmeObj.GetComponent<Rigidbody>();

        if (gameObject.layer == LayerMask.NameToLayer("MinObj") && Lab3D.mouseState == 1)
        {
            if (thisRb != null)
            {
                thisRb.useGravity = false;
                thisRb.isKinematic = false;
                thisRb.Sleep();
                thisRb.velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (thisRb != null)
            {
                thisRb.useGravity = labObj.isUseGravity;
                thisRb.isKinematic = labObj.isKinematic;
                thisRb.WakeUp();
                // Keeping only the y component removes horizontal drift and leaves falling intact.
                thisRb.velocity = new Vector3(0,
                        labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "YeMian")
        {
            // In the reverse direction, its own container is passed first and the trigger's parent
            // container second.
            if (labObj.chemContainer.all_yeti_tiji > 0.00001f)
            {
                LabObjectChem rq = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;

                if (rq != null)
                {
                    LabRongQi.SendYaoPin("Other", labObj.chemContainer, rq.chemContainer, 0.05f);
                    // The receiving object's intDates[0] is set to 1 after the transfer.
                    rq.intDates[0] = 1;
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // This match uses Contains, while OnTriggerEnter needs the exact name "YeMian". While
        // inside, the rotation is forced to (-90, 0, 0) at each physics step.
        if (other.gameObject.name.Contains("YeMian"))
        {
            transform.eulerAngles = new Vector3(-90, 0, 0);
        }
    }


    /// <summary>
    /// The body is empty, so every call to this is a no-op.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty tmpLP in labObj.linkToPropertys)
        {
            tmpLP.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While dragged, links do not move the object.
        if (gameObject.layer == LayerMask.NameToLayer("MinObj") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo tmpLT in labObj.linkedTos)
        {
            // For links that are not type "10", the position becomes the linked position plus its
            // offset; with several links, the last one wins.
            if (tmpLT.linkType != "10")
            {
                labObj.gmeObj.transform.position = tmpLT.linkByProperty.position + tmpLT.relativePosition;
                continue;
            }

            GameObject tmpGGmeObj;

            if (labObj.gmeObj.layer != LayerMask.NameToLayer("MinObj"))
            {
                // Outside the "MinObj" layer, a "10" link applies only when it is the sole link.
                if (labObj.linkedTos.Count != 1)
                {
                    continue;
                }
            }

            if (Lab3D.FindLabObjectByGuid(tmpLT.guid) == null)
            {
                continue;
            }
            else
            {
                tmpGGmeObj = Lab3D.FindLabObjectByGuid(tmpLT.guid).gmeObj;
            }

            // Only z is taken from the linked object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tmpGGmeObj.transform.position.z);
        }
    }
}
