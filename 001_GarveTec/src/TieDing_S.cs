/*
 * Registers the scene object it sits on as a chemistry lab object and then keeps it placed each
 * frame. Awake builds a LabObjectChem record from the transform and Rigidbody, with desktop
 * position limits, two link points, a two-entry menu, and adds it to Lab3D.labObjs. Start restores
 * the stored transform, sets up the Rigidbody and fills the chemical container. Update refreshes
 * the link points and then either adjusts the Rigidbody or places the object from its links
 * through UpdateTransFormForLink. Awake must run before Start and Update, since both read labObj.
 */
using System.Collections.Generic;
using UnityEngine;

public class TieDing_S : MonoBehaviour    //场景Object
{
    GameObject gmeBody;
    LabObjectChem labObj;
    /// <summary>
    /// Set true in Awake and cleared the first time Update reaches the isQingDao branch on the
    /// lab3DObject layer.
    /// </summary>
    bool isFirstSelect;
    void Awake()
    {
        { labObj = new LabObjectChem();
            { labObj.gmeObj = gameObject;
                labObj.name = gameObject.name;
                labObj.eulerAngles0 = transform.eulerAngles;
                labObj.position0 = transform.position;
                labObj.scale0 = transform.localScale;
                labObj.isCastShadows = true;
                // Angle limit types are 0 on every axis, while every position axis uses type 2
                // with the desktop bounds below.
                labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
                labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
                labObj.limitEXType = 0; labObj.limitEYType = 0; labObj.limitEZType = 0;
                labObj.limitPXType = 2; labObj.limitPYType = 2; labObj.limitPZType = 2;
                labObj.isKinematic = false;
                labObj.parentName = string.Empty;
               labObj.isUseGravity = true;
                { labObj.isRigidbody = true;
                    // GetComponent returns null when there is no Rigidbody, so this line needs a
                    // Rigidbody on the object or it throws a NullReferenceException.
                    labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
                }
                // The counter is read here and post-incremented on the next line, so both names
                // share one number. For example, with ObjNameNO at 3 the object becomes
                // LabObjHead3 and the next instance gets 4.
                labObj.showName = "实验仪器" + Lab3D.ObjNameNO;
                gameObject.name = "LabObjHead" + Lab3D.ObjNameNO++;
                { labObj.linkToPropertys = new List<Lab3D.LinkToProperty>();
                    { //橡皮塞X轴
                        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
                        // This first link point allows x between -0.028 and 0.028. rangeMax.y and
                        // rangeMax.z keep whatever value LinkToProperty gives them.
                        linkToProperty.xRevType = 2;
                        linkToProperty.yRevType = 1;
                        linkToProperty.zRevType = 1;
                        linkToProperty.rangeMin.x = -0.028f;
                        linkToProperty.rangeMax.x = 0.028f;
                        linkToProperty.rangeMin.y = 0f;
                        linkToProperty.rangeMin.z = 0f;
                        linkToProperty.position = new Vector3(0, 0, 0);
                        linkToProperty.linkNameSW = "橡皮塞";
                        linkToProperty.linkType = "tie_ding";
                        labObj.linkToPropertys.Add(linkToProperty);
                    }
                    { //橡皮塞旋转Z轴
                        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
                        // The second link point sets only rangeMin (0, 0.011, 0.04) and is tagged
                        // "leaf", the type UpdateTransFormForLink places by relative offset.
                        linkToProperty.xRevType = 1;
                        linkToProperty.yRevType = 1;
                        linkToProperty.zRevType = 1;
                        linkToProperty.rangeMin.x = 0f;
                        linkToProperty.rangeMin.y = 0.011f;
                        linkToProperty.rangeMin.z = 0.04f;
                        linkToProperty.position = new Vector3(0, 0, 0);
                        linkToProperty.linkNameSW = "橡皮塞";
                        linkToProperty.linkType = "leaf";
                        labObj.linkToPropertys.Add(linkToProperty);
                    }
                }
                labObj.isMenuEnable = false;
                labObj.labMenu = new LabMenu();
                {
                    labObj.labMenu.strMenu = new string[2];
                    labObj.labMenu.strMenu[0] = "选择";
                    labObj.labMenu.strMenu[1] = "删除";
                    labObj.labMenu.iCount = 2;
                    // Only the first state is set to 1; the second keeps the int default of 0.
                    labObj.labMenu.iMenuState = new int[2];
                    labObj.labMenu.iMenuState[0] = 1;

                    labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
                }

                // The record joins the shared list before AddTCBoxA runs, so anything that looks
                // it up there can already find it.
                Lab3D.labObjs.Add(labObj);

                Lab3D.AddTCBoxA(labObj, "弯曲度");
                isFirstSelect = true;
            }
        }
    }
    GameObject gmeMenu;
    // Use this for initialization
    void Start()
    {
        gmeBody = Lab3D.GetChildGameObjectByName(gameObject, "Body");
        // FixPosition runs before the transform is reset to the values stored in Awake.
        Lab3D.FixPosition(labObj);
        UpdateLinkToPropertys();
        labObj.gmeObj.transform.localScale = labObj.scale0;
        labObj.gmeObj.transform.position = labObj.position0;
        // The stored angles replace the rotation already on the transform.
        labObj.gmeObj.transform.eulerAngles = labObj.eulerAngles0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            Lab3D.FixVelocity(labObj);
        }
        else
        {
            // Without a Rigidbody, one Update pass runs directly and the rotation is cleared
            // before the link pass places the object.
            Lab3D.FixPosition(labObj);
            Update();
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            UpdateTransFormForLink();
        }

