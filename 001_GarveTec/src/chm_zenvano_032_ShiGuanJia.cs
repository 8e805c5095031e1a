/*
 * Registers a holder object in the shared lab scene and keeps its pose and link points current
 * each frame. Awake builds a LabObject with desktop position limits, one link-by point and a
 * one-entry menu, then adds it to Lab3D.labObjs, so Start and Update can assume labObj exists.
 * While linked, Update raises the lower height limit and sets a 0 or -45 degree tilt from nearby
 * colliders. Update then refreshes link points both before and after the link and position passes.
 * Trigger events rotate two clamp children while the gmeShiGuan object is inside the trigger.
 */
using UnityEngine;

public class chm_zenvano_032_ShiGuanJia : MonoBehaviour
{
	private void Awake()
	{
		JiaZiRight = Lab3D.GetChildGameObjectByName(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48972));
		JiaZiLeft = Lab3D.GetChildGameObjectByName(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31514));
		Shape = Lab3D.GetChildGameObjectByName(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48978));
		gmeObjMain = base.gameObject;
		// LinkByCenter is a child matched by name prefix, and its world position becomes the
		// link-by point in UpdateLinkByPropertys.
		LinkByCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17014));
		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = string.Empty;
		labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48992);
		labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48280);
		// Start writes these captured values back onto the transform.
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
		// Keeps a 0.01 margin on each x and z side and 0.008 above the desktop floor, while the
		// maximum y is the desktop maximum itself.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.01f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.01f);
		Lab3D.LinkByProperty item = new Lab3D.LinkByProperty();
		item.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48280);
		item.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(49028);
		// Accepts one link within ±0.03 on x and z, and the y range has zero width.
		item.maxLinkCount = 1;
		item.rangeMin.x = -0.03f;
		item.rangeMax.x = 0.03f;
		item.rangeMin.y = 0f;
		item.rangeMax.y = 0f;
		item.rangeMin.z = -0.03f;
		item.rangeMax.z = 0.03f;
		// UpdateLinkByPropertys writes only index 0 of this list.
		labObj.linkByPropertys.Add(item);
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48280));
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 1;
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.iMenuState = new int[1];
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity before Rotate makes the result match the stored Euler angles
		// rather than adding to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// Awake sets isRigidbody false, so this branch is skipped as written.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Calling Update once here applies the per-frame limits, tilt and links before the first
		// rendered frame.
		Update();
	}

	private void Update()
	{
		if (labObj.linkedBys.Count > 0)
		{
			// Only the first linked-by entry is used.
			GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid).gmeObj;
			GameObject center = Lab3D.GetChildGameObjectByName(linkedGmeObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47230));
			// The 0.008 floor margin is replaced by the local y of the linked object's named
			// child, and the else branch restores it once unlinked.
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + center.transform.localPosition.y, Lab3D.labScene.desktopMin.z + 0.01f);
			if (Physics.Raycast(new Ray(linkedGmeObj.transform.position, Vector3.left), out Rayhit, 0.12f))
			{
				GameObject gmeObj = Lab3D.GetRootGameObjectFormChild(Rayhit.collider.gameObject, 1);
				// canRotate ends false when the hit root is any registered lab object and true
				// otherwise.
				foreach (LabObject labObject in Lab3D.labObjs)
				{
					if (gmeObj == labObject.gmeObj)
					{
						canRotate = false;
						break;
					}
					canRotate = true;
				}
			}
			else
			{
				canRotate = true;
			}
			if (canRotate)
			{
				// If any collider in the 0.12 sphere has the matched name, the tilt is -45
				// degrees. Each other collider checked before it resets the tilt to 0, so
				// colliders [A, match] give 0 and then -45. With no colliders the angle is left
				// unchanged.
				Collider[] colliders = Physics.OverlapSphere(base.transform.position, 0.12f);
				int i = 0;
				while (i < colliders.Length)
				{
					Collider collider = colliders[i];
					if (collider.name == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35926))
					{
						base.transform.localEulerAngles = new Vector3(0f, 0f, -45f);
						break;
					}
					base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
					i++;
				}
			}
		}
		else
		{
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.01f);
		}
		// Link points are refreshed again after position snapping and FixPosition so other objects
		// read this frame's final position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject == gmeShiGuan)
		{
			// The clamps sit 7 and 8 degrees off the 90-degree rest pose that OnTriggerExit
			// restores.
			JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 83f, 0f);
			JiaZiRight.transform.localEulerAngles = new Vector3(0f, 98f, 0f);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject == gmeShiGuan)
		{
			JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
			JiaZiRight.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		}
	}

	public void UpdateLinkByPropertys()
	{
		labObj.linkByPropertys[0].position = LinkByCenter.transform.position;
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
		// Skips link snapping while the object is on the named layer and Lab3D.mouseState is 1.
		if (base.gameObject.layer == UnityEngine.LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				// The position becomes the link-by point plus the stored offset, and a later entry
				// overwrites an earlier one.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// For the matched link type, only z is copied from the linked object, and only when on
			// the named layer or when this is the sole linkedTo entry.
			if (labObj.gmeObj.layer != UnityEngine.LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
		}
	}

	public GameObject gmeShiGuan;

	public GameObject gmeJiuJingDeng;

	public GameObject gmeHuoYan;

	private GameObject gmeObjMain;

	private LabObject labObj;

	private GameObject LinkByCenter;

	private GameObject Shape;

	private GameObject JiaZiRight;

	private GameObject JiaZiLeft;

	/// <summary>
	/// Raycast in Update fills this field.
	/// </summary>
	private RaycastHit Rayhit;

	/// <summary>
	/// The flag persists across frames.
	/// </summary>
	private bool canRotate;
}
