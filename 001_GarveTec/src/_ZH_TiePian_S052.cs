using System;
using UnityEngine;

/// <summary>
/// Registers this object with the lab scene in Awake and gives its container one reagent in Start.
/// Each frame, Update finds which container holds it, scales it by how much of that reagent is
/// left, rebuilds its mass and re-applies link positions.
/// </summary>
public class _ZH_TiePian_S052 : MonoBehaviour
{
	private Mesh mesh;

	public GameObject gmeMeiTiao;

	public GameObject gmeIn;

	public GameObject gmeCollider;

	/// <summary>
	/// Record that Awake creates and adds to Lab3D.labObjs. Start and Update read it without a null
	/// check, so they depend on Awake having run first.
	/// </summary>
	private LabObjectChem labObj;

	private void Awake()
	{
		// The post-increment names the object with the counter's value before it goes up, so the
		// ObjNameNO - 1 below gives the same number. For example, a counter of 7 gives "TC_7", the
		// counter becomes 8, and showName ends in 7.
		base.gameObject.name = "TC_" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "TiePian" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = "_ZH_TiePian_S052";
		labObj.isFreeObject = true;
		// The spawn transform is saved here so that Start can put the object back to it.
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		// The Rigidbody settings are copied into the record. Without a Rigidbody, defaults are
		// stored with a mass of 1.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rigidbody.useGravity;
			labObj.isKinematic = rigidbody.isKinematic;
			labObj.mass = rigidbody.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1f;
		}
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The lowest allowed position sits 0.005 above the desktop minimum on y. The x and z
		// limits match the desktop bounds exactly.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = base.transform.localEulerAngles;
		// Two link properties with the "TC_" prefix are added, one of type localPosition and one
		// of type scale. UpdateLinkToPropertys overwrites their positions every frame.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "localPosition";
		linkToProperty.linkNameSW = "TC_";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0.03f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0.0011f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.LinkToProperty linkToProperty2 = new Lab3D.LinkToProperty();
		linkToProperty2.linkType = "scale";
		linkToProperty2.linkNameSW = "TC_";
		linkToProperty2.position = new Vector3(0f, 0f, 0f);
		linkToProperty2.xRevType = 1;
		linkToProperty2.rangeMin.x = 0f;
		linkToProperty2.yRevType = 1;
		linkToProperty2.rangeMin.y = 0.003f;
		linkToProperty2.zRevType = 1;
		linkToProperty2.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty2);
		Lab3D.AddTCBoxA(labObj, "TC_");
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		// iCount must match the length of both arrays. Menu entries are indexed 0 to 2.
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.isShowing = false;
		labObj.labMenu.strMenu[0] = "鍙傛暟";
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = "杞Щ";
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = "鑱氱劍";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.settingDialogName = string.Empty;
		labObj.chemContainer.isShowWDAndQY = false;
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// The rotation is reset to identity before Rotate, so the saved Euler angles are applied
		// from a clean start rather than added to the current rotation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iHeatingType = 0;
		// Clearing first leaves the reagent below as the container's only entry. The mass set next
		// does not last, because Update rebuilds it every frame.
		labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
		labObj.chemContainer.AddYP("LuSuName", 0.05f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("LuSuName")] = 1;
	}

	private void Update()
	{
		LabObjectChem labObjectChem = null;
		// The old parent name is kept so the reaction flag further down is set only when the
		// holding container changes, which includes entering or leaving one.
		string oldParentName = labObj.parentName;
		float waterDistance = 0f;
		// waterDistance is the container's out value: a positive value marks the sheet as outside
		// the liquid, zero or below as inside it.
		labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, base.gameObject.transform.position, out waterDistance);
		if (labObjectChem == null)
		{
			labObj.parentName = string.Empty;
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
		}
		else
		{
			labObj.parentName = labObjectChem.name;
			labObj.chemContainer.parentLabObj = labObjectChem;
			// The container is linked back to this object, so each side references the other.
			labObjectChem.chemContainer.sonLabObj = labObj;
			if (waterDistance > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				labObj.chemContainer.isInParentLiquid = true;
			}
		}
		if (!string.Equals(oldParentName, labObj.parentName))
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		// The y scale is the remaining reagent divided by the 0.05 added in Start. At 0.05 it is
		// 1, and at 0.025 it is 0.5. The collider is scaled the same way so it keeps matching.
		float reagentMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("LuSuName")];
		base.gameObject.transform.localScale = new Vector3(1f, reagentMol / 0.05f, 1f);
		gmeCollider.transform.localScale = new Vector3(1f, reagentMol / 0.05f, 1f);
		// Mass is rebuilt from zero each frame. It is the Rigidbody mass, plus yp_zhiliang × 0.001
		// for each entry whose wutai matches, plus the masses of linked objects.
		labObj.mass = 0f;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
		{
			if (labObj.chemContainer.yp[i].wutai == "骞查潤娑?")
			{
				labObj.chemContainer.iType[i] = 1;
				labObj.mass += labObj.chemContainer.yp_zhiliang[i] * 0.001f;
			}
		}
		LabObject labObject = null;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// A linked object's mass is skipped only while mouseState is 1 and that object is on
			// the RongQiUI layer.
			if (Lab3D.mouseState != 1 || labObject.gmeObj.layer != LayerMask.NameToLayer("RongQiUI"))
			{
				labObj.mass += labObject.mass;
			}
		}
		// While this object is on RongQiUI with mouseState 1, physics is switched off and motion
		// stops. Otherwise the saved flags come back and only vertical velocity is kept, so (2,
		// -3, 1) becomes (0, -3, 0).
		if (base.gameObject.layer == LayerMask.NameToLayer("RongQiUI") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// The link updates run both before and after FixPosition and FixVelocity. The second pass
		// makes link data and positions reflect the corrected position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		UpdateTransFormForLink();
	}

	private void LateUpdate()
	{
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Each link property takes this object's current world position, so objects linked to
			// it can follow.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// This is the same drag condition Update checks. While it holds, links do not move the
		// object.
		if (Lab3D.mouseState == 1 && base.gameObject.layer == LayerMask.NameToLayer("RongQiUI"))
		{
			return;
		}
		GameObject linkedObj = null;
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// A "position" link only aligns z with the linked object. It does so only on the
			// RongQiUI layer or when it is the sole link.
			if (linkedTo.linkType == "position")
			{
				if (labObj.gmeObj.layer == LayerMask.NameToLayer("RongQiUI") || labObj.linkedTos.Count == 1)
				{
					linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
				}
				continue;
			}
			// Any other link type makes the body kinematic and places it at the linked property's
			// position plus the relative offset. A "localPosition" link also fixes the local
			// angles at (90, 0, 90).
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
			labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			if (linkedTo.linkType == "localPosition")
			{
				labObj.gmeObj.transform.localEulerAngles = new Vector3(90f, 0f, 90f);
			}
		}
	}
}
