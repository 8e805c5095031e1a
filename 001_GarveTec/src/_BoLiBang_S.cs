/*
 * Registers the game object as a draggable lab item with a liquid container, keeps it upright and
 * still while dragged, and swaps liquid with the containers it touches. Awake builds the
 * LabObjectChem record (limits, a link-to entry, a one-item menu) and adds it to Lab3D.labObjs, so
 * it must run before the shared Lab3D helpers look this object up. Start restores the stored
 * transform and then runs Update once. Each Update marks the container under it as stirred when it
 * moves, refills its own liquid, sets rigidbody state, applies links, clamps the position and
 * refreshes its link positions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Lab3D;
using DG.Tweening;
using static Lab3D;

public class _BoLiBang_S : MonoBehaviour {
  private	LabObjectChem labObj ;
  private	GameObject gmeBody ;
  private	float oldMouseX ;
  private	float oldMouseY ;
	public _BoLiBang_S () {
	}
	void Awake () {
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "烧瓶体");
		// The counter is read and then incremented, so showName reuses the same number: with
		// ObjNameNO at 7 the name becomes "ObjPrefabInst7", the counter 8, and showName ends in 7.
		gameObject.name = "ObjPrefabInst"+Lab3D.ObjNameNO++;//修正名称规则,作为物体标识
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "多口烧瓶" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = String.Empty;
		labObj.prefabName = "多口烧瓶";
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The allowed area is inset 0.005 from the desktop edges in x and z, and the top in y is
		// raised by 1001.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x+0.005f,Lab3D.labScene.desktopMin.y,Lab3D.labScene.desktopMin.z+0.005f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x-0.005f,Lab3D.labScene.desktopMax.y+1001,Lab3D.labScene.desktopMax.z-0.005f);
		labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0,0, 0);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "KuoZhang";
		linkToProperty.linkNameSW = "多口烧瓶";
		linkToProperty.position = gameObject.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin = new Vector3(0,0, 0);
		linkToProperty.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToProperty);
		//加入添加的容器
		Lab3D.AddTCBoxA(labObj,"多口烧瓶");
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30,30,0);
		labObj.labMenu.iCount = 1;
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.iMenuState = new int[1];
		labObj.labMenu.strMenu[0] = "定义";
		labObj.labMenu.iMenuState[0] = 2;
		labObj.settingDialogName = "设置体积";
		Lab3D.labObjs.Add(labObj);
	}

	// Use this for initialization
	void Start () {
		oldMouseX = Lab3D.mouseX;
		oldMouseY = Lab3D.mouseY;
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if(labObj.isRigidbody){
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);//修正位置。
		Lab3D.FixVelocity(labObj);//速度修正到水平。
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Calls Update directly so the drag, link and clamping logic is applied once before the
		// first frame.
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		if(CameraMain_S.IsVR==true){
			if(gameObject.layer ==LayerMask.NameToLayer("物理") && Lab3D.mouseState==1){
				if(transform.eulerAngles != Vector3.zero){
					transform.eulerAngles = Vector3.zero;
				}
				// In VR the old values hold the object's own x and y from the last frame, with a
				// 0.002 threshold; the non-VR branch compares mouse coordinates with a 0.1
				// threshold instead.
				if(Mathf.Abs(oldMouseX - transform.position.x)>0.002f || Mathf.Abs(oldMouseY - transform.position.y)>0.002f){
					LabObjectChem labObjC = LabRongQi.WorldPositionInWitchRongQiInWater(gameObject.transform.position);
					if(labObjC!=null){
						labObjC.labRongQi.isJiaoBan = true;
					}
				}
			}
			// Stored every frame, even when not dragged, so the threshold compares against the
			// previous frame only.
			oldMouseX = transform.position.x;
			oldMouseY = transform.position.y;
		}else{
			if(gameObject.layer ==LayerMask.NameToLayer("物理") && Lab3D.mouseState==1){
				if(transform.eulerAngles != Vector3.zero){
					transform.eulerAngles = Vector3.zero;
				}
				if(Mathf.Abs(oldMouseX - Lab3D.mouseX)>0.1f || Mathf.Abs(oldMouseY - Lab3D.mouseY)>0.1f){
					LabObjectChem labObjC = LabRongQi.WorldPositionInWitchRongQiInWater(gameObject.transform.position);
					if(labObjC!=null){
						labObjC.labRongQi.isJiaoBan = true;
					}
				}
			}
			oldMouseX = Lab3D.mouseX;
			oldMouseY = Lab3D.mouseY;
		}
		// When its own liquid volume is below 0.05, it takes 0.05 from the container found at its
		// position. The found container is passed first here, the reverse of the call in
		// OnTriggerEnter.
		if(labObj.chemContainer.all_yeti_tiji<0.05f){
			LabObjectChem labObjC = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
			if(labObjC!=null){
				LabRongQi.SendYaoPin("烧杯", labObjC.chemContainer, labObj.chemContainer, 0.05f);
			}
		}
		// While dragged, the rigidbody is held still with gravity off. Otherwise gravity and
		// kinematic come back from labObj and only vertical velocity is kept.
		if(gameObject.layer ==LayerMask.NameToLayer("物理") && Lab3D.mouseState==1){
			if(labObj.gmeObj.GetComponent<Rigidbody>()!=null){
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			}
		}else{
			if(labObj.gmeObj.GetComponent<Rigidbody>()!=null){
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,0);//强制坐标飘逸速度为0
			}
		}
		// Links are applied before clamping, and the link-to positions are refreshed afterwards so
		// linked objects read the final clamped position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);//相对位置捆绑。
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);//修正位置。
		Lab3D.FixVelocity(labObj);//速度修正到水平。
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	
	void OnTriggerEnter(Collider other) {
		//注意触发器和碰撞器的检测，如果一个有刚体另一个没有刚体，则检测，如果另一个也有刚体，则不检测。
		//如果只有一个地板有刚体，则正物体接触地板和负物体接触地板均有检测，如果正负物体碰到一起，不检测。
		if(other.name == "液体球"){
			// The 1e-5 check stops transfers from an effectively empty container.
			if(labObj.chemContainer.all_yeti_tiji>1e-5){
				// The lookup uses the liquid object's parent, and as yields null when it is not a
				// LabObjectChem.
				LabObjectChem labObjC = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
				if(labObjC!=null){
					LabRongQi.SendYaoPin("烧杯", labObj.chemContainer, labObjC.chemContainer, 0.05f);
					labObjC.intDates[0] = 1;
				}
			}
		}
	}
	void OnTriggerStay(Collider other) {
		//保持贴近
		if(((other.gameObject.name).Contains("液体球"))){
			if(this.transform.position.y < other.transform.position.y ){
				Vector3 position0 = this.transform.position;
				// If below the other object's centre, it is lifted to 0.0001 above it, keeping x
				// and z.
				this.transform.position = new Vector3(position0.x,other.transform.position.y+0.0001f,position0.z);
				}
		}
	}
	public void UpdateLinkByPropertys(){
	}
	//设置由此关联到的物体。
	public void UpdateLinkToPropertys(){
		foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys){
			// Copies the current position into every link-to entry so objects linked to this one
			// follow it.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}
	//根据连接更新坐标或模板分数。
	public void UpdateTransFormForLink(){
		// Links are ignored while the object is being dragged, so the drag is not overridden.
		if(this.gameObject.layer ==LayerMask.NameToLayer("物理") && Lab3D.mouseState==1){
			return;
		}
		foreach(Lab3D.LinkedTo linkedTo in labObj.linkedTos){
			if(linkedTo.linkType != "LinkChangeFraction"){
				// When there are several such links, the last one in the list sets the position.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position +linkedTo.relativePosition;
				continue;
			}
			// A LinkChangeFraction link applies only on the "物理" layer or when it is the sole
			// link.
			if(labObj.gmeObj.layer !=LayerMask.NameToLayer("物理") && labObj.linkedTos.Count!=1){
				continue;
			}
			if(Lab3D.FindLabObjectByGuid(linkedTo.guid)==null){
				continue;
			}
			GameObject floor = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			// Takes only the z of the linked object, keeping its own x and y.
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,labObj.gmeObj.transform.position.y,floor.transform.position.z);
		}
	}
}
