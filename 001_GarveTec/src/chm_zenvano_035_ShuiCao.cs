/*
 * Registers this object as a lab item with Lab3D when it wakes, then keeps its physics and
 * position in step with drag state and links every frame. Awake names the object from the shared
 * Lab3D.ObjNameNO counter and fills a LabObject with its pose, limits, physics flags and a
 * one-entry menu before adding it to Lab3D.labObjs. Awake must run before Update, because Update
 * reads labObj. While the object is on the "Can be dragged" layer and mouseState is 1, Update
 * switches gravity off and zeroes the velocity. Otherwise it restores the saved rigidbody flags
 * and keeps only the vertical velocity, so (2,-3,1) becomes (0,-3,0). It then runs the link
 * updates and the position and velocity limits, and repeats the two property passes at the end.
 */
using UnityEngine;

public class chm_zenvano_035_ShuiCao : MonoBehaviour {
	private LabObject labObj;

	// Use this for initialization
	void Awake () {
        // 这里添加需要自动编号的部分
        //整个预制件的GameObject的名字
        gameObject.name = "ShuiCao" + Lab3D.ObjNameNO++;
		// The counter is post-incremented when the name is set, so showName uses ObjNameNO-1 to
		// match it: a counter of 5 gives "ShuiCao5", "水草5" and leaves the counter at 6.
		labObj = new LabObject();
        labObj.name = gameObject.name;
		//连接的部分预制件的名字
		labObj.parentName = string.Empty;
		//是否刚体
		labObj.isRigidbody = true;
		//预制件的ID
		labObj.prefabName = "prefab/lab/水草/chm_zenvano_035_ShuiCao";
		//预制件的类型，元件类型
		labObj.type = string.Empty;
		//要显示的名字Text
		labObj.showName = "水草"+ (Lab3D.ObjNameNO-1);
		//GameObject;
		labObj.gmeObj = gameObject;
		//摆放的位姿
		labObj.position0 = transform.position;
		// Rotation and scale are captured once, here, as the starting pose.
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		//2017-8-24 添加X,Y,Z轴是否可用的变量，边界值，限制方式：0关闭，1使用，2平移
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.1f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.08f);
		// The movement box is the desktop shrunk by 0.1 on X and 0.08 on Z at each end, while Y
		// keeps the full desktop range; desktopMin.x of -1 gives -0.9.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.1f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.08f);
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		// Velocity bounds are zero on X and Z and allow Y only from -10 up to 0, so only falling
		// speed is allowed.
		labObj.limitMinVelocity = new Vector3(0,-10f, 0);
		labObj.limitMaxVelocity = new Vector3(0, 0, 0);
		//平移时是否解耦，单轴移动
		labObj.isSeparateXZ = true;

		//位置X，默认值
		labObj.limitPXType = 2;
		//位置X，分别表示不同的
		//0：default天然的 PhysX
		//1：clamp（箝位）限制区域的边界
		//2：translate（平移）限制超出区域后平移到另一端
		//位置Y，默认值,有一定备用空间
		labObj.limitPYType =2;
		//位置Z，默认值,有一定备用空间
		labObj.limitPZType = 2;
		//欧拉角X，默认值,有一定备用空间
		labObj.limitEXType = 1;
		//欧拉角Y，默认值,有一定备用空间
		labObj.limitEYType = 1;
		//欧拉角Z，默认值,有一定备用空间
		labObj.limitEZType = 1;
		//速度X，默认值,有一定备用空间
		labObj.limitVXType = 1;
		//速度Y，默认值,有一定备用空间
		labObj.limitVYType = 2;
		//速度Z，默认值,有一定备用空间
		labObj.limitVZType = 1;

		//是否投射阴影
		labObj.isCastShadows = true;

