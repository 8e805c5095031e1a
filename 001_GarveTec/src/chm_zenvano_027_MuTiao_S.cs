/*
 * Runs a lab object in the Lab3D scene. Awake registers a LabObjectChem with desktop bounds and a
 * menu, and Start puts 0.1 mol of zll_yp_001 in its sealed container. Each frame, Update finds the
 * container under gmeFire and wets or dries the gmeShiCube overlay, which sets whether ignition is
 * allowed above 230 degrees. While burning, it shrinks the meshes with the zll_yp_001 left and
 * sizes or snuffs the flame from that species' share of the parent's gas, or a fixed 0.21 in the
 * open. _ShakeGame and ZhengDangXiMie drive _KongQiStartSize to zero, which puts the flame out
 * through Update.
 */
using UnityEngine;

public partial class chm_zenvano_027_MuTiao_S : MonoBehaviour {
    /// <summary>
    /// Pose saved when a shake starts and restored when it ends after 2 seconds.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    /// <summary>
    /// Fire position from the previous ZhengDangXiMie call; Vector3.zero means no sample yet, so
    /// the first call measures no movement.
    /// </summary>
    Vector3 OldPos;
	

	public Material	Huox;
	public GameObject		gmeHuoXin;
	public GameObject		gmeBodyCube;
	public GameObject		gmeFire;
	public GameObject		cubeXin;
	public GameObject		gmeShiCube;
	/// <summary>
	/// Seconds of drying. It is the divisor of the fade toward white, and once changeColorTime2
	/// passes it the object may ignite again.
	/// </summary>
	public float			ganZaoTime;
	/// <summary>
	/// Seconds spent in liquid; it is reset to zero on every frame spent out of liquid.
	/// </summary>
	private float			changeColorTime1;
	/// <summary>
	/// Seconds spent out of liquid while the wet overlay is active; it is reset to zero on every
	/// frame in liquid.
	/// </summary>
	private float			changeColorTime2;
	/// <summary>
	/// Current length scale of the wet overlay. It only grows while the object is in liquid and is
	/// reset to 0 after drying.
	/// </summary>
	private float			ShiCubeY;
	private GameObject		gmeSmoke;
	/// <summary>
	/// -1 idle or extinguished, 0 ignition cancelled, 1 ignition requested, 2 burning.
	/// </summary>
	public int				iDianRanState=-1;
	public LabObjectChem				labObj;
	public GameObject		Text;

	/// <summary>
	/// True only after the overlay has dried. It is cleared by liquid contact and by zll_yp_003 in
	/// this container.
	/// </summary>
	private bool			canbeDianRang;
	/// <summary>
	/// Set on the first ignition; while it is set, the wet and dry fades leave gmeHuoXin's color
	/// alone.
	/// </summary>
	private bool			dianRang;


	/// <summary>
	/// 3 while the flame is really burning and 0 otherwise; it is copied into the container's
	/// iHeatingType at the end of the burning block.
	/// </summary>
	private float			iHeatingType_HC;


	private float			_addiTween;



	/// <summary>
	/// Flame start size used whenever the zll_yp_001 share is between 0.03 and 0.22. Shaking and
	/// fast movement lower it to 0.
	/// </summary>
	private float			_KongQiStartSize;
	private string			number;
	private string			rongYe;
	/// <summary>
	/// Lets a shake start; it is false for the whole of a running shake.
	/// </summary>
	private bool			_zhenDang=true;

