/*
 * Registers this object with Lab3D as a lab item that has limits on the desktop and a one-entry
 * menu. Each frame while it is on the FloatCam layer with mouseState 1, it checks whether the
 * object in CollideByNieZi is one of Lab3D.Players whose name starts with one of the six prefixes.
 * If so, it poses the detached NieZiInChild helper at an anchor on that object as a preview and
 * sets isAddYP or isDelYP. When mouseState returns to 0, the flag is consumed: the object snaps to
 * the preview and animates toward gmeRongQi. GetYP or DelYP then moves a substance by YPname, with
 * isHaveSolid choosing which of the two comes next.
 */
using UnityEngine;
using System.Collections;


public class _NieZi_S : MonoBehaviour {

	GameObject gmeObjMain;
	public GameObject gmeBottomDot;
	LabObjectChem labObj;

	private string[] CanAddYPByNZ=new string[6];

	GameObject gmeYP;
	bool isAddYP;
	bool isDelYP,isHaveSolid;
	string YPname;
	GameObject gmeRongQi;

	bool isFirstChangePosition;
	public GameObject CollideByNieZi;

	GameObject NieZiInChild;

	// Use this for initialization
	void Awake () 
	{

		gmeObjMain = gameObject;
		// Post-increment: this instance gets the counter's current value as its suffix, and the
		// next instance gets a different one.
		gmeObjMain.name = "ChemicalL" + Lab3D.ObjNameNO++;

		CanAddYPByNZ[0]="W1_Substance1";
		CanAddYPByNZ[1]="W1_Substance2";
		CanAddYPByNZ[2]="W1_Substance3";
		CanAddYPByNZ[3]="W1_FifthRow_edit(Clone)";
		CanAddYPByNZ[4]="W1_30mlSyringeWater";
		CanAddYPByNZ[5]="FumingAcid_S";

		NieZiInChild = Lab3D.GetChildGameObjectByName (gameObject,"NieZiInChild");

		// The helper is deactivated and unparented so it can be posed in world space without
		// following this object; because of that, OnDestroy must remove it on its own.
		NieZiInChild.SetActive (false);
		NieZiInChild.transform.SetParent (null);

		labObj = new LabObjectChem ();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = string.Empty;
		labObj.prefabName = "Prefabs_S/ChemicalLiquid";
		labObj.type = "ChemicalL";

		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;

		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		labObj.limitPXType = 2;	// 1：物体在Desktop上边距   2：物体顶部   3：物体轴心
		labObj.limitPYType = 2;	// 1：物体在Desktop上边距   2：物体顶部   3：物体轴心
		labObj.limitPZType = 2;	// 1：物体在Desktop上边距   2：物体顶部   3：物体轴心
		// The limits sit 0.01 inside the desktop bounds on x and z, and the lower y limit sits
		// 0.005 above the desktop's minimum y.
		labObj.limitMinPosition = new Vector3( Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y +0.005f, Lab3D.labScene.desktopMin.z + 0.01f ); 	// 绝对坐标
		labObj.limitMaxPosition = new Vector3( Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.01f ); 	// 绝对坐标

		Lab3D.AddTCBoxA (labObj,"ChemicalL");

		labObj.isMenuEnable = true;

		// 菜单
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3 (30, 30, 0);
		// Three menu slots exist, but only index 1 is filled, with "Reset" and state 2.
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.strMenu[1] = "Reset";
		labObj.labMenu.iMenuState[1] = 2;

		Lab3D.labObjs.Add (labObj);
	}

	// Use this for initialization
	void Start () {
		gmeYP = transform.Find ("W1_Substance2").gameObject;
		// This child is parked 1000 units above its parent until GetYP places it.
		gmeYP.transform.localPosition = new Vector3 (0, 1000, 0);

		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		// Calling Update once here sets the preview, physics and link state before the first
		// regular frame.
		Update ();

	}

