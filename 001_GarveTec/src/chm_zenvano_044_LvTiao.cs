/*
 * Registers its GameObject as a free lab object with desktop position limits, one link-by and one
 * link-to property, then fills its chemical container with a single substance of startMol moles.
 * Each Update scales the object by the moles left, enables or disables its links according to
 * limitEXType, and snaps it to what it is linked to. LateUpdate finds the vessel around it and
 * passes fanYingSpeed and a tenth of qi_pao_molA to that parent. OnTriggerStay reparents it onto a
 * matching collider, slides it into place and rotates that collider to zero, while Update copies
 * the collider's angle into its intDates[0]. PSXiuZheng culls child particles that fall outside
 * the vessel's shape.
 */
using System.Runtime.CompilerServices;
using DG.Tweening;
using UnityEngine;

public class chm_zenvano_044_LvTiao : MonoBehaviour
{
	protected LabObjectChem labObj;

	/// <summary>
	/// First ParticleSystem among the children, found in Awake and processed each LateUpdate by
	/// PSXiuZheng.
	/// </summary>
	protected ParticleSystem psQiPao;

	[HideInInspector]
	public bool hasMoCa;

	/// <summary>
	/// Starting moles of the substance and the divisor for the scale in Update, so it must be
	/// nonzero.
	/// </summary>
	public float startMol;

	public float fanYingSpeed;

	/// <summary>
	/// Child found by name in Awake; its local rotation is set to (25, 0, 90) when the object
	/// attaches in OnTriggerStay.
	/// </summary>
	private GameObject shape;

	/// <summary>
	/// isMove and timer drive the half-second slide started in OnTriggerStay.
	/// </summary>
	private bool isMove;

	private float timer;

	/// <summary>
	/// Object attached to in OnTriggerStay; once set, Update mirrors its tilt into its lab object
	/// every frame while it tweens.
	/// </summary>
	private GameObject gmeShiGuan;

