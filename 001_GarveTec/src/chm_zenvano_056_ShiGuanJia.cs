/*
 * Registers this object with Lab3D as a linkable "TCBoxA" item, then keeps its position limits,
 * tilt, clamp arms and link positions in step with the scene each frame. Awake finds named
 * children and builds the LabObject record, with limits just inside the desk and one "LinkBy_Up"
 * link slot. Start applies the stored transform and then runs Update once. Update refreshes the
 * link data around Lab3D's link and clamping calls. The trigger callbacks turn the two clamp arms
 * while the gmeShiGuan object is inside the trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_056_ShiGuanJia : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeJiuJingDeng;
    public GameObject gmeHuoYan;

    GameObject gmeObjMain;
    LabObject labObj;
    GameObject LinkByCenter;
    GameObject Shape;
    GameObject JiaZiRight;
    GameObject JiaZiLeft;
    RaycastHit Rayhit;
    bool canRotate = false;

    void Awake()
    {
        gmeObjMain = this.gameObject;
        // The first child whose name starts with "LinkBy"; UpdateLinkByPropertys copies its world
        // position into the link slot on every refresh.
        LinkByCenter = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "LinkBy");
        Shape = Lab3D.GetChildGameObjectByName(this.gameObject, "Shape");
        JiaZiLeft = Lab3D.GetChildGameObjectByName(this.gameObject, "JiaZiLeft");
        JiaZiRight = Lab3D.GetChildGameObjectByName(this.gameObject, "JiaZiRight");

        //--------------------------------------------
        // 这一部分必须要有
        //--------------------------------------------
        labObj = new LabObject();
        labObj.type = "TCBoxA";
        labObj.prefabName = "chm_zenvano_056_ShiGuanJia";
        labObj.parentName = string.Empty;    
        labObj.name = gmeObjMain.name;
        labObj.gmeObj = gmeObjMain;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isMenuEnable = true;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30.0f, 30.0f, 0.0f);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        // The minimum sits 0.01 inside the desk on x and z and 0.008 above its floor, so a
        // desktopMin of (0, 0.8, 0) gives (0.01, 0.808, 0.01); Update replaces the y offset while
        // something is in linkedBys.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.01f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y    , Lab3D.labScene.desktopMax.z - 0.01f);
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        
        //--------------------------------------------
        // 这一部分要根据引力类型决定是否保留
        //--------------------------------------------
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "TCBoxA";
        // A single slot that accepts targets within ±0.03 on x and z and at zero height offset.
        linkByProperty.maxLinkCount = 1;
        linkByProperty.linkNameSW = "LinkBy_Up";
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMin.y = 0.0f;
        linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMax.y = 0.0f;
        linkByProperty.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkByProperty);
        Lab3D.AddTCBoxA(labObj, "TCBoxA");

        //-----------------------------------
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // The rotation is reset to identity and then rotated by the stored Euler angles, rather
        // than having the angles assigned directly.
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
        // Update is called directly so that links and clamping are settled before the first frame.
        Update();
    }
    void Update()
    {
        GameObject gmeObj;
        Ray ray;

        // With nothing in linkedBys, the desk-based minimum from Awake is restored.
        if (labObj.linkedBys.Count <= 0)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.01f);
        }
        else
        {
            // Only the first entry is used, and the local y of its "JiaZiCenter" child becomes the
            // height offset for the minimum.
            gmeObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid).gmeObj;
            GameObject JiaZi = Lab3D.GetChildGameObjectByName(gmeObj, "JiaZiCenter");
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + JiaZi.transform.localPosition.y, Lab3D.labScene.desktopMin.z + 0.01f);

            // A 0.05-unit ray cast leftward from the linked object checks whether something blocks
            // the tilt.
            ray = new Ray(gmeObj.transform.position, Vector3.left);
            if (Physics.Raycast(ray, out Rayhit, 0.05f))
            {
                GameObject gmeHit = Lab3D.GetRootGameObjectFormChild(Rayhit.collider.gameObject, 1);
                // canRotate ends false only if the hit's root matches a registered lab object;
                // each non-matching entry sets it true. If labObjs is empty, it keeps its previous
                // value.
                foreach (LabObject labObject in Lab3D.labObjs)
                {
                    if (gmeHit == labObject.gmeObj)
                    {
                        canRotate = false;
                        break;
                    }
                    canRotate = true;
                }
            }
            else
            {
                canRotate = true;
            }

            if (canRotate == true)
            {
                // A collider named "JiJieBei2" within 0.12 tilts this object to -45 degrees about
                // z. Non-matching colliders before it reset the tilt to 0, and with no colliders
                // at all the angle is left unchanged.
                Collider[] CHs = Physics.OverlapSphere(transform.position, 0.12f);
                for(int i = 0; i < CHs.Length; i++)
                {
                    Collider CH = CHs[i];
                    if(CH.name == "JiJieBei2")
                    {
                        transform.localEulerAngles = new Vector3(0.0f, 0.0f, -45.0f);
                        break;
                    }
                    transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                }
            }
        }

        // Link positions are written before Lab3D.UpdateLinkTos and again after FixPosition, so
        // the stored positions match the transform after clamping.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject == gmeShiGuan)
        {
            // While the gmeShiGuan object stays in the trigger, the arms are held at 85 and 96
            // degrees; OnTriggerExit returns both to 90.
            JiaZiLeft.transform.localEulerAngles = new Vector3(0.0f, 85.0f, 0.0f);
            JiaZiRight.transform.localEulerAngles = new Vector3(0.0f, 96.0f, 0.0f);
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == gmeShiGuan)
        {
            JiaZiLeft.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);               
            JiaZiRight.transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
        }
    }
    public void UpdateLinkByPropertys()
    {
        // This relies on the single slot added in Awake being at index 0.
        labObj.linkByPropertys[0].position = LinkByCenter.transform.position;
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
        // No snapping happens while the object is on the "CanColliderIgnoreRaycast" layer and
        // Lab3D.mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("CanColliderIgnoreRaycast") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "TCPlane")
            {
                // For a link of any type except "TCPlane", the position becomes the link position
                // plus the relative offset; with several such links, the last one wins.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("CanColliderIgnoreRaycast") || labObj.linkedTos.Count == 1)
            {
                // For a "TCPlane" link, only the z coordinate is taken from the linked object, and
                // only on that layer or when it is the sole link.
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }
}
