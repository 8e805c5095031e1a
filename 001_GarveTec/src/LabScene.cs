/*
 * Holds the view settings of one lab scene for two camera modes, with fields ending in 1 or 2, and
 * applies the mode-1 values to a Unity Camera. It also reads and writes part of those settings as
 * a fixed binary record. initCamrea and FocusCamera each move the camera, set its field of view
 * and clip planes, and turn it toward a target. Both then record that target in lookAtPositionNow1
 * and the distance to it in cameraDistance31. Save and Load walk the same fields in the same
 * order, so that order alone defines the byte layout, and fields outside it, such as zoom limits,
 * box sizes and focus points, are not persisted.
 */
using UnityEngine;
using System.IO;


public partial class LabScene
{
    /// <summary>
    /// name, instruction and sType are written with BinaryWriter.Write(string), which throws
    /// ArgumentNullException on null, so each must hold a string before Save is called.
    /// </summary>
    public string name;
    public string instruction;
    public string sType;

    public int index;
    //初始化视点,参观者只能呆他那，也就说，初始化视点和默认视点一样
    public float initFieldOfView1Value;//视野百分比，0%-100%；
    public Vector3 initCameraPosition1;//第一模式下相机的初始位置
    public Vector3 initCameraPosition2;//第二模式下相机的初始位置
    public Vector3 initLookAtPosition1;//第一模式下相机看向的点
    public Vector3 initLookAtPosition2;//第二模式下相机看向的点
    public Vector3 lookAtPositionNow1;//相机当前看向的点
    public Vector3 focusCameraPosition1;//聚焦时相机的位置
    public Vector3 focusLookAtPosition1;//聚焦时相机看向的点
    public Vector3 minCameraPosition1;//平移镜头的范围
    public Vector3 maxCameraPosition1;
    public string cameraType1;//视域范围控制方式，这里是：全方向模式。全方向模式下为全360度的全景照片方式；非全方向，即局部模式下，初始化视点和默认视点是一样的，都是广角初始画面。
    public string cameraType2;
    //初始化视点与最近点的距离
    public float cameraDistance31;//此距离表示当前视点距离初始视点的距离；
    public float cameraDistance32;

    public float initfieldOfView1;//第一模式下摄像机视角值（非全方向模式下摄像机视角，即广角）
    public float initfieldOfView2;//第二模式下摄像机视角值（全方向模式下摄像机视角，即全方向spin camera)
    //固定的初始参数
    public float minfieldOfView1;//第一模式下可缩放的最小视角值（广角～初始视角）
    public float maxfieldOfView1;//第一模式下可缩放的最大视角值（广角～初始视角）
    public float minfieldOfView2;//第二模式下可缩放的最小视角值（初始视角～远方）
    public float maxfieldOfView2;//第二模式下可缩放的最大视角值（初始视角～远方）
    //包围盒的大小 
    public float size1;//第一模式下包围盒的大小
    public float size2;//第二模式下包围盒的大小
    public float near1;//摄像近剪切面
    public float far1;//摄像远剪切面
    public float near2;//摄像近剪切面
    public float far2;//摄像远剪切面
    public Color backGroundColor1;//背景颜色
    public Color backGroundColor2;//背景颜色
    public bool isCanTranslate1;//是否允许平移
    public bool isCanTranslate2;//是否允许平移
    public bool isCanFocus1;//是否允许自由聚焦
    public bool isCanFocus2;//是否允许自由聚焦
    public bool isCanRound1;//是否允许环绕 
    public bool isCanRound2;//是否允许环绕 
    public bool isCanFY1;//是否允许方位仰角,就是默认的聚焦与拉伸
    public bool isCanFY2;//是否允许方位仰角,就是默认的聚焦与拉伸
    //视点变化的相机号:1为初始化视点；2为局部视点；3为全景视点
    public float cameraCount;
    //局部操作模式下聚焦的视角
    public float focusfieldOfView1;
    //材质名
    public string desktopName = null;
    public Vector3 desktopPosition;//桌面的位置
    public Vector3 desktopScale;//桌面的缩放
    public Vector3 desktopMin;//桌面可放置物体的范围
    public Vector3 desktopMax;
    //联机状态变量
    public bool isTCBoxA;
    public Vector2 initSmallBlackBoardPosition;
    /// <summary>
    /// Only n == 1 has an effect, and any other n leaves the camera and fields unchanged. Position
    /// is set before LookAt because LookAt builds the rotation from the current position. Example:
    /// initCameraPosition1 (0,1,-10) and initLookAtPosition1 (0,1,0) put the camera ten units back
    /// facing +Z and set cameraDistance31 to 10.
    /// </summary>
    public void initCamrea(Camera camera, int n)
    {
        //相机的初始化参数，也就是说默认的初始化位置就是相机的视角大小及摄像机前面与后面Z值
        if (n == 1)
        {
            camera.transform.position = initCameraPosition1;
            camera.backgroundColor = backGroundColor1;
            camera.fieldOfView = initfieldOfView1;
            camera.nearClipPlane = near1;
            camera.farClipPlane = far1;
            camera.transform.LookAt(initLookAtPosition1);
            lookAtPositionNow1 = initLookAtPosition1;
            cameraDistance31 = Vector3.Distance(initCameraPosition1, initLookAtPosition1);
        }
    }
	/// <summary>
	/// Runs the same sequence as initCamrea but with the focus position, focus target and
	/// focusfieldOfView1. The background colour is left as it was, and only n == 1 does anything.
	/// </summary>
	public void FocusCamera(Camera camera, int n)
	{
        if (n == 1)
        {
            camera.transform.position = focusCameraPosition1;
            camera.fieldOfView = focusfieldOfView1;
            camera.nearClipPlane = near1;
            camera.farClipPlane = far1;
            camera.transform.LookAt(focusLookAtPosition1);
            lookAtPositionNow1 = focusLookAtPosition1;
            cameraDistance31 = Vector3.Distance(focusCameraPosition1, focusLookAtPosition1);
        }
	}

