/*
 * Runs a save-file dialog. Start finds the Text under the first child's "文本输入扩展" child. OK checks
 * the entered name against a set of characters, and on the first match it shows one shared message
 * box and keeps the dialog open. Otherwise OK hands the name plus ".expn" to the save routine on
 * the "实验室场景" object and destroys the dialog. Cancel destroys the dialog without saving, and the
 * two input callbacks move the panel while text is being edited.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

//将文字内容保存为文件
public class WriteAsFile : MonoBehaviour
{
    private Text fileText;

    private void Start()
    {
        fileText = transform.GetChild(0).Find("文本输入扩展").GetComponent<Text>();
    }

    private void Update()
    {

    }

    //点击“确定”按钮
    public void OK()
    {
        if (fileText.text == null)
        {
            return;
        }

        string fileName = fileText.text;
        
        // The checks stop at the first forbidden character found, so only one message box appears,
        // whichever character matched.
        if(fileName.Contains("~"))
        {
            Lab3D.ShowMessageBox("提示", "文件名内含有非法字符", 0);
        }
        else if (fileName.Contains("/"))
        {
            Lab3D.ShowMessageBox("提示", "文件名内含有非法字符", 0);
        }
        else if(fileName.Contains("*"))
        {
            Lab3D.ShowMessageBox("提示", "文件名内含有非法字符", 0);
        }
        else if (fileName.Contains("?"))
        {
            Lab3D.ShowMessageBox("提示", "文件名内含有非法字符", 0);
        }
        else if (fileName.Contains(":"))
        {
            Lab3D.ShowMessageBox("提示", "文件名内含有非法字符", 0);
        }
        else if (fileName.Contains("-"))
        {
            Lab3D.ShowMessageBox("提示", "文件名内含有非法字符", 0);
        }
        else if (fileName.Contains("<"))
        {
            Lab3D.ShowMessageBox("提示", "文件名内含有非法字符", 0);
        }
        else if (fileName.Contains(">"))
        {
            Lab3D.ShowMessageBox("提示", "文件名内含有非法字符", 0);
        }
        else if (fileName.Contains(" "))
        {
            Lab3D.ShowMessageBox("提示", "文件名内含有非法字符", 0);
        }
        else if (fileName.Contains("|"))
        {
            Lab3D.ShowMessageBox("提示", "文件名内含有非法字符", 0);
        }
        else
        {
            // The "实验室场景" object must exist when OK runs. For example, input "run1" is saved as
            // "run1.expn".
            GameObject.Find("实验室场景").GetComponent<RunChemLab_S>().SaveToFileKernel(fileName + ".expn");
            // The dialog is destroyed only after the save call returns.
            DestroyImmediate(this.gameObject);
        }
    }

    //点击“取消”按钮
    public void Cancel()
    {
        DestroyImmediate(gameObject);
    }

    //点击输入框
    public void OnInputPointDown()
    {
        // While the input is being edited, the panel sits 100 units above its parent's origin, and
        // OnEndEdit puts it back at the origin.
        gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0, 100, 0);
    }

    public void OnEndEdit()
    {
        gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
    }
}
