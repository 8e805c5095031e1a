/*
 * Registers this object with Lab3D on Awake and keeps that record in step with the scene each
 * frame. The record holds its movement limits, one link range it accepts and one link it can make.
 * Update finds which container from LabRongQi holds the object and flags chemistry for refresh
 * when that changes. It also switches links on or off by limitEXType, then moves the object from
 * its links and clamps it. OnTriggerStay drops the object into a container whose name starts with
 * "量筒反", and LateUpdate culls bubble particles to that container's shape.
 */
using System;
using UnityEngine;

public class chm_zenvano_045_JinShuPian : MonoBehaviour
{

	/// <summary>
	/// Shared record read by every method; built in Awake and added to Lab3D.labObjs, so Start and
	/// Update depend on Awake having run.
	/// </summary>
	protected LabObjectChem labObj;
	protected ParticleSystem psQiPao;

	[HideInInspector]
	public bool hasMoCa;

	private void Awake()
	{
		// Taken once here; LateUpdate passes it to PSXiuZheng every frame.
		this.psQiPao = base.gameObject.GetComponentInChildren<ParticleSystem>();
		this.labObj = new LabObjectChem();
		this.labObj.isRigidbody = false;
		this.labObj.isKinematic = false;
		this.labObj.isCastShadows = true;
		this.labObj.isFreeObject = true;
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		// The suffix is one less than Lab3D.ObjNameNO, so a counter of 5 gives suffix 4.
		this.labObj.showName = "金属片" + (Lab3D.ObjNameNO - 1);
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		this.labObj.limitEXType = 0;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 2;
		// Position is bounded by the scene's desktop box.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		this.labObj.limitMaxEulerAngles = new Vector3(0f, 0f, 360f);
		this.labObj.isUseGravity = false;
		this.labObj.prefabName = string.Empty;
		this.labObj.parentName = string.Empty;
		// Accepts links of type "瓶" inside the box x -0.025..-0.005, y 0..0.1, z -0.01..0.01, at
		// most two at a time.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "瓶";
		linkByProperty.linkNameSW = "清洗瓶B";
		linkByProperty.rangeMax.x = -0.005f;
		linkByProperty.rangeMin.x = -0.025f;
		linkByProperty.rangeMax.y = 0.1f;
		linkByProperty.rangeMin.y = 0f;
		linkByProperty.rangeMax.z = 0.01f;
		linkByProperty.rangeMin.z = -0.01f;
		linkByProperty.maxLinkCount = 2;
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "塞";
		linkToProperty.linkNameSW = "瓶";
		linkToProperty.rangeMax.y = 0f;
		linkToProperty.rangeMin.y = -0.085f;
		linkToProperty._rangeMax.y = 0.01f;
		linkToProperty._rangeMin.y = -0.04f;
		linkToProperty.position = base.gameObject.transform.position;
		linkToProperty.isCheckByColliderTrigger = false;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 2;
		linkToProperty.zRevType = 1;
		this.labObj.linkToPropertys.Add(linkToProperty);
		// UpdateLinkByPropertys reads index 0, which is this entry, as it is the only one added.
		this.labObj.linkByPropertys.Add(linkByProperty);
		Lab3D.AddTCBoxA(this.labObj, "瓶");
		Lab3D.labObjs.Add(this.labObj);
	}

	private void Start()
	{
		this.labObj.chemContainer.fMaxV = 1f;
		this.labObj.chemContainer.iHeatingType = 0;
		this.labObj.chemContainer.isMiFeng = true;
		// Restores the transform captured in Awake, then runs one Update so parent container and
		// links are settled before the first frame.
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		this.Update();
	}

	private void LateUpdate()
	{
		this.PSXiuZheng(this.psQiPao);
	}

