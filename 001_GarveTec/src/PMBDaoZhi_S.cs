/*
 * Handles a click on a menu button for the selected LabObjectChem. It clears isQingDao, sets
 * isDaoZhi and isReDrawAll on its labRongQi, and removes its links through Lab3D.RemoveLinkTos. It
 * then hides the button's panel, clears the selection name, closes the menu and moves the object
 * to the "Ignore Raycast" layer.
 */
using UnityEngine;

public class PMBDaoZhi_S : MonoBehaviour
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
		LabObjectChem labObjectChem = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
		//先释放清倒
		labObjectChem.labRongQi.isQingDao = false;
		
		//开始倒置
		labObjectChem.labRongQi.isDaoZhi = true;
		
		//删除从它到所有其它对象的连接 
		Lab3D.RemoveLinkTos(labObjectChem, true);
		
		labObjectChem.labRongQi.isReDrawAll = true;
		
		if (gameObject.transform.parent.name=="PanelForAddMaterialButton") {
			GameObject.Find("PanelForAddMaterialButton").SetActive(false);
		}
		else {
			GameObject.Find("PanelForAddMaterialButton_right").SetActive(false);
		}
		
		// Cleared only after the object has been looked up and used above.
		Lab3D.lastSelectedGmeObjName = string.Empty;
		
		labObjectChem.labMenu.isShowing = false;
		
		//先把这个对象的标签隐藏
		labObjectChem.gmeObj.layer = LayerMask.NameToLayer("Ignore Raycast");
		
		Lab3D.isMouseCtrlButton = true;
	}
}
