/*
 * Handles a click on a menu button for the selected lab object, and does nothing while a dialog is
 * showing. For an object whose name starts with "ChemPE" and whose isSongKaiIng is not yet set, it
 * detaches the child whose name starts with "Container", adds an empty "GmeMatBalls" child and
 * sets isSongKaiIng. It then hides the button's panel, closes the menu and resets the mouse flags.
 */
using UnityEngine;

public class PMBDaKai_S : MonoBehaviour
{
	private GameObject gmeLeft;
	private GameObject gmeRight;
	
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
		LabObject labObject = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
		
		//如果点击的是石油容器1
		if (labObject.name.StartsWith("ChemPE") && !labObject.isSongKaiIng) {
			
			GameObject gmeContainer = Lab3D.GetChildGameObjectStartsWith(labObject.gmeObj, "Container");
			
			// If there is no such child, the object is left unchanged, but the panel and menu
			// still close.
			if (gmeContainer != null) {
				GameObject gmeMatBalls = new GameObject("GmeMatBalls");
				gmeMatBalls.transform.parent = labObject.gmeObj.transform;
				
				// Setting the parent to null moves the container to the scene root.
				gmeContainer.transform.parent = null;
				
				//设置正在打开容器设置行为
				labObject.isSongKaiIng = true;
			}
		}
		
		if (gameObject.transform.parent.name=="PanelForAddMaterialButton") {
			UnityEngine.GameObject.Find("PanelForAddMaterialButton").SetActive(false);
		}
		else {
			UnityEngine.GameObject.Find("PanelForAddMaterialButton_right").SetActive(false);
		}
		
		
		labObject.labMenu.isShowing = false;
		
		//鼠标选中状态取消
		Lab3D.isMouseSelected = false;
		Lab3D.isMouseCtrlButton = true;
	}
}
