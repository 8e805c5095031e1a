using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The lab's shared state and the operations on its lab objects and their links.
/// A lab object that links TO another (a stopper, a tube) carries LinkToPropertys; the object that
/// takes it (a tube, a rack) carries LinkByPropertys. When a LinkToProperty's position lies within
/// the range of a LinkByProperty of the same link type, the two are linked: the linking object gets
/// a LinkedTo (guid of the taker), the taker a LinkedBy (guid of the linking object).
/// </summary>
public static partial class Lab3D
{
    // ---- the lab ----
    public static LabScene labScene = new LabScene();
    public static List<LabObject> labObjs = new List<LabObject>();
    public static LabSetting labSetting = new LabSetting();
    public static LabQJX labQJX = new LabQJX();
    public static List<TranslateControl> tranCtrls = new List<TranslateControl>();
    public static List<ParticleSystem> psWorlds = new List<ParticleSystem>();
    public static List<GameObject> Players = new List<GameObject>();
    public static List<GameObject> PlayerControllers = new List<GameObject>();
    public static LabObject menuLabObject = null;
    public static GameObject gmePanelControlDown = null;

    // ---- names and counters ----
    public static int ObjNameNO = 0;
    public static int QJXBtnNO = 0;
    public static string currentSceneName = "";
    public static string currentSceneNotesName = "";
    public static string currentSceneTitleName = "";
    public static string currentSceneType = "";
    public static string titleNamePY = "";
    public static string lastSelectedGmeObjName = "";
    public static string showModel = "";
    public static string typeOf3D = "";
    public static string LabModel = "";
    public static string environmentQiTi = "";
    public static string strNumberRule = "0.00";
    public static string strDebug = "";
    public static string strLoadingMessage = "";
    public static string strDllPath = "";
    public static int iDllSize = 0;
    public static string str3DText = "";

    // ---- mouse, modes and flags ----
    public static int mouseState = 0;
    public static float mouseX = 0f;
    public static float mouseY = 0f;
    public static int iEditStation = 0;
    public static int iPlayStation = 0;
    public static int iShowModalLevel = 0;
    public static int TestOrRealExeType = 0;
    public static bool isMouseCtrlButton = false;
    public static bool isMouseSelected = false;
    public static bool isAlwaysShowShadow = false;
    public static bool isLoading = false;
    public static bool isShowingDialog = false;
    public static bool isUnlocked = false;
    public static bool isFreeze = false;
    public static bool isPanelControlDown = false;
    public static bool isCreating_Group = false;
    public static bool isCanvasHomeTongBu = false;
    public static bool isCameraLocked = false;
    public static bool isCameraInit = false;
    public static bool isReSized = false;
    public static bool ifStudentJXZL = false;
    public static bool ifStudentDemonstration = false;
    public static bool isVREnabled = false;
    public static bool is3DEnabled = false;
    public static bool isPuTongDevice = true;
    public static bool isNetPassed = false;
    public static bool isMenuEnable = true;
    public static bool isDogOpened = false;
    public static bool isDogFound = false;
    public static bool isDogCommon = false;
    public static bool execExperimentNotes = false;

    // ---- environment (standard conditions) ----
    public static float standardT = 273.15f;        //标准温度 K
    public static float standardAP = 101325f;       //标准大气压 Pa
    public static float standardR = 8.314f;         //气体常数 J/(mol·K)
    public static float standardV = 22.4f;          //标况下气体摩尔体积 L/mol
    public static float environmentT = 293.15f;     //环境温度 K
    public static float biRe_RongQi = 840f;         //玻璃容器的比热 J/(kg·K)

    // ---- screen ----
    public static float PanelFormScaleBase = 1f;
    public static float PanelFormScale = 1f;
    public static float widthOf3D = 1920f;
    public static float heightOf3D = 1080f;
    public static float EyeDis = 0.06f;
    public static int ChangeLR = 1;
    public static float fTimeWhenStart = 0f;
    public static float fTimeUpdate = 0f;

    // ---- colours ----
    public static Color colorOrange = new Color(1f, 0.5f, 0f, 1f);
    public static Color colorOrangeHighLight = new Color(1f, 0.65f, 0.2f, 1f);
    public static Color colorOrangeButton = new Color(1f, 0.55f, 0.1f, 1f);

    // ---- link types, layer names and other names ----
    /// <summary>Kinds of lab object; 7 and 8 are the horizontal and the vertical table.</summary>
    public static string[] ObjectTypes = { "LabObject", "LabObjectChem", "LabObjectText", "LabObjectImage", "LabObjectLine", "LabObjectGroup", "LabObjectCurve", "LabObjectTable_H", "LabObjectTable_V" };

