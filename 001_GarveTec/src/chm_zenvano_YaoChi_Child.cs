/*
 * Trigger helper on a child of a chm_zenvano_YaoChi_S object: it stores, in the parent's
 * CollideByYaoChi, the root of another lab object whose collider enters, and clears it when that
 * object leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_YaoChi_Child : MonoBehaviour {
	chm_zenvano_YaoChi_S yaochi;
	// Use this for initialization
	void Start () {

		yaochi = this.transform.parent.GetComponent<chm_zenvano_YaoChi_S> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		// Only one object is tracked at a time; "bottleTop" colliders and the parent itself are
		// ignored.
		if (yaochi.CollideByYaoChi==null) {
			if (other.gameObject.name != "bottleTop") {
				LabObjectChem lab=Lab3D.FindLabObjectByGameObject (Lab3D.GetRootGameObjectFormChild (other.gameObject, 1)) as LabObjectChem;

				if (lab!=null&&lab.gmeObj!=this.transform.parent.gameObject) {
					yaochi.CollideByYaoChi = Lab3D.GetRootGameObjectFormChild (other.gameObject, 1);
				}
			}
			
		}
	}
	void OnTriggerExit(Collider other){
		if (yaochi.CollideByYaoChi!=null&&yaochi.CollideByYaoChi==Lab3D.GetRootGameObjectFormChild (other.gameObject, 1)) {
			yaochi.CollideByYaoChi = null;
		}
	}
}
