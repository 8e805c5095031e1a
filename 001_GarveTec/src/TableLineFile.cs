/*
 * Keeps a group of sibling rows to one selected at most, because turning this row's toggle on
 * switches off the toggle on every other child of the same parent. Start clears the toggle, and
 * OnClick both flips it and clears the siblings.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableLineFile : MonoBehaviour
{
    public Toggle toggle;

    private void Start()
    {
        toggle.isOn = false;
    }

    private void Update()
    {

    }

    //左边框的开关被点击
    public void OnClick()
    {
        if (!toggle.isOn)
        {
            toggle.isOn = true;
        }
        else
        {
            toggle.isOn = false;
        }

        // Siblings are cleared even when the click turned this row off. Every sibling must carry a
        // TableLineFile, or GetComponent returns null here.
        for(int i=0; i<transform.parent.childCount; i++)
        {
            if(transform.parent.GetChild(i) != transform)
            {
                transform.parent.GetChild(i).GetComponent<TableLineFile>().toggle.isOn = false;
            }
        }
    }

    //Toggle状态改变（包括被代码改变）
    public void ToggleOnValueChange()
    {
        // Setting siblings off raises their own value-change handlers, which only clear
        // others when their own row is on.
        if (!toggle.isOn) return;
        // Siblings are matched by GameObject here rather than by transform, which selects the same
        // rows as OnClick.
        for(int i=0; i<transform.parent.childCount; i++)
        {
            if(transform.parent.GetChild(i).gameObject != gameObject)
            {
                transform.parent.GetChild(i).GetComponent<TableLineFile>().toggle.isOn = false;
            }
        }
    }
}