	private float startTimeZD;
	private bool isShaking=false;
	// Use this for initialization
	void Awake(){
		this.gameObject.name="试管"+(Lab3D.ObjNameNO++);
		labObj=new LabObjectChem();
		labObj.gmeObj = this.gameObject;
		labObj.name = this.gameObject.name;
		// Name was already incremented above, so subtracting 1 gives showName the same number as
		// the object name.
		labObj.showName = "试管" + (Lab3D.ObjNameNO-1);
		labObj.limitPXType = 2;
		labObj.limitEXType = 0;
		labObj.limitPYType = 2;
		labObj.limitEYType = 1;
		labObj.limitPZType = 2;
		labObj.limitEZType = 0;
		labObj.labMenu = new LabMenu ();
		labObj.labMenu.iCount = 2;
		// Two menu entries are allocated, but only the first gets a state and a label here.
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState [0] = 2;
		string[] _strMenu = new string[2];
		labObj.labMenu.strMenu = _strMenu;
		labObj.labMenu.strMenu [0] = "查看配方";

		labObj.labMenu.menuPosition = new Vector3 (35, 0, 0);

		Lab3D.AddTCBoxA(labObj,"试管");
		labObj.isMenuEnable = true;
		labObj.parentName = string.Empty;
		labObj.limitMaxPosition=new Vector3(Lab3D.labScene.desktopMax.x,Lab3D.labScene.desktopMax.y,Lab3D.labScene.desktopMax.z);
		labObj.limitMinPosition=new Vector3(Lab3D.labScene.desktopMin.x,Lab3D.labScene.desktopMin.y,Lab3D.labScene.desktopMin.z);
		labObj.isFreeObject=false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.isRigidbody = false;
		labObj.limitMinEulerAngles=new Vector3(0,0,0);
		labObj.scale0=transform.localScale;
		labObj.position0 = transform.position;

		Lab3D.labObjs.Add (labObj);

		labObj.isCastShadows = true;
	}
	// Use this for initialization
	void Start () {

		number = Text.GetComponent<TextMesh> ().text;

		// The sealed container and the 0.1 mol load are the baseline that every _mol / 0.1f ratio
		// in Update divides against.
		labObj.chemContainer.isMiFeng = true;

		labObj.chemContainer.AddYP ("zll_yp_001",0.1f);
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iType [labObj.chemContainer.GetYPIndex ("zll_yp_001")] = 1;		

		labObj.chemContainer.iHeatingType = 0;
		// The particle system starts stopped; it plays only when a burning flame goes out.
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith (this.gameObject,"Smoke");
		gmeSmoke.GetComponent<ParticleSystem> ().Stop ();
	}
	
	void LateUpdate(){
		// When the parent is another object with the same name prefix, x is clamped to within
		// 0.006 of the parent's x. Running in LateUpdate lets this override any movement made
		// during Update.
		if(labObj.chemContainer.parentLabObj != null&&labObj.chemContainer.parentLabObj.name.StartsWith("试管"))
		{
			Vector3 pos = transform.position;

			if (pos.x > labObj.chemContainer.parentLabObj.gmeObj.transform.position.x + 0.006) {
				transform.position = new Vector3 (labObj.chemContainer.parentLabObj.gmeObj.transform.position.x + 0.006f,transform.position.y, transform.position.z);
			}
			else if (pos.x < labObj.chemContainer.parentLabObj.gmeObj.transform.position.x - 0.006) {
				transform.position = new Vector3 (labObj.chemContainer.parentLabObj.gmeObj.transform.position.x - 0.006f,transform.position.y,transform.position.z);
			}

		}
	}

