using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tip panel of an experiment: its title, which names the step it is at (buZhou, read by the
/// scenes to show a step's tip once), and a message. The one in the scene registers itself as
/// _instance.
/// </summary>
public class _MessageTiShi_S : MonoBehaviour
{
    public static _MessageTiShi_S _instance;
    public Text buZhou;
    public Text message;

    void Awake()
    {
        _instance = this;
    }

    public void ShowMessage(string strTitle, string strMessage)
    {
        gameObject.SetActive(true);
        if (buZhou != null) buZhou.text = strTitle;
        if (message != null) message.text = strMessage;
    }
}
