/*
 * Registers this object with the lab's shared object list on Awake, copying its rigidbody,
 * transform and desktop bounds into a LabObject. Each frame it freezes physics while the object is
 * on the Default layer and Lab3D.mouseState is 1, and otherwise restores the saved physics flags.
 * It then applies link offsets and Lab3D's position and velocity limits, publishing its position
 * to linked objects before and after those moves.
 */
using UnityEngine;

public class _ShuiCao_S : MonoBehaviour
{
    private LabObject labObj;

    // Use this for initialization
    void Awake()
    {
	        // The counter is read and then incremented, so ObjNameNO - 1 further down is the same
	        // number already in this name.
	        name = "ShuiCao" + (Lab3D.ObjNameNO++);

        //对象属性
        labObj = new LabObject();
		labObj.gmeObj = this.gameObject;
		labObj.name = name;
		labObj.showName = labObj.name + (Lab3D.ObjNameNO - 1);
        labObj.type = "";
       
        labObj.parentName = "";
		labObj.prefabName = "ShuiCao";

        //菜单属性
        labObj.labMenu = new LabMenu();
		labObj.isMenuEnable = true;
		labObj.labMenu.iCount = 1;
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.strMenu[0] = "合成";
		labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
		labObj.labMenu.iMenuState = new int[1];
		labObj.labMenu.iMenuState[0] = 2;

		//受力属性
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rigidbody.useGravity;
			labObj.isKinematic = rigidbody.isKinematic;
			labObj.mass = rigidbody.mass;
		} else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;       //重力
			labObj.isKinematic = false;        //碰撞
			labObj.mass = 1.0f;
		}
		
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Bounds are the desktop extents inset by 0.1 on x and 0.08 on z with y unchanged;
		// Lab3D.FixPosition reads them each frame.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.1f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.08f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.1f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.08f);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        labObj.limitEZType = 1;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		// Snapshot of the starting transform.
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.position0 = transform.position;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;

        //连接属性
		Lab3D.AddTCBoxA(labObj, "ShuiCao");

		// Adding to the shared list is what lets Lab3D find this object, e.g. by guid.
		Lab3D.labObjs.Add(labObj);

    }
	
	// Update is called once per frame
	void Update () {
		if (this.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			Rigidbody aRigidbody2dd = labObj.gmeObj.GetComponent<Rigidbody>();
			// Only the vertical component is kept, so the object can fall but not drift sideways.
			aRigidbody2dd.velocity = new Vector3(0, aRigidbody2dd.velocity.y, 0);
		}

		UpdateLinkByPropertys();
		// Runs before and after the moves below, so linked objects see both the old and the final
		// position in the same frame.
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	public void UpdateLinkByPropertys()
	{
	}
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
			linkToProperty.position = labObj.gmeObj.transform.position;
        }
	}
    public void UpdateTransFormForLink()
    {
        //移动中
		if (this.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Any link type other than "Ke64H" pins the object to the linked property's position
			// plus its stored offset and makes it kinematic.
			if (linkedTo.linkType != "Ke64H")
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// Off the Default layer, "Ke64H" alignment only applies when this is the sole link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count != 1)
			{
				continue;
			}

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }
            GameObject aCapsulegameobj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            // Only z is taken from the linked object; x and y stay where they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, aCapsulegameobj.transform.position.z);
		}
    }

}
