/*
 * Sets the shake flag on the selected chemistry container, hides whichever panel launched this
 * button, and resets the menu and selection flags; nothing happens while a dialog is showing.
 */
using UnityEngine;

public class PMBDouDong_S : MonoBehaviour
{
    GameObject gmePanelPopMenu;

    void Start()
    {
        gmePanelPopMenu = GameObject.Find("菜单层名字");
    }

    void Update()
    {
    }

    public void OnPointDown()
    {
        LabObjectChem labObj;

        if (Lab3D.isShowingDialog) return;

        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        // The shake flag, like the menu flag below, is set only for a chemistry object.
        if (labObj != null)
        {
            labObj.labRongQi.isZhenDang = true;
        }

        // When the button's parent is not 菜单层名字, the object named 我的打火机名字 is hidden instead, and
        // it must be active for Find to return it.
        if (base.gameObject.transform.parent.name == "菜单层名字")
        {
            GameObject.Find("菜单层名字").SetActive(false);
        }
        else
        {
            GameObject gmeLighter = GameObject.Find("我的打火机名字");
            gmeLighter.SetActive(false);
        }

        if (labObj != null)
        {
            labObj.labMenu.isShowing = false;
        }
        Lab3D.isMouseSelected = false;
        Lab3D.isMouseCtrlButton = true;
    }
}
