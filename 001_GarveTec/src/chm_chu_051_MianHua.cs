/*
 * Makes its GameObject a lab object at start, with a position range inset from the desktop bounds,
 * one link point and a trigger box, and adds it to Lab3D.labObjs. Each frame it refreshes its link
 * point and follows whatever it is linked to. Lab3D then clamps its position and velocity. When it
 * enters a trigger named "huaxueshaobei" whose container holds more than 4 in total, it sends
 * "氯离子" into that container.
 */
using UnityEngine;

public class chm_chu_051_MianHua : MonoBehaviour {

    GameObject gmeObjMain;

    LabObject labObj;
    // Use this for initialization
    void Start () {
        gmeObjMain= this.gameObject;

        // The shared Lab3D.ObjNameNO counter is read and then incremented, so each instance gets a
        // different numeric suffix.
        this.gameObject.name = "实验物品未知名字" + Lab3D.ObjNameNO++;

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;

        labObj.type = "白化物";
        // These values record the transform the object started with.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
		labObj.name = gmeObjMain.name;

        labObj.isKinematic = false;
        labObj.isUseGravity=false;
		labObj.isRigidbody = false;
		labObj.isCastShadows = true;
		labObj.mass = 0.02f;

		// The range is inset 0.04 on x and z from each desktop edge, and the lower y limit is
		// raised by 0.008. For example, a desktopMin.x of -0.5 gives a limit of -0.46.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitMinEulerAngles = new Vector3(90, 0, 0);

        // This is the object's only link point; UpdateLinkToPropertys moves it to the object's
        // position every frame.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();

        linkToProperty.position = gmeObjMain.transform.position;

        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.isStrong = true;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0.0375f;

        linkToProperty.linkType = "物品之间联系的关系指针";
        linkToProperty.linkNameSW = "白化物";

		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(labObj, "白化物");

        Lab3D.labObjs.Add(labObj);

	}
	
	// Update is called once per frame
	void Update () {

		// Link points are refreshed before Lab3D.UpdateLinkTos reads them. They are refreshed
		// again after the move and clamping, so they hold the final position for this frame.
		UpdateLinkByPropertys();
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
				// Each link point follows the object's current world position.
				linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}


	//更新关联物品物体的位置属性
	public void UpdateTransFormForLink()
	{
        // While the object is on the bk_shape2d layer and Lab3D.mouseState is 1, links do not move
        // it.
        if (this.gameObject.layer == LayerMask.NameToLayer("bk_shape2d") && Lab3D.mouseState == 1)
			return;

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			GameObject gmeMN = null;

			// For links of any type other than "液态", the object becomes kinematic and is placed at
			// the linked point plus the stored offset. The continue skips the rest of the loop for
			// that link.
			if (linkedTo.linkType != "液态")
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

				Vector3 v1 = linkedTo.linkByProperty.position+linkedTo.relativePosition;

				labObj.gmeObj.transform.position = v1;

				labObj.gmeObj.transform.position = v1;

				continue;
			}

			// A "液态" link is followed only if the object is on the bk_shape2d layer or has exactly
			// one link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("bk_shape2d") && labObj.linkedTos.Count != 1)
				continue;

			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				continue;

			gmeMN = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

			// Only z is copied from the linked object; x and y stay as they are.
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeMN.transform.position.z);

		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "huaxueshaobei")
		{
			LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;

			// Nothing is sent unless the container's all_zhi_liang exceeds 4.
			if (!(labObjectChem.chemContainer.all_zhi_liang > 4))
				return;

			LabRongQi.SendYaoPin("氯离子", labObjectChem.chemContainer, null, 1f);
		}
	}

}
