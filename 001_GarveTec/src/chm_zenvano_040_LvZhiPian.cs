/*
 * Sets up a lab object as a Unity behaviour and keeps it in step with the shared Lab3D scene each
 * frame. Awake builds and registers its LabObject record, and Start applies the stored transform
 * and runs one Update. Update either freezes the rigidbody (Default layer with mouseState 1) or
 * restores its settings. It then follows linked objects, clamps position and velocity through
 * Lab3D, and publishes its position to link properties.
 */
using UnityEngine;

public class chm_zenvano_040_LvZhiPian : MonoBehaviour
{
	private LabObject labObj;

	private void Awake()
	{
		// Post-increment, so if ObjNameNO is 5 the name is "Machine5", the counter becomes 6, and
		// showName below uses 6 - 1 = 5 to carry the same number.
		base.gameObject.name = "Machine" + Lab3D.ObjNameNO++;
		labObj = new LabObject();
		labObj.gmeObj = base.gameObject;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		// The allowed area is the desktop bounds pulled in by 0.08 on x and 0.04 on z on each
		// side, with y left at the desktop limits.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.isFreeObject = true;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 90f, 0f);
		labObj.parentName = string.Empty;
		labObj.prefabName = string.Empty;
		labObj.settingDialogName = string.Empty;
		labObj.isCastShadows = true;
		labObj.name = base.gameObject.name;
		labObj.position0 = base.transform.position;
		labObj.scale0 = base.transform.localScale;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.showName = "磁铁" + (Lab3D.ObjNameNO - 1);
		Lab3D.AddTCBoxA(labObj, "Machine");
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity first makes the Rotate call apply eulerAngles0 as an absolute
		// rotation rather than adding it to the current one.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Calling Update directly applies the link and clamp logic once before the first rendered
		// frame.
		Update();
	}

	private void Update()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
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
			// Horizontal velocity is cleared each frame while vertical velocity is kept, so
			// gravity can still act when it is enabled.
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		// These run again after clamping, so linked objects read the final corrected position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Pushes the current position into each property so objects linked to this one can
			// follow it.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// For non-revolution links the position is overwritten outright, so with several links
			// the last one in the list wins.
			if (linkedTo.linkType != "revolution")
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					// Only z is taken from the linked object. If no object matches the guid, this
					// link is skipped.
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
				}
			}
		}
	}
}
