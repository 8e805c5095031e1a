/*
 * Registers this object with the shared Lab3D scene on Awake. It gets desktop-relative position
 * limits, limit types and one link point that accepts a single "LightProbe" attachment. Start
 * restores the stored transform, clamps it and runs Update once by hand. Each frame, Update resets
 * the upper position limit from what is linked to this object, switches Rigidbody settings by
 * layer and Lab3D.mouseState, and shows Cylinder only while a LightProbe is linked. It then places
 * the object on what it is linked to and clamps it, refreshing link-point positions before and
 * after.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_028_WanDaoGuan : MonoBehaviour
{

	LabObject labObj;

	GameObject gmeBody;

	public GameObject linkByCenter;
	public GameObject Cylinder;

	// Awake is called when the script instance is being loaded.
	void Awake()
	{
		/* 常规 ======================================*/
		gameObject.name = "zenvano_28_ObjNO_" + Lab3D.ObjNameNO++;
		labObj = new LabObject();
		labObj.gmeObj = this.gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "zenvano_28_obj_" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		/* ----------------------------------------*/



		/* 位置====================================*/
		labObj.position0 = transform.position;
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.91f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.05f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 1.09f, 0.54f, Lab3D.labScene.desktopMax.z - 0.05f);
		/* ----------------------------------------*/



		/* 旋转====================================*/
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.limitMinEulerAngles = new Vector3(-90, 0, 0);
		/* ----------------------------------------*/



		/* 缩放====================================*/
		labObj.scale0 = transform.localScale;
		/* ----------------------------------------*/



		/*物理 =====================================*/
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.mass = 0;
		/* ----------------------------------------*/



		/* 专项 =====================================*/
		labObj.isCastShadows = true;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// limitEXType doubles as a one-shot flag in Update: the first frame on the "物理老鼠属性" layer
		// with mouseState 1 raises the minimum y offset from 0.005 to 0.02 and sets this to 1, so
		// it does not happen again.
		labObj.limitEXType = 0;
		labObj.limitEZType = 0;
		labObj.limitEYType = 0;
		/* ----------------------------------------*/



		/* 连接*====================================*/
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "灯光类型";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.linkNameSW = "LightProbe";
		// The range is ±0.01 in x and y but only ±0.0001 in z.
		linkByProperty.rangeMin.x = -0.01f;
		linkByProperty.rangeMin.y = -0.01f;
		linkByProperty.rangeMin.z = -0.0001f;
		linkByProperty.rangeMax.x = 0.01f;
		linkByProperty.rangeMax.y = 0.01f;
		linkByProperty.rangeMax.z = 0.0001f;

		// UpdateLinkByPropertys writes only to index 0, so this entry must stay first in the list.
		labObj.linkByPropertys.Add(linkByProperty);
		/* ----------------------------------------*/

		Lab3D.AddTCBoxA(labObj, "zenvano_28_ObjNO_");
		labObj.intDates.Add(0);
		Lab3D.labObjs.Add(labObj);
	}

	// Start is called before the first frame update
	void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// Rotation is reset to identity before Rotate so the stored angles are applied from a
		// clean rotation rather than added to the current one.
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
		// Calling Update directly applies the per-frame rules once before the first rendered
		// frame.
		Update();
	}

	// Update is called once per frame
	void Update()
	{
		if (labObj.limitEXType == 0)
		{
			if (gameObject.layer == LayerMask.NameToLayer("物理老鼠属性") && Lab3D.mouseState == 1)
			{
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.91f, Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z + 0.05f);
				labObj.limitEXType = 1;
			}
		}

		// With exactly one linked-by entry, the y cap sits 0.08 below that object; at y 0.60 the
		// cap is 0.52. With zero or several entries the fixed 0.54 cap applies, and the z cap also
		// differs by 0.05.
		if (labObj.linkedBys.Count == 1)
		{
			LabObject linkBack = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid);
			labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 1.09f, linkBack.gmeObj.transform.position.y - 0.08f, Lab3D.labScene.desktopMax.z);
		}
		else
		{
			labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 1.09f, 0.54f, Lab3D.labScene.desktopMax.z - 0.05f);
		}

		// On this layer with mouseState 1 the body is put to sleep with zero velocity. Otherwise
		// the stored flags return and only vertical velocity is kept.
		if (gameObject.layer == LayerMask.NameToLayer("物理老鼠属性") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LightProbe") == null)
		{
			Cylinder.GetComponent<Renderer>().enabled = false;
		}
		else
		{
			Cylinder.GetComponent<Renderer>().enabled = true;
		}

		// Link points are refreshed before Lab3D updates links, then again after placement and
		// clamping, so they match the final transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}


	public void UpdateLinkByPropertys()
	{
		labObj.linkByPropertys[0].position = linkByCenter.transform.position;
	}
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}
	/// <summary>
	/// Places the object from its linkedTos, except on that layer with mouseState 1. Any link type
	/// other than "配合操作" makes the body kinematic and puts the object at the link position plus its
	/// relative offset. "配合操作" copies only z from the linked body, and only on that layer or when
	/// it is the sole link.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (gameObject.layer == LayerMask.NameToLayer("物理老鼠属性"))
		{
			if (Lab3D.mouseState == 1)
			{
				return;
			}
		}
		foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
		{
			if (linkTo.linkType != "配合操作")
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
				continue;
			}
			if (labObj.gmeObj.layer == LayerMask.NameToLayer("物理老鼠属性") || labObj.linkedTos.Count == 1)
			{
				GameObject bodyObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, bodyObj.transform.position.z);
			}
		}
	}
}
