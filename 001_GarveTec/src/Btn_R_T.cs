/*
 * Opens and closes TopPanle from this button and tints the button's first child image orange while
 * the panel is open, white otherwise. IsClick holds the open state, so UI_Enter and UI_Exit only
 * change the tint while the panel is closed. CLick toggles the panel, and ClickOut closes it from
 * elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Btn_R_T : MonoBehaviour
{
    public GameObject TopPanle;
    /// <summary>
    /// True while the panel is open; it keeps the hover handlers from overwriting the orange open
    /// tint.
    /// </summary>
    bool IsClick;

    void Start()
    {
        TopPanle.SetActive(false);
    }
     
    void Update()
    {
    }

    public void UI_Enter()
    {
        if (IsClick == false)
        {
            transform.GetChild(0).GetComponent<Image>().color = new Color(255/255f, 159 / 255f, 54 / 255f);
        }
    }

    public void UI_Exit()
    {
        if (IsClick == false)
        {
            transform.GetChild(0).GetComponent<Image>().color = Color.white;
        }
    }

    public void UI_Panle_Enter()
    {
    }

    public void UI_Panle_Exit()
    {
    }

    public void CLick()
    {
        // The tint and flag follow the state before the toggle, so the panel is flipped last; if
        // it were flipped first, the colors would invert.
        if (TopPanle.activeSelf == true)
        {
            transform.GetChild(0).GetComponent<Image>().color = Color.white;
            IsClick = false;
        }
        else
        {
            transform.GetChild(0).GetComponent<Image>().color = new Color(255 / 255f, 159 / 255f, 54 / 255f);
            IsClick = true;
        }
        TopPanle.SetActive(!TopPanle.activeSelf);
    }

    public void ClickOut()
    {
        if (IsClick == true)
        {
            IsClick = false;
            transform.GetChild(0).GetComponent<Image>().color = Color.white;
            TopPanle.SetActive(false);
        }
    }
}
