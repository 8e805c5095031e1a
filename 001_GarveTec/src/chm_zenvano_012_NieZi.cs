/*
 * Registers this object as a lab object in the shared Lab3D lists. Each frame it switches its
 * rigidbody between a frozen, laid-flat state and normal physics, then refreshes its links and
 * clamps its position and velocity. An object named chm_zenvano_011_Na that enters its trigger
 * while unparented becomes its child. Touching a SmallNeudle object while holding it starts a
 * tween and a coroutine that reparent the Na object onto that target, lift this object, move it
 * far away and show messages. The flags isHaveNa and isMove carry this state between the trigger
 * handler, the coroutine and Update.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class chm_zenvano_012_NieZi : MonoBehaviour
{
    /// <summary>
    /// Created in Awake and used by every later method, so Start and Update depend on Awake having
    /// run first.
    /// </summary>
    LabObject labObj;
    public GameObject camera;
    public GameObject bigNieZi;
    public GameObject smallNieZi;
    /// <summary>
    /// Set when a Na object is attached and cleared in PutDownNa; the SmallNeudle branch of
    /// OnTriggerEnter only acts while it is true.
    /// </summary>
    private bool isHaveNa = false;
    /// <summary>
    /// While true, Update forces the layer to Object every frame, so the Table branch cannot freeze
    /// or rotate the rigidbody during the tween.
    /// </summary>
    private bool isMove = false;
    private GameObject NaParent;
    private GameObject Na;

    // Use this for initialization
    void Awake()
    {
        labObj = new LabObject();
        // The counter is read and then incremented, so showName uses ObjNameNO - 1 to get the same
        // number: with a counter of 5, the name ends in 5, the counter becomes 6, and showName
        // ends in 5.
        this.gameObject.name = "chm_zenvano_012_NieZi" + Lab3D.ObjNameNO++;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;

        labObj.isKinematic = false;
        labObj.isUseGravity = false;

        labObj.isMenuEnable = true;

        labObj.gmeObj = this.gameObject;
        labObj.settingDialogName = "";
        labObj.parentName = "";
        labObj.prefabName = "";
        labObj.extension = "";

        labObj.name = this.gameObject.name;
        labObj.showName = "铡刀" + (Lab3D.ObjNameNO - 1);

        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.position0 = this.transform.position;
        labObj.scale0 = this.transform.localScale;

        //菜单属性
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "设置";
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 0;

        //限制器属性
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.001f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 2000, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinVelocity = new Vector3(0, 0, 0);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        Lab3D.AddTCBoxA(labObj, "TCBOX_NAME");

        Lab3D.labObjs.Add(labObj);

    }

    void Start()
    {
        // Rebuilds the transform from the values captured in Awake: rotation is reset to identity
        // before the stored Euler angles are applied.
        labObj.gmeObj.transform.position = labObj.position0;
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
        // Runs one Update immediately, so the physics state and the clamping apply before the
        // first frame.
        this.Update();
    }
    void Update()
    {
        if (isMove)
        {
            this.gameObject.layer = LayerMask.NameToLayer("Object");
        }

        if (this.gameObject.layer == LayerMask.NameToLayer("Table") && Lab3D.mouseState == 1)
        {
            if (this.GetComponent<Rigidbody>() != null)
            {
                // While it is on the Table layer with mouseState 1, it is laid on its side, the
                // minimum height rises to 0.016 and the rigidbody is stopped.
                labObj.gmeObj.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.016f, Lab3D.labScene.desktopMin.z + 0.04f);
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<Rigidbody>().Sleep();
                GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (this.GetComponent<Rigidbody>() != null)
            {
                GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                GetComponent<Rigidbody>().WakeUp();

                // Horizontal velocity is cleared but vertical velocity is kept, so gravity can
                // still act when enabled.
                GetComponent<Rigidbody>().velocity = new Vector3(0f, GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }

        // Link properties are refreshed both before and after FixPosition, so linkToPropertys end
        // up holding the clamped position.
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
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        if (Lab3D.mouseState == 1 && this.gameObject.layer == LayerMask.NameToLayer("Table"))
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != Lab3D.POSITION)
            {
                // A non-POSITION link snaps the tool to the linked object plus its offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // For example, a linked position of (1,0,0) with a relativePosition of (0,0.1,0)
                // puts this object at (1,0.1,0).
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A POSITION link copies only the z of the linked object, and only on the Table layer
            // or when it is the sole link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Table") || labObj.linkedTos.Count == 1)
            {
                GameObject gObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gObj.transform.position.z);
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // The parent == null test stops it from taking a Na object that is already attached
        // elsewhere. The object is placed 0.015 along local x.
        if (other.name.StartsWith("chm_zenvano_011_Na") && other.transform.parent == null)
        {
            other.transform.SetParent(this.transform);
            other.transform.localPosition = new Vector3(0.015f, 0f, 0f);
            Na = other.gameObject;
            isHaveNa = true;
        }
        else if (other.name.StartsWith("HiAsset_LocalCloth_SmallNeudle"))
        {
            if (isHaveNa)
            {
                isMove = true;
                NaParent = other.gameObject;
                // Rises to 0.02 above the target over 1 s while the camera moves to a fixed point
                // and keeps looking at the target.
                this.transform.DOMove(new Vector3(other.transform.position.x, other.transform.position.y + 0.02f, other.transform.position.z), 1f);
                camera.transform.DOMove(new Vector3(0.003f, 0.65f, -0.35f), 1f).OnUpdate(() => camera.transform.LookAt(other.transform));
                StartCoroutine(PutDownNa(0.0025f));
            }
        }
    }
    IEnumerator PutDownNa(float yOffset)
    {
        // Waits 1.5 s, longer than the 1 s tween, so the handover happens after the arrival.
        yield return new WaitForSeconds(1.5f);
        Na.transform.SetParent(NaParent.transform);
        Na.transform.position = new Vector3(NaParent.transform.position.x, NaParent.transform.position.y + yOffset, NaParent.transform.position.z);
        isHaveNa = false;
        this.transform.DOMove(this.transform.position + new Vector3(0f, 0.03f, 0f), 1f);
        yield return new WaitForSeconds(1.2f);
        // After the 1 s lift finishes, the object is moved to a fixed point at y = 1000 and isMove
        // is cleared, which lets Update use the layer again.
        this.transform.position = new Vector3(0f, 1000f, 0f);
        isMove = false;
        _MessageTiShi_S._instance.ShowMessage("MESSAGE_TITLE", "MESSAGE_TEXT");
        WaringMessage._instance.ShowMessageTiShi("WARNING_TEXT");
    }
}
