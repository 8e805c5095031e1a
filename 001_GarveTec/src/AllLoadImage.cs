/*
 * Builds a two-level category menu and a grid of picture tiles for one module. On Start it uses
 * Module and SoftName to keep one slice of Btn_Parent's children as first-level buttons and
 * destroys another slice. It then loads picture and note assets from two asset bundles beside the
 * data folder, reads a JSON text file, and instantiates one tile per entry. A click on a
 * first-level button recolors the buttons and expands or collapses its submenu by tweening the
 * buttons below it. The click also shows only the tiles whose name matches the button, or every
 * tile for "All". Check and UniteCoroutineWWW set the static UpContent flag and IconNum count, and
 * Update then resizes the grid; a 0.4 s lockout blocks repeated clicks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

using DG.Tweening;
using Newtonsoft.Json;

public class AllLoadImage : MonoBehaviour
{
    //阅读器（数据、成果）模块
    public static int ModuleSta;

    #region Declare
    //代表的模块
    public int Module;

    /// <summary>
    /// Child 0 becomes the initial "last clicked" button; children from index 1 on hold the
    /// module-specific first-level buttons.
    /// </summary>
    public GameObject Btn_Parent;
    /// <summary>
    /// Replaced in Start, so values set in the Inspector do not survive.
    /// </summary>
    public GameObject[] Level_1_Btn;
    /// <summary>
    /// Applied to the clicked first-level button, while every other one gets Level_1_colSta back.
    /// </summary>
    public ColorBlock Level_1_colDow;

    //第二层按钮
    //没有点击的状态
    public Color Level_2_colNor;
    /// <summary>
    /// Given to the second-level button text passed to Check2.
    /// </summary>
    public Color Level_2_colDow;

    /// <summary>
    /// Check expects child 2 of this object to carry a Scrollbar.
    /// </summary>
    public GameObject scrollView;
    public Transform content;
    /// <summary>
    /// Tile layout relied on below: child 0 is a RawImage whose child 0 is shown for locked tiles,
    /// child 1 holds the title Text at its child 0, and child 2 is renamed after the icon.
    /// </summary>
    public Transform prefab;
    public Transform Btn_Pre;

    private List<string> Level_2_name;

    /// <summary>
    /// Static and shared by every instance; entries for destroyed tiles become null and are pruned
    /// before new tiles are added.
    /// </summary>
    public static List<Transform> AllImageBtn = new List<Transform>();

    //每一个一二层按钮需要管理的按钮数量
    private int[] cntArr;
    /// <summary>
    /// Only y (23) is used, as the vertical space per submenu entry.
    /// </summary>
    private Vector3 childOffset;

    //开启状态
    private float _level_1_Timel = 0.4f;
    /// <summary>
    /// Set false by an accepted click, and set true again by Update once _jTime passes
    /// _level_1_Timel.
    /// </summary>
    private bool _level_1_can_Btn = true;

    private string url;
    /// <summary>
    /// Parent folder of Application.dataPath; bundles and the JSON file are looked up under it.
    /// </summary>
    private string _path;
    private int End;

    /// <summary>
    /// Picks the bundle and config folder names and, together with Module, which button layout
    /// Start keeps.
    /// </summary>
    public static string SoftName = "bly_chu";

    /// <summary>
    /// Raw JSON text; it stays null when the config file is missing.
    /// </summary>
    private string AllMes;

    /// <summary>
    /// Set whenever the visible tile set changes and cleared by Update, which resizes content once
    /// per set.
    /// </summary>
    public static bool UpContent;
    /// <summary>
    /// Visible tile count used for the content height; UniteCoroutineWWW only adds to it, while
    /// Check resets it and recounts.
    /// </summary>
    public static int IconNum;

    public UnityEngine.Object[] ab_pic;
    /// <summary>
    /// Filled from the "_notes" bundle in Start; static, so it can be read without an instance.
    /// </summary>
    public static UnityEngine.Object[] ab_note;
    #endregion
    #region Color
    /// <summary>
    /// Resting colors, captured from the first kept button before any click.
    /// </summary>
    private ColorBlock Level_1_colSta;
    #endregion
    #region Latest
    private GameObject LastBtn_Level_1;
    private float _jTime;
    //按钮初始位置
    public Vector3[] Level_1_Pos;
    /// <summary>
    /// Index into Level_1_Btn, taken as sibling index minus one.
    /// </summary>
    private int firstBtn;
    private int endBtn;
    #endregion
    #region StartFunction
    private void Start()
    {
        // Example: dataPath "C:/App/Game_Data" gives End at the last "/" and _path "C:/App".
        url = Application.dataPath;
        End = Application.dataPath.LastIndexOf("/");
        _path = url.Substring(0, End);

        ModuleSta = Module;

        // Each module has a short layout (five or eight buttons starting at child 1) and a long
        // one (eight or twelve buttons starting at child 6 or 9); Btn_Parent must have enough
        // children for the chosen slice.
        if (Module == 0)
        {
            if (SoftName == "phy_chu")
            {
                Level_1_Btn = new GameObject[5];
                Level_1_Pos = new Vector3[5];
                for (int i = 0; i < Level_1_Btn.Length; i++)
                {
                    // Sibling index i+1 maps to array slot i, which is why Check and the menu
                    // coroutines subtract one from sibling indices.
                    Level_1_Btn[i] = Btn_Parent.transform.GetChild(i + 1).gameObject;
                    Level_1_Btn[i].SetActive(true);
                    //按钮初始位置
                    Level_1_Pos[i] = Level_1_Btn[i].transform.localPosition;
                }

                // Destroy takes effect at the end of the frame, so GetChild indices here still
                // follow the original order. Once the unused slice is gone, kept buttons sit at
                // siblings 1, 2, ... and the minus-one mapping also holds for the offset-6 and
                // offset-9 branches.
                for (int i = 6; i < 18; i++)
                {
                    Destroy(Btn_Parent.transform.GetChild(i).gameObject);
                }
            }
            else
            {
                Level_1_Btn = new GameObject[12];
                Level_1_Pos = new Vector3[12];
                for (int i = 0; i < Level_1_Btn.Length; i++)
                {
                    Level_1_Btn[i] = Btn_Parent.transform.GetChild(i + 6).gameObject;
                    Level_1_Btn[i].SetActive(true);
                    //按钮初始位置
                    Level_1_Pos[i] = Level_1_Btn[i].transform.localPosition;
                }

                for (int i = 1; i < 6; i++)
                {
                    Destroy(Btn_Parent.transform.GetChild(i).gameObject);
                }
            }
        }
        else if (Module == 1)
        {
            if (SoftName == "chem_chu")
            {
                Level_1_Btn = new GameObject[5];
                Level_1_Pos = new Vector3[5];
                for (int i = 0; i < Level_1_Btn.Length; i++)
                {
                    Level_1_Btn[i] = Btn_Parent.transform.GetChild(i + 1).gameObject;
                    Level_1_Btn[i].SetActive(true);
                    //按钮初始位置
                    Level_1_Pos[i] = Level_1_Btn[i].transform.localPosition;
                }

                for (int i = 6; i < 14; i++)
                {
                    Destroy(Btn_Parent.transform.GetChild(i).gameObject);
                }
            }
            else
            {
                Level_1_Btn = new GameObject[8];
                Level_1_Pos = new Vector3[8];
                for (int i = 0; i < Level_1_Btn.Length; i++)
                {
                    Level_1_Btn[i] = Btn_Parent.transform.GetChild(i + 6).gameObject;
                    Level_1_Btn[i].SetActive(true);
                    //按钮初始位置
                    Level_1_Pos[i] = Level_1_Btn[i].transform.localPosition;
                }

                for (int i = 1; i < 6; i++)
                {
                    Destroy(Btn_Parent.transform.GetChild(i).gameObject);
                }
            }
        }
        else
        {
            if (SoftName == "bly_chu")
            {
                Level_1_Btn = new GameObject[8];
                Level_1_Pos = new Vector3[8];
                for (int i = 0; i < Level_1_Btn.Length; i++)
                {
                    Level_1_Btn[i] = Btn_Parent.transform.GetChild(i + 1).gameObject;
                    Level_1_Btn[i].SetActive(true);
                    //按钮初始位置
                    Level_1_Pos[i] = Level_1_Btn[i].transform.localPosition;
                }

                for (int i = 9; i < 21; i++)
                {
                    Destroy(Btn_Parent.transform.GetChild(i).gameObject);
                }
            }
            else
            {
                Level_1_Btn = new GameObject[12];
                Level_1_Pos = new Vector3[12];
                for (int i = 0; i < Level_1_Btn.Length; i++)
                {
                    Level_1_Btn[i] = Btn_Parent.transform.GetChild(i + 9).gameObject;
                    Level_1_Btn[i].SetActive(true);
                    //按钮初始位置
                    Level_1_Pos[i] = Level_1_Btn[i].transform.localPosition;
                }

                for (int i = 1; i < 9; i++)
                {
                    Destroy(Btn_Parent.transform.GetChild(i).gameObject);
                }
            }
        }
        //管理每个按钮要管理的按钮数量
        cntArr = new int[Level_1_Btn.Length];
        // Adds a listener to each child present now, including child 0; the lambda captures that
        // child's transform for Check.
        foreach (Transform item in Btn_Parent.transform)
        {
            item.GetComponent<Button>().onClick.AddListener(() => { Check(item); });
        }

        for (int i = 0; i < cntArr.Length; i++)
        {
            // Each kept first-level button needs a FirstMenu component at this step.
            cntArr[i] = Level_1_Btn[i].GetComponent<FirstMenu>().AllChild.Length;//每个basebtn挂载的脚本上挂载了该basebtn管理的按钮数量
        }
        //因为代码需要，所以规定每层按钮的位置间距都一致
        //章节之前按钮在父物体上的偏移
        childOffset = new Vector3(0f, 23);

        //得到配置文件，读取所有img文件
        AssetBundle ab = AssetBundle.LoadFromFile(_path + "\\" + SoftName + "/" + SoftName + "_pic");

        // Pictures stay in ab_pic for LoadByWWW to match by asset name. A missing bundle file
        // gives a null bundle, which throws on this line.
        ab_pic = ab.LoadAllAssets();
        // Unload(false) releases the bundle but keeps the loaded objects, so ab_pic stays usable.
        ab.Unload(false);

        AssetBundle ab2 = AssetBundle.LoadFromFile(_path + "\\" + SoftName + "/" + SoftName + "_notes");

        ab_note = ab2.LoadAllAssets();
        ab2.Unload(false);

        Level_1_colSta = Level_1_Btn[0].GetComponent<Button>().colors;

        // Runs after ab_pic is filled, because tile creation looks textures up there.
        wwwGetText();
    }
    public void wwwGetText()
    {
        // Example: _path "C:/App" and SoftName "bly_chu" give "C:/App\bly_chu/bly_chu.txt".
        string fileName = _path + "\\" + SoftName + "/" + SoftName + ".txt";

        if (File.Exists(fileName))
        {
            AllMes = File.ReadAllText(fileName);
        }
        else
        {
            print("缺少配置文件:  " + fileName);
        }

        UniteCoroutineWWW();

        //记录上一个按钮
        LastBtn_Level_1 = Btn_Parent.transform.GetChild(0).gameObject;

        // Assets still referenced through ab_pic and ab_note are not affected.
        Resources.UnloadUnusedAssets();
    }
    #endregion

    private void Update()
    {
        // Cleared before resizing, so each request triggers one resize.
        if (UpContent)
        {
            UpContent = false;
            IpComtentT();
        }

        if (!_level_1_can_Btn)
        {
            // At 60 fps, about 25 frames pass before _jTime exceeds 0.4 and clicks are accepted
            // again.
            _jTime += Time.deltaTime;
            if (_jTime > _level_1_Timel)
            {
                _level_1_can_Btn = true;
                _jTime = 0;
            }
        }
    }

    void IpComtentT()
    {
        // Four tiles per row, 110 units per row. Example: 8 tiles gives 2 rows and a height of
        // 220; 9 tiles gives 2*110+110 = 330; 0 tiles gives 0.
        if (IconNum % 4 == 0)
        {
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (IconNum / 4) * 110);
        }
        else
        {
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (IconNum / 4) * 110 + 110);

        }
    }

    public void UniteCoroutineWWW()
    {
        // The JSON must be an array of objects whose keys match GetMes property names.
        GetMes[] _one = JsonConvert.DeserializeObject<GetMes[]>(AllMes);

        scrollView.SetActive(true);

        float _time = Time.realtimeSinceStartup;

        // Removes references to tiles already destroyed before new ones are appended.
        AllImageBtn.RemoveAll(t => t == null);

        foreach (var item in _one)
        {
            // Not reset here, so the count grows across repeated calls.
            IconNum++;

            Transform CloneIcon = Instantiate(prefab, content);
            // Check compares first-level button names with this name, so Description1 must equal a
            // button name for the tile to show under it.
            CloneIcon.name = item.Description1;
            AllImageBtn.Add(CloneIcon);

            CloneIcon.GetChild(1).name = item.Description2;
            ///标题
            CloneIcon.GetChild(1).GetChild(0).GetComponent<Text>().text = item.Name;
            //长度超过则开启滚动
            if (item.Name.Length > 15)
            {
                // Titles over 15 characters get a wider text box (17 per character plus 4) shifted
                // right, plus a Mask and ScrollText. Example: 20 characters gives width 344 and x
                // 86.
                CloneIcon.GetChild(1).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(item.Name.Length * 17 + 4, 40);
                CloneIcon.GetChild(1).GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(item.Name.Length * 4.25f + 1, 0f);
                CloneIcon.GetChild(1).gameObject.AddComponent<Mask>();
                CloneIcon.GetChild(1).gameObject.AddComponent<ScrollText>();
            }
            else
            {
                // Short titles lose the scrolling parts of child 1 instead.
                Destroy(CloneIcon.GetChild(1).GetComponent<ScrollRect>());
                Destroy(CloneIcon.GetChild(1).GetComponent<Image>());
                Destroy(CloneIcon.GetChild(1).GetComponent<CanvasRenderer>());
            }
            CloneIcon.GetChild(2).name = item.Icon;

            RawImage image = CloneIcon.GetChild(0).GetComponent<RawImage>();
            image.gameObject.name = item.Module;
            // Texture is found by asset name equal to Icon; with no match the prefab's texture
            // stays.
            LoadByWWW(item.Icon, image);

            // With SoftModel 1 and Lock "0", the tile stops receiving raycasts and its lock
            // overlay is shown.
            if (MyCanvasModule.SoftModel == 1 && item.Lock == "0")
            {
                CloneIcon.GetComponent<Image>().raycastTarget = false;
                CloneIcon.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
        }

        // The tile count changed, so the next Update resizes content.
        UpContent = true;
    }

    private void LoadByWWW(string path, RawImage image)
    {
        // Linear search; the first asset whose name matches wins.
        foreach (var item in ab_pic)
        {
            if (item.name == path)
            {
                image.texture = (Texture)item;
                return;
            }
        }
    }

    //第二层按钮的
    #region 专题
    public void Check2(Transform _name, Text btn)
    {
        // Resets child colors on every first-level button that has FirstMenu, then marks btn with
        // Level_2_colDow.
        foreach (var item in Level_1_Btn)
        {
            //item.GetComponent<FirstMenu>()重置大按钮
            if (item.GetComponent<FirstMenu>())
            {
                item.GetComponent<FirstMenu>().ChangeChildBtn(Level_2_colNor);
            }
            btn.color = Level_2_colDow;
        }
    }
    #endregion
    #region 设置滚动条值为1
    IEnumerator SetValue(Scrollbar _scrollbar)
    {
        // Waits one frame, so the value is set after the changes made during this click.
        yield return null;

        _scrollbar.value = 1;
    }
    #endregion

    //第一层按钮的
    public void Check(Transform _name)
    {
        // Clicks during the lockout are ignored entirely, with no recoloring or filtering.
        if (!_level_1_can_Btn)
        {
            return;
        }

        StartCoroutine(SetValue(scrollView.transform.GetChild(2).GetComponent<Scrollbar>()));

        _level_1_can_Btn = false;

        transform.GetComponent<MyCanvasModule>().R_L_I.transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.OutFlash);

        #region 上一次点击的按钮
        //更新上一个按钮
        if (LastBtn_Level_1 != _name.gameObject)
        {
            //更新原来的按钮颜色和子物体
            LastBtn_Level_1.GetComponent<Button>().colors = Level_1_colSta;

            //原来的按钮是开着的，则关闭
            if (LastBtn_Level_1.GetComponent<FirstMenu>() && LastBtn_Level_1.GetComponent<FirstMenu>().isOpening)
            {
                //用来比较是从大到小还是从小到大
                firstBtn = LastBtn_Level_1.transform.GetSiblingIndex() - 1;
                // Decides how to close the previously open menu. If it lies below the clicked
                // button, MenuUp returns every later button to rest; otherwise GetUp moves only
                // the buttons up to the clicked one. Example: open menu at 2 and click 5 calls
                // GetUp(2,5), which restores buttons 3 to 5.
                endBtn = _name.gameObject.transform.GetSiblingIndex() - 1;
                if (firstBtn > endBtn)
                {
                    StartCoroutine(MenuUp(LastBtn_Level_1.transform.GetSiblingIndex() - 1));
                }
                else
                {
                    StartCoroutine(GetUp(firstBtn, endBtn));
                }
                LastBtn_Level_1.GetComponent<FirstMenu>().isOpening = false;
            }
            LastBtn_Level_1 = _name.gameObject;
        }
        #endregion

        //更新按钮颜色和子物体
        foreach (var item in Level_1_Btn)
        {
            //不是点击的按钮
            if (item != _name.gameObject)
            {
                item.GetComponent<Button>().colors = Level_1_colSta;
            }
            else
            {
                // Only the clicked button gets the pressed colors; all the others return to the
                // resting ones.
                item.GetComponent<Button>().colors = Level_1_colDow;
            }
            //每次都会执行 为FirstMenu重置按钮颜色和子物体
            if (item.GetComponent<FirstMenu>())
            {
                item.GetComponent<FirstMenu>().ChangeChildBtn(Level_2_colNor);
            }
        }

        if (_name.gameObject.GetComponent<FirstMenu>() != null)
        {
            // StartCoroutine runs MenuUp/MenuDown up to their first yield at once, so their height
            // change happens first and the assignment just below replaces it.
            if (_name.gameObject.GetComponent<FirstMenu>().isOpening)
            {
                StartCoroutine(MenuUp(_name.GetSiblingIndex() - 1));

                Btn_Parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (Btn_Parent.transform.childCount * 22));

            }
            else
            {
                StartCoroutine(MenuDown(_name.GetSiblingIndex() - 1));

                // Example: 6 children and 4 submenu entries give 6*22 + 4*23 = 224.
                Btn_Parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (Btn_Parent.transform.childCount * 22) + _name.gameObject.GetComponent<FirstMenu>().AllChild.Length * 23);
            }
            // Toggled after the coroutine starts, so the coroutine choice above reads the state
            // from before the click.
            _name.GetComponent<FirstMenu>().isOpening = !_name.GetComponent<FirstMenu>().isOpening;
        }
        else
        {
            Btn_Parent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (Btn_Parent.transform.childCount * 22));
        }

        // Recounted from zero, since filtering changes which tiles are visible.
        IconNum = 0;
        //所有按钮
        if (_name.name == "All")
        {
            // The "All" button shows every tile.
            foreach (var item in AllImageBtn)
            {
                IconNum++;
                item.gameObject.SetActive(true);
            }
        }
        else
        {
            //第一层按钮非全部按钮，需要打开或者关闭
            foreach (var item in AllImageBtn)
            {
                // Any other button shows only the tiles whose name equals its own name.
                if (_name.name != item.name)
                {
                    item.gameObject.SetActive(false);
                }
                else
                {
                    item.gameObject.SetActive(true);
                    IconNum++;
                }
            }
        }

        UpContent = true;
    }

    #region Menu下降
    IEnumerator MenuDown(int index)
    {
        // Shows child 1 of the expanding button.
        Level_1_Btn[index].transform.GetChild(1).gameObject.SetActive(true);

        // Grows the height by 23*(cnt+1). Example: 4 entries add 115.
        Btn_Parent.GetComponent<RectTransform>().sizeDelta = new Vector2(Btn_Parent.GetComponent<RectTransform>().sizeDelta.x, Btn_Parent.GetComponent<RectTransform>().rect.height + childOffset.y * (cntArr[index] + 1));

        for (int j = index + 1; j < Level_1_Btn.Length; j++)
        {
            Vector3 pos = Level_1_Pos[j];
            yield return null;
            // Targets are computed from stored rest positions, so repeated expands do not add up.
            // Example: 4 entries move each later button 4 + 92 = 96 down, one button per frame.
            Level_1_Btn[j].transform.DOLocalMove(pos - new Vector3(0f, 4, 0) - (childOffset * cntArr[index]), 0.3f).SetEase(Ease.OutFlash);
        }
    }
    #endregion

    #region Menu上升
    IEnumerator MenuUp(int index)
    {
        Level_1_Btn[index].transform.GetChild(1).gameObject.SetActive(false);

        Btn_Parent.GetComponent<RectTransform>().sizeDelta = new Vector2(Btn_Parent.GetComponent<RectTransform>().sizeDelta.x, Btn_Parent.GetComponent<RectTransform>().rect.height - (childOffset.y * (cntArr[index] + 1)));

        for (int j = index + 1; j < Level_1_Btn.Length; j++)
        {
            Vector3 pos = Level_1_Pos[j];
            yield return null;
            // Returns each later button to its stored rest position, one per frame.
            Level_1_Btn[j].transform.DOLocalMove(pos, 0.3f).SetEase(Ease.OutFlash);
        }
    }
    #endregion
    #region GetUp获得上升值
    IEnumerator GetUp(int begin, int end)
    {
        // Shrinks the height and hides the begin button's child 1, then restores only buttons
        // begin+1 through end; later buttons keep their current position.
        Btn_Parent.GetComponent<RectTransform>().sizeDelta = new Vector2(Btn_Parent.GetComponent<RectTransform>().sizeDelta.x, Btn_Parent.GetComponent<RectTransform>().rect.height - (childOffset.y * (cntArr[begin] + 1)));
        Level_1_Btn[begin].transform.GetChild(1).gameObject.SetActive(false);
        //上升
        for (int j = begin + 1; j <= end; j++)
        {
            Vector3 pos = Level_1_Pos[j];
            yield return null;
            Level_1_Btn[j].transform.DOLocalMove(pos, 0.3f).SetEase(Ease.OutFlash);
        }
    }
    #endregion
}

/// <summary>
/// One entry of the JSON config; every field is a string, so Lock is compared with the text "0".
/// </summary>
[System.Serializable]
public class GetMes
{
    public string Name { get; set; }
    public string Description1 { get; set; }
    public string Description2 { get; set; }
    public string Icon { get; set; }
    public string Module { get; set; }
    public string Lock { get; set; }
}
