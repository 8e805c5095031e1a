/*
 * Registers this object as a free, desktop-bounded LabObject with one strong link point in Lab3D's
 * shared list, then keeps it in step with the objects it is linked to. Awake builds labObj, so
 * Start and Update rely on it having run. Each frame the object follows its links, Lab3D clamps
 * position and velocity, and the link point is synced to the final position.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class chm_zenvano_044_DaoXianJia : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public chm_zenvano_044_DaoXianJia()
	{
		mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// ObjNameNO is read then incremented, so showName's ObjNameNO - 1 repeats the number in
		// the name: a counter of 5 gives both suffix 5 and leaves 6.
		base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123616) + Lab3D.ObjNameNO++;
		labObj = new LabObject();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123642) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = string.Empty;
		labObj.isFreeObject = true;
		// Starting position, rotation and scale are kept for Start to reapply.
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
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = base.transform.localEulerAngles;
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121470);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123652);
		linkToProperty.position = base.gameObject.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 2;
		linkToProperty.rangeMin.y = -0f;
		linkToProperty.rangeMax.y = 1000f;
		linkToProperty._rangeMin.y = -0.04f;
		linkToProperty._rangeMax.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin = new Vector3(-1.8f, 0f, 0f);
		linkToProperty.isCheckByColliderTrigger = false;
		linkToProperty.isStrong = true;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123652));
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Rotation is rebuilt by rotating from identity by the stored Euler angles.
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		// Runs one per-frame pass at once, before the first regular Update.
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		// Link points are refreshed again at the end, after link following and FixPosition may
		// have moved the object, so they hold the position the frame ends with.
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
			linkToProperty.position = this.labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// No link following happens while the object is on the layer looked up by name here and
		// Lab3D.mouseState is 1.
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// Non-matching link types snap the object to the linked point plus its stored offset;
			// with several such links the last in linkedTos wins.
			if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				// Following another part switches the Rigidbody, if any, to kinematic.
				if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
					this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// Links of the matching type apply only if the object is on the named layer or has
			// exactly one link.
			if (this.labObj.gmeObj.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && this.labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}
			GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			// Only z is taken from the linked object; x and y stay as they are.
			this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
		}
	}

	private LabObject labObj;
}
