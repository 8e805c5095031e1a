/*
 * Sets up a chemistry lab scene and keeps three test tubes' liquid colour in step with their
 * contents. Start fills the flask and tube containers with preset reagents, limits some objects'
 * menus, and caches each tube's particle system. After that, every LateUpdate calls ChangeColor
 * for each tube. ChangeColor turns the tube's current amounts into a colour by interpolating
 * between fixed colours, and tops up precipitate particles. Each tube's state lives in one slot of
 * five parallel three-slot arrays, passed by ref. CXSY rebuilds everything by reloading the scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_083_S : MonoBehaviour
{
    #region 公共变量
    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiJiPing4;
    public GameObject gmeShiJiPingDiGuan4;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiGuan3;
    public GameObject gmeLiangTong;
    public GameObject buttonCXSY;
    #endregion

    #region 私有变量
    /// <summary>
    /// Filled from Lab3D.labObjs in Start by matching each object's gmeObj against the public
    /// GameObjects above; stays null if no match is found.
    /// </summary>
    LabObjectChem labShiJiPing;//实际所使用的烧瓶
    LabObjectChem labShiJiPingDiGuan;//实际所使用的T型管
    LabObjectChem labShiJiPing2;//实际所使用的烧瓶
    LabObjectChem labShiJiPingDiGuan2;//实际所使用的T型管
    LabObjectChem labShiJiPing3;//实际所使用的烧瓶
    LabObjectChem labShiJiPingDiGuan3;//实际所使用的T型管
    LabObjectChem labShiJiPing4;//实际所使用的烧瓶
    LabObjectChem labShiJiPingDiGuan4;//实际所使用的T型管
    LabObjectChem labShiGuan;//所使用的试管
    LabObjectChem labShiGuan2;//所使用的试管
    LabObjectChem labShiGuan3;//所使用的试管
    LabObjectChem labLiangTong;//所使用的量筒

    ParticleSystem ps_ShiGuan1;//实际试管1所使用的粒子系统
    ParticleSystem ps_ShiGuan2;//实际试管2所使用的粒子系统
    ParticleSystem ps_ShiGuan3;//实际试管3所使用的粒子系统

    int state;//实验状态

    /// <summary>
    /// Slot 0, 1 and 2 belong to labShiGuan, labShiGuan2 and labShiGuan3, in that order, matching
    /// the order of the calls in LateUpdate.
    /// </summary>
    Color[] colors = new Color[3];//试管1、2、3最终的颜色
    bool[] isFirsts = new bool[3];//试管1、2、3是否是第一次
    Color[] color2s = new Color[3];//试管1、2、3临时的颜色
    bool[] isFeCl3s = new bool[3];//试管1、2、3是否已加入FeCl3
    bool[] isKSCNs = new bool[3];//试管1、2、3是否已加入KSCN
    #endregion


    #region Override function
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Set again in Start; Awake runs first, so the value is in place before any Start in the
        // scene.
        Lab3D.environmentQiTi = "空气";
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Start()
    {
        //设置摄像机位置角度信息
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.19f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.17f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;

        Lab3D.environmentQiTi = "空气";

        //重置背景的颜色
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);

        //重置仪器摄像机的信息
        Lab3D.labScene.initCamrea(GameObject.Find("[CameraRig]").GetComponent<Camera>(), 1);

        // CXSY reloads the scene by this name, so it must match the scene's build name.
        Lab3D.currentSceneName = "chm_zenvano_083_S";
        Lab3D.currentSceneTitleName = "Fe3+鉴定及与SCN-作用，溶液中铁离子含量对两者反应的影响";
        Lab3D.currentSceneNotesName = "Ⅰ.铁离子与硫氰酸根离子鉴定\r\n（1）取2 mL 浓硫酸和2 mL 0.5 mol/L Na2SO3溶液于烧瓶中，取溶液加入试管1中，振荡后，静置一段时间，溶液颜色逐渐变为深红色，SO2电导率曲线如下图2所示。请写出该溶液中存在的阳离子____________。（用离子符号表示）\r\n（2）向试管2中加入2 mL 0.1 mol/L FeCl3 溶液，再加入4 mL 饱和Na2SO3溶液，振荡，混匀后，观察到溶液颜色先变深后变浅，变色过程如图3所示（图中颜色加深至颜色改变的第二个拐点开始，此时溶液颜色先变深后变为紫色，SO2消耗量小于生成量），由此推知该变色过程对应电导率变化应该为____ （“A.先增大”或“B.先减小”）。\r\n（3）向试管3中加入2 mL 0.1 mol /L KSCN溶液，再加入2 mL 0.1 mol/L FeCl3 溶液，观察到溶液颜色变为深红色。lg 若此实验中，Fe3+过量，请写出Fe3+与SCN-发生反应最可能的离子方程式______。\r\n注：装置气密性良好，加入试剂前均已排除装置内空气。";

        //开启右下角相关说明信息
        Lab3D.titleNamePY = "FEnJd179FbjXm3kW5u8sIg==";//右下角基本信息

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        // Each matched flask gets 50 ml and its paired T tube gets 2 ml at the same ratio, e.g.
        // 0.0005/50 and 2e-05/2 are both 1e-05 per ml, and 0.283/50 and 0.01132/2 are both
        // 0.00566.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = labObj as LabObjectChem;
                labShiJiPing.chemContainer.AddYP_By_ml("YP_29556", 50f);
                labShiJiPing.chemContainer.AddYP("T0ZEckM4YzE=", 0.0005f);
                labShiJiPing.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = labObj as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("YP_29556", 2f);
                labShiJiPingDiGuan.chemContainer.AddYP("T0ZEckM4YzE=", 2e-05f);
            }
            else if (labObj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = labObj as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("YP_29556", 50f);
                labShiJiPing2.chemContainer.AddYP("Nh5Ia3Y8MFA=", 0.283f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = labObj as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("YP_29556", 2f);
                labShiJiPingDiGuan2.chemContainer.AddYP("Nh5Ia3Y8MFA=", 0.01132f);
            }
            else if (labObj.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = labObj as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("YP_29556", 50f);
                labShiJiPing3.chemContainer.AddYP("T0ZEckM4YzE=", 0.05f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = labObj as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("YP_29556", 2f);
                labShiJiPingDiGuan3.chemContainer.AddYP("T0ZEckM4YzE=", 0.002f);
            }
            else if (labObj.gmeObj == gmeShiJiPing4)
            {
                labShiJiPing4 = labObj as LabObjectChem;
                labShiJiPing4.chemContainer.AddYP_By_ml("YP_29556", 50f);
                labShiJiPing4.chemContainer.AddYP("YP_81728", 0.0005f);
                labShiJiPing4.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan4)
            {
                labShiJiPingDiGuan4 = labObj as LabObjectChem;
                labShiJiPingDiGuan4.chemContainer.AddYP_By_ml("YP_29556", 2f);
                labShiJiPingDiGuan4.chemContainer.AddYP("YP_81728", 2e-05f);
            }
            else if (labObj.gmeObj == gmeShiGuan)
            {
                // Sets every menu entry from index 3 up to iCount to -1, leaving entries 0 to 2 as
                // they were; this assumes iMenuState holds at least iCount entries.
                for (int i = 3; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = labObj as LabObjectChem;
                labShiGuan.chemContainer.AddYP_By_ml("YP_29556", 5f);
                // This amount equals the cut-off in ChangeColor's first ion test, which needs
                // strictly more, so that branch only fires after more of this reagent is added.
                labShiGuan.chemContainer.AddYP("Nh5Ia3Y8MFA=", 2.5e-05f);
                labShiGuan.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObj.gmeObj == gmeShiGuan2)
            {
                // For tubes 2 and 3, every entry except index 2 is set to -1.
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    if (i == 2)
                        continue;
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeShiGuan3)
            {
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    if (i == 2)
                        continue;
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan3 = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeLiangTong)
            {
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labLiangTong = labObj as LabObjectChem;
            }
        }

        Lab3D.mouseState = 0;

        for (int i = 0; i < isFirsts.Length; i++)
        {
            // isFirsts must start true so ChangeColor captures each tube's current material colour
            // once as its starting colour.
            isFirsts[i] = true;
        }

        for (int i = 0; i < colors.Length; i++)
        {
            // Every tube starts with the same colour that ChangeColor uses as the precipitate end
            // colour.
            colors[i] = new Color(0.7254902f, 0.25490198f, 0.13725491f, 0.36862746f);
        }

        //改变粒子的颜色
        ps_ShiGuan1 = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "粒子系统").GetComponent<ParticleSystem>();
        ps_ShiGuan2 = Lab3D.GetChildGameObjectByName(labShiGuan2.gmeObj, "粒子系统").GetComponent<ParticleSystem>();
        ps_ShiGuan3 = Lab3D.GetChildGameObjectByName(labShiGuan3.gmeObj, "粒子系统").GetComponent<ParticleSystem>();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // Runs after every Update each frame. The ref arguments write changes straight back into
        // each tube's own array slot.
        ChangeColor(labShiGuan, ref color2s[0], ref isFirsts[0], ref colors[0], ref isFeCl3s[0], ref isKSCNs[0], ps_ShiGuan1);
        ChangeColor(labShiGuan2, ref color2s[1], ref isFirsts[1], ref colors[1], ref isFeCl3s[1], ref isKSCNs[1], ps_ShiGuan2);
        ChangeColor(labShiGuan3, ref color2s[2], ref isFirsts[2], ref colors[2], ref isFeCl3s[2], ref isKSCNs[2], ps_ShiGuan3);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Update()
    {
    }
	#endregion

    #region Public function
    /// <summary>
    /// 重新实验 Click
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // Links are removed and Lab3D is reset before the reload, so the new scene starts from a
        // fresh state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
	#endregion

    #region Private function
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void ChangeColor(LabObjectChem lab, ref Color color2, ref bool isFirst, ref Color color, ref bool isFeCl3, ref bool isKSCN, ParticleSystem ps)
	{
		// Accessing .material gives this renderer its own material, so colouring one tube does not
		// recolour the others.
		Material material = Lab3D.GetChildGameObjectByName(lab.gmeObj, "5bqV").GetComponent<MeshRenderer>().material;
		int precipitateIndex = lab.chemContainer.GetYPIndex("cUtJRw==");
		int ionIndex = lab.chemContainer.GetYPIndex("Nh5Ia3Y8MFA=");
		int baseIndex = lab.chemContainer.GetYPIndex("bmFDbA==");

		// baseIndex is checked first because GetYPIndex returns -1 when a substance is absent, and
		// -1 would be an invalid index. Amounts of 1e-07 or less count as none.
		if (baseIndex != -1 && lab.chemContainer.yp_zhiliang[lab.chemContainer.GetYPIndex("bmFDbA==")] > 1e-07f)
		{
			int reagentIndex = lab.chemContainer.GetYPIndex("T0ZEckM4YzE=");
			int markerIndex = lab.chemContainer.GetYPIndex("YP_81728");
			// Once the marker substance is present, the colour is no longer recomputed from
			// concentration. It fades from the stored colour toward the fixed reddish colour as
			// precipitate builds up. For example, 2.1665e-06 mol with isFeCl3 set gives t = 0.5.
			// If neither flag is set, the colour is left unchanged.
			if (markerIndex != -1)
			{
				if (precipitateIndex != -1)
				{
					if (isFeCl3)
						material.color = Color.Lerp(color, new Color(0.7254902f, 0.25490198f, 0.13725491f, 0.36862746f), lab.chemContainer.yp_mol[precipitateIndex] / 4.333e-06f);
					else if (isKSCN)
						material.color = Color.Lerp(color, new Color(0.7254902f, 0.25490198f, 0.13725491f, 0.36862746f), lab.chemContainer.yp_mol[precipitateIndex] / 8.333e-07f);
				}
				else
				{
					material.color = color;
				}
			}
			else
			{
				// The colour is captured once per tube. The last branch below overwrites color2
				// every frame it runs, so the ion and reagent blends start from the most recent
				// colour that branch produced.
				if (isFirst)
				{
					color2 = material.color;
					isFirst = false;
				}

				// Concentration is mol / all_yeti_tiji * 1000. t = (c - 0.00083743) / 0.2195, so c
				// = 0.1106 gives t ≈ 0.5. Color.Lerp clamps t to the range 0 to 1.
				if (ionIndex != -1 && lab.chemContainer.yp_mol[ionIndex] > 2.5e-05f)
				{
					material.color = Color.Lerp(color2, new Color(0.50980395f, 0f, 0f, 0.78431374f), (lab.chemContainer.yp_mol[ionIndex] / lab.chemContainer.all_yeti_tiji * 1000f - 0.00083743f) / 0.2195f);
					// The result is stored in color so the marker branch can later fade from it.
					// The flag records which denominator that branch uses.
					color = material.color;
					isFeCl3 = true;
				}
				else if (reagentIndex != -1 && lab.chemContainer.yp_mol[reagentIndex] > 6e-05)
				{
					material.color = Color.Lerp(color2, new Color(0.50980395f, 0f, 0f, 0.78431374f), lab.chemContainer.yp_mol[reagentIndex] / lab.chemContainer.all_yeti_tiji * 1000f / 0.03675f);
					color = material.color;
					isKSCN = true;
				}
				else
				{
					// Two ramps split at c = 0.001665. Below it, t = c / 0.001665, so c =
					// 0.0008325 gives t = 0.5 from pale to reddish. Above it, t = (c - 0.001665) /
					// 0.000835, which reaches the darker colour at about c = 0.0025.
					if (lab.chemContainer.yp_mol[lab.chemContainer.GetYPIndex("bmFDbA==")] / lab.chemContainer.all_yeti_tiji * 1000f <= 0.001665f)
						material.color = Color.Lerp(new Color(0.9019608f, 0.8901961f, 0.5176471f, 0.21176471f), new Color(0.7254902f, 0.25490198f, 0.13725491f, 0.36862746f), lab.chemContainer.yp_mol[lab.chemContainer.GetYPIndex("bmFDbA==")] / lab.chemContainer.all_yeti_tiji * 1000f / 0.001665f);
					else
						material.color = Color.Lerp(new Color(0.7254902f, 0.25490198f, 0.13725491f, 0.36862746f), new Color(0.65882355f, 0.1764706f, 0.09803922f, 0.36862746f), (lab.chemContainer.yp_mol[lab.chemContainer.GetYPIndex("bmFDbA==")] / lab.chemContainer.all_yeti_tiji * 1000f - 0.001665f) / 0.00083499996f);
					color2 = material.color;
					color = color2;
				}
			}
		}
		else if (ionIndex != -1)
		{
			// The split is at 0.0055, but the lower ramp divides by 0.005. Between 0.005 and
			// 0.0055, t is clamped to 1 and the colour stays at the yellow end. Above 0.0055, t =
			// (c - 0.005) / 5.655.
			if (lab.chemContainer.yp_mol[ionIndex] / lab.chemContainer.all_yeti_tiji * 1000f <= 0.0055f)
				material.color = Color.Lerp(new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), new Color(0.9019608f, 0.8901961f, 0.5176471f, 0.21176471f), lab.chemContainer.yp_mol[ionIndex] / lab.chemContainer.all_yeti_tiji * 1000f / 0.005f);
			else
				material.color = Color.Lerp(new Color(0.9019608f, 0.8901961f, 0.5176471f, 0.21176471f), new Color(0.7882353f, 0.50980395f, 0.08235294f, 0.4509804f), (lab.chemContainer.yp_mol[ionIndex] / lab.chemContainer.all_yeti_tiji * 1000f - 0.005f) / 5.655f);
		}

		// The target particle count is mol / 1e-07, so 5e-06 mol means 50 particles. With 30
		// alive, the shortfall of 20 is queued as 20 * 1e-05 = 2e-04 in chendian_mol_add. Nothing
		// is queued once the live count reaches the target.
		if (precipitateIndex != -1 && ps.particleCount < lab.chemContainer.yp_mol[precipitateIndex] / 1e-07)
		{
			lab.chemContainer.chendian_mol_add[precipitateIndex] = (lab.chemContainer.yp_mol[precipitateIndex] / 1e-07f - ps.particleCount) * 1e-05f;
		}
	}
	#endregion
}
