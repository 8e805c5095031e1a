/*
 * Rebuilds this UI object's menu from labObj's menu data whenever Rerect is called. Old children
 * are destroyed, then each entry allowed by the show type is loaded by resource path and placed
 * here with unit scale, no rotation and zero local Z. The number of entries created sets the
 * RectTransform size.
 */
using UnityEngine;
using UnityEngine.UI;



public class Canvas3Script : MonoBehaviour {

	public bool IsRerect = false;
	public LabObject labObj;


	private RectTransform RT;
	public void Rerect(){
		GameObject Menu;
		GameObject Menu2;
		int j;

		// Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
		// runs.
		for (int i =  0; i < this.gameObject.transform.childCount; i++) {
			GameObject.Destroy (this.gameObject.transform.GetChild(i).gameObject);
		}

		int MainCnt = 0;

		if(labObj != null){
			for(j = 0;j < labObj.labMenu.iCount;j++){
				// Show type 1 accepts entry states 1 or 3, and type 2 accepts states 1 or 2. Any
				// other show type creates nothing.
				if(labObj.labMenu.iShowType == 1){
					if(labObj.labMenu.iMenuState[j] == 1 || labObj.labMenu.iMenuState[j] == 3){
						Menu = (GameObject)GameObject.Instantiate(  Resources.Load(labObj.labMenu.strMenu [j]), Vector3.zero,Quaternion.identity);
						Menu.transform.SetParent(this.transform);
						Menu.transform.localScale = new Vector3(1f,1f,1f);
						Menu.GetComponent<RectTransform>().transform.localRotation = Quaternion.identity;
						Menu.transform.localPosition = new Vector3(Menu.transform.localPosition.x,Menu.transform.localPosition.y,0);
						MainCnt++;
					}
				}
				else if(labObj.labMenu.iShowType == 2){
					if(labObj.labMenu.iMenuState[j] == 1 || labObj.labMenu.iMenuState[j] == 2){
						Menu2 = (GameObject)GameObject.Instantiate(  Resources.Load(labObj.labMenu.strMenu [j]), Vector3.zero,Quaternion.identity);
						Menu2.transform.SetParent(this.transform);
						Menu2.transform.localScale = new Vector3(1f,1f,1f);
						Menu2.GetComponent<RectTransform>().transform.localRotation = Quaternion.identity;
						Menu2.transform.localPosition = new Vector3(Menu2.transform.localPosition.x,Menu2.transform.localPosition.y,0);
						MainCnt++;
					}
				}
			}
		}

		RT = this.gameObject.GetComponent<RectTransform>();

		// Up to four entries, the width grows by 50 each, so 3 entries give 150 by 50. Above 12
		// entries the size is left as it was.
		if(MainCnt <= 4){
			RT.sizeDelta = new Vector2(50* MainCnt,50);
		}
		else if(MainCnt <= 8){
			RT.sizeDelta = new Vector2(200,100);
		}
		else if(MainCnt <= 12){
			RT.sizeDelta = new Vector2(200,150);
		}
	}
}