        // The container is set to capacity 1, given 1 of HCl and marked isMiFeng.
        labObj.chemContainer.fMaxV = 1;
         labObj.chemContainer.AddYP("HCl", 1f);
        labObj.chemContainer.isMiFeng = true;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateLinkToPropertys();
        if (labObj.labRongQi.isQingDao)
        {
            // While isQingDao holds, every angle limit type switches from 0 to 1.
            labObj.limitEXType = 1; labObj.limitEYType = 1; labObj.limitEZType = 1;
            if (gameObject.layer == LayerMask.NameToLayer("lab3DObject"))
            {
                if (isFirstSelect)
                {
                    isFirstSelect = false;
                }
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                {
                    // Horizontal velocity is zeroed and only the vertical part is kept.
                    labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                    labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                    // This exact comparison puts the body to sleep only when the kept y velocity
                    // is also zero.
                    if (labObj.gmeObj.GetComponent<Rigidbody>().velocity == new Vector3(0, 0, 0))
                    {
                        labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                    }
                    // Gravity was turned off above, and here both flags return to the values
                    // stored on labObj.
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                        labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                    labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
                }
                labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f;
                labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            }
            else UpdateTransFormForLink();
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            UpdateTransFormForLink();
        }
        else
        {
            if (gameObject.layer != LayerMask.NameToLayer("lab3DObject"))
            {
                Lab3D.FixPosition(labObj);
            }
        }
        // While mouseState is 1 and the object is on the lab3DObject layer, FixVelocity runs every
        // frame.
        if (Lab3D.mouseState == 1 && gameObject.layer == LayerMask.NameToLayer("lab3DObject"))
        {
            Lab3D.FixVelocity(labObj);
        }
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty labLink in labObj.linkToPropertys)
        {
            // Both xRevType 1 and 2 copy the world position into the link; any other value leaves
            // the stored position unchanged.
            if (labLink.xRevType == 1) labLink.position = labObj.gmeObj.transform.position;
            else if (labLink.xRevType == 2) labLink.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // While mouseState is 1, no link moves the object.
        if (Lab3D.mouseState == 1) return;
        foreach (Lab3D.LinkedTo linkeTo in labObj.linkedTos)
        {
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("NewAnchor"))
            {
                // On the NewAnchor layer the rotation is forced only when there is exactly one
                // link; continue skips the type handling for every link.
                if (labObj.linkedTos.Count == 1)
                {
                    labObj.gmeObj.transform.eulerAngles = new Vector3(-90, 0f, 0f);
                }
                continue;
            }
            // Links whose guid no longer resolves to a lab object are skipped.
            if (Lab3D.FindLabObjectByGuid(linkeTo.guid) == null) continue;
            {
               if (linkeTo.linkType == "tie_ding")
                {
                    GameObject duanZuiGme = Lab3D.FindLabObjectByGuid(linkeTo.guid).gmeObj;
                    {
                        // A "tie_ding" link sets a fixed z tilt of 5 degrees. On the two anchor
                        // layers it also makes the body kinematic and takes z from the linked
                        // object, keeping x and y.
                        labObj.gmeObj.transform.eulerAngles = new Vector3(0, 0, 5);
                        if (labObj.gmeObj.layer == LayerMask.NameToLayer("lab3DObject") || labObj.gmeObj.layer == LayerMask.NameToLayer("lab3DObject_NewAnchor"))
                        {
                            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, duanZuiGme.transform.position.z);
                        }
                    }
                }
                else if (linkeTo.linkType == "leaf")
                {
                    {
                        // Each "leaf" link overwrites the position, so with several links the last
                        // one in linkedTos wins.
                        labObj.gmeObj.transform.position = linkeTo.linkByProperty.position + linkeTo.relativePosition;
                    }
                } 
            }
        }
    }

}
