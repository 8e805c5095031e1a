/*
 * Turns a click on a table cell's text into an edit. It clears the table's selection, marks its
 * own line as selected and spawns an input-field prefab over the cell. It hands the field the
 * line, the table, this cell object, the row, the column and the current text, so the field can
 * write the result back when editing ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTableLine_TextData_S : MonoBehaviour {
    public GameObject gmeTableLine;
    public int iRow;
    public int iCol;
    public LabObjectTable labObjTable;
    void Start() {
    }
    void Update() {

    }
    public void OnPointDown() {
        GameObject gme;
        Lab3D.isMouseCtrlButton = true;
        // SelectNull runs before isSelected is set, so this line ends up as the selected one.
        gmeTableLine.GetComponent<PanelTableObjectLine_S>().gmeContent.GetComponent<_PanelTableObject_S>().SelectNull();
        gmeTableLine.GetComponent<PanelTableObjectLine_S>().isSelected = true;

        gme = GameObject.Instantiate(Resources.Load("Prefab/UI/Panel/TableLineInputField"), new Vector3(0, 0, 0), Quaternion.identity)as GameObject;
        gme.name = "TextData";
        // The scale is reset to 1 after SetParent because reparenting can change the field's local
        // scale.
        gme.transform.SetParent(gmeTableLine.transform);
        gme.transform.localScale = new Vector3(1, 1, 1);

        gme.GetComponent<PanelTableLine_InputField_S>().gmeTableLine = gmeTableLine;
        gme.GetComponent<PanelTableLine_InputField_S>().labObjTable = labObjTable;
        gme.GetComponent<PanelTableLine_InputField_S>().gmeTextData = gameObject;
        // The current text becomes strOld so the field can tell whether the value was changed.
        gme.GetComponent<PanelTableLine_InputField_S>().strOld = gameObject.GetComponent<Text>().text;
        gme.GetComponent<PanelTableLine_InputField_S>().iRow = iRow;
        gme.GetComponent<PanelTableLine_InputField_S>().iCol = iCol;

        RectTransform rect = gme.GetComponent<RectTransform>();
        // Places the field 2 units to the right of the cell, on the same vertical position.
        rect.anchoredPosition = new Vector2(gameObject.GetComponent<RectTransform>().anchoredPosition.x + 2, gameObject.GetComponent<RectTransform>().anchoredPosition.y);

        gme.GetComponent<InputField>().text = gameObject.GetComponent<Text>().text;

        // Focuses the field so typing goes straight into it without another click.
        gme.GetComponent<InputField>().ActivateInputField();
    }
}
