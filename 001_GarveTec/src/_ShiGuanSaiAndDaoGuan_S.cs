/*
 * Registers a stopper-and-bent-tube apparatus with the shared Lab3D registry and keeps it updated
 * each frame. Awake builds its LabObjectChem record with the draggable link child, link sockets,
 * desktop limits and a one-item menu. Start applies the stored starting transform and runs the
 * position and velocity fixes once. Each Update reads the tilt in intDates[0], stretches the
 * horizontal tube while the link child is on the Default layer with mouseState 1, and rescales by
 * linked object. It also switches physics, renderer and shadows, then refreshes socket positions
 * around Lab3D.UpdateLinkTos and its own follow step.
 */
using UnityEngine;
using System;

/// <summary>
/// 试管绑定到一个软木塞（但不要成圆台形（需要为有曲度的弯波纹管 S 形才能弯曲成圆形而不扭曲），因为体积会变），软木塞再绑定到弯的玻璃管上
/// </summary>
public class _ShiGuanSaiAndDaoGuan_S : MonoBehaviour
{
	/// <summary>
	/// Child whose world position is published as the link-by socket; the TranslateControl below
	/// moves it along local Y.
	/// </summary>
	GameObject linkByCenterDaoGuanLink1;
	GameObject gmeShape;
	GameObject gmeShapeH;
	MeshRenderer meshRenderShapeXiangPiSai;//软木塞
	GameObject cylinder1;
	GameObject sphere1;
	LabObjectChem labObj;