	// Update is called once per frame
	void Update () {
		if (this.gameObject.layer == LayerMask.NameToLayer ("Ground")) {
			// A tilted object on the Ground layer snaps back to a 15° z tilt, and its floor is
			// raised by 0.2.
			if (transform.eulerAngles.x != 0) {
				transform.eulerAngles = new Vector3 (0, 0, 15);
				labObj.limitMinPosition=new Vector3(Lab3D.labScene.desktopMin.x,Lab3D.labScene.desktopMin.y+0.2f,Lab3D.labScene.desktopMin.z);
			}
		}

		//分析温度情况
		if (labObj.chemContainer.wendu > 230 && !labObj.isDianRaning && canbeDianRang) {
			iDianRanState = 1;
			labObj.isDianRaning = true;
			dianRang = true;
		}

		if (labObj.isDianRaning) {
			// One object linking onto this one cancels the pending ignition and sets state 0.
			if (labObj.linkedBys.Count == 1) {
				labObj.isDianRaning = false;
				iDianRanState = 0;
			} else if (iDianRanState == 1) {
				labObj.isDianRaning = false;
				gmeFire.SetActive (true);
				gmeHuoXin.GetComponent<MeshRenderer> ().material = Huox;
				if (!gmeFire.GetComponent<ParticleSystem> ().isPlaying) {
					gmeFire.GetComponent<ParticleSystem> ().Play ();
				}
				// 0.03 is the open-air flame size; ZhengDangXiMie only acts while startSize equals
				// exactly this value.
				_KongQiStartSize = 0.03f;
				gmeFire.GetComponent<ParticleSystem> ().startSize = _KongQiStartSize;
				iDianRanState = 2;
			}
		}

		LabObjectChem parentLabObj=null;
		string zuizhongParentName=labObj.parentName;

		float waterDistance = 0;

		// The lookup is made at the fire point. A positive waterDistance counts as out of the
		// liquid, and zero or below counts as submerged.
		parentLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep (labObj, gmeFire.transform.position, out waterDistance);
		if (parentLabObj != null) {
			labObj.parentName = parentLabObj.name;
			labObj.chemContainer.parentLabObj = parentLabObj;
			if (waterDistance > 0) {
				labObj.chemContainer.isInParentLiquid = false;
				if (gmeShiCube.activeSelf) {
					changeColorTime2 += Time.deltaTime;
					changeColorTime1 = 0;
					gmeShiCube.GetComponentInChildren<MeshRenderer> ().material.color = Color.Lerp (gmeShiCube.GetComponentInChildren<MeshRenderer> ().material.color, Color.white, changeColorTime2 / ganZaoTime);
					if (!dianRang) {
						gmeHuoXin.GetComponent<MeshRenderer> ().material.color = Color.Lerp (gmeHuoXin.GetComponent<MeshRenderer> ().material.color, Color.white, changeColorTime2 / ganZaoTime);
					}
				}
			} else {
				// The parent's contents choose the species that soaks in, at 0.0001 mol per
				// second. rongYe keeps the matching label for the warning text.
				if (parentLabObj.chemContainer.GetYPIndex ("zll_yp_003") == -1) {
					labObj.chemContainer.AddYP ("wz_cuo101", 0.0001f*Time.deltaTime);
					rongYe = "溶液B";
				} else {
					labObj.chemContainer.AddYP ("zll_yp_003", 0.0001f*Time.deltaTime);
					rongYe = "溶液A";
				}

				// Fraction of the span from gmeHuoXin up to this object's origin that lies below
				// the liquid surface of parentLabObj. It goes negative while the tip is above the
				// surface.
				float _shiZenvano = (parentLabObj.labRongQi.cutPlanePosition.y - gmeHuoXin.transform.position.y) / (transform.position.y - gmeHuoXin.transform.position.y);
				if (_shiZenvano > ShiCubeY) {
					gmeShiCube.SetActive (true);
					// 0.2617994 rad is 15°, the splint's resting tilt, so dividing by its cosine
					// turns the vertical wet height into the length along the splint. The result
					// is then scaled by the share of zll_yp_001 left out of the starting 0.1.
					// Example: _shiZenvano 0.5 with 0.1 mol gives 0.5 / 0.9659 ≈ 0.518.
					ShiCubeY = _shiZenvano / Mathf.Cos (0.2617994f) * labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex ("zll_yp_001")] / 0.1f;
					gmeShiCube.transform.localScale = new Vector3 (1, ShiCubeY,1);
				}

				changeColorTime1 += Time.deltaTime;
				changeColorTime2 = 0;
				// Fades to grey over 2 seconds of immersion; in the same frame ignition is blocked
				// and the state resets to -1.
				gmeShiCube.GetComponentInChildren<MeshRenderer> ().material.color = Color.Lerp (gmeShiCube.GetComponentInChildren<MeshRenderer> ().material.color, new Color (0.6117647f, 0.6117647f, 0.6117647f), changeColorTime1 / 2f);
				if (!dianRang) {
					gmeHuoXin.GetComponent<MeshRenderer> ().material.color = Color.Lerp (gmeHuoXin.GetComponent<MeshRenderer> ().material.color, new Color (0.6117647f, 0.6117647f, 0.6117647f), changeColorTime1 / 2f);
				}
				canbeDianRang = false;
				labObj.chemContainer.isInParentLiquid = true;
				iDianRanState = -1;
			}
		} else {
			if (gmeShiCube.activeSelf) {
				changeColorTime2 += Time.deltaTime;
				changeColorTime1 = 0;
				gmeShiCube.GetComponentInChildren<MeshRenderer> ().material.color = Color.Lerp (gmeShiCube.GetComponentInChildren<MeshRenderer> ().material.color, Color.white, changeColorTime2 / ganZaoTime);
				if (!dianRang) {
					gmeHuoXin.GetComponent<MeshRenderer> ().material.color = Color.Lerp (gmeHuoXin.GetComponent<MeshRenderer> ().material.color, Color.white, changeColorTime2 / ganZaoTime);
				}
			}
			// Without a container, all parent links are cleared, and the overlay dries exactly as
			// it does above the liquid.
			labObj.parentName = string.Empty;
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
			parentLabObj = null;
		}

