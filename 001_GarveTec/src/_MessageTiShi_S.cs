using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tip panel of an experiment: a title and a message, plus the current step text (buZhou).
/// The one in the scene registers itself as _instance.
/// </summary>
public class _MessageTiShi_S : MonoBehaviour
{
    public static _MessageTiShi_S _instance;
    public Text title;
    public Text message;
    public Text buZhou;

    void Awake()
    {
        _instance = this;
    }

    public void ShowMessage(string strTitle, string strMessage)
    {
        gameObject.SetActive(true);
        if (title != null) title.text = strTitle;
        if (message != null) message.text = strMessage;
    }
}
