/*
 * Keeps the state a main camera component works with: screen size, movement speeds and steps, UI
 * and VR canvas references, mouse and touch tracking, and frame-rate sampling, along with Windows
 * user32 window calls. In the part shown, only Awake acts on this state. Awake runs its setup only
 * on the object with one specific name, caches the screen size, takes the camera off stereo
 * output, clears Lab3D's shared static flags and sets fixed ambient and reflection lighting.
 * Static fields such as Is3D, IsVR and NowShowModel are shared by every instance, so a value set
 * through one instance is seen by all.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class CameraMain_S : MonoBehaviour
{
	/// <summary>
	/// Set in Awake from Screen.width and Screen.height; it stays zero on any instance whose name
	/// fails the Awake check.
	/// </summary>
	private float screenWidth;

	private float screenHeight;

	private float cameraDistance3;

	private float speed_SP;

	private float step_SP;

	private float speed_FY;

	private float step_FY;

	private float speed_SF;

	private float step_SF;

	private float speed_ALP;

	private float step_ALP;

	private float speed_AUP;

	private float step_AUP;

	private float speedLeftArrow;

	private float speedUpArrow;

	private float speedFrontArrow;

	private bool isMengTaiQi;

	private bool isMengTaiQiing;

	private float fMTQStartTime;

	private GameObject TCControlPlane;

	private GameObject gmeCanvasHomeTongBu;

	private GameObject gmeCanvas;

	public GameObject gme_CanvasMain;

	private GameObject gme_CanvasNotes;

	private GameObject gmeCanvasNotesTop;

	private GameObject gmeCanvasNotesSub1;

	public GameObject gmePanelQiJianXiang;

	private GameObject gmeScrollbarQJX;

	private GameObject gmePanelQJXButtons;

	private GameObject gmeObjCreating;

	private GameObject gmeTextDebug;

	public GameObject gmePanelPopMenu;

	private GameObject gmeTcpClient;

	private GameObject gmeSellaViaHomeServer;

	private GameObject gmeCanvas_VR_1;

	private GameObject gmeCanvas_VR_2;

	public GameObject gmePanelPopMenu_VR;

	public GameObject gmePanelPopMenu_VR_2;

	public GameObject hitObjByMouse;

	// The layer the picked object had, given back when the next press picks another.
	private int hitObjLayer;

	private GameObject gmeCameraMain;

	private GameObject gmeCameraMainRight;

	private GameObject gmeTextDevelopState;

	public GameObject gmeTCBoxA;

	private Camera cameraMain;

	private GameObject L_Cam;

	private GameObject R_Cam;

	private GameObject L_Mouse;

	private GameObject R_Mouse;

	private GameObject RendCame;

	private Camera L_E;

	private Camera R_E;

	private bool MyModel;

	/// <summary>
	/// Static, so one value is shared by all instances and survives scene loads, unlike the
	/// instance fields around it.
	/// </summary>
	public static bool Is3D;

	public static bool IsVR;

	public static bool IsReady;

	public static bool IsVRUI;

	public static float TriggerFree;

	private int i;

	private GameObject ShowText;

	private GameObject UI_End;

	private GameObject UI_3D;

	private GameObject UI_Dis;

	private GameObject UI_Cam;

	private GameObject UI_View;

	private GameObject UI_Show;

	private GameObject Mouse3D;

	private GameObject Cl_UICamera;

	private GameObject L_UI;

	private GameObject R_UI;

	private GameObject Cl_CavMainCamer;

	public static string NowShowModel;

	public static bool IsChange;

	private GameObject EnveManger;

	private GameObject gmeLabRoom;

	private GameObject gmeOutSide;

	private GameObject gmePlaneBlackboard;

	private GameObject PlaneBackUI;

	private float relativeX;

	private float relativeY;

	private bool isFirstMouseDown;

	private bool isFirstMove;

	private bool isFirstUpdate;

	private bool isPanelBottomLocked;

	private bool isPanelBottomShowed;

	private bool isGloabCreating;

	private bool isRaycastObject;

	private bool isTmpUseGravity;

	private bool isTmpKinematic;

	private float tmpMouseX;

	private float tmpMouseY;

	private float tmpOldMouseX;

	private float tmpOldMouseY;

	private Vector3 hitoffset, tmpPopMenuPosition, RayCastPoint, RayCastPointToPosition, oldPositionUsedByMove, LefeLow;

	private Vector2 lastTouchPos1;

	private Vector2 lastTouchPos2;

	private GameObject selectedRootGameObject;

	private string labName;

	/// <summary>
	/// Static like the flags above; it holds DateTime.MinValue until something assigns it.
	/// </summary>
	public static DateTime limitTime;

	private bool isFirstTouchCount_2;

	private bool isFirstTouchCount_1;

	private float fTouchTime;

	private bool is_LeftButtonUp_By_Touch;

	private bool isTouchMoved;

	private Vector2 vctTouchPosition;

	private bool isFirstClickUI;

	public Rect screenPosition;

	private int initAntiAliasing_OS_WINDOWS;

	private int initAntiAliasing_OS_ANDROID;

	private int initAntiAliasing_WEBGL;

	private float updateInterval = 1f;

	private float updateCount_Frame = 5f;

	private double lastInterval;

	private int frames;

	private float fps;

	/// <summary>
	/// Created with the object, so it starts empty rather than null.
	/// </summary>
	private List<float> list_fps = new List<float>();

	private bool isCheck_Frame;

	private int curState_Frame;

	private int curCount_Frame;

	/// <summary>
	/// Static, so a handler stored here is shared by every instance of this component.
	/// </summary>
	private static ChangeFrame changeFrameHandler;

	private static ChangeQuality changeQualityHandler;

	/// <summary>
	/// These user32 imports exist only on Windows. P/Invoke binds them at first call, so they can
	/// be declared on any platform, but calling them elsewhere fails with DllNotFoundException.
	/// </summary>
	[DllImport("user32.dll")]
	private static extern IntPtr SetWindowLong(IntPtr hwnd, int _nIndex, int dwNewLong);

	[DllImport("user32.dll")]
	private static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

	[DllImport("user32.dll")]
	private static extern IntPtr GetForegroundWindow();

	[DllImport("user32.dll", CharSet = CharSet.Auto)]
	public static extern int MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool BRePaint);

	[DllImport("user32.dll")]
	private static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

	/// <summary>
	/// Unity calls Awake once per loaded instance, before Start. NoInlining keeps this method from
	/// being inlined into a caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// The setup below runs only when this object's name equals the string that call returns.
		// Any other object carrying this component returns at once and leaves screen size, Lab3D
		// flags and lighting untouched.
		if (base.gameObject.name != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238))
		{
			return;
		}
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		// With no target eye, the camera renders as a normal non-stereo camera to the screen even
		// when VR is active.
		GetComponent<Camera>().stereoTargetEye = StereoTargetEyeMask.None;
		// Lab3D's fields are static and outlive scene loads, so each wake resets them: the debug
		// string becomes empty and every flag becomes false.
		Lab3D.strDebug = string.Empty;
		Lab3D.isDogFound = false;
		Lab3D.isDogOpened = false;
		Lab3D.isDogCommon = false;
		Lab3D.isUnlocked = false;
		// Lighting no longer comes from a skybox. The ambient becomes a fixed grey of about 0.59
		// in each channel at intensity 0.5, with full reflection intensity and two reflection
		// bounces.
		RenderSettings.skybox = null;
		RenderSettings.ambientIntensity = 0.5f;
		RenderSettings.ambientLight = new Color(0.5921569f, 0.5882353f, 0.5882353f);
		RenderSettings.reflectionIntensity = 1f;
		RenderSettings.reflectionBounces = 2;
	}

	// Offset from the object under the mouse to the point the ray hit it, that the VR canvas follows.
	public Vector3 relativeByHit;
}
