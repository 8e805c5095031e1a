/*
 * Runs a single chemistry lab scene. Start sets up the camera, finds each lab object in
 * Lab3D.labObjs by its GameObject, fills its container with reagents, reaction entries and menu
 * limits, and adds a link rule to the tube. Each frame, Update cools the tube, checks the glass
 * tube's gas mix for a blast and plays the blast, converts or removes reagents in the three gas
 * bottles, and clears reagents from the glass tube and flask for the first 3 seconds. LateUpdate
 * runs at most every 0.02 s; it shows a heating hint and puts a particle effect on a connector
 * when the tube is sealed, pressurised and connected. The blast ends the scene's reagent logic by
 * clearing isCheckBoom, and CXSY reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_087_S : MonoBehaviour {

	public GameObject gmeShiGuan;
	public GameObject gmeBoLiGuan ;
	public GameObject gmeJiuJingDeng; 

	public GameObject gmeLouDou ;
	public GameObject gmeShaoPing ;

	public GameObject gmeJiQiPing1 ;
	public GameObject gmeJiQiPing2 ;
	public GameObject gmeJiQiPing3 ;

	public GameObject gmeTieJiaTai2 ;

	/// <summary>
	/// Set in Start from the matching Lab3D.labObjs entry. Update and LateUpdate use these without
	/// null checks, so each assigned GameObject must match an entry.
	/// </summary>
	private LabObjectChem labShiGuan;
	private LabObjectChem labBoLiGuan;
	private LabObjectChem labLouDou;
	private LabObjectChem labShaoPing;
	private LabObjectChem labJiQiPing1;
	private LabObjectChem labJiQiPing2;
	private LabObjectChem labJiQiPing3;
	private LabObject labTieJiaTai2;

	private _JiuJingDeng_S JiuJingDeng;

	public GameObject gmeSaiZi;

	public GameObject gmeDaoGuan1,gmeDaoGuan2,gmeDaoGuan3,gmeDaoGuan4,gmeDaoGuan5;

	/// <summary>
	/// Looked up by name in Start. Whenever the effect should not show, it is moved to (1,1,1) and
	/// its particle system is stopped.
	/// </summary>
	private GameObject psRS ;
	private ParticleSystem rs_QT; 

	public GameObject gmeBoLiGuanBoom;
	public GameObject gmeCiTie;

	public GameObject blackBoard;

	private GameObject gmeFCS;

	/// <summary>
	/// Used directly as an index into the glass tube's yp_mol in the blast test.
	/// </summary>
	private int index_O2;
	private int index_Fe2O3;

	/// <summary>
	/// When this equals 1 and timer is past 0.2 s, Update moves the stopper and connectors once,
	/// then sets it back to 0.
	/// </summary>
	private int One = 0;

	/// <summary>
	/// Percent of the glass tube's gas volume held by the reagent at indexCO. For example, 3 of 12
	/// volume units gives 25. It keeps its last value while that reagent is missing.
	/// </summary>
	private float LCO = 0f;

	private bool isLinkedToShiGuan = false;

	/// <summary>
	/// Stays true until the blast animation has played through; after that, Update only clears the
	/// player lists.
	/// </summary>
	private bool isCheckBoom = true;
	/// <summary>
	/// Makes the first placement of the effect wait until the glass tube holds more than 0.002 mol
	/// of the checked reagent.
	/// </summary>
	private bool isFirstDianRan = true;

	public GameObject gmeTieJiaTai;
	private float timer = 0f;

	private int indexCO ;

	/// <summary>
	/// Throttle state for LateUpdate: the time of its last full run and the time between runs.
	/// </summary>
	private float fLastTime=0f;
	private float fStepTime=0f;

	/// <summary>
	/// The glass tube temperature at the last run, so the heating hint shows only while the
	/// temperature is not falling.
	/// </summary>
	private float FLastWenDu=0f;

	/// <summary>
	/// The connector the effect is currently attached to. A change stops and clears the particle
	/// system before it moves.
	/// </summary>
	private GameObject rsPs_Pos ;


	void Start () {
		Lab3D.LinkByProperty linkByProperty;
		int i;

		Lab3D.mouseState = 0;

		Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96906);
		Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96932);
		Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96952);

		Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97038);


		Lab3D.labScene.initCameraPosition1 = new Vector3 (0, 0.13f , -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3 (0,0.1f , 0);

		Lab3D.labScene.initfieldOfView1 = 60;

		// 80/255 is about 0.31 on each channel, giving a mid grey.
		Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255, 80.0f / 255, 80.0f / 255, 1.0f);

		Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), CameraType.ChangPin);

		// Matches are by reference and the branches are tried in order. So an object whose name
		// has the prefix tested below never reaches the branches after it.
		foreach (var obj in Lab3D.labObjs) {
			if (obj.gmeObj == gmeShiGuan) {
				labShiGuan = obj as LabObjectChem;
				labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82396), 0.05f);
				labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 1.5f);
				// Automatic reactions are turned off, so only the reaction entries added next
				// apply to this container.
				labShiGuan.chemContainer.isAutoFanYing = false;
				labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97058))]);
				labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97086))]);
				// Sets every menu entry except index 10 to -1.
				for (i = 0; i < labShiGuan.labMenu.iCount; i++) {
					if (i != 10) {
						labShiGuan.labMenu.iMenuState [i] = -1;
					}
				}
			} else if (obj.gmeObj == gmeBoLiGuan) {
				labBoLiGuan = obj as LabObjectChem;
				labBoLiGuan.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96208), 15f);
				labBoLiGuan.chemContainer.isAutoFanYing = false;
				labBoLiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97114))]);
				// This container's reactions run ten times faster, and the child component's
				// HeartSpeed is set to 3.
				labBoLiGuan.chemContainer.fanYingSpeed *= 10;
				gmeBoLiGuan.transform.Find (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(810)).GetComponent<CanBeFired_S>().HeartSpeed=3f;
			} else if (obj.gmeObj == gmeTieJiaTai) {
				obj.intDates [2] = 0;
				obj.isMenuEnable = false;
			} else if (obj.gmeObj.name.StartsWith (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17922))) {
				obj.gmeObj.transform.position = new Vector3 (-0.00478f, 0f, 0f);
			} else if (obj.gmeObj == gmeLouDou) {
				labLouDou = obj as LabObjectChem;
				labLouDou.isMenuEnable = false;
				labLouDou.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97142), 20f);
				// Called after the reagents are added, so the conversion covers what was just put
				// in.
				LabRongQi.ToStandardAPGasDX (labLouDou.chemContainer);
			} else if (obj.gmeObj == gmeShaoPing) {
				// Only menu entries 3 and 4 stay unchanged for the flask.
				for (i = 0; i < obj.labMenu.iCount; i++) {
					if (i != 3 && i != 4) {
						obj.labMenu.iMenuState [i] = -1;
					}
				}
				labShaoPing = obj as LabObjectChem;
				labShaoPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97164), 50f);
				LabRongQi.ToStandardAPGasDX (labShaoPing.chemContainer);
				labShaoPing.chemContainer.isAutoFanYing = false;
				labShaoPing.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97188))]);
				gmeShaoPing.transform.Find (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(810)).GetComponent<CanBeFired_S>().HeartSpeed=3f;
			} else if (obj.gmeObj == gmeJiQiPing3) {
				labJiQiPing3 = obj as LabObjectChem;
				labJiQiPing3.isMenuEnable = false;
				labJiQiPing3.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92630), 1f);
				labJiQiPing3.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 160f);
				LabRongQi.ToStandardAPGasDX (labJiQiPing3.chemContainer);
				labJiQiPing3.chemContainer.fanYingSpeed *= 10;
				labJiQiPing3.chemContainer.isDissolving = false;
			} else if (obj.gmeObj == gmeJiQiPing2) {
				labJiQiPing2 = obj as LabObjectChem;
				labJiQiPing2.isMenuEnable = false;
				labJiQiPing2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 160f);
				labJiQiPing2.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82396), 0.4f);
				LabRongQi.ToStandardAPGasDX (labJiQiPing2.chemContainer);
				labJiQiPing2.chemContainer.fanYingSpeed *= 10;
				labJiQiPing2.chemContainer.isDissolving = false;
			} else if (obj.gmeObj == gmeJiQiPing1) {
				labJiQiPing1 = obj as LabObjectChem;
				labJiQiPing1.isMenuEnable = false;
				labJiQiPing1.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 160f);
				labJiQiPing1.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 1f);
				LabRongQi.ToStandardAPGasDX (labJiQiPing1.chemContainer);
				labJiQiPing1.chemContainer.isAutoFanYing = false;
				labJiQiPing1.chemContainer.isDissolving = false;
				labJiQiPing1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97216))]);
			} else if (obj.gmeObj == gmeTieJiaTai2) {
				labTieJiaTai2 = obj ;
				// Set to 1 here, while the other stand set it to 0 above.
				labTieJiaTai2.intDates [2] = 1;
				labTieJiaTai2.isMenuEnable = false;
			}
		}

		psRS = GameObject.Find (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97242));
		rs_QT=psRS .GetComponentInChildren<ParticleSystem> ();

		// Found once here. LateUpdate indexes yp_zhiliang with it unchecked, so it relies on the
		// reagent added to the glass tube above.
		index_Fe2O3 = labBoLiGuan.chemContainer.GetYPIndex (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96208));

		JiuJingDeng = gmeJiuJingDeng.GetComponent<_JiuJingDeng_S> ();

		gmeFCS = Lab3D.GetChildGameObjectByName (blackBoard, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97256));
		// Hidden at start. Update shows it only while the blackboard shows one string.
		gmeFCS.SetActive(false);

		// 连接
		linkByProperty = new Lab3D.LinkByProperty ();
		linkByProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182);
		// The tube accepts one link, within -0.02..0.02 on x, -0.05..0.03 on y and -0.02..0.02 on
		// z.
		linkByProperty.maxLinkCount = 1;
		linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(21660) ;
		linkByProperty.rangeMin.x = -0.02f;
		linkByProperty.rangeMin.y = -0.05f;
		linkByProperty.rangeMin.z = -0.02f;

		linkByProperty.rangeMax.x = 0.02f;
		linkByProperty.rangeMax.y = 0.03f;
		linkByProperty.rangeMax.z = 0.02f;

		labShiGuan.linkByPropertys.Add (linkByProperty);

		_MessageTiShi_S._instance.ShowMessage (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97266), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97278));
	}

	void Update () {
		int i;
		int m, n, o, p, r, s, t;

		if (blackBoard.GetComponent<_PlaneBlackboard_S> ().strCurrent == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6984)) {
			gmeFCS.SetActive (true);
		} else {
			gmeFCS.SetActive (false);
		}
		// Seconds since the scene started. It gates the one-time placement and the first 3 seconds
		// of reagent removal.
		timer += Time.deltaTime;

		// The reagent logic below runs until the blast has finished; once isCheckBoom flips to
		// false at its end, the player lists are emptied each frame and the rest of Update is
		// skipped.
		if (!isCheckBoom) {
			Lab3D.Players.Clear ();
			Lab3D.PlayerControllers.Clear ();
			Lab3D.iPlayStation = 0;
			return;
		}

		// Cools the tube by 5 degrees per second while it is above 20. For example, 30 degrees
		// reaches 20 in about 2 s and may dip slightly below in the last frame.
		if (labShiGuan.chemContainer.wendu > 20f) {
			labShiGuan.chemContainer.wendu -= Time.deltaTime*5;
		}

		if (One == 1 && timer > 0.2f) {
			gmeSaiZi.transform.position =  new Vector3 (-0.1658f, 0.2427f, 0f);
			gmeDaoGuan1.transform.position =  new Vector3 (-0.665f, 0.443f, 0f);
			gmeDaoGuan2.transform.position =  new Vector3 (-0.5313f, 0.2545f, 0f);
			gmeDaoGuan3.transform.position =  new Vector3 (-0.4121f, 0.2545f, 0f);
			gmeDaoGuan4.transform.position =  new Vector3 (-0.295f, 0.2545f, 0f);
			gmeDaoGuan5.transform.position =  new Vector3 (0.38135f, 0.2545f, 0f);
			One = 0;
		}

		if (index_O2 == -1) {
			index_O2 = labBoLiGuan.chemContainer.GetYPIndex (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002));
		}
		// Looked up every frame, because the reagent may only appear in the glass tube after a
		// reaction.
		indexCO = labBoLiGuan.chemContainer.GetYPIndex (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97434));
		if (indexCO != -1) {
			LCO=labBoLiGuan.chemContainer.yp_tiji [indexCO] / labBoLiGuan.chemContainer.all_qiti_tiji  * 100;
		}

		// A blast needs all four conditions: LCO strictly between 12.5 and 74, glass tube
		// temperature above 150, and more than 1e-05 mol at index_O2.
		if (LCO > 12.5f && LCO < 74f && labBoLiGuan.chemContainer.wendu > 150f && labBoLiGuan.chemContainer.yp_mol [index_O2] > 1e-05f) {
			gmeBoLiGuanBoom.SetActive (true);
		}

		if (gmeBoLiGuanBoom.activeSelf && isCheckBoom) {
			// Unlinks and deletes the glass tube only once. Nulling the field skips this block on
			// later frames.
			if (gmeBoLiGuan != null) {
				Lab3D.RemoveAllLinkeds ();
				Lab3D.DeleteLabObject (gmeBoLiGuan.name);
				gmeBoLiGuan = null;
				Lab3D.mouseState = 0;
			}

			Vector3 pos = gmeBoLiGuanBoom.transform.position;
			// The blast object falls at 2 units per second, about 0.033 per frame at 60 fps, until
			// it reaches y 0.1048. There it is clamped and the animation is checked.
			if (pos.y <= 0.1048f) {
				gmeBoLiGuanBoom.transform.position = new Vector3 (pos.x, 0.1048f, 0f);

				if (isCheckBoom) {
					Animator anim = gmeBoLiGuanBoom.GetComponent<Animator>();
					AnimatorStateInfo animInfor = anim.GetCurrentAnimatorStateInfo(0); // 0表示第0层动画
					// A normalizedTime of 1 or more means the current layer-0 state has played
					// through at least once.
					if(animInfor.normalizedTime>=1)
					{
						for (i = 0; i < gmeBoLiGuanBoom.transform.childCount; i++) {
							// Children more than 1 unit from the origin on local z are hidden.
							if (Mathf.Abs (gmeBoLiGuanBoom.transform.GetChild (i).localPosition.z) > 1f) {
								gmeBoLiGuanBoom.transform.GetChild (i).gameObject.SetActive (false);
							}
						}

						foreach (var player in Lab3D.Players) {
							player.layer = LayerMask.NameToLayer (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
						}

						foreach (var playerController in Lab3D.PlayerControllers) {
							playerController.layer = LayerMask.NameToLayer (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(558));
						}

						// From the next frame on, Update stops at the early return above; this
						// return skips the bottle logic this frame.
						isCheckBoom = false;
						WaringMessage._instance.ShowWarningMesssage (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97450), 1, 100.0f);
						return;
					}
				}
			} else {
				gmeBoLiGuanBoom.transform.position += new Vector3 (0, -2, 0) * Time.deltaTime;
			}
		}

		m = labJiQiPing3.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26430));
		if (m != -1 && labJiQiPing3.chemContainer.yp_mol [m] > 0f) {
			// Replaces every mole of one reagent with the same moles of another. For 0.2 mol, 0.2
			// is added as the second reagent, then 0.2 is removed from the first. The order of the
			// two calls matters.
			labJiQiPing3.chemContainer.AddYP (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97434), labJiQiPing3.chemContainer.yp_mol [m]);
			labJiQiPing3.chemContainer.AddYP (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26430), -labJiQiPing3.chemContainer.yp_mol [m]);
		}

		n = labJiQiPing1.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504));
		// The inner lookup is used directly as an index, so it needs the reagent seeded into this
		// bottle in Start to still have an index.
		if (n != -1 && labJiQiPing1.chemContainer.yp_mol [n] > 0f
			&& labJiQiPing1.chemContainer.yp_mol [labJiQiPing1.chemContainer.GetYPIndex (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728))] > 0f) {
			labJiQiPing1.chemContainer.AddYP (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97528), labJiQiPing1.chemContainer.yp_mol [n]);
			labJiQiPing1.chemContainer.AddYP (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504), -labJiQiPing1.chemContainer.yp_mol [n]);
		}

		o = labJiQiPing2.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504));
		if (o != -1 && labJiQiPing2.chemContainer.yp_mol [o] > 0f
			&& labJiQiPing2.chemContainer.yp_mol [labJiQiPing2.chemContainer.GetYPIndex (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82396))] > 0f) {
			// In this bottle the reagent is only removed, with no product added.
			labJiQiPing2.chemContainer.AddYP (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504), -labJiQiPing2.chemContainer.yp_mol [o]);
		}

		// For the first 3 seconds only, these reagents are emptied out of the glass tube and the
		// flask.
		if (timer < 3f) {
			p = labBoLiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26430));
			if (p != -1 && labBoLiGuan.chemContainer.yp_mol [p] > 0f) {
				labBoLiGuan.chemContainer.AddYP (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97434), labBoLiGuan.chemContainer.yp_mol [p]);
				labBoLiGuan.chemContainer.AddYP (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26430), -labBoLiGuan.chemContainer.yp_mol [p]);
			}

			r = labBoLiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556));
			if (r != -1 && labBoLiGuan.chemContainer.yp_mol [r] > 0f) {
				// The amount passed here is the reagent's yp_tiji value, not its moles.
				labBoLiGuan.chemContainer.AddYP (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), -labBoLiGuan.chemContainer.yp_tiji [r]);
			}

			s = labBoLiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82396));
			if (s != -1 && labBoLiGuan.chemContainer.yp_mol [s] > 0f) {
				labBoLiGuan.chemContainer.AddYP (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82396), -labBoLiGuan.chemContainer.yp_mol [s]);
			}

			// Removes each flask reagent whose wutai equals the given string.
			for (t = 0; t < labShaoPing.chemContainer.yp.Count; t++) {
				if (labShaoPing.chemContainer.yp [t].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23890)) {
					labShaoPing.chemContainer.AddYP (labShaoPing.chemContainer.yp [t].symbol, -labShaoPing.chemContainer.yp_mol [t]);
				}
			}
		}
	}

	/// <summary>
	/// Returns the angle from 0 to 360, using the sign of the cross product's z. From (1,0,0) to
	/// (0,1,0), z is 1, giving 90. The reverse direction gives 270. Parallel vectors give z 0, so
	/// the result is 360 minus the angle.
	/// </summary>
	float getAngle(Vector3 _from, Vector3 _to) {
		Vector3 v3 = Vector3.Cross(_from, _to);
		float angle = Vector3.Angle(_from, _to);
		if (v3.z > 0) {   
			return angle;   
		}   
		else {   
			return 360 - angle;   
		}   

	}

	void LateUpdate () {
		int i, iFe2O3, logicindex;

		// Runs the rest at most once per 0.02 s of game time. fStepTime records the actual gap.
		if (Time.time - fLastTime < 0.02f) {
			return;
		}
		fStepTime = Time.time - fLastTime;
		fLastTime = Time.time;

		// Shows the hint while the glass tube holds under 1 of that reagent, is above 100 degrees,
		// and is not cooling.
		if (labBoLiGuan.chemContainer.yp_zhiliang [index_Fe2O3] < 1f && labBoLiGuan.chemContainer.wendu > 100f) {
			if (labBoLiGuan.chemContainer.wendu >= FLastWenDu) {
				_MessageTiShi_S._instance.ShowMessage (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97552), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97564));
			}
			FLastWenDu=labBoLiGuan.chemContainer.wendu ;
		}

		// Looked up with the same string as indexCO, but in the tube's container.
		iFe2O3 = labShiGuan.chemContainer.GetYPIndex (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97434));
		// The effect needs that reagent in the tube and a pressure above 101400. Otherwise the
		// effect is moved away, stopped and cleared.
		if (iFe2O3 == -1 || !(labShiGuan.chemContainer.fPa > 101400f)) {
			psRS.transform.position = new Vector3 (1f, 1f, 1f);
			if (rs_QT.isPlaying) {
				rs_QT.Stop ();
				rs_QT.Clear ();
			}
			return;
		}

		logicindex = -1;
		// Runs only while the lamp's iDianRanState is 2. A link with both ends set, each end the
		// tube or a name with the given prefix, sets isLinkedToShiGuan. That flag is only ever set
		// true here. A link with a missing end that touches the tube sets logicindex; the last
		// such link wins.
		if (JiuJingDeng.iDianRanState == 2) {
			for (i = 0; i < ChemCommon.logicDaoGuans.Count; i++) {
				if (ChemCommon.logicDaoGuans [i].labObj1 != null && ChemCommon.logicDaoGuans [i].labObj2 != null) {
					if ((ChemCommon.logicDaoGuans [i].labObj1 == labShiGuan || ChemCommon.logicDaoGuans [i].labObj1.name.StartsWith (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85688)))
						&& (ChemCommon.logicDaoGuans [i].labObj2 == labShiGuan || ChemCommon.logicDaoGuans [i].labObj2.name.StartsWith (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85688)))) {
						isLinkedToShiGuan = true;
					}
				} else if (ChemCommon.logicDaoGuans [i].labObj1 == labShiGuan || ChemCommon.logicDaoGuans [i].labObj2 == labShiGuan) {
					logicindex = i;
				}
			}
		}

		if (labShiGuan.linkedBys.Count > 0 && isLinkedToShiGuan) {
			if (labShiGuan.chemContainer.isMiFeng) {
				if (logicindex != -1) {
					GameObject daoGuan = ChemCommon.logicDaoGuans [logicindex].daoGuan1.gmeObj;
					if (rsPs_Pos != daoGuan) {
						psRS.transform.position = new Vector3 (1f, 1f, 1f);
						rs_QT.Stop ();
						rs_QT.Clear ();
						rsPs_Pos = daoGuan;
					}
					// Before the first placement, this checks the glass tube's container, not the
					// tube's, for more than 0.002 mol.
					if (isFirstDianRan) {
						if (labBoLiGuan.chemContainer.yp_mol [labBoLiGuan.chemContainer.GetYPIndex (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97434))] <= 0.002f) {
							return;
						}
						isFirstDianRan = false;
					}
					// The effect is placed on a named child of the link's first connector.
					psRS.transform.position = daoGuan.transform.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602)).position;
				}
			} else {
				// When the tube is not sealed, the effect stops and the connector is forgotten, so
				// the next sealed placement resets it again.
				rs_QT.Stop ();
				rs_QT.Clear ();
				rsPs_Pos=null ;
			}
		}
	}


	// 场景切换
	public void CXSY(){
		// Clears links and resets Lab3D state before loading the scene named by the same string
		// Start gives currentSceneName.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96906));
	}
}
