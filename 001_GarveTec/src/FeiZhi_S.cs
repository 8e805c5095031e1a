/*
 * Simulates a small burning solid as a lab object that registers itself with Lab3D in Awake and
 * then burns down over time. Start fills its sealed chem container with 0.1 mol of one substance
 * and caches the body material, fire and smoke particle systems that Update relies on, so Awake
 * and Start must run before the first Update. Update drives iDianRanState: 1 tweens the match in
 * until it lights the body, 2 burns, and 0 and -1 leave the fire logic idle. While burning, the
 * oxygen fraction of any enclosing container (0.21 in open air) sets the flame size or puts it
 * out, and the body shrinks and brightens with the remaining mol. Each frame ends by syncing links
 * and rigidbody state with Lab3D.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public partial class FeiZhi_S : MonoBehaviour
{
	/// <summary>
	/// OldPos stores the last fire position for the speed check in ZhengDangXiMie, and Vector3.zero
	/// means no sample yet. The backup fields hold the pose that _ShakeGame restores.
	/// </summary>
	Vector3 OldPos, backupPosition, backupeulerAngles;
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// The counter is post-incremented, so showName below, built from ObjNameNO - 1, gets the
		// same number as this name.
		base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(103732) + Lab3D.ObjNameNO++;
		this.gmeHuoChai.SetActive(false);
		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		this.labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(103732) + (Lab3D.ObjNameNO - 1);
		this.labObj.parentName = string.Empty;
		this.labObj.isFreeObject = true;
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = true;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		// Position is clamped to the desktop bounds copied from the scene. Rotation uses limit
		// type 1 with a zero minimum.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 1;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(103732);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(103732);
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = -0.001f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		// One link-to property is registered, and UpdateLinkToPropertys moves it to this object's
		// position every frame.
		this.labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(this.labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(103732));
		this.labObj.isMenuEnable = false;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		// The menu is sized for two entries, but only entry 0 gets text and a state here. It stays
		// disabled while isMenuEnable is false.
		this.labObj.labMenu.iCount = 2;
		this.labObj.labMenu.strMenu = new string[2];
		this.labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82654);
		this.labObj.labMenu.iMenuState = new int[2];
		this.labObj.labMenu.iMenuState[0] = 1;
		// Registration makes the object visible to Lab3D-wide lookups such as FindLabObjectByGuid.
		Lab3D.labObjs.Add(this.labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// The container is sealed with 0.1 mol and a 1 maximum volume. The Update scaling divides
		// by this 0.1, so a full charge maps to scale and colour factor 1.
		this.labObj.chemContainer.isMiFeng = true;
		this.labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824), 0.1f);
		this.labObj.chemContainer.fMaxV = 1f;
		this.labObj.chemContainer.iType[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824))] = 1;
		this.labObj.chemContainer.iHeatingType = 0;
		this.gmeSmoke = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35838));
		this.mat_Body = this.gmeBodyCube.GetComponent<MeshRenderer>().material;
		this.gmeSmoke.GetComponent<ParticleSystem>().Stop();
		this.psFire = this.gmeFire.GetComponent<ParticleSystem>();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// A second linkedBy entry, making the count 1, cancels an ignition in progress and returns
		// the state to idle.
		if (this.labObj.isDianRaning)
		{
			if (this.labObj.linkedBys.Count == 1)
			{
				this.labObj.isDianRaning = false;
				this.iDianRanState = 0;
			}
			else if (this.iDianRanState == 1)
			{
				// The match lights the paper once it is within 0.03 units of its spot below the paper;
				// until then it is moved toward that spot at most once a second so tweens do not pile up.
				if (Vector3.Distance(this.gmeHuoChai.transform.position, base.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f)) < 0.03f)
				{
					this.labObj.isDianRaning = false;
					this.gmeHuoChai.SetActive(false);
					this.gmeFire.SetActive(true);
					if (!this.gmeFire.GetComponent<ParticleSystem>().isPlaying)
					{
						this.gmeFire.GetComponent<ParticleSystem>().Play();
					}
					// The flame starts at size 0.03, the one size ZhengDangXiMie reacts to.
					this._KongQiStartSize = 0.03f;
					this.gmeFire.GetComponent<ParticleSystem>().startSize = this._KongQiStartSize;
					this.iDianRanState = 2;
					iTween.Stop(this.gmeHuoChai);
					// The tween is stopped before the match is parked. Otherwise a running MoveTo
					// would keep pulling it away.
					this.gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
				}
				else if (Time.time - this._addiTween > 1f)
				{
					iTween.MoveTo(this.gmeHuoChai, base.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f), 1f);
					this._addiTween = Time.time;
				}
			}
		}
		if (this.iDianRanState == 2)
		{
			this.iHeatingType_HC = 3f;
			float ypMol = this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824))];
			// The factor f = ypMol / 0.1 shrinks the body. At 0.05 mol, f = 0.5, so the scale is
			// (0.5, 0.1776, 0.5) and red is (36 + 105) / 255, about 0.55. At 0 mol the body is
			// (36, 31, 31) / 255.
			this.gmeBodyCube.transform.localScale = new Vector3(ypMol / 0.1f, ypMol / 0.1f * 0.35521f, ypMol / 0.1f);
			this.mat_Body.color = new Color((36f + 210f * ypMol / 0.1f) / 255f, (31f + 211f * ypMol / 0.1f) / 255f, (31f + 211f * ypMol / 0.1f) / 255f);
			string oldParentName = this.labObj.parentName;
			float liquidDistance = 0f;
			// The enclosing container is found from the body position. A liquidDistance of 0 or
			// less means the body is under its liquid, which puts the fire out at once.
			LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, this.gmeBodyCube.transform.position, out liquidDistance);
			if (rongQi != null)
			{
				this.labObj.parentName = rongQi.name;
				this.labObj.chemContainer.parentLabObj = rongQi;
				if (liquidDistance > 0f)
				{
					this.labObj.chemContainer.isInParentLiquid = false;
				}
				else
				{
					this.labObj.chemContainer.isInParentLiquid = true;
					this.iDianRanState = -1;
					this.iHeatingType_HC = 0f;
					this.gmeFire.GetComponent<ParticleSystem>().Stop();
				}
			}
			else
			{
				this.labObj.parentName = string.Empty;
				this.labObj.chemContainer.parentLabObj = null;
				this.labObj.chemContainer.isInParentLiquid = false;
			}
			if (oldParentName != this.labObj.parentName)
			{
				// A change of enclosing container makes the chem container recompute its automatic
				// reactions.
				this.labObj.chemContainer.isAutoFanYingNeedUpdate = true;
			}
			float o2Ratio = 0f;
			if (rongQi != null)
			{
				float o2Mol = 0f;
				int o2Index = rongQi.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002));
				if (o2Index != -1)
				{
					o2Mol = rongQi.chemContainer.yp_mol[o2Index];
				}
				// The 1e-10 floor avoids dividing by a near-zero gas total. With no gas, o2Ratio
				// stays 0 and the fire goes out below.
				if (rongQi.chemContainer.all_qiti_mol >= 1e-10)
				{
					o2Ratio = o2Mol / rongQi.chemContainer.all_qiti_mol;
				}
			}
			else
			{
				o2Ratio = 0.21f;
				// In open air, a flame with size 0 or not playing stops heating, so no mol is
				// consumed.
				if (this.gmeFire.GetComponent<ParticleSystem>().startSize == 0f || !this.gmeFire.GetComponent<ParticleSystem>().isPlaying)
				{
					this.iHeatingType_HC = 0f;
				}
				if (this.iHeatingType_HC == 3f)
				{
					int ypIndex = this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824));
					if (this.labObj.chemContainer.yp_mol[ypIndex] > 0f)
					{
						// Mass only burns off in open air, at 0.0005 mol/s, so a full 0.1 mol
						// lasts about 200 s.
						this.labObj.chemContainer.yp_mol[ypIndex] -= 0.0005f * Time.deltaTime;
					}
				}
			}
			// Above 22% oxygen the flame grows with the excess. At 0.5 the size is 0.05 × 0.29 +
			// 0.03 = 0.0445. Open air at 0.21 takes the middle branch.
			if (o2Ratio > 0.22)
			{
				this.gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (o2Ratio - 0.21f) + 0.03f;
				this.iHeatingType_HC = 3f;
			}
			else if (o2Ratio > 0.03)
			{
				// The flame grows by 0.02/s and slides toward x = 0 at 0.0066/s until it reaches
				// size 0.05 or x ≥ 0. After that it is pinned, with its size following body scale,
				// so scale 0.5 gives 0.025.
				if (this.psFire.startSize < 0.05f && this.gmeFire.transform.localPosition.x < 0f)
				{
					this.psFire.startSize += 0.020000001f * Time.deltaTime;
					this.gmeFire.transform.localPosition += new Vector3(0.0066f * Time.deltaTime, 0f, 0f);
				}
				else
				{
					this.gmeFire.transform.localPosition = new Vector3(0f, 0.008f, 0.004f);
					this.psFire.startSize = 0.05f * this.gmeBodyCube.transform.localScale.x;
				}
				this.ZhengDangXiMie();
			}
			else
			{
				// At 3% oxygen or less the fire dies, and smoke plays only if it was burning.
				if (this.iHeatingType_HC == 3f)
				{
					this.gmeSmoke.GetComponent<ParticleSystem>().Play();
				}
				this.iDianRanState = -1;
				this.iHeatingType_HC = 0f;
				this.gmeFire.GetComponent<ParticleSystem>().Stop();
			}
			// The per-frame decrement can overshoot below zero, so the amount is clamped and the
			// fire is hidden.
			if (this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824))] <= 0f)
			{
				this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35824))] = 0f;
				if (this.iHeatingType_HC == 3f)
				{
					this.gmeSmoke.GetComponent<ParticleSystem>().Play();
				}
				this.iHeatingType_HC = 0f;
				this.gmeFire.SetActive(false);
			}
			// The chem container sees heating type 3 only while burning and 0 otherwise, and this
			// value gates its heat-driven behaviour.
			if (this.iHeatingType_HC == 3f)
			{
				this.labObj.chemContainer.iHeatingType = 3;
			}
			else
			{
				this.labObj.chemContainer.iHeatingType = 0;
			}
		}
		// A small flame (0 < size ≤ 0.03) is checked for fast motion. A zero-size flame resets the
		// body rotation.
		if (this.gmeFire.activeSelf && this.gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f && this.gmeFire.GetComponent<ParticleSystem>().startSize > 0f)
		{
			this.ZhengDangXiMie();
		}
		else if (this.gmeFire.GetComponent<ParticleSystem>().startSize == 0f)
		{
			base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		// While dragged (this layer with mouseState 1) the body is frozen and kinematic. Otherwise
		// the labObj physics flags are restored and only vertical velocity is kept, so it can fall
		// but not slide.
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
			this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Lab3D updates links first, then this object's link points follow its position, then its
		// position follows what it is linked to.
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateLinkToPropertys();
		this.UpdateTransFormForLink();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			linkToProperty.position = this.labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// The transform is left alone while dragged, so the mouse controls it.
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		using (List<Lab3D.LinkedTo>.Enumerator enumerator = this.labObj.linkedTos.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Lab3D.LinkedTo linkedTo = enumerator.Current;
				if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
				{
					// Links of any other type snap the body to the parent link point plus its
					// stored offset and make it kinematic.
					this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
					this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				}
				else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || this.labObj.linkedTos.Count == 1)
				{
					// Links of the compared type only align the z coordinate with the linked
					// object. This happens while the body is on the drag layer or holds just this
					// one link.
					if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
					{
						GameObject gameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
						this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gameObject.transform.position.z);
					}
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ZhengDangXiMie()
	{
		// The check runs only at the exact initial size 0.03, so a grown or shrunk flame is
		// ignored.
		if (this.gmeFire.GetComponent<ParticleSystem>().startSize != 0.03f)
		{
			return;
		}
		Vector3 position = this.gmeFire.transform.position;
		float distance = 0f;
		if (this.OldPos != Vector3.zero)
		{
			distance = Vector3.Distance(position, this.OldPos);
		}
		this.OldPos = position;
		// Speed is the distance moved over deltaTime. A move of 0.1 in 0.016 s gives 6.25, which
		// is over 5 and zeroes _KongQiStartSize. The first sample after OldPos is zero counts as
		// distance 0.
		if (distance / Time.deltaTime > 5f)
		{
			this._KongQiStartSize = 0f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void _ShakeGame()
	{
		if (!this.isShaking && this._zhenDang)
		{
			// A shake starts only when the object is free: nothing links to it, and it links to
			// nothing or to one link of the compared type. Otherwise the container's shaking flag
			// is cleared.
			if (this.labObj.linkedBys.Count == 0 && (this.labObj.linkedTos.Count == 0 || (this.labObj.linkedTos.Count == 1 && this.labObj.linkedTos[0].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))))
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
		// After 2 s the shake ends and restores the saved pose, re-arming _zhenDang for the next
		// shake.
		if (Time.time - this.startTimeZD > 2f)
		{
			this.isShaking = false;
			this._zhenDang = true;
			base.gameObject.transform.position = this.backupPosition;
			base.gameObject.transform.eulerAngles = this.backupeulerAngles;
			this.labObj.labRongQi.isZhenDang = false;
			this._KongQiStartSize = 0f;
			return;
		}
		if (this.labObj.labRongQi.boolZD)
		{
			// Rotation swings on z between minRadZD and maxRadZD at speedZD per second, flipping
			// direction at each bound. Values over 180 are negated to keep the angle signed.
			if (this.labObj.labRongQi.currentRadZD > 180f)
			{
				this.labObj.labRongQi.currentRadZD = -this.labObj.labRongQi.currentRadZD;
			}
			if (this.labObj.labRongQi.currentRadZD < this.labObj.labRongQi.maxRadZD)
			{
				this.labObj.labRongQi.currentRadZD += this.labObj.labRongQi.speedZD * Time.deltaTime;
			}
			else
			{
				this.labObj.labRongQi.boolZD = false;
				this.labObj.labRongQi.currentRadZD -= this.labObj.labRongQi.speedZD * Time.deltaTime;
			}
			base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
		}
		else
		{
			if (this.labObj.labRongQi.currentRadZD > this.labObj.labRongQi.minRadZD)
			{
				this.labObj.labRongQi.currentRadZD -= this.labObj.labRongQi.speedZD * Time.deltaTime;
			}
			else
			{
				this.labObj.labRongQi.boolZD = true;
				this.labObj.labRongQi.currentRadZD += this.labObj.labRongQi.speedZD * Time.deltaTime;
			}
			base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
		}
		// The body is detached from any parent so the swing is not applied through a parent
		// transform.
		base.gameObject.transform.parent = null;
		// While the container is tilted or shaken, all links are disabled except link-to
		// properties of the compared type. Otherwise every link is re-enabled.
		if (this.labObj.labRongQi.isQingDao || this.labObj.labRongQi.isZhenDang)
		{
			using (List<Lab3D.LinkByProperty>.Enumerator enumerator = this.labObj.linkByPropertys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current.isEnable = false;
				}
			}
			using (List<Lab3D.LinkToProperty>.Enumerator enumerator2 = this.labObj.linkToPropertys.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					Lab3D.LinkToProperty linkToProperty = enumerator2.Current;
					if (linkToProperty.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
					{
						linkToProperty.isEnable = false;
					}
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty linkByProperty in this.labObj.linkByPropertys)
			{
				linkByProperty.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty linkToProperty2 in this.labObj.linkToPropertys)
			{
				linkToProperty2.isEnable = true;
			}
		}
		// _KongQiStartSize decays by 0.015 per second and is clamped at 0 once it goes negative.
		if (this._KongQiStartSize >= 0f)
		{
			this._KongQiStartSize -= 0.015f * Time.deltaTime;
		}
		else
		{
			this._KongQiStartSize = 0f;
		}
	}

	private Material mat_Body;

	public GameObject gmeBodyCube;

	public GameObject gmeFire;

	private GameObject gmeSmoke;

	public GameObject gmeHuoChai;

	/// <summary>
	/// The ignition state takes these values: 0 idle, 1 match approaching, 2 burning, -1 put out.
	/// </summary>
	public int iDianRanState;

	public LabObjectChem labObj;

	/// <summary>
	/// This holds 3 while burning and 0 otherwise, and it is copied into the chem container's
	/// iHeatingType.
	/// </summary>
	private float iHeatingType_HC;

	/// <summary>
	/// This is the Time.time of the last match tween, used to space MoveTo calls at least 1 s
	/// apart.
	/// </summary>
	private float _addiTween;

	/// <summary>
	/// This is set to 0.03 on ignition and lowered to 0 by fast motion or the shake decay.
	/// </summary>
	private float _KongQiStartSize;

	private ParticleSystem psFire;

	/// <summary>
	/// This must be true for _ShakeGame to start a new shake. It is cleared while one runs.
	/// </summary>
	private bool _zhenDang;

	private float startTimeZD;

	private bool isShaking;
}
