/*
 * Registers this object as a lab record and lets it take a copy of a solid child from a source
 * object and release it at a target. Awake builds and registers the LabObjectChem record. Start
 * finds child parts by name prefix and runs Update once. Each Update adjusts the lower height
 * limit, recomputes whether a copy is held and syncs link positions in a fixed order. The trigger
 * callbacks do the taking and releasing, sharing NieZiHaveSolid and gmeYPKL with Update.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using System;

public class chm_chu_040_NieZi : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObjectChem labObj;
    GameObject gmeBody;
    GameObject gmeYPKL;
    GameObject gmeNZyp;
    GameObject gmeLeft;
    GameObject gmeRight;



    /// <summary>
    /// True while a child whose name starts with YPKL0 is attached; Update recomputes it every
    /// frame from the children, and the trigger handlers read it to choose between taking a copy
    /// and releasing one.
    /// </summary>
    private bool NieZiHaveSolid;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;
        // Post-increment: if the counter is 5, the name becomes LabObject5 and the counter moves
        // to 6, so each instance gets its own name.
        gmeObjMain.name = "LabObject" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.prefabName = "";
        labObj.type = "chm_chu_040_NieZi";

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;



        labObj.isRigidbody = false;
        labObj.mass = 0f;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;

        labObj.parentName = "";


        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The default floor sits 0.006 above the desktop minimum; Update raises it to 0.056 while
        // the object is turned to z = 270.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);

        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        Lab3D.AddTCBoxA(labObj, "chm_chu_040_NieZi");



        Lab3D.labObjs.Add(labObj);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // gmeNZyp is the point a source must come within 0.01 of before a copy is taken; gmeLeft
        // and gmeRight are turned to ±1.5 degrees on z when a copy is taken and back to 0 when it
        // is released.
        gmeNZyp = Lab3D.GetChildGameObjectStartsWith(gameObject, "NieZiKouNeiBu0");

        gmeLeft = Lab3D.GetChildGameObjectStartsWith(gameObject, "NieZiKouZuo0");
        gmeRight = Lab3D.GetChildGameObjectStartsWith(gameObject, "NieZiKouYou0");


        // Awake sets isRigidbody to false, so this block runs only if the record says otherwise by
        // now.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();


        // Runs one Update pass so the limits, the held flag and the link positions are set before
        // the first frame.
        Update();

    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        Vector3 OldAutoGangangRotationTrans = transform.localEulerAngles;
        // localEulerAngles.z lies in 0 to 360, so 269.5 counts as turned and 271 does not, because
        // a difference of exactly 1 fails the test.
        if (Mathf.Abs(OldAutoGangangRotationTrans.z - 270) < 1)
        {
            Vector3 transforOld = transform.position;
            // The check uses the world y, not y relative to the desktop. When the object is turned
            // and y is 0.056 or higher, the previous limit is kept.
            if (transforOld.y < 0.056f)
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.056f, Lab3D.labScene.desktopMin.z);
            }
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        }

        // A copy is counted as held only when there are more than three children and one of them
        // has a name starting with YPKL0.
        if (gameObject.transform.childCount > 3)
        {
            if (Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "YPKL0") != null)
            {
                NieZiHaveSolid = true;
            }
            else
            {
                gmeYPKL = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "YPKL0");
                NieZiHaveSolid = false;
            }
        }
        else
        {
            NieZiHaveSolid = false;
        }

        // The link properties are refreshed before the links are applied and again after clamping,
        // so anything linked to this object sees the final clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {

        //LinkedTo:Propertty:position:relativePosition
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Writes the current world position into every entry. With an empty list, nothing
            // changes.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("InBeaker") && Lab3D.mouseState == 1)  //进入容器，临时不跟随
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType == "property")
            {
                // Property links only copy z from the linked object, and only when inside a beaker
                // or when this is the only link; x and y stay as they are.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("InBeaker") || labObj.linkedTos.Count == 1)
                {
                    GameObject linkByObjLast = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkByObjLast.transform.position.z);
                }
                continue;
            }

            // Any other link places the object at the linked property's position plus the stored
            // offset.
            labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerEnter(Collider other)
    {
        if (other.name.StartsWith("NieZiHua0"))
        {
            if (!NieZiHaveSolid)
            {
                LabObjectChem labSource = Lab3D.FindLabObjectByName(other.name) as LabObjectChem;
                // Turning only happens when the source holds a component whose wutai is GTLY and
                // nothing is linked to the source.
                if (HaveGTSolide(labSource))
                {
                    if (labSource.linkedBys.Count == 0)
                    {
                        Vector3 oldAngles = gameObject.transform.localEulerAngles;
                        // Setting z to 270 meets the turned test used by Update and OnTriggerStay.
                        gameObject.transform.localEulerAngles = new Vector3(oldAngles.x, oldAngles.y, 270);
                    }
                }
            }
        }

        if (other.name.StartsWith("NieZiXT0"))
        {
            // Release: the copy is unparented, the side parts are reset and physics is switched to
            // non-kinematic without gravity before the copy is destroyed.
            if (NieZiHaveSolid && gmeYPKL != null)
            {
                gmeYPKL.transform.parent = null;
                gmeLeft.transform.localEulerAngles = new Vector3(0, 0, 0);
                gmeRight.transform.localEulerAngles = new Vector3(0, 0, 0);
                gmeYPKL.GetComponent<Rigidbody>().isKinematic = false;
                gmeYPKL.GetComponent<Rigidbody>().useGravity = false;

                LabObjectChem labYPGT = Lab3D.FindLabObjectByName(other.name) as LabObjectChem;
                if (labYPGT != null)
                {
                    // The target's container gains 0.015 of KongQi each time a held copy is
                    // released into it.
                    labYPGT.chemContainer.AddYP("KongQi", 0.015f);
                }
                Destroy(gmeYPKL);
                gmeYPKL = null;
            }
        }

        // Same release steps as above, for this second kind of target.
        if (other.name.StartsWith("ShiYouGanTing0"))
        {
            if (NieZiHaveSolid && gmeYPKL != null)
            {
                gmeYPKL.transform.parent = null;
                gmeLeft.transform.localEulerAngles = new Vector3(0, 0, 0);
                gmeRight.transform.localEulerAngles = new Vector3(0, 0, 0);
                gmeYPKL.GetComponent<Rigidbody>().isKinematic = false;
                gmeYPKL.GetComponent<Rigidbody>().useGravity = false;

                LabObjectChem labTarget = Lab3D.FindLabObjectByName(other.name) as LabObjectChem;
                if (labTarget != null)
                {
                    labTarget.chemContainer.AddYP("KongQi", 0.015f);
                }
                Destroy(gmeYPKL);
                gmeYPKL = null;
            }
        }

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerStay(Collider other)
    {
        if (other.name.StartsWith("NieZiHua0"))
        {
            if (!NieZiHaveSolid)
            {
                LabObjectChem labSource = Lab3D.FindLabObjectByName(other.name) as LabObjectChem;
                if (HaveGTSolide(labSource) && gmeYPKL == null)
                {
                    Vector3 angles = transform.localEulerAngles;
                    // Taking needs the object turned to within 1 degree of z = 270 and the inner
                    // point within 0.01 of the source's position.
                    if (Mathf.Abs(angles.z - 270) < 1 && Vector3.Distance(gmeNZyp.transform.position, other.transform.position) < 0.01f)
                    {
                        // The flag is set before the source child is looked up. If no such child
                        // exists, the flag stays true only until the next Update recomputes it
                        // from the children.
                        NieZiHaveSolid = true;

                        GameObject YPKL_YFT_FINAL = Lab3D.GetChildGameObjectStartsWith(other.transform.gameObject, "YPKL0");
                        if (YPKL_YFT_FINAL != null)
                        {
                            gmeYPKL = Instantiate(YPKL_YFT_FINAL, gmeNZyp.transform.position, new Quaternion(0, 0, 0, 0));
                            // Renaming the clone to YPKL0 lets the prefix lookups in Update find
                            // it.
                            gmeYPKL.transform.name = "YPKL0";
                            gmeYPKL.transform.parent = transform;
                            gmeYPKL.transform.localScale = new Vector3(0.0005f, 0.001f, 0.0003f);

                            // Each matching KongQi entry loses 0.005, and the container is updated
                            // after each change.
                            for (int i = 0; i < labSource.chemContainer.yp.Count; i++)
                            {
                                if (labSource.chemContainer.yp[i].symbol == "KongQi")
                                {
                                    labSource.chemContainer.yp_mol[i] -= 0.005f;

                                    LabRongQi.UpdateChemContainer(labSource.chemContainer, 0);
                                }
                            }

                            // Enables the clone's own script, and the side parts close to ±1.5
                            // degrees to show the copy is held.
                            gmeYPKL.GetComponent<chm_chu_040_YPKL>().enabled = true;
                            gmeLeft.transform.localEulerAngles = new Vector3(0, 0, 1.5f);
                            gmeRight.transform.localEulerAngles = new Vector3(0, 0, -1.5f);
                        }
                    }
                }
            }
        }
    }




    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerExit(Collider other)
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool HaveGTSolide(LabObjectChem labobj)
    {
        bool result = false;
        // Scans every entry and returns true if any has wutai GTLY. An empty list gives false.
        for (int i = 0; i < labobj.chemContainer.yp.Count; i++)
        {
            if (labobj.chemContainer.yp[i].wutai == "GTLY")
            {
                result = true;
            }
        }
        return result;
    }
}
