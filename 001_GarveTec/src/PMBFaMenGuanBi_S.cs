/*
 * Sets isFaMenOpen to false on the selected chemistry object's labRongQi, the reverse of the
 * opening button, then hides the launching panel and resets the menu and mouse-selection flags.
 */
using UnityEngine;

public class PMBFaMenGuanBi_S : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }

    public void OnPointDown()
    {
        LabObjectChem labObj;

        if (Lab3D.isShowingDialog) return;

        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;


        labObj.labRongQi.isFaMenOpen = false;


        // The parent's name decides which of the two named objects gets hidden.
        if (base.gameObject.transform.parent.name == "菜单层名字")
        {
            GameObject.Find("菜单层名字").SetActive(false);
        }
        else
        {
            GameObject lighterPanel = GameObject.Find("我的打火机名字");
            lighterPanel.SetActive(false);
        }

        labObj.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        Lab3D.isMouseCtrlButton = true;

    }
}