    public const string TCBoxNameA = "TCBoxA";                     //桌面Z框的连接名
    public const string GLinkNameSW_End = "GLinkEnd";               //末端连接点的名称开头
    public const string link_type_TC_SW = "TC";
    public const string link_type_TC_SJB_SW = "TC_SJB";
    public const string link_type_TC_CP_SW = "TC_CP";
    public const string link_type_TC_BIG_OBJ_SW = "TC_BIG_OBJ";
    public const string linkType11_ShiGuanZhiJia = "ShiGuanZhiJia";  //试管支架
    public const string type11_ShiGuanZhiJia = "ShiGuanZhiJia";
    public const string linkType20_CeCaiDan = "CeCaiDan";            //侧菜单
    public const string LINK_TYPE_TEXT = "Text";
    public const string LINK_TYPE_LINK = "Link";
    public const string LINK_TYPE_BIND = "Bind";
    public const string LINK_TO_PROP = "LinkToProp";
    public const string LINK_NONE = "None";
    public const string Link_Property = "Property";
    public const string lsLTStnd = "Stand";
    public const string TYPE_LINK_TO_POSITION = "Position";
    public const string POSITION = "Position";
    public const string iLABOBJ_CHEM_ZENVANO = "Zenvano";
    public const string iNODENAME_fen_mo_4dong = "fen_mo_4dong";
    public const int LIMITPOS_FREEMOVE = 2;                         //0：低于标准线1：高于标准线2：自由移动
    // layer names
    public const string layerName_LabObject = "LabObject";
    public const string DragLayerName = "DragLayer";
    public const string LinkColliderLayerStr = "LinkCollider";
    public const string twinkleLayerName = "Twinkle";
    public const string HAND_IGNORE_COLLISION = "HandIgnoreCollision";
    public const string LAYKINEM = "Kinematic";
    public const string LAYER_NAME_GRAB = "Grab";
    public const string chemName = "Chem";
    // scene objects, resources and material properties
    public const string OBJ_ITEM_UI_CONTROL = "ItemUIControl";
    public const string STR_MainCamera = "Main Camera";
    public const string STR_COMMONLIGHT = "CommonLight";
    public const string STR_HJLIGHTS = "HJLights";                  //环境灯
    public const string STR_SYLIGHT = "SYLight";                    //自由灯
    public const string STR_SPOTLIGHT = "Spotlight";
    public const string STR_SPOTLIGHT1 = "Spotlight1";
    public const string STR_SPOTLIGHT2 = "Spotlight2";
    public const string STR_SPOTLIGHT3 = "Spotlight3";
    public const string STR_SPOTLIGHT4 = "Spotlight4";
    public const string STR_DIRECTIONLIGHT = "Directional Light";
    public const string STR_METALLIC = "_Metallic";
    public const string STR_SMOOTHNESS = "_Glossiness";
    public const string STR_RNATRIUMGLASSMATERIAL = "Materials/NatriumGlass";
    public const string STR_RuKou = "RuKou";                        //入口
    public const string STR_Top = "Top";
    public const string STR_chm_chu_016 = "chm_chu_016";
    public const string SCENE1 = "Scene1";
    public const string STR_ChemicalNamePY = "ChemicalNamePY";
    public const string SceneTitleNameDCZ = "SceneTitleNameDCZ";
    public const string TitleNoteJieSeCaoZuo = "TitleNoteJieSeCaoZuo";
    public const string CONST_NAMESPACE = "Lab3D";
    public const string resPathJK = "LabObjPrefabs/";
    public const string messageTitle = "提示";
    public const string FontBig = "<size=60>";
    public const string FontEnd = "</size>";
    // chemicals (symbols of the chemistry kernel)
    public const string STR_H2 = "H2";
    public const string STR_O2 = "O2";
    public const string STR_CH4 = "CH4";
    public static string chem = "chem";
    public static string chem3 = "chem3";
    public static string chem6 = "chem6";
    public static string chem8 = "chem8";
    public static string chem9 = "chem9";
    public static string chem10 = "chem10";
    public static string chem11 = "chem11";
    public static string chem12 = "chem12";
    public const int ConstRongJi = 2;                               //溶剂
    // kinds of container (蒸馏烧瓶 experiment)
    public const string mtShaoPing = "ShaoPing";
    public const string mtHuangTongKuai = "HuangTongKuai";
    public const string mtSuLiaoBei = "SuLiaoBei";
    public const string mtSolidINone = "SolidINone";
    public const string mtQiYou = "QiYou";
    public static Dictionary<string, string> namess = new Dictionary<string, string> { { "room/ce-caidan", linkType20_CeCaiDan } };
    public static List<LanguageEx> strLanguageEx = new List<LanguageEx>();
    public static Language language = new Language();
    public static XiuGai curXiuGai = new XiuGai();
    public static UIViewControl labView = new UIViewControl();

    /// <summary>A table of random numbers in [0, 1) (fixed seed), read in turn by the mesh builders.</summary>
    public static float[] randomValue = RandomTable(10000);

    static float[] RandomTable(int n)
    {
        System.Random random = new System.Random(1);
        float[] table = new float[n];
        for (int i = 0; i < n; i++) table[i] = (float)random.NextDouble();
        return table;
    }

    // ---- mouse states (values of mouseState) ----
    public const int mouseStateNone = 0;
    public const int MouseState_DRAG = 1;
    public const int DragingObject = 1;
    public const int mouseStateSpinDesktop = 4;

    /// <summary>Values of mouseState: 0 nothing, 1 left button held (dragging), 2 button pressed, 3 released.</summary>
    public static class MouseState
    {
        public const int NONE_STATE = 0;
        public const int MouseUp = 0;
        public const int Drag = 1;
        public const int DragObject = 1;
        public const int LEFT_MOUSE = 1;
        public const int LeftMouseDown = 1;
        public const int POINTER = 1;
        public const int HOLD = 1;
        public const int MOVE = 1;
        public const int move = 1;
        public const int MovingGo = 1;
        public const int Penetration = 1;
        public const int eDragIn = 1;
        public const int Fitting = 1;
        public const int 点击 = 1;
        public const int MOUSE_UP = 3;
    }

    public static class MouseAction { public const int Drag = 1; }
    public static class mouseStates { public const int Off = 0; public const int On = 1; }
    public static class States { public const int WaterMode = 1; }

    /// <summary>Values of the limit types of LabObject (see FixPosition).</summary>
    public static class limitState { public const int IgnoreLimit = 0; public const int Fixed = 1; public const int CanMove = 2; }
    public static class PosotionLimitType { public const int Disable = 0; public const int RelativeParent = 2; }
    public static class PosotionReverseType { public const int Free = 0; public const int Fixed = 1; public const int Reverse = 2; }