	void LateUpdate(){
		Vector3 v = gmeBottomDot.transform.position;

		// The object rises 0.002 each frame while the bottom dot is below y = 0, so a dot 0.01
		// below takes five frames to come back up.
		if (v.y < 0) {
			base.gameObject.transform.position=base.gameObject.transform.position+new Vector3(0,0.002f,0);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (gmeObjMain.layer == LayerMask.NameToLayer ("FloatCam") && Lab3D.mouseState == 1) 
		{
			LabObjectChem ly = null;
			if (CollideByNieZi != null) 
			{
				// This loop only confirms that the colliding object is in Lab3D.Players; it stops
				// at the first match.
				foreach (GameObject player in Lab3D.Players) 
				{
					if (CollideByNieZi.transform.gameObject != player)
						continue;

					bool isCanAddYP = false;
					for (int i = 0; i < CanAddYPByNZ.Length; i++) 
					{
						if (CollideByNieZi.transform.gameObject.name.StartsWith (CanAddYPByNZ[i])) 
						{
							ly = Lab3D.FindLabObjectByGameObject (CollideByNieZi.transform.gameObject) as LabObjectChem;
							isCanAddYP = true;
							break;
						}
					}

					// When no prefix matched, ly stays null, and short-circuit evaluation stops
					// isMiFeng from being read.
					if (!isCanAddYP || ly.chemContainer.isMiFeng) 
					{
						isAddYP = false;
						isDelYP = false;
						gmeRongQi = null;
						break;
					}

					// isHaveSolid is set by GetYP, so this branch previews returning the held
					// substance. W1_Substance1 uses its MaleConnector09134 child as the anchor,
					// and other objects use Collider1.
					if (isHaveSolid) 
					{
						if (CollideByNieZi.transform.gameObject.name.StartsWith ("W1_Substance1")) 
						{
							NieZiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith (CollideByNieZi.transform.gameObject, "MaleConnector09134").transform.position;
						} 
						else 
						{
							NieZiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith (CollideByNieZi.transform.gameObject, "Collider1").transform.position;
						}
						gmeRongQi = CollideByNieZi.transform.gameObject;

						if (ly.labRongQi.isQingDao) 
						{
							// With a container local z of 30, the preview gets y = 180 and z = 60
							// when isQingDao is true; otherwise it gets y = 0 and z = 120.
							NieZiInChild.transform.localEulerAngles = new Vector3 (0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
						} 
						else 
						{
							NieZiInChild.transform.localEulerAngles = new Vector3 (0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
						}
						isDelYP = true;
						NieZiInChild.SetActive (true);
					} 
					else if (CollideByNieZi.transform.gameObject.name.StartsWith ("FumingAcid_S")) 
					{
						NieZiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith (CollideByNieZi.transform.gameObject, "Collider1").transform.position;
						NieZiInChild.transform.localEulerAngles = new Vector3 (0, 0, 90);
						isAddYP = true;
						NieZiInChild.SetActive (true);
						gmeRongQi = CollideByNieZi.transform.gameObject;
					}
					break;
				}
			} 
			else 
			{
				isAddYP = false;
				isDelYP = false;
				gmeRongQi = null;
				NieZiInChild.SetActive (false);
			}
		} 
		else 
		{
			NieZiInChild.SetActive (false);
		}

		if (gmeObjMain.layer == LayerMask.NameToLayer ("FloatCam") && Lab3D.mouseState == 0) 
		{
			// Each flag starts its coroutine once and is then cleared, so a single release
			// triggers only one transfer.
			if (isAddYP) 
			{
				gmeObjMain.transform.position = NieZiInChild.transform.position;
				gmeObjMain.transform.eulerAngles = NieZiInChild.transform.eulerAngles;
				Vector3 directions = gmeRongQi.transform.position - gmeObjMain.transform.position;
				// The target is the container position pulled back 0.08 along the approach
				// direction. From 0.3 away on x, the object ends 0.08 short after moving 0.22.
				iTween.MoveTo (gmeObjMain, gmeRongQi.transform.position - directions.normalized * 0.08f, 1);
				StartCoroutine ("GetYP");
				isAddYP = false;
			}

			if (isDelYP) 
			{
				gmeObjMain.transform.position = NieZiInChild.transform.position;
				gmeObjMain.transform.eulerAngles = NieZiInChild.transform.eulerAngles;
				Vector3 directions = gmeRongQi.transform.position - gmeObjMain.transform.position;
				iTween.MoveTo (gmeObjMain, gmeRongQi.transform.position - directions.normalized * 0.085f, 1);
				StartCoroutine ("DelYP");
				isDelYP = false;
			}
		}

		if (gmeObjMain.layer == LayerMask.NameToLayer ("FloatCam") && Lab3D.mouseState == 1) 
		{
			// While held, gravity is off and velocity is zeroed. Otherwise the stored settings
			// come back and only vertical speed is kept, so (1, -2, 0.5) becomes (0, -2, 0).
			if (labObj.gmeObj.GetComponent<Rigidbody> () != null) 
			{
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			}
		} 
		else if (labObj.gmeObj.GetComponent<Rigidbody> () != null) 
		{
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
			labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y, 0);
		}

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		// Link positions are refreshed again after FixPosition so that linkToPropertys holds the
		// final position for this frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

	}

	IEnumerator GetYP() 
	{
		yield return new WaitForSeconds (1);

		// Lifts to 0.09 above the container's Collider1, keeping the current z.
		iTween.MoveTo (gmeObjMain, new Vector3 (transform.position.x, gmeRongQi.transform.Find ("Collider1").position.y + 0.09f, transform.position.z), 1);

		LabObjectChem ly = Lab3D.FindLabObjectByGameObject (gmeRongQi.gameObject) as LabObjectChem;

		// Only the first entry whose wutai is "gujiao" is considered, and the loop breaks whether
		// or not its yp_zhiliang reaches 1.
		for (int g = 0; g < ly.chemContainer.yp.Count; g++) 
		{
			if (ly.chemContainer.yp [g].wutai == "gujiao") 
			{
				YPname = ly.chemContainer.yp [g].symbol;

				if (ly.chemContainer.yp_zhiliang [g] >= 1) 
				{
					isHaveSolid = true;
					labObj.chemContainer.AddYP_By_ml (YPname, 2);
					// The source loses 2 × midu / fenziliang mol; with midu 5 and fenziliang 100,
					// that is 0.1 mol.
					ly.chemContainer.yp_mol[g] = ly.chemContainer.yp_mol[g] - 2 * ly.chemContainer.yp[g].midu / ly.chemContainer.yp[g].fenziliang;
					LabRongQi.UpdateChemContainer (ly.chemContainer, 0);

					gmeYP.transform.localPosition = new Vector3 (-0.0688f, 0.002f, -0.00138f);

					Material m = (Material)Resources.Load("material/YP_Material/" + ly.chemContainer.yp [g].material);

					// The same material goes on gmeYP and its first two children, so gmeYP must
					// have at least two children with MeshRenderers.
					gmeYP.GetComponent<MeshRenderer> ().material = m;
					gmeYP.transform.GetChild (0).GetComponent<MeshRenderer> ().material = m;
					gmeYP.transform.GetChild (1).GetComponent<MeshRenderer> ().material = m;
				}
				break;
			}
		}

		yield return new WaitForSeconds (1);

		// YPname is only assigned above, so if nothing matched, this check uses the value from an
		// earlier call.
		if (YPname == "MnO2") 
		{
			Lab3D.ShowMessageBox ("存在禁忌药品", "不能添加药品", 0, null);
		} 
		else if (YPname == "Fe") 
		{
			Lab3D.ShowMessageBox ("存在禁忌药品", "已经存在药品", 0, null);
		}
	}

	void OnDestroy(){
		Destroy (NieZiInChild);
	}

	/// <summary>
	/// Runs one second after a return starts. It empties this object's container, hides gmeYP
	/// again, backs off 0.09 from the anchor, adds 2 of YPname to the target, and resets the
	/// rotation one second later.
	/// </summary>
	IEnumerator DelYP(){

		yield return new WaitForSeconds (1);

		labObj.chemContainer.ClearYP();

		gmeYP.transform.localPosition = new Vector3 (-0.071f, 1000, 0);

		Vector3 directions = gmeRongQi.transform.position - gmeObjMain.transform.position;
		if (gmeRongQi.name.StartsWith ("W1_Substance1")) 
		{
				iTween.MoveTo (gmeObjMain, Lab3D.GetChildGameObjectStartsWith (gmeRongQi,"MaleConnector09134").transform.position - directions.normalized * 0.09f, 1);
		} 
		else 
		{
				iTween.MoveTo (gmeObjMain, Lab3D.GetChildGameObjectStartsWith (gmeRongQi,"Collider1").transform.position - directions.normalized * 0.09f, 1);
		}

		LabObjectChem ly = Lab3D.FindLabObjectByGameObject (gmeRongQi) as LabObjectChem;
		// ly is assumed to be a LabObjectChem, because its chemContainer is used without a check.
		ly.chemContainer.AddYP_By_ml (YPname, 2);

		isHaveSolid = false;

		yield return new WaitForSeconds (1);

		gmeObjMain.transform.eulerAngles = Vector3.zero;
	}

	public void UpdateLinkByPropertys()
	{

	}

	public void UpdateLinkToPropertys()
	{
		// Copies the current world position into every linkToProperty so that linked objects can
		// follow it.
		foreach (Lab3D.LinkToProperty a in labObj.linkToPropertys) 
		{
			a.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Links are not applied while the object is held on the FloatCam layer with mouseState 1.
		if (gmeObjMain.layer == LayerMask.NameToLayer ("FloatCam") && Lab3D.mouseState == 1) 
		{
			return;
		}
		GameObject go;
		foreach (Lab3D.LinkedTo a in labObj.linkedTos)
		{
			if (a.linkType == "LinkByPosition") 
			{
				// A position link copies only the linked object's z, and only when on FloatCam or
				// when this is the sole link.
				if (labObj.gmeObj.layer == LayerMask.NameToLayer ("FloatCam") || labObj.linkedTos.Count == 1) 
				{
					go = Lab3D.FindLabObjectByGuid (a.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3 ( labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, go.transform.position.z );
				}
			}
			else {
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				// For any other link type, the object becomes kinematic and is placed at the
				// link's position plus its offset; with several links, the last one processed sets
				// the position.
				labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = a.linkByProperty.position + a.relativePosition;
			}
		}

	}
}
