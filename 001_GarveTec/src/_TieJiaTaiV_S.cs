/*
 * Builds a lab-scene object from a clamp part and two ring parts, registers it in Lab3D's shared
 * lists, and keeps its link points, part visibility and saved state in step each frame. Awake
 * finds the child objects by name prefix and registers four translate controls and a LabObject
 * with four link-by properties. Start reapplies the transform and part state stored in that
 * LabObject. Update shows or hides parts from intDates, then resizes and turns the clamp root to
 * suit a linked object, then runs the link passes. LateUpdate writes each part's active state and
 * local position back into intDates and vector3Dates, and pins z to a linked object.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class _TieJiaTaiV_S : MonoBehaviour
{
	private GameObject gmeShapeTieJia;
	private GameObject gmeShapeTieQuanSmall;
	private GameObject gmeShapeTieQuanBig;
	private GameObject gmeJiaZi;
	private GameObject gmeCubeTieJia;
	private GameObject gmeCubeS;
	private GameObject gmeCubeB;

	private GameObject tieJiaLinkByCenter;//jiazilinkobj
	private GameObject linkByCenter;
	private GameObject linkByTieJiaTaiQuanS;//tieshangobj
	private GameObject linkByTieJiaTaiQuanB;//tiexiaobj

	private LabObject labObj;

	void Awake()
	{
		// Lab3D.ObjNameNO is a shared counter, so each instance gets its own suffix: with the
		// counter at 4 this object becomes "_TieJiaTaiV_S_4" and the next one gets 5.
		this.gameObject.name = "_TieJiaTaiV_S_" + Lab3D.ObjNameNO;
		Lab3D.ObjNameNO++;

		#region 获取物体
		// The results are used later without null checks, so each of these children must exist
		// under this object.
		gmeShapeTieJia = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "model_jiaziX_Mesh"); 
		gmeShapeTieQuanSmall = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "model_tieshangX_Mesh");
		gmeShapeTieQuanBig = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "model_tiexiaX_Mesh");
		gmeJiaZi = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "jiazi_root");
		gmeCubeTieJia = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Cube_jiazi");
		gmeCubeS = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Cube_tieshang");
		gmeCubeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Cube_tiexia");

		// These four key points give the positions that UpdateLinkByPropertys copies into the four
		// link-by properties.
		tieJiaLinkByCenter = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "KeyPointJia");
		linkByCenter = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "KeyPointBase");
		linkByTieJiaTaiQuanS = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "KeyPointS");
		linkByTieJiaTaiQuanB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "KeyPointB");
		#endregion

		#region TranslateControl
		// The whole object gets a type 1 control, and each of the three parts gets a type 3
		// control with lineBegin at y 0.58. Update later changes the rotate value of this first
		// control.
		Lab3D.TranslateControl tc = new Lab3D.TranslateControl();
		tc.gameObject = base.gameObject;
		tc.type = 1;
		tc.position = new Vector3(0, 0, 0);
		tc.rotate = new Vector3(90, 0, 0);
		tc.isCheckMinMax = false;
		Lab3D.tranCtrls.Add(tc);

		tc = new Lab3D.TranslateControl();
		tc.gameObject = gmeShapeTieJia;
		tc.type = 3;
		tc.position = new Vector3(0, 0, 0);
		tc.rotate = new Vector3(90, 0, 0);
		tc.lineBegin = new Vector3(0, 0.58f, 0);
		tc.isCheckMinMax = false;
		Lab3D.tranCtrls.Add(tc);
		
		tc = new Lab3D.TranslateControl();
		tc.gameObject = gmeShapeTieQuanSmall;
		tc.type = 3;
		tc.position = new Vector3(0, 0, 0);
		tc.rotate = new Vector3(90, 0, 0);
		tc.lineBegin = new Vector3(0, 0.58f, 0);
		tc.isCheckMinMax = false;
		Lab3D.tranCtrls.Add(tc);

		tc = new Lab3D.TranslateControl();
		tc.gameObject = gmeShapeTieQuanBig;
		tc.type = 3;
		tc.position = new Vector3(0, 0, 0);
		tc.rotate = new Vector3(90, 0, 0);
		tc.lineBegin = new Vector3(0, 0.58f, 0);
		tc.isCheckMinMax = false;
		Lab3D.tranCtrls.Add(tc);
		#endregion

		#region LabObject
		// position0, eulerAngles0 and scale0 are captured here and reapplied in Start.
		labObj = new LabObject();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.parentName = string.Empty;
		labObj.prefabName = "_TieJiaTaiV_S";
		labObj.type = "LABSCENE_GME_LabResource";
		labObj.position0 = base.transform.position; 
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isMenuEnable = true;
		labObj.isUseGravity = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 1;
		labObj.limitPZType = 2;
		// X is inset by 0.058 on both sides, and z by 0.055 at the near edge and 0.115 at the far
		// edge. Y min and max are both desktopMin.y. For a desktop x range of -1..1, x is allowed
		// from -0.942 to 0.942. LateUpdate rewrites limitPZType and limitMinPosition every frame.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMax.z - 0.115f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		labObj.labMenu = new LabMenu();
		// iCount and both arrays must agree on the same count of two entries.
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = "收回到手中";
		labObj.labMenu.strMenu[1] = "删除";
		labObj.labMenu.iMenuState = new int[ 2 ];
		labObj.labMenu.iMenuState[0] = 0;
		labObj.labMenu.iMenuState[1] = 0;
		labObj.labMenu.menuPosition = new Vector3(0, 0, 0);
		labObj.labMenu.iCount = 2;

		labObj.isKinematic = false;
		labObj.isRigidbody = false;
		labObj.settingDialogName = "DialogV";

		Lab3D.LinkByProperty lbp = null;

		// The order of these four adds fixes indexes 0 Base, 1 S, 2 B and 3 Jia, which Start,
		// UpdateLinkByPropertys and UpdatePartState rely on. Only the Base point accepts power
		// cubes, up to 5 links.
		lbp = new Lab3D.LinkByProperty();
		lbp.linkNameSW = "KeyPointBase";
		lbp.linkType = "LABSCENE_GME_PowerCube";
		lbp.rangeMin.x = -0.055f;
		lbp.rangeMin.z = -0.055f;
		lbp.rangeMin.y = -0.02f;
		lbp.rangeMax.x = 0.055f;
		lbp.rangeMax.z = 0.055f;
		lbp.rangeMax.y = 0.03f;
		lbp.maxLinkCount = 5;
		labObj.linkByPropertys.Add(lbp);

		lbp = new Lab3D.LinkByProperty();
		lbp.linkNameSW = "KeyPointS";
		lbp.linkType = "LABSCENE_GME_LabResource";
		lbp.rangeMin.x = -0.0375f;
		lbp.rangeMin.z = -0.0375f;
		lbp.rangeMin.y = -0.02f;
		lbp.rangeMax.x = 0.0375f;
		lbp.rangeMax.z = 0.0375f;
		lbp.rangeMax.y = 0.03f;
		lbp.maxLinkCount = 1;
		labObj.linkByPropertys.Add(lbp);

		lbp = new Lab3D.LinkByProperty();
		lbp.linkNameSW = "KeyPointB";
		lbp.linkType = "LABSCENE_GME_LabResource";
		lbp.rangeMin.x = -0.045f;
		lbp.rangeMin.z = -0.045f;
		lbp.rangeMin.y = -0.02f;
		lbp.rangeMax.x = 0.045f;
		lbp.rangeMax.z = 0.045f;
		lbp.rangeMax.y = 0.03f;
		lbp.maxLinkCount = 1;
		labObj.linkByPropertys.Add(lbp);

		lbp = new Lab3D.LinkByProperty();
		lbp.linkNameSW = "KeyPointJia";
		lbp.linkType = "LABSCENE_GME_LabResource";
		// Unlike the other points, the y range here is 0..0, leaving only the ±0.03 x/z tolerance.
		lbp.rangeMin.x = -0.03f;
		lbp.rangeMin.z = -0.03f;
		lbp.rangeMin.y = 0;
		lbp.rangeMax.x = 0.03f;
		lbp.rangeMax.z = 0.03f;
		lbp.rangeMax.y = 0;
		lbp.maxLinkCount = 1;
		labObj.linkByPropertys.Add(lbp);

		Lab3D.AddTCBoxA(labObj, "LABSCENE_GME_LabResource");

		// intDates hold visibility flags for the clamp, small ring and big ring, in that order:
		// shown, hidden, shown. vector3Dates hold the local positions of the same three parts in
		// the same order.
		labObj.intDates.Add(1);
		labObj.intDates.Add(0);
		labObj.intDates.Add(1);
		labObj.vector3Dates.Add(gmeShapeTieJia.transform.localPosition);
		labObj.vector3Dates.Add(gmeShapeTieQuanSmall.transform.localPosition);
		labObj.vector3Dates.Add(gmeShapeTieQuanBig.transform.localPosition);

		Lab3D.labObjs.Add(labObj);
		#endregion

		// Called here so the link-by positions match the key points before the first Update.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	void Start()
	{
		// The transform is rebuilt from labObj, so anything written into labObj between Awake and
		// Start takes effect here.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// Only the clamp's label cube is toggled with its part. The ring cubes stay as they are.
		if (labObj.intDates[0] == 1)
		{
			gmeShapeTieJia.SetActive(true);
			gmeCubeTieJia.SetActive(true);
		}
		else
		{
			gmeShapeTieJia.SetActive(false);
			gmeCubeTieJia.SetActive(false);
		}

		if (labObj.intDates[1] == 1)
		{
			gmeShapeTieQuanSmall.SetActive(true);
		}
		else
		{
			gmeShapeTieQuanSmall.SetActive(false);
		}

		if (labObj.intDates[2] == 1)
		{
			gmeShapeTieQuanBig.SetActive(true);
		}
		else
		{
			gmeShapeTieQuanBig.SetActive(false);
		}

		// intDates index 0 maps to link-by index 3, while 1 and 2 map to the same indexes.
		labObj.linkByPropertys[3].isEnable = labObj.intDates[0] == 1;
		labObj.linkByPropertys[1].isEnable = labObj.intDates[1] == 1;
		labObj.linkByPropertys[2].isEnable = labObj.intDates[2] == 1;

		gmeShapeTieJia.transform.localPosition = labObj.vector3Dates[0];
		gmeShapeTieQuanSmall.transform.localPosition = labObj.vector3Dates[1];
		gmeShapeTieQuanBig.transform.localPosition = labObj.vector3Dates[2];

		// isRigidbody is false from Awake, so this runs only if labObj was changed before Start.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	void LateUpdate()
	{
		#region Link
		// lt is a link from this object to a LabResource, or null if there is none.
		Lab3D.LinkedTo lt = Lab3D.FindLinkedToByType(labObj, "LABSCENE_GME_LabResource");

		// Both branches apply the same z handling. They differ only in gravity, which is forced
		// off while the object is on the "reference" layer and mouseState is 1.
		if (this.gameObject.layer == LayerMask.NameToLayer("reference") && Lab3D.mouseState == 1)
		{
			if (lt == null)
			{
				labObj.limitPZType = 2;
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
			}
			else
			{
				// When linked, both the z lower limit and this object's z take the linked object's
				// z. A linked object at z 0.3 puts this object at z 0.3 and keeps its x and y.
				labObj.limitPZType = 1;
				if (Lab3D.FindLabObjectByGuid(lt.guid) != null)
				{
					labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(lt.guid).gmeObj.transform.position.z);
					Vector3 pos = this.gameObject.transform.position;
					this.gameObject.transform.position = new Vector3(pos.x, pos.y, Lab3D.FindLabObjectByGuid(lt.guid).gmeObj.transform.position.z);
				}
			}

			// Velocity is zeroed every frame whenever a Rigidbody is present.
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
				Debug.LogError("LABSCENE_GME_LabResource");
			}
		}
		else
		{
			if (lt == null)
			{
				labObj.limitPZType = 2;
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
			}
			else
			{
				labObj.limitPZType = 1;
				// The guid is checked to still resolve, since the linked object may have been
				// deleted.
				if (Lab3D.FindLabObjectByGuid(lt.guid) != null)
				{
					labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(lt.guid).gmeObj.transform.position.z);
					Vector3 pos = this.gameObject.transform.position;
					this.gameObject.transform.position = new Vector3(pos.x, pos.y, Lab3D.FindLabObjectByGuid(lt.guid).gmeObj.transform.position.z);
				}
			}

			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
				Debug.LogError("LABSCENE_GME_LabResource");
			}
		}
		#endregion

		#region Label
		// The label cubes follow the object's x, their own part's y, and a z 0.0844 in front: p.z
		// 0.2 gives 0.2844.
		Vector3 p = this.gameObject.transform.position;
		gmeCubeTieJia.transform.position = new Vector3(p.x, gmeShapeTieJia.transform.position.y, p.z + 0.0844f);
		gmeCubeS.transform.position = new Vector3(p.x, gmeShapeTieQuanSmall.transform.position.y, p.z + 0.0844f);
		gmeCubeB.transform.position = new Vector3(p.x, gmeShapeTieQuanBig.transform.position.y, p.z + 0.0844f);
		#endregion

		#region 拔插
		// This write-back pairs with Update. Update applies intDates to the parts, and any change
		// made to a part's active state elsewhere is recorded here for the next frame.
		if (gmeShapeTieJia.activeSelf)
		{
			labObj.intDates[0] = 1;
		}
		else
		{
			labObj.intDates[0] = 0;
		}

		if (gmeShapeTieQuanSmall.activeSelf)
		{
			labObj.intDates[1] = 1;
		}
		else
		{
			labObj.intDates[1] = 0;
		}

		if (gmeShapeTieQuanBig.activeSelf)
		{
			labObj.intDates[2] = 1;
		}
		else
		{
			labObj.intDates[2] = 0;
		}

		labObj.vector3Dates[0] = gmeShapeTieJia.transform.localPosition;
		labObj.vector3Dates[1] = gmeShapeTieQuanSmall.transform.localPosition;
		labObj.vector3Dates[2] = gmeShapeTieQuanBig.transform.localPosition;
		#endregion
	}

	void Update()
	{
		// The whole frame's work is skipped while Lab3D.isLoading is set.
		if (Lab3D.isLoading)
		{
			return;
		}

		Lab3D.LinkedTo lt = Lab3D.FindLinkedToByType(labObj, "LABSCENE_GME_LabResource");
		// Only this object's own root control is changed: rotate is 90 on x when linked to a
		// LabResource, and 0 otherwise.
		foreach (Lab3D.TranslateControl tc in Lab3D.tranCtrls)
		{
			if (tc.gameObject == base.gameObject)
			{
				if (lt != null)
				{
					tc.rotate = new Vector3(90, 0, 0);
				}
				else
				{
					tc.rotate = new Vector3(0, 0, 0);
				}
			}
		}

		#region 拔插
		// Each call does nothing when the part already matches its flag.
		UpdatePartState(gmeShapeTieJia, labObj.intDates[0] == 1, "KeyPointJia");
		UpdatePartState(gmeShapeTieQuanSmall, labObj.intDates[1] == 1, "KeyPointS");
		UpdatePartState(gmeShapeTieQuanBig, labObj.intDates[2] == 1, "KeyPointB");
		#endregion

		#region 动态调节
		// Every linked-by LabResource is visited, so when several match, the last one in the list
		// sets the clamp. A name matching no prefix leaves the scale unchanged, but the rotation
		// is still reset below.
		for (int w = 0; w < labObj.linkedBys.Count; w++)
		{
			if (labObj.linkedBys[w].linkType != "LABSCENE_GME_LabResource")
			{
				continue;
			}

			LabObject lo = Lab3D.FindLabObjectByGuid(labObj.linkedBys[w].linkByGuid);
			if (lo == null)
			{
				continue;
			}

			string loName = lo.name;
			if (loName.StartsWith("PREFIX_01"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.65f, 1, 1);
			}
			else if (loName.StartsWith("PREFIX_02"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.75f, 1, 1);
			}
			else if (loName.StartsWith("PREFIX_03"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.95f, 1, 1);
			}
			else if (loName.StartsWith("PREFIX_04"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.65f, 1, 1);
			}
			else if (loName.StartsWith("PREFIX_05"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.85f, 1, 1);
			}
			else if (loName.StartsWith("PREFIX_06"))
			{
				gmeJiaZi.transform.localScale = new Vector3(1.08f, 1, 1);
			}
			else if (loName.StartsWith("PREFIX_07"))
			{
				gmeJiaZi.transform.localScale = new Vector3(1.2f, 1, 1);
			}
			else if (loName.StartsWith("PREFIX_08"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.95f, 1, 1);
			}
			else if (loName.StartsWith("PREFIX_09"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.95f, 1, 1);
			}

			// The rotation is reset before each Rotate so angles don't add up across frames. For a
			// PREFIX_10 object with intDates[0] = 45, the clamp ends up turned 45° about z.
			gmeJiaZi.transform.rotation = Quaternion.identity;
			if (loName.StartsWith("PREFIX_10"))
			{
				gmeJiaZi.transform.Rotate(0, 0, lo.intDates[0]);
			}
			else if (loName.StartsWith("PREFIX_07") || loName.StartsWith("PREFIX_08"))
			{
				gmeJiaZi.transform.Rotate(0, 0, 90);
			}
			else if (loName.StartsWith("PREFIX_11"))
			{
				gmeJiaZi.transform.Rotate(0, 0, 75);
			}
			else
			{
				gmeJiaZi.transform.Rotate(0, 0, 0);
			}
		}
		#endregion

		// Positions are refreshed before UpdateLinkTos so links are computed from the current key
		// points. They are refreshed again after UpdateTransFormForLink and FixPosition move the
		// object.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		UpdatePartShadows(gmeShapeTieJia);
		UpdatePartShadows(gmeShapeTieQuanSmall);
		UpdatePartShadows(gmeShapeTieQuanBig);
	}

	/// <summary>
	/// Showing a part restores scale 1. Hiding it shrinks the part to 0.0001 on every call, even if
	/// it is already inactive. The link work below runs only when the active state actually
	/// changes.
	/// </summary>
	private void UpdatePartState(GameObject part, bool isShown, string linkNameSW)
	{
		if (isShown)
		{
			if (part.activeSelf)
			{
				return;
			}
			part.SetActive(true);
			part.transform.localScale = new Vector3(1, 1, 1);
		}
		else
		{
			part.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
			if (!part.activeSelf)
			{
				return;
			}
			part.SetActive(false);
		}

		Lab3D.UpdatePlayerAndPlayerControl();
		// The link point whose name equals linkNameSW is switched; the three names passed in are
		// all registered in Awake.
		foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
		{
			if (lbp.linkNameSW == linkNameSW)
			{
				lbp.isEnable = isShown;
			}
		}
		// Links are cleared for the whole scene and rebuilt for every lab object, so any link that
		// ended on a point just switched off is dropped.
		Lab3D.RemoveAllLinkeds();
		foreach (LabObject lo in Lab3D.labObjs)
		{
			Lab3D.UpdateLinkTos(lo);
		}
	}

	private void UpdatePartShadows(GameObject part)
	{
		// Only direct children are checked. Shadows are cast when the part is on the "reference"
		// layer or when Lab3D.isAlwaysShowShadow is set.
		bool castShadows = part.layer == LayerMask.NameToLayer("reference") || Lab3D.isAlwaysShowShadow;
		foreach (Transform child in part.transform)
		{
			MeshRenderer mr = child.gameObject.GetComponent<MeshRenderer>();
			if (mr != null)
			{
				mr.shadowCastingMode = castShadows ? ShadowCastingMode.On : ShadowCastingMode.Off;
			}
		}
	}

	public void UpdateLinkByPropertys()
	{
		#region LinkByProperty
		// These indexes depend on the add order in Awake.
		labObj.linkByPropertys[0].position = linkByCenter.transform.position;
		labObj.linkByPropertys[1].position = linkByTieJiaTaiQuanS.transform.position;
		labObj.linkByPropertys[2].position = linkByTieJiaTaiQuanB.transform.position;
		labObj.linkByPropertys[3].position = tieJiaLinkByCenter.transform.position;
		#endregion
	}

	public void UpdateLinkToPropertys()
	{
		// Every link-to property is placed at the root position.
		foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
		{
			ltp.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Skipped in the same layer and mouse state where LateUpdate zeroes gravity.
		if (this.gameObject.layer == LayerMask.NameToLayer("reference") && Lab3D.mouseState == 1)
		{
			return;
		}

		foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
		{
			if (lt.linkType != "LABSCENE_GME_LabResource")
			{
				// A non-LabResource link sets the whole position to the link point plus the stored
				// offset. With several such links, the last one wins.
				labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
				continue;
			}

			// For a LabResource link, only z is copied, and only if the object is on the
			// "reference" layer or has exactly one link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("reference") && labObj.linkedTos.Count != 1)
			{
				continue;
			}

			LabObject lo = Lab3D.FindLabObjectByGuid(lt.guid);
			if (lo == null)
			{
				continue;
			}

			GameObject linkedObj = lo.gmeObj;
			Vector3 p = labObj.gmeObj.transform.position;
			labObj.gmeObj.transform.position = new Vector3(p.x, p.y, linkedObj.transform.position.z);
		}
	}
}
