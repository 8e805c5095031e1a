/*
 * Registers this object as a lab item that can pick up a copy of a child object from the
 * `gmeGuangKouPing` object and set it down on a board below it. `Awake` builds and stores the
 * `LabObject` record. `Start` finds the matching `LabObjectChem` record and applies the stored
 * transform. `Update` then runs every frame to enable pickup, look for a drop target, manage the
 * rigidbody, sync links and clamp the position. Pickup runs through `OnTriggerEnter` and
 * `GetChild`, and drop runs through the raycast in `Update` and `PutDownChild`. `isHaveChild`,
 * `child` and `isMoving` gate the two paths so that a new pickup or drop cannot start while the
 * previous one is still running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class chm_zenvano_119_NieZi : MonoBehaviour
{
    /// <summary>
    /// Source object whose trigger contact starts a pickup; its "ATip" and "ChildObj" children are
    /// looked up by name.
    /// </summary>
    public GameObject gmeGuangKouPing;
    /// <summary>
    /// Resolved in `Start` by matching `gmeObj` against `gmeGuangKouPing`; its `linkedBys` count
    /// blocks pickups while anything is linked to it.
    /// </summary>
    private LabObjectChem labGuangKouPing;

    private LabObject labObj;
    #region==================【生成器变量-組成】==================
    //生成器变量-組成

    public GameObject bigNieZi;
    /// <summary>
    /// Shown only while a child is carried; `bigNieZi` is shown otherwise.
    /// </summary>
    public GameObject smallNieZi;
    [HideInInspector]
    public bool isHaveChild;
    /// <summary>
    /// Latched true once the object is first held with the mouse, and never reset in this class.
    /// </summary>
    bool canGetChild;
    /// <summary>
    /// Instantiated copy being carried; it stays set until 1.2 seconds after a drop starts, which
    /// blocks a new pickup during that time.
    /// </summary>
    GameObject child;
    GameObject otherParent;
    /// <summary>
    /// True from the start of a pickup or drop until the final lift tween completes.
    /// </summary>
    bool isMoving;
    RaycastHit hit;
    Ray ray;
    /// <summary>
    /// "ATip" child of the board hit by the raycast; the dropped child is re-parented to it.
    /// </summary>
    GameObject gmePutGame;
    /// <summary>
    /// Counts drops so that each dropped child gets its own x offset on the board.
    /// </summary>
    int indexChild;
    #endregion

    #region  ==================【生成器方法-組成】==================
    void Awake()
    {
        //名稱
        this.gameObject.name = "chm_zenvano_119_NieZi" + Lab3D.ObjNameNO++;

        //labObj對象
        labObj = new LabObject();

        labObj.gmeObj = this.gameObject;
        //設置ID
        labObj.name = this.gameObject.name;
        // The name uses the counter before the post-increment, so `ObjNameNO - 1` gives the same
        // number; with a counter of 5 the name ends in 5, the counter becomes 6, and showName also
        // uses 5.
        labObj.showName = "瓶子 #" + (Lab3D.ObjNameNO - 1);

        //父對象名
        labObj.parentName = string.Empty;

        //預置文件名
        labObj.prefabName = string.Empty;

        //設置坐標
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;

        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        //引力加速度
        labObj.isUseGravity = false;
        //运动学
        labObj.isKinematic = false;

        //活動類型
        //PX/PY/PZ: 各方向上活動范围的相对类型，0为固定一个值, 1为固定偏移量。2无限制
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        //活動範圍
        labObj.limitMinPosition = new Vector3(
           Lab3D.labScene.desktopMin.x + 0.08f,
           Lab3D.labScene.desktopMin.y + 0.004f,
           Lab3D.labScene.desktopMin.z + 0.04f
        );

        // The +2000 on y leaves practically no upper height limit.
        labObj.limitMaxPosition = new Vector3(
           Lab3D.labScene.desktopMax.x - 0.08f,
           Lab3D.labScene.desktopMax.y + 2000f,
           Lab3D.labScene.desktopMax.z - 0.04f
        );

        //EX/EY/EZ: 绕各轴旋转的类型, 0为固定一个值, 1为步进方式。2无限制
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        //VX/VY/VZ: 各方向上物体速度变化的相对类型, 0为固定一个值, 1为固定偏移量。2无限制
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        // Must run before `Lab3D.labObjs.Add` so the record is complete when stored.
        Lab3D.AddTCBoxA(labObj, "Assets/Resources/Prefabs/Chemistry/Chemistry_122/chm_zenvano_119_NieZi.prefab");

        //配置文件名
        labObj.settingDialogName = string.Empty;

        //储存labObj
        //【重要】
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Runs after every `Awake`, so all records are already in `Lab3D.labObjs` when the container
    /// is searched for.
    /// </summary>
    void Start()
    {
        foreach (LabObject temp in Lab3D.labObjs)
        {
            if (temp.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = temp as LabObjectChem;
                break;
            }
        }

        // Points downward; only its origin is refreshed each frame, in `Update`.
        ray = new Ray(this.gameObject.transform.position, Vector3.down);

        //应用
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

        //连接数据
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs the per-frame logic once so that limits and links hold before the first rendered
        // frame.
        Update();
    }

    void Update()
    {
        // One-time latch: it fires on the first frame the object is held (layer ObjCantTouch and
        // `mouseState` 1), and changing `limitEXType` to 1 keeps it from firing again.
        if (labObj.limitEXType == 0
            && this.gameObject.layer == LayerMask.NameToLayer("ObjCantTouch")
            && Lab3D.mouseState == 1)
        {
            labObj.limitEXType = 1;
            canGetChild = true;
        }

        // Before pickup is enabled, the floor is raised by 0.0045; afterwards the object may go
        // down to the desk surface itself.
        if (canGetChild)
        {
            labObj.limitMinPosition = new Vector3(
               Lab3D.labScene.desktopMin.x + 0.08f,
               Lab3D.labScene.desktopMin.y,
               Lab3D.labScene.desktopMin.z + 0.04f
            );
        }
        else
        {
            labObj.limitMinPosition = new Vector3(
               Lab3D.labScene.desktopMin.x + 0.08f,
               Lab3D.labScene.desktopMin.y + 0.0045f,
               Lab3D.labScene.desktopMin.z + 0.04f
            );
        }

        // While a tween is running, the layer is forced to "Selected" every frame.
        if (isMoving)
        {
            if (ShowLine.UseObj == this.gameObject)
            {
                ShowLine.IsResUse = true;
            }
            this.gameObject.layer = LayerMask.NameToLayer("Selected");
        }

        ray.origin = this.gameObject.transform.position;
        // The raycast mask skips only the ChemistryTable layer: if that layer were 8, 1<<8 = 256,
        // and inverting it keeps every other bit.
        int layerMask = 1 << LayerMask.NameToLayer("ChemistryTable");
        layerMask = ~layerMask;
        if (Physics.Raycast(ray, out hit, 0.2f, layerMask))
        {
            GameObject parent = Lab3D.GetRootGameObjectFormChild(hit.collider.gameObject, 1);
            // A drop starts only when a child is actually carried, the mouse is released
            // (`mouseState` 0), and the root of the hit object is named "LabContentBoard…".
            if (child != null && isHaveChild && Lab3D.mouseState == 0 && parent.name.StartsWith("LabContentBoard"))
            {
                // Cleared at once so that the next frames do not start a second drop; `child`
                // stays set until `PutDownChild` finishes.
                isHaveChild = false;
                otherParent = parent;
                if (ShowLine.UseObj == this.gameObject)
                {
                    ShowLine.IsResUse = true;
                }
                //移动到桌面
                // 设置坐标
                this.transform.DOMove(new Vector3(
                    parent.transform.position.x,
                    parent.transform.position.y + 0.005f,
                    parent.transform.position.z
                    ), 1);
                // The one-second move above pairs with the one-second wait in `PutDownChild`.
                isMoving = true;
                gmePutGame = Lab3D.GetChildGameObjectByName(parent, "ATip");
                StartCoroutine(PutDownChild());
            }
        }

        // While held, physics is frozen; otherwise the flags come from the record, and only
        // vertical velocity is kept, so horizontal drift is dropped every frame.
        if (this.gameObject.layer == LayerMask.NameToLayer("ObjCantTouch") && Lab3D.mouseState == 1)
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

        // Order matters: links are read and written, linked transforms are applied, the result is
        // clamped, and then it is written out again so that linked properties see the clamped
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        //应用
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    #endregion
    // ---------------------------------------------
    #region ==================【图层数据联动】==================
    // 从属性中更新字段
    public void UpdateLinkByPropertys() {

    }

    // 从字段更新属性到
    public void UpdateLinkToPropertys() {
        // Pushes the current world position into every outgoing link.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    // 从transform修改中同步数据
    public void UpdateTransFormForLink() {
        // While the object is held by the mouse, links do not move it.
        if (this.gameObject.layer == LayerMask.NameToLayer("ObjCantTouch") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            switch (linkedTo.linkType)
            {
                case "position":
                    // A position link applies only when the object is on ObjCantTouch or has
                    // exactly one link; it copies just the z coordinate of the linked object.
                    if (labObj.gmeObj.layer != LayerMask.NameToLayer("ObjCantTouch") && labObj.linkedTos.Count != 1)
                    {
                        continue;
                    }
                    GameObject gme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
                    break;
                default:
                    // Any other link type makes the body kinematic and snaps it to the linked
                    // position plus the stored offset.
                    if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    break;
            }
        }
    }
    #endregion
    // ---------------------------------------------
    #region  ==================【动态脚本方法】==================

    void OnTriggerEnter(Collider other)
    {
        // Each guard must pass: the right container, nothing linked to it, the container not held,
        // nothing carried or pending, and pickup already enabled.
        if (other.gameObject != gmeGuangKouPing)
        {
            return;
        }
        if (labGuangKouPing.linkedBys.Count != 0)
        {
            return;
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("ObjCantTouch"))
        {
            return;
        }
        if (isHaveChild)
        {
            return;
        }
        if (child != null)
        {
            return;
        }
        if (!canGetChild)
        {
            return;
        }
        // Set before the coroutine starts, so the drop check in `Update` still waits until `child`
        // exists.
        isHaveChild = true;
        isMoving = true;
        if (ShowLine.UseObj == this.gameObject)
        {
            ShowLine.IsResUse = true;
        }
        // Snaps to the container's "ATip", then lowers by 0.06 over one second.
        transform.position = Lab3D.GetChildGameObjectByName(gmeGuangKouPing, "ATip").transform.position;
        // 设置坐标
        this.transform.DOMove(transform.position - new Vector3(0, 0.06f, 0), 1);
        StartCoroutine(GetChild());
    }

    /// <summary>
    /// 协程取得子物体
    /// </summary>
    /// <returns></returns>
    IEnumerator GetChild()
    {
        // Matches the one-second descent tween.
        yield return new WaitForSeconds(1);
        GameObject getObj = Lab3D.GetChildGameObjectByName(gmeGuangKouPing, "ChildObj");
        // A copy is carried, so the "ChildObj" of the container stays in place for later pickups.
        child = GameObject.Instantiate(getObj);
        child.transform.parent = this.transform;
        child.transform.localPosition = Vector3.zero;
        smallNieZi.SetActive(true);
        bigNieZi.SetActive(false);
        if (ShowLine.UseObj == this.gameObject)
        {
            ShowLine.IsResUse = true;
        }
        // Lifts by 0.1 over one second; `isMoving` clears only when the lift completes.
        this.transform.DOMove(transform.position + new Vector3(0, 0.1f, 0), 1).OnComplete(() => {
            isMoving = false;
        });
    }

    IEnumerator PutDownChild()
    {
        yield return new WaitForSeconds(1);
        child.transform.SetParent(gmePutGame.transform);
        // Successive drops go to x = 0, 0.001, 0.002, … at a height of 0.003 under "ATip".
        child.transform.localPosition = new Vector3(indexChild * 0.001f, 0.003f, 0);
        indexChild++;
        smallNieZi.SetActive(false);
        bigNieZi.SetActive(true);
        if (ShowLine.UseObj == this.gameObject)
        {
            ShowLine.IsResUse = true;
        }
        this.transform.DOMove(transform.position + new Vector3(0, 0.01f, 0), 1).OnComplete(() => {
            isMoving = false;
        });
        // The extra 1.2 s keeps `child` set past the one-second lift, which blocks pickups until
        // the drop has fully settled.
        yield return new WaitForSeconds(1.2f);
        child = null;
        isHaveChild = false;
    }
    #endregion
    // ---------------------------------------------
}
