/*
 * Builds and runs one lab container object in a Unity scene. Awake finds the child objects and
 * creates a LabObjectChem that holds movement limits, link points and an 11-entry menu, then
 * registers it in Lab3D.labObjs. Start fills the labRongQi shape, volume and pour tables, sets the
 * maximum volume, binds four particle systems and restores the saved transform. Each frame, Update
 * works out whether the mouth is sealed, refreshes menu states, applies a forced tilt from
 * intDates[0], redraws the contents, runs a timed shake, switches link properties on or off and
 * snaps the object to its links. LateUpdate then corrects the particle positions.
 */
using UnityEngine;
using System;

public partial class JuZhiShiGuan : MonoBehaviour {
	/// <summary>
	/// Pose saved when a shake starts and put back when it ends, because during a shake the object
	/// is parented under a temporary shake object.
	/// </summary>
	Vector3 backupPosition, backupeulerAngles;

	/// <summary>
	/// Start and Update read every child reference and labObj set here, so Awake must finish before
	/// either of them runs.
	/// </summary>
	void Awake ()
	{
		gmeBody = Lab3D.GetChildGameObjectStartsWith (gameObject, "A-by-0");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith (gameObject, "PSQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith (gameObject, "PSQiPaoTypeB");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith (gameObject, "PSFennerelDianTypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith (gameObject, "PSFennerelDianTypeB");
		linkToCenter = Lab3D.GetChildGameObjectStartsWith (gameObject, "A-to-2");
		linkByCenterDaoGuanLink1 = Lab3D.GetChildGameObjectStartsWith (gameObject, "A-by-3");
		Cylinder = Lab3D.GetChildGameObjectStartsWith (gameObject, "Cylinder");
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith (gameObject, "A-by-1");
		hitPoint = Lab3D.GetChildGameObjectStartsWith (gameObject, "hitPoint");
		// mlType is later parsed by its first two characters in Update to place the shake centre:
		// "50" gives 50 * 0.0075 = 0.375 units above the object.
		mlType = "50ml";
		fml = 50.24f;
		// ObjNameNO is incremented after use, so showName below subtracts one to get the same
		// number that is put in this name.
		gameObject.name = "JuZhiShiGuan" + Lab3D.ObjNameNO++;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gameObject, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gameObject, "GasMesh");
		initMeshScaleX = 0.76f;
		initMeshScaleY = 0.66f;
		// 50.24 / 98.125 ≈ 0.512. Start multiplies the 98 ml table entries by this, so the full
		// mark becomes about 50.18.
		initmlScale = fml / 98.125f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gameObject, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gameObject, "SolidMeshFenMo");
		// Fills all 10 slots with keys "SolidMeshKeLi0" to "SolidMeshKeLi9". The loop bound must
		// match the array length of 10 set on the field.
		for (int i = 0; i < 10; i++) {
			gmeSolidMeshKeLi [i] = Lab3D.GetChildGameObjectStartsWith (gameObject, "SolidMeshKeLi"+i);
		}

		labObj = new LabObjectChem ();
        labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "铁架台"+(Lab3D.ObjNameNO-1);
		labObj.parentName = string.Empty;
		labObj.chemContainer.labObj = labObj;
		labObj.prefabName = string.Empty;
		labObj.type = "JuZhiShiGuan";
		// halfR moves the desk bounds inward on x and z at both ends (0.03 from each edge). The y
		// bounds are used unchanged.
		halfR = 0.03f;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		// Mass comes from the Rigidbody when one is attached and falls back to 1 otherwise.
		Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody> ();
		if (body != null) {
			labObj.mass = body.mass;
		} else {
			labObj.mass = 1f;
		}

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;
		labObj.limitMinAngleVelocity = Vector3.zero;

		Lab3D.LinkByProperty haijing;
		Lab3D.LinkToProperty hajingC;