    /// <summary>Link types by direction (as numbers, written into linkType as text) and by kind.</summary>
    public static class LinkType
    {
        public const int Up = 0;
        public const int Down = 1;
        public const int Left = 2;
        public const int Right = 3;
        public const int Head = 4;
        public const string Bang = "Bang";
        public const string FenShi = "FenShi";
    }

    public static class DingYi
    {
        public const string Sphere = "Sphere";
        public const string Cylinder4 = "Cylinder4";
        public const string Cylinder4_Rotating = "Cylinder4_Rotating";
        public const string MoveCtrlWithNoVelocity = "MoveCtrlWithNoVelocity";
        public const string 添加化学物质容器 = "添加化学物质容器";
    }

    public enum LabType { guandao }
    public enum YPName { 盐, 氧气 }

    public class LanguageEx
    {
        public int id;
        public string cnText = "";
        public string enText = "";
    }

    public class Language
    {
        public string Cube = "Cube";
        public string cube = "Cube";
        public string Ball = "Ball";
        public string WenDuJi = "_WenDuJi";
        public string CalibrateScale = "CalibrateScale";
        public string IsSimpleHook = "IsSimpleHook";
    }

    /// <summary>参数修改: the texts a lesson sets (titles, notes, names) pass through here unchanged.</summary>
    public class XiuGai
    {
        public string CSXG(string str)
        {
            return str;
        }
    }

    // ---- lookups ----
    public static LabObject FindLabObjectByGuid(string guid)
    {
        foreach (LabObject labObj in labObjs)
            if (labObj.guid == guid) return labObj;
        return null;
    }

    public static LabObject FindLabObjectByGameObject(GameObject gmeObj)
    {
        if (gmeObj == null) return null;
        foreach (LabObject labObj in labObjs)
            if (labObj.gmeObj == gmeObj) return labObj;
        return null;
    }

    public static LabObject FindLabObjectByName(string name)
    {
        foreach (LabObject labObj in labObjs)
            if (labObj.name == name) return labObj;
        return null;
    }

    public static LabObject FindLabObjectByNameSW(string nameSW)
    {
        foreach (LabObject labObj in labObjs)
            if (labObj.name.StartsWith(nameSW)) return labObj;
        return null;
    }

    public static LabObject FindLabObjectByShowName(string showName)
    {
        foreach (LabObject labObj in labObjs)
            if (labObj.showName == showName) return labObj;
        return null;
    }

    public static TranslateControl FindTCByGameObject(GameObject gmeObj)
    {
        foreach (TranslateControl tc in tranCtrls)
            if (tc.gameObject == gmeObj) return tc;
        return null;
    }

    public static LinkedTo FindLinkedToByType(LabObject labObj, string linkType)
    {
        foreach (LinkedTo linkedTo in labObj.linkedTos)
            if (linkedTo.linkType == linkType) return linkedTo;
        return null;
    }

    public static LinkedTo FindLinkedToByLinkToPropertyLinkNameSW(LabObject labObj, string linkNameSW)
    {
        foreach (LinkedTo linkedTo in labObj.linkedTos)
            if (linkedTo.linkToProperty != null && linkedTo.linkToProperty.linkNameSW.StartsWith(linkNameSW)) return linkedTo;
        return null;
    }

    public static LinkedBy FindLinkedByByLinkNameSW(LabObject labObj, string linkNameSW)
    {
        foreach (LinkedBy linkedBy in labObj.linkedBys)
            if (linkedBy.linkNameSW.StartsWith(linkNameSW)) return linkedBy;
        return null;
    }

    public static LinkByProperty FindLinkByPropertyBylinkNameSW(LabObject labObj, string linkNameSW)
    {
        foreach (LinkByProperty linkByProperty in labObj.linkByPropertys)
            if (linkByProperty.linkNameSW.StartsWith(linkNameSW)) return linkByProperty;
        return null;
    }

    public static LinkToProperty FindLinkedToPropertyByType(LabObject labObj, string linkType)
    {
        foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
            if (linkToProperty.linkType == linkType) return linkToProperty;
        return null;
    }

