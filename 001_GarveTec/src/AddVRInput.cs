/*
 * When started, also in edit mode, adds an InputFieldMagnger to each active child InputField
 * lacking one, then logs the object's name.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class AddVRInput : MonoBehaviour {
	GameObject t;

	// Use this for initialization
	void Start () {
		
			t = this.gameObject;
			InputField[] inputFields = t.GetComponentsInChildren<InputField> ();
			foreach (var item in inputFields) {
				if (item.GetComponent<InputFieldMagnger> () == null)
					item.gameObject.AddComponent<InputFieldMagnger> ();
			}

			print (this.gameObject.name + "被掛上了");
	}
	
}
