/*
 * Opens a settings dialog from a button press. With nothing selected it shows the general setting
 * dialog; otherwise it shows the dialog named by the menu object. Either dialog is created only
 * when no matching child exists under the chosen parent panel. After the named dialog, it hides
 * the item control and closes the selected object's menu.
 */
using UnityEngine;

public class PanelButtonSetting_S : MonoBehaviour {

    public void OnButtonSettingDown()
    {
        GameObject obj, parentObj = null;
        string name;
        LabObject firstSelectedObj;

        // The parent panel depends on Lab3D.LabModel; for any value other than the two tested,
        // parentObj stays null.
        if (Lab3D.LabModel == "Ani")
        {
            parentObj = GameObject.Find("_PanelLab");
        }
        else if (Lab3D.LabModel == "")
        {
            parentObj = GameObject.Find("panelCanvasWindows");
        }

        if (Lab3D.lastSelectedGmeObjName == null)
        {
            // With no selection, an existing child whose name starts with Setting means the dialog
            // is already open, so nothing more happens and no second copy is made.
            obj = Lab3D.GetChildGameObjectStartsWith(parentObj, "Setting");
            if (obj != null)
            {
                return;
            }
            obj = Instantiate(Resources.Load("Dialog_Setting"), Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.SetParent(parentObj.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            // SmallBrowser centres the dialog on the screen; Normal and LabMax put it at the
            // parent's position and then zero its local z; other show models keep the spawn
            // placement.
            if (Lab3D.showModel == "SmallBrowser")
            {
                obj.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            }
            else if (Lab3D.showModel == "Normal" || Lab3D.showModel == "LabMax")
            {
                obj.transform.position = new Vector3(parentObj.transform.position.x, parentObj.transform.position.y, 0);
                obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 0);
            }
            return;
        }

        // Keeps the text after the last underscore, e.g. Dialog_Beaker gives Beaker; with no
        // underscore LastIndexOf returns -1 and the whole name is kept.
        name = Lab3D.menuLabObject.settingDialogName.Substring(Lab3D.menuLabObject.settingDialogName.LastIndexOf("_") + 1, Lab3D.menuLabObject.settingDialogName.Length - Lab3D.menuLabObject.settingDialogName.LastIndexOf("_") - 1);
        obj = Lab3D.GetChildGameObjectStartsWith(parentObj, name);
        firstSelectedObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        if (obj == null)
        {
            obj = Instantiate(Resources.Load (Lab3D.menuLabObject.settingDialogName),Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.SetParent(parentObj.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            if (Lab3D.showModel == "SmallBrowser")
            {
                obj.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            }
            else if (Lab3D.showModel == "Normal" || Lab3D.showModel == "LabMax")
            {
                obj.transform.position = new Vector3(parentObj.transform.position.x, parentObj.transform.position.y, 0);
                obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 0);
            }
        }

        // Both branches hide the same object; GameObject.Find only finds active objects.
        if (this.gameObject.transform.parent.name == Lab3D.OBJ_ITEM_UI_CONTROL)
        {
            GameObject.Find(Lab3D.OBJ_ITEM_UI_CONTROL).SetActive(false);
        }
        else {
            GameObject itemControl = GameObject.Find(Lab3D.OBJ_ITEM_UI_CONTROL);
            itemControl.SetActive(false);
        }
        firstSelectedObj.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        Lab3D.isMouseCtrlButton = true; //全屏显示控制钮
    }
    
}
