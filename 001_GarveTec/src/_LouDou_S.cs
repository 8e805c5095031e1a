/*
 * A Unity behaviour that builds and runs one funnel lab object. Awake creates a LabObjectChem with
 * its movement limits, one link-by point, its link-to points and a six-entry menu, and registers
 * it in Lab3D.labObjs. Start fills the container's profile tables, volume cap and particle
 * systems, restores the saved transform and then calls Update once. Each frame, Update refreshes
 * menu states, redraws the contents, and either filters into a linked object or drains through the
 * stem. It then recomputes mass and rigidbody state and re-anchors the link points and position.
 * LateUpdate keeps bubble particles inside the mesh and emits bubbles when the funnel sits in
 * another container's liquid.
 */
using UnityEngine;
using static Lab3D;

/// <summary>
/// 溶液配置，漏斗脚本
/// </summary>
public class _LouDou_S : MonoBehaviour
{
	GameObject gmeObjMain;
	GameObject gmeBody;
	/// <summary>
	/// Child anchors whose world positions are copied into the link-to and link-by properties every
	/// time UpdateLinkToPropertys and UpdateLinkByPropertys run.
	/// </summary>
	GameObject linkToCenter;
    GameObject linkByCenter;
    /// <summary>
    /// Assigned in the Inspector. Awake reads its emission module straight away, so a missing
    /// reference throws there. LateUpdate emits this system's bubbles into the container the funnel
    /// is dipped into.
    /// </summary>
    public ParticleSystem psQiPaoTypeC1;
	private ParticleSystem.EmissionModule emQiPaoTypeC1 ;
	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Set to 1 in Awake. It multiplies the menu position and the profile heights in Start, so with
	/// 1 those values are used unscaled.
	/// </summary>
	private float initMeshScale;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots, filled in Awake from children named "KeLi0" to "KeLi9", and passed by ref to
	/// DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;
	private GameObject gmePSQiPaoTypeA ;
	private GameObject gmePSQiPaoTypeB ;
	private GameObject gmePSFennerelDianTypeA ;
	private GameObject gmePSFennerelDianTypeB ;
	private LabObjectChem labObj;//labObject数据
	/// <summary>
	/// Defaults to false. Update removes 0.05 ml of YP_S_1 only while this is true, and clears it
	/// when doing so, so the removal happens at most once.
	/// </summary>
	private bool isFirstGuoLv;//是否是第一次过滤
	
	void Awake()
	{
		gmeObjMain = gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Chebi_000");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_QiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_QiPaoTypeB");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_FennerelDianTypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_FennerelDianTypeB");
		emQiPaoTypeC1 = psQiPaoTypeC1.emission;
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, GlobalDefineLab3D.LAB_TOOL_BEAKER);
		linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, GlobalDefineLab3D.LAB_TOOL_FUNNEL);

        // ObjNameNO is post-incremented here, so the showName below uses ObjNameNO - 1 to get the
        // same number. For example, a counter of 4 gives the name LAB_TOOL_FUNNEL+"4", leaves the
        // counter at 5, and gives the showName LOU_DOU+"4".
        gmeObjMain.name = GlobalDefineLab3D.LAB_TOOL_FUNNEL + Lab3D.ObjNameNO++;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Qi");
		initMeshScale = 1f;	
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QueDing");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MoQueDing");
		gmeSolidMeshKeLi = new GameObject[10];
		for( int i = 0; i < 10; ++i ) {
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "KeLi" + i );
		}

		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
		labObj.showName = GlobalDefineLab3D.LOU_DOU + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
        labObj.prefabName = GlobalDefineLab3D.PREFAB_LOU_DOU;
        labObj.type = Lab3DDataType.LABTOOLTYPE_STR;

        // The initial transform is captured here so that Start can put the object back to exactly
        // this pose.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        // With isRigidbody false, Start skips the Rigidbody setup. Update still adjusts a
        // Rigidbody if one exists on the object.
        labObj.isRigidbody = false;//一定，先false
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0.05f;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The allowed position box is the desktop shrunk by 0.03 on each side in x and z, with y
		// left at the desktop limits. For example, a desktop from -1 to 1 in x allows -0.97 to
		// 0.97.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
		
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0,0,0);

		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;

