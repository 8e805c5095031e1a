/*
 * Builds and runs one lab stand object that has three attachable parts: gmeShapeTieJia,
 * gmeShapeTieQuanSmall and gmeShapeTieQuanBig. Awake finds the child objects by name prefix and
 * registers drag controls in Lab3D.tranCtrls. It also builds a LabObject with position limits,
 * four link points, a two-entry menu and saved state, and adds it to Lab3D.labObjs. Start restores
 * the transform and each part's visibility and local position from that LabObject's intDates and
 * vector3Dates. Each frame, Update applies intDates to the parts, rebuilding every link when a
 * part appears or disappears, and keeps link points and positions current; LateUpdate then writes
 * visibility and local positions back into intDates and vector3Dates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using JLSGUbWRWlHBPFk832;

public class _TieJiaTai_S : MonoBehaviour
{
    /// <summary>
    /// The three part shapes. Each has its own drag control, a visibility flag in labObj.intDates
    /// and a saved local position in labObj.vector3Dates, indexed 0, 1 and 2 in this order.
    /// </summary>
    GameObject gmeShapeTieJia;
    GameObject gmeShapeTieQuanSmall;
    GameObject gmeShapeTieQuanBig;
    GameObject gmeJiaZi;
    /// <summary>
    /// These cubes are moved in LateUpdate so that each sits at the root's x and z and at the world
    /// height of its matching part.
    /// </summary>
    GameObject gmeCubeTieJia;
    GameObject gmeCubeS; //small
    GameObject gmeCubeB; //big


    /// <summary>
    /// Marker children whose world positions are copied into labObj.linkByPropertys by
    /// UpdateLinkByPropertys, at fixed indexes 3, 0, 1 and 2 in this order.
    /// </summary>
    GameObject tieJiaLinkByCenter;
    GameObject linkByCenter;
    GameObject linkByTieJiaTaiQuanS;
    GameObject linkByTieJiaTaiQuanB;

    /// <summary>
    /// Created in Awake and used by every other method, so no other method may run before Awake.
    /// </summary>
    LabObject labObj;


    private void Awake()
    {
        // The counter is post-incremented, so each instance gets a distinct numeric suffix;
        // labObj.name copies this name further down.
        gameObject.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18866) + Lab3D.ObjNameNO++;
        linkByTieJiaTaiQuanS = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18890));
        linkByTieJiaTaiQuanB = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18934));
        tieJiaLinkByCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18978));
        gmeCubeTieJia = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19022));
        gmeJiaZi = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19046));
        gmeCubeS = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19060));
        gmeCubeB = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19074));
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19088));

        Lab3D.TranslateControl tranCtrl;

        // The root's own drag control sets no min or max. Update later overwrites its rotate with
        // (90,0,0) or zero, depending on whether the stand is linked.
        tranCtrl = new Lab3D.TranslateControl(); //铁架台
        tranCtrl.gameObject = this.gameObject;
        tranCtrl.type = 1;
        tranCtrl.rotate = new Vector3(90, 0, 0);
        tranCtrl.position = Vector3.zero;
        tranCtrl.isCheckMinMax = false;
        Lab3D.tranCtrls.Add(tranCtrl);


        gmeShapeTieJia = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124));
        // The clamp's drag range is x 0.03 to 0.168 and y 0.03 to 0.58, with z pinned at 0. Both
        // rings share the same y range and differ only in x.
        tranCtrl = new Lab3D.TranslateControl(); //铁夹
        tranCtrl.gameObject = gmeShapeTieJia;
        tranCtrl.type = 1;
        tranCtrl.rotate = new Vector3(90, 0, 0);
        tranCtrl.position = Vector3.zero;
        tranCtrl.isCheckMinMax = true;
        tranCtrl.min = new Vector3(0.03f, 0.03f, 0);
        tranCtrl.max = new Vector3(0.168f, 0.58f, 0);

        Lab3D.tranCtrls.Add(tranCtrl);


        gmeShapeTieQuanSmall = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19140));
        tranCtrl = new Lab3D.TranslateControl(); //铁圈s
        tranCtrl.gameObject = gmeShapeTieQuanSmall;
        tranCtrl.type = 1;
        tranCtrl.rotate = new Vector3(90, 0, 0);
        tranCtrl.position = Vector3.zero;
        tranCtrl.isCheckMinMax = true;
        tranCtrl.min = new Vector3(-0.04f, 0.03f, 0);
        tranCtrl.max = new Vector3(0.045f, 0.58f, 0);

        Lab3D.tranCtrls.Add(tranCtrl);


        gmeShapeTieQuanBig = Lab3D.GetChildGameObjectStartsWith(gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19178));
        tranCtrl = new Lab3D.TranslateControl(); //铁圈B
        tranCtrl.gameObject = gmeShapeTieQuanBig;
        tranCtrl.type = 1;
        tranCtrl.rotate = new Vector3(90, 0, 0);
        tranCtrl.position = Vector3.zero;
        tranCtrl.isCheckMinMax = true;
        tranCtrl.min = new Vector3(-0.045f, 0.03f, 0);
        tranCtrl.max = new Vector3(0.03f, 0.58f, 0);

        Lab3D.tranCtrls.Add(tranCtrl);

        labObj = new LabObject(); //给物体附加实验属性
        labObj.gmeObj = gameObject; //给物体附加实验属性	
        labObj.name = gameObject.name;
        labObj.parentName = string.Empty;
        labObj.prefabName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19212);
        labObj.type = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582);
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // limitPZType starts at 2; LateUpdate switches it to 1 while the stand has a link of the
        // type given by AiVF0Wc6T(648), and back to 2 otherwise.
        labObj.limitPXType = 2;
        labObj.limitPYType = 1;
        labObj.limitPZType = 2;
        // On the desktop, x runs from desktopMin.x + 0.032 to desktopMax.x - 0.15, and z is inset
        // by 0.055 on both sides. Example: with desktopMin.x = -0.5, min x is -0.468 here, but the
        // first LateUpdate rewrites it to -0.442 using a 0.058 offset.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.032f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMax.z - 0.055f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);


        Lab3D.LinkByProperty linkByProperty;

        // The order of these four link points matters. UpdateLinkByPropertys and Start address
        // them by index 0 to 3, so adding one or reordering them breaks both methods.
        linkByProperty = new Lab3D.LinkByProperty(); //这个物体自身产生的连接点
        linkByProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582);
        linkByProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19088);
        // The first point accepts up to 5 links in a box ±0.065 wide in x and ±0.055 deep in z.
        // The three part points below accept a single link each.
        linkByProperty.maxLinkCount = 5;
        linkByProperty.rangeMin = new Vector3(-0.065f, -0.02f, -0.055f);
        linkByProperty.rangeMax = new Vector3(0.065f, 0.03f, 0.055f);
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18784);
        linkByProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18890);
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin = new Vector3(-0.0375f, -0.02f, -0.0375f);
        linkByProperty.rangeMax = new Vector3(0.0375f, 0.03f, 0.0375f);
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18816);
        linkByProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18934);
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin = new Vector3(-0.045f, -0.02f, -0.045f);
        linkByProperty.rangeMax = new Vector3(0.045f, 0.03f, 0.045f);
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124);
        linkByProperty.linkNameSW = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19252);
        linkByProperty.maxLinkCount = 1;
        // The range has zero height, y from 0 to 0, so only the x and z extents of ±0.03 are
        // nonzero.
        linkByProperty.rangeMin = new Vector3(-0.03f, 0.0f, -0.03f);
        linkByProperty.rangeMax = new Vector3(0.03f, 0, 0.03f);
        labObj.linkByPropertys.Add(linkByProperty);

        Lab3D.AddTCBoxA(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582));

        // The starting flags are 1, 0, 1: gmeShapeTieJia shown, gmeShapeTieQuanSmall hidden,
        // gmeShapeTieQuanBig shown. Any value other than 1 counts as hidden in Start and Update.
        labObj.intDates.Add(1);
        labObj.intDates.Add(0);
        labObj.intDates.Add(1);//当前状态是否是大铁圈

        // These record the parts' local positions as placed under the root, and Start copies them
        // back onto the parts.
        labObj.vector3Dates.Add(gmeShapeTieJia.transform.localPosition);//0 铁夹的位置
        labObj.vector3Dates.Add(gmeShapeTieQuanSmall.transform.localPosition);//1 小铁圈的位置
        labObj.vector3Dates.Add(gmeShapeTieQuanBig.transform.localPosition);//2 大铁圈的位置

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();//菜单
        labObj.labMenu.menuPosition = new Vector3(0, 0, 0);
        // iCount, the strMenu length and the iMenuState length are all 2 and must stay equal.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.strMenu[1] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState = new int[2] { 0, 0 };

        labObj.settingDialogName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19382);

        // The object is registered before the first link refresh, and that refresh relies on the
        // four link points built above.
        Lab3D.labObjs.Add(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    void Start()
    {
        // Rotation is reset to identity before Rotate, so the final orientation is eulerAngles0
        // itself rather than eulerAngles0 added to whatever rotation the prefab had.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.intDates[0] == 1)
        {
            gmeShapeTieJia.SetActive(true);
        }
        else
        {
            gmeShapeTieJia.SetActive(false);
        }
        if (labObj.intDates[1] == 1)
        {
            gmeShapeTieQuanSmall.SetActive(true);
        }
        else
        {
            gmeShapeTieQuanSmall.SetActive(false);
        }
        if (labObj.intDates[2] == 1)
        {
            gmeShapeTieQuanBig.SetActive(true);
        }
        else
        {
            gmeShapeTieQuanBig.SetActive(false);
        }

        // Link point 3 belongs to gmeShapeTieJia (intDates[0]), while points 1 and 2 belong to the
        // small and big ring. A hidden part therefore offers no link point.
        labObj.linkByPropertys[3].isEnable = labObj.intDates[0] == 1;
        labObj.linkByPropertys[1].isEnable = labObj.intDates[1] == 1;
        labObj.linkByPropertys[2].isEnable = labObj.intDates[2] == 1;

        gmeShapeTieJia.transform.localPosition = labObj.vector3Dates[0];

        gmeShapeTieQuanSmall.transform.localPosition = labObj.vector3Dates[1];

        gmeShapeTieQuanBig.transform.localPosition = labObj.vector3Dates[2];

        // Awake sets isRigidbody to false, so this block runs only if that value has been changed
        // before Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

    }
    void LateUpdate() //当所有 Update 函数被调用后被调用。这可用于调整脚本执行顺序。
    {
        // While the stand is on the layer named by AiVF0Wc6T(482) with mouseState 1, gravity is
        // turned off and all velocity is zeroed. Otherwise gravity follows isUseGravity and only
        // the vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            Lab3D.LinkedTo linkToDZPD = Lab3D.FindLinkedToByType(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648));
            if (linkToDZPD != null)
            {
                // When linked to an object of type AiVF0Wc6T(648), the minimum z and the stand's
                // own z both follow that object's z, so the stand lines up with it along z.
                labObj.limitPZType = 1;
                labObj.limitMinPosition =
                    new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y,
                    Lab3D.FindLabObjectByGuid(linkToDZPD.guid).gmeObj.transform.position.z);

                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,
                    Lab3D.FindLabObjectByGuid(linkToDZPD.guid).gmeObj.transform.position.z); //link到大支架上
            }
            else
            {
                labObj.limitPZType = 2;
                labObj.limitMinPosition =
                    new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y,
                    Lab3D.labScene.desktopMin.z + 0.055f);
            }
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            // Here the linked object is looked up first, and the z limits and position are changed
            // only when it is found; limitPZType still becomes 1.
            Lab3D.LinkedTo linkToDZPD = Lab3D.FindLinkedToByType(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648));
            if (linkToDZPD != null)
            {
                labObj.limitPZType = 1;
                if (Lab3D.FindLabObjectByGuid(linkToDZPD.guid) != null)
                {
                    labObj.limitMinPosition =
                        new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y,
                        Lab3D.FindLabObjectByGuid(linkToDZPD.guid).gmeObj.transform.position.z);

                    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,
                        Lab3D.FindLabObjectByGuid(linkToDZPD.guid).gmeObj.transform.position.z); //link到大支架上
                }
            }
            else
            {
                labObj.limitPZType = 2;
                labObj.limitMinPosition =
                    new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y,
                    Lab3D.labScene.desktopMin.z + 0.055f);
            }
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                // Horizontal motion is cancelled but falling is kept. Example: a velocity of (0.2,
                // -1, 0.1) becomes (0, -1, 0).
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // The cubes take the root's x and z but each part's world y, so they track the parts
        // vertically.
        gmeCubeTieJia.transform.position = new Vector3(gameObject.transform.position.x, gmeShapeTieJia.transform.position.y, gameObject.transform.position.z);
        gmeCubeS.transform.position = new Vector3(gameObject.transform.position.x, gmeShapeTieQuanSmall.transform.position.y, gameObject.transform.position.z);
        gmeCubeB.transform.position = new Vector3(gameObject.transform.position.x, gmeShapeTieQuanBig.transform.position.y, gameObject.transform.position.z);

        // This records actual visibility back into intDates. A change to intDates made after this
        // point takes effect in the next Update, and an activeSelf change made elsewhere is
        // captured here.
        if (gmeShapeTieJia.activeSelf)
        {
            labObj.intDates[0] = 1;
        }
        else
        {
            labObj.intDates[0] = 0;
        }
        if (gmeShapeTieQuanSmall.activeSelf)
        {
            labObj.intDates[1] = 1;
        }
        else
        {
            labObj.intDates[1] = 0;
        }
        if (gmeShapeTieQuanBig.activeSelf)
        {
            labObj.intDates[2] = 1;
        }
        else
        {
            labObj.intDates[2] = 0;
        }
        // Local positions changed by dragging are saved every frame. Start restores from these
        // values.
        labObj.vector3Dates[0] = gmeShapeTieJia.transform.localPosition;
        labObj.vector3Dates[1] = gmeShapeTieQuanSmall.transform.localPosition;
        labObj.vector3Dates[2] = gmeShapeTieQuanBig.transform.localPosition;


    }
    void Update()
    {
        // Only the root's control matches gameObject, because the part controls point at child
        // objects. Its rotate is (90,0,0) while linked to type AiVF0Wc6T(648) and zero otherwise.
        Lab3D.LinkedTo linkToDZPD = Lab3D.FindLinkedToByType(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648));
        if (linkToDZPD != null)
        {
            foreach (Lab3D.TranslateControl tranCtrl in Lab3D.tranCtrls)
            {
                if (tranCtrl.gameObject == gameObject)
                {
                    tranCtrl.rotate = new Vector3(90, 0, 0);
                }
            }
        }
        else
        {
            foreach (Lab3D.TranslateControl tranCtrl in Lab3D.tranCtrls)
            {
                if (tranCtrl.gameObject == gameObject)
                {
                    tranCtrl.rotate = new Vector3(0, 0, 0);
                }
            }
        }

        // The full link rebuild (UpdatePlayerAndPlayerControl, RemoveAllLinkeds, then
        // UpdateLinkTos on every lab object) runs only on a visibility change, not on every frame
        // in which the part stays shown.
        if (labObj.intDates[0] == 1)
        {
            if (!gmeShapeTieJia.activeSelf)
            {
                gmeShapeTieJia.SetActive(true);
                // The scale is reset only when the part is reactivated, undoing the 0.0001 scale
                // that the hidden branch applies.
                gmeShapeTieJia.transform.localScale = new Vector3(1, 1, 1);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19252)).isEnable = true;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject obj in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(obj);
                }
            }
        }
        else
        {
            // A hidden part is shrunk to 0.0001 every frame, but it is deactivated and its link
            // removed only once, on the frame it changes.
            gmeShapeTieJia.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            if (gmeShapeTieJia.activeSelf)
            {
                gmeShapeTieJia.SetActive(false);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19252)).isEnable = false;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject obj in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(obj);
                }
            }
        }

        if (labObj.intDates[1] == 1)
        {
            if (!gmeShapeTieQuanSmall.activeSelf)
            {
                gmeShapeTieQuanSmall.SetActive(true);
                gmeShapeTieQuanSmall.transform.localScale = new Vector3(1, 1, 1);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18890)).isEnable = true;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject obj in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(obj);
                }
            }
        }
        else
        {
            gmeShapeTieQuanSmall.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            if (gmeShapeTieQuanSmall.activeSelf)
            {
                gmeShapeTieQuanSmall.SetActive(false);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18890)).isEnable = false;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject obj in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(obj);
                }
            }
        }

        if (labObj.intDates[2] == 1) //大铁圈
        {
            if (!gmeShapeTieQuanBig.activeSelf)
            {
                gmeShapeTieQuanBig.SetActive(true);
                // The big ring comes back at scale 1.2, unlike the other two parts, which use 1.
                gmeShapeTieQuanBig.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18934)).isEnable = true;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject obj in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(obj);
                }
            }
        }
        else
        {
            gmeShapeTieQuanBig.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            if (gmeShapeTieQuanBig.activeSelf)
            {
                gmeShapeTieQuanBig.SetActive(false);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18934)).isEnable = false;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject obj in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(obj);
                }
            }
        }

        // The code checks links made to this stand with the type given by AiVF0Wc6T(19124), the
        // same type as link point 3, and sets gmeJiaZi's z scale from the name prefix of the
        // linking object. The first matching prefix wins, and a name with no matching prefix
        // leaves the scale unchanged. If several such links exist, the last one processed decides.
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            if (labObj.linkedBys[i].linkType != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124))
            {
                continue;
            }
            // A link whose owner can no longer be found by guid is skipped, so its name is never
            // read.
            if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid) == null)
            {
                continue;
            }
            string linkByName = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid).name;
            if (linkByName.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18606)))
            {
                gmeJiaZi.transform.localScale = new Vector3(1, 1, 0.65f);
            }
            else if (linkByName.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18576)))
            {
                gmeJiaZi.transform.localScale = new Vector3(1, 1, 0.75f);
            }
            else if (linkByName.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18546)))
            {
                gmeJiaZi.transform.localScale = new Vector3(1, 1, 0.95f);
            }
            else if (linkByName.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19458)))
            {
                gmeJiaZi.transform.localScale = new Vector3(1, 1, 0.65f);
            }
            else if (linkByName.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19500)))
            {
                gmeJiaZi.transform.localScale = new Vector3(1, 1, 0.85f);
            }
            else if (linkByName.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19542)))
            {
                gmeJiaZi.transform.localScale = new Vector3(1, 1, 1.08f);
            }
            else if (linkByName.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19584)))
            {
                gmeJiaZi.transform.localScale = new Vector3(1, 1, 0.95f);
            }
        }

        // Link points are refreshed before UpdateLinkTos so that links see the current positions.
        // They are refreshed again at the end because UpdateTransFormForLink can move the stand in
        // between.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Shadow casting for each part is set on its direct children only; nested grandchildren
        // are not visited. Casting is on when the part is on the layer named by AiVF0Wc6T(482) or
        // when Lab3D.isAlwaysShowShadow is set.
        if (gmeShapeTieJia.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || Lab3D.isAlwaysShowShadow)
        {
            foreach (Transform t in gmeShapeTieJia.transform)
            {
                MeshRenderer tm = t.gameObject.GetComponent<MeshRenderer>();
                if (tm != null)
                {
                    tm.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                }
            }
        }
        else
        {
            foreach (Transform t in gmeShapeTieJia.transform)
            {
                MeshRenderer tm = t.gameObject.GetComponent<MeshRenderer>();
                if (tm != null)
                {
                    tm.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
            }
        }
        if (gmeShapeTieQuanSmall.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || Lab3D.isAlwaysShowShadow)
        {
            foreach (Transform t in gmeShapeTieQuanSmall.transform)
            {
                MeshRenderer tm = t.gameObject.GetComponent<MeshRenderer>();
                if (tm != null)
                {
                    tm.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                }
            }
        }
        else
        {
            foreach (Transform t in gmeShapeTieQuanSmall.transform)
            {
                MeshRenderer tm = t.gameObject.GetComponent<MeshRenderer>();
                if (tm != null)
                {
                    tm.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
            }
        }
        if (gmeShapeTieQuanBig.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || Lab3D.isAlwaysShowShadow)
        {
            foreach (Transform t in gmeShapeTieQuanBig.transform)
            {
                MeshRenderer tm = t.gameObject.GetComponent<MeshRenderer>();
                if (tm != null)
                {
                    tm.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                }
            }
        }
        else
        {
            foreach (Transform t in gmeShapeTieQuanBig.transform)
            {
                MeshRenderer tm = t.gameObject.GetComponent<MeshRenderer>();
                if (tm != null)
                {
                    tm.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
            }
        }
    }
#pragma warning disable IDE1006 // Benennungsstile
    /// <summary>
    /// Each link point takes the current world position of its marker child. The indexes must match
    /// the order in which Awake adds the points.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        labObj.linkByPropertys[1].position = linkByTieJiaTaiQuanS.transform.position;
        labObj.linkByPropertys[2].position = linkByTieJiaTaiQuanB.transform.position;
        labObj.linkByPropertys[3].position = tieJiaLinkByCenter.transform.position;
    }
    /// <summary>
    /// Every outgoing link point is placed at the root's world position, whatever its number.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// Moves the stand to follow its links, except during the same layer-and-mouseState case that
    /// LateUpdate treats specially.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (Lab3D.mouseState == 1
            && gameObject.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            // Links of any other type place the stand at the link point plus its offset and make
            // it kinematic when it has a Rigidbody.
            if (linkTo.linkType != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // With several links of other types, each one overwrites the position, so the last
                // in linkedTos wins.
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                continue;
            }
            // A link of type AiVF0Wc6T(648) is followed only when the stand is on the layer named
            // by AiVF0Wc6T(482) or when it is the stand's only link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
                && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkTo.guid) == null)
            {
                continue;
            }
            // Only z is copied from the linked object; x and y stay where they are.
            GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
        }
    }
}
