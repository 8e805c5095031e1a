/*
 * Highlights the tab buttons in MovePos. A highlighted tab gets white text and the ColorBlock of
 * MovePos[0], and other tabs get the text color and ColorBlock of MovePos[1], both captured in
 * Start. The tab at the parent R_D_I's NowShow is the one being shown, and the hover handlers
 * never touch it. ReSe makes tab 0 the shown tab again. MovePos needs at least two entries, and
 * Start must run before any handler.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OnImageMove : MonoBehaviour
{
    public GameObject MoveImage;
    public GameObject[] MovePos;
    Color colnor;
    ColorBlock BtnNor;
    ColorBlock BtnBlack;
    Color TextCol =Color.white;
    void Start()
    {
        colnor = MovePos[1].transform.GetChild(0).GetComponent<Text>().color;
        BtnNor = MovePos[1].GetComponent<Button>().colors;
        BtnBlack = MovePos[0].GetComponent<Button>().colors;
    }
    public void UI_MoveImage(int Num)
    {
        for (int i = 0; i < MovePos.Length; i++)
        {
            // The shown tab is skipped so it keeps its highlight. For example, with NowShow 0 and
            // Num 2, tab 2 is highlighted, tab 1 is set to normal and tab 0 is left alone.
            if (i != transform.parent.GetComponent<R_D_I>().NowShow)
            {
                if (i != Num)
                {
                    MovePos[i].transform.GetChild(0).GetComponent<Text>().color = colnor;
                    MovePos[i].GetComponent<Button>().colors = BtnNor;
                }
                else
                {
                    MovePos[i].transform.GetChild(0).GetComponent<Text>().color = TextCol;
                    MovePos[i].GetComponent<Button>().colors = BtnBlack;
                }
            }

        }

    }
    public void UI_MoveExit(int Num)
    {
        if (Num != transform.parent.GetComponent<R_D_I>().NowShow)
        {
            MovePos[Num].transform.GetChild(0).GetComponent<Text>().color = colnor;
            MovePos[Num].GetComponent<Button>().colors = BtnNor;
        }
    }
    public void ReSe()
    {
        for (int i = 0; i < MovePos.Length; i++)
        {
            MovePos[i].transform.GetChild(0).GetComponent<Text>().color = colnor;
            MovePos[i].GetComponent<Button>().colors = BtnNor;
        }
        MovePos[0].transform.GetChild(0).GetComponent<Text>().color = TextCol;
        MovePos[0].GetComponent<Button>().colors = BtnBlack;
        // NowShow is reset to 0 so later hover calls leave tab 0 highlighted.
        transform.parent.GetComponent<R_D_I>().NowShow = 0;
    }
}
