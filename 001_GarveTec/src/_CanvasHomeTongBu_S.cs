/*
 * Drives a home screen that lists experiments for a chosen category, filters them with a search
 * box, shows note sections for the selected experiment and loads that experiment's scene behind a
 * progress bar. Start initialises Chm_Chu_Labs, picks a default scene, rebuilds the list, restores
 * the category held in Chm_Chu_Labs.currentNode and renders the notes. The static
 * Chm_Chu_Labs.currentScene and currentNode link the category buttons, the list, the arrow
 * navigation and the notes pane. Each category "Down" handler writes currentNode before rebuilding
 * the list, and the arrows move currentScene among entries in that category. Update polls the
 * search field every frame and re-filters the list whenever its text changes. RefreshNotes cuts
 * tagged sections from a per-scene text resource, and ReplceSYMD and ReplceStr place prefab
 * symbols over chosen words in the displayed note.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class _CanvasHomeTongBu_S : MonoBehaviour
{


    private GameObject tmpText;
    /// <summary>
    /// Selected note section, compared with the Chm_Chu_Labs note-type constants in RefreshNotes
    /// and in every note-button Exit handler; the note "Down" handlers set it, and its inspector
    /// value decides what Start's first RefreshNotes shows.
    /// </summary>
    public string strCurrentNoteType;
    /// <summary>
    /// Panel holding the experiment list: hidden in Awake and at the end of Start, shown by every
    /// category Down handler, hidden by OnCanvasPointDown; Update scrolls it only while it is
    /// active.
    /// </summary>
    public GameObject gmePanelItems;
    /// <summary>
    /// Scrollbar, content and viewport whose heights give the mouse-wheel step in Update; the
    /// content is also the parent of every list row RefreshLabs builds.
    /// </summary>
    public GameObject gmeScrollbarVertical;
    public GameObject gmeContentItems;
    public GameObject gmeViewPort;
    /// <summary>
    /// Text that receives the selected note section; overlay symbols are parented to it, and its
    /// preferred height sizes gmeContentNote.
    /// </summary>
    public GameObject gmeTextNote;
    public GameObject gmeContentNote;
    public GameObject gmeBigLabName;
    public GameObject gmeArrowLeft;
    public GameObject gmeArrowRight;
    public GameObject gmeRawImageLab;
    public GameObject gmeButtonRun;
    /// <summary>
    /// The "all" category button: its handler clears currentNode, and an empty node matches every
    /// entry in RefreshLabs.
    /// </summary>
    public GameObject gmeButtonQuanBu;

    /// <summary>
    /// Category buttons; each Down handler stores its own Chm_Chu_Labs node constant into
    /// currentNode.
    /// </summary>
    public GameObject gmeButtonLiXue;
    public GameObject gmeButtonNengLiang;
    public GameObject gmeButtonGuangXue;
    public GameObject gmeButtonDianXue;
    public GameObject gmeButtonShengXianXiang;

    /// <summary>
    /// Category buttons paired with the nodes youJiHuaXueJiChu, huaXueYuJiShu and shengHuo in that
    /// order, through OnYouJiHuaXueJiChu, OnHuaXueYuJiShuDown and OnHuaXueYuShengHuoDown.
    /// </summary>
    public GameObject gmeButtonShengXianXiang1;
    public GameObject gmeButtonShengXianXiang2;
    public GameObject gmeButtonShengXianXiang3;


    /// <summary>
    /// Note-section buttons, one per section string below; each Down handler sets
    /// strCurrentNoteType and redraws the notes.
    /// </summary>
    public GameObject gmeButtonJianJie;
    public GameObject gmeButtonMuDi;
    public GameObject gmeButtonQiCai;
    public GameObject gmeButtonBuZhou;
    public GameObject gmeButtonJieLun;
    public GameObject gmeButtonYuanLi;

    /// <summary>
    /// Scrollbar of the notes pane, reset to 1 by every note-section button so a newly chosen
    /// section opens at the same end.
    /// </summary>
    public Scrollbar Scv;

    public GameObject gmePanelItemsTitleText;


    float width;
    /// <summary>
    /// 窗口高度
    /// </summary>
    float height;

    /// <summary>
    /// 窗口宽度
    /// </summary>
    float oldWidth;
    /// <summary>
    /// 窗口高度
    /// </summary>
    float oldHeight;

    /// <summary>
    /// Number of rows RefreshLabs has placed so far; it gives each row's vertical slot and the
    /// content height.
    /// </summary>
    int iRowCount;

    /// <summary>
    /// Holds the Lab3D.isFreeze value from before Start forced it to true.
    /// </summary>
    bool isFreeze;

    /// <summary>
    /// Section texts cut by RefreshNotes; each starts with its own title tag, and a missing section
    /// leaves only that tag.
    /// </summary>
    string strJianJie;
    string strMuDi;
    string strQiCai;
    string strBuZhou;
    string strJieLun;
    string strYuanLi;

    public GameObject gmeTextTitle;
    public GameObject gmeTextSellaVia;
    public InputField gmeSearchInputField;
    /// <summary>
    /// Last search text Update applied; it starts null, so on the first frame it differs even from
    /// an empty field and the list is filtered once.
    /// </summary>
    string searchContent;
    string input;


    public GameObject gmeTextCQ;
    public RectTransform closeButton;

    public GameObject gmeImageLogoZenvoBex;

    public GameObject gmeImageLogoSellaVia;

    public GameObject gmeBiaoDian;


    /// <summary>
    /// Overlay symbol objects created by ReplceStr and ReplceSYMD, kept so RefreshNotes can destroy
    /// them before a new note is drawn.
    /// </summary>
    private List<GameObject> fuHaos_SYYL = new List<GameObject>();
    private List<GameObject> fuHaos_SYMD = new List<GameObject>();

    public Slider slidrValue;
    public Text textValue;//加载进度

    /// <summary>
    /// Set as soon as a Run press passes the empty-scene check; any later press returns at once.
    /// </summary>
    bool isClickRunButton;

    /// <summary>
    /// toProgress is the target percentage and displayProgress the animated one, both on a 0–100
    /// scale, used by StartLoading and ShowPercent.
    /// </summary>
    float toProgress;
    float displayProgress;




    void Awake()
    {
        // Hides the list before Start runs, so the category handlers Start calls are what decide
        // its state.
        gmePanelItems.SetActive(false);
    }


    // Use this for initialization
    void Start()
    {
        // Initial header state: progress slider hidden until Run is pressed, one logo and caption
        // shown and the other hidden, fixed title text and position, separator hidden.
        slidrValue.gameObject.SetActive(false);

        gmeImageLogoSellaVia.SetActive(true);
        gmeTextSellaVia.SetActive(true);
        gmeImageLogoZenvoBex.SetActive(false);

        gmeTextTitle.GetComponent<Text>().text = "量子蓝验室";
        gmeTextTitle.GetComponent<RectTransform>().anchoredPosition = new Vector3(32, -1, 0);

        gmeBiaoDian.SetActive(false);
        gmeTextCQ.GetComponent<Text>().text = "量子";

        // Stores the current freeze flag before forcing it on while this screen is active.
        isFreeze = Lab3D.isFreeze;
        Lab3D.isFreeze = true;

        width = gameObject.GetComponent<RectTransform>().rect.width;
        height = gameObject.GetComponent<RectTransform>().rect.height;
        oldWidth = 0;
        oldHeight = 0;


        // Must run before any Chm_Chu_Labs array is read below, in RefreshLabs or in Update.
        Chm_Chu_Labs.init();

        // Falls back to a fixed scene id so RefreshNotes and the Run button always have a scene to
        // work with.
        if (Chm_Chu_Labs.currentScene == string.Empty)
        {
            Chm_Chu_Labs.currentScene = "JingZiWuZhu";
        }

        // Builds the list for the current node; the matching Down handler below rebuilds it again
        // after setting the node.
        RefreshLabs();


        // Restores the highlight for the stored category: Enter turns its label white and Down
        // writes the node constant, resets the other buttons and colours this one orange. A node
        // matching none of these literals leaves no button highlighted and keeps the list from the
        // earlier RefreshLabs.
        if (Chm_Chu_Labs.currentNode == string.Empty)
        {
            OnQuanBuEnter();
            OnQuanBuDown();
        }
        else if (Chm_Chu_Labs.currentNode == "定义是粒子性和波动性的统一")
        {
            OnLiXueEnter();
            OnLiXueDown();
        }
        else if (Chm_Chu_Labs.currentNode == "能量等于h乘以频率")
        {
            OnNengLiangEnter();
            OnNengLiangDown();
        }
        else if (Chm_Chu_Labs.currentNode == "宏观是正比 微观是反比")
        {
            OnGuangXueEnter();
            OnGuangXueDown();
        }
        else if (Chm_Chu_Labs.currentNode == "不确定性原理")
        {
            OnDianXueEnter();
            OnDianXueDown();
        }
        else if (Chm_Chu_Labs.currentNode == "激励辐射产生原理")
        {
            OnShengXianXiangEnter();
            OnShengXianXiangDown();
        }

        // Each Down handler above shows the list, so it is hidden again and the screen opens with
        // the list closed.
        gmePanelItems.SetActive(false);

        // Draws notes for the default or stored scene; if strCurrentNoteType matches no section,
        // the note text is left as it is but the content is still resized.
        RefreshNotes();
    }

    // Update is called once per frame
    void Update()
    {
        if (gmePanelItems.activeSelf)
        {

            // One wheel tick moves the bar by 20 units of content that overflows the viewport.
            // With content 420 and viewport 200 high, the step is 20 / 220 ≈ 0.091, and the result
            // is clamped to 0..1.
            float axis = Input.GetAxis("Mouse ScrollWheel");
            if (axis > 0)
            {
                gmeScrollbarVertical.GetComponent<Scrollbar>().value = gmeScrollbarVertical.GetComponent<Scrollbar>().value + 20 / (gmeContentItems.GetComponent<RectTransform>().rect.height - gmeViewPort.GetComponent<RectTransform>().rect.height);

                if (gmeScrollbarVertical.GetComponent<Scrollbar>().value > 1)
                {
                    gmeScrollbarVertical.GetComponent<Scrollbar>().value = 1;
                }
            }
            else if (axis < 0)
            {
                gmeScrollbarVertical.GetComponent<Scrollbar>().value = gmeScrollbarVertical.GetComponent<Scrollbar>().value - 20 / (gmeContentItems.GetComponent<RectTransform>().rect.height - gmeViewPort.GetComponent<RectTransform>().rect.height);

                if (gmeScrollbarVertical.GetComponent<Scrollbar>().value < 0)
                {
                    gmeScrollbarVertical.GetComponent<Scrollbar>().value = 0;
                }
            }
        }


        // Every frame, each entry whose scene id is the current scene sets the Run button's
        // sprite, its alpha (full or 127/255) and whether it is enabled from the demo flag. If
        // several entries share the scene the last one wins, and with none the button keeps its
        // state.
        for (int i = 0; i < Chm_Chu_Labs.labCount; i++)
        {
            if (Chm_Chu_Labs.strUnityNO[i] != Chm_Chu_Labs.currentScene)
            {
                continue;
            }

            if (Chm_Chu_Labs.isDemo[i])
            {
                var image = gmeButtonRun.GetComponent<Image>();
                var spriteEnabled = Resources.Load("20180628_img_home_button_run_default", typeof(Sprite)) as Sprite;

                image.sprite = spriteEnabled;
                image.color = new Color(1, 1, 1, 1);

                gmeButtonRun.GetComponent<Button>().enabled = true;
            }
            else
            {
                var image = gmeButtonRun.GetComponent<Image>();
                var spriteDisabled = Resources.Load("20180628_img_home_button_run", typeof(Sprite)) as Sprite;

                image.sprite = spriteDisabled;
                image.color = new Color32(255, 255, 255, 127);

                gmeButtonRun.GetComponent<Button>().enabled = false;
            }
        }


        // Polling replaces a change event: any difference from searchContent, including the field
        // being cleared by a category handler, triggers a re-filter on this frame.
        input = gmeSearchInputField.text;


        if (searchContent != input)
        {

            // Rebuilds the full list for the current node, then drops rows whose text does not
            // contain the query; an empty query keeps every row because Contains("") is true.
            RefreshLabs();


            for (int i = 0; i < gmeContentItems.transform.childCount; i++)
            {
                GameObject labItem = gmeContentItems.transform.GetChild(i).gameObject;

                if (!labItem.GetComponentInChildren<Text>().text.Contains(input))
                {
                    // DestroyImmediate removes the child at once, so i-- keeps i pointing at the
                    // row that moved into this slot.
                    Object.DestroyImmediate(labItem);
                    i--;
                    continue;
                }

                GameObject labNameGo = Lab3D.GetChildGameObjectStartsWith(labItem, "index:");

                // i counts survivors only, so rows pack upward: the second kept row gets y = 10 -
                // 21 * 2 = -32, the same slots RefreshLabs uses.
                labItem.transform.localPosition = new Vector2(labNameGo.GetComponent<Text>().preferredWidth / 4, 10 - 21 * (i + 1));
            }


            // Stored only after filtering, so the next frame sees no difference and does not
            // rebuild again.
            searchContent = input;

            // Width becomes a fixed 200 rather than the widest-name width RefreshLabs computes;
            // height is 21 per remaining row.
            gmeContentItems.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 21 * gmeContentItems.transform.childCount);
        }
    }


    /// <summary>
    /// Clicking the canvas background closes the experiment list.
    /// </summary>
    public void OnCanvasPointDown()
    {
        gmePanelItems.SetActive(false);
    }


    /// <summary>
    /// An empty currentNode turns the RefreshLabs filter into ljj_kaiTou alone, so every entry
    /// carrying that prefix is listed.
    /// </summary>
    public void OnQuanBuDown()
    {
        Chm_Chu_Labs.currentNode = string.Empty;

        // currentNode must already be set: the Exit calls inside check it to decide which labels
        // to grey.
        AllZhiShiDianInitColor();

        ColorBlock colorBlock = gmeButtonQuanBu.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonQuanBu.GetComponent<Button>().colors = colorBlock;

        // Clearing the search text makes Update re-filter on the next frame with an empty query,
        // which keeps every row.
        gmeSearchInputField.text = string.Empty;

        RefreshLabs();

        gmePanelItems.SetActive(true);


        gmePanelItemsTitleText.GetComponent<Text>().text = "量子实验列表";
    }

    /// <summary>
    /// Hover turns the label white; OnQuanBuExit greys it again only when this button is not the
    /// selected one.
    /// </summary>
    public void OnQuanBuEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonQuanBu, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnQuanBuExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonQuanBu, "index:");
        if (Chm_Chu_Labs.currentNode != string.Empty)
        {
            // Grey is 154/255 on each channel; the selected category's label keeps its white.
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }
    }



    /// <summary>
    /// Same sequence as OnQuanBuDown, but currentNode becomes Chm_Chu_Labs.liXue, so only entries
    /// whose node starts with ljj_kaiTou + liXue are listed.
    /// </summary>
    public void OnLiXueDown()
    {
        Chm_Chu_Labs.currentNode = Chm_Chu_Labs.liXue;

        AllZhiShiDianInitColor();

        ColorBlock colorBlock = gmeButtonLiXue.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonLiXue.GetComponent<Button>().colors = colorBlock;

        gmeSearchInputField.text = string.Empty;

        RefreshLabs();

        gmePanelItems.SetActive(true);

    }

    public void OnLiXueEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonLiXue, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    /// <summary>
    /// Leaves the label white while liXue is the current node, so the selected category stays lit
    /// after the pointer leaves.
    /// </summary>
    public void OnLiXueExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonLiXue, "index:");

        if (Chm_Chu_Labs.currentNode != Chm_Chu_Labs.liXue)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }

    }


    /// <summary>
    /// Selects the nengLiang node: resets all category colours, marks this button orange, clears
    /// the search and shows the rebuilt list.
    /// </summary>
    public void OnNengLiangDown()
    {
        Chm_Chu_Labs.currentNode = Chm_Chu_Labs.nengLiang;

        AllZhiShiDianInitColor();

        ColorBlock colorBlock = gmeButtonNengLiang.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonNengLiang.GetComponent<Button>().colors = colorBlock;

        gmeSearchInputField.text = string.Empty;

        RefreshLabs();

        gmePanelItems.SetActive(true);

    }

    public void OnNengLiangEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonNengLiang, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnNengLiangExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonNengLiang, "index:");

        if (Chm_Chu_Labs.currentNode != Chm_Chu_Labs.nengLiang)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }

    }


    /// <summary>
    /// Selects the guangXue node in the same way as the other category handlers.
    /// </summary>
    public void OnGuangXueDown()
    {
        Chm_Chu_Labs.currentNode = Chm_Chu_Labs.guangXue;

        AllZhiShiDianInitColor();

        ColorBlock colorBlock = gmeButtonGuangXue.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonGuangXue.GetComponent<Button>().colors = colorBlock;

        gmeSearchInputField.text = string.Empty;

        RefreshLabs();

        gmePanelItems.SetActive(true);

    }

    public void OnGuangXueEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonGuangXue, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnGuangXueExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonGuangXue, "index:");

        if (Chm_Chu_Labs.currentNode != Chm_Chu_Labs.guangXue)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }

    }


    /// <summary>
    /// Selects the dianXue node in the same way as the other category handlers.
    /// </summary>
    public void OnDianXueDown()
    {
        Chm_Chu_Labs.currentNode = Chm_Chu_Labs.dianXue;

        AllZhiShiDianInitColor();

        ColorBlock colorBlock = gmeButtonDianXue.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonDianXue.GetComponent<Button>().colors = colorBlock;

        gmeSearchInputField.text = string.Empty;

        RefreshLabs();

        gmePanelItems.SetActive(true);

    }

    public void OnDianXueEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonDianXue, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnDianXueExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonDianXue, "index:");

        if (Chm_Chu_Labs.currentNode != Chm_Chu_Labs.dianXue)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }

    }




    /// <summary>
    /// Selects the shengXianXiang node in the same way as the other category handlers.
    /// </summary>
    public void OnShengXianXiangDown()
    {
        Chm_Chu_Labs.currentNode = Chm_Chu_Labs.shengXianXiang;

        AllZhiShiDianInitColor();

        ColorBlock colorBlock = gmeButtonShengXianXiang.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonShengXianXiang.GetComponent<Button>().colors = colorBlock;

        gmeSearchInputField.text = string.Empty;

        RefreshLabs();

        gmePanelItems.SetActive(true);
    }

    public void OnShengXianXiangEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonShengXianXiang, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnShengXianXiangExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonShengXianXiang, "index:");

        if (Chm_Chu_Labs.currentNode != Chm_Chu_Labs.shengXianXiang)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }
    }



    /// <summary>
    /// Selects the youJiHuaXueJiChu node; the highlight goes on gmeButtonShengXianXiang1.
    /// </summary>
    public void OnYouJiHuaXueJiChu()
    {
        Chm_Chu_Labs.currentNode = Chm_Chu_Labs.youJiHuaXueJiChu;

        AllZhiShiDianInitColor();

        ColorBlock colorBlock = gmeButtonShengXianXiang1.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonShengXianXiang1.GetComponent<Button>().colors = colorBlock;

        gmeSearchInputField.text = string.Empty;

        RefreshLabs();

        gmePanelItems.SetActive(true);


    }

    public void OnYouJiHuaXueJiChuEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonShengXianXiang1, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnYouJiHuaXueJiChuExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonShengXianXiang1, "index:");

        if (Chm_Chu_Labs.currentNode != Chm_Chu_Labs.youJiHuaXueJiChu)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }
    }


    /// <summary>
    /// Selects the huaXueYuJiShu node; the highlight goes on gmeButtonShengXianXiang2.
    /// </summary>
    public void OnHuaXueYuJiShuDown()
    {
        Chm_Chu_Labs.currentNode = Chm_Chu_Labs.huaXueYuJiShu;

        AllZhiShiDianInitColor();

        ColorBlock colorBlock = gmeButtonShengXianXiang2.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonShengXianXiang2.GetComponent<Button>().colors = colorBlock;

        gmeSearchInputField.text = string.Empty;

        RefreshLabs();

        gmePanelItems.SetActive(true);

    }

    public void OnHuaXueYuJiShuEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonShengXianXiang2, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnHuaXueYuJiShuExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonShengXianXiang2, "index:");

        if (Chm_Chu_Labs.currentNode != Chm_Chu_Labs.huaXueYuJiShu)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }
    }

    /// <summary>
    /// Selects the shengHuo node; the highlight goes on gmeButtonShengXianXiang3.
    /// </summary>
    public void OnHuaXueYuShengHuoDown()
    {
        Chm_Chu_Labs.currentNode = Chm_Chu_Labs.shengHuo;

        AllZhiShiDianInitColor();

        ColorBlock colorBlock = gmeButtonShengXianXiang3.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonShengXianXiang3.GetComponent<Button>().colors = colorBlock;

        gmeSearchInputField.text = string.Empty;

        RefreshLabs();

        gmePanelItems.SetActive(true);

    }

    public void OnHuaXueYuShengHuoEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonShengXianXiang3, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnHuaXueYuShengHuoExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonShengXianXiang3, "index:");

        if (Chm_Chu_Labs.currentNode != Chm_Chu_Labs.shengHuo)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }
    }

    /// <summary>
    /// Starts from QuanBu's ColorBlock, so all nine buttons share its other states. Normal becomes
    /// 54/255 grey and highlight 178,106,40 out of 255; then every Exit handler greys each label
    /// except the current node's.
    /// </summary>
    private void AllZhiShiDianInitColor()
    {
        ColorBlock colorBlock = gmeButtonQuanBu.GetComponent<Button>().colors;
        colorBlock.normalColor = new Color(0.21176471f, 0.21176471f, 0.21176471f);
        colorBlock.highlightedColor = new Color(0.69803923f, 0.41568628f, 0.15686275f);

        gmeButtonQuanBu.GetComponent<Button>().colors = colorBlock;
        gmeButtonLiXue.GetComponent<Button>().colors = colorBlock;
        gmeButtonNengLiang.GetComponent<Button>().colors = colorBlock;
        gmeButtonGuangXue.GetComponent<Button>().colors = colorBlock;
        gmeButtonDianXue.GetComponent<Button>().colors = colorBlock;
        gmeButtonShengXianXiang.GetComponent<Button>().colors = colorBlock;
        gmeButtonShengXianXiang1.GetComponent<Button>().colors = colorBlock;
        gmeButtonShengXianXiang2.GetComponent<Button>().colors = colorBlock;
        gmeButtonShengXianXiang3.GetComponent<Button>().colors = colorBlock;

        OnQuanBuExit();
        OnLiXueExit();
        OnNengLiangExit();
        OnGuangXueExit();
        OnDianXueExit();
        OnShengXianXiangExit();
        OnYouJiHuaXueJiChuExit();
        OnHuaXueYuJiShuExit();
        OnHuaXueYuShengHuoExit();

    }

    /// <summary>
    /// Same reset for the six note buttons, with normal at 45/255 grey. The Exit calls compare
    /// against strCurrentNoteType, so callers set it first.
    /// </summary>
    private void AllNoteTypeInitColor()
    {
        ColorBlock colorBlock = gmeButtonQuanBu.GetComponent<Button>().colors;
        colorBlock.normalColor = new Color(0.1764706f, 0.1764706f, 0.1764706f);
        colorBlock.highlightedColor = new Color(0.69803923f, 0.41568628f, 0.15686275f);

        gmeButtonJianJie.GetComponent<Button>().colors = colorBlock;
        gmeButtonMuDi.GetComponent<Button>().colors = colorBlock;
        gmeButtonQiCai.GetComponent<Button>().colors = colorBlock;
        gmeButtonBuZhou.GetComponent<Button>().colors = colorBlock;
        gmeButtonJieLun.GetComponent<Button>().colors = colorBlock;
        gmeButtonYuanLi.GetComponent<Button>().colors = colorBlock;

        OnJianJieExit();
        OnMuDiExit();
        OnQiCaiExit();
        OnBuZhouExit();
        OnJieLunExit();
        OnYuanLiExit();

    }

    private void RefreshLabs()
    {
        GameObject labItem;
        // Empties the content: with i-- after each immediate destroy, the loop keeps taking child
        // 0 until none remain.
        for (int i = 0; i < gmeContentItems.transform.childCount; i++)
        {
            labItem = gmeContentItems.transform.GetChild(i).gameObject;

            Object.DestroyImmediate(labItem);
            i--;

        }

        // Widest preferred label width seen so far, used to size the content once all rows are
        // built.
        float labNameLengthMax = 0;

        iRowCount = 0;

        for (int i = 0; i < Chm_Chu_Labs.labCount; i++)
        {
            // Entries with an empty scene id are never listed.
            if (Chm_Chu_Labs.strUnityNO[i] == string.Empty)
            {
                continue;
            }

            // Keeps entries whose node path starts with ljj_kaiTou followed by the current node;
            // with an empty node only the prefix has to match.
            if (!Chm_Chu_Labs.strLabNode[i].StartsWith(Chm_Chu_Labs.ljj_kaiTou + Chm_Chu_Labs.currentNode))
            {
                continue;
            }

            GameObject newLabItem = Instantiate(Resources.Load("Prefabs/LabNameButton"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            // SetParent keeps the world transform by default, so local scale and rotation are
            // reset explicitly under the content.
            newLabItem.transform.SetParent(gmeContentItems.transform);
            newLabItem.transform.localScale = new Vector3(1, 1, 1);
            newLabItem.transform.localRotation = Quaternion.identity;

            // The row is named after the scene id, and its TextTongBuShiYanName_S gets this canvas
            // and this script as references.
            newLabItem.name = Chm_Chu_Labs.strUnityNO[i];
            newLabItem.GetComponent<TextTongBuShiYanName_S>().GmeCanvasHomeTongBu = gameObject;
            newLabItem.GetComponent<TextTongBuShiYanName_S>().otherScript = gameObject.GetComponent<_CanvasHomeTongBu_S>();

            GameObject labNameGo = Lab3D.GetChildGameObjectStartsWith(newLabItem, "index:");

            // Drops the first three characters of the stored name, so "ABCxyz" shows as "xyz";
            // each name needs at least three characters or Substring throws.
            labNameGo.GetComponent<Text>().text = Chm_Chu_Labs.strLabName[i].Substring(3, Chm_Chu_Labs.strLabName[i].Length - 3);

            if (labNameGo.GetComponent<Text>().preferredWidth > labNameLengthMax)
            {
                labNameLengthMax = labNameGo.GetComponent<Text>().preferredWidth;
            }

            iRowCount++;

            // Row width is half the text's preferred width and height 21; x is half that width,
            // and y steps down 21 per row from 10, so rows 1 and 2 sit at -11 and -32.
            newLabItem.GetComponent<RectTransform>().sizeDelta = new Vector2(labNameGo.GetComponent<Text>().preferredWidth / 2, 21);

            newLabItem.transform.localPosition = new Vector2(labNameGo.GetComponent<Text>().preferredWidth / 4, 10 - 21 * iRowCount);

        }

        // Content width is half the widest label plus 9, and height is 21 per row; three rows make
        // it 63 high.
        gmeContentItems.GetComponent<RectTransform>().sizeDelta = new Vector2(labNameLengthMax / 2 + 9, 21 * iRowCount);

        // An empty node shows the fixed list title; otherwise the node string itself becomes the
        // title.
        if (Chm_Chu_Labs.currentNode == string.Empty)
        {
            gmePanelItemsTitleText.GetComponent<Text>().text = "量子实验列表";
        }
        else
        {
            gmePanelItemsTitleText.GetComponent<Text>().text = Chm_Chu_Labs.currentNode;
        }

        // Returns the list to value 1, the same limit Update clamps wheel scrolling to.
        gmeScrollbarVertical.GetComponent<Scrollbar>().value = 1;


    }


    /// <summary>
    /// Filters like Update but reads the field directly. searchContent is not updated, so Update
    /// still re-filters on the next frame if the text differs from the last applied search.
    /// </summary>
    public void SearchLab()
    {
        RefreshLabs();

        string txt = gmeSearchInputField.text;

        for (int i = 0; i < gmeContentItems.transform.childCount; i++)
        {
            GameObject labItem = gmeContentItems.transform.GetChild(i).gameObject;

            if (!labItem.GetComponentInChildren<Text>().text.Contains(txt))
            {
                Object.DestroyImmediate(labItem);
                i--;
                continue;
            }

            GameObject labNameGo = Lab3D.GetChildGameObjectStartsWith(labItem, "index:");

            // i counts survivors after removals, so kept rows are repacked into consecutive
            // 21-unit slots.
            labItem.transform.localPosition = new Vector2(labNameGo.GetComponent<Text>().preferredWidth / 4, (10 - 21 * (i + 1)));
        }

        gmeContentItems.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 21 * gmeContentItems.transform.childCount);
    }

    public void RefreshNotes()
    {
        // Big title, picture and note text all come from the current scene id.
        string str = Chm_Chu_Labs.SceneNameToLabName(Chm_Chu_Labs.currentScene);

        gmeBigLabName.GetComponent<Text>().text = str;

        // Loads the per-scene text resource; if it is missing, Load returns null and ToString
        // throws, so every scene needs this resource.
        string message = Resources.Load("Texts/" + Chm_Chu_Labs.currentScene + "/" + "YuanLiFuHao").ToString();

        Texture myTexture = Resources.Load("Sprites/" + Chm_Chu_Labs.currentScene) as Texture;
        gmeRawImageLab.GetComponent<RawImage>().texture = myTexture;

        // Each pass deletes the single character at the match, the opening '<', so that occurrence
        // stops matching and the next one is found; the rest of the tag text stays in message.
        int index = message.IndexOf("<note-remove-1>");
        while (index != -1)
        {
            message = message.Substring(0, index) + message.Substring(index + 1, message.Length - index - 1);
            index = message.IndexOf("<note-remove-1>");
        }

        index = message.IndexOf("<note-remove-2>");
        while (index != -1)
        {
            message = message.Substring(0, index) + message.Substring(index + 1, message.Length - index - 1);
            index = message.IndexOf("<note-remove-2>");
        }

        // Cuts from begin index + 13 with length end - start - 14. For start 100 and end 150 that
        // is Substring(113, 36). A begin tag needs a later end tag, or the length is negative and
        // Substring throws.
        int start = message.IndexOf("<jianjie-begin>");
        int end = message.IndexOf("<jianjie-end>");
        if (start != -1)
        {
            strJianJie = "<jianjie-title>" + message.Substring(start + 13, end - start - 14);
        }
        else
        {
            strJianJie = "<jianjie-title>";
        }

        start = message.IndexOf("<mudi-begin>");
        end = message.IndexOf("<mudi-end>");
        if (start != -1)
        {
            strMuDi = "<mudi-title>" + message.Substring(start + 13, end - start - 14);
        }
        else
        {
            strMuDi = "<mudi-title>";
        }

        start = message.IndexOf("<qicai-begin>");
        end = message.IndexOf("<qicai-end>");
        if (start != -1)
        {
            strQiCai = "<qicai-title>" + message.Substring(start + 13, end - start - 14);
        }
        else
        {
            strQiCai = "<qicai-title>";
        }

        // Extra apparatus text is cut with the same offsets and appended to strQiCai after a
        // "<note-remove-2>" marker.
        start = message.IndexOf("<qicai-more-begin>");
        end = message.IndexOf("<qicai-more-end>");
        if (start != -1 || end - start - 14 > 0)
        {
            strQiCai = strQiCai + "<note-remove-2>" + message.Substring(start + 13, end - start - 14);
        }

        start = message.IndexOf("<buzhou-begin>");
        end = message.IndexOf("<buzhou-end>");
        if (start != -1)
        {
            strBuZhou = "<buzhou-title>" + message.Substring(start + 13, end - start - 14);
        }
        else
        {
            strBuZhou = "<buzhou-title>";
        }

        start = message.IndexOf("<jielun-begin>");
        end = message.IndexOf("<jielun-end>");
        if (start != -1)
        {
            strJieLun = "<jielun-title>" + message.Substring(start + 13, end - start - 14);
        }
        else
        {
            strJieLun = "<jielun-title>";
        }

        start = message.IndexOf("<yuanli-begin>");
        end = message.IndexOf("<yuanli-end>");
        if (start != -1)
        {
            strYuanLi = "<yuanli-title>" + message.Substring(start + 13, end - start - 14);
        }
        else
        {
            strYuanLi = "<yuanli-title>";
        }


        // Destroy is deferred to the end of the frame, so the old symbols disappear while the new
        // ones are being placed.
        for (int i = 0; i < fuHaos_SYYL.Count; i++)
        {
            Destroy(fuHaos_SYYL[i]);
        }

        for (int j = 0; j < fuHaos_SYMD.Count; j++)
        {
            Destroy(fuHaos_SYMD[j]);
        }


        // Only the muDi and yuanLi sections go through symbol placement; the other sections are
        // shown as plain text.
        if (strCurrentNoteType == Chm_Chu_Labs.jianJie)
        {
            gmeTextNote.GetComponent<Text>().text = strJianJie;
        }
        else if (strCurrentNoteType == Chm_Chu_Labs.muDi)
        {
            gmeTextNote.GetComponent<Text>().text = strMuDi;
            ReplceSYMD(strMuDi);
        }
        else if (strCurrentNoteType == Chm_Chu_Labs.qiCai)
        {
            gmeTextNote.GetComponent<Text>().text = strQiCai;
        }
        else if (strCurrentNoteType == Chm_Chu_Labs.buZhou)
        {
            gmeTextNote.GetComponent<Text>().text = strBuZhou;
        }
        else if (strCurrentNoteType == Chm_Chu_Labs.jieLun)
        {
            gmeTextNote.GetComponent<Text>().text = strJieLun;
        }
        else if (strCurrentNoteType == Chm_Chu_Labs.yuanLi)
        {
            gmeTextNote.GetComponent<Text>().text = strYuanLi;
            ReplceStr(strYuanLi);
        }

        // Fits the note content to the text: a preferred height of 300 gives a height of 300 / 2 +
        // 4 = 154, and a zero x delta leaves the width to the anchors.
        gmeContentNote.GetComponent<RectTransform>().sizeDelta = new Vector2(0, gmeTextNote.GetComponent<Text>().preferredHeight / 2 + 4);
    }



    /// <summary>
    /// Handles a keyword only the muDi section checks, then passes the string on to ReplceStr for
    /// the common keywords; without the keyword the section is shown unchanged.
    /// </summary>
    private void ReplceSYMD(string strSYMD)
    {
        if (strSYMD.Contains("颜色"))
        {

            Regex reg_yaoHaoSYMD1 = new Regex("颜色");
            // Regex.Replace with a count of 1 swaps only the first occurrence for '@'; the keyword
            // has no regex metacharacters, so it matches literally.
            strSYMD = reg_yaoHaoSYMD1.Replace(strSYMD, "@", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForNote"));
            fuHaos_SYMD.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localEulerAngles = Vector3.zero;
            // The position is taken while gmeTextNote still holds the keyword, since the replaced
            // text is assigned two lines later; swapping these steps would look the word up in
            // text that no longer has it.
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "颜色", 1) + new Vector3(-2, 0, 0);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);
        }
        else
        {
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            return;
        }
    }

    /// <summary>
    /// Recursive: each call finds the first matching keyword in a fixed priority order, swaps its
    /// first occurrence for a marker character, places that keyword's prefab and calls itself on
    /// the shorter string. Recursion depth is the total number of keyword occurrences. Positions
    /// are read from gmeTextNote's current text, which is overwritten only in the final else
    /// branch.
    /// </summary>
    private void ReplceStr(string strSYMD)
    {



        if (strSYMD.Contains("颜色"))
        {
            Regex reg_yaoHaoSYMD = new Regex("颜色");
            strSYMD = reg_yaoHaoSYMD.Replace(strSYMD, "@", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForNote"));
            fuHaos_SYMD.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            // The extra count argument and offset vector passed to TextMoveHelper.GetPosAtText
            // differ per keyword and set where each symbol lands relative to the word.
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "颜色", 7) + new Vector3(-0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("氧原子"))
        {

            Regex reg_yaoHaoSYYL = new Regex("氧原子");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForMiaoShu"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;

            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "氧原子", 7) + new Vector3(0.25f, 3, 0);

            ReplceStr(strSYMD);
        }

        else if (strSYMD.Contains("单原子氧"))
        {

            Regex reg_yaoHaoSYYL = new Regex("单原子氧");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForMiaoShu"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;

            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "单原子氧", 7) + new Vector3(-0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("NNN"))
        {
            Regex reg_yaoHaoSYYL = new Regex("NNN");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForMiaoShu"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;

            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "NNN", 10) + new Vector3(0.25f, 3, 0);
            ReplceStr(strSYMD);
        }

        else if (strSYMD.Contains("碳酸钙"))
        {
            Regex reg_yaoHaoSYYL = new Regex("碳酸钙");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForCaCO3"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;

            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "碳酸钙", 7) + new Vector3(0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("碳"))
        {
            Regex reg_yaoHaoSYYL = new Regex("碳");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForMiaoShu"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "碳", 7) + new Vector3(-0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("钠") && !strSYMD.Contains("磷酸氢二钠") && !strSYMD.Contains("硫酸钠"))
        {

            Regex reg_yaoHaoSYYL = new Regex("钠");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForMiaoShu"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "钠", 7) + new Vector3(-0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("磷酸氢二钠"))
        {
            Regex reg_yaoHaoSYYL = new Regex("磷酸氢二钠");

            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForLiSuanQingErNa"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "磷酸氢二钠", 7) + new Vector3(2.2f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("硫酸钠"))
        {
            Regex reg_yaoHaoSYYL = new Regex("硫酸钠");

            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForLiuSuanNa"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "硫酸钠", 5) + new Vector3(4.4f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("硅/硅基"))
        {
            Regex reg_yaoHaoSYYL = new Regex("硅/硅基");

            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForSiGui"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "硅/硅基", 7) + new Vector3(-0.65f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("硅"))
        {

            Regex reg_yaoHaoSYYL = new Regex("硅");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForMiaoShu"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "硅", 7) + new Vector3(-0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("氨"))
        {

            Regex reg_yaoHaoSYYL = new Regex("氨");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForMiaoShu"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "氨", 10) + new Vector3(-0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("水"))
        {
            Regex reg_yaoHaoSYYL = new Regex("水");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForMiaoShu"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "水", 7) + new Vector3(-0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("有机化学"))
        {

            Regex reg_yaoHaoSYYL = new Regex("有机化学");

            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForHYouJiHuaXue"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "有机化学", 10) + new Vector3(-0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("氰"))
        {

            Regex reg_yaoHaoSYYL = new Regex("氰");

            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForHYouJiHuaXue"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "氰", 17) + new Vector3(0.75f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("氢"))
        {
            Regex reg_yaoHaoSYYL = new Regex("氢");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForMiaoShu"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "氢", 10) + new Vector3(-0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("碘"))
        {
            Regex reg_yaoHaoSYYL = new Regex("碘");
            strSYMD = reg_yaoHaoSYYL.Replace(strSYMD, "#", (1));

            GameObject fuHao_yy = Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/SpecificForMiaoShu"));
            fuHaos_SYYL.Add(fuHao_yy);
            fuHao_yy.transform.SetParent(gmeTextNote.transform);
            fuHao_yy.transform.localScale = Vector3.one;
            fuHao_yy.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "碘", 7) + new Vector3(-0.25f, 3, 0);
            ReplceStr(strSYMD);
        }
        else
        {
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            return;
        }

    }

    /// <summary>
    /// Resets the pane scroll, then sets the section before AllNoteTypeInitColor so its Exit calls
    /// leave this button's label lit; the notes are redrawn in between.
    /// </summary>
    public void OnJianJieDown()
    {
        Scv.value = 1;

        strCurrentNoteType = Chm_Chu_Labs.jianJie;
        RefreshNotes();

        AllNoteTypeInitColor();

        ColorBlock colorBlock = gmeButtonJianJie.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonJianJie.GetComponent<Button>().colors = colorBlock;


    }

    public void OnJianJieEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonJianJie, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    /// <summary>
    /// Greys the label on pointer exit unless this section is selected.
    /// </summary>
    public void OnJianJieExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonJianJie, "index:");

        if (strCurrentNoteType != Chm_Chu_Labs.jianJie)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }

    }


    /// <summary>
    /// Same order as OnJianJieDown for the muDi section, which RefreshNotes passes through
    /// ReplceSYMD.
    /// </summary>
    public void OnMuDiDown()
    {
        Scv.value = 1;

        strCurrentNoteType = Chm_Chu_Labs.muDi;


        RefreshNotes();

        AllNoteTypeInitColor();

        ColorBlock colorBlock = gmeButtonMuDi.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonMuDi.GetComponent<Button>().colors = colorBlock;

    }

    public void OnMuDiEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonMuDi, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnMuDiExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonMuDi, "index:");

        if (strCurrentNoteType != Chm_Chu_Labs.muDi)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }

    }


    /// <summary>
    /// Same order as OnJianJieDown for the qiCai section, which includes any appended extra
    /// apparatus text.
    /// </summary>
    public void OnQiCaiDown()
    {
        Scv.value = 1;

        strCurrentNoteType = Chm_Chu_Labs.qiCai;



        RefreshNotes();

        AllNoteTypeInitColor();

        ColorBlock colorBlock = gmeButtonQiCai.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonQiCai.GetComponent<Button>().colors = colorBlock;

    }

    public void OnQiCaiEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonQiCai, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnQiCaiExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonQiCai, "index:");

        if (strCurrentNoteType != Chm_Chu_Labs.qiCai)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }

    }


    /// <summary>
    /// Same order as OnJianJieDown for the buZhou section.
    /// </summary>
    public void OnBuZhouDown()
    {
        Scv.value = 1;

        strCurrentNoteType = Chm_Chu_Labs.buZhou;




        RefreshNotes();

        AllNoteTypeInitColor();

        ColorBlock colorBlock = gmeButtonBuZhou.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonBuZhou.GetComponent<Button>().colors = colorBlock;

    }

    public void OnBuZhouEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonBuZhou, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnBuZhouExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonBuZhou, "index:");

        if (strCurrentNoteType != Chm_Chu_Labs.buZhou)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }
    }


    /// <summary>
    /// Same order as OnJianJieDown for the jieLun section.
    /// </summary>
    public void OnJieLunDown()
    {
        Scv.value = 1;

        strCurrentNoteType = Chm_Chu_Labs.jieLun;



        RefreshNotes();

        AllNoteTypeInitColor();

        ColorBlock colorBlock = gmeButtonJieLun.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonJieLun.GetComponent<Button>().colors = colorBlock;

    }

    public void OnJieLunEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonJieLun, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnJieLunExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonJieLun, "index:");

        if (strCurrentNoteType != Chm_Chu_Labs.jieLun)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }

    }


    /// <summary>
    /// Same order as OnJianJieDown for the yuanLi section, which RefreshNotes passes through
    /// ReplceStr.
    /// </summary>
    public void OnYuanLiDown()
    {
        Scv.value = 1;

        strCurrentNoteType = Chm_Chu_Labs.yuanLi;

        RefreshNotes();

        AllNoteTypeInitColor();

        ColorBlock colorBlock = gmeButtonYuanLi.GetComponent<Button>().colors;
        colorBlock.normalColor = Lab3D.colorOrange;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeButtonYuanLi.GetComponent<Button>().colors = colorBlock;


    }

    public void OnYuanLiEnter()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonYuanLi, "index:");
        textGo.GetComponent<Text>().color = Color.white;
    }

    public void OnYuanLiExit()
    {
        GameObject textGo = Lab3D.GetChildGameObjectStartsWith(gmeButtonYuanLi, "index:");

        if (strCurrentNoteType != Chm_Chu_Labs.yuanLi)
        {
            textGo.GetComponent<Text>().color = new Color(0.6039216f, 0.6039216f, 0.6039216f);
        }

    }



    /// <summary>
    /// Loads the current scene only when every entry for it is a demo; a single non-demo entry for
    /// the scene cancels the load.
    /// </summary>
    public void OnButtonRunDown()
    {
        if (Chm_Chu_Labs.currentScene == string.Empty)
        {
            return;
        }

        if (isClickRunButton)
        {
            return;
        }

        isClickRunButton = true;

        for (int i = 0; i < Chm_Chu_Labs.labCount; i++)
        {
            if (Chm_Chu_Labs.strUnityNO[i] == Chm_Chu_Labs.currentScene && !Chm_Chu_Labs.isDemo[i])
            {
                return;
            }
        }

        // Lab3D state is prepared before loading: reset, this screen's flag cleared, environment
        // set to "default".
        Lab3D.Init();

        Lab3D.isCanvasHomeTongBu = false;

        Lab3D.environmentQiTi = "default";

        Lab3D.isLoading = true;

        slidrValue.gameObject.SetActive(true);

        // StartCoroutine runs StartLoading up to its first yield before the next line executes.
        StartCoroutine(StartLoading());

        Lab3D.isLoading = false;
    }

    /// <summary>
    /// 异步加载
    /// </summary>
    IEnumerator StartLoading()
    {
        // With activation held back, Unity stops reporting progress at 0.9 until activation is
        // allowed, so the first loop always ends.
        AsyncOperation ao = SceneManager.LoadSceneAsync(Chm_Chu_Labs.currentScene);

        ao.allowSceneActivation = false;

        while (ao.progress < 0.9f)
        {
            // Target is the whole percent, e.g. progress 0.456 gives 45, and the bar climbs toward
            // it at 100 points per second, one step per frame.
            toProgress = (int)(ao.progress * 100);

            while (displayProgress < toProgress)
            {
                displayProgress += Time.deltaTime * 100;

                ShowPercent(displayProgress);

                yield return new WaitForEndOfFrame();

            }

            yield return null;
        }
        // The remaining span is filled at 2000 points per second; at 60 fps that is about 33
        // points a frame, so from 90 it passes 100 on the next frame.
        toProgress = 100;

        while (displayProgress < toProgress)
        {
            displayProgress += Time.deltaTime * 2000;
            ShowPercent(displayProgress);
            yield return new WaitForEndOfFrame();
        }
        // The scene switches only after the shown value reaches 100, so the bar visibly completes
        // first.
        ao.allowSceneActivation = true;
        yield return ao;
    }

    /// <summary>
    /// The parameter shadows the field. The slider receives the unclamped fraction, e.g. 1.23 for
    /// 123, which a Slider limits to its own range. Only the label uses the value clamped to 100,
    /// printed with no decimals.
    /// </summary>
    void ShowPercent(float displayProgress)
    {
        slidrValue.gameObject.SetActive(true);
        slidrValue.value = displayProgress * 0.01f;

        if (displayProgress > 100)
        {
            displayProgress = 100;
        }

        textValue.text = "正在加载 " + displayProgress.ToString("f0") + "%";
    }

    /// <summary>
    /// Switches the notes to the JianJie section, then steps to the nearest earlier entry in the
    /// current category. The right arrow is re-enabled first. If no earlier match exists, the left
    /// arrow is disabled, which happens on the press after the first match has been reached.
    /// </summary>
    public void OnArrowLeftDown()
    {
        OnJianJieDown();

        int currentLabIndex = Chm_Chu_Labs.SceneNameToIndex(Chm_Chu_Labs.currentScene);

        gmeArrowRight.GetComponent<Button>().interactable = true;

        if (currentLabIndex == -1)
        {
            UnityEngine.Debug.LogError("加载失败");
            return;
        }

        int labIndex = currentLabIndex - 1;

        // Scans downward, e.g. from index 5: if entry 4 is in another category and entry 3
        // matches, the scene becomes strUnityNO[3] and the notes are redrawn.
        while (labIndex >= 0)
        {
            if (Chm_Chu_Labs.strLabNode[labIndex].StartsWith(Chm_Chu_Labs.ljj_kaiTou + Chm_Chu_Labs.currentNode))
            {
                Chm_Chu_Labs.currentScene = Chm_Chu_Labs.strUnityNO[labIndex];

                RefreshNotes();

                return;
            }

            labIndex--;
        }

        gmeArrowLeft.GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// Hover sets the highlight to orange; exit copies the normal colour into the highlight so it
    /// no longer shows.
    /// </summary>
    public void OnArrowLeftEnter()
    {
        ColorBlock colorBlock = gmeArrowLeft.GetComponent<Button>().colors;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeArrowLeft.GetComponent<Button>().colors = colorBlock;
    }

    public void OnArrowLeftExit()
    {
        ColorBlock colorBlock = gmeArrowLeft.GetComponent<Button>().colors;
        colorBlock.highlightedColor = colorBlock.normalColor;
        gmeArrowLeft.GetComponent<Button>().colors = colorBlock;
    }


    /// <summary>
    /// Mirror of OnArrowLeftDown: re-enables the left arrow, scans upward up to labCount for the
    /// next matching entry, and disables the right arrow when none is found.
    /// </summary>
    public void OnArrowRightDown()
    {
        OnJianJieDown();

        int currentLabIndex = Chm_Chu_Labs.SceneNameToIndex(Chm_Chu_Labs.currentScene);

        gmeArrowLeft.GetComponent<Button>().interactable = true;

        if (currentLabIndex == -1)
        {
            UnityEngine.Debug.LogError("加载失败");
            return;
        }

        int labIndex = currentLabIndex + 1;

        while (labIndex < Chm_Chu_Labs.labCount)
        {
            if (Chm_Chu_Labs.strLabNode[labIndex].StartsWith(Chm_Chu_Labs.ljj_kaiTou + Chm_Chu_Labs.currentNode))
            {
                Chm_Chu_Labs.currentScene = Chm_Chu_Labs.strUnityNO[labIndex];

                RefreshNotes();

                return;
            }

            labIndex++;
        }

        gmeArrowRight.GetComponent<Button>().interactable = false;
    }

    public void OnArrowRightEnter()
    {
        ColorBlock colorBlock = gmeArrowRight.GetComponent<Button>().colors;
        colorBlock.highlightedColor = Lab3D.colorOrange;
        gmeArrowRight.GetComponent<Button>().colors = colorBlock;
    }

    public void OnArrowRightExit()
    {
        ColorBlock colorBlock = gmeArrowRight.GetComponent<Button>().colors;
        colorBlock.highlightedColor = colorBlock.normalColor;
        gmeArrowRight.GetComponent<Button>().colors = colorBlock;
    }


    /// <summary>
    /// Loads the home scene by name; the scene must be in the build settings for this to succeed.
    /// </summary>
    public void OnBackDown()
    {
        SceneManager.LoadScene("CanvasHome_S");
    }

    /// <summary>
    /// Builds a directory by removing a folder name from the player's data path and stops if that
    /// directory does not exist. It then asks every running process with homeAppName to close its
    /// main window and starts the executable at that path. CloseMainWindow only sends the request
    /// and does not wait, and Process.Start throws if the file is absent.
    /// </summary>
    public void OnHomeClick()
    {
        string homeAppName = "<home-app-name>";
        string curUnity = UnityEngine.Application.dataPath;
        string path = curUnity.Replace("<unity-project-folder>", string.Empty);

        if (!Directory.Exists(path))
        {
            return;
        }

        Process[] homeApps = Process.GetProcessesByName(homeAppName);
        for (int i = 0; i < homeApps.Length; i++)
        {
            homeApps[i].CloseMainWindow();
        }

        Process.Start(path + homeAppName + "<home-app-suffix>");
    }

    public void OnHomeDown()
    {
        SceneManager.LoadScene("CanvasHome_S");
    }

    /// <summary>
    /// Application.Quit has no effect when running inside the Unity editor.
    /// </summary>
    public void OnButtonCloseDown()
    {
        Application.Quit();
    }




    // Name of the prefab chosen in the synchronised experiment list (TextTongBuShiYanName_S1 sets
    // it; Gmeformove reads it).
    public static string prefabname = "";

    // The main canvas built for the chosen experiment (ButtonMovies keeps it here), and the
    // apparatus list's content and viewport that TextTongBuShiYanName_S1 drags sideways.
    public GameObject gme_CanvasMain;
    public GameObject qiCaiContent;
    public GameObject qiCaiViewPort;
}
