/*
 * Shows one section of a text resource in a notes panel with five tabs, chosen by the tab name
 * passed to Btn_blackboard. Each section is cut out of the resource named by
 * Lab3D.currentSceneNotesName and shown in the note Text, while that tab's label and image are
 * highlighted and the scrollbar is reset. For the "资料" and "操作方法" tabs, ${...}$ tokens in the text
 * are replaced one at a time by prefab symbols that are children of the note Text, and two lists
 * keep them so later tab changes can destroy them. Update ties the text's vertical offset to the
 * scrollbar every frame. Start must run first because it caches the Text, RectTransform and parent
 * the other methods use, and then opens "资料".
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// Needs gmeTextNote to carry both a Text and a RectTransform, gmeScrollBar a Scrollbar, every tab
/// label object a Text, and the parent object a Canvas; all are fetched with GetComponent and used
/// without null checks.
/// </summary>
public class _CanvasBlackboard_S_WebGL : MonoBehaviour
{
    //实验名称
    public Text gmeNameOfShiYan;

    /// <summary>
    /// Tab labels, each needing a Text: SYMD goes with "资料", SYYL with "操作方法", SYQC with "注意事项",
    /// SYBZ with "实验准备" and SYJL with "实验记录".
    /// </summary>
    public GameObject gmeSYMD;
    public GameObject gmeSYYL;
    public GameObject gmeSYQC;
    public GameObject gmeSYBZ;
    public GameObject gmeSYJL;

    /// <summary>
    /// Tab highlight images with the same pairing, fully transparent unless their tab is the active
    /// one.
    /// </summary>
    public Image image_SYMD;
    public Image image_SYYL;
    public Image image_SYQC;
    public Image image_SYBZ;
    public Image image_SYJL;

    //遮罩
    public GameObject gmeRawImageMask;
    //note
    public GameObject gmeTextNote;
    //note滚动条
    public GameObject gmeScrollBar;

    /// <summary>
    /// Receives the name of the tab being shown.
    /// </summary>
    public Text title;

    /// <summary>
    /// Lives on gmeTextNote, so noteText's RectTransform and rectTransformTextNote are one object,
    /// and both scroll routines move the same transform.
    /// </summary>
    private Text noteText;

    //float
    private float scrollVValue1;

    /// <summary>
    /// Cached in Start; Update and Btn_blackboard both use it to reposition the note text.
    /// </summary>
    private RectTransform rectTransformTextNote;

    /// <summary>
    /// Objects that get pointer-down and pointer-up hooks in Start.
    /// </summary>
    public List<GameObject> list_AddMouseCtrl;

    /// <summary>
    /// The parent object; its Canvas is passed to TextMoveHelper.GetPosAtText when placing symbols.
    /// </summary>
    private GameObject gmeCanvasNotesSub1;

    /// <summary>
    /// Symbols made by ReplceStr; Btn_blackboard destroys them whenever the chosen tab is not
    /// "操作方法".
    /// </summary>
    private List<GameObject> fuHaos_SYYL = new List<GameObject>();
    /// <summary>
    /// Symbols made by ReplceSYMD; Btn_blackboard destroys them whenever the chosen tab is not
    /// "资料".
    /// </summary>
    private List<GameObject> fuHaos_SYMD = new List<GameObject>();

    /// <summary>
    /// Its first value matches no tab name, so Start's call to Btn_blackboard is never skipped by
    /// the repeat check.
    /// </summary>
    private string strLast = "1".ToString();

    /// <summary>
    /// start
    /// </summary>
    void Start()
    {
        // Must be set before Btn_blackboard runs, since symbol placement reads this parent's
        // Canvas.
        gmeCanvasNotesSub1 = transform.parent.gameObject;

        gmeNameOfShiYan.text = Lab3D.currentSceneTitleName;

        noteText = gmeTextNote.GetComponent<Text>();

        scrollVValue1 = gmeScrollBar.GetComponent<Scrollbar>().value;

        rectTransformTextNote = gmeTextNote.GetComponent<RectTransform>();

        // Each object gets its own down and up entries, so a drag that begins on one sets the
        // shared flag and the release clears it.
        for (int i = 0; i < list_AddMouseCtrl.Count; i++)
        {
            AddTriggerListener(list_AddMouseCtrl[i], EventTriggerType.PointerDown, SetTrue_IsMouseCtrlButton);
            AddTriggerListener(list_AddMouseCtrl[i], EventTriggerType.PointerUp, SetFalse_IsMouseCtrlButton);
        }

        // Runs last in Start, after noteText and rectTransformTextNote are cached, because
        // Btn_blackboard uses both.
        Btn_blackboard("资料");
    }

    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
        // fenzi is the visible box height and fenmu the height the current text needs.
        Vector2 pos = noteText.GetComponent<RectTransform>().sizeDelta;
        float fenzi = pos.y;
        float fenmu = noteText.preferredHeight;

        // Zeroed every frame; when the scrollbar is hidden this zero stays, so short text always
        // sits at offset 0.
        rectTransformTextNote.anchoredPosition = new Vector3(0, 0, 0);

        // Fraction of the text that fits: a 300-high box with text needing 600 gives 0.5, so the
        // scrollbar handle covers half the track.
        float xiaoshugeshu = fenzi / fenmu;

        // With empty text fenmu is 0, so the ratio is infinity or NaN, the test fails, and the
        // scrollbar is hidden; a ratio of exactly 1 keeps it shown at full size.
        if (xiaoshugeshu <= 1)
        {
            gmeScrollBar.SetActive(true);

            gmeScrollBar.GetComponent<Scrollbar>().size = xiaoshugeshu;

            // Offset is overflow times (1 - value): with 600 needed and 300 visible, value 1 gives
            // 0 and value 0 gives 300, moving the text up by the hidden part.
            noteText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0,
                (fenmu - fenzi) * (1 - gmeScrollBar.GetComponent<Scrollbar>().value));
        }
        else
        {
            // Text that fits gets a full-size handle at value 1, so a later overflow starts from
            // offset 0.
            gmeScrollBar.GetComponent<Scrollbar>().size = 1;

            gmeScrollBar.GetComponent<Scrollbar>().value = 1;

            gmeScrollBar.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the panel for a tab name, then recomputes the scrollbar, highlights that tab and
    /// destroys symbols that belong to other tabs; an unknown name changes no text but still clears
    /// every highlight.
    /// </summary>
    public void Btn_blackboard(string strCurrent)
    {
        // Clicking the tab already shown does nothing, which keeps its symbols from being made a
        // second time.
        if (strLast == strCurrent)
        {
            return;
        }

        if (strCurrent == "资料")
        {
            #region 资料
            // The whole resource is reloaded on every tab switch; its ToString text is what gets
            // searched.
            string path1 = Resources.Load(Lab3D.currentSceneNotesName).ToString();
            // Each pass deletes only the first character of the phrase found, which breaks that
            // occurrence, so the loop ends when IndexOf finds no intact occurrence.
            int firstPositionDollar1 = path1.IndexOf("实验目的");

            while (firstPositionDollar1 != -1)
            {
                path1 = path1.Remove(firstPositionDollar1, 1);
                firstPositionDollar1 = path1.IndexOf("实验目的");
            }

            // Carriage returns are removed before the markers are located, so the fixed offsets
            // below count characters in the stripped text.
            int indexofImage1 = path1.IndexOf("\r");

            while (indexofImage1 != -1)
            {
                path1 = path1.Remove(indexofImage1, 1);
                indexofImage1 = path1.IndexOf("\r");
            }

            // Only the first "${Png@" and the first "$]" in the text are used.
            int iStar1 = path1.IndexOf("${Png@");
            int iEnd1 = path1.IndexOf("$]");

            // Shown as-is when no start marker exists.
            string strTmp1 = "1";

            if (iStar1 != -1)
            {
                // Skips 13 characters from the marker's start and stops one character before "$]":
                // with the marker at 0 and "$]" at 100, characters 13 to 98 are kept; only iStar
                // is checked, so "$]" must sit at least 14 characters after it or Substring throws
                // ArgumentOutOfRangeException.
                strTmp1 = path1.Substring(iStar1 + 13, iEnd1 - iStar1 - 14);
            }

            //默认文本
            noteText.text = strTmp1;

            title.text = "资料";

            // Called after noteText.text is set, because symbol placement measures tokens inside
            // the text currently shown.
            ReplceSYMD(strTmp1);
            #endregion
        }
        else if (strCurrent == "操作方法")
        {
            #region 操作方法
            // Same extraction as "资料", with "实验操作方法" as the phrase broken up.
            string path2 = Resources.Load(Lab3D.currentSceneNotesName).ToString();
            int firstPositionDollar2 = path2.IndexOf("实验操作方法");

            while (firstPositionDollar2 != -1)
            {
                path2 = path2.Remove(firstPositionDollar2, 1);
                firstPositionDollar2 = path2.IndexOf("实验操作方法");
            }

            int indexofImage2 = path2.IndexOf("\r");

            while (indexofImage2 != -1)
            {
                path2 = path2.Remove(indexofImage2, 1);
                indexofImage2 = path2.IndexOf("\r");
            }

            int iStar2 = path2.IndexOf("${Png@");
            int iEnd2 = path2.IndexOf("$]");
            string strTmp2 = "1";

            if (iStar2 != -1)
            {
                strTmp2 = path2.Substring(iStar2 + 13, iEnd2 - iStar2 - 14);
            }

            //默认文本
            noteText.text = strTmp2;

            title.text = "操作方法";

            // Places symbols for every token in the "操作方法" text, keeping them in fuHaos_SYYL.
            ReplceStr(strTmp2);
            #endregion
        }
        else if (strCurrent == "注意事项")
        {
            #region 注意事项
            string path7 = Resources.Load(Lab3D.currentSceneNotesName).ToString();
            // This branch breaks up "实验准备" and then looks for "${注意事项}$", cutting with the same 13
            // and 14 character offsets from that marker.
            int firstPositionDollar7 = path7.IndexOf("实验准备");

            while (firstPositionDollar7 != -1)
            {
                path7 = path7.Remove(firstPositionDollar7, 1);
                firstPositionDollar7 = path7.IndexOf("实验准备");
            }

            int indexofImage7 = path7.IndexOf("\r");

            //删除回车符
            while (indexofImage7 != -1)
            {
                path7 = path7.Remove(indexofImage7, 1);
                indexofImage7 = path7.IndexOf("\r");
            }

            //注意事项
            int iStar7 = path7.IndexOf("${注意事项}$");
            int iEnd7 = path7.IndexOf("$]");

            // The fallback text here differs from the "1" used by the other tabs.
            string strTmp7 = "文本加载错误";

            if (iStar7 != -1)
            {
                strTmp7 = path7.Substring(iStar7 + 13, iEnd7 - iStar7 - 14);
            }

            //默认文本
            noteText.text = strTmp7;

            title.text = "注意事项";
            #endregion
        }
        else if (strCurrent == "实验准备")
        {
            #region 实验准备
            // Same extraction with the "${Png@" marker; the "实验准备" and "实验记录" branches place no
            // symbols.
            string path3 = Resources.Load(Lab3D.currentSceneNotesName).ToString();
            int firstPositionDollar3 = path3.IndexOf("实验准备");

            while (firstPositionDollar3 != -1)
            {
                path3 = path3.Remove(firstPositionDollar3, 1);
                firstPositionDollar3 = path3.IndexOf("实验准备");
            }

            int indexofImage13 = path3.IndexOf("\r");

            while (indexofImage13 != -1)
            {
                path3 = path3.Remove(indexofImage13, 1);
                indexofImage13 = path3.IndexOf("\r");
            }

            int iStar13 = path3.IndexOf("${Png@");
            int iEnd13 = path3.IndexOf("$]");
            string strTmp13 = "1";

            if (iStar13 != -1)
            {
                strTmp13 = path3.Substring(iStar13 + 13, iEnd13 - iStar13 - 14);
            }

            //默认文本
            noteText.text = strTmp13;

            title.text = "实验准备";
            #endregion
        }
        else if (strCurrent == "实验记录")
        {
            #region 实验记录
            string path10 = Resources.Load(Lab3D.currentSceneNotesName).ToString();
            int firstPositionDollar10 = path10.IndexOf("实验记录");

            while (firstPositionDollar10 != -1)
            {
                path10 = path10.Remove(firstPositionDollar10, 1);
                firstPositionDollar10 = path10.IndexOf("实验记录");
            }

            int indexofImage110 = path10.IndexOf("\r");

            //删除回车符
            while (indexofImage110 != -1)
            {
                path10 = path10.Remove(indexofImage110, 1);
                indexofImage110 = path10.IndexOf("\r");
            }

            int iStar110 = path10.IndexOf("${Png@");
            int iEnd110 = path10.IndexOf("$]");
            string strTmp110 = "1";

            if (iStar110 != -1)
            {
                strTmp110 = path10.Substring(iStar110 + 13, iEnd110 - iStar110 - 14);
            }

            //默认文本
            noteText.text = strTmp110;

            title.text = "实验记录";
            #endregion
        }

        // Recorded even for unrecognised names, so repeating such a name is skipped too.
        strLast = strCurrent;

        #region 滚动条
        // Recomputed right after the text changes, so preferredHeight reflects the new section.
        Vector2 pos = noteText.GetComponent<RectTransform>().sizeDelta;
        float fenzi = pos.y;
        float fenmu = noteText.preferredHeight;

        // Sets the same RectTransform as anchoredPosition below; if the text overflows, the y set
        // there replaces this -25.
        rectTransformTextNote.localPosition = new Vector3(0, -25, 0);

        float xiaoshugeshu = fenzi / fenmu;

        if (xiaoshugeshu <= 1)
        {
            gmeScrollBar.SetActive(true);

            gmeScrollBar.GetComponent<Scrollbar>().size = xiaoshugeshu;

            // Uses ten times the offset Update would use; while this component is active, the next
            // Update replaces it.
            noteText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0,
                (fenmu - fenzi) * (1 - gmeScrollBar.GetComponent<Scrollbar>().value) * 10);
        }
        else
        {
            gmeScrollBar.GetComponent<Scrollbar>().size = 1;

            gmeScrollBar.GetComponent<Scrollbar>().value = 1;

            gmeScrollBar.SetActive(false);
        }

        // Set after the branch in both cases, so the next Update offsets the new text by 0.
        gmeScrollBar.GetComponent<Scrollbar>().value = 1;
        #endregion

        // Every label goes back to white and normal first, so only the tab chosen below is left
        // highlighted.
        gmeSYMD.GetComponent<Text>().color = new Color(1, 1, 1);
        gmeSYMD.GetComponent<Text>().fontStyle = FontStyle.Normal;
        gmeSYYL.GetComponent<Text>().color = new Color(1, 1, 1);
        gmeSYYL.GetComponent<Text>().fontStyle = FontStyle.Normal;
        gmeSYQC.GetComponent<Text>().color = new Color(1, 1, 1);
        gmeSYQC.GetComponent<Text>().fontStyle = FontStyle.Normal;
        gmeSYBZ.GetComponent<Text>().color = new Color(1, 1, 1);
        gmeSYBZ.GetComponent<Text>().fontStyle = FontStyle.Normal;
        gmeSYJL.GetComponent<Text>().color = new Color(1, 1, 1);
        gmeSYJL.GetComponent<Text>().fontStyle = FontStyle.Normal;

        //遮罩不可见
        image_SYJL.color = new Color(1, 1, 1, 0);
        // Alpha 0 hides every highlight image before the chosen one is tinted.
        image_SYBZ.color = new Color(1, 1, 1, 0);
        image_SYQC.color = new Color(1, 1, 1, 0);
        image_SYYL.color = new Color(1, 1, 1, 0);
        image_SYMD.color = new Color(1, 1, 1, 0);

        if (strCurrent == "资料")
        {
            // Highlight color (255, 176, 114) is scaled to the 0 to 1 range that Color expects,
            // about (1, 0.69, 0.45).
            gmeSYMD.GetComponent<Text>().color = new Color(255 / 255f, 176 / 255f, 114 / 255f);
            gmeSYMD.GetComponent<Text>().fontStyle = FontStyle.Bold;
            image_SYMD.color = new Color(255 / 255f, 176 / 255f, 114 / 255f);
        }
        else if (strCurrent == "操作方法")
        {
            gmeSYYL.GetComponent<Text>().color = new Color(255 / 255f, 176 / 255f, 114 / 255f);
            gmeSYYL.GetComponent<Text>().fontStyle = FontStyle.Bold;
            image_SYYL.color = new Color(255 / 255f, 176 / 255f, 114 / 255f);
        }
        else if (strCurrent == "注意事项")
        {
            gmeSYQC.GetComponent<Text>().color = new Color(255 / 255f, 176 / 255f, 114 / 255f);
            gmeSYQC.GetComponent<Text>().fontStyle = FontStyle.Bold;
            image_SYQC.color = new Color(255 / 255f, 176 / 255f, 114 / 255f);
        }
        else if (strCurrent == "实验准备")
        {
            gmeSYBZ.GetComponent<Text>().color = new Color(255 / 255f, 176 / 255f, 114 / 255f);
            gmeSYBZ.GetComponent<Text>().fontStyle = FontStyle.Bold;
            image_SYBZ.color = new Color(255 / 255f, 176 / 255f, 114 / 255f);
        }
        else if (strCurrent == "实验记录")
        {
            gmeSYJL.GetComponent<Text>().color = new Color(255 / 255f, 176 / 255f, 114 / 255f);
            gmeSYJL.GetComponent<Text>().fontStyle = FontStyle.Bold;
            image_SYJL.color = new Color(255 / 255f, 176 / 255f, 114 / 255f);
        }

        // Destroyed objects stay in the list as destroyed references and are not removed.
        if (strCurrent != "操作方法" && fuHaos_SYYL.Count != 0)
        {
            for (int i = 0; i < fuHaos_SYYL.Count; i++)
            {
                Destroy(fuHaos_SYYL[i]);
            }
        }

        if (strCurrent != "资料" && fuHaos_SYMD.Count != 0)
        {
            for (int i = 0; i < fuHaos_SYMD.Count; i++)
            {
                Destroy(fuHaos_SYMD[i]);
            }
        }
    }

    /// <summary>
    /// Handles the "资料" text: if the seal token is present, it places that prefab and then hands
    /// the text to ReplceStr for any remaining tokens; without it, ReplceStr is never reached.
    /// </summary>
    void ReplceSYMD(string strSYMD)
    {
        if (strSYMD.Contains("${资料}$"))
        {
            // Lazily matches "${", any characters including line breaks, then "}$", so one match
            // covers a single token.
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            // A count of 1 removes the first token in the text, which is the one just checked only
            // if no other token comes before it.
            strSYMD = re.Replace(strSYMD, "", 1);

            // Symbol prefabs are loaded from Resources at these fixed paths and cloned for each
            // token.
            GameObject gme = Instantiate(Resources.Load<GameObject>("fuHao/201703月溫/[resize]seal-symbol"));

            // SetParent keeps the world pose by default, so scale, rotation and position are reset
            // in local space next; as a child of the note Text the symbol moves when the text is
            // scrolled.
            gme.transform.SetParent(gmeTextNote.transform);
            gme.transform.localScale = Vector3.one;
            gme.transform.localEulerAngles = Vector3.zero;
            // Measured while the shown text still contains the token; the text is rewritten only
            // afterwards.
            gme.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${资料}$", 1) + new Vector3(0, -0, 0);

            fuHaos_SYMD.Add(gme);

            // The shown text must match the stripped string before the next token is measured
            // against it.
            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
    }

    /// <summary>
    /// Each call handles one token in a fixed order (符号1 to 符号11, then the seal token, then 符号12
    /// and 符号13): it places the prefab, strips the first token, shows the shorter text and calls
    /// itself; every call removes at least one token, so the recursion ends when none of these
    /// tokens remain.
    /// </summary>
    void ReplceStr(string strSYMD)
    {
        // The closing "}$" in each test keeps "${符号1}$" from matching inside "${符号10}$" or
        // "${符号11}$".
        if (strSYMD.Contains("${符号1}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme1 = Instantiate(Resources.Load<GameObject>("fuHao/符号1"));

            gme1.transform.SetParent(gmeTextNote.transform);
            gme1.transform.localScale = Vector3.one;
            gme1.transform.localEulerAngles = Vector3.zero;
            // The value returned by GetPosAtText for the token is shifted by a fixed vector before
            // use.
            gme1.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号1}$", 7) + new Vector3(-0.25f, 3, 0);

            fuHaos_SYYL.Add(gme1);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        // Same steps as the 符号1 case, with its own prefab, GetPosAtText argument and offset.
        if (strSYMD.Contains("${符号2}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme2 = Instantiate(Resources.Load<GameObject>("fuHao/符号2"));

            gme2.transform.SetParent(gmeTextNote.transform);
            gme2.transform.localScale = Vector3.one;
            gme2.transform.localEulerAngles = Vector3.zero;
            gme2.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号2}$", 10) + new Vector3(-0.25f, 3, 0);

            fuHaos_SYYL.Add(gme2);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号3}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme3 = Instantiate(Resources.Load<GameObject>("fuHao/符号3"));

            gme3.transform.SetParent(gmeTextNote.transform);
            gme3.transform.localScale = Vector3.one;
            gme3.transform.localEulerAngles = Vector3.zero;
            gme3.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号3}$", 7) + new Vector3(-0.25f, 3, 0);

            fuHaos_SYYL.Add(gme3);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号4}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme4 = Instantiate(Resources.Load<GameObject>("fuHao/符号4"));

            gme4.transform.SetParent(gmeTextNote.transform);
            gme4.transform.localScale = Vector3.one;
            gme4.transform.localEulerAngles = Vector3.zero;
            gme4.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号4}$", 7) + new Vector3(-0.25f, 3, 0);

            fuHaos_SYYL.Add(gme4);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号5}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme5 = Instantiate(Resources.Load<GameObject>("fuHao/符号5"));

            gme5.transform.SetParent(gmeTextNote.transform);
            gme5.transform.localScale = Vector3.one;
            gme5.transform.localEulerAngles = Vector3.zero;
            gme5.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号5}$", 7) + new Vector3(-0.25f, 3, 0);

            fuHaos_SYYL.Add(gme5);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号6}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme6 = Instantiate(Resources.Load<GameObject>("fuHao/符号6"));

            gme6.transform.SetParent(gmeTextNote.transform);
            gme6.transform.localScale = Vector3.one;
            gme6.transform.localEulerAngles = Vector3.zero;
            // Unlike its neighbours, this case passes 1 to GetPosAtText and has no x shift.
            gme6.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号6}$", 1) + new Vector3(0, 3, 0);

            fuHaos_SYYL.Add(gme6);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号7}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme7 = Instantiate(Resources.Load<GameObject>("fuHao/符号7"));

            gme7.transform.SetParent(gmeTextNote.transform);
            gme7.transform.localScale = Vector3.one;
            gme7.transform.localEulerAngles = Vector3.zero;
            gme7.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号7}$", 7) + new Vector3(-0.3f, 3, 0);

            fuHaos_SYYL.Add(gme7);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号8}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme8 = Instantiate(Resources.Load<GameObject>("fuHao/符号8"));

            gme8.transform.SetParent(gmeTextNote.transform);
            gme8.transform.localScale = Vector3.one;
            gme8.transform.localEulerAngles = Vector3.zero;
            gme8.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号8}$", 7) + new Vector3(-0.3f, 3, 0);

            fuHaos_SYYL.Add(gme8);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号9}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme9 = Instantiate(Resources.Load<GameObject>("fuHao/符号9"));

            gme9.transform.SetParent(gmeTextNote.transform);
            gme9.transform.localScale = Vector3.one;
            gme9.transform.localEulerAngles = Vector3.zero;
            gme9.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号9}$", 7) + new Vector3(-0.3f, 3, 0);

            fuHaos_SYYL.Add(gme9);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号10}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme10 = Instantiate(Resources.Load<GameObject>("fuHao/符号10"));

            gme10.transform.SetParent(gmeTextNote.transform);
            gme10.transform.localScale = Vector3.one;
            gme10.transform.localEulerAngles = Vector3.zero;
            gme10.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号10}$", 7) + new Vector3(-0.25f, 3, 0);

            fuHaos_SYYL.Add(gme10);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号11}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme11 = Instantiate(Resources.Load<GameObject>("fuHao/符号11"));

            gme11.transform.SetParent(gmeTextNote.transform);
            gme11.transform.localScale = Vector3.one;
            gme11.transform.localEulerAngles = Vector3.zero;
            // This case shifts x by -15, where most others shift it by -0.25 or -0.3.
            gme11.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号11}$", 7) + new Vector3(-15f, 3, 0);

            fuHaos_SYYL.Add(gme11);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        // When reached through ReplceStr, the seal symbol is kept in fuHaos_SYYL rather than
        // fuHaos_SYMD.
        if (strSYMD.Contains("${资料}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme12 = Instantiate(Resources.Load<GameObject>("fuHao/201703月溫/[resize]seal-symbol"));

            gme12.transform.SetParent(gmeTextNote.transform);
            gme12.transform.localScale = Vector3.one;
            gme12.transform.localEulerAngles = Vector3.zero;
            gme12.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${资料}$", 1) + new Vector3(0, 0, 0);

            fuHaos_SYYL.Add(gme12);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号12}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme13 = Instantiate(Resources.Load<GameObject>("fuHao/符号12"));

            gme13.transform.SetParent(gmeTextNote.transform);
            gme13.transform.localScale = Vector3.one;
            gme13.transform.localEulerAngles = Vector3.zero;
            // Cases 符号12 and 符号13 pass 0 and add no offset to the returned position.
            gme13.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号12}$", 0);

            fuHaos_SYYL.Add(gme13);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
        if (strSYMD.Contains("${符号13}$"))
        {
            string pattern = "\\${[\\s\\S]*?}\\$";
            Regex re = new Regex(pattern);

            strSYMD = re.Replace(strSYMD, "", 1);

            GameObject gme14 = Instantiate(Resources.Load<GameObject>("fuHao/符号13"));

            gme14.transform.SetParent(gmeTextNote.transform);
            gme14.transform.localScale = Vector3.one;
            gme14.transform.localEulerAngles = Vector3.zero;
            gme14.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "${符号13}$", 0);

            fuHaos_SYYL.Add(gme14);

            gmeTextNote.GetComponent<Text>().text = strSYMD;

            ReplceStr(strSYMD);

            return;
        }
    }

    /// <summary>
    /// Sets the shared Lab3D.mouseState back to 0 and logs "free".
    /// </summary>
    public void unfree()
    {
        print("free");

        Lab3D.mouseState = 0;
    }

    #region OnClick_Button Button
    /// <summary>
    /// Hides the whole panel; Update stops running while it is inactive.
    /// </summary>
    public void OnClick_CloseButton()
    {
        gameObject.SetActive(false);
    }

    #endregion Button

    #region 鼠标与UI交互
    /// <summary>
    /// Adds a new entry on every call, even if the trigger already has one for the same event type,
    /// so repeated calls add more listeners rather than replacing them.
    /// </summary>
    void AddTriggerListener(GameObject obj, EventTriggerType eventID, UnityEngine.Events.UnityAction<BaseEventData> action)
    {
        // Reuses an EventTrigger already on the object, so entries added elsewhere are kept.
        EventTrigger eventTrigger = obj.GetComponent<EventTrigger>();

        if (eventTrigger == null)
        {
            eventTrigger = obj.AddComponent<EventTrigger>();
        }

        // An empty trigger list is replaced with a new empty list; a non-empty one is kept and
        // added to.
        if (eventTrigger.triggers.Count == 0)
        {
            eventTrigger.triggers = new List<EventTrigger.Entry>();
        }

        // The handler is wrapped in a new UnityAction and added to a fresh Entry for this event
        // type.
        UnityEngine.Events.UnityAction<BaseEventData> callback = new UnityEngine.Events.UnityAction<BaseEventData>(action);
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventID;
        entry.callback.AddListener(callback);
        eventTrigger.triggers.Add(entry);
    }

    /// <summary>
    /// Pointer down on a listed object raises the static Lab3D.isMouseCtrlButton flag.
    /// </summary>
    void SetTrue_IsMouseCtrlButton(BaseEventData arg0)
    {
        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// Pointer up clears the flag.
    /// </summary>
    void SetFalse_IsMouseCtrlButton(BaseEventData arg0)
    {
        Lab3D.isMouseCtrlButton = false;
    }
    #endregion
}
