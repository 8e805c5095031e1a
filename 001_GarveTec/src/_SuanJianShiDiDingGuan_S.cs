/*
 * Registers this object with the lab when it wakes and then keeps its physics and linked position
 * in step every frame. Awake names it from the shared counter Lab3D.ObjNameNO, adds a translate
 * control to Lab3D.tranCtrls and adds a LabObject record to Lab3D.labObjs. Start restores the
 * recorded pose and clamps it, and Update handles the rigidbody and the link steps. Start and
 * Update both rely on the labObj field that Awake fills in.
 */
using UnityEngine;

public class _SuanJianShiDiDingGuan_S : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObject labObj;


    void Awake()
    {
        gmeObjMain = gameObject;
        // The counter is post-incremented, so each new instance gets the next number in its name.
        gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(52188) + Lab3D.ObjNameNO++;

        Lab3D.TranslateControl tranCtrl = new Lab3D.TranslateControl();
        tranCtrl.gameObject = gameObject;
        tranCtrl.type = 1;
        tranCtrl.isCheckMinMax = false;
        tranCtrl.position = Vector3.zero;
        tranCtrl.rotate = new Vector3(0f, 0f, 0f);
        Lab3D.tranCtrls.Add(tranCtrl);

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(52236);
        labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(52304);
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 1;
        labObj.limitPZType = 2;
        // Bounds sit 0.16 in from the desktop edges on x and 0.09 on z, while y is pinned to
        // desktopMin.y; a desktop spanning x -1 to 1 allows x from -0.84 to 0.84.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.16f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.09f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.16f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMax.z - 0.09f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization  对象初始化在这个位置
    void Start()
    {   //复位对象
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Rotation is reset to identity first, so Rotate applies eulerAngles0 as an absolute pose
        // rather than adding to the current rotation.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Runs one Update pass at once, so the object is linked and clamped before the first
        // frame.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        // On that layer with mouseState 1, gravity is cut and velocity zeroed; otherwise the
        // stored flags return and only vertical velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
            rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Run again after the clamp so they see the final position for this frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// 更新到对象属性  使用这个方法向对象注入变化
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// 对象属性更改为3D模型
    /// </summary>
    public void UpdateLinkToPropertys()
    {
    }

    /// <summary>
    /// 更新相关联对象
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // Each link moves the object to the linked object's position plus its offset, so with
        // several links the last one wins; Sleep stops physics from moving it afterwards.
        foreach (Lab3D.LinkedTo mLinkedTo in labObj.linkedTos)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
            labObj.gmeObj.transform.position = mLinkedTo.linkByProperty.position + mLinkedTo.relativePosition;
        }
    }
}
