/*
 * Registers this object as a Lab3D lab object in Awake. Each frame it adjusts the allowed minimum
 * height, casts a short ray downward and, depending on whether it holds tieDing, either picks
 * tieDing up from an object whose name starts with "bingQiBian" or sets it down into one whose
 * name starts with "JuZhiShiGuan". Both moves are DOTween animations, and a coroutine reparents
 * tieDing after one second. isMoving keeps the object on the MBox layer while that runs. Update
 * ends by refreshing link properties, pinning to linked objects and clamping position and velocity
 * through Lab3D.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Lab3D;
using DG.Tweening;

public class chm_zenvano_086_NieZi : MonoBehaviour
{
    /// <summary>
    /// This object's record in Lab3D.labObjs, built in Awake; every per-frame Lab3D call here reads
    /// or writes it.
    /// </summary>
    private LabObject labObj;

    public GameObject bigNieZi;
    public GameObject smallNieZi;
    public GameObject tieDing;
    

    [HideInInspector]
    public bool isHaveChild;
    public GameObject gmeXiangPiSai;
    /// <summary>
    /// Resolved in Start from Lab3D.labObjs by matching gmeObj; stays null if no entry matches.
    /// </summary>
    private LabObject labXiangPiSai;

    /// <summary>
    /// Set once, on the first drag while limitEXType is 0, and not cleared anywhere here; while not
    /// holding, it lets the minimum height drop to desktop level.
    /// </summary>
    private bool canGetChild = false;

    GameObject child;
    GameObject otherParent;

    bool hadPut = false;

    /// <summary>
    /// While true, Update forces the layer to MBox, so the TouchMBox drag checks fail until the
    /// final tween completes.
    /// </summary>
    bool isMoving;
    void Awake()
    {
        // ObjNameNO is read then incremented, so showName uses ObjNameNO - 1 to repeat the same
        // number: with 5, the name gets 5, the counter becomes 6, showName uses 5.
        gameObject.name = "介质设备" + Lab3D.ObjNameNO++;

        labObj = new LabObject();

        // 对 labObj 赋值
        labObj.gmeObj = gameObject;

        labObj.name = gameObject.name;
		labObj.showName = "介质" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
		labObj.prefabName = "";

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Keeps x 0.08 and z 0.04 inside the desktop edges and y at least 0.0045 above its
        // minimum; the 2000 upper y bound leaves height practically free.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.0045f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 2000.0f, Lab3D.labScene.desktopMax.z - 0.04f);

        // Starts at 0; Update switches it to 1 on the first drag, the same moment canGetChild is
        // enabled.
        labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        Lab3D.AddTCBoxA(labObj,"无TCBox");

        labObj.settingDialogName = "";

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Scans every registered lab object; if several share gmeXiangPiSai, the last one wins.
        List<LabObject>.Enumerator enumerator;
        enumerator = Lab3D.labObjs.GetEnumerator();
        
        while (enumerator.MoveNext())
        {
            var value = enumerator.Current;
            if(value.gmeObj == gmeXiangPiSai)
            {
                labXiangPiSai = value;
            }
        }

        // Restores the pose captured in Awake; rotation is reset to identity before applying the
        // stored Euler angles so they are not added to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // 修正 Rigidbody
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // 修正 velocity、position
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);


        // 修正 linkTos、linkBys
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one Update pass immediately so limits, the ray check and clamping already apply at
        // start.
        Update();
    }

    void Update()
    {
        if (labObj.limitEXType == 0 && gameObject.layer == LayerMask.NameToLayer("TouchMBox") && Lab3D.mouseState == MouseState.eDragIn)
        {
            labObj.limitEXType = 1;
            canGetChild = true;
        }

        // Minimum y above desktopMin: 0.044 while holding tieDing, 0 once canGetChild is set,
        // otherwise 0.0045.
        if (isHaveChild)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, 
                Lab3D.labScene.desktopMin.y + 0.044f, 
                Lab3D.labScene.desktopMin.z + 0.04f);
        }
        else if (canGetChild)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f,
                Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f,
                Lab3D.labScene.desktopMin.y + 0.0045f, Lab3D.labScene.desktopMin.z + 0.04f);
        }

        if (isMoving)
        {
            gameObject.layer = LayerMask.NameToLayer("MBox");

            if (ShowLine.UseObj == gameObject)
            {
                ShowLine.IsResUse = true;
            }
        }

        Ray ray = new Ray(gameObject.transform.position, Vector3.down);
        // Inverting the mask makes the ray hit every layer except MBox; hits are resolved to their
        // root object before the name checks.
        int layerMaskTemp = 1 << LayerMask.NameToLayer("MBox");
        layerMaskTemp = ~layerMaskTemp;
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 0.2f, layerMaskTemp))
        {
            GameObject gmeHit = Lab3D.GetRootGameObjectFormChild(hit.collider.gameObject, 1);

            if (isHaveChild)
            {
                // Put-down needs tieDing's canFuShi and the linked stopper having at most one
                // linkedTo; otherwise only a warning is shown and nothing moves.
                if (gmeHit.name.StartsWith("JuZhiShiGuan"))
                {
                    if (!this.tieDing.GetComponent<chm_zenvano_086_TieDing>().canFuShi)
                    {
                        WaringMessage._instance.ShowWarningMesssage("请先放下铁丁。", 0, 4.0f);
                    }
                    else if (labXiangPiSai.linkedTos.Count > 1)
                    {
                        WaringMessage._instance.ShowWarningMesssage("皮塞位置不正确", 0, 4.0f);
                    }
                    else
                    {
                        otherParent = gmeHit;
                        // Clearing isHaveChild now keeps this branch from restarting next frame;
                        // the object snaps 0.2 above the target and tweens to 0.05 above over one
                        // second, matching Putdown's one-second wait.
                        isHaveChild = false;
                        gameObject.transform.position = gmeHit.transform.position + new Vector3(0, 0.2f, 0);
                        transform.DOMove(gmeHit.transform.position + new Vector3(0, 0.05f, 0), 1.0f);
                        isMoving = true;
                        StartCoroutine(Putdown());
                    }
                }
            }
            else if (gmeHit.name.StartsWith("bingQiBian") && this.tieDing.transform.parent == gmeHit.transform)
            {
                LabObjectChem labChem = Lab3D.FindLabObjectByGameObject(gmeHit) as LabObjectChem;

                if (labChem != null && labChem.linkedBys.Count == 0)
                {
                    if (!this.tieDing.GetComponent<chm_zenvano_086_TieDing>().isReady)
                    {
                        WaringMessage._instance.ShowWarningMesssage("当前岩心已经有塞子了", 0, 4.0f);
                    }
                    else
                    {
                        otherParent = gmeHit;
                        // Snaps 0.1 above and descends to 0.041 above; GetChild later gives
                        // tieDing a local y of -0.041, offsetting that descent.
                        isHaveChild = true;
                        gameObject.transform.position = gmeHit.transform.position + new Vector3(0, 0.1f, 0);
                        transform.DOMove(gmeHit.transform.position + new Vector3(0, 0.041f, 0), 1.0f);
                        isMoving = true;
                        StartCoroutine(GetChild());
                    }
                }
            }
        }

        // While dragged, the body sleeps with gravity off and zero velocity; otherwise its flags
        // come back from labObj and only vertical velocity survives.
        if (gameObject.layer == LayerMask.NameToLayer("TouchMBox") && Lab3D.mouseState == MouseState.eDragIn)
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

        // Properties are refreshed, links updated, the object pinned and clamped, then properties
        // refreshed again so they hold the clamped position.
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
    /// After the one-second descent, moves tieDing under the target with a fixed local pose, then
    /// lifts 0.12 and clears isMoving when the lift completes.
    /// </summary>
    IEnumerator Putdown()
    {
        yield return new WaitForSeconds(1f);
        tieDing.transform.SetParent(otherParent.transform);
        tieDing.transform.localPosition = new Vector3(0.0045f, 0.0027f, 0);
        tieDing.transform.localEulerAngles = new Vector3(0, 0, 10);
        transform.DOMove(transform.position + new Vector3(0, 0.12f, 0), 1.0f).OnComplete(() =>
        {
            isMoving = false;
        });
        _MessageTiShi_S._instance.ShowMessage("塞土已经自动放下", "");
        hadPut = true;
    }

    IEnumerator GetChild()
    {
        yield return new WaitForSeconds(1f);
        // Attached under this object; unless scale or rotation alter the offset, -0.041 cancels
        // the 0.041 hover height so tieDing keeps the parent's position.
        tieDing.transform.SetParent(gameObject.transform);
        tieDing.transform.localPosition = new Vector3(0,-0.041f,0);
        tieDing.transform.localEulerAngles = new Vector3(0, 0, 0);
        // Rises back to 0.1 above the source object; isMoving clears only when this tween
        // completes.
        transform.DOMove(otherParent.transform.position + new Vector3(0, 0.1f, 0), 1.0f).OnComplete(() =>
        {
            isMoving = false;
        });
    }
    
    public void UpdateLinkByPropertys()
    {
        

    }

    /// <summary>
    /// Copies the current world position into every link-to property.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        //更新linkto的property
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Skipped while dragged, so links do not fight the mouse.
        if (gameObject.layer == LayerMask.NameToLayer("TouchMBox") && Lab3D.mouseState == MouseState.eDragIn)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            // Any link other than juZhiShiGuan pins the tweezers at the linked object's position
            // plus the stored offset, and makes the body kinematic.
            if (linkTo.linkType != "juZhiShiGuan")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                continue;
            }

            // For juZhiShiGuan links, only z follows the linked object, and only while on the
            // TouchMBox layer or when it is the sole link; x and y stay free.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("TouchMBox") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeFather = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeFather.transform.position.z);
            }
        }
    }
}
