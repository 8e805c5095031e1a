/*
 * Registers a container object with the lab scene and, each frame, keeps its visuals and physics
 * in step with its chemistry state. Awake builds a LabObjectChem with position limits, a
 * three-item menu, two link-by points and one link-to point, then adds it to Lab3D.labObjs. Start
 * sets the container capacity, restores the initial transform and syncs the link points. Update
 * derives sealed state, gas colour and solid meshes from chemContainer, handles the rigidbody
 * while dragging, shows a cylinder for each occupied link-by point, and re-syncs link positions
 * around the position and velocity clamping.
 */
using UnityEngine;

public class _QiuXingGanZaoGuan_S : MonoBehaviour {
    GameObject gmeBody = null;
    LabObjectChem labObj = null;

    public MeshRenderer MRInnerGasMesh = null;
    public MeshRenderer MRInnerSolidMesh1 = null;
    public MeshRenderer MRInnerSolidMesh2 = null;
    public MeshRenderer MRInnerSolidMesh3 = null;
    public MeshRenderer MRInnerSolidMesh4 = null;
    GameObject linkByCenter1 = null;
    GameObject linkByCenter2 = null;
    GameObject linkToCenter = null;

    GameObject cylinder1 = null;
    GameObject cylinder2 = null;
    GameObject sphere1 = null;
    GameObject sphere2 = null;

