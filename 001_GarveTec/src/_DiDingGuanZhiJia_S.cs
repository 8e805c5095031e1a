/*
 * Registers this object as a draggable lab item in the shared Lab3D lists during Awake, then keeps
 * its link points, position and a child part in step every frame. Awake builds a TranslateControl
 * and a LabObject that holds desktop position limits, three link points, saved data and a one-item
 * menu. Start restores the child's saved local position and runs one Update pass. Update refreshes
 * link positions around Lab3D's link resolution and position and velocity fixes. LateUpdate
 * handles stand links, rigidbody drag behaviour and the child's position.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Runtime.CompilerServices;

public class _DiDingGuanZhiJia_S : MonoBehaviour
{
    /// <summary>
    /// Together with the next two fields, supplies the world positions copied into linkByPropertys
    /// 1, 2 and 0 by UpdateLinkByPropertys.
    /// </summary>
    public GameObject gmeLinkByCenterLeft;
    public GameObject gmeLinkByCenterRight;
    public GameObject gmeLinkByCenterMain;
    /// <summary>
    /// Child whose local position is kept in labObj.vector3Dates[0]; LateUpdate makes it follow
    /// this object in x and z.
    /// </summary>
    public GameObject gmeDiGuanJia;

    /// <summary>
    /// Created in Awake and used by every later method, so Awake has to run before Start, Update or
    /// LateUpdate touch it.
    /// </summary>
    LabObject labObj;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public _DiDingGuanZhiJia_S()
    {
    }
    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        Lab3D.TranslateControl tranCtrl;//变换类
        Lab3D.LinkByProperty linkByProperty;

        // The post-increment gives each instance its own number; if ObjNameNO is 3, the name ends
        // in 3 and the counter becomes 4.
        gameObject.name = "姓名型工号牌" +  Lab3D.ObjNameNO++;

        //可控移动
        tranCtrl = new Lab3D.TranslateControl();
        tranCtrl.gameObject = gameObject;
        tranCtrl.type = 1;
        tranCtrl.isCheckMinMax = false;
        tranCtrl.position = Vector3.zero;
        tranCtrl.rotate = new Vector3(0, 0, 0);
        Lab3D.tranCtrls.Add(tranCtrl);

        labObj = new LabObject();
        labObj.gmeObj = base.gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = String.Empty;//尽量名字不要与场景中的重复,否则会把名字相同的那个先克隆下来当父对象！
        labObj.prefabName = "姓名型工号牌";
        labObj.type = "姓名型工号牌";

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

        // Insets the limits 0.15 on x and 0.055 on z from the desktop edges; both y limits use
        // desktopMin.y. With desktopMin.x = -1 the lowest x is -0.85.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMax.z - 0.055f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0,0,0);

        // The order of the three additions matters: UpdateLinkByPropertys writes indexes 0, 1 and
        // 2 as main, left and right.
        linkByProperty = new Lab3D.LinkByProperty();

        linkByProperty.linkType = "电源插排2D";
        linkByProperty.linkNameSW = "TDL";
        linkByProperty.maxLinkCount = 5;
        linkByProperty.rangeMin.x = -0.15f;
        linkByProperty.rangeMax.x = 0.15f;
        linkByProperty.rangeMin.y = -0.02f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.05f;
        linkByProperty.rangeMax.z = 0.05f;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();

        // The second and third link points both take this type, one link each, with a zero y
        // range.
        linkByProperty.linkType = "实验设备2D";
        linkByProperty.linkNameSW = "TDL";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = 0;
        linkByProperty.rangeMax.y = 0.0f;
        linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();

        linkByProperty.linkType = "实验设备2D";
        linkByProperty.linkNameSW = "TDL";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = 0f;
        linkByProperty.rangeMax.y = 0f;
        linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkByProperty);

        Lab3D.AddTCBoxA(labObj, "姓名型工号牌");

        labObj.intDates.Add(1);
        labObj.intDates.Add(0);
        labObj.intDates.Add(1);
        // Starts as the child's current local position; Start reads it back and LateUpdate
        // rewrites it every frame.
        labObj.vector3Dates.Add(gmeDiGuanJia.transform.localPosition);

        //菜单
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(0, 0, 0);//菜单父对象的位置，在对象下边的一个游戏对象上，以这个位置为准。
        labObj.labMenu.iCount=1;//菜单总数。
        labObj.labMenu.strMenu = new string[1];//菜单文字数组
        labObj.labMenu.strMenu[0] = "功能";//菜单文字
        labObj.labMenu.iMenuState = new int[1];//菜单状态数组
        labObj.labMenu.iMenuState[0] = -1;

        labObj.settingDialogName = String.Empty;

        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Awake stored this same value, so the child moves only if vector3Dates[0] was replaced in
        // between.
        gmeDiGuanJia.transform.localPosition = labObj.vector3Dates[0];
        Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // Same drag test as the one in UpdateTransFormForLink.
        bool isDragging = base.gameObject.layer == LayerMask.NameToLayer("底层") && Lab3D.mouseState == 1;

        Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByType(labObj, "设备支架2D");

        if (linkedTo != null)
        {
            // While linked to the stand type, the z lower limit becomes the stand's z and the
            // object is snapped onto that z. Otherwise the desktop limits from Awake come back.
            labObj.limitPZType = 1;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
            base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
        }
        else
        {
            labObj.limitPZType = 2;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
        }

        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            if (isDragging)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                // Dragging turns gravity off and stops all motion. Otherwise gravity follows
                // isUseGravity and only vertical speed is kept, so the object can fall but not
                // slide.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // The child keeps its own height but follows x and sits 0.0326807 further along z.
        gmeDiGuanJia.transform.position = new Vector3(base.gameObject.transform.position.x, gmeDiGuanJia.transform.position.y, base.gameObject.transform.position.z + 0.0326807f);

        labObj.vector3Dates[0] = gmeDiGuanJia.transform.localPosition;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // The first refresh gives UpdateLinkTos the current link positions. The second, after
        // FixPosition, makes the stored positions match the corrected transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = gmeLinkByCenterMain.transform.position;
        labObj.linkByPropertys[1].position = gmeLinkByCenterLeft.transform.position;
        labObj.linkByPropertys[2].position = gmeLinkByCenterRight.transform.position;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // No link placement while the object is being dragged, so the drag is not pulled back each
        // frame.
        if (gameObject.layer == LayerMask.NameToLayer("底层") && Lab3D.mouseState == 1) return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Links of any type other than the stand make the body kinematic and place it at the
            // link point plus its offset. With several such links, the last one in the list
            // decides.
            if (linkedTo.linkType != "设备支架2D")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A stand link only sets z when the object is on the "底层" layer or has exactly one
            // link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("底层") && labObj.linkedTos.Count != 1) continue;

            GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
        }
    }
}
