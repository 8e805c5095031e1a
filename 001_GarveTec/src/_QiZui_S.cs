/*
 * Registers a lab scene object with the shared Lab3D registry on Awake: a kinematic, gravity-free
 * rigidbody whose position limits come from the scene's desktop bounds, with one "Property" link
 * point at its QiZuiKou child. Start restores the recorded initial transform and physics flags.
 * Each Update sets physics by layer and mouse state, refreshes the link point, lets Lab3D resolve
 * links, moves the object to match them, then applies position and velocity fixes. Link points are
 * refreshed again afterwards so they match the final position.
 */
using UnityEngine;

public class _QiZui_S : MonoBehaviour
{
	GameObject gmeObjMain;
	GameObject gmeBody;
	GameObject gmeQiZuiKou;
	LabObject labObj;

	void Awake()
	{
		gmeObjMain = gameObject;
		// The shared counter is read and then incremented, so each instance gets a distinct name
		// such as QiZui_0, then QiZui_1.
		gmeObjMain.name = "QiZui_" + Lab3D.ObjNameNO++;
		gmeBody = Lab3D.GetChildGameObjectByName(gameObject, "Body");
		gmeQiZuiKou = Lab3D.GetChildGameObjectByName(gameObject, "QiZuiKou");

		labObj = new LabObject
		{
			gmeObj = gmeObjMain,
			name = gmeObjMain.name,
			parentName = string.Empty,
			type = "Lab_QiZui",

			isRigidbody = true,
			isKinematic = true,
			isUseGravity = false,

			position0 = transform.position,
			eulerAngles0 = transform.eulerAngles,
			scale0 = transform.localScale,

			isCastShadows = false,
			limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z),
			limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z),
			limitEXType = 1,
			limitEYType = 1,
			limitEZType = 1,
			limitPXType = 2,
			limitPYType = 2,
			limitPZType = 2,
			limitMinEulerAngles = new Vector3(0, 0, 0),
		};


		Lab3D.LinkToProperty linkToProperty0;
		linkToProperty0 = new Lab3D.LinkToProperty
		{
			linkType = "Property",
			linkNameSW = "QiZuiKou",		
			position = gmeQiZuiKou.transform.position,
	
			xRevType = 1,
			yRevType = 1,
			zRevType = 1,
			rangeMin = new Vector3(0.0124f, 0.0f, 0.0f),
			
		};
		// The link point starts at QiZuiKou's position, and UpdateLinkToPropertys moves it with
		// the object.
		labObj.linkToPropertys.Add(linkToProperty0);
		Lab3D.AddTCBoxA(labObj, "Lab_QiZui");

		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu
		{
			menuPosition = new Vector3(30.0f, 30.0f, 0.0f),
			iCount = 1,
			strMenu = new string[1] { "清空气嘴" },
			iMenuState = new int[1] { 1 }
		};
		labObj.settingDialogName = "Dialog_QiZui";

		Lab3D.labObjs.Add(labObj);
	}

	// Use this for initialization
	void Start ()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		// Rotation is reset to identity before applying the stored angles, so no earlier rotation
		// leaks in.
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
		// Calling Update here applies the physics and link handling once before the first regular
		// frame.
		Update();
	}


	void Update ()
	{
		// On the lab_object layer with mouseState 1, physics is suspended and velocity zeroed.
		// Otherwise the stored flags return and only vertical velocity is kept.
		if (gmeObjMain.layer == LayerMask.NameToLayer("lab_object") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
			}
		}
		else
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
			}
		}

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

	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty p in labObj.linkToPropertys)
		{
			p.position = gmeQiZuiKou.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		if (gmeObjMain.layer == LayerMask.NameToLayer("lab_object") && Lab3D.mouseState == 1)
		{
			return;
		}

		// Non-Property links make the body kinematic and move it to the link position. Property
		// links copy only the other object's z, and only when on lab_object or with exactly one
		// link.
		foreach (Lab3D.LinkedTo p in labObj.linkedTos)
		{
			if (p.linkType != "Property")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = p.linkByProperty.position;
				continue;
			}

			if (labObj.gmeObj.layer != LayerMask.NameToLayer("lab_object") && labObj.linkedTos.Count != 1)
			{
				continue;
			}

			// If no object matches the guid, the position is left unchanged.
			if (Lab3D.FindLabObjectByGuid(p.guid) != null)
			{
				GameObject gOtherObj = Lab3D.FindLabObjectByGuid(p.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gOtherObj.transform.position.z);
			}
		}
	}
}