		// Any change of parent, including leaving one, flags the container for reaction
		// recalculation.
		if(zuizhongParentName!=labObj.parentName)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}

		if (iDianRanState == 2) {
			iHeatingType_HC = 3;

			// The burning meshes scale with the remaining zll_yp_001 against the starting 0.1.
			// Example: 0.05 mol gives ratio 0.5, body y scale 0.5, gmeHuoXin y -0.0975, cubeXin y
			// scale 0.1 at y -0.0505, and a floor raised by 0.101.
			float _mol = labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex ("zll_yp_001")];
			gmeBodyCube.transform.localScale = new Vector3 (1, _mol / 0.1f, 1);
			gmeHuoXin.transform.localPosition = new Vector3 (0, -0.2f * (_mol / 0.1f) + 0.0025f, 0);
			gmeFire.transform.position = gmeHuoXin.transform.position;
			cubeXin.transform.localScale = new Vector3 (0.001f, _mol / 0.1f * 0.2f, 0.001f);
			cubeXin.transform.localPosition = new Vector3 (cubeXin.transform.localPosition.x, -0.1f*(_mol/0.1f)-0.0005f, cubeXin.transform.localPosition.z);
			labObj.limitMinPosition=new Vector3(Lab3D.labScene.desktopMin.x,Lab3D.labScene.desktopMin.y+_mol/0.1f*0.2f+0.001f,Lab3D.labScene.desktopMin.z);

			float _qitiV = 0;

			if (parentLabObj != null) {
				float _yangQiMol = 0;
				int index=parentLabObj.chemContainer.GetYPIndex ("zll_yp_001");
				if (index != -1) {
					_yangQiMol = parentLabObj.chemContainer.yp_mol [index];
				}
				// An almost empty gas total gives a share of 0, which takes the else branch below
				// and puts the flame out.
				if (parentLabObj.chemContainer.all_qiti_mol < 1e-10) {
					_qitiV = 0;
				} else {
					_qitiV = _yangQiMol / parentLabObj.chemContainer.all_qiti_mol;
				}
			} else {
				// In the open the share is fixed at 0.21, so the middle branch below runs. Burning
				// consumes 0.0005 mol per second only while the flame still plays with a nonzero
				// size.
				_qitiV = 0.21f;
				if (gmeFire.GetComponent<ParticleSystem> ().startSize == 0 || !gmeFire.GetComponent<ParticleSystem> ().isPlaying) {
					iHeatingType_HC = 0;
				}
				if (iHeatingType_HC == 3) {
					int ypIndex = labObj.chemContainer.GetYPIndex ("zll_yp_001");
					if (labObj.chemContainer.yp_mol [ypIndex] > 0) {
						labObj.chemContainer.yp_mol [ypIndex] -= 0.0005f * Time.deltaTime;
					}
				}
			}

			// A rich share makes the flame grow: 1.0 gives 0.05 × 0.79 + 0.03 = 0.0695. Resetting
			// OldPos here keeps a later speed check from measuring a jump.
			if (_qitiV > 0.22) {
				gmeFire.GetComponent<ParticleSystem> ().startSize = 0.05f * (_qitiV - 0.21f) + 0.03f;
				iHeatingType_HC = 3;
				OldPos = gmeFire.transform.position;
			} else if (_qitiV > 0.03) {
				gmeFire.GetComponent<ParticleSystem> ().startSize = _KongQiStartSize;
				ZhengDangXiMie ();
			} else {
				if (iHeatingType_HC == 3) {
					gmeSmoke.GetComponent<ParticleSystem> ().Play ();
				}
				iDianRanState = -1;
				iHeatingType_HC = 0;
				gmeHuoXin.GetComponent<MeshRenderer> ().material.color = new Color(0.1f,0.1f,0.1f);
				gmeFire.GetComponent<ParticleSystem> ().Stop ();
			}

			// Once zll_yp_001 runs out, the flame is deactivated; smoke plays only if the object
			// was actually burning.
			if (labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex ("zll_yp_001")] <= 0) {
				labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex ("zll_yp_001")] = 0;
				if (iHeatingType_HC == 3) {
					gmeSmoke.GetComponent<ParticleSystem> ().Play ();
				}
				iHeatingType_HC = 0;
				gmeFire.SetActive (false);
				gmeHuoXin.GetComponent<MeshRenderer> ().material.color = new Color(0.1f,0.1f,0.1f);
			}

			if (iHeatingType_HC == 3) {

				labObj.chemContainer.iHeatingType = 3;

			}
			else {
				labObj.chemContainer.iHeatingType = 0;
			}
		}

		// Burning while submerged puts the flame out at once.
		if (labObj.chemContainer.isInParentLiquid && iHeatingType_HC == 3) {
			iDianRanState = -1;
			iHeatingType_HC = 0;
			gmeHuoXin.GetComponent<MeshRenderer> ().material.color = new Color(0.1f,0.1f,0.1f);
			gmeFire.GetComponent<ParticleSystem> ().Stop ();
		}

		// Small but nonzero flames are checked for fast movement on every frame.
		if (gmeFire.activeSelf && gmeFire.GetComponent<ParticleSystem> ().startSize <= 0.03f && gmeFire.GetComponent<ParticleSystem> ().startSize > 0) {
			ZhengDangXiMie ();
		}

		if (labObj.labRongQi.isZhenDang) {
			_ShakeGame ();
		}

		// During the first second after drying finishes, the warning is shown every frame; after
		// that the overlay is hidden.
		if (changeColorTime2 > ganZaoTime) {
			canbeDianRang = true;
			gmeShiCube.transform.localScale = Vector3.zero;
			ShiCubeY = 0;
			if (changeColorTime2 < ganZaoTime + 1) {
				WaringMessage._instance.ShowWarningMesssage (number + "号命题蛋碎了！点燃的" + rongYe + "流了出来", 1, 2);
			} else {
				gmeShiCube.SetActive (false);
			}
		}

		// The same warning shows during the second second of immersion.
		if (changeColorTime1 > 1 && changeColorTime1 < 2) {
			WaringMessage._instance.ShowWarningMesssage (number + "号命题蛋碎了！点燃的" + rongYe + "流了出来", 1, 2);
		}

		// Runs after the drying check, so a container holding zll_yp_003 stays unignitable even on
		// the frame it dries.
		if (labObj.chemContainer.GetYPIndex ("zll_yp_003") != -1) {
			canbeDianRang = false;
		}

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
	}

	/// <summary>
	/// A Ground object being dragged, with mouseState 1, is left where the mouse puts it.
	/// Non-Liquid links force a kinematic body and follow the linking object's position plus the
	/// stored offset.
	/// </summary>
	public void UpdateTransFormForLink(){
		if (this.gameObject.layer == LayerMask.NameToLayer ("Ground") && Lab3D.mouseState == 1) {
			return;
		}

		foreach (Lab3D.LinkedTo lt in labObj.linkedTos) {
			if (lt.linkType != "Liquid") {
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;

				Transform myTransform = labObj.gmeObj.transform;
				Vector3 newPosition = lt.linkByProperty.position + lt.relativePosition;
				labObj.gmeObj.transform.position = newPosition;
				myTransform.position = newPosition;
				continue;
			}

			// For a Liquid link on Ground, or a single link, only z is aligned with the parent
			// container. Links whose guid no longer resolves are skipped.
			if (labObj.gmeObj.layer == LayerMask.NameToLayer ("Ground") || labObj.linkedTos.Count == 1) {
				if (Lab3D.FindLabObjectByGuid (lt.guid) == null) {
					continue;
				}
				GameObject parentGo = Lab3D.FindLabObjectByGuid (lt.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, parentGo.transform.position.z);
			}
		}
	}
	/// <summary>
	/// Acts only on the exact 0.03 open-air size. A fire speed above 5 units per second, such as
	/// 0.1 moved in a 0.016 s frame (6.25), zeroes _KongQiStartSize, so the next frame sets the
	/// flame size to 0.
	/// </summary>
	void ZhengDangXiMie(){

		if(gmeFire.GetComponent<ParticleSystem> ().startSize == 0.03f){

			Vector3 currentPos = gmeFire.transform.position;
			float dis = 0;

			if (OldPos != Vector3.zero) {
				dis = Vector3.Distance (currentPos, OldPos);
			}
			OldPos = currentPos;

			if (dis / Time.deltaTime > 5){
				_KongQiStartSize=0;
			}
		}

	}

	void _ShakeGame(){
		// A shake starts only when nothing links onto this object and it is either unlinked or
		// linked to a single Liquid link; otherwise the shake request is dropped.
		if (!isShaking && _zhenDang) {
			if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos [0].linkType == "Liquid"))) {
				backupPosition = this.gameObject.transform.position;
				backupeulerAngles = this.gameObject.transform.eulerAngles;
				isShaking = true;
				startTimeZD = Time.time;
				_zhenDang = false;
			} else {
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}

		if (isShaking) {
			// After 2 seconds the pose is restored and the flame size is zeroed. Links are
			// re-enabled unless the object is tilted for pouring.
			if (Time.time - startTimeZD > 2) {
				//停止震荡
				isShaking = false;
				_zhenDang = true;
				base.gameObject.transform.position = backupPosition;
				base.gameObject.transform.eulerAngles = backupeulerAngles;
				labObj.labRongQi.isZhenDang = false;
				_KongQiStartSize = 0;
				if (!labObj.labRongQi.isQingDao) {
					foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys) {
						lbp.isEnable = true;
					}
					foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys) {
						ltp.isEnable = true;
					}
				}
				return;
			}

			if (labObj.labRongQi.boolZD) {
				// Wraps angles above 180 to negative before comparing, so the limits apply within
				// roughly ±180.
				if (labObj.labRongQi.currentRadZD > 180) {
					labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
				}
				// The angle swings at speedZD per second between minRadZD and maxRadZD, and boolZD
				// flips at each limit.
				if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
					labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
				} else {
					labObj.labRongQi.boolZD = false;
					labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
				}
				base.gameObject.transform.eulerAngles = new Vector3 (0, 0, labObj.labRongQi.currentRadZD);
			} else {
				if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
					labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
				} else {
					labObj.labRongQi.boolZD = true;
					labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
				}
				base.gameObject.transform.eulerAngles = new Vector3 (0, 0, labObj.labRongQi.currentRadZD);
			}

			base.gameObject.transform.parent = null;

			// During the shake, links onto this object are disabled; Liquid links are left as they
			// are.
			if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang) {
				foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys) {
					lbp.isEnable = false;
				}
				foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys) {
					if (ltp.linkType == "Liquid") {
						continue;
					}
					ltp.isEnable = false;
				}
			} else {
				foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys) {
					lbp.isEnable = true;
				}
				foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys) {
					ltp.isEnable = true;
				}
			}

			// The flame size falls by 0.015 per second, so 0.03 reaches zero in about 2 seconds.
			// One step may go slightly below zero before it is clamped on the next frame.
			if ( _KongQiStartSize >= 0) {
				_KongQiStartSize -= 0.015f * Time.deltaTime;
			} else {
				_KongQiStartSize = 0;
			}
		}
	}
}
