/*
 * Runs a Windows launcher home screen in Unity. On Awake it reads the install folder name to pick
 * the chemistry, biology or physics edition texts and AllLoadImage.SoftName, reads Version.txt for
 * layout and SoftModel, and caches this process's top-level window handle. UI handlers then start
 * sibling exe files from the folder above the data folder, switch between two panels with DOTween,
 * and recolour hovered panels and buttons. While a launch is pending, a busy system cursor is
 * shown, and Update restores the system cursors when a two-second countdown ends, when the window
 * loses focus, or when the started process is found running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class MyCanvasModule : MonoBehaviour
{
    /// <summary>
    /// Callback shape for EnumWindows: returning false stops the enumeration, and lParam receives
    /// the value passed to EnumWindows, here the process id.
    /// </summary>
    public delegate bool WNDENUMPROC(IntPtr hwnd, uint lParam);
    /// <summary>
    /// Name, without ".exe", of the program last requested by OnPointDown; Update polls for a
    /// running process of this name while the countdown is active.
    /// </summary>
    private string startProgessName = string.Empty;

    /// <summary>
    /// Static, set in Awake from the first line of Version.txt: 1 when that line is longer than 12
    /// characters, otherwise 0.
    /// </summary>
    public static int SoftModel;
    [DllImport("User32.DLL")]
    public static extern IntPtr LoadCursorFromFile(string fileName);

    [DllImport("User32.DLL")]

    public static extern bool SetSystemCursor(IntPtr hcur, uint id);

    /// <summary>
    /// Called with SPI_SETCURSORS to reload the system cursor set, which undoes any SetSystemCursor
    /// call made by this class.
    /// </summary>
    [DllImport("User32.DLL")]
    public static extern bool SystemParametersInfo(uint uiAction,
                                                   uint uiParam,
                                                   IntPtr pvParam,
                                                   uint fWinIni);

    /// <summary>
    /// Compared with ptrWnd each frame to detect that another window has focus.
    /// </summary>
    [DllImport("User32.DLL")]
    private static extern IntPtr GetForegroundWindow();

    /// <summary>
    /// Id of the normal arrow cursor that SetSystemCursor replaces with the busy or link cursor.
    /// </summary>
    public const uint OCR_NORMAL = 32512;
    public const uint SPI_SETCURSORS = 0x0057;
    public const uint SPIF_SENDWININICHANGE = 0x0002;
    /// <summary>
    /// Folder holding aero_busy.ani and aero_link.cur; Awake overwrites any inspector value with
    /// the Windows cursor folder.
    /// </summary>
    public string Curpath;
    /// <summary>
    /// Seconds left on the busy-cursor countdown; 0 means no launch is pending. OnPointDown sets it
    /// to 2, Update counts it down, and the panel hover handlers change the cursor only while it is
    /// 0.
    /// </summary>
    private float timeForMouseDown = 0.0f;
    public GameObject Plane0;
    public GameObject Plane1;
    public GameObject Btn0;
    public GameObject Btn1;

    public GameObject YelLine;
    public Transform[] MovesPos;
    private ColorBlock _nor;
    public GameObject R_L_I;

    public InputField SeachInput;
    private string _lastSearchText;
    /// <summary>
    /// Panel index last chosen by UI_Plane; UI_BtnExit keeps the highlight on that tab button.
    /// </summary>
    private int nowShowModule;

    public Rect screenPosition;
    /// <summary>
    /// Top-level window of this process as found by GetProcessWnd, or zero when none was found.
    /// </summary>
    private IntPtr ptrWnd;
    public Sprite chuZhong;
    public Sprite zenvanoZhong;
    /// <summary>
    /// File name, without extension, of the updater exe that JCGengXin starts from the install
    /// folder.
    /// </summary>
    private string update_Name = "JDchmchu";
    /// <summary>
    /// 0 selects the full hover recolour in OnPanelEnter and OnPanelExit; any other value recolours
    /// only the title Text.
    /// </summary>
    public int Model;

    /// <summary>
    /// ExitColor marks idle tabs and panel titles, InColor hovered panel titles, and BtnDownColor
    /// hovered tabs.
    /// </summary>
    public Color ExitColor;
    public Color InColor;
    public Color BtnDownColor;

    public GameObject gmePanelTongBu;
    public GameObject gmePanelLiXue;
    public GameObject gmePanelDianXue;
    public GameObject gmePanelGuangXue;
    public GameObject gmePanelQiCaiGui;
    public GameObject gmeRawImageLogo;
    public GameObject gmeTextTitle;
    public GameObject gmeTextSellaVia;
    public GameObject gmeImageLogo;
    public Text TextDebug;

    public Text Textversion;

    /// <summary>
    /// clickNum counts quick clicks from PointClickForHomeServer and lastClickTime holds the
    /// Time.time of the last one; Update acts when clickNum reaches 5.
    /// </summary>
    private int clickNum;
    private float lastClickTime;

    public GameObject openPdf;
    public GameObject openUrl;
    public GameObject IsNew;

    [DllImport("kernel32.dll")]
    public static extern void SetLastError(uint dwErrCode);
    [DllImport("user32.dll", SetLastError = true)]
    public static extern bool EnumWindows(WNDENUMPROC lpEnumFunc, uint lParam);
    [DllImport("user32.dll", SetLastError = true)]
    public static extern IntPtr GetParent(IntPtr hWnd);
    [DllImport("user32.dll")]

    public static extern uint GetWindowThreadProcessId(IntPtr hWnd, ref uint lpdwProcessId);
    /// <summary>
    /// Install folder with a trailing slash, set in Awake; StartProcess and UI_JHS build exe paths
    /// from it, so it is empty if they run before Awake.
    /// </summary>
    string ProPath;
    private void Awake()
    {
        // Tab buttons and their underline start hidden and are shown later in Awake only when
        // Version.txt exists and its first character is not "1".
        Btn0.SetActive(false);
        Btn1.SetActive(false);
        YelLine.SetActive(false);
        // Zero X scale hides panel 1 so panel 0 shows first; UI_Plane later tweens both scales
        // between 0 and 1.
        Plane1.transform.localScale = new Vector3(0, 1, 1);
        R_L_I.transform.localScale = new Vector3(0, 0, 1);
        _nor = Btn0.GetComponent<Button>().colors;

        // Folder that holds the data folder, with a trailing slash. All module exes, the manual
        // and the updater are looked up here, e.g. "D:/Lab/JDChemistry_Zenvano_Data" gives "D:/Lab/".
        ProPath = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/") + 1);

        string dataPath = Application.dataPath;
        int i = dataPath.LastIndexOf("/");
        // Last path segment including its leading slash, e.g. "/JDChemistry_Zenvano_Data". Only this
        // segment decides the edition.
        string str_Sub = dataPath.Substring(i, dataPath.Length - i);

        // The subject comes from this object's name and the grade from the folder segment; when no
        // branch matches, the scene texts and AllLoadImage.SoftName stay as they were.
        if (gameObject.name == "_CanvasHomeModule_Chem")
        {
            if (str_Sub.Length>11&& str_Sub.Contains("JDChemistry_Zenvano")) {

                // GameObject.Find takes a hierarchy path and only finds active objects; the
                // chemistry branches set the title through gmeTextTitle, while the others look up
                // "TextTitle".
                GameObject.Find("PanelTongBu/Image").GetComponent<Image>().sprite = zenvanoZhong;
                GameObject.Find("PanelTongBu/Text").GetComponent<Text>().text = "高中化学3D同步实验";
                gmeTextTitle.GetComponent<Text>().text = "矩道高中化学3D实验室";
                AllLoadImage.SoftName = "chem_zenvano";
                
            }else if (str_Sub.Length > 11 && str_Sub.Contains("JDChemistry_Chu")) {
            GameObject.Find("PanelTongBu/Image").GetComponent<Image>().sprite = chuZhong;
            GameObject.Find("PanelTongBu/Text").GetComponent<Text>().text = "初中化学3D同步实验";
            gmeTextTitle.GetComponent<Text>().text = "矩道初中化学3D实验室";
            AllLoadImage.SoftName = "chem_chu";
        }  
        }
        else if (gameObject.name == "_CanvasHomeModule_Bly")
        {
            if (str_Sub.Length>11&& str_Sub.Contains("JDBiology_Zenvano")) {

                GameObject.Find("PanelTongBu/Image").GetComponent<Image>().sprite = zenvanoZhong;
                GameObject.Find("PanelTongBu/Text").GetComponent<Text>().text = "高中生物3D同步实验";
                GameObject.Find("TextTitle").GetComponent<Text>().text = "矩道高中生物3D实验室";
                GameObject.Find("PanelTongBu/TextSub").GetComponent<Text>().text = "实验适合国内生物各主流版本的教材，包含观察类、操作类、探究类实验30个。3D环境完全模拟真实操作，实验过程和现象逼真；实验数据仿真、精准。";
                AllLoadImage.SoftName = "lordetia";
            }
            else if (str_Sub.Length > 11 && str_Sub.Contains("JDBiology_Chu"))
            {
                GameObject.Find("PanelTongBu/Image").GetComponent<Image>().sprite = chuZhong;
                GameObject.Find("PanelTongBu/Text").GetComponent<Text>().text = "初中生物3D同步实验";
                GameObject.Find("TextTitle").GetComponent<Text>().text = "矩道初中生物3D实验室";
                GameObject.Find("PanelTongBu/TextSub").GetComponent<Text>().text = "实验适合国内生物各主流版本的教材，包含观察类、操作类、探究类实验60个。3D环境完全模拟真实操作，实验过程和现象逼真；实验数据仿真、精准。";
                AllLoadImage.SoftName = "bly_chu";
            }
        }
        else if (gameObject.name == "_CanvasHomeModule_Phy")
        {
            if (str_Sub.Length > 11 && str_Sub.Contains("JDPhysical_Zenvano"))
            {
                GameObject.Find("PanelTongBu/Image").GetComponent<Image>().sprite = zenvanoZhong;
                GameObject.Find("PanelTongBu/Text").GetComponent<Text>().text = "高中物理3D同步实验";
                GameObject.Find("TextTitle").GetComponent<Text>().text = "矩道高中物理3D实验室";
                AllLoadImage.SoftName = "phy_zenvano";
            }
            else if (str_Sub.Length > 11 && str_Sub.Contains("JDPhysical_Chu"))
            {
                GameObject.Find("PanelTongBu/Image").GetComponent<Image>().sprite = chuZhong;
                GameObject.Find("PanelTongBu/Text").GetComponent<Text>().text = "初中物理3D同步实验";
                GameObject.Find("TextTitle").GetComponent<Text>().text = "矩道初中物理3D实验室";
                AllLoadImage.SoftName = "phy_chu";
            }
        }

        Curpath = "C:/Windows/Cursors";
        // Requests up to 120 frames per second for the home screen.
        Application.targetFrameRate = 120;
        gmeImageLogo.SetActive(false);

        string curpath = Application.dataPath;
        // Shows the data path until Version.txt supplies a version string; without that file the
        // text is hidden.
        Textversion.text = curpath;

        if (System.IO.File.Exists(curpath + "/Version.txt"))
        {
            var zhizhi = System.IO.File.ReadAllLines(curpath + "/Version.txt");
            // The first character of line one is a flag: "1" leaves AllLoadImage disabled and the
            // tab buttons hidden, while any other character enables both.
            string firstTag = zhizhi[0].Substring(0, 1);
            print(firstTag + "  " + zhizhi[0]);

            if (firstTag == "1")
            {

            }
            else
            {
                GetComponent<AllLoadImage>().enabled = true;
                Btn0.SetActive(true);
                Btn1.SetActive(true);
                YelLine.SetActive(true);
            }
            if (zhizhi[0].Length>12)
            {
                SoftModel = 1;
            }
            else
            {
                SoftModel = 0;
            }
            // The rest of line one after the flag character is displayed, e.g. "2v1.0.3" shows
            // "v1.0.3".
            Textversion.text = zhizhi[0].Substring(1, zhizhi[0].Length - 1);
            print(Textversion.text);
            // With three or more lines, lines two and three are parsed as Y offsets, e.g. "-40"
            // places gmeTextSellaVia at (0, -40).
            if (zhizhi.Length>2)
            {
                gmeTextSellaVia.GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(0, float.Parse(zhizhi[1]));
                Textversion.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, float.Parse(zhizhi[2]));
            }

        }
        else
        {
            Textversion.gameObject.SetActive(false);
        }

        // Looked up once here; Update compares it against the foreground window every frame.
        ptrWnd = GetProcessWnd();
    }

    private void Update()
    {
        // Forces a 1600x900 window whenever fullscreen is entered.
        if (Screen.fullScreen)
        {
            Screen.SetResolution(1600, 900, false);
        }

        // When another window has focus, the system cursors are reloaded and the countdown is
        // cancelled, so a busy cursor set by this program does not stay over other programs.
        if (ptrWnd != GetForegroundWindow())
        {
            SystemParametersInfo(SPI_SETCURSORS, 0, IntPtr.Zero, SPIF_SENDWININICHANGE);
            timeForMouseDown = 0.0f;
        }

        // Counts down the 2 seconds set by OnPointDown, e.g. about 120 frames at 60 frames per
        // second, then restores the cursors once on reaching zero.
        if (timeForMouseDown > 0.0f)
        {
            timeForMouseDown -= Time.deltaTime;
            if (timeForMouseDown < 0.0f)
            {
                timeForMouseDown = 0.0f;
                SystemParametersInfo(SPI_SETCURSORS, 0, IntPtr.Zero, SPIF_SENDWININICHANGE);
            }

            // The cursors are also reset as soon as the started program shows up by name; the
            // countdown keeps running, so this repeats each frame until it reaches zero.
            if (Process.GetProcessesByName(startProgessName).Length > 0)
            {
                SystemParametersInfo(SPI_SETCURSORS, 0, IntPtr.Zero, SPIF_SENDWININICHANGE);
            }
        }

        // Five quick clicks counted by PointClickForHomeServer delete this settings file from the
        // roaming application data folder and reset the count; File.Delete does not throw when the
        // file is absent.
        if (clickNum >= 5)
        {
            clickNum = 0;
            string dicFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            File.Delete(dicFolder + @"\SellaVia3DLab_IP_Port.txt");
        }

        // _lastSearchText holds the last seen search text. On the first frame it is
        // null, so Find runs once and shows all icons.
        if (_lastSearchText != SeachInput.text)
        {
            _lastSearchText = SeachInput.text;
            Find(); 
        }
    }

    /// <summary>
    /// Shows only icon buttons whose label, the Text at child 1 then child 0, contains the search
    /// text as a case-sensitive substring, and counts the visible ones in AllLoadImage.IconNum
    /// before raising AllLoadImage.UpContent.
    /// </summary>
    private void Find()
    {
        AllLoadImage.IconNum = 0;

        // An empty search shows every button, so IconNum ends equal to the number of buttons.
        if (SeachInput.text != string.Empty)
        {
            foreach (var i in AllLoadImage.AllImageBtn)
            {
                if (i.GetChild(1).GetChild(0).GetComponent<Text>().text.IndexOf(SeachInput.text) == -1)
                {
                    i.gameObject.SetActive(false);
                }
                else
                {
                    i.gameObject.SetActive(true);
                    AllLoadImage.IconNum++;
                }
            }
        }
        else
        {
            foreach (var i in AllLoadImage.AllImageBtn)
            {
                i.gameObject.SetActive(true);
                AllLoadImage.IconNum++;
            }
        }

        AllLoadImage.UpContent = true;
    }

    /// <summary>
    /// A repeat request for the same program during the countdown is ignored, while a different
    /// program name starts a new launch and restarts the 2-second countdown.
    /// </summary>
    public void OnPointDown(string ProgessName)
    {
        
        if (timeForMouseDown != 0 && startProgessName == ProgessName)
        {
            return;
        }

        timeForMouseDown = 2.0f;
        // Swaps the normal arrow for the animated busy cursor until Update reloads the system
        // cursors.
        IntPtr _ptrHandle = LoadCursorFromFile(Curpath + "/aero_busy.ani");
        SetSystemCursor(_ptrHandle, OCR_NORMAL);

        startProgessName = ProgessName;

        // Same install folder as ProPath, computed again from the data path.
        string proFilePath = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/") + 1);
        // When the requested exe is missing and the name ends in "Chu", the "Zenvano" build is tried
        // instead, e.g. "JDBiologySync_Chu" becomes "JDBiologySync_Zenvano". If neither exists nothing
        // starts, but the busy cursor stays until the countdown ends.
        if (!File.Exists(proFilePath + ProgessName + ".exe"))
        {
            if (ProgessName.EndsWith("Chu"))
            {
                ProgessName = ProgessName.Substring(0, ProgessName.LastIndexOf("Chu")) + "Zenvano";
            }

            if (File.Exists(proFilePath + ProgessName + ".exe"))
            {
                Process.Start(proFilePath + ProgessName + ".exe");
                // The fallback name replaces the requested one so Update polls for the process
                // that was actually started.
                startProgessName = ProgessName;
            }

            // Logs the path last tried, whether or not anything was started.
            print(proFilePath + ProgessName + ".exe");
            return;
        }

        Process.Start(proFilePath + ProgessName + ".exe");
    }

    /// <summary>
    /// Hover handler for a launch panel: the link cursor is set only when no launch is pending, so
    /// a busy cursor is not replaced.
    /// </summary>
    public void OnPanelEnter(Transform parent)
    {
        if (timeForMouseDown == 0)
        {
            IntPtr _ptrHandle = LoadCursorFromFile(Curpath + "/aero_link.cur");
            SetSystemCursor(_ptrHandle, OCR_NORMAL);
        }

        if (Model == 0)
        {
            parent.gameObject.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f);
            parent.Find("Image").gameObject.GetComponent<Image>().color = new Color(1, 1, 1);
            parent.Find("Text").gameObject.GetComponent<Text>().color = new Color(1, 1, 1);
            parent.Find("TextSub").gameObject.GetComponent<Text>().color = new Color(1, 1, 1);

        }

        // Applied last, so InColor always wins over the white set above for the title Text.
        parent.Find("Text").gameObject.GetComponent<Text>().color = InColor;
    }




    /// <summary>
    /// Reloading the system cursors removes the link cursor set by OnPanelEnter; with Model 0 the
    /// background goes to alpha 0 and the other parts dim to grey.
    /// </summary>
    public void OnPanelExit(Transform panel)
    {
        if (timeForMouseDown == 0)
        {
            SystemParametersInfo(SPI_SETCURSORS, 0, IntPtr.Zero, SPIF_SENDWININICHANGE);
        }

        if (Model == 0)
        {

            panel.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 0);
            panel.Find("Image").gameObject.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f);
            panel.Find("Text").gameObject.GetComponent<Text>().color = new Color(0.6156863f, 0.6156863f, 0.6156863f);
            panel.Find("TextSub").gameObject.GetComponent<Text>().color = new Color(0.79607844f, 0.79607844f, 0.79607844f);
        }


        // As on enter, the title colour set here overrides the grey set above.
        panel.Find("Text").gameObject.GetComponent<Text>().color = ExitColor;
    }
    

    
    public void OnButtonEnter(GameObject obj)
    {
        if (obj == openPdf)
        {
        }
        else if (obj == openUrl)
        {
        }
        else if (obj == IsNew)
        {
        }
    }

    public void OnButtonExit()
    {
    }

    /// <summary>
    /// Num selects panel 0 or 1: the underline moves to MovesPos[Num] and both panels tween their X
    /// scale over 0.2 s, and the other tab is reset to ExitColor while the chosen tab keeps its
    /// hover colour.
    /// </summary>
    public void UI_Plane(int Num)
    {
        nowShowModule = Num;
        YelLine.transform.DOMoveX(MovesPos[Num].transform.position.x, 0.2f);
        if (Num == 0)
        {
            Plane0.transform.DOScaleX(1, 0.2f);
            Plane1.transform.DOScaleX(0, 0.2f);
            Text text = Btn1.transform.GetChild(0).GetComponent<Text>();


            Btn1.transform.GetChild(1).GetComponent<Image>().color = ExitColor;
            text.color = ExitColor;
        }
        else if (Num == 1)
        {
            Plane0.transform.DOScaleX(0, 0.2f);
            Plane1.transform.DOScaleX(1, 0.2f);
            Text text = Btn0.transform.GetChild(0).GetComponent<Text>();


            Btn0.transform.GetChild(1).GetComponent<Image>().color = ExitColor;
            text.color = ExitColor;
        }
    }
    /// <summary>
    /// Tab hover: the label at child 0 and the image at child 1 of the matching button take
    /// BtnDownColor; values other than 0 and 1 change nothing.
    /// </summary>
    public void UI_BtnEnter(int _num)
    {

        if (_num == 0)
        {
            Text text = Btn0.transform.GetChild(0).GetComponent<Text>();

            
            Btn0.transform.GetChild(1).GetComponent<Image>().color = BtnDownColor;
            text.color = BtnDownColor;
            return;
        }
        if (_num == 1)
        {
            Text text = Btn1.transform.GetChild(0).GetComponent<Text>();


            Btn1.transform.GetChild(1).GetComponent<Image>().color = BtnDownColor;
            text.color = BtnDownColor;
        }


    }
    /// <summary>
    /// Leaving a tab restores ExitColor unless that tab's panel is the one shown, so the selected
    /// tab stays highlighted.
    /// </summary>
    public void UI_BtnExit(int _num)
    {
        if (_num == 0)
        {
            if (nowShowModule == _num)
            {
                return;
            }
            Text text = Btn0.transform.GetChild(0).GetComponent<Text>();


            Btn0.transform.GetChild(1).GetComponent<Image>().color = ExitColor;
            text.color = ExitColor;
            return;
        }
        if (_num == 1)
        {
            if (nowShowModule == _num)
            {
                return;
            }
            Text text = Btn1.transform.GetChild(0).GetComponent<Text>();


            Btn1.transform.GetChild(1).GetComponent<Image>().color = ExitColor;
            text.color = ExitColor;
        }
    }

    /// <summary>
    /// Opens the manual named after the product plus "用户手册" with a ".pdf" extension in the install
    /// folder; only the folder's existence is checked before Process.Start.
    /// </summary>
    public void OpenPdf() {
        string names = Application.productName + "用户手册";
        string proFilePath = Application.dataPath;
        int i = proFilePath.LastIndexOf("/");
        string downPath = proFilePath.Substring(0, i + 1);
        if (!Directory.Exists(downPath))
        {
            return;
        }
        Process.Start(downPath + names + ".pdf");
    }

    public void OpenUrl() {
        Application.OpenURL("http://www.vendor.example/content.aspx#003");
    }

    /// <summary>
    /// Starts the updater exe from the install folder with the single argument "hint".
    /// </summary>
    public void JCGengXin()
    {
        string proFilePath = Application.dataPath;
        int i = proFilePath.LastIndexOf("/");
        string downPath = proFilePath.Substring(0, i + 1);
        if (!Directory.Exists(downPath))
        {
            print("检查是否可以更新    " + downPath + update_Name + ".exe");
            return;
        }


        Process process = new Process();
        process.StartInfo.FileName = downPath + update_Name + ".exe";
        process.StartInfo.Arguments = "hint";
        process.Start();
    }

    /// <summary>
    /// Reloads the system cursors so a busy or link cursor set by this program does not outlive it.
    /// </summary>
    private void OnApplicationQuit()
    {
        SystemParametersInfo(SPI_SETCURSORS, 0, IntPtr.Zero, SPIF_SENDWININICHANGE);
    }

    /// <summary>
    /// Enumerates top-level windows (those with no parent) and keeps the first one owned by this
    /// process id, passed through lParam. The callback returns false on a match, so EnumWindows
    /// returns false; SetLastError(0) lets the final check tell that stop apart from a failure, and
    /// when nothing matches EnumWindows returns true and the result is zero.
    /// </summary>
    public static IntPtr GetProcessWnd()
    {
        IntPtr ptrWnd = IntPtr.Zero;
        uint pid = (uint)Process.GetCurrentProcess().Id;

        // The lambda writes the match into the captured local ptrWnd.
        bool bResult = EnumWindows(new WNDENUMPROC((hwnd, lParam) => {
            uint id = 0;

            if (GetParent(hwnd) == IntPtr.Zero)
            {
                GetWindowThreadProcessId(hwnd, ref id);
                if (id == lParam)    // 找到进程对应的主窗口句柄
                {
                    ptrWnd = hwnd;   // 把句柄缓存起来
                    SetLastError(0);    // 设置无错误
                    return false;   // 返回  false 以终止枚举窗口
                }
            }
            return true;

        }), pid);

        return (!bResult && Marshal.GetLastWin32Error() == 0) ? ptrWnd : IntPtr.Zero;
    }

    /// <summary>
    /// Clicks less than 0.6 s apart raise clickNum, while a slower click restarts the count at 1;
    /// e.g. clicks at 1.0, 1.4, 1.9, 2.3 and 2.8 s reach 5, which Update then acts on.
    /// </summary>
    public void PointClickForHomeServer()
    {
        if (lastClickTime == 0)
        {
            ++clickNum;
            lastClickTime = Time.time;
            return;
        }

        if (Time.time - lastClickTime < 0.6f)
        {
            ++clickNum;
            lastClickTime = Time.time;
            return;
        }
        else
        {
            lastClickTime = Time.time;
            clickNum = 1;
        }
    }

    /// <summary>
    /// Shared by StartProcess and UI_JHS; FileName carries over between calls, so a StartProcess
    /// call whose id and SoftName match no branch reuses the last program set.
    /// </summary>
    private ProcessStartInfo _processStartInfo= new ProcessStartInfo();
    /// <summary>
    /// Picks the exe from the numeric id in i and the edition in AllLoadImage.SoftName: 1 is the
    /// grade-specific sync build, and 2 to 5 are the per-subject explore or library tools;
    /// int.Parse throws when i is not a whole number.
    /// </summary>
    public void StartProcess(string i,string labname)
    {
        int id = int.Parse(i);

        if (id == 1)
        {
            if (AllLoadImage.SoftName == "phy_zenvano")
            {
                _processStartInfo.FileName = ProPath + "JDPhysicalSync_Zenvano.exe";
            }

            if (AllLoadImage.SoftName == "phy_chu")
            {
                _processStartInfo.FileName = ProPath + "JDPhysicalSync_Chu.exe";
            }
            if (AllLoadImage.SoftName == "chem_chu")
            {
                _processStartInfo.FileName = ProPath + "JDChemistrySync_Chu.exe";
            }

            if (AllLoadImage.SoftName == "chem_zenvano")
            {
                _processStartInfo.FileName = ProPath + "JDChemistrySync_Zenvano.exe";
            }
            if (AllLoadImage.SoftName == "bly_chu")
            {
                _processStartInfo.FileName = ProPath + "JDBiologySync_Chu.exe";
            }

            if (AllLoadImage.SoftName == "lordetia")
            {
                _processStartInfo.FileName = ProPath + "JDBiologySync_Zenvano.exe";
            }
        }
        else if (id == 2)
        {
            if (AllLoadImage.SoftName == "phy_zenvano" || AllLoadImage.SoftName == "phy_chu")
            {
                _processStartInfo.FileName = ProPath + "JDPhysicalExplore_Dynam.exe";
            }
            else if (AllLoadImage.SoftName == "chem_chu" || AllLoadImage.SoftName == "chem_zenvano")
            {
                _processStartInfo.FileName = ProPath + "JDChemistryExplore.exe";
            }
            else if (AllLoadImage.SoftName == "bly_chu" || AllLoadImage.SoftName == "lordetia")
            {
                _processStartInfo.FileName = ProPath + "JDBiologyExplore_Micro.exe";
            }
        } else if (id == 3)
        {
            if (AllLoadImage.SoftName == "phy_zenvano" || AllLoadImage.SoftName == "phy_chu")
            {
                _processStartInfo.FileName = ProPath + "JDPhysicalExplore_Elect.exe";
            }
            else if (AllLoadImage.SoftName == "chem_chu" || AllLoadImage.SoftName == "chem_zenvano")
            {
                _processStartInfo.FileName = ProPath + "JDChemistryLibrary.exe";
            }
        }
        else if (id == 4)
        {
            if (AllLoadImage.SoftName == "phy_zenvano" || AllLoadImage.SoftName == "phy_chu")
            {
                _processStartInfo.FileName = ProPath + "JDPhysicalExplore_Optic.exe";
            }
            else if (AllLoadImage.SoftName == "chem_chu" || AllLoadImage.SoftName == "chem_zenvano")
            {
                _processStartInfo.FileName = ProPath + "JDChemistryRule.exe";
            }
            else if (AllLoadImage.SoftName == "bly_chu" || AllLoadImage.SoftName == "lordetia")
            {
                _processStartInfo.FileName = ProPath + "JDBiologyLibrary.exe";
            }
           
        }
        else if (id == 5)
        {
            if (AllLoadImage.SoftName == "phy_zenvano" || AllLoadImage.SoftName == "phy_chu")
            {
                _processStartInfo.FileName = ProPath + "JDPhysicalLibrary.exe";
            }
        }

        // Removes every space from the lab name before passing it as the argument, e.g. " Acid
        // Base " becomes "AcidBase"; other whitespace inside the name is kept.
        labname = labname.Trim();
        string[] lg = labname.Split(new char[] { ' ' }
            , System.StringSplitOptions.RemoveEmptyEntries);
        labname = string.Join(string.Empty, lg);

        // A missing exe only logs the path and name, and Arguments is set only when a start
        // follows.
        if (!File.Exists(_processStartInfo.FileName))
        {
            print("缺少 " + _processStartInfo.FileName + " 参数:" + labname);
            return;
        }
        _processStartInfo.Arguments = labname;
        Process.Start(_processStartInfo);
    }

    /// <summary>
    /// Starts the biology library exe from the install folder with the argument "3".
    /// </summary>
    public void UI_JHS()
    {
        _processStartInfo.FileName = ProPath + "JDBiologyLibrary.exe";
        _processStartInfo.Arguments = "3";
        Process.Start(_processStartInfo);
    }

}
