/*
 * Registers a hair dryer as a movable, deletable lab object with the shared Lab3D scene. Each
 * frame it switches the dryer between a raised, tilted pose while in use and a flat resting pose.
 * While labObj.isChuiFeng is set, it heats the heating-wire colour and casts a ray that removes
 * all "c_H2O" from a hit "Chubing" chemistry object. It also speeds up that object's ZhiHua_S
 * colour change. When cleared, it restores that speed and cools the colour three times slower.
 * UpdateTransFormForLink moves the dryer to follow its linkedTos entries.
 */
using UnityEngine;

public class DianChuiFeng_S : MonoBehaviour
{
	private GameObject gmeMain;

	private GameObject gmeBody;

	private LabObject labObj;

	private bool bIsUsing;

	private Material matDianReSi;

	private float fChuiFengTime;

	private LabObjectChem labTargetZhiHua;

	private void Awake()
	{
		gmeMain = gameObject;
		labObj = new LabObject();
		labObj.gmeObj = base.gameObject;
		// The name takes the counter before it increments, and showName uses ObjNameNO - 1, so
		// both carry the same number: a counter of 5 gives "Lab_5" and a display suffix of 5.
		base.gameObject.name = "Lab_" + Lab3D.ObjNameNO++;
		labObj.name = base.gameObject.name;
		labObj.isFreeObject = true;
		labObj.isMenuEnable = true;
		labObj.isRigidbody = true;
		labObj.isKinematic = false;
		labObj.isUseGravity = false;
		labObj.isCastShadows = true;
		labObj.showName = "大吹风" + (Lab3D.ObjNameNO - 1);
		labObj.scale0 = base.transform.localScale;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.position0 = base.transform.position;
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		// The 0.0461 offset matches the resting height that Update forces on the object.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.0461f, Lab3D.labScene.desktopMin.z);
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.iCount = 2;
		labObj.labMenu.iMenuState = new int[2] { 1, 1 };
		labObj.labMenu.strMenu = new string[2] { "移动", "删除" };
		labObj.parentName = string.Empty;
		gmeBody = Lab3D.GetChildGameObjectByName(gmeMain, "Body");
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		Lab3D.labObjs.Add(labObj);
		Lab3D.AddTCBoxA(labObj, "Lab_");
	}

	private void Start()
	{
		bIsUsing = false;
		fChuiFengTime = 0f;
		// Renderer.material gives this renderer its own material instance, so colour changes
		// affect only this dryer.
		matDianReSi = Lab3D.GetChildGameObjectByName(base.gameObject, "加热丝").GetComponent<MeshRenderer>().material;
	}

	private void Update()
	{
		// bIsUsing latches. It turns on while the object is on the rotated layer with mouseState
		// 1. It turns off only on the normal layer with mouseState 2 and no blowing. Otherwise it
		// keeps its last value.
		if (base.gameObject.layer == LayerMask.NameToLayer("LabObjectRotated") && Lab3D.mouseState == 1)
		{
			bIsUsing = true;
		}
		else if (base.gameObject.layer == LayerMask.NameToLayer("LabObject") && Lab3D.mouseState == 2 && !labObj.isChuiFeng)
		{
			bIsUsing = false;
		}
		if (bIsUsing)
		{
			if (base.gameObject.transform.position.y < 0.18f)
			{
				base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, 0.181f, base.gameObject.transform.position.z);
			}
			base.gameObject.transform.eulerAngles = new Vector3(71.45f, -90f, -90f);
			// Raises the minimum height limit to match the lifted pose, so dragging cannot push
			// the dryer below 0.181.
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.181f, Lab3D.labScene.desktopMin.z);
		}
		else
		{
			base.gameObject.transform.eulerAngles = Vector3.zero;
			// Sets an absolute world Y of 0.0461, while the limit below is relative to desktopMin.
			base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, 0.0461f, base.gameObject.transform.position.z);
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.0461f, Lab3D.labScene.desktopMin.z);
		}
		if (labObj.isChuiFeng)
		{
			fChuiFengTime += Time.deltaTime;
			// Colour rises per second by 0.949 red, 0.329 green and a slight blue drop, and stops
			// once red reaches the threshold; at 60 fps red gains about 0.0158 per frame.
			if (matDianReSi.color.r < 1.0745099f)
			{
				float r = matDianReSi.color.r + 0.9490196f * Time.deltaTime;
				float g = matDianReSi.color.g + 0.32941177f * Time.deltaTime;
				matDianReSi.color = new Color(r, g, matDianReSi.color.b + -0.003921569f * Time.deltaTime);
			}
			// The ray starts at the pivot and uses a fixed world direction, mostly along +x and
			// slightly down, so it ignores the dryer's rotation.
			Ray ray = new Ray(base.gameObject.transform.position, new Vector3(0.1135f, -0.03516f, 0f));
			if (Physics.Raycast(ray, out var hitInfo) && hitInfo.collider.gameObject.name.StartsWith("Chubing"))
			{
				labTargetZhiHua = (Lab3D.FindLabObjectByGameObject(hitInfo.collider.gameObject) as LabObjectChem);
				if (labTargetZhiHua != null && labTargetZhiHua.chemContainer.GetYPIndex("c_H2O") != -1)
				{
					// Adds the negative of the current mol amount, which brings the water to zero.
					labTargetZhiHua.chemContainer.AddYP("c_H2O", 0f - labTargetZhiHua.chemContainer.yp_mol[labTargetZhiHua.chemContainer.GetYPIndex("c_H2O")]);
					labTargetZhiHua.gmeObj.GetComponent<ZhiHua_S>().fColorSpeed = 2f;
				}
			}
		}
		else
		{
			// labTargetZhiHua keeps the last hit target, so its speed is reset to 1 on every frame
			// while blowing is off.
			if (labTargetZhiHua != null)
			{
				labTargetZhiHua.gmeObj.GetComponent<ZhiHua_S>().fColorSpeed = 1f;
			}
			if (matDianReSi.color.r > 0.019607844f)
			{
				// Same rates divided by 3: red falls about 0.316 per second until it is at or
				// below about 0.0196.
				float r2 = matDianReSi.color.r - 0.9490196f * Time.deltaTime / 3f;
				float g2 = matDianReSi.color.g - 0.32941177f * Time.deltaTime / 3f;
				matDianReSi.color = new Color(r2, g2, matDianReSi.color.b - -0.003921569f * Time.deltaTime / 3f);
			}
		}
	}

	public void UpdateTransFormForLink()
	{
		// Skips link following while the object is being rotated by the mouse.
		if (base.gameObject.layer == LayerMask.NameToLayer("LabObjectRotated") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "Position")
			{
				// For non-"Position" links, physics is frozen and the position is set to the
				// linked property's position plus an offset. A later link overwrites an earlier
				// one.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("LabObjectRotated") || labObj.linkedTos.Count == 1)
			{
				// "Position" links copy only the linked object's Z. An unknown guid is skipped.
				LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid);
				if (linkedObj == null)
				{
					continue;
				}
				GameObject gameObject = linkedObj.gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gameObject.transform.position.z);
			}
		}
	}
}
