/*
 * Registers this object as a LabObject in the shared Lab3D.labObjs list at Awake, with its
 * starting transform, desktop position limits, one port link point and a one-entry menu. Start
 * restores the recorded transform and runs Update once directly. Each Update, while something is
 * linked to it, raises the minimum height and may tilt the object -45 degrees about z. It then
 * refreshes link positions, follows its links and clamps position. Trigger callbacks remember a
 * collider whose name starts with "玻璃器皿_" and set JiaZiLeft and JiaZiRight to other angles while
 * that collider stays.
 */
using static Lab3D;
using UnityEngine;

public class chm_zenvano_062_ShiGuanJia : MonoBehaviour
{
    //<< DefinePublicVariable
    public GameObject gmeShiGuan;
    public GameObject gmeJiuJingDeng;
    public GameObject gmeHuoYan;

    //>>

    // -------------------------------------------------
    // User Define Variable are Point In Here
    // -------------------------------------------------

    GameObject gmeObjMain;
    LabObject labObj;

    GameObject LinkByCenter;
    GameObject Shape;
    GameObject JiaZiRight;
    GameObject JiaZiLeft;
    RaycastHit Rayhit;
    bool canRotate;

    // -------------------------------------------------
    // System Function Area
    // -------------------------------------------------

    //<< Awake
    void Awake()
    {
        // The loop runs exactly once; the break at its end makes it a plain block.
        for (int Loopawake = 0; Loopawake < 1; Loopawake++)
        {

            //By Code
            gmeObjMain = gameObject;
            labObj = new LabObject();
            labObj.gmeObj = gmeObjMain;
            labObj.name = gmeObjMain.name;
            labObj.isCastShadows = true;
            labObj.isRigidbody = false;
            labObj.isKinematic = false;
            labObj.isUseGravity = false;
            labObj.limitPZType = 2;
            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.isMenuEnable = true;
            // The maximum is the desktop maximum pulled in by 0.01 on x and z, with y unchanged.
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.01f);//得到相机可视范围值

            //By Lab-Maker
            LinkByCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkByCenter_Collider");
            JiaZiRight = Lab3D.GetChildGameObjectByName(gameObject, "Sprue Base Right_Collider");
            JiaZiLeft = Lab3D.GetChildGameObjectByName(gameObject, "Sprue Base Left_Collider");
            Shape = Lab3D.GetChildGameObjectByName(gameObject, "Florence_Flask_082_ThinPoint");
            labObj.type = "玻璃器皿";

            //By Lab-Maker
            labObj.prefabName = "Lab3D/3DModel/chm-zenvano-062_ShiGuanJia";
            labObj.parentName = string.Empty;

            //By Script-Generate
            labObj.position0 = transform.position;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.scale0 = transform.localScale;

            //By Script-Generate
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.01f);//得到相机可视范围值

            //By Lab-Maker
            LinkByProperty labPropertyX1;
            // UpdateLinkByPropertys writes to index 0, so this must stay the first link-by
            // property added.
            labPropertyX1 = new LinkByProperty();
            labPropertyX1.linkType = "端口连接";
            labPropertyX1.linkNameSW = "Flask_End_Template_082";
            // The range accepts offsets of ±0.03 on x and z and exactly 0 on y. Per its field
            // name, maxLinkCount allows one link at this point.
            labPropertyX1.rangeMin.x = -0.03f;
            labPropertyX1.rangeMax.x = 0.03f;
            labPropertyX1.rangeMin.y = -0.0f;
            labPropertyX1.rangeMax.y = 0.0f;
            labPropertyX1.rangeMin.z = -0.03f;
            labPropertyX1.rangeMax.z = 0.03f;
            labPropertyX1.maxLinkCount = 1;
            labObj.linkByPropertys.Add(labPropertyX1);

            //By Lab-Maker
            Lab3D.AddTCBoxA(labObj, "Sprue Base_Collider");

