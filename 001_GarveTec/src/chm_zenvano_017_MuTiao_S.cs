/*
 * Registers its game object with Lab3D in Awake (name, desk movement limits, a two-slot menu) and
 * seeds labObj.chemContainer with one substance in Start. Each Update runs a small state machine
 * on iDianRanState. When wendu passes 230 the gmeFire particles are switched on. While in state 2,
 * the visuals shrink with the remaining amount of that substance, which is consumed over time, and
 * particle size follows oxygenShare. Container membership is looked up every frame from gmeFire's
 * position. ZhengDangXiMie and _ShakeGame both lower _KongQiStartSize, and Update copies that
 * value into the particle size.
 */
using System.Runtime.CompilerServices;
using JLSGUbWRWlHBPFk832;
using UnityEngine;

public partial class chm_zenvano_017_MuTiao_S : MonoBehaviour
{
    /// <summary>
    /// Transform saved when a shake starts in _ShakeGame and restored when it ends after 2 seconds.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    /// <summary>
    /// Vector3.zero means no earlier sample, so the first speed check in ZhengDangXiMie measures
    /// distance 0.
    /// </summary>
    Vector3 OldPos;
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		base.gameObject.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82636) + Lab3D.ObjNameNO++;
		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		this.labObj.showName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36018) + (Lab3D.ObjNameNO - 1);
		this.labObj.parentName = string.Empty;
		this.labObj.isFreeObject = false;
		this.labObj.position0 = base.transform.position;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = false;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		this.labObj.limitEXType = 0;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 0;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.AddTCBoxA(this.labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36018));
		this.labObj.isMenuEnable = true;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		// iCount is 2, but only index 0 is filled below, so strMenu[1] stays null and
		// iMenuState[1] stays 0.
		this.labObj.labMenu.iCount = 2;
		this.labObj.labMenu.strMenu = new string[2];
		this.labObj.labMenu.strMenu[0] = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82654);
		this.labObj.labMenu.iMenuState = new int[2];
		this.labObj.labMenu.iMenuState[0] = 2;
		// Added to the global list only after every field above is set.
		Lab3D.labObjs.Add(this.labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		this.labObj.chemContainer.isMiFeng = true;
		this.labObj.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824), 0.1f);
		this.labObj.chemContainer.fMaxV = 1f;
		// iType is indexed by the position GetYPIndex reports for the substance AddYP just added
		// with 0.1 mol.
		this.labObj.chemContainer.iType[this.labObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824))] = 1;
		this.labObj.chemContainer.iHeatingType = 0;
		this.gmeSmoke = Lab3D.GetChildGameObjectStartsWith(base.gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35838));
		this.gmeSmoke.GetComponent<ParticleSystem>().Stop();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// On that named layer, any nonzero X rotation is replaced by a fixed 15° Z tilt, and the
		// minimum Y limit is raised by 0.2.
		if (base.gameObject.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
		{
			Vector3 eulerAngles = base.transform.eulerAngles;

			if (eulerAngles.x != 0f)
			{
				base.transform.eulerAngles = new Vector3(0f, 0f, 15f);
				this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z);
			}
		}

		if (this.labObj.chemContainer.wendu > 230f && !this.labObj.isDianRaning)
		{
			this.iDianRanState = 1;
			this.labObj.isDianRaning = true;
		}

		if (this.labObj.isDianRaning)
		{
			// Exactly one linkedBy cancels activation and returns the state to 0.
			if (this.labObj.linkedBys.Count == 1)
			{
				this.labObj.isDianRaning = false;
				this.iDianRanState = 0;
			}
			else if (this.iDianRanState == 1)
			{
				this.labObj.isDianRaning = false;
				this.gmeFire.SetActive(true);
				this.gmeHuoXin.GetComponent<MeshRenderer>().material = this.Huox;

				if (!this.gmeFire.GetComponent<ParticleSystem>().isPlaying)
				{
					this.gmeFire.GetComponent<ParticleSystem>().Play();
				}

				// 0.03 is the exact size ZhengDangXiMie tests for. Any other start size makes it
				// return early.
				this._KongQiStartSize = 0.03f;
				this.gmeFire.GetComponent<ParticleSystem>().startSize = this._KongQiStartSize;
				this.iDianRanState = 2;
			}
		}

		string parentName = this.labObj.parentName;
		float waterDistance = 0f;
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, this.gmeFire.transform.position, out waterDistance);

		if (labObjectChem == null)
		{
			this.labObj.parentName = string.Empty;
			this.labObj.chemContainer.parentLabObj = null;
			this.labObj.chemContainer.isInParentLiquid = false;
			labObjectChem = null;
		}
		else
		{
			this.labObj.parentName = labObjectChem.name;
			this.labObj.chemContainer.parentLabObj = labObjectChem;

			if (waterDistance > 0f)
			{
				this.labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				this.labObj.chemContainer.isInParentLiquid = true;
				this.iDianRanState = -1;
			}
		}

		if (parentName != this.labObj.parentName)
		{
			// The flag is raised only on frames where the container actually changed.
			this.labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}

		if (this.iDianRanState == 2)
		{
			// Reset to 3 every frame in state 2. The checks below may lower it to 0 before it is
			// copied into iHeatingType.
			this.iHeatingType_HC = 3f;
			float woodMol = this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824))];
			// woodMol / 0.1 is the fraction left of the 0.1 mol loaded in Start. At 0.05 mol the body
			// is half height and the glowing tip sits at -0.2 * 0.5 + 0.0025 = -0.0975.
			this.gmeBodyCube.transform.localScale = new Vector3(1f, woodMol / 0.1f, 1f);
			this.gmeHuoXin.transform.localPosition = new Vector3(0f, -0.2f * (woodMol / 0.1f) + 0.0025f, 0f);
			this.gmeFire.transform.position = this.gmeHuoXin.transform.position;
			// Same fraction as the body: at 0.05 mol, Y scale is 0.1 and the Y position is -0.1 *
			// 0.5 - 0.0005 = -0.0505.
			this.cubeXin.transform.localScale = new Vector3(0.001f, woodMol / 0.1f * 0.2f, 0.001f);
			Transform xinTransform = this.cubeXin.transform;
			Vector3 localPosition = this.cubeXin.transform.localPosition;
			float x = localPosition.x;
			float y = -0.1f * (woodMol / 0.1f) - 0.0005f;
			Vector3 localPosition2 = this.cubeXin.transform.localPosition;
			xinTransform.localPosition = new Vector3(x, y, localPosition2.z);
			// Raises the floor by the current body height: 0.1 mol gives desktopMin.y + 0.201.
			this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + woodMol / 0.1f * 0.2f + 0.001f, Lab3D.labScene.desktopMin.z);

			float oxygenShare = 0f;

			if (labObjectChem == null)
			{
				// Outside any container the share is fixed at 0.21. That is above 0.03 but not
				// above 0.22, so particle size always comes from _KongQiStartSize.
				oxygenShare = 0.21f;

				// Zero-size or stopped particles set the heating flag to 0, which also stops
				// consumption below.
				if (this.gmeFire.GetComponent<ParticleSystem>().startSize == 0f || !this.gmeFire.GetComponent<ParticleSystem>().isPlaying)
				{
					this.iHeatingType_HC = 0f;
				}

				if (this.iHeatingType_HC == 3f)
				{
					int woodIndex = this.labObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824));

					if (this.labObj.chemContainer.yp_mol[woodIndex] > 0f)
					{
						this.labObj.chemContainer.yp_mol[woodIndex] -= 0.0005f * Time.deltaTime;
					}
				}
			}
			else
			{
				float oxygenMol = 0f;
				// Index -1 means the container lacks that substance, so oxygenMol stays 0 and so
				// does the share.
				int yPIndex = labObjectChem.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002));

				if (yPIndex != -1)
				{
					oxygenMol = labObjectChem.chemContainer.yp_mol[yPIndex];
				}

				// Keeps the share at 0 instead of dividing by a near-empty gas total.
				if (labObjectChem.chemContainer.all_qiti_mol < 1E-10)
				{
					oxygenShare = 0f;
				}
				else
				{
					oxygenShare = oxygenMol / labObjectChem.chemContainer.all_qiti_mol;
				}

				if (this.iHeatingType_HC == 3f)
				{
					int woodIndex = this.labObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824));

					if (this.labObj.chemContainer.yp_mol[woodIndex] > 0f)
					{
						this.labObj.chemContainer.yp_mol[woodIndex] -= 0.0005f * Time.deltaTime;
					}

					if (yPIndex != -1 && labObjectChem.chemContainer.yp_mol[yPIndex] > 0f)
					{
						// Inside a container, this object's substance drops 0.0005 per second and
						// the container's gas twice as fast.
						labObjectChem.chemContainer.yp_mol[yPIndex] -= 0.001f * Time.deltaTime;
					}
				}
			}

			// Above 0.22 the size grows with the share: 0.5 gives 0.02 * 0.29 + 0.03 = 0.0358. The
			// global iState moves only from 2 to 3, and OldPos restarts the speed check from here.
			if (oxygenShare > 0.22)
			{
				if (chm_zenvano_017_S._instance.iState == 2)
				{
					chm_zenvano_017_S._instance.iState = 3;
				}

				this.gmeFire.GetComponent<ParticleSystem>().startSize = 0.02f * (oxygenShare - 0.21f) + 0.03f;
				this.iHeatingType_HC = 3f;
				this._KongQiStartSize = 0.03f;
				this.OldPos = this.gmeFire.transform.position;
			}
			else if (oxygenShare > 0.03)
			{
				// Shares in (0.03, 0.22] use the decaying _KongQiStartSize. At 0.03 or below, the
				// size is left unchanged this frame.
				this.gmeFire.GetComponent<ParticleSystem>().startSize = this._KongQiStartSize;
				this.ZhengDangXiMie();
			}

			// Written as !(x > 0) so NaN is also clamped to 0. Smoke plays only if heating was
			// still 3 on the frame the substance ran out.
			if (!(this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824))] > 0f))
			{
				this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824))] = 0f;

				if (this.iHeatingType_HC == 3f)
				{
					this.gmeSmoke.GetComponent<ParticleSystem>().Play();
				}

				this.iHeatingType_HC = 0f;
				this.gmeFire.SetActive(false);
				this.gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			}

			// Copies the float flag into chemContainer.iHeatingType as exactly 3 or 0.
			if (this.iHeatingType_HC == 3f)
			{
				this.labObj.chemContainer.iHeatingType = 3;
			}
			else
			{
				this.labObj.chemContainer.iHeatingType = 0;
			}
		}

		// Runs outside the state-2 block, so the flag still 3 from an earlier frame stops the
		// particles once the object sits in liquid.
		if (this.labObj.chemContainer.isInParentLiquid && this.iHeatingType_HC == 3f)
		{
			this.iDianRanState = -1;
			this.iHeatingType_HC = 0f;
			this.gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			this.gmeFire.GetComponent<ParticleSystem>().Stop();
		}

		if (this.gmeFire.activeSelf && this.gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f && this.gmeFire.GetComponent<ParticleSystem>().startSize > 0f)
		{
			this.ZhengDangXiMie();
		}

		if (this.labObj.labRongQi.isZhenDang)
		{
			this._ShakeGame();
		}

		// Runs after every limit change above for this frame.
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// On that layer with mouseState 1, links do not move the object.
		if (base.gameObject.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// Non-matching link types snap the position to the linked point plus offset. With
			// several links, the last one wins.
			if (linkedTo.linkType != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || this.labObj.linkedTos.Count == 1)
			{
				// Matching link types copy only the Z coordinate of the linked object. X and Y are
				// kept.
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ZhengDangXiMie()
	{
		// Exact float equality works because startSize is only ever assigned the literal 0.03,
		// never a computed value near it.
		if (this.gmeFire.GetComponent<ParticleSystem>().startSize != 0.03f)
		{
			return;
		}

		Vector3 firePosition = this.gmeFire.transform.position;
		float distance = 0f;

		if (this.OldPos != Vector3.zero)
		{
			distance = Vector3.Distance(firePosition, this.OldPos);
		}

		this.OldPos = firePosition;

		if (distance / Time.deltaTime > 5f)
		{
			this._KongQiStartSize = 0f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void _ShakeGame()
	{
		// _zhenDang lets one shake start at a time. Objects with any linkedBy, or links other than
		// one matching linkTo, clear isZhenDang instead.
		if (!this.isShaking && this._zhenDang)
		{
			if (this.labObj.linkedBys.Count == 0 && (this.labObj.linkedTos.Count == 0 || (this.labObj.linkedTos.Count == 1 && this.labObj.linkedTos[0].linkType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))))
			{
				this.backupPosition = base.gameObject.transform.position;
				this.backupeulerAngles = base.gameObject.transform.eulerAngles;
				this.isShaking = true;
				this.startTimeZD = Time.time;
				this._zhenDang = false;
			}
			else
			{
				this.labObj.labRongQi.isZhenDang = false;
				this.isShaking = false;
			}
		}

		if (!this.isShaking)
		{
			return;
		}

		// After 2 seconds the saved transform is restored. Links are re-enabled unless isQingDao
		// is set.
		if (Time.time - this.startTimeZD > 2f)
		{
			this.isShaking = false;
			this._zhenDang = true;
			base.gameObject.transform.position = this.backupPosition;
			base.gameObject.transform.eulerAngles = this.backupeulerAngles;
			this.labObj.labRongQi.isZhenDang = false;
			this._KongQiStartSize = 0f;
			if (!this.labObj.labRongQi.isQingDao)
			{
				foreach (Lab3D.LinkByProperty linkByProperty2 in this.labObj.linkByPropertys)
				{
					linkByProperty2.isEnable = true;
				}

				foreach (Lab3D.LinkToProperty linkToProperty2 in this.labObj.linkToPropertys)
				{
					linkToProperty2.isEnable = true;
				}
			}
			return;
		}

		// Swings the Z angle between minRadZD and maxRadZD at speedZD degrees per second,
		// reversing at each bound.
		if (this.labObj.labRongQi.boolZD)
		{
			if (this.labObj.labRongQi.currentRadZD > 180f)
			{
				this.labObj.labRongQi.currentRadZD = -this.labObj.labRongQi.currentRadZD;
			}

			if (this.labObj.labRongQi.currentRadZD < this.labObj.labRongQi.maxRadZD)
			{
				this.labObj.labRongQi.currentRadZD += this.labObj.labRongQi.speedZD * Time.deltaTime;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
			}
			else
			{
				this.labObj.labRongQi.boolZD = false;
				this.labObj.labRongQi.currentRadZD -= this.labObj.labRongQi.speedZD * Time.deltaTime;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
			}
		}
		else
		{
			if (this.labObj.labRongQi.currentRadZD > this.labObj.labRongQi.minRadZD)
			{
				this.labObj.labRongQi.currentRadZD -= this.labObj.labRongQi.speedZD * Time.deltaTime;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
			}
			else
			{
				this.labObj.labRongQi.boolZD = true;
				this.labObj.labRongQi.currentRadZD += this.labObj.labRongQi.speedZD * Time.deltaTime;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
			}
		}

		// Detached from any parent on every shaking frame.
		base.gameObject.transform.parent = null;

		if (this.labObj.labRongQi.isQingDao || this.labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty linkByProperty in this.labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}

			foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty linkByProperty2 in this.labObj.linkByPropertys)
			{
				linkByProperty2.isEnable = true;
			}

			foreach (Lab3D.LinkToProperty linkToProperty2 in this.labObj.linkToPropertys)
			{
				linkToProperty2.isEnable = true;
			}
		}

		// Decays 0.015 per second, so 0.03 reaches 0 in 2 seconds. A negative result is clamped on
		// the next frame.
		if (this._KongQiStartSize >= 0f)
		{
			this._KongQiStartSize -= 0.015f * Time.deltaTime;
		}
		else
		{
			this._KongQiStartSize = 0f;
		}
	}

	/// <summary>
	/// Material put on gmeHuoXin when the particles are activated.
	/// </summary>
	public UnityEngine.Material Huox;
	public GameObject gmeHuoXin;
	public GameObject gmeBodyCube;
	public GameObject gmeFire;
	private GameObject gmeSmoke;
	/// <summary>
	/// 0 after a cancel, 1 armed, 2 active, -1 after entering liquid.
	/// </summary>
	public int iDianRanState;
	public LabObjectChem labObj;
	public GameObject cubeXin;
	/// <summary>
	/// Holds only 0 or 3, mirrored into chemContainer.iHeatingType.
	/// </summary>
	private float iHeatingType_HC;
	private float _addiTween;
	private float _KongQiStartSize;
	private bool isFirstSelected;
	private bool isFirstDianRan;
	/// <summary>
	/// True while no shake is running, so a new one may start.
	/// </summary>
	private bool _zhenDang = true;
	private float startTimeZD;
	private bool isShaking;
}