//@设置 LinkBy
        LinkByProperty linkByPropertyA = new LinkByProperty();
		linkByPropertyA.linkType = GlobalDefineLab3D.type_MenPan;
        linkByPropertyA.linkNameSW = GlobalDefineLab3D.LAB_TOOL_FUNNEL;
		linkByPropertyA.maxLinkCount = 1;
		linkByPropertyA.rangeMin.x = -0.03f;		
		linkByPropertyA.rangeMax.x = 0.03f;
		linkByPropertyA.rangeMin.y = -0.03f;
		linkByPropertyA.rangeMax.y = 0.03f;
		linkByPropertyA.rangeMin.z = -0.03f;
		linkByPropertyA.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add( linkByPropertyA );

        //接头
		LinkToProperty linkToPropertyA = new LinkToProperty(); 
		linkToPropertyA.linkType = GlobalDefineLab3D.type_NaoShao;
        linkToPropertyA.linkNameSW = GlobalDefineLab3D.LAB_TOOL_BEAKER;
		linkToPropertyA.position = new Vector3(0,0,0);
        linkToPropertyA.xRevType = 1;
		linkToPropertyA.rangeMin.x = 0;		
        linkToPropertyA.yRevType = 1;
		linkToPropertyA.rangeMin.y = 0;
        linkToPropertyA.zRevType = 1;
		linkToPropertyA.rangeMin.z = 0f;
		// The y range in _rangeMin/_rangeMax runs from -0.02 to 0.03. The next entry repeats this
		// and differs only in linkType and a rangeMin.y of -0.015.
		linkToPropertyA._rangeMin.y = -0.02f;
		linkToPropertyA._rangeMax.y = 0.03f;
        labObj.linkToPropertys.Add( linkToPropertyA );
		
		linkToPropertyA = new LinkToProperty(); 
		linkToPropertyA.linkType = GlobalDefineLab3D.type_NaoKou;
        linkToPropertyA.linkNameSW = GlobalDefineLab3D.LAB_TOOL_BEAKER;
		linkToPropertyA.position = new Vector3(0,0,0);
        linkToPropertyA.xRevType = 1;
		linkToPropertyA.rangeMin.x = 0;		
        linkToPropertyA.yRevType = 1;
		linkToPropertyA.rangeMin.y = -0.015f;
        linkToPropertyA.zRevType = 1;
		linkToPropertyA.rangeMin.z = 0f;
		linkToPropertyA._rangeMin.y = -0.02f;
		linkToPropertyA._rangeMax.y = 0.03f;
        labObj.linkToPropertys.Add( linkToPropertyA );
		
		linkToPropertyA = new LinkToProperty(); 
		// This entry uses yRevType 2 and a y window from 0.0436 to 0.1236, a span of 0.08, set
		// identically in both range pairs.
		linkToPropertyA.linkType = GlobalDefineLab3D.type_TieQuan;
        linkToPropertyA.linkNameSW = GlobalDefineLab3D.LAB_TOOL_BEAKER;
		linkToPropertyA.position = new Vector3(0,0,0);
        linkToPropertyA.xRevType = 1;
        linkToPropertyA.yRevType = 2;
        linkToPropertyA.zRevType = 1;
		linkToPropertyA.rangeMin.x = 0;		
		linkToPropertyA.rangeMin.y = 0.0436f;
		linkToPropertyA.rangeMax.y = 0.1236f;
		linkToPropertyA._rangeMin.y = 0.0436f;
		linkToPropertyA._rangeMax.y = 0.1236f;
		linkToPropertyA.rangeMin.z = 0f;
        labObj.linkToPropertys.Add( linkToPropertyA );

		Lab3D.AddTCBoxA(labObj, GlobalDefineLab3D.LAB_TOOL_BEAKER);
		// floatDates[0] starts at 0. LateUpdate reads it as the gas amount waiting to become
		// bubbles and keeps only the leftover fraction after each emit.
		labObj.floatDates.Add(0f);

		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// With initMeshScale 1, the menu sits at (30, 30, 0).
		labObj.labMenu.menuPosition = new Vector3( 30 * initMeshScale, 30 * initMeshScale, 0 );
		// All six entries start at -1. Update recomputes only entries 0 and 1, and only while they
		// are not -1.
		labObj.labMenu.iCount = 6;
		labObj.labMenu.strMenu = new string[6];
		labObj.labMenu.iMenuState = new int[6];
		labObj.labMenu.strMenu[0] = GlobalDefineLab3D.LIU_JIN;
		labObj.labMenu.iMenuState[0] = -1;
		labObj.labMenu.strMenu[1] = GlobalDefineLab3D.QING_DAO;
		labObj.labMenu.iMenuState[1] = -1;
		labObj.labMenu.strMenu[2] = GlobalDefineLab3D.DA_KAI_LOU_DOU_FA_MEN;
		labObj.labMenu.iMenuState[2] = -1;
		labObj.labMenu.strMenu[3] = GlobalDefineLab3D.GUAN_BI_LOU_DOU_FA_MEN;
		labObj.labMenu.iMenuState[3] = -1;
		labObj.labMenu.strMenu[4] = GlobalDefineLab3D.JING_ZHI_S;
		labObj.labMenu.iMenuState[4] = -1;
		labObj.labMenu.strMenu[5] = GlobalDefineLab3D.CHUI_DAO_S;
		labObj.labMenu.iMenuState[5] = -1;
        labObj.settingDialogName = Lab3DDataType.DLG_SET_YAOPIN;

        Lab3D.labObjs.Add(labObj);
	}
	
	// Use this for initialization
    void Start () {
//设置渲染层
		labObj.labRongQi.HRCount = 3;
		labObj.labRongQi.degStep = 6f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0,0] = 0.005f;
		labObj.labRongQi.HRStep[0,1] = 0.002f;
		labObj.labRongQi.HRStep[1,0] = 0.083f;
		labObj.labRongQi.HRStep[1,1] = 0.002f;
		labObj.labRongQi.HRStep[2,0] = 0.146f;
		labObj.labRongQi.HRStep[2,1] = 0.0433f;
		// CreatInitMesh is called only after the HR table is complete.
		labObj.labRongQi.CreatInitMesh(true, true, true);

		// HVStep rows are (height, value) pairs, increasing up to 100 at height 0.145.
		labObj.labRongQi.HVCount = 5;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0,0] = 0.005f * initMeshScale;
		labObj.labRongQi.HVStep[0,1] = 0f;
		labObj.labRongQi.HVStep[1,0] = 0.08310013f * initMeshScale;
		labObj.labRongQi.HVStep[1,1] = 3f;
		labObj.labRongQi.HVStep[2,0] = 0.1f * initMeshScale;
		labObj.labRongQi.HVStep[2,1] = 10f;
		labObj.labRongQi.HVStep[3,0] = 0.125f * initMeshScale;
		labObj.labRongQi.HVStep[3,1] = 50f;
		labObj.labRongQi.HVStep[4,0] = 0.145f * initMeshScale;
		labObj.labRongQi.HVStep[4,1] = 100f;

		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0,0] = 60f;
		labObj.labRongQi.QDStep[0,1] = 0f;
		labObj.labRongQi.QDStep[0,2] = 0f;
		labObj.labRongQi.QDStep[1,0] = 15f;
		labObj.labRongQi.QDStep[1,1] = 100f;
		labObj.labRongQi.QDStep[1,2] = 0f;

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0,0] = -90f;
		labObj.labRongQi.QDSolidStep[0,1] = 0f;
		labObj.labRongQi.QDSolidStep[1,0] = 0f;
		labObj.labRongQi.QDSolidStep[1,1] = 0f;
		labObj.labRongQi.QDSolidStep[2,0] = 90f;
		labObj.labRongQi.QDSolidStep[2,1] = 0f;

