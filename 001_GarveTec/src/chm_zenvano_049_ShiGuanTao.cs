/*
 * A Unity component for a lab-scene item. Awake works out its variant from the prefab name,
 * renames itself and builds a LabObject record holding its start pose, desktop movement limits,
 * two link points and a context menu, then registers that record in Lab3D.labObjs. Start restores
 * the saved pose. Each frame, Update turns physics off while the item is being dragged and
 * restores it otherwise. It then refreshes the link points, lets Lab3D resolve the links, snaps
 * the transform to whatever it is linked to, and clamps position and velocity. The labObj record
 * is the state these methods share with the Lab3D helpers.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
//试管套

public class chm_zenvano_049_ShiGuanTao : MonoBehaviour
{
    /// <summary>
    /// Child objects found by name prefix in Awake. linkToCenter and hitPoint are the anchors used
    /// when the item is placed onto something it is linked to.
    /// </summary>
    GameObject gmeBody;
    GameObject linkToCenter;
    GameObject linkByCenterShiGuanKou;
    GameObject hitPoint;
    GameObject gmeShake;


    /// <summary>
    /// Ratio of the body's current X scale to 0.024. It scales the menu position, so a body scale
    /// of 0.048 gives 2 and a menu position of (60, 60, 0).
    /// </summary>
    float initMeshScaleX;
    float initMeshScaleY;
    /// <summary>
    /// fml as a fraction of the largest variant's value: 1 for Tao6, and about 0.064 for Tao1 (6.28
    /// / 98.125).
    /// </summary>
    float initmlScale;

    LabObject labObj;

    /// <summary>
    /// Chosen by the name prefix and used by the switch below. If the name matches no prefix,
    /// mlType stays null, fml stays 0, the name is left unchanged and no switch case sets
    /// prefabName, type or halfR.
    /// </summary>
    string mlType;
    float fml;

    /// <summary>
    /// Inset from the desktop edges in X and Z that keeps the item inside the table. Every variant
    /// uses 0.03.
    /// </summary>
    float halfR;
    float startTimeZD;//开始摇晃的时间
    bool isShaking;//是否振荡
    // Use this for initialization

    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "body");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkByCenterShiGuanKou");
        hitPoint = Lab3D.GetChildGameObjectStartsWith(gameObject, "hitPoint");

        // The prefix picks the variant. The new name takes the current ObjNameNO and then
        // increments it, so showName below uses ObjNameNO - 1 to repeat that number. For example,
        // with a counter of 5 the name becomes ShiGuanTaoA5, the counter becomes 6 and showName
        // ends in 5.
        if (gameObject.name.StartsWith("chm_zenvano_049_ShiGuanTao_1"))
        {
            mlType = "Tao1";
            fml = 6.28f;
            gameObject.name = "ShiGuanTaoA" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_049_ShiGuanTao_2"))
        {
            mlType = "Tao2";
            fml = 10.85f;
            gameObject.name = "ShiGuanTaoB" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_049_ShiGuanTao_3"))
        {
            mlType = "Tao3";
            fml = 21.2f;
            gameObject.name = "ShiGuanTaoC" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_049_ShiGuanTao_4"))
        {
            mlType = "Tao4";
            fml = 36.6f;
            gameObject.name = "ShiGuanTaoD" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_049_ShiGuanTao_5"))
        {
            mlType = "Tao5";
            fml = 50.24f;
            gameObject.name = "ShiGuanTaoE" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_049_ShiGuanTao_6"))
        {
            mlType = "Tao6";
            fml = 98.125f;
            gameObject.name = "ShiGuanTaoF" + Lab3D.ObjNameNO++;
        }

        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;

        labObj = new LabObject();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "试管套" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        switch (mlType)
        {
            case "Tao1":
                labObj.prefabName = "chm_zenvano_049_ShiGuanTao_1";
                labObj.type = "GuanTao1";
                halfR = 0.03f;
                break;
            case "Tao2":
                labObj.prefabName = "chm_zenvano_049_ShiGuanTao_2";
                labObj.type = "GuanTao2";
                halfR = 0.03f;
                break;
            case "Tao3":
                labObj.prefabName = "chm_zenvano_049_ShiGuanTao_3";
                labObj.type = "GuanTao3";
                halfR = 0.03f;
                break;
            case "Tao4":
                labObj.prefabName = "chm_zenvano_049_ShiGuanTao_4";
                labObj.type = "GuanTao4";
                halfR = 0.03f;
                break;
            case "Tao5":
                labObj.prefabName = "chm_zenvano_049_ShiGuanTao_5";
                labObj.type = "GuanTao5";
                halfR = 0.03f;
                break;
            case "Tao6":
                labObj.prefabName = "chm_zenvano_049_ShiGuanTao_6";
                labObj.type = "GuanTao6";
                halfR = 0.03f;
                break;
        }

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Copies the mass from an attached Rigidbody, or falls back to 1 when there is none.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed box is the desktop bounds shrunk by halfR in X and Z only. For example, a
        // desktopMin.x of -1 gives -0.97, while Y keeps the desktop's own limits.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        // 可被连接
        Lab3D.LinkToProperty linkToProperty;

        // A strong "TCBoxA" link point. UpdateLinkToPropertys later moves its position to the
        // linkToCenter child.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "TCBoxA";
        linkToProperty.linkNameSW = "TCBoxA";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0;
        linkToProperty.isStrong = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // A "boxA" link point that follows the object's origin, with a minimum Y range of 0.02.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "boxA";
        linkToProperty.linkNameSW = "box";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0, 0.02f, 0);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);
        // Called only after both link points are in linkToPropertys.
        Lab3D.AddTCBoxA(labObj, "TCBoxA");

        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;
        // Ten menu slots. The first three get state 1 and the rest get -1.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];

        labObj.labMenu.strMenu[0] = "菜单项0";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "菜单项1";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "菜单项2";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "菜单项3";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "菜单项4";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "菜单项5";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = "菜单项6";
        labObj.labMenu.iMenuState[6] = -1;
        labObj.labMenu.strMenu[7] = "菜单项7";
        labObj.labMenu.iMenuState[7] = -1;
        labObj.labMenu.strMenu[8] = "菜单项8";
        labObj.labMenu.iMenuState[8] = -1;
        labObj.labMenu.strMenu[9] = "菜单项9";
        labObj.labMenu.iMenuState[9] = -1;

        labObj.settingDialogName = "Settings_Label_049_ShiGuanTao";
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        // Rotation is reset to identity and then rotated by the saved Euler angles, so the pose
        // starts from the exact stored values.
        gameObject.transform.position = labObj.position0;
        transform.rotation = Quaternion.identity;
        transform.Rotate(labObj.eulerAngles0);
        gameObject.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            gameObject.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            gameObject.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps first, so the link points computed next come from the in-bounds pose.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calls Update directly so the first frame's physics, shadow and link state is applied
        // straight away.
        Update();
    }
    void Update()
    {
        // While the item is in the "inGrab" layer and mouseState is 1, gravity is off, the body
        // sleeps and its velocity is zeroed, so it does not drift while being dragged.
        if (gameObject.layer == LayerMask.NameToLayer("inGrab") && Lab3D.mouseState == 1)
        {
            if (gameObject.GetComponent<Rigidbody>() != null)
            {
                gameObject.GetComponent<Rigidbody>().useGravity = false;
                gameObject.GetComponent<Rigidbody>().isKinematic = false;
                gameObject.GetComponent<Rigidbody>().Sleep();
                gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (gameObject.GetComponent<Rigidbody>() != null)
        {
            gameObject.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            gameObject.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            gameObject.GetComponent<Rigidbody>().WakeUp();

            // Keeps only the vertical velocity, so once released the item can fall but cannot
            // slide sideways.
            transform.GetComponent<Rigidbody>().velocity = new Vector3(0, transform.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Shadows are cast only while the item is grabbed, unless the global always-show flag is
        // set.
        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("inGrab"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link points are refreshed before Lab3D.UpdateLinkTos so that it sees this frame's
        // positions.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        // Clamping comes after the link snap, so a link cannot place the item outside the desktop
        // box.
        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        // Refreshed again so the stored link points match the final, clamped transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    public void UpdateLinkByPropertys()
    {
    }
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // boxA points track the object's origin. Every other type tracks the linkToCenter
            // child.
            if (linkToProperty.linkType == "boxA")
            {
                linkToProperty.position = gameObject.transform.position;
            }
            else
            {
                linkToProperty.position = linkToCenter.transform.position;
            }
        }
    }

    public void UpdateTransFormForLink()
    {
        // No snapping while the item is being dragged, so the drag stays in control.
        if (gameObject.layer == LayerMask.NameToLayer("inGrab") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // A "shiHekuang" link only copies the other object's Z coordinate. It applies only
            // while this item is grabbed or when it is the item's only link, and it never makes
            // the item kinematic.
            if (linkedTo.linkType == "shiHekuang")
            {
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("inGrab") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }

                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject goobj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y, goobj.transform.position.z);
                }
                continue;
            }

            // Any other link makes the body kinematic, so physics cannot pull it away from the
            // anchor set below.
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

            if (linkedTo.linkType == "boxA")
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // The Euler check is an exact comparison. When unrotated, the item is offset by the
            // anchor's relative offset minus linkToCenter's world offset. When rotated, it is
            // placed by the hitPoint offset alone.
            if (labObj.gmeObj.transform.eulerAngles == Vector3.zero)
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
            }
            else
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position - gameObject.transform.TransformVector(hitPoint.transform.localPosition);
            }

            Vector3 eulerAngles = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.eulerAngles;
            // The other object's rotation is copied only when the Z angles differ by more than 1
            // degree.
            if (Mathf.Abs(eulerAngles.z - transform.eulerAngles.z) > 1f)
            {
                labObj.gmeObj.transform.eulerAngles = eulerAngles;
            }
        }
    }

}
