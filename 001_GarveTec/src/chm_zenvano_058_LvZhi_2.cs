/*
 * Registers the object as a LabObjectChem in Lab3D.labObjs, sets up its container geometry, links
 * and menu, and each frame moves solid Drug_Shiying between itself, gmeFenCeng and LvZhi_1 and
 * plays a timed burning sequence. Awake builds labObj and so must run before Start. Start finds
 * the peer lab objects by GameObject, fills the labRongQi tables and then calls Update once by
 * hand. After that, Update drives the sand animation, the one-shot transfer on a new link, and
 * ignition once heating type 3 reaches a wendu of 800 with both reagents present. Ignition starts
 * a PsTime-based timeline that ends about 11 seconds later by deleting this lab object.
 */
using UnityEngine;

public class chm_zenvano_058_LvZhi_2 : MonoBehaviour
{
	//模型网格
	public Mesh oldlvzhiRender;
	public Mesh newlvzhiRender;
	//绿纸甲板部分
	public GameObject LvZhi_1;//甲板
	private LabObjectChem labLvZhi_1;//绿纸炉管容器
	public GameObject gmeLZ_1_s;
	private LabObjectChem labLvZhi_1_s;//绿纸沙子容器
	private GameObject zheShaZhi;//折纸沙子

	//粒子效果
	public GameObject gmePS;//粒子特效
	public GameObject gmeFlare;//火焰预制体
	public GameObject gmeSparks;//火星预制体
	public GameObject gmePointLight;//灯
	public ParticleSystem psSmoke_Smoke;//烟预制体
	private ParticleSystem psFlare;//火焰
	private ParticleSystem psSparks;//火星
	public ParticleSystem psFlare_2;//火焰

	public GameObject RS_WUTI;
	private GameObject MeiTiao;

	//组成部分
	private GameObject gmeObjMain;
	public GameObject gmeBody;//绿纸本体
	private GameObject linkToCenter;//zenvano58Center
	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Multiplies the HV and daoGuan sizes in Start; it stays 1 in this code, so those values apply
	/// exactly as written.
	/// </summary>
	private float initMeshScale = 1;//创建时mesh大小;
	private GameObject gmeGasMesh;//绿纸气体网格（隐藏）
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;//绿纸粉末网格（隐藏）
	/// <summary>
	/// Filled in Awake from children whose names start with SW_hyo58_h1_n_7 followed by 0 to 9, and
	/// handed to DrawAll by ref each frame.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];// 绿纸颗粒网格（隐藏）

	private LabObjectChem labObj;//绿纸管容器

	public GameObject gmeFenCeng;//粉层
	private LabObjectChem labFenCeng;//绿纸粉层容器

	private bool isCaiJian;//切物体是否是 已经剪掉过侧边;
	private bool isStartDiJia;
	private bool isFirstDiJia;

	private float old_H2OMass;
	private float new_H2OMass;
	private Material objMainMat;

    //音效
    AudioSource rs_yinran;

	/// <summary>
	/// Starts false, so the one-shot link transfer in Update fires only after at least one frame
	/// with no linkedBys has set it true.
	/// </summary>
	private bool isFirstLinkBy;
	/// <summary>
	/// Time.time at ignition; 0 means no sequence is running, and every timed step in Update
	/// measures from this value.
	/// </summary>
	private float PsTime;