		//判断是否有刚体
		//2017-8-2 向实验类中添加额外参数，刚体上一帧信息，此帧信息
		if (gameObject.GetComponent<Rigidbody>() != null)
		{
			// These saved values are what Update writes back to the rigidbody once dragging stops.
			labObj.isKinematic = gameObject.GetComponent<Rigidbody>().isKinematic;
			labObj.isUseGravity = gameObject.GetComponent<Rigidbody>().useGravity;
			labObj.mass = gameObject.GetComponent<Rigidbody>().mass;
		}
		else
		{
			// This overrides the isRigidbody = true set above, and mass defaults to 1.
			labObj.isRigidbody = false;
			labObj.isKinematic = false;
			labObj.isUseGravity = false;
			labObj.mass = 1f;		
		}

		//添加碰撞盒
		Lab3D.AddTCBoxA(labObj, "ShuiCao");

		//关于菜单及有关参数初始化
		labObj.isMenuEnable = true;
		// iCount must match the length of both arrays, which is one entry here.
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30,30,0);
		labObj.labMenu.iCount = 1;
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.iMenuState = new int[1];

		//更新实验集合
		Lab3D.labObjs.Add(labObj);
	}

	// Update is called once per frame
	void Update () {
		//如果这个物体处于可拖动的层级，也就是Can be dragged层，并且正在被拖动
		if (this.gameObject.layer == LayerMask.NameToLayer("Can be dragged") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				//将该物体设置成无重力
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				//该物体的速度为0
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		//否则
		else
		{
			//实时更新，该物体是否遵循物理定律
			//如果本实验对象有刚体
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				//是否有重力
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				//将该物体是否遵循物理定律
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				//唤醒，随时有外力产生位移
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				//只保留竖直方向的速度
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
			}
		}
		//根据所有实验对象的属性更新本实验对象的属性
		UpdateLinkByPropertys();
		//根据本实验对象的属性更新其他实验对象的属性
		UpdateLinkToPropertys();
		//更新连接到此物体的LinkedTos中实验对象的位姿（此时只需更新一端，被动更新另一端）
		Lab3D.UpdateLinkTos(labObj);
		//根据LinkTos更新此物体的位姿
		UpdateTransFormForLink();
		//根据参数值限制位置
		Lab3D.FixPosition(labObj);
		//根据参数值限制速度
		Lab3D.FixVelocity(labObj);
		//根据所有实验对象的属性更新本实验对象的属性
		UpdateLinkByPropertys();
		//根据本实验对象的属性更新其他实验对象的属性
		UpdateLinkToPropertys();
	}

	//2017-8-4 根据所有实验对象的属性更新本实验对象的属性
	public void UpdateLinkByPropertys()
	{
	}

	//2017-8-4 根据本实验对象的属性更新其他实验对象的属性
	//包括该实验对象与其他实验对象的link,属性的改变，对其他实验对象的属性造成影响
	public void UpdateLinkToPropertys()
	{
		// Each outgoing link receives this object's current world position so that linked objects
		// can follow it.
		foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			//更新两者的相对位置
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	//2017-8-4 根据本实验对象连接到此物体的LinkedTos中实验对象的位姿调整此物体的位姿
	public void UpdateTransFormForLink()
	{
		GameObject gmeLinkObj = null;

        //如果此时的实验物品处于被拖动状态，则无需将此实验物品的位置更新
        if (gameObject.layer == LayerMask.NameToLayer("Can be dragged") && Lab3D.mouseState == 1)
            return;

        // Non-"0" links snap the object to a pose, while "0" links only align its Z.
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            //根据连接方式的类型，更改此物体位姿
            if (linkTo.linkType != "0")
            {
                //物件链接时，设置其为无刚体
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // The object becomes kinematic and is placed at the linked position plus the
                // offset: (1,0,2) + (0,0.5,0) gives (1,0.5,2).
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                continue;
            }

            //位置约束连接
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Can be dragged") && labObj.linkedTos.Count != 1)
                continue;

            // A "0" link applies only while the object is on the drag layer or has exactly one
            // link; it copies the linked object's Z and keeps its own X and Y.
            if (Lab3D.FindLabObjectByGuid(linkTo.guid) != null)
            {
                //获取需要连接的物体
                gmeLinkObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkObj.transform.position.z);
            }
        }
    }
}
