/*
 * Stands in for a stirring rod beside a beaker. Awake registers the rod in the shared
 * Lab3D.labObjs list with its movement limits, and Start finds the beaker's chemistry entry in
 * that same list. Each frame, Update compares the beaker's solid volume with the value from the
 * previous frame. When the volume grows, a countdown starts; while it runs, the desk rod is lifted
 * away, the rod inside the beaker is shown, and the reaction speed is raised. Update depends on
 * Start having set labYanBo.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// 烧杯中加入固体后，桌面上的棒被移走，烧杯中的棒显示并加快反应；
/// 时间结束后，烧杯中的棒隐藏，桌面上的棒回到桌面
/// </summary>
public class chm_zenvano_042_YanBoBang : MonoBehaviour {

    /// <summary> 躯干身体几何物 </summary>
    private GameObject gmeBody;

    /// <summary> 实验物体 </summary>
    private LabObject labObj;
    /// <summary> 烧杯中固体的体积 </summary>
    private float solidTiJi;
    /// <summary> 是第一次移动？ </summary>
    private bool isFirstMove = false;

    /// <summary> 烧杯游戏体 </summary>
    public GameObject gmeYanBo;
    /// <summary> 烧杯中的棒游戏体 </summary>
    private GameObject yanMoBangInYanBo; 

    /// <summary> 烧杯实验物体 </summary>
    private LabObjectChem labYanBo;
    /// <summary> 烧杯中的棒剩余显示时间(秒) </summary>
    private float yanMoTime = 0f;
    private bool _YboBangTc;

    /// <summary>
    /// 当前结构被实例化的时候被执行
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        // gmeYanBo must be assigned before Awake runs, because the in-beaker rod is looked up as
        // one of its children.
        yanMoBangInYanBo = Lab3D.GetChildGameObjectByName(gmeYanBo, "yanMoBangInYanBo");
        // The shared counter is post-incremented, so each instance gets a distinct name.
        name = "YanBoBang" + Lab3D.ObjNameNO++;
        gmeBody = Lab3D.GetChildGameObjectByName(gameObject, "gmeBody");
        labObj = new LabObject();
        labObj.gmeObj = gameObject;
        labObj.name = name;
        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;
        labObj.type = "chem_zenvano_042_YanBoBang";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 1;
        // These bounds keep the rod 0.04 inside the desktop's x edges and 0.015 above its surface;
        // the y ceiling sits 1000 above the desktop top.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.015f, 0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 1000f, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        Lab3D.labObjs.Add(labObj);
        isFirstMove = true;
    }

    /// <summary>
    /// 如果这个脚本是启动时即处于场景激活的状态，执行初始化
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start () {

        foreach (var item in Lab3D.labObjs)
        {
            // The loop keeps going after a match, so if several entries hold the beaker, the last
            // one wins.
            if (!(item.gmeObj == gmeYanBo))
            {
                continue;
            }
            labYanBo = item as LabObjectChem;
        }
	}

    /// <summary>
    /// 每帧更新：根据烧杯中的固体控制棒的显示、位置和反应速度
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        Lab3D.FixPosition(labObj);

        // This runs once, on the first Default-layer frame with mouseState 1: the body is turned
        // and offset, and the 0.015 y margin is removed.
        if (isFirstMove && gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            labObj.limitEXType = 1;
            gmeBody.transform.localPosition = new Vector3(0.00816f, 0.04f, 0f);
            gmeBody.transform.localEulerAngles = new Vector3(0, 180f, 0);
            isFirstMove = false;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, 0f);
        }

        // The beaker's menu is disabled while the in-beaker rod is visible.
        if (yanMoBangInYanBo.activeSelf)
        {
            labYanBo.isMenuEnable = false;
        }
        else
        {
            labYanBo.isMenuEnable = true;
        }

        // Only fires on a frame where the beaker's solid volume has grown since the last frame.
        // The timer is set from the beaker's current volume, e.g. a volume of 5 gives 2
        // seconds.
        if (solidTiJi < labYanBo.labRongQi.solidV)
        {
            yanMoTime = labYanBo.labRongQi.solidV / 2.5f;
        }
        // The volume is saved every frame as the baseline for the next frame, so a drop in volume
        // never restarts the timer.
        solidTiJi = labYanBo.labRongQi.solidV;

        if (yanMoTime > 0)
        {
            transform.position = new Vector3(gameObject.transform.position.x, 1000f, gameObject.transform.position.z);
            yanMoBangInYanBo.SetActive(true);
            labYanBo.chemContainer.fanYingSpeed = 10f;
            yanMoTime -= Time.deltaTime;
        }
        else
        {
            yanMoBangInYanBo.SetActive(false);
            labYanBo.chemContainer.fanYingSpeed = 1f;
            Vector3 po = gameObject.transform.position;
            // Only a rod parked above 100 is brought back to y 0.015, so a rod already on the desk
            // is left in place.
            if (po.y > 100f)
            {
                transform.position = new Vector3(gameObject.transform.position.x, 0.015f, gameObject.transform.position.z);
            }
            // Clamps an overshoot, such as -0.01 after the final tick, back to zero.
            yanMoTime = 0f;
        }
    }
}