    /// <summary>The first descendant (depth first) whose name starts with nameSW, or null.</summary>
    public static GameObject GetChildGameObjectStartsWith(GameObject gmeObj, string nameSW)
    {
        if (gmeObj == null) return null;
        foreach (Transform child in gmeObj.transform)
        {
            if (child.name.StartsWith(nameSW)) return child.gameObject;
            GameObject found = GetChildGameObjectStartsWith(child.gameObject, nameSW);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>The first descendant (depth first) with exactly this name, or at this path ("bg/txt") below it, or null.</summary>
    public static GameObject GetChildGameObjectByName(GameObject gmeObj, string name)
    {
        if (gmeObj == null) return null;
        if (name.Contains("/") && gmeObj.transform.Find(name) != null) return gmeObj.transform.Find(name).gameObject;
        foreach (Transform child in gmeObj.transform)
        {
            if (child.name == name) return child.gameObject;
            GameObject found = GetChildGameObjectByName(child.gameObject, name);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// Walks up from a child (a collider hit) to the GameObject of the lab object it belongs to;
    /// with no lab object above it, the ancestor iLevel levels below the root (0 = the root).
    /// </summary>
    public static GameObject GetRootGameObjectFormChild(GameObject gmeChild, int iLevel)
    {
        if (gmeChild == null) return null;
        for (Transform t = gmeChild.transform; t != null; t = t.parent)
            if (FindLabObjectByGameObject(t.gameObject) != null) return t.gameObject;
        List<Transform> chain = new List<Transform>();
        for (Transform t = gmeChild.transform; t != null; t = t.parent) chain.Insert(0, t);
        return chain[Mathf.Min(iLevel, chain.Count - 1)].gameObject;
    }

    public static string GuidCreate()
    {
        return Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Players are the GameObjects of the lab objects (what the mouse can pick), PlayerControllers
    /// the GameObjects of the drives; both are rebuilt from labObjs and tranCtrls.
    /// </summary>
    public static void UpdatePlayerAndPlayerControl()
    {
        Players.Clear();
        foreach (LabObject labObj in labObjs)
            if (labObj.gmeObj != null && !Players.Contains(labObj.gmeObj)) Players.Add(labObj.gmeObj);
        PlayerControllers.Clear();
        foreach (TranslateControl tc in tranCtrls)
            if (tc.gameObject != null && !PlayerControllers.Contains(tc.gameObject)) PlayerControllers.Add(tc.gameObject);
    }

    /// <summary>
    /// Adds to labObj a link point named name that links it to the desk's Z frame (_TCBoxA_S, link
    /// type "ZCube"), so the object moves with the frame and keeps its place on it.
    /// </summary>
    public static void AddTCBoxA(LabObject labObj, string name)
    {
        LinkToProperty linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "ZCube";
        linkToProperty.linkNameSW = name;
        if (labObj.gmeObj != null) linkToProperty.position = labObj.gmeObj.transform.position;
        labObj.linkToPropertys.Add(linkToProperty);
    }

    /// <summary>
    /// Keeps labObj's position inside its limits: per axis, limit type 0 leaves it free, 1 holds it
    /// at the minimum, 2 and 3 clamp it between the minimum and the maximum. Rotation likewise.
    /// </summary>
    public static void FixPosition(LabObject labObj)
    {
        if (labObj == null || labObj.gmeObj == null) return;
        Transform t = labObj.gmeObj.transform;
        Vector3 p = t.position;
        p.x = LimitValue(p.x, labObj.limitPXType, labObj.limitMinPosition.x, labObj.limitMaxPosition.x);
        p.y = LimitValue(p.y, labObj.limitPYType, labObj.limitMinPosition.y, labObj.limitMaxPosition.y);
        p.z = LimitValue(p.z, labObj.limitPZType, labObj.limitMinPosition.z, labObj.limitMaxPosition.z);
        if (p != t.position) t.position = p;
        if (labObj.limitEXType == 0 && labObj.limitEYType == 0 && labObj.limitEZType == 0) return;
        Vector3 e = t.eulerAngles;
        Vector3 e1 = new Vector3(LimitAngle(e.x, labObj.limitEXType, labObj.limitMinEulerAngles.x, labObj.limitMaxEulerAngles.x),
            LimitAngle(e.y, labObj.limitEYType, labObj.limitMinEulerAngles.y, labObj.limitMaxEulerAngles.y),
            LimitAngle(e.z, labObj.limitEZType, labObj.limitMinEulerAngles.z, labObj.limitMaxEulerAngles.z));
        if (e1 != e) t.eulerAngles = e1;
    }

    static float LimitValue(float v, int limitType, float min, float max)
    {
        if (limitType == 1) return min;
        if (limitType == 2 || limitType == 3) return Mathf.Clamp(v, Mathf.Min(min, max), Mathf.Max(min, max));
        return v;
    }

    static float LimitAngle(float a, int limitType, float min, float max)
    {
        if (limitType == 0) return a;
        if (limitType == 1) return min;
        float signed = Mathf.DeltaAngle(0f, a);
        return LimitValue(signed, limitType, min, max);
    }

    /// <summary>
    /// Stops the rigidbody along each axis whose position is held (limit type 1) or has reached a
    /// limit, and stops its turning about each axis whose rotation is limited.
    /// </summary>
    public static void FixVelocity(LabObject labObj)
    {
        if (labObj == null || labObj.gmeObj == null) return;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb == null) return;
        Vector3 p = labObj.gmeObj.transform.position;
        Vector3 v = rb.velocity;
        v.x = LimitSpeed(v.x, p.x, labObj.limitPXType, labObj.limitMinPosition.x, labObj.limitMaxPosition.x);
        v.y = LimitSpeed(v.y, p.y, labObj.limitPYType, labObj.limitMinPosition.y, labObj.limitMaxPosition.y);
        v.z = LimitSpeed(v.z, p.z, labObj.limitPZType, labObj.limitMinPosition.z, labObj.limitMaxPosition.z);
        if (v != rb.velocity) rb.velocity = v;
        Vector3 av = rb.angularVelocity;
        if (labObj.limitEXType != 0) av.x = 0f;
        if (labObj.limitEYType != 0) av.y = 0f;
        if (labObj.limitEZType != 0) av.z = 0f;
        if (av != rb.angularVelocity) rb.angularVelocity = av;
    }

    static float LimitSpeed(float v, float p, int limitType, float min, float max)
    {
        if (limitType == 1) return 0f;
        if (limitType == 2 || limitType == 3)
        {
            if (p <= Mathf.Min(min, max) && v < 0f) return 0f;
            if (p >= Mathf.Max(min, max) && v > 0f) return 0f;
        }
        return v;
    }

    // ---- links ----

    /// <summary>True while the user drags labObj (left button held on the selected object).</summary>
    static bool IsDragged(LabObject labObj)
    {
        return mouseState == MouseState_DRAG && labObj.name == lastSelectedGmeObjName;
    }

    /// <summary>The place of a linking point relative to the point it links to, per axis by its RevType.</summary>
    static Vector3 RelativePosition(LinkToProperty linkToProperty, LinkByProperty linkByProperty)
    {
        Vector3 d = linkToProperty.position - linkByProperty.position;
        return new Vector3(RevValue(d.x, linkToProperty.xRevType, linkToProperty.rangeMin.x, linkToProperty.rangeMax.x),
            RevValue(d.y, linkToProperty.yRevType, linkToProperty.rangeMin.y, linkToProperty.rangeMax.y),
            RevValue(d.z, linkToProperty.zRevType, linkToProperty.rangeMin.z, linkToProperty.rangeMax.z));
    }

    static float RevValue(float d, int revType, float min, float max)
    {
        if (revType == 1) return min;
        if (revType == 2) return Mathf.Clamp(d, Mathf.Min(min, max), Mathf.Max(min, max));
        return d;
    }

    static bool IsInRange(LinkToProperty linkToProperty, LinkByProperty linkByProperty)
    {
        Vector3 d = linkToProperty.position - linkByProperty.position;
        return d.x >= linkByProperty.rangeMin.x && d.x <= linkByProperty.rangeMax.x
            && d.y >= linkByProperty.rangeMin.y && d.y <= linkByProperty.rangeMax.y
            && d.z >= linkByProperty.rangeMin.z && d.z <= linkByProperty.rangeMax.z;
    }

    static int LinkCount(LabObject labObj, LinkByProperty linkByProperty)
    {
        int n = 0;
        foreach (LinkedBy linkedBy in labObj.linkedBys)
            if (linkedBy.linkByProperty == linkByProperty) n++;
        return n;
    }

    static LinkedTo FindLinkedToByProperty(LabObject labObj, LinkToProperty linkToProperty)
    {
        foreach (LinkedTo linkedTo in labObj.linkedTos)
            if (linkedTo.linkToProperty == linkToProperty) return linkedTo;
        return null;
    }

    static void Link(LabObject labObj, LinkToProperty linkToProperty, LabObject other, LinkByProperty linkByProperty)
    {
        LinkedTo linkedTo = new LinkedTo();
        linkedTo.guid = other.guid;
        linkedTo.linkType = linkToProperty.linkType;
        linkedTo.linkNameSW = linkByProperty.linkNameSW;
        linkedTo.linkToProperty = linkToProperty;
        linkedTo.linkByProperty = linkByProperty;
        linkedTo.relativePosition = RelativePosition(linkToProperty, linkByProperty);
        labObj.linkedTos.Add(linkedTo);
        LinkedBy linkedBy = new LinkedBy();
        linkedBy.linkByGuid = labObj.guid;
        linkedBy.linkType = linkByProperty.linkType;
        linkedBy.linkNameSW = linkByProperty.linkNameSW;
        linkedBy.linkByNameSW = linkToProperty.linkNameSW;
        linkedBy.linkByProperty = linkByProperty;
        linkedBy.linkToProperty = linkToProperty;
        linkedBy.relativePosition = linkedTo.relativePosition;
        other.linkedBys.Add(linkedBy);
    }

    static void Unlink(LabObject labObj, LinkedTo linkedTo)
    {
        labObj.linkedTos.Remove(linkedTo);
        LabObject other = FindLabObjectByGuid(linkedTo.guid);
        if (other == null) return;
        other.linkedBys.RemoveAll(b => b.linkByGuid == labObj.guid && (b.linkToProperty == linkedTo.linkToProperty || b.linkToProperty == null));
    }

    /// <summary>
    /// Links each free, enabled link point of labObj to the first enabled point of another object
    /// with the same link type that has room (maxLinkCount) and holds the point in its range; a
    /// point checked by collider trigger links only to an object whose trigger labObj has met.
    /// </summary>
    public static void AddLinkTos(LabObject labObj)
    {
        foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            if (!linkToProperty.isEnable || FindLinkedToByProperty(labObj, linkToProperty) != null) continue;
            bool isLinked = false;
            foreach (LabObject other in labObjs)
            {
                if (other == labObj || IsLinkedTo(other, labObj)) continue;
                foreach (LinkByProperty linkByProperty in other.linkByPropertys)
                {
                    if (!linkByProperty.isEnable || linkByProperty.linkType != linkToProperty.linkType) continue;
                    if (LinkCount(other, linkByProperty) >= linkByProperty.maxLinkCount) continue;
                    if (!IsInRange(linkToProperty, linkByProperty)) continue;
                    if (linkToProperty.isCheckByColliderTrigger && !IsTouchedBy(labObj, other)) continue;
                    Link(labObj, linkToProperty, other, linkByProperty);
                    isLinked = true;
                    break;
                }
                if (isLinked) break;
            }
        }
    }

    /// <summary>True when one of the trigger colliders labObj has met (gmeLinkByColliders) belongs to other.</summary>
    static bool IsTouchedBy(LabObject labObj, LabObject other)
    {
        foreach (GameObject gmeCollider in labObj.gmeLinkByColliders)
            for (Transform t = gmeCollider != null ? gmeCollider.transform : null; t != null; t = t.parent)
                if (t.gameObject == other.gmeObj) return true;
        return false;
    }

    /// <summary>True when a is linked to b directly or through what b is linked to.</summary>
    static bool IsLinkedTo(LabObject a, LabObject b)
    {
        List<LabObject> seen = new List<LabObject>();
        List<LabObject> todo = new List<LabObject> { a };
        while (todo.Count > 0)
        {
            LabObject o = todo[0];
            todo.RemoveAt(0);
            if (seen.Contains(o)) continue;
            seen.Add(o);
            foreach (LinkedTo linkedTo in o.linkedTos)
            {
                LabObject to = FindLabObjectByGuid(linkedTo.guid);
                if (to == b) return true;
                if (to != null) todo.Add(to);
            }
        }
        return false;
    }

    /// <summary>
    /// The per-frame link update of labObj: a link whose other object is gone or whose points are
    /// disabled is dropped; while labObj is dragged, its links follow it (a point pulled out of
    /// range lets go); then its free points are linked where they can be (AddLinkTos).
    /// </summary>
    public static void UpdateLinkTos(LabObject labObj)
    {
        if (labObj == null) return;
        bool isDragged = IsDragged(labObj);
        foreach (LinkedTo linkedTo in labObj.linkedTos.ToArray())
        {
            LabObject other = FindLabObjectByGuid(linkedTo.guid);
            if (other == null || linkedTo.linkToProperty == null || linkedTo.linkByProperty == null
                || !linkedTo.linkToProperty.isEnable || !linkedTo.linkByProperty.isEnable)
            {
                Unlink(labObj, linkedTo);
                continue;
            }
            if (!isDragged) continue;
            if (IsInRange(linkedTo.linkToProperty, linkedTo.linkByProperty))
                linkedTo.relativePosition = RelativePosition(linkedTo.linkToProperty, linkedTo.linkByProperty);
            else
                Unlink(labObj, linkedTo);
        }
        AddLinkTos(labObj);
    }

    /// <summary>Drops every link labObj makes; with isRemoveLinkedBys, also every link made to it.</summary>
    public static void RemoveLinkTos(LabObject labObj, bool isRemoveLinkedBys)
    {
        if (labObj == null) return;
        foreach (LinkedTo linkedTo in labObj.linkedTos.ToArray())
            Unlink(labObj, linkedTo);
        if (!isRemoveLinkedBys) return;
        foreach (LinkedBy linkedBy in labObj.linkedBys.ToArray())
        {
            LabObject other = FindLabObjectByGuid(linkedBy.linkByGuid);
            if (other == null) continue;
            foreach (LinkedTo linkedTo in other.linkedTos.ToArray())
                if (linkedTo.guid == labObj.guid) Unlink(other, linkedTo);
        }
        labObj.linkedBys.Clear();
    }

    /// <summary>Drops the link labObj makes through this one point.</summary>
    public static void RemoveLinkTosByLinkToProperty(LabObject labObj, LinkToProperty linkToProperty)
    {
        foreach (LinkedTo linkedTo in labObj.linkedTos.ToArray())
            if (linkedTo.linkToProperty == linkToProperty) Unlink(labObj, linkedTo);
    }

    /// <summary>
    /// Puts labObj where its links hold it (the point it is linked to plus the relative position),
    /// then, the same way, every object linked to it, so what is linked moves along.
    /// </summary>
    public static void FixLinkTosPosition(LabObject labObj)
    {
        if (labObj == null || labObj.gmeObj == null) return;
        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkByProperty == null || linkedTo.linkToProperty == null) continue;
            Vector3 target = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            Vector3 move = target - linkedTo.linkToProperty.position;
            labObj.gmeObj.transform.position += move;
            linkedTo.linkToProperty.position = target;
            MoveLinkedPoints(labObj, move, linkedTo.linkToProperty);
            break;
        }
        labObj.isUpdatedLinkTosPosition = true;
        foreach (LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject other = FindLabObjectByGuid(linkedBy.linkByGuid);
            if (other != null && !other.isUpdatedLinkTosPosition) FixLinkTosPosition(other);
        }
    }

    /// <summary>Moves labObj's link points (except the one already moved) by move.</summary>
    static void MoveLinkedPoints(LabObject labObj, Vector3 move, LinkToProperty moved)
    {
        foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
            if (linkToProperty != moved) linkToProperty.position += move;
        foreach (LinkByProperty linkByProperty in labObj.linkByPropertys)
            linkByProperty.position += move;
    }

    /// <summary>
    /// The camera's late pass: an object not yet placed this frame is put where its links hold it,
    /// and what is linked to it follows (FixLinkTosPosition). A dragged object is left to the mouse.
    /// </summary>
    public static void LateFixedPositionForLink(LabObject labObj)
    {
        if (labObj == null || labObj.isUpdatedLinkTosPosition) return;
        // What labObj hangs on is placed first (and places labObj with it), whatever the order of labObjs.
        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            LabObject to = FindLabObjectByGuid(linkedTo.guid);
            if (to == null || to.isUpdatedLinkTosPosition || !lateVisiting.Add(to)) continue;
            LateFixedPositionForLink(to);
            lateVisiting.Remove(to);
            if (labObj.isUpdatedLinkTosPosition) return;
        }
        if (IsDragged(labObj))
        {
            labObj.isUpdatedLinkTosPosition = true;
            foreach (LinkedBy linkedBy in labObj.linkedBys)
            {
                LabObject other = FindLabObjectByGuid(linkedBy.linkByGuid);
                if (other != null && !other.isUpdatedLinkTosPosition) FixLinkTosPosition(other);
            }
            return;
        }
        FixLinkTosPosition(labObj);
    }

