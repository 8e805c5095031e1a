/*
 * Registers the object as a box in the shared Lab3D.labObjs list, then keeps it inside its
 * position limits every frame. While it sits in a container whose name starts with "Blog", it sets
 * that container's reaction speed from how far it moved since the last check. Update depends on
 * labObj and gmeBody, so it needs Awake to have run first. The body child is re-posed once, on the
 * first frame that the object is on the "Filter" layer while Lab3D.mouseState is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class chm_chu_081_YanBoBang_S : MonoBehaviour
{
	Vector3 oldPos, newPos;

	private GameObject gmeBody;
	//rong qi xin xi
	private LabObject labObj = null;

	private bool isFirstMove = true;
	private bool _YboBangTc;

	void Awake()
	{
		//rong qi xin xi
		//Part 1 
		name = "Box" + Lab3D.ObjNameNO; Lab3D.ObjNameNO++;
		gmeBody = Lab3D.GetChildGameObjectByName(gameObject, "gmeBody");
		labObj = new LabObject();
		labObj.gmeObj = gameObject;
		labObj.name = name;
		labObj.parentName = string.Empty;
		//Part 2
		labObj.prefabName = string.Empty;
		labObj.type = LabObjectType.Box;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		//Limit' condition
		//Part 1
		labObj.limitPXType = ColliderLimitType.Custom;
		labObj.limitPYType = ColliderLimitType.Custom;
		labObj.limitPZType = ColliderLimitType.System;
		// X stays 0.04 inside each desktop edge, and Y runs from the desktop's lowest point up to
		// 0.30 above it.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, 0);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMin.y + 0.30f, Lab3D.labScene.desktopMax.z);
		//Part 2
		labObj.limitEXType = ColliderLimitType.System;
		labObj.limitEYType = ColliderLimitType.System;
		labObj.limitEZType = ColliderLimitType.System;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		//Add' default
		Lab3D.labObjs.Add(labObj);
	}
	void Start()
	{
		oldPos = this.gameObject.transform.position;
		newPos = this.gameObject.transform.position;
	}
	void Update()
	{
		LabObjectChem fanYingLab;

		Lab3D.FixPosition(labObj);
		if (isFirstMove == true)
		{
			if (gameObject.layer == LayerMask.NameToLayer("Filter"))
			{
				if (Lab3D.mouseState == 1)
				{
					gmeBody.transform.localPosition = new Vector3(0.00816f, 0.04f, 0f);
					gmeBody.transform.localEulerAngles = new Vector3(0, 180f, 0);
					isFirstMove = false;
				}
			}
		}
		float toolDistance;
		fanYingLab = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gameObject.transform.position, out toolDistance);
		if (fanYingLab == null)
		{
			return;
		}
		if (!fanYingLab.name.StartsWith("Blog"))
		{
			return;
		}
		// oldPos only advances here, so after time spent outside a "Blog" container the first
		// distance is measured from the last frame spent inside one.
		newPos = this.gameObject.transform.position;
		float dis = Vector3.Distance(newPos, oldPos);
		// Moving more than 0.002 in one frame, for example 0.005, gives speed 10, and holding
		// still gives 1.
		if ((dis > 0.002f))
		{
			fanYingLab.chemContainer.fanYingSpeed = 10f;
		}
		else
		{
			fanYingLab.chemContainer.fanYingSpeed = 1f;
		}
		oldPos = newPos;
	}
}
