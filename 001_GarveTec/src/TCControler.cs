/*
 * Registers a translate-control description, built from inspector values, with Lab3D during Awake,
 * and keeps UI-layer or WXRect-tagged objects at the local position they had at Start.
 */
using UnityEngine;

public partial class TCControler : MonoBehaviour {

	public int tcType;
	public bool isLocal;
	public bool isCheckMinMax;
	public Vector3 lineBegin;
	public Vector3 lineEnd;
	public Vector3 max;
	public Vector3 min;
	public Vector3 tcRotate;
	public Vector3 tcPosition;
	Vector3 localPosition;

	void Awake(){
		Lab3D.TranslateControl tc = new Lab3D.TranslateControl ();

		tc.type = this.tcType;
		tc.gameObject = this.gameObject;
		tc.lineBegin = this.lineBegin;
		tc.lineEnd = this.lineEnd;
		tc.isLocal = this.isLocal;
		tc.max = this.max;
		tc.min = this.min;
		tc.max.y = this.max.y;
		tc.max.z = this.max.z;
		tc.rotate = this.tcRotate;
		tc.position = this.tcPosition;
		tc.isCheckMinMax = this.isCheckMinMax;

		Lab3D.tranCtrls.Add (tc);
	}

	void Start () {

		localPosition = this.gameObject.transform.localPosition;

	}
	
	void Update () {
		// Objects on the UI layer or tagged WXRect are reset every frame to the local position
		// captured in Start, which undoes any movement applied to them.
		if (this.gameObject.layer == LayerMask.NameToLayer("UI")) {
			this.gameObject.transform.localPosition = localPosition;
		}
		if (this.gameObject.tag == "WXRect") {
			this.gameObject.transform.localPosition = localPosition;
		}
	}
}
