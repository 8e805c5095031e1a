/*
 * Registers a chemistry-lab object with Lab3D when it wakes, then each frame adjusts its tilt,
 * opens or closes its two slide children, clamps its position and follows any links. Everything
 * turns on the shared flag labObj.isSongKaiIng. Start sets it true (open), and OnTriggerStay sets
 * it false after grabbing a "YeTi" collider as a child. While the flag is false, lastObjPos
 * records the held object's position. Once the flag is true again, the "Jia" child is destroyed
 * after the "yp" child moves more than 0.04 away from that recorded spot.
 */
using UnityEngine;

public partial class chm_chu_038_NieZi : MonoBehaviour
{
    /// <summary>
    /// World position of the held "YeTi" child, sampled every frame while closed and compared with
    /// the "yp" child after opening.
    /// </summary>
    Vector3 lastObjPos;
    GameObject gmeObjMain;
    LabObject labObj;

    GameObject gmeBody, gmeYPKL, gmeNZyp,gmeLeft,gmeRight;
    bool NieZiHaveSolid = false;

    bool isJiaQu = false;


    void Awake()
    {
        gmeObjMain = this.gameObject;
        // The shared counter is post-incremented, so each instance gets a distinct name, which
        // labObj.name then copies.
        gmeObjMain.name = "化工实验_" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.name = gmeObjMain.name;
        labObj.gmeObj = gmeObjMain;
        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;
        labObj.type = "化工实验";
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.mass = 0;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.position0 = this.transform.position;
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        // The floor sits 0.006 above the desktop minimum. Update raises it to 0.056 while tilted
        // and holding a "YeTi" child, then restores 0.006 when not tilted.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        labObj.limitPXType = 2;
        labObj.limitPZType = 2;
        labObj.limitPYType = 2;
        labObj.scale0 = this.transform.localScale;
        Lab3D.AddTCBoxA(labObj, "化工实验");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        // Two menu slots are allocated, but only slot 0 is labelled and given a state (1 here).
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "开始";
        labObj.labMenu.iCount = 2;
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;

        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        gmeNZyp = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "yp");
        gmeLeft = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Silde_left");
        gmeRight= Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Silde_right");
        // Starts open so that OnTriggerStay can grab an object.
        labObj.isSongKaiIng = true;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one Update pass right away so tilt, slide angles and clamping take effect before
        // the first frame. This depends on the child lookups above.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 vE = this.transform.localEulerAngles;
        // Counts as tilted when z is within 1 degree of 270; 269.5 qualifies, 268 does not.
        if (Mathf.Abs(vE.z - 270) < 1)
        {
            Vector3 vP = this.transform.position;
            if (vP.y < 0.056f && Lab3D.GetChildGameObjectStartsWith(this.gameObject, "YeTi") != null)
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.056f, Lab3D.labScene.desktopMin.z);
            }
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        }

        // Casts 0.19 straight down from the "yp" child, testing only the "Solid" layer.
        Ray r = new Ray(gmeNZyp.transform.position, Vector3.down);
        RaycastHit hitInfo;
        int layerMask = 1 << LayerMask.NameToLayer("Solid");
        if (Physics.Raycast(r, out hitInfo, 0.19f, layerMask))
        {

            GameObject gme = Lab3D.GetRootGameObjectFormChild(hitInfo.collider.gameObject, 1);
            LabObjectChem lo = Lab3D.FindLabObjectByGameObject(gme) as LabObjectChem;
            // Tilts only over an object whose root name starts with "TI_bolibei" and whose
            // container is not sealed. A hit on anything else leaves the angle as it was.
            if (lo != null && lo.name.StartsWith("TI_bolibei") && !lo.chemContainer.isMiFeng)
            {
                this.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 270);
            }
        }
        else
        {
            // A miss always resets z to 0, so the tilt lasts only while the ray keeps hitting.
            this.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
        }

        if (labObj.isSongKaiIng)
        {
            gmeLeft.transform.localEulerAngles = new Vector3(0, 0, 0);
            gmeRight.transform.localEulerAngles = new Vector3(0, 0, 0);

            // After release, moving the "yp" child 0.05 from the last held position passes the
            // 0.04 threshold and removes "Jia".
            if (Vector3.Distance(gmeNZyp.transform.position, lastObjPos) > 0.04f)
            {
                Destroy(Lab3D.GetChildGameObjectByName(this.gameObject, "Jia"));
            }
        }
        else
        {
            // Closed slides are turned ±1.5 degrees about z toward each other.
            gmeLeft.transform.localEulerAngles = new Vector3(0, 0, 1.5f);
            gmeRight.transform.localEulerAngles = new Vector3(0, 0, -1.5f);

            GameObject gmeOBJ = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "YeTi");
            if (gmeOBJ != null)
            {
                lastObjPos = gmeOBJ.transform.position;
            }
        }

        // Under auto control, menu slot 0 reads 2 while holding and 0 while open. A state of -1
        // keeps it untouched.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl && labObj.labMenu.iMenuState[0] != -1)
        {
            labObj.labMenu.iMenuState[0] = 2;
            if (labObj.isSongKaiIng)
            {
                labObj.labMenu.iMenuState[0] = 0;
            }
        }

        // Properties are refreshed, links applied, then the position is clamped and properties
        // refreshed again, so linked objects read the clamped position.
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
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty lo in labObj.linkToPropertys)
        {
            // Publishes this object's current world position to each property it exposes for
            // linking.
            lo.position = labObj.gmeObj.transform.position;
        }
    }


   public void UpdateTransFormForLink()
    {
        // While on the "Solid" layer with mouseState 1, links do not move the object.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Solid"))
        {
            if (Lab3D.mouseState == 1)
                return;
        }

        foreach (Lab3D.LinkedTo lo in labObj.linkedTos)
        {
            if (lo.linkType != "Yi")
            {
                // Non-"Yi" links place the object at the linked property's position plus the
                // stored offset.
                Vector3 vpos = lo.linkByProperty.position + lo.relativePosition;
                labObj.gmeObj.transform.position = vpos;
                labObj.gmeObj.transform.position = vpos;
                continue;
            }

            // "Yi" links apply only on the "Solid" layer or when there is a single link, and then
            // copy just the target's z.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Solid") && labObj.linkedTos.Count != 1)
                continue;

            GameObject gmeTarget = null;
            gmeTarget = Lab3D.FindLabObjectByGuid(lo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTarget.transform.position.z);
        }




    }


   private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerStay(Collider other)
    {
        if (!other.name.StartsWith("YeTi"))
            return;
        if (!labObj.isSongKaiIng)
            return;
        if (HaveTiDai(labObj))
            return;

        // Reparents the collider with a fixed local pose, then clears the flag so no further grabs
        // happen until it is set again.
        other.gameObject.transform.SetParent(this.transform);
        other.gameObject.transform.localPosition = new Vector3(0.0036f, -0.00185f, 0);
        other.gameObject.transform.localEulerAngles = new Vector3(2.2206f, 12.7419f, 16.3111f);
        labObj.isSongKaiIng = false;
    }

    private void OnTriggerExit(Collider other)
    {
        
    }

    bool HaveTiDai(LabObject labobj)
    {
        bool flag;
        // Reports true exactly when some child's name starts with "Jia", which blocks a new grab.
        GameObject gmeChild = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Jia");
        if (gmeChild != null)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }

        return flag;

    }




}
