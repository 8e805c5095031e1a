/*
 * Registers this body as a Lab3D lab object in Awake, with one inbound link point, desktop-inset
 * position limits, rotation limits and rigidbody settings, and Start then reapplies the stored
 * transform and configures its chemistry container. Each frame, a click on KaiGuan toggles
 * labObj.fSwitch2 and the tiShi text. While the switch is on, timeForStart accumulates and drives
 * the child Animator at a slow speed. Update also shows Cylinder only while something is linked on
 * "linkNameIn", then refreshes link positions, snaps to any linked objects and reapplies Lab3D's
 * position and velocity fixes.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_087_QiNang : MonoBehaviour
{

    LabObjectChem labObj;
    GameObject gmeBody;
    public GameObject linkByCenter;

    public GameObject Cylinder;

    public GameObject KaiGuan;

    public TextMesh tiShi;
    private Animator ani;

    bool _switchbool;
    bool isPlayAni ;
    float timeForStart ;
    void Awake()
    {


        labObj = new LabObjectChem();

        labObj.gmeObj = this.gameObject;

        Lab3D.LinkByProperty linkByProperty;

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "linkIn";
        linkByProperty.linkNameSW = "linkNameIn";
        // The accepted window is ±0.01 on x and y but only ±0.0001 on z, so it is far narrower
        // along z.
        linkByProperty.rangeMax.x = 0.01f;
        linkByProperty.rangeMin.x = -0.01f;
        linkByProperty.rangeMax.y = 0.01f;
        linkByProperty.rangeMin.y = -0.01f;
        linkByProperty.rangeMax.z = 0.0001f;
        linkByProperty.rangeMin.z = -0.0001f;
        linkByProperty.maxLinkCount = 1;

        labObj.linkByPropertys.Add(linkByProperty);

        Lab3D.AddTCBoxA(labObj, "Base/lab3dChem/chemCube");


        // Snapshot of the placed transform; Start writes these values back before any physics
        // setup.
        labObj.scale0 = this.transform.localScale;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.position0 = this.transform.position;

        labObj.isCastShadows = true;
       

        labObj.isRigidbody = true;
        // A Rigidbody must already be on this GameObject, otherwise GetComponent returns null and
        // reading mass throws.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.isUseGravity = false;


        labObj.isKinematic = false;

        labObj.prefabName = "Lab3D/Chemexpt/chm_chu/chm_chu_001_chuJiaoJiaZhu010";

        labObj.parentName = string.Empty;
        // Post-increment: with the counter at 5, the name becomes "QiNang5", the counter becomes
        // 6, and showName uses 6 - 1 so both carry 5.
        this.gameObject.name = "QiNang" + Lab3D.ObjNameNO++;
        labObj.name = this.gameObject.name;
        labObj.showName = "基本仪器" + (Lab3D.ObjNameNO - 1);


        labObj.limitPXType = 2;
        // x and z are inset by 0.05 from the desktop bounds (desktopMin.x -1 gives -0.95), while y
        // keeps the desktop values.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);

        labObj.limitPYType = 2;

        labObj.limitPZType = 2;


        labObj.limitEXType = 1;


        labObj.limitMinEulerAngles = new Vector3(0, 180, 0);


        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        // Speed 0 freezes the animation on the first child until the switch is turned on.
        ani = this.transform.GetChild(0).GetComponent<Animator>();
        ani.speed = 0;

        labObj.floatDates.Add(90f);

        Lab3D.labObjs.Add(labObj);

    }

    // Use this for initialization
    void Start()
    {

        gameObject.transform.position = labObj.position0;
        gameObject.transform.localScale = labObj.scale0;
        // Rotation is reset to identity before Rotate so the stored Euler angles are applied
        // absolutely rather than added to the current rotation.
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.Rotate(labObj.eulerAngles0);

        if (labObj.isRigidbody)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
        }

        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        this.labObj.chemContainer.isMiFeng = true;
        this.labObj.chemContainer.isAutoFanYing = false;
        this.labObj.chemContainer.fMaxV = 1000;

        Update();
    }

    // Update is called once per frame
    void Update()
    {

        if (timeForStart < 100)
        {
            // KaiGuan's y angle follows fSwitch2 (1 gives 0°, 0 gives 90°) until 100 seconds of
            // run time, after which it follows the tiShi text instead.
            KaiGuan.transform.localEulerAngles = new Vector3(270, 90 - labObj.fSwitch2 * 90);
        }
        else
        {
            if (tiShi.text == "灯未打开！")
            {
                KaiGuan.transform.localEulerAngles = new Vector3(270, 90);
            }
            else
            {
                KaiGuan.transform.localEulerAngles = new Vector3(270, 0);
            }
        }

        if (this.KaiGuan.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            // mouseState is consumed here so one click toggles only once, and so the drag check on
            // the body further down does not also fire this frame.
            Lab3D.mouseState = 0;

            if (labObj.fSwitch2 == 1)
            {
                tiShi.text = "灯未打开！";
                labObj.fSwitch2 = 0;
            }
            else
            {
                tiShi.text = "灯已打开！";
                labObj.fSwitch2 = 1;
            }
        }

        // timeForStart is not reset in this component, so after 180 seconds any click that turns
        // the switch on is undone in the same frame.
        if (timeForStart > 180)
        {
            labObj.fSwitch2 = 0;
        }

        if (labObj.fSwitch2 == 1)
        {
            // Time accumulates only while switched on: the animation runs at 0.007 for the first
            // 30 seconds, then at 0.015.
            timeForStart += Time.deltaTime;

            if (timeForStart > 30)
            {
                ani.speed = 0.015f;
            }
            else
            {
                ani.speed = 0.007f;
            }
        }
        else
        {
            ani.speed = 0;
        }

        // While the body itself is being dragged, physics is suspended and velocity zeroed.
        // Otherwise the stored flags are restored and only vertical velocity is kept, so the body
        // stops sliding sideways.
        if (this.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "linkNameIn") != null)
        {
            Cylinder.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            Cylinder.GetComponent<Renderer>().enabled = false;    
        }

        // Link positions are refreshed both before and after moving, so the values other objects
        // read match this frame's final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

    }

    /// <summary>
    /// 处理物体的linkByProperty
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        // Index 0 is the single link point added in Awake, and it tracks linkByCenter's world
        // position.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    /// <summary>
    /// 处理物体的linkToProperty
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty labLinkTo in labObj.linkToPropertys)
        {
            labLinkTo.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// 更新物体的位置
    /// </summary>
    public void UpdateTransFormForLink()
    {

        if (this.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {

            // For links other than "linkAll", the body becomes kinematic and sits at the link
            // point plus its stored offset.
            if (linkedTo.linkType != "linkAll")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A "linkAll" link aligns only z with the target object, keeping x and y.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || this.labObj.linkedTos.Count == 1)
            {
                GameObject gmeDest = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y, gmeDest.transform.position.z);
            }
        }

    }


}
