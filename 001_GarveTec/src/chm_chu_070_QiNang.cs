/*
 * Registers the object as a LabObjectChem in Lab3D.labObjs during Awake, then runs a toggle switch
 * on the child found by the "switch" prefix. Each frame, a click (mouseState 1) while the switch
 * is on the Tag_Key layer flips its local Y rotation between 90 (off) and 0 (on), and sets
 * _switchbool and the label text. _switchbool is copied to the chemContainer.isMiFeng of the
 * object registered for gmeNeiDan. While it is on, the animator runs and gas_N2 is added during
 * the first 10 seconds of on-time. The Rigidbody is frozen while dragged or while
 * labRongQi.isQingDao is set, and position then follows linked objects.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System;

public partial class chm_chu_070_QiNang : MonoBehaviour
{
    Vector3 SwitchPos;
    public GameObject gmeNeiDan;
    GameObject GmeSwitch;
    LabObjectChem LabNeiDan;

    LabObjectChem labObj;

    float halfR;

    public GameObject ps1;
    public GameObject ps2;
    public GameObject Text;
    Animator ani;

    bool _switchbool;

    bool isPlayAni;

    float timeForStart;

    void Awake()
    {
        labObj = new LabObjectChem();
        labObj.type = "QiNang";
        labObj.gmeObj = gameObject;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
            labObj.isRigidbody = true;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
        }
        else
        {
            labObj.mass = 1.0F;
        }
        labObj.prefabName = string.Empty;
        labObj.parentName = string.Empty;
        labObj.name = gameObject.name;
        // The switch's start position is captured once so Update can pin it there every frame.
        GmeSwitch = Lab3D.GetChildGameObjectStartsWith(gameObject, "switch");


        SwitchPos = GmeSwitch.transform.localPosition;

        labObj.scale0 = transform.localScale;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.showName = "气囊" + (Lab3D.ObjNameNO - 1);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMinEulerAngles = new Vector3(0, 180, 0);
        labObj.limitMinAngleVelocity = Vector3.zero;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.isCastShadows = true;

        labObj.chemContainer.labObj = labObj;

        Lab3D.AddTCBoxA(labObj, "QiNang");

        Lab3D.labObjs.Add(labObj);

        Text.GetComponent<TextMesh>().text = "TEXT_1";
        Text.SetActive(false);
    }

    void Start()
    {
        ani = transform.GetChild(0).GetComponent<Animator>();

        // This relies on gmeNeiDan's script having added its LabObject during Awake, which Unity
        // runs before any Start. If there is no match, LabNeiDan stays null.
        foreach (LabObject v in Lab3D.labObjs)
        {
            if (v.gmeObj == gmeNeiDan)
            {
                LabNeiDan = v as LabObjectChem;
            }
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Update here writes _switchbool (still false) to isMiFeng, and the next line overrides it
        // with true until the first real frame.
        Update();
        LabNeiDan.chemContainer.isMiFeng = true;
    }

    void Update()
    {
        // Only the switch's rotation may change, so its position is reset in case dragging moved
        // it.
        GmeSwitch.transform.localPosition = SwitchPos;

        if (GmeSwitch.layer == LayerMask.NameToLayer(Tag.Tag_Key))
        {
            if (Lab3D.mouseState == 1)
            {
                Vector3 vc = GmeSwitch.transform.localEulerAngles;
                // Near 0 means on, so the switch turns off at 90. Near 90 turns it on at 0.
                // Setting mouseState to 0 consumes the click so it does not toggle again next
                // frame.
                if (Mathf.Abs(vc.y) < 1)
                {
                    GmeSwitch.transform.localEulerAngles = new Vector3(GmeSwitch.transform.localEulerAngles.x, 90, GmeSwitch.transform.localEulerAngles.z);
                    Lab3D.mouseState = 0;
                    _switchbool = false;
                    Text.GetComponent<TextMesh>().text = "TEXT_1";
                }
                else if (Mathf.Abs(vc.y - 90) < 1)
                {
                    GmeSwitch.transform.localEulerAngles = new Vector3(GmeSwitch.transform.localEulerAngles.x, 0, GmeSwitch.transform.localEulerAngles.z);
                    Lab3D.mouseState = 0;
                    _switchbool = true;
                    Text.GetComponent<TextMesh>().text = "TEXT_2";
                }
            }
        }

        // The switch's layer is given back to Tag_Key whenever the mouse is idle, so it stays
        // clickable.
        if (Lab3D.mouseState == 0)
        {
            GmeSwitch.layer = LayerMask.NameToLayer(Tag.Tag_Key);
        }

        LabNeiDan.chemContainer.isMiFeng = _switchbool;

        // timeForStart grows only while on, so N2 is added once per frame for 10 s of on-time. At
        // 60 fps that is about 600 calls × 3e-5 = 0.018.
        if (timeForStart <= 10)
        {
            if (_switchbool)
            {
                LabNeiDan.chemContainer.AddYP(LabChem.substances.gas_N2, 3e-5f);
            }
        }

        if (_switchbool)
        {
            timeForStart += Time.deltaTime;
            ani.speed = 0.6f;
        }
        else
        {
            ani.speed = 0;
        }

        // && binds tighter than ||, so this reads (dragged on Tag_Key with mouseState 1) or
        // isQingDao.
        if (gameObject.layer == LayerMask.NameToLayer(Tag.Tag_Key) && Lab3D.mouseState == 1 || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Horizontal velocity is cleared and vertical velocity is kept, so the object can
                // fall but not slide.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Link data is synced both before and after the link and transform updates, so linked
        // objects see the position from this frame.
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

    /// <summary>
    /// 实例的改变赋值给属性
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys)
        {
            lp.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer(Tag.Tag_Key) && Lab3D.mouseState == 1)
            return;
        // Some links can move the object to match a linked object. The last matching link in
        // linkedTos wins.
        foreach (Lab3D.LinkedTo labLinkTo in labObj.linkedTos)
        {
            if (labLinkTo.linkType == Tag.Tag_BeiDing)
            {
                // A BeiDing link is applied only when the object is on Tag_Key or it is the only
                // link. Only the z of the linked object is copied.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer(Tag.Tag_Key) && labObj.linkedTos.Count != 1)
                    continue;

                GameObject child = Lab3D.FindLabObjectByGuid(labLinkTo.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,labObj.gmeObj.transform.position.y,child.transform.position.z);
            }
            else
            {
                // Other link types make the body kinematic so physics does not pull it off the
                // linked position plus offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = labLinkTo.linkByProperty.position + labLinkTo.relativePosition;
            }
        }
    }
}
