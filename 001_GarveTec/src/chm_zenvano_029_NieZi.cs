/*
 * Registers a tweezers lab object with the shared Lab3D registry and, each frame, keeps its
 * physics, position limits and links in step with the drag state. When its trigger touches an
 * unparented object whose name starts with "ZhiTiao", it parents that object to itself and swaps
 * the big model for the small one. If it is holding that object and touches a "ChiMaPan" root, it
 * follows a DOTween path over that root, and PutDownZhiTiao then releases the object onto it and
 * lifts the tweezers. Update also raycasts downward and, over a matching "DianZiCheng" object,
 * hands the held object to it. isHaveNa and isMove gate these steps.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_029_NieZi : MonoBehaviour
{
    /// <summary>
    /// Record for the tweezers themselves; labObject below is the record of the object being held.
    /// </summary>
    private LabObject labObj;
    public GameObject bigNieZi, smallNieZi;

    /// <summary>
    /// isHaveNa stays true from pickup until PutDownZhiTiao; isMove stays true from the path start
    /// until the lift tween completes, blocking a second path.
    /// </summary>
    private bool isHaveNa, isMove;

    private GameObject Na;


    private bool isFirstChose;

    private LabObject labObject;

    /// <summary>
    /// ChiMaPan root captured in OnTriggerEnter; Update and PutDownZhiTiao read it afterwards, so
    /// it must stay set until the tweens finish.
    /// </summary>
    private GameObject go;

    private void Awake()
    {
        // The name takes the counter's value before the increment, and showName uses ObjNameNO -
        // 1, so both carry the same number: a counter of 5 gives suffix 5 and leaves the counter
        // at 6.
        this.gameObject.name = "chm_zenvano_029_NieZi" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = "镊子" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "";
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The tweezers stay 0.08 inside the desktop edges in x and 0.04 inside in z, while the y
        // ceiling sits 2000 above the desktop maximum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 2000.0f, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        Lab3D.AddTCBoxA(labObj, "，电子秤A");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30.0f, 30.0f, 0.0f);
        // iCount must match the lengths of strMenu and iMenuState, which are both sized 1 here.
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu[0] = "Eg_Reset";
        labObj.labMenu.iMenuState[0] = 0;
        labObj.settingDialogName = "";
        // Adding the record to labObjs lets other code find it by its gmeObj, the same way
        // Update's scan finds the scale.
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // Rotation is first reset to identity and then rotated by eulerAngles0, so the result
        // equals the saved angles instead of adding to the prefab's rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.localScale = labObj.scale0;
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
        // Running Update once here applies the per-frame logic before the first rendered frame.
        Update();
    }

    void Update()
    {
        Ray ray;
        RaycastHit hit;
        int layerMask;
        GameObject target;
        LabObjectChem labObjectChem;
        int i;
        // While a path is running, both the tweezers and the ChiMaPan root are put on the Default
        // layer; go is always assigned before isMove becomes true.
        if (isMove)
        {
            this.gameObject.layer = LayerMask.NameToLayer("Default");
            go.layer = LayerMask.NameToLayer("Default");
            if (ShowLine.UseObj != null)
            {
                ShowLine.IsResUse = true;
            }
        }
        ray = new Ray(transform.position, Vector3.down);
        // Only the GmeTaiZi layer is excluded, and the ray is 0.02 long, so only a surface
        // directly under the tweezers counts.
        layerMask = 1 << LayerMask.NameToLayer("GmeTaiZi");
        layerMask = ~layerMask;
        if (Physics.Raycast(ray, out hit, 0.02f, layerMask))
        {
            target = Lab3D.GetRootGameObjectFormChild(hit.collider.gameObject, 1);
            labObjectChem = null;
            // Linear scan of labObjs; a match that is not a LabObjectChem becomes null through the
            // as cast.
            if (target.name.StartsWith("DianZiCheng"))
            {
                for (i = 0; i < Lab3D.labObjs.Count; i++)
                {
                    if (Lab3D.labObjs[i].gmeObj == target)
                    {
                        labObjectChem = Lab3D.labObjs[i] as LabObjectChem;
                        break;
                    }
                }
            }
            if (labObjectChem != null && isHaveNa
                && (labObjectChem.chemContainer.GetYPIndex("DianZiChengB") != -1 || labObjectChem.chemContainer.GetYPIndex("DianZiChengA") != -1))
            {
                // Na is reparented to the scale and tweened over 0.5 s to 0.006 above the scale's
                // origin, and the tweezers are then moved to (0, 1000, 0).
                this.gameObject.transform.position = new Vector3(labObjectChem.gmeObj.transform.position.x, this.gameObject.transform.position.y, labObjectChem.gmeObj.transform.position.z);
                Na.transform.parent = labObjectChem.gmeObj.transform;
                iTween.MoveTo(Na, new Vector3(labObjectChem.gmeObj.transform.position.x, labObjectChem.gmeObj.transform.position.y + 0.006f, labObjectChem.gmeObj.transform.position.z), 0.5f);
                this.gameObject.transform.position = new Vector3(0, 1000, 0);
            }
        }
        // On the Default layer with mouseState 1, the tweezers are turned to -90 on z, their
        // minimum y is raised from 0.005 to 0.016 above the desktop, gravity is turned off and
        // velocity is cleared.
        if (this.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -90.0f);
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.016f, Lab3D.labScene.desktopMin.z + 0.04f);
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
        }
        // Links are applied before the position and velocity are clamped, and the properties are
        // refreshed again afterwards so linked objects see the clamped position.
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
        return; 
    }

    public void UpdateLinkToPropertys()
    {
        // Each link-to entry receives the current world position.
        foreach (Lab3D.LinkToProperty x in labObj.linkToPropertys)
        {
            x.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // In the same state Update treats specially, links are skipped so they don't override the
        // position set this frame.
        if (this.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo y in labObj.linkedTos)
        {
            // A non-Lid link makes the body kinematic and snaps it to the linked position plus its
            // offset: a link at (1,0,0) with an offset of (0,0.1,0) gives (1,0.1,0).
            if (y.linkType != "Lid")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = y.linkByProperty.position + y.relativePosition;
                continue;
            }
            // A Lid link only copies the linked object's z, and only on the Default layer or when
            // it is the sole link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
            {
                GameObject go;
                go = Lab3D.FindLabObjectByGuid(y.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y,go.transform.position.z);
            }
        }
    }

    //碰到镊子就移动至固定位置
    private void OnTriggerEnter(Collider other)
    {
        // Requiring no parent means an object already held or already placed on a ChiMaPan is not
        // picked up again.
        if (other.name.StartsWith("ZhiTiao") && other.transform.parent == null)
        {
            labObject = Lab3D.FindLabObjectByGameObject(other.gameObject);
            labObject.isUseGravity = false;
            // The trigger keeps the held object from colliding with the tweezers, and with gravity
            // off it stays at its local 0.01 x offset.
            other.GetComponent<BoxCollider>().isTrigger = true;
            other.transform.SetParent(transform);
            other.transform.localPosition = new Vector3(0.01f, 0, 0);
            Na = other.gameObject;
            isHaveNa = true;
            bigNieZi.SetActive(false);
            smallNieZi.SetActive(true);
            return;
        }

        if (!isHaveNa)
        {
            return;
        }

        go = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
        if (!go.name.StartsWith("ChiMaPan"))
        {
            return;
        }
        if (isMove)
        {
            return;
        }
        isMove = true;
        // The path rises to 0.1 above go at the current x and z, crosses over go's centre, then
        // drops to 0.04 above it, all over 1.5 s.
        Vector3[] path = new Vector3[3];
        path[0] = new Vector3(this.transform.position.x, go.transform.position.y + 0.1f, this.transform.position.z);
        path[1] = new Vector3(go.transform.position.x, go.transform.position.y + 0.1f, go.transform.position.z);
        path[2] = new Vector3(go.transform.position.x, go.transform.position.y + 0.04f, go.transform.position.z);
        this.transform.DOPath(path, 1.5f).OnComplete(PutDownZhiTiao);

        // The child named "dianzi" slides at the same time to 0.045 below go's x over 0.5 s.
        GameObject goChild = Lab3D.GetChildGameObjectByName(go, "dianzi");
        goChild.transform.DOMoveX(go.transform.position.x -0.045f, 0.5f);
    }

    private void PutDownZhiTiao()
    {
        // The collider and gravity are restored and the object is parented to go, so it moves with
        // it; isMove clears only after the 0.5 s lift finishes.
        isHaveNa = false;
        labObject.gmeObj.GetComponent<BoxCollider>().isTrigger = false;
        labObject.isUseGravity = true;
        labObject.gmeObj.transform.parent = go.transform;
        this.transform.DOMoveY(go.transform.position.y + 0.1f, 0.5f).OnComplete(() =>
        {
            isMove = false;
        });
    }

    private void yu()
    {
        isMove = false;
    }
}
