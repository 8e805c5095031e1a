using UnityEngine;

/// <summary>
/// The pop-up menu of a lab object: its items (text and state), where it is shown and whether it
/// is showing. The camera's pop-up code reads it for the object selected.
/// </summary>
public class LabMenu
{
    public Vector3 menuPosition;            //菜单相对物体屏幕位置的偏移
    public Vector3 screen2DCenterPosition;  //物体的位置（每帧刷新），菜单围绕它显示
    public int iCount = 0;                  //菜单项数
    public string[] strMenu;                //菜单项文字
    public int[] iMenuState;                //菜单项状态
    public int iShowType = 0;               //显示方式
    public bool isShowing = false;          //是否正在显示
}
