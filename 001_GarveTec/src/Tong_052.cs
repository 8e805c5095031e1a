using UnityEngine;

public partial class Tong_052 : MonoBehaviour
{
	/// <summary>
	/// Scratch endpoints in the local space of the touched part's parent: oldPos is where the carve
	/// point entered, newPos is where it is this frame, and lastNewPos is where it was on the
	/// previous trigger frame.
	/// </summary>
	Vector3 oldPos, newPos, lastNewPos;
	private LabObject labObj;						
	public Material MatBody;
	public GameObject gmeBodyCube;
	private GameObject gmeNieZi;
	public GameObject gmeScratch;
	private GameObject gmeCarvePoint;	
	private GameObject tmpScratch;
	private GameObject gmeBody;						

	private void Awake()
	{	
		gmeBody = Lab3D.GetChildGameObjectByName(gameObject, "Tong_052");

		labObj = new LabObject();
		labObj.gmeObj = gameObject;
		labObj.mass = GetComponent<Rigidbody>().mass;
		
		// The counter is read and then incremented, so name and showName share one number: with
		// ObjNameNO at 5, both become "Tong5" and the counter is left at 6.
		labObj.name = gameObject.name = "Tong" + Lab3D.ObjNameNO++;
		labObj.showName = "Tong" + (Lab3D.ObjNameNO - 1);
		labObj.isRigidbody = true;
		labObj.isKinematic = false;
		labObj.isUseGravity = true;
		labObj.isCastShadows = true;
		labObj.parentName = string.Empty;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		// The upper position bound is the desktop top raised by 3 on y only.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z);

		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		labObj.limitMaxEulerAngles = new Vector3(45, 90, 90);

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 2;
		labObj.limitEYType = 2;
		labObj.limitEZType = 2;

		Lab3D.AddTCBoxA(labObj, "Tong");

		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = "炸斷";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;

		// Registration comes last, once the limits and the menu are filled in.
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{	
		// The stored start transform is reapplied: rotation is reset to identity before Rotate, so
		// eulerAngles0 is not added onto an existing rotation.
		labObj.gmeObj.transform.position = labObj.position0;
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
		
		gmeNieZi = Lab3D.GetChildGameObjectStartsWith(gameObject, "NieZi_052_");
		gmeCarvePoint = Lab3D.GetChildGameObjectByName(gameObject, "CarvePoint");
				
		oldPos = Vector3.zero;
	}

	private void Update()
	{
		// On the Ignore Raycast layer with mouseState 1, the tong is held at a fixed tilt. Its
		// body becomes a trigger so it can pass into other colliders and raise OnTrigger events.
		// Its lower y bound is lifted, and gravity and velocity are cancelled.
		if ((gameObject.layer == LayerMask.NameToLayer("Ignore Raycast")) && (Lab3D.mouseState == 1))
		{
			labObj.gmeObj.transform.rotation = Quaternion.Euler(45, 90, 90);
			gmeBody.GetComponent<Collider>().isTrigger = true;

			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.0742f, Lab3D.labScene.desktopMin.z);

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
			// Otherwise it stands upright and solid, and only vertical velocity is kept, so it can
			// fall but not slide sideways.
			labObj.gmeObj.transform.rotation = Quaternion.Euler(0, 0, 0);
			gmeBody.GetComponent<Collider>().isTrigger = false;

			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);

			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();

				Rigidbody rigTemp = labObj.gmeObj.GetComponent<Rigidbody>();
				rigTemp.velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
			}
		}

		// Mass is rebuilt every frame from this rigidbody plus each linked object. A linked object
		// is left out only while mouseState is 1 and it is on the Ignore Raycast layer.
		labObj.mass = 0;
		Rigidbody rigBody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigBody != null)
		{
			labObj.mass = rigBody.mass;
		}

		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject linkedByObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if ((Lab3D.mouseState != 1) || (linkedByObj.gmeObj.layer != LayerMask.NameToLayer("Ignore Raycast")))
			{
				labObj.mass += linkedByObj.mass;
			}
		}

		// Link properties are refreshed before the link and position updates, then again
		// afterwards, so linked objects read the clamped position.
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
		if (!other.gameObject.name.StartsWith("CarvePointP_052")) return;

		// The entry point is clamped to x in [-0.1, 0.1], so an entry at x = 0.13 starts the
		// scratch at 0.1.
		oldPos = other.gameObject.transform.parent.InverseTransformPoint(gmeCarvePoint.transform.position);
		if (oldPos.x > 0.1f)
		{
			oldPos.x = 0.1f;
		}
		else if (oldPos.x < -0.1f)
		{
			oldPos.x = -0.1f;
		}

		if (gameObject.layer != LayerMask.NameToLayer("Ignore Raycast")) return;
		// lastNewPos starts equal to oldPos, so no scratch is spawned until the carve point
		// actually moves.
		if (Lab3D.mouseState == 1)
		{
			lastNewPos = oldPos;
		}	
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name.StartsWith("CarvePointP_052"))
		{
			float xPos, length;

			newPos = other.gameObject.transform.parent.InverseTransformPoint(gmeCarvePoint.transform.position);
			xPos = (newPos.x + oldPos.x) / 2;

			// 创建刻痕
			if ((Mathf.Abs(newPos.x - oldPos.x) < 0.001f) && (lastNewPos != newPos))
			{
				tmpScratch = Instantiate(other.transform.parent.GetComponent<Lv_052>().gmeScratch);
				tmpScratch.transform.SetParent(other.gameObject.transform.parent);
				tmpScratch.SetActive(true);
				// Zero scale hides the copy until it is first grown.
				tmpScratch.transform.localScale = Vector3.zero;
			}

			//创建广度
			bool isGrowing = (newPos.x > oldPos.x) ? (newPos.x > lastNewPos.x) : (newPos.x < lastNewPos.x);
			if (isGrowing && (tmpScratch != null) && (newPos.x > -0.08f) && (newPos.x < 0.08f))
			{
				// The scratch is centred between start and current point, and its length is their
				// full 3D distance. Growth stops beyond x = ±0.08.
				tmpScratch.transform.localPosition = new Vector3(xPos, 0.0046f, 0);
				length = Vector3.Distance(oldPos, newPos);
				tmpScratch.transform.localScale = new Vector3(length, 0.001f, 0.002f);
			}

			lastNewPos = newPos;
		}
	}

	public void UpdateLinkByPropertys()
	{

	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Each link property mirrors this object's world position.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{			
		// No link-driven moves happen while the tong is held.
		if ((gameObject.layer == LayerMask.NameToLayer("Ignore Raycast")) && (Lab3D.mouseState == 1)) return;
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType == "bottom")
			{
				// A bottom link aligns z with the object below when this object is on the Ignore
				// Raycast layer or has exactly one link.
				if ((labObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast")) || (labObj.linkedTos.Count == 1))
				{
					if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
					{
						GameObject gmeByBody = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
						labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeByBody.transform.position.z);
					}
				}
			}
			else
			{
				Vector3 movePos;

				// Any other link makes the tong kinematic and places it at the linked property's
				// position plus its stored offset.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				movePos = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				labObj.gmeObj.transform.position = movePos;
			}
		}
	}		
}
