/*
 * Builds and registers a LabObjectChem for this object in Awake, then in Update runs a lighting
 * sequence driven by labObj.isDianRaning and iDianRanState (0, 1, 2): gmeHuoChai is moved by
 * iTween to a point beside the object, after which gmeFire is shown. Update also switches the
 * rigidbody between a held mode and a falling mode, and finds the container around the flame. The
 * flame is stopped when it is submerged or when the oxygen fraction is below 0.06. It then
 * refreshes the link data, applies the links, and clamps position and velocity through Lab3D.
 * OnCollisionStay turns the box collider into a trigger when the object is horizontally close to
 * certain named bases.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class chm_chu_039_LaZhu_S : MonoBehaviour
{
	Vector3 oldHuoChai;
	public GameObject gmeHuoChai; //火柴

	public GameObject gmeFire; //火焰特效
	public GameObject gmeSmoke; //烟雾特效

	public int iDianRanState;//点燃火焰的状态 0：未点燃，1：即将点燃。2：已经点燃

	private LabObjectChem labObj;

	/// <summary>
	/// Position types 2 use the desktop bounds below. Velocity types allow only Y, from -10 up to
	/// 0, so the object can fall but not rise or slide.
	/// </summary>
	private float fpersent;

	private float fO2mol;

	private int state;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public chm_chu_039_LaZhu_S()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Awake()
	{
		this.oldHuoChai = this.gmeHuoChai.transform.position;
		this.gmeFire.SetActive(false);
		this.gmeHuoChai.SetActive(false);
		// The counter is post-incremented, so each candle gets a unique name. The showName line
		// reads the counter back minus one, so the display name carries the same number.
		base.gameObject.name = "LaZhu" + Lab3D.ObjNameNO++;
		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		this.labObj.showName = "实验2" + (Lab3D.ObjNameNO - 1);
		this.labObj.parentName = string.Empty;
		this.labObj.isFreeObject = true;
		this.labObj.chemContainer.fMaxV = 1f;
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = false;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.isSeparateXZ = false;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 1;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		this.labObj.limitVXType = 1;
		this.labObj.limitVYType = 2;
		this.labObj.limitVZType = 1;
		this.labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
		this.labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);
		this.labObj.limitAVXType = 1;
		this.labObj.limitAVYType = 1;
		this.labObj.limitAVZType = 1;
		this.labObj.limitMinAngleVelocity = Vector3.zero;
		// Adds one FenShi link point, allowed ±0.03 on X. Its position starts at zero, and
		// UpdateLinkToPropertys overwrites it with the object's world position every frame.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = Lab3D.LinkType.FenShi;
		linkToProperty.linkNameSW = "Link_To_Know";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 2;
		linkToProperty.rangeMin.x = -0.03f;
		linkToProperty.rangeMax.x = 0.03f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0.001f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		this.labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(this.labObj, "实验2");
		this.labObj.isMenuEnable = true;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		this.labObj.labMenu.iCount = 2;
		this.labObj.labMenu.strMenu = new string[2];
		this.labObj.labMenu.strMenu[0] = "实验2";
		this.labObj.labMenu.iMenuState = new int[2];
		this.labObj.labMenu.iMenuState[0] = 1;
		this.labObj.labMenu.isShowing = false;
		Lab3D.labObjs.Add(this.labObj);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
	{
		// While the state is still 0, this block and the next both run in the same frame. The next
		// block resets gmeHuoChai's local position, issues the MoveTo that is then tracked, and
		// advances the state to 1.
		if (this.labObj.isDianRaning && this.iDianRanState == 0)
		{
			this.gmeHuoChai.transform.position += new Vector3(0.02f, 0.0372f, 0f);
			this.gmeHuoChai.SetActive(true);
			iTween.MoveTo(this.gmeHuoChai, base.transform.localPosition + new Vector3(0.025f, 0.0372f, 0f), 1f);
		}
		if (this.labObj.isDianRaning)
		{
			if (this.iDianRanState == 0)
			{
				this.gmeHuoChai.transform.localPosition = new Vector3(0.08f, 0.0372f, 0f);
				this.gmeHuoChai.SetActive(true);
				iTween.MoveTo(this.gmeHuoChai, base.gameObject.transform.position + new Vector3(0.025f, 0.0372f, 0f), 1f);
				this.iDianRanState = 1;
			}
			else
			{
				// Each frame in state 1, the MoveTo toward the current target is reissued, so the
				// target follows the object if it moves. Arrival is a distance under 0.001 to the
				// object position plus (0.025, 0.0372, 0). On arrival, gmeHuoChai is hidden and
				// parked at 1E+08, gmeFire is shown, and isDianRaning is cleared so the sequence
				// does not restart.
				if (this.iDianRanState == 1)
				{
					if (Vector3.Distance(this.gmeHuoChai.transform.position, base.gameObject.transform.position + new Vector3(0.025f, 0.0372f, 0f)) < 0.001f)
					{
						this.labObj.isDianRaning = false;
						this.gmeHuoChai.SetActive(false);
						this.gmeHuoChai.transform.position = new Vector3(1E+08f, 1E+08f, 1E+08f);
						this.gmeFire.SetActive(true);
						this.iDianRanState = 2;
						iTween.Stop(this.gmeHuoChai);
					}
					else
					{
						iTween.MoveTo(this.gmeHuoChai, base.gameObject.transform.position + new Vector3(0.025f, 0.0372f, 0f), 1f);
					}
				}
			}
		}
		// In state 2, the hidden gmeHuoChai and the active gmeFire object are re-enforced every
		// frame. Particle emission is controlled separately, further below.
		if (this.iDianRanState == 2)
		{
			if (this.gmeHuoChai.activeSelf)
			{
				this.gmeHuoChai.SetActive(false);
				this.gmeHuoChai.transform.position = new Vector3(1E+08f, 1E+08f, 1E+08f);
			}
			if (!this.gmeFire.activeSelf)
			{
				this.gmeFire.SetActive(true);
			}
		}
		// On the Item layer with mouseState 1, the rigidbody is held still: no gravity and zero
		// velocity. In every other case gravity is restored and X/Z velocity is zeroed, keeping
		// only the vertical fall.
		if (base.gameObject.layer == LayerMask.NameToLayer("Item") && Lab3D.mouseState == 1)
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = true;
				this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
			}
		}
		string oldParentName = this.labObj.parentName;
		float fWaterDistance = 0f;
		// The lookup uses the flame's position, not the candle's. fWaterDistance > 0 means the flame
		// is above the liquid. Otherwise it is submerged, and heating and the flame are stopped.
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, this.gmeFire.transform.position, out fWaterDistance);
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
			if (fWaterDistance > 0f)
			{
				this.labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				this.labObj.chemContainer.isInParentLiquid = true;
				this.labObj.chemContainer.iHeatingType = 0;
				this.gmeFire.GetComponent<ParticleSystem>().Stop();
			}
		}
		// Any change of container, including leaving one, flags the automatic reaction data for an
		// update.
		if (oldParentName != this.labObj.parentName)
		{
			this.labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		// Outside any container the air value 0.21 is used. Inside one, the value is O2 moles over
		// total gas moles, and it is 0 when the gas total is below 1E-10. Example: 0.5 mol O2 in
		// 10 mol gas gives 0.05, which is below 0.06, so the flame goes out.
		float fO2Fraction = 0f;
		if (labObjectChem == null)
		{
			fO2Fraction = 0.21f;
		}
		else
		{
			// If the vessel has no O2 entry, fO2mol is zero.
			int index = labObjectChem.chemContainer.GetYPIndex("O2");
			if (index != -1)
			{
				this.fO2mol = labObjectChem.chemContainer.yp_mol[index];
			}
			else
			{
				this.fO2mol = 0f;
			}
			if (labObjectChem.chemContainer.all_qiti_mol < 1E-10)
			{
				fO2Fraction = 0f;
			}
			else
			{
				fO2Fraction = this.fO2mol / labObjectChem.chemContainer.all_qiti_mol;
			}
		}
		// The smoke plays only when heating type 3 was active, so it fires once on the transition.
		// Later frames see type 0. iDianRanState stays 2 and the gmeFire object stays active; only
		// its particle emission is stopped.
		if (fO2Fraction < 0.06f)
		{
			if (this.labObj.chemContainer.iHeatingType == 3)
			{
				this.gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			this.labObj.chemContainer.iHeatingType = 0;
			this.gmeFire.GetComponent<ParticleSystem>().Stop();
		}
		// Link data is refreshed, the links are applied to the transform, and then position and
		// velocity are clamped. The data is refreshed again afterward so the link points match the
		// clamped position.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnCollisionStay(UnityEngine.Collision collision)
	{
		// Once the collider is a trigger, this method returns at once. Nothing here sets it back
		// to a solid collider.
		if (base.gameObject.GetComponent<BoxCollider>().isTrigger)
		{
			return;
		}
		// Only the X offset to the other object is compared, with a separate tolerance per name
		// prefix. The first prefix that matches decides the tolerance, even when the offset is too
		// large.
		if (collision.gameObject.name.StartsWith("S50ML-ZHJBase"))
		{
			if (Mathf.Abs(base.gameObject.transform.position.x - collision.transform.position.x) <= 0.0205f)
			{
				base.gameObject.GetComponent<BoxCollider>().isTrigger = true;
			}
		}
		else
		{
			if (collision.gameObject.name.StartsWith("YNZGBase"))
			{
				if (Mathf.Abs(base.gameObject.transform.position.x - collision.transform.position.x) <= 0.0246f)
				{
					base.gameObject.GetComponent<BoxCollider>().isTrigger = true;
				}
			}
			else
			{
				if (collision.gameObject.name.StartsWith("CHM-SC-S1:1033-Base"))
				{
					if (Mathf.Abs(base.gameObject.transform.position.x - collision.transform.position.x) <= 0.028f)
					{
						base.gameObject.GetComponent<BoxCollider>().isTrigger = true;
					}
				}
				else
				{
					if (collision.gameObject.name.StartsWith("BW-SY-U005Top"))
					{
						if (Mathf.Abs(base.gameObject.transform.position.x - collision.transform.position.x) <= 0.0305f)
						{
							base.gameObject.GetComponent<BoxCollider>().isTrigger = true;
						}
					}
					else
					{
						if (collision.gameObject.name.StartsWith("Bowl(33)Top"))
						{
							if (Mathf.Abs(base.gameObject.transform.position.x - collision.transform.position.x) <= 0.04f)
							{
								base.gameObject.GetComponent<BoxCollider>().isTrigger = true;
							}
						}
					}
				}
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Copies the object's world position into every link point it offers, so objects linked to
		// it can follow it.
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			linkToProperty.position = this.labObj.gmeObj.transform.position;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Links are applied only when the object is not being held, which is the same test as the
		// rigidbody block in Update.
		if (!(base.gameObject.layer == LayerMask.NameToLayer("Item") && Lab3D.mouseState == 1))
		{
			foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
			{
				// A non-Bang link snaps the object to the linking object's position plus the
				// stored offset and makes the rigidbody kinematic, so physics does not pull it
				// away.
				if (linkedTo.linkType != Lab3D.LinkType.Bang)
				{
					if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
						this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
					this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				}
				else
				{
					// A Bang link only aligns Z with the linked object, and only on the Item layer
					// or when this is the sole link. X and Y are left to physics and clamping.
					if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("Item") || this.labObj.linkedTos.Count == 1)
					{
						GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
						this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
					}
				}
			}
		}
	}
}
