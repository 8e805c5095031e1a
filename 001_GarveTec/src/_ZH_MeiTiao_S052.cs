/*
 * Registers a chemistry lab object in the shared Lab3D registry. Each frame it keeps its physics
 * flags in sync, clamps it to the desktop and moves linked objects with it. It also finds which
 * container holds it and rebuilds its mass. Awake builds the LabObjectChem record and adds it to
 * Lab3D.labObjs, and Start applies the stored transform and seeds the container with 乙醇. Update
 * clamps position and velocity before any link pass, so links use this frame's corrected position.
 * All state lives in labObj, which Lab3D, parent containers and linked objects also reach.
 */
using static Lab3D;
using UnityEngine;

public class _ZH_MeiTiao_S052 : MonoBehaviour
{
	private Mesh mesh;

	public GameObject gmeMeiTiao;

	public GameObject gmeIn;

	public GameObject gmeCollider;

	private LabObjectChem labObj;

	private void Awake()
	{
		// The scene name is saved in labObj.name before the GameObject is renamed to the prefab
		// name. showName takes a running number from Lab3D.ObjNameNO, so each copy gets a distinct
		// display name.
		labObj = new LabObjectChem
		{
			gmeObj = base.gameObject
		};
		labObj.name = base.gameObject.name;
		base.gameObject.name = labObj.prefabName = "Chem_MeiTiao_S052";
		labObj.showName = "Chem_MeiTiao_S052" + Lab3D.ObjNameNO++;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.strMenu = new string[3] { "删除", "设置", "复制" };
		labObj.labMenu.iMenuState = new int[3] { 2, 2, 2 };
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 3;
		labObj.isMenuEnable = false;
		labObj.labMenu.isShowing = false;
		// The label at index 1 is replaced right after creation, so the second menu entry shows
		// 信息.
		labObj.labMenu.strMenu[1] = "信息";
		labObj.isRigidbody = true;
		// The Rigidbody's flags are copied so Start and Update can reapply them. Without a
		// Rigidbody, isRigidbody turns false, and Start sets isMiFeng on the container instead.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
			labObj.isUseGravity = rigidbody.useGravity;
			labObj.isKinematic = rigidbody.isKinematic;
		}
		else
		{
			labObj.isRigidbody = false;
		}
		labObj.limitPXType = 2;
		labObj.limitEXType = 1;
		labObj.limitPYType = 2;
		labObj.limitEYType = 1;
		labObj.limitPZType = 2;
		labObj.limitEZType = 1;
		// The allowed positions span the Lab3D desktop bounds, with the lower Y bound raised 0.005
		// above desktopMin.y.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitMinEulerAngles = base.transform.localEulerAngles;
		labObj.parentName = string.Empty;
		labObj.isFreeObject = true;
		// Adds two "in" link points, matched against SW_Rongqi001 and SSW_MeiTiao001, each with
		// its own rangeMin. UpdateLinkToPropertys moves both to this object's world position every
		// frame.
		LinkToProperty linkToProperty = new LinkToProperty();
		linkToProperty.linkType = "in";
		linkToProperty.linkNameSW = "SW_Rongqi001";
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.rangeMin.y = 0.0011f;
		linkToProperty.rangeMin.z = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		labObj.linkToPropertys.Add(linkToProperty);
		linkToProperty = new LinkToProperty();
		linkToProperty.linkType = "in";
		linkToProperty.linkNameSW = "SSW_MeiTiao001";
		linkToProperty.rangeMin.x = 0.03f;
		linkToProperty.rangeMin.y = 0.003f;
		linkToProperty.rangeMin.z = 0f;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		labObj.linkToPropertys.Add(linkToProperty);
		labObj.chemContainer.isShowWDAndQY = false;
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
		}
		else
		{
			labObj.chemContainer.isMiFeng = true;
		}
		labObj.chemContainer.fMaxV = 1f;
		labObj.mass = 0.01f;
		// Seeds 0.05 of 乙醇 and sets its iType entry. Update uses the same 0.05 as the divisor when
		// it scales the collider by the liquid volume.
		labObj.chemContainer.AddYP("乙醇", 0.05f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("乙醇")] = 1;
		labObj.chemContainer.iHeatingType = 0;
		// Rotation is reset to identity before Rotate, so eulerAngles0 is applied as an absolute
		// orientation rather than added to the current one.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
	}

	private void Update()
	{
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
		}
		if (Lab3D.mouseState != 1)
		{
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default"))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
			}
			else
			{
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			}
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateTransFormForLink();
		UpdateLinkToPropertys();
		UpdateLinkByPropertys();
		Lab3D.UpdateLinkTos(labObj);
		// Horizontal velocity is zeroed every frame and only vertical motion is kept.
		if (labObj.gmeObj.GetComponent<Rigidbody>())
		{
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		string parentName = labObj.parentName;
		float yVolume = labObj.chemContainer.all_yeti_tiji;
		// Parent links are cleared before the lookup, so a frame that finds no container leaves
		// them null.
		labObj.chemContainer.parentLabObj = null;
		labObj.chemContainer.isInParentLiquid = false;
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, base.gameObject.transform.position, out var positiony);
		if (labObjectChem != null)
		{
			// With liquid present, gmeCollider's Y scale becomes the volume divided by 0.05, with
			// X and Z taken from this object's scale. gmeIn's Y scale becomes positiony divided by
			// 0.05. For example, a volume of 0.025 gives a Y scale of 0.5. isInParentLiquid
			// becomes true only in this case.
			if (yVolume > 0f)
			{
				Vector3 localScale = base.gameObject.transform.localScale;
				float x2 = localScale.x;
				float colliderScaleY = yVolume / 0.05f;
				Vector3 localScale2 = base.gameObject.transform.localScale;
				gmeCollider.transform.localScale = new Vector3(x2, colliderScaleY, localScale2.z);
				Vector3 localScale3 = gmeIn.transform.localScale;
				float x3 = localScale3.x;
				float markerScaleY = positiony / 0.05f;
				Vector3 localScale4 = gmeIn.transform.localScale;
				gmeIn.transform.localScale = new Vector3(x3, markerScaleY, localScale4.z);
				labObj.chemContainer.isInParentLiquid = true;
			}
			// Both ends of the link are set: the container's sonLabObj points back to this object.
			labObj.parentName = labObjectChem.name;
			labObjectChem.chemContainer.sonLabObj = labObj;
			labObj.chemContainer.parentLabObj = labObjectChem;
		}
		else
		{
			labObj.parentName = string.Empty;
		}
		// Mass is rebuilt each frame: the Rigidbody mass, plus yp_zhiliang × 0.001 for each entry
		// that is not "气", plus the mass of linked objects. For example, a body of 0.01 holding 50
		// of liquid gives 0.06.
		labObj.mass = 0f;
		if (labObj.gmeObj.GetComponent<Rigidbody>())
		{
			labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
		}
		for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
		{
			if (labObj.chemContainer.yp[i].wutai == "气")
			{
				continue;
			}
			labObj.mass += labObj.chemContainer.yp_zhiliang[i] * 0.001f;
		}
		foreach (LinkedBy linkedBy in labObj.linkedBys)
		{
			// A linked object's mass is added only when mouseState is 1 or this object is on
			// Default. Even then, only linked objects that are not on the Default layer count.
			if (Lab3D.mouseState != 1 && labObj.gmeObj.layer != LayerMask.NameToLayer("Default"))
			{
				continue;
			}
			LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (!(labObject.gmeObj.layer == LayerMask.NameToLayer("Default")))
			{
				labObj.mass += labObject.mass;
			}
		}
	}

	public void UpdateLinkByPropertys()
	{
	}

	/// <summary>
	/// Both "in" and "margin" points follow this object's world position. Other link types keep
	/// their stored position.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			switch (linkToProperty.linkType)
			{
			case "in":
				linkToProperty.position = labObj.gmeObj.transform.position;
				break;
			case "margin":
				linkToProperty.position = labObj.gmeObj.transform.position;
				break;
			}
		}
	}

	public void UpdateTransFormForLink()
	{
		// This object follows what it is linked to only while mouseState is 1 or it sits on
		// Default, and "margin" links are skipped. Off Default it becomes kinematic at a fixed
		// 90,0,90 orientation. It snaps to the partner's link point plus the offset only when
		// exactly one link exists, and it keeps the partner's Z.
		if (Lab3D.mouseState == 1 || labObj.gmeObj.layer == LayerMask.NameToLayer("Default"))
		{
			foreach (LinkedTo linkedTo in labObj.linkedTos)
			{
				if (linkedTo.linkType == "margin")
				{
					continue;
				}
				GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default"))
				{
					if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
						labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
					labObj.gmeObj.transform.localEulerAngles = new Vector3(90f, 0f, 90f);
				}
				if (labObj.linkedTos.Count == 1)
				{
					labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
				}
			}
		}
		// Objects linked to this one are carried along through their non-"margin" links, and each
		// takes this object's Z. Off Default, linked objects that are also off Default are made
		// kinematic at 90,0,90, and only "in" links reposition. On Default, every non-"margin"
		// link repositions.
		if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default"))
		{
			foreach (LinkedBy linkedBy in labObj.linkedBys)
			{
				if (linkedBy.linkType != "margin")
				{
					GameObject gmeObj2 = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid).gmeObj;
					if (gmeObj2.layer != LayerMask.NameToLayer("Default"))
					{
						gmeObj2.GetComponent<Rigidbody>().isKinematic = true;
						gmeObj2.transform.localEulerAngles = new Vector3(90f, 0f, 90f);
					}
					if (linkedBy.linkType == "in")
					{
						gmeObj2.transform.position = linkedBy.linkToProperty.position + linkedBy.relativePosition;
						gmeObj2.transform.position = new Vector3(gmeObj2.transform.position.x, gmeObj2.transform.position.y, labObj.gmeObj.transform.position.z);
					}
				}
			}
		}
		else
		{
			foreach (LinkedBy linkedBy2 in labObj.linkedBys)
			{
				if (linkedBy2.linkType != "margin")
				{
					GameObject gmeObj3 = Lab3D.FindLabObjectByGuid(linkedBy2.linkByGuid).gmeObj;
					gmeObj3.transform.position = linkedBy2.linkToProperty.position + linkedBy2.relativePosition;
					gmeObj3.transform.position = new Vector3(gmeObj3.transform.position.x, gmeObj3.transform.position.y, labObj.gmeObj.transform.position.z);
				}
			}
		}
	}
}
