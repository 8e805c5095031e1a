/*
 * One selectable row of a table in "PanelAddChemical". Clicking a row un-highlights the previous
 * current row through its OnPointExit, colours this row's four buttons orange, and writes
 * "text1:text3" into the shared setting script's gmeTextToAdd. The row then records itself as
 * currentLine. Start must run before OnPointDown, because it fetches that script.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableLineInYaSuoQiPing_S : MonoBehaviour
{
	/// <summary>
	/// Every row reads the same script, so its currentLine keeps one selected row across all rows.
	/// </summary>
	private _YaSuoQiPing_Setting_S scriptYaSuoQiping_Setting_S;
	
	public GameObject gmeButton1;
	public GameObject gmeButton2;
	public GameObject gmeButton3;
	public GameObject gmeButton4;
	public GameObject gmeText1;
	public GameObject gmeText2;
	public GameObject gmeText3;
	public GameObject gmeText4;
	
	public  GameObject gmePanelAddChemical;
	// Use this for initialization
	void Start ()
	{
		// Overwrites any value assigned in the inspector.
		gmePanelAddChemical = GameObject.Find("PanelAddChemical");
		scriptYaSuoQiping_Setting_S = gmePanelAddChemical.GetComponent<_YaSuoQiPing_Setting_S>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void OnPointDown ()
	{
		// Clicking the current row again resets it to white and then highlights it anew.
		if (scriptYaSuoQiping_Setting_S.currentLine!=null) {
			//如果已经选择了其他的行则取消那个
			scriptYaSuoQiping_Setting_S.currentLine.GetComponent<TableLineInYaSuoQiPing_S>().OnPointExit();
		}
		gmeButton1.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeButton2.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeButton3.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		gmeButton4.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
		// For example, text1 "A" and text3 "5" give "A:5"; gmeText2 and gmeText4 are not used.
		scriptYaSuoQiping_Setting_S.gmeTextToAdd.GetComponent<Text>().text = gmeText1.GetComponent<Text>().text + ":" + gmeText3.GetComponent<Text>().text;
		scriptYaSuoQiping_Setting_S.currentLine = (this.gameObject);
	}
	
	public  void OnPointExit ()
	{
		// Opaque white, which undoes the highlight.
		gmeButton1.GetComponent<Image>().color = new Color(1,1,1,1);
		gmeButton2.GetComponent<Image>().color = new Color(1,1,1,1);
		gmeButton3.GetComponent<Image>().color = new Color(1,1,1,1);
		gmeButton4.GetComponent<Image>().color = new Color(1,1,1,1);
	}
	
	/// <summary>
	/// Only sets Lab3D.isMouseCtrlButton; no selection or colour changes.
	/// </summary>
	public  void NoMove ()
	{
		Lab3D.isMouseCtrlButton = true;
	}
}
