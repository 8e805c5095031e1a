/*
 * Half a second after Awake, reads the integer on the first line of Config.txt into
 * ChemCommon.FcsStyle. The file sits in the part of the data path before the last "Assembi"; if it
 * is missing, it is first created holding 4.
 */
using System.IO;
using UnityEngine;

public class ConfigOfFCS : MonoBehaviour
{
    private void Awake()
    {
        this.url = Application.dataPath;
        this.End = this.url.LastIndexOf("Assembi");
        base.Invoke("GetText", 0.5f);
    }

    public void GetText()
    {
        if (File.Exists(this.url.Substring(0, this.End) + "Config.txt"))
        {
            string[] lines = File.ReadAllLines(this.url.Substring(0, this.End) + "Config.txt");
            ChemCommon.FcsStyle = int.Parse(lines[0]);
            return;
        }
        StreamWriter streamWriter = new FileInfo(this.url.Substring(0, this.End) + "Config.txt").CreateText();
        streamWriter.WriteLine("4");
        streamWriter.Close();
        streamWriter.Dispose();
        // The file now exists, so this second call takes the read branch and sets FcsStyle to 4.
        this.GetText();
    }

    private string url;

    private int End;
}
