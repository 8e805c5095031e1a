/*
 * Registers this object in the shared Lab3D registry with desk-bounded position limits, then every
 * frame keeps its transform, rigidbody and link data in step with that registry. Once armed,
 * entering a trigger collider whose parent is gmeGuangKouPing tweens the object there, and the
 * GetChild coroutine later reparents that object's "houzhuangzhao" child under it and lifts it.
 * While the child is held, a short downward raycast looks for a root named with the "SuiYe"
 * prefix. When mouseState is 0 over such a root, the object moves onto it and PutDownChild hands
 * the child over and sets isHaveY on its chm_zenvano_SuiYe component.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class chm_zenvano_099_NieZi : MonoBehaviour
{
    public GameObject gmeGuangKouPing;
    private LabObjectChem labGuangKouPing;

    private LabObject labObj;

    public GameObject bigNieZi;
    public GameObject smallNieZi;

    [HideInInspector]
    public bool isHaveChild;
    private bool canGetChild;
    private GameObject child;
    private GameObject otherParent;

    /// <summary>
    /// Set true whenever a pickup or put-down tween starts and cleared in the tween's OnComplete;
    /// while it is true, Update forces the layer to "Interaction".
    /// </summary>
    private bool isMoving; 

    private RaycastHit hit;
    private Ray ray;  
    private GameObject gmePutGame;

    /// <summary>
    /// Counts put-downs so that successive children land side by side: local x is 0, then 0.001,
    /// then 0.002, and so on.
    /// </summary>
    private int indexChild;

    /// <summary>
    /// Starts true and only GetChild clears it, so each instance can start at most one pickup.
    /// </summary>
    private bool isHaveLvYe = true;

    #region override
    private void Awake()
    {
        // The counter is post-incremented here, and showName below uses ObjNameNO - 1, so both
        // carry the same number; for example, a counter of 5 gives suffix 5 and leaves the counter
        // at 6.
        gameObject.name = "陈_高_摄子_" + Lab3D.ObjNameNO++;

        labObj = new LabObject();
        {
            labObj.gmeObj = gameObject;
            labObj.name = gameObject.name;

            labObj.position0 = transform.position;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.scale0 = transform.localScale;

            labObj.isRigidbody = false;
            labObj.isKinematic = false;
            labObj.isUseGravity = false;
            labObj.isCastShadows = true;

            labObj.settingDialogName = string.Empty;

            labObj.showName = "摄子" + (Lab3D.ObjNameNO - 1);

            labObj.prefabName = string.Empty;
            labObj.parentName = string.Empty;

            labObj.limitMinVelocity = Vector3.zero;

            // Keeps the object 0.08 inside the desk edges on x and 0.04 inside on z, with a floor
            // 0.004 above the desk minimum; the +2000 on y leaves the height effectively
            // unbounded.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.004f, Lab3D.labScene.desktopMin.z + 0.04f);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 2000f, Lab3D.labScene.desktopMax.z - 0.04f);

            labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

            labObj.limitEXType = 0;
            labObj.limitEYType = 1;
            labObj.limitEZType = 0;

            labObj.limitVXType = 1;
            labObj.limitVYType = 1;
            labObj.limitVZType = 1;

            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;
        }
        Lab3D.AddTCBoxA(labObj, "box_034");
        Lab3D.labObjs.Add(labObj);
    }
    private void Start()
    {
        // Matches by GameObject reference in the shared list, which other objects fill in their
        // own Awake; if nothing matches or the type differs, labGuangKouPing stays null.
        foreach (LabObject lt in Lab3D.labObjs)
        {
            if (lt.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = lt as LabObjectChem;
                break;
            }
        }
        // Only the origin changes afterwards, being reset to the current position each frame, so
        // the ray always points straight down from the object.
        ray = new Ray(gameObject.transform.position, Vector3.down);

        // Restores the start pose recorded in Awake; the rotation is rebuilt from identity so that
        // eulerAngles0 is applied as an absolute orientation.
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

        // Runs one frame's logic at once so that limits and links apply before the first rendered
        // frame.
        Update();
    }
    private void Update()
    {
        // This fires only on the first frame the object is on its own layer while mouseState is 1;
        // switching limitEXType away from 0 keeps it from firing again, and it arms pickup for
        // good.
        if (labObj.limitEXType == 0 && gameObject.layer == LayerMask.NameToLayer("hm_zenvano_099_NieZi") && Lab3D.mouseState == 1)
        {
            labObj.limitEXType = 1;
            canGetChild = true;
        }
        // Once armed, the floor drops by 0.0045 to the desk minimum itself, which lets the object
        // reach low enough to touch the trigger.
        if (canGetChild)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.0045f, Lab3D.labScene.desktopMin.z + 0.04f);
        }
        if (isMoving)
        {
            if (ShowLine.UseObj == gameObject)
            {
                ShowLine.IsResUse = true;
            }
            gameObject.layer = LayerMask.NameToLayer("Interaction");
        }
        ray.origin = gameObject.transform.position;
        // Excludes this object's own layer so the 0.2-long ray does not hit its own colliders.
        int LayerMask1 = ~(1 << LayerMask.NameToLayer("hm_zenvano_099_NieZi"));
        if (Physics.Raycast(ray, out hit, 0.2f, LayerMask1))
        {
            GameObject root = Lab3D.GetRootGameObjectFormChild(hit.collider.gameObject, 1);
            // Clearing isHaveChild at once stops later frames from restarting the put-down while
            // the one-second tween runs.
            if (child != null && isHaveChild && Lab3D.mouseState == 0 && root.name.StartsWith("SuiYe"))
            {
                isHaveChild = false;
                otherParent = root;
                if (ShowLine.UseObj == gameObject)
                {
                    ShowLine.IsResUse = true;
                }
                transform.DOMove(new Vector3(root.transform.position.x, root.transform.position.y + 0.005f, root.transform.position.z), 1f);
                isMoving = true;
                gmePutGame = root;
                StartCoroutine(PutDownChild());
            }
        }
        // While mouseState is 1 on its own layer, the rigidbody is held still; otherwise the flags
        // are restored from labObj and only horizontal velocity is zeroed, so falling continues.
        if (gameObject.layer == LayerMask.NameToLayer("hm_zenvano_099_NieZi") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }
        // The order matters: publish position, update links, apply linked transforms, clamp, then
        // publish again so that linked objects see the clamped position.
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
    /// 根据TCBox上对象属性来改变对象的属性
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// 根据对象上属性来改变TCBox上对象的属性
    /// </summary>
    public void UpdateLinkToPropertys()
    { 
        foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys)
        {
            link.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// 更新相应Link树中的值
    /// </summary>
    public void UpdateTransFormForLink()
    { 
        // Skipped while mouseState is 1 on its own layer, so link positioning does not override
        // the object's placement.
        if (gameObject.layer == LayerMask.NameToLayer("hm_zenvano_099_NieZi") && Lab3D.mouseState == 1) return; 
        List<Lab3D.LinkedTo>.Enumerator em = labObj.linkedTos.GetEnumerator();
        while (em.MoveNext())
        {
            Lab3D.LinkedTo link = em.Current;
            // Non-"Click" links snap the object to the linked position plus its offset and make it
            // kinematic; "Click" links copy only the linked root's z, and only when on its own
            // layer or when this is the sole link.
            if (link.linkType != "Click")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("hm_zenvano_099_NieZi") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeRoot = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(
                    labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    gmeRoot.transform.position.z);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        GameObject gmeGuangKouPingKouZhengZhuangZhao;
        if (other.transform.parent != null)
        {
            if (other.transform.parent.gameObject == gmeGuangKouPing)
            {
                // A pickup needs an empty hand, armed pickup, an unused pickup (isHaveLvYe) and a
                // collider not on this object's layer.
                if (other.gameObject.layer != LayerMask.NameToLayer("hm_zenvano_099_NieZi") && !isHaveChild && child == null && canGetChild && isHaveLvYe)
                {
                    isHaveChild = true;
                    isMoving = true;
                    if (ShowLine.UseObj == gameObject)
                    {
                        ShowLine.IsResUse = true;
                    }
                    gmeGuangKouPingKouZhengZhuangZhao = Lab3D.GetChildGameObjectByName(other.transform.parent.gameObject, "houzhuangzhao");
                    if (gmeGuangKouPingKouZhengZhuangZhao != null)
                    {
                        // Jumps first to the child's position, then tweens over one second to
                        // 0.0037 above the touched collider; GetChild waits that same second.
                        transform.position = gmeGuangKouPingKouZhengZhuangZhao.transform.position;
                    }
                    transform.DOMove(other.transform.position + new Vector3(0, 0.0037f, 0), 1f);
                    StartCoroutine(GetChild());
                }
            }
        }
    } 

    private System.Collections.IEnumerator GetChild()
    {
        yield return new WaitForSeconds(1f);
        GameObject gmeObj = Lab3D.GetChildGameObjectByName(gmeGuangKouPing, "houzhuangzhao");
        isHaveLvYe = false;
        child = gmeObj;
        // Assigning parent keeps the world position, so the local position is then zeroed to place
        // the child at this object's pivot.
        child.transform.parent = transform;
        child.transform.localPosition = Vector3.zero;
        if (ShowLine.UseObj == gameObject)
        {
            ShowLine.IsResUse = true;
        }
        // Lifts 0.1 over one second, and only then clears isMoving, so the layer stays
        // "Interaction" until the lift ends.
        transform.DOMove(transform.position + new Vector3(0, 0.1f, 0), 1f).OnComplete(() =>
        {
            isMoving = false;
        });
    }
    #endregion
    private System.Collections.IEnumerator PutDownChild()
    {
        yield return new WaitForSeconds(1f);
        // Runs one second after the move toward gmePutGame starts, matching that tween; the child
        // then sits 0.003 above the new parent and is offset on x by indexChild.
        child.transform.SetParent(gmePutGame.transform);
        gmePutGame.GetComponent<chm_zenvano_SuiYe>().isHaveY = true;
        child.transform.localPosition = new Vector3(indexChild * 0.001f, 0.003f, 0f);
        indexChild++;
        if (ShowLine.UseObj == gameObject)
        {
            ShowLine.IsResUse = true;
        }
        DG.Tweening.ShortcutExtensions.DOMove(transform, transform.position + new Vector3(0, 0.05f, 0), 1f).OnComplete(() =>
        {
            isMoving = false;
        });
        // Waits 1.2 s so the 1 s lift finishes before child is cleared; only after that can the
        // trigger accept a new pickup.
        yield return new WaitForSeconds(1.2f);
        child = null;
        isHaveChild = false;
    }
}
