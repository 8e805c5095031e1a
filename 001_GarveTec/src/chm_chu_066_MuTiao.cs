/*
 * Shrinks gmeBodyCube and darkens gmeCubeXin while this object sits below the liquid surface in
 * gmeXiKouPing, unless that container is sealed. Start must cache labXiKouPing before triggers
 * fire, and Update zeroes the rotation while mouseState is 1.
 */
using UnityEngine;
using System.Collections;

public class chm_chu_066_MuTiao : MonoBehaviour {

	public GameObject gmeXiKouPing;
	LabObjectChem labXiKouPing;

	public GameObject gmeBodyCube;

	public GameObject gmeCubeXin;

	// Use this for initialization
	void Start () {

		labXiKouPing = Lab3D.FindLabObjectByGameObject (gmeXiKouPing) as LabObjectChem;
	
	}
	
	// Update is called once per frame
	void Update () {

		if (gameObject.layer != LayerMask.NameToLayer ("LabEquip")) {
			return;
		}

		if (Lab3D.mouseState == 1) {
			if (transform.eulerAngles != Vector3.zero) {
				transform.eulerAngles = Vector3.zero;
			}

		}
	}

	void OnTriggerStay(Collider other) {

		if (other.transform.parent == null) {
			return;
		}

		if (other.transform.parent.gameObject != gmeXiKouPing) {
			return;
		}

		if (labXiKouPing.chemContainer.isMiFeng) {
			return;
		}

		if (transform.position.y > gmeXiKouPing.transform.position.y) {

			// A negative height means the object is below the liquid surface.
			float height = transform.position.y - (gmeXiKouPing.transform.position.y + labXiKouPing.labRongQi.liquidHeight);

			if (height <= 0) {

				// Depth maps linearly to scale, so height -0.05 gives 0.15/0.2 = 0.75. The check
				// lets the scale shrink but never grow back.
				if (gmeBodyCube.transform.localScale.y >= (0.2f + height) / 0.2f) {
					gmeBodyCube.transform.localScale = new Vector3 (1, (0.2f + height) / 0.2f, 1);
				}

				// Color(1,1,1) has alpha 1, so alpha also drops by about 0.1 per second.
				gmeCubeXin.GetComponent<MeshRenderer> ().material.color -= new Color (1, 1, 1) * Time.deltaTime * 0.1f;
			}
		}
	}

	/// <summary>
	/// Waits one second, applies the same scale formula, then tweens the colour over five seconds.
	/// </summary>
	IEnumerator waitFor(float height)
	{
		yield return new WaitForSeconds (1);

		gmeBodyCube.transform.localScale = new Vector3 (1, (0.2f + height) / 0.2f, 1);
		iTween.ColorTo (gmeCubeXin, Color.white - new Color(1,1,1)*0.1f, 5);

	}
}
