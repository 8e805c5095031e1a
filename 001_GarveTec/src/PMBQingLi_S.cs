/*
 * Handles a menu button that, unless a dialog is open, takes the last selected lab object and
 * clears its container unless its name starts with "Fixed_". It also sets isQingLi on whichever of
 * two known components the object carries. It then hides the panel hosting the button and clears
 * the menu and selection flags in Lab3D.
 */
using UnityEngine;

public class PMBQingLi_S : MonoBehaviour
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
        // Returning here leaves the menu open and every Lab3D flag untouched.
        if (Lab3D.isShowingDialog)
        {
            return;
        }
        LabObject _obj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        if (!_obj.gmeObj.name.StartsWith("Fixed_"))
        {
            // The as cast gives null for any LabObject that is not a LabObjectChem.
            LabObjectChem chem = _obj as LabObjectChem;
            chem.chemContainer.ClearYP();
            // Only the first match gets the flag, so an object with both components has just
            // chm_YaoChi_S set.
            if (_obj.gmeObj.GetComponent<chm_YaoChi_S>())
            {
                _obj.gmeObj.GetComponent<chm_YaoChi_S>().isQingLi = true;
            }
            else if (_obj.gmeObj.GetComponent<chm_zenvano_058_YaoChi>())
            {
                _obj.gmeObj.GetComponent<chm_zenvano_058_YaoChi>().isQingLi = true;
            }
        }
        // The button's parent name decides which panel is hidden.
        if (this.gameObject.transform.parent.name == "Panel_Canvas")
        {
            UnityEngine.GameObject.Find("Panel_Canvas").SetActive(false);
        }
        else
        {
            UnityEngine.GameObject.Find("Panel_Menu").SetActive(false);
            UnityEngine.GameObject.Find("Panel_Menu").SetActive(false);
        }
        _obj.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        Lab3D.isMouseCtrlButton = true;
    }
}