    static HashSet<LabObject> lateVisiting = new HashSet<LabObject>();

    /// <summary>Removes the lab object of this name: its links both ways, its GameObject and its entry.</summary>
    public static void DeleteLabObject(string name)
    {
        LabObject labObj = FindLabObjectByName(name);
        if (labObj == null) return;
        RemoveLinkTos(labObj, true);
        if (labObj.gmeObj != null)
        {
            Players.Remove(labObj.gmeObj);
            tranCtrls.RemoveAll(tc => tc.gameObject == labObj.gmeObj);
            UnityEngine.Object.Destroy(labObj.gmeObj);
        }
        labObjs.Remove(labObj);
        if (menuLabObject == labObj) menuLabObject = null;
    }

    /// <summary>
    /// Opens a message box (prefab "_MessageBox", on the canvas): title, message, the tip icon for
    /// type 0 or the warning icon otherwise; closing it gives the focus back to inputField. Without
    /// the prefab the message goes to the log.
    /// </summary>
    public static void ShowMessageBox(string title, string message, int type, UnityEngine.UI.InputField inputField = null)
    {
        GameObject prefab = Resources.Load("_MessageBox") as GameObject;
        if (prefab == null)
        {
            Debug.Log(title + ": " + message);
            return;
        }
        GameObject gmeMessageBox = UnityEngine.Object.Instantiate(prefab);
        GameObject gmeCanvas = GameObject.Find("Canvas");
        if (gmeCanvas != null) gmeMessageBox.transform.SetParent(gmeCanvas.transform, false);
        _MessageBox_S messageBox = gmeMessageBox.GetComponent<_MessageBox_S>();
        messageBox.iType = type;
        messageBox.inputField = inputField;
        messageBox.gmeTitle.GetComponent<UnityEngine.UI.Text>().text = title;
        messageBox.gmeMessage.GetComponent<UnityEngine.UI.Text>().text = message;
        messageBox.gmeImageTiShi.SetActive(type == 0);
        messageBox.gmeImageJingZenvano.SetActive(type != 0);
    }

