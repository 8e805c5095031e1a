/*
 * Makes its GameObject a registered lab object that behaves as a small liquid container. Awake
 * builds the LabObjectChem record, with its menu, limits and desk bounds, and adds it to
 * Lab3D.labObjs. Start applies the container settings and the saved transform. Each Update mixes
 * the liquid, recomputes its volume, draws "ST_G" from a container it stands in, sets that
 * container stirring while dragged, and then applies links and clamps. Trigger callbacks pass
 * liquid to a named surface's parent and keep the object above trigger colliders.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class _BoLiBangYL_S : MonoBehaviour
{
	/// <summary>
	/// Every method reads and writes through this record, so Awake must fill it before Start or
	/// Update run.
	/// </summary>
	private LabObjectChem labObj = null;
	private GameObject gmeBody = null;

	public GameObject gmeLiuShui;

	/// <summary>
	/// Last frame's mouse position, compared in Update to detect drag movement.
	/// </summary>
	private float oldMouseX;
	private float oldMouseY;
	
	
	void Awake()
	{
		gameObject.name = "BoLiBangYL_S"+(Lab3D.ObjNameNO++);
		labObj = new LabObjectChem();
		labObj.gmeObj = this.gameObject;
		labObj.name = this.gameObject.name;
		
		//物体选中时显示的菜单属性部分 int数组为菜单状态，1：该项不可选   2：不能操作
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0]="修改参数";
		labObj.labMenu.strMenu[1]="扑灭火焰";
		labObj.labMenu.iCount = 2;
		labObj.labMenu.iMenuState = new int[2];
		// Both menu entries get state 2, so neither can be operated.
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.iMenuState[1] = 2;
		//菜单位置
		labObj.labMenu.menuPosition = new Vector3(30,30,0); 
		
		//设置用到的特殊状态的始末位置，比如折纸盒子的折叠角度。
		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		//设置缩放的始末因子
		labObj.scale0 =this.transform.localScale;
		
		//设置参与物体名称自动化命名的变量
		labObj.prefabName = "BoLiBangYL_S";
		labObj.showName = "BoLiBangYL_S"+(Lab3D.ObjNameNO-1);
		
		
		//设置关联物体的关联信息
		labObj.intDates.Add(0);
		labObj.parentName = "";
		
		//设置文件保存对应在Main.Scene中的控件顺序数
		labObj.settingDialogName = "LabDialog";
		
		
		
		//设置物体属性xyz是否可调节  0:不可调节  1:取相对值区间  2:取绝对值区间
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Position is limited to an absolute range, X and Y angles to a relative range, and the Z
		// angle is fixed.
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		//物体是否带刚体
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		// X and Z are inset by 0.005 from the desktop bounds; Y is left as is.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x-0.005f,Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z-0.005f );
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x+0.005f,Lab3D.labScene.desktopMin.y,  Lab3D.labScene.desktopMin.z+0.005f );
		labObj.limitMinEulerAngles = new Vector3(0,0,0);
		
		//注册到Lab3D列表
		Lab3D.labObjs.Add(labObj);
		
		//过滤燃烧
		Lab3D.AddTCBoxA(labObj,"BoLiBangYL_S");
		
		gmeBody =Lab3D.GetChildGameObjectStartsWith(gameObject,"BoLiBang_Body"); 
	
		labObj.isCastShadows = true;
	}
	
	void Start()
	{
		labObj.chemContainer.isMiFeng = false;
		labObj.labRongQi.isQingDao = true;
		labObj.labRongQi.speedXiShuQD = 10000;
		labObj.labRongQi.qingDaoPoint =  Vector3.zero;
		labObj.chemContainer.fMaxV = 0.01f;
		
		oldMouseX = Lab3D.mouseX;
		oldMouseY = Lab3D.mouseY;
		
		// Resetting to identity before Rotate makes the result equal eulerAngles0 instead of
		// adding to the current rotation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		
		if(labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Calling Update directly computes volume and links once inside Start.
		Update();
	}
	
	void Update()
	{
		if(gameObject.layer == LayerMask.NameToLayer("VRObject") && Lab3D.mouseState==1)
		{
			// Stirring is flagged only if the mouse moved more than 0.1 on either axis since the
			// last frame while the object is held.
			if(Mathf.Abs(oldMouseX-Lab3D.mouseX)>0.1f || Mathf.Abs(oldMouseY-Lab3D.mouseY)>0.1f)
			{
				LabObjectChem rongQiObj = LabRongQi.WorldPositionInWitchRongQiInWater(gameObject.transform.position);
				if(rongQiObj!=null)
					rongQiObj.labRongQi.isJiaoBan = true;
			}
		}
		// Stored on every frame, so the delta above always covers a single frame.
		oldMouseX = Lab3D.mouseX;
		oldMouseY = Lab3D.mouseY;
		
		labObj.labRongQi.MixYeTi(labObj.chemContainer);
		// Example: yeti 20, guti 5, fMaxV 0.01 gives 20 + 5*(20/10000) = 20.01.
		labObj.labRongQi.liquidV = labObj.chemContainer.all_yeti_tiji + labObj.chemContainer.all_guti_tiji * (labObj.chemContainer.all_yeti_tiji/(labObj.chemContainer.fMaxV*1000000));
		labObj.chemContainer.liquidV = labObj.labRongQi.liquidV;
		// Below 0.0501 gmeLiuShui is hidden; this class never re-enables it.
		if(labObj.labRongQi.liquidV<0.0501)
			gmeLiuShui.SetActive(false);
		labObj.labRongQi.DealQingDao(labObj,0.05f);
		
		// While below 0.05 and inside another container's liquid, 0.05 of "ST_G" is requested from
		// that container each frame.
		if(labObj.chemContainer.all_yeti_tiji<0.05f)
		{
			LabObjectChem otherObj = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
			if(otherObj!=null)
				LabRongQi.SendYaoPin("ST_G",otherObj.chemContainer,labObj.chemContainer,0.05f);
		}
		
		if(labObj.gmeObj.GetComponent<Rigidbody>()!=null)
		{
			// While held, gravity is off and velocity is zeroed; otherwise the saved flags return
			// and only vertical velocity is kept.
			if(gameObject.layer == LayerMask.NameToLayer("VRObject") && Lab3D.mouseState==1)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			}
			else
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,0);
			}
		}
		
		// Properties are refreshed, links applied, then clamped, and refreshed again so linked
		// objects read the final position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Requires more than 0.00001 of liquid and a parent on the collider; on success the
		// target's intDates[0] is set to 1.
		if(other.name == "BoLiBang_ShuiXiangShuiMian" && labObj.chemContainer.all_yeti_tiji>0.00001)
		{
			LabObjectChem otherObj = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
			if(otherObj!=null)
			{
				LabRongQi.SendYaoPin("ST_G",  labObj.chemContainer,otherObj.chemContainer,0.05f);
				otherObj.intDates[0]=1;
			}
		}
	}



	void OnTriggerStay(Collider other)
	{
		// Keeps this object at least 0.0001 above the origin of any trigger it stays in.
		if(transform.position.y <other.transform.position.y)
		{
			transform.position = new Vector3(transform.position.x,other.transform.position.y+0.0001f,transform.position.z);
		}
	}

	public void UpdateLinkByPropertys()
	{
	}
	
	public void UpdateLinkToPropertys()
	{
		foreach(Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
		{
			ltp.position = labObj.gmeObj.transform.position;
		}
	}
	
	public void UpdateTransFormForLink()
	{
		// Links are not applied while the object is being dragged.
		if(Lab3D.mouseState==1 && gameObject.layer == LayerMask.NameToLayer("VRObject"))
		{
			return;
		}
		
		foreach(Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Non-"JC" links snap to the linked position plus its offset and make any rigidbody
			// kinematic.
			if(linkedTo.linkType != "JC")
			{
				if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position+linkedTo.relativePosition;
				continue;
			}
			
			// A "JC" link applies only on the VRObject layer or when it is the sole link, and then
			// matches Z alone.
			if(labObj.gmeObj.layer != LayerMask.NameToLayer("VRObject") && labObj.linkedTos.Count !=1)
			{
				continue;
			}
			
			GameObject otherGameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,labObj.gmeObj.transform.position.y,otherGameObject.transform.position.z);
		}
	}
}
