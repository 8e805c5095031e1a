/*
 * Lets one line of the add panel behave as a selectable row. A click first restores the row the
 * panel last recorded as current, then highlights this row's button and four input fields orange,
 * then records this row as current. The panel is found by name in Start, so it must exist in the
 * scene at that point.
 */
using UnityEngine;
using UnityEngine.UI;


public class TableLineFCSInAddFCS_S : MonoBehaviour {

	private _PanelAddFCS_S scriptPanelAddFCS_S;

	public GameObject gmeButtonFCS;

	public GameObject gmeInputFieldTiaoJian;
	public GameObject gmeInputFieldSpeed;
	public GameObject gmeInputFieldK;
	public GameObject gmeInputFieldJ;

	public GameObject gmePanelAddFCS;

	public ChemContainer chemContainer;

	// Use this for initialization
	void Start () {

		gmePanelAddFCS = GameObject.Find ("PanelAddFCS_S");
		scriptPanelAddFCS_S = gmePanelAddFCS.GetComponent<_PanelAddFCS_S> ();

		transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, 0);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointDown(){

		// The previous row is reset before this one is highlighted, so clicking the same row again
		// just resets it and highlights it once more.
		if (scriptPanelAddFCS_S.currentLineFCS != null) {
			scriptPanelAddFCS_S.currentLineFCS.GetComponent<TableLineFCSInAddFCS_S> ().OnPointExit ();
		}

		//高亮，实心
		gmeButtonFCS.GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;

		gmeInputFieldTiaoJian.GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;
		gmeInputFieldSpeed.GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;
		gmeInputFieldK.GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;
		gmeInputFieldJ.GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;

		// All rows share this one panel field, which is how the next click finds the row to reset.
		scriptPanelAddFCS_S.currentLineFCS = this.gameObject;

	}

	/// <summary>
	/// Restores all five images to white but leaves the panel's current-row reference unchanged.
	/// </summary>
	public void OnPointExit(){
		

		gmeInputFieldTiaoJian.GetComponent<Image> ().color = new Color(1,1,1,1);
		gmeInputFieldSpeed.GetComponent<Image> ().color = new Color(1,1,1,1);
		gmeInputFieldK.GetComponent<Image> ().color = new Color(1,1,1,1);
		gmeInputFieldJ.GetComponent<Image> ().color = new Color(1,1,1,1);

		gmeButtonFCS.GetComponent<Image> ().color = new Color(1,1,1,1);

			
	}

}
