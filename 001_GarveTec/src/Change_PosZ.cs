/*
 * When started, also in edit mode, sets local Z to zero on this object and its active descendants,
 * keeps X and Y, then logs the object's name.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Change_PosZ : MonoBehaviour {
	GameObject t;
	// Use this for initialization
	void Start () {
		
			t = this.gameObject;
			Transform[] m = t.GetComponentsInChildren<Transform> ();
			foreach (var item in m) {
			item.transform.localPosition = new Vector3(item.transform.localPosition.x,item.transform.localPosition.y,0);
				
			}

			print (this.gameObject.name + "調整好了");
	}

}
