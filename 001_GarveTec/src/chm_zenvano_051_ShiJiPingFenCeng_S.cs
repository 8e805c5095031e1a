/*
 * Builds a chemistry lab container from its GameObject. Awake finds the named child parts, renames
 * the object from the shared Lab3D.ObjNameNO counter, picks a size variant from the name prefix
 * and registers a configured LabObjectChem in Lab3D.labObjs. Start fills the labRongQi shape,
 * volume and tilt tables, caches and stops the particle systems, and places the body from the
 * values captured in Awake. Each frame, Update refreshes the sealed flag, the menu states, the
 * drawn contents, the total mass, the rigidbody mode while dragged or pouring, shadows and which
 * links are enabled, then clamps position and velocity through Lab3D. LateUpdate realigns three
 * particle systems, and the three public methods keep link points and the linked transform in
 * step.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class chm_zenvano_051_ShiJiPingFenCeng_S : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject gmeBody;

	private GameObject linkByCenter;

	private GameObject gmeTextNoraml;

	private GameObject gmePointText;

	private GameObject gmeLiquidMesh;

	private float initMeshScale;

	private float initOtherScale;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	private GameObject gmePSFennerelDianTypeA;

	private GameObject gmePSFennerelDianTypeB;

	private LabObjectChem labObj;

	private string mlType;

	/// <summary>
	/// Margin for each size variant, subtracted from the desktop bounds on x and z in Awake; it
	/// stays 0 when the name matched no prefix.
	/// </summary>
	private float halfR;

	private void Awake()
	{
		gmeObjMain = base.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "body");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_QiPao_TypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_QiPao_TypeB");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_FennerelDian_TypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_FennerelDian_TypeB");
		linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");
		// The prefix decides mlType and the new name. ObjNameNO is post-incremented, so the name
		// carries the counter's old value and the shared counter ends one higher.
		if (gmeObjMain.name.StartsWith("NAME_PREFIX_A"))
		{
			mlType = "ML_TYPE_A";
			gmeObjMain.name = "NAME_A" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("NAME_PREFIX_B"))
		{
			mlType = "ML_TYPE_B";
			gmeObjMain.name = "NAME_B" + Lab3D.ObjNameNO++;
		}
		if (gmeObjMain.name.StartsWith("NAME_PREFIX_C"))
		{
			mlType = "ML_TYPE_C";
			gmeObjMain.name = "NAME_C" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("NAME_PREFIX_D"))
		{
			mlType = "ML_TYPE_D";
			gmeObjMain.name = "NAME_D" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("NAME_PREFIX_E"))
		{
			mlType = "ML_TYPE_E";
			gmeObjMain.name = "NAME_E" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("NAME_PREFIX_F"))
		{
			mlType = "ML_TYPE_F";
			gmeObjMain.name = "NAME_F" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("NAME_PREFIX_G"))
		{
			mlType = "ML_TYPE_G";
			gmeObjMain.name = "NAME_G" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("NAME_PREFIX_H"))
		{
			mlType = "ML_TYPE_H";
			gmeObjMain.name = "NAME_H" + Lab3D.ObjNameNO++;
		}
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "liquid");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gas");
		if (gmeBody == null)
		{
			Debug.Log(base.gameObject.name);
		}
		// Both scales are the body's x scale divided by 1.3, so a body scale of 2.6 gives 2. Every
		// table length in Start is multiplied by one of them, so a larger body stretches the whole
		// profile in proportion.
		initMeshScale = gmeBody.transform.localScale.x / 1.3f;
		initOtherScale = gmeBody.transform.localScale.x / 1.3f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "jiaosawan");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "fenmo");
		// Ten child meshes are looked up by the prefix keli plus the index 0 to 9, matching the
		// fixed array size of 10.
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "keli" + i);
		}
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		// ObjNameNO - 1 is the number just appended to the name, so showName and name share the
		// same suffix.
		labObj.showName = "SHOW_NAME" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		// Back-reference so the container can reach its owning object.
		labObj.chemContainer.labObj = labObj;
		// An mlType with no case logs an error and leaves prefabName, type and halfR at their
		// defaults.
		switch (mlType)
		{
		case "ML_TYPE_A":
			labObj.prefabName = "PREFAB_A";
			labObj.type = "TYPE_A";
			halfR = 0.02f;
			break;
		case "ML_TYPE_B":
			labObj.prefabName = "PREFAB_B";
			labObj.type = "TYPE_B";
			halfR = 0.02f;
			break;
		case "ML_TYPE_C":
			labObj.prefabName = "PREFAB_C";
			labObj.type = "TYPE_C";
			halfR = 0.02f;
			break;
		case "ML_TYPE_D":
			labObj.prefabName = "PREFAB_D";
			labObj.type = "TYPE_D";
			halfR = 0.02f;
			break;
		case "ML_TYPE_E":
			labObj.prefabName = "PREFAB_E";
			labObj.type = "TYPE_E";
			halfR = 0.03f;
			break;
		case "ML_TYPE_F":
			labObj.prefabName = "PREFAB_F";
			labObj.type = "TYPE_F";
			halfR = 0.03f;
			break;
		case "ML_TYPE_G":
			labObj.prefabName = "PREFAB_G";
			labObj.type = "TYPE_G";
			halfR = 0.04f;
			break;
		case "ML_TYPE_H":
			labObj.prefabName = "PREFAB_H";
			labObj.type = "TYPE_H";
			halfR = 0.04f;
			break;
		default:
			Debug.LogError("UNKNOWN_ML_TYPE");
			break;
		}
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;
		labObj.isKinematic = false;
		// The Rigidbody mass taken here is only a starting value, because Update recomputes
		// labObj.mass every frame.
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The limits are inset by halfR on x and z only. For example, halfR 0.03 with desktop x
		// from -0.5 to 0.5 leaves -0.47 to 0.47, while y keeps the desktop bounds.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
		// Update reads the six entries by index. Entries 0 and 1 start at -1, and entries 2 to 5
		// start at -2.
		labObj.labMenu.iCount = 6;
		labObj.labMenu.strMenu = new string[6];
		labObj.labMenu.iMenuState = new int[6];
		labObj.labMenu.strMenu[0] = "QieHuan";
		labObj.labMenu.iMenuState[0] = -1;
		labObj.labMenu.strMenu[1] = "QingDao";
		labObj.labMenu.iMenuState[1] = -1;
		labObj.labMenu.strMenu[2] = "ChuShi";
		labObj.labMenu.iMenuState[2] = -2;
		labObj.labMenu.strMenu[3] = "YiChu";
		labObj.labMenu.iMenuState[3] = -2;
		labObj.labMenu.strMenu[4] = "ZhenDang";
		labObj.labMenu.iMenuState[4] = -2;
		labObj.labMenu.strMenu[5] = "DaoZhi";
		labObj.labMenu.iMenuState[5] = -2;
		labObj.settingDialogName = "shiji";
		// Registration comes last, after every field above is set.
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// There are 18 two-value rows. The first column rises from 0.002 to 0.0773 row by row, and
		// both columns are scaled by initMeshScale. The table and degStep are filled before
		// CreatInitMesh, which takes no table argument and so reads them from labRongQi.
		labObj.labRongQi.HRCount = 18;
		labObj.labRongQi.degStep = 6f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.0145f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.0153f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.0156f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.02f * initMeshScale;
		labObj.labRongQi.HRStep[3, 1] = 0.01715f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.031f * initMeshScale;
		labObj.labRongQi.HRStep[4, 1] = 0.0178f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.0484f * initMeshScale;
		labObj.labRongQi.HRStep[5, 1] = 0.0189f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.0544f * initMeshScale;
		labObj.labRongQi.HRStep[6, 1] = 0.0189f * initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.056f * initMeshScale;
		labObj.labRongQi.HRStep[7, 1] = 0.0186f * initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.0575f * initMeshScale;
		labObj.labRongQi.HRStep[8, 1] = 0.0179f * initMeshScale;
		labObj.labRongQi.HRStep[9, 0] = 0.058f * initMeshScale;
		labObj.labRongQi.HRStep[9, 1] = 0.0172f * initMeshScale;
		labObj.labRongQi.HRStep[10, 0] = 0.0585f * initMeshScale;
		labObj.labRongQi.HRStep[10, 1] = 0.0161f * initMeshScale;
		labObj.labRongQi.HRStep[11, 0] = 0.059f * initMeshScale;
		labObj.labRongQi.HRStep[11, 1] = 0.0154f * initMeshScale;
		labObj.labRongQi.HRStep[12, 0] = 0.06f * initMeshScale;
		labObj.labRongQi.HRStep[12, 1] = 0.0123f * initMeshScale;
		labObj.labRongQi.HRStep[13, 0] = 0.061f * initMeshScale;
		labObj.labRongQi.HRStep[13, 1] = 0.0093f * initMeshScale;
		labObj.labRongQi.HRStep[14, 0] = 0.062f * initMeshScale;
		labObj.labRongQi.HRStep[14, 1] = 0.0077f * initMeshScale;
		labObj.labRongQi.HRStep[15, 0] = 0.063f * initMeshScale;
		labObj.labRongQi.HRStep[15, 1] = 0.0068f * initMeshScale;
		labObj.labRongQi.HRStep[16, 0] = 0.0717f * initMeshScale;
		labObj.labRongQi.HRStep[16, 1] = 0.0069f * initMeshScale;
		labObj.labRongQi.HRStep[17, 0] = 0.0773f * initMeshScale;
		labObj.labRongQi.HRStep[17, 1] = 0.0089f * initMeshScale;
		labObj.labRongQi.CreatInitMesh(true, true, true);
		// The three-row volume table maps height to content: the bottom height holds 0, height
		// 0.0582 holds the size value, and the top height 0.07719 holds 62/60 of it.
		labObj.labRongQi.HVCount = 3;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.0582f * initOtherScale;
		// The type names are not numbers; the volume tables scale by each type's size in ml, so
		// 60 * n / 60 is just n; for n = 100 this row holds 100 at height 0.0582 scaled.
		float mlValue = mlType == "ML_TYPE_A" ? 30f : mlType == "ML_TYPE_B" ? 60f : mlType == "ML_TYPE_C" ? 125f : mlType == "ML_TYPE_D" ? 250f
			: mlType == "ML_TYPE_E" ? 500f : mlType == "ML_TYPE_F" ? 1000f : mlType == "ML_TYPE_G" ? 2500f : 5000f;
		labObj.labRongQi.HVStep[1, 1] = 60f * mlValue / 60f;
		labObj.labRongQi.HVStep[2, 0] = 0.07719f * initOtherScale;
		// Worked values: a size of 60 gives 62, a size of 30 gives 31, and the fallback 5000 gives
		// about 5166.7.
		labObj.labRongQi.HVStep[2, 1] = 62f * mlValue / 60f;
		// Two rows of three: 105 paired with 0, and 30 paired with the full top volume from
		// HVStep.
		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 105f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 30f;
		labObj.labRongQi.QDStep[1, 1] = 62f * mlValue / 60f;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		// The solid table is symmetric: -105 maps to 0.013, 0 maps to 0, and 105 maps to -0.013.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -105f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.013f;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 105f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.013f;
		// 0.07719 * initOtherScale is the same top height used in HVStep[2,0] and daoGuanAxisMax,
		// so changing the top means changing all three. maxHeightQD adds an unscaled 0.05 above
		// it, and yBottomQD is unscaled while daoGuanAxisMin is scaled.
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.01f * initOtherScale, 0.07719f * initOtherScale);
		labObj.labRongQi.yBottomQD = 0.002f;
		labObj.labRongQi.maxHeightQD = 0.07719f * initOtherScale + 0.05f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.07719f * initOtherScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.005f * initOtherScale;
		// The maximum volume comes from the last HVStep row times 1e-6; a size of 60 gives 62 *
		// 1e-6 = 6.2e-5. It is set before initGasDX, which receives the container.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
		// For each system, the emission and shape modules are cached and the system is stopped, so
		// nothing emits until the draw methods start it.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop();
		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();
		labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
		labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
		labObj.labRongQi.psFennerelDianTypeA.Stop();
		labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
		labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
		labObj.labRongQi.psFennerelDianTypeB.Stop();
		// The transform is rebuilt from the Awake snapshot: rotation resets to identity and then
		// rotates by the stored Euler angles.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Clamping, then one direct Update call, applies the first frame's drawing, mass and
		// physics mode before Unity's own first Update.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		Update();
	}

	private void LateUpdate()
	{
		// Only three systems are realigned here. The FennerelDian TypeA system gets mode 1 while
		// the two bubble systems get 0, and TypeB is not passed.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
	}

	private void Update()
	{
		// The flag is cleared every frame, so it reflects only the links present now.
		labObj.chemContainer.isMiFeng = false;
		if (labObj.linkedBys.Count > 0)
		{
			labObj.chemContainer.isMiFeng = true;
		}
		// Entries holding -1 are skipped. With the values Awake sets, entries 0 and 1 change here
		// only if something else first moves them off -1.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				// Entry 0 ends at 1 only when the container is not sealed, not in QingDao or
				// DaoZhi, and has no linkedBys; any one of these drops it to 0.
				labObj.labMenu.iMenuState[0] = 1;
				if (labObj.chemContainer.isMiFeng)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.labRongQi.isDaoZhi)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.linkedBys.Count > 0)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				// Entry 1 ends at 1 only while isDaoZhi or isQingDao is set.
				labObj.labMenu.iMenuState[1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);
		// Mass is rebuilt each frame. For example, a Rigidbody mass of 0.2, all_zhi_liang of 50
		// and all_fuli of 0.01 give 0.2 + 0.05 - 0.01 = 0.24, and then the masses of linked
		// objects are added. With no Rigidbody, the base is 0.
		labObj.mass = 0f;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		// A linked object is skipped when its guid lookup returns null, or while it sits on the
		// UIMask layer with mouseState 1.
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			if (Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid) == null)
			{
				continue;
			}
			LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (Lab3D.mouseState == 1 && labObject.gmeObj.layer == LayerMask.NameToLayer("UIMask"))
			{
				continue;
			}
			labObj.mass += labObject.mass;
		}
		if (gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}
		// While this object is on UIMask with mouseState 1, or while isQingDao is set, physics is
		// frozen: gravity off, body asleep and velocity zero. The text label is destroyed unless
		// isMouseCtrlButton is set.
		if ((gmeObjMain.layer == LayerMask.NameToLayer("UIMask") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
			{
				UnityEngine.Object.Destroy(gmeTextNoraml);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Shadows are cast when the global always-show flag is set or while the object is on the
		// UIMask layer.
		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("UIMask"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		// During QingDao or ZhenDang, every linkBy point and every linkTo point except KongGu are
		// disabled; outside those states, all are re-enabled.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != "KongGu")
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty linkByProperty2 in labObj.linkByPropertys)
			{
				linkByProperty2.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty linkToProperty2 in labObj.linkToPropertys)
			{
				linkToProperty2.isEnable = true;
			}
		}
		// Clamping runs after the physics changes above, so the frame ends inside the limits set
		// in Awake.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
	}

	public void UpdateLinkByPropertys()
	{
		// Only the first linkBy entry is moved to the LinkByCenter child, so at least one entry
		// must exist.
		labObj.linkByPropertys[0].position = linkByCenter.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		// Every linkTo point sits at the object's own position.
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Link following is skipped while the object is on UIMask with mouseState 1.
		if (gmeObjMain.layer == LayerMask.NameToLayer("UIMask") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// For non-KongGu links, the body is made kinematic and snapped to the link point plus
			// relativePosition. For example, a link point at (0, 1, 0) with relativePosition (0,
			// 0.1, 0) places it at (0, 1.1, 0).
			if (linkedTo.linkType != "KongGu")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("UIMask") || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				{
					continue;
				}
				GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
			}
		}
	}
}
