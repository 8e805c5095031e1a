/*
 * Registers this object with the Lab3D scene as a draggable tool kept within the desktop bounds,
 * then each frame syncs its Rigidbody, its link positions and its position limits to the mouse
 * state. It takes the haiDai object as a child, either directly on trigger contact or by tweening
 * down to it once canGetChild is set. It hands that child to another object through PutDownChild
 * or PutDownChildForShaoBei. The isMoving and isHaveChild flags, with the child and otherParent
 * references, coordinate the trigger handler, the downward raycast in Update and the coroutines.
 * Each transfer tweens for one second, and its coroutine waits that long before reparenting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_059_NieZi : MonoBehaviour
{
    /// <summary>
    /// Describes this object to Lab3D; it is created and added to Lab3D.labObjs in Awake, so Start
    /// and Update depend on Awake having run first.
    /// </summary>
    LabObject labObj;

    public GameObject bigNieZi;
    public GameObject smallNieZi;
    public GameObject haiDai;
    /// <summary>
    /// GetChild sets this before its one-second wait, so a second pickup is already blocked while
    /// the tween down is still running.
    /// </summary>
    [HideInInspector]
    public bool isHaveChild;
    /// <summary>
    /// Becomes true in the first frame the object is on the "box" layer with mouseState 1, and
    /// nothing here sets it back; it lowers the minimum height and enables the tweened pickup in
    /// OnTriggerEnter.
    /// </summary>
    bool canGetChild;
    GameObject child;
    /// <summary>
    /// The object the child is handed to; it is assigned before every put-down coroutine starts,
    /// and the coroutine reparents the child under it.
    /// </summary>
    GameObject otherParent;
    /// <summary>
    /// True from the start of a pickup or put-down tween until the final upward tween completes;
    /// while it is true, Update keeps the layer at "boxLid".
    /// </summary>
    bool isMoving;
    RaycastHit hit;
    Ray ray;
    void Awake()
    {
        labObj = new LabObject();

        labObj.gmeObj = gameObject;
        // Lab3D.ObjNameNO is post-incremented, so showName uses ObjNameNO - 1 to get the same
        // number: with a counter of 5 the name ends in 5, the counter becomes 6, and showName also
        // ends in 5.
        gameObject.name = "chm_zenvano_059_NieZi" + Lab3D.ObjNameNO++;
        labObj.name = gameObject.name;
        labObj.showName = "剪刀" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = string.Empty;
        labObj.parentName = string.Empty;

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        // These limit type codes are read by Lab3D.FixPosition and FixVelocity. limitEXType starts
        // at 0 because Update switches it to 1 once, and that switch is what sets canGetChild.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        // The position is inset 0.08 from the desktop edges in x and 0.04 in z, and kept 0.004
        // above the desktop; the +2000 leaves height practically unbounded.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.004f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 2000f, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;

        labObj.settingDialogName = string.Empty;

        Lab3D.AddTCBoxA(labObj, "Assets/Assets3D/Chem/Prefabs/chm_zenvano_059/chm_zenvano_059B.tcBoxA");

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Only the ray's direction matters here, because Update moves its origin to the current
        // position every frame.
        ray = new Ray(gameObject.transform.position, Vector3.down);

        // Rebuilds the transform from the values saved in Awake, with rotation starting from
        // identity before applying the stored Euler angles.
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
        // Called directly so that link sync and limits take effect before the first frame Unity
        // runs.
        Update();
    }
    void Update()
    {
        // Because limitEXType goes from 0 to 1 here, this block runs at most once unless
        // limitEXType is reset to 0.
        if (labObj.limitEXType == 0 && gameObject.layer == LayerMask.NameToLayer("box") && Lab3D.mouseState == 1)
        {
            labObj.limitEXType = 1;
            canGetChild = true;
        }

        // Once canGetChild is set, the minimum height drops to the desktop itself so the object
        // can be lowered onto a target; before that it stays 0.0045 above.
        if (canGetChild == true)
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        else
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.0045f, Lab3D.labScene.desktopMin.z + 0.04f);

        if (isMoving)
        {
            if (ShowLine.UseObj == gameObject)
                ShowLine.IsResUse = true;

            gameObject.layer = LayerMask.NameToLayer("boxLid");
        }

        ray.origin = gameObject.transform.position;
        // Sets every layer bit, then clears the bit of "chemicalLiquid", so the raycast ignores
        // only that layer.
        int layerMask = ~(1 << LayerMask.NameToLayer("chemicalLiquid"));
        // While the sample is held and the mouse is released, a downward ray of 0.2 that ignores
        // "chemicalLiquid" finds the holder below; a root whose name starts with "chm_zenvano_059"
        // starts the hand-over.
        if (Physics.Raycast(ray, out hit, 0.2f, layerMask))
        {
            GameObject hitRoot = Lab3D.GetRootGameObjectFormChild(hit.collider.gameObject, 1);
            // Clearing isHaveChild at once keeps the next frame's raycast from starting a second
            // hand-over while the tween moves the object 0.03 above the hit root.
            if (child != null && isHaveChild && Lab3D.mouseState == 0 && hitRoot.name.StartsWith("chm_zenvano_059"))
            {
                isHaveChild = false;
                otherParent = hitRoot;
                if (ShowLine.UseObj == gameObject)
                    ShowLine.IsResUse = true;
                transform.DOMove(new Vector3(hitRoot.transform.position.x, hitRoot.transform.position.y + 0.03f, hitRoot.transform.position.z), 1f);
                isMoving = true;
                StartCoroutine(PutDownChild());
            }
        }

        // While dragged (layer "box" with mouseState 1), gravity is off and velocity is zero;
        // otherwise gravity and kinematic come back from labObj and only vertical velocity is
        // kept, so horizontal drift is dropped.
        if (gameObject.layer == LayerMask.NameToLayer("box") && Lab3D.mouseState == 1)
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

        // Links are read, Lab3D applies them, links move the transform, then FixPosition and
        // FixVelocity clamp the result; the properties are refreshed again so linked objects see
        // the clamped position.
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
        // Publishes the current world position to every link property so objects linked to this
        // one can follow it.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While the object is being dragged, links do not move it.
        if (gameObject.layer == LayerMask.NameToLayer("box") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link type other than "TransformForLinkOne" snaps the position to the linked
            // property plus the offset and makes the body kinematic.
            if (linkedTo.linkType != "TransformForLinkOne")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // For "TransformForLinkOne" only the z coordinate is copied from the linked object,
            // and only while on the "box" layer or when exactly one link exists.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("box") && labObj.linkedTos.Count != 1)
                continue;

            GameObject otherLabValueGameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, otherLabValueGameObject.transform.position.z);
        }
    }
    
    private void OnTriggerEnter(Collider other)
    {
        // This local shadows the component's gameObject property inside this method, which is why
        // the ShowLine check further down uses this.gameObject.
        GameObject gameObject;
        // Direct pickup: haiDai attaches at local origin when it has no parent or its isRunShi is
        // false, and only when nothing is held.
        if (other.gameObject == haiDai && (other.transform.parent == null || !other.GetComponent<chm_zenvano_059_HaiDai>().isRunShi) && isHaveChild == false)
        {
            other.transform.parent = transform;
            other.transform.localPosition = Vector3.zero;
            isHaveChild = true;
            child = other.gameObject;
            return;
        }

        // Tweened pickup: the collider must share haiDai's parent. The object jumps to that
        // parent's "DownNode" if one exists, then tweens to 0.0037 above the collider while
        // GetChild attaches the child.
        if (other.transform.parent != null && other.transform.parent == haiDai.transform.parent && canGetChild == true && isHaveChild == false)
        {
            ShowLine.UseObj = null;
            gameObject = Lab3D.GetChildGameObjectByName(other.transform.parent.gameObject, "DownNode");
            if (gameObject != null)
                transform.position = gameObject.transform.position;

            transform.DOMove(other.transform.position + new Vector3(0, 0.0037f, 0), 1f);
            isMoving = true;
            StartCoroutine(GetChild());
            return;
        }

        // A "chm_zenvano_053" root receives the held sample through its own put-down path; this path
        // expects a "DownNode" under the collider's parent.
        if (Lab3D.GetRootGameObjectFormChild(other.gameObject, 1).name.StartsWith("chm_zenvano_053") && !isMoving && isHaveChild)
        {
            ShowLine.UseObj = null;
            otherParent = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
            transform.position = Lab3D.GetChildGameObjectByName(other.transform.parent.gameObject, "DownNode").transform.position;
            transform.DOMove(other.transform.position + new Vector3(0, 0.0037f, 0), 1f);
            isMoving = true;
            StartCoroutine(PutDownChildForShaoBei());
            return;
        }

        // What remains handles contact with another "chm_zenvano_059" object while a child is
        // held.
        if (child == null || isHaveChild == false)
            return;

        if (!other.name.StartsWith("chm_zenvano_059"))
            return;

        // Only a sample with isRunShi set may go into another chm_zenvano_059 holder; otherwise a
        // warning shows and the sample stays held.
        if (!child.GetComponent<chm_zenvano_059_HaiDai>().isRunShi)
        {
            WaringMessage._instance.ShowWarningMesssage("请使用震荡机中的其他东西", 0, 3);
            return;
        }

        isHaveChild = false;
        otherParent = other.gameObject;
        if (ShowLine.UseObj == this.gameObject)
            ShowLine.IsResUse = true;

        // Tweens to 0.03 above the other object; PutDownChild reparents the child there when the
        // tween ends.
        transform.DOMove(other.gameObject.transform.position + new Vector3(0, 0.03f, 0), 1f);
        isMoving = true;
        StartCoroutine(PutDownChild());
    }
    /// <summary>
    /// Runs alongside the one-second tween down. After it, haiDai is parented at local origin and
    /// the object lifts 0.1 over one second; isMoving clears only when that lift completes.
    /// </summary>
    IEnumerator GetChild()
    {
        isHaveChild = true;
        yield return new WaitForSeconds(1f);
        child = haiDai;
        child.transform.parent = transform;
        child.transform.localPosition = Vector3.zero;
        if (ShowLine.UseObj == gameObject)
            ShowLine.IsResUse = true;
        transform.DOMove(transform.position + new Vector3(0, 0.1f, 0), 1f).OnComplete(() =>
        {
            isMoving = false;
        });
    }
    /// <summary>
    /// After one second the child is reparented to otherParent at local height 0.01 and this object
    /// lifts 0.03. After a further 1.2 s, once the lift's one second has passed, an isRunShi child
    /// sends this object to (0, 1000, 0); otherwise a warning shows.
    /// </summary>
    IEnumerator PutDownChild()
    {
        yield return new WaitForSeconds(1f);
        child.transform.SetParent(otherParent.transform);
        child.transform.localPosition = new Vector3(0, 0.01f, 0);
        if (ShowLine.UseObj == gameObject)
            ShowLine.IsResUse = true;
        transform.DOMove(transform.position + new Vector3(0, 0.03f, 0), 1f).OnComplete(() =>
        {
            isMoving = false;
        });
        yield return new WaitForSeconds(1.2f);
        if (child.GetComponent<chm_zenvano_059_HaiDai>().isRunShi)
            gameObject.transform.position = new Vector3(0, 1000f, 0);
        else
            WaringMessage._instance.ShowWarningMesssage("请使用震荡机中的其他东西", 0, 3);
        isHaveChild = false;
    }
    /// <summary>
    /// Like PutDownChild, but the child sits 0.0037 high locally, the lift is 0.1, and isHaveChild
    /// clears one second later without any isRunShi check.
    /// </summary>
    IEnumerator PutDownChildForShaoBei()
    {
        yield return new WaitForSeconds(1f);
        child.transform.SetParent(otherParent.transform);
        child.transform.localPosition = new Vector3(0, 0.0037f, 0);
        if (ShowLine.UseObj == gameObject)
            ShowLine.IsResUse = true;
        transform.DOMove(transform.position + new Vector3(0, 0.1f, 0), 1f).OnComplete(() =>
        {
            isMoving = false;
        });
        yield return new WaitForSeconds(1f);
        isHaveChild = false;
    }
}
