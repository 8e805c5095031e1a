/*
 * Writes the process's command-line arguments into text: first their count, then one line per
 * argument tagged with its index.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetImage : MonoBehaviour
{
    public Text text;
    void Start()
    {
        string[] MailBox = System.Environment.GetCommandLineArgs();
        text.text = MailBox.Length.ToString();
        for(int i = 0; i < MailBox.Length; i++)
        {
            text.text = text.text + "\n消息" + i + "; " + MailBox[i];
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
