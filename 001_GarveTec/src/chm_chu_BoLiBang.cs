/*
 * Drives a movable lab object that registers itself with Lab3D in Awake, with a unique name, a
 * position range kept inside the desktop bounds, a one-entry menu and a settings list. Start
 * restores the saved initial transform and runs one Update. Each frame, while the object is on the
 * "Cui" layer and mouseState is 1, its physics is frozen. Mouse movement while it sits inside a
 * container's liquid sets that container's isJiaoBan flag. Otherwise the Rigidbody flags are
 * restored, then links reposition it and FixPosition and FixVelocity clamp it. Entering a
 * "trigger_beaker" collider sends part of its contents to that container.
 */
using System.Collections.Generic;
using UnityEngine;

public class chm_chu_BoLiBang : MonoBehaviour
{
	private LabObjectChem labObj;

	private GameObject gmeBody;

	private float oldMouseX;

	private float oldMouseY;

	private void Awake()
	{
		this.gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "BlockBody");
		// The counter is read and then incremented, so showName subtracts 1 to show the same
		// number: a counter of 5 gives suffix 5 here, leaves 6, and showName shows 5.
		base.gameObject.name = "boli_jia_hua_xue" + Lab3D.ObjNameNO++;
		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		this.labObj.showName = "玻璃棒(" + (Lab3D.ObjNameNO - 1) + ")";
		this.labObj.parentName = string.Empty;
		this.labObj.prefabName = "Prefab3D_chu/Prefab_chm_chu_BoLiBang";
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = false;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		// X and z limits are inset by 0.005 from the desktop edges, while y uses the desktop
		// bounds as they are; a desktopMin.x of -1 gives -0.995.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
		this.labObj.limitEXType = 0;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 0;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.AddTCBoxA(this.labObj, "积液=积液*14*1000");
		this.labObj.isMenuEnable = true;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		// iCount has to match the length of both menu arrays that follow.
		this.labObj.labMenu.iCount = 1;
		this.labObj.labMenu.strMenu = new string[1];
		this.labObj.labMenu.iMenuState = new int[1];
		this.labObj.labMenu.strMenu[0] = "复位";
		this.labObj.labMenu.iMenuState[0] = 2;
		this.labObj.settingDialogName = "积液,重量";
		Lab3D.labObjs.Add(this.labObj);
	}

	private void Start()
	{
		this.oldMouseX = Lab3D.mouseX;
		this.oldMouseY = Lab3D.mouseY;
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		// The rotation is reset to identity before Rotate, so eulerAngles0 is applied as an
		// absolute rotation rather than added to the current one.
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		if (this.labObj.isRigidbody)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
		}
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		// Running Update once here applies the link and clamp steps before the first rendered
		// frame.
		this.Update();
	}

	private void Update()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer("Cui") && Lab3D.mouseState == 1)
		{
			if (base.transform.eulerAngles.x != 0f)
			{
				base.transform.eulerAngles = new Vector3(0f, base.transform.eulerAngles.y, base.transform.eulerAngles.z);
			}
			// The old mouse values hold the previous frame's position and are refreshed after this
			// check on every frame. A move above 0.1 on either axis counts, for example x going
			// from 2.0 to 2.15.
			if (Mathf.Abs(this.oldMouseX - Lab3D.mouseX) > 0.1f || Mathf.Abs(this.oldMouseY - Lab3D.mouseY) > 0.1f)
			{
				// A null result means the position is not inside any container's liquid.
				LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiInWater(base.gameObject.transform.position);
				if (labObjectChem != null)
				{
					labObjectChem.labRongQi.isJiaoBan = true;
				}
			}
		}
		this.oldMouseX = Lab3D.mouseX;
		this.oldMouseY = Lab3D.mouseY;
		// While held, gravity is off and velocity is zeroed so physics does not fight the mouse.
		// When released, the saved flags come back, and only vertical velocity is kept, so the
		// object can fall but not slide.
		if (base.gameObject.layer == LayerMask.NameToLayer("Cui") && Lab3D.mouseState == 1)
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
			this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Link properties are refreshed both before and after positioning, so readers see the
		// position after FixPosition has clamped it.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}

	private void OnTriggerEnter(Collider other)
	{
		// The transfer happens only when the held liquid volume is above 1E-05. The receiving
		// object is found through the trigger's parent.
		if (other.name == "trigger_beaker" && this.labObj.chemContainer.all_yeti_tiji > 1E-05)
		{
			LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
			if (labObjectChem != null)
			{
				LabRongQi.SendYaoPin("dispense/dispensestirrerstick", this.labObj.chemContainer, labObjectChem.chemContainer, 0.05f);
				labObjectChem.intDates[0] = 1;
			}
		}
	}

	private void OnTriggerStay(Collider other)
	{
		if (base.transform.position.y < other.transform.position.y)
		{
			// This keeps the object from dropping below the other collider's origin by lifting it
			// to 0.0001 above that height.
			base.transform.position = new Vector3(base.transform.position.x, other.transform.position.y + 0.0001f, base.transform.position.z);
		}
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		using (List<Lab3D.LinkToProperty>.Enumerator enumerator = this.labObj.linkToPropertys.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Lab3D.LinkToProperty linkToProperty = enumerator.Current;
				// Every link-to entry gets this object's current world position.
				linkToProperty.position = this.labObj.gmeObj.transform.position;
			}
		}
	}

	public void UpdateTransFormForLink()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer("Cui") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// A link that is not "glassing" makes the object kinematic and pins it at the source
			// position plus the stored offset. A "glassing" link only copies the linked object's
			// z, and only when this object is on the "Cui" layer or has a single link. Links whose
			// guid no longer resolves are skipped.
			if (linkedTo.linkType != "glassing")
			{
				if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
					this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("Cui") || this.labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				{
					continue;
				}
				GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
			}
		}
	}
}
