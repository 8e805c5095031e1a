/*
 * Registers a scene object with Lab3D and keeps its transform tied to whatever it is linked to.
 * Awake builds a LabObjectChem with the object's name, starting transform, limits and one strong
 * link-to property, then adds it to Lab3D.labObjs. Start may reparent a child, restores the
 * recorded transform and runs Update once. Each Update refreshes the link properties, lets Lab3D
 * resolve links, moves the object to follow them, then clamps its position and velocity.
 */
using UnityEngine;

public class chm_zenvano_034_Cover : MonoBehaviour
{
	private LabObject labObj;

	private void Awake()
	{
		// The shared counter gives each instance a unique name: with the counter at 5 the name is
		// "Cover5", the counter becomes 6, and the display name below uses 6 - 1 = 5.
		base.gameObject.name = "Cover" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "电池盖" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = string.Empty;
		labObj.isFreeObject = true;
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
		// The position limits are the current lab scene's desktop bounds, copied when this object
		// wakes.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		// UpdateTransFormForLink checks for this same link type, and a link of that type can set
		// the object's rotation.
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(118528);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(118506);
		linkToProperty.isStrong = true;
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "Cover");
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		if (!Lab3D.isLoading)
		{
			// This is skipped while a scene loads. Otherwise only the first child whose name
			// starts with "Cover" is moved up to this object's parent and gets this object's name
			// as its parentName.
			foreach (Transform child in base.transform)
			{
				if (child.gameObject.name.StartsWith("Cover"))
				{
					child.SetParent(base.gameObject.transform.parent);
					Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
					break;
				}
			}
		}
		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity before Rotate makes the stored Euler angles absolute instead of
		// adding them to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Running Update once here applies link positions before the first frame.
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
		// This second refresh makes the link positions match the position after clamping.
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
			// Each link point is placed at the object's current world position, replacing the zero
			// set in Awake.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Link following is skipped only when the object is on the named layer and the mouse state
		// is 1.
		if (base.gameObject.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || Lab3D.mouseState != 1)
		{
			foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
			{
				if (linkedTo.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
				{
					// For this link type only the z coordinate is copied, and only when the object
					// is on the named layer or has exactly one link.
					if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
					{
						if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
						{
							GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
							labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
						}
					}
				}
				else
				{
					if (linkedTo.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(118528))
					{
						LabObject labObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
						if (labObject.limitEXType == 1)
						{
							base.gameObject.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
						}
					}
					// Any other link type places the object at the linking property's position
					// plus the stored offset. With several links, the last one processed wins.
					labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				}
			}
		}
	}
}