    /// <summary>
    /// The write order here is the record format, because Load reads the same fields in the same
    /// order with no tags or lengths between them. A field added, removed or moved here must change
    /// in Load at the same place, or every later value is read from the wrong bytes. Vectors go out
    /// as x, y, z and colours as r, g, b, a, each as a 4-byte float.
    /// </summary>
    public void Save(BinaryWriter bw)
    {
        bw.Write(name);
        bw.Write(instruction);
        bw.Write(sType);
        bw.Write(index);
        // cameraCount is a float, so it takes four bytes and Load reads it back with ReadSingle.
        bw.Write(cameraCount);

        bw.Write(initCameraPosition1.x);
        bw.Write(initCameraPosition1.y);
        bw.Write(initCameraPosition1.z);

        bw.Write(initCameraPosition2.x);
        bw.Write(initCameraPosition2.y);
        bw.Write(initCameraPosition2.z);

        bw.Write(initLookAtPosition1.x);
        bw.Write(initLookAtPosition1.y);
        bw.Write(initLookAtPosition1.z);

        bw.Write(initLookAtPosition2.x);
        bw.Write(initLookAtPosition2.y);
        bw.Write(initLookAtPosition2.z);

        bw.Write(initfieldOfView1);
        bw.Write(initfieldOfView2);

        // Clip planes are grouped as both near values and then both far values, not by mode, and
        // Load follows the same grouping.
        bw.Write(near1);
        bw.Write(near2);
        bw.Write(far1);
        bw.Write(far2);

        bw.Write(backGroundColor1.r);
        bw.Write(backGroundColor1.g);
        bw.Write(backGroundColor1.b);
        bw.Write(backGroundColor1.a);

        bw.Write(backGroundColor2.r);
        bw.Write(backGroundColor2.g);
        bw.Write(backGroundColor2.b);
        bw.Write(backGroundColor2.a);


        bw.Write(isCanTranslate1);
        bw.Write(isCanTranslate2);

        bw.Write(isCanFocus1);
        bw.Write(isCanFocus2);

        bw.Write(isCanRound1);
        bw.Write(isCanRound2);

        bw.Write(isCanFY1);
        bw.Write(isCanFY2);

        // desktopName starts as null, and BinaryWriter.Write(string) throws on null, so it must be
        // set before saving. Strings are written with a length prefix, so their size in the record
        // varies.
        bw.Write(desktopName);

        bw.Write(desktopPosition.x);
        bw.Write(desktopPosition.y);
        bw.Write(desktopPosition.z);

        bw.Write(desktopScale.x);
        bw.Write(desktopScale.y);
        bw.Write(desktopScale.z);

        bw.Write(desktopMin.x);
        bw.Write(desktopMin.y);
        bw.Write(desktopMin.z);

        bw.Write(desktopMax.x);
        bw.Write(desktopMax.y);
        bw.Write(desktopMax.z);

    }
    /// <summary>
    /// Reads one record in the order Save wrote it and overwrites the matching fields, while fields
    /// Save does not write keep their current values. Vector and colour components are assigned
    /// straight into the fields, which works because these are fields and not properties. A stream
    /// that ends early makes BinaryReader throw EndOfStreamException, and the fields read before
    /// that point stay changed.
    /// </summary>
    public void Load(BinaryReader br)
    {
        name = br.ReadString();
        instruction = br.ReadString();
        sType = br.ReadString();
        index = br.ReadInt32();
        cameraCount = br.ReadSingle();
        initCameraPosition1.x = br.ReadSingle();
        initCameraPosition1.y = br.ReadSingle();
        initCameraPosition1.z = br.ReadSingle();
        initCameraPosition2.x = br.ReadSingle();
        initCameraPosition2.y = br.ReadSingle();
        initCameraPosition2.z = br.ReadSingle();
        initLookAtPosition1.x = br.ReadSingle();
        initLookAtPosition1.y = br.ReadSingle();
        initLookAtPosition1.z = br.ReadSingle();
        initLookAtPosition2.x = br.ReadSingle();
        initLookAtPosition2.y = br.ReadSingle();
        initLookAtPosition2.z = br.ReadSingle();
        initfieldOfView1 = br.ReadSingle();
        initfieldOfView2 = br.ReadSingle();
        near1 = br.ReadSingle();
        near2 = br.ReadSingle();
        far1 = br.ReadSingle();
        far2 = br.ReadSingle();
        backGroundColor1.r = br.ReadSingle();
        backGroundColor1.g = br.ReadSingle();
        backGroundColor1.b = br.ReadSingle();
        backGroundColor1.a = br.ReadSingle();
        backGroundColor2.r = br.ReadSingle();
        backGroundColor2.g = br.ReadSingle();
        backGroundColor2.b = br.ReadSingle();
        backGroundColor2.a = br.ReadSingle();
        isCanTranslate1 = br.ReadBoolean();
        isCanTranslate2 = br.ReadBoolean();
        isCanFocus1 = br.ReadBoolean();
        isCanFocus2 = br.ReadBoolean();
        isCanRound1 = br.ReadBoolean();
        isCanRound2 = br.ReadBoolean();
        isCanFY1 = br.ReadBoolean();
        isCanFY2 = br.ReadBoolean();
        desktopName = br.ReadString();
        desktopPosition.x = br.ReadSingle();
        desktopPosition.y = br.ReadSingle();
        desktopPosition.z = br.ReadSingle();
        desktopScale.x = br.ReadSingle();
        desktopScale.y = br.ReadSingle();
        desktopScale.z = br.ReadSingle();
        desktopMin.x = br.ReadSingle();
        desktopMin.y = br.ReadSingle();
        desktopMin.z = br.ReadSingle();
        desktopMax.x = br.ReadSingle();
        desktopMax.y = br.ReadSingle();
        desktopMax.z = br.ReadSingle();

    }