    // Use this for initialization
    void Awake(){
        this.gmeBody = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "___Body");
        this.labObj = new LabObjectChem ();
        // The shared counter is read and then incremented, so each instance gets a distinct name,
        // e.g. QiuXingGanZaoGuan_S0, then QiuXingGanZaoGuan_S1.
        gameObject.name = "QiuXingGanZaoGuan_S" + Lab3D.ObjNameNO++;
        this.labObj.prefabName = "Prefabs/RongQi/QiuXingGanZaoGuan_S";
		// init labObj
		this.labObj.type = "RongQi";
		this.labObj.parentName = "";
		this.labObj.gmeObj = this.gameObject;
		// The initial scale, rotation and position captured here are written back onto the
		// transform in Start.
		this.labObj.scale0 = transform.localScale;
		this.labObj.eulerAngles0 = transform.eulerAngles;
		this.labObj.position0 = transform.position;
		labObj.name = gameObject.name;
        labObj.isMenuEnable = true;
        labObj.isRigidbody = true;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isCastShadows = true;
        labObj.limitEYType = 1;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        // The minimum bound is inset from the desktop edges by 0.06 on x and 0.03 on z and raised
        // 0.0222 on y; the maximum is inset the same on x and z but uses the desktop's own y.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.06f, Lab3D.labScene.desktopMin.y + 0.0222f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.06f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitEXType = 1;
        labObj.limitEZType = 1;
        labObj.limitPZType = 2;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "显示透明度";
        labObj.labMenu.strMenu[1] = "变为实体A";
        labObj.labMenu.strMenu[2] = "变为实体B";
        labObj.labMenu.menuPosition = new Vector3 (30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.settingDialogName = "SettingDialogBase";

        linkByCenter1 = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "LinkByCenter1");
        linkByCenter2 = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "LinkByCenter2");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "LinkToCenter");
        cylinder1 = Lab3D.GetChildGameObjectStartsWith (linkByCenter1, "Cylinder1");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith (linkByCenter2, "Cylinder2");
        sphere1 = Lab3D.GetChildGameObjectStartsWith (linkByCenter1, "Sphere1");
        sphere2 = Lab3D.GetChildGameObjectStartsWith (linkByCenter2, "Sphere2");

        // Two link-by points are added in this order, so index 0 is LinkByCenter1 and index 1 is
        // LinkByCenter2, which UpdateLinkByPropertys relies on; each takes one link, within ±0.01
        // on x and y and ±0.0001 on z.
        Lab3D.LinkByProperty link = new Lab3D.LinkByProperty ();
        link.linkType = "linkByOk";
        link.linkNameSW = "LinkByCenter1";
        link.maxLinkCount = 1;
        link.rangeMin.x = -0.01f;
        link.rangeMax.x = 0.01f;
        link.rangeMin.y = -0.01f;
        link.rangeMax.y = 0.01f;
        link.rangeMin.z = -0.0001f;
        link.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add (link);
		
		link = new Lab3D.LinkByProperty ();
		link.linkType = "linkByOk";
		link.linkNameSW = "LinkByCenter2";
        link.maxLinkCount = 1;
        link.rangeMin.x = -0.01f;
        link.rangeMax.x = 0.01f;
        link.rangeMin.y = -0.01f;
        link.rangeMax.y = 0.01f;
        link.rangeMin.z = -0.0001f;
        link.rangeMax.z = 0.0001f;
		labObj.linkByPropertys.Add (link);

        Lab3D.LinkToProperty link2 = new Lab3D.LinkToProperty();
        link2.linkType = "linkToJingZhiYing";
        link2.linkNameSW = "LinkToCenter";
        // This position is only a starting value; UpdateLinkToPropertys overwrites it with the
        // LinkToCenter child's position.
        link2.position = gameObject.transform.position;
		link2.xRevType = 2;
		link2.rangeMin.x = 0.03f;
		link2.rangeMax.x = 0.1f;
		link2.yRevType = 1;
		link2.rangeMin.y = 0f;
		link2._rangeMin = new Vector3 (0.03f, -0.03f, -0.03f);
		link2._rangeMax = new Vector3 (0.1f, 0.03f, 0.03f);

		labObj.linkToPropertys.Add (link2);

		Lab3D.AddTCBoxA (labObj, "RongQi");
		Lab3D.labObjs.Add (this.labObj);
	}
	
	void Start () {
		// The capacity is set before initGasDX receives the container.
		labObj.chemContainer.fMaxV = 0.0002f;
		LabRongQi.initGasDX (labObj.chemContainer);
		this.labObj.gmeObj.transform.position = labObj.position0;
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = labObj.scale0;
		// The rigidbody flags are applied only when isRigidbody is set; GetComponent here assumes
		// a Rigidbody is attached.
		if (this.labObj.isRigidbody) {
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
        Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys();
		// Running Update once here sets up meshes, colours and link positions before the first
		// rendered frame.
		this.Update ();
    }


    // Update is called once per frame
    void Update(){
		// The container counts as sealed only when exactly two links are attached; the flag is
		// reset every frame, so removing one unseals it.
		labObj.chemContainer.isMiFeng = false;
		if (labObj.linkedBys.Count == 2) {
			labObj.chemContainer.isMiFeng = true;
		}
		// Solid volume is twice the container's total solid volume.
		labObj.labRongQi.solidV = labObj.chemContainer.all_guti_tiji * 2;
		labObj.labRongQi.MixQiTi (labObj.chemContainer);
		this.MRInnerGasMesh.material.color = labObj.labRongQi.gasColor;
		labObj.labRongQi.DealYiChu (labObj);

		// Below a total mass of 50 all four solid meshes are hidden; isChanged is left set here,
		// so a pending material swap waits until the mass reaches 50.
		if (labObj.chemContainer.all_zhi_liang < 50) {
			this.MRInnerSolidMesh1.enabled = false;
			this.MRInnerSolidMesh2.enabled = false;
			this.MRInnerSolidMesh3.enabled = false;
			this.MRInnerSolidMesh4.enabled = false;
		} else {
			if (this.labObj.isChanged) {
				this.labObj.isChanged = false;
				bool hasGas = false;
				// The scan stops at the first of the four listed gas symbols above 0.01 mol; e.g.
				// 0.02 mol of one of them selects Emission1, while 0.005 mol keeps Solid.
				for (int i = 0; i < labObj.chemContainer.yp.Count; i++) {
					string symbol = labObj.chemContainer.yp [i].symbol;
					if (symbol == "氯气(g)" || symbol == "二氧化碳(g)" || symbol == "氢气(g)" || symbol == "一氧化氮(g)") {
						if (labObj.chemContainer.yp_mol [i] > 0.01f) {
							hasGas = true;
							break;
						}
					}
				}
				string materialName = hasGas ? "Materials/Emission1" : "Materials/Solid";
				this.MRInnerSolidMesh1.material = Resources.Load (materialName) as Material;
				this.MRInnerSolidMesh2.material = Resources.Load (materialName) as Material;
				this.MRInnerSolidMesh3.material = Resources.Load (materialName) as Material;
				this.MRInnerSolidMesh4.material = Resources.Load (materialName) as Material;
			}
			this.MRInnerSolidMesh1.enabled = true;
			this.MRInnerSolidMesh2.enabled = true;
			this.MRInnerSolidMesh3.enabled = true;
			this.MRInnerSolidMesh4.enabled = true;
			// One mixed solid colour is applied to all four meshes, after any material swap, so a
			// newly loaded material also gets it.
			Color color = LabRongQi.MixGuTi_Only_Color (labObj.chemContainer);
			this.MRInnerSolidMesh1.material.color = color;
			this.MRInnerSolidMesh2.material.color = color;
			this.MRInnerSolidMesh3.material.color = color;
			this.MRInnerSolidMesh4.material.color = color;
		}

		// While the object is on PhysxLayer and mouseState is 1 it is held weightless and stopped;
		// otherwise the stored gravity and kinematic flags return and only the vertical velocity
		// survives.
		if (gameObject.layer == LayerMask.NameToLayer ("PhysxLayer") && Lab3D.mouseState == 1) {
			if (this.labObj.gmeObj.GetComponent<Rigidbody> () != null) {
				this.labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				this.labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				this.labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				this.labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			}
		} else if (this.labObj.gmeObj.GetComponent<Rigidbody> () != null) {
			this.labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
			this.labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
			this.labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, this.labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y, 0);
		}
	
		// Each cylinder is shown only while something is linked at its matching link-by point.
		if (Lab3D.FindLinkedByByLinkNameSW (labObj, "LinkByCenter1") != null) {
			cylinder1.GetComponent<Renderer> ().enabled = true;
		} else {
			cylinder1.GetComponent<Renderer> ().enabled = false;
		}
		
		if (Lab3D.FindLinkedByByLinkNameSW (labObj, "LinkByCenter2") != null) {
			cylinder2.GetComponent<Renderer> ().enabled = true;
		} else {
			cylinder2.GetComponent<Renderer> ().enabled = false;
		}

		// Link positions are refreshed before UpdateLinkTos and again after FixPosition and
		// FixVelocity, so the stored points match the transform as it ends the frame.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	public void UpdateLinkByPropertys() {
		this.labObj.linkByPropertys [0].position = linkByCenter1.transform.position;
		this.labObj.linkByPropertys [1].position = linkByCenter2.transform.position;
	}
	public void UpdateLinkToPropertys() {
		// Both entries are taken from the same LinkToCenter child.
		this.labObj.linkToPropertys [0].position = linkToCenter.transform.position;
		this.labObj.linkToPropertys [1].position = linkToCenter.transform.position;
	}

	/// <summary>
	/// Does nothing while dragged. For any link type other than linkToJieYan the object becomes
	/// kinematic and snaps to the linked point plus its relative offset. For linkToJieYan only the
	/// z coordinate is matched to the linked object; off PhysxLayer this happens only when there is
	/// exactly one linkedTo.
	/// </summary>
	public void UpdateTransFormForLink() {
		if (gameObject.layer == LayerMask.NameToLayer("PhysxLayer") && Lab3D.mouseState == 1) {
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            if (linkedTo.linkType != "linkToJieYan") {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
			GameObject gme;
			if (labObj.gmeObj.layer == LayerMask.NameToLayer("PhysxLayer")) {
				LabObject link = Lab3D.FindLabObjectByGuid (linkedTo.guid);
				gme = link.gmeObj;
			} else {
				if (labObj.linkedTos.Count != 1) {
					continue;
				}
				gme = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;
			}
			// The x and y coordinates stay as they are and only z follows the linked object.
			labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
		}
	}
}
