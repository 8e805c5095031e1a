/*
 * Registers a scissors-like lab object with Lab3D, keeps it clamped to the desktop and in step
 * with its links every frame, and reacts when it touches "aid_" objects. Awake builds the
 * LabObjectChem record and its limits. Start applies the stored transform and runs one update
 * pass. Update then runs the link refreshes, Lab3D.UpdateLinkTos, UpdateTransFormForLink and the
 * Lab3D fixes, in that order. limitEXType is state shared by Update and OnTriggerEnter: the
 * trigger acts only after Update has set it to 1.
 */
using UnityEngine;

public class chm_zenvano_048_JianDao : MonoBehaviour
{
    private LabObject labObj;
    private Animator anima;
    private BoxCollider box;

    public chm_zenvano_048_JianDao() { }

    void Awake()
    {
        // The counter is read and then incremented, so the showName below subtracts 1 to reuse the
        // same number: with ObjNameNO at 5, name is "jd46_5", showName is "jd_46_5", and the
        // counter becomes 6.
        name = "jd46_" + (Lab3D.ObjNameNO++);
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = name;
        labObj.showName = "jd_46_" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "jd";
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
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        // The x and y maxima are raised by 1000, so the limits also cover the far-off (1000, 1000,
        // 0) position the trigger handler moves the object to.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f + 1000f, Lab3D.labScene.desktopMax.y + 1000f, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        // Only stored here; rotation limits stay off (0) until the first pick-up.
        labObj.limitMinEulerAngles = new Vector3(70f, 90f, 0f);
        Lab3D.AddTCBoxA(labObj, "jd_046_jdB1");
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Rotation is reset to identity before the stored Euler angles are applied, so Rotate
        // starts from a known pose.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.localScale = labObj.scale0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one update pass at once, so links and clamping take effect before the first frame.
        Update();
    }

    void Update()
    {
        // limitEXType doubles as a one-time flag: the first pick-up while on LabMove with
        // mouseState 1 sets it to 1, so this block runs only once.
        if (labObj.limitEXType == 0)
        {
            if (gameObject.layer == LayerMask.NameToLayer("LabMove"))
            {
                if (Lab3D.mouseState == 1)
                {
                    labObj.limitEXType = 1;
                    // After the first pick-up, the lowest allowed height rises to 0.05 above the
                    // desktop, and the object is turned to a fixed pose.
                    labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.05f, Lab3D.labScene.desktopMin.z + 0.005f);
                    gameObject.transform.localEulerAngles = new Vector3(70f, 180f, 90f);
                }
            }
        }
        // Link properties are refreshed both before and after the clamp, so outgoing links carry
        // this frame's final position.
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
        // Copies the current world position into every outgoing link, so whatever reads those
        // links follows this object.
        foreach (Lab3D.LinkToProperty lt in labObj.linkToPropertys)
        {
            lt.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While the user drags the object (LabMove layer with mouseState 1), links do not move it,
        // which leaves the drag in control.
        if (gameObject.layer == LayerMask.NameToLayer("LabMove"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }
        foreach (Lab3D.LinkedTo lded in labObj.linkedTos)
        {
            if (lded.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                // A link of another type snaps the scissors to the
                // linked position plus its offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lded.linkByProperty.position + lded.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("LabMove") || labObj.linkedTos.Count == 1)
            {
                GameObject linkObj = Lab3D.FindLabObjectByGuid(lded.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkObj.transform.position.z);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Reacts only to objects whose names start with "aid_", and only after the first pick-up
        // has set limitEXType to 1.
        if (other.name.StartsWith("aid_"))
        {
            if (labObj.limitEXType == 1)
            {
                if (ShowLine.UseObj == gameObject)
                {
                    ShowLine.IsResUse = true;
                }
                anima = other.GetComponent<Animator>();
                box = other.GetComponent<BoxCollider>();
                // The scissors are parked far off the desktop, out of view, rather than destroyed.
                gameObject.transform.position = new Vector3(1000f, 1000f, 0f);
                Vector3 pos = other.transform.position;
                // Keeps the other object at least 0.11 high: one at y 0.08 is lifted to 0.11,
                // while one at 0.2 is left as it is.
                if (pos.y < 0.11f)
                {
                    other.transform.position = new Vector3(other.transform.position.x, 0.11f, other.transform.position.z);
                }
                // Starts the other object's animation and reshapes its box collider to match.
                anima.SetBool("state", true);
                box.center = new Vector3(0.02f, 0, -0.04f);
                box.size = new Vector3(0.1f, 0.1f, 0.08f);
                _MessageTiShi_S._instance.ShowMessage("jd_46_tt1", "JD_046_JdCxsyTT1");
            }
        }
    }
}
