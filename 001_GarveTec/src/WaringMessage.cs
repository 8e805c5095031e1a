/*
 * Shows a single on-screen message panel with either a warning icon or a tips icon beside the
 * text, and hides the panel again after a countdown. The first instance to wake becomes the static
 * _instance that other code can call. Each Show method writes the text, sizes the text box to the
 * text's preferred width, activates the matching icon and positions it from that width. Update
 * then counts hideTime down each frame and deactivates the panel once the count drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaringMessage : MonoBehaviour {

    public static WaringMessage _instance;
    // Names chm_zenvano_035_S uses; no file names a hidden-strings key for them, so each is its own name.
    public const string strHelp = nameof(strHelp);
    public const string strTipsWaring = nameof(strTipsWaring);

    public GameObject waringPanel;
    public Text waringText;

    public GameObject TiShi;
    public GameObject JinZenvano;

    float hideTime;
    float timer;

    void Awake() {
        // Only the first instance is kept; a later instance leaves _instance alone but still hides
        // its own panel.
        if (_instance == null)
        {
            _instance = this;
        }
        waringPanel.SetActive(false);
    }
    // Update is called once per frame
    void Update ()
    {       
        if (waringPanel.activeSelf)
        {
            // A hideTime of zero or less is never counted down, so a message shown with such a
            // timer stays visible.
            if (hideTime > 0)
            {
                hideTime -= Time.deltaTime;
                if (hideTime < 0) {
                    waringPanel.SetActive(false);
                }
            }           
        }        
    }
    public void ShowWarningMesssage(string message,int type,float timer) {
        hideTime = timer;
        waringPanel.SetActive(true);
        waringText.text = message;
        waringText.GetComponent<RectTransform>().sizeDelta = new Vector2(waringText.preferredWidth, 48);    

        if (type == 1)//警告
        {
            JinZenvano.SetActive(true);
            TiShi.SetActive(false);
            // The icon's x offset shrinks as the text grows: a text 200 wide gives 185 - 200/4 =
            // 135.
            JinZenvano.GetComponent<RectTransform>().anchoredPosition = new Vector2(185f - waringText.GetComponent<RectTransform>().sizeDelta.x / 4, 0);
        }
        else//提示
        {
            JinZenvano.SetActive(false);
            TiShi.SetActive(true);
            TiShi.GetComponent<RectTransform>().anchoredPosition = new Vector2(185f - waringText.GetComponent<RectTransform>().sizeDelta.x / 4, 0);
        }
    }

    //警告
    public void ShowMessageJinZenvano(string message)
    {
        // Both shortcut methods use a fixed display time of three seconds.
        hideTime = 3;
        TiShi.SetActive(false);
        waringText.text = message;
        waringText.GetComponent<RectTransform>().sizeDelta = new Vector2(waringText.preferredWidth, 48);
        waringPanel.SetActive(true);
        JinZenvano.SetActive(true);       
        JinZenvano.GetComponent<RectTransform>().anchoredPosition = new Vector2(185f - waringText.GetComponent<RectTransform>().sizeDelta.x / 4, 0);
    }
    //提示
    public void ShowMessageTiShi(string message)
    {
        hideTime = 3;
        waringText.text = message;
        waringText.GetComponent<RectTransform>().sizeDelta = new Vector2(waringText.preferredWidth, 48);
        waringPanel.SetActive(true);
        JinZenvano.SetActive(false);
        TiShi.SetActive(true);
        TiShi.GetComponent<RectTransform>().anchoredPosition = new Vector2(185f - waringText.GetComponent<RectTransform>().sizeDelta.x / 4, 0);
    }
}