    // Settings the chm_chu scenes give the view; they are held here for the camera code to read.
    public Vector3 initLookAtPosition1Value;//第一模式下相机默认看向的点
    public bool isInit;//场景已初始化
    public int sceneValue;//场景编号
    public int tiShi;//提示方式
    public bool lockView1;//锁定视角
    public bool onEndLockView1;//复位和解锁之后再锁定
    public float initlockfieldOfView1;//锁定视角时的视野大小
    public int cameraMotionX, cameraMotionY;//相机移动方式
    public Vector4 cameraMotionRange;//相机可移动范围 (xMin, yMin, xMax, yMax)
    public float jianliang;//档位调节
    public bool isdefaultBrightness;//亮度恢复默认
    public void setTiShi(int n)
    {
        tiShi = n;
    }
    /// <summary>
    /// Stores the two axis modes and the range in one call, keeping the values as given without
    /// checks or clamping.
    /// </summary>
    public void SetCameraMotion(int x, int y, Vector4 range)
    {
        cameraMotionX = x;
        cameraMotionY = y;
        cameraMotionRange = range;
    }

    // Link names that the pH meter scene uses; no file names a hidden-strings key for them, so each
    // is its own name.
    public const string LINKTYPE_BUBBLE = nameof(LINKTYPE_BUBBLE);
    public const string PREFIX_CHM_088 = nameof(PREFIX_CHM_088);
}