            //By Lab-Maker
            labObj.labMenu = new LabMenu();
            labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0.0f);
            labObj.labMenu.iCount = 1;
            // Both menu arrays are sized to match iCount, which is 1.
            labObj.labMenu.strMenu = new string[1];
            labObj.labMenu.iMenuState = new int[1];

            // FindLabObjectByGuid and the raycast check in Update search this shared list.
            Lab3D.labObjs.Add(labObj);
            break;
        }
    }

    //>>

    //<< Start
    void Start()
    {
        for (int LoopStart = 0; LoopStart < 1; LoopStart++)
        {

            labObj.gmeObj.transform.position = labObj.position0;
            // Resetting to identity before Rotate makes the stored Euler angles absolute instead
            // of adding to the current rotation.
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
            labObj.gmeObj.transform.localScale = labObj.scale0;

            // Awake sets isRigidbody false, so this block is skipped and no Rigidbody is required.
            if (labObj.isRigidbody == true)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            }

            Lab3D.FixPosition(labObj);
            Lab3D.FixVelocity(labObj);

            UpdateLinkByPropertys();
            UpdateLinkToPropertys();
            // Calling Update here runs the link, tilt and clamp pass once at startup, on top of
            // Unity's per-frame calls.
            Update();

            break;
        }

    }

    //>>

    //<< Update
    void Update()
    {
        for (int LoopUpdate = 0; LoopUpdate < 1; LoopUpdate++)
        {

            //By Code
            if (labObj.linkedBys.Count > 0)
            {
                // Only the first linkedBys entry is used, and the lookup is assumed to find an
                // object.
                LabObject labObj311 = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid);
                GameObject jiuping = Lab3D.GetChildGameObjectByName(labObj311.gmeObj, "Flask_End_Cylinder_01");

                // The minimum y is raised by the linked child's local y. For example, a
                // localPosition.y of 0.05 gives desktopMin.y + 0.05 instead of the default +
                // 0.008.
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + jiuping.transform.localPosition.y, Lab3D.labScene.desktopMin.z + 0.01f);//得到相机可视范围值

                // The ray starts at the linked object's position, points along world -x and is
                // 0.05 long.
                if (Physics.Raycast(new Ray(labObj311.gmeObj.transform.position, Vector3.left), out Rayhit, 0.05f))
                {
                    GameObject hitRoot = Lab3D.GetRootGameObjectFormChild(Rayhit.collider.gameObject, 1);
                    // canRotate ends false as soon as the hit root matches a registered object.
                    // Non-matching items before the match set it true. With an empty list it keeps
                    // its previous value.
                    foreach (LabObject item in Lab3D.labObjs)
                    {
                        if (hitRoot == item.gmeObj)
                        {
                            canRotate = false;
                            break;
                        }
                        canRotate = true;
                    }
                }
                else
                {
                    canRotate = true;
                }

                //移动到线头的时候不能旋转
                if (canRotate)
                {
                    // 获取范围内碰撞体
                    Collider[] colliders = Physics.OverlapSphere(this.transform.position, 0.12f);
                    // The tilt is -45 if any nearby collider has that name. Otherwise the last
                    // non-matching collider resets it to 0. With no colliders, or with canRotate
                    // false, the angle stays as it was.
                    foreach (var other in colliders)
                    {
                        if (other.name == "Sprue_LinkBy_01")
                        {
                            this.transform.localEulerAngles = new Vector3(0, 0, -45);
                            break;
                        }
                        this.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }
            else
            {
                // With nothing linked, the minimum returns to the default 0.008 lift.
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.01f);//得到相机可视范围值
            }

            //By Lab-Maker
            UpdateLinkByPropertys();

            //By Lab-Maker
            UpdateLinkToPropertys();

            //By Lab-Maker
            Lab3D.UpdateLinkTos(labObj);

            //By Lab-Maker
            UpdateTransFormForLink();

            //By Lab-Maker
            Lab3D.FixPosition(labObj);
            Lab3D.FixVelocity(labObj);

            // Refreshing again after clamping keeps the stored link positions in step with the
            // final transform.
            UpdateLinkByPropertys();
            UpdateLinkToPropertys();
            break;

        }
    }

    //>>

    // -------------------------------------------------
    // User Define Function Area
    // -------------------------------------------------

    //<< OnTriggerEnter
    void OnTriggerEnter(Collider other)
    {
        // A later matching enter replaces the remembered object, so only the most recent one
        // drives the angles.
        if (other.name.StartsWith("玻璃器皿_"))
        {
            gmeShiGuan = other.gameObject;
        }
    }
    //>>

    //<< OnTriggerStay
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject == gmeShiGuan)
        {
            // These angles are written again on every stay frame. OnTriggerExit restores both to
            // 90.
            JiaZiLeft.transform.localEulerAngles = new Vector3(0, 85, 0);
            JiaZiRight.transform.localEulerAngles = new Vector3(0, 96, 0);

        }




    }
    //>>

    //<< OnTriggerExit
    void OnTriggerExit(Collider other)
    {
        // Exit of any other collider leaves the angles unchanged. gmeShiGuan is not cleared here.
        if (other.gameObject == gmeShiGuan)
        {
            JiaZiLeft.transform.localEulerAngles = new Vector3(0, 90, 0);
            JiaZiRight.transform.localEulerAngles = new Vector3(0, 90, 0);

        }
    }
    //>>

    // -------------------------------------------------
    // UpdateLinkByPropertys and UpdateLinkToPropertys
    // -------------------------------------------------

    //<< UpdateLinkByPropertys
    public void UpdateLinkByPropertys()
    {
        // The link point follows the world position of the LinkByCenter child, not the object's
        // root.
        labObj.linkByPropertys[0].position = LinkByCenter.transform.position;
    }
    //>>

    //<< UpdateLinkToPropertys
    public void UpdateLinkToPropertys()
    {
        foreach (LinkToProperty item in labObj.linkToPropertys)
        {
            // Each link-to property takes the root object's world position.
            item.position = labObj.gmeObj.transform.position;
        }
    }
    //>>

    //<< UpdateTransFormForLink
    public void UpdateTransFormForLink()
    {
        // All link following is skipped when the object is on the Default layer and
        // Lab3D.mouseState equals 1.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (LinkedTo item in labObj.linkedTos)
        {
            if (item.linkType == "端口连接")
            {
                // Past the early return, the Default layer here means mouseState is not 1. A port
                // link then copies only the linked object's z and keeps x and y.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
                {
                    GameObject gmeObjByLinked = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjByLinked.transform.position.z);
                }
            }
            else
            {
                // Other link types place the object at the link point plus its relative offset.
                // With several links, the last one wins.
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
            }
        }
    }
    //>>
}
