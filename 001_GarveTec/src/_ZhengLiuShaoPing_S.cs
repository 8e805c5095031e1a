/*
 * Sets up a desk object from one of two prefab variants: it registers a LabObject with
 * desk-bounded limits and a center link, then keeps its rigidbody, links and a spinning cut
 * inner-ring mesh in step every frame. Awake finds child objects, renames the object and adds its
 * LabObject to Lab3D.labObjs. Start builds the ring profile mesh that Update cuts each frame.
 * Update clamps position and velocity, freezes the body while it is dragged (Default layer with
 * mouseState 1), applies links, then clamps again.
 */
using System;
using UnityEngine;


public class _ZhengLiuShaoPing_S : MonoBehaviour
{	//--物体相关
	private GameObject gmeObjMain;//物体主体
	private GameObject linkToCenter;//连接到中间
	private GameObject gmeShadowCylinder;//阴影圆柱
	private GameObject gmeBody;//中间
	private MeshRenderer meshRenderShadowCylinder;//阴影圆柱渲染器
	private MeshFilter innerMeshFilter;
	private Mesh initMesh;
	/// <summary>
	/// The ring profile sizes in Start are multiplied by this; a Body x scale of 0.92 gives a
	/// factor of 1.
	/// </summary>
	private float initMeshScale;//物体初始缩放,用于内箍创建
	//------
	private LabObject labObj;
	private string mlType;
	private float halfR;
	void Awake()
	{

		gmeObjMain = gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZhengLiuShaoPing-Center");

		gmeShadowCylinder = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShadowCylinder");
		// The shadow cylinder starts hidden; Update decides each frame whether to show it.
		gmeShadowCylinder.transform.localPosition = new Vector3(0, 30, 0);
		meshRenderShadowCylinder = gmeShadowCylinder.GetComponent<MeshRenderer>();
		meshRenderShadowCylinder.enabled = false;

		// "SY" must be tested first, because any name starting with "ZhengLiuShaoPing-SY" also
		// starts with "ZhengLiuShaoPing-S". A name matching neither leaves mlType null, which is
		// logged below.
		if (gmeObjMain.name.StartsWith("ZhengLiuShaoPing-SY"))
		{
			mlType = "y";
			gmeObjMain.name = "zlssy" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("ZhengLiuShaoPing-S"))
		{
			mlType = "c";
			gmeObjMain.name = "zlss" + Lab3D.ObjNameNO++;
		}

		innerMeshFilter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "InnerMesh").GetComponent<MeshFilter>();
		initMeshScale = gmeBody.transform.localScale.x / 0.92f;

		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = string.Empty;
		if (mlType == "y")
		{
			labObj.prefabName = "ZhengLiuShaoPing-SY";
			labObj.type = "ZhengLiuShaoPing_yuanguiqiangti";
			halfR = 0.04f;
		}
		else if (mlType == "c")//长钢柱体
		{
			labObj.prefabName = "ZhengLiuShaoPing-S";
			labObj.type = "ZhengLiuShaoPing_changgangzhuti";
			halfR = 0.05f;
		}
		else
		{
			Debug.LogError("zlss ml null");
		}
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The x and z bounds are pulled in by halfR so the object stays on the desk, and y keeps
		// the full desk range. For example, desktopMin.x of -1 with halfR 0.05 gives a limit of
		// -0.95.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, 
			Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, 
			Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		Lab3D.LinkToProperty l2p = new Lab3D.LinkToProperty();
		l2p.linkType = "BindToCenterTrans";
		l2p.linkNameSW = "ZhengLiuShaoPing-Center";
		l2p.position = linkToCenter.transform.position;
		l2p.yRevType = 2;
		// The allowed vertical offset of the center link is ±0.035 for the y variant and ±0.045
		// for the c variant.
		if (mlType == "y")
		{
			l2p.rangeMin.y = -0.035f;
			l2p.rangeMax.y = 0.035f;
		}
		else if (mlType == "c")
		{
			l2p.rangeMin.y = -0.045f;
			l2p.rangeMax.y = 0.045f;
		}
		l2p.ryRevType = 1;
		l2p.ry = 0;
		labObj.linkToPropertys.Add(l2p);

