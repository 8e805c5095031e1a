using UnityEngine;

public class PanelButtonDelete_S : MonoBehaviour
{
    // Start is called before the first frame update

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    public void OnButtonDeleteDown()
    {
        // Deletion is ignored while a dialog is open.
        if (Lab3D.isShowingDialog)
        {
            return;
        }
        // The lookup comes before deleting so the object is still found and its menu flag can be
        // cleared afterwards.
        LabObject labObject = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        if (labObject != null)
        {
            Lab3D.DeleteLabObject(Lab3D.lastSelectedGmeObjName);
        }
        // Hides the item menu, the one PanelButtonSetting_S hides; GameObject.Find only sees
        // active objects and returns null otherwise.
        if (gameObject.transform.parent.name == Lab3D.OBJ_ITEM_UI_CONTROL)
        {
            GameObject.Find(Lab3D.OBJ_ITEM_UI_CONTROL).SetActive(false);
        }
        else
        {
            GameObject.Find(Lab3D.OBJ_ITEM_UI_CONTROL).SetActive(false);
        }
        if (labObject != null)
        {
            labObject.labMenu.isShowing = false;
        }
        Lab3D.isMouseSelected = false;
        Lab3D.isMouseCtrlButton = true;
    }
}