		// The order of linkByPropertys is relied on: UpdateLinkByPropertys moves indices 0 and 1
		// to the A-by-1 point and index 2 to the A-by-3 point.
		haijing = new Lab3D.LinkByProperty ();
		haijing.linkType = "TiJiaTaiAH";
		haijing.linkNameSW = "A-by-1";
		haijing.maxLinkCount = 1;
		haijing.rangeMin = new Vector3 (-0.02f, -0.05f, -0.02f);
		haijing.rangeMax = new Vector3 (0.02f, 0.03f, 0.02f);
		labObj.linkByPropertys.Add (haijing);

		haijing = new Lab3D.LinkByProperty ();
		haijing.linkType = "ShiGuanKou";
		haijing.linkNameSW = "A-by-1";
		haijing.maxLinkCount = 1;
		haijing.rangeMin = new Vector3 (-0.02f, -0.05f, -0.02f);
		haijing.rangeMax = new Vector3 (0.02f, 0.03f, 0.02f);
		labObj.linkByPropertys.Add (haijing);

		haijing = new Lab3D.LinkByProperty ();
		haijing.linkType = "TiJiaTaiAV";
		haijing.linkNameSW = "A-by-3";
		haijing.maxLinkCount = 1;
		haijing.rangeMin = new Vector3 (-0.01f, -0.01f, -0.0001f);
		haijing.rangeMax = new Vector3 (0.01f, 0.01f, 0.0001f);
		labObj.linkByPropertys.Add (haijing);

		// This is linkToPropertys index 0. Update turns it off whenever intDates[0] is neither 0
		// nor 180. Indices 0, 1 and 4 follow A-to-2, index 2 follows the object origin and index 3
		// follows hitPoint.
		hajingC = new Lab3D.LinkToProperty ();
		hajingC.linkType = "ShiGuanAV";
		hajingC.linkNameSW = "A-to-2";
		hajingC.position = gameObject.transform.position;
		hajingC.yRevType = 2;
		hajingC.rangeMin.y = -0.04f;
		hajingC.rangeMax.y = 0.08f;
		hajingC._rangeMin.y = -0.08f;
		hajingC._rangeMax.y = 0.08f;
		hajingC.ryRevType = 1;
		hajingC.ry = 0f;
		hajingC.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add (hajingC);

		hajingC = new Lab3D.LinkToProperty ();
		hajingC.linkType = "ShiGuanAH";
		hajingC.linkNameSW = "A-to-2";
		hajingC.position = gameObject.transform.position;
		hajingC.yRevType = 2;
		hajingC.rangeMin.y = -0.04f;
		hajingC.rangeMax.y = 0.08f;
		hajingC._rangeMin.y = -0.08f;
		hajingC._rangeMax.y = 0.08f;
		hajingC.ryRevType = 1;
		hajingC.ry = 0f;
		hajingC.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add (hajingC);

		// Index 2 uses the object's own position. In UpdateTransFormForLink, linking by this type
		// forces the angle back to 0.
		hajingC = new Lab3D.LinkToProperty ();
		hajingC.linkType = "TiJiaTaiABX";
		hajingC.linkNameSW = "A-by-2";
		hajingC.position = gameObject.transform.position;
		hajingC.xRevType = 1;
		hajingC.yRevType = 1;
		hajingC.zRevType = 1;
		hajingC.rangeMin = new Vector3 (0, 0, 0);
		hajingC.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add (hajingC);

		// Index 3 is positioned at hitPoint. When linked this way, the object takes the host
		// object's Euler angles.
		hajingC = new Lab3D.LinkToProperty ();
		hajingC.linkType = "TiJiaTaiABZ";
		hajingC.linkNameSW = "A-by-2";
		hajingC.position = gameObject.transform.position;
		hajingC.xRevType = 1;
		hajingC.yRevType = 1;
		hajingC.zRevType = 1;
		hajingC.rangeMin = new Vector3 (0, 0, 0);
		hajingC.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add (hajingC);

