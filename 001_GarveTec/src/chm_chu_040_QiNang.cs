/*
 * Registers the object with Lab3D as a chemistry lab object with placement and motion limits, and
 * drives its "qiangYa" switch child. Each click on the switch toggles `_switchbool`, which in turn
 * sets the `isMiFeng` flag on the container of the `gmeNeiDan` object. While the switch is on,
 * each frame adds water to that container, advances a timer and runs the child Animator. Each
 * frame also sets the Rigidbody's hold behaviour and runs the link-update sequence; Awake must run
 * before Start because Start uses `labObj`.
 */
using UnityEngine;

public partial class chm_chu_040_QiNang : MonoBehaviour
{
    /// <summary>
    /// Rest position of the switch, captured in Awake and written back every frame so the switch
    /// rotates but never moves.
    /// </summary>
    Vector3 SwitchPos;
    public GameObject gmeNeiDan;
    GameObject GmeSwitch;
    LabObjectChem LabNeiDan;
    LabObjectChem labObj;
    private float halfR;
    public GameObject ps1;
    public GameObject ps2;
    public GameObject Text;
    Animator ani;
    /// <summary>
    /// Switch state; true between a click that turned the switch to 0 degrees and the next click
    /// that turned it back to 90.
    /// </summary>
    bool _switchbool = false;
    bool isPlayAni = false;
    /// <summary>
    /// Seconds accumulated only while the switch is on; it is never reset, so turning the switch
    /// off and on resumes from the earlier total.
    /// </summary>
    float timeForStart = 0f;



    void Awake()
    {

        labObj = new LabObjectChem();
        //mdlList
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // The display name uses the current `Lab3D.ObjNameNO` minus one.
        labObj.showName = "φ" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;
        labObj.prefabName = string.Empty;
        labObj.type = "QiNang";

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // `isRigidbody` and `mass` come from the actual component; a missing Rigidbody falls back
        // to mass 1.
        Rigidbody rbd = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rbd != null)
        {
            labObj.mass = rbd.mass;
            labObj.isRigidbody = true;
        }
        else
            labObj.mass = 1f;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The position limits span the desktop bounds, inset by `halfR` on x and z only.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 180, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;

        labObj.limitMinAngleVelocity = Vector3.zero;

        Lab3D.AddTCBoxA(labObj, "QiNang");
        Lab3D.labObjs.Add(labObj);

        //scriptLink
        GmeSwitch = Lab3D.GetChildGameObjectStartsWith(gameObject, "qiangYa");
        SwitchPos = GmeSwitch.transform.localPosition;

        Text.GetComponent<TextMesh>().text = "液体";
        Text.SetActive(false);
    }

    void Start()
    {

        // Speed 0 freezes the animation until the switch is turned on.
        ani = transform.GetChild(0).GetComponent<Animator>();
        ani.speed = 0;

        // Finds the registered lab object whose `gmeObj` is `gmeNeiDan`, then puts the starting
        // 2.0 of H2O into its container.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeNeiDan)
            {
                LabNeiDan = item as LabObjectChem;
                LabNeiDan.chemContainer.AddYP("H2O", 2.0f);
            }
        }


        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);


        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one frame of switch, physics and link logic immediately, so the object is
        // consistent before its first regular frame.
        Update();
        LabNeiDan.chemContainer.isMiFeng = true;
    }

    void Update()
    {
        GmeSwitch.transform.localPosition = SwitchPos;

        // Reacts only when the switch itself was clicked. Resetting `mouseState` to 0 consumes the
        // click, so one click flips the switch exactly once, between about 0 and about 90 degrees.
        if (GmeSwitch.layer == LayerMask.NameToLayer("chemObjectCbild") && Lab3D.mouseState == 1)
        {
            Vector3 _GmeWenDu = GmeSwitch.transform.localEulerAngles;
            if (Mathf.Abs(_GmeWenDu.y) < 1f)
            {
                GmeSwitch.transform.localEulerAngles = new Vector3(GmeSwitch.transform.localEulerAngles.x, 90, GmeSwitch.transform.localEulerAngles.z);
                Lab3D.mouseState = 0;
                _switchbool = false;
                Text.GetComponent<TextMesh>().text = "液体";
            }
            else
            {
                Vector3 _GmeWenDu1 = GmeSwitch.transform.localEulerAngles;
                if (Mathf.Abs(_GmeWenDu1.y - 90) < 1f)
                {
                    GmeSwitch.transform.localEulerAngles = new Vector3(GmeSwitch.transform.localEulerAngles.x, 0, GmeSwitch.transform.localEulerAngles.z);
                    Lab3D.mouseState = 0;
                    _switchbool = true;
                    Text.GetComponent<TextMesh>().text = "气囊";
                }
            }
        }

        // Once the mouse is released, the switch returns to the normal layer and stops counting as
        // clicked.
        if (Lab3D.mouseState == 0)
        {
            GmeSwitch.layer = LayerMask.NameToLayer("chemObject");
        }

        LabNeiDan.chemContainer.isMiFeng = _switchbool;
        // Whenever the switch is off, both particle systems are cleared and the second one is
        // stopped.
        if (!LabNeiDan.chemContainer.isMiFeng)
        {
            ps1.GetComponent<ParticleSystem>().Clear();
            ps2.GetComponent<ParticleSystem>().Clear();
            ps2.GetComponent<ParticleSystem>().Stop();
        }

        if (_switchbool == true)
        {
            // The amount added is fixed per frame, not per second. For example, at 60 frames per
            // second the 15 seconds of adding are about 900 frames, or roughly 0.27 of H2O on top
            // of the starting 2.0.
            if (timeForStart < 15)
            {
                LabNeiDan.chemContainer.AddYP("H2O", 0.0003f);
            }

            timeForStart += Time.deltaTime;
            // The animation plays at 0.2 for the first 10 switched-on seconds and at 0.6 after
            // that.
            if (timeForStart > 10)
            {
                ani.speed = 0.6f;
            }
            else
            {
                ani.speed = 0.2f;
            }
        }
        else
        {
            ani.speed = 0;
        }

        // While the object is held, or while `isQingDao` is set, it floats with zero velocity.
        // Otherwise the stored flags are restored and only vertical velocity is kept, so it can
        // fall but not slide.
        bool isHeld = gameObject.layer == LayerMask.NameToLayer("chemObjectCbild") && Lab3D.mouseState == 1;
        if (isHeld || labObj.labRongQi.isQingDao == true)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }

        // The link properties are refreshed both before and after `Lab3D.UpdateLinkTos` and the
        // transform snap, so linked objects read the position from after the move.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Publishes this object's current world position to every link that points at it.
        foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
        {
            item.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Skips all link snapping while the object is being dragged.
        if (labObj.gmeObj.layer == LayerMask.NameToLayer("chemObjectCbild"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }

        foreach (Lab3D.LinkedTo item in labObj.linkedTos)
        {
            if (item.linkType == "position")
            {
                GameObject _gme = null;
                // A position link is followed only while the object is on the held layer or has
                // exactly one link, and then only the z coordinate is copied from the linked
                // object.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("chemObjectCbild") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }
                _gme = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, _gme.transform.position.z);
            }
            else
            {
                // Links of any other type make the body kinematic and snap it to the linked
                // property's position plus the stored offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
            }
        }
    }

}
