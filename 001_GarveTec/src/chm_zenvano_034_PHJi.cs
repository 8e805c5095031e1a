/*
 * Drives a pH meter in the lab scene: Awake registers it with Lab3D as a free object kept on the
 * desktop with one link point, and Start finds the two beaker lab objects. Each frame, Update
 * adjusts the lower position limit, asks LabRongQi which container holds the checkPoint child,
 * takes a reading from the matching beaker and shows it through ShowPH. The link properties are
 * refreshed around Lab3D.UpdateLinkTos and FixPosition so linked objects read the meter's current
 * position.
 */
using UnityEngine;


public class chm_zenvano_034_PHJi : MonoBehaviour {

	//************************ LabProperty********************************
	//添加一个物体，必须做的事，如果不做，很容易报错
	private LabObject labObj;
	//下面的部分是根据具体虚拟实验进行自定义的部分

	public GameObject gmeShaoBei1;
	public GameObject gmeShaoBei3;
	private LabObjectChem labShaoBei1;
	private LabObjectChem labShaoBei3;
	public GameObject[] xiaoShu;
	public GameObject[] geWei;
	GameObject checkPoint;
	bool isInWater;
	float ph;
	int ge;
	int xs;
	/// <summary>
	/// ObjNameNO is read and then incremented, so showName uses ObjNameNO-1 to get the same number
	/// as the name.
	/// </summary>
	void Awake () {
		checkPoint = Lab3D.GetChildGameObjectByName(this.gameObject, "checkPoint");
		gameObject.name ="PH计" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem(); 
		//设置物体名字和分类
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "PH计"+ (Lab3D.ObjNameNO-1);
		labObj.parentName = "";			//用于整体移动的名字 
		labObj.prefabName = "";
		labObj.isFreeObject = true;
		labObj.position0=transform.position;
		labObj.eulerAngles0=transform.eulerAngles;
		labObj.scale0= transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;		//控制某个物体不受外力影响
		labObj.limitPXType 				= 	2;
		labObj.limitPYType 				= 	2;
		labObj.limitPZType 				= 	2;
		labObj.limitMinPosition 		= 	new Vector3(Lab3D.labScene.desktopMin.x,Lab3D.labScene.desktopMin.y+0.003f,Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition 		= 	new Vector3(Lab3D.labScene.desktopMax.x,Lab3D.labScene.desktopMax.y,Lab3D.labScene.desktopMax.z); 
		labObj.limitEXType 				= 	0;
		labObj.limitEYType 				= 	1;
		labObj.limitEZType 				= 	1;
		labObj.limitMinEulerAngles 		= 	new Vector3(0,0,0);


        #region 联系
        // The only link point other objects can attach to; UpdateLinkByPropertys relies on it
        // being at index 0.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty(); //与别的物体的联系
		linkByProperty.linkType			=	"球"; 
		linkByProperty.linkNameSW		=	"";
		linkByProperty.maxLinkCount 	= 	1;
		linkByProperty.rangeMin = new Vector3(-0.03f,-0.04f,-0.1f);
		linkByProperty.rangeMax = new Vector3(0.03f,0.01f,0.1f);
		labObj.linkByPropertys.Add (linkByProperty);

		#endregion
		Lab3D.AddTCBoxA(labObj, "PH计");
		Lab3D.labObjs.Add (labObj);
	}
	// Use this for initialization
	void Start () {
		// Matches by GameObject reference; a beaker not found leaves its field null, so no reading
		// is ever taken from it.
		foreach(LabObject labObj in Lab3D.labObjs) {
			if(labObj.gmeObj == gmeShaoBei1) {
				labShaoBei1 = labObj as LabObjectChem;
			}
			else if(labObj.gmeObj == gmeShaoBei3) {
				labShaoBei3 = labObj as LabObjectChem;
			}
		}
		// Restores the transform saved in Awake, then calls Update once so limits, reading and
		// links are set before the first frame.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0); 
		labObj.gmeObj.transform.localScale =labObj.scale0;
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys();
		Update();
	}
	 void Update(){

		// limitEXType acts as a one-way flag here: nothing in this class sets it back to 0.
		if (labObj.limitEXType == 0 && gameObject.layer == LayerMask.NameToLayer ("InWater")) {
			labObj.limitEXType = 1;
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,Lab3D.labScene.desktopMin.y,Lab3D.labScene.desktopMin.z);
		}
		if (labObj.limitEXType == 1) {
			if (labObj.linkedBys.Count > 0) {
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,Lab3D.labScene.desktopMin.y,Lab3D.labScene.desktopMin.z);
			} else {
				// With nothing linked to it, the meter may sink 0.006 below the desktop's lowest
				// point.
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,Lab3D.labScene.desktopMin.y-0.006f,Lab3D.labScene.desktopMin.z);
			}
		}

		float cP = 0f;
		LabObjectChem labRQ= LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj,checkPoint
			.transform.position,out cP);
		// A negative cP counts as immersed. isInWater latches the reading, so it is chosen only on
		// entry; a container other than the two beakers leaves ph unchanged.
		if (labRQ != null && cP < 0f) {
			// While something is linked to the meter, it shows a warning instead of taking a
			// reading.
			if (labObj.linkedBys.Count != 0) {
				WaringMessage._instance.ShowWarningMesssage("warning_message_ph", 0, 2f);
			}
			else if (!isInWater) {
				if (labRQ == labShaoBei1) {
					ph = 5.6f;
				}
				else if(labRQ == labShaoBei3)
				{
					ph = 7;
				}
				isInWater = true;
			}
		}else{
			isInWater = false;
			ph = 0;
		}
		ShowPH(ph);

		// Link positions are written both before UpdateLinkTos and after FixPosition, so they end
		// the frame matching the meter's final transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	public void UpdateLinkToPropertys()
	{
		foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
			linkToProperty.position = labObj.gmeObj.transform.position;	//以gameObject为基准进行变换
		}
	}
	public void UpdateLinkByPropertys()
	{
		labObj.linkByPropertys[0].position = this.gameObject.transform.position;
	}
	

	public void UpdateTransFormForLink()
	{ 
		// While the meter is in water and the left mouse button is down, links do not move it.
		if (gameObject.layer == LayerMask.NameToLayer ("InWater") && Lab3D.mouseState == Lab3D.MouseState.LeftMouseDown){
			return;
		}
		
		foreach(Lab3D.LinkedTo linkTo in labObj.linkedTos) {
			
			// Any link other than 贴紧 snaps the meter to the partner's link point plus the stored
			// offset and makes any Rigidbody kinematic.
			if(linkTo.linkType != "贴紧"){
				if (labObj.gmeObj.GetComponent<Rigidbody> () != null)
					labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = linkTo.linkByProperty.position+linkTo.relativePosition;
				continue;
			}
			// A 贴紧 link only copies z from the linked object, and only when the meter is in water
			// or this is its sole link.
			if(labObj.gmeObj.layer != LayerMask.NameToLayer ("InWater") && labObj.linkedTos.Count != 1)
				continue;
			GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,labObj.gmeObj.transform.position.y,linkedObj.transform.position.z);
		}
	}

	//共有函数************************ LabProperty********************************
	//――――――――――――――――――――――――――――――――――――――――――――――――――――――
	//下面的部分是根据具体虚拟实验进行自定义的部分
	void ShowPH(float pH)
	{
		// Assumes one integer digit: 5.6 gives "5.60", so ge 5 and xs 6; 7 gives "7.00", so ge 7
		// and xs 0. Only the digit object whose index matches stays active; an index past the
		// array end hides the whole row.
		string s = pH.ToString("F2");
		ge = s[0]-'0';
		xs = s[2]-'0';
		//个位
		for(int i =0;i<geWei.Length;i++)
		{
			if(i == ge){
				geWei[i].SetActive(true);
			}else{
				geWei[i].SetActive(false);
			}
		}
		//小数
		for(int i =0;i<xiaoShu.Length;i++)
		{
			if(i == xs){
				xiaoShu[i].SetActive(true);
			}else{
				xiaoShu[i].SetActive(false);
			}
		}
	}
}
