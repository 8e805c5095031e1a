/*
 * Simulates a stick that burns its own carbon in a lab scene. Awake registers a LabObjectChem with
 * desktop movement limits and a menu, and Start gives its container 0.1 of "C". Update tweens a
 * match to the tip, then, once iDianRanState is 2, checks each frame for immersion in liquid and
 * for a gas tube around the flame, then sizes or puts out the flame from the oxygen fraction. In
 * open air it also burns carbon and shrinks the body to match. ZhengDangXiMie and _ShakeGame share
 * _KongQiStartSize, which is zeroed by fast motion or at the end of a shake to put out the flame.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public partial class _mutiao_019_S : MonoBehaviour
{
    /// <summary>
    /// backupPosition and backupeulerAngles hold the pose saved when a shake starts and restored
    /// after it. OldPos is the flame position from the previous motion check, and Vector3.zero
    /// means it is unset.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles, OldPos;
	public GameObject gmeHuoXin;//火心
	public GameObject gmeBodyCube;
	public GameObject gmeFire;//火焰
	GameObject gmeSmoke;
	public LabObjectChem labObj = null;//LabObjectChem相关对象
	public GameObject gmeHuoChai;//火柴对象
	public Material Huox;//火心材质

	/// <summary>
	/// -1 means unlit or put out, 0 means ready to ignite, 1 means the match is moving and 2 means
	/// burning. Update stops early unless the value is 2.
	/// </summary>
	public int iDianRanState = -1;

	/// <summary>
	/// Set to 3 while burning and 0 otherwise, and copied into chemContainer.iHeatingType near the
	/// end of Update.
	/// </summary>
	float iHeatingType_HC = 0;//火柴状态
	float _addiTween = 0;//iTween动画时间记录
	/// <summary>
	/// Flame size used in the middle oxygen band: 0.03 at ignition, shrunk during a shake and
	/// zeroed by fast motion or at the end of a shake.
	/// </summary>
	float _KongQiStartSize;
	float fpersent=0;
	float fO2mol = 0;
	/// <summary>
	/// _zhenDang allows a new shake to begin, and isShaking is true while one runs. startTimeZD
	/// marks its start.
	/// </summary>
	bool _zhenDang = true;
	float startTimeZD;
	bool isShaking;


	#region MonoBehaviour

	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake ()
	{
		// The counter is incremented after use, so the ObjNameNO - 1 used for showName below is
		// the same number just appended here.
		gameObject.name = "mutiao_019_S" + Lab3D.ObjNameNO++;
		gmeHuoChai.SetActive (false);
		gmeHuoChai.transform.localPosition = new Vector3 (0.1254f, -0.205f, 0.0f);
		labObj = new LabObjectChem ();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "mutiao_019_S" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.isFreeObject = true;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = Lab3D.limitState.CanMove;
		labObj.limitPYType = Lab3D.limitState.CanMove;
		labObj.limitPZType = Lab3D.limitState.CanMove;
		// The lowest allowed height is 0.2 above the desktop minimum.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitEXType = Lab3D.limitState.IgnoreLimit;
		labObj.limitEYType = Lab3D.limitState.IgnoreLimit;
		labObj.limitEZType = Lab3D.limitState.IgnoreLimit;
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);
		Lab3D.AddTCBoxA (labObj, "mutiao_019_S");
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu ();
		labObj.labMenu.menuPosition = new Vector3 (35.0f, 0.0f, 0.0f);
		labObj.labMenu.iCount = 2;
		// Only entry 0 of the two-entry menu is filled in.
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu [0] = "桌面";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState [0] = 1;
		Lab3D.labObjs.Add (labObj);
	}

	/// <summary>
	/// Start is called on the frame when a script is enabled just before any of the Update methods is called the first time.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start ()
	{
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 0.0001f;
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.ClearYP ();
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.AddYP ("C", 0.1f);
		labObj.chemContainer.iType [labObj.chemContainer.GetYPIndex ("C")] = 1;
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith (gameObject, "mutiao_019_smoke");
		// Smoke stays off until the flame goes out from lack of oxygen or because the carbon is
		// used up.
		gmeSmoke.GetComponent<ParticleSystem> ().Stop ();
		labObj.chemContainer.fanYingSpeed = 0.7f;
	}

	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update ()
	{
		Vector3 huoChaiTarget;

		//点燃：火柴移动到木条头部
		if (labObj.isDianRaning) {
			// With exactly one object linked to this one, ignition is cancelled and the state goes
			// back to 0.
			if (labObj.linkedBys.Count == 1) {
				labObj.isDianRaning = false;
				iDianRanState = 0;
			} else {
				if (iDianRanState == 0) {
					gmeHuoChai.transform.localPosition = new Vector3 (0.1254f, -0.205f, 0.0f);
					gmeHuoChai.SetActive (true);
					// Subtracting (-0.0252, 0.205, 0) moves the target +0.0252 in x and -0.205 in
					// y from the stick's origin.
					iTween.MoveTo (gmeHuoChai, gameObject.transform.position - new Vector3 (-0.0252f, 0.205f, 0.0f), 1f);
					iDianRanState = 1;
				}
				if (iDianRanState == 1) {
					huoChaiTarget = gameObject.transform.position - new Vector3 (-0.0252f, 0.205f, 0.0f);
					// Arriving within 1 mm lights the flame at size 0.03 and sends the match back
					// to its hidden rest position.
					if (Vector3.Distance (gmeHuoChai.transform.position, huoChaiTarget) < 0.001f) {
						labObj.isDianRaning = false;
						gmeHuoChai.SetActive (false);
						gmeFire.SetActive (true);
						gmeHuoXin.GetComponent<MeshRenderer> ().material = Huox;
						if (!gmeFire.GetComponent<ParticleSystem> ().isPlaying) {
							gmeFire.GetComponent<ParticleSystem> ().Play ();
						}
						_KongQiStartSize = 0.03f;
						gmeFire.GetComponent<ParticleSystem> ().startSize = _KongQiStartSize;
						iDianRanState = 2;
						iTween.Stop (gmeHuoChai);
						gmeHuoChai.transform.localPosition = new Vector3 (0.1254f, -0.205f, 0.0f);
					} else if (Time.time - _addiTween > 1f) {
						iTween.MoveTo (gmeHuoChai, huoChaiTarget, 1f);
						_addiTween = Time.time;
					}
				}
			}
		}

		if (iDianRanState != 2) {
			return;
		}

		iHeatingType_HC = 3f;
		LabObjectChem labObjChem = null;
		float pSamplePersent = 0f;
		// A positive sample percent marks the flame as out of the liquid. If no container is
		// found, the previous flag is kept.
		labObjChem = LabRongQi.WorldPositionInWitchRongQiByHRStep (labObj, gmeHuoXin.transform.position, out pSamplePersent);
		if (labObjChem != null) {
			labObj.parentName = labObjChem.name;
			labObj.chemContainer.parentLabObj = labObjChem;
			if (pSamplePersent > 0f) {
				labObj.chemContainer.isInParentLiquid = false;
			} else {
				labObj.chemContainer.isInParentLiquid = true;
			}
		}

		//火心在液体中熄灭
		if (labObj.chemContainer.isInParentLiquid) {
			labObj.chemContainer.iHeatingType = 0;
			gmeHuoXin.GetComponent<MeshRenderer> ().material.color = new Color (0.1f, 0.1f, 0.1f);
			gmeFire.GetComponent<ParticleSystem> ().Stop ();
			return;
		}

		iHeatingType_HC = 3f;
		float fMuTiao = labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex ("C")];
		// Body length scales with the carbon left. For example, 0.05 mol gives a y scale of 0.5
		// and puts the flame core at -0.2*0.5+0.0025 = -0.0975.
		gmeBodyCube.transform.localScale = new Vector3 (1f, fMuTiao / 0.1f, 1f);
		gmeHuoXin.transform.localPosition = new Vector3 (0f, -0.2f * (fMuTiao / 0.1f) + 0.0025f, 0f);
		gmeFire.transform.position = gmeHuoXin.transform.position;

		#region hsj 判断火焰是否插入到气体导管内部
		LabObjectChem labObjParent = null;
		string strOldParent = labObj.parentName;
		// Each chem object is tried in turn and kept only if the flame, in that object's local
		// space, lies in the tube's height range (top lowered by 0.02) and within radius R on x/z.
		// A miss resets the parent, so labObjParent is non-null only after a hit, and the parent
		// found at the liquid check is overwritten.
		foreach (LabObject labObjTmp in Lab3D.labObjs) {
			if (labObjTmp.name == labObj.name) {
				continue;
			}
			labObjParent = labObjTmp as LabObjectChem;
			if (labObjParent == null) {
				continue;
			}
			//设置对应对象名称
			labObj.parentName = labObjParent.name;
			//共享持有对象参数
			labObj.chemContainer.parentLabObj = labObjParent;

			//转换火焰在容器内部的相对位置
			Vector3 PointPosition = labObjParent.gmeObj.transform.InverseTransformPoint (gmeFire.transform.position);

			//进入到管道内部并且判断高度不能超出管道
			if (PointPosition.y >= labObjParent.labRongQi.daoGuanAxisMin.y && PointPosition.y <= labObjParent.labRongQi.daoGuanAxisMax.y - 0.02f) {
				//获取坐标和
				float pDis = PointPosition.x * PointPosition.x + PointPosition.z * PointPosition.z;
				// Comparing squared values avoids a square root. With R = 0.01, a point at x = z =
				// 0.006 gives 0.000072, which is within 0.0001, so the flame counts as inside.
				if (pDis <= labObjParent.labRongQi.daoGuanAxisR * labObjParent.labRongQi.daoGuanAxisR) {
					labObj.parentName = labObjParent.name;
					labObj.chemContainer.parentLabObj = labObjParent;
					break;
				}
			}
			labObj.parentName = string.Empty;
			labObj.chemContainer.parentLabObj = null;
			labObjParent = null;
		}
		#endregion

		// A change of parent while the flame has size marks the reaction for recomputation.
		if (strOldParent != labObj.parentName && gmeFire.GetComponent<ParticleSystem> ().startSize != 0f) {
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}

		//采集氧气比例
		float iKQ_Sample = 0f;
		// Inside a tube the oxygen fraction is O2 mol over all gas mol. Near-empty gas below 1e-10
		// counts as 0 and puts the flame out.
		if (labObjParent != null) {
			float O2_Sample = 0f;
			int c = labObjParent.chemContainer.GetYPIndex ("O2");
			if (c != -1) {
				O2_Sample = labObjParent.chemContainer.yp_mol [c];
			}
			if (labObjParent.chemContainer.all_qiti_mol < 1e-10) {
				iKQ_Sample = 0f;
			} else {
				iKQ_Sample = O2_Sample / labObjParent.chemContainer.all_qiti_mol;
			}
		} else {
			//空气中
			iKQ_Sample = 0.21f;
			if (gmeFire.GetComponent<ParticleSystem> ().startSize == 0f || !gmeFire.GetComponent<ParticleSystem> ().isPlaying) {
				iHeatingType_HC = 0f;
			}
			if (iHeatingType_HC == 3f) {
				int i = labObj.chemContainer.GetYPIndex ("C");
				if (labObj.chemContainer.yp_mol [i] > 0f) {
					labObj.chemContainer.yp_mol [i] -= 0.0005f * Time.deltaTime;
				}
			}
		}

		// Above 0.22 the flame grows, so a fraction of 0.5 gives 0.05*0.29+0.03 = 0.0445. Air at
		// 0.21 falls in the middle band, and 0.03 or less puts the flame out.
		if (iKQ_Sample > 0.22) {
			gmeFire.GetComponent<ParticleSystem> ().startSize = 0.05f * (iKQ_Sample - 0.21f) + 0.03f;
			iHeatingType_HC = 3f;
		} else if (iKQ_Sample > 0.03) {
			gmeFire.GetComponent<ParticleSystem> ().startSize = _KongQiStartSize;
			ZhengDangXiMie ();
		} else {
			//氧气不足熄灭
			if (iHeatingType_HC == 3f) {
				gmeSmoke.GetComponent<ParticleSystem> ().Play ();
			}
			// With state -1, later frames return before any of this, so the stick stays out until
			// the state is set back to 0.
			iDianRanState = -1;
			iHeatingType_HC = 0f;
			gmeHuoXin.GetComponent<MeshRenderer> ().material.color = new Color (0.1f, 0.1f, 0.1f);
			gmeFire.GetComponent<ParticleSystem> ().Stop ();
		}

		//木条燃尽
		if (!(labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex ("C")] > 0f)) {
			labObj.chemContainer.yp_mol [labObj.chemContainer.GetYPIndex ("C")] = 0f;
			if (iHeatingType_HC == 3f) {
				gmeSmoke.GetComponent<ParticleSystem> ().Play ();
			}
			iHeatingType_HC = 0f;
			gmeFire.SetActive (false);
			gmeHuoXin.GetComponent<MeshRenderer> ().material.color = new Color (0.1f, 0.1f, 0.1f);
		}

		if (iHeatingType_HC == 3f) {
			labObj.chemContainer.iHeatingType = 3;
		} else {
			labObj.chemContainer.iHeatingType = 0;
		}

		// A flame of size 0.03 or less gets the motion check, and a zero-size flame has its
		// rotation reset.
		if (gmeFire.activeSelf && gmeFire.GetComponent<ParticleSystem> ().startSize <= 0.03f && gmeFire.GetComponent<ParticleSystem> ().startSize > 0f) {
			ZhengDangXiMie ();
		} else if (gmeFire.GetComponent<ParticleSystem> ().startSize == 0f) {
			gameObject.transform.localEulerAngles = new Vector3 (0, 0, 0);
		}

		if (labObj.labRongQi.isZhenDang) {
			_ShakeGame ();
		}
	}

	#endregion

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink ()
	{
		// Link updates are skipped while the object is being dragged with the mouse down.
		if (gameObject.layer == LayerMask.NameToLayer ("DragLayer") && Lab3D.mouseState == Lab3D.mouseStates.On)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			// Non-rotation links pin the object at the link point plus its offset. Rotation links
			// only copy the linked object's z, and do so only when dragging or when this is the
			// single link.
			if (linkedTo.linkType != "rotation") {
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = (linkedTo.linkByProperty.position + linkedTo.relativePosition);
				continue;
			}
			if (labObj.gmeObj.layer != LayerMask.NameToLayer ("DragLayer") && labObj.linkedTos.Count != 1) {
				continue;
			}
			if (Lab3D.FindLabObjectByGuid (linkedTo.guid) == null) {
				continue;
			}
			GameObject linkedObj = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
		}
	}

	/// <summary>
	/// 快速晃动时火焰熄灭
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void ZhengDangXiMie ()
	{
		// Only the lit starting size of exactly 0.03 is checked. Motion faster than 5 units/s, for
		// example 0.2 in 0.02 s, which is 10, zeroes _KongQiStartSize, and Update applies that
		// size in the middle oxygen band.
		if (gmeFire.GetComponent<ParticleSystem> ().startSize != 0.03f) {
			return;
		}
		Vector3 firePosition = gmeFire.transform.position;
		float fDistance = 0f;
		// On the first call OldPos is unset, so the distance stays 0 and only the position is
		// recorded.
		if (OldPos != Vector3.zero) {
			fDistance = Vector3.Distance (firePosition, OldPos);
		}
		OldPos = firePosition;
		if (fDistance / Time.deltaTime > 5f) {
			_KongQiStartSize = 0f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	void _ShakeGame ()
	{
		// A shake starts only when nothing is linked to this object and it has no links, or a
		// single rotation link. Otherwise the shake request is cleared.
		if (!isShaking && _zhenDang) {
			if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos [0].linkType == "rotation"))) {
				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;
				isShaking = true;
				startTimeZD = Time.time;
				_zhenDang = false;
			} else {
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}

		if (!isShaking) {
			return;
		}

		//振荡结束，恢复原位
		if (Time.time - startTimeZD > 2f) {
			isShaking = false;
			_zhenDang = true;
			gameObject.transform.position = backupPosition;
			gameObject.transform.eulerAngles = backupeulerAngles;
			labObj.labRongQi.isZhenDang = false;
			_KongQiStartSize = 0f;
			if (!labObj.labRongQi.isQingDao) {
				foreach (Lab3D.LinkByProperty lbpTmp in labObj.linkByPropertys) {
					lbpTmp.isEnable = true;
				}
				foreach (Lab3D.LinkToProperty ltpTmp in labObj.linkToPropertys) {
					ltpTmp.isEnable = true;
				}
			}
			return;
		}

		// currentRadZD 当前角度
		if (labObj.labRongQi.boolZD) {
			if (labObj.labRongQi.currentRadZD > 180f) {
				labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
			}
			if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
				labObj.labRongQi.currentRadZD += (labObj.labRongQi.speedZD * Time.deltaTime);
			} else {
				labObj.labRongQi.boolZD = false;
				labObj.labRongQi.currentRadZD -= (labObj.labRongQi.speedZD * Time.deltaTime);
			}
		} else {
			if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
				labObj.labRongQi.currentRadZD -= (labObj.labRongQi.speedZD * Time.deltaTime);
			} else {
				labObj.labRongQi.boolZD = true;
				labObj.labRongQi.currentRadZD += (labObj.labRongQi.speedZD * Time.deltaTime);
			}
		}
		gameObject.transform.eulerAngles = new Vector3 (0, 0, labObj.labRongQi.currentRadZD);

		// The object is detached from any parent so the swing uses world rotation.
		gameObject.transform.parent = null;

		// While tilting or shaking, all link-by points and every non-rotation link-to point are
		// disabled.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang) {
			foreach (Lab3D.LinkByProperty lbpTmp in labObj.linkByPropertys) {
				lbpTmp.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty ltpTmp in labObj.linkToPropertys) {
				if (ltpTmp.linkType != "rotation") {
					ltpTmp.isEnable = false;
				}
			}
		} else {
			foreach (Lab3D.LinkByProperty lbpTmp in labObj.linkByPropertys) {
				lbpTmp.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty ltpTmp in labObj.linkToPropertys) {
				ltpTmp.isEnable = true;
			}
		}

		// During a shake the flame shrinks by 0.015 per second, and a value that has dropped below
		// 0 is clamped to 0 on the next frame.
		if (_KongQiStartSize >= 0f) {
			_KongQiStartSize -= 0.0150f * Time.deltaTime;
		} else {
			_KongQiStartSize = 0f;
		}
	}
}
