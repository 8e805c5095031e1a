/*
 * Edits one numeric table cell in place. An input field is spawned over a cell's text, and when
 * editing ends it parses the text as a float. It then writes the value into the table's column and
 * row record, copies it to the cell text and flags the table as changed. Every path through
 * OnEndEdit destroys the field, so it lasts for a single edit.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTableLine_InputField_S : MonoBehaviour {
	public GameObject gmeTableLine;
    public int iRow;
    public int iCol;
    public LabObjectTable labObjTable;
    public GameObject gmeTextData;

    public string strOld;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void OnPointDown() {
        Lab3D.isMouseCtrlButton = true;
    }
    public void OnEndEdit() {
        // Pressing Escape as editing ends throws the input away and leaves the table untouched.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            print("无变化，直接删除");
            Destroy(gameObject);
            return;
        }
        // If the text is unchanged, no parse or write happens, so confirming a cell as it was does
        // not mark the table changed.
        if (gameObject.GetComponent<InputField>().text != strOld) {
            float f;
            // For example, "3.5" parses to 3.5 and is stored, while "abc" fails, shows a message
            // and leaves the data as it was.
            if (!float.TryParse(gameObject.GetComponent<InputField>().text, out f)) {
                Lab3D.ShowMessageBox("输入非法", "输入内容不是浮点类型", 0, gameObject.GetComponent<InputField>());
                Destroy(gameObject);
                return;
            }

            // The value is looked up by column first and then by row, so the spawner must set iCol
            // and iRow before the edit ends.
            labObjTable.columns[iCol].recordDatas[iRow].fData = f;

            gmeTextData.GetComponent<Text>().text = gameObject.GetComponent<InputField>().text;

            strOld = gmeTextData.GetComponent<Text>().text;

            labObjTable.isChanged = true;

            Destroy(gameObject);
        } else {
            Destroy(gameObject);
        }
    }
}
