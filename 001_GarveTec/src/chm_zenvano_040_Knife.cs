/*
 * Registers its game object as a lab object in Lab3D's shared list, recording its starting
 * transform and limit settings. Start restores that transform, and each frame Update switches
 * Rigidbody physics depending on layer and Lab3D.mouseState, pushes the position to link-to
 * properties, follows linked objects, and clamps position and velocity through Lab3D. Start reads
 * labObj, so it needs Awake to have run first.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using JLSGUbWRWlHBPFk832;

public class chm_zenvano_040_Knife : MonoBehaviour
{
	private LabObject labObj;
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// The shared counter is post-incremented, so each instance gets its own number; if it is
		// 5, the name ends in 5 and the counter becomes 6.
		base.gameObject.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(111488) + Lab3D.ObjNameNO++;
		this.labObj = new LabObject();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		
		// Subtracting one reuses the number just taken, so showName ends in 5 as well.
		this.labObj.showName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(111502) + (Lab3D.ObjNameNO - 1);
		
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isFreeObject = true;
		this.labObj.parentName = string.Empty;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = false;
		this.labObj.isKinematic = false;
		this.labObj.isUseGravity = false;
		// Limits are inset from the desktop bounds; with desktopMin.x 0 the lowest allowed x is
		// 0.08.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.0024f, Lab3D.labScene.desktopMin.z + 0.04f);
		// Adding 2000 to the desktop's maximum y leaves height almost unbounded.
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 2000f, Lab3D.labScene.desktopMax.z - 0.04f);
		this.labObj.limitMinEulerAngles = new Vector3(90f, 90f, 0f);
		this.labObj.limitMinVelocity = Vector3.zero;
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 0;
		this.labObj.limitVXType = 1;
		this.labObj.limitVYType = 1;
		this.labObj.limitVZType = 1;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		this.labObj.prefabName = string.Empty;
		Lab3D.AddTCBoxA(this.labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(111488));
		this.labObj.settingDialogName = string.Empty;
		Lab3D.labObjs.Add(this.labObj);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Rotation is reset to identity before Rotate because Rotate is relative and would
		// otherwise add to the existing rotation.
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		// Awake sets isRigidbody to false, so this branch runs only if labObj is changed before
		// Start.
		if (this.labObj.isRigidbody)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
		}
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		// Calling Update directly applies one frame of linking and clamping before the first
		// rendered frame.
		this.Update();
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// On this layer with mouseState 1, physics is frozen: gravity off, body asleep, velocity
		// zeroed, with a different minimum rotation and a raised minimum height.
		if (base.gameObject.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.limitMinEulerAngles = new Vector3(0f, 90f, 0f);
				this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.04f);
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
			Rigidbody body = this.labObj.gmeObj.GetComponent<Rigidbody>();
			Vector3 velocity = this.labObj.gmeObj.GetComponent<Rigidbody>().velocity;
			body.velocity = new Vector3(0f, velocity.y, 0f);
		}
		// Link positions are refreshed, propagated, followed and then clamped; the second refresh
		// makes link-to properties carry the clamped position.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			// Linked objects read this position through their linkByProperty.
			linkToProperty.position = this.labObj.gmeObj.transform.position;
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Under the same frozen condition as in Update, links do not move the object.
		if (base.gameObject.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// For other link types the object becomes kinematic and snaps to the linked property
			// plus its offset; (1, 0, 2) plus (0, 0.1, 0) gives (1, 0.1, 2).
			if (linkedTo.linkType != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
					this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// For this link type only z follows the linked object, and only on that layer or with
			// exactly one link.
			if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || this.labObj.linkedTos.Count == 1)
			{
				GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
			}
		}
	}
}
