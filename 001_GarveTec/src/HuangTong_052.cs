/*
 * Registers this object in the Lab3D object list as a rigid body with a two-entry menu and desktop
 * position limits. Each frame it switches between a held pose and a released pose and updates its
 * mass and links. It is held when it is on the "Ignore Raycast" layer while Lab3D.mouseState is 1.
 * While it touches a collider whose name starts with "HuangTong_052" or "CLC2_064", it grows a
 * scratch object under that collider's parent, along local x from the entry point to the current
 * point of the child "TongPoint".
 */
using UnityEngine;

public partial class HuangTong_052 : MonoBehaviour
{
	/// <summary>
	/// oldPos is the carve point at trigger entry, in the other object's parent space, clamped to x
	/// in [-0.1, 0.1]. newPos is the latest sample and lastNewPos is the previous one, used to tell
	/// the direction of travel.
	/// </summary>
	Vector3 oldPos, newPos, lastNewPos;
	private LabObject labObj;
	
	// 入场景前指定材质为body
	public Material MatBody;
	
	public GameObject gmeBodyCube;
	
	private GameObject gmeNieZi; //完成锯材的捏子
	private GameObject gmeCarvePoint;//给材料上色的划线点
	
	private GameObject tmpScratch;//实例化的划痕GmeScratch
	
	private void Awake()
	{
		// ObjNameNO is post-incremented, so showName uses ObjNameNO - 1 to repeat the same number;
		// a counter of 5 gives "_5" in both and leaves the counter at 6.
		gameObject.name = "HuangTong_052_" + Lab3D.ObjNameNO++;
		labObj = new LabObject();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "HuangTong_052_" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;

		labObj.isMenuEnable = false;
		
		Lab3D.AddTCBoxA(labObj, "HuangTong_052_");

        labObj.labMenu = new LabMenu();
		labObj.labMenu.iCount = 2;
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = "Stick";
		labObj.labMenu.menuPosition = new Vector3(35f, 0, 0);
		
		//初始位置和比例初始值
		labObj.position0 = transform.position;
		labObj.scale0 = transform.localScale;
		labObj.eulerAngles0 = transform.eulerAngles;

		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;

		labObj.isKinematic = false;

		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		// The upper y limit allows 3 units above the desktop maximum.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z);
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		// The maximum angles (45, 90, 90) equal the rotation that Update forces while the object
		// is held.
		labObj.limitMaxEulerAngles = new Vector3(45f, 90f, 90f);
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 2;
		labObj.limitEYType = 2;
		labObj.limitEZType = 2;

        // A Rigidbody must be on this GameObject; otherwise GetComponent returns null and reading
        // mass throws.
        labObj.mass = gameObject.GetComponent<Rigidbody>().mass;
		
		Lab3D.labObjs.Add(labObj);
	}
	
	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// Rotation is reset first so eulerAngles0 is applied as an absolute rotation, not added to
		// the current one.
		labObj.gmeObj.transform.rotation = Quaternion.identity; //先把物体旋转为0
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;	

		//刚体
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		gmeNieZi = Lab3D.GetChildGameObjectStartsWith(gameObject, "NieZi_");

		// The trigger handlers dereference gmeCarvePoint, so a child named "TongPoint" must exist.
		gmeCarvePoint = Lab3D.GetChildGameObjectByName(gameObject, "TongPoint");

