/*
 * When its InputField is clicked while CameraMain_S.IsVR is set, opens one VR keyboard shared
 * through the static ShowLine.VRKeyBoard. The first click creates the keyboard under
 * ShowLine.KeyBoard. Later clicks reactivate it. Either way, the VRKeyBoard_S on its first child
 * is bound to this field and shows the field's text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputFieldMagnger : MonoBehaviour ,IPointerClickHandler {
	
	public InputField NeiRong;
	// Use this for initialization
	void Start () {
		// NeiRong stays null until Start has run, and the click handler depends on it.
		NeiRong = this.gameObject.GetComponent<InputField> ();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (CameraMain_S.IsVR) {
			if(ShowLine.VRKeyBoard == null){
				ShowLine.VRKeyBoard = (GameObject)GameObject.Instantiate(  Resources.Load("Static_Item/VRKeyBoard"), Vector3.zero,Quaternion.identity);
				ShowLine.VRKeyBoard.transform.SetParent (ShowLine.KeyBoard);
				ShowLine.VRKeyBoard.transform.transform.localPosition = new Vector3 (1, -2.5f, -0.28f);
				ShowLine.VRKeyBoard.transform.GetChild (0).GetComponent<VRKeyBoard_S> ().input = NeiRong;
				ShowLine.VRKeyBoard.transform.GetChild (0).GetComponent<VRKeyBoard_S> ().TEXT.text = NeiRong.text;
			}else{
				ShowLine.VRKeyBoard.SetActive (true);
				ShowLine.VRKeyBoard.transform.GetChild (0).GetComponent<VRKeyBoard_S> ().input = NeiRong;
				ShowLine.VRKeyBoard.transform.GetChild (0).GetComponent<VRKeyBoard_S> ().TEXT.text = NeiRong.text;
			}
			
		}
		
	}
}
