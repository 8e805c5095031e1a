/*
 * Builds a LabObject record for this prop in Awake, registers it with Lab3D, and then keeps that
 * record and the transform in step every frame. Update switches the rigidbody between a held-still
 * state and a gravity-driven state, based on the "plane2" layer and Lab3D.mouseState, and turns
 * shadows on or off for the two child meshes. It then runs the link pass. That pass refreshes the
 * link positions, lets Lab3D.UpdateLinkTos resolve links, and snaps the object to what it is
 * linked to. Last, it clamps position and velocity and refreshes the link positions again.
 */
using UnityEngine;

public class _ShiMianWang_S : MonoBehaviour
{
	GameObject gmeObjMain;
	GameObject gmePlane001;
	GameObject gmeCylinder002;
	GameObject linkByCenter;
	LabObject labObj;

	void Awake(){
		gmeObjMain = gameObject;
		// ObjNameNO is read and then incremented, so each instance gets a new numeric suffix and a
		// distinct name.
		gmeObjMain.name = "_ShiMianWang_S" + Lab3D.ObjNameNO++;
		gmePlane001 = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Plane001");
		gmeCylinder002 = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Cylinder002");
		// The child whose name starts with "0" is the point that other objects link onto, and its
		// world position feeds linkByPropertys[0].
		linkByCenter = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "0");
		labObj = new LabObject ();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.prefabName = "_ShiMianWang_S";
		labObj.type = "StaticObject";
		labObj.parentName = string.Empty;
		// A Rigidbody is required on the root: without one, GetComponent returns null and reading
		// mass throws.
		labObj.mass = gmeObjMain.GetComponent<Rigidbody> ().mass;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;
		labObj.isKinematic = false;
		labObj.isCastShadows = true;
		labObj.limitPYType = 2;
		labObj.limitPXType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 0;
		labObj.limitEYType = 0;
		labObj.limitEZType = 0;
		// Keeps the object 0.05 inside the desktop edges in x and z and lets it rise up to 3 above
		// the desktop top. For example, a desktopMin.x of -1 gives a minimum x of -0.95.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y + 0.003f, Lab3D.labScene.desktopMin.z + 0.05f); 
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y + 3f, Lab3D.labScene.desktopMax.z - 0.05f);
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);
		// Start restores the transform from these saved starting values.
		labObj.scale0 = transform.localScale;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		{//labObj.linkByPropertys.Add
			Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty ();
			linkByProperty.linkNameSW = "0";
			linkByProperty.linkType = "0";
			linkByProperty.maxLinkCount = 1;
			// The accepting box is 0.118 wide in x and z and runs from 0.02 below to 0.03 above
			// the link point, holding at most one linked object.
			linkByProperty.rangeMin.x = -0.059f;
			linkByProperty.rangeMax.x = 0.059f;
			linkByProperty.rangeMin.y = -0.02f;
			linkByProperty.rangeMax.y = 0.03f;
			linkByProperty.rangeMin.z = -0.059f;
			linkByProperty.rangeMax.z = 0.059f;
			labObj.linkByPropertys.Add (linkByProperty); 
		}
		{//labObj.linkToPropertys.Add
			// These four entries share one target name and differ only in linkType 5 to 8. Their
			// positions are overwritten with the object's position on every refresh.
			Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty ();
			linkToProperty.linkNameSW = "DianZiMianBan_Angle_B";
			linkToProperty.linkType = "5";
			linkToProperty.position = new Vector3 (0, 0, 0);
			linkToProperty.yRevType = 1;
			linkToProperty.ryRevType = 1;
			linkToProperty.ry = 0.026f; 
			linkToProperty.rangeMin.y = 0.01f;
			labObj.linkToPropertys.Add (linkToProperty); 
		}
		{//labObj.linkToPropertys.Add
			Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty ();
			linkToProperty.linkNameSW = "DianZiMianBan_Angle_B";
			linkToProperty.linkType = "6";
			linkToProperty.position = new Vector3 (0, 0, 0);
			linkToProperty.rangeMin.x = 0f;
			linkToProperty.rangeMin.y = 0f;
			linkToProperty.rangeMin.z = 0f;
			linkToProperty.xRevType = 1;
			linkToProperty.yRevType = 1;
			linkToProperty.zRevType = 1;
			labObj.linkToPropertys.Add (linkToProperty); 
		}
		{//labObj.linkToPropertys.Add
			Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty ();
			linkToProperty.linkNameSW = "DianZiMianBan_Angle_B";
			linkToProperty.linkType = "7";
			linkToProperty.position = new Vector3 (0, 0, 0);
			linkToProperty.rangeMin.x = 0f;
			linkToProperty.rangeMin.y = 0f;
			linkToProperty.rangeMin.z = 0f;
			linkToProperty.xRevType = 1;
			linkToProperty.yRevType = 1;
			linkToProperty.zRevType = 1;
			labObj.linkToPropertys.Add (linkToProperty); 
		}
		{//labObj.linkToPropertys.Add
			Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty ();
			linkToProperty.linkNameSW = "DianZiMianBan_Angle_B";
			linkToProperty.linkType = "8";
			linkToProperty.position = new Vector3 (0, 0, 0);
			linkToProperty.rangeMin.x = 0f;
			linkToProperty.rangeMin.y = 0f;
			linkToProperty.rangeMin.z = 0f;
			linkToProperty.xRevType = 1;
			linkToProperty.yRevType = 1;
			linkToProperty.zRevType = 1;
			labObj.linkToPropertys.Add (linkToProperty); 
		}
		// The record goes into labObjs with its link positions already filled by the two calls
		// that follow.
		Lab3D.AddTCBoxA (labObj, labObj.type);
		Lab3D.labObjs.Add (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	void Start(){
		// Resetting to identity before Rotate makes the saved Euler angles apply from a clean
		// orientation rather than adding to the current one.
		gmeObjMain.transform.rotation = Quaternion.identity; 
		gmeObjMain.transform.position = labObj.position0;
		gmeObjMain.transform.localScale = labObj.scale0;
		gmeObjMain.transform.Rotate (labObj.eulerAngles0);
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
		}
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	void Update(){
		if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
			// In the held state, gravity is turned off, the body sleeps and its velocity is
			// zeroed. Otherwise gravity is restored and x and z velocity are dropped, so the
			// object can only move vertically.
			if (gmeObjMain.layer == LayerMask.NameToLayer ("plane2") && Lab3D.mouseState == 1) {
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			} else {
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
				Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody> ();
				rigidbody.velocity = new Vector3 (0, labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y, 0);
			}
		}
		// The global flag forces shadows on. Otherwise shadows show only while the object is on
		// "plane2".
		if (Lab3D.isAlwaysShowShadow) {
			gmePlane001.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			gmeCylinder002.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else {
			if (gmeObjMain.layer == LayerMask.NameToLayer ("plane2")) {//平面
				gmePlane001.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
				gmeCylinder002.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			} else {//空中
				gmePlane001.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				gmeCylinder002.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			}
		}
		// Link positions are refreshed before links are resolved and again after the snap and
		// clamp, so the record ends the frame matching the final transform.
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
		// Index 0 is the single entry added in Awake.
		labObj.linkByPropertys [0].position = linkByCenter.transform.position;
	}

	public void UpdateLinkToPropertys(){
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}
	public void UpdateTransFormForLink(){
		// No snapping happens while the object is held on "plane2".
		if (Lab3D.mouseState == 1 && gmeObjMain.layer == LayerMask.NameToLayer ("plane2")) {
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			if (linkedTo.linkType != "kongbai1") {
				// Any link other than "kongbai1" makes the body kinematic and places it at the
				// linked point plus the stored offset. With several such links, the last one in
				// the list wins.
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			} else if (labObj.gmeObj.layer == LayerMask.NameToLayer ("plane2") || labObj.linkedTos.Count == 1) {
				GameObject gmeObjTK = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x,//原始高度A
					labObj.gmeObj.transform.position.y,
					gmeObjTK.transform.position.z);
			}
		}
	}
}
