/*
 * Turns a clamp object into a registered lab item with one centre link point, and lets it grip an
 * upright tube it touches. OnTriggerStay finds an eligible tube, jumps the clamp onto it and
 * tweens it to the tube's clamp point. The tween's completion callback abv enables the link point
 * so Lab3D.UpdateLinkTos can bind the two. While linked, Update tilts the clamp, copies the tilt
 * into the tube's intDates[0] and keeps limits and link positions in step. OnTriggerExit on that
 * same tube undoes all of it. Start depends on labObj, which Awake builds.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_057_ShiGuanJia : MonoBehaviour
{
//----------------------基础变量--------------------------------------------------
	private GameObject gmeObjMain;
	private LabObject labObj;
	private GameObject LinkByCenter;
	private GameObject Shape;

//--------------------业务变量-------------------------------
	private GameObject JiaZiRight;
	private GameObject JiaZiLeft;
	private RaycastHit Rayhit;
	private bool canRotate;
	private bool isFirstClick = true;
	/// <summary>
	/// Lab object of the gripped tube; set in OnTriggerStay and cleared only in OnTriggerExit.
	/// </summary>
	private LabObjectChem labShiGuan;
	/// <summary>
	/// True only after the grip tween completes; Update copies it into every link point's isEnable
	/// each frame.
	/// </summary>
	private bool canJiaChi;
	/// <summary>
	/// Set when the grip tween starts, so the jaws stay closed before any link exists.
	/// </summary>
	private bool isJiaChi;
	private bool isMoving;
	
//---------------------------Awake-------------------------------------------------
	void Awake()
	{
		// Jaw children; their local Y angle is set to 90 for open, or to per-target values while
		// gripping.
		JiaZiRight = Lab3D.GetChildGameObjectByName(gameObject, GUID.TagChang_JiaZi_Right);
		JiaZiLeft = Lab3D.GetChildGameObjectByName(gameObject, GUID.TagChang_JiaZi_Left);

//---------------Shape-------------
		Shape = Lab3D.GetChildGameObjectByName(gameObject,GUID.TagShape);

//---------------------------------gmeObj引用-------------------
		gmeObjMain = gameObject;

//-----------CentralPoint-建议标准名称----
		LinkByCenter = Lab3D.GetChildGameObjectStartsWith(gameObject,GUID.TagCentralPoint);

//===============================labObj赋值===============================
		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		//Name
		labObj.name = gmeObjMain.name;
		//parentName
		labObj.parentName = string.Empty;
		//prefabName,固定写法
		labObj.prefabName = gmeObjMain.name;
		//type
		labObj.type = GUID.TagLiuChengQiXie;
		//保持位置
		labObj.position0 = transform.position;
		//保持旋转朝向
		labObj.eulerAngles0 = transform.eulerAngles;
        //保持缩放
        labObj.scale0 = transform.localScale;
		//是否影响光照
		labObj.isCastShadows = true;
		//isRigidbody,根据需求是否刚体
		labObj.isRigidbody = false;
		//isUseGravity,是否受重力
		labObj.isUseGravity = false;
		//isKinematic,是否运动学
		labObj.isKinematic = false;
		//limitPXType,固定写法
		labObj.limitPXType = Lab3D.LIMITPOS_FREEMOVE;//0：低于标准线1：高于标准线2：自由移动
		//limitPYType,固定写法
		labObj.limitPYType = Lab3D.LIMITPOS_FREEMOVE;//0：低于标准线1：高于标准线2：自由移动
		//limitPZType,固定写法
		labObj.limitPZType = Lab3D.LIMITPOS_FREEMOVE;//0：低于标准线1：高于标准线2：自由移动
		//limitMinPosition,固定写法 
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f,
                Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.01f);
		//limitMaxPosition,固定写法
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f,
                Lab3D.labScene.desktopMax.y,Lab3D.labScene.desktopMax.z - 0.01f);

//===============================关联属性（LinkByProperty）===============================
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		//linkType
		linkByProperty.linkType = GUID.TagLiuChengQiXie;
		//linkNameSW
		linkByProperty.linkNameSW = GUID.TagLiuChengQiXie_Kou;
		//maxLinkCount：接口限定为1，其他可以大一点
		linkByProperty.maxLinkCount = 1;

//===============================关联范围=================================
		//x
		linkByProperty.rangeMax.x = 0.03f;
		// A link is accepted within ±0.03 on x and z and at zero offset on y.
		linkByProperty.rangeMin.x = -0.03f;
		//y
		linkByProperty.rangeMax.y = 0f;
		linkByProperty.rangeMin.y = 0f;
		//z
		linkByProperty.rangeMax.z = 0.03f;
		linkByProperty.rangeMin.z = -0.03f;
		labObj.linkByPropertys.Add(linkByProperty);

//-------------业务部分-------------
		Lab3D.AddTCBoxA(labObj, GUID.TagLiuChengQiXie);

		//isMenuEnable,固定写法
		labObj.isMenuEnable = true;
		// One-entry menu; the strMenu and iMenuState arrays must match iCount.
		labObj.labMenu = new LabMenu();
		//menuPosition,根据效果调整
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		//iCount,根据菜单设置数量
		labObj.labMenu.iCount = 1;
		//strMenu,根据菜单设置数量
		labObj.labMenu.strMenu = new string[1];
		//iMenuState,根据菜单设置数量
		labObj.labMenu.iMenuState = new int[1];

		// Registers the clamp with the global list that Lab3D lookups such as
		// FindLabObjectByGameObject search.
		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// Resets to identity before Rotate, so the stored Euler angles are applied from zero
		// rather than added to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		
        // One manual pass so limits and link positions are in place before the first frame.
        Update();
	}
	//---------------------------Update-------------------------------------------------
	void Update()
	{
		Vector3 rot;
		GameObject childGame;
		Collider[] cols;
		// One-time zeroing of the rotation the first time the clamp is seen on the ResUse layer.
		if (isFirstClick && gameObject.layer == LayerMask.NameToLayer(GUID.TagResUse))
		{
			isFirstClick = false;
			transform.localEulerAngles = Vector3.zero;
		}

		// During the tween, both clamp and tube move to the XuanXiaShow layer, and ShowLine is
		// flagged if it is tracking either one.
		if (isMoving)
		{
			gameObject.layer = LayerMask.NameToLayer(GUID.TagChang_XuanXiaShow);
			if (ShowLine.UseObj == gameObject)
			{
				ShowLine.IsResUse = true;
			}
			if (labShiGuan != null)
			{
				labShiGuan.gmeObj.layer = LayerMask.NameToLayer(GUID.TagChang_XuanXiaShow);
				if (ShowLine.UseObj == labShiGuan.gmeObj)
				{
					ShowLine.IsResUse = true;
				}
			}
		}

		if (labObj.linkedBys.Count > 0 && labShiGuan != null)
		{
			GameObject gmeObjShiGuan = labShiGuan.gmeObj;
			childGame = Lab3D.GetChildGameObjectByName(gmeObjShiGuan, GUID.TagCaiJIa);
			// Raises the lowest allowed height by the clamp point's local y, so the held tube's
			// bottom stays above the desktop.
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f,
					Lab3D.labScene.desktopMin.y + childGame.transform.localPosition.y, Lab3D.labScene.desktopMin.z + 0.01f);

			// Tilting is allowed only when the tube's chemContainer has no parent lab object.
			if (labShiGuan.chemContainer.parentLabObj != null)
			{
				canRotate = false;
			}
			else
			{
				canRotate = true;
			}

			if (canRotate)
			{
				// Tilts to -45 while a collider named GUID.TagGaiZi is within 0.12 of the clamp.
				// Any other collider checked before a match resets the tilt to 0. The break keeps
				// -45, and no colliders leave the tilt unchanged.
				cols = Physics.OverlapSphere(transform.position, 0.12f);
				for (int i = 0; i < cols.Length; i++)
				{
					Collider col = cols[i];
					if (col.name == GUID.TagGaiZi)
					{
						transform.localEulerAngles = new Vector3(0, 0, -45);
						break;
					}
					transform.localEulerAngles = new Vector3(0, 0, 0);
				}
			}
		}
		else
		{
			// Unlinked: restores the 0.008 floor offset and opens the jaws, unless a grip is in
			// progress.
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f,
					Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.01f);
			if (!isJiaChi)
			{
				JiaZiLeft.transform.localEulerAngles = new Vector3(0, 90, 0);
				JiaZiRight.transform.localEulerAngles = new Vector3(0, 90, 0);
			}
		}

		foreach (Lab3D.LinkByProperty current in labObj.linkByPropertys)
		{
			current.isEnable = canJiaChi;
		}

		if (labShiGuan != null)
		{
			rot = transform.localEulerAngles;
			// Unity reads -45 back as 315, so a tilted clamp gives 315 >= 45 and intDates[0] =
			// -45, while an upright one gives 0.
			if (rot.z >= 45)
			{
				labShiGuan.intDates[0] = -45;
			}
			else
			{
				labShiGuan.intDates[0] = 0;
			}
			labShiGuan.labRongQi.isReDrawAll = true;
		}

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		// Repeated after FixPosition, because clamping may have moved the object away from its
		// link points.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	void OnTriggerStay(Collider other)
	{
		// Closes the jaws to different Y angles depending on the name prefix of what is inside the
		// trigger; the values apply whenever a grip or link exists.
		if (isJiaChi || labObj.linkedBys.Count > 0)
		{
			if (other.gameObject.name.StartsWith(GUID.TagShiLeiTu))
			{
				JiaZiLeft.transform.localEulerAngles = new Vector3(0, 83, 0);
				JiaZiRight.transform.localEulerAngles = new Vector3(0, 98, 0);
			}
			else if (other.gameObject.name.StartsWith(GUID.TagShiYuanPingJing))
			{
				JiaZiLeft.transform.localEulerAngles = new Vector3(0, 85, 0);
				JiaZiRight.transform.localEulerAngles = new Vector3(0, 96, 0);
			}
			else if (other.gameObject.name.StartsWith(GUID.TagPingJing))
			{
				JiaZiLeft.transform.localEulerAngles = new Vector3(0, 87, 0);
				JiaZiRight.transform.localEulerAngles = new Vector3(0, 93, 0);
			}
			else if (other.gameObject.name.StartsWith(GUID.TagShiYanTaiMian))
			{
				JiaZiLeft.transform.localEulerAngles = new Vector3(0, 85, 0);
				JiaZiRight.transform.localEulerAngles = new Vector3(0, 96, 0);
			}
		}

		// Grip-start guards: not already gripping, on the ResUse layer, mouse idle, and touching a
		// tube.
		if (canJiaChi)
		{
			return;
		}

		if (gameObject.layer != LayerMask.NameToLayer(GUID.TagResUse))
		{
			return;
		}

		if (Lab3D.mouseState != Lab3D.mouseStateNone)
		{
			return;
		}

		if (!other.gameObject.name.StartsWith(GUID.TagShiGuan))
		{
			return;
		}

		Vector3 u = other.gameObject.transform.localEulerAngles;
		// 试管正放时才可夹持
		if (u.z >= 1)
		{
			return;
		}

		labShiGuan = Lab3D.FindLabObjectByGameObject(other.gameObject) as LabObjectChem;
		// Skips objects that are not chemistry lab objects and tubes already linked to more than
		// one object.
		if (labShiGuan == null || labShiGuan.linkedTos.Count > 1)
		{
			return;
		}

		GameObject gmeObjTarget = Lab3D.GetChildGameObjectByName(other.gameObject, GUID.TagCaiJIa);
		// Jumps to the tube's origin first, then tweens for 1 second to its clamp point, and abv
		// runs when the tween finishes.
		transform.position = other.transform.position;
		isMoving = true;
		transform.DOMove(gmeObjTarget.transform.position, 1f).OnComplete(abv);
		isJiaChi = true;
	}

	void OnTriggerExit(Collider other)
	{
		// Only leaving the tube currently held releases it; other colliders are ignored.
		if (!isJiaChi || labShiGuan == null)
		{
			return;
		}

		if (other.gameObject != labShiGuan.gmeObj)
		{
			return;
		}

		// Straightens both objects, clears the tube's tilt value and forces a redraw, then drops
		// every grip flag and opens the jaws.
		other.transform.localEulerAngles = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		labShiGuan.intDates[0] = 0;
		labShiGuan.labRongQi.isReDrawAll = true;
		labShiGuan = null;
		canJiaChi = false;
		isJiaChi = false;
		JiaZiLeft.transform.localEulerAngles = new Vector3(0, 90, 0);
		JiaZiRight.transform.localEulerAngles = new Vector3(0, 90, 0);
	}

	//----------由关联物体查找关联属性并更新关联属性位置---------
	public void UpdateLinkByPropertys()
	{
		//基于物体中心的关联属性，一个
		labObj.linkByPropertys[0].position = LinkByCenter.transform.position;
	}

	//----------由带关联属性的物体更新关联属性位置---------
	public void UpdateLinkToPropertys()
	{
		//所有连线的位置
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	//----------设置和某物体关联属性绑定的其它物体的位置---------
	public void UpdateTransFormForLink()
	{
		// While the clamp is being dragged (mouse state 1 on ResUse), links do not pull it back.
		if (gameObject.layer == LayerMask.NameToLayer(GUID.TagResUse) && Lab3D.mouseState == 1)
		{
			return;
		}

		foreach (Lab3D.LinkedTo current in labObj.linkedTos)
		{
			// Ordinary links place the clamp at the link point plus the stored offset.
			// GUID.TagShiGuanJiao_Nei links only align z with the linked object, and only on
			// ResUse or when it is the sole link.
			if (current.linkType != GUID.TagShiGuanJiao_Nei)
			{
				labObj.gmeObj.transform.position = current.linkByProperty.position + current.relativePosition;
				continue;
			}
			if (labObj.gmeObj.layer == LayerMask.NameToLayer(GUID.TagResUse) || labObj.linkedTos.Count == 1)
			{
				GameObject gmeObjTo = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
				labObj.gmeObj.transform.position.y, gmeObjTo.transform.position.z);
			}
		}
    }

    /// <summary>
    /// Tween completion: enables the link point before UpdateLinkTos so the link can form, then
    /// repositions the clamp from the new link.
    /// </summary>
    private void abv()
    {
		canJiaChi = true;
		isMoving = false;
		foreach (Lab3D.LinkByProperty current in labObj.linkByPropertys)
		{
			current.isEnable = true;
		}

		Lab3D.UpdateLinkTos(labObj);

		UpdateTransFormForLink();
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
    }
}
