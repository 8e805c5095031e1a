/*
 * Registers this object with Lab3D as a LabObject, then watches the fire ParticleSystem reached
 * through gmeJiuJingDeng's chm_chu_lazhu_006 component. When the object comes near a point above
 * gmeJiuJingDeng while that fire plays, it tweens onto a target and sets Lab3D.isFreeze. Two
 * real-time seconds later it moves aside, switches layer, shows gmePlanes and hides its own mesh.
 * Each frame then runs the link updates in a fixed order and ends with Lab3D's position and
 * velocity fixes.
 */
using UnityEngine;

public class chm_chu_HuoChai : MonoBehaviour
{

    public GameObject gmeJiuJingDeng;
    public GameObject gmePlanes;
    private chm_chu_lazhu_006 script_LaZhu;
    private float fTimeStart;
    private float fTimeEnd;


    //------------------------------------------------------------------------------------------------------------

    private LabObject labObj;

    //------------------------------------------------------------------------------------------------------------

    void Awake()
    {
        labObj = new LabObject();
        labObj.gmeObj = gameObject;
        // The shared counter is post-incremented, so each object created this way in the session
        // gets a distinct name.
        gameObject.name = "Lab3D" + Lab3D.ObjNameNO++;
        labObj.name = gameObject.name;
        labObj.prefabName = string.Empty;
        labObj.type = string.Empty;
        labObj.parentName = string.Empty;
        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;
        // Inset 0.03 from the desktop's x and z edges and 0.005 above its floor; for example, a
        // desktopMin x of 0 gives a minimum x of 0.03.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.isRigidbody = false;
        labObj.isCastShadows = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isSeparateXZ = true;
        Lab3D.AddTCBoxA(labObj, "chm_chu_huochai_004");
        Lab3D.labObjs.Add(labObj);
    }

    //------------------------------------------------------------------------------------------------------------

    void Start()
    {
        // This reads gmeJiuJingDeng's component once, so Update depends on that object carrying
        // chm_chu_lazhu_006 when Start runs.
        script_LaZhu = gmeJiuJingDeng.GetComponent<chm_chu_lazhu_006>();

        gmePlanes.SetActive(false);
    }
    /// <summary>
    /// Set once and never cleared, so the start time and the first tween happen only on the first
    /// frame in range.
    /// </summary>
    bool isStart;
    // Update is called once per frame
    void Update()
    {

        if (script_LaZhu.gmeFire.GetComponent<ParticleSystem>().isPlaying)
        {
            // Trigger point is 0.1 above the lamp origin; the snap target below is 0.117 above,
            // 0.017 higher, so the match stays within range after snapping.
            if (Vector3.Distance(gameObject.transform.position, (gmeJiuJingDeng.transform.position + new Vector3(0, 0.1f, 0))) < 0.05f)
            {
                if (!isStart)
                {
                    fTimeStart = Time.realtimeSinceStartup;
                    iTween.MoveTo(gameObject, gmeJiuJingDeng.transform.position + new Vector3(0, 0.117f, 0), 1f);
                    // Held true from the snap until the reveal below.
                    Lab3D.isFreeze = true;
                    isStart = true;
                }

                // realtimeSinceStartup ignores Time.timeScale, so the two-second wait runs even if
                // the game is paused or slowed.
                if (Time.realtimeSinceStartup - fTimeStart > 2)
                {
                    // This target is offset (0.06, 0.05) from the 0.1 trigger point, a distance of
                    // about 0.078, so once the object arrives the 0.05 check fails and this block
                    // stops running.
                    iTween.MoveTo(gameObject, gmeJiuJingDeng.transform.position + new Vector3(0.06f, 0.15f, 0), 1f);
                    // Off the Drag_003 layer, the early return and the z-only branch in
                    // UpdateTransFormForLink no longer apply.
                    gameObject.layer = LayerMask.NameToLayer("Inside_001");
                    gmePlanes.SetActive(true);
                    GetComponent<MeshRenderer>().enabled = false;
                    Lab3D.isFreeze = false;
                }
            }
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Each entry gets the current position before Lab3D.UpdateLinkTos is called in Update.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }

    }

    public void UpdateTransFormForLink()
    {
        // While on Drag_003 with Lab3D.mouseState equal to 1, linked positions are not applied.
        if (gameObject.layer == LayerMask.NameToLayer("Drag_003") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // XT links copy only z from the linked object. Off Drag_003, they do so only when this
            // is the sole link.
            if (linkedTo.linkType == "XT")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("Drag_003"))
                {
                    LabObject linkByProperty = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                    GameObject linkByPropertyObj = linkByProperty.gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkByPropertyObj.transform.position.z);
                }
                else if (labObj.linkedTos.Count == 1)
                {
                    LabObject linkByProperty = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                    GameObject linkByPropertyObj = linkByProperty.gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkByPropertyObj.transform.position.z);
                }
            }
            else
            {
                // Other link types overwrite the whole position, so with several links the last
                // one in the list sets x and y.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }

    }

}