    /// <summary>Shows a warning on the scene's warning panel (WaringMessage), or in the log when there is none.</summary>
    public static void ShowWaringPanel(string message)
    {
        if (WaringMessage._instance != null)
            WaringMessage._instance.ShowMessageJinZenvano(message);
        else
            Debug.LogWarning(message);
    }

    public static void FixRotationFor_HuaXueFanYingQi_TransforRotationZis0(LabObject labObj)
    {
        Vector3 e = labObj.gmeObj.transform.eulerAngles;
        labObj.gmeObj.transform.eulerAngles = new Vector3(e.x, e.y, 0f);
    }

    /// <summary>Puts the camera at the scene's initial view and turns its link button off.</summary>
    public static void initCamreraLinkedButton(Camera camera, int n)
    {
        labScene.initCamrea(camera, n);
        isCameraLocked = false;
    }

    public static void RemoveAllLinkeds()
    {
        foreach (LabObject labObj in labObjs)
        {
            labObj.linkedTos.Clear();
            labObj.linkedBys.Clear();
        }
    }

    /// <summary>
    /// Resets the lab before a scene is (re)loaded: no lab objects, drives, players or links, the
    /// name counter back to 0, the mouse and the dialogs idle. The lesson names stay.
    /// </summary>
    public static void Init1()
    {
        labObjs.Clear();
        tranCtrls.Clear();
        Players.Clear();
        PlayerControllers.Clear();
        psWorlds.Clear();
        labQJX.buttons.Clear();
        menuLabObject = null;
        gmePanelControlDown = null;
        ObjNameNO = 0;
        QJXBtnNO = 0;
        lastSelectedGmeObjName = "";
        mouseState = mouseStateNone;
        isMouseSelected = false;
        isMouseCtrlButton = false;
        isPanelControlDown = false;
        isShowingDialog = false;
        iShowModalLevel = 0;
        isLoading = false;
        isFreeze = false;
        isCreating_Group = false;
        iEditStation = 0;
        iPlayStation = 0;
        fTimeWhenStart = Time.time;
    }

