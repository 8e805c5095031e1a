/*
 * Registers its GameObject as a lab object with limits inside the desktop and a one-entry menu,
 * then handles it each frame. Awake builds the LabObject and adds it to the shared Lab3D.labObjs
 * list, Start applies the stored transform and clamps it, and Update runs the per-frame logic.
 * OnTriggerEnter picks up an unparented collider whose name has a given prefix as Na, swapping the
 * bigNieZi model for smallNieZi. While Na is held, Update raycasts downward for a LabObjectChem
 * whose container has one of two entries, then reparents Na to it and tweens it in. Each frame
 * also freezes physics while the object is dragged, follows linked objects, and clamps position
 * and velocity.
 */
using System.Collections.Generic;
using UnityEngine;

public class chm_zenvano_052_NieZi : MonoBehaviour
{
	private void Awake()
	{
		// ObjNameNO is post-incremented, so this object's name uses the current counter value and
		// the next object gets the next one.
		base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(98054) + Lab3D.ObjNameNO++;
		this.labObj = new LabObject();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		// ObjNameNO was already incremented when the name was set above, so minus one gives the
		// same number used in the name.
		this.labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(111642) + (Lab3D.ObjNameNO - 1);
		this.labObj.parentName = string.Empty;
		this.labObj.prefabName = string.Empty;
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
		// The allowed box is the desktop bounds inset by 0.08 on x and 0.04 on z, with the floor
		// 0.005 above desktopMin.y; for example, desktopMin.x = 0 gives a minimum x of 0.08.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.04f);
		// The ceiling sits 2000 above the desktop top, so height is bounded in practice only from
		// below.
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 2000f, Lab3D.labScene.desktopMax.z - 0.04f);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 0;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		this.labObj.limitVXType = 1;
		this.labObj.limitVYType = 1;
		this.labObj.limitVZType = 1;
		this.labObj.limitMinVelocity = Vector3.zero;
		Lab3D.AddTCBoxA(this.labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16590));
		this.labObj.isMenuEnable = true;
		this.labObj.labMenu = new LabMenu();
		// The menu has exactly one entry, so both arrays have length 1 and its state starts at 0.
		this.labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		this.labObj.labMenu.iCount = 1;
		this.labObj.labMenu.strMenu = new string[1];
		this.labObj.labMenu.iMenuState = new int[1];
		this.labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
		this.labObj.labMenu.iMenuState[0] = 0;
		this.labObj.settingDialogName = string.Empty;
		// Adding the object to the shared list makes it findable by linear scans such as the one
		// in Update.
		Lab3D.labObjs.Add(this.labObj);
	}

	private void Start()
	{
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		// Resetting to identity before Rotate makes eulerAngles0 the absolute rotation rather than
		// adding it to the prefab's rotation.
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		// isRigidbody is false as set in Awake, so this branch is skipped with those values.
		if (this.labObj.isRigidbody)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
		}
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		// Calling Update directly runs the per-frame logic once during Start, before the first
		// frame.
		this.Update();
	}

	private void Update()
	{
		if (this.isMove)
		{
			base.gameObject.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
		}
		if (this.isHaveNa)
		{
			Ray ray = new Ray(base.transform.position, Vector3.down);
			// Inverting the single-layer bit lets the ray hit every layer except the one named by
			// AiVF0Wc6T(111554).
			int mask = 1 << LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(111554));
			mask = ~mask;
			RaycastHit raycastHit = default(RaycastHit);
			// The 0.02 range only finds something almost directly under the object.
			if (Physics.Raycast(ray, out raycastHit, 0.02f, mask))
			{
				GameObject rootGameObjectFormChild = Lab3D.GetRootGameObjectFormChild(raycastHit.collider.gameObject, 1);
				LabObjectChem labObjectChem = null;
				if (rootGameObjectFormChild.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)))
				{
					for (int i = 0; i < Lab3D.labObjs.Count; i++)
					{
						if (Lab3D.labObjs[i].gmeObj == rootGameObjectFormChild)
						{
							// The `as` cast gives null when the matching entry is not a
							// LabObjectChem, so the check below skips it.
							labObjectChem = (Lab3D.labObjs[i] as LabObjectChem);
							break;
						}
					}
				}
				// GetYPIndex returns -1 when an entry is absent, so the container must hold at
				// least one of the two entries.
				if (labObjectChem != null && (labObjectChem.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93414)) != -1 || labObjectChem.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62626)) != -1))
				{
					base.transform.position = new Vector3(labObjectChem.gmeObj.transform.position.x, base.transform.position.y, base.transform.position.z);
					// Reparenting makes Na move with the container, and the tween over 0.5 s lands
					// it 0.006 above the container's origin.
					this.Na.transform.parent = labObjectChem.gmeObj.transform;
					iTween.MoveTo(this.Na, new Vector3(labObjectChem.gmeObj.transform.position.x, labObjectChem.gmeObj.transform.position.y + 0.006f, labObjectChem.gmeObj.transform.position.z), 0.5f);
					// Clearing the flag stops further raycasts until OnTriggerEnter picks up a new
					// Na.
					this.isHaveNa = false;
				}
			}
		}
		// While dragged, the object lies on its side at -90 on z, gets a raised floor of 0.016,
		// and its physics is frozen with zero velocity.
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
				this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.016f, Lab3D.labScene.desktopMin.z + 0.04f);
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
			// Horizontal velocity is zeroed and only the vertical part is kept, so a released
			// object drops straight down.
			this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Properties are refreshed, links are propagated and followed, and the result is clamped;
		// the second refresh publishes the clamped position to linked objects.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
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
				// Each outgoing link property takes this object's current world position.
				linkToProperty.position = this.labObj.gmeObj.transform.position;
			}
		}
	}

	public void UpdateTransFormForLink()
	{
		if (Lab3D.mouseState == 1 && base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
		{
			// While dragging, the user's drag wins over any link.
			return;
		}
		using (List<Lab3D.LinkedTo>.Enumerator enumerator = this.labObj.linkedTos.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Lab3D.LinkedTo linkedTo = enumerator.Current;
				if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
				{
					// Non-matching link types pin the object to the source position plus offset
					// and make it kinematic.
					if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
						this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
					this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				}
				else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || this.labObj.linkedTos.Count == 1)
				{
					GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
				}
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(111554)))
		{
			// Only colliders without a parent are taken, so an object already held or placed in a
			// container is not grabbed again.
			if (other.transform.parent == null)
			{
				other.transform.SetParent(base.transform);
				// The picked-up object sits 0.01 along this object's local x axis.
				other.transform.localPosition = new Vector3(0.01f, 0f, 0f);
				this.Na = other.gameObject;
				this.isHaveNa = true;
				this.bigNieZi.SetActive(false);
				this.smallNieZi.SetActive(true);
			}
		}
	}

	private LabObject labObj;

	/// <summary>
	/// This model is hidden when Na is picked up, and smallNieZi is shown in its place.
	/// </summary>
	public GameObject bigNieZi;

	public GameObject smallNieZi;

	/// <summary>
	/// When true, Update searches below for a container to receive Na.
	/// </summary>
	private bool isHaveNa;

	private bool isMove;

	private GameObject Na;
}
