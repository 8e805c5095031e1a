/*
 * Pop-up notice with two styles that hides itself four seconds after ShowMessage. ShowMessage
 * activates the object, picks the style child from type and sets the text. It then places the box
 * just above __PanelGameRect or __PanelBuZhou, whichever is found first. Update counts the timer
 * down while the object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Message_S : MonoBehaviour
{
    GameObject JingZenvano, TiShi;
    Text tishi_text;
    /// <summary>
    /// Seconds left before the box hides; 0 means no countdown is running.
    /// </summary>
    float time_TiShi;

    private void Awake()
    {
        JingZenvano = transform.Find("JingZenvano").gameObject;
        TiShi = transform.Find("TiShi").gameObject;
        tishi_text = transform.Find("Message").GetComponent<Text>();
    }

    void Update()
    {
        if (time_TiShi > 0)
        {
            time_TiShi -= Time.deltaTime;
            if (time_TiShi <= 0)
            {
                // Reset to 0 so the countdown stops instead of going negative.
                time_TiShi = 0f;
                gameObject.SetActive(false);
            }
        }
    }

    public void ShowMessage(string strMessage, int type)
    {
        gameObject.SetActive(true);

        // A null message hides the box at once and leaves the timer unchanged.
        if (strMessage == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // Any type other than 0 or 1 keeps the previous style and text.
        if (type == 0)
        {
            JingZenvano.SetActive(false);
            TiShi.SetActive(true);
            tishi_text.text = strMessage;
        }
        else if (type == 1)
        {
            JingZenvano.SetActive(true);
            TiShi.SetActive(false);
            tishi_text.text = strMessage;
        }

        GameObject gmeTmp = GameObject.Find("__PanelGameRect");
        if (gmeTmp != null)
        {
            // The y offset is half the panel height plus half the box height; for a panel at y 100
            // and 200 high with a box 40 high, the box goes to y 100 + 120 = 220.
            transform.GetComponent<RectTransform>().anchoredPosition = gmeTmp.GetComponent<RectTransform>().anchoredPosition
                + new Vector2(0, gmeTmp.GetComponent<RectTransform>().sizeDelta.y + transform.GetComponent<RectTransform>().sizeDelta.y) * 0.5f;
        }
        else
        {
            gmeTmp = GameObject.Find("__PanelBuZhou");
            if (gmeTmp != null)
            {
                transform.GetComponent<RectTransform>().anchoredPosition = gmeTmp.GetComponent<RectTransform>().anchoredPosition
                    + new Vector2(0, gmeTmp.GetComponent<RectTransform>().sizeDelta.y + transform.GetComponent<RectTransform>().sizeDelta.y) * 0.5f;
            }
            else
            {
                // With neither panel found, the box sits half its own height above the origin.
                transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, transform.GetComponent<RectTransform>().sizeDelta.y) * 0.5f;
            }
        }

        // Each call restarts the full four seconds.
        time_TiShi = 4f;
    }
}
