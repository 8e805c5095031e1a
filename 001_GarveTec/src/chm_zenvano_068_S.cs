/*
 * Drives one Unity chemistry scene: Start sets the shared Lab3D titles and camera, binds each
 * inspector object to its LabObjectChem entry in Lab3D.labObjs and fills the containers with
 * reagents. Update moves a three-step state forward from what is left in beaker 1, and when the
 * test tube's liquid volume changes it raycasts upward to see which beaker is over the tube.
 * CheckQiPao then picks which of the tube's two particle effects plays. LateUpdate keeps the foam
 * particles inside the tube's shape and shows or hides the rod helper by state, and CXSY resets
 * Lab3D and reloads the scene.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_068_S : MonoBehaviour
{
	//烧杯1
	public GameObject gmeShaoBei1;
	//烧杯2
	public GameObject gmeShaoBei2;
	//试剂瓶
	public GameObject gmeShiJiPing;
	//试剂瓶底罐
	public GameObject gmeShiJiPingDiGuan;
	//试剂瓶2
	public GameObject gmeShiJiPing2;
	//试剂瓶底罐2
	public GameObject gmeShiJiPingDiGuan2;
	//试剂瓶3
	public GameObject gmeShiJiPing3;
	//试剂瓶底罐3
	public GameObject gmeShiJiPingDiGuan3;
	//试剂瓶4
	public GameObject gmeShiJiPing4;
	//试剂瓶底罐4
	public GameObject gmeShiJiPingDiGuan4;
	//玻璃棒
	public GameObject gmeBoliBang;
	//楼斗
	public GameObject gmeLouDou;
	//试管
	public GameObject gmeShiGuan;
	//氯酸钾
	public GameObject gmeLvZhi;

	/// <summary>
	/// Filled in Start by matching each public GameObject against Lab3D.labObjs; an entry with no
	/// match stays null.
	/// </summary>
	LabObjectChem labShaoBei1;
	LabObjectChem labShaoBei2;
	LabObjectChem labShiJiPing;
	LabObjectChem labShiJiPingDiGuan;
	LabObjectChem labShiJiPing2;
	LabObjectChem labShiJiPingDiGuan2;
	LabObjectChem labShiJiPing3;
	LabObjectChem labShiJiPingDiGuan3;
	LabObjectChem labShiJiPing4;
	LabObjectChem labShiJiPingDiGuan4;
	LabObjectChem labBoLiBang;
	LabObjectChem labLouDou;
	LabObjectChem labShiGuan;
	LabObjectChem labLvZhi;

	/// <summary>
	/// Child particle systems of the test tube; CheckQiPao decides which one plays.
	/// </summary>
	ParticleSystem psFeiZaoPao;
	ParticleSystem psFuZha;

	/// <summary>
	/// Set in Update when a beaker over the tube holds Ge038-011-o70 or Ge038-011-o68; nothing here
	/// sets it back to false.
	/// </summary>
	bool isHaveS = false;
	/// <summary>
	/// Last seen test tube liquid volume, so the upward raycast only runs on frames where that
	/// volume changed.
	/// </summary>
	float lastV = 0f;
	/// <summary>
	/// Beaker 1 volume from the previous LateUpdate, used to spot liquid being added.
	/// </summary>
	float lastV_ShaoBei = 0f;
	GameObject gmeBLBJB;
	float timer = 0f;
	/// <summary>
	/// 0 at start, 1 once Ge038-011-o18 in beaker 1 is used up, 2 once Ge038-011-037 and
	/// Ge038-011-o38 are used up too.
	/// </summary>
	int state = 0;


    void Awake()
    {
        Lab3D.environmentQiTi = "transparent";
    }


    // Start is called before the first frame update
    void Start()
    {
        int n;

        //左上角标题文字
        Lab3D.titleNamePY = "玻璃棒的使用";
        //右下角页面备注标题文字
        Lab3D.currentSceneNotesName = "PY-FC001.06-S";

        //当前场景标题
        Lab3D.currentSceneTitleName = "PY-OXYGEN";

        //记录当前实验文件名称
        Lab3D.currentSceneName = "chm_zenvano_068";

        //修改 场景1相机 的位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.27f, -0.64f);
        //修改 场景1相机 的视野
        Lab3D.labScene.initfieldOfView1 = 60f;
        //修改 场景1相机 的焦点
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.19f, 0f);
        //修改 场景1相机 的背景颜色
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        //实验初始化赋予相机给Lab3D.labScene.label
        Lab3D.labScene.initCamrea(GameObject.Find("摄像机Head").GetComponent<Camera>(), 1);

        //鼠标状态
        Lab3D.mouseState = 0;

        // Startup prompt; Update replaces it with empty text at each state change.
        _MessageTiShi_S._instance.ShowMessage("没有实验数据", "游戏作品是MVP,请学习VRTK");

        foreach (LabObject i in Lab3D.labObjs)
        {
            //玻璃棒
            if (i.gmeObj == gmeBoliBang)
            {
                labBoLiBang = i as LabObjectChem;
                labBoLiBang.isMenuEnable = false;
            }
            //楼斗
            else if (i.gmeObj == gmeLouDou)
            {
                labLouDou = i as LabObjectChem;
                labLouDou.isMenuEnable = false;
            }
            //试管
            else if (i.gmeObj == gmeShiGuan)
            {
                // Sets menu entries from index 3 up to -1, so only the first three keep their
                // state.
                for (n = 3; n < i.labMenu.iCount; n++)
                {
                    i.labMenu.iMenuState[n] = -1;
                }
                labShiGuan = i as LabObjectChem;
                // Holds the tube's reaction until CheckQiPao raises the speed.
                labShiGuan.chemContainer.fanYingSpeed = 0;
            }
            //氯酸钾
            else if (i.gmeObj == gmeLvZhi)
            {
                labLvZhi = i as LabObjectChem;

                //粉粉的设置
                labLvZhi.labRongQi.speedXiShuQD = 0.8f;
                labLvZhi.isMenuEnable = false;
            }
            //烧杯1
            else if (i.gmeObj == gmeShaoBei1)
            {
                labShaoBei1 = i as LabObjectChem;
                labShaoBei1.chemContainer.AddYP_By_ml("Ge038-011-o71", 20f);
                labShaoBei1.chemContainer.AddYP("Ge038-011-o18", 0.0001f);
                labShaoBei1.chemContainer.AddYP("Ge038-011-037", 0.002f);

                //粉粉的设置
                labShaoBei1.labRongQi.speedXiShuQD = 1f;
            }
            //烧杯2
            else if (i.gmeObj == gmeShaoBei2)
            {
                // Same as for the test tube, but from index 2, so only the first two entries keep
                // their state.
                for (n = 2; n < i.labMenu.iCount; n++)
                {
                    i.labMenu.iMenuState[n] = -1;
                }
                labShaoBei2 = i as LabObjectChem;

                //粉粉的设置
                labShaoBei2.labRongQi.speedXiShuQD = 1f;
            }
            //试剂瓶
            else if (i.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = i as LabObjectChem;
                labShiJiPing.chemContainer.AddYP_By_ml("Ge038-011-o71", 50f);
                labShiJiPing.chemContainer.AddYP("Ge038-011-o38", 0.001f);

                //粉粉的设置
                labShiJiPing.labRongQi.speedXiShuQD = 1f;
            }
            //试剂瓶底罐
            else if (i.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = i as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("Ge038-011-o71", 2f);
                labShiJiPingDiGuan.chemContainer.AddYP("Ge038-011-o38", 0.00004f);
            }
            //试剂瓶2
            else if (i.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = i as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("Ge038-011-o71", 50f);
                labShiJiPing2.chemContainer.AddYP("Ge038-011-o16", 0.1f);

                //粉粉的设置
                labShiJiPing2.labRongQi.speedXiShuQD = 1f;
            }
            //试剂瓶底罐2
            else if (i.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = i as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("Ge038-011-o71", 2f);
                labShiJiPingDiGuan2.chemContainer.AddYP("Ge038-011-o16", 0.004f);
            }
            //试剂瓶3
            else if (i.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = i as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("Ge038-011-o71", 50f);
                labShiJiPing3.chemContainer.AddYP("Ge038-011-o27", 0.1f);

                //粉粉的设置
                labShiJiPing3.labRongQi.speedXiShuQD = 1f;
            }
            //试剂瓶底罐3
            else if (i.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = i as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("Ge038-011-o71", 2f);
                labShiJiPingDiGuan3.chemContainer.AddYP("Ge038-011-o27", 0.004f);
            }
            //试剂瓶4
            else if (i.gmeObj == gmeShiJiPing4)
            {
                labShiJiPing4 = i as LabObjectChem;
                labShiJiPing4.chemContainer.AddYP_By_ml("Ge038-011-o71", 50f);
                labShiJiPing4.chemContainer.AddYP("Ge038-011-o17", 0.1f);

                //粉粉的设置
                labShiJiPing4.labRongQi.speedXiShuQD = 1f;
            }
            //试剂瓶底罐4
            else if (i.gmeObj == gmeShiJiPingDiGuan4)
            {
                labShiJiPingDiGuan4 = i as LabObjectChem;
                labShiJiPingDiGuan4.chemContainer.AddYP_By_ml("Ge038-011-o71", 2f);
                labShiJiPingDiGuan4.chemContainer.AddYP("Ge038-011-o17", 0.004f);
            }

            // Finds the two particle systems under the test tube and the BLBJB child under beaker
            // 1, and stops both systems so neither plays until CheckQiPao starts one.
            psFeiZaoPao = Lab3D.GetChildGameObjectByName(gmeShiGuan, "FeiZaoPao").GetComponent<ParticleSystem>();
            psFuZha = Lab3D.GetChildGameObjectByName(gmeShiGuan, "FuZha").GetComponent<ParticleSystem>();
            psFeiZaoPao.Stop();
            psFuZha.Stop();
            gmeBLBJB = Lab3D.GetChildGameObjectByName(gmeShaoBei1, "BLBJB");
        }

        // Just above the 20 ml loaded into beaker 1, so the first LateUpdate does not treat the
        // starting liquid as an increase.
        lastV_ShaoBei = 20.01f;
    }

	// Update is called once per frame
	void Update()
	{
		RaycastHit rHit;
		LabObjectChem labXiShuiQiu;
		int i, j, k;
		GameObject gme;

		i = labShaoBei1.chemContainer.GetYPIndex("Ge038-011-o18");//高锰酸钾
		j = labShaoBei1.chemContainer.GetYPIndex("Ge038-011-037");//硫磺粉
		k = labShaoBei1.chemContainer.GetYPIndex("Ge038-011-o38");//水银
		// States only move forward. Index -1 means the reagent was never in the container, so it
		// cannot count as used up.
		if (state == 0)
		{
			if (i >= 0 && labShaoBei1.chemContainer.yp_mol[i] <= 0)
			{
				state = 1;
				_MessageTiShi_S._instance.ShowMessage("", "");
			}
		}
		else if (state == 1)
		{
			if (j >= 0 && k >= 0
				&& labShaoBei1.chemContainer.yp_mol[k] <= 0
				&& labShaoBei1.chemContainer.yp_mol[j] <= 0)
			{
				state = 2;
				_MessageTiShi_S._instance.ShowMessage("", "");
			}
		}

		// Checks only when the tube's volume changed, since that is when gas or liquid is moving.
		if (lastV != labShiGuan.chemContainer.all_yeti_tiji)
		{//出气口看
			labXiShuiQiu = null;
			// Casts up to 0.5 units upward from a point offset above the tube to find the object
			// placed over its outlet.
			if (Physics.Raycast(new Ray(labShiGuan.gmeObj.transform.position + new Vector3(0.01f, 0.1f, 0f), Vector3.up), out rHit, 0.5f))
			{
				gme = Lab3D.GetRootGameObjectFormChild(rHit.collider.gameObject, 1);
				// Any hit object named with this prefix other than beaker 1 is treated as beaker
				// 2.
				if (gme.name.StartsWith("Ge038-011-"))
				{
					if (labShaoBei1.gmeObj == gme)
					{
						labXiShuiQiu = labShaoBei1;
					}
					else
					{
						labXiShuiQiu = labShaoBei2;
					}
				}
			}

			if (labXiShuiQiu != null)
			{
				i = labXiShuiQiu.chemContainer.GetYPIndex("Ge038-011-o70");//硫磺
				j = labXiShuiQiu.chemContainer.GetYPIndex("Ge038-011-o68");//硫磺
				// Only the presence of either reagent counts, not its amount.
				if (i != -1 || j != -1)
				{
					isHaveS = true;
				}
			}

			lastV = labShiGuan.chemContainer.all_yeti_tiji;
		}

		CheckQiPao(labShiGuan);
	}


	void LateUpdate()
	{
		ParticleSystem.Particle[] list, list2;
		int count, count2;
		int i, k;
		float xz, x, pjzj, size;
		float r2, an;

		// While the steps are not done, liquid poured into beaker 1 shows the BLBJB helper and
		// moves the real rod 100 units away, out of view.
		if (state < 2 && lastV_ShaoBei < labShaoBei1.chemContainer.all_yeti_tiji && !gmeBLBJB.activeSelf)
		{
			gmeBLBJB.SetActive(true);
			gmeBoliBang.transform.position += new Vector3(100f, 100f, 0f);
		}

		// When step 2 is reached, this happens once: the helper is hidden and the rod is put back
		// at (0.15, 0, 0).
		if (state == 2 && gmeBLBJB.activeSelf)
		{
			gmeBLBJB.SetActive(false);
			gmeBoliBang.transform.position = new Vector3(0.15f, 0f, 0f);
		}

		lastV_ShaoBei = labShaoBei1.chemContainer.all_yeti_tiji;

		if (psFeiZaoPao.isPlaying)
		{
			list = new ParticleSystem.Particle[psFeiZaoPao.particleCount];
			count = psFeiZaoPao.GetParticles(list);
			for (i = 0; i < count; ++i)
			{
				// The particle's z plus the emitter's local y gives its height on the tube's
				// HRStep scale, and the x offset makes x relative to the tube axis.
				xz = list[i].position.z + psFeiZaoPao.transform.localPosition.y;
				x = list[i].position.x + psFeiZaoPao.transform.localPosition.x;
				size = list[i].GetCurrentSize(psFeiZaoPao);
				// Particles bigger than the liquid depth shrink their start size by 20%.
				if (size > labShiGuan.labRongQi.liquidHeight)
				{
					list[i].startSize *= 0.8f;
				}
				r2 = x * x + list[i].position.y * list[i].position.y;
				an = Math3D.XYToRad(x, list[i].position.y);

				for (k = 0; k < labShiGuan.labRongQi.HRCount - 1; k++)
				{
					// Finds the HRStep row pair around this height and linearly interpolates the
					// radius, minus the particle size. Example: rows (0, 0.01) and (0.02, 0.012),
					// xz 0.01, size 0.002 give 0.01 + 0.5·0.002 − 0.002 = 0.009.
					if (xz >= labShiGuan.labRongQi.HRStep[k, 0] && xz < labShiGuan.labRongQi.HRStep[k + 1, 0])
					{
						pjzj = labShiGuan.labRongQi.HRStep[k, 1] + (1f - (labShiGuan.labRongQi.HRStep[k + 1, 0] - xz) / (labShiGuan.labRongQi.HRStep[k + 1, 0] - labShiGuan.labRongQi.HRStep[k, 0]))
							* (labShiGuan.labRongQi.HRStep[k + 1, 1] - labShiGuan.labRongQi.HRStep[k, 1]) - size;

						// A particle outside that radius is pulled in to it at the same angle, and
						// the emitter offset is taken off again so the position stays in particle
						// space. Heights outside every row pair are left as they are.
						if (r2 > pjzj * pjzj)
						{
							list[i].position = new Vector3(pjzj * Mathf.Cos(an) - psFeiZaoPao.transform.localPosition.x,
								pjzj * Mathf.Sin(an), list[i].position.z);
						}
						break;
					}
				}
			}
			psFeiZaoPao.SetParticles(list, count);
		}

		if (psFuZha.isPlaying)
		{
			list2 = new ParticleSystem.Particle[psFuZha.particleCount];
			count2 = psFuZha.GetParticles(list2);
			for (i = 0; i < count2; ++i)
			{
				// Pushes remaining lifetime back to 1 second, so these particles do not die while
				// the system plays.
				if (list2[i].remainingLifetime < 0.8f)
				{
					list2[i].remainingLifetime = 1f;
				}
			}
			psFuZha.SetParticles(list2, count2);
		}
	}

	void CheckQiPao(LabObjectChem lab)
	{
        int i, j, k, m, n;

        // Does nothing unless the tube holds Ge038-011-o17 and is being shaken. Once both hold,
        // the reaction speed set to 0 in Start becomes 1 and stays there.
        if (lab.chemContainer.GetYPIndex("Ge038-011-o17") == -1)//氯酸钾
        {
            return;
        }
        if (!lab.labRongQi.isZhenDang)
        {
            return;
        }
        lab.chemContainer.fanYingSpeed = 1f;

        i = lab.chemContainer.GetYPIndex("Ge038-011-o18");//高锰酸钾
        j = lab.chemContainer.GetYPIndex("Ge038-011-037");//硫磺粉
        k = lab.chemContainer.GetYPIndex("Ge038-011-o38");//水银
        m = lab.chemContainer.GetYPIndex("Ge038-011-o70");//硫磺
        n = lab.chemContainer.GetYPIndex("Ge038-011-o68");//硫磺

		// Foam plays only if three reagents are present and used up, neither o70 nor o68 is
		// present, and isHaveS is false. Otherwise foam stops and the residue effect plays.
		if (!isHaveS
			&& i != -1 && lab.chemContainer.yp_mol[i] <= 0
			&& j != -1 && lab.chemContainer.yp_mol[j] <= 0
			&& k != -1 && lab.chemContainer.yp_mol[k] <= 0
			&& m == -1
			&& n == -1)
		{
			// Moves the emitter to the current liquid surface height each call, so it follows the
			// level.
			psFeiZaoPao.transform.localPosition = new Vector3(psFuZha.transform.localPosition.x, labShiGuan.labRongQi.cutPlanePosition.y, psFuZha.transform.localPosition.z);
			if (!psFeiZaoPao.isPlaying)
			{
				psFeiZaoPao.Play();
			}
		}
		else
		{
			if (psFeiZaoPao.isPlaying)
			{
				psFeiZaoPao.Stop();
			}
			psFuZha.transform.localPosition = new Vector3(psFuZha.transform.localPosition.x, labShiGuan.labRongQi.cutPlanePosition.y, psFuZha.transform.localPosition.z);
			if (!psFuZha.isPlaying)
			{
				psFuZha.Play();
			}
		}
	}


    /// <summary>
    /// 返回初始实验界面。
    /// </summary>
    public void CXSY()
    {
        // Clears links and resets Lab3D state before reloading the scene named in Start.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