	private LabObjectChem labShiGuan;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		psQiPao = base.gameObject.GetComponentInChildren<ParticleSystem>();
		shape = Lab3D.GetChildGameObjectByName(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121494));
		// The counter is post-incremented, so the showName below subtracts 1 to reuse the same
		// number: with ObjNameNO at 5, both names end in 5 and the counter becomes 6.
		base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121522) + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(104684) + (Lab3D.ObjNameNO - 1);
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
		// limitEXType also serves as a state flag: Update moves it from 0 to 1, and 0 keeps most
		// links disabled.
		labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 2;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitMaxEulerAngles = new Vector3(0f, 0f, 360f);

		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121470);
		linkByProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(21570);
		// Accepts up to 2 links within x -0.03..0, y 0..0.1 and z -0.01..0.01.
		linkByProperty.maxLinkCount = 2;
		linkByProperty.rangeMin.x = -0.03f;
		linkByProperty.rangeMax.x = 0f;
		linkByProperty.rangeMin.y = 0f;
		linkByProperty.rangeMax.y = 0.1f;
		linkByProperty.rangeMin.z = -0.01f;
		linkByProperty.rangeMax.z = 0.01f;
		labObj.linkByPropertys.Add(linkByProperty);

		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121552);
		// linkNameSW uses the same key as the link-by's linkType above, so this object's link-to
		// names its own link-by type.
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121470);
		linkToProperty.position = base.gameObject.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 2;
		linkToProperty.rangeMin.y = -0.085f;
		linkToProperty.rangeMax.y = 0f;
		linkToProperty._rangeMin.y = -0.04f;
		linkToProperty._rangeMax.y = 0.01f;
		linkToProperty.zRevType = 1;
		linkToProperty.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToProperty);

		// Only objects at the scene root get the box from AddTCBoxA, keyed with that same link
		// type string.
		if (base.transform.parent == null)
		{
			Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121470));
		}
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Container limits are set before initGasDX and before the substance is added.
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.fMaxSolidV = 1.4E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		// Clearing first leaves exactly one substance, at startMol moles, with its iType set to 1.
		labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
		labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(45176), startMol);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(45176))] = 1;
		// Start runs the same fixes and an Update by hand, so scale and link positions are set
		// before the first regular Update.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// Particles are corrected first, from the current position, before the parent link is
		// recomputed.
		PSXiuZheng(psQiPao);
		string oldParentName = labObj.parentName;
		float pointDeepestHuanYeByHR = 0f;
		// A positive out depth marks the object as out of the parent's liquid. Otherwise it counts
		// as in the liquid only when its transform is a direct child of that vessel.
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, base.gameObject.transform.position, out pointDeepestHuanYeByHR);
		if (labObjectChem != null)
		{
			labObj.parentName = labObjectChem.name;
			labObj.chemContainer.parentLabObj = labObjectChem;
			// Overwritten every frame, not added: a qi_pao_molA of 0.5 here sets the parent's to
			// 0.05.
			labObjectChem.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA * 0.1f;
			labObj.chemContainer.fanYingSpeed = fanYingSpeed;
			if (pointDeepestHuanYeByHR > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else if (base.gameObject.transform.parent != null && base.gameObject.transform.parent == labObjectChem.gmeObj.transform)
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
			labObj.parentName = string.Empty;
			labObj.chemContainer.parentLabObj = null;
		}
		// Any parent change, including to or from none, raises isAutoFanYingNeedUpdate.
		if (oldParentName != labObj.parentName)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Slides local y from 0.12 to 0.0025 over 0.5 s; at timer 0.25, y is 0.06125. Lerp clamps
		// t, so the frame that passes 0.5 lands exactly at 0.0025.
		if (isMove)
		{
			timer += Time.deltaTime;
			if (timer > 0.5f)
			{
				isMove = false;
			}
			base.transform.localPosition = Vector3.Lerp(new Vector3(0f, 0.12f, 0f), new Vector3(0f, 0.0025f, 0f), timer / 0.5f);
		}
		if (gmeShiGuan != null)
		{
			labShiGuan = Lab3D.FindLabObjectByGameObject(gmeShiGuan) as LabObjectChem;
			// Angles are copied only while a DOTween tween runs on that transform. Z from 0 to 95
			// is kept and larger values wrap negative, so 350 becomes -10.
			if (DOTween.IsTweening(gmeShiGuan.transform))
			{
				Vector3 eulerAngles = gmeShiGuan.transform.eulerAngles;
				if (eulerAngles.z >= 0f && eulerAngles.z <= 95f)
				{
					labShiGuan.intDates[0] = (int)Mathf.Round(eulerAngles.z);
				}
				if (eulerAngles.z > 95f && eulerAngles.z <= 360f)
				{
					labShiGuan.intDates[0] = (int)Mathf.Round(eulerAngles.z - 360f);
				}
				labShiGuan.labRongQi.forceDeg = labShiGuan.intDates[0];
				labShiGuan.labRongQi.isForceDeg = true;
				labShiGuan.labRongQi.isReDrawAll = true;
			}
		}
		// This switch from 0 to 1 happens the first time the object is on the named layer; nothing
		// here sets it back to 0.
		if (labObj.limitEXType == 0 && base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
		{
			labObj.limitEXType = 1;
		}
		// While an iTween component is present, the object and its parent move to another layer.
		// Otherwise, once limitEXType is 1, local rotation is held at zero.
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
		// Scale follows the moles left: with startMol 0.02 and 0.005 remaining, the scale is 0.25
		// on every axis.
		base.gameObject.transform.localScale = Vector3.one * labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(45176))] / startMol;
		// With limitEXType 0, every link-by and every link-to is disabled except link-tos of one
		// type.
		if (labObj.limitEXType == 0)
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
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
		// Link positions are refreshed, Lab3D resolves links, the object snaps and is clamped,
		// then positions are refreshed again to match the final transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	/// <summary>
	/// Only entry 0 is moved; Awake adds exactly one link-by.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
		labObj.linkByPropertys[0].position = base.gameObject.transform.position;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Does nothing while the object is on the named layer and mouseState is 1. For links of other
	/// types it makes any Rigidbody kinematic and places the object at the partner's position plus
	/// relativePosition. For the one special type it copies only the partner's z, and only on that
	/// layer or when it is the sole link.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
			{
				var linkedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
				if (linkedObject != null)
				{
					GameObject gmeObj = linkedObject.gmeObj;
					Transform stripTransform = labObj.gmeObj.transform;
					Vector3 position = labObj.gmeObj.transform.position;
					stripTransform.position = new Vector3(position.x, position.y, gmeObj.transform.position.z);
				}
			}
		}
	}

	/// <summary>
	/// Attaches only when the collider's name matches the prefix, the object is unparented,
	/// limitEXType is 1, it is on the named layer and mouseState is 0. Reparenting makes the parent
	/// check stop it from running again on later frames.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerStay(Collider other)
	{
		if (!other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)))
		{
			return;
		}
		if (base.transform.parent != null)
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
		if (ShowLine.UseObj == base.gameObject)
		{
			ShowLine.UseObj = null;
		}
		Lab3D.RemoveLinkTos(labObj, true);
		labObj.linkToPropertys.RemoveAt(1);
		base.gameObject.transform.localEulerAngles = other.transform.localEulerAngles;
		// World position set here is replaced by the slide in Update, which starts at local y
		// 0.12.
		base.gameObject.transform.position = Lab3D.GetChildGameObjectByName(other.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182)).transform.position;
		base.gameObject.transform.parent = other.transform;
		isMove = true;
		// Rotates the other object to zero Euler angles over 0.5 s; Update reads its angle while
		// this tween runs.
		other.transform.DORotate(Vector3.zero, 0.5f, RotateMode.Fast);
		shape.transform.localEulerAngles = new Vector3(25f, 0f, 90f);
		gmeShiGuan = other.gameObject;
	}

	/// <summary>
	/// Does nothing unless the system is playing. Works in the containing vessel's local space,
	/// tests each particle against the tilted cut plane and the radius profile in HRStep, and
	/// writes back every particle it read.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void PSXiuZheng(ParticleSystem ps)
	{
		if (!ps.isPlaying)
		{
			return;
		}
		float pointDeepestHuanYeByHRStep;
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, base.transform.position, out pointDeepestHuanYeByHRStep);
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		int count = ps.GetParticles(particles);
		// With no vessel, every particle is moved far away with zero lifetime.
		if (labObjectChem == null)
		{
			for (int n = 0; n < count; n++)
			{
				particles[n].position = new Vector3(0f, 1000f, 0f);
				particles[n].remainingLifetime = 0f;
			}
			ps.SetParticles(particles, count);
			return;
		}
		// Emitter position in the vessel's local space; horizontal drift is measured from it.
		Vector3 origin = labObjectChem.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		float tiltRad = labObjectChem.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
		for (int i = 0; i < count; i++)
		{
			Vector3 local = labObjectChem.gmeObj.transform.InverseTransformPoint(ps.transform.TransformPoint(particles[i].position));
			float y = local.y;
			float x = local.x;
			float z = local.z;
			// Inset kept from the vessel walls, floor and surface.
			float margin = 0.0025f;
			float dx = x - origin.x;
			float dz = z - origin.z;
			float distance = Mathf.Sqrt(dx * dx + dz * dz);
			float direction = Math3D.XYToRad(dx, dz);
			// Pushes the point outward by 0.01 units per second in XZ. The new x and z feed the
			// tests below and are written back only in the floor case.
			distance += 0.01f * Time.deltaTime;
			x = origin.x + distance * Mathf.Cos(direction);
			z = origin.z + distance * Mathf.Sin(direction);
			// The point is projected onto the tilted liquid surface normal (tiltRad is
			// oldQingDaoDeg in radians). Bubbles above the cut plane, less half the margin, have
			// left the liquid and are removed.
			if (x * Mathf.Sin(tiltRad) + y * Mathf.Cos(tiltRad) > (0f - margin) / 2f + labObjectChem.labRongQi.cutPlanePosition.y * Mathf.Cos(tiltRad) + labObjectChem.labRongQi.cutPlanePosition.x * Mathf.Sin(tiltRad))
			{
				particles[i].position = new Vector3(0f, 1000f, 0f);
				particles[i].remainingLifetime = 0f;
				continue;
			}
			// Near the floor, a particle beyond the floor radius less the margin is culled,
			// otherwise it is held at floor height plus the margin; vertical velocity is zeroed in
			// both cases.
			if (y < labObjectChem.labRongQi.HRStep[0, 0] + margin)
			{
				float bottomRadius = Mathf.Sqrt(x * x + z * z);
				float bottomLimit = labObjectChem.labRongQi.HRStep[0, 1] - margin;
				if (bottomRadius > bottomLimit)
				{
					particles[i].position = new Vector3(0f, 1000f, 0f);
					particles[i].remainingLifetime = 0f;
				}
				else
				{
					local = new Vector3(x, labObjectChem.labRongQi.HRStep[0, 0] + margin, z);
					particles[i].position = ps.transform.InverseTransformPoint(labObjectChem.gmeObj.transform.TransformPoint(local));
				}
				Vector3 velocity = particles[i].velocity;
				particles[i].velocity = new Vector3(velocity.x, 0f, velocity.z);
				continue;
			}
			// HRStep rows are height and radius pairs. The limit is interpolated inside the
			// segment holding y: rows (0, 0.01) and (0.02, 0.012) with y at 0.01 give 0.011 less
			// the margin, 0.0085. Particles above the last row are not checked.
			float radius = Mathf.Sqrt(x * x + z * z);
			for (int step = 0; step < labObjectChem.labRongQi.HRCount - 1; step++)
			{
				if (y >= labObjectChem.labRongQi.HRStep[step, 0] && y < labObjectChem.labRongQi.HRStep[step + 1, 0])
				{
					float limit = labObjectChem.labRongQi.HRStep[step, 1] + (1f - (labObjectChem.labRongQi.HRStep[step + 1, 0] - y) / (labObjectChem.labRongQi.HRStep[step + 1, 0] - labObjectChem.labRongQi.HRStep[step, 0])) * (labObjectChem.labRongQi.HRStep[step + 1, 1] - labObjectChem.labRongQi.HRStep[step, 1]) - margin;
					if (radius > limit)
					{
						particles[i].position = new Vector3(0f, 1000f, 0f);
						particles[i].remainingLifetime = 0f;
					}
					break;
				}
			}
		}
		ps.SetParticles(particles, count);
	}
}
