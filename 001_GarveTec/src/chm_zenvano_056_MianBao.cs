/*
 * Registers its GameObject as a lab object with position, velocity and rotation limits in Awake,
 * then restores the stored transform and rigidbody settings in Start. Each frame it spawns a
 * banDian child whenever the container's "体积" value rises above the highest value seen so far. It
 * also switches the physics state depending on the HideObject layer and mouse state.
 * UpdateTransFormForLink aligns z with a linked object for "K" links and makes the body kinematic
 * for other link types.
 */
using UnityEngine;
using System;

public class chm_zenvano_056_MianBao : MonoBehaviour {
	public GameObject banDian;
	LabObjectChem labObj;
	float I2;

	void Awake(){
		Rigidbody  r2 = null;
		// The name is set first so labObj.name copies it and matches the tag passed to AddTCBoxA.
		gameObject.name="设备";
		labObj=new LabObjectChem();
		labObj.gmeObj=gameObject;
		labObj.name=gameObject.name;
		labObj.showName="物体-"+(Lab3D.ObjNameNO-1);
		labObj.parentName=string.Empty;
		labObj.isKinematic=false;
		labObj.limitMaxPosition=new Vector3(Lab3D.labScene.desktopMax.x,Lab3D.labScene.desktopMax.y,Lab3D.labScene.desktopMax.z);
		labObj.limitMinPosition=new Vector3(Lab3D.labScene.desktopMin.x,Lab3D.labScene.desktopMin.y,Lab3D.labScene.desktopMin.z);

		// Mass comes from the Rigidbody when one exists and defaults to 1 otherwise, but
		// isRigidbody is set true in both cases.
		r2=labObj.gmeObj.GetComponent<Rigidbody>();
		labObj.isRigidbody=true;
		if(r2!=null){
			labObj.mass=r2.mass;
		}else{
			labObj.mass=1;
		}

		labObj.limitVXType=1;
		labObj.limitVYType=1;
		labObj.limitVZType=1;
		labObj.limitAVXType=1;
		labObj.limitAVYType=1;
		labObj.limitAVZType=1;

		labObj.limitMinAngleVelocity=Vector3.zero;
		labObj.limitMinVelocity=Vector3.zero;
		labObj.limitMinEulerAngles=new Vector3(0,0,0);

		labObj.limitEXType=1;
		labObj.limitEYType=1;
		labObj.limitEZType=0;

		labObj.position0=transform.position;
		labObj.eulerAngles0=transform.eulerAngles;
		labObj.scale0=transform.localScale;

		labObj.isCastShadows=true;

		labObj.isUseGravity=false;

		labObj.limitPXType=2;
		labObj.limitPYType=2;
		labObj.limitPZType=2;

		// The container's back-reference is set before the object is registered with Lab3D.
		labObj.chemContainer.labObj=labObj;
		Lab3D.AddTCBoxA(labObj,"设备");
		Lab3D.labObjs.Add(labObj);
	}
	
	// Use this for initialization
	void Start () {
		labObj.chemContainer.fMaxV=10000f;
		// Rotation is reset to identity before applying eulerAngles0, so the Awake orientation is
		// reproduced rather than added to the current one.
		labObj.gmeObj.transform.position=labObj.position0;
		labObj.gmeObj.transform.rotation=Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale=labObj.scale0;
		if(labObj.isRigidbody){
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity=labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=labObj.isKinematic;
		}
		// Calling Update here applies the physics state before the first frame.
		Update();
	}
	
	// LateUpdate is called once per frame
	void LateUpdate () {
	}

	void Update () {
		if(labObj.chemContainer.GetYPIndex("体积")!=-1){
			// I2 only rises. If the value goes from 0 to 5, one child spawns. If it then drops to
			// 3, nothing spawns until it exceeds 5 again.
			if(I2<labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex("体积")]){
				GameObject go=Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName).gmeObj;
				// The child takes x and z from the last selected object, sits 0.018 above this
				// object, and gets a random spin.
				GameObject bd=Instantiate(banDian,new Vector3(go.transform.position.x,gameObject.transform.position.y+0.018F,go.transform.position.z),Quaternion.Euler(-90,0,UnityEngine.Random.Range(0,360)));
				bd.transform.SetParent(labObj.gmeObj.transform);
				I2=labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex("体积")];
			}
		}

		// While the object is hidden and mouseState is 1, the body is stopped and put to sleep.
		// Otherwise the body is woken and its horizontal velocity is cleared, keeping the vertical
		// velocity.
		if(labObj.gmeObj.layer==LayerMask.NameToLayer("HideObject")&&Lab3D.mouseState==1){
			if(labObj.gmeObj.GetComponent<Rigidbody>()!=null){
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity=false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
			}
		}else{
			if(labObj.gmeObj.GetComponent<Rigidbody>()!=null){
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity=labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity=new Vector3(
					0,
					labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,
					0
					);
			}
		}
	}

	public void UpdateTransFormForLink(){
		if(gameObject.layer==LayerMask.NameToLayer("HideObject")&&Lab3D.mouseState==1)
			return;

		foreach (Lab3D.LinkedTo lto in labObj.linkedTos){
			if(lto.linkType=="K"){
				// "K" links are applied only when the object is hidden or has exactly one link.
				if(labObj.gmeObj.layer!=LayerMask.NameToLayer("HideObject")&&labObj.linkedTos.Count!=1)
					continue;
				if(Lab3D.FindLabObjectByGuid(lto.guid)==null)
					continue;

				GameObject ggo=Lab3D.FindLabObjectByGuid(lto.guid).gmeObj;
				labObj.gmeObj.transform.position=new Vector3(labObj.gmeObj.transform.position.x,
				                                             labObj.gmeObj.transform.position.y,
				                                             ggo.transform.position.z);
			}else{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=true;
			}
		}
	}
}