	private void Update()
	{
		// Once the object is on the ChouQu layer, limitEXType moves from 0 to 1; nothing in this
		// class sets it back to 0.
		if (this.labObj.limitEXType == 0 && base.gameObject.layer == LayerMask.NameToLayer("ChouQu"))
		{
			this.labObj.limitEXType = 1;
		}
		// While an iTween component is present, as during the move started in OnTriggerStay,
		// object and parent are kept on ChouQu. Otherwise, with limitEXType 1, local rotation is
		// reset to zero.
		if (base.gameObject.GetComponent<iTween>() != null)
		{
			base.gameObject.layer = LayerMask.NameToLayer("ChouQu");
			if (base.transform.parent != null)
			{
				base.transform.parent.gameObject.layer = LayerMask.NameToLayer("ChouQu");
			}
		}
		else if (this.labObj.limitEXType == 1)
		{
			base.transform.localEulerAngles = Vector3.zero;
		}
		string oldParentName = this.labObj.parentName;
		float fDis = 0f;
		LabObjectChem labByPos = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, base.gameObject.transform.position, out fDis);
		if (labByPos == null)
		{
			this.labObj.parentName = string.Empty;
			this.labObj.chemContainer.parentLabObj = null;
		}
		else
		{
			this.labObj.parentName = labByPos.name;
			this.labObj.chemContainer.parentLabObj = labByPos;
			// A positive fDis counts as outside the parent's liquid.
			if (fDis > 0f)
			{
				this.labObj.chemContainer.isInParentLiquid = false;
			}
			else if (!labByPos.name.StartsWith("量筒反"))
			{
				this.labObj.chemContainer.isInParentLiquid = true;
			}
			else if (base.gameObject.transform.parent != null && base.gameObject.transform.parent == labByPos.gmeObj.transform)
			{
				this.labObj.chemContainer.isInParentLiquid = true;
			}
			else
			{
				this.labObj.chemContainer.isInParentLiquid = false;
			}
		}
		// Only a change of container sets the reaction refresh flag; staying put leaves it
		// untouched.
		if (oldParentName != this.labObj.parentName)
		{
			this.labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		// With limitEXType 0 every link is disabled except link-to entries of type "妓女儿"; with any
		// other value all are enabled.
		if (this.labObj.limitEXType == 0)
		{
			foreach (Lab3D.LinkByProperty linkByProperty2 in this.labObj.linkByPropertys)
			{
				linkByProperty2.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkToProperty2 in this.labObj.linkToPropertys)
			{
				if (linkToProperty2.linkType != "妓女儿")
				{
					linkToProperty2.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty linkByProperty in this.labObj.linkByPropertys)
			{
				linkByProperty.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
			{
				linkToProperty.isEnable = true;
			}
		}
		// Positions are refreshed so UpdateLinkTos sees the current place, then refreshed again
		// because UpdateTransFormForLink and FixPosition may have moved the object.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
		this.labObj.linkByPropertys[0].position = base.gameObject.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			linkToProperty.position = this.labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// On ChouQu with Lab3D.mouseState 1, links do not reposition the object.
		if (base.gameObject.layer == LayerMask.NameToLayer("ChouQu") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// Ordinary links snap the object to the linker's position plus relativePosition,
			// making any rigidbody kinematic. "妓女儿" links copy only z, and only on ChouQu or when
			// that is the sole link.
			if (linkedTo.linkType != "妓女儿")
			{
				if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
					this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("ChouQu") || this.labObj.linkedTos.Count == 1)
			{
				GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
			}
		}
	}

	private void OnTriggerStay(Collider other)
	{
		// Acts only for an unparented ChouQu object with limitEXType 1 touching a collider named
		// "量筒反…".
		if (base.transform.parent != null)
		{
			return;
		}
		if (base.gameObject.layer != LayerMask.NameToLayer("ChouQu"))
		{
			return;
		}
		if (this.labObj.limitEXType != 1)
		{
			return;
		}
		if (!other.name.StartsWith("量筒反"))
		{
			return;
		}
		// With mouseState 0 the object is set 0.15 above the collider, eased over 0.5 s to 0.0025
		// above it, and parented. Parenting makes the first guard return on later stays, so this
		// runs once.
		if (Lab3D.mouseState == 0)
		{
			base.gameObject.transform.position = other.transform.position + new Vector3(0f, 0.15f, 0f);
			iTween.MoveTo(base.gameObject, other.transform.position + new Vector3(0f, 0.0025f, 0f), 0.5f);
			base.gameObject.transform.parent = other.transform;
		}
	}

	private void PSXiuZheng(ParticleSystem ps)
	{
		if (!ps.isPlaying)
		{
			return;
		}
		float fDis;
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, base.transform.position, out fDis);
		ParticleSystem.Particle[] array = new ParticleSystem.Particle[ps.particleCount];
		int particles = ps.GetParticles(array);
		// Without a container, every particle is moved to y 1000 with zero lifetime so it
		// vanishes.
		if (labObjectChem == null)
		{
			for (int l = 0; l < particles; l++)
			{
				array[l].position = new Vector3(0f, 1000f, 0f);
				array[l].remainingLifetime = 0f;
			}
			ps.SetParticles(array, particles);
			return;
		}
		// All tests use the container's local space; origin is the emitter's position there.
		Vector3 origin = labObjectChem.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		float tiltRad = labObjectChem.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
		for (int i = 0; i < particles; i++)
		{
			Vector3 local = labObjectChem.gmeObj.transform.InverseTransformPoint(ps.transform.TransformPoint(array[i].position));
			float y = local.y;
			float dx = local.x - origin.x;
			float dz = local.z - origin.z;
			float distance = Mathf.Sqrt(dx * dx + dz * dz);
			// Each particle drifts outward from the emitter by 0.01 per second, keeping its angle;
			// at deltaTime 0.02 the distance grows by 0.0002.
			float direction = Math3D.XYToRad(dx, dz);
			distance += 0.01f * Time.deltaTime;
			float x = origin.x + distance * Mathf.Cos(direction);
			float z = origin.z + distance * Mathf.Sin(direction);
			// The liquid surface is a plane tilted by the container's tilt angle (degrees to
			// radians in tiltRad). A particle whose tilted height lies above that plane, less half of
			// 0.0025, is outside the liquid and is removed.
			if (x * Mathf.Sin(tiltRad) + y * Mathf.Cos(tiltRad) > -0.0025f / 2f + labObjectChem.labRongQi.cutPlanePosition.y * Mathf.Cos(tiltRad) + labObjectChem.labRongQi.cutPlanePosition.x * Mathf.Sin(tiltRad))
			{
				array[i].position = new Vector3(0f, 1000f, 0f);
				array[i].remainingLifetime = 0f;
			}
			else if (y < labObjectChem.labRongQi.HRStep[0, 0] + 0.0025f)
			{
				float r = Mathf.Sqrt(x * x + z * z);
				if (r > labObjectChem.labRongQi.HRStep[0, 1] - 0.0025f)
				{
					array[i].position = new Vector3(0f, 1000f, 0f);
					array[i].remainingLifetime = 0f;
				}
				else
				{
					Vector3 position = new Vector3(x, labObjectChem.labRongQi.HRStep[0, 0] + 0.0025f, z);
					array[i].position = ps.transform.InverseTransformPoint(labObjectChem.gmeObj.transform.TransformPoint(position));
				}
				array[i].velocity = new Vector3(array[i].velocity.x, 0f, array[i].velocity.z);
			}
			else
			{
				float r = Mathf.Sqrt(x * x + z * z);
				// Searches for the step band containing y; a particle above the last step matches
				// no band and is left as is.
				for (int j = 0; j < labObjectChem.labRongQi.HRCount - 1; j++)
				{
					if (y >= labObjectChem.labRongQi.HRStep[j, 0] && y < labObjectChem.labRongQi.HRStep[j + 1, 0])
					{
						// Interpolates the wall radius between steps j and j+1, then subtracts a
						// 0.0025 margin. For example, with steps (y 0, r 0.02) and (y 0.1, r 0.03)
						// and y = 0.05, the limit is 0.025 - 0.0025 = 0.0225.
						float radius = labObjectChem.labRongQi.HRStep[j, 1] + (1f - (labObjectChem.labRongQi.HRStep[j + 1, 0] - y) / (labObjectChem.labRongQi.HRStep[j + 1, 0] - labObjectChem.labRongQi.HRStep[j, 0])) * (labObjectChem.labRongQi.HRStep[j + 1, 1] - labObjectChem.labRongQi.HRStep[j, 1]) - 0.0025f;
						if (r > radius)
						{
							array[i].position = new Vector3(0f, 1000f, 0f);
							array[i].remainingLifetime = 0f;
						}
						break;
					}
				}
			}
		}
		// Writes the changed particles back, or they would keep their old state.
		ps.SetParticles(array, particles);
	}
}
