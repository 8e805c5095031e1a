/*
 * Registers its GameObject with the Lab3D scene as a lab object and keeps it tied to whatever it
 * is linked to. Awake builds the LabObject record with desktop position limits, rotation limits
 * and one link-to property, then adds it to Lab3D.labObjs. Every frame, Update refreshes the link
 * data and lets Lab3D update the links. It then moves the object to follow those links, and Lab3D
 * clamps its position and velocity. Last, the Rigidbody is frozen while the object is on the layer
 * checked at 482 with mouseState 1, and otherwise it falls under gravity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class chm_zenvano_086_ZhiShuiJia : MonoBehaviour
{
	public chm_zenvano_086_ZhiShuiJia()
	{
		mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
	}

	private void Awake()
	{
		this.gmeObjMain = base.gameObject;
		// The object is renamed with a counter that increases on every Awake, which keeps names
		// unique among lab objects.
		base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84678) + Lab3D.ObjNameNO++;
		this.labObj = new LabObject();
		this.labObj.gmeObj = this.gmeObjMain;
		this.labObj.name = this.gmeObjMain.name;
		this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84654);
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = false;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.mass = 0.02f;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		// The limits are inset 0.04 from the desktop edges on x and z, and the minimum y is raised
		// by 0.03. For example, a desktopMin.x of -1 gives a limit of -0.96, while the maximum y
		// stays at the desktop top.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.03f, Lab3D.labScene.desktopMin.z + 0.04f);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
		this.labObj.limitEXType = 0;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 1;
		this.labObj.limitMinEulerAngles = new Vector3(90f, 270f, 90f);
		// This is the object's only link-to property. Its position starts at the spawn point, and
		// UpdateLinkToPropertys overwrites it with the current position every frame.
		Lab3D.LinkToProperty item = new Lab3D.LinkToProperty();
		item.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31932);
		item.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84654);
		item.position = this.gmeObjMain.transform.position;
		item.xRevType = 1;
		item.yRevType = 2;
		item.zRevType = 1;
		item.rangeMin.x = 0f;
		item.rangeMin.y = 0f;
		item.rangeMin.y = 0f;
		item.rangeMax.y = 0f;
		// The underscore-prefixed range fields allow y to vary by ±0.01, while the plain range
		// fields stay zero.
		item._rangeMin.y = -0.01f;
		item._rangeMax.y = 0.01f;
		item.rangeMin.z = 0f;
		item.isStrong = true;
		this.labObj.linkToPropertys.Add(item);
		Lab3D.AddTCBoxA(this.labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84654));
		Lab3D.labObjs.Add(this.labObj);
	}

	private void Update()
	{
		// Linked entries whose guid no longer resolves to a lab object are skipped. If several
		// linked names match, RuanDaoGuan ends up holding the last match.
		for (int i = 0; i < this.labObj.linkedTos.Count; i++)
		{
			if (Lab3D.FindLabObjectByGuid(this.labObj.linkedTos[i].guid) == null)
			{
				continue;
			}
			string linkedName = Lab3D.FindLabObjectByGuid(this.labObj.linkedTos[i].guid).name;
			if (linkedName.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84594)))
			{
				this.RuanDaoGuan = Lab3D.FindLabObjectByGuid(this.labObj.linkedTos[i].guid).gmeObj;
				GameObject childGameObjectStartsWith = Lab3D.GetChildGameObjectStartsWith(this.RuanDaoGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31382));
			}
		}
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		// FixPosition can move the object after the link update. The two refresh calls that follow
		// copy that final position back into the link-to property.
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		// While the object is in this state, the Rigidbody is put to sleep with zero velocity, so
		// physics does not fight the pointer.
		if (this.gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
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
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = true;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
			this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			Rigidbody body = this.labObj.gmeObj.GetComponent<Rigidbody>();
			Vector3 velocity = this.labObj.gmeObj.GetComponent<Rigidbody>().velocity;
			body.velocity = new Vector3(0f, velocity.y, 0f);
		}
	}

	/// <summary>
	/// The body is empty, so both calls in Update have no effect.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		using (List<Lab3D.LinkToProperty>.Enumerator enumerator = this.labObj.linkToPropertys.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Lab3D.LinkToProperty ltp = enumerator.Current;
				ltp.position = this.labObj.gmeObj.transform.position;
			}
		}
	}

	public void UpdateTransFormForLink()
	{
		// The method returns early in the same dragged state checked in Update, leaving the object
		// where the pointer puts it.
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		using (List<Lab3D.LinkedTo>.Enumerator enumerator = this.labObj.linkedTos.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Lab3D.LinkedTo linkedTo = enumerator.Current;
				// For this kind of link the object becomes kinematic and snaps to the linking
				// property's position plus its stored offset.
				if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
				{
					if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
					{
						this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
					}
					this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				}
				else if ((this.labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || this.labObj.linkedTos.Count == 1) && Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					Vector3 position = this.labObj.gmeObj.transform.position;
					this.labObj.gmeObj.transform.position = new Vector3(position.x, position.y, linkedObj.transform.position.z);
				}
			}
		}
	}

	private GameObject gmeObjMain;

	/// <summary>
	/// The shared record that every method reads and writes; it is created in Awake, so Update
	/// relies on Awake having run first.
	/// </summary>
	private LabObject labObj;

	private GameObject RuanDaoGuan;
}
