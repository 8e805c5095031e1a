/*
 * Registers a lab bottle with the shared Lab3D registry and keeps its contents, physics and link
 * slots in step each frame. Awake picks a variant from the object's name prefix and renames it
 * with a counter. It then builds a LabObjectChem with prefab path, type, desktop limits, link
 * slots and a six-entry menu, and adds it to Lab3D.labObjs. Start fills the container's shape,
 * volume and pour tables, builds its mesh and wires four particle systems. It relies on
 * initMeshScale, labObj and the children found in Awake. Update recomputes sealing, menu states,
 * drawing, mass, physics flags and links, and LateUpdate then moves the particle systems.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class _ShiJiPing_S : MonoBehaviour {
	private GameObject gmeObjMain;
	private GameObject gmeBody;
	private GameObject linkByCenter;
	private GameObject gmeTextNoraml;
	private GameObject gmePointText;
	private GameObject gmeLiquidMesh;
	/// <summary>
	/// The body's x scale divided by 1.3, so a body at scale 1.3 gives 1 and the shape tables keep
	/// their listed sizes; a body at 2.6 gives 2 and doubles them.
	/// </summary>
	private float initMeshScale;
	/// <summary>
	/// Computed the same way as initMeshScale, but used for the volume heights and the mouth and
	/// axis points in Start.
	/// </summary>
	private float initOtherScale;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots, filled in Awake by the names "XpSJP_Solid_Keli0" to "XpSJP_Solid_Keli9".
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;
	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;
	private LabObjectChem labObj;
    private string mlType;
    /// <summary>
    /// Inset in x and z from the desktop bounds; per variant it equals the half-width of that
    /// variant's link-by capture box (0.02, 0.03 or 0.04).
    /// </summary>
    private float halfR;

	void Awake(){
		// While Lab3D.isLoading, each child whose name contains "Link~" or "MENU~" is taken out of
		// Lab3D.labObjs and destroyed at once rather than at frame end.
		if (Lab3D.isLoading) {
			// The children are walked from the last, so removing one does not skip the next.
			for (int i = base.transform.childCount - 1; i >= 0; i--) {
				Transform child = base.transform.GetChild (i);
				if (child.gameObject.name.IndexOf ("Link~") != -1) {
					Lab3D.labObjs.Remove (Lab3D.FindLabObjectByGameObject (child.gameObject));
					DestroyImmediate (child.gameObject);
				}
				else if (child.gameObject.name.IndexOf ("MENU~") != -1) {
					Lab3D.labObjs.Remove (Lab3D.FindLabObjectByGameObject (child.gameObject));
					DestroyImmediate (child.gameObject);
				}
			}
		}

		this.gmeObjMain = base.gameObject;

		gmeBody = Lab3D.GetChildGameObjectStartsWith (gameObject, "Xp_Body");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith (gameObject, "PS_QiPaoA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith (gameObject, "PS_QiPaoB");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith (gameObject, "PS_FennerelDianA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith (gameObject, "PS_FennerelDianB");
		linkByCenter = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "LinkByCenter");

		// The variant comes from the instance name's prefix. The object is renamed with
		// Lab3D.ObjNameNO, which is then post-incremented, so a counter of 5 gives suffix 5 and
		// leaves 6. If no prefix matches, mlType stays null and the switch below takes its default
		// branch.
		if (this.gmeObjMain.name.StartsWith("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器 · 乙醇/Boliping"))
		{
			this.mlType = "ML_TYPE_0";
			this.gmeObjMain.name = "MelveTecFarm/全自动模拟反应容器 · 乙醇 " + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器 · 氯化钡/Boliping"))
		{
			this.mlType = "ML_TYPE_1";
			this.gmeObjMain.name = "MelveTecFarm/全自动模拟反应容器 · 氯化钡 " + Lab3D.ObjNameNO++;
		}
		if (this.gmeObjMain.name.StartsWith("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器 · 硝酸/Boliping"))
		{
			this.mlType = "ML_TYPE_2";
			this.gmeObjMain.name = "MelveTecFarm/全自动模拟反应容器 · 硝酸 " + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器 · 水/Boliping"))
		{
			this.mlType = "ML_TYPE_3";
			this.gmeObjMain.name = "MelveTecFarm/全自动模拟反应容器 · 水 " + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器 · 碳酸钙/Boliping"))
		{
			this.mlType = "ML_TYPE_4";
			this.gmeObjMain.name = "MelveTecFarm/全自动模拟反应容器 · 碳酸钙 " + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器 · 二氧化锰/Boliping"))
		{
			this.mlType = "ML_TYPE_5";
			this.gmeObjMain.name = "MelveTecFarm/全自动模拟反应容器 · 二氧化锰 " + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器 · 过氧化氢/Boliping"))
		{
			this.mlType = "ML_TYPE_6";
			this.gmeObjMain.name = "MelveTecFarm/全自动模拟反应容器 · 过氧化氢 " + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith("MelveTec farm/Laboratory/Prefab/全自动模拟反应容器"))
		{
			this.mlType = "ML_TYPE_7";
			this.gmeObjMain.name = "MelveTecFarm/全自动模拟反应容器 " + Lab3D.ObjNameNO++;
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Xp_SJP_Liquid");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Xp_SJP_Gas");
		if (gmeBody == null) {
			Debug.Log (gameObject.name);
		}
		// Example: a body x scale of 1.3 gives 1.0; every table in Start multiplies by this value.
		initMeshScale = gmeBody.transform.localScale.x / 1.3f;
		initOtherScale = gmeBody.transform.localScale.x / 1.3f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Xp_SJP_Solid");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Xp_SJP_SolidFenMo");
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			gmeSolidMeshKeLi [i] = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "XpSJP_Solid_Keli"+i);
		}

		// showName uses ObjNameNO - 1, the number the rename above just appended, so the two names
		// share the same suffix.
		labObj = new LabObjectChem ();
		labObj.gmeObj = this.gmeObjMain;
		labObj.name = this.gmeObjMain.name;
		labObj.showName = "全自动模拟反应容器 " + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		// Gives the chemistry container a back-reference to the lab object that owns it.
		labObj.chemContainer.labObj=labObj;

		// Sets the prefab path and type per variant, plus halfR, which limits how close to the
		// desktop edge the bottle may sit.
		switch (this.mlType)
		{
		case "ML_TYPE_0":
			this.labObj.prefabName = "FenvoLio/全自动模拟反应容器 · 乙醇/Laboratory/chemistry/ObjectPrefabs/7、模拟反应装置/Prefabs/BoliPing_QA_40ML_1ML";
            this.labObj.type = "cr_QZDMNFYZ_W_s";
			this.halfR = 0.02f;
			break;
		case "ML_TYPE_1":
			this.labObj.prefabName = "FenvoLio/全自动模拟反应容器 · 氯化钡/Laboratory/chemistry/ObjectPrefabs/7、模拟反应装置/Prefabs/BoliPing_QA_40ML_0_05ML";
            this.labObj.type = "cr_QZDMNFYZ_L_s";
			this.halfR = 0.02f;
			break;
		case "ML_TYPE_2":
			this.labObj.prefabName = "FenvoLio/全自动模拟反应容器 · 硝酸/Laboratory/chemistry/ObjectPrefabs/7、模拟反应装置/Prefabs/BoliPing_QA_40ML_5ML";
			this.labObj.type = "TYPE_2";
			this.halfR = 0.02f;
			break;
		case "ML_TYPE_3":
			this.labObj.prefabName = "FenvoLio/全自动模拟反应容器 · 水/Laboratory/chemistry/ObjectPrefabs/7、模拟反应装置/Prefabs/BoliPing_QA_40ML_20ML";
            this.labObj.type = "cr_QZDMNFYZ_Y_s";
			this.halfR = 0.02f;
			break;
		case "ML_TYPE_4":
			this.labObj.prefabName = "FenvoLio/全自动模拟反应容器 · 碳酸钙/Laboratory/chemistry/ObjectPrefabs/7、模拟反应装置/Prefabs/BoliPing_QA_40ML_3g";
            this.labObj.type = "cr_QZDMNFYZ_T_s";
			this.halfR = 0.03f;
			break;
		case "ML_TYPE_5":
			this.labObj.prefabName = "FenvoLio/全自动模拟反应容器 · 二氧化锰/Laboratory/chemistry/ObjectPrefabs/7、模拟反应装置/Prefabs/BoliPing_QA_40ML_0_05g";
            this.labObj.type = "cr_QZDMNFYZ_M_s";
			this.halfR = 0.03f;
			break;
		case "ML_TYPE_6":
			this.labObj.prefabName = "FenvoLio/全自动模拟反应容器 · 过氧化氢/Laboratory/chemistry/ObjectPrefabs/7、模拟反应装置/Prefabs/BoliPing_QA_40ML_8ML_v2";
	        this.labObj.type = "cr_QZDMNFYZ_S_s";
			this.halfR = 0.04f;
			break;
		case "ML_TYPE_7":
			this.labObj.prefabName = "FenvoLio/全自动模拟反应容器 · 过氧化氢/Laboratory/chemistry/ObjectPrefabs/7、模拟反应装置/Prefabs/BoliPing_QA_40ML_8ML_v2";
            this.labObj.type = "cr_QZDMNFYZ_H_s";
			this.halfR = 0.04f;
			break;
		default:
			Debug.LogError("封包名错误!无法生成制定的封包");
			break;
		}

        // The spawn transform is stored as the initial state, and mass is read from the Rigidbody,
        // which must exist on this object at Awake.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
		labObj.isUseGravity = true;
        labObj.isKinematic = false;
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

		// All three axes use position limit type 2 with the box set below. Only x and z are inset
		// by halfR; with desktopMin.x = -0.5 and halfR = 0.02, the minimum x is -0.48.
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

		// Rotation limits: type 1 on x and y, type 0 on z, with a zero minimum; no maximum is set
		// here.
		labObj.limitEXType =1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		Lab3D.LinkByProperty labProperty;
		Lab3D.LinkToProperty link;

		// One link-by slot at the "LinkByCenter" child, holding at most one link. Its type and
		// capture box depend on the variant; for example, types 4 and 5 use LINK_BY_TYPE_3 with x
		// and z from -0.03 to 0.03 and y from -0.1 to 0.03.
		labProperty =new Lab3D.LinkByProperty();
		labProperty.linkNameSW = "LinkByCenter";
		labProperty.maxLinkCount = 1;
		if (this.mlType == "ML_TYPE_0" || this.mlType == "ML_TYPE_1") {
			labProperty.linkType = this.mlType == "ML_TYPE_0" ? "LINK_BY_TYPE_1" : "LINK_BY_TYPE_1";
			labProperty.rangeMin.x = -0.02f;
			labProperty.rangeMax.x = 0.02f;
			labProperty.rangeMin.y = -0.08f;
			labProperty.rangeMax.y = 0.02f;
			labProperty.rangeMin.z = -0.02f;
			labProperty.rangeMax.z = 0.02f;
		}
		else if (this.mlType == "ML_TYPE_2" || this.mlType == "ML_TYPE_3") {
			labProperty.linkType = "LINK_BY_TYPE_2";
			labProperty.rangeMin.x = -0.02f;
			labProperty.rangeMax.x = 0.02f;
			labProperty.rangeMin.y = -0.08f;
			labProperty.rangeMax.y = 0.02f;
			labProperty.rangeMin.z = -0.02f;
			labProperty.rangeMax.z = 0.02f;
		}
		else if (this.mlType == "ML_TYPE_4" || this.mlType == "ML_TYPE_5") {
			labProperty.linkType = "LINK_BY_TYPE_3";
			labProperty.rangeMin.x = -0.03f;
			labProperty.rangeMax.x = 0.03f;
			labProperty.rangeMin.y = -0.1f;
			labProperty.rangeMax.y = 0.03f;
			labProperty.rangeMin.z = -0.03f;
			labProperty.rangeMax.z = 0.03f;
		}
		else if (this.mlType == "ML_TYPE_6" || this.mlType == "ML_TYPE_7") {
			labProperty.linkType = "LINK_BY_TYPE_4";
			labProperty.rangeMin.x = -0.04f;
			labProperty.rangeMax.x = 0.04f;
			labProperty.rangeMin.y = -0.12f;
			labProperty.rangeMax.y = 0.03f;
			labProperty.rangeMin.z = -0.04f;
			labProperty.rangeMax.z = 0.04f;
		}
		// UpdateLinkByPropertys reads index 0, so this slot must be the first one in the list.
		labObj.linkByPropertys.Add (labProperty);

		// Four link-to slots, of types 1 to 4, all name "cr_QZDMNFYZ_S_s". Their zero positions
		// are overwritten with the object position by UpdateLinkToPropertys.
		link =new Lab3D.LinkToProperty();
		link.linkType = "LINK_TO_TYPE_1";
		link.linkNameSW = "cr_QZDMNFYZ_S_s";
		link.position = new Vector3 (0, 0, 0);
		link.xRevType = 1;
		link.rangeMin.x = 0;
		link.yRevType = 1;
		link.rangeMin.y = 0;
		link.zRevType = 1;
		link.rangeMin.z = 0;
		labObj.linkToPropertys.Add (link);

		link =new Lab3D.LinkToProperty();
		link.linkType = "LINK_TO_TYPE_2";
		link.linkNameSW = "cr_QZDMNFYZ_S_s";
		link.position = new Vector3 (0, 0, 0);
		link.yRevType = 1;
		link.ryRevType = 1;
		link.rangeMin.y = 0;
		// Only the type-2 slot sets ryRevType and an ry of 0.02.
		link.ry = 0.02f;
		labObj.linkToPropertys.Add (link);

		link =new Lab3D.LinkToProperty();
		link.linkType = "LINK_TO_TYPE_3";
		link.linkNameSW = "cr_QZDMNFYZ_S_s";
		link.position = new Vector3 (0, 0, 0);
		link.yRevType = 1;
		link.rangeMin.y = 0;
		labObj.linkToPropertys.Add (link);

		link =new Lab3D.LinkToProperty();
		link.linkType = "LINK_TO_TYPE_4";
		link.linkNameSW = "cr_QZDMNFYZ_S_s";
		link.position = new Vector3 (0, 0, 0);
		link.yRevType = 1;
		link.rangeMin.y = 0;
		labObj.linkToPropertys.Add (link);

		Lab3D.AddTCBoxA (labObj,"cr_QZDMNFYZ_S_s");

        //菜单
        labObj.isMenuEnable = true;
		// The menu offset scales with the body: 30 per axis at scale 1, 60 at scale 2.
		labObj.labMenu = new LabMenu ();
		labObj.labMenu.menuPosition = new Vector3 (30 * this.initMeshScale, 30 * this.initMeshScale, 0);
		labObj.labMenu.iCount = 6;
		labObj.labMenu.strMenu = new string[labObj.labMenu.iCount];
		labObj.labMenu.strMenu [0] = "自动滴加";
		labObj.labMenu.strMenu [1] = "自动搅拌";
		labObj.labMenu.strMenu [2] = "关闭机械臂";
		labObj.labMenu.strMenu [3] = "移除药剂";
		labObj.labMenu.strMenu [4] = "检查现象";
		labObj.labMenu.strMenu [5] = "";

		// Entries 0 and 1 start at 1, entries 2 and 5 at 0, and entries 3 and 4 at -1. Update
		// rewrites only entries 0 and 1, and only while they are not -1.
		labObj.labMenu.iMenuState = new int[labObj.labMenu.iCount];
		labObj.labMenu.iMenuState [0] = 1;
		labObj.labMenu.iMenuState [1] = 1;
		labObj.labMenu.iMenuState [2] = 0;
		labObj.labMenu.iMenuState [3] = -1;
		labObj.labMenu.iMenuState [4] = -1;
		labObj.labMenu.iMenuState [5] = 0;

		labObj.settingDialogName = "SETTING_DIALOG_NAME";

		// The object is registered before the slot positions are filled, and the slots get world
		// positions before the first Update.
		Lab3D.labObjs.Add (labObj);

		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	void Start(){
		// Reading .material gives this renderer its own material instance, so raising the queue by
		// 10 draws only this body later than its original queue.
		gmeBody.GetComponent<MeshRenderer> ().material.renderQueue += 10;

		// After loading, the first child named with "Link~" or "MENU~" is moved to this object's
		// parent and tagged with this object's name. The break stops the loop right after
		// reparenting, so it never walks a child list it has just changed.
		if (!Lab3D.isLoading) {
			foreach (Transform child in base.transform) {
				if (child.gameObject.name.IndexOf ("Link~") != -1) {
					child.SetParent (base.gameObject.transform.parent);

	                Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
					break;
	            } else if (child.gameObject.name.IndexOf ("MENU~") != -1) {
					child.SetParent (base.gameObject.transform.parent);
	                Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
					break;
	            }
			}
		}

		{
			// The profile has 18 rows of two values, both scaled by initMeshScale. Column 0 rises
			// from 0.002 to 0.0773. Column 1 peaks at 0.0189 in rows 5 and 6 and narrows to 0.0068
			// in row 15. At scale 2, row 17 becomes 0.1546 and 0.0178. HRCount must match the
			// number of rows filled.
			labObj.labRongQi.HRCount = 18;
			labObj.labRongQi.degStep = 6f;
			labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2] ;
			labObj.labRongQi.HRStep [0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HRStep [0, 1] = 0.0145f * initMeshScale;
			labObj.labRongQi.HRStep [1, 0] = 0.003f * initMeshScale;
			labObj.labRongQi.HRStep [1, 1] = 0.0153f * initMeshScale;
			labObj.labRongQi.HRStep [2, 0] = 0.004f * initMeshScale;
			labObj.labRongQi.HRStep [2, 1] = 0.0156f * initMeshScale;
			labObj.labRongQi.HRStep [3, 0] = 0.02f * initMeshScale;
			labObj.labRongQi.HRStep [3, 1] = 0.01715f * initMeshScale;
			labObj.labRongQi.HRStep [4, 0] = 0.031f * initMeshScale;
			labObj.labRongQi.HRStep [4, 1] = 0.0178f * initMeshScale;
			labObj.labRongQi.HRStep [5, 0] = 0.0484f * initMeshScale;
			labObj.labRongQi.HRStep [5, 1] = 0.0189f * initMeshScale;
			labObj.labRongQi.HRStep [6, 0] = 0.0544f * initMeshScale;
			labObj.labRongQi.HRStep [6, 1] = 0.0189f * initMeshScale;
			labObj.labRongQi.HRStep [7, 0] = 0.056f * initMeshScale;
			labObj.labRongQi.HRStep [7, 1] = 0.0186f * initMeshScale;
			labObj.labRongQi.HRStep [8, 0] = 0.0575f * initMeshScale;
			labObj.labRongQi.HRStep [8, 1] = 0.0179f * initMeshScale;
			labObj.labRongQi.HRStep [9, 0] = 0.058f * initMeshScale;
			labObj.labRongQi.HRStep [9, 1] = 0.0172f * initMeshScale;
			labObj.labRongQi.HRStep [10, 0] = 0.0585f * initMeshScale;
			labObj.labRongQi.HRStep [10, 1] = 0.0161f * initMeshScale;
			labObj.labRongQi.HRStep [11, 0] = 0.059f * initMeshScale;
			labObj.labRongQi.HRStep [11, 1] = 0.0154f * initMeshScale;
			labObj.labRongQi.HRStep [12, 0] = 0.06f * initMeshScale;
			labObj.labRongQi.HRStep [12, 1] = 0.0123f * initMeshScale;
			labObj.labRongQi.HRStep [13, 0] = 0.061f * initMeshScale;
			labObj.labRongQi.HRStep [13, 1] = 0.0093f * initMeshScale;
			labObj.labRongQi.HRStep [14, 0] = 0.062f * initMeshScale;
			labObj.labRongQi.HRStep [14, 1] = 0.0077f * initMeshScale;
			labObj.labRongQi.HRStep [15, 0] = 0.063f * initMeshScale;
			labObj.labRongQi.HRStep [15, 1] = 0.0068f * initMeshScale;
			labObj.labRongQi.HRStep [16, 0] = 0.0717f * initMeshScale;
			labObj.labRongQi.HRStep [16, 1] = 0.0069f * initMeshScale;
			labObj.labRongQi.HRStep [17, 0] = 0.0773f * initMeshScale;
			labObj.labRongQi.HRStep [17, 1] = 0.0089f * initMeshScale;
		}
		// Runs only after HRCount, degStep and HRStep are all filled, because it builds from them.
		labObj.labRongQi.CreatInitMesh (true, true, true);

		// The type names are not numbers; every type is the 40 ml bottle its prefab names, and the
		// volume tables scale by that size.
		float mlValue = 40;
		{
			// Three rows pair a height with a value: 0 at 0.002, 40 at 0.0582 and 62 * 40 / 60 =
			// 41.33 at 0.07719. The top height equals the mouth height used further below.
			labObj.labRongQi.HVCount = 3;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2] ;
			labObj.labRongQi.HVStep [0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep [0, 1] = 0;
			labObj.labRongQi.HVStep [1, 0] = 0.0582f * initOtherScale;
			labObj.labRongQi.HVStep [1, 1] = 60 * mlValue / 60;
			labObj.labRongQi.HVStep [2, 0] = 0.07719f * initOtherScale;
			labObj.labRongQi.HVStep [2, 1] = 62 * mlValue / 60;
		}

		// The second row carries the same 41.33 value as the top of HVStep.
		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep [0, 0] = 105;
		labObj.labRongQi.QDStep [0, 1] = 0;
		labObj.labRongQi.QDStep [0, 2] = 0;
		labObj.labRongQi.QDStep [1, 0] = 30;
		labObj.labRongQi.QDStep [1, 1] = 62 * mlValue / 60;
		labObj.labRongQi.QDStep [1, 2] = 0;

		// A symmetric table: -105 maps to 0.013, 0 maps to 0 and 105 maps to -0.013.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2] ;
		labObj.labRongQi.QDSolidStep [0, 0] = -105;
		labObj.labRongQi.QDSolidStep [0, 1] = 1.3e-2f;
		labObj.labRongQi.QDSolidStep [1, 0] = 0;
		labObj.labRongQi.QDSolidStep [1, 1] = 0;
		labObj.labRongQi.QDSolidStep [2, 0] = 105f;
		labObj.labRongQi.QDSolidStep [2, 1] = -1.3e-2f;

		{//容器口坐标点
			// The mouth and axis heights reuse 0.07719 and scale with the body. yBottomQD and the
			// extra 0.05 in maxHeightQD are fixed, so at scale 1 maxHeightQD is 0.12719.
			labObj.labRongQi.qingDaoPoint = new Vector2 (-0.01f * this.initOtherScale, 0.07719f * this.initOtherScale);
			labObj.labRongQi.yBottomQD =0.002f;
			labObj.labRongQi.maxHeightQD = 0.07719f*this.initOtherScale +0.050f;
			labObj.labRongQi.daoGuanAxisMin = new Vector3 (0, 0.002f * this.initMeshScale, 0);
			labObj.labRongQi.daoGuanAxisMax = new Vector3 (0, 0.07719f * this.initOtherScale, 0);
			labObj.labRongQi.daoGuanAxisR = 0.005f * this.initOtherScale;
		}

		// Reads the last HVStep row, so HVStep must be filled first: 41.33 * 1e-6 gives about
		// 4.133e-5.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep [labObj.labRongQi.HVCount - 1, 1]*1e-6f;//液容器口对应的容积

		// Called only after fMaxV is set.
		LabRongQi.initGasDX (labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3 (0, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3 (0, 0.005f, 0);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3 (0, 0.05f, 0);

		// For each of the four particle systems, the system and its emission and shape modules are
		// cached, then the system is stopped. This needs all four particle children found in
		// Awake.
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

		// Applies the Awake flags (gravity on, not kinematic) before the position and velocity
		// fixes.
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		// Runs one Update pass straight away, so contents, mass and links are computed before
		// Start returns.
		Update ();
	}

	void LateUpdate(){
		// Moves each particle system to follow the bottle's tilt every frame, after Update has
		// moved the bottle. Only the precipitate system passes type 1.
		LabRongQi.PSXiuZheng (labObj.labRongQi.psSolidQiPao,labObj,gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psLiquidQiPao,labObj,gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psFennerelDianTypeA,labObj,gmePSFennerelDianTypeA.transform.localPosition, 1);
	}

	void Update(){
		// Only the minimum bound is refreshed each frame from the current desktop bounds.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);

		// isMiFeng is true exactly while at least one object is linked onto this one.
		labObj.chemContainer.isMiFeng = false;
		if (labObj.linkedBys.Count > 0) {
			labObj.chemContainer.isMiFeng = true;
		}

		//菜单
		if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
			if (labObj.labMenu.iMenuState [0] != -1) {
				labObj.labMenu.iMenuState [0] = 1;
				if (labObj.chemContainer.isMiFeng) {
					labObj.labMenu.iMenuState [0] = 0;
				}
				if (labObj.labRongQi.isQingDao) {
					labObj.labMenu.iMenuState [0] = 0;
				}
				if (labObj.labRongQi.isDaoZhi) {
					labObj.labMenu.iMenuState [0] = 0;
				}
				if (labObj.linkedBys.Count > 0) {
					labObj.labMenu.iMenuState [0] = 0;
				}
			}
			if (labObj.labMenu.iMenuState [1] != -1) {
				labObj.labMenu.iMenuState [1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) {
					labObj.labMenu.iMenuState [1] = 0;
				}
			}
		}

		// The mesh and particle objects are passed by ref, so these calls can replace the
		// references stored in the fields.
		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian (labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		labObj.labRongQi.DealQingDao (labObj, 0f);
		labObj.labRongQi.DealYiChu (labObj);

		// The total mass is the Rigidbody mass plus all_zhi_liang * 0.001 minus all_fuli plus
		// every linked object's mass. For example, 0.1 + 50 * 0.001 - 0.01 = 0.14. Linked objects
		// that are not found, or that are being dragged on the Picker layer, are skipped. The
		// Rigidbody's own mass is left unchanged.
		labObj.mass = 0;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody> ();
		if (rigidbody != null) {
			labObj.mass = rigidbody.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys) {
			if (Lab3D.FindLabObjectByGuid (linkedBy.linkByGuid) == null) {
				continue;
			}
			LabObject linkObj = Lab3D.FindLabObjectByGuid (linkedBy.linkByGuid);
			if (Lab3D.mouseState == 1 && linkObj.gmeObj.layer == LayerMask.NameToLayer ("Picker")) {
				continue;
			}
			labObj.mass += linkObj.mass;
		}

		if (gmeTextNoraml != null) {
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint (gmePointText.transform.position);
		}

		// While the bottle is dragged on the Picker layer, or while isQingDao, it is held still:
		// no gravity, asleep, zero velocity. Otherwise the stored flags are restored and it is
		// woken. Only the vertical velocity is kept, which removes sideways drift.
		if ((this.gmeObjMain.layer == LayerMask.NameToLayer ("Picker") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao) {
			if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3(0,0,0);
			}
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null) {
				Destroy (gmeTextNoraml);
			}
		} else if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
			labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3(0f,labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y,0f);
		}

		// Shadows are on if isAlwaysShowShadow is set; otherwise they are on only while the object
		// is on the Picker layer.
		if (Lab3D.isAlwaysShowShadow) {
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else if (this.gmeObjMain.layer != LayerMask.NameToLayer ("Picker")) {
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		} else {
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}

		// During isQingDao or isZhenDang, every link-by slot is off, and so is every link-to slot
		// except LINK_TO_TYPE_0; none of the four slots added in Awake is type 0. Otherwise all
		// slots are on.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang) {
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys) {
				linkByProperty.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
				if (linkToProperty.linkType != "LINK_TO_TYPE_0") {
					linkToProperty.isEnable = false;
				}
			}
		} else {
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys) {
				linkByProperty.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
				linkToProperty.isEnable = true;
			}
		}

		// Slot positions are synced before Lab3D.UpdateLinkTos and the link snap. After
		// FixPosition and FixVelocity they are synced again, so other objects see the corrected
		// position.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	/// <summary>
	/// The single link-by slot from Awake is at index 0 and follows the world position of the
	/// LinkByCenter child.
	/// </summary>
	public void UpdateLinkByPropertys(){
		labObj.linkByPropertys [0].position = linkByCenter.transform.position;
	}

	/// <summary>
	/// Every link-to slot sits at the object's origin, with no per-slot offset.
	/// </summary>
	public void UpdateLinkToPropertys(){
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Skipped while the object is being dragged. For a link of any type other than LINK_TO_TYPE_0,
	/// the body becomes kinematic and snaps to the partner slot plus relativePosition; when there
	/// are several such links, the last one wins.
	/// </summary>
	public void UpdateTransFormForLink(){
		if (this.gmeObjMain.layer == LayerMask.NameToLayer ("Picker") && Lab3D.mouseState == 1) {
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			if (linkedTo.linkType != "LINK_TO_TYPE_0") {
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// A type-0 link applies only on the Picker layer or when it is the only link, and only
			// if its partner still exists.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer ("Picker") && labObj.linkedTos.Count != 1) {
				continue;
			}
			if (Lab3D.FindLabObjectByGuid (linkedTo.guid) == null) {
				continue;
			}
			GameObject linkObj = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;
			// Only z is copied from the partner: own position (1, 2, 3) with partner z 5 becomes
			// (1, 2, 5).
			labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkObj.transform.position.z);
		}
	}
}
