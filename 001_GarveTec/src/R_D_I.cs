/*
 * Shows an experiment's notes in a six-tab panel. GetStr finds the note whose name matches the
 * scene, and RefreshNotes cuts it into six section strings, each with a header, kept in fields; it
 * then shows the intro. UI_Btn swaps the visible section for each tab, resizes the scroll content
 * and resets the scrollbar one frame later. When the root AllLoadImage has Module 1, the aim and
 * principle tabs go through ReplceSYMD and ReplceStr. These blank each reaction symbol in the
 * shown text and lay a prefab overlay over the spot it held.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class R_D_I : MonoBehaviour
{
    public Text Title;
    /// <summary>
    /// Receives the section text; the overlays are parented to it, and GetPosAtText measures symbol
    /// positions in it.
    /// </summary>
    public Text gmeTextNote;
    public RawImage RunImage;
    public Scrollbar SR;
    /// <summary>
    /// Scroll content whose height follows gmeTextNote.preferredHeight after each text change.
    /// </summary>
    public RectTransform gmeContentNote;

    /// <summary>
    /// Rich-text section strings built by RefreshNotes and shown by UI_Btn, one per tab 0 to 5.
    /// With Module 2, strJieLun and strYuanLi hold the precautions and discussion sections instead
    /// of conclusion and principle.
    /// </summary>
    private string strJianJie;
    private string strMuDi;
    private string strQiCai;
    private string strBuZhou;
    private string strJieLun;
    private string strYuanLi;

    /// <summary>
    /// Raw note text from GetStr; RefreshNotes strips it in place, so it stays in its cleaned form
    /// afterwards.
    /// </summary>
    private string str;
    private bool HaveNote;

    /// <summary>
    /// Last tab chosen through UI_Btn; RefreshNotes shows tab 0's text without changing this.
    /// </summary>
    public int NowShow;

    //⇌等符号实现
    private List<GameObject> fuHaos_SYYL = new List<GameObject>();
    /// <summary>
    /// Holds only the overlay for the aim text's first ⇌. Every other overlay goes to fuHaos_SYYL.
    /// Both lists are emptied of objects only in UI_Btn and RefreshNotes.
    /// </summary>
    private List<GameObject> fuHaos_SYMD = new List<GameObject>();
    /// <summary>
    /// Labels the panel and image with labname, shows raw, then looks up the note by exact name in
    /// AllLoadImage.ab_note. If none matches, only a message is printed, and str and the six
    /// section strings keep what the previous lab left in them.
    /// </summary>
    public void GetStr(string labname,string scenename,Texture raw)
    {
        RunImage.name = Title.text = labname;
        RunImage.texture = raw;

        HaveNote = false;
        foreach (Object name in AllLoadImage.ab_note)
        {
          if(name.name == scenename)
            {
                // The matched object's ToString is taken as the note text.
                str = name.ToString();
                HaveNote = true;
                break;
            }
        }
        if (HaveNote)
            RefreshNotes();
        else
            print("缺少" + scenename);
    }
    public void UI_Dis()
    {
        // Shrinks the panel to zero scale over 0.2 seconds with a DOTween tween.
        transform.DOScale(Vector3.zero, 0.2f);
    }

    //刷新笔记
    public void RefreshNotes()
    {
        // Needs str set by GetStr. The marker lookups below run on the cleaned text, so their
        // content offsets assume every \r is gone and no blank lines remain.
        int i = 0;

        //黑边问题   \r消除
        i = str.IndexOf("\r");
        // Removes each \r one at a time, so \r\n line ends become plain \n before the markers are
        // searched.
        while (i != -1)
        {
            str = str.Substring(0, i) + str.Substring(i + 1, str.Length - i - 1);
            i = str.IndexOf("\r");
        }

        //黑边问题   \n\n消除
        i = str.IndexOf("\n\n");
        // Drops the first \n of each pair until none is left, so any run of line breaks collapses
        // to one: a, three \n, b becomes a, two \n, b, then a, one \n, b.
        while (i != -1)
        {
            str = str.Substring(0, i) + str.Substring(i + 1, str.Length - i - 1);
            i = str.IndexOf("\n\n");
        }

        #region 实验简介 实验目的 实验器材 实验步骤 实验结论 实验原理 start - end

        // Each section lies between its [name start] and [name end] markers. For a four-character
        // name the start marker is 12 characters, so start + 13 also skips the line break after
        // it. Length end - start - 14 then stops before the line break ahead of the end marker:
        // with start 0 and end 40 the body is characters 13 to 38. A start with no end after it
        // makes Substring throw.
        int start = str.IndexOf("[实验简介 start]");
        int end = str.IndexOf("[实验简介 end]");
        // Each section string opens with its title in size-26 white rich text and a blank line; a
        // missing start marker leaves the header alone.
        if (start == -1)
            strJianJie = "<size=26><color=#ffffffff>实验简介 :</color></size>\n\n";
        else
            strJianJie = "<size=26><color=#ffffffff>实验简介 :</color></size>\n\n" + str.Substring(start + 13, end - start - 14);

        start = str.IndexOf("[实验目的 start]");
        end = str.IndexOf("[实验目的 end]");
        if (start == -1)
            strMuDi = "<size=26><color=#ffffffff>实验目的 :</color></size>\n\n";
        else
            strMuDi = "<size=26><color=#ffffffff>实验目的 :</color></size>\n\n" + str.Substring(start + 13, end - start - 14);

        start = str.IndexOf("[实验器材 start]");
        end = str.IndexOf("[实验器材 end]");
        // Module 1 only changes this section's title; the markers searched are the same.
        if ( transform.root.GetComponent<AllLoadImage>().Module == 1 )
        {
            if (start == -1)
                strQiCai = "<size=26><color=#ffffffff>实验用品 :</color></size>\n\n";
            else
                strQiCai = "<size=26><color=#ffffffff>实验用品 :</color></size>\n\n" + str.Substring(start + 13, end - start - 14);
        }
        else
        {
            if (start == -1)
                strQiCai = "<size=26><color=#ffffffff>实验器材 :</color></size>\n\n";
            else
                strQiCai = "<size=26><color=#ffffffff>实验器材 :</color></size>\n\n" + str.Substring(start + 13, end - start - 14);
        }

        start = str.IndexOf("[实验步骤 start]");
        end = str.IndexOf("[实验步骤 end]");
        if (start == -1)
            strBuZhou = "<size=26><color=#ffffffff>实验步骤 :</color></size>\n\n";
        else
            strBuZhou = "<size=26><color=#ffffffff>实验步骤 :</color></size>\n\n" + str.Substring(start + 13, end - start - 14);

        // With Module 2, tabs 4 and 5 show the precautions and discussion sections, read from
        // their own markers, in place of conclusion and principle.
        if(transform.root.GetComponent<AllLoadImage>().Module == 2)
        {
            start = str.IndexOf("[注意事项 start]");
            end = str.IndexOf("[注意事项 end]");
            if (start == -1)
                strJieLun = "<size=26><color=#ffffffff>注意事项 :</color></size>\n\n";
            else
                strJieLun = "<size=26><color=#ffffffff>注意事项 :</color></size>\n\n" + str.Substring(start + 13, end - start - 14);

            start = str.IndexOf("[讨论与思考 start]");
            end = str.IndexOf("[讨论与思考 end]");
            if (start == -1)
                strYuanLi = "<size=26><color=#ffffffff>讨论与思考 :</color></size>\n\n";
            else
                strYuanLi = "<size=26><color=#ffffffff>讨论与思考 :</color></size>\n\n" + str.Substring(start + 13, end - start - 14);
        }
        else
        {
            start = str.IndexOf("[实验结论 start]");
            end = str.IndexOf("[实验结论 end]");
            if (start == -1)
                strJieLun = "<size=26><color=#ffffffff>实验结论 :</color></size>\n\n";
            else
                strJieLun = "<size=26><color=#ffffffff>实验结论 :</color></size>\n\n" + str.Substring(start + 13, end - start - 14);

            start = str.IndexOf("[实验原理 start]");
            end = str.IndexOf("[实验原理 end]");
            if (start == -1)
                strYuanLi = "<size=26><color=#ffffffff>实验原理 :</color></size>\n\n";
            else
                strYuanLi = "<size=26><color=#ffffffff>实验原理 :</color></size>\n\n" + str.Substring(start + 13, end - start - 14);
        }

        #endregion 实验简介 实验目的 实验器材 实验步骤 实验结论 实验原理 start - end


        // Overlays belong to the text of the tab shown before, so they go before the intro
        // replaces it.
        foreach (GameObject fuHao in fuHaos_SYYL) Destroy(fuHao);
        foreach (GameObject fuHao in fuHaos_SYMD) Destroy(fuHao);
        // Shows tab 0 but leaves NowShow and the tab marker where they were. The height that
        // follows works as in UI_Btn, from the intro text.
        gmeTextNote.text = strJianJie;
        //适应性
        gmeContentNote.sizeDelta = new Vector2(0, gmeTextNote.preferredHeight / 2 + 4);
    }

    /// <summary>
    /// Switches to tab i, 0 to 5: destroys old overlays, moves the tab marker through OnImageMove
    /// on the first child, and shows that section. Any other i still does the first two steps but
    /// leaves the text as it was.
    /// </summary>
    public void UI_Btn(int i)
    {
        if (fuHaos_SYYL.Count != 0)
        {
            for (int k = 0; k < fuHaos_SYYL.Count; k++)
            {
                Destroy(fuHaos_SYYL[k]);
            }
        }
        if(fuHaos_SYMD.Count != 0)
        {
            for (int k = 0; k < fuHaos_SYMD.Count; k++)
            {
                Destroy(fuHaos_SYMD[k]);
            }
        }

        NowShow = i;
        transform.GetChild(0).GetComponent<OnImageMove>().UI_MoveImage(i);
        if (i == 0)
        {
            gmeTextNote.text = strJianJie;
        }
        else if (i == 1)
        {
            gmeTextNote.text = strMuDi;
            // Overlays are built only for Module 1, and only on the aim and principle tabs;
            // elsewhere symbols stay as plain text.
            if (transform.root.GetComponent<AllLoadImage>().Module == 1)
            {
                // The section was shown just above because ReplceSYMD and ReplceStr locate each
                // symbol in the shown text before blanking it.
                ReplceSYMD(strMuDi);
            }
        }
        else if (i == 2)
        {
            gmeTextNote.text = strQiCai;
        }
        else if (i == 3)
        {
            gmeTextNote.text = strBuZhou;
        }
        else if (i == 4)
        {
            gmeTextNote.text = strJieLun;
        }
        else if (i == 5)
        {
            gmeTextNote.text = strYuanLi;
            if(transform.root.GetComponent<AllLoadImage>().Module == 1)
            {
                ReplceStr(strYuanLi);
            }
        }

        // Height is taken after any symbol swaps, from the text as now shown: a preferred height
        // of 600 gives 600 / 2 + 4 = 304. An x of 0 leaves the width to the anchors.
        gmeContentNote.sizeDelta = new Vector2(0, gmeTextNote.preferredHeight / 2+4);

        // The scrollbar is optional; when set, its value becomes 1 one frame later.
        if (SR != null)
            StartCoroutine(SetValue(SR));
    }
    private IEnumerator SetValue(Scrollbar _scrollbar)
    {
        // Waits one frame so the value is set after the frame in which the text and content size
        // changed.
        yield return null;
        _scrollbar.value = 1f;
    }

    /// <summary>
    /// Handles only the first ⇌ of the aim text, with its own prefab offset, then passes the rest
    /// to ReplceStr. With no ⇌ it does nothing, and ReplceStr is not run, so other symbols on the
    /// aim tab stay as plain text.
    /// </summary>
    private void ReplceSYMD(string strSYMD)
    {
        if (strSYMD.Contains("⇌"))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("⇌");
            // A count of 1 replaces only the first match. Only the local copy changes here; the
            // shown text keeps the ⇌ until below.
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/KeNi"));
            // Setting parent keeps the world transform, so scale and rotation are reset to local
            // values right after.
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localEulerAngles = Vector3.zero;
            // Placed from the shown text, which still contains the ⇌, so the lookup can find it.
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "⇌", 1) + new Vector3(-2, 0, 0);
            fuHaos_SYMD.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
    }

    /// <summary>
    /// Each call handles one occurrence of the first token found, in the fixed order below. It
    /// blanks that occurrence, places the matching prefab where the token sits in the shown text,
    /// shows the new string and recurses. Tokens become only spaces, which match no token, so each
    /// call removes one and the recursion ends once none remain; its depth equals the number of
    /// tokens replaced. The shown text must equal strSYMD on entry.
    /// </summary>
    private void ReplceStr(string strSYMD)
    {
        #region VR功能实验替换

        // None of the patterns has regex metacharacters, so each matches literally; one occurrence
        // is replaced per call even when a token repeats.
        if (strSYMD.Contains("=加热="))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("=加热=");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/ReactionConditionHeat_C"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            // The position is read from the shown text, which still holds the token; the fixed
            // vector shifts the prefab from that point.
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "=加热=", 7) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            // Returning after the recursive call keeps each call to a single token; the remaining
            // checks run inside the recursion.
            return;
        }
        if (strSYMD.Contains("=催化剂="))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("=催化剂=");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/ReactionConditionCatalyst_C"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "=催化剂=", 10) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        if (strSYMD.Contains("=点燃="))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("=点燃=");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/ReactionConditionIgnite_C"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "=点燃=", 7) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        if (strSYMD.Contains("=高温="))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("=高温=");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/ReactionConditionHighTemperature_C"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "=高温=", 7) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        if (strSYMD.Contains("=通电="))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("=通电=");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/ReactionConditionPowerOn_C"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "=通电=", 7) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        // Checked after the named =…= conditions above; none of those contains two adjacent =
        // signs, so this check cannot take part of them.
        if (strSYMD.Contains("=="))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("==");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/ReactionLongTheEqualsSign_C"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "==", 1) + new Vector3(0, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }

        #endregion VR功能实验替换

        // Check order decides who claims shared characters: in 水→△→, 水→△ is checked before →△→ and
        // blanked first, so →△→ no longer matches.
        if (strSYMD.Contains("水→△"))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("水→△");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/Shui_JiaRe"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "水→△", 7) + new Vector3(0, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        if (strSYMD.Contains("乙→△"))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("乙→△");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/YiChun_JiaRe"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "乙→△", 7) + new Vector3(0, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        if (strSYMD.Contains("硫酸→170"))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("硫酸→170");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/H2SO4_170_C"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "硫酸→170", 7) + new Vector3(-0.1f, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        if (strSYMD.Contains("→△→"))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("→△→");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/Heat"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "→△→", 7) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        if (strSYMD.Contains("=高温、高压、催化剂="))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("=高温、高压、催化剂=");
            // This token is blanked with eight spaces; the other condition tokens get four.
            strSYMD = re.Replace(strSYMD, "        ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/TPCKeNi"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "=高温、高压、催化剂=", 7) + new Vector3(4.4f, 3, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        if (strSYMD.Contains("⇌"))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("⇌");
            strSYMD = re.Replace(strSYMD, "    ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/KeNi"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "⇌", 7) + new Vector3(-3, 0, 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        if (strSYMD.Contains("↓"))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("↓");
            // Arrows get one space each, so the text after them shifts less than after a condition
            // token.
            strSYMD = re.Replace(strSYMD, " ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/ReactionSolid"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "↓", 0);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        if (strSYMD.Contains("↑"))
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("↑");
            strSYMD = re.Replace(strSYMD, " ", 1);
            //生成对象
            GameObject Go = Instantiate(Resources.Load<GameObject>("Interface/ReactionCondition/ReactionGas"));
            Go.transform.parent = gmeTextNote.transform;
            Go.transform.localScale = Vector3.one;
            Go.transform.localPosition = TextMoveHelper.GetPosAtText(transform.root.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "↑", 1);
            fuHaos_SYYL.Add(Go);
            //重新刷新文本
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
    }
}
