/*
 * Sets up the same kind of lab record as the chm_zenvano_048_C component, under the name prefix
 * that component's trigger checks for, and runs the same per-frame link and clamp cycle. It
 * differs in its limits: the lowest height is the desktop minimum itself, the x and y maximums are
 * raised by 1000, and the rotation limit types are 1 rather than 0.
 */
using UnityEngine;

/// <summary>
/// Hydrogen piece. Its name prefix "chm_zenvano_048H" is what the central atom's trigger looks for.
/// </summary>
public class chm_zenvano_048_H : MonoBehaviour
{
	private LabObject labObj;

	private void Awake()
	{
		// ObjNameNO is shared with the chm_zenvano_048_C component, so the numeric suffix depends
		// on creation order; showName subtracts one to match it.
		gameObject.name = "chm_zenvano_048H" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "恒星"+"H"+"-" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2; 
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f,
		Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
		// The x and y maximums reach 1000 past the desktop, so the allowed box extends far beyond
		// it in those two axes.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f + 1000,
		Lab3D.labScene.desktopMax.y + 1000, Lab3D.labScene.desktopMax.z - 0.005f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		
		Lab3D.AddTCBoxA(labObj, "chm_zenvano_048");
		
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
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
		// Runs one full link-and-clamp pass before the first frame's Update.
		Update();
	}
	
	private void Update()
	{
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
	}
	#region 连接内容

	public void UpdateLinkByPropertys()
	{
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
		if (gameObject.layer == LayerMask.NameToLayer("UI") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType == "Fixed")
			{
				// Fixed links adjust only z, and only on the UI layer or when this is the sole
				// link; other link types are placed by offset, with any Rigidbody made kinematic.
				if (labObj.gmeObj.layer == LayerMask.NameToLayer("UI") || labObj.linkedTos.Count == 1)
				{
					GameObject linkedByObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = 
						new Vector3(labObj.gmeObj.transform.position.x, 
						labObj.gmeObj.transform.position.y, linkedByObject.transform.position.z);
				}
				continue;
			}
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
			labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
		}
	}
	#endregion
}
