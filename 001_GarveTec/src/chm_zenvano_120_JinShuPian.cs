/*
 * Registers its GameObject as a free Lab3D lab object held within the desktop bounds, with one
 * link-by and one link-to property. Each frame it works out which container holds it, turns its
 * links on or off according to its limitEXType mode, and moves itself to the objects it is linked
 * to. OnTriggerStay can drop it onto and parent it under a matching collider. LateUpdate removes
 * bubble particles that fall outside the container's HRStep profile or above its cut plane.
 */
using UnityEngine;

public class chm_zenvano_120_JinShuPian : MonoBehaviour
{
	/// <summary>
	/// Built in Awake and shared with Lab3D through Lab3D.labObjs, so every other method depends on
	/// Awake having run first.
	/// </summary>
	protected LabObjectChem labObj;

	/// <summary>
	/// First ParticleSystem found on this object or its children; PSXiuZheng reads it every
	/// LateUpdate.
	/// </summary>
	protected ParticleSystem psQiPao;

	[HideInInspector]
	public bool hasMoCa;

	private void Awake()
	{
		psQiPao = base.gameObject.GetComponentInChildren<ParticleSystem>();
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = name;
		// The name suffix is Lab3D.ObjNameNO - 1, so a value of 5 gives a suffix of 4.
		labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123642) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = string.Empty;
		labObj.isFreeObject = true;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		// limitEXType starts at 0 and Update moves it to 1 once the object is on the named layer;
		// nothing in this class sets it back to 0.
		labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 2;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitMaxEulerAngles = new Vector3(0f, 0f, 360f);
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121470);
		linkByProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(21570);
		// Link-by window relative to this object: x from -0.025 to -0.005, y from 0 to 0.1, z
		// within ±0.01.
		linkByProperty.maxLinkCount = 2;
		linkByProperty.rangeMin.x = -0.025f;
		linkByProperty.rangeMax.x = -0.005f;
		linkByProperty.rangeMin.y = 0f;
		linkByProperty.rangeMax.y = 0.1f;
		linkByProperty.rangeMin.z = -0.01f;
		linkByProperty.rangeMax.z = 0.01f;
		labObj.linkByPropertys.Add(linkByProperty);
		Lab3D.LinkToProperty linkToProperty2 = new Lab3D.LinkToProperty();
		linkToProperty2.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121552);
		linkToProperty2.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121470);
		linkToProperty2.position = base.gameObject.transform.position;
		linkToProperty2.xRevType = 1;
		linkToProperty2.yRevType = 2;
		// rangeMin.y and rangeMax.y are both pinned at -0.056, while the separate
		// _rangeMin/_rangeMax pair spans -0.04 to 0.01.
		linkToProperty2.rangeMin.y = -0.056f;
		linkToProperty2.rangeMax.y = -0.056f;
		linkToProperty2._rangeMin.y = -0.04f;
		linkToProperty2._rangeMax.y = 0.01f;
		linkToProperty2.zRevType = 1;
		linkToProperty2.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToProperty2);
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121470));
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// Restores the transform captured in Awake; rotating from identity by eulerAngles0
		// reproduces the starting orientation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iHeatingType = 0;
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Runs one Update pass so the container and link state are set before the first frame.
		Update();
	}

	private void LateUpdate()
	{
		PSXiuZheng(psQiPao);
	}

	private void Update()
	{
		if (labObj.limitEXType == 0 && base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
		{
			labObj.limitEXType = 1;
		}
		// iTween.MoveTo adds an iTween component, so the layer change holds only while the tween
		// from OnTriggerStay is running. In mode 1 with no tween, local rotation is zeroed every
		// frame.
		if (base.gameObject.GetComponent<iTween>() != null)
		{
			base.gameObject.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
			if (base.transform.parent != null)
			{
				base.transform.parent.gameObject.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
			}
		}
		else if (labObj.limitEXType == 1)
		{
			base.transform.localEulerAngles = Vector3.zero;
		}
		// The parent name is kept so that a change of container can be detected and flagged
		// further down.
		string oldParentName = labObj.parentName;
		float depth = 0f;
		LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, base.gameObject.transform.position, out depth);
		if (rongQi != null)
		{
			labObj.parentName = rongQi.name;
			labObj.chemContainer.parentLabObj = rongQi;
			// Positive depth means not in liquid. A container whose name lacks the prefix counts
			// as liquid straight away; a container with the prefix counts only when this object is
			// its direct child.
			if (depth > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else if (!rongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94402)))
			{
				labObj.chemContainer.isInParentLiquid = true;
			}
			else if (base.gameObject.transform.parent != null && base.gameObject.transform.parent == rongQi.gmeObj.transform)
			{
				labObj.chemContainer.isInParentLiquid = true;
			}
			else
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
		}
		else
		{
			// With no container found, isInParentLiquid keeps its last value.
			labObj.parentName = string.Empty;
			labObj.chemContainer.parentLabObj = null;
		}
		if (oldParentName != labObj.parentName)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		// Mode 0 disables every link-by and every link-to except those whose type matches the
		// excepted string; mode 1 enables all of them.
		if (labObj.limitEXType == 0)
		{
			foreach (Lab3D.LinkByProperty current in labObj.linkByPropertys)
			{
				current.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty current2 in labObj.linkToPropertys)
			{
				if (current2.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
				{
					current2.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty current in labObj.linkByPropertys)
			{
				current.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty current2 in labObj.linkToPropertys)
			{
				current2.isEnable = true;
			}
		}
		// Link positions are refreshed, links are resolved, the object moves to its targets and is
		// clamped, and then positions are refreshed again so the stored link positions match the
		// final transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
		// Writes only index 0, the single entry that Awake adds.
		labObj.linkByPropertys[0].position = base.gameObject.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Skips snapping while the object is on the named layer and Lab3D.mouseState is 1.
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo current in labObj.linkedTos)
		{
			// A link of any other type makes the body kinematic and places the object at the
			// linked position plus its offset. The excepted type copies only the partner's z, and
			// only when the object is on the layer or has just one link. With several links, the
			// last one processed sets the position.
			if (current.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = current.linkByProperty.position + current.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
			{
				GameObject linkedObj = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
			}
		}
	}

	private void OnTriggerStay(Collider other)
	{
		// Each guard must pass. After the object is parented, the no-parent check fails, so the
		// drop happens once per placement.
		if (!other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94402)))
		{
			return;
		}
		if (!(base.transform.parent == null))
		{
			return;
		}
		if (labObj.limitEXType != 1)
		{
			return;
		}
		if (base.gameObject.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
		{
			return;
		}
		if (Lab3D.mouseState != 0)
		{
			return;
		}
		// Jumps 0.15 above the collider, then tweens down to 0.0025 above it over 0.5 seconds.
		base.gameObject.transform.position = other.transform.position + new Vector3(0f, 0.15f, 0f);
		iTween.MoveTo(base.gameObject, other.transform.position + new Vector3(0f, 0.0025f, 0f), 0.5f);
		base.gameObject.transform.parent = other.transform;
	}

	private void PSXiuZheng(ParticleSystem ps)
	{
		// A particle is removed by moving it to (0, 1000, 0) and setting its remaining lifetime to
		// zero.
		if (!ps.isPlaying)
		{
			return;
		}
		float depth;
		LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, base.transform.position, out depth);
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		int count = ps.GetParticles(particles);
		// With no container, every live particle is removed.
		if (rongQi == null)
		{
			for (int k = 0; k < count; k++)
			{
				particles[k].position = new Vector3(0f, 1000f, 0f);
				particles[k].remainingLifetime = 0f;
			}
			ps.SetParticles(particles, count);
			return;
		}
		// The emitter's position in the container's local space serves as the centre for the
		// outward drift.
		Vector3 center = rongQi.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		float tiltRad = rongQi.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
		for (int i = 0; i < count; i++)
		{
			Vector3 localPos = rongQi.gmeObj.transform.InverseTransformPoint(ps.transform.TransformPoint(particles[i].position));
			float y = localPos.y;
			float x = localPos.x;
			float z = localPos.z;
			float margin = 0.0025f;
			// Pushes each particle outward from the centre by 0.01 units per second at the same
			// angle; at 60 fps that is about 0.00017 units per frame.
			float dx = x - center.x;
			float dz = z - center.z;
			float radius = Mathf.Sqrt(dx * dx + dz * dz);
			float angle = Math3D.XYToRad(dx, dz);
			radius += 0.01f * Time.deltaTime;
			x = center.x + radius * Mathf.Cos(angle);
			z = center.z + radius * Mathf.Sin(angle);
			// Projects (x, y) onto the tilted up-direction and compares it with the cut plane's
			// projection less half the margin (0.00125); particles above this line are removed.
			if (x * Mathf.Sin(tiltRad) + y * Mathf.Cos(tiltRad) > -margin / 2f + rongQi.labRongQi.cutPlanePosition.y * Mathf.Cos(tiltRad) + rongQi.labRongQi.cutPlanePosition.x * Mathf.Sin(tiltRad))
			{
				particles[i].position = new Vector3(0f, 1000f, 0f);
				particles[i].remainingLifetime = 0f;
			}
			else if (y < rongQi.labRongQi.HRStep[0, 0] + margin)
			{
				float distance = Mathf.Sqrt(x * x + z * z);
				float limit = rongQi.labRongQi.HRStep[0, 1] - margin;
				if (distance > limit)
				{
					particles[i].position = new Vector3(0f, 1000f, 0f);
					particles[i].remainingLifetime = 0f;
				}
				else
				{
					Vector3 bottomPos = new Vector3(x, rongQi.labRongQi.HRStep[0, 0] + margin, z);
					particles[i].position = ps.transform.InverseTransformPoint(rongQi.gmeObj.transform.TransformPoint(bottomPos));
				}
				Vector3 velocity = particles[i].velocity;
				particles[i].velocity = new Vector3(velocity.x, 0f, velocity.z);
			}
			else
			{
				float distance = Mathf.Sqrt(x * x + z * z);
				// Finds the band where y lies and interpolates the radius limit linearly. Example:
				// rows (0, 0.02) and (0.1, 0.03) with y = 0.05 give 0.02 + 0.5·0.01 - 0.0025 =
				// 0.0225. Particles above the last row are kept.
				for (int step = 0; step < rongQi.labRongQi.HRCount - 1; step++)
				{
					if (y >= rongQi.labRongQi.HRStep[step, 0] && y < rongQi.labRongQi.HRStep[step + 1, 0])
					{
						float limit = rongQi.labRongQi.HRStep[step, 1] + (1f - (rongQi.labRongQi.HRStep[step + 1, 0] - y) / (rongQi.labRongQi.HRStep[step + 1, 0] - rongQi.labRongQi.HRStep[step, 0])) * (rongQi.labRongQi.HRStep[step + 1, 1] - rongQi.labRongQi.HRStep[step, 1]) - margin;
						if (distance > limit)
						{
							particles[i].position = new Vector3(0f, 1000f, 0f);
							particles[i].remainingLifetime = 0f;
						}
						break;
					}
				}
			}
		}
		// Writes back only the count that GetParticles returned.
		ps.SetParticles(particles, count);
	}
}
