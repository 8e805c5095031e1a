/*
 * Drives a tool object in a Unity lab scene that attaches a child made from MeiTiaoPrefab when it
 * enters the trigger of gmeGuangKouPing. Awake builds and registers the LabObject that Lab3D uses
 * for menus, position limits and links, and Start restores the saved transform and locates the
 * matching LabObjectChem for the jar. Each Update clears the attached flag once the child is gone,
 * adjusts the lower position limit and the side parts to match, sets the rigidbody for dragging,
 * applies links and re-clamps position. OnTriggerEnter and the waitForMeiTiao coroutine run the
 * dip down, spawn and lift sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chm_zenvano_058_QianZi : MonoBehaviour
{
    /*---------------------*
     **     元素属性      **
     *---------------------*/

    /// <summary>
    /// 广口瓶
    /// </summary>
    public GameObject gmeGuangKouPing;
    /// <summary>
    /// Filled in Start from the first registered LabObject whose gmeObj is gmeGuangKouPing; it
    /// stays null when none matches.
    /// </summary>
    private LabObjectChem labGuangKouPing;

    public GameObject MeiTiaoPrefab;
    /// <summary>
    /// Set by waitForMeiTiao and cleared in Update once no matching child remains; while true it
    /// raises the position limit and closes the side parts.
    /// </summary>
    public bool isHaveMT = false;

    /// <summary>
    /// 棉条
    /// </summary>
    private GameObject meiTiao;

    /// <summary>
    /// 实验对象
    /// </summary>
    private LabObject labObj;

    /// <summary>
    /// 左侧部件
    /// </summary>
    private GameObject gmeLeft;

    /// <summary>
    /// 右侧部件
    /// </summary>
    private GameObject gmeRight;

    /// <summary>
    /// 棉条计时器
    /// </summary>
    private float timeForMT;

    void Awake()
    {
        // ----------生成唯一的对象名称----------
        gameObject.name = "explant" + Lab3D.ObjNameNO++;

        // ----------初始化实验对象----------
        labObj = new LabObject();

        labObj.gmeObj = gameObject;

        labObj.name = gameObject.name;

        labObj.prefabName = "chm_zenvano_058_QianZi";

        // Registration needs gmeObj and name to be set first, so these assignments must stay above
        // this call.
        Lab3D.AddTCBoxA(labObj, "对象属性");

        // ----------初始化属性菜单 ----------
        labObj.labMenu = new LabMenu();
        // One menu entry in state 0, so iCount and both arrays must stay the same length.
        labObj.labMenu.iCount = 1;
        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "钳子";
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 0;
        labObj.isMenuEnable = true;

        // ----------初始化对话框 ----------
        labObj.settingDialogName = string.Empty;

        // ObjNameNO was already incremented when the name was built, so subtracting one reuses
        // that number; with ObjNameNO at 5 the object becomes "explant5" and the label ends in 5.
        labObj.showName = "广口瓶" + (Lab3D.ObjNameNO - 1);

        // ----------初始化位置信息 ----------
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        // The allowed area is the desktop bounds shrunk by 0.08 on each x side and 0.04 on each z
        // side, with no inset on y.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinVelocity = Vector3.zero;

        // 三维需要设置0，二维设置1
        labObj.limitVZType = 1;
        // 2-世界坐标加偏移量；1-跟随父类目标位置
        labObj.limitPZType = 2;
        labObj.limitEZType = 0;

        labObj.limitVYType = 1;
        labObj.limitPYType = 2;
        labObj.limitEYType = 1;

        labObj.limitVXType = 1;
        labObj.limitPXType = 2;
        labObj.limitEXType = 1;

        // These starting values are read back in Start to reset the transform after other scripts'
        // Awake calls have run.
        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;

        labObj.isCastShadows = true;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // ----------初始化变换关系 ----------
        labObj.parentName = string.Empty;

        Lab3D.labObjs.Add(labObj);

        // Both parts are rotated every frame in Update, so the prefab needs children named exactly
        // "left" and "right".
        gmeLeft = Lab3D.GetChildGameObjectByName(gameObject, "left");
        gmeRight = Lab3D.GetChildGameObjectByName(gameObject, "right");
    }

    void Start()
    {
        // No break, so if several entries share the same gmeObj the last one wins.
        foreach (LabObject _labObj in Lab3D.labObjs)
        {
            if (_labObj.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = _labObj as LabObjectChem;
            }
        }

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Resets to identity and then applies the saved Euler angles, so the final rotation equals
        // eulerAngles0 whatever it was in between.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        if (labObj.isRigidbody)
        {
            // 设置刚体开启或关闭状态
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;

            // 设置重力影响
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        }

        Lab3D.FixPosition(labObj);

        // 修正位置，应该是脚本的先后执行导致，赋值时有些在碰撞体之后，位置作了修改
        // 设置为Identity后很有可能对象在最初的位置跳动，可以在Start里面调用Update

        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one full frame of logic at once so the object does not jump on its first rendered
        // frame.
        Update();
    }

    void Update()
    {
        if (gameObject.GetComponent<iTween>() != null)
        {
            labGuangKouPing.gmeObj.layer = LayerMask.NameToLayer("LAYER_NAME_PLACEHOLDER");
        }

        // Polls only every 0.5 s; at 0.02 s per frame the timer passes 0.5 after about 26 frames,
        // then resets and checks for a child with the prefix.
        if (isHaveMT)
        {
            timeForMT += Time.deltaTime;
            if (timeForMT > 0.5f)
            {
                timeForMT = 0f;
                if (Lab3D.GetChildGameObjectStartsWith(gameObject, "CHILD_NAME_PREFIX_PLACEHOLDER") == null)
                {
                    isHaveMT = false;
                }
            }
        }

        // While holding the child, the minimum y is raised by 0.07 so the attached piece stays
        // above the desktop, and the side parts tilt by plus and minus 2.5 degrees on x.
        if (isHaveMT)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.07f, Lab3D.labScene.desktopMin.z + 0.04f);
            gmeLeft.transform.localEulerAngles = new Vector3(2.5f, 0f, -90f);
            gmeRight.transform.localEulerAngles = new Vector3(-2.5f, 0f, -90f);
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
            gmeLeft.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
            gmeRight.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
        }

        // 先处理固定移动再处理自由移动
        if (base.gameObject.layer == LayerMask.NameToLayer("CanMoveX") && Lab3D.mouseState == 1)
        {
            // While being dragged on the CanMoveX layer, gravity is off and velocity is zeroed so
            // the drag alone sets the position.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                // 如果不设置这个会影响下面的速度不能控制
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
            // Keeps only vertical velocity, so once released the object can fall but not drift
            // sideways.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // Link properties are refreshed before applying links and again after clamping, so linked
        // objects read the final position for this frame.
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
    /// 根据属性更新对象外观，颜色，透明度等
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// 更新全部属性数据(更新变换属性)
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        // Copies the current world position into every link property for objects that follow this
        // one.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// 更新链接控制对象的变换关系
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // Skips all link following while the object is being dragged, so the drag controls the
        // position.
        if (gameObject.layer == LayerMask.NameToLayer("CanMoveX") && Lab3D.mouseState == 1)
        {
            return;
        }

        // 通过钳子对锥形瓶带跟随效果
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType == "ILinkPosition")
            {
                // The target's z is copied only while on the CanMoveX layer or when this is the
                // only link, and x and y stay unchanged.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("CanMoveX") || labObj.linkedTos.Count == 1)
                {
                    GameObject targetMT = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, targetMT.transform.position.z);
                }
            }
            else
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // Snaps to the linked object's position plus the stored offset; with several such
                // links the last one in the list decides.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }
    }

    /// <summary>
    /// 触发开始时的处理函数
    /// </summary>
    /// <param name="other">触发进入的对象碰撞体</param>
    void OnTriggerEnter(Collider other)
    {
        // 将棉条插入锥形瓶中
        if (other.gameObject == gmeGuangKouPing)
        {
            // The sequence starts only when nothing is linked to the jar and no child is held yet.
            if (labGuangKouPing.linkedBys.Count == 0)
            {
                if (!isHaveMT)
                {
                    transform.position = Lab3D.GetChildGameObjectByName(gmeGuangKouPing, "meitiao-loc").transform.position;

                    StartCoroutine(waitForMeiTiao());

                    // The one second drop ends just as the coroutine's one second wait finishes,
                    // so the child appears at the lowest point.
                    iTween.MoveTo(gameObject, transform.position - new Vector3(0f, 0.06f, 0f), 1f);
                }
            }
        }
    }

    IEnumerator waitForMeiTiao()
    {
        yield return new WaitForSeconds(1f);

        // Spawned 0.07 below the tool and parented to it, so it moves with later tweens and is the
        // child the Update poll looks for.
        meiTiao = Instantiate(MeiTiaoPrefab, transform.position + new Vector3(0f, -0.07f, 0f), Quaternion.identity);
        isHaveMT = true;
        meiTiao.transform.SetParent(transform);

        Lab3D.UpdatePlayerAndPlayerControl();

        // Lifts 0.15 after the 0.06 drop, so the tool ends 0.09 above the "meitiao-loc" point.
        iTween.MoveTo(gameObject, transform.position + new Vector3(0f, 0.15f, 0f), 1f);
    }
}
