/*
 * Registers its GameObject as a draggable trigger object in the shared Lab3D scene and keeps its
 * physics and link points in step each frame. Awake builds a LabObject with spawn pose, desktop
 * position limits, a trigger link point and a body link point, then adds it to Lab3D.labObjs.
 * Start applies the stored pose and rigidbody flags. Update switches physics between the held
 * state (Default layer with mouseState 1) and the free state, sets shadows, and runs link
 * resolution, snapping and clamping between refreshes of the link positions.
 */
using UnityEngine;

public class NiSanJiao_S : MonoBehaviour {
	GameObject gmeObjMain;
	GameObject gmeShape;
	GameObject linkByCenter;
	LabObject labObj;
	// Awake is called when the script instance is being loaded.
	void Awake(){
		gmeObjMain = gameObject;
		// Each instance gets a unique name from the shared counter, which is read and then
		// incremented.
		gmeObjMain.name = "NiSanJiao_" + Lab3D.ObjNameNO++;

		gmeShape = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Shape");

		linkByCenter = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "link_center");

		labObj = new LabObject ();

		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";
		labObj.prefabName = "";
		labObj.type = "trigger";

		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;
		labObj.isKinematic = false;

		// Needs a Rigidbody on the object when Awake runs, because GetComponent returns null
		// otherwise and reading mass throws.
		labObj.mass = gmeObjMain.GetComponent<Rigidbody> ().mass;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The limits sit 0.05 inside the desktop edges on x and z; y may range from 0.003 above
		// the desktop minimum to 3 above its maximum.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f,Lab3D.labScene.desktopMin.y + 0.003f,Lab3D.labScene.desktopMin.z + 0.05f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f,Lab3D.labScene.desktopMax.y + 3,Lab3D.labScene.desktopMax.z - 0.05f);
		labObj.limitEXType = 0;
		labObj.limitEYType = 0;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		// Trigger point on the link_center child that accepts at most one link, within ±0.059 on x
		// and z and from -0.02 to 0.03 on y. It must stay first in the list, since
		// UpdateLinkByPropertys writes index 0.
		Lab3D.LinkByProperty linkByPropertyTop = new Lab3D.LinkByProperty ();
		linkByPropertyTop.linkType = "trigger";
		linkByPropertyTop.linkNameSW = "link_center";
		linkByPropertyTop.maxLinkCount = 1;
		linkByPropertyTop.rangeMin.x = -0.059f;
		linkByPropertyTop.rangeMax.x = 0.059f;
		linkByPropertyTop.rangeMin.y = -0.02f;
		linkByPropertyTop.rangeMax.y = 0.03f;
		linkByPropertyTop.rangeMin.z = -0.059f;
		linkByPropertyTop.rangeMax.z = 0.059f;

		labObj.linkByPropertys.Add (linkByPropertyTop);

		Lab3D.LinkToProperty linkTo1 = new Lab3D.LinkToProperty();
		linkTo1.linkType = "body";
		linkTo1.linkNameSW = "me_io_a";
		linkTo1.position = new Vector3 (0, 0, 0);
		linkTo1.xRevType = 1;
		linkTo1.rangeMin.x = 0f;
		linkTo1.yRevType = 1;
		linkTo1.rangeMin.y = 0f;
		linkTo1.zRevType = 1;
		linkTo1.rangeMin.z = 0f;

		labObj.linkToPropertys.Add (linkTo1);

		Lab3D.AddTCBoxA (labObj, "trigger");

		Lab3D.labObjs.Add (labObj);
	}

	// Start is called just before any of the Update methods is called the first time.
	void Start(){
		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity before Rotate makes eulerAngles0 an absolute rotation instead of
		// adding to whatever rotation the object already had.
		labObj.gmeObj.transform.rotation = Quaternion.identity; 
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	// Update is called once per frame
	void Update(){

		// While held, gravity is off and velocity is zeroed; otherwise only vertical velocity is
		// kept, so the object can fall but never slides sideways.
		if (gmeObjMain.layer == LayerMask.NameToLayer ("Default") && Lab3D.mouseState == 1) {
			if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			}
		} else if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
			Vector3 v3 = labObj.gmeObj.GetComponent<Rigidbody> ().velocity;
			labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, v3.y, 0);
		}

		if (Lab3D.isAlwaysShowShadow) {
			gmeShape.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else {
			if (gmeObjMain.layer == LayerMask.NameToLayer ("Default")) {
				gmeShape.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			} else {
				gmeShape.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			}
		}

		// Link positions are refreshed before Lab3D resolves links, and again after snapping and
		// clamping, so they match the final transform for this frame.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}
	public void UpdateLinkByPropertys(){
		labObj.linkByPropertys [0].position = linkByCenter.transform.position;
	}
	public void UpdateLinkToPropertys(){
		foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys) {
			ltp.position = labObj.gmeObj.transform.position;
		}
	}
	/// <summary>
	/// Does nothing while the object is held; otherwise it snaps the object to each link it is
	/// attached to.
	/// </summary>
	public void UpdateTransFormForLink(){
		if (gmeObjMain.layer == LayerMask.NameToLayer ("Default")) {
			if (Lab3D.mouseState == 1) {
				return;
			}
		}
		foreach (Lab3D.LinkedTo lto in labObj.linkedTos) {
			if (lto.linkType != "link_type_a") {
				// For link types other than link_type_a, the object turns kinematic and sits at a
				// fixed offset from the linked point.
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = lto.linkByProperty.position +  lto.relativePosition;
				continue;
			}

			// A link_type_a link is skipped when the object is off the Default layer and has more
			// or fewer than one link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer ("Default") && labObj.linkedTos.Count != 1) {
				continue;
			}

			GameObject gmeTo = Lab3D.FindLabObjectByGuid (lto.guid).gmeObj;

			// Only z follows the linked object; x and y stay as they are.
			labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTo.transform.position.z);
		}
	}
}
