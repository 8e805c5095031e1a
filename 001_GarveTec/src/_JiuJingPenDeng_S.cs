/*
 * Registers this GameObject with the Lab3D scene as a LabObject, with desktop position limits,
 * four link entries, a three-entry menu and one saved integer, then each frame runs a three-state
 * flame sequence and keeps its Rigidbody and link positions in step. Awake builds and registers
 * the LabObject, and Start restores transform, physics flags and state from it. Update reads the
 * isXiMieing and isDianRaning flags on the shared LabObject (this component only clears them),
 * advances iDianRanState, toggles two menu entries, then runs the link and position fixes. The
 * state is written back to labObj.intDates[0] at the end of every frame.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using DG.Tweening;

public class _JiuJingPenDeng_S : MonoBehaviour {

	private GameObject gmeObjMain;
	public GameObject gmeHuoChai;
	public GameObject gmeFire;
	private LabObject labObj;
	/// <summary>
	/// Takes 0, 1 or 2 in Update's logic; 1 lasts only until the next frame with isDianRaning set,
	/// and 2 shows gmeFire.
	/// </summary>
	public int iDianRanState;

	// Use this for initialization
	[MethodImpl (MethodImplOptions.NoInlining)]
	void Awake () {
		Lab3D.LinkToProperty linkToProperty;

		gmeObjMain = gameObject;
		// The shared counter is post-incremented, so a counter of 3 names this "Oil-Lamp3" and
		// leaves 4 for the next instance.
		gmeObjMain.name = "Oil-Lamp" + Lab3D.ObjNameNO++;

		gmeFire.SetActive (false);
		gmeHuoChai.SetActive (false);
		// Hiding alone is not enough here; Update moves the object to this far-off point again
		// each time it hides it.
		gmeHuoChai.transform.position = new Vector3(100000, 100000, 100000);

		labObj = new LabObject ();
		labObj.gmeObj = gmeObjMain;

		labObj.name = gmeObjMain.name;
		labObj.type = "0";

		labObj.parentName = string.Empty;
		labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17872);

		labObj.isUseGravity = true;
		labObj.isKinematic = false;
		labObj.isRigidbody = true;

		labObj.isSeparateXZ = true;
		labObj.isCastShadows = true;

		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		// Requires a Rigidbody on this GameObject; without one GetComponent returns null and this
		// line throws.
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody> ().mass;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// X and Z are inset 0.03 from the desktop bounds and Y may rise 3 above the desktop top; a
		// desktopMin.x of -1 gives -0.97.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y + 3f, Lab3D.labScene.desktopMax.z - 0.03f);

		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);

		// Four entries are added in a fixed order, and only this first one sets ry.
		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16974);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17922);
		if (true) {
			linkToProperty.position = new Vector3 (0f, 0f, 0f);
			linkToProperty.yRevType = 1;
			linkToProperty.ryRevType = 1;
			linkToProperty.rangeMin.y = 0;
			linkToProperty.ry = 0.01f;
		}
		labObj.linkToPropertys.Add (linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17922);
		if (true) {
			linkToProperty.position = new Vector3 (0f, 0f, 0f);
			linkToProperty.yRevType = 1;
			linkToProperty.rangeMin.y = 0;
		}
		labObj.linkToPropertys.Add (linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17604);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17922);
		if (true) {
			linkToProperty.position = new Vector3 (0f, 0f, 0f);
			linkToProperty.yRevType = 1;
			linkToProperty.rangeMin.y = 0;
		}
		labObj.linkToPropertys.Add (linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17620);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17620);
		if (true) {
			linkToProperty.position = new Vector3 (0f, 0f, 0f);
			linkToProperty.yRevType = 1;
			linkToProperty.rangeMin.y = 0;
		}
		labObj.linkToPropertys.Add (linkToProperty);

		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17922));

		// Start reads index 0 back, so this Add must run first.
		labObj.intDates.Add (iDianRanState);

		labObj.isMenuEnable = true;

		labObj.labMenu = new LabMenu ();//menu
		labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[labObj.labMenu.iCount];
		labObj.labMenu.strMenu [0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17646);
		labObj.labMenu.strMenu [1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17954);
		labObj.labMenu.strMenu [2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
		labObj.labMenu.iMenuState = new int[labObj.labMenu.iCount];
		labObj.labMenu.iMenuState [0] = 1;
		labObj.labMenu.iMenuState [1] = 1;
		labObj.labMenu.iMenuState [2] = -1;

		Lab3D.labObjs.Add (labObj);
	}

	// Use this for initialization
	[MethodImpl (MethodImplOptions.NoInlining)]
	void Start () {
		// The value stored on the LabObject overrides the inspector field from here on.
		iDianRanState = labObj.intDates [0];

		labObj.gmeObj.transform.position = labObj.position0;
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
	[MethodImpl (MethodImplOptions.NoInlining)]
	void Update () {
		// This branch wins over isDianRaning in the same frame and returns the state to 0.
		if(labObj.isXiMieing){
			labObj.isDianRaning = false;
			iTween.Stop (gmeHuoChai);
			gmeHuoChai.SetActive(false);
			gmeHuoChai.transform.position = new Vector3(100000, 100000, 100000);
			gmeFire.SetActive (false);
			iDianRanState = 0;
			labObj.isXiMieing = false;
		}else if(labObj.isDianRaning){
			// From state 0 it takes two frames with the flag set: 0 becomes 1, then 1 shows the
			// fire, clears the flag and becomes 2.
			if(iDianRanState == 0){
				iDianRanState = 1;
			}else if(iDianRanState == 1){
				labObj.isDianRaning = false;
				gmeHuoChai.SetActive(false);
				gmeHuoChai.transform.position = new Vector3(100000, 100000, 100000);
				gmeFire.SetActive (true);
				iDianRanState = 2;
				iTween.Stop (gmeHuoChai);
			}
		}else if(iDianRanState == 2){
			if(gmeHuoChai.activeSelf){
				gmeHuoChai.SetActive(false);
				gmeHuoChai.transform.position = new Vector3(100000, 100000, 100000);
			}

			// Only labObj.mass drops, not the Rigidbody's, at 0.00006 per second; at 60 fps that
			// is 0.000001 per frame, stopping once it is no longer above 0.1.
			if(gmeFire.activeSelf){
				if(labObj.mass > 0.1f){
					labObj.mass -= 0.00006f * Time.deltaTime;
				}
			}else{
				gmeFire.SetActive(true);
			}
		}

		// Entries 0 and 1 swap between 1 and -1 every frame, so the values set in Awake hold only
		// until the first Update.
		if(iDianRanState == 1 || iDianRanState == 2){
			labObj.labMenu.iMenuState[0] = -1;
			labObj.labMenu.iMenuState[1] = 1;
		}else{
			labObj.labMenu.iMenuState[0] = 1;
			labObj.labMenu.iMenuState[1] = -1;
		}

		// While touched on the Desktop layer the body is frozen in place; otherwise gravity is
		// restored and only vertical velocity is kept.
		if(gmeObjMain.layer == LayerMask.NameToLayer("Desktop") && Lab3D.mouseState == 1){//# touch
			if(labObj.gmeObj.GetComponent<Rigidbody> () != null){
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			}
		}else if(labObj.gmeObj.GetComponent<Rigidbody> () != null){
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
			labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y, 0);
		}

		// Link positions are refreshed before Lab3D.UpdateLinkTos, the transform then follows the
		// links and is clamped, and the refresh repeats so stored positions match the final
		// transform.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		labObj.intDates[0] = iDianRanState;

	}

	[MethodImpl (MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys(){
	}

	[MethodImpl (MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys(){
		// Each entry gets the object's own world position, replacing the zero positions set in
		// Awake.
		foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys){
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}


	[MethodImpl (MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink() {
		// Uses the same touch test as Update, so a held object is never moved by its links.
		if(gmeObjMain.layer == LayerMask.NameToLayer("Desktop") && Lab3D.mouseState == 1){//# touch
			return;
		}

		GameObject canSub = null;
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			// Other link types make the body kinematic and snap it to the linked position plus
			// offset; the matching type only copies the linked object's z, and only on the Desktop
			// layer or with a single link. With several entries, the last one processed sets the
			// final position.
			if(linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648)) {
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = (linkedTo.linkByProperty.position + linkedTo.relativePosition);
			}else{
				if ((labObj.gmeObj.layer == LayerMask.NameToLayer("Desktop")) || (labObj.linkedTos.Count == 1)) {
					// An unknown guid leaves the position unchanged for this entry.
					if (Lab3D.FindLabObjectByGuid (linkedTo.guid) != null) {
						canSub = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;
						labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, canSub.transform.position.z);
					}
				}
			}
		}

	}
}