	/// <summary>
	/// Z scale of gmeShapeH; it starts at 0 and is recomputed only while the link child is on the
	/// Default layer and mouseState is 1, but the link-based rescaling reuses it every frame.
	/// </summary>
	float shapeHZ;
	void Awake()
	{
		gmeShape = Lab3D.GetChildGameObjectStartsWith(gameObject, "DaoGuanShape");
		meshRenderShapeXiangPiSai = gmeShape.GetComponent<MeshRenderer>();
		// ObjNameNO is read and then incremented, so each instance gets a distinct numbered name.
		gameObject.name = "ShiGuanSaiAndDaoGuan_S" + Lab3D.ObjNameNO++;
		linkByCenterDaoGuanLink1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "DaoGuanShapeS0");
		cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, "PenYao");
		sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, "SaiYao");
		gmeShapeH = Lab3D.GetChildGameObjectStartsWith(gameObject, "DaoGuanShapeH");

		// The control moves the link child along local Y from 0.03 to 1, starting at 0.0416, with
		// no min/max check.
		Lab3D.TranslateControl tranCtrl0 = new Lab3D.TranslateControl();
		tranCtrl0.gameObject = linkByCenterDaoGuanLink1;
		tranCtrl0.type = 3;
		tranCtrl0.isCheckMinMax = false;
		tranCtrl0.position = new Vector3(0, 0.0416f, 0);
		tranCtrl0.lineBegin = new Vector3(0, 0.03f, 0);
		tranCtrl0.lineEnd = new Vector3(0, 1, 0);
		tranCtrl0.rotate = new Vector3(90, 0, 0);
		Lab3D.tranCtrls.Add(tranCtrl0);

		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.prefabName = "ShiGuanSaiAndDaoGuan_S.prefab";
		labObj.parentName = String.Empty;
		labObj.type = "DaoGuanDaoGuanBase0";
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
		// Keeps the object 0.04 inside the desktop edges in X and Z and 0.01 above its lowest Y.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.01f, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		// Only a starting value: Start and Update overwrite it from intDates[0].
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = Lab3D.LINK_TYPE_LINK;
		linkByProperty.linkNameSW = "DaoGuanShapeS0";
		linkByProperty.maxLinkCount = 1;
		// The socket accepts links within ±0.01 in X and Y but only ±0.0001 in Z.
		linkByProperty.rangeMin.x = -0.01f;
		linkByProperty.rangeMax.x = 0.01f;
		linkByProperty.rangeMin.y = -0.01f;
		linkByProperty.rangeMax.y = 0.01f;
		linkByProperty.rangeMin.z = -0.0001f;
		linkByProperty.rangeMax.z = 0.0001f;
		labObj.linkByPropertys.Add(linkByProperty);

		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = Lab3D.LINK_TYPE_LINK;
		linkToProperty.linkNameSW = "DaoGuanDaoGuanBase0";
		linkToProperty.position = gameObject.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.rangeMin.z = 0;
		linkToProperty.isStrong = true;
		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(labObj, "DaoGuanDaoGuanBase0");

		// intDates[0] holds the Z tilt in degrees; UpdateTransFormForLink copies it from the
		// linked object and applies it with Rotate.
		labObj.intDates.Add(0);

		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(10, 10, 0);
		labObj.labMenu.iCount = 1;
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.strMenu[0] = "制造水蒸气(3)";
		labObj.labMenu.iMenuState = new int[1];
		labObj.labMenu.iMenuState[0] = -1;

		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		// Rotation is reset to identity before eulerAngles0 is applied, so it does not build on
		// the prefab's rotation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		labObj.limitMinEulerAngles = new Vector3(0, 0, labObj.intDates[0]);
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	void Update()
	{
		labObj.limitMinEulerAngles = new Vector3(0, 0, labObj.intDates[0]);

		// A one-way switch: once on the Default layer, limitEXType becomes 1 and the minimum
		// height rises from 0.01 to 0.02 above the desktop; nothing here sets it back.
		if (labObj.limitEXType == 0)
		{
			if (gameObject.layer == LayerMask.NameToLayer("Default"))
			{
				labObj.limitEXType = 1;
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z + 0.04f);
			}
		}

		if (linkByCenterDaoGuanLink1.layer == LayerMask.NameToLayer("Default"))
		{
			if (Lab3D.mouseState == 1)
			{
				// At the starting link height 0.0416, Z = 0.47 + 0.0416 × 25.309975 ≈ 1.523; at
				// the lower bound 0.03 it is ≈ 1.229.
				shapeHZ = 0.47f + linkByCenterDaoGuanLink1.transform.localPosition.y * 25.309975f;
				gmeShapeH.transform.localScale = new Vector3(5, 5, shapeHZ);
			}
		}

		// The first linked object with a matching name prefix sets the scale and stops the loop;
		// with no match the last scale stays. The child factors undo the parent's X/Z shrink: 0.78
		// × 1.2820513 ≈ 1 and 0.78 × 6.410256 ≈ 5.
		for (int i = 0; i < labObj.linkedTos.Count; i++)
		{
			LabObject linkedByObj = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid);
			if (linkedByObj != null)
			{
				string linkedName = linkedByObj.name;
				if (linkedName.StartsWith("ShiGuan"))
				{
					gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
					gmeShapeH.transform.localScale = new Vector3(5, 5, shapeHZ);
					cylinder1.transform.localScale = new Vector3(1f, 1f, 1f);
					break;
				}
				else if (linkedName.StartsWith("AlcoholLampBase"))//酒精灯
				{
					gameObject.transform.localScale = new Vector3(0.78f, 1f, 0.78f);
					gmeShapeH.transform.localScale = new Vector3(6.410256f, 6.410256f, shapeHZ);
					cylinder1.transform.localScale = new Vector3(1.2820513f, 1f, 1.2820513f);
					break;
				}
				else if (linkedName.StartsWith("PiPa3D"))
				{
					gameObject.transform.localScale = new Vector3(0.72f, 1f, 0.72f);
					gmeShapeH.transform.localScale = new Vector3(6.944444f, 6.944444f, shapeHZ);
					cylinder1.transform.localScale = new Vector3(1.3888888f, 1f, 1.3888888f);
					break;
				}
				else if (linkedName.StartsWith("BiKeLaoBase"))
				{
					gameObject.transform.localScale = new Vector3(0.6f, 1f, 0.6f);
					gmeShapeH.transform.localScale = new Vector3(8, 8, shapeHZ);
					cylinder1.transform.localScale = new Vector3(1.6666666f, 1f, 1.6666666f);
					break;
				}
			}
		}

		// While on the Default layer with mouseState 1, the body is held still without gravity;
		// otherwise gravity is restored and only vertical velocity is kept.
		if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
			}
		}

		// The cylinder is drawn only while something is linked by the "DaoGuanShapeS0" socket.
		if (Lab3D.FindLinkedByByLinkNameSW(labObj, "DaoGuanShapeS0") != null)
		{
			cylinder1.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			cylinder1.GetComponent<Renderer>().enabled = false;
		}

		if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("Default"))
		{
			meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// Sockets are refreshed before Lab3D updates links. Following and clamping then move the
		// object, so the sockets are refreshed again.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		labObj.labMenu.screen2DCenterPosition = gameObject.transform.position;
	}

	public void UpdateLinkByPropertys()
	{
		// Only index 0 exists, since Awake adds a single link-by property.
		labObj.linkByPropertys[0].position = linkByCenterDaoGuanLink1.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		for (int i = 0; i < labObj.linkToPropertys.Count; i++)
		{
			labObj.linkToPropertys[i].position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()//当连接的物体动了时，该物体也一起动
	{
		// The same condition that freezes physics skips following, so the object's position is not
		// overwritten while it is held.
		if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
		{
			return;
		}

		foreach (Lab3D.LinkedTo to in labObj.linkedTos)
		{
			GameObject gmeLink = null;

			// Non-bind links snap the object to the socket plus its offset and copy the tilt. With
			// several such links, the last one in the list wins.
			if (to.linkType != Lab3D.LINK_TYPE_BIND)
			{
				labObj.gmeObj.transform.position = to.linkByProperty.position + to.relativePosition;
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				// As in the bind branch below, a linked object that can no longer be found is
				// skipped, and the last tilt is kept.
				if (Lab3D.FindLabObjectByGuid(to.guid) != null)
				{
					labObj.intDates[0] = Lab3D.FindLabObjectByGuid(to.guid).intDates[0];
				}

				labObj.gmeObj.transform.Rotate(0, 0, labObj.intDates[0]);
				continue;
			}

			// Bind links off the Default layer are skipped when more than one link exists.
			// Otherwise only Z is taken from the bound object, and X and Y stay as they are.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count != 1)
			{
				continue;
			}

			if (Lab3D.FindLabObjectByGuid(to.guid) == null)
				continue;

			gmeLink = Lab3D.FindLabObjectByGuid(to.guid).gmeObj;

			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
										   labObj.gmeObj.transform.position.y,
										   gmeLink.transform.position.z);
		}
	}
}
