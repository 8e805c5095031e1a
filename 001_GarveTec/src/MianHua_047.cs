/*
 * Registers this object as a lab chemistry item and plays out its burning. Awake builds the
 * LabObjectChem record, and Start seeds its container with 0.05 of one substance and caches the
 * particle objects, so Start depends on Awake having run. Each Update shrinks gmeBodyCube as that
 * substance's mol amount falls and finds which container the gmeFire point is in. The gas ratio in
 * that container then sizes or stops the flame. OnTriggerStay is what sets heating type 3, which
 * Update's flame logic then reads.
 */
using System;
using UnityEngine;

public class MianHua_047 : MonoBehaviour
{
	private void Awake()
	{
		base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85280) + Lab3D.ObjNameNO++;
		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		this.labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85280) + (Lab3D.ObjNameNO - 1);
		this.labObj.parentName = string.Empty;
		this.labObj.isFreeObject = true;
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = false;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		// The minimum height sits 0.017 above the desktop bottom, which keeps the object from
		// sinking into the surface.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.017f, Lab3D.labScene.desktopMin.z);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 1;
		this.labObj.limitMinEulerAngles = new Vector3(-90f, 0f, 0f);
		Lab3D.AddTCBoxA(this.labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85280));
		this.labObj.isMenuEnable = false;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		this.labObj.labMenu.iCount = 2;
		this.labObj.labMenu.strMenu = new string[2];
		this.labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82654).ToString();
		this.labObj.labMenu.iMenuState = new int[2];
		this.labObj.labMenu.iMenuState[0] = 1;
		Lab3D.labObjs.Add(this.labObj);
	}

	private void Start()
	{
		this.labObj.chemContainer.isMiFeng = true;
		// The 0.05 seeded here is the reference amount: later scale and flame formulas divide by
		// 0.05 to get the fraction remaining.
		this.labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824).ToString(), 0.05f);
		this.labObj.chemContainer.fMaxV = 1E-06f;
		this.labObj.chemContainer.iType[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824).ToString())] = 1;
		// Matching fOldC to the seeded amount makes the first Update's delta zero, so the cube is
		// not resized on the first frame.
		this.fOldC = 0.05f;
		this.labObj.chemContainer.iHeatingType = 0;
		// The flame's authored start size is cached here so the middle ratio branch in Update can
		// scale it by the amount remaining.
		this._KongQiStartSize = this.gmeFire.GetComponent<ParticleSystem>().startSize;
		this.gmeNieZi = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82994).ToString());
		this.gmeSmoke = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35838).ToString());
		this.gmeSmoke.GetComponent<ParticleSystem>().Stop();
	}

	private void Update()
	{
		this.fNewC = this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824).ToString())];
		// fDeltaC is positive when the substance was consumed since the last frame.
		float fDeltaC = this.fOldC - this.fNewC;
		Vector3 cubeScale = this.gmeBodyCube.transform.localScale;
		// Each axis shrinks by fDeltaC * 600. For example, consuming 0.01 mol removes 6 units per
		// axis, and consuming the full 0.05 removes 30.
		this.gmeBodyCube.transform.localScale = new Vector3(cubeScale.x - fDeltaC * 30f / 0.05f, cubeScale.y - fDeltaC * 30f / 0.05f, cubeScale.z - fDeltaC * 30f / 0.05f);
		this.fOldC = this.fNewC;
		LabObjectChem labObjectChem = null;
		string oldParentName = this.labObj.parentName;
		float fDepth = 0f;
		labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, this.gmeFire.transform.position, out fDepth);
		if (labObjectChem != null)
		{
			this.labObj.parentName = labObjectChem.name;
			this.labObj.chemContainer.parentLabObj = labObjectChem;
			// A positive depth counts as above the liquid. Otherwise the object is submerged: the
			// flame stops, and heating is reset.
			if (fDepth > 0f)
			{
				this.labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				this.labObj.chemContainer.isInParentLiquid = true;
				this.gmeFire.GetComponent<ParticleSystem>().Stop();
				this.labObj.chemContainer.iHeatingType = 0;
				// SendYaoPin is called with the parent's container first only when the parent
				// holds more than 1E-07 liquid and this one holds under 0.7.
				if (labObjectChem.chemContainer.all_yeti_tiji > 1E-07f && this.labObj.chemContainer.all_yeti_tiji < 0.7f)
				{
					LabRongQi.SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labObjectChem.chemContainer, this.labObj.chemContainer, 5f);
				}
			}
		}
		else
		{
			this.labObj.parentName = string.Empty;
			this.labObj.chemContainer.parentLabObj = null;
			this.labObj.chemContainer.isInParentLiquid = false;
			labObjectChem = null;
		}
		// A change of parent container flags the reactions for recomputation.
		if (oldParentName != this.labObj.parentName)
		{
			this.labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		float fRatio = 0f;
		if (labObjectChem != null)
		{
			float fMol = 0f;
			int iIndex = labObjectChem.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002));
			if (iIndex != -1)
			{
				fMol = labObjectChem.chemContainer.yp_mol[iIndex];
			}
			// The threshold guards against dividing by a near-zero gas total. That case yields
			// ratio 0, which later leads to the smoke branch.
			if (labObjectChem.chemContainer.all_qiti_mol < 1E-10)
			{
				fRatio = 0f;
			}
			else
			{
				fRatio = fMol / labObjectChem.chemContainer.all_qiti_mol;
			}
		}
		else
		{
			// With no container found, the ratio defaults to 0.21, which lands in the middle flame
			// branch below.
			fRatio = 0.21f;
		}
		if (this.labObj.chemContainer.iHeatingType == 3)
		{
			this.labObj.chemContainer.fanYingSpeed = 1000f;
			if (fRatio > 0.22)
			{
				// For example, a ratio of 0.5 gives a base of 0.05 * 0.29 + 0.1 = 0.1145. With
				// 0.025 left, this is halved to 0.05725.
				this.gmeFire.GetComponent<ParticleSystem>().startSize = (0.05f * (fRatio - 0.21f) + 0.1f) * (this.fNewC / 0.05f);
			}
			else if (fRatio > 0.03)
			{
				this.gmeFire.GetComponent<ParticleSystem>().startSize = this._KongQiStartSize * (this.fNewC / 0.05f);
			}
			else
			{
				// A ratio of 0.03 or lower puts the flame out: smoke starts, and heating returns
				// to 0.
				this.gmeSmoke.GetComponent<ParticleSystem>().Play();
				this.labObj.chemContainer.iHeatingType = 0;
				this.gmeFire.GetComponent<ParticleSystem>().Stop();
			}
		}
		// Once the cube has shrunk to zero width, the fire object is disabled for good, and
		// Update's flame code no longer restarts it.
		if (this.gmeBodyCube.transform.localScale.x <= 0f)
		{
			this.labObj.chemContainer.iHeatingType = 0;
			this.gmeFire.SetActive(false);
		}
		// gmeNieZi is shown while the object is on the named layer with mouseState 1, or while the
		// fire is active. Otherwise it is hidden.
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			if (!this.gmeNieZi.activeInHierarchy)
			{
				this.gmeNieZi.SetActive(true);
			}
		}
		else if (this.gmeFire.activeInHierarchy)
		{
			if (!this.gmeNieZi.activeInHierarchy)
			{
				this.gmeNieZi.SetActive(true);
			}
		}
		else
		{
			this.gmeNieZi.SetActive(false);
		}
		if (this.labObj.chemContainer.all_yeti_tiji > 0f)
		{
			// An alpha of 0.7529412 equals 192/255 and is used when the container holds no liquid.
			this.MatBody.color = new Color(this.MatBody.color.r, this.MatBody.color.g, this.MatBody.color.b, 1f);
		}
		else
		{
			this.MatBody.color = new Color(this.MatBody.color.r, this.MatBody.color.g, this.MatBody.color.b, 0.7529412f);
		}
	}

	/// <summary>
	/// Only a collider with the given name ignites the object. If the named substance is present,
	/// heating is forced to 0 instead.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		if (!other.gameObject.name.Equals(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35926).ToString()))
		{
			return;
		}
		if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556).ToString()) != -1)
		{
			this.labObj.chemContainer.iHeatingType = 0;
			return;
		}
		this.labObj.chemContainer.iHeatingType = 3;
		if (!this.gmeFire.activeInHierarchy)
		{
			this.gmeFire.SetActive(true);
		}
		if (!this.gmeFire.GetComponent<ParticleSystem>().isPlaying)
		{
			this.gmeFire.GetComponent<ParticleSystem>().Play();
		}
		this.labObj.chemContainer.isAutoFanYingNeedUpdate = true;
	}

	/// <summary>
	/// Link following is skipped in the layer and mouse state that also shows gmeNieZi. For links
	/// of other types, the object becomes kinematic and snaps to linkByProperty.position +
	/// relativePosition. For the named type, only the linked object's z is copied, and x and y are
	/// kept. A later link overrides an earlier one.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648).ToString())
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || this.labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
				}
			}
		}
	}

	public LabObjectChem labObj;

	public Material MatBody;

	public GameObject gmeBodyCube;

	public GameObject gmeFire;

	private GameObject gmeSmoke;

	private GameObject gmeNieZi;

	private float iHeatingType_HC;

	private float _addiTween;

	private float _KongQiStartSize;

	/// <summary>
	/// fOldC holds the previous frame's mol amount and is used for the per-frame shrink delta.
	/// </summary>
	private float fOldC;

	private float fNewC;
}
