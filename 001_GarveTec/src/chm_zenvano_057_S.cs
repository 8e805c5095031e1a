/*
 * Sets up one chemistry lab scene. Start walks the shared Lab3D.labObjs list, matches each entry
 * to a GameObject assigned in the inspector, caches it, limits its menu and fills its container,
 * then sets the camera, background, scene names and a hint. Each frame CheckShiGuan watches both
 * test tubes and shows gmeTime once its conditions hold, setting showTime. Update then uses
 * showTime and the visibility of gmeTime to move state from 0 to 1 and show a second hint. CXSY
 * resets the shared lab data and reloads the scene named in Start, so all of these fields are
 * rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class chm_zenvano_057_S : MonoBehaviour {
	/// <summary>
	/// Matched by reference against each LabObject's gmeObj in Start; a reference with no match
	/// leaves its cached field null.
	/// </summary>
	public GameObject gmeShaobei;
	public GameObject gmeShiGuan;
	public GameObject gmeShiGuan2;
	public GameObject gmeLiangTong;
	public GameObject gmeShiJiPingHCl;
	public GameObject gmeShiJiPingDiGuanHCl;
	public GameObject gmeShiJiPingNaOH;
	public GameObject gmeShiJiPingDiGuanNaOH;
	public GameObject gmeShiJiPingZheTang;
	public GameObject gmeShiJiPingDiGuanZheTang;
	public GameObject gmeShiJiPingCuO2H2;
	public GameObject gmeShiJiPingDiGuanCuO2H2;
	public GameObject gmePHTesT;
	public GameObject gmeBiSeKa;
	public GameObject gmeTieJiaTai;
	
	/// <summary>
	/// Set only in Start with an as cast, so a matched entry that is not a LabObjectChem leaves the
	/// field null.
	/// </summary>
	private LabObjectChem labShaoBei;
	private LabObjectChem labShiGuan;
	private LabObjectChem labShiGuan2;
	private LabObjectChem labLiangTong;
	private LabObjectChem labShiJiPingHCl;
	private LabObjectChem labShiJiPingNaOH;
	private LabObjectChem labShiJiPingDiGuanHCl;
	private LabObjectChem labShiJiPingDiGuanNaOH;
	private LabObjectChem labShiJiPingZheTang;
	private LabObjectChem labShiJiPingDiGuanZheTang;
	private LabObjectChem labShiJiPingCuO2H2;
	private LabObjectChem labShiJiPingDiGuanCuO2H2;
	private LabObjectChem labPHTest;
	
	private LabObject labBiSeKa;
	private LabObject labTieJiaTai;
	
	/// <summary>
	/// Starts at 0 and becomes 1 once the second hint is shown; nothing here sets it back, so the
	/// hint appears at most once per load.
	/// </summary>
	private int state;
	
	public GameObject gmeTime; //反应时间
	
	/// <summary>
	/// Once true, CheckShiGuan returns at once, so gmeTime is switched on at most once per load.
	/// </summary>
	private bool showTime; //显示反应时间状态
	
	public GameObject buttonCXSY;

	// Use this for initialization

	void Awake () {
		// Set in Awake so the value is already in Lab3D when Start methods run.
		Lab3D.environmentQiTi = "H";
	}
	
	void Start () {
		foreach (LabObject labObj in Lab3D.labObjs) {
			if (labObj.gmeObj == gmeShaobei) {
				// Writes -1 to every menu state of this entry. The tubes and the cylinder start
				// the loop at 2, so their first two entries keep their states, and the dropper
				// entries are left alone.
				for (int i=0; i<labObj.labMenu.iCount; i++) {
					labObj.labMenu.iMenuState[i] = -1;
				}
				
				labShaoBei = labObj as LabObjectChem;
				
				labShaoBei.chemContainer.AddYP_By_ml("H2O", 100f);
				
			} else if (labObj.gmeObj == gmeShiGuan) {
				for (int i=2; i<labObj.labMenu.iCount; i++) {
					labObj.labMenu.iMenuState[i] = -1;
				}
				
				labShiGuan = labObj as LabObjectChem;
				
				// Both tubes get the same fanYingSpeed of 0.1.
				labShiGuan.chemContainer.fanYingSpeed = 0.1f;
				
			} else if (labObj.gmeObj == gmeShiGuan2) {
				for (int i=2; i<labObj.labMenu.iCount; i++) {
					labObj.labMenu.iMenuState[i] = -1;
				}
				
				labShiGuan2 = labObj as LabObjectChem;
				
				labShiGuan2.chemContainer.fanYingSpeed = 0.1f;
				
			} else if (labObj.gmeObj == gmeLiangTong) {
				for (int i=2; i<labObj.labMenu.iCount; i++) {
					labObj.labMenu.iMenuState[i] = -1;
				}
				
				labLiangTong = labObj as LabObjectChem;
				
			} else if (labObj.gmeObj == gmeShiJiPingHCl) {
				for (int i=0; i<labObj.labMenu.iCount; i++) {
					labObj.labMenu.iMenuState[i] = -1;
				}
				
				labShiJiPingHCl = labObj as LabObjectChem;
				
				// AddYP takes an amount and AddYP_By_ml a volume. For example, this bottle holds
				// 0.02 HCl in 50 ml, while its dropper holds 0.01 in 2 ml.
				labShiJiPingHCl.chemContainer.AddYP("HCl", 0.02f);
				labShiJiPingHCl.chemContainer.AddYP_By_ml("H2O", 50f);
				
				// speedXiShuQD is raised to 2 only on the HCl and NaOH bottles.
				labShiJiPingHCl.labRongQi.speedXiShuQD = 2f;
				
			} else if (labObj.gmeObj == gmeShiJiPingNaOH) {
				for (int i=0; i<labObj.labMenu.iCount; i++) {
					labObj.labMenu.iMenuState[i] = -1;
				}
				
				labShiJiPingNaOH = labObj as LabObjectChem;
				
				labShiJiPingNaOH.chemContainer.AddYP("NaOH", 0.1f);
				labShiJiPingNaOH.chemContainer.AddYP_By_ml("H2O", 50f);
				
				labShiJiPingNaOH.labRongQi.speedXiShuQD = 2f;
				
			} else if (labObj.gmeObj == gmeShiJiPingDiGuanHCl) {
				labShiJiPingDiGuanHCl = labObj as LabObjectChem;
				
				labShiJiPingDiGuanHCl.chemContainer.AddYP("HCl",0.01f);
				labShiJiPingDiGuanHCl.chemContainer.AddYP_By_ml("H2O", 2f);
				
			} else if (labObj.gmeObj == gmeShiJiPingDiGuanNaOH) {
				labShiJiPingDiGuanNaOH = labObj as LabObjectChem;
				
				labShiJiPingDiGuanNaOH.chemContainer.AddYP("NaOH",0.04f);
				labShiJiPingDiGuanNaOH.chemContainer.AddYP_By_ml("H2O", 2f);
				
			} else if (labObj.gmeObj == gmeShiJiPingZheTang) {
				for (int i=0; i<labObj.labMenu.iCount; i++) {
					labObj.labMenu.iMenuState[i] = -1;
				}
				
				labShiJiPingZheTang = labObj as LabObjectChem;
				
				labShiJiPingZheTang.chemContainer.AddYP("PhenolphthaleinReagent",0.05f);
				labShiJiPingZheTang.chemContainer.AddYP_By_ml("H2O",50f);
				
			} else if (labObj.gmeObj == gmeShiJiPingDiGuanZheTang) {
				labShiJiPingDiGuanZheTang = labObj as LabObjectChem;
				
				labShiJiPingDiGuanZheTang.chemContainer.AddYP("PhenolphthaleinReagent",0.002f);
				labShiJiPingDiGuanZheTang.chemContainer.AddYP_By_ml("H2O", 2f);
				
			} else if (labObj.gmeObj == gmeShiJiPingCuO2H2) {
				for (int i=0; i<labObj.labMenu.iCount; i++) {
					labObj.labMenu.iMenuState[i] = -1;
				}
				
				labShiJiPingCuO2H2 = labObj as LabObjectChem;
				
				labShiJiPingCuO2H2.chemContainer.AddYP("GU2+",0.1f);
				labShiJiPingCuO2H2.chemContainer.AddYP_By_ml("H2O", 50f);
				
			} else if (labObj.gmeObj == gmeShiJiPingDiGuanCuO2H2) {
				labShiJiPingDiGuanCuO2H2 = labObj as LabObjectChem;
				
				labShiJiPingDiGuanCuO2H2.chemContainer.AddYP("GU2+",0.01f);
				labShiJiPingDiGuanCuO2H2.chemContainer.AddYP_By_ml("H2O", 2f);
				
			} else if (labObj.gmeObj == gmePHTesT) {
				labPHTest = labObj as LabObjectChem;
				
				labPHTest.isMenuEnable = false;
				
			} else if (labObj.gmeObj == gmeBiSeKa) {
				labBiSeKa = labObj;
				
				labBiSeKa.isMenuEnable = false;
				
			} else if (labObj.gmeObj == gmeTieJiaTai) {
				labTieJiaTai = labObj;
				
				labTieJiaTai.isMenuEnable = false;
				
				// The first entry of intDates starts at 0.
				labTieJiaTai.intDates[0] = 0;
			}
		}
		
		_MessageTiShi_S._instance.ShowMessage (" 操作提示： \n " +
		                    "观察变化，在此实验中铜离子是催化剂，盐酸是反应物。", "");
		
		Lab3D.mouseState = 0;

		// Stored before initCamrea is called below, so they are in place when it runs.
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.initLookAtPosition1 = new Vector3 (0.01f, 0.23f, 0f);
		Lab3D.labScene.initCameraPosition1 = new Vector3 (0.01f, 0.28f, -0.61f);

		Lab3D.labScene.backGroundColor1 = new Color (80f / 255f, 80f / 255f, 80f / 255f);

		// CXSY reloads the scene named here.
		Lab3D.currentSceneName = "MIROBEXScienceLabChem";
		Lab3D.currentSceneTitleName = "反应速率 - 探究铜离子的催化作用";
		Lab3D.currentSceneNotesName = "MIROBEXScienceLabChem_zenvano_057_S";
		Lab3D.titleNamePY = "fanyingsulv";
		
		Lab3D.labScene.initCamrea (GameObject.Find ("Main Camera").GetComponent<Camera> (), 1);

		buttonCXSY.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-46.6f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (state == 0) {
			// GetYPIndex returns -1 for an absent substance, so this holds when either tube
			// contains both CuO2H2 and HCl.
			if ((labShiGuan.chemContainer.GetYPIndex("CuO2H2") != -1 && labShiGuan.chemContainer.GetYPIndex("HCl") != -1) ||
			    (labShiGuan2.chemContainer.GetYPIndex("CuO2H2") != -1 && labShiGuan2.chemContainer.GetYPIndex("HCl") != -1)) {
				// Passes only after CheckShiGuan has set showTime and gmeTime has become inactive
				// again. While the timer is still visible, state stays 0.
				if (!gmeTime.activeSelf && showTime) {
					state = 1;
					_MessageTiShi_S._instance.ShowMessage("本实验不做测试，直接点击“开始反应”，观察实验现象。","");
				}
			}
		}
		
		// Both tubes are checked each frame. Whichever first meets the conditions shows the timer,
		// and showTime then stops every later check.
		CheckShiGuan (labShiGuan);
		CheckShiGuan (labShiGuan2);
	}

	/// <summary>
	/// The parameter hides the field of the same name, so each call tests whichever tube is passed
	/// in.
	/// </summary>
	void CheckShiGuan(LabObjectChem labShiGuan) {
		if (showTime) {
			return;
		}
		if (labShiGuan.chemContainer.GetYPIndex("PhenolphthaleinReagent") != -1) {
			if (labShiGuan.chemContainer.GetYPIndex("HCl") != -1) {
				if (labShiGuan.chemContainer.isInParentLiquid) {
					if (labShiGuan.chemContainer.parentLabObj != null) {
						// The tube must sit in a parent container whose wendu is strictly above
						// 90. At exactly 90 the timer stays hidden.
						if (labShiGuan.chemContainer.parentLabObj.chemContainer.wendu > 90) {
							if (!gmeTime.activeSelf) {
								gmeTime.SetActive(true);
								showTime = true;
							}
						}
					}
				}
			}
		}
	}
	
	//重新实验
	public void CXSY() {
		// Shared Lab3D state is cleared before the load, because the reloaded scene's Start walks
		// Lab3D.labObjs again.
		Lab3D.RemoveAllLinkeds ();
		Lab3D.Init1();
		
		SceneManager.LoadScene (Lab3D.currentSceneName);
	}
}