		Lab3D.AddTCBoxA (labObj, "A-to-2");
		// intDates[0] holds the tilt in degrees, starting upright at 0. Update compares it with 0,
		// -45, -90, -95 and 180.
		labObj.intDates.Add (0);

		// Entries 0–2 start at state 1 and entries 3–10 at state 2. When auto control is on,
		// Update sets entries 0, 1, 2, 5, 6 and 7 to 0 to block them, and leaves any entry at -1
		// untouched.
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu ();
		labObj.labMenu.menuPosition = new Vector3 (30*initMeshScaleX, 30*initMeshScaleX, 0);
		labObj.labMenu.iCount = 11;
		labObj.labMenu.strMenu = new string[11];
		labObj.labMenu.iMenuState = new int[11];
		labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33003);
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33002);
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33001);
		labObj.labMenu.iMenuState[2] = 1;
		labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33012);
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33004);
		labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33005);
		labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33006);
		labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33007);
		labObj.labMenu.iMenuState[7] = 2;
        labObj.labMenu.strMenu[8] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33008);
		labObj.labMenu.iMenuState[8] = 2;
		labObj.labMenu.strMenu[9] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33009);
		labObj.labMenu.iMenuState[9] = 2;
		labObj.labMenu.strMenu[10] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33010);
		labObj.labMenu.iMenuState[10] = 2;
		labObj.settingDialogName = "JuZhiShiGuanSetting";

		// Registered only after every property is set, so anything that scans Lab3D.labObjs sees a
		// complete object.
		Lab3D.labObjs.Add (labObj);
	}

    /// <summary>
    /// The steam particles are stopped at once. Update restarts them through DrawZhengQi only while
    /// the mouth is unsealed.
    /// </summary>
    void Start () {
		psParticleSteam.Stop ();

		// Ten rows of (height, radius), each scaled by the mesh scales. For example, row 9 is
		// 0.205 * 0.66 ≈ 0.135 high with radius 0.0113 * 0.76 ≈ 0.0086. The mesh is built from
		// this table before the other tables are filled.
		labObj.labRongQi.HRCount = 10;
		labObj.labRongQi.degStep = 3;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep [0, 0] = 0.002f * initMeshScaleY;
		labObj.labRongQi.HRStep [0, 1] = 0.0031f * initMeshScaleX;
		labObj.labRongQi.HRStep [1, 0] = 0.003f * initMeshScaleY;
		labObj.labRongQi.HRStep [1, 1] = 0.0062f * initMeshScaleX;
		labObj.labRongQi.HRStep [2, 0] = 0.004f * initMeshScaleY;
		labObj.labRongQi.HRStep [2, 1] = 0.0075f * initMeshScaleX;
		labObj.labRongQi.HRStep [3, 0] = 0.005f * initMeshScaleY;
		labObj.labRongQi.HRStep [3, 1] = 0.0085f * initMeshScaleX;
		labObj.labRongQi.HRStep [4, 0] = 0.006f * initMeshScaleY;
		labObj.labRongQi.HRStep [4, 1] = 0.00935f * initMeshScaleX;
		labObj.labRongQi.HRStep [5, 0] = 0.007f * initMeshScaleY;
		labObj.labRongQi.HRStep [5, 1] = 0.01f * initMeshScaleX;
		labObj.labRongQi.HRStep [6, 0] = 0.008f * initMeshScaleY;
		labObj.labRongQi.HRStep [6, 1] = 0.0106f * initMeshScaleX;
		labObj.labRongQi.HRStep [7, 0] = 0.009f * initMeshScaleY;
		labObj.labRongQi.HRStep [7, 1] = 0.0111f * initMeshScaleX;
		labObj.labRongQi.HRStep [8, 0] = 0.01f * initMeshScaleY;
		labObj.labRongQi.HRStep [8, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep [9, 0] = 0.205f * initMeshScaleY;
		labObj.labRongQi.HRStep [9, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.CreatInitMesh (true, true, true);

		// Height-to-volume table with two rows: volume 0 near the bottom and 98 * initmlScale ≈
		// 50.18 at height 0.198 * 0.66 ≈ 0.131.
		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep [0, 0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep [0, 1] = 0f;
		labObj.labRongQi.HVStep [1, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep [1, 1] = 98f * initmlScale;

		// Six rows pairing a tilt angle with a volume, running from 90 with volume 0 down to 30
		// with the full 50.18. The third column is 0 in every row.
		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep [0, 0] = 90;
		labObj.labRongQi.QDStep [0, 1] = 0;
		labObj.labRongQi.QDStep [0, 2] = 0;
		labObj.labRongQi.QDStep [1, 0] = 85;
		labObj.labRongQi.QDStep [1, 1] = 30f * initmlScale;
		labObj.labRongQi.QDStep [1, 2] = 0;
		labObj.labRongQi.QDStep [2, 0] = 80;
		labObj.labRongQi.QDStep [2, 1] = 60f * initmlScale;
		labObj.labRongQi.QDStep [2, 2] = 0;
		labObj.labRongQi.QDStep [3, 0] = 75;
		labObj.labRongQi.QDStep [3, 1] = 80f * initmlScale;
		labObj.labRongQi.QDStep [3, 2] = 0;
		labObj.labRongQi.QDStep [4, 0] = 70;
		labObj.labRongQi.QDStep [4, 1] = 90f * initmlScale;
		labObj.labRongQi.QDStep [4, 2] = 0;
		labObj.labRongQi.QDStep [5, 0] = 30;
		labObj.labRongQi.QDStep [5, 1] = 98f * initmlScale;
		labObj.labRongQi.QDStep [5, 2] = 0;

		// Three rows that are symmetric around 0: angle ±95.1 paired with an offset of ∓0.0115 *
		// 0.76, and a zero row between them.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep [0, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep [0, 1] = 0.0115f * initMeshScaleX;
		labObj.labRongQi.QDSolidStep [1, 0] = 0f;
		labObj.labRongQi.QDSolidStep [1, 1] = 0f;
		labObj.labRongQi.QDSolidStep [2, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep [2, 1] = -0.0115f * initMeshScaleX;

		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3 (0, 0.002f * initMeshScaleY, 0); 
		labObj.labRongQi.daoGuanAxisMax = new Vector3 (0, 0.1988f * initMeshScaleY, 0);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
		// Must follow the HVStep setup because it reads the last row: 50.18 * 1e-6 * 10 ≈ 5.02e-4.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep [labObj.labRongQi.HVCount - 1, 1] * 1e-6f * 10f;
		LabRongQi.initGasDX (labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3 (0, 0.001f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3 (0, 0.001f, 0);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3 (0, 0.01f, 0);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3 (0, 0.01f, 0);

		// Each system is cached together with its emission and shape modules, then stopped so
		// nothing emits until the Draw calls in Update turn it on.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop ();

		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop ();

		labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
		labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
		labObj.labRongQi.psFennerelDianTypeA.Stop ();

		labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
		labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
		labObj.labRongQi.psFennerelDianTypeB.Stop ();

		// Reapplies the pose captured in Awake. The rotation is rebuilt from identity by rotating
		// through the saved Euler angles.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}
		// Clamps the object, refreshes the link points and runs one Update directly, so the object
		// is consistent before the first frame.
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys();
		Update ();
	}
		
	/// <summary>
	/// Only colliders on the "object" layer are tracked. Each enter adds one entry, even for an
	/// object already in the list.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == LayerMask.NameToLayer ("object")) {
			labObj.gmeLinkByColliders.Add (other.gameObject);
		}
	}

	/// <summary>
	/// Removes only the first matching entry. If an object was added twice, one copy stays until a
	/// second exit.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if (other.gameObject.layer == LayerMask.NameToLayer ("object")) {
			for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++) {
				if (labObj.gmeLinkByColliders[i] == other.gameObject) {
					labObj.gmeLinkByColliders.RemoveAt (i);
					break;
				}
			}
		}
	}

	private float fml;
	private float initMeshScaleX, initMeshScaleY, initmlScale;
	private GameObject gmeBody, linkToCenter, linkByCenterDaoGuanLink1;
	private GameObject Cylinder;
	private GameObject linkByCenterShiGuanKou, hitPoint, gmeShake;
	private GameObject gmeLiquidMesh;
	private GameObject gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
	private GameObject [] gmeSolidMeshKeLi = new GameObject[10];
	private GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
	public ParticleSystem psParticleSteam;
	private GameObject gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;
	private LabObjectChem labObj;
	string mlType;
	private float halfR, startTimeZD;
	
	bool isShaking = false;

    /// <summary>
    /// Runs after every Update and corrects each of the four particle systems using its child's
    /// local position.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    void Update () {
		// The sealed flag is rebuilt from scratch each frame. It is set only if something at the
		// mouth closes it.
		labObj.chemContainer.isMiFeng = false;
		for (int i = 0; i < labObj.linkedBys.Count; i++) {
			LabObject labObj0 = Lab3D.FindLabObjectByGuid (labObj.linkedBys [i].linkByGuid);
			// A DaoGuan object that itself has links seals the mouth when it sits within 1e-3 of
			// the A-by-1 point. The loop stops at the first DaoGuan whether or not it sealed.
			if (labObj0.name.StartsWith ("DaoGuan") && labObj0.linkedBys.Count > 0) {
				if (Vector3.Distance (linkByCenterShiGuanKou.transform.position, labObj0.gmeObj.transform.position) < 1e-3f)
					labObj.chemContainer.isMiFeng = true;
				break;
			}
			// For stoppers at the mouth, the number of links needed to seal grows with the type:
			// WuKong always seals, and DanKong, ShuangKong and SanKong need more than 0, 1 and 2
			// links. The loop stops at the first of these it finds.
			if (Vector3.Distance (labObj0.gmeObj.transform.position, linkByCenterShiGuanKou.transform.position) < 1e-3f) {
				if (labObj0.name.StartsWith ("XiangPiSaiWuKong")) {
					labObj.chemContainer.isMiFeng = true;
					break;
				} else if (labObj0.name.StartsWith ("XiangPiSaiDanKong")) {
					if (labObj0.linkedBys.Count > 0)
						labObj.chemContainer.isMiFeng = true;
					break;
				} else if (labObj0.name.StartsWith ("XiangPiSaiShuangKong")) {
					if (labObj0.linkedBys.Count > 1)
						labObj.chemContainer.isMiFeng = true;
					break;
				} else if (labObj0.name.StartsWith ("XiangPiSaiSanKong")) {
					if (labObj0.linkedBys.Count > 2)
						labObj.chemContainer.isMiFeng = true;
					break;
				}
			}
		}

		if (labObj.intDates [0] != 0 && labObj.intDates [0] != 180) {
			labObj.linkToPropertys [0].isEnable = false;
		}

		if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
			// Entry 0 is enabled only when the object is free: not sealed, not pouring, not
			// isDaoZhi, with nothing linked into it, and linked to either nothing or a single
			// ShiGuanJia.
			if (labObj.labMenu.iMenuState [0] != -1) {
				labObj.labMenu.iMenuState [0] = 1;
				if (labObj.chemContainer.isMiFeng)
					labObj.labMenu.iMenuState [0] = 0;
				if (labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState [0] = 0;
				if (labObj.labRongQi.isDaoZhi)
					labObj.labMenu.iMenuState [0] = 0;
				if (labObj.linkedBys.Count > 0)
					labObj.labMenu.iMenuState [0] = 0;
				if (labObj.linkedTos.Count > 1)
					labObj.labMenu.iMenuState [0] = 0;
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos [0].linkType != "ShiGuanJia")
					labObj.labMenu.iMenuState [0] = 0;
			}
			// Entries 5, 6 and 7 are disabled when the tilt already equals their angle of 0, -45
			// or -90, or when the object is linked to more than one thing.
			if (labObj.labMenu.iMenuState [5] != -1) {
				labObj.labMenu.iMenuState [5] = 2;
				if (labObj.intDates [0] == 0)
					labObj.labMenu.iMenuState [5] = 0;
				if (labObj.linkedTos.Count > 1)
					labObj.labMenu.iMenuState [5] = 0;
			}
			if (labObj.labMenu.iMenuState [6] != -1) {
				labObj.labMenu.iMenuState [6] = 2;
				if (labObj.intDates [0] == -45)
					labObj.labMenu.iMenuState [6] = 0;
				if (labObj.linkedTos.Count > 1)
					labObj.labMenu.iMenuState [6] = 0;
			}
			if (labObj.labMenu.iMenuState [7] != -1) {
				labObj.labMenu.iMenuState [7] = 2;
				if (labObj.intDates [0] == -90)
					labObj.labMenu.iMenuState [7] = 0;
				if (labObj.linkedTos.Count > 1)
					labObj.labMenu.iMenuState [7] = 0;
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos [0].linkType != "ShiGuanJia")
					labObj.labMenu.iMenuState [7] = 0;
			}
			if (labObj.labMenu.iMenuState [1] != -1) {
				labObj.labMenu.iMenuState [1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState [1] = 0;
			}
			if (labObj.labMenu.iMenuState [2] != -1) {
				labObj.labMenu.iMenuState [2] = 1;
				if (labObj.linkedTos.Count > 1)
					labObj.labMenu.iMenuState [2] = 0;
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos [0].linkType != "ShiGuanJia")
					labObj.labMenu.iMenuState [2] = 0;
			}
		}

		// While pouring, forceDeg is set to 180 and forcing is off. Otherwise, when not shaking,
		// the tilt is forced only for 0, -45 or -95. For example, with intDates[0] = -45 and
		// forceDeg = 0, the difference is 45, which is more than 1, so the object rotates.
		if (labObj.labRongQi.isQingDao) {
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180f;
		} else if (!labObj.labRongQi.isZhenDang) {
			bool isDegChanged = (labObj.intDates [0] == 0 && Mathf.Abs (labObj.labRongQi.forceDeg) > 1)
				|| (labObj.intDates [0] == -45 && Mathf.Abs (labObj.labRongQi.forceDeg - -45) > 1)
				|| (labObj.intDates [0] == -95 && Mathf.Abs (labObj.labRongQi.forceDeg - -95) > 1);
			if (isDegChanged) {
				labObj.labRongQi.isForceDeg = true;
				labObj.labRongQi.forceDeg = labObj.intDates [0];
				// The pivot is on the local y axis at half the pour point's height: 0.1991 * 0.66
				// / 2 ≈ 0.066.
				Vector3 rotateCenter = gameObject.transform.TransformPoint (new Vector3 (0, labObj.labRongQi.qingDaoPoint.y / 2f, 0));
				// First undoes the current z roll around the pivot so the position returns to
				// upright, then clears the rotation and rotates to the target angle around the
				// same pivot.
				labObj.gmeObj.transform.RotateAround (rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				labObj.gmeObj.transform.RotateAround (rotateCenter, Vector3.forward, labObj.intDates [0]);
			}
		}

		// At -95 with nothing linked into the object, the liquid is cleared on every frame that
		// stays in that state.
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0) {
			labObj.chemContainer.ClearLiquid ();
		}

		// Contents are redrawn every frame. Steam is drawn only while the mouth is unsealed and is
		// stopped otherwise.
		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian (labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		if (labObj.chemContainer.isMiFeng) {
			psParticleSteam.Stop();
		} else {
			labObj.labRongQi.DrawZhengQi (psParticleSteam);
		}
		labObj.labRongQi.DealQingDao (labObj, 0f);
		labObj.labRongQi.DealYiChu (labObj);

		// While the object is being dragged (layer "LigKK" and mouseState 1), physics is paused
		// with gravity off, the body asleep and velocity zero. Otherwise the saved flags come back
		// and only vertical velocity is kept.
		Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody> ();
		if (gameObject.layer == LayerMask.NameToLayer ("LigKK") && Lab3D.mouseState == 1) {
			if (body != null) {
				body.useGravity = false;
				body.isKinematic = false;
				body.Sleep ();
				body.velocity = new Vector3 (0, 0, 0);
			}
		} else if (body != null) {
			body.useGravity = labObj.isUseGravity;
			body.isKinematic = labObj.isKinematic;
			body.WakeUp ();
			body.velocity = new Vector3 (0, body.velocity.y, 0);
		}

		if (Lab3D.isAlwaysShowShadow) {
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = global::UnityEngine.Rendering.ShadowCastingMode.On;
		} else if (gameObject.layer == LayerMask.NameToLayer ("LigKK")) {
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = global::UnityEngine.Rendering.ShadowCastingMode.On;
		} else {
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = global::UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// The Cylinder is visible only while something is linked at the A-by-3 point.
		if (Lab3D.FindLinkedByByLinkNameSW (labObj, "A-by-3") != null) {
			Cylinder.GetComponent<Renderer> ().enabled = true;
		} else {
			Cylinder.GetComponent<Renderer> ().enabled = false;
		}

		// A shake starts only when the object is free. Otherwise the request is cancelled. The
		// object is parented under a prefab loaded from Resources "Prefabs/Shake" and centred
		// 0.375 above it.
		if (labObj.labRongQi.isZhenDang && !isShaking) {
			if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos [0].linkType == "ShiGuanJia"))) {
				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;
				Vector3 shakeCenter = gameObject.transform.position + new Vector3 (0, float.Parse (mlType.Substring (0, 2)) * 0.0075f, 0);
				gmeShake = Instantiate (Resources.Load ("Prefabs/Shake"), shakeCenter, Quaternion.identity) as GameObject;
				gameObject.transform.parent = gmeShake.transform;
				isShaking = true;
				startTimeZD = Time.time;
			} else {
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}

		// After lifeTimeZD seconds the saved pose is restored and the shake object is destroyed.
		// Until then currentRadZD moves between minRadZD and maxRadZD at speedZD per second; for
		// example, 100 per second at 0.02 seconds per frame moves it 2 degrees each frame.
		if (isShaking) {
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD) {
				isShaking = false;
				gameObject.transform.position = backupPosition;
				gameObject.transform.eulerAngles = backupeulerAngles;
				Destroy (gmeShake);
				labObj.labRongQi.isZhenDang = false;
			} else {
				gameObject.transform.parent = gmeShake.transform;
				if (labObj.labRongQi.boolZD) {
					// A value above 180 is negated before the comparison with maxRadZD.
					if (labObj.labRongQi.currentRadZD > 180f)
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
					if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					} else {
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}
				} else {
					if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					} else {
						labObj.labRongQi.boolZD = true;
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}
				// Each frame the object is reparented, the shake object is rolled, the local
				// rotation is zeroed and the object is detached, so it keeps the rolled world
				// pose.
				gmeShake.transform.eulerAngles = new Vector3 (0, 0, labObj.labRongQi.currentRadZD);
				gameObject.transform.localEulerAngles = new Vector3 (0, 0, 0);
				gameObject.transform.parent = null;
			}
		}

		// While pouring or shaking, every link-by property is turned off, along with every link-to
		// property whose type is not "ShiGuanJia".
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang) {
			foreach (Lab3D.LinkByProperty l0 in labObj.linkByPropertys)
				l0.isEnable = false;
			foreach (Lab3D.LinkToProperty l0 in labObj.linkToPropertys) {
				if (l0.linkType != "ShiGuanJia")
					l0.isEnable = false;
			}
		} else {
			foreach (Lab3D.LinkByProperty l0 in labObj.linkByPropertys)
				l0.isEnable = true;
			foreach (Lab3D.LinkToProperty l0 in labObj.linkToPropertys)
				l0.isEnable = true;
			// The blanket enable above would undo the tilt rule, so index 0 is turned off again
			// here.
			if (labObj.intDates [0] != 0 && labObj.intDates [0] != 180)
				labObj.linkToPropertys [0].isEnable = false;
		}

		// Link points are refreshed before Lab3D.UpdateLinkTos uses them, then the object is
		// snapped and clamped. The points are refreshed again so they match the final pose.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys ();
	}

	public void UpdateLinkByPropertys () {
		// Indices 0 and 1 follow the A-by-1 point only when that child was found. Index 2 always
		// follows A-by-3.
		if (linkByCenterShiGuanKou != null) {
			labObj.linkByPropertys [0].position = linkByCenterShiGuanKou.transform.position;
			labObj.linkByPropertys [1].position = linkByCenterShiGuanKou.transform.position;
		}
		labObj.linkByPropertys [2].position = linkByCenterDaoGuanLink1.transform.position;
	}

	public void UpdateLinkToPropertys () {
		// Indices 0, 1 and 4 follow the A-to-2 point, index 2 the object origin and index 3
		// hitPoint, matching the order set in Awake.
		labObj.linkToPropertys [0].position = linkToCenter.transform.position;
		labObj.linkToPropertys [1].position = linkToCenter.transform.position;
		labObj.linkToPropertys [2].position = gameObject.transform.position;
		labObj.linkToPropertys [3].position = hitPoint.transform.position;
		labObj.linkToPropertys [4].position = linkToCenter.transform.position;
	}

	public void UpdateTransFormForLink () {
		// Snapping is skipped while the object is being dragged, so the user's movement wins.
		if (Lab3D.mouseState == 1 && gameObject.layer == LayerMask.NameToLayer ("LigKK"))
			return;
		foreach (Lab3D.LinkedTo l0 in labObj.linkedTos) {
			// Any non-ShiGuanJia link makes the body kinematic and places the object at the host
			// point plus the relative offset, minus the local offset of whichever point made the
			// link.
			if (l0.linkType != "ShiGuanJia") {
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				if (l0.linkType == "TiJiaTaiABX") {
					labObj.intDates [0] = 0;
					labObj.labRongQi.isReDrawAll = true;
					labObj.gmeObj.transform.position = l0.linkByProperty.position + l0.relativePosition;
				} else if (l0.linkType == "TiJiaTaiABZ") {
					labObj.gmeObj.transform.position = l0.linkByProperty.position + l0.relativePosition - transform.TransformVector (hitPoint.transform.localPosition);
					Vector3 euler = Lab3D.FindLabObjectByGuid (l0.guid).gmeObj.transform.eulerAngles;
					// Host angles are copied only when the z difference is more than 1 degree,
					// which avoids rewriting the rotation every frame.
					if (Mathf.Abs (euler.z - transform.eulerAngles.z) > 1) {
						labObj.gmeObj.transform.eulerAngles = euler;
					}
				} else {
					labObj.gmeObj.transform.position = l0.linkByProperty.position + l0.relativePosition - transform.TransformVector (linkToCenter.transform.localPosition);
				}
			} else {
				// A ShiGuanJia link moves only z to match the holder. It applies only while
				// dragging or when it is the sole link.
				if (labObj.gmeObj.layer != LayerMask.NameToLayer ("LigKK") && labObj.linkedTos.Count != 1)
					continue;
				LabObject linkedObj = Lab3D.FindLabObjectByGuid (l0.guid);
				if (linkedObj != null) {
					GameObject gme = linkedObj.gmeObj;
					labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
				}
			}
		}
	}
}