    /// <summary>Starts a new lab: a fresh scene, settings and shortcut bar, then Init1.</summary>
    public static void Init()
    {
        labScene = new LabScene();
        labSetting = new LabSetting();
        labQJX = new LabQJX();
        Init1();
    }

    /// <summary>A point of a lab object that can be linked to another object's LinkByProperty.</summary>
    public class LinkToProperty
    {
        public string linkType = "";            //连接类型，与LinkByProperty的linkType相同才能连接
        public string linkNameSW = "";          //连接点的名称（开头）
        public int type;                        // kind of link point (0 temperature, 2 warm radius), read by _RS_MuTan_S
        public Vector3 position;                //连接点的世界坐标
        public Vector3 rangeMin;                //连接后相对位置的范围
        public Vector3 rangeMax;
        public Vector3 _rangeMin;
        public Vector3 _rangeMax;
        public int xRevType = 0;                //0：不限制，1：固定为rangeMin，2：限制在rangeMin-rangeMax之间
        public int yRevType = 0;
        public int zRevType = 0;
        public int ryRevType = 0;               //绕Y轴转角，0：不限制，1：固定为ry
        public float ry = 0f;
        public bool isEnable = true;
        public bool isCheckByColliderTrigger = false;
        public bool isStrong = false;

        public void Save(BinaryWriter bw)
        {
            bw.Write(linkType);
            bw.Write(linkNameSW);
            WriteVector3(bw, position);
            WriteVector3(bw, rangeMin);
            WriteVector3(bw, rangeMax);
            WriteVector3(bw, _rangeMin);
            WriteVector3(bw, _rangeMax);
            bw.Write(xRevType);
            bw.Write(yRevType);
            bw.Write(zRevType);
            bw.Write(ryRevType);
            bw.Write(ry);
            bw.Write(isEnable);
            bw.Write(isCheckByColliderTrigger);
            bw.Write(isStrong);
        }

