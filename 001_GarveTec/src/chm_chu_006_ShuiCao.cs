/*
 * Registers this object in the shared Lab3D.labObjs list on Awake, recording its spawn transform,
 * rigidbody settings, position, rotation and velocity limits, one "ShuiCao" link point and a
 * one-entry menu. Each frame, Update sets the rigidbody state from the layer and Lab3D.mouseState.
 * It then refreshes the link positions, lets Lab3D resolve links, snaps the transform to whatever
 * it is linked to, and clamps position and velocity through Lab3D. Link positions are refreshed
 * both before and after the snap and clamp, so they end the frame at the final position. Awake
 * runs the same sequence once after registration.
 */
using UnityEngine;

public class chm_chu_006_ShuiCao : MonoBehaviour
{
	private LabObject labObj;
	void Awake()
	{
		// The name takes the counter before it is incremented, and showName uses ObjNameNO-1, so
		// both carry the same number: a counter of 5 gives "ShuiCao5" and a showName ending in 5.
		name = "ShuiCao" + Lab3D.ObjNameNO++;
		labObj = new LabObject();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "工具瓶" + (Lab3D.ObjNameNO-1);
		labObj.parentName = "";
		labObj.prefabName = "chm_chu_006_ShuiCao";
		labObj.type = "";
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0  = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;
		
		// Rigidbody flags are stored here so Update can restore them after a pause; with no
		// rigidbody, the stored values are off and mass is 1.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if( rigidbody != null )
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rigidbody.useGravity;
			labObj.isKinematic = rigidbody.isKinematic;
			labObj.mass = rigidbody.mass;   // 质量
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1f;
		}
		
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The allowed box is the desktop bounds pulled in by 0.1 on x and 0.08 on z on each side,
		// while y keeps the desktop bounds.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x+0.1f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z+0.08f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x-0.1f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z-0.08f);
		
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// Only y gets a nonzero range, -10 to 0; the x and z bounds are both zero.
		labObj.limitMinVelocity = new Vector3(0, -10.0f, 0);
		labObj.limitMaxVelocity = new Vector3(0, 0, 0);
		
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		
		linkByProperty.linkType = "ShuiCao";
		linkByProperty.linkNameSW = "";
		// Accepts up to 2 links, with capture offsets of ±0.09 on x, -0.05 to 0.03 on y and ±0.02
		// on z.
		linkByProperty.maxLinkCount = 2;
		
		linkByProperty.rangeMin.x = -0.09f;
		linkByProperty.rangeMax.x = 0.09f;
		
		linkByProperty.rangeMin.y = -0.05f;
		linkByProperty.rangeMax.y = 0.03f;
		
		linkByProperty.rangeMin.z = -0.02f;
		linkByProperty.rangeMax.z = 0.02f;
		
		labObj.linkByPropertys.Add(linkByProperty);
		
		Lab3D.AddTCBoxA( labObj, "ShuiCao" );
		
		labObj.isMenuEnable = true;	// 长按后有 菜单吗
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30,30,0);
		labObj.labMenu.iCount = 1;
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.iMenuState = new int[1];
		labObj.labMenu.strMenu[0] = "删除";
		labObj.labMenu.iMenuState[0] = 2;
		
		Lab3D.labObjs.Add( labObj );
		
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		
		Lab3D.UpdateLinkTos( labObj );
		
		UpdateTransFormForLink();
		
		Lab3D.FixPosition( labObj );
		
		Lab3D.FixVelocity( labObj );
		
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	
	void Update () 
	{
		// On layer ChengShu with mouseState 1, physics is paused with no gravity and zero
		// velocity; otherwise the saved flags are restored and only the vertical velocity is kept.
		if( gameObject.layer == LayerMask.NameToLayer("ChengShu") && Lab3D.mouseState == 1 )
		{
			if( labObj.gmeObj.GetComponent<Rigidbody>() != null )
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else if( labObj.gmeObj.GetComponent<Rigidbody>() != null )
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			
			labObj.gmeObj.GetComponent<Rigidbody>().velocity  = new Vector3( 0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}
		
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		
		Lab3D.UpdateLinkTos( labObj );
		
		UpdateTransFormForLink();
		
		Lab3D.FixPosition( labObj );
		
		Lab3D.FixVelocity( labObj );
		
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	
	
	public void UpdateLinkByPropertys()
	{
		// Index 0 is the single LinkByProperty added in Awake.
		labObj.linkByPropertys[0].position = transform.position;
	}
	public void UpdateLinkToPropertys()
	{
		foreach( Lab3D.LinkToProperty ltp in labObj.linkToPropertys )
		{
			ltp.position = labObj.gmeObj.transform.position;
		}
	}
	public void UpdateTransFormForLink()
	{
		// Same pause condition as Update, so no snapping happens while paused.
		if( gameObject.layer == LayerMask.NameToLayer("ChengShu") && Lab3D.mouseState == 1 )
		{
			return;
		}
		
		foreach( Lab3D.LinkedTo linkedTo1 in labObj.linkedTos )
		{
			// A link of another type makes the body kinematic and places it at that link point
			// plus the stored offset.
			if( linkedTo1.linkType != "ShuiCao" )
			{
				if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				
				labObj.gmeObj.transform.position = linkedTo1.linkByProperty.position + linkedTo1.relativePosition;
				continue;
			}
			
			// A ShuiCao-to-ShuiCao link applies only on layer ChengShu or when it is the object's
			// sole link.
			if( labObj.gmeObj.layer != LayerMask.NameToLayer("ChengShu") && labObj.linkedTos.Count != 1 )
			{
				continue;
			}
			
			GameObject linkedGmeObj = null;
			if( Lab3D.FindLabObjectByGuid(linkedTo1.guid) != null )
			{
				linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo1.guid).gmeObj;
			} else continue;
			
			// Only z is copied from the linked object; x and y stay as they are.
			labObj.gmeObj.transform.position = new Vector3( labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
		}
	}
}
