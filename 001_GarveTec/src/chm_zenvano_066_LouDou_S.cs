/*
 * Registers one lab object of prefab "LouDou" with Lab3D and drives it every frame. Awake finds
 * the child objects, builds the LabObjectChem record (position limits, one link-by and three
 * link-to entries, an eight-item menu) and adds it to Lab3D.labObjs. Start then fills the
 * labRongQi shape tables, particle handles and volume limit, restores the transform and runs one
 * Update. Update sets menu states, chooses between the linked and unlinked flow routines, draws,
 * corrects mass, rigidbody and shadows, and re-syncs link positions. LateUpdate corrects particle
 * systems and, inside another container's liquid, emits bubbles and clamps them via
 * QiPaoXiuZhengDG.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class chm_zenvano_066_LouDou_S : MonoBehaviour
{
	private GameObject gmeObjMain;
	private GameObject gmeBody;
	/// <summary>
	/// World positions of these two children are copied into the link-by and link-to entries by
	/// UpdateLinkByPropertys and UpdateLinkToPropertys, so both must exist or those methods throw.
	/// </summary>
	private GameObject linkToCenter, linkByCenter;

	/// <summary>
	/// Must be assigned before Awake, which reads its emission module; LateUpdate emits stirring
	/// bubbles from this system.
	/// </summary>
	public ParticleSystem psQiPaoTypeC1;
	private ParticleSystem.EmissionModule emQiPaoTypeC1;

	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Set to 1 in Awake and multiplied into the menu position and Start's height tables, so at 1
	/// those values stay as written.
	/// </summary>
	private float		initMeshScale;
	private GameObject gmeGasMesh;
	/// <summary>
	/// Ten slots filled from children SolidMeshKeLi0 to SolidMeshKeLi9 and handed by ref to
	/// DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;

	private LabObjectChem labObj;
	/// <summary>
	/// Gates a one-time removal of 0.05 ml of 酒精 in Update; it is cleared as soon as that removal
	/// runs.
	/// </summary>
	private bool isFirstGuoLv;

	//初始化
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Awake()
	{
		gmeObjMain = base.gameObject;

		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");

		emQiPaoTypeC1 = psQiPaoTypeC1.emission;

		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Link");
		linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Lab3D.TCBoxNameA);

		// The counter is read and then incremented, so showName below uses ObjNameNO - 1 to carry
		// the same number: with ObjNameNO 3 the name is "LouDou_3", the counter becomes 4 and
		// showName ends in 3.
		gmeObjMain.name = "LouDou_" + Lab3D.ObjNameNO++;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");

		initMeshScale = 1f;

		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
		gmeSolidMeshKeLi = new GameObject[10];
		for(int i = 0; i < 10; i ++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
		}

		//---------------------------------------------------------------
		//游戏对象信息
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;	//	名字
		labObj.showName = "漏斗" + (Lab3D.ObjNameNO - 1);	//	显示名字
		labObj.parentName = string.Empty; //父物体名	空表示此游戏对象为场景中直属
		labObj.prefabName = "LouDou";	//	预制物名字
		labObj.type = "RongQi";

		//初始位置
		labObj.position0 = transform.position;
		//初始欧拉角
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;

		//是否刚体，刚体受重力影响，否则不受重力影响
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		//刚体重量
		labObj.mass = 0.05f;

		//限制
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Allowed position is the desktop box inset by 0.03 on x and z, with y left at the desktop
		// bounds; a desktopMin.x of -0.5 gives a limit of -0.47.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		//-------------------------------------------------------------------

		//-----------------------------------------------------
		//联动信息
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		Lab3D.LinkToProperty linkToProperty;

		// One link-by entry of type "RongQi", accepting a single link at a time, with a capture
		// window of ±0.03 on each axis around its position.
		linkByProperty.linkType = "RongQi";
		linkByProperty.linkNameSW = Lab3D.TCBoxNameA;
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.03f;
		linkByProperty.rangeMax.x = 0.03f;
		linkByProperty.rangeMin.y = -0.03f;
		linkByProperty.rangeMax.y = 0.03f;
		linkByProperty.rangeMin.z = -0.03f;
		linkByProperty.rangeMax.z = 0.03f;
		labObj.linkByPropertys.Add(linkByProperty);

		// The three "联动" link-to entries differ only in their y ranges: the first has rangeMin.y
		// 0, the second -0.015, and the third uses yRevType 2 with an 0.0436 to 0.1236 window,
		// 0.08 wide.
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "联动";
		linkToProperty.linkNameSW = "Link";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		linkToProperty._rangeMin.y = -0.02f;
		linkToProperty._rangeMax.y = 0.03f;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "联动";
		linkToProperty.linkNameSW = "Link";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = -0.015f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		linkToProperty._rangeMin.y = -0.02f;
		linkToProperty._rangeMax.y = 0.03f;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "联动";
		linkToProperty.linkNameSW = "Link";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 2;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.rangeMin.y = 0.0436f;
		linkToProperty.rangeMax.y = 0.1236f;
		linkToProperty._rangeMin.y = 0.0436f;
		linkToProperty._rangeMax.y = 0.1236f;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		// UpdateLinkToPropertys writes entries 0 to 3, so the link-to list must hold at least four
		// entries whenever it runs.
		Lab3D.AddTCBoxA(labObj, "Link");
		//------------------

		labObj.floatDates.Add(0f);

		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);

		// iCount and both arrays are sized 8; every entry starts at -1, and Update's auto control
		// only rewrites entries 0 and 1 when they are not -1.
		labObj.labMenu.iCount = 8;
		labObj.labMenu.strMenu = new string[8];
		labObj.labMenu.iMenuState = new int[8];
		labObj.labMenu.strMenu[0] = "调整位置";
		labObj.labMenu.iMenuState[0] = -1;
		labObj.labMenu.strMenu[1] = "调整大小";
		labObj.labMenu.iMenuState[1] = -1;
		labObj.labMenu.strMenu[2] = "旋转";
		labObj.labMenu.iMenuState[2] = -1;
		labObj.labMenu.strMenu[3] = "细节*";
		labObj.labMenu.iMenuState[3] = -1;
		labObj.labMenu.strMenu[4] = "连接器三";
		labObj.labMenu.iMenuState[4] = -1;
		labObj.labMenu.strMenu[5] = "设置";
		labObj.labMenu.iMenuState[5] = -1;
		labObj.labMenu.strMenu[6] = "克隆复制";
		labObj.labMenu.iMenuState[6] = -1;
		labObj.labMenu.strMenu[7] = "设置属性";
		labObj.labMenu.iMenuState[7] = -1;

		labObj.settingDialogName = "DialogLouDouSetting";

		// Registration comes last so the record is complete when Lab3D sees it.
		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		//---------------------------------------------------
		//容器规则信息
		labObj.labRongQi.HRCount = 3;
		labObj.labRongQi.degStep = 6f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.005f;
		labObj.labRongQi.HRStep[0, 1] = 0.002f;
		labObj.labRongQi.HRStep[1, 0] = 0.083f;
		labObj.labRongQi.HRStep[1, 1] = 0.002f;
		labObj.labRongQi.HRStep[2, 0] = 0.146f;
		labObj.labRongQi.HRStep[2, 1] = 0.0433f;

		labObj.labRongQi.CreatInitMesh(true, true, true);

		// Five (height, value) rows; the last row's second column, 100, also sets fMaxV below.
		labObj.labRongQi.HVCount = 5;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.005f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.08310013f * initMeshScale;
		labObj.labRongQi.HVStep[1, 1] = 3f;
		labObj.labRongQi.HVStep[2, 0] = 0.1f * initMeshScale;
		labObj.labRongQi.HVStep[2, 1] = 10f;
		labObj.labRongQi.HVStep[3, 0] = 0.125f * initMeshScale;
		labObj.labRongQi.HVStep[3, 1] = 50f;
		labObj.labRongQi.HVStep[4, 0] = 0.145f * initMeshScale;
		labObj.labRongQi.HVStep[4, 1] = 100f;

		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 60f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 15f;
		labObj.labRongQi.QDStep[1, 1] = 100f;
		labObj.labRongQi.QDStep[1, 2] = 0f;

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0f;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = 0f;

		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);
		labObj.labRongQi.speedXiShuQD = 10f;
		labObj.labRongQi.isFaMenOpen = true;
		labObj.labRongQi.yBottomQD = 0.083f;
		labObj.labRongQi.yRongQi = 0f;
		// 0.145 * 1 - 0.05 = 0.095.
		labObj.labRongQi.maxHeightQD = 0.145f * initMeshScale - 0.05f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.083f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.145f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;

		// Last HVStep value times 1E-6: 100 * 1E-6 = 1E-4.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-6f;

		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

		// Each particle system is taken from its child, its emission and shape modules are cached
		// on labRongQi, and it is stopped so nothing emits until the draw routines start it.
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
		//------------------------------------------------------------------

		//实验物位置和欧拉角修正
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// Rigidbody settings are applied only when isRigidbody is set, and Awake sets it false.
		if(labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		// Calls Update directly so the first flow, draw and link pass happen during Start instead
		// of waiting for the frame's Update.
		Update();
	}


	//粒子修正
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
	{
		// Moves each live particle of ps in otherLabobj's local space: it pushes the particle
		// outward from the emitter in the xz-plane at 0.01 units per second, then either removes
		// it past the surface plane, holds it at the container's end, or pulls it inside the wall
		// radius interpolated from HRStep, keeping a 0.0025 margin. The results are written back
		// with SetParticles.
		int i, j;
		bool isFix;
		Vector3 psPosition;			//粒子系统在容器中的局部坐标
		Vector3 particlePosition;	//粒子在容器中的局部坐标
		Vector3 relPosition;
		float hY;					//粒子高度
		float pX, pZ;
		float dX, dZ;
		float len, rad;
		float rLimit;
		float dsAppend;
		float nowDeg;

		// Emitter position in the container's local space, used as the centre of the outward
		// spread.
		psPosition = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		// cut is the number of particles actually copied, and it bounds both loops and the
		// SetParticles call.
		int cut = ps.GetParticles(particles);

		// When isDaoZhi is set, the surface test uses the horizontal cut plane; otherwise it uses
		// a plane tilted by oldQingDaoDeg.
		if(otherLabobj.labRongQi.isDaoZhi)
		{
			for(i = 0; i < cut; i ++)
			{
				particlePosition = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
				hY = particlePosition.y;
				pX = particlePosition.x;
				pZ = particlePosition.z;
				rLimit = 0f;
				dsAppend = 0.0025f;

				//向外扩散
				dX = pX - psPosition.x;
				dZ = pZ - psPosition.z;
				len = Mathf.Sqrt(dX * dX + dZ * dZ);
				rad = Math3D.XYToRad(dX, dZ);
				len += 0.01f * Time.deltaTime;
				pX = psPosition.x + len * Mathf.Cos(rad);
				pZ = psPosition.z + len * Mathf.Sin(rad);

				isFix = false;
				// Particles below the cut plane, with the margin, are removed by moving them to y
				// 1E+30 and zeroing their remaining lifetime.
				if(hY - dsAppend < otherLabobj.labRongQi.cutPlanePosition.y)
				{
					//低于切面，粒子消失
					particles[i].position = new Vector3(0f, 1E+30f, 0f);
					particles[i].remainingLifetime = 0f;
					isFix = true;
				}else if(hY + dsAppend > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0])
				{
					//高于顶部
					len = Mathf.Sqrt(pX * pX + pZ * pZ);
					rad = Math3D.XYToRad(pX, pZ);
					rLimit = otherLabobj.labRongQi.HRStep[0, 1] - dsAppend;
					if(len > rLimit)
					{
						relPosition = new Vector3(rLimit * Mathf.Cos(rad), otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - dsAppend, rLimit * Mathf.Sin(rad));
					}else
					{
						relPosition = new Vector3(pX, otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - dsAppend, pZ);
					}
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(relPosition);
					particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
					isFix = true;
				}else
				{
					//限制在容器壁内
					len = Mathf.Sqrt(pX * pX + pZ * pZ);
					rad = Math3D.XYToRad(pX, pZ);
					for(j = 0; j < otherLabobj.labRongQi.HRCount - 1; j ++)
					{
						if(hY >= otherLabobj.labRongQi.HRStep[j, 0] && hY < otherLabobj.labRongQi.HRStep[j + 1, 0])
						{
							rLimit = otherLabobj.labRongQi.HRStep[j, 1] + (1f - (otherLabobj.labRongQi.HRStep[j + 1, 0] - hY) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0])) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - dsAppend;
							if(len > rLimit)
							{
								relPosition = new Vector3(rLimit * Mathf.Cos(rad), hY, rLimit * Mathf.Sin(rad));
								particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(relPosition);
								isFix = true;
							}
							// Only the first matching band is used; a height outside every band
							// gets no wall clamp but still keeps the spread position.
							break;
						}
					}
				}

				// Particles no case adjusted take the spread position computed above.
				if(isFix == false)
				{
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(pX, hY, pZ));
				}
			}
		}else
		{
			// Tilt angle converted to radians for the plane test below.
			nowDeg = otherLabobj.labRongQi.oldQingDaoDeg * (Mathf.PI / 180f);
			for(i = 0; i < cut; i ++)
			{
				particlePosition = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
				hY = particlePosition.y;
				pX = particlePosition.x;
				pZ = particlePosition.z;
				rLimit = 0f;
				dsAppend = 0.0025f;

				//向外扩散
				dX = pX - psPosition.x;
				dZ = pZ - psPosition.z;
				len = Mathf.Sqrt(dX * dX + dZ * dZ);
				rad = Math3D.XYToRad(dX, dZ);
				len += 0.01f * Time.deltaTime;
				pX = psPosition.x + len * Mathf.Cos(rad);
				pZ = psPosition.z + len * Mathf.Sin(rad);

				isFix = false;
				// Removes particles beyond a plane through cutPlanePosition, rotated by nowDeg in
				// the xy-plane; at nowDeg 0 the test reduces to hY > cutPlanePosition.y - 0.0025.
				if(pX * Mathf.Sin(nowDeg) + hY * Mathf.Cos(nowDeg) > -dsAppend + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(nowDeg) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(nowDeg))
				{
					//超出液面，粒子消失
					particles[i].position = new Vector3(0f, 1E+30f, 0f);
					particles[i].remainingLifetime = 0f;
					isFix = true;
				}else if(hY < otherLabobj.labRongQi.HRStep[0, 0] + dsAppend)
				{
					//低于底部
					len = Mathf.Sqrt(pX * pX + pZ * pZ);
					rad = Math3D.XYToRad(pX, pZ);
					rLimit = otherLabobj.labRongQi.HRStep[0, 1] - dsAppend;
					if(len > rLimit)
					{
						relPosition = new Vector3(rLimit * Mathf.Cos(rad), otherLabobj.labRongQi.HRStep[0, 0] + dsAppend, rLimit * Mathf.Sin(rad));
					}else
					{
						relPosition = new Vector3(pX, otherLabobj.labRongQi.HRStep[0, 0] + dsAppend, pZ);
					}
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(relPosition);
					particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
					isFix = true;
				}else
				{
					//限制在容器壁内
					len = Mathf.Sqrt(pX * pX + pZ * pZ);
					rad = Math3D.XYToRad(pX, pZ);
					for(j = 0; j < otherLabobj.labRongQi.HRCount - 1; j ++)
					{
						if(hY >= otherLabobj.labRongQi.HRStep[j, 0] && hY < otherLabobj.labRongQi.HRStep[j + 1, 0])
						{
							rLimit = otherLabobj.labRongQi.HRStep[j, 1] + (1f - (otherLabobj.labRongQi.HRStep[j + 1, 0] - hY) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0])) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - dsAppend;
							if(len > rLimit)
							{
								relPosition = new Vector3(rLimit * Mathf.Cos(rad), hY, rLimit * Mathf.Sin(rad));
								particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(relPosition);
								isFix = true;
							}
							break;
						}
					}
				}

				if(isFix == false)
				{
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(pX, hY, pZ));
				}
			}
		}

		ps.SetParticles(particles, cut);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// The do/while(false) lets each early exit use break to skip the rest of the
		// stirring-bubble work.
		LabObjectChem otherLabObj = null;
		ParticleSystem ps;
		ParticleSystem.EmissionModule psem;
		float num2, femitPercent, QiPaoDX ;
		int biin;

		do
		{
			//气泡修正
			LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
			LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

			//沉淀修正
			LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);

			//搅拌气泡
			otherLabObj = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
			ps = psQiPaoTypeC1;
			psem = emQiPaoTypeC1;
			if(otherLabObj == null)
			{
				ps.Stop();
				ps.Clear();
				break;
			}

			// Outside edit station 1 the system is paused, so existing bubbles stay frozen rather
			// than cleared.
			if(Lab3D.iEditStation != 1)
			{
				ps.Pause();
				break;
			}

			// Needs more than 0.1 of all_yeti_tiji; written as "== false" so a NaN volume also
			// stops and clears.
			if((otherLabObj.chemContainer.all_yeti_tiji > 0.1f) == false)
			{
				ps.Stop();
				ps.Clear();
				break;
			}

			//温度和压强影响气泡数量
			femitPercent = labObj.floatDates[0];
			femitPercent = femitPercent * (otherLabObj.chemContainer.wenduK / Lab3D.standardT) / (otherLabObj.chemContainer.fPa / Lab3D.standardAP);

			// QiPaoDX is the accumulator measured in units of 0.06544985. For 0.2 it is about
			// 3.056, so biin is 3 and the accumulator drops to 0.2 * 0.056 / 3.056, about 0.0037,
			// keeping only the fractional share.
			num2 = 0.06544985f;
			QiPaoDX = femitPercent / num2;
			biin = (int)QiPaoDX;
			// At 1 or below nothing is emitted and the accumulator is kept. The cap of 6 comes
			// after the accumulator is reduced, so counts above 6 are not carried over.
			if(QiPaoDX > 1f)
			{
				labObj.floatDates[0] = labObj.floatDates[0] * (QiPaoDX - biin) / QiPaoDX;
				if(biin > 6)
				{
					biin = 6;
				}
				Math3D.intVar1 += biin;
				ps.Emit(biin);
			}

			// A continuous rate of 0 means only the explicit Emit adds bubbles, while Play keeps
			// the system simulating.
			psem.rate = new ParticleSystem.MinMaxCurve(0f);
			ps.Play();

			QiPaoXiuZhengDG(ps, otherLabObj);
		}while(false);

	}

	//***************************************************
	//Lab3D
	//***************************************************
	//刷新
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
	{
		LabObjectChem otherLabObj = null;

		// isMiFeng is cleared at the start of every Update.
		labObj.chemContainer.isMiFeng = false;

		//菜单状态
		if(labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// Auto control sets menu entry 0 to 1, or to 0 when isMiFeng, isQingDao or isDaoZhi is
			// set; entries left at -1 are not touched.
			if(labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;
				if(labObj.chemContainer.isMiFeng)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.labRongQi.isDaoZhi)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}

			// Entry 1 is 1 only while isDaoZhi or isQingDao is set; otherwise it is 0.
			if(labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if(labObj.labRongQi.isDaoZhi == false && labObj.labRongQi.isQingDao == false)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}

		// The flow routines below are skipped while this object is in the isQingDao state.
		if(labObj.labRongQi.isQingDao == false)
		{
			// When something is linked here, chendian_mol is zeroed, the FennerelDian child is
			// hidden, and the linker named "全部结合" is looked up, the last match winning.
			// DealLvZhiGuoLv then runs. With no link, DealLouDouShuChu runs instead, the child is
			// shown and the solid mesh is reset.
			if(labObj.linkedBys.Count > 0)
			{
				for(int i = 0; i < labObj.chemContainer.chendian_mol.Length; i ++)
				{
					labObj.chemContainer.chendian_mol[i] = 0f;
				}

				gmePSFennerelDianTypeA.SetActive(false);

				foreach(Lab3D.LinkedBy lb in labObj.linkedBys)
				{
					if(lb.linkByNameSW == "全部结合")
					{
						otherLabObj = Lab3D.FindLabObjectByGuid(lb.linkByGuid) as LabObjectChem;
					}
				}

				if(otherLabObj != null)
				{
					// Clears the found object's isQingDao before any transfer.
					otherLabObj.labRongQi.isQingDao = false;

					// With solid present, the solid mesh is raised to y 0.09 and SendYaoPin moves
					// "乙醇" by solidV into the linked container.
					if(labObj.labRongQi.solidV > 0f)
					{
						gmeSolidMesh.transform.localPosition = new Vector3(0f, 0.09f, 0f);
						LabRongQi.SendYaoPin("乙醇", labObj.chemContainer, otherLabObj.chemContainer, labObj.labRongQi.solidV);
					}

					// The one-time removal happens only when 酒精 is present, because GetYPIndex
					// returns -1 when it is absent.
					if(isFirstGuoLv && labObj.chemContainer.GetYPIndex("酒精") != -1)
					{
						isFirstGuoLv = false;
						labObj.chemContainer.AddYP_By_ml("酒精", -0.05f);
					}
				}

				labObj.labRongQi.DealLvZhiGuoLv(labObj, 0.005f, 1);
			}else
			{
				gmePSFennerelDianTypeA.SetActive(true);
				labObj.labRongQi.DealLouDouShuChu(labObj, 0.005f, 1);
				gmeSolidMesh.transform.localPosition = Vector3.zero;
			}
		}

		// Meshes and particle effects are redrawn every frame from the container state left by the
		// flow step.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeA);

		if(labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.DealQingDao(labObj, 0f);
		}

		labObj.labRongQi.DealYiChu(labObj);

		//质量修正
		labObj.mass = 0.05f;
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach(Lab3D.LinkedBy lb in labObj.linkedBys)
		{
			LabObject otherObj = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
			if(Lab3D.mouseState != 1 || otherObj.gmeObj.layer != LayerMask.NameToLayer("ThroughMask"))
			{
				labObj.mass += otherObj.mass;
			}
		}

		// While this object is dragged (ThroughMask layer with mouseState 1), its rigidbody is
		// frozen and asleep. Otherwise gravity and kinematic settings are restored from labObj and
		// horizontal velocity is zeroed, keeping only the fall speed.
		if(gmeObjMain.layer == LayerMask.NameToLayer("ThroughMask") && Lab3D.mouseState == 1)
		{
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}else
		{
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
			}
		}

		// Shadows are on when isAlwaysShowShadow is set or while the object is on the ThroughMask
		// layer; otherwise they are off.
		if(Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}else if(gmeObjMain.layer == LayerMask.NameToLayer("ThroughMask"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// During isQingDao or isZhenDang, every link-by entry and every non-"联动" link-to entry is
		// disabled; otherwise all are re-enabled.
		if(labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			for(int i = 0; i < labObj.linkByPropertys.Count; i ++)
			{
				labObj.linkByPropertys[i].isEnable = false;
			}

			for(int i = 0; i < labObj.linkToPropertys.Count; i ++)
			{
				if(labObj.linkToPropertys[i].linkType != "联动")
				{
					labObj.linkToPropertys[i].isEnable = false;
				}
			}
		}else
		{
			for(int i = 0; i < labObj.linkByPropertys.Count; i ++)
			{
				labObj.linkByPropertys[i].isEnable = true;
			}

			for(int i = 0; i < labObj.linkToPropertys.Count; i ++)
			{
				labObj.linkToPropertys[i].isEnable = true;
			}
		}

		// Order matters: positions are synced, Lab3D resolves links, the transform is moved by its
		// links and clamped, and then positions are synced again because the transform has
		// changed.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		Lab3D.UpdateLinkTos(labObj);

		UpdateTransFormForLink();

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}


	//更新联动器属性
	public void UpdateLinkByPropertys()
	{
		// Only entry 0 exists here, the one Awake created.
		labObj.linkByPropertys[0].position = linkByCenter.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = linkToCenter.transform.position;
		labObj.linkToPropertys[3].position = linkToCenter.transform.position;
	}

	//更新联动位置
	public void UpdateTransFormForLink()
	{
		GameObject otherObj;

		//选中拖动时不更新
		if(gmeObjMain.layer == LayerMask.NameToLayer("ThroughMask") && Lab3D.mouseState == 1)
		{
			return;
		}

		// Non-"联动" links snap the object so its Link child lands at the linker's position plus the
		// stored relative offset.
		foreach(Lab3D.LinkedTo lt in labObj.linkedTos)
		{
			if(lt.linkType != "联动")
			{
				labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition - linkToCenter.transform.localPosition;
				continue;
			}

			// For "联动" links, only z is copied from the linked object, and only while on
			// ThroughMask or when this is the sole link; x and y are kept.
			if(labObj.gmeObj.layer == LayerMask.NameToLayer("ThroughMask") || labObj.linkedTos.Count == 1)
			{
				otherObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, otherObj.transform.position.z);
			}
		}
	}
}
