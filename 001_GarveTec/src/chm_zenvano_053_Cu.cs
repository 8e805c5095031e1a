/*
 * Drives a copper lab object in the chemistry scene. Awake registers its LabObjectChem with a
 * CheckPoint and a LinkPoint link property, and Start gives it a sealed container holding a
 * suspension before running one Update pass. Each frame, Update greys the body as the container
 * heats up and resizes the first link property from the linked container's liquid height. It then
 * finds which container the gmeIn point sits in and whether that point is under liquid, and moves
 * the object to follow its links. Every method reads or writes labObj, so Awake must run before
 * the others.
 */
using System.Runtime.CompilerServices;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_053_Cu : MonoBehaviour
{
	GameObject gmeBody;
	public GameObject gmeIn;
	/// <summary>
	/// Created in Awake and then shared by every other method; the scene framework finds this
	/// object through it.
	/// </summary>
	private LabObjectChem labObj;
	public GameObject gmeParticleSystem;
	public GameObject GameStart;
	private ParticleSystem PsCD;
	int[] psReducePSCount;
	Color[] psReducePSColor;
	int psReduceCount = 0;
	int YWState;//电子秤的状态
	float _hieght;//高度
	public float _CanShu = 0; //参数初始化
	int startNum = 0;
	float oldLiuideH = 0;
	/// <summary>
	/// Cached in Start from the Body renderer, so Update can only tint it after Start has run.
	/// </summary>
	Material Tong_Hong;
	//------------------------------- 
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake()
	{
		gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Body");
		GameStart = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "HuanJing_033_JiaReRongQiStart_Disable");
		// ObjNameNO is post-incremented here, so the display name below subtracts one to match.
		// With a counter of 5, the name ends in 5, the counter becomes 6, and showName is Cu5.
		gameObject.name = "chm_zenvano_053_Cu" + Lab3D.ObjNameNO++; //物体名字编号
		//标记属性
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject; //游戏物体
		labObj.name = gameObject.name; //名字
		labObj.showName = "Cu" + (Lab3D.ObjNameNO - 1); //显示名字
		labObj.parentName = string.Empty; //父物体名字
		labObj.prefabName = string.Empty; //预置体的名字
		labObj.isFreeObject = false;
		labObj.type = "HuanJing_044_SimpleLiquid"; //类型
		labObj.position0 = this.transform.position; //初始位置
		labObj.eulerAngles0 = this.transform.eulerAngles; //初始角度
		labObj.scale0 = this.transform.localScale; //初始缩放
		labObj.isCastShadows = true;
		labObj.isRigidbody = false; //物体是否有刚体
		labObj.isKinematic = false; //物体是否有动力
		labObj.isUseGravity = false; //受重力影响
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z); //移动极限范围最大
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z); //移动极限范围最小
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0); //极限EulerAngles最小值
		labObj.limitPXType = 2;//位置X约束方式
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 1;//角度X约束方式
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		//关联属性
		var linkToPropertyCheck = new Lab3D.LinkToProperty();
		linkToPropertyCheck.linkType = "CheckPoint";
		linkToPropertyCheck.linkNameSW = "HuanJing_044_SimpleLiquid";
		linkToPropertyCheck.position = gameObject.transform.position;
		linkToPropertyCheck.xRevType = 1;
		linkToPropertyCheck.zRevType = 1;
		linkToPropertyCheck.yRevType = 1;
		linkToPropertyCheck.rangeMin = new Vector3(0, 0.05f, 0);
		linkToPropertyCheck.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToPropertyCheck);
		var linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "LinkPoint";
		linkToProperty.position = gameObject.transform.position;
		linkToProperty.linkNameSW = "HuanJing_044_SimpleLiquid";
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin = new Vector3(0, 0.002f, 0);
		linkToProperty.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToProperty);
		// Registers the object with Lab3D only after both link properties are in the list.
		Lab3D.AddTCBoxA(labObj, "HuanJing_044_SimpleLiquid");
		Lab3D.labObjs.Add(labObj);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	// Start is called before the first frame update
	void Start()
	{
		Tong_Hong = gmeBody.GetComponent<MeshRenderer>().material;
		labObj.chemContainer.isMiFeng = true; //设置容器密封
		labObj.chemContainer.fMaxV = 1.0e0f;                               //设置容器最大体积
		labObj.chemContainer.fMaxSolidV =0.0000014f;                         //最大固体体积
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.chemContainer.ClearYP();
		labObj.mass =0.01f;//质量
		labObj.chemContainer.AddYP("浊液", 0.1f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("浊液")] = 1;//溶液
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Runs one Update pass right away, so the parent container and link positions are settled
		// before the first frame.
		Update();
	}

	// Update is called once per frame
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
		if(labObj.chemContainer.wendu>50)
        {
			// Color.Lerp clamps its factor, so the tint runs from white at 50 to grey at 170 and
			// then stays grey. At 110 degrees the factor is 0.5, giving (0.7, 0.7, 0.7).
			Tong_Hong.color = Color.Lerp(new Color(1, 1, 1),  new Color(0.4f, 0.4f,0.4f), (labObj.chemContainer.wendu - 50) / 120f);
        }

		//通过液体的高度改变跳动流的属性
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "CheckPoint")
			{
				continue;
			}
			//通过Named查找对象LabRongQi，然后要知道里面液面的高度的位置
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}
			GameObject goA= Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			LabObjectChem labALiuid = Lab3D.FindLabObjectByGameObject(goA) as LabObjectChem;
			// The object is not moved, even if it is found, when it is not a LabObjectChem.
			if(labALiuid!=null && labALiuid.labRongQi.liquidHeight > 0.0752f)
			{
				Lab3D.LinkToProperty linkToPropertyC = new Lab3D.LinkToProperty();
				if (linkToPropertyC.rangeMin.y == labALiuid.labRongQi.liquidHeight - 0.2f)
				{
					continue;
				}
				linkToPropertyC.linkType = "CheckPoint";
				linkToPropertyC.position = gameObject.transform.position;
				linkToPropertyC.linkNameSW = "HuanJing_044_SimpleLiquid";
				linkToPropertyC.zRevType = 1;
				linkToPropertyC.yRevType = 1;
				linkToPropertyC.xRevType = 1;
				linkToPropertyC.rangeMin.x = 0;
				// The check range follows the liquid surface 0.2 below it. A liquid height of 0.1
				// gives rangeMin.y = -0.1.
				linkToPropertyC.rangeMin.y = labALiuid.labRongQi.liquidHeight-0.2f;
				linkToPropertyC.rangeMin.z = 0;
				// Overwrites the Awake CheckPoint. Later passes therefore match against the range
				// built here rather than the one built at start.
				labObj.linkToPropertys[0] = linkToPropertyC;
			}
			else
			{
				//跳动流
				Lab3D.LinkToProperty linkToPropertyB = new Lab3D.LinkToProperty();
				if (linkToPropertyB.rangeMin.y == -0.126f)
				{
					continue;
				}
				linkToPropertyB.linkType = "CheckPoint";
				linkToPropertyB.linkNameSW = "HuanJing_044_SimpleLiquid";
				linkToPropertyB.position = gameObject.transform.position;
				linkToPropertyB.xRevType = 1;
				linkToPropertyB.zRevType = 1;
				linkToPropertyB.yRevType = 1;
				linkToPropertyB.rangeMin.x = 0;
				// A fixed range is used when the liquid is at or below 0.0752 or when the linked
				// object is not chemical.
				linkToPropertyB.rangeMin.y = -0.126f;
				linkToPropertyB.rangeMin.z = 0;
				labObj.linkToPropertys[0] = linkToPropertyB;
			}
		}
		{
			//物体检测父物体，在容器里面渲染
			string parentNameSW = labObj.parentName;
			{
				float h = 0;
				// The lookup uses the gmeIn point rather than the object's own position. A
				// returned h of zero or less is treated as being under the liquid surface.
				LabObjectChem p = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out h);
				if (p != null)
				{
					labObj.parentName = p.name;
					labObj.chemContainer.parentLabObj = p;
					if (h <= 0)
					{
						//当检测的时候，提示已经放到液体中.
						if (startNum == 2)
						{
							startNum = 0;
						}
						labObj.chemContainer.isInParentLiquid = true;
					}
					else
					{
						//当检测的时候，提示已经放到气体中.
						labObj.chemContainer.isInParentLiquid = false;
					}
				}
				else
				{
					// Outside any container, the parent is cleared, and isInParentLiquid keeps its
					// last value.
					labObj.parentName = string.Empty;
					labObj.chemContainer.parentLabObj = null;
				}
			}
			// The reaction update flag is raised only when the parent actually changed this frame.
			if (parentNameSW != labObj.parentName)
			{
				labObj.chemContainer.isAutoFanYingNeedUpdate = true;
			}
		}
		// Link positions are refreshed before Lab3D resolves links and again after the moves and
		// fixes, so matching and later passes use the object's final position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		//物体检测到关联属性
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		//固定重置某些东西，如跳动，位置，速度
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// This assumes linkToPropertys holds at least three entries and sets each of them to the
		// object's current world position.
		labObj.linkToPropertys[0].position = labObj.gmeObj.transform.position;
		labObj.linkToPropertys[1].position = labObj.gmeObj.transform.position;
		labObj.linkToPropertys[2].position = labObj.gmeObj.transform.position;
		//欧拉角度这里没有约束处理去对应上，需要对应上的话在这里进行位置和角度等处理
	}
	//物体移动时,联带一起移动
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// While the object is on the hidden layer and mouseState is 1, no link moves it at all.
		if (gameObject.layer == UnityEngine.LayerMask.NameToLayer("EditorUINoShow") && Lab3D.mouseState == 1) //放大状态且处于隐藏时不联动
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			//位置
			if (linkedTo.linkType == "PositionObject")
			{
				// A PositionObject link is followed only when the object is on the hidden layer or
				// has no other links.
				if (labObj.gmeObj.layer != UnityEngine.LayerMask.NameToLayer("EditorUINoShow") && labObj.linkedTos.Count != 1)
				{
					continue;
				}
				//通过Named查找对象
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				{
					continue;
				}
				var go = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				// Only depth follows the linked object: x and y stay where they are, and z is
				// copied.
				labObj.gmeObj.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, go.transform.position.z);
			}
			else if (linkedTo.linkType == "CheckPoint")
			{
				// A CheckPoint link places the object 0.06 lower than the plain offset used for
				// other link types.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition + new Vector3(0, -0.06f, 0);
			}
			else
			{
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
		}
	}
}
