/*
 * Handles a click on a menu button for the selected lab object, and does nothing while
 * Lab3D.isShowingDialog is set. It instantiates the "00-mat" prefab from Resources and places it
 * in PanelLeft or PanelRight, depending on Lab3D.LabModel. It then hides the panel holding this
 * button, closes the object's menu and resets Lab3D's mouse flags. Lab3D.lastSelectedGmeObjName
 * must name a LabObjectChem before the call.
 */
using UnityEngine;

public class PMBAddYP_S : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public void OnPointDown ()
	{
		if (Lab3D.isShowingDialog) {
			return;
		}
		// The cast needs the selected object to be a LabObjectChem, because its labMenu is closed
		// at the end.
		LabObjectChem labObject = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

		//生成
		GameObject gmeMaterial = Instantiate(Resources.Load("00-mat"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		// If LabModel matches neither value, the new material stays unparented at the origin.
		if (Lab3D.LabModel == "LabObjectPE" ) {
			GameObject gmePanelLeft = GameObject.Find("PanelLeft");
			gmeMaterial.transform.SetParent(gmePanelLeft.transform);
			gmeMaterial.transform.localScale = new Vector3(1,1,1);
			// Sets z to 0 after reparenting so the material lies in the panel's plane.
			gmeMaterial.transform.localPosition = new Vector3(gmeMaterial.transform.localPosition.x, gmeMaterial.transform.localPosition.y, 0);
			
			// For a panel 400 wide this gives anchoredPosition (-200, 0), half the panel width
			// left of the anchor.
			gmeMaterial.GetComponent<RectTransform>().anchoredPosition = new Vector2(-gmePanelLeft.GetComponent<RectTransform>().rect.width/2,0);
		}
		else if (Lab3D.LabModel=="LabObjectPVC") {
			GameObject gmePanelRight = GameObject.Find("PanelRight");
			gmeMaterial.transform.SetParent(gmePanelRight.transform);
			gmeMaterial.transform.localScale = new Vector3(1,1,1);
			gmeMaterial.transform.localPosition = new Vector3(gmeMaterial.transform.localPosition.x, gmeMaterial.transform.localPosition.y, 0);
			
			gmeMaterial.GetComponent<RectTransform>().anchoredPosition = new Vector2(-gmePanelRight.GetComponent<RectTransform>().rect.width/2,0);
		}
		
		// Only the parent's name is checked; for any other parent, the right-hand panel is hidden.
		if (gameObject.transform.parent.name=="PanelForAddMaterialButton") {
			GameObject.Find("PanelForAddMaterialButton").SetActive(false);
		}
		else {
			GameObject.Find("PanelForAddMaterialButton_right").SetActive(false);
		}
		
		labObject.labMenu.isShowing=false;
		
		Lab3D.isMouseSelected = false;
		Lab3D.isMouseCtrlButton = true;
	}
}
