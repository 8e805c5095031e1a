/*
 * Sets up a chemistry lab object for this GameObject in Awake. It gets a generated name, its
 * starting transform, desktop position limits and a rotation limit, and is appended to
 * Lab3D.labObjs. Start reapplies the saved transform and runs the shared position and velocity
 * fixes. Each frame it publishes its position to its link-to properties, lets Lab3D refresh links,
 * then moves itself to follow what it is linked to before clamping again.
 */
using UnityEngine;

public class chm_zenvano_048_ZheZhi : MonoBehaviour
{
	
	LabObject labObj;
	
	private void Awake()
	{
		gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(125082) + Lab3D.ObjNameNO++;
		
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(125100) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles; 
		labObj.scale0 = transform.localScale;
		
		labObj.isCastShadows = true;
		
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The x and z limits sit 0.005 inside the desktop bounds, while y uses the bounds
		// unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
		
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(90, 0, 0); //不可以往下旋转
		
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(124746));
		
		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// Rotation is reset to identity first so that Rotate applies the saved Euler angles
		// absolutely rather than adding them to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}
	
    private void LateUpdate()
	{
	}
		
	// Update is called once per frame
	void Update()
	{		
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
		
        // Clamping runs after the link moves, so a followed position is still held within the
        // limits.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
	}
	
	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}
	
	public void UpdateTransFormForLink()
	{
		// Returns early when the object is on the named layer and mouseState is 1, so links do not
		// override its position in that state.
		if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1) return;
		
		GameObject linkObj;
		
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			// Links of any other type snap the object to the linked property's position plus the
			// offset, setting the rigidbody kinematic when one exists.
			if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648)) {
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			
			// For the named link type, only z is copied from the linked object, and only when the
			// object is on the named layer or has a single link.
			if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1) {
				linkObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkObj.transform.position.z);
			}
		}
	}
}
