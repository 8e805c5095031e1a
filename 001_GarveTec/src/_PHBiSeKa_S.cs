/*
 * Registers its scene object with Lab3D as a LabObject during Awake, recording the starting
 * transform, a position box inside the desktop bounds, motion-limit switches and a one-entry menu.
 * Start restores that starting transform and clamps it. Each frame, Update sets the rigidbody
 * state from a layer and mouse check. It then publishes the object's position to its link targets,
 * follows the objects it is linked to, and clamps position and velocity again. Every method works
 * through the labObj field, so Awake must run before Start and Update.
 */
using System;
using UnityEngine;
using static Lab3D;
using UnityEngine.UI;

public class _PHBiSeKa_S : MonoBehaviour
{
    private LabObject labObj; // obj 的扩展类
    private float baseScaleTop; // 当前模型缩放大小
    private float baseScaleBottom; // 当前模型缩放大小
    private float col_aTop; // 颜色a
    private float col_aBottom; // 颜色a
    private Color colorTop;
    private Color colorBottom;
    private bool isBottomEnabled = false;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        // The counter is post-incremented, so showName below reuses the same number through
        // ObjNameNO - 1: with ObjNameNO at 5, both names end in 5 and the counter becomes 6.
        this.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39986) + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(40008) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(40026);
        labObj.position0 = this.transform.position; // 物体初始位置 用于打开窗口时重置物体到原始位置
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;//模型初始大小 用于打开窗口时重置物体到原始大小

        //---- 速度和限制区域 ----
        labObj.isCastShadows = true;//具有投影
        labObj.isRigidbody = false; //具有刚体
        labObj.isUseGravity = false;//使用重力
        labObj.isKinematic = false;//开启是否使用物理系统，一般打开，关闭时物体受力不变形。
        labObj.limitPXType = 2;//设置为为全局X方向速度限制 0不限制 1仅设定X轴上速度限制 2使用全局限制数值
        labObj.limitPYType = 2; // 全局Y方向速度限制
        labObj.limitPZType = 2;// 全局Z方向速度限制
        // The allowed box is the desktop inset by 0.08 on each X side and 0.04 on each Z side,
        // with Y unchanged; a desktop X range of -1 to 1 becomes -0.92 to 0.92.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);// 坐标限制
        labObj.limitEXType = 1;// X轴上的角速度限制开关
        labObj.limitEYType = 1;// Y轴上的角速度限制开关
        labObj.limitEZType = 0;// Z轴上的角速度限制开关
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);//最小角速度限制 速度可修改
        labObj.limitVXType = 1;// X 方向重力影响S速度限制开关
        labObj.limitVYType = 1;// Y 方向重力影响速度限制开关
        labObj.limitVZType = 1;// Z 方向重力影响速度限制开关
        labObj.limitMinVelocity = Vector3.zero; //最小速度限制 速度可修改
        //---- 速度和限制区域 End ----

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(40098));//设置本代码的名称（用于代码下拉框)
        labObj.isMenuEnable = true; //显示菜单
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);//物体菜单位置
        // iCount and both menu arrays are sized for the single entry filled in below.
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new String[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState[0] = 2;
        labObj.settingDialogName = string.Empty;
        // Registration comes last, so the object is added to labObjs only once every field is set.
        Lab3D.labObjs.Add(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        // reset values, position, velocity
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate rebuilds the rotation from the stored angles;
        // without it, the stored angles would be added to whatever rotation the object already
        // had.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody false, so this block runs only if the flag has changed before
        // Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            // reset link rigidbody isKinematic
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update here applies the first frame's rigidbody and link handling at once.
        Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        // When the object is on the named layer and the mouse is up, the rigidbody is put to sleep
        // with zero velocity and gravity off. Otherwise it gets back its configured flags.
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == MouseState.MOUSE_UP)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Only the vertical velocity is kept, so a fall under gravity continues while X
                // and Z drift is cleared.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Links are refreshed, processed by Lab3D and applied to the transform before clamping.
        // The second refresh then publishes the clamped position rather than the one before
        // clamping.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Every LinkToProperty receives the current world position each time this runs.
        foreach (Lab3D.LinkToProperty linkByProperty in labObj.linkToPropertys)
        {
            linkByProperty.position = labObj.gmeObj.transform.position;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // This matches the frozen case in Update, so links never move the object while it is on
        // that layer with the mouse up.
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == MouseState.MOUSE_UP)
        {
            return;
        }

        foreach (var link in labObj.linkedTos)
        {
            // Links of any type other than the compared one snap the object to the source position
            // plus relativePosition. Making it kinematic first stops physics from acting against
            // the snap. A source at (1,0,2) with offset (0,0.1,0) gives (1,0.1,2).
            if (link.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
            }
            else if ((labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1) && Lab3D.FindLabObjectByGuid(link.guid) != null)
            {
                // Only a guid that still resolves to a registered item is followed.
                var gmeObj = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
                // Only Z is copied from the target. Own position (0.3,0.1,0.5) with a target Z of
                // 0.9 becomes (0.3,0.1,0.9). With several links, later ones in the loop overwrite
                // earlier ones.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }
}