	/// <summary>
	/// 唤醒时初始化基本数值
	/// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake ()
	{
		// These lookups expect the children and the chm_zenvano_058_isCJ component to exist; each
		// result is cached in a field for Update.
		rs_yinran = GetComponent<AudioSource>();
		gmeObjMain = gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, DataConfig.SW_Point);
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, DataConfig.SW_hyo58_h1_xd);
		objMainMat = gmeBody.GetComponent<MeshRenderer>().material;
		isCaiJian = gameObject.GetComponent<chm_zenvano_058_isCJ>().isCaiJian;
		zheShaZhi = transform.Find(DataConfig.SW_ShaZi).gameObject;
		// Speed 0 freezes the sand animation; Update raises it to 2 once the object is on the
		// SW_bukejian layer.
		zheShaZhi.GetComponent<Animator>().speed = 0;
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DataConfig.SW_hyo58_h1_n_8);
		initMeshScale = 1;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DataConfig.SW_hyo58_h1_n_9);
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DataConfig.SW_hyo58_h1_n_5);
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DataConfig.SW_hyo58_h1_n_7 + i);
		}

		// The global counter gives every instance a distinct name; labObj.name copies it, and
		// DeleteLabObject later finds the object by that name.
		gameObject.name = DataConfig.SW_xiaoZhi + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = gameObject.name;
		labObj.parentName = string.Empty;
		labObj.prefabName = DataConfig.SW_chm_zenvano_58_LvZhi_2;
		labObj.type = DataConfig.SW_Point;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Movement is kept inside the desktop bounds, inset by 0.03 on x and z; for example a
		// desktopMin.x of -0.5 gives a lower x limit of -0.47, while y uses the desktop range
		// unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f,
			Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f,
			Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;

		// One link-by slot takes a single SW_Point link within ±0.05 on x and y and ±0.0375 on z
		// around its position, which UpdateLinkByPropertys keeps at linkToCenter.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = DataConfig.SW_Point;
		linkByProperty.linkNameSW = DataConfig.SW_Point;
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.05f;
		linkByProperty.rangeMax.x = 0.05f;
		linkByProperty.rangeMin.y = -0.05f;
		linkByProperty.rangeMax.y = 0.05f;
		linkByProperty.rangeMin.z = -0.0375f;
		linkByProperty.rangeMax.z = 0.0375f;
		labObj.linkByPropertys.Add(linkByProperty);

		// Entry 0 is the position link; UpdateLinkToPropertys overwrites its position each frame
		// with this object's position.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = DataConfig.SW_Position;
		linkToProperty.linkNameSW = DataConfig.SW_Point;
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		// Entry 1, the angle link, is anchored at linkToCenter; the burning timeline disables it
		// between 4 and 7 seconds.
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = DataConfig.SW_Angle;
		linkToProperty.linkNameSW = DataConfig.SW_Point;
		linkToProperty.position = linkToCenter.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 2;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.rangeMax.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(labObj, DataConfig.SW_Point);
		labObj.isMenuEnable = false;
		// Five menu entries in parallel strMenu and iMenuState arrays; iCount must match both
		// array lengths. isMenuEnable false keeps the menu off.
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
		labObj.labMenu.iCount = 5;
		labObj.labMenu.strMenu = new string[5];
		labObj.labMenu.iMenuState = new int[5];
		labObj.labMenu.strMenu[0] = DataConfig.SW_Dingyi;
		labObj.labMenu.iMenuState[0] = -1;
		labObj.labMenu.strMenu[1] = DataConfig.SW_LContainer;
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = DataConfig.SW_XiTongYouXiao;
		labObj.labMenu.iMenuState[2] = -1;
		labObj.labMenu.strMenu[3] = DataConfig.SW_PengChuBiLv;
		labObj.labMenu.iMenuState[3] = -1;
		labObj.labMenu.strMenu[4] = DataConfig.SW_PropertyAndExamples;
		labObj.labMenu.iMenuState[4] = 2;
		labObj.settingDialogName = DataConfig.SW_Point;
		Lab3D.labObjs.Add(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
	{
		// Scans all registered lab objects for the two inspector references; the transfer branches
		// in Update expect both labLvZhi_1 and labLvZhi_1_s to be found here.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == LvZhi_1)
			{
				labLvZhi_1 = labObject as LabObjectChem;
			}
			else if (labObject.gmeObj == gmeLZ_1_s)
			{
				labLvZhi_1_s = labObject as LabObjectChem;
			}
		}
		labFenCeng = Lab3D.FindLabObjectByGameObject(gmeFenCeng) as LabObjectChem;

		// Detaching gmePS takes the effects out of this object's hierarchy, so Update moves it to
		// this object each frame and OnDestroy destroys it separately.
		gmePS.transform.SetParent(null);
		psFlare = gmeFlare.GetComponent<ParticleSystem>();
		psSparks = gmeSparks.GetComponent<ParticleSystem>();
		psFlare.Stop();
		psSparks.Stop();
		psFlare_2.Stop();
		gmePointLight.GetComponent<Light>().enabled = false;

		// The two-row HRStep table is read by CreatInitMesh, so it must be set before that call.
		labObj.labRongQi.HRCount = 2;
		labObj.labRongQi.degStep = 6;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.012f;
		labObj.labRongQi.HRStep[0, 1] = 0.008f;
		labObj.labRongQi.HRStep[1, 0] = 0.057f;
		labObj.labRongQi.HRStep[1, 1] = 0.0365f;
		labObj.labRongQi.CreatInitMesh(true, true, true);

		// HVStep rows pair a rising height with a second value of 0, 1, 5 and 20; the last row
		// feeds fMaxV below.
		labObj.labRongQi.HVCount = 4;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		int i = 0;
		labObj.labRongQi.HVStep[i, 0] = 0.012f * initMeshScale;
		labObj.labRongQi.HVStep[i, 1] = 0;
		i++;
		labObj.labRongQi.HVStep[i, 0] = 0.0169f * initMeshScale;
		labObj.labRongQi.HVStep[i, 1] = 1;
		i++;
		labObj.labRongQi.HVStep[i, 0] = 0.0442f * initMeshScale;
		labObj.labRongQi.HVStep[i, 1] = 5;
		i++;
		labObj.labRongQi.HVStep[i, 0] = 0.057f * initMeshScale;
		labObj.labRongQi.HVStep[i, 1] = 20;
		i++;

		// QDStep and QDSolidStep are row tables of 3 and 2 columns; their counts must equal the
		// rows allocated here.
		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		i = 0;
		labObj.labRongQi.QDStep[i, 0] = 60;
		labObj.labRongQi.QDStep[i, 1] = 0;
		labObj.labRongQi.QDStep[i, 2] = 0;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 15;
		labObj.labRongQi.QDStep[i, 1] = 100;
		labObj.labRongQi.QDStep[i, 2] = 0;

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		i = 0;
		labObj.labRongQi.QDSolidStep[i, 0] = -90;
		labObj.labRongQi.QDSolidStep[i, 1] = 0;
		i++;
		labObj.labRongQi.QDSolidStep[i, 0] = 0;
		labObj.labRongQi.QDSolidStep[i, 1] = 0;
		i++;
		labObj.labRongQi.QDSolidStep[i, 0] = 90;
		labObj.labRongQi.QDSolidStep[i, 1] = 0;

		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);
		labObj.labRongQi.speedXiShuQD = 20;
		labObj.labRongQi.isFaMenOpen = true;
		labObj.labRongQi.yBottomQD = 0.083f;
		labObj.labRongQi.yRongQi = 0;
		labObj.labRongQi.maxHeightQD = 0.01f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.00672f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.0355f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisR = 0.03f * initMeshScale;
		// Takes the last HVStep value, 20, times 1e-06, giving a fMaxV of 2e-05.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

		// Reapplies the saved position, rotation and scale, then clamps and refreshes the link
		// anchors; the direct Update call builds the first frame's meshes and links before Unity's
		// own first Update.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate()
	{
	}

	// Update is called once per frame
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
	{
		// Any liquid volume greys the visible body by replacing its material color.
		if (labObj.chemContainer.all_yeti_tiji > 0 && gmeBody.activeSelf)
		{
			gmeBody.GetComponent<MeshRenderer>().material.color = new Color(0.78431374f, 0.78431374f, 0.78431374f);
		}

		// While the sand child is visible the container is flagged isMiFeng; when its animation
		// reaches normalizedTime 1, the sand is hidden and gmeBody is shown in its place.
		if (zheShaZhi.activeSelf)
		{
			if (gameObject.layer == LayerMask.NameToLayer(DataConfig.SW_bukejian))
			{
				zheShaZhi.GetComponent<Animator>().speed = 2;
			}
			AnimatorStateInfo stateinfo = zheShaZhi.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
			if (stateinfo.normalizedTime >= 1)
			{
				zheShaZhi.GetComponent<Animator>().speed = 0;
				zheShaZhi.SetActive(false);
				gmeBody.SetActive(true);
			}
			labObj.chemContainer.isMiFeng = true;
		}
		else
		{
			labObj.chemContainer.isMiFeng = false;
		}

		gmePS.transform.position = transform.position;

		// Reads isCaiJian from the component rather than the cached field, so the swap below takes
		// effect. When cut and holding solid, each frame sends Drug_Shiying with a null second
		// container: 0.1 per frame above 0.5, otherwise the remaining solidV, and likewise for
		// gmeFenCeng using its own solidV.
		if (GetComponent<chm_zenvano_058_isCJ>().isCaiJian && labObj.labRongQi.solidV > 0)
		{
			if (labObj.labRongQi.solidV > 0.5f)
			{
				LabRongQi.SendYaoPin(DataConfig.Drug_Shiying, labObj.chemContainer, null, 0.1f);
				LabRongQi.SendYaoPin(DataConfig.Drug_Shiying, labFenCeng.chemContainer, null, 0.1f);
			}
			else
			{
				LabRongQi.SendYaoPin(DataConfig.Drug_Shiying, labObj.chemContainer, null, labObj.labRongQi.solidV);
				LabRongQi.SendYaoPin(DataConfig.Drug_Shiying, labFenCeng.chemContainer, null, labFenCeng.labRongQi.solidV);
			}
		}

		// Runs once per new link, and only while mouseState is 0; isFirstLinkBy is cleared
		// afterwards and set again only when nothing is linked.
		if (labObj.linkedBys.Count != 0 && isFirstLinkBy && Lab3D.mouseState == 0)
		{
			// If only this object is cut, the cut state and meshes are swapped: this one gets
			// oldlvzhiRender, and LvZhi_1 gets newlvzhiRender with isCaiJian true.
			if (!LvZhi_1.GetComponent<chm_zenvano_058_isCJ>().isCaiJian && GetComponent<chm_zenvano_058_isCJ>().isCaiJian)
			{
				transform.Find(DataConfig.SW_renwu).GetComponent<MeshFilter>().mesh = oldlvzhiRender;
				LvZhi_1.transform.Find(DataConfig.SW_renwu).GetComponent<MeshFilter>().mesh = newlvzhiRender;
				LvZhi_1.GetComponent<chm_zenvano_058_isCJ>().isCaiJian = true;
				GetComponent<chm_zenvano_058_isCJ>().isCaiJian = false;
			}
			// Moves all solid into LvZhi_1 and gmeFenCeng's solid into labLvZhi_1_s, but only when
			// LvZhi_1 is empty and uncut.
			if (labObj.labRongQi.solidV > 0f && labLvZhi_1.labRongQi.solidV == 0 && !LvZhi_1.GetComponent<chm_zenvano_058_isCJ>().isCaiJian)
			{
				LabRongQi.SendYaoPin(DataConfig.Drug_Shiying, labObj.chemContainer, labLvZhi_1.chemContainer, labObj.labRongQi.solidV);
				LabRongQi.SendYaoPin(DataConfig.Drug_Shiying, labFenCeng.chemContainer, labLvZhi_1_s.chemContainer, labFenCeng.labRongQi.solidV);
			}
			isFirstLinkBy = false;
		}
		else if (labObj.linkedBys.Count == 0)
		{
			isFirstLinkBy = true;
		}

		// Unlike the one-shot block, this repeats every linked frame while solid remains and
		// LvZhi_1 is uncut, whatever LvZhi_1 already holds.
		if (labObj.linkedBys.Count != 0 && labObj.labRongQi.solidV > 0 && !LvZhi_1.GetComponent<chm_zenvano_058_isCJ>().isCaiJian)
		{
			LabRongQi.SendYaoPin(DataConfig.Drug_Shiying, labObj.chemContainer, labLvZhi_1.chemContainer, labObj.labRongQi.solidV);
			LabRongQi.SendYaoPin(DataConfig.Drug_Shiying, labFenCeng.chemContainer, labLvZhi_1_s.chemContainer, labFenCeng.labRongQi.solidV);
		}

		// Once the flare plays it pins heating type 3 and wendu 1000, so the ignition branch below
		// keeps running each frame until the flare is stopped.
		if (psFlare.isPlaying)
		{
			labObj.chemContainer.iHeatingType = 3;
			labObj.chemContainer.wendu = 1000;
			gameObject.layer = LayerMask.NameToLayer(DataConfig.SW_Default);
		}

		// Ignition needs both Drug_AirBT and Drug_LZYD with positive mol, or a flare already
		// playing; a GetYPIndex result of -1 leaves that amount at 0.
		if (labObj.chemContainer.iHeatingType == 3 && labObj.chemContainer.wendu >= 800f)
		{
			float hybrt_th2o = 0;
			float lzydMol = 0;
			int ypIndex = labObj.chemContainer.GetYPIndex(DataConfig.Drug_AirBT);
			if (ypIndex != -1)
			{
				hybrt_th2o = labObj.chemContainer.yp_mol[ypIndex];
			}
			ypIndex = labObj.chemContainer.GetYPIndex(DataConfig.Drug_LZYD);
			if (ypIndex != -1)
			{
				lzydMol = labObj.chemContainer.yp_mol[ypIndex];
			}

			if ((hybrt_th2o > 0 && lzydMol > 0) || psFlare.isPlaying)
			{
				ParticleSystem.EmissionModule em = psFlare.emission;
				ParticleSystem.ShapeModule shape = psFlare.shape;
				ParticleSystem.EmissionModule emiss = psSparks.emission;
				ParticleSystem.EmissionModule em1 = psFlare_2.emission;

				// First burning frame: records the start time. With more than 1 solid in
				// gmeFenCeng it sets flare lifetime 0.1, size 0.1 and spark emission 500;
				// otherwise lifetime 0.07 and emission 400.
				if (PsTime == 0)
				{
					PsTime = Time.time;
					if (labFenCeng.labRongQi.solidV > 1)
					{
						psFlare.startLifetime = 0.1f;
						shape.radius = 0.4f;
						emiss.rate = new ParticleSystem.MinMaxCurve(500);
						psFlare.startSize = 0.1f;
					}
					else
					{
						psFlare.startLifetime = 0.07f;
						shape.radius = 0.4f;
						emiss.rate = new ParticleSystem.MinMaxCurve(400);
					}
				}

				// rs_yinran may start only in the first 2 seconds; after 2 seconds, if it is still
				// playing, the linkToCenter source starts at pitch 0.2.
				if (!rs_yinran.isPlaying && Time.time - PsTime < 2f)
				{
					rs_yinran.Play();
				}
				if (rs_yinran.isPlaying && Time.time - PsTime > 2f && !linkToCenter.GetComponent<AudioSource>().isPlaying)
				{
					linkToCenter.GetComponent<AudioSource>().Play();
					linkToCenter.GetComponent<AudioSource>().pitch = 0.2f;
				}

				psFlare.Play();
				// Between 0.2 and 0.7 seconds the light dims by 2 per second, from 3 to about 2 at
				// 0.7; outside that window it is held at 3 and white.
				if (Time.time - PsTime < 0.7f && Time.time - PsTime > 0.2f)
				{
					gmePointLight.GetComponent<Light>().enabled = true;
					gmePointLight.GetComponent<Light>().intensity -= Time.deltaTime * 2;
				}
				else
				{
					gmePointLight.GetComponent<Light>().intensity = 3f;
					gmePointLight.GetComponent<Light>().color = new Color(1f, 1f, 1f);
				}

				// During the first 2 seconds emission grows linearly: with gmeFenCeng solid the
				// rate at 1 second is 500 + 1 × 250 = 750, without it 200 + 150 = 350. After that,
				// fixed rates of 1000 or 700 apply to both flares.
				if (Time.time - PsTime < 2f)
				{
					psFlare.startLifetime += Time.deltaTime / 20;
					if (labFenCeng.labRongQi.solidV > 0)
					{
						em.rate = new ParticleSystem.MinMaxCurve(500 + (Time.time - PsTime) * 250);
					}
					else
					{
						em.rate = new ParticleSystem.MinMaxCurve(200 + (Time.time - PsTime) * 150);
					}
					shape.radius += Time.deltaTime / 20;
				}
				else if (labFenCeng.labRongQi.solidV > 0)
				{
					psFlare.startLifetime = 0.2f;
					em.rate = new ParticleSystem.MinMaxCurve(1000);
					em1.rate = new ParticleSystem.MinMaxCurve(1000);
					shape.radius = 0.5f;
				}
				else
				{
					psFlare.startLifetime = 0.16f;
					em.rate = new ParticleSystem.MinMaxCurve(700);
					em1.rate = new ParticleSystem.MinMaxCurve(700);
					shape.radius = 0.5f;
				}

				if (Time.time - PsTime > 1f)
				{
					psSparks.Play();
				}
				else
				{
					psSparks.Stop();
				}

				// After 2 seconds the body is hidden and moved to (1000, 1000, 0); with more than
				// 1 solid, both solids are cleared, gmeFenCeng is deleted, and so is LvZhi_1 if it
				// lies within 0.05.
				if (Time.time - PsTime > 2)
				{
					psFlare_2.Play();
					gmeBody.SetActive(false);
					gmeBody.transform.position = new Vector3(1000, 1000, 0);
					if (labObj.labRongQi.solidV > 1)
					{
						labObj.chemContainer.ClearSolid();
						labFenCeng.chemContainer.ClearSolid();
						Lab3D.DeleteLabObject(labFenCeng.name);
						if (LvZhi_1 != null && Vector3.Distance(LvZhi_1.transform.position, base.transform.position) < 0.05f)
						{
							Lab3D.DeleteLabObject(labLvZhi_1.name);
						}
					}
				}
				psSmoke_Smoke.Play();
			}
		}

		// Timeline after ignition: sound fades after 4 s, unlinking and a downward push run from 4
		// to 7 s, burn-out begins after 5 s, smoke stops after 8 s and removal comes after 11 s.
		if (PsTime != 0)
		{
			if (Time.time - PsTime > 4)
			{
				rs_yinran.Stop();
				linkToCenter.GetComponent<AudioSource>().volume -= Time.deltaTime;
			}
			if (Time.time - PsTime > 4 && Time.time - PsTime < 7)
			{
				// Each frame in this window removes links, disables angle link 1, lowers link 2's
				// y range to -0.05 and adds a downward velocity change of 1, so the push builds up
				// over the frames.
				Lab3D.RemoveLinkTos(labObj, true);
				labObj.linkToPropertys[1].isEnable = false;
				labObj.linkToPropertys[2].rangeMin.y = -0.05f;
				transform.GetComponent<Rigidbody>().AddForce(Vector3.down, ForceMode.VelocityChange);
			}
			// The flare shrinks by 0.1 per second; a startSize of 0.1 drops below 0.01 after about
			// 0.9 seconds, which stops all effects and resets heating to 0 and wendu to 200,
			// ending the pinning above.
			if (Time.time - PsTime > 5f && psFlare.isPlaying)
			{
				if (RS_WUTI != null)
				{
					RS_WUTI.transform.SetParent(null);
					RS_WUTI.SetActive(true);
				}
				psFlare.startSize -= 0.1f * Time.deltaTime;
				psFlare.gravityModifier += 0.7f * Time.deltaTime;
				psSparks.startSpeed -= 0.5f * Time.deltaTime;
				psFlare_2.startLifetime -= 0.1f * Time.deltaTime;
				psFlare_2.gravityModifier -= 0.7f * Time.deltaTime;
				if (psFlare.startSize < 0.01f)
				{
					psFlare.Stop();
					psSparks.Stop();
					psFlare_2.Stop();
					gmePointLight.GetComponent<Light>().enabled = false;
					labObj.chemContainer.iHeatingType = 0;
					labObj.chemContainer.wendu = 200;
				}
			}
			if (Time.time - PsTime > 8)
			{
				psSmoke_Smoke.Stop();
			}
			// Final cleanup moves the object out of view, resets PsTime, deletes this lab object
			// and returns, so the mesh and link updates below are skipped.
			if (Time.time - PsTime > 11)
			{
				Lab3D.RemoveLinkTos(labObj, true);
				labObj.gmeObj.transform.position = new Vector3(100, 100, 89);
				gmeBody.SetActive(true);
				PsTime = 0;
				Lab3D.DeleteLabObject(labObj.name);
				return;
			}
		}

		// Draws the container meshes and handles DealYiChu, then resolves links and position;
		// anchors are refreshed both before and after FixPosition so other objects read the
		// clamped position.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DealYiChu(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	/// <summary>
	/// 连接关系变化时，更新新位置
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
		// Link-by slot 0 follows linkToCenter, the point other objects attach to.
		labObj.linkByPropertys[0].position = linkToCenter.transform.position;
	}

	/// <summary>
	/// 连接关系变化时，更新位置
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Entries 0 and 2 follow the root position; entry 1 follows linkToCenter.
		labObj.linkToPropertys[0].position = gameObject.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = gameObject.transform.position;
    }

    /// <summary>
    /// Places this object from its current links; skipped entirely while on the SW_bukejian layer
    /// with mouseState 1.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
	{
		if (gameObject.layer == LayerMask.NameToLayer(DataConfig.SW_bukejian) && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType == DataConfig.SW_Point)
			{
				// Point links copy only the linking object's z, and only when on SW_bukejian or
				// holding exactly one link.
				if (labObj.gmeObj.layer == LayerMask.NameToLayer(DataConfig.SW_bukejian) || labObj.linkedTos.Count == 1)
				{
					GameObject gmeBy = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
						labObj.gmeObj.transform.position.y, gmeBy.transform.position.z);
				}
			}
			else if (linkedTo.linkType == DataConfig.SW_Position)
			{
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else
			{
				// Angle links also subtract linkToCenter's local position from the anchor plus the
				// relative offset.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
			}
		}
    }

    /// <summary>
    /// MeiTiao is set only when an SW_fenmo-prefixed collider enters while solid exceeds 3, but it
    /// is cleared on any such exit.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void OnTriggerEnter(Collider other)
	{
		if (other.transform.name.StartsWith(DataConfig.SW_fenmo) && labObj.labRongQi.solidV > 3f)
		{
			MeiTiao = other.gameObject;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void OnTriggerExit(Collider other)
	{
		if (other.transform.name.StartsWith(DataConfig.SW_fenmo))
		{
			MeiTiao = null;
		}
	}

	/// <summary>
	/// gmePS was detached in Start and is not destroyed with this object, so it is removed here,
	/// along with gmeFenCeng's lab object while that still exists.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void OnDestroy()
	{
		if (gmePS != null)
		{
			Object.DestroyImmediate(gmePS);
		}
		if (labFenCeng.gmeObj != null)
		{
			Lab3D.DeleteLabObject(labFenCeng.name);
		}
	}
}
