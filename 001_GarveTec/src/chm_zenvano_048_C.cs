/*
 * Registers this GameObject as a lab object with Lab3D and, each frame, syncs its link data and
 * position with linked objects before clamping it to the desktop limits. Awake builds the
 * LabObject record, Start restores the stored transform and runs one Update pass, and Update
 * writes outgoing link positions, calls Lab3D.UpdateLinkTos, applies incoming links, then clamps.
 * Trigger contacts are handled in a fixed order: a "bonds" object first, then a "chm_zenvano_048H"
 * object. Each is moved away, its matching child is shown and the minimum height is raised.
 */
using System;
using UnityEngine;

public class chm_zenvano_048_C : MonoBehaviour
{
	private LabObject labObj;
	private GameObject bonds;
	private GameObject hs;
	/// <summary>
	/// Set once a bonds object is taken in and never cleared; it gates the chm_zenvano_048H branch
	/// of OnTriggerEnter.
	/// </summary>
	private bool isLinkBonds;

	private void Awake()
	{
		bonds = Lab3D.GetChildGameObjectByName(gameObject, "bonds");
		hs = Lab3D.GetChildGameObjectByName(gameObject, "chm_zenvano_048H");
		// Post-increment: with ObjNameNO at 5 the name ends in 5 and the counter becomes 6, so
		// showName subtracts one to show 5 again.
		gameObject.name = "chm_zenvano_048" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "恒星O-" + (Lab3D.ObjNameNO - 1);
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
		// X and z are inset 0.005 from the desktop edges; the 0.02 y offset is raised later in
		// OnTriggerEnter.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, 
		Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z + 0.005f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, 
		Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
		labObj.limitEXType = 0;
		labObj.limitEYType = 0;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		
		// The box is registered under the same "chm_zenvano_048" key that the H piece uses.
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
		Update();
	}
	
	private void Update()
	{
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		// Clamping runs after the link moves so that link-driven positions still respect the
		// limits.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
	}
	
	private void LateUpdate()
	{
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
				// Fixed links copy only the linked object's z, and only on the UI layer or when
				// this is the sole link.
				if (labObj.gmeObj.layer == LayerMask.NameToLayer("UI") || labObj.linkedTos.Count == 1)
				{
					GameObject linkedByObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = 
						new Vector3(labObj.gmeObj.transform.position.x, 
						labObj.gmeObj.transform.position.y, linkedByObject.transform.position.z);
				}
				continue;
			}
			// Other links place the object by offset, so any Rigidbody is made kinematic; later
			// links overwrite the position set by earlier ones.
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
			labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
		}
	}
	#endregion
	
	#region 功能

	private void OnTriggerEnter(Collider other)
	{ 
		if (other.name.StartsWith("bonds")) 
		{
			if (ShowLine.UseObj == other.gameObject) 
			{
				ShowLine.IsResUse = true; 
			}
			other.transform.position = new Vector3(1001, 1000, 0);
			isLinkBonds = true;
			bonds.SetActive(true);
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f,
			                                      Lab3D.labScene.desktopMin.y + 0.028f, Lab3D.labScene.desktopMin.z + 0.005f);
		}
		
		// An H object arriving before bonds is ignored. With desktopMin.y at 0, the minimum height
		// goes 0.02, then 0.028 after bonds, then 0.038 here.
		if (other.name.StartsWith("chm_zenvano_048H") && isLinkBonds)
		{
			if (ShowLine.UseObj == other.gameObject)
			{
				ShowLine.IsResUse = true; 
			}
			other.transform.position = new Vector3(1001, 1000, 0);
			hs.SetActive(true);
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f,
			               Lab3D.labScene.desktopMin.y + 0.038f, Lab3D.labScene.desktopMin.z + 0.005f);
		}
	}
	#endregion
}
