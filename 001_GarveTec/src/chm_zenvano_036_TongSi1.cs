/*
 * Registers this object as a lab item with movement limits bounded by the desktop and two link
 * points. It then gives it a sealed chemical container holding one entry. Each frame it finds
 * which container it sits in and updates its parent and submerged state. It also follows any
 * linked objects, then clamps its position and velocity.
 */
using UnityEngine;

public class chm_zenvano_036_TongSi1 : MonoBehaviour
{

	GameObject gmeBody;
	LabObjectChem labObj;

	void Awake ()
	{
		gmeBody = Lab3D.GetChildGameObjectStartsWith (gameObject, "Body");
		// ObjNameNO is post-incremented here, so the showName below subtracts 1 to reuse the same
		// number; e.g. a counter of 5 gives GLGLChemA_5 and leaves the counter at 6.
		gameObject.name = "GLGLChemA_" + (Lab3D.ObjNameNO++);
		labObj = new LabObjectChem ();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "滚滚" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = string.Empty;
		labObj.isFreeObject = true;
		labObj.type = "GLGLChemA";
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		//限制XYZ范围
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		//限制桌面
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);
		//设置连接例子
		Lab3D.LinkToProperty ltpt;
		ltpt = new Lab3D.LinkToProperty ();
		ltpt.linkType = "rotation";
		ltpt.linkNameSW = "GLGLChemA";
		ltpt.position = gameObject.transform.position;
		ltpt.xRevType = 1;
		ltpt.zRevType = 1;
		ltpt.yRevType = 2;
		ltpt.rangeMin = new Vector3 (0, -0.15f, 0);
		ltpt.rangeMax = new Vector3 (0, 0, 0);
		ltpt._rangeMin.y = -0.12f;
		ltpt.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add (ltpt);

		//设置连接例子
		ltpt = new Lab3D.LinkToProperty ();
		ltpt.linkType = "position";
		ltpt.linkNameSW = "GLGLChemA";
		ltpt.position = gameObject.transform.position;
		ltpt.xRevType = 1;
		ltpt.zRevType = 1;
		ltpt.yRevType = 1;
		ltpt.rangeMin = new Vector3 (0, 0.002f, 0);
		ltpt.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add (ltpt);
		Lab3D.AddTCBoxA (labObj, "GLGLChemA");
		Lab3D.labObjs.Add (labObj);
	}

	void Start ()
	{
		// This runs in Start because labObj is built in Awake; ClearYP empties the container
		// before the single "空气" entry of amount 1 is added.
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.fMaxSolidV = 1.4e-06f;
		LabRongQi.initGasDX (labObj.chemContainer);
		labObj.chemContainer.ClearYP ();
		labObj.mass = 0.01f;
		labObj.chemContainer.AddYP ("空气", 1f);	
		// The index is looked up right after AddYP, so iType is set on the entry just added.
		labObj.chemContainer.iType [labObj.chemContainer.GetYPIndex ("空气")] = 1;
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		// Calling Update directly resolves the parent container and link positions before the
		// first frame.
		Update ();
	}

	public void UpdateLinkByPropertys ()
	{
	}

	void Update ()
	{
		LabObjectChem witchRongQi = null;
		string parentName0 = labObj.parentName;
		float waterDistance = 0;
		witchRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep (labObj, gameObject.transform.position, out waterDistance);
		if (witchRongQi == null) {
			//脱离了物体那块容器
			labObj.parentName = string.Empty;
			labObj.chemContainer.parentLabObj = null;
		} else {
			// The layers of both objects are switched only while an iTween component is attached.
			if (gameObject.GetComponent<iTween> () != null) {	
				gameObject.layer = LayerMask.NameToLayer ("Chem");
				witchRongQi.gmeObj.layer = LayerMask.NameToLayer ("Chem");
			}
			labObj.parentName = witchRongQi.name;
			labObj.chemContainer.parentLabObj = witchRongQi;
			// The parent's value is overwritten every frame with this container's value scaled
			// down; e.g. 2 becomes 0.002.
			witchRongQi.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA * 0.001f;
			// A positive waterDistance is taken as lying above the parent's liquid; zero or below counts as
			// submerged.
			if (waterDistance > 0) {
				labObj.chemContainer.isInParentLiquid = false;
			} else {
				labObj.chemContainer.isInParentLiquid = true;
			}
		}
		// isInParentLiquid is not cleared when the object leaves a container, so leaving while
		// last marked submerged also raises the update flag.
		if (parentName0 != labObj.parentName) {
			if (labObj.chemContainer.isInParentLiquid) {
				labObj.chemContainer.isAutoFanYingNeedUpdate = true;
			}
		}
		// Link points are refreshed both before and after the link-following and clamping steps,
		// so the stored positions match the final transform.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}


	public void UpdateLinkToPropertys ()
	{
		// Each stored link point follows the current world position, and the count checks allow
		// lists with fewer entries.
		if (labObj.linkToPropertys.Count > 0) {
			labObj.linkToPropertys [0].position =  labObj.gmeObj.transform.position;
		}
		if (labObj.linkToPropertys.Count > 1) { 
			labObj.linkToPropertys [1].position =  labObj.gmeObj.transform.position;
		}
		if (labObj.linkToPropertys.Count > 2) { 
			labObj.linkToPropertys [2].position =  labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink ()
	{
		// On this layer, link-driven moves are held back while mouseState is 1.
		if (gameObject.layer == LayerMask.NameToLayer ("ChemBehindPS")) {
			if (Lab3D.mouseState == 1) {
				//松开鼠标后才进行主动更新
				return;
			}
		}
		foreach (Lab3D.LinkedTo ltt in labObj.linkedTos) {
			// Non-position links snap to the link point plus the stored offset, and the linked
			// object's angles are copied only when Z differs by more than 1 degree.
			if (ltt.linkType != Lab3D.TYPE_LINK_TO_POSITION) {
				//设置模型位置
				labObj.gmeObj.transform.position = ltt.linkByProperty.position + ltt.relativePosition;
				//水平旋转角度
				Vector3 eulerAngles = Lab3D.FindLabObjectByGuid(ltt.guid).gmeObj.transform.eulerAngles;
				if (Mathf.Abs(eulerAngles.z-transform.eulerAngles.z)>1){
					labObj.gmeObj.transform.eulerAngles= eulerAngles;
				}
			} else {
				// Position links apply only when this is the sole link, unless the object is on
				// the ChemBehindPS layer; only Z is taken from the linked object.
				if (labObj.gmeObj.layer != LayerMask.NameToLayer ("ChemBehindPS")) {
					if (labObj.linkedTos.Count != 1) {
						continue;
					}
				}
				if (Lab3D.FindLabObjectByGuid (ltt.guid) == null) {
					continue;
				}
				GameObject gmeLink = Lab3D.FindLabObjectByGuid (ltt.guid).gmeObj;
				//模型高度保持和连接点
				labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
			}
		}	
	}
}
