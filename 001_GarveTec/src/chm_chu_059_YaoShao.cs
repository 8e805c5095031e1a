/*
 * Runs a scoop-like lab object that carries a small chemical container of its own and moves solids
 * between vessels. Awake registers a LabObjectChem with its menu, and Start sets up the container
 * tables. Each Update does several things in turn. While the object is dragged, a raycast picks a
 * vessel, snaps the scoop to it and arms isAddYP or isDelYP. On release those flags start GetYP,
 * DelYP or DelYPToShaoBei. While the particle system plays, mass moves into labAddYPByYC. Last
 * come mesh drawing, mass totals and link positions. The coroutines and Update share gmeRongQi,
 * labAddYPByYC, YPname, YPZhiLiangInYC and fAdded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chm_chu_059_YaoShao : MonoBehaviour {
	private GameObject gmeObjMain;
	private LabObjectChem labObj;
	private GameObject gmeBody;
	public ParticleSystem PS;
	/// <summary>
	/// Symbol of the solid taken by GetYP; the pouring code looks it up by this name in the scoop's
	/// own container.
	/// </summary>
	private string YPname;
	/// <summary>
	/// Mass of the held solid, read once when pouring starts; the pour coroutines reset it to 0 so
	/// the next pour reads it again.
	/// </summary>
	private float YPZhiLiangInYC;
	/// <summary>
	/// Set while dragging over a source vessel and consumed on release, when it starts GetYP.
	/// </summary>
	private bool isAddYP;
	private bool isDelYP;
	/// <summary>
	/// The vessel the scoop is snapped to; the release branch and every coroutine read it, so it
	/// must be set whenever a flag is armed.
	/// </summary>
	private GameObject gmeRongQi;
	private LabObjectChem labAddYPByYC;
	private GameObject gmeLiquidMesh;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
	/// <summary>
	/// True after the scoop has snapped to a vessel, so that a later missed raycast puts it back
	/// under the cursor once.
	/// </summary>
	private bool isFirstChangePosition;
	/// <summary>
	/// Name prefixes of the vessels this scoop works with. Update uses indices 0 and 6 for the
	/// tilt-only pour, index 1 for the choice of rotation and index 5 as the source to scoop from.
	/// Indices 0, 1 and 6 hold the same string.
	/// </summary>
	private string[] CanAddYPByYC = new string[7];
	private GameObject gmeChild;
	private GameObject Controller_right;
	private GameObject Controller_left;
	/// <summary>
	/// Grams added during the current tilt pour; Update caps it at 5.
	/// </summary>
	private float fAdded;

	void Awake(){
		gmeObjMain = gameObject;
		// The post-increment gives every instance a different numeric suffix.
		gmeObjMain.name = "chm_chu_059_YaoShao" + Lab3D.ObjNameNO++;
		CanAddYPByYC [0] = "H2SO4";
		CanAddYPByYC [1] = "H2SO4";
		CanAddYPByYC [2] = "NaOH";
		CanAddYPByYC [3] = "玻璃棒";
		CanAddYPByYC [4] = "YP4";
		CanAddYPByYC [5] = "矿渣硫化亚铁";
		CanAddYPByYC [6] = "H2SO4";
		gmeBody= Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "yaobao");
		// The particles stay off until a pour starts them.
		PS.Stop ();
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "液体");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "气体");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "固体");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "固体分末");
		for (int i = 0; i < 10; i++) {
			gmeSolidMeshKeLi [i] = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "keli"+i);
		}
		labObj = new LabObjectChem ();
		labObj.gmeObj = gmeObjMain;
		labObj.name =  gmeObjMain.name;
		labObj.parentName = string.Empty;
		labObj.prefabName ="prefab/chm_chu_059_YaoShao";
		labObj.type = "矿石及演示样品";
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity=false;
		labObj.isKinematic = false;
		labObj.mass = 0.0f;
		labObj.limitPXType = LimitType.only_has_value_2;
		labObj.limitPYType = LimitType.only_has_value_2;
		labObj.limitPZType = LimitType.only_has_value_2;
		// The minimum height is raised 0.006 above the desktop so the object rests on it rather
		// than in it.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		Lab3D.AddTCBoxA (labObj, "矿石及演示样品");
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu ();
		labObj.labMenu.menuPosition = new Vector3 (30, 30, 0);
		labObj.labMenu.iCount = 4;
		labObj.labMenu.strMenu = new string[4];
		labObj.labMenu.iMenuState = new int[4];
		labObj.labMenu.strMenu [0] = "火焰变金黄色，产生大量白烟";
		labObj.labMenu.iMenuState[0]=2;
		labObj.labMenu.strMenu [1] = "开启"; 
		labObj.labMenu.iMenuState[1]=2;
		labObj.labMenu.strMenu[2] = "二氧化硫生成";//气体
		labObj.labMenu.iMenuState[2]=2;
		labObj.labMenu.strMenu[3] = "火焰变蓝色";
		labObj.labMenu.iMenuState[3]=2;
		// Registration lets Lab3D.FindLabObjectByGameObject and the link code find this object.
		Lab3D.labObjs.Add (labObj);
	}
	void Start ()
	{
		gmeChild = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "children");

		// Five rows, each holding a pair of values in ascending order, filled in before
		// CreatInitMesh is called.
		labObj.labRongQi.HRCount = 5;
		labObj.labRongQi.degStep=6;

		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount,2];
		labObj.labRongQi.HRStep[0,0]=0.001f;
		labObj.labRongQi.HRStep[0,1]=0.0041f;

		labObj.labRongQi.HRStep[1,0]=0.002f;
		labObj.labRongQi.HRStep[1,1]=0.006f;

		labObj.labRongQi.HRStep[2,0]=0.003f;
		labObj.labRongQi.HRStep[2,1]=0.0081f;

		labObj.labRongQi.HRStep[3,0]=0.004f;
		labObj.labRongQi.HRStep[3,1]=0.0112f;

		labObj.labRongQi.HRStep[4,0]=0.005f;
		labObj.labRongQi.HRStep[4,1]=0.0135f;

		labObj.labRongQi.CreatInitMesh (true, true, true);

		labObj.labRongQi.HVCount = 5;
		labObj.labRongQi.HVStep=new float[labObj.labRongQi.HVCount,2];

		labObj.labRongQi.HVStep [0, 0] = 0.002f;
		labObj.labRongQi.HVStep [0, 1] = 0.6f;

		labObj.labRongQi.HVStep [1, 0] = 0.003f;
		labObj.labRongQi.HVStep [1, 1] = 1.5f;

		labObj.labRongQi.HVStep [2, 0] = 0.0035f;
		labObj.labRongQi.HVStep [2, 1] = 2.7f;

		labObj.labRongQi.HVStep [3, 0] = 0.0042f;
		labObj.labRongQi.HVStep [3, 1] = 4.2f;

		labObj.labRongQi.HVStep [4, 0] = 0.0045f;
		labObj.labRongQi.HVStep [4, 1] = 6.5f;

		// The capacity is the last HVStep value scaled by 0.000001, here 6.5 × 0.000001 = 6.5e-6.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep [labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity and then rotating by eulerAngles0 leaves exactly the stored
		// orientation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if(labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		// One direct Update call draws the meshes and totals the mass before the first frame.
		Update ();
	}

	void LateUpdate(){
		if (PS.isPlaying) {
		}
	}
	void Update ()
	{
		// A running iTween moves the object off the "ignore" layer, which keeps the drag branch
		// below from fighting the tween.
		if (transform.GetComponent<iTween> () != null) {
			gmeObjMain.layer = 0;
		}
		if (gmeObjMain.layer == LayerMask.NameToLayer ("ignore") && Lab3D.mouseState == 1) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// In VR, when the controller holds this object and no mouse press is under way, the
			// ray comes from the controller instead of the mouse.
			if (CameraMain_S.IsVR && !Input.GetMouseButtonDown (0) && ShowLine.UseObj == this.gameObject) {
				ray = new Ray (ShowLine.VRcontroller_obj.transform.position, ShowLine.VRcontroller_dir);
			}
			RaycastHit hit;
			LayerMask mask = (1 << LayerMask.NameToLayer ("mobanRongqi")); 
			LabObjectChem hitLabObj = null;
			if (Physics.Raycast (ray, out hit, 100, mask)) {
				// Only a hit on one of Lab3D.Players counts, and the loop stops after the first
				// match.
				foreach (var item in Lab3D.Players) {
					if (hit.transform != item.transform) {
						continue;
					}
					string hitName = hit.transform.gameObject.name;
					bool isCanAdd = false;
					for (int j = 0; j < CanAddYPByYC.Length; j++) {
						if (hitName.StartsWith (CanAddYPByYC [j])) {
							hitLabObj = Lab3D.FindLabObjectByGameObject (hit.transform.gameObject) as LabObjectChem;
							isCanAdd = true;
							break;
						}
					}
					// When no prefix matched, hitLabObj is still null, but the || stops before it
					// is read.
					if (isCanAdd == false || hitLabObj.chemContainer.isMiFeng) {
						isAddYP = false;
						isDelYP = false;
						gmeRongQi = null;
					} else if (isHaveSolid () == true) {
						if (hitName.StartsWith (CanAddYPByYC [0]) || hitName.StartsWith (CanAddYPByYC [6])) {
							if (Mathf.Abs (hit.transform.localEulerAngles.z) <= 0.01f) {
								Vector3 tarPos;
								if (hitName.StartsWith (CanAddYPByYC [0])) {
									// With the child's x scale at 0.513, scaleRate is 1 and the
									// scoop sits 0.12 + 0.025 = 0.145 above the vessel, 0.06 to
									// the right, at z 0.
									float scaleRate = hit.transform.Find (CanAddYPByYC [0]).localScale.x / 0.513f;
									tarPos = new Vector3 (hit.transform.position.x + 0.06f, scaleRate * 0.12f + 0.025f + hit.transform.position.y, 0f);
								} else {
									tarPos = new Vector3 (hit.transform.position.x + 0.06f, hit.transform.position.y + 0.05f, 0f);
								}
								gmeObjMain.transform.position = tarPos;
								gmeObjMain.transform.localEulerAngles = new Vector3 (0, 0, 15f);
								isDelYP = true;
								isFirstChangePosition = true;
								Lab3D.isMouseCtrlButton = true;
								gmeRongQi = hit.transform.gameObject;
								labAddYPByYC = Lab3D.FindLabObjectByGameObject (gmeRongQi) as LabObjectChem;
							}
						} else {
							// Setting mouseState to 0 here ends the drag at once, so the release
							// branch below starts DelYP in this same frame.
							Lab3D.mouseState = 0;
							gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith (hit.transform.gameObject, "xiayan").transform.position; 
							gmeRongQi = hit.transform.gameObject;
							labAddYPByYC = Lab3D.FindLabObjectByGameObject (gmeRongQi) as LabObjectChem;
							isFirstChangePosition = true;
							// A vessel with z = 30 gives the scoop yaw 180 and z = 60 on this
							// branch, and z = 120 on the other.
							if (hitLabObj.labRongQi.isQingDao == true
								|| (hitLabObj.gmeObj.name.StartsWith (CanAddYPByYC [1]) && hitLabObj.gmeObj.transform.localEulerAngles.z <= 90f)) {
								gmeObjMain.transform.localEulerAngles = new Vector3 (0f, 180f, 90f - gmeRongQi.transform.localEulerAngles.z);
							} else {
								gmeObjMain.transform.localEulerAngles = new Vector3 (0f, 0f, gmeRongQi.transform.localEulerAngles.z + 90f);
							}
							isDelYP = true;
							Lab3D.isMouseCtrlButton = true;
						}
					} else if (hitName.StartsWith (CanAddYPByYC [5])) {
						gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith (hit.transform.gameObject, "xiayan").transform.position;
						gmeObjMain.transform.localEulerAngles = new Vector3 (0, 0, 90f);
						isAddYP = true;
						isFirstChangePosition = true;
						Lab3D.isMouseCtrlButton = true;
						gmeRongQi = hit.transform.gameObject;
					}
					break;
				}
			} else if (isFirstChangePosition) {
				isAddYP = false;
				isDelYP = false;
				gmeRongQi = null;
				isFirstChangePosition = false;
				Lab3D.isMouseCtrlButton = false;
				Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.position);
				transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPos.z));
				gmeObjMain.transform.position = new Vector3 (transform.position.x, transform.position.y, 0f);
				gmeObjMain.transform.localEulerAngles = new Vector3 (0, 0, 0);
			}
		}

		if (Lab3D.mouseState == 0) {
			if (isAddYP == true) {
				Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
				// The target stops 0.08 short of the vessel centre along the line from scoop to
				// vessel.
				iTween.MoveTo (gmeObjMain, gmeRongQi.transform.position - dir.normalized * 0.08f, 1f);
				StartCoroutine ("GetYP");
				isAddYP = false;
			}
			if (isDelYP == true) {
				if (gmeRongQi.name.StartsWith (CanAddYPByYC [0]) || gmeRongQi.name.StartsWith (CanAddYPByYC [6])) {
					iTween.RotateTo (gmeObjMain, new Vector3 (-40, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1.0f);
					StartCoroutine ("DelYPToShaoBei");
				} else {
					Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
					// The 0.085 offset is scaled by the scoop's x scale, so a larger scoop stops
					// farther out.
					iTween.MoveTo (gmeObjMain, gmeRongQi.transform.position - dir.normalized * 0.085f * gmeObjMain.transform.localScale.x, 1f);
					StartCoroutine ("DelYP");
				}
				isDelYP = false;
			}
		}

		// Pouring runs only while the particles play. The held mass is read once, then the held
		// amount is lowered every frame by deltaTime × 0.01 × that mass divided by the substance's
		// midu.
		if (PS.isPlaying == true) {
			isFirstChangePosition = false;
			if (YPZhiLiangInYC == 0 && labObj.chemContainer.GetYPIndex (YPname) != -1) {
				YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang [labObj.chemContainer.GetYPIndex (YPname)];
			}
			if (labObj.chemContainer.GetYPIndex (YPname) != -1) {
				labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex (YPname)] -= Time.deltaTime * 0.01f * YPZhiLiangInYC / labObj.chemContainer.yp [labObj.chemContainer.GetYPIndex (YPname)].midu;
				LabRongQi.UpdateChemContainer(labObj.chemContainer,0);
			}
			// A tilt pour adds 5 g per second. When fAdded is 4.9 and this frame's dt is 0.2, dt
			// is cut to 0.1, so exactly 5 g in total, and the particles stop.
			if (gmeRongQi.name.StartsWith (CanAddYPByYC [0]) || gmeRongQi.name.StartsWith (CanAddYPByYC [6])) {
				float dt = 5.0f * Time.deltaTime;
				if(fAdded + dt >= 5.0f) {
					dt = 5.0f - fAdded;
					fAdded = 0;
					PS.Stop ();
					PS.Clear ();
				}
				fAdded += 5.0f * Time.deltaTime;
				labAddYPByYC.chemContainer.AddYP_By_g (YPname, dt);
			} else {
				// Other vessels get twice the held mass per second, while the child spins at 70
				// degrees per second, in the direction set by the vessel's tilt.
				labAddYPByYC.chemContainer.AddYP_By_g (YPname, YPZhiLiangInYC * Time.deltaTime * 2f);
				if (gmeRongQi.transform.eulerAngles.z < 90f) {
					gmeChild.transform.Rotate(new Vector3(70,0,0)*Time.deltaTime);
				} else {
					gmeChild.transform.Rotate(new Vector3(-70,0,0)*Time.deltaTime);
				}
			}
		}

		// Shadows show while dragging or when the global flag is set.
		if(Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer ("ignore")) {
			gmeBody.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else {
			gmeBody.GetComponent<MeshRenderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh,ref gmeGasMesh,ref gmeSolidMeshFenMo,ref gmeSolidMeshKeLi);
		labObj.labRongQi.DealYiChu (labObj);

		// The mass is the rigidbody's, if any, plus the contents (all_zhi_liang × 0.001 minus
		// all_fuli), plus each linked object that is not being dragged.
		labObj.mass = 0;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody> ();
		if (rigidbody != null) {
			labObj.mass = rigidbody.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang*0.001f-labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labObject = Lab3D.FindLabObjectByGuid (linkedBy.linkByGuid);
			if (Lab3D.mouseState != 1 || labObject.gmeObj.layer != LayerMask.NameToLayer ("ignore")) {
				labObj.mass += labObject.mass;
			}
		}

		// Links are applied, then FixPosition and FixVelocity clamp the result, and the properties
		// are refreshed again so linked objects read the final position.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	/// <summary>
	/// The first second lets the approach tween from Update finish before the scoop lifts to 0.07
	/// above the source's "xiayan".
	/// </summary>
	IEnumerator GetYP(){
		yield return new WaitForSeconds (1f);
		iTween.MoveTo (gmeObjMain, new Vector3 (transform.position.x, gmeRongQi.transform.Find ("xiayan").position.y + 0.07f, 0f), 1f);
		LabObjectChem srcLabObj = Lab3D.FindLabObjectByGameObject (gmeRongQi.gameObject) as LabObjectChem;
		bool isGetYP = false;
		// Only the first "固体" entry is checked, and the loop stops there. It takes 5 g only when
		// that entry holds at least 1 g, removing 5 / fenziliang mol, for example 0.05 mol at
		// fenziliang 100.
		for (int i = 0; i < srcLabObj.chemContainer.yp.Count; i++) {
			if (srcLabObj.chemContainer.yp [i].wutai == "固体") {
				if (srcLabObj.chemContainer.yp_zhiliang [i] >= 1.00f) {
					YPname = srcLabObj.chemContainer.yp [i].symbol;
					isGetYP = true;
					labObj.chemContainer.AddYP_By_g (YPname, 5);
					srcLabObj.chemContainer.yp_mol [i] -= 5.0f / srcLabObj.chemContainer.yp [i].fenziliang;
					LabRongQi.UpdateChemContainer (srcLabObj.chemContainer, 0);
				}
				break;
			}
		}
		yield return new WaitForSeconds (0.5f);
		iTween.RotateTo (gmeObjMain, new Vector3 (0, 0, 13), 0.5f);
		yield return new WaitForSeconds (0.5f);
		// After the tilt back, the container is emptied and refilled, so the scoop holds only this
		// solid at 5 g.
		if (isGetYP == true) {
			labObj.chemContainer.ClearYP ();
			labObj.chemContainer.AddYP_By_g (YPname, 5);
		}
	}

	/// <summary>
	/// Waits for the approach tween, then plays tiny particles in the held substance's colour.
	/// Update does the transfer during the 0.5 s window. Afterwards the scoop is emptied, the
	/// counters reset, and the scoop backs out and rights itself and its child.
	/// </summary>
	IEnumerator DelYP(){
		yield return new WaitForSeconds (1f);
		PS.Play ();
		ChemYP tempYP = labObj.chemContainer.yp [labObj.chemContainer.GetYPIndex (YPname)];
		PS.startColor = new Color (tempYP.color_R, tempYP.color_G, tempYP.color_B, tempYP.color_A);
		PS.startSize = 0.0001f;
		yield return new WaitForSeconds (0.5f);
		PS.Stop ();
		PS.Clear ();
		fAdded = 0;
		labObj.chemContainer.ClearYP ();
		YPZhiLiangInYC = 0;
		Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
		iTween.MoveTo (gmeObjMain, Lab3D.GetChildGameObjectStartsWith (gmeRongQi, "xiayan").transform.position - dir.normalized * 0.08f * gmeObjMain.transform.localScale.x, 1f);
		yield return new WaitForSeconds (0.8f);
		iTween.RotateTo (gmeObjMain, new Vector3 (0, 0, 0), 0.5f);
		iTween.RotateTo (gmeChild, Vector3.zero, 0.5f);
	}
	/// <summary>
	/// The particles start at once, while Update's -40 degree tilt tween runs. Update may stop them
	/// early at 5 g; after 1 s the counters reset, the scoop rights itself and its container is
	/// cleared.
	/// </summary>
	IEnumerator DelYPToShaoBei(){
		PS.Play ();
		ChemYP tempYP = labObj.chemContainer.yp [labObj.chemContainer.GetYPIndex (YPname)];
		PS.startColor = new Color (tempYP.color_R, tempYP.color_G, tempYP.color_B, tempYP.color_A);
		yield return new WaitForSeconds (1f);
		PS.Stop ();
		PS.Clear ();
		fAdded = 0;
		YPZhiLiangInYC = 0;
		iTween.RotateTo (gmeObjMain, Vector3.zero, 1f);
		labObj.chemContainer.ClearYP ();
	}

	/// <summary>
	/// True when any held substance has wutai "固体"; an empty container gives false.
	/// </summary>
	private bool isHaveSolid(){
		bool h = false;
		for (int i = 0; i < labObj.chemContainer.yp.Count; i++) {
			if (labObj.chemContainer.yp[i].wutai == "固体") {
				h = true;
				break;
			} else {
				h = false;
			}
		}
		return h;
	}
	private void FenMoXiuZhengInRongQi(ParticleSystem ps,GameObject otherGmeObj) {
		LabObjectChem srcLabObj=Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;

		ParticleSystem.Particle[] particles=new ParticleSystem.Particle[ps.particleCount];
		int count=ps.GetParticles(particles);
		for(int i=0;i<count;i++) {
			Vector3 tempRelaPos=srcLabObj.gmeObj.transform.InverseTransformPoint(particles[i].position);
			float y=tempRelaPos.y;
			if(srcLabObj.labRongQi.isQingDao==true) {
				float h;
				if(LabRongQi.WorldPositionInWitchRongQi(particles[i].position,out h)==null) {
					particles[i].position=new Vector3(0,0,10000);
					particles[i].remainingLifetime=0;
				}
			} else {
				if(y<srcLabObj.labRongQi.HRStep[0,0]) {
					particles[i].position=new Vector3(0,0,1000);
					particles[i].remainingLifetime=0;
				}
			}
		}
	}



	public void UpdateLinkByPropertys() {
	}
	/// <summary>
	/// Publishes the current position to each property, for the objects that are linked to this one
	/// to follow.
	/// </summary>
	public void UpdateLinkToPropertys() {
		foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
			linkToProperty.position=labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Links are skipped while dragging. A link that is not "positionXY" snaps to its parent's
	/// position plus the offset. A "positionXY" link only takes the linked object's z, and only
	/// when the scoop is on the "ignore" layer or has exactly one link.
	/// </summary>
	public void UpdateTransFormForLink() {
		if(gmeObjMain.layer ==LayerMask.NameToLayer ("ignore") && Lab3D.mouseState == 1) {
			return;
		}
		foreach(Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			if(linkedTo.linkType != "positionXY") {
				Vector3 tarPos=linkedTo.linkByProperty.position+linkedTo.relativePosition;
				labObj.gmeObj.transform.position=tarPos;
				continue;
			}
			if(labObj.gmeObj.layer !=LayerMask.NameToLayer ("ignore") && labObj.linkedTos.Count != 1) {
				continue;
			}
			if(Lab3D.FindLabObjectByGuid(linkedTo.guid)==null) {
				continue;
			}
			GameObject linkedGameObj=Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position= new Vector3(labObj.gmeObj.transform.position.x,labObj.gmeObj.transform.position.y,linkedGameObj.transform.position.z);
		}//foreach
	}


}