		oldPos = Vector3.zero;
	}
	
	private void Update()
	{
		if (gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == 1) // 正在拿起
		{
			labObj.gmeObj.transform.rotation = Quaternion.Euler(45f, 90f, 90f);
			
			// While held, the body cube is a trigger, so it passes through objects and raises the
			// trigger callbacks that draw scratches. On release it collides again.
			gmeBodyCube.GetComponent<Collider>().isTrigger = true;
			
			// Raising the minimum y by 0.0742 makes FixPosition keep the tilted, held object above
			// the desktop.
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
				Lab3D.labScene.desktopMin.y + 0.0742f, Lab3D.labScene.desktopMin.z);
			
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else // 放开
		{
			labObj.gmeObj.transform.rotation = Quaternion.Euler(0, 0, 0);
			
			gmeBodyCube.GetComponent<Collider>().isTrigger = false;
			
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
				Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);

			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				// Horizontal velocity is cleared but vertical velocity is kept, so a released
				// object still falls.
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
			}
		}

		//计算整体重量
		labObj.mass = 0f;
		Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
		if (body != null)
		{
			labObj.mass = body.mass;
		}

		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject linkedByObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (Lab3D.mouseState == 1 && linkedByObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast"))
				continue;
			labObj.mass += linkedByObj.mass;
		}

		// Link properties are published, links are applied, position and velocity are clamped,
		// then properties are published again so linked objects see the clamped position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.StartsWith("HuangTong_052") || other.gameObject.name.StartsWith("CLC2_064"))
		{
			//计算划痕点
			oldPos = other.gameObject.transform.parent.InverseTransformPoint(gmeCarvePoint.transform.position);
			//约束划痕点范围
			if (oldPos.x < -0.1f) oldPos.x=-0.1f;
			if(oldPos.x>0.1f) oldPos.x=0.1f;
		
			if (gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == 1)
			{
				// If the object is already held on entry, the first Stay sample is compared
				// against the entry point.
				lastNewPos = oldPos;
			}
		}
	}
	
	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name.StartsWith("HuangTong_052") || other.gameObject.name.StartsWith("CLC2_064"))
		{
			newPos = other.gameObject.transform.parent.InverseTransformPoint(gmeCarvePoint.transform.position);
			// With oldPos.x -0.05 and newPos.x 0.03, the scratch centre x is -0.01.
			float x = (newPos.x + oldPos.x) / 2;
			// A scratch is created while the carve point is within 0.001 of the entry point, that
			// is, at the start of a stroke. It starts at zero scale, so OnTriggerExit removes it
			// if it never grows.
			if (Mathf.Abs(newPos.x - oldPos.x) < 0.001f)
			{
				if (other.gameObject.name.StartsWith("HuangTong_052"))
					tmpScratch = Instantiate(other.transform.parent.GetComponent<Tong_052>().gmeScratch);
				else
					tmpScratch = Instantiate(other.transform.parent.GetComponent<Lv_052>().gmeScratch);
				
				tmpScratch.transform.SetParent(other.gameObject.transform.parent);
				tmpScratch.SetActive(true);
				tmpScratch.transform.localScale = Vector3.zero;
			}

			// The scratch only grows while the point moves away from the entry point. Moving back
			// toward it leaves the scratch at its longest.
			bool isForward = newPos.x > oldPos.x && newPos.x > lastNewPos.x;
			bool isBackward = !(newPos.x > oldPos.x) && newPos.x < lastNewPos.x;
			if (isForward || isBackward)
			{
				// Scratches are drawn only while newPos.x is inside ±0.08.
				if (tmpScratch != null && newPos.x > -0.08f && newPos.x < 0.08f)
				{
					tmpScratch.transform.localPosition = new Vector3(x, 0.0046f, 0.003f);
					// The length uses the full 3D distance, not only the x difference.
					float d = Vector3.Distance(oldPos, newPos);
					tmpScratch.transform.localScale = new Vector3(d, 0.001f, 0.002f);
				}
			}

			lastNewPos = newPos;
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name.StartsWith("HuangTong_052") || other.gameObject.name.StartsWith("CLC2_064"))
		{
			// Every zero-scale "Scratch_052" child of the other parent is destroyed, including
			// ones from earlier strokes.
			foreach (Transform k in other.gameObject.transform.parent)
			{
				if (k.name.StartsWith("Scratch_052") && k.localScale == Vector3.zero)
				{
					Destroy(k.gameObject);
				}
			}
			
		}
	}
	
	public void UpdateLinkByPropertys()
	{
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
		// While the object is held, links do not move it.
		if (gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == 1)
		{
			return;
		}
			
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "ConveyorFixed")
			{
				// Links other than "ConveyorFixed" make the body kinematic and pin it at the
				// linked position plus the relative offset.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else //材料连接  ConveyorFixed  工台
			{
				// ConveyorFixed only copies the linked object's z. It applies only when the object
				// is on the "Ignore Raycast" layer or this is its only link, and it skips a linked
				// object that cannot be found.
				if (labObj.gmeObj.layer != LayerMask.NameToLayer("Ignore Raycast") && labObj.linkedTos.Count != 1) continue;
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null) continue;
				GameObject linkByGameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
					labObj.gmeObj.transform.position.y, linkByGameObject.transform.position.z);
			}
		}
	}
}
