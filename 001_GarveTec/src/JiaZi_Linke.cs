/*
 * Registers this object with the shared Lab3D scene as a lab object that can rest on the desktop,
 * then keeps its link data and transform in step every frame. Awake builds the LabObjectChem
 * record with its position and velocity limits and one desktop link slot, and adds it to Lab3D's
 * lists. Start and each Update clamp the object through Lab3D and copy its world position into its
 * link properties. When the object sits on the "部件" layer and has exactly one "部件" link, it is
 * moved to follow the part it is linked to.
 */
using UnityEngine;

public class JiaZi_Linke : MonoBehaviour
{
    private GameObject _Left;
    private GameObject _Right;
    private GameObject _hit;
    public JiaZi_Linke()
    {
    }

    private GameObject gmeObjMain;


    LabObjectChem labObj;
    /// <summary>
    /// Runs before Start, so the record is already in Lab3D.labObjs when Start clamps it.
    /// </summary>
    void Awake()
    {
        gmeObjMain = this.gameObject;



        labObj = new LabObjectChem();
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;

        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        // The lower Y bound is raised 0.0037 above the desktop minimum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.0037f, Lab3D.labScene.desktopMin.z);
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);


        // Link slot offered to others: x and z offsets within ±0.03, y offset exactly 0, link type
        // "桌面", at most one link.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = 0;
        linkByProperty.rangeMax.y = 0;
        linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.z = 0.03f;
        linkByProperty.linkType = "桌面";
        linkByProperty.linkNameSW = "*";
        linkByProperty.maxLinkCount = 1;
        labObj.linkByPropertys.Add(linkByProperty);
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        // Takes the current Lab3D.ObjNameNO and then advances it, so instances created in turn get
        // successive numbers.
        labObj.showName = "节子" + Lab3D.ObjNameNO++;
        labObj.gmeObj = gmeObjMain;
        labObj.type = "节子";

        // Back-reference so the container can reach its owning record.
        labObj.chemContainer.labObj = labObj;
        Lab3D.AddTCBoxA(labObj, "节子");
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {

            if (labObj.linkedBys[i].linkType != "连接")
            {
                continue;//如果是 部件 类别的 连接 跳过 不能移动
            }

            if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid) == null)
            {//如果不存在 下一个
                continue;
            }
            string linkTypeName = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid).name;
            if (linkTypeName.StartsWith("西湖大学设备模板"))
            {
                continue;
            }
            else if (linkTypeName.StartsWith("容器"))
            {
                continue;
            }
            else if (linkTypeName.StartsWith("主菜单"))
            {
                continue;
            }
        }

        // Order matters: link positions are refreshed before Lab3D.UpdateLinkTos reads them, then
        // again after the snap and clamps so they match the final position.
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
    /// Each property keeps the object's current world position, not an offset.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        foreach (var item in labObj.linkByPropertys)
        {
            item.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateLinkToPropertys()
    {
        foreach (var item in labObj.linkToPropertys)
        {
            item.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// Snaps this object onto the part it is linked to, keeping a fixed offset.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (Lab3D.mouseState == Lab3D.mouseStateSpinDesktop)//如果多功能机台 桌面控制杆 启动
        {
            return;
        }
        //如果不是 部件类型层 那么 跳过修改自己的坐标 而是更新关联的人的坐标 等于拿着着自己视觉上相对位置其他人移动
        if (gmeObjMain.layer != LayerMask.NameToLayer("部件"))
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            if (linkTo.linkType != "部件")
            {
                continue;
            }
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("命令"))
            {
                continue;
            }
            // With more than one link target, nothing is moved here.
            if (labObj.linkedTos.Count != 1)
            {
                continue;//如果有多个 上面 仲裁去控制
            }

            GameObject linkToOgjObj = Lab3D.FindLabObjectByGuid(linkTo.guid)?.gmeObj;

            if (linkToOgjObj == null)
            {
                continue;
            }

            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkToOgjObj.transform.position.z);

            // A Rigidbody, when present, becomes kinematic so physics does not pull the part away
            // from the linked part.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

            // Example: linked property at (1, 0.8, 2) plus relativePosition (0, 0.05, 0) puts this
            // object at (1, 0.85, 2).
            labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
        }
    }
}
