/*
 * Registers this GameObject as a lab-scene object in Awake, recording its starting transform,
 * rigidbody settings, position, rotation and velocity limits and a one-entry menu, then adds it to
 * Lab3D.labObjs. Each frame, Update either freezes the rigidbody (on the "hideDesktopMark" layer
 * while Lab3D.mouseState is 1) or restores the stored physics settings with X and Z velocity
 * zeroed. It then refreshes link data, applies links and lets Lab3D clamp position and velocity.
 */
using UnityEngine;

public class ShuiCao_023_S : MonoBehaviour 
{
	private LabObject labObj;

	void Awake()
	{
		// The counter is post-incremented, so showName uses ObjNameNO - 1 to get the same number:
		// with the counter at 5, name becomes ShuiCao5 and showName also ends in 5.
		gameObject.name = "ShuiCao" + Lab3D.ObjNameNO ++;

		labObj = new LabObject();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "水草" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = "ShuiCao001";
		labObj.type = string.Empty;

		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true; 

		// These captured gravity and kinematic values are what Update restores whenever the object
		// is not frozen.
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
			labObj.mass = 1;
		}

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		// The limits are inset from the desktop bounds by 0.1 on X and 0.08 on Z, with Y left at
		// the desktop values.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x+0.1f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z+0.08f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x-0.1f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z-0.08f);

		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;

		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = new Vector3(0, -10, 0);
		labObj.limitMaxVelocity = new Vector3(0, 0, 0);

		Lab3D.AddTCBoxA(labObj, "ShuiCao");

		labObj.isMenuEnable = false;

		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30, 30, 0);   
		labObj.labMenu.iCount = 1;
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.iMenuState = new int[1];
		labObj.labMenu.strMenu[0] = "重置";
		labObj.labMenu.iMenuState[0] = 2;

		Lab3D.labObjs.Add(labObj);
	}

	void Update()
	{
		if (gameObject.layer == LayerMask.NameToLayer("hideDesktopMark") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp(); 
			// 将X Z速度限制为0
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = 
				new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,0);
		}

		// Link data is refreshed both before and after FixPosition, so the last values published
		// each frame reflect the clamped position.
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
		// Publishes the current world position to every property that other objects link to.
		foreach(Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
		{
			ltp.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		if (gameObject.layer == LayerMask.NameToLayer("hideDesktopMark") && Lab3D.mouseState == 1)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// A non-Surface link pins the position to the linked property plus its offset and
			// makes any rigidbody kinematic.
			if (linkedTo.linkType != "Surface")
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}

			// A Surface link is applied only on the hideDesktopMark layer or when it is the sole
			// link, and it copies just the linked object's Z.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("hideDesktopMark") && labObj.linkedTos.Count != 1)
			{
				continue;
			}

			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}

			GameObject  gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
		}
	}
}
