/*
 * Step message box that shows a step number and its text, moving higher when the text needs more
 * than one line.
 */
using UnityEngine;
using UnityEngine.UI;

public class _MessageBuZhou_S : MonoBehaviour
{
    public Text message_Text;
    public Text num_Text;

    int i;
    float height;

    void Start()
    {
        // The children are looked up by name, replacing any Text references assigned beforehand.
        message_Text = transform.Find("Message").GetComponent<Text>();
        num_Text = transform.Find("NumText").GetComponent<Text>();

        // Text taller than 20 units puts the box at y 30; otherwise it goes to y 10, the same rule
        // SendMessageBuZhou uses.
        if (message_Text.preferredHeight > 20)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 30f);
        }
        else
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10f);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SendMessageBuZhou(string num, string message)
    {

        num_Text.text = num;
        message_Text.text = message;
        if (message_Text.preferredHeight > 20)
        {//两行
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 30f);
        }
        else
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10f);
        }
    }
}
