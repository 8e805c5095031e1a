/*
 * Loads the rule text resource and cuts out the section for rule numButton + 1. It splits that
 * section into lines and shows the first line, minus its leading number characters, as the title.
 * The following lines fill up to five text boxes, and the boxes a rule does not use are
 * deactivated. Each box is then sized to its text at a fixed width of 860 and stacked downward
 * with a 14 unit gap.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class lordetia_RulesSettingText : MonoBehaviour
{
    public GameObject tt1;
    public GameObject tt2;
    public GameObject tt3;
    public GameObject tt4;
    public GameObject tt5;
    public GameObject Ttitle;

    private void Start()
    {
        string ruleText = Resources.Load("Texts/RuleChemi").ToString();
        // numButton counts from zero, so a numButton of 4 selects rule 5, with markers "5Title"
        // and "SectionEnd5".
        int ruleNumber = lordetia_RulesSetting.numButton + 1;
        int startIndex = ruleText.IndexOf(ruleNumber.ToString() + "Title");
        int endIndex = ruleText.IndexOf("SectionEnd" + ruleNumber.ToString());
        // The section runs from the start of the title marker up to, but not including, the end
        // marker. If either marker is missing, IndexOf returns -1 and Substring throws.
        ruleText = ruleText.Substring(startIndex, endIndex - startIndex);//√

        // Rules are grouped by how many body lines they show: these show four, and tt5 is hidden.
        if (ruleNumber == 1 || ruleNumber == 2 || ruleNumber == 6 || ruleNumber == 11 || ruleNumber == 15)
        {
            string[] mb = ruleText.Split('\n');
            // The title drops one leading character per digit of the rule number plus one more, so
            // rule 6 drops two characters and rule 11 drops three.
            if (ruleNumber < 10)
            {
                Ttitle.GetComponent<Text>().text = mb[0].Substring(2, mb[0].Length - 2);//√
            }
            else
            {
                Ttitle.GetComponent<Text>().text = mb[0].Substring(3, mb[0].Length - 3);//√
            }
            tt1.GetComponent<Text>().text = mb[1];
            tt2.GetComponent<Text>().text = mb[2];
            tt3.GetComponent<Text>().text = mb[3];
            tt4.GetComponent<Text>().text = mb[4];
            tt5.SetActive(false);
        }
        else if (ruleNumber == 9 || ruleNumber == 10 || ruleNumber == 13 || ruleNumber == 14)
        {
            string[] ks = ruleText.Split('\n');
            if (ruleNumber < 10)
            {
                Ttitle.GetComponent<Text>().text = ks[0].Substring(2, ks[0].Length - 2);//√
            }
            else
            {
                Ttitle.GetComponent<Text>().text = ks[0].Substring(3, ks[0].Length - 3);//√
            }
            tt1.GetComponent<Text>().text = ks[1];
            tt2.GetComponent<Text>().text = ks[2];
            tt3.SetActive(false);
            tt4.SetActive(false);
            tt5.SetActive(false);
        }
        else if (ruleNumber == 4 || ruleNumber == 7 || ruleNumber == 8)
        {
            string[] cs = ruleText.Split('\n');
            // Rules 3, 4, 7 and 8 each have a single digit, so two characters are always dropped.
            Ttitle.GetComponent<Text>().text = cs[0].Substring(2, cs[0].Length - 2);//√
            tt1.GetComponent<Text>().text = cs[1];
            tt2.GetComponent<Text>().text = cs[2];
            tt3.GetComponent<Text>().text = cs[3];
            tt4.SetActive(false);
            tt5.SetActive(false);
        }
        else if (ruleNumber == 3)
        {
            string[] am = ruleText.Split('\n');
            Ttitle.GetComponent<Text>().text = am[0].Substring(2, am[0].Length - 2);//√
            tt1.GetComponent<Text>().text = am[1];
            tt2.SetActive(false);
            tt3.SetActive(false);
            tt4.SetActive(false);
            tt5.SetActive(false);
        }
        else if (ruleNumber == 5 || ruleNumber == 12)
        {
            // Rules 5 and 12 are the only ones that fill all five boxes.
            string[] es = ruleText.Split('\n');
            if (ruleNumber < 10)
            {
                Ttitle.GetComponent<Text>().text = es[0].Substring(2, es[0].Length - 2);//√
            }
            else
            {
                Ttitle.GetComponent<Text>().text = es[0].Substring(3, es[0].Length - 3);//√
            }
            tt1.GetComponent<Text>().text = es[1];
            tt2.GetComponent<Text>().text = es[2];
            tt3.GetComponent<Text>().text = es[3];
            tt4.GetComponent<Text>().text = es[4];
            tt5.GetComponent<Text>().text = es[5];
        }

        // Heights are read after the text is assigned, and all five boxes are measured, the
        // deactivated ones included.
        float h1 = tt1.GetComponent<Text>().preferredHeight;
        float h2 = tt2.GetComponent<Text>().preferredHeight;
        float h3 = tt3.GetComponent<Text>().preferredHeight;
        float h4 = tt4.GetComponent<Text>().preferredHeight;
        float h5 = tt5.GetComponent<Text>().preferredHeight;
        tt1.GetComponent<RectTransform>().sizeDelta = new Vector2(860, h1);
        tt2.GetComponent<RectTransform>().sizeDelta = new Vector2(860, h2);
        tt3.GetComponent<RectTransform>().sizeDelta = new Vector2(860, h3);
        tt4.GetComponent<RectTransform>().sizeDelta = new Vector2(860, h4);
        tt5.GetComponent<RectTransform>().sizeDelta = new Vector2(860, h5);
        // These are the centres of the boxes if their pivots are centred. The first centre sits at
        // -160 for a 66-high box and moves down by half of any extra height, so the top stays at
        // -127; for example, h1 = 100 gives y1 = -177.
        float y1 = -160 - (tt1.GetComponent<Text>().preferredHeight - 66) / 2;
        // Each centre lies half of both heights plus 14 below the previous one; for example, y1 =
        // -177, h1 = 100 and h2 = 40 give y2 = -261.
        float y2 = y1 - 14 - h1 / 2 - h2 / 2;
        float y3 = y2 - 14 - h2 / 2 - h3 / 2;
        float y4 = y3 - 14 - h3 / 2 - h4 / 2;
        float y5 = y4 - 14 - h4 / 2 - h5 / 2;
        tt1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y1);
        tt2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y2);
        tt3.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y3);
        tt4.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y4);
        tt5.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, y5);
    }

    private void Update()
    {

    }
}
