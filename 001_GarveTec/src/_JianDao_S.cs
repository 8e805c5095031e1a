/*
 * Registers a lab object whose position is clamped to the desktop, then watches a list of target
 * objects. Once per arming, it picks the targets lying just under a reference child and plays a
 * tween that slides over them and swings the two child parts. A coroutine then swaps the targets'
 * mesh, marks them done and parks this object far away. Every frame also syncs link positions with
 * the shared Lab3D registry.
 */
using System;
using System.Security;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class _JianDao_S : MonoBehaviour {

	public Mesh newlvzhiRender;

	public List<GameObject> lvZhi;

	/// <summary>
	/// Targets chosen by the current scan; filled in Update, read by MoveEnd, then cleared there.
	/// </summary>
	private List<GameObject> lvzhiCJ = new List<GameObject> ();


	private GameObject CaiJianPos;


	private LabObject labObj;

	/// <summary>
	/// Set while on the Bounds layer with mouseState 1, and cleared after one scan, so each arming
	/// triggers at most one scan.
	/// </summary>
	private bool isFirst ;

	void Awake () {
		CaiJianPos = transform.Find ("<caijian-pos-child>").gameObject;

		// The static counter is post-incremented, so showName below subtracts one to reuse the
		// same number.
		gameObject.name = "chm_zenvano_0157" + Lab3D.ObjNameNO ++ ;

		labObj = new LabObjectChem ();

		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;

		labObj.showName = "chm_zenvano_0157" + (Lab3D.ObjNameNO-1);

		labObj.parentName = "";

		labObj.prefabName = "chm_zenvano_0157";

		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;

		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		// The 0.005 margin keeps the object just inside the desktop edges on x and z, while y is
		// left nearly open upward.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y + 1000f, Lab3D.labScene.desktopMax.z - 0.005f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 0;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);

		Lab3D.AddTCBoxA (labObj, "是否隐藏该物体以及菜单");
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu ();
		labObj.labMenu.menuPosition = new Vector3 (30, 30, 0);
		// Two menu slots are allocated, but only slot 0 is filled here.
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.strMenu [0] = "隐藏菜单";
		labObj.labMenu.iMenuState [0] = 0;

		Lab3D.labObjs.Add (labObj);
	}

	void Start () {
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
		// Update is called once so links and clamping apply before the first frame.
		Update ();
	}
		
	void Update () {
		LabObjectChem lobj ;
		Hashtable ha ;
		float distance ;

		if (transform.GetComponent<iTween> () != null) {
			gameObject.layer = 0;
			if (ShowLine.UseObj == gameObject) {
				ShowLine.IsResUse = true;
			}
		}

		if (gameObject.layer == LayerMask.NameToLayer ("Bounds") && Lab3D.mouseState == 0 && isFirst) {
			for (int i = 0; i < lvZhi.Count; i++) {
				if (lvZhi [i] != null) {
					// A target qualifies when it is 0 to 0.04 below the reference child and within
					// 0.05 of it on x.
					if (CaiJianPos.transform.position.y - lvZhi [i].transform.position.y > 0
						&& CaiJianPos.transform.position.y - lvZhi [i].transform.position.y < 0.04f
						&& Mathf.Abs (CaiJianPos.transform.position.x - lvZhi [i].transform.position.x) < 0.05f) {
						if (lvZhi [i].GetComponent<chm_zenvano_058_isCJ> ().isCaiJian) {
							continue;
						}
						if (!Lab3D.GetChildGameObjectByName (lvZhi [i], "default").activeSelf) {
							continue;
						}
						// If target 1 has something linked and nothing is collected yet, targets 0
						// and 1 are taken as a pair and the scan stops. Target 0 is added here
						// even if it failed the checks above.
						if (i == 1) {
							lobj = Lab3D.FindLabObjectByGameObject (lvZhi [i]) as LabObjectChem;
							if ((lobj != null) && (lobj.linkedBys.Count > 0) && (lvzhiCJ.Count == 0)) {
								lvzhiCJ.Add (lvZhi [0]);
								lvzhiCJ.Add (lvZhi [1]);
								break;
							}
						}
						lvzhiCJ.Add (lvZhi [i]);
					}
				}
			}
			isFirst = false;

			if (lvzhiCJ.Count > 0) {
				// Any count other than two anchors on the first target and uses a fixed 0.02
				// travel.
				if (lvzhiCJ.Count != 2) {
					transform.position = new Vector3 (lvzhiCJ [0].transform.position.x + 0.135f, lvzhiCJ [0].transform.position.y + 0.003f, 0);
					distance = 0.02f;
				} else {
					// With two targets, the anchor is the one with the larger x. Example: x values
					// 0.1 and 0.2 put this object at x 0.335 with distance 0.1 + 0.04 = 0.14.
					if (lvzhiCJ [0].transform.position.x - lvzhiCJ [1].transform.position.x >= 0) {
						transform.position = new Vector3 (lvzhiCJ [0].transform.position.x + 0.135f, lvzhiCJ [0].transform.position.y + 0.003f, 0);
					} else {
						transform.position = new Vector3 (lvzhiCJ [1].transform.position.x + 0.135f, lvzhiCJ [0].transform.position.y + 0.003f, 0);
					}
					distance = Mathf.Abs (lvzhiCJ [0].transform.position.x - lvzhiCJ [1].transform.position.x) + 0.04f;
				}

				ha = new Hashtable();
				ha.Add("easetype", iTween.EaseType.easeInOutQuint);
				ha.Add("time", 1.2f);
				ha.Add("<tween-key-1>", 0.2f);
				ha.Add("<tween-key-2>", "<tween-value>");
				// The tween target lies distance to the left of the anchor point set just above.
				ha.Add("<tween-key-3>", transform.position + new Vector3 (-distance, 0, 0));
				iTween.MoveTo (this.gameObject, ha);

				iTween.RotateTo(transform.GetChild(0).gameObject, iTween.Hash("x", -100, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
				iTween.RotateTo(transform.GetChild(1).gameObject, iTween.Hash("x", -80, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));

				// MoveEnd's first wait of 1.2 s matches the tween time, so its steps start after
				// the slide ends.
				StartCoroutine (MoveEnd (distance));
			}
		}

		if (gameObject.layer == LayerMask.NameToLayer ("Bounds") && Lab3D.mouseState == 1) {
			isFirst = true;
			transform.localRotation = Quaternion.identity;
		}

		// Properties are refreshed both before and after the link and clamp steps, so stored link
		// positions match the final clamped position.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	IEnumerator MoveEnd (float distance)
	{
		yield return new WaitForSeconds (1.2f);
		iTween.RotateTo(transform.GetChild(0).gameObject, iTween.Hash("x", -105, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
		iTween.RotateTo(transform.GetChild(1).gameObject, iTween.Hash("x", -75, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint));
		yield return new WaitForSeconds (1);

		for (int i = 0; i < lvzhiCJ.Count; i++) {
			// Each collected target gets the replacement mesh on its first child and is flagged,
			// so later scans skip it.
			lvzhiCJ [i].transform.GetChild (0).GetComponent<MeshFilter> ().mesh = newlvzhiRender;
			lvzhiCJ [i].GetComponent<chm_zenvano_058_isCJ> ().isCaiJian = true;
		}

		iTween.MoveTo (this.gameObject, iTween.Hash ("x", transform.position.x+distance, "time", 1f, "easetype", iTween.EaseType.easeInOutQuint)); 

		if (lvzhiCJ.Count == 2) {
			// The message appears only for the paired case.
			WaringMessage._instance.ShowMessageTiShi ("该菌种不能直接用于牛肉膏蛋白胨培养基,请先用牛肉膏蛋白胨培养基培养");
		}
		lvzhiCJ.Clear ();
		iTween.Stop (this.gameObject);

		yield return new WaitForSeconds (0.3f);
		Lab3D.RemoveLinkTos (labObj, true); 
		// The object is moved to (100, 100, 100) after its links are removed.
		labObj.gmeObj.transform.position = new Vector3 (100, 100, 100);

	}
		
	public void UpdateLinkByPropertys () {
	}

	public void UpdateLinkToPropertys () {
		foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys) {
			ltp.position = labObj.gmeObj.transform.position;
		}
	}
	public void UpdateTransFormForLink () {
		// While the object is held on the Bounds layer with mouseState 1, links do not move it.
		if( gameObject.layer == LayerMask.NameToLayer("Bounds") && Lab3D.mouseState == 1 )    return ;
		foreach ( Lab3D.LinkedTo lt in labObj.linkedTos ) {

			// Links of any type other than "ltt_css" make the body kinematic and snap it to the
			// linked position plus its stored offset.
			if ( lt.linkType != "ltt_css" ) {
				if (labObj.gmeObj.GetComponent<Rigidbody> () != null)
					labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
				continue;
			}
		
			// For "ltt_css" links, only z is copied from the linked object, and only on the Bounds
			// layer or when it is the sole link.
			if ( labObj.gmeObj.layer == LayerMask.NameToLayer ("Bounds") || labObj.linkedTos.Count == 1 )    {
				GameObject go = Lab3D.FindLabObjectByGuid (lt.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x,labObj.gmeObj.transform.position.y,go.transform.position.z );
			}
		}			
	}
}
