/*
 * Two Unity components live here. The first grows a small drop from startPos, lets it fall under
 * gravity, and destroys it once it drops below endPos.y. The second registers its game object with
 * the shared Lab3D registry in Awake, storing a snapshot of its transform, position and angle
 * limits, and one link-to entry anchored at a child object. Start restores that snapshot. Each
 * Update then refreshes the anchor, lets Lab3D process links, moves the object to follow whatever
 * it is linked to, and applies Lab3D's position and velocity fixes.
 */
using UnityEngine;





public partial class chm_zenvano_003_ShuiDi : MonoBehaviour      
{   
    public Vector3 startPos, endPos;
    void Start()
    {
        // Starting scale. Update adds this same vector per second, so x goes from 0.002 to 0.003
        // in about 0.5 s, while y goes from 0.003 to roughly 0.0045.
        this.transform.localScale = new Vector3(0.002f, 0.003f, 0.002f);
    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.localScale.x < 0.003f)
        {
            this.transform.localScale += new Vector3(0.002f, 0.003f, 0.002f) * Time.deltaTime;

            // Moves the drop down by half of its y scale above 0.002, so it hangs below startPos
            // as it grows. At y = 0.003 the offset is 0.0005.
            this.transform.position = startPos - new Vector3(0, this.transform.localScale.y-0.002f , 0) * 0.5f;
        }
        else 
        {
            // Once x reaches 0.003, growth stops and the Rigidbody's gravity moves the drop. The
            // object needs a Rigidbody component for this line to work.
            this.GetComponent<Rigidbody>().useGravity = true;
        }

        // Only height is checked. The return stops any further use of the destroyed object in this
        // frame.
        if (this.transform.position.y < endPos.y)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
    }
}







public class chm_zenvano_NiuJiaoGuan : MonoBehaviour     
{
	private GameObject gmeObjMain;						// game object
	private LabObject  labObj;							// LabObject

	private GameObject linkToCenter;							// link to gameobjest

	void Awake()										// Awake
	{
		gmeObjMain = this.gameObject;

		// Finds the child whose name starts with this text. Its transform is the anchor that the
		// link code reads every frame.
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain,"tengbanfeizhuan");

		// The shared counter is post-incremented, so each instance gets a distinct name.
		gmeObjMain.name = ("NJG_XuanZhuanQiu_Mobile" + Lab3D.ObjNameNO++);

		labObj  = new LabObject();

		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = string.Empty;

		labObj.type    = "碰碰车小车";
		
		
		labObj.position0    = this.transform.position;				// -- 0 点位置
		labObj.eulerAngles0 = this.transform.eulerAngles;			// -- 0 欧拉角
		labObj.scale0       = this.transform.localScale;			// -- 0 --缩放

		labObj.isCastShadows = true;		// -- 物体自身投射阴影
		labObj.isRigidbody   = false;		// -- 设置是否 有刚体
		
		
		labObj.isUseGravity = false;		// -- 设置刚体是否有重力
		labObj.isKinematic  = false; 		// -- 设置刚体是否物理模拟


        labObj.limitPXType = 2;                  // -- 限制 -水平面平板
        labObj.limitPYType = 2;                  // -- 限制 -水平面平板
        labObj.limitPZType = 2;                  // -- 限制 -水平面平板

        // Keeps the object 0.01 inside the desktop's x and z edges and at least 0.05 above its
        // minimum y.
        labObj.limitMinPosition    = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.05f, Lab3D.labScene.desktopMin.z + 0.01f);   // -- 限制 --位置
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.01f);   // -- 限制 --位置

        labObj.limitEXType = 1;                  // -- 限制 -欧拉角
        labObj.limitEYType = 1;                  // -- 限制 -欧拉角
        labObj.limitEZType = 0;                  // -- 限制 -欧拉角

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);		// -- 限制 --欧拉角
		
		
		
		//link to
		Lab3D.LinkToProperty linkToProperty = new  Lab3D.LinkToProperty();
		
		linkToProperty.linkType       = "滑车";
		linkToProperty.linkNameSW     =  "碰碰车小车";		// -- LAB物体 碰碰车小车
		// This is only the first value. UpdateLinkToPropertys copies the anchor's current position
		// here again every frame.
		linkToProperty.position       = linkToCenter.transform.position;
		
		linkToProperty.xRevType       = 1;				// -- X 方向正负(传来的数值与自身值的变化)
		linkToProperty.yRevType       = 2;				// -- Y 方向正负(传来的数值与自身值的变化)
		linkToProperty.zRevType       = 1;				// -- Z 方向正负(传来的数值与自身值的变化)
		
		linkToProperty.rangeMin.x     = 0;					// -- 取值最小范围
		linkToProperty.rangeMin.y     = 0;					// -- 取值最小范围
		linkToProperty.rangeMax.y     = 0;					// -- 取值最大范围
		linkToProperty._rangeMin.y    = 0;
		linkToProperty._rangeMax.y    = 0;
		linkToProperty.rangeMin.z     = 0;					// -- 取值最小范围
		linkToProperty.isStrong     = true;
		
		labObj.linkToPropertys.Add(linkToProperty);
		
		
		Lab3D.AddTCBoxA(labObj, "碰碰车小车");
		

        Lab3D.labObjs.Add(labObj);
    }
	
	void Start()
	{
        // Rotation is reset to identity before Rotate, so the stored Euler angles are applied
        // absolutely rather than added to the current rotation.
        labObj.gmeObj.transform.position    = labObj.position0;
        labObj.gmeObj.transform.rotation    = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale  = labObj.scale0;

        // Awake sets isRigidbody to false, so this block runs only if the flag is changed before
        // Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
	}
	
	/// <summary>
	/// The anchors are refreshed again at the end so that the linked positions match where this
	/// object finally settled this frame.
	/// </summary>
	void Update()
	{
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();
	}
	
	//---------------------------------------
	//------连接(接受方坐标计算)-------------
	public void UpdateLinkByPropertys()
	{
	}

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
        {
            linkToProperty.position = linkToCenter.transform.position;
        }
    }

	//---------------------------------------
	//------连接(发送方坐标计算)-------------
	public void UpdateTransFormForLink()
	{
        GameObject gmeObjLinkTo = null;

        // While the object is on the Default layer and mouseState is 1, link-driven movement is
        // skipped.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "旋转球车")
            {
                // Places the object so that its anchor child lands on the linked position plus the
                // stored offset. TransformVector converts the anchor's local offset using this
                // object's rotation and scale.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                continue ;
            }

            // For this link type only z follows the linked object; x and y are kept.
            if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
            {
                gmeObjLinkTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeObjLinkTo.transform.position.z);
            }
        }
	}
}
