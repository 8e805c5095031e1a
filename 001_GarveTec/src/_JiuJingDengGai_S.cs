/*
 * Registers this GameObject as a draggable, physics-driven lab object in the shared Lab3D registry
 * and keeps it positioned every frame. Awake builds a LabObject holding the starting transform,
 * rigidbody flags, position and rotation limits and five link-to entries, then adds it to
 * Lab3D.labObjs. Start reapplies that saved state. Update switches rigidbody behaviour depending
 * on whether the object is being dragged, refreshes link positions, lets Lab3D resolve links,
 * snaps to linked objects, then clamps position and velocity. Start and Update both depend on
 * labObj, which Awake creates.
 */
using UnityEngine;



public class _JiuJingDengGai_S : MonoBehaviour
{
	
	GameObject gmeObjMain;

	LabObject labObj;

	void Awake()
	{
		gmeObjMain = gameObject;	
		// The shared counter is post-incremented, so each instance gets a distinct name: a counter
		// of 4 yields "shenshu4" and leaves 5 for the next object.
		gmeObjMain.name = "shenshu" + Lab3D.ObjNameNO ++;	
		
		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = string.Empty;
		labObj.prefabName = "_JiuJingDengGai_S";
		labObj.type = "JiuJingDengGai_13";
		
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;	
		
		labObj.isCastShadows = true;

		labObj.isSeparateXZ = true;

		labObj.isRigidbody = true;

		labObj.isUseGravity = true;

		labObj.isKinematic = false;
		// Mass is copied from the Rigidbody, so the GameObject must already have one when Awake
		// runs, or this line throws.
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
		
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		// X and z are inset 0.03 from the desktop edges, and the upper y bound is raised 3 above
		// the desktop top. For example, desktopMin.x = -1 becomes -0.97.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z - 0.03f);
		
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		
		labObj.limitMinEulerAngles = new Vector3(0,0,0);

		Lab3D.LinkToProperty linkToProperty;
		
		// A new instance is created for every entry, because reusing one would add the same object
		// to the list several times.
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "TCBoxA";
		linkToProperty.linkNameSW = "JiuJingDengGai_13";
		linkToProperty.position = new Vector3(0,0,0);
		linkToProperty.yRevType = 1;
		linkToProperty.ryRevType = 1;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.ry = 0.01f;
		labObj.linkToPropertys.Add(linkToProperty);
				
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "DesktopA";
		linkToProperty.linkNameSW = "JiuJingDengGai_13";
		linkToProperty.isStrong = true;
		linkToProperty.position = new Vector3(0,0,0);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = -0.043f;
		linkToProperty._rangeMin.y = -0.122999996f;
		linkToProperty._rangeMax.y = -0.038000003f;
		labObj.linkToPropertys.Add(linkToProperty);
		
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "LinkTypeC";
		linkToProperty.linkNameSW = "JiuJingDengGai_13";
		linkToProperty.position = new Vector3(0,0,0);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add(linkToProperty);
		
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "LinkTypeD";
		linkToProperty.linkNameSW = "JiuJingDengGai_13";
		linkToProperty.position = new Vector3(0,0,0);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add(linkToProperty);
		
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "LinkTypeE";
		linkToProperty.linkNameSW = "LinkTypeE";
		linkToProperty.position = new Vector3(0,0,0);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		// Registers a TCBoxA under the same name that the first link entry uses as its linkNameSW.
		Lab3D.AddTCBoxA(labObj, "JiuJingDengGai_13");
		
		Lab3D.labObjs.Add(labObj);
	}
	
    void Start()
    {   
		labObj.gmeObj.transform.position = labObj.position0;
		// Rotation is reset before Rotate, so eulerAngles0 is applied as an absolute rotation
		// rather than added to the prefab's current rotation.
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
    }
	
	private void LateUpdate()
	{		
		
	}
	
    void Update()
    {	
	
		// While the mouse drags this object on the Drag layer, gravity is off, velocity is zeroed
		// and the body sleeps, so it follows the cursor without falling.
		if(Lab3D.mouseState == 1 && gmeObjMain.layer == LayerMask.NameToLayer("Drag"))
		{
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else 
		if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;	
			
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}
	
		UpdateLinkByPropertys();		
				
		UpdateLinkToPropertys();
				
		Lab3D.UpdateLinkTos(labObj);
		
		UpdateTransFormForLink();
		
		Lab3D.FixPosition(labObj);
		
		Lab3D.FixVelocity(labObj);
	
		// Link positions are refreshed again after the transform moved, so other objects read this
		// frame's final position.
		UpdateLinkByPropertys();		
				
		UpdateLinkToPropertys();
	}
	
	public void UpdateLinkByPropertys()
	{
		
		
	}
	
	public void UpdateLinkToPropertys()
	{
		foreach(Lab3D.LinkToProperty l in labObj.linkToPropertys)
		{
			// Overwrites the zero positions set in Awake with the object's current world position.
			l.position = labObj.gmeObj.transform.position;
		}	
	}
		
	public void UpdateTransFormForLink()
	{		
	
		// No snapping happens while the object is dragged.
		if(Lab3D.mouseState == 1 && gmeObjMain.layer == LayerMask.NameToLayer("Drag"))
		{
			return;
		}
		
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Any link other than DesktopA makes the body kinematic and places it at the linked
			// position plus the stored offset.
			if (linkedTo.linkType != "DesktopA")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;	
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			
			// A DesktopA link aligns the object only when it is on the Drag layer or this is its
			// only link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Drag") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			
			LabObject labObjLink = Lab3D.FindLabObjectByGuid(linkedTo.guid);
			if (labObjLink == null)
			{	
				continue;
			}
			
			GameObject gmeObjLink = labObjLink.gmeObj;
			
			// Only z is taken from the linked object, and x and y are left unchanged.
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjLink.transform.position.z);
		}			
	}
}
