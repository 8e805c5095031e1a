/*
 * Marks the selected lab object as lit, hides either the parent named 菜单层名字 or the object named
 * 我的打火机名字, and clears the menu and mouse-selection state.
 */
using UnityEngine;

public class PMBDianRan_S : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }

    public void OnPointDown()
    {
        LabObject labObj;

        if (Lab3D.isShowingDialog) return;

        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);

        labObj.isDianRaning = true;
        Debug.Log("点燃");

        // GameObject.Find sees only active objects, so the hidden target must still be active
        // here.
        if (base.gameObject.transform.parent.name == "菜单层名字")
        {
            GameObject.Find("菜单层名字").SetActive(false);
        }
        else
        {
            GameObject lighter = GameObject.Find("我的打火机名字");
            lighter.SetActive(false);
        }

        labObj.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        Lab3D.isMouseCtrlButton = true;
    }
}
