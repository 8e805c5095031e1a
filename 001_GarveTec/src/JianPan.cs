/*
 * On-screen keypad that edits whatever InputField is assigned to it: keys append text, Backspace
 * trims the last character, ClearAll empties the field, and PointDown hides the keypad.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * Description:     UGUI数字键盘和输入框
 */
public class JianPan : MonoBehaviour
{
    public InputField input;//要控制输入的InputField
    public string TEXT;

    //添加数字字符串在末尾
    public void ClickKey(string character)
    {
        input.text += character;//向指定控件后追加文本
        // The combined text is saved here so it can be written back after the field is emptied and
        // refocused.
        TEXT = input.text;
        input.text = string.Empty;
        input.ActivateInputField();
        input.text = TEXT;
    }

    //删除末尾数字
    public void Backspace()
    {
        if (input.text.Length > 0)
        {
            input.text = input.text.Substring(0, input.text.Length - 1);
        }
    }

    //清除输入框所有文本
    public void ClearAll()
    {
        input.text = string.Empty;
    }

    private void Update()
    {
        // Checked every frame, so losing the target field destroys the keypad's own GameObject.
        if (input == null)
        {
            Destroy(gameObject);
        }
    }

    public void PointDown()
    {
        gameObject.SetActive(false);
    }
}
