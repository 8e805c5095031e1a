/*
 * Lets a pair of tweezers take an Na piece from the gmeGuangKouPing container and place it on a
 * PeiYangMin or NaChaZhi object. Awake registers the object in Lab3D.labObjs, and Start finds the
 * container's LabObjectChem in that list. Update casts a short ray downward to find a placement
 * target, and OnTriggerEnter handles pickup. Shared flags (isHaveNa, isMove, canGetNa) and the
 * Na/NaParent references pass state between them. DOTween moves and coroutines with matching waits
 * run each step, and each coroutine clears isMove when it ends.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class chm_zenvano_011_NieZi : MonoBehaviour {

    public GameObject gmeGuangKouPing;
    /// <summary>
    /// Found in Start by matching gmeGuangKouPing; stays null if no registered object matches, yet
    /// OnTriggerEnter reads its linkedBys.
    /// </summary>
    private LabObjectChem labGuangKouPing;

    public GameObject bigNieZi;
    public GameObject smallNieZi;

    /// <summary>
    /// True while a piece is held; set by both OnTriggerEnter paths and cleared by the two put-down
    /// coroutines.
    /// </summary>
    public bool isHaveNa;
    public GameObject NaShape;

    /// <summary>
    /// Only ever set to true, in Update while this object is on SkeletonUI with mouseState 1;
    /// OnTriggerEnter requires it before taking from the container.
    /// </summary>
    private bool canGetNa;
    /// <summary>
    /// Assigned only in waitForNa; both placement branches in Update need it to be non-null.
    /// </summary>
    private GameObject Na;
    private GameObject NaParent;

    /// <summary>
    /// While true, Update moves this object and NaParent to the Default layer each frame, so the
    /// SkeletonUI checks stop firing mid-sequence.
    /// </summary>
    private bool isMove;

    private bool changeColor;
    /// <summary>
    /// Seconds since changeColor was set; the lerp uses timer/5, so after 2.5 s t is 0.5 and the
    /// red channel is about 0.87. Color.Lerp clamps t after 5 s.
    /// </summary>
    private float timer;
    private Animator animator;

    private Material material;

    private LabObject labObj;

    void Awake()
    {
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        // ObjNameNO is read and then incremented, so if it is 5 the name is ObjectChem_5, showName
        // uses 5 - 1 + 1 = 5, and the counter becomes 6.
        this.gameObject.name = "ObjectChem_" + Lab3D.ObjNameNO++;
        labObj.name = this.gameObject.name;
        labObj.showName = "护颈_" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = "";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isMenuEnable = true;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isCastShadows = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 0;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "删除";
        labObj.parentName = "";
        labObj.settingDialogName = "";
        // Keeps the object 0.08 inside the desk in x and 0.04 in z; the +2000 on max y leaves
        // height almost unbounded.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 2000, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinEulerAngles = new Vector3(0, -90, 0);
        labObj.limitMinVelocity = Vector3.zero;
        Lab3D.AddTCBoxA(labObj, "NieZi");
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        // Registering here, in Awake, lets other objects find this one when their Start scans
        // Lab3D.labObjs.
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        foreach (LabObject lo in Lab3D.labObjs)
        {
            if (lo.gmeObj == gmeGuangKouPing)
            {
                // If several entries match, the last match wins; the cast gives null if the entry
                // is not a LabObjectChem.
                labGuangKouPing = lo as LabObjectChem;
            }
        }
        labObj.gmeObj.transform.position = labObj.position0;

        // Resets the rotation to identity before applying the stored Euler angles, so the result
        // does not depend on the current rotation.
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
        // Runs one frame of logic at once, so links and limits apply before the first rendered
        // frame.
        Update();
    }
    void Update()
    {
        Ray ray;
        RaycastHit hit;
        GameObject go;
        // Inverting the Na layer bit keeps the held piece from blocking the downward ray.
        int layerMask = 1 << LayerMask.NameToLayer("Na");
        layerMask = ~layerMask;

        ray = new Ray(transform.position, Vector3.down);
        // Only hits within 0.05 units below the pivot count as a target.
        if (Physics.Raycast(ray, out hit, 0.05f, layerMask))
        {
            go = Lab3D.GetRootGameObjectFormChild(hit.collider.gameObject, 1);
            // Placement starts only while this object is on SkeletonUI and Lab3D.mouseState is 0.
            if (this.gameObject.layer == LayerMask.NameToLayer("SkeletonUI") && Lab3D.mouseState == 0)
            {
                if (go.name.StartsWith("PeiYangMin"))
                {
                    if (Na != null && isHaveNa)
                    {
                        isMove = true;
                        NaParent = go;
                        // The 1-second move matches the 1-second wait at the start of the
                        // coroutine, so the piece is reparented when the tweezers arrive.
                        transform.DOMove(new Vector3(go.transform.position.x, go.transform.position.y + 0.02f, go.transform.position.z), 1);
                        StartCoroutine(PutDownNaForPeiYangMin(0.006f));
                    }
                }
                else if (go.name.StartsWith("NaChaZhi"))
                {
                    if (Na != null && isHaveNa)
                    {
                        isMove = true;
                        NaParent = go;
                        transform.DOMove(new Vector3(go.transform.position.x, go.transform.position.y + 0.02f, go.transform.position.z), 1);
                        animator = go.GetComponent<Animator>();
                        // Unity's renderer material returns an instance, so the colour lerp
                        // changes only this target.
                        material = go.GetComponentInChildren<SkinnedMeshRenderer>().material;
                        StartCoroutine(CaShiNa());
                    }
                }
            }
        }

        // Without this layer switch, the next frame would meet the same condition and start the
        // coroutine again.
        if (isMove)
        {
            this.gameObject.layer = LayerMask.NameToLayer("Default");
            if (NaParent != null)
            {
                NaParent.layer = LayerMask.NameToLayer("Default");
            }
        }

        if (material)
        {
            if (changeColor)
            {
                timer += Time.deltaTime;
                material.color = Color.Lerp(Color.white, new Color(0.749f, 0.749f, 0.717f, 1f), timer/5);
            }
        }

        // During this state the tweezers are held at a fixed orientation with a raised minimum
        // height (0.016 instead of 0.005), and their rigidbody is stopped.
        if (this.gameObject.layer == LayerMask.NameToLayer("SkeletonUI") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.transform.localEulerAngles = new Vector3(0, -90, -90);
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.016f, Lab3D.labScene.desktopMin.z + 0.04f);
                canGetNa = true;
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

        // The order matters: link data is refreshed, Lab3D updates links, link positions are
        // applied, then position and velocity are clamped. Properties are refreshed again so
        // linked objects see the clamped position.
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
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            // Every outgoing link gets the current world position.
            ltp.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Links are ignored while the object is being dragged, so the pointer keeps control.
        if (Lab3D.mouseState == 1 && labObj.gmeObj.layer == LayerMask.NameToLayer("SkeletonUI"))
        {
            return;
        }
        GameObject go;
        foreach (Lab3D.LinkedTo lto in labObj.linkedTos)
        {
            switch (lto.linkType)
            {
                case "4":
                    // Type "4" aligns only z with the linked object, and only on SkeletonUI or
                    // when this is the only link.
                    if (labObj.gmeObj.layer == LayerMask.NameToLayer("SkeletonUI") || labObj.linkedTos.Count == 1)
                    {
                        go = Lab3D.FindLabObjectByGuid(lto.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, go.transform.position.z);
                    }
                    break;
                default:
                    // Any other link type snaps to the linked position plus the stored offset,
                    // making the rigidbody kinematic so physics does not fight the snap.
                    if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = lto.linkByProperty.position + lto.relativePosition;
                    break;
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Pickup from the container needs an empty grip, no objects linked onto the container, and
        // canGetNa; it is skipped while the container itself is on SkeletonUI.
        if (other.gameObject == gmeGuangKouPing && labGuangKouPing.linkedBys.Count == 0 && !isHaveNa && Na == null && canGetNa)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("SkeletonUI"))
            {
                return;
            }
            isHaveNa = true;
            isMove = true;
            NaParent = other.gameObject;
            // Snaps to the named child of the container, then descends 0.03 over 1 s; waitForNa
            // waits the same second.
            transform.position = Lab3D.GetChildGameObjectByName(gmeGuangKouPing, "MaoHuoLian_SheBeiShangRu").transform.position;
            transform.DOMove(transform.position - new Vector3(0, 0.03f, 0), 1);
            StartCoroutine(waitForNa());
            return;
        }
        // A separate path: any unparented object whose name starts with "Na" is attached with a
        // fixed offset, unless a piece is already held.
        if (other.name.StartsWith("Na"))
        {
            if (isHaveNa)
            {
                return;
            }
            if (other.transform.parent == null)
            {
                bigNieZi.SetActive(true);
                smallNieZi.SetActive(false);
                other.transform.SetParent(this.transform);
                isHaveNa = true;
                smallNieZi.SetActive(true);
                bigNieZi.SetActive(false);
                other.transform.position = this.transform.position + new Vector3(0.0059f, -0.01f, 0);
            }
        }
    }

    /// <summary>
    /// After the descent, NaShape is attached at a fixed local pose and the tweezers rise 0.1. The
    /// 1.2 s wait outlasts the 1 s rise before isMove clears.
    /// </summary>
    IEnumerator waitForNa()
    {
        yield return new WaitForSeconds(1);
        Na = NaShape;
        Na.transform.SetParent(this.transform);
        smallNieZi.SetActive(true);
        bigNieZi.SetActive(false);
        Na.transform.localEulerAngles = new Vector3(0, 0, 90);
        Na.transform.localPosition = new Vector3(0.01f, 0, -0.0059f);
        transform.DOMove(transform.position + new Vector3(0, 0.1f, 0), 1);
        labGuangKouPing.chemContainer.AddYP_By_ml("无菌溶菌酶", -2);
        yield return new WaitForSeconds(1.2f);
        isMove = false;
        _MessageTiShi_S._instance.ShowMessage("提示", "请进行下一步操作");
    }

    IEnumerator PutDownNaForPeiYangMin(float yOffset)
    {
        yield return new WaitForSeconds(1);
        // Parents the piece to the target at yOffset (0.006 from Update), so it follows the
        // target.
        Na.transform.SetParent(NaParent.transform);
        Na.transform.localPosition = new Vector3(0, yOffset, 0);
        isHaveNa = false;
        smallNieZi.SetActive(false);
        bigNieZi.SetActive(true);
        transform.DOMove(transform.position + new Vector3(0, 0.02f, 0), 0.2f);
        yield return new WaitForSeconds(0.3f);
        isMove = false;
        // A piece already marked isCaShi ends the sequence: the tweezers move to y 1000 instead of
        // being destroyed, and the piece stays on the target.
        if (Na.GetComponent<chm_zenvano_011_Na>().isCaShi)
        {
            _MessageTiShi_S._instance.ShowMessage("取得无菌溶菌酶溶液", "请将镊子内的无菌溶菌酶液体倒入培养液器皿中");
            gameObject.transform.position = new Vector3(0, 1000, 0);
            yield break;
        }
        // An unmarked piece is released from the target and can be picked up again.
        Na.transform.SetParent(null);
        WaringMessage._instance.ShowWarningMesssage("请拔出镊子！", 0, 2f);
    }

    IEnumerator CaShiNa()
    {
        yield return new WaitForSeconds(1);
        Na.transform.SetParent(NaParent.transform);
        // Fixed local offset of the piece on the NaChaZhi target.
        Na.transform.localPosition = new Vector3(-0.02235294f, 0.08117647f, 0);
        smallNieZi.SetActive(false);
        bigNieZi.SetActive(true);
        transform.DOMove(transform.position + new Vector3(0, 0.04f, 0), 1);
        // Outlasts the 1-second rise before isHaveNa and isMove clear.
        yield return new WaitForSeconds(1.2f);
        isHaveNa = false;
        isMove = false;
        if (animator != null)
        {
            // The colour change starts with the animation, using the material captured in Update.
            animator.SetFloat("PlayType", 1);
            changeColor = true;
            // Waits for the wipe animation before marking the piece, so a later drop on a dish
            // shows the finishing prompt. The wiped piece is then left unparented, as an unwiped
            // one is, so OnTriggerEnter can pick it up again.
            yield return new WaitForSeconds(2);
            Na.GetComponent<chm_zenvano_011_Na>().isCaShi = true;
            Na.transform.SetParent(null);
            _MessageTiShi_S._instance.ShowMessage("提示", "请进行下一步操作");
        }
    }
}
