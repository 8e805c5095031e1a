/*
 * Registers a movable lab object in the shared Lab3D registry, gives it a sealed chemical
 * container holding one substance, and keeps it tied to the vessel it sits in. Awake builds the
 * LabObjectChem record with one link point. Start fills the container and settles the position.
 * Each Update finds the enclosing vessel, copies that vessel's temperature when the object is
 * submerged, and runs the link and position-fix sequence. LateUpdate then clamps the local
 * position and stretches the collider.
 */
using DG.Tweening;
using UnityEngine;

public class chm_zenvano_036_TongSi : MonoBehaviour
{
	private GameObject gmeBody;

	private LabObjectChem labObj;

	private GameObject gmeCollider;

	private void Awake()
	{
		gmeCollider = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "chDaoGuan032_560");
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "zenvano_036_TongSi");
		// The counter is read and then incremented, so showName uses ObjNameNO - 1 to get the same
		// number: with a counter of 5, the name ends in 5, the counter becomes 6, and showName
		// also ends in 5.
		base.gameObject.name = "zenvano_036_TongSi" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.isCastShadows = true;
		labObj.showName = "zenvano_036_TongSi" + (Lab3D.ObjNameNO - 1);
		Lab3D.labObjs.Add(labObj);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkNameSW = "zenvano_036_TongSi";
		linkToProperty.position = base.gameObject.transform.position;
		linkToProperty.linkType = "zenvano";
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin = new Vector3(0f, 0.002f, 0f);
		linkToProperty.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToProperty);
		labObj.isFreeObject = true;
		labObj.isKinematic = false;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.prefabName = string.Empty;
		labObj.parentName = string.Empty;
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 0;
		labObj.limitEYType = 0;
		labObj.limitEZType = 0;
		labObj.type = "zenvano_036_TongSi";
	}

	private void Start()
	{
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.fMaxSolidV = 1.4E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
		labObj.chemContainer.AddYP("si", 1f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("si")] = 1;
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Update is called once here so that the parent and link state are already set before the
		// first frame.
		Update();
	}

	private void LateUpdate()
	{
		// Local y is kept within [-0.155, -0.03], x is pinned to -0.0023 and z to 0.
		if (base.transform.localPosition.y > -0.03f)
		{
			base.transform.localPosition = new Vector3(-0.0023f, -0.03f, 0f);
		}
		else if (base.transform.localPosition.y < -0.155f)
		{
			base.transform.localPosition = new Vector3(-0.0023f, -0.155f, 0f);
		}
		else
		{
			base.transform.localPosition = new Vector3(-0.0023f, base.transform.localPosition.y, 0f);
			float distAboveMin = base.transform.localPosition.y - -0.155f;
			// The collider's y scale rises linearly from 0.3 at the lowest point to 1.0 at the
			// highest. For y = -0.09, distAboveMin is 0.065, and 0.3 + 0.52 * 0.7 gives 0.664. The
			// scale is only recomputed when y is inside the range.
			gmeCollider.transform.localScale = new Vector3(1f, 0.3f + distAboveMin / 0.125f * 0.7f, 1f);
		}
	}

	private void Update()
	{
		// The previous parent name is saved so the check below can tell whether the parent
		// changed.
		string parentName = labObj.parentName;
		float waterDistance = 0f;
		LabObjectChem labObjectChem2 = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, base.gameObject.transform.position, out waterDistance);
		if (labObjectChem2 != null)
		{
			// If a vessel is found but the transform has no parent, parentName keeps its previous
			// value.
			if (base.gameObject.transform.parent != null)
			{
				if (DOTween.IsTweening(base.transform, false))
				{
					base.gameObject.layer = LayerMask.NameToLayer("PickObj");
					labObjectChem2.gmeObj.layer = LayerMask.NameToLayer("PickObj");
				}
				labObj.parentName = labObjectChem2.name;
				labObj.chemContainer.parentLabObj = labObjectChem2;
				// The bubble amount is passed to the vessel scaled by 0.001.
				labObjectChem2.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA * 0.001f;
				// A positive waterDistance means the position lies above the liquid, so the vessel's
				// temperature is not copied.
				if (waterDistance > 0f)
				{
					labObj.chemContainer.isInParentLiquid = false;
				}
				else
				{
					labObj.chemContainer.isInParentLiquid = true;
					labObj.chemContainer.wendu = labObjectChem2.chemContainer.wendu;
				}
			}
		}
		else
		{
			labObj.parentName = string.Empty;
			labObj.chemContainer.parentLabObj = null;
		}
		// isInParentLiquid may still hold the previous frame's value when no vessel was found.
		if (parentName != labObj.parentName && labObj.chemContainer.isInParentLiquid)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		// Link properties are refreshed both before and after the position fix, so the stored link
		// point matches the final position.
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
	}

	public void UpdateLinkToPropertys()
	{
		// Index 0 is the only link point, added in Awake.
		labObj.linkToPropertys[0].position = labObj.gmeObj.transform.position;
	}

	public void UpdateTransFormForLink()
	{
		// Links are ignored while the object is held and mouseState is 1.
		if (base.gameObject.layer == LayerMask.NameToLayer("HoldObj") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Each non-free link snaps the object to the linker's point plus its offset. If there
			// are several such links, the last one wins.
			if (linkedTo.linkType != "freeLink")
			{
				base.transform.localEulerAngles = Vector3.zero;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("HoldObj") || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
				}
			}
		}
	}
}