//常用参数
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);
		labObj.labRongQi.speedXiShuQD = 10f;
		labObj.labRongQi.isFaMenOpen = true;//@是否开门
		labObj.labRongQi.yBottomQD = 0.083f;
		labObj.labRongQi.yRongQi = 0f; 
		// With initMeshScale 1, this gives 0.145 - 0.05 = 0.095.
		labObj.labRongQi.maxHeightQD = 0.145f * initMeshScale - 0.05f;

//漏斗导管的大小，可手动调试
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0,0.083f * initMeshScale,0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0,0.145f * initMeshScale,0);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;

		// The cap is the last HVStep value times 1e-06, so 100 gives 1e-04. initGasDX runs after
		// the cap is set.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0,0.005f,0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0,0.005f,0);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0,0.05f,0);

		// Each particle system has its emission and shape modules cached and is then stopped, so
		// nothing plays until the draw methods in Update decide it should.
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

		labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
		labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
		labObj.labRongQi.psFennerelDianTypeB.Stop();

		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity before Rotate makes the stored Euler angles absolute rather than
		// added to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity; 
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if( labObj.isRigidbody ) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// The position is clamped, the link anchors are aligned, and then Update runs once so
		// contents and links are valid before the first rendered frame.
		Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}
	
	/// <summary>
	/// Keeps the bubble particles of ps inside otherLabobj's container, working in that container's
	/// local space. Each particle is pushed outward horizontally from the emitter. It is then
	/// removed if it passed the liquid cut plane, or clamped to the floor or to the interpolated
	/// wall radius. fBianJu is a 0.0025 margin kept from every surface.
	/// </summary>
	void QiPaoXiuZhengDG( ParticleSystem ps, LabObjectChem otherLabobj ) {
		Vector3 pointThis = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		// Particles are read into a local buffer and written back at the end with SetParticles, so
		// none of the edits take effect without that final call.
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		int iCount = ps.GetParticles(particles);
		float fBianJu = 0.0025f;
		// In the upright case the surface test uses the tilt angle oldQingDaoDeg. In the isDaoZhi
		// case the test uses y alone.
		if( ! otherLabobj.labRongQi.isDaoZhi ) {
			float fQingDaoRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
			for( int i = 0; i < iCount; ++i ) {
				Vector3 point = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
				float x = point.x,
					y = point.y,
					z = point.z;
				float ddX = x - pointThis.x,
				ddZ = z - pointThis.z,
				rHXZ = Mathf.Sqrt(ddX*ddX + ddZ*ddZ);
				float deg = Math3D.XYToRad(ddX,ddZ);
				// The horizontal radius grows by 0.01 per second. At 60 fps, with a deltaTime of
				// about 0.0167, that is about 0.000167 per frame.
				rHXZ += 0.01f * Time.deltaTime;
				x = pointThis.x + rHXZ * Mathf.Cos(deg);
				z = pointThis.z + rHXZ * Mathf.Sin(deg);
				bool isDone = false;
				// This projects the point and the cut plane onto the tilted up axis (sin, cos). A
				// particle above the plane minus the margin is moved far away and given zero
				// lifetime, so it vanishes.
				if( x * Mathf.Sin(fQingDaoRad) + y * Mathf.Cos(fQingDaoRad) > -fBianJu + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(fQingDaoRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(fQingDaoRad) ) {
					particles[i].position = new Vector3(0, 1e30f, 0);
					particles[i].remainingLifetime = 0f;
					isDone = true;
				}else if( y < otherLabobj.labRongQi.HRStep[0,0] + fBianJu ) {
					float rXZ = Mathf.Sqrt(x*x + z*z);
					float degXZ = Math3D.XYToRad(x,z);
					float r1 = otherLabobj.labRongQi.HRStep[0,1] - fBianJu;
					if( rXZ > r1 ) {
						point = new Vector3(r1 * Mathf.Cos(degXZ), otherLabobj.labRongQi.HRStep[0,0] + fBianJu, r1 * Mathf.Sin(degXZ));
					}else {
						point = new Vector3(x, otherLabobj.labRongQi.HRStep[0,0] + fBianJu, z);
					}
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(point);
					particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
					isDone = true;
				}else {
					float rXZ = Mathf.Sqrt(x*x + z*z);
					float degXZ = Math3D.XYToRad(x,z);
					// This finds the band with HRStep[j,0] <= y < HRStep[j+1,0] and interpolates
					// the wall radius linearly. With this funnel's table, y 0.1145 gives a
					// fraction of 0.5, a radius of 0.002 + 0.5 * 0.0413 = 0.02265, and 0.02015
					// after the margin. A particle at or above the top row matches no band and
					// keeps its pushed position.
					for( int j = 0; j < otherLabobj.labRongQi.HRCount - 1; ++j ) {
						if( y >= otherLabobj.labRongQi.HRStep[j,0] && y < otherLabobj.labRongQi.HRStep[j+1,0] ) {
							float r1 = otherLabobj.labRongQi.HRStep[j,1] + (1f-(otherLabobj.labRongQi.HRStep[j+1,0] - y)/(otherLabobj.labRongQi.HRStep[j+1,0] - otherLabobj.labRongQi.HRStep[j,0]))* (otherLabobj.labRongQi.HRStep[j+1,1] - otherLabobj.labRongQi.HRStep[j,1]) - fBianJu;
							if( rXZ > r1 ) {
								point = new Vector3(r1 * Mathf.Cos(degXZ), y, r1 * Mathf.Sin(degXZ));
								particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(point);
								isDone = true;
							}
							break;
						}
					}
				}
				// Particles not handled above get the pushed x and z written back with y
				// unchanged.
				if( ! isDone ) {
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
				}
			}
		}else {
			for( int i = 0; i < iCount; ++i ) {
				Vector3 point = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
				float y = point.y,
					x = point.x,
					z = point.z;
				float ddX = x - pointThis.x,
				ddZ = z - pointThis.z,
				rHXZ = Mathf.Sqrt(ddX*ddX + ddZ*ddZ);
				float deg = Math3D.XYToRad(ddX,ddZ);
				rHXZ += 0.01f * Time.deltaTime;
				x = pointThis.x + rHXZ * Mathf.Cos(deg);
				z = pointThis.z + rHXZ * Mathf.Sin(deg);
				bool isDone = false;
				float yTop = otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0];
				// In the isDaoZhi case, a particle within the margin of the cut plane's y is
				// removed. Near yTop, the top HRStep height, a particle is clamped below the top,
				// using HRStep[0,1] as its radius limit.
				if( y - fBianJu < otherLabobj.labRongQi.cutPlanePosition.y ) {
					particles[i].position = new Vector3(0, 1e30f, 0);
					particles[i].remainingLifetime = 0f;
					isDone = true;
				}else if( y + fBianJu > yTop ) {
					float rXZ = Mathf.Sqrt(x*x + z*z);
					float degXZ = Math3D.XYToRad(x,z);
					float r1 = otherLabobj.labRongQi.HRStep[0,1] - fBianJu;
					if( rXZ > r1 ) {
						point = new Vector3(r1 * Mathf.Cos(degXZ), yTop - fBianJu, r1 * Mathf.Sin(degXZ));
					}else {
						point = new Vector3(x, yTop - fBianJu, z);
					}
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(point);
					particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
					isDone = true;
				}else {
					float rXZ = Mathf.Sqrt(x*x + z*z);
					float degXZ = Math3D.XYToRad(x,z);
					for( int j = 0; j < otherLabobj.labRongQi.HRCount - 1; ++j ) {
						if( y >= otherLabobj.labRongQi.HRStep[j,0] && y < otherLabobj.labRongQi.HRStep[j+1,0] ) {
							float r1 = otherLabobj.labRongQi.HRStep[j,1] + (1f-(otherLabobj.labRongQi.HRStep[j+1,0] - y)/(otherLabobj.labRongQi.HRStep[j+1,0] - otherLabobj.labRongQi.HRStep[j,0]))* (otherLabobj.labRongQi.HRStep[j+1,1] - otherLabobj.labRongQi.HRStep[j,1]) - fBianJu;
							if( rXZ > r1 ) {
								point = new Vector3(r1 * Mathf.Cos(degXZ), y, r1 * Mathf.Sin(degXZ));
								particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(point);
								isDone = true;
							}
							break;
						}
					}
				}
				if( ! isDone ) {
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
				}
			}
		}
		ps.SetParticles(particles, iCount);
    }

    // Update is called once per frame
    void LateUpdate () {
		// Each of the funnel's own particle systems is corrected against this object, passing the
		// emitter's local position.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		// When no container has liquid at the funnel's position, the bubbles stop and are cleared.
		// When editing is not in state 1, they are only paused, so they freeze in place.
		LabObjectChem otherLabobj = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
		ParticleSystem ps = psQiPaoTypeC1;
		var em = emQiPaoTypeC1;
		if( otherLabobj == null ) {
			ps.Stop();
			ps.Clear();
			return;
		}
		if ( Lab3D.iEditStation != 1 ) {
			ps.Pause();
			return;
		}
		// Bubbles appear only when the other container holds more than 0.1 of liquid volume.
		if ( otherLabobj.chemContainer.all_yeti_tiji > 0.1f ) {
			float fmenJiWaiJ = labObj.floatDates[0];
			// The stored gas amount is scaled by the temperature ratio and divided by the pressure
			// ratio. For example, twice standardT at standard pressure doubles it.
			fmenJiWaiJ = fmenJiWaiJ * (otherLabobj.chemContainer.wenduK / Lab3D.standardT) / (otherLabobj.chemContainer.fPa / Lab3D.standardAP);
			float fmeiGeXiaoR = 0.06544985f;
			// f1 is the number of whole bubbles of size fmeiGeXiaoR, and only the fractional share
			// stays stored. For example, f1 2.5 emits 2 and multiplies floatDates[0] by 0.5/2.5 =
			// 0.2. The cap of 6 is applied after the reduction, so f1 9.3 emits 6 and keeps only
			// the 0.3 share. An f1 of exactly 1 emits nothing.
			float f1 = fmenJiWaiJ / fmeiGeXiaoR;
			int i1 = (int)f1;
			if( f1 > 1f ) {
				labObj.floatDates[0] = labObj.floatDates[0] * (f1 - i1) / f1;
				if( i1 > 6 ) {
					i1 = 6;
				}
				Math3D.intVar1 += i1;
				ps.Emit( i1 );
			}
			// The emission rate is zero, so bubbles come only from the explicit Emit calls.
			// QiPaoXiuZhengDG then keeps them inside the container.
			em.rate = new ParticleSystem.MinMaxCurve(0f);
			ps.Play();
			QiPaoXiuZhengDG(ps, otherLabobj);
		}else {
			ps.Stop();
			ps.Clear();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// isMiFeng is reset to false every frame before the menu rules below read it.
		labObj.chemContainer.isMiFeng = false;
		if( labObj.isMenuEnable && labObj.isMenuAutoControl ) {
			// Entry 0 is enabled (1) unless isMiFeng, isQingDao or isDaoZhi is set. Entry 1 is
			// enabled only while isDaoZhi or isQingDao is set.
			if( labObj.labMenu.iMenuState[0] != -1 ) {
				labObj.labMenu.iMenuState[0] = 1;
				if( labObj.chemContainer.isMiFeng ) {
					labObj.labMenu.iMenuState[0] = 0;
				}
				if( labObj.labRongQi.isQingDao ) {
					labObj.labMenu.iMenuState[0] = 0;
				}
				if( labObj.labRongQi.isDaoZhi ) {
					labObj.labMenu.iMenuState[0] = 0;
				}
			}
			if( labObj.labMenu.iMenuState[1] != -1 ) {
				labObj.labMenu.iMenuState[1] = 1;
				if( ! labObj.labRongQi.isDaoZhi && ! labObj.labRongQi.isQingDao ) {
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}

		// The meshes and particle objects are passed by ref, so the draw methods may replace the
		// references held here.
		labObj.labRongQi.DrawAll( labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi );
        //显示气泡
		labObj.labRongQi.DrawQiPao( labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB );
		labObj.labRongQi.DrawFennerelDian( labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeA );

		if( ! labObj.labRongQi.isQingDao ) {
			LabObjectChem otherLabobj = null;
			// While something is linked by this funnel, the precipitate moles are zeroed and the
			// drip system is hidden. The loop overwrites otherLabobj, so the last link whose name
			// starts with LAB_TOOL_LVZHI wins.
			if( labObj.linkedBys.Count > 0 ) {
				for( int i = 0; i < labObj.chemContainer.chendian_mol.Length; ++i ) {
					labObj.chemContainer.chendian_mol[i] = 0f;
				}
				gmePSFennerelDianTypeA.SetActive(false);
				foreach (LinkedBy lnkBy in labObj.linkedBys) {
					if( lnkBy.linkByNameSW == GlobalDefineLab3D.LAB_TOOL_LVZHI ) {
						otherLabobj = Lab3D.FindLabObjectByGuid(lnkBy.linkByGuid) as LabObjectChem;
					}
				}
				if ( otherLabobj != null ) {
					otherLabobj.labRongQi.isQingDao = false;
					// With solid present, the solid mesh is raised to y 0.09 and solidV is sent to
					// the linked object under the "HV-1" key.
					if( labObj.labRongQi.solidV > 0f ) {
						gmeSolidMesh.transform.localPosition = new Vector3(0, 0.09f, 0);
						LabRongQi.SendYaoPin("HV-1", labObj.chemContainer, otherLabobj.chemContainer, labObj.labRongQi.solidV );
					}
					if( isFirstGuoLv && labObj.chemContainer.GetYPIndex(GlobalDefineLab3D.YP_S_1) != -1 ) {
						isFirstGuoLv = false;
						labObj.chemContainer.AddYP_By_ml(GlobalDefineLab3D.YP_S_1, -0.05f);
					}
				}
				//过滤中
				labObj.labRongQi.DealLvZhiGuoLv(labObj, 0.005f, 1);
			}else {
				// With nothing linked, the drip system is shown, the contents drain through the
				// stem, and the solid mesh returns to its origin.
				gmePSFennerelDianTypeA.SetActive(true);
				labObj.labRongQi.DealLouDouShuChu(labObj, 0.005f, 1);
				gmeSolidMesh.transform.localPosition = Vector3.zero;
			}
		}
		labObj.labRongQi.DealYiChu(labObj);

		// Mass is rebuilt from scratch each frame: 0.05, plus all_zhi_liang * 0.001, minus
		// all_fuli, plus each linked-by object's mass. For example, an all_zhi_liang of 20 adds
		// 0.02. Objects being dragged (mouseState 1 on the PickThroughObject layer) are skipped.
		labObj.mass = 0.05f;
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (LinkedBy lnkBy in labObj.linkedBys) {
			LabObject linkByObj = Lab3D.FindLabObjectByGuid(lnkBy.linkByGuid);
			if ( Lab3D.mouseState == 1 && linkByObj.gmeObj.layer == LayerMask.NameToLayer("PickThroughObject") ) {
				continue;
			}
			labObj.mass += linkByObj.mass;
		}

		// While this object is being dragged, the Rigidbody is frozen with gravity off and zero
		// velocity. Otherwise the saved flags are restored and only vertical velocity is kept.
		if( gmeObjMain.layer == LayerMask.NameToLayer("PickThroughObject") && Lab3D.mouseState == 1 ) {
			if( labObj.gmeObj.GetComponent<Rigidbody>() != null ) {
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			}
		}else if( labObj.gmeObj.GetComponent<Rigidbody>() != null ) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		// Shadows are on when isAlwaysShowShadow is set or the object is on the PickThroughObject
		// layer, and off in every other case.
		if( Lab3D.isAlwaysShowShadow ) {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}else if( gmeObjMain.layer == LayerMask.NameToLayer("PickThroughObject") ) {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}else {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// During isQingDao or isZhenDang, every link-by and every link-to except the TieJiaTai
		// type is disabled. All of them are re-enabled otherwise.
		if( labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang ) {
			foreach (LinkByProperty lnkByProperty in labObj.linkByPropertys) {
				lnkByProperty.isEnable = false;
			}
			foreach (LinkToProperty lnkToProperty in labObj.linkToPropertys) {
				if( lnkToProperty.linkType != GlobalDefineLab3D.type_TieJiaTai ) {
					lnkToProperty.isEnable = false;
				}
			}
		}else {
			foreach (LinkByProperty lnkByProperty in labObj.linkByPropertys) {
				lnkByProperty.isEnable = true;
			}
			foreach (LinkToProperty lnkToProperty in labObj.linkToPropertys) {
				lnkToProperty.isEnable = true;
			}
		}

		// The link anchors are refreshed first, and the links and position are then applied and
		// clamped. Because those moves shift the anchors, the anchors are refreshed again at the
		// end.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos( labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	/// <summary>
	/// Only entry 0 exists, and it follows linkByCenter.
	/// </summary>
	public void UpdateLinkByPropertys() {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }
	
	/// <summary>
	/// Writes the same world anchor into entries 0 to 3. The list needs at least four entries here,
	/// three of which are added in Awake.
	/// </summary>
	public void UpdateLinkToPropertys() {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;

		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		
		labObj.linkToPropertys[2].position = linkToCenter.transform.position;
		
		labObj.linkToPropertys[3].position = linkToCenter.transform.position;
	}
	
	/// <summary>
	/// Nothing moves while the object is being dragged. A non-TieJiaTai link places the object at
	/// the link point plus the relative offset, minus linkToCenter's local offset. A TieJiaTai link
	/// only copies the other object's z, and only when the object is on the pick layer or this is
	/// its single link.
	/// </summary>
	public void UpdateTransFormForLink() {
		if( gmeObjMain.layer == LayerMask.NameToLayer("PickThroughObject") && Lab3D.mouseState == 1 ) {
			return;
		}
		foreach (LinkedTo lnkTo in labObj.linkedTos) {
			if( lnkTo.linkType != GlobalDefineLab3D.type_TieJiaTai ) {
				labObj.gmeObj.transform.position = lnkTo.linkByProperty.position + lnkTo.relativePosition  - linkToCenter.transform.localPosition;
				continue;
			}
			if( labObj.gmeObj.layer != LayerMask.NameToLayer("PickThroughObject") && labObj.linkedTos.Count != 1 ) {
				continue;
			}
			GameObject otherGme = Lab3D.FindLabObjectByGuid(lnkTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3( labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, otherGme.transform.position.z );
		}
	}
}
