/*
 * Handles a menu button that, unless a dialog is open, finds the last selected lab object and, if
 * it has a child whose name starts with "System", looks that child up as a LabObjectChem. It then
 * hides the panel hosting the button, clears the stored selection, and moves the object back to
 * the "LabObject" layer.
 */
using UnityEngine;

public class PMBQingXie_S : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }

    public void OnPointDown()
    {
        if (Lab3D.isShowingDialog)
        {
            return;
        }
        LabObject _obj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        LabObjectChem chem = null;
        if (Lab3D.GetChildGameObjectStartsWith(_obj.gmeObj, "System") != null)
        {
            chem =
            Lab3D.FindLabObjectByGameObject(Lab3D.GetChildGameObjectStartsWith(_obj.gmeObj, "System")) as
            LabObjectChem;
        }
        if (this.gameObject.transform.parent.name == "Panel_Canvas")
        {
            UnityEngine.GameObject.Find("Panel_Canvas").SetActive(false);
        }
        else
        {
            UnityEngine.GameObject.Find("Panel_Menu").SetActive(false);
        }
        // The selection name is cleared only after _obj has been resolved from it, so the rest of
        // the method still holds the object.
        Lab3D.lastSelectedGmeObjName = string.Empty;
        _obj.labMenu.isShowing = false;
        // NameToLayer turns the layer name into its index for the layer field.
        _obj.gmeObj.layer = UnityEngine.LayerMask.NameToLayer("LabObject");
        Lab3D.isMouseCtrlButton = true;
    }
}
