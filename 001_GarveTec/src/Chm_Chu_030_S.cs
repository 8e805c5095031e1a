/*
 * Drives one Unity lab scene built around two conical flasks, a heated tube, a balloon, a nail and
 * a balance. Start matches each entry of Lab3D.labObjs to an inspector reference, caches its child
 * objects, seeds the flask containers and sets up the camera. Each frame, Update heats and cools
 * the tube's RedKou markers near the lamp fire and uses them to start the P4 flask at 300. It also
 * animates the balloon, moves Fe and Cu between the nail and the CuSO4 flask, and records balance
 * readings before and after each reaction. CSXY resets the shared Lab3D state and reloads the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_chu_030_S : MonoBehaviour {
	public GameObject gmeZhuixingPingP4;
	public GameObject gmeZhuixingPingCuSO4;
	public GameObject gmeQiQiu;
	public GameObject gmeDaoGuan;
	public GameObject gmeJiuJingDeng;
	public GameObject gmeTuoPanTianPing;
	public GameObject gmeTieDing;
	public GameObject gmeFaMaXiang_1;
	public GameObject gmeFaMaXiang_2;
	public GameObject gmeXiangPiSai0K;
	public GameObject gmeXiangPiSai1K;
	public GameObject gmeJiuJingDengGai;
	public GameObject gmeCanvas;

	private LabObjectChem labZhuixingPingP4;
	private LabObjectChem labZhuixingPingCuSO4;
	private LabObjectChem labQiQiu;
	private LabObjectChem labTieDing;
	private LabObject labJiuJingDengGai;
	private LabObject labFaMaXiang_1;
	private LabObject labFaMaXiang_2;
	private LabObject labJiuJingDeng;
	private LabObject labXiangPiSai0K;
	private LabObject labXiangPiSai1K;
	private LabObject labDaoGuan;
	private GameObject daoGuanRedKou1;
	private GameObject daoGuanRedKou2;
	private GameObject JiuJingDengFire;
	private LabObject LabTuoPanTianPing;
	private GameObject gmeUIShow;

	/// <summary>
	/// Reset in Start and set true in Update once either flask has a "CH_大玻璃管" link; nothing shown
	/// sets it back to false.
	/// </summary>
	private bool bUICan = false;
	/// <summary>
	/// The four balance readings are massRight times 1000, taken only while the pan is in the band
	/// checked at the end of Update; Qian is the reading before the reaction and Hou the one after.
	/// </summary>
	public float fanYingQian1;
	public float fanYingQian2;
	public float fanYingHou1;
	public float fanYingHou2;
	private GameObject gmeBtn1;
	private GameObject gmeBtn2;

	/// <summary>
	/// all_zhi_liang of the P4 flask, saved before P4 appears (1) and again once it has appeared
	/// (2).
	/// </summary>
	private float fAllYPZL1;
	private float fAllYPZL2;

	/// <summary>
	/// One timer serves both heating and cooling of both RedKou markers, and it is zeroed whenever
	/// a marker turns on or off.
	/// </summary>
	private float wenDuChiXuTimeCount;
	/// <summary>
	/// Grows only while the balloon is on its "6mm" link, P4 is present and iHeatingType is 3; it
	/// drives the balloon's rotation, scale and offset.
	/// </summary>
	private float fP4ActTime;
	/// <summary>
	/// Latch that lets a glowing RedKou set the P4 flask's wendu to 300 only once.
	/// </summary>
	private bool isFirstFire = true;

	public GameObject gmePSSmoke;
	private ParticleSystem psSmoke;

	private GameObject gmeCuSO4Body;
	private GameObject gmeFe_Cu;
	private ParticleSystem psFe_Cu;
	public Material matCu;

	private Material bodyMat1;
	private Material bodyMat2;

	/// <summary>
	/// Holds the yp_mol entry of CuSO4.5H2O, read right after the 10.25 g are added and before the
	/// 80 ml of 无水CuSO4.
	/// </summary>
	private float initCuSO4Mass;

	private GameObject gmeQiQiuBie;
	private GameObject gmeQiQiuBao;
	private GameObject gmeQiQiuBaoBody;

	void Start () {
		Lab3D.labScene.initfieldOfView1 = 60f;

		gmeBtn2 = Lab3D.GetChildGameObjectByName (gmeCanvas, "Canvas/Btns/Btn2");

		// The else-if chain checks each lab object against the inspector references, so an object
		// that matches none is skipped.
		foreach (LabObject l in Lab3D.labObjs) {
			if (l.gmeObj == gmeQiQiu) {
				labQiQiu = l as LabObjectChem;
				// QiQiu2 starts visible and QiQiu1 hidden; Update swaps them once the P4 flask no
				// longer has a "P4" entry.
				gmeQiQiuBie = Lab3D.GetChildGameObjectByName (gmeQiQiu, "QiQiu2");
				gmeQiQiuBie.SetActive (true);
				gmeQiQiuBao = Lab3D.GetChildGameObjectByName (gmeQiQiu, "QiQiu1");
				gmeQiQiuBaoBody = Lab3D.GetChildGameObjectByName (gmeQiQiuBao, "Body");
				gmeQiQiuBao.SetActive (false);
			} else if (l.gmeObj == gmeFaMaXiang_1) {
				labFaMaXiang_1 = l;
			} else if (l.gmeObj == gmeFaMaXiang_2) {
				labFaMaXiang_2 = l;
			} else if (l.gmeObj == gmeXiangPiSai1K) {
				labXiangPiSai1K = l;
			} else if (l.gmeObj == gmeTieDing) {
				labTieDing = l as LabObjectChem;
				gmeFe_Cu = Lab3D.GetChildGameObjectByName (gmeTieDing, "Fe_Cu");
				psFe_Cu = Lab3D.GetChildGameObjectByName (gmeTieDing, "PS_Fe_Cu").GetComponent<ParticleSystem> ();			

			} else if (l.gmeObj == gmeTuoPanTianPing) {
				LabTuoPanTianPing = l;
				gmeUIShow = Lab3D.GetChildGameObjectByName (gmeTuoPanTianPing, "UIShow");
			} else if (l.gmeObj == gmeJiuJingDeng) {
				labJiuJingDeng = l;
				JiuJingDengFire = Lab3D.GetChildGameObjectByName (gmeJiuJingDeng, "Fire");
			} else if (l.gmeObj == gmeZhuixingPingP4) {
				labZhuixingPingP4 = l as LabObjectChem;
				// AddYP is used here, while the other flask takes AddYP_By_g, so the two amounts
				// are not in the same unit.
				labZhuixingPingP4.chemContainer.AddYP ("CuSO4.5H2O", 0.0032f);
				labZhuixingPingP4.chemContainer.isShowWDAndQY = false;
				labZhuixingPingP4.chemContainer.fanYingSpeed = 0.001f;
				psSmoke = gmePSSmoke.GetComponent<ParticleSystem> ();
				labZhuixingPingP4.isMenuEnable = false;
			} else if (l.gmeObj == gmeZhuixingPingCuSO4) {
				labZhuixingPingCuSO4 = l as LabObjectChem;
				labZhuixingPingCuSO4.chemContainer.AddYP_By_g ("CuSO4.5H2O", 10.25f);
				initCuSO4Mass = labZhuixingPingCuSO4.chemContainer.yp_mol [
					labZhuixingPingCuSO4.chemContainer.GetYPIndex ("CuSO4.5H2O")];
				labZhuixingPingCuSO4.chemContainer.AddYP_By_ml ("无水CuSO4", 80f); //这里以体积方式加入
				labZhuixingPingCuSO4.isMenuEnable = false;
				labZhuixingPingCuSO4.labMenu.iMenuState [6] = -1;
				gmeCuSO4Body = Lab3D.GetChildGameObjectByName (gmeZhuixingPingCuSO4, "Body");
			} else if (l.gmeObj == gmeDaoGuan) {
				labDaoGuan = l;
				daoGuanRedKou1 = Lab3D.GetChildGameObjectByName (gmeDaoGuan, "RedKou1");
				daoGuanRedKou2 = Lab3D.GetChildGameObjectByName (gmeDaoGuan, "RedKou2");
				// Both markers start hidden and only appear after the fire has been held near
				// them.
				daoGuanRedKou1.SetActive (false);
				daoGuanRedKou2.SetActive (false);
			} else if (l.gmeObj == gmeJiuJingDengGai) {
				labJiuJingDengGai = l;
			} else if (l.gmeObj == gmeXiangPiSai0K) {
				labXiangPiSai0K = l;
			}//创建LabObject对象

		}
		bUICan = false;
		Lab3D.titleNamePY = "CH_MIDDLE_PY_030_HGFYYGY";

		Lab3D.currentSceneName = "CH_Middle_030_HGFYYGY_S";
		Lab3D.currentSceneTitleName = "CH_MIDDLE_TITLENAME_030_HGFYYGY";
		Lab3D.currentSceneNotesName = "CH_MIDDLE_NOTES_030_HGFYYGY";

		Lab3D.labScene.initLookAtPosition1 = new Vector3 (0, 0.1f, 0);//设置相机视角的关注点
		Lab3D.labScene.initCameraPosition1 = new Vector3 (0, 0.13f, -0.65f);//设置相机的初始坐标
		Lab3D.labScene.backGroundColor1 = new Color (80f / 255f, 80f / 255f, 80f / 255f, 1);//设置相机背景颜色

		// The camera is initialised only after the look-at point, position and background are set,
		// because initCamrea is called with those values already in place.
		Lab3D.labScene.initCamrea (GameObject.Find ("LabCamera").GetComponent<Camera> (), 1);//初始化摄像机
		gmeBtn1 = Lab3D.GetChildGameObjectByName (gmeCanvas, "Canvas/Btns/Btn1");
	}

	void Update () {
		int i;
		float vol;
		float sendVol;
		Ray ray;
		RaycastHit hit;
		LabObjectChem hitLab;
		Rigidbody hitgmeRigidbody;
		Material mat;
		GameObject gmePan;

		for (i = 0; i < labZhuixingPingP4.linkedTos.Count; i++) {
			if (labZhuixingPingP4.linkedTos[i].linkType == ("CH_大玻璃管")) {
				bUICan = true;
			}
		}

		// Holding the fire within 0.05 of a marker for 5 s turns it on, which at 60 fps is about
		// 300 frames. Because of the else-if, RedKou1 wins when both markers are in range.
		if (JiuJingDengFire.activeInHierarchy == true) {
			if (Vector3.Distance (daoGuanRedKou1.transform.position, JiuJingDengFire.transform.position) <= 0.05f) {
				wenDuChiXuTimeCount += Time.deltaTime;
				if (wenDuChiXuTimeCount >= 5f) {
					daoGuanRedKou1.SetActive (true);
					wenDuChiXuTimeCount = 0f;
				}
			} else if (Vector3.Distance (daoGuanRedKou2.transform.position, JiuJingDengFire.transform.position) <= 0.05f) {
				wenDuChiXuTimeCount += Time.deltaTime;
				if (wenDuChiXuTimeCount >= 5f) {
					daoGuanRedKou2.SetActive (true);
					wenDuChiXuTimeCount = 0f;
				}
			}
		}

		// A glowing marker that is more than 0.05 from the fire turns off after more than 10 s on
		// the shared timer.
		if (daoGuanRedKou1.activeInHierarchy == true) {
			if (Vector3.Distance (daoGuanRedKou1.transform.position, JiuJingDengFire.transform.position) > 0.05f) {
				wenDuChiXuTimeCount += Time.deltaTime;
				if (wenDuChiXuTimeCount > 10f) {
					daoGuanRedKou1.SetActive (false);
					wenDuChiXuTimeCount = 0f;
				}
			}
			// A glowing marker within 0.012 of the P4 flask sets its wendu to 300 once.
			if (Vector3.Distance (daoGuanRedKou1.transform.position, gmeZhuixingPingP4.transform.position) < 0.012f && isFirstFire == true) {
				labZhuixingPingP4.chemContainer.wendu = 300;
				isFirstFire = false;
			}
			// Once the flask has been fired, the marker is hidden when heating type 3 shows wendu
			// below 300.
			if (isFirstFire == false && labZhuixingPingP4.chemContainer.iHeatingType == 3 && labZhuixingPingP4.chemContainer.wendu < 300) {
				daoGuanRedKou1.SetActive (false);
			}
		} else if (daoGuanRedKou2.activeInHierarchy == true) {
			if (Vector3.Distance (daoGuanRedKou2.transform.position, JiuJingDengFire.transform.position) > 0.05f) {
				wenDuChiXuTimeCount += Time.deltaTime;
				if (wenDuChiXuTimeCount > 10f) {
					daoGuanRedKou2.SetActive (false);
					wenDuChiXuTimeCount = 0f;
				}
			}
			if (Vector3.Distance (daoGuanRedKou2.transform.position, gmeZhuixingPingP4.transform.position) < 0.012f && isFirstFire == true) {
				labZhuixingPingP4.chemContainer.wendu = 300;
				isFirstFire = false;
			}
			if (isFirstFire == false && labZhuixingPingP4.chemContainer.iHeatingType == 3 && labZhuixingPingP4.chemContainer.wendu < 300) {
				daoGuanRedKou2.SetActive (false);
			}
		}

		// More than one link is needed before the code looks for the balloon's "6mm" link.
		if (labQiQiu.linkedTos.Count > 1) {
			for (i = 0; i < labQiQiu.linkedTos.Count; i++) {
				if (labQiQiu.linkedTos[i].linkType == ("6mm")) {
					if (labZhuixingPingP4.chemContainer.GetYPIndex ("P4") != -1) {
						if (labZhuixingPingP4.chemContainer.iHeatingType == 3) {
							fP4ActTime += Time.deltaTime;

							// For example, at fP4ActTime = 10 the rotation is 30° about z, the
							// scale is (0.7, 1, 0.8) and the local x is 0.00055·30/52.85 ≈
							// 0.000312. Nothing here clamps fP4ActTime.
							gmeQiQiuBaoBody.transform.localEulerAngles = new Vector3 (0, 0, fP4ActTime * 3f);
							gmeQiQiuBaoBody.transform.localScale = new Vector3 (1f - 0.03f * fP4ActTime, 1f, 1f - 0.02f * fP4ActTime);
							gmeQiQiuBaoBody.transform.localPosition = new Vector3 (0.00055f * fP4ActTime * 3f / 52.85f, 
								gmeQiQiuBaoBody.transform.localPosition.y, gmeQiQiuBaoBody.transform.localPosition.z);
						} else if (labZhuixingPingP4.chemContainer.iHeatingType == 0) {
							// The balloon animation time goes back to zero when heating type 0 is
							// reported.
							fP4ActTime = 0f;
						}
					} else {
						gmeQiQiuBie.SetActive (false);
						gmeQiQiuBao.SetActive (true);
					}
				}
			}
		} else if (gmeQiQiu.layer == LayerMask.NameToLayer ("NGUI") && Lab3D.mouseState == 1) {
			gmeQiQiu.transform.eulerAngles = new Vector3 (-90f, 90f, -90f);
		}

		for (i = 0; i < labZhuixingPingCuSO4.linkedTos.Count; i++) {
			if (labZhuixingPingCuSO4.linkedTos[i].linkType == ("CH_大玻璃管")) {
				bUICan = true;
			}
		}

		// A 2-unit downward ray from the nail that hits miFeng2 of an unsealed flask makes both
		// seal colliders triggers, so they no longer block the nail.
		ray = new Ray (gmeTieDing.transform.position, Vector3.down);
		if (Physics.Raycast (ray, out hit, 2f) && hit.collider.gameObject.name == ("CH_MengFei/miFeng2") && labZhuixingPingCuSO4.chemContainer.isMiFeng == false) {
			Lab3D.GetChildGameObjectByName (gmeZhuixingPingCuSO4, "CH_MengFei/miFeng2").GetComponent<MeshCollider> ().isTrigger = true;
			Lab3D.GetChildGameObjectByName (gmeZhuixingPingCuSO4, "CH_MengFei/miFeng1").GetComponent<MeshCollider> ().isTrigger = true;
		}

		// The nail reacts only when it is inside the water of a CH_ShaoBei container and is linked
		// to "CH_大玻璃管".
		hitLab = LabRongQi.WorldPositionInWitchRongQiInWater (gmeTieDing.transform.position);
		if (hitLab != null && hitLab.name.StartsWith ("CH_ShaoBei") && labTieDing.linkedTos.Contains (Lab3D.FindLinkedToByType (labTieDing, "CH_大玻璃管"))) {
			hitgmeRigidbody = gmeTieDing.GetComponent<Rigidbody> ();
			if (hitgmeRigidbody != null) {
				// A kinematic body stops the nail from being moved by physics while it stays in
				// the liquid.
				hitgmeRigidbody.isKinematic = true;
			}
			if (hitLab.chemContainer.yp_mol [hitLab.chemContainer.GetYPIndex ("CuSO4.5H2O")] > 0) {
				sendVol = 0.0001f;
				// Each frame moves 0.0001 of Fe into labZhuixingPingCuSO4, not hitLab, while
				// hitLab has no Fe, and moves 0.0001 of Cu back to the nail while hitLab holds Cu.
				if (hitLab.chemContainer.GetYPIndex ("Fe") == -1 || hitLab.chemContainer.yp_mol [hitLab.chemContainer.GetYPIndex ("Fe")] == 0) {
					LabRongQi.SendYPBySymbol ("Fe", labTieDing.chemContainer, labZhuixingPingCuSO4.chemContainer, sendVol, true);
				}
				if (hitLab.chemContainer.GetYPIndex ("Cu") != -1 && hitLab.chemContainer.yp_mol [hitLab.chemContainer.GetYPIndex ("Cu")] > 0) {
					LabRongQi.SendYPBySymbol ("Cu", labZhuixingPingCuSO4.chemContainer, labTieDing.chemContainer, sendVol, true);
				}
			}
			if (labTieDing.chemContainer.GetYPIndex ("Cu") != -1) {
				psFe_Cu.Play ();
				psFe_Cu.playbackSpeed = 0.8f;
				vol = labTieDing.chemContainer.yp_mol [labTieDing.chemContainer.GetYPIndex ("Cu")];
				mat = gmeFe_Cu.GetComponent<MeshRenderer> ().material;
				// Tints Fe_Cu by the nail's Cu yp_mol. At 0 it is (128,128,128)/255; at 0.032 it
				// is (114.5,86.5,70.5)/255; at 0.064 it is (101,45,13)/255.
				mat.SetColor ("_Color", new Color ((128 - 27 * vol / 0.064f) / 255, (128 - 83 * vol / 0.064f) / 255, (128 - 115 * vol / 0.064f) / 255));
			}
		}

		gmePan = Lab3D.GetChildGameObjectByName (gmeTuoPanTianPing, "TianPing");
		if (gmePan != null) {
			if (Lab3D.FindLinkedToByType (labZhuixingPingP4, "CH_大玻璃管") != null) {
				// Readings are taken only while the TianPing local y lies in [0.1034, 0.10356).
				if (gmePan.transform.localPosition.y >= 0.1034f && gmePan.transform.localPosition.y < 0.10356f) {
					// A missing "P4" entry marks the reading as before the reaction and saves
					// fAllYPZL1. Once P4 exists, any mass drop is added back as CuSO4.5H2O while
					// Cu is absent or below 0.0001; for example, 50.0 before and 49.7 now adds 0.3
					// g.
					if (labZhuixingPingP4.chemContainer.GetYPIndex ("P4") != -1) {
						if (labZhuixingPingP4.chemContainer.GetYPIndex ("Cu") == -1 || labZhuixingPingP4.chemContainer.yp_mol [labZhuixingPingP4.chemContainer.GetYPIndex ("Cu")] < 0.0001) {
							fAllYPZL2 = labZhuixingPingP4.chemContainer.all_zhi_liang;
							if (fAllYPZL1 - fAllYPZL2 > 0) {
								labZhuixingPingP4.chemContainer.AddYP_By_g ("CuSO4.5H2O", fAllYPZL1 - fAllYPZL2);
							}
						}
						fanYingHou1 = gmeTuoPanTianPing.GetComponent<_TuoPanTianPing_S> ().massRight * 1000;
					} else {
						fanYingQian1 = gmeTuoPanTianPing.GetComponent<_TuoPanTianPing_S> ().massRight * 1000;
						fAllYPZL1 = labZhuixingPingP4.chemContainer.all_zhi_liang;
					}
				}
			} else if (Lab3D.FindLinkedToByType (labZhuixingPingCuSO4, "CH_大玻璃管") != null) {
				if (gmePan.transform.localPosition.y >= 0.1034f && gmePan.transform.localPosition.y < 0.10356f) {
					// The nail's own "CH_大玻璃管" link decides whether the reading counts as after or
					// before the reaction.
					if (Lab3D.FindLinkedToByType (labTieDing, "CH_大玻璃管") != null) {
						fanYingHou2 = gmeTuoPanTianPing.GetComponent<_TuoPanTianPing_S> ().massRight * 1000;
					} else {
						fanYingQian2 = gmeTuoPanTianPing.GetComponent<_TuoPanTianPing_S> ().massRight * 1000;
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears Lab3D state and every link before reloading this scene, so Start runs again on fresh
	/// objects.
	/// </summary>
	public void CSXY() {
		Lab3D.Init1 ();
		Lab3D.RemoveAllLinkeds (); 
		SceneManager.LoadScene ("CH_Middle_030_HGFYYGY_S");
	}
}
