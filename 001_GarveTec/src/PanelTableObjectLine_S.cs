/*
 * One line of a table panel. Clicks and toggle changes on it are forwarded to the panel script on
 * gmeContent, with the line named by index.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelTableObjectLine_S : MonoBehaviour {
    public GameObject gmeContent;
    public Toggle toggle;
    public bool isSelected;
    public int index;

    public LabObjectTable labObjTable;

    private void Awake() {

    }
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
    public void OnPointDown() {
        Lab3D.isMouseCtrlButton = true;
        // The selection is cleared first, so after the click only this line shows the grey
        // half-transparent highlight and the selected flag.
        gmeContent.GetComponent<_PanelTableObject_S>().SelectNull();
        gameObject.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        isSelected = true;
    }

    public void OnToggleChanged() {
        // The panel learns which line's toggle changed only through index, so index must match
        // this line.
        gmeContent.GetComponent<_PanelTableObject_S>().ChangeToggle(index, toggle.isOn);
    }
    public void OnTextDataDown() {
        if (isSelected) {
        }
    }
    public void NoMove() {

    }
}
