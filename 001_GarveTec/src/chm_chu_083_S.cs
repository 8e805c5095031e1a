/*
 * Sets up an experiment scene: camera and title settings, the test tube and stand looked up in
 * Lab3D.labObjs, and the starting positions and rotations of objects tagged "key". Each frame,
 * SuLiaoChange reads the tube's temperature and moves material between the gmeSuLiao piece,
 * CalSheet.GuiLiZAHISO and CalSheet.K_NaISO. It starts or stops the bubble particles to match.
 * LateUpdate then hands those particles to LabRongQi.PSXiuZheng, and CXSY resets Lab3D and reloads
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class chm_chu_083_S : MonoBehaviour
{

	public GameObject gmeShiGuan;
	public GameObject gmeTieJiaTaiV;
	public GameObject gmeSteam;
	//shi guan xin xi
	public LabObjectChem labShiGuan = null;
	public LabObject labTieJiaTaiV = null;
	public GameObject gmeJiuJingDengGai;

	private GameObject gmeQiPaoB;
	private ParticleSystem psQiPaoB;
	private GameObject gmeSuLiao;
	private float fInitSuLiaoMol;

	private bool isHaveQiPao;
	private List<GameObject> allgameobject = new List<GameObject>(10);
	private List<Vector3> _V3 = new List<Vector3>();
	private List<Quaternion> _Quaternion = new List<Quaternion>();
	private int i;


	void Start()
	{
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.currentSceneNotesName = "83a";
		Lab3D.currentSceneTitleName = "评估铁的活动性";
		Lab3D.labScene.initCamrea(UnityEngine.GameObject.Find("CameraChem").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "chu000";
		Lab3D.titleNamePY = "Prefabs/BgGUISwitch_Title";
		foreach (var item in Lab3D.labObjs)
		{
			if (item.gmeObj == gmeShiGuan)
			{
				labShiGuan = item as LabObjectChem;
				labShiGuan.intDates[0] = -45;
				labShiGuan.isMenuEnable = false;
				gmeQiPaoB = Lab3D.GetChildGameObjectByName(gmeShiGuan, "gmeQiPaoBuLiao");
				psQiPaoB = gmeQiPaoB.GetComponent<ParticleSystem>();
			}
			if (item.gmeObj == gmeTieJiaTaiV)
			{
				labTieJiaTaiV = item;
				labTieJiaTaiV.intDates[0] = 1;
				labTieJiaTaiV.intDates[1] = 0;
				labTieJiaTaiV.intDates[2] = 0;
				continue;
			}
		}
		foreach (var item in Lab3D.labObjs)
		{
			if (item.gmeObj.tag == "key")
			{
				// this.i ends up equal to allgameobject.Count, and the loops below use their own
				// local i.
				this.i++;
				allgameobject.Add(item.gmeObj);
			}
		}
		for (int i = 0; i < allgameobject.Count; i++)
		{
			_V3.Add(allgameobject[i].transform.position);
		}
		for (int i = 0; i < allgameobject.Count; i++)
		{
			_Quaternion.Add(allgameobject[i].transform.rotation);
		}

		gmeSuLiao = Lab3D.GetChildGameObjectByName(gmeShiGuan, "gmeChemGui1");
	}
	private void LateUpdate()
	{
		// Relies on Start having found the test tube, otherwise psQiPaoB and labShiGuan stay null.
		LabRongQi.PSXiuZheng(psQiPaoB, labShiGuan, gmeQiPaoB.transform.localPosition, 0);
	}

	void Update()
	{
		SuLiaoChange();
	}
	//su liao wendu
	private void SuLiaoChange()
	{
		isHaveQiPao = false;
		// Above 135 the gmeSuLiao piece shrinks first, and K_NaISO converts only once that piece
		// is hidden.
		if (labShiGuan.chemContainer.wendu > 135)
		{
			if (gmeSuLiao.activeInHierarchy)
			{
				if (gmeSuLiao.transform.localScale.z > 0)
				{
					// At wendu 165 and deltaTime 0.02, z shrinks by 30*0.02/3000 = 0.0002 and
					// about 2.2e-6 GuiLiZAHISO is added per frame.
					gmeSuLiao.transform.localScale -= new Vector3(0f, 0f, 1f) * (labShiGuan.chemContainer.wendu - 135) * Time.deltaTime / 3000;
					labShiGuan.chemContainer.AddYP(CalSheet.GuiLiZAHISO, (labShiGuan.chemContainer.wendu - 135) * Time.deltaTime / 135 / 2000);
					isHaveQiPao = true;
				}
				else
				{
					gmeSuLiao.SetActive(false);
				}
			}
			else if (labShiGuan.chemContainer.GetYPIndex(CalSheet.K_NaISO) != -1)
			{
				float molGuang = labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex(CalSheet.K_NaISO)];
				if (molGuang > 0)
				{
					// Each frame removes the fraction (wendu-135)/135*deltaTime of the K_NaISO
					// present and adds 1.5 times that amount of GuiLiZAHISO, which is about 0.44%
					// at 165 and 0.02.
					labShiGuan.chemContainer.AddYP(CalSheet.K_NaISO, -((labShiGuan.chemContainer.wendu - 135) / 135) * Time.deltaTime * molGuang);
					labShiGuan.chemContainer.AddYP(CalSheet.GuiLiZAHISO, (labShiGuan.chemContainer.wendu - 135) / 135 * Time.deltaTime * molGuang * 1.5f);
					isHaveQiPao = true;
				}
			}
		}
		else if (!gmeSuLiao.activeInHierarchy && labShiGuan.chemContainer.GetYPIndex(CalSheet.GuiLiZAHISO) != -1)
		{
			float molZhao = labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex(CalSheet.GuiLiZAHISO)];
			if (molZhao > 0)
			{
				labShiGuan.chemContainer.AddYP(CalSheet.GuiLiZAHISO, -((135 - labShiGuan.chemContainer.wendu) / 135) * Time.deltaTime * molZhao);
				labShiGuan.chemContainer.AddYP(CalSheet.K_NaISO, (135 - labShiGuan.chemContainer.wendu) / 135 * Time.deltaTime * molZhao / 1.5f);
				// The flag is cleared at the start of each call and set again only while reacting.
				isHaveQiPao = false;
			}
		}
		if (isHaveQiPao)
		{
			// Bubbles play only when the tube's liquid volume is above 1e-07; otherwise the
			// particle state is left as it is.
			if (labShiGuan.chemContainer.all_yeti_tiji > 1e-07f)
			{
				psQiPaoB.Play();
			}
		}
		else
		{
			psQiPaoB.Stop();
		}
	}

	public void CXSY()
	{
		// Init1 runs before LoadScene, so Awake and Start in the reloaded chu000 scene see Lab3D
		// as that call left it.
		Lab3D.Init1();
		UnityEngine.SceneManagement.SceneManager.LoadScene("chu000");
	}
}
