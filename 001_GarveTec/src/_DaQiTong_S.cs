/*
 * Builds and runs one pump object in the lab scene. Awake finds the child parts, fills a LabObject
 * with menu, transform, physics and limit settings, and registers it with Lab3D. Start applies
 * those settings. Each frame, Update animates the pump stroke and handles physics while the object
 * is dragged, then resolves links and clamps position and velocity. LateUpdate then pins both ends
 * of the hose. UpdateLinkToPropertys publishes the gmeQiTongZui position, which other objects read
 * as the link point.
 */
using UnityEngine;

public class _DaQiTong_S : MonoBehaviour
{
    private GameObject gmeQiTongDing;
    private GameObject gmeQiTongDi;
    private GameObject gmeQiTongShen;
    /// <summary>
    /// Public and not looked up in Awake, so it must be set in the inspector; LateUpdate and
    /// UpdateLinkToPropertys both read it.
    /// </summary>
    public GameObject gmeQiTongZui;
    private GameObject gmeBody;
    private GameObject gmeQiGuanTou;
    private GameObject gmeQiGuanWei;
    private GameObject gmeQiGuan;
    private GameObject gmeDiZuoKou;

    void Awake()
    {
        gmeObjMain = gameObject;
        // The children are looked up by name, so each child must keep these exact names.
        gmeQiTongDing = Lab3D.GetChildGameObjectByName(gameObject, "气筒顶");
        gmeQiTongDi = Lab3D.GetChildGameObjectByName(gameObject, "气筒底");
        gmeQiTongShen = Lab3D.GetChildGameObjectByName(gameObject, "气筒伸");
        gmeBody = Lab3D.GetChildGameObjectByName(gameObject, "body");
        gmeQiGuanTou = Lab3D.GetChildGameObjectByName(gameObject, "_气管头");
        gmeQiGuanWei = Lab3D.GetChildGameObjectByName(gameObject, "_气管尾");
        gmeQiGuan = Lab3D.GetChildGameObjectByName(gameObject, "_气管");
        gmeDiZuoKou = Lab3D.GetChildGameObjectByName(gameObject, "_地座口");


        //LabObject初始化
        labObj = new LabObject();

        //LabObject公共属性初始化 
        labObj.type = "DaQiTong";
        labObj.gmeObj = gmeObjMain;
        // The shared counter is post-incremented. For example, if it is 3, the name becomes
        // Daqitong_3 and the counter becomes 4.
        gmeObjMain.name = "Daqitong_" + Lab3D.ObjNameNO++;
        labObj.name = gmeObjMain.name;

        //LabObject公共菜单属性初始化 
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iCount = 1;

        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "模块信息";

        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 1;

        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);

        labObj.isMenuEnable = true;

        //LabObject公共位置和旋转属性初始化 
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        //只有刚体物体需要此属性的初始化
        labObj.isRigidbody = true;

        labObj.scale0 = transform.localScale;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;

        labObj.parentName = string.Empty;

        //DaQiTong LabObject专有属性初始化 ********************

        labObj.isCastShadows = false;


        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);

        labObj.settingDialogName = "设置Dialog_套筒扳手";
        Lab3D.AddTCBoxA(labObj, "DaQiTong");

        Lab3D.labObjs.Add(labObj);

    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resets the rotation first so that Rotate applies eulerAngles0 from zero rather than on
        // top of the prefab's rotation.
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
        // Runs one Update pass straight away, so the link and limit state is already settled
        // before the first frame.
        Update();
    }

    void LateUpdate()
    {
        // Runs after Update, so the hose tail follows the nozzle's final position for this frame,
        // 0.001 back on x.
        gmeQiGuanWei.transform.position = gmeQiTongZui.transform.position - new Vector3(0.001f, 0, 0);
        // gmeDiZuoKou's local position is converted through gmeBody's transform to give the world
        // point for the hose head.
        gmeQiGuanTou.transform.position = gmeBody.transform.TransformPoint(gmeDiZuoKou.transform.localPosition);
    }


    private GameObject gmeObjMain;

    /// <summary>
    /// Public, so other code can set it to trigger a stroke; Update clears it once the compression
    /// is applied.
    /// </summary>
    public bool isDaQi;

    void Update()
    {
        // Each frame, this replaces the desktop limits set in Awake, with both minimum and maximum
        // at (0.4, 0, 0).
        labObj.limitMinPosition = new Vector3(0.4f, 0, 0);
        labObj.limitMaxPosition = new Vector3(0.4f, 0, 0);

        if (isDaQi)
        {
            Vector3 scaleQTS = gmeQiTongShen.transform.localScale;

            // The compression happens within a single frame: the stretch snaps to 0.1, the top
            // drops to 0.0278, and the flag clears. If the scale is already 0.1 or less, the flag
            // stays set.
            if (scaleQTS.y > 0.1f)
            {
                gmeQiTongShen.transform.localScale = new Vector3(1, 0.1f, 1);
                gmeQiTongDing.transform.position = new Vector3(
                    gmeQiTongDing.transform.position.x,
                    0.0278f,
                    gmeQiTongDing.transform.position.z);

                isDaQi = false;
            }
        }
        else
        {
            // Runs every frame while not pumping, so an object tagged with that name and holding
            // chm_chu_043_S must exist.
            GameObject.FindGameObjectWithTag("气嘴").GetComponent<chm_chu_043_S>().isChongQi = false;

            Vector3 scaleQTS = gmeQiTongShen.transform.localScale;

            // The scale recovers at 0.9 per second, so going from 0.1 to 1 takes about 1 second
            // while the top rises about 0.066. The check comes before the step, so the scale can
            // end up to one frame's step above 1.
            if (scaleQTS.y < 1)
            {
                gmeQiTongShen.transform.localScale = new Vector3(
                    1,
                    gmeQiTongShen.transform.localScale.y + 0.9f * Time.deltaTime,
                    1);
                gmeQiTongDing.transform.position = new Vector3(
                    gmeQiTongDing.transform.position.x,
                    gmeQiTongDing.transform.position.y + 0.06598f * Time.deltaTime,
                    gmeQiTongDing.transform.position.z);
            }
        }

        // While the object is selected with mouseState 1, gravity is off and motion is stopped so
        // it doesn't fall while held.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Selected") && Lab3D.mouseState == 1)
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
            // Horizontal velocity is cleared but vertical velocity is kept, so the object can
            // still fall.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        // Clamping comes after the link moves, and the properties are refreshed again afterward,
        // so linked objects read the final nozzle position.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
	}



    #region LabObject 公用变量及方法

    private LabObject labObj;                                  //该脚本所描述的LabObject

    public void UpdateLinkByPropertys()                       //更新被连接属性
    {
    }

    public void UpdateLinkToPropertys()                       //更新连接属性
    {
        foreach (Lab3D.LinkToProperty linkToPro in labObj.linkToPropertys)            //更新连接属性
        {
            // Every outgoing link point is the nozzle's world position.
            linkToPro.position = gmeQiTongZui.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Link following is skipped while the object is being dragged.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Selected") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)               //联动么？
        {
            // For any link type other than "position", the object becomes kinematic and sits 0.6
            // along x from the linked property's position.
            if (lt.linkType != "position")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + new Vector3(0.6f, 0, 0);
                continue;
            }

            // A position link applies only when the object is selected or has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Selected") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(lt.guid) == null)
            {
                continue;
            }

            GameObject linkTOBJ = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;

            // Only z is matched to the linked object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(
                labObj.gmeObj.transform.position.x,
                labObj.gmeObj.transform.position.y,
                linkTOBJ.transform.position.z);
        }
    }
    #endregion
}
