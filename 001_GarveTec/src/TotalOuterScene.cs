/*
 * Launcher screen. On start it loads an exit password from Password.txt in the data folder,
 * creating the file with a default value if it is absent, switches to full screen at the last
 * listed resolution, and sets isChuZhong from the data path. OnClickForSubject starts an external
 * executable under the data folder's parent, chosen by subject name and isChuZhong. Close shows
 * the password panel, OK quits only on an exact match, and Cancel clears and hides the panel.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class TotalOuterScene : MonoBehaviour
{

    private string Password;

    private InputField inputFiled;

    private Text debug;

    private bool isChuZhong = true;

   private void Start()
    {
        //先读取有无密码
        if (File.Exists(Application.dataPath + "/Password.txt"))
        {
            // The file text is compared exactly in OK, so any whitespace in the file must be typed
            // as well.
            Password = File.ReadAllText(Application.dataPath + "/Password.txt");
        }
        else
        {
            File.WriteAllText(Application.dataPath + "/Password.txt", "000000");
            Password = "000000";
        }
        inputFiled = transform.Find("PassWord/InputField").GetComponent<InputField>();
        debug = GameObject.Find("DeBug").GetComponent<Text>();

        Resolution[] allRes = Screen.resolutions;
        // The last entry of Screen.resolutions is used, and the game runs full screen at that
        // size.
        Screen.SetResolution(allRes[allRes.Length - 1].width, allRes[allRes.Length - 1].height, true);
        Screen.fullScreen = true;

        // A data path containing a specific folder name clears isChuZhong, so OnClickForSubject
        // then starts the alternate executables for the first three subjects.
        if (Application.dataPath.Contains("矩道高中3D实验室"))
        {
            isChuZhong = false;
        }
    }

    void Update()
    {


    }
    public void OnClickForSubject(string progressName)
    {
        // Takes dataPath up to and including its last '/', which is the parent of the data folder;
        // for example, "C:/App/Game_Data" gives "C:/App/".
        string DatePath = Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/") + 1);
        if (progressName == "JDPhysical_Chu")
        {
            if(isChuZhong)
            {
                Process.Start(DatePath+"/JDPhysical_Chu(Pro)/JDPhysical_Chu_Pro/" + progressName + ".exe");
            }
            else
            {
                Process.Start(DatePath + "/JDPhysical_Zenvano(Pro)/JDPhysical_Zenvano_Pro/" +  "JDPhysical_Zenvano" + ".exe");
            }
        }
        else if (progressName =="JDChemistry_Chu")
        {
            if (isChuZhong)
            {
                Process.Start(DatePath + "/JDChemistry_Chu(Pro)/JDChemistry_Chu_Pro/" + progressName + ".exe");
            }
            else
            {
                Process.Start(DatePath + "/JDChemistry_Zenvano(Pro)/JDChemistry_Zenvano_Pro/" + "JDChemistry_Zenvano" + ".exe");
            }
        }
        else if (progressName == "JDBiology_Chu")
        {
            if (isChuZhong)
            {
                Process.Start(DatePath + "/JDBiology_Chu(Pro)/JDBiology_Chu_Pro/" + progressName + ".exe");
            }
            else
            {
                Process.Start(DatePath + "/JDBiology_Zenvano(Pro)/JDBiology_Zenvano_Pro/" + "JDBiology_Zenvano"+ ".exe");
            }
            
        }
        else if (progressName == "JDScience")
        {
            // This subject ignores isChuZhong; a name matching no branch starts nothing.
            Process.Start(DatePath + "/JDScience(Pro)/JDScience_Pro/" + progressName + ".exe");
        }
    }
    public void Close()
    {
        // Close only opens the password panel; quitting happens in OK.
        if (!transform.Find("PassWord").gameObject.activeSelf)
        {
            transform.Find("PassWord").gameObject.SetActive(true);
        }
    }
    public void Cancel()
    {
        inputFiled.text = string.Empty;
        transform.Find("PassWord").gameObject.SetActive(false);
    }
    public void OK()
    {
        if (inputFiled.text.Equals(Password))
        {
            Application.Quit();
        }
        else
        {
            // The wrong marker is a child of PassWord, so Cancel hides it along with the panel,
            // but nothing here deactivates it.
            transform.Find("PassWord/wrong").gameObject.SetActive(true);
        }
    }
}