        public void Load(BinaryReader br)
        {
            linkType = br.ReadString();
            linkNameSW = br.ReadString();
            position = ReadVector3(br);
            rangeMin = ReadVector3(br);
            rangeMax = ReadVector3(br);
            _rangeMin = ReadVector3(br);
            _rangeMax = ReadVector3(br);
            xRevType = br.ReadInt32();
            yRevType = br.ReadInt32();
            zRevType = br.ReadInt32();
            ryRevType = br.ReadInt32();
            ry = br.ReadSingle();
            isEnable = br.ReadBoolean();
            isCheckByColliderTrigger = br.ReadBoolean();
            isStrong = br.ReadBoolean();
        }

        /// <summary>Named link types (dissection-tray links); no file names a key, so each is its own name.</summary>
        public static class TYPE { public const string MBOX = nameof(MBOX); public const string MBOXA = nameof(MBOXA); }
        public int sourceProperty = 0;          //which of the owner's properties the link point follows (0 and 2: its position)
    }

    /// <summary>A point of a lab object that takes links from other objects' LinkToPropertys.</summary>
    public class LinkByProperty
    {
        public string linkType = "";
        public string linkNameSW = "";
        public Vector3 position;                //连接点的世界坐标
        public Vector3 rangeMin;                //可以连接的范围（相对连接点）
        public Vector3 rangeMax;
        public int maxLinkCount = 1;            //最多连接数
        public Vector3 eulerAngles;             //连接点的转角
        public bool isEnable = true;

        public void Save(BinaryWriter bw)
        {
            bw.Write(linkType);
            bw.Write(linkNameSW);
            WriteVector3(bw, position);
            WriteVector3(bw, rangeMin);
            WriteVector3(bw, rangeMax);
            bw.Write(maxLinkCount);
            bw.Write(isEnable);
        }

        public void Load(BinaryReader br)
        {
            linkType = br.ReadString();
            linkNameSW = br.ReadString();
            position = ReadVector3(br);
            rangeMin = ReadVector3(br);
            rangeMax = ReadVector3(br);
            maxLinkCount = br.ReadInt32();
            isEnable = br.ReadBoolean();
        }
    }

    /// <summary>Held by the linking object: which object (guid) and which of its points it is linked to.</summary>
    public class LinkedTo
    {
        public string guid = "";                //被连接物体的guid
        public string linkType = "";
        public string linkNameSW = "";          //被连接点的名称
        public LinkToProperty linkToProperty;   //自己的连接点
        public LinkByProperty linkByProperty;   //对方的连接点
        public Vector3 relativePosition;        //相对对方连接点的位置

        public void Save(BinaryWriter bw)
        {
            bw.Write(guid);
            bw.Write(linkType);
            bw.Write(linkNameSW);
            WriteVector3(bw, relativePosition);
        }

        public void Load(BinaryReader br)
        {
            guid = br.ReadString();
            linkType = br.ReadString();
            linkNameSW = br.ReadString();
            relativePosition = ReadVector3(br);
        }

        public static class TYPE { public const string MBOX = LinkToProperty.TYPE.MBOX; public const string MBOXA = LinkToProperty.TYPE.MBOXA; }
    }

    /// <summary>Held by the object linked to: which object (guid) links to which of its points.</summary>
    public class LinkedBy
    {
        public string linkByGuid = "";          //连接过来的物体的guid
        public string linkType = "";
        public string linkNameSW = "";          //自己被连接点的名称
        public string linkByNameSW = "";        //对方连接点的名称
        public Vector3 relativePosition;        //对方连接点相对自己连接点的位置（同LinkedTo）
        public LinkByProperty linkByProperty;
        public LinkToProperty linkToProperty;

        public void Save(BinaryWriter bw)
        {
            bw.Write(linkByGuid);
            bw.Write(linkType);
            bw.Write(linkNameSW);
            bw.Write(linkByNameSW);
        }

        public void Load(BinaryReader br)
        {
            linkByGuid = br.ReadString();
            linkType = br.ReadString();
            linkNameSW = br.ReadString();
            linkByNameSW = br.ReadString();
        }
    }

    /// <summary>A drive: moving its gameObject moves (type 1) or turns (type 2) what it drives.</summary>
    public class TranslateControl
    {
        public int type = 0;
        public GameObject gameObject;
        public Vector3 lineBegin;
        public Vector3 lineEnd;
        public bool isLocal = false;
        public Vector3 max;
        public Vector3 min;
        public Vector3 rotate;
        public Vector3 position;
        public bool isCheckMinMax = false;

        public void Save(BinaryWriter bw)
        {
            bw.Write(type);
            bw.Write(gameObject != null ? gameObject.name : "");
            WriteVector3(bw, lineBegin);
            WriteVector3(bw, lineEnd);
            bw.Write(isLocal);
            WriteVector3(bw, max);
            WriteVector3(bw, min);
            WriteVector3(bw, rotate);
            WriteVector3(bw, position);
            bw.Write(isCheckMinMax);
        }

        public void Load(BinaryReader br)
        {
            type = br.ReadInt32();
            string gameObjectName = br.ReadString();
            gameObject = gameObjectName != "" ? GameObject.Find(gameObjectName) : null;
            lineBegin = ReadVector3(br);
            lineEnd = ReadVector3(br);
            isLocal = br.ReadBoolean();
            max = ReadVector3(br);
            min = ReadVector3(br);
            rotate = ReadVector3(br);
            position = ReadVector3(br);
            isCheckMinMax = br.ReadBoolean();
        }
    }

    static void WriteVector3(BinaryWriter bw, Vector3 v)
    {
        bw.Write(v.x);
        bw.Write(v.y);
        bw.Write(v.z);
    }

    static Vector3 ReadVector3(BinaryReader br)
    {
        return new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
    }
}
