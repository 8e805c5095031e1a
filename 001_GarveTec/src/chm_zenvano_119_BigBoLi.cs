/*
 * Sets up a tall glass container as a lab object. Awake builds its LabObjectChem record, link
 * point and position limits and adds it to Lab3D.labObjs. Start fills the labRongQi step tables,
 * creates the initial meshes, sets the maximum volume and restores the saved transform. Each
 * frame, Update switches the Rigidbody between drag and rest handling, redraws the contents
 * through DrawAll and runs the link pass, refreshing link positions before and after the links and
 * position fixes are applied.
 */
using UnityEngine;

public class chm_zenvano_119_BigBoLi : MonoBehaviour
{
	private GameObject gmeObjMain;
	private LabObjectChem labObj;
	private GameObject linkByCenter;

	private GameObject gmeLiquidMesh;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	private GameObject[] gmeSolidMeshKeLi;

	void Awake()
	{
		linkByCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkByCenter");
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "YeTi_Mesh_Obj");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiTi_Mesh_Obj");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "ZenvanoBoLi_JinShu_Mesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "ZenvanoBoLi_FenMo_Mesh");
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "KeLi" + i);
		}
		gmeObjMain = gameObject;
		// The counter is post-incremented, so with ObjNameNO at 5 the name is "ZenvanoBoLi5", the
		// counter becomes 6, and the display name below uses 6 - 1 = 5 to match.
		gmeObjMain.name = "ZenvanoBoLi" + (Lab3D.ObjNameNO++);
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.showName = "高玻璃容器" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;

		labObj.isRigidbody = false;;
		labObj.isUseGravity = true;;
		labObj.isKinematic = false;
		// A Rigidbody must already be attached, or this line throws during Awake.
		labObj.mass = gmeObjMain.GetComponent<Rigidbody>().mass;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The floor limit sits 3/1000 = 0.003 above the desktop minimum; the other bounds are the
		// desktop bounds as they are.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 3 / 1000f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "TCBoxA";
		linkByProperty.linkNameSW = "LinkByCenter";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.04f; linkByProperty.rangeMax.x = 0.04f;
		linkByProperty.rangeMin.y = -0.01f; linkByProperty.rangeMax.y = 0.02f;
		linkByProperty.rangeMin.z = -0.04f; linkByProperty.rangeMax.z = 0.04f;
		// The code refers to this link point as linkByPropertys[0], and UpdateLinkByPropertys
		// moves it to the LinkByCenter child.
		labObj.linkByPropertys.Add(linkByProperty);
		Lab3D.AddTCBoxA(labObj, "TCBoxA");

		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		labObj.labRongQi.HRCount = 3;
		labObj.labRongQi.degStep = 6;
		// The table has HRCount rows of two values, so it must be allocated after HRCount is set;
		// with i = 1 the entries are 0.002, 0.002, 0.01, 0.03, 0.2 and 0.03.
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		int i = 1;
		labObj.labRongQi.HRStep[0, 0] = 2 / 1000f * i;
		labObj.labRongQi.HRStep[0, 1] = 2 / 1000f * i;
		labObj.labRongQi.HRStep[1, 0] = 10 / 1000f * i;
		labObj.labRongQi.HRStep[1, 1] = 30 / 1000f * i;
		labObj.labRongQi.HRStep[2, 0] = 200 / 1000f * i;
		labObj.labRongQi.HRStep[2, 1] = 30 / 1000f * i;

		labObj.labRongQi.CreatInitMesh(true, true, true);

		labObj.labRongQi.HVCount = 3;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 2 / 1000f;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 3 / 1000f;
		labObj.labRongQi.HVStep[1, 1] = 0.5f;
		labObj.labRongQi.HVStep[2, 0] = 0.2f;
		labObj.labRongQi.HVStep[2, 1] = 180f;

		// The last HVStep row's second value is scaled by 0.000001, so 180 becomes 0.00018; HVStep
		// must be filled before this line.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.gmeObj.transform.position = labObj.position0;
		// Rotation is reset to identity first, so Rotate applies the saved Euler angles absolutely
		// rather than on top of the current rotation.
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
	}

	void Update()
	{
		if (gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.DragLayerName) && Lab3D.mouseState == Lab3D.MouseState.Drag)
		{
			// While dragged, gravity is off, the body sleeps and its velocity is zeroed, so
			// physics does not pull against the drag.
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
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				// After a drag, horizontal velocity is cleared and only the vertical part is kept,
				// so the object settles without sliding.
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
			}
		}

		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

		// Link points are refreshed before Lab3D.UpdateLinkTos so it reads this frame's positions,
		// and again after the position fixes because those can move the object.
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
		foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		if (gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.DragLayerName) && Lab3D.mouseState == Lab3D.MouseState.Drag)
		{
			// While dragged, the drag sets the position, so links do not move the object.
			return;
		}
		foreach(Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "TCBoxA")
			{
				// Non-TCBoxA links place the object at the linked point plus its stored offset.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// A TCBoxA link is applied only when the object is on the drag layer or has exactly
			// one link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer(Lab3D.DragLayerName) && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
			{
				GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				// Only z is taken from the linked object; x and y stay as they are.
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
			}
		}
	}
}
