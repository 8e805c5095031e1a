/*
 * Registers this object with Lab3D as a LabObjectChem that has desktop movement limits, one
 * link-by point and one link-to entry, and then keeps its transform in step with whatever it is
 * linked to. Awake builds the shared labObj record and adds it to Lab3D.labObjs. Start applies the
 * stored position, rotation and scale. Each Update rescales parts to match a linked object whose
 * name starts with chm_rongqi_A to D, switches rigidbody behaviour while dragging, and snaps the
 * object to its link partner. It refreshes the link positions both before and after the snapping
 * and clamping.
 */
using UnityEngine;

public class chm_chu_SaiZi : MonoBehaviour {

	GameObject linkByCenterDaoGuanLink1;

	GameObject gmeShape;
	GameObject gmeShapeH;
	MeshRenderer meshRenderShapeXiangPiSai;


	GameObject cylinder1;
	GameObject sphere1;
	
	LabObjectChem labObj;
	
	/// <summary>
	/// 初始化
	/// </summary>
	private void Awake() {
		gmeShape = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PiSai");
		meshRenderShapeXiangPiSai=gmeShape.GetComponent<MeshRenderer>();
		// Each instance gets a unique name from the incremented counter. labObj.name copies it
		// below, so this rename has to happen first.
		this.gameObject.name = "chm_chu_SaiZi" + Lab3D.ObjNameNO++;

		//添加连接点 linkByProperty
		linkByCenterDaoGuanLink1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "DaoGuanLink");
		cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, "Cylinder1");
		sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, "Sphere1");
		gmeShapeH = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PiSaiH");

		//添加实验LabObject
		labObj = new LabObjectChem();
		labObj.gmeObj = this.gameObject;
		labObj.name = labObj.gmeObj.name;
		labObj.prefabName = "LabChem/ShiYongZhanShi/chm_chu_SaiZi_zsh";
		labObj.parentName = string.Empty;
		labObj.type = "DaoGuanLink";
		labObj.position0 = this.transform.position;
		labObj.eulerAngles0=this.transform.eulerAngles; 
		labObj.scale0 = this.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		//移动范围
		labObj.limitPXType=2;
		labObj.limitPYType=2;
		labObj.limitPZType=2;
		//移动范围limitMaxPosition和limitMinPosition都是世界坐标
		labObj.limitMinPosition=new Vector3(Lab3D.labScene.desktopMin.x+0.04f, Lab3D.labScene.desktopMin.y+0.01f, Lab3D.labScene.desktopMin.z+0.04f);
		// The limits are world coordinates inset 0.04 on x and z from the desktop edges, and the
		// minimum y is raised 0.01. For example, a desktopMin.x of 0 gives a limitMin.x of 0.04.
		labObj.limitMaxPosition=new Vector3(Lab3D.labScene.desktopMax.x-0.04f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z-0.04f);
		
		//尺缩范围
		labObj.limitEXType=1;
		labObj.limitEYType=1;
		labObj.limitEZType=0;
		
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "Not";
		linkByProperty.linkNameSW = "DaoGuanLink";
		linkByProperty.maxLinkCount = 1;
		// The capture box is ±0.01 on x and y but only ±0.0001 on z, so a partner's z has to match
		// almost exactly for a link to form.
		linkByProperty.rangeMin.x = -0.01f;
		linkByProperty.rangeMax.x = 0.01f;
		linkByProperty.rangeMin.y = -0.01f;
		linkByProperty.rangeMax.y = 0.01f;
		linkByProperty.rangeMin.z = -0.0001f;
		linkByProperty.rangeMax.z = 0.0001f;
		labObj.linkByPropertys.Add(linkByProperty);

		//添加连接 LinkToProperty
		Lab3D.LinkToProperty linkToProperty;
		linkToProperty=new Lab3D.LinkToProperty();
		linkToProperty.linkType="AITCBoxA";
		linkToProperty.linkNameSW="DaoGuanLink";
		linkToProperty.position=gameObject.transform.position;
		linkToProperty.xRevType=1;
		linkToProperty.yRevType=1;
		linkToProperty.zRevType=1;
		linkToProperty.rangeMin.x=0;
		linkToProperty.rangeMin.y=0;
		linkToProperty.rangeMin.z=0;
		linkToProperty.isStrong=true;
		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(labObj, "DaoGuanLink");

		// intDates[0] holds the rotation angle. Start and Update copy it into
		// limitMinEulerAngles.z, and UpdateTransFormForLink overwrites it with the linked
		// partner's angle.
		labObj.intDates.Add(0);//旋转角度

		labObj.isMenuEnable = true;

		//添加菜单 LabMenu
		labObj.labMenu = new LabMenu();
		//菜单ui图片位置
		labObj.labMenu.menuPosition=new Vector3(10,10,0);
		labObj.labMenu.iCount=1;//按钮个数
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.strMenu[0]="AITCBoxA";
		labObj.labMenu.iMenuState=new int[1];
		labObj.labMenu.iMenuState[0]=0;
		//添加到labobjects里
		Lab3D.labObjs.Add(labObj);
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {		
		//1、设置位置
		labObj.gmeObj.transform.position = labObj.position0;
		//2、设置旋转
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		// Resetting to identity first makes the stored Euler angles absolute rather than added to
		// the existing rotation.
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

		labObj.gmeObj.transform.localScale = labObj.scale0;
		
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;//开重力
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		labObj.limitMinEulerAngles = new Vector3(0, 0, labObj.intDates[0]);

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	/// <summary>
	/// 每帧调用
	/// </summary>
	void Update () {
		labObj.limitMinEulerAngles = new Vector3(0, 0, labObj.intDates[0]);

		if (labObj.linkedTos.Count != 0) {
			for (int i = 0; i < labObj.linkedTos.Count; i++) {
				// Partners whose guid no longer resolves are skipped. The same lookup is repeated
				// on the next line.
				if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) == null) {
					continue;
				}
				string linkName = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).name;
				// The first matching prefix wins because of the break. For B and C, the child
				// scales divide out the root's x/z scale: 5/0.78 = 6.410256, 1/0.78 = 1.2820513,
				// 5/0.72 = 6.944444 and 1/0.72 = 1.3888888.
				if (linkName.StartsWith("chm_rongqi_A")) {
					gameObject.transform.localScale = new Vector3(1, 1, 1);
					gmeShapeH.transform.localScale = new Vector3(5, 5, 1.522895f);
					cylinder1.transform.localScale = new Vector3(1, 1, 1);
					break;
				}
				if (linkName.StartsWith("chm_rongqi_B")) {
					gameObject.transform.localScale = new Vector3(0.78f, 1, 0.78f);
					gmeShapeH.transform.localScale = new Vector3(6.410256f, 6.410256f, 1.522895f);
					cylinder1.transform.localScale = new Vector3(1.2820513f, 1, 1.2820513f);
					break;
				}
				if (linkName.StartsWith("chm_rongqi_C")) {
					gameObject.transform.localScale = new Vector3(0.72f, 1, 0.72f);
					gmeShapeH.transform.localScale = new Vector3(6.944444f, 6.944444f, 1.522895f);
					cylinder1.transform.localScale = new Vector3(1.3888888f, 1, 1.3888888f);
					break;
				}
				if (linkName.StartsWith("chm_rongqi_D")) {
					gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					gmeShapeH.transform.localScale = new Vector3(5, 5, 1.522895f);
					cylinder1.transform.localScale = new Vector3(1.3888888f, 1, 1.3888888f);
					break;
				}
			}
		}

		// A layer of Ignore Raycast together with mouseState 1 marks a drag. While dragging, the
		// rigidbody is made to sleep with zero velocity and no gravity.
		if (base.gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == 1) {
			//正在拖拽
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;//开重力
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		// Cylinder1 is visible only while some object is linked to this one through DaoGuanLink.
		if (Lab3D.FindLinkedByByLinkNameSW(labObj, "DaoGuanLink") != null) {
			cylinder1.GetComponent<Renderer>().enabled = true;
		}
		else {
			cylinder1.GetComponent<Renderer>().enabled = false;
		}

		if (Lab3D.isAlwaysShowShadow || base.gameObject.layer == LayerMask.NameToLayer("Ignore Raycast")) {
			meshRenderShapeXiangPiSai.shadowCastingMode=UnityEngine.Rendering.ShadowCastingMode.On;
		}else{
			meshRenderShapeXiangPiSai.shadowCastingMode=UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// The order is: refresh the link positions, let Lab3D update linkedTos, snap to the
		// partner, then clamp and damp. The final refresh makes the link points match the
		// transform at the end of the frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();//更新LinkToProperty
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();//更新LinkToProperty
		// The menu anchor is given the object's world position.
		labObj.labMenu.screen2DCenterPosition = base.gameObject.transform.position;
	}
	/// <summary>
	/// 每帧调用
	/// </summary>
	public void UpdateLinkByPropertys() {
		// Only index 0 is updated, matching the single linkByProperty added in Awake.
		labObj.linkByPropertys[0].position = linkByCenterDaoGuanLink1.transform.position;
	}
	
	/// <summary>
	/// 每帧自动更新LinkToProperty，参与连接的物件都需要添加
	/// </summary>
	public void UpdateLinkToPropertys() {
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}
	/// <summary>
	/// 每帧自动更新LinkedTO的TransForm
	/// </summary>
	public void UpdateTransFormForLink() {
		// While dragging, this returns before any snapping, so the object follows the mouse until
		// it is released.
		if (base.gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == 1) {//如果正在拖拽，那么物体从吸附状态变为BehaviorNone状态，直至拖拽结束。
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			// For a real link, the position becomes the partner's link point plus the stored
			// offset, and the angle is copied from the partner. Rotation is then about z by minus
			// that angle, with an extra -180 when the partner's link point is not DaoGuanLink. For
			// example, an angle of 30 gives -30 or -210.
			if (linkedTo.linkType != "Not") {
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null) {
					labObj.intDates[0] = Lab3D.FindLabObjectByGuid(linkedTo.guid).intDates[0];
				}
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				if(linkedTo.linkByProperty.linkNameSW=="DaoGuanLink"){
					labObj.gmeObj.transform.Rotate(0, 0, -labObj.intDates[0]);
				}
				else {
					labObj.gmeObj.transform.Rotate(0, 0, -180 - labObj.intDates[0]);
				}
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast") || labObj.linkedTos.Count == 1) {
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null) {
					GameObject gmeLabObjectLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLabObjectLink.transform.position.z);
				}
			}
		}
	}
}
