/*
 * Simulates an oil burner in the lab scene that is lit by an animated match, burns its oil,
 * changes flame size near an open gas container, and goes out when shaken or moved too fast. Awake
 * registers its lab object and Start fills it with 0.1 mol of oil. Update then runs the lighting
 * states, the burning and fuel use, the flame-out checks and the shake animation, in that order.
 * _KongQiStartSize carries the air-flame particle size between frames; fast movement and shaking
 * drive it to zero, and that puts the flame out. UpdateTransFormForLink moves the burner to follow
 * the objects it is linked to.
 */
using UnityEngine;

public partial class MuTiao005_S : MonoBehaviour
{
	/// <summary>
	/// OldPos is the flame position seen at the last movement check; Vector3.zero there means no
	/// position has been recorded yet.
	/// </summary>
	Vector3 OldPos, backupPosition, backupeulerAngles;
	public Material Huox;
	public GameObject gmeHuoXin;
	public GameObject gmeBodyCube;
	public GameObject gmeFire;
	private GameObject gmeSmoke;
	public GameObject gmeHuoChai;

	public int iDianRanState = 0; //0，普通，1，点火中 2，点燃  
	public LabObjectChem labObj;
	private float iHeatingType_HC;
	private float _addiTween;
	/// <summary>
	/// Particle start size used while the flame burns in plain air. Zero means extinguished,
	/// because Update later treats a zero start size as not heating.
	/// </summary>
	private float _KongQiStartSize;
	private GameObject parentObj;
	private LabObjectChem parentLabObjChem;
	/// <summary>
	/// True while a new shake may start; it is cleared for the two-second shake and set again when
	/// the shake ends.
	/// </summary>
	private bool _zhenDang = true;
	private float startTimeZD;
	private bool isShaking;
	void Awake()
	{
		// The counter is read again below after the increment, so showName gets the same number as
		// the object name.
		gameObject.name = "加热器" + Lab3D.ObjNameNO++;
		gmeHuoChai.SetActive(false);
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = name;
		labObj.showName = "加热器" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.isFreeObject = true;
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
		// Position is clamped on all three axes to the scene's desktop bounds; Update raises the
		// lower y bound by 0.2 once the burner is lifted.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		Lab3D.AddTCBoxA(labObj, "加热器");
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
		// Two menu slots are allocated, but only the first gets a label and a state.
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = "添加时间";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;
		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		// Assumes the LabObjectChem constructor created chemContainer. The starting 0.1 mol of oil
		// is the full-size reference that later scales the body and the wick.
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.AddYP("油_L", 0.1f);
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("油_L")] = 1;
		labObj.chemContainer.iHeatingType = 0;
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "View_SmokeCurl");
		gmeSmoke.gameObject.GetComponent<ParticleSystem>().Stop();
	}
	void Update()
	{
		// While the burner is being dragged (transparent layer, mouse state 1) below y 0.2, it is
		// tweened up to 0.21 over one second.
		if (gameObject.layer == LayerMask.NameToLayer("DesktopTransparent") && Lab3D.mouseState == 1)
		{
			Vector3 position = transform.position;
			if (position.y < 0.2f)
			{
				iTween.MoveTo(gameObject, new Vector3(position.x, 0.21f, position.z), 1);
			}
		}
		if (transform.position.y > 0.2f)
		{
			transform.eulerAngles = Vector3.zero;
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z);
		}
		if (labObj.isDianRaning)
		{
			// Lighting is cancelled when exactly one object is linked onto the burner.
			if (labObj.linkedBys.Count == 1)
			{
				labObj.isDianRaning = false;
				iDianRanState = 0;
			}
			else
			{
				// State 0: the match is shown at its rest offset and tweened toward the wick over
				// one second.
				if (iDianRanState == 0)
				{
					gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
					gmeHuoChai.SetActive(true);
					iTween.MoveTo(gmeHuoChai, gameObject.transform.position + new Vector3(-0.030f, -0.1971936f, 0), 1);
					iDianRanState = 1;
				}
				// State 1: the burner lights once the match is within 0.001 of the target. The
				// target is recomputed from the burner's current position every frame, so it
				// follows the burner if it moves.
				if (iDianRanState == 1)
				{
					if (Vector3.Distance(gmeHuoChai.transform.position, gameObject.transform.position + new Vector3(-0.030f, -0.1971936f, 0)) < 0.001f)
					{
						labObj.isDianRaning = false;
						gmeHuoChai.SetActive(false);
						gmeFire.SetActive(true);
						gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
						if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
						{
							gmeFire.GetComponent<ParticleSystem>().Play();
						}
						_KongQiStartSize = 0.03f;
						gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
						iDianRanState = 2;
						iTween.Stop(gmeHuoChai);
						gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
						OldPos = gmeFire.transform.position;
					}
					else if (Time.time - _addiTween > 1)
					{
						// The tween is re-issued at most once a second until the match arrives.
						iTween.MoveTo(gmeHuoChai, gameObject.transform.position + new Vector3(-0.030f, -0.1971936f, 0), 1);
						_addiTween = Time.time;
					}
				}
			}
		}
		// State 2: burning. The heating type starts at 3 each frame, and the checks below may drop
		// it to 0.
		if (iDianRanState == 2)
		{
			iHeatingType_HC = 3;
			float fYouMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("油_L")];
			// Remaining oil scales the body and lowers the wick. For example, 0.05 mol gives a y
			// scale of 0.5 and a wick height of -0.2*0.5+0.0025 = -0.0975.
			gmeBodyCube.transform.localScale = new Vector3(1, fYouMol / 0.1f, 1);
			gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f * (fYouMol / 0.1f) + 0.0025f, 0);
			gmeFire.transform.position = gmeHuoXin.transform.position;
			parentObj = null;
			parentLabObjChem = null;
			string parentName = labObj.parentName;
			if (gmeFire.activeInHierarchy)
			{
				// Only the first collider named "火柴盒" within 0.01 of the flame is used as the
				// surrounding container.
				Collider[] gs = Physics.OverlapSphere(gmeFire.transform.position, 0.01f);//检测发生的地方的火柴盒
				for (int i = 0; i < gs.Length; i++)
				{
					if (gs[i].name == "火柴盒")
					{
						parentObj = Lab3D.GetRootGameObjectFormChild(gs[i].gameObject, 2);
						parentLabObjChem = Lab3D.FindLabObjectByGameObject(parentObj) as LabObjectChem;
						break;
					}
				}
			}
			float qiti_percent = 0f;
			// Inside a container with its valve open, the flame feeds on that container's gas, and
			// the burner's own oil is not used up.
			if (parentLabObjChem != null && parentLabObjChem.labRongQi.isFaMenOpen)
			{
				labObj.parentName = parentLabObjChem.name;
				labObj.chemContainer.parentLabObj = parentLabObjChem;
				float to_all_fanyinW_mol = 0;
				int indexOfQingfenYnage = parentLabObjChem.chemContainer.GetYPIndex("汽油_L");
				if (indexOfQingfenYnage != -1)
				{
					to_all_fanyinW_mol = parentLabObjChem.chemContainer.yp_mol[indexOfQingfenYnage];
				}
				// An almost empty gas space counts as ordinary air (0.21). Otherwise the "汽油_L"
				// share of the total gas is used, raised to 0.031 when it is below 0.03.
				if (parentLabObjChem.chemContainer.all_qiti_mol < 0.00005f)
				{
					qiti_percent = 0.21f;
				}
				else
				{
					qiti_percent = to_all_fanyinW_mol / parentLabObjChem.chemContainer.all_qiti_mol;
					if (qiti_percent < 0.03f)
					{
						qiti_percent = 0.031f;
					}
				}
			}
			else
			{
				// Outside a container, the flame stops heating if its particles have size 0 or are
				// stopped. Otherwise it burns 0.0005 mol of oil per second, so a full 0.1 mol
				// lasts 200 seconds.
				qiti_percent = 0.21f;
				if (gmeFire.GetComponent<ParticleSystem>().startSize == 0f || !gmeFire.GetComponent<ParticleSystem>().isPlaying)
				{
					iHeatingType_HC = 0;
				}
				if (iHeatingType_HC == 3)
				{
					int indexOfYou = labObj.chemContainer.GetYPIndex("油_L");
					if (labObj.chemContainer.yp_mol[indexOfYou] > 0f)
					{
						labObj.chemContainer.yp_mol[indexOfYou] -= 0.0005f * Time.deltaTime;
					}
				}
			}
			// A change of container flags the chemistry for recalculation.
			if (parentName != labObj.parentName)
			{
				labObj.chemContainer.isAutoFanYingNeedUpdate = true;
			}
			// Only a mix above 0.22 enlarges the flame: 0.5 gives 0.05*(0.5-0.21)+0.03 = 0.0445.
			// Plain air (0.21) falls to the else branch and keeps the air flame size.
			if (qiti_percent > 0.22)
			{
				gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (qiti_percent - 0.21f) + 0.03f;
				iHeatingType_HC = 3;
				_KongQiStartSize = 0.03f;
				OldPos = gmeFire.transform.position;
			}
			else
			{
				gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
				ZhengDangXiMie();
			}
			// With no oil left, the flame is turned off and the wick turns dark. Smoke is played
			// only if the burner was still heating on this frame.
			if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("油_L")] <= 0f)
			{
				labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("油_L")] = 0;
				if (iHeatingType_HC == 3)
				{
					gmeSmoke.GetComponent<ParticleSystem>().Play();
				}
				iHeatingType_HC = 0;
				gmeFire.SetActive(false);
				gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			}
			if (iHeatingType_HC == 3)
			{
				labObj.chemContainer.iHeatingType = 3;
			}
			else
			{
				labObj.chemContainer.iHeatingType = 0;
			}
		}
		// Runs the movement check on every frame, even outside state 2, while a small air flame is
		// shown. A zero start size keeps the burner upright.
		if (gmeFire.activeSelf && gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f && gmeFire.GetComponent<ParticleSystem>().startSize > 0f)
		{
			ZhengDangXiMie();
		}
		else if (gmeFire.GetComponent<ParticleSystem>().startSize == 0f)
		{
			gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
		if (labObj.labRongQi.isZhenDang)
		{
			_ShakeGame();
		}
	}
	/// <summary>
	/// Works only while the start size is exactly 0.03, the air flame. Speed is the flame's
	/// displacement since the last call divided by the frame time. For example, moving 0.1 in 0.016
	/// s gives 6.25, which is above 5, so the flame is put out.
	/// </summary>
	private void ZhengDangXiMie()
	{
		if (gmeFire.GetComponent<ParticleSystem>().startSize == 0.03f)
		{
			Vector3 newTwoSize = gmeFire.transform.position;
			float getNewSize = 0;
			if (OldPos != Vector3.zero)
			{
				getNewSize = Vector3.Distance(newTwoSize, OldPos);
			}
			OldPos = newTwoSize;
			if (getNewSize / Time.deltaTime > 5f)
			{
				_KongQiStartSize = 0;
			}
		}
	}
	//摇动效果的具体执行
	private void _ShakeGame()
	{
		// A shake starts only if nothing is linked onto the burner and it is either free or sits
		// on a single bottom link. Otherwise the shake request is cleared and the air flame is put
		// out.
		if (!isShaking && _zhenDang)
		{
			if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "底部连接")))
			{
				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;
				isShaking = true;
				startTimeZD = Time.time;
				_zhenDang = false;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
				gameObject.transform.eulerAngles = backupeulerAngles;
				labObj.labRongQi.isZhenDang = false;
				_KongQiStartSize = 0f;
				return;
			}
		}
		if (!isShaking)
		{
			return;
		}
		// After two seconds the saved pose is restored and the flame size is zeroed, so a full
		// shake always puts out an air flame.
		if (Time.time - startTimeZD > 2f)
		{
			isShaking = false;
			_zhenDang = true;
			gameObject.transform.position = backupPosition;
			gameObject.transform.eulerAngles = backupeulerAngles;
			labObj.labRongQi.isZhenDang = false;
			_KongQiStartSize = 0f;
			if (!labObj.labRongQi.isQingDao)
			{
				foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
				{
					linkByProperty.isEnable = true;
				}
				foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
				{
					linkToProperty.isEnable = true;
				}
			}
			return;
		}
		// boolZD gives the swing direction: the z angle moves at speedZD degrees per second
		// between minRadZD and maxRadZD and reverses at each end. Angles above 180 are mapped to
		// the negative range.
		if (labObj.labRongQi.boolZD == true)
		{
			if (labObj.labRongQi.currentRadZD > 180f)
			{
				labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
			}
			if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
			{
				labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;

				gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
			}
			else
			{
				labObj.labRongQi.boolZD = false;
				labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
				gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
			}
		}
		else
		{
			if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
			{
				labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;

				gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
			}
			else
			{
				labObj.labRongQi.boolZD = true;
				labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
				gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
			}
		}
		// The burner is detached from any parent so that the swing rotates it alone.
		gameObject.transform.parent = null;
		// While tilting or shaking, every link point is disabled except bottom links that the
		// burner holds.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != "底部连接")
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				linkToProperty.isEnable = true;
			}
		}
		// The air flame shrinks by 0.015 per second while shaking, so 0.03 reaches zero after two
		// seconds; a negative result is reset to zero on the next frame.
		if (_KongQiStartSize >= 0f)
		{
			_KongQiStartSize -= 0.015f * Time.deltaTime;
		}
		else
		{
			_KongQiStartSize = 0f;
		}
	}
	/// <summary>
	/// Skipped while the burner is being dragged. Non-bottom links snap the burner, made kinematic,
	/// to the link point plus its stored offset.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (gameObject.layer == LayerMask.NameToLayer("DesktopTransparent") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "底部连接")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				Vector3 getNewPostion = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				labObj.gmeObj.transform.position = getNewPostion;
				labObj.gmeObj.transform.position = getNewPostion;
				continue;
			}
			// A bottom link is followed only while the burner is transparent or has exactly one
			// link, and only if the linked object still exists.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("DesktopTransparent") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}
			GameObject linkedGameObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			// Only the z coordinate is copied from the linked object; x and y stay where they are.
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGameObj.transform.position.z);
		}
	}

}