		Lab3D.AddTCBoxA(labObj,  "圆筒型 +-");
		Lab3D.labObjs.Add(labObj);
		//------end
	}

	void Start()
	{
		//内箍		
		const int V3N = 30;
		float rtWide = 0.023f * initMeshScale;
		float angle = 0f;
		const float angleStep = Mathf.PI / V3N;
		float[,] v2f = new float[V3N, 2];
		// The first 27 points trace an arc of radius rtWide from angle 0 to 26π/30. Point 0 is
		// (0.002, 0). The last three fixed points carry the profile out to x = 0.0934, scaled.
		for (int i = 0; i < V3N - 3; i++)
		{
			v2f[i, 0] = rtWide - rtWide * Mathf.Cos(angle) + 0.002f;
			v2f[i,1] = rtWide * Mathf.Sin(angle);
			angle += angleStep;
		}		
		v2f[V3N - 3, 0] = 0.048f*initMeshScale;
		v2f[V3N - 3,1] =0.007f * initMeshScale;
		v2f[V3N - 2, 0] = 0.0509f * initMeshScale;
		v2f[V3N - 2,1] = 0.0056f * initMeshScale;
		v2f[V3N - 1, 0] = 0.0934f * initMeshScale;
		v2f[V3N - 1,1] = 0.0056f * initMeshScale;

		initMesh = new Mesh();
		initMesh = LabMesh.CreatMesh(V3N, 6f, v2f, true, true, true);
		innerMeshFilter.mesh = initMesh;
		//------end

		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Runs one Update so the object is already clamped, linked and cut before its first frame.
		Update();
	}

	void Update()
	{
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		// Advances 30 whole degrees per second and wraps at 180; at 7.5 s this is 225 % 180 = 45.
		float cutAngle = (int)(Time.time * 30f) % 180;
		var v3 = new Vector3(0 * initMeshScale, 0.06f * initMeshScale, 0);
		innerMeshFilter.mesh = LabMesh.CreatCutMesh(1, cutAngle, v3, initMesh, innerMeshFilter.mesh);

		var rigBody = labObj.gmeObj.GetComponent<Rigidbody>();
		// While dragged, gravity is off and velocity is zeroed. Otherwise the stored flags are
		// restored and only vertical velocity is kept, which removes horizontal drift.
		if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
		{
			if( rigBody != null )
			{
				rigBody.useGravity = false;
				rigBody.isKinematic = false;
				rigBody.Sleep();
				rigBody.velocity = new Vector3(0, 0, 0);
			}
		}
		else if( rigBody != null )
		{
			rigBody.useGravity = labObj.isUseGravity;
			rigBody.isKinematic = labObj.isKinematic;
			rigBody.WakeUp();
			rigBody.velocity = new Vector3(0,rigBody.velocity.y,0);
		}

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		// Clamps again because the link updates above can move the object outside its limits.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Default"))
		{
			meshRenderShadowCylinder.enabled = true;
		} else {
			meshRenderShadowCylinder.enabled = false;
		}
	}
	public void UpdateLinkByPropertys()
	{
	}
	public void UpdateLinkToPropertys()
	{
		// Copies the center child's world position into the link properties, so linking objects
		// see the current attach point.
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
	}
	
	
	public void UpdateTransFormForLink()
	{
		// Links are not applied while the object is being dragged.
		if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1) return;

		foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos) {
			// For other link types the body turns kinematic and is placed at the linker's position
			// plus the relative offset, minus the center's local position.
			if (linkTo.linkType != "BindToCenterTrans")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition - linkToCenter.transform.localPosition;
				continue;
			}

			// Center binds only align z with the linked object, and only on the Default layer or
			// with exactly one link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count != 1) continue;

			GameObject g = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
			                                               labObj.gmeObj.transform.position.y,
			                                               g.transform.position.z);
		}
	}
}
