/*
 * Runs a 3D lab scene in which a power switch drives gas generation in two tubes. Start sets up
 * the camera, lamp and switch, matches the inspector objects to their Lab3D lab wrappers, and puts
 * 40 ml of H2SO4 in each tube. Each frame, Update turns a fresh click on the switch into a toggle,
 * adds H2 and O2 to the tubes while the power is on, and switches it off by itself once tube 2
 * falls below 10. KSTD and JSTD change the shared power flags, and JSTD also clears the collected
 * gases.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class chm_zenvano_005_S : MonoBehaviour
{
	/// <summary>
	/// Start pairs each of these with its LabObjectChem in the matching field below by comparing
	/// GameObject references.
	/// </summary>
	public GameObject gmeShuiDianJieYanShiQi,gmeShuiDianJieFanYingGuan1,gmeShuiDianJieFanYingGuan2,gmeMuTiao;
	LabObjectChem labShuiDianJieYanShiQi,labShuiDianJieFanYingGuan1,labShuiDianJieFanYingGuan2,labMuTiao;
	public GameObject gmeXSDY;
	GameObject DianYuanDeng;
	GameObject KaiGuan;
	/// <summary>
	/// Kept equal to isTongDian; KSTD and JSTD always set both.
	/// </summary>
	bool OnOrOff = false;
	/// <summary>
	/// Makes one press give one toggle: Update clears it after toggling and sets it again only when
	/// mouseState returns to 0.
	/// </summary>
	bool CanbeUse = false;
	GameObject gmeFire, gmeFireH2;
	bool isTongDian = false;
	bool bCanCheck = false;
	float fWaterMol1, fWaterMol2;  //反应初刻剩余的水的含量(mol)
    public GameObject gmeBtnKSTD, gmeBtnJSTD;
	GameObject gmeQiPao1, gmeQiPao2;
	float fTube1, fTube2;
	float fWater1, fWater2;
	float fBalanceWater;
	_Message_S tiShi;
	public GameObject buttonCXSY;

    void Start()
	{
		DianYuanDeng = gmeXSDY.transform.Find("DianYuanDeng").gameObject;
		KaiGuan = gmeXSDY.transform.Find("KaiGuan").gameObject;
		DianYuanDeng.GetComponent<MeshRenderer>().material.color = new Color(0, 0, 0);
		// The switch is tilted 20 when off and -20 when on, as in JSTD and KSTD.
		KaiGuan.transform.eulerAngles = new Vector3(0, -90, 20);
		Lab3D.labScene.initCameraPosition1 = new Vector3(0.040f, 0.38f, -0.64f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0.04f, 0.33f, 0.01f);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color32(80, 80, 80, 255);
		Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "chm_S_zenvano_005";
		Lab3D.currentSceneTitleName = "水电解实验";
		Lab3D.currentSceneNotesName = "chm_zenvano_005_notes";
		Lab3D.titleNamePY = "chm_zenvano_005";
		buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
		gmeBtnKSTD.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 40);
		gmeBtnJSTD.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 40);
		foreach (LabObject lab in Lab3D.labObjs)
		{
			if (lab.gmeObj == gmeShuiDianJieYanShiQi)
			{
				labShuiDianJieYanShiQi = lab as LabObjectChem;
			}
			else if (lab.gmeObj == gmeShuiDianJieFanYingGuan1)
			{
				labShuiDianJieFanYingGuan1 = lab as LabObjectChem;
				gmeQiPao1 = Lab3D.GetChildGameObjectStartsWith(gmeShuiDianJieFanYingGuan1, "qipao");
				gmeQiPao1.GetComponent<ParticleSystem>().Stop();
				// Both tubes start with the same 40 ml, so the auto-stop test in Update begins
				// from 40.
				labShuiDianJieFanYingGuan1.chemContainer.AddYP_By_ml("H2SO4", 40);
			}
			else if (lab.gmeObj == gmeShuiDianJieFanYingGuan2)
			{
				labShuiDianJieFanYingGuan2 = lab as LabObjectChem;
				gmeQiPao2 = Lab3D.GetChildGameObjectStartsWith(gmeShuiDianJieFanYingGuan2, "qipao");
				gmeQiPao2.GetComponent<ParticleSystem>().Stop();
				labShuiDianJieFanYingGuan2.chemContainer.AddYP_By_ml("H2SO4", 40);
				gmeFireH2 = Lab3D.GetChildGameObjectByName(gmeShuiDianJieFanYingGuan2, "Fire");
				gmeFireH2.SetActive(false);
			}
			else if (lab.gmeObj == gmeMuTiao)
			{
				labMuTiao = lab as LabObjectChem;
				gmeFire = Lab3D.GetChildGameObjectByName(gmeMuTiao, "Fire");
			}
		}
		tiShi = GameObject.Find("Canvas/Message").GetComponent<_Message_S>();
		tiShi.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears links, resets Lab3D through Init1, then reloads the scene named in Start.
	/// </summary>
	public void CSXY()
	{
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}

	void Update()
	{
		if (CanbeUse == true)
		{
            // A click only counts while the switch object is on the "Animated" layer.
            if (KaiGuan.layer == LayerMask.NameToLayer("Animated"))
            {
                if (Lab3D.mouseState == 1)        //鼠标点击按钮开始按下
                {
                    if (OnOrOff == true)
                    {
                        JSTD();
                    }
                    else
                    {
                        KSTD();
                    }
                    // For example, a press gives mouseState 1, toggles once and clears the gate;
                    // further frames of the same press do nothing until mouseState is 0.
                    CanbeUse = false;
                }
            }
		}
		if (Lab3D.mouseState == 0)      //触笔离开
        {
            CanbeUse = true;
        }
		if (isTongDian == true)
		{
			// These amounts are added every frame, so the rate of gas per second goes up with the
			// frame rate.
			labShuiDianJieFanYingGuan1.chemContainer.AddYP("H2", 0.0001925f);
			labShuiDianJieFanYingGuan2.chemContainer.AddYP("O2", 0.0002f);
			if (!gmeQiPao1.GetComponent<ParticleSystem>().isPlaying)
			{
				gmeQiPao1.GetComponent<ParticleSystem>().Play();
			}
			if (!gmeQiPao2.GetComponent<ParticleSystem>().isPlaying)
			{
				gmeQiPao2.GetComponent<ParticleSystem>().Play();
			}
			// Turns the power off by itself once tube 2's liquid volume is under 10.
			if (labShuiDianJieFanYingGuan2.chemContainer.all_yeti_tiji < 10)
			{
				JSTD();
				tiShi.ShowMessage("", 0);
			}
		}
		else
		{
            if (gmeQiPao1.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeQiPao1.GetComponent<ParticleSystem>().Stop();
            }
            if (gmeQiPao2.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeQiPao2.GetComponent<ParticleSystem>().Stop();
            }
		}
		// Button visibility is set again every frame, so it also follows the auto-stop, not only
		// clicks.
		if (isTongDian == true)
		{
			gmeBtnKSTD.SetActive(false);
			gmeBtnJSTD.SetActive(true);
		}
		else
		{
			gmeBtnKSTD.SetActive(true);
			gmeBtnJSTD.SetActive(false);
		}
	}

	/// <summary>
	/// Only sets the state. Gas and bubbles start in the next Update that sees isTongDian.
	/// </summary>
	public void KSTD()
	{
		OnOrOff = true;
		isTongDian = true;
		DianYuanDeng.GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0);
		KaiGuan.transform.eulerAngles = new Vector3(0, -90, -20);

	}

	public void JSTD()
	{
		OnOrOff = false;
		isTongDian = false;
        DianYuanDeng.GetComponent<MeshRenderer>().material.color = new Color(0, 0, 0);
        KaiGuan.transform.eulerAngles = new Vector3(0, -90, 20);
		// Sets the H2 moles in tube 1 and the O2 moles in tube 2 to zero, so each run starts again
		// from no gas. The same index is used for yp and yp_mol.
		for (int i = 0; i < labShuiDianJieFanYingGuan1.chemContainer.yp.Count; i++)
		{
			if (labShuiDianJieFanYingGuan1.chemContainer.yp[i].symbol == "H2")
			{
				labShuiDianJieFanYingGuan1.chemContainer.yp_mol[i] = 0;
			}
		}
		for (int j = 0; j < labShuiDianJieFanYingGuan2.chemContainer.yp.Count; j++)
		{
			if (labShuiDianJieFanYingGuan2.chemContainer.yp[j].symbol == "O2")
			{
				labShuiDianJieFanYingGuan2.chemContainer.yp_mol[j] = 0;
			}
		}
    }

}
