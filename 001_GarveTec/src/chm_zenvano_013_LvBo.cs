using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class chm_zenvano_013_LvBo : MonoBehaviour
{
    // 使用变量存储标记信息
    private LabObject labObj;

    /// <summary>
    /// 是否允许灼烧
    /// </summary>
    [HideInInspector]
    public bool isCaShi;
    /// <summary>
    /// 是否正在磨擦
    /// </summary>
    [HideInInspector]
    public bool isMoCaing;
    /// <summary>
    /// 是否已经燃烧
    /// </summary>
    [HideInInspector]
    public bool hasRanShao;
    /// <summary>
    /// 纸张燃烧不同图片
    /// </summary>
    public List<Texture> textures;

    /// <summary>
    /// 火焰烧纸张动画组件
    /// </summary>
    private Animator animator;
    /// <summary>
    /// 是否离开
    /// </summary>
    private bool isExit;
    /// <summary>
    /// 纸显示状态是否显示(碰到火才开始显示)
    /// </summary>
    private bool hasShow;
    /// <summary>
    /// 用来记录索引计数
    /// </summary>
    private int textureIndex;
    /// <summary>
    /// 记录时间
    /// </summary>
    private float animaTimer;
    /// <summary>
    /// 记录火焰在着火的状态时间
    /// </summary>
    private float timerInFire;

    /// <summary>
    /// 添加标记后 执行 Awake
    /// </summary>
    void Awake()
    {
        // The name takes the current Lab3D.ObjNameNO and then increments the shared counter, so
        // each instance made in turn gets the next number. For example, a counter of 5 gives the
        // name "Level1&(Clone)5" and leaves the counter at 6.
        animator = this.GetComponentInChildren<Animator>();
        this.gameObject.name = "Level1&(Clone)" + Lab3D.ObjNameNO++;

        // 定义一个 LabObject 对象
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;

        // 选中后，在下方显示的名称
        labObj.name = this.gameObject.name;
        // Subtracting 1 undoes the post-increment in the name assignment above, so showName
        // carries the same number as gameObject.name. With the example above, 6 - 1 gives 5.
        labObj.showName = "Level1&(Clone)" + (Lab3D.ObjNameNO - 1);

        //用于保存初始化上级的名字
        labObj.parentName = string.Empty;

        // 设置预制对象的名称
        labObj.prefabName = "";

        // 是否允许移动
        labObj.isFreeObject = true;

        // 设置物体的坐标信息
        labObj.position0 = this.transform.position;
        // The position, angles and scale captured here are written back onto the transform in
        // Start.
        labObj.eulerAngles0 = this.transform.eulerAngles;

        // 设置预制物体的大小
        labObj.scale0 = this.transform.localScale;

        // 是否允许投射影子
        labObj.isCastShadows = true;

        // 是否该物体允许刚体
        labObj.isRigidbody = false;

        // 是否使用重力
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // 设置选中后 限定物体只能在这个坐标轴上移动
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // 设置最大和最小限制位置
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.0011f, Lab3D.labScene.desktopMin.z + 0.04f);
        // The movement box is inset 0.08 on x and 0.04 on z from each desktop edge. Only the
        // minimum y is raised here, by 0.0011. Update, OnTriggerEnter and OnTriggerStay later move
        // that minimum to 0.05, 0.055 or back to 0.0011.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);

        // 设置角度与速度的限制
        labObj.limitEXType = 0;
        // limitEXType starts at 0. Update treats it as a flag: it switches to 1 on the first grab,
        // and OnTriggerStay resets it to 0 after burning on the RanRan_S object.
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        // 设置限制移动速度最小值
        labObj.limitMinVelocity = Vector3.zero;

        Lab3D.AddTCBoxA(labObj, "");

        // 设置表面活动框 dialogname
        labObj.settingDialogName = "";

        // 在序列中添加以获取的物体信息
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// 物体初始化执行 Start
    /// </summary>
    void Start()
    {
        // 设置物体的初始位置、角度与大小
        this.labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate makes the final rotation depend only on
        // eulerAngles0, whatever rotation the object had before.
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        this.labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        this.labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so with those values this block is skipped.
        if (labObj.isRigidbody)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // labObj 设置物体的各种属性位置等信息
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        //更新带有联动设置的对象
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
        // Calling Update here applies the link and clamping pass once before the first frame.
        // Unity still calls Update every frame afterwards.
        this.Update();
    }

    /// <summary>
    /// 场景开始就调用这个方法来实时检测数据变化等信息
    /// </summary>
    void Update()
    {
        // While limitEXType is 0, the first frame that has this object on the MouseSelectable
        // layer with mouseState 1 raises the minimum y to 0.05 and sets the flag. After that, on
        // every frame with mouseState 0 once isExit is set, the local rotation is zeroed and the
        // 0.05 minimum is reapplied.
        if (labObj.limitEXType == 0)
        {
            if (this.gameObject.layer == LayerMask.NameToLayer("MouseSelectable") && Lab3D.mouseState == 1)
            {
                labObj.limitEXType = 1;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.05f, Lab3D.labScene.desktopMin.z + 0.04f);
            }
        }
        else if (Lab3D.mouseState == 0 && isExit)
        {
            this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.05f, Lab3D.labScene.desktopMin.z + 0.04f);
        }

        // 鼠标操作
        if (this.gameObject.layer == LayerMask.NameToLayer("MouseSelectable") && Lab3D.mouseState == 1)
        {
            // During that layer and mouse state the body is made non-gravity, non-kinematic, put
            // to sleep and stopped, so physics does not fight the dragging. In any other state the
            // labObj settings are restored.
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
            // Only horizontal motion is cleared. For example, a velocity of (0.3, -1, 0.2) becomes
            // (0, -1, 0), so falling continues.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Order matters here. Links are refreshed and applied, then FixPosition and FixVelocity
        // clamp the result, and the link properties are refreshed again so linked objects read the
        // clamped position.
        this.UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        // 固定位置
        Lab3D.FixPosition(labObj);
        // 固定速度
        Lab3D.FixVelocity(labObj);
        this.UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// The body is empty; it is called from Start and twice per Update.
    /// </summary>
    public void UpdateLinkByPropertys()
    {

    }

    public void UpdateLinkToPropertys()
    {
        // Each LinkToProperty receives this object's current world position. The second call in
        // Update therefore publishes the position after clamping.
        foreach (Lab3D.LinkToProperty tos in labObj.linkToPropertys)
        {
            tos.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While the object is on the MouseSelectable layer with mouseState 1, links are not
        // applied, so the mouse position wins.
        if (this.gameObject.layer == LayerMask.NameToLayer("MouseSelectable") && Lab3D.mouseState == 1)
        {
            return;
        }
        else
        {
            foreach (Lab3D.LinkedTo tos in labObj.linkedTos)
            {
                // An "onlyPosition" link copies just the z coordinate from the linked object. It
                // does so only when this object is on the MouseSelectable layer or has exactly one
                // link, and `continue` skips the full-link placement.
                if (tos.linkType == "onlyPosition")
                {
                    if (labObj.gmeObj.layer == LayerMask.NameToLayer("MouseSelectable") || labObj.linkedTos.Count == 1)
                    {
                        GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(tos.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
                    }
                    continue;
                }
                // A full link pins the object to the other object's position plus an offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // Every other link type makes the body kinematic and overwrites the position. With
                // several such links, the last one in the list decides.
                labObj.gmeObj.transform.position = tos.linkByProperty.position + tos.relativePosition;
            }
        }
    }

    // 碰到坩埚钳后被夹住, 成为其下级
    void OnTriggerEnter(Collider other)
    {
        // Attaching needs the holder's isHaveLvBo to be false, so a holder takes at most one
        // object at a time. isExit is cleared even when the holder was already occupied.
        if (other.name.StartsWith("chm_zenvano_013_GanGuoQian_S") && !isMoCaing)
        {
            if (!other.GetComponent<chm_zenvano_013_GanGuoQian_S>().isHaveLvBo)
            {
                transform.localEulerAngles = new Vector3(0, 0, 30);
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.055f, Lab3D.labScene.desktopMin.z + 0.04f);
                // Reparenting keeps the world position, so localPosition must be set after it to
                // place the object at the fixed offset under the holder.
                transform.parent = other.transform;
                other.GetComponent<chm_zenvano_013_GanGuoQian_S>().isHaveLvBo = true;
                transform.localPosition = new Vector3(0.01f, -0.02f, 0);
            }
            isExit = false;
        }
    }

    // 脱离
    void OnTriggerExit(Collider other)
    {
        // Leaving takes effect only while the object has some parent. It sets isExit, which Update
        // uses, and frees the holder being left.
        if (other.name.StartsWith("chm_zenvano_013_GanGuoQian_S") && transform.parent != null)
        {
            isExit = true;
            transform.parent = null;
            other.GetComponent<chm_zenvano_013_GanGuoQian_S>().isHaveLvBo = false;
        }

        if (other.name == "chm_zenvano_013_HuoHuoR")
        {
            // Leaving the flame freezes the burn animation at its current frame instead of
            // rewinding it. textureIndex is also kept, so a later stay in the flame carries
            // on from the same frame.
            animator.speed = 0;
            timerInFire = 0;
            // Clearing hasShow lets the warning appear again on the next entry into the flame.
            hasShow = false;
        }
    }

    // 碰撞碰撞器接触时，发生多次调用
    void OnTriggerStay(Collider other)
    {
        // 纸接触到火焰
        if (other.name == "chm_zenvano_013_HuoHuoR")
        {
            // The warning appears only while the object is unparented, and hasShow limits it to
            // once per stay in the flame instead of once per physics step.
            if (base.gameObject.transform.parent == null && !hasShow)
            {
                WaringMessage._instance.ShowWarningMesssage("请按正确步骤操作", 1, 3f);
                hasShow = true;
            }

            // 记录在火焰中的时间
            timerInFire += Time.deltaTime;
            // timerInFire is reset on exit, so burning needs more than 2 s of continuous contact.
            // A shorter contact never advances the animation.
            if (timerInFire > 2)
            {
                // 燃烧
                animator.SetFloat("animtion", 1);
                animaTimer += Time.deltaTime;
                // hasRanShao is never cleared in this class, so once burnt, the RanRan_S placement
                // below stays enabled.
                hasRanShao = true;

                // 改变动画的播放速度
                if (isCaShi)
                    animator.speed = 1.5f;
                else
                    animator.speed = 1f;

                // 切换材质球的纹理信息
                if (textureIndex < textures.Count && animaTimer >= 1f / 25f / animator.speed)
                {
                    // Runs only after more than 2 s in the flame. It advances one texture per
                    // frame interval, 1/25 s divided by animator.speed: 0.04 s at speed 1, about
                    // 0.027 s at speed 1.5 when isCaShi is set. Once textureIndex reaches textures.Count, the
                    // last texture stays on.
                    base.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.SetTexture("_MainTex", textures[textureIndex++]);
                    // Setting animaTimer to 0 drops any time beyond the interval, so each call
                    // swaps in at most one texture.
                    animaTimer = 0;
                }
            }
        }
        else if (other.name.StartsWith("chm_zenvano_013_GanGuoQian_S"))
        {
            // While parented to this holder and off the MouseSelectable layer, the object is
            // snapped back to its offset on every step.
            if (base.transform.parent == other.transform && base.gameObject.layer != LayerMask.NameToLayer("MouseSelectable"))
            {
                base.gameObject.transform.localPosition = new Vector3(0.01f, -0.02f, 0);
            }
        }

        // 燃烧后放到物体上
        if (other.name.StartsWith("chm_zenvano_013_RanRan_S") && hasRanShao)
        {
            // Restoring limitEXType to 0 and the minimum y to 0.0011 lets the next grab raise the
            // minimum again through Update.
            labObj.limitEXType = 0;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.0011f, Lab3D.labScene.desktopMin.z + 0.04f);

            if (base.transform.parent != null)
            {
                // The object is let go only when the holder is on the MouseSelectable layer and
                // mouseState is 0.
                if (base.transform.parent.gameObject.layer == LayerMask.NameToLayer("MouseSelectable") && Lab3D.mouseState == 0)
                {
                    base.transform.parent.GetComponent<chm_zenvano_013_GanGuoQian_S>().isHaveLvBo = false;
                    base.transform.SetParent(null);

                    // 将自身移动到碰撞到的物体的范围内，并且设置其自身的角度信息
                    float x = base.transform.position.x;
                    // x is clamped to within 0.04 of the other object's x. With the other at 1.00,
                    // an x of 1.07 becomes 1.04 and 0.98 stays 0.98.
                    if (x > other.transform.position.x + 0.04f)
                        x = other.transform.position.x + 0.04f;
                    else if (x < other.transform.position.x - 0.04f)
                        x = other.transform.position.x - 0.04f;
                    // y is placed 0.015 above the other object, z is set to absolute 0, and the
                    // rotation is fixed to (97, 0, 0).
                    base.transform.position = new Vector3(x, other.transform.position.y + 0.015f, 0);
                    base.transform.eulerAngles = new Vector3(97, 0, 0);
                }
            }
            else if (base.gameObject.layer == LayerMask.NameToLayer("MouseSelectable") && Lab3D.mouseState == 0)
            {
                // 将自身移动到碰撞到的物体的范围内，并且设置其自身的角度信息
                float x = base.transform.position.x;
                // This is the same clamp and placement used for an unparented object that is
                // itself on the MouseSelectable layer with mouseState 0.
                if (x > other.transform.position.x + 0.04f)
                    x = other.transform.position.x + 0.04f;
                else if (x < other.transform.position.x - 0.04f)
                    x = other.transform.position.x - 0.04f;
                base.transform.position = new Vector3(x, other.transform.position.y + 0.015f, 0);
                base.transform.eulerAngles = new Vector3(97, 0, 0);
            }
        }
    }
}
