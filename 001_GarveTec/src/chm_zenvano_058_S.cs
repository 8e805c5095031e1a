/*
 * Drives one lab scene. Start sets up the camera and scene names, then walks Lab3D.labObjs to bind
 * lab objects to fields, fill containers with starting reagents and change menu states. Each
 * frame, Update derives stepNum from link counts, child activity and reagent masses, shows the
 * matching text in messageBox, toggles the beaker's gravity and schedules removal of spent
 * lvzhiPian pieces; LateUpdate then colours the beaker liquid. Step_2 and Step_3 are public entry
 * points that keep one of lvzhi_1 and lvzhi_2, reset it beside smallQuan and set stepNum to 1 or
 * 3. CSXY reloads the scene; the per-frame methods rely on every field Start matches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_058_S : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so with several instances the last one to wake is the one stored.
	/// </summary>
	public static chm_zenvano_058_S _instance;
	public GameObject gmeGuangKouPing_1;//广口瓶
	public GameObject gmeGuangKouPing_2;
	public GameObject gmeGuangKouPing_3;
	public GameObject gmeShoaBei;//烧杯
	public GameObject gmeShiJiPing;
	public GameObject gmeYanBo;//烟波
	public GameObject tiejiaTai;//铁架台
    /// <summary>
    /// These LabObjectChem fields are not set in the Inspector; Start fills them by comparing each
    /// Lab3D.labObjs entry's gmeObj with the GameObject fields.
    /// </summary>
    LabObjectChem labGuangKouPing_1;
    LabObjectChem labGuangKouPing_2 = null;
    LabObjectChem labGuangKouPing_3;
    LabObjectChem labShiJiPing;
	LabObjectChem  labYanBo;
	LabObjectChem  labShaoBei;
	public GameObject lvzhi_1;
	public GameObject lvzhi_2;
	public GameObject smallQuan;
	public GameObject meiTiao;
	public GameObject gmeJianDao;
	public GameObject gmeMuTiao;
	LabObject labMuTiao;
	LabObjectChem  lablvzhi_1;
	LabObjectChem  lablvzhi_2;
	/// <summary>
	/// Update moves this from 0 to 1 to 2, Step_2 sets 1 and Step_3 sets 3; any value outside 0..3
	/// hides messageBox.
	/// </summary>
	public int stepNum = 0;
	public GameObject messageBox;
	Text TextMessage;
	Text TextNum;
	public GameObject lvzhiPian_1;
	public GameObject lvzhiPian_2;
	public GameObject lvzhiPian_3;
	/// <summary>
	/// Entry n belongs to lvzhiPian_(n+1); isQinDao[n] turns true once that piece's container holds
	/// solid volume and false again when its deletion is scheduled.
	/// </summary>
	LabObjectChem[] lablvzhiPian = new LabObjectChem[3];
	bool[] isQinDao = new bool[3];
	public GameObject gmeYouMa;
	public Text ceshi;
	Material materialShaoBei;
	float lastV_ShaoBei = 0;
	/// <summary>
	/// Step_2 and Step_3 return early while the flare of the piece they would keep is playing.
	/// </summary>
	ParticleSystem psFlare_LvZhi1;
	ParticleSystem psFlare_LvZhi2;
	public GameObject buttonCXSY;

	void Awake(){
		_instance = this;
	}

	void Start () {
		// Camera slot 1 is filled in before initCamrea is called with index 1.
		Lab3D.labScene.initCameraPosition1 = new Vector3 (-0.07f, 0.38f, -0.78f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3 (-0.07f, 0.28f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color (80f / 255, 80f / 255, 80f / 255, 1);
		Lab3D.labScene.initCamrea (GameObject.Find ("Camera").GetComponent<Camera> (), 1);

		Lab3D.mouseState = 0;
		TextMessage = Lab3D.GetChildGameObjectByName (messageBox, "Text_TS").GetComponent<Text> ();
		TextNum = Lab3D.GetChildGameObjectByName (messageBox, "Text_Num").GetComponent<Text> ();
		buttonCXSY.GetComponent<RectTransform>().anchoredPosition=new Vector2(-46.6f,0);

		Lab3D.titleNamePY = "S";
		Lab3D.currentSceneNotesName = "chm_nbk_8_1";
		Lab3D.currentSceneName = "chm_nbk_8_1";
		Lab3D.currentSceneTitleName = "chm_nbk_8_1";

		// The first matching branch wins, so the lvzhiJianPian name prefix is tested after the
		// three GuangKouPing comparisons; entries matching nothing are left untouched.
		List<LabObject>.Enumerator e = Lab3D.labObjs.GetEnumerator ();
		int i = 0, j = 0;

		while (e.MoveNext ()) {
			LabObject element = e.Current;
			if (element.gmeObj == gmeGuangKouPing_1) {
				labGuangKouPing_1 = element as LabObjectChem;
				labGuangKouPing_1.chemContainer.AddYP ("reagent_1", 1.5f);
				labGuangKouPing_1.isMenuEnable = false;
			} else if (element.gmeObj == gmeGuangKouPing_2) {
				labGuangKouPing_2 = element as LabObjectChem;
				labGuangKouPing_2.chemContainer.AddYP ("reagent_2", 5f);
				labGuangKouPing_2.isMenuEnable = false;
			} else if (element.gmeObj == gmeGuangKouPing_3) {
				labGuangKouPing_3 = element as LabObjectChem;
				labGuangKouPing_3.chemContainer.AddYP ("reagent_3", 1f);
				labGuangKouPing_3.isMenuEnable = false;
			} else if (element.gmeObj.name.StartsWith ("lvzhiJianPian")) {
				element.isMenuEnable = false;
			} else if (element.gmeObj == gmeShiJiPing) {
				labShiJiPing = element as LabObjectChem;
				labShiJiPing.chemContainer.AddYP ("reagent_4", 2.5f);
			} else if (element.gmeObj == gmeYanBo) {
				labYanBo = element as LabObjectChem;
                labYanBo.isMenuEnable = false;
			} else if (element.gmeObj == gmeShoaBei) {
				labShaoBei = element as LabObjectChem;
				// Menu states from index 2 upward are set to 0, leaving entries 0 and 1 as they
				// were; the three lvzhiPian pieces get the same treatment below.
				for (j = 2; j < labShaoBei.labMenu.iCount; j++) {
					labShaoBei.labMenu.iMenuState [j] = 0;
				}
				labShaoBei.labRongQi.speedXiShuQD = 50f;
			} else if (element.gmeObj == tiejiaTai) {
				element.intDates [0] = 0;
				element.intDates [1] = 1;
				element.intDates [2] = 0;
				element.isMenuEnable = false;
			} else if (element.gmeObj == lvzhi_1) {
                lablvzhi_1 = element as LabObjectChem;
				psFlare_LvZhi1 = lvzhi_1.GetComponent<chm_zenvano_058_LvZhi> ().gmeFlare.GetComponent<ParticleSystem> ();
			} else if (element.gmeObj == lvzhi_2) {
				lablvzhi_2 = element as LabObjectChem;
				psFlare_LvZhi2 = lvzhi_2.GetComponent<chm_zenvano_058_LvZhi_2> ().gmeFlare.GetComponent<ParticleSystem> ();
			} else if (element.gmeObj == lvzhiPian_1) {
				lablvzhiPian [0] = element as LabObjectChem;
				for (j = 2; j < lablvzhiPian [0].labMenu.iCount; j++) {
					lablvzhiPian [0].labMenu.iMenuState [j] = 0;
				}
			} else if (element.gmeObj == lvzhiPian_2) {
				lablvzhiPian [1] = element as LabObjectChem;
				for (j = 2; j < lablvzhiPian [1].labMenu.iCount; j++) {
					lablvzhiPian [1].labMenu.iMenuState [j] = 0;
				}
            } else if (element.gmeObj == lvzhiPian_3) {
				lablvzhiPian [2] = element as LabObjectChem;
				for (j = 2; j < lablvzhiPian [2].labMenu.iCount; j++) {
					lablvzhiPian [2].labMenu.iMenuState [j] = 0;
				}
			} else if (element.gmeObj == gmeMuTiao) {
				labMuTiao = element;
				labMuTiao.labMenu.iMenuState [0] = -1;
			}
		}
		// Reading .material gives this renderer its own material instance, so LateUpdate's colour
		// changes affect only this beaker's liquid.
		materialShaoBei = Lab3D.GetChildGameObjectByName(labShaoBei.gmeObj,"Liquid001").GetComponent<MeshRenderer>().material;
		for (i = 0; i < isQinDao.Length; i++) {
			isQinDao [i] = false;
		}
	}
	/// <summary>
	/// Scans the beaker's reagents from the end for the last one whose wutai is "state_1". An entry
	/// with yp_mol of 0 or less is removed and the scan continues; otherwise its RGBA colour is
	/// applied and the scan stops. If no such entry exists, the colour is left as it was. For
	/// example, with [A state_1 0.2 mol, B other, C state_1 0 mol], C is removed, B is skipped and
	/// the liquid takes A's colour.
	/// </summary>
	void LateUpdate(){
		if (labShaoBei.labRongQi.isJiaoBan) {
			return;
		}
		for (int i = labShaoBei.chemContainer.yp.Count - 1; i >= 0; i--) {
			if (labShaoBei.chemContainer.yp [i].wutai != "state_1") {
				continue;
			}
			// Removing at i while walking backwards leaves the entries still to be scanned at
			// their indices.
			if (labShaoBei.chemContainer.yp_mol[i] <= 0) {
				labShaoBei.chemContainer.yp.RemoveAt (i);
				// The amounts of the later entries move down with them, so each stays with its reagent.
				ChemContainer c = labShaoBei.chemContainer;
				foreach (System.Array a in new System.Array[] { c.yp_zhiliang, c.yp_tiji, c.yp_mol, c.yp_zhiliang_bl, c.yp_mol_bl, c.iType, c.bUpdated, c.chendian_mol, c.chendian_mol_add, c.chendian_mol_reduce, c.smoke_mol, c.smoke_mol_add, c.smoke_mol_reduce, c.strBL })
					System.Array.Copy (a, i + 1, a, i, a.Length - i - 1);
				continue;
            }
			materialShaoBei.color = new Color (labShaoBei.chemContainer.yp [i].color_R, labShaoBei.chemContainer.yp [i].color_G, labShaoBei.chemContainer.yp [i].color_B, labShaoBei.chemContainer.yp [i].color_A);
			return;
		}
	}
	void Update () {
		// Hiding applies only when a container lists more than one formula; then every formula
		// except "HCl" gets canBeShow false, while a lone formula stays visible whatever its name.
		if (lablvzhi_1.chemContainer.fcs.Count > 1) {
			for (int i = 0; i < lablvzhi_1.chemContainer.fcs.Count; i++) {
				if (lablvzhi_1.chemContainer.fcs [i].name != "HCl") {
					lablvzhi_1.chemContainer.fcs [i].canBeShow = false;
				}
			}
		}
		if (lablvzhi_2.chemContainer.fcs.Count > 1) {
			for (int j = 0; j < lablvzhi_2.chemContainer.fcs.Count; j++) {
				if (lablvzhi_2.chemContainer.fcs [j].name != "HCl") {
					lablvzhi_2.chemContainer.fcs [j].canBeShow = false;
				}
			}
		}

		Vector3 pos;
		// Gravity is switched off only when lablvzhi_2 is linked by something or a step has begun,
		// and the beaker sits 0 to 0.15 to the right of lablvzhi_1 and between 0.04 below and 0.2
		// above it. For example, a beaker offset (0.10, 0.05) stays put, while an offset (0.20,
		// 0.05) falls.
		if (((lvzhi_2 != null && lablvzhi_2.linkedBys.Count > 0) || stepNum > 0) && lablvzhi_1.gmeObj != null) {
			pos = gmeShoaBei.transform.position;
			Vector3 posLvZhi = lablvzhi_1.gmeObj.transform.position;
			if (pos.x - posLvZhi.x > 0 && pos.x - posLvZhi.x < 0.15 && pos.y - posLvZhi.y > -0.04 && pos.y - posLvZhi.y < 0.2) {
				labShaoBei.isUseGravity = false;
			} else {
				labShaoBei.isUseGravity = true;
			}
		} else {
			labShaoBei.isUseGravity = true;
		}

		// Clearing the flag right after StartCoroutine ensures the one-second deletion is started
		// only once per soaking.
		for (int n = 0; n < lablvzhiPian.Length; n++) {
			if (lablvzhiPian [n].chemContainer.all_guti_tiji > 0) {
				isQinDao [n] = true;
			} else if (isQinDao [n] && lablvzhiPian [n].gmeObj.layer == LayerMask.NameToLayer ("layer_1")) {
				StartCoroutine (deleteObj (lablvzhiPian [n].gmeObj));
				isQinDao [n] = false;
			}
		}

		// Step 1 needs both pieces present with their first child active, and lablvzhi_2 linked by
		// at least one object and linked to at least two.
		if (stepNum == 0 && lvzhi_1 != null && lvzhi_2 != null
			&& lvzhi_1.transform.GetChild (0).gameObject.activeSelf
			&& lvzhi_2.transform.GetChild (0).gameObject.activeSelf
			&& lablvzhi_2.linkedBys.Count > 0 && lablvzhi_2.linkedTos.Count > 1) {
			stepNum = 1;
		}
		if (stepNum == 1 && lablvzhi_2.linkedBys.Count > 0 && lvzhi_1 != null) {
			// When isCaiJian is set on lvzhi_1, the masses of lablvzhi_2 are checked instead. An
			// index of -1 means the reagent is absent, so stepNum stays at 1 until both reagents
			// have positive mass.
			LabObjectChem labMo = lvzhi_1.GetComponent<chm_zenvano_058_isCJ> ().isCaiJian ? lablvzhi_2 : lablvzhi_1;
			int index_2 = labMo.chemContainer.GetYPIndex ("reagent_2");
			int index_1 = labMo.chemContainer.GetYPIndex ("reagent_1");
			if (index_1 > -1 && index_2 > -1 && labMo.chemContainer.yp_zhiliang [index_2] > 0 && labMo.chemContainer.yp_zhiliang [index_1] > 0) {
				stepNum = 2;
			}
		}

		// Step 3 reuses the ① marker; any other value hides messageBox, and nothing in this method
		// shows it again.
		switch (stepNum) {
		case 0:
			TextMessage.text = "拿出长颈漏斗，打开上侧开口，倒入250ml 1%的盐酸溶液，使石灰石完全淹没。";
			TextNum.text = "①";
			break;
		case 1:
			TextMessage.text = "拿出橡胶膜，滴加碳酸钠溶液。";
			TextNum.text = "②";
			break;
		case 2:
			TextMessage.text = "再塞上烧杯中的长颈漏斗到广口瓶中，使橡胶膜紧密地塞在广" + "\n" + "口瓶中。一会看到小瓶中的玻璃管产生一连串的气泡，" + "\n" + "同时小气球就会膨胀起来。";
			TextNum.text = "③";
			break;
		case 3:
			TextMessage.text = "一会看到小瓶中的玻璃管产生一连串的气泡，同时小气球就会膨胀起来，澄清石灰水变浑浊。";
			TextNum.text = "①";
            break;
		default:
			messageBox.SetActive (false);
			break;
		}

		// Taller text lifts the box: a preferred height above 65 puts it at y 35, above 28 at y 20
		// and otherwise at 0, so a height of 40 gives 20.
		if (TextMessage.preferredHeight > 65) {
			messageBox.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 35);
		} else if (TextMessage.preferredHeight > 28) {
			messageBox.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 20);
		} else {
			messageBox.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		}
	}

	/// <summary>
	/// 空缺
	/// </summary>
	public void Step_1(){
	}

	/// <summary>
	/// Empties the kept piece and puts it back beside smallQuan. Nothing happens if both pieces are
	/// gone, if smalltiejiaqiqiu exists, or if the kept piece's flare is playing. lvzhi_1 is kept
	/// and lablvzhi_2 deleted when isCaiJian is false on lvzhi_1. Otherwise lvzhi_2 is kept, but
	/// only if it exists without isCaiJian set. With lvzhi_1 gone, lvzhi_2 is kept unless its own
	/// isCaiJian is set.
	/// </summary>
	public void Step_2(){
		if (lvzhi_1 == null && lvzhi_2 == null) {
			return;
		}
		if (GameObject.Find ("smalltiejiaqiqiu")) {
			return;
		}
		LabObjectChem labMo;
		if (lvzhi_1 != null) {
			if (psFlare_LvZhi1.isPlaying) {
				return;
			}
			if (!lvzhi_1.GetComponent<chm_zenvano_058_isCJ> ().isCaiJian) {
				labMo = lablvzhi_1;
				Lab3D.DeleteLabObject (lablvzhi_2.name);
				Lab3D.RemoveLinkTos (labMo, true);
				Lab3D.RemoveAllLinkeds ();
			} else {
				if (lvzhi_2 == null || lvzhi_2.GetComponent<chm_zenvano_058_isCJ> ().isCaiJian) {
					return;
				}
				labMo = lablvzhi_2;
				Lab3D.DeleteLabObject (lablvzhi_1.name);
				Lab3D.RemoveAllLinkeds ();
			}
		} else {
			if (lvzhi_2.GetComponent<chm_zenvano_058_isCJ> ().isCaiJian) {
				return;
			}
			if (psFlare_LvZhi2.isPlaying) {
				return;
			}
			labMo = lablvzhi_2;
		}
		// A child whose name starts with "Chek_jiaban" is looked up as a lab object, and its
		// container is emptied too when one is found.
		LabObjectChem labJiaoBan = Lab3D.FindLabObjectByGameObject (Lab3D.GetChildGameObjectStartsWith (labMo.gmeObj, "Chek_jiaban")) as LabObjectChem;
		labMo.chemContainer.ClearYP ();
		if (labJiaoBan != null) {
			labJiaoBan.chemContainer.ClearYP ();
		}
		labMo.gmeObj.transform.GetChild (0).gameObject.SetActive (true);
		labMo.gmeObj.transform.Find ("Plane001").gameObject.SetActive (false);
		// The kept piece is placed 0.08 to the right of smallQuan and 0.02 below it.
		labMo.gmeObj.transform.position = smallQuan.transform.position + new Vector3 (0.08f, -0.02f, 0);
		// The loop runs backwards so that deleting an entry does not shift the ones still to be
		// checked.
		for (int i = Lab3D.labObjs.Count - 1; i >= 0; i--) {
			if (Lab3D.labObjs [i].name.StartsWith ("CopyChek_jiaban")) {
				Lab3D.DeleteLabObject (Lab3D.labObjs[i].name);
			}
		}
		// The scissors lose their links and are moved to (1000, 100, 10), far outside the camera
		// view set in Start.
		Lab3D.RemoveLinkTos (Lab3D.FindLabObjectByGameObject (gmeJianDao), true);
		Vector3 pos1 = new Vector3 (1000, 100, 10);
		gmeJianDao.transform.position = pos1;
		UnityEngine.Object.DestroyImmediate (GameObject.Find ("smalltiejiaqiqiu"));
		// Returning to step 1 lets Update show step ② again and advance to 2 once both reagents
		// are back.
		stepNum = 1;
	}

	/// <summary>
	/// Uses the same guards and choice of kept piece as Step_2. After clearing, it refills the
	/// piece with reagent_2 (4) and reagent_1 (10) via AddYP_By_g, gives the Chek_jiaban child 3.4
	/// of reagent_3 via AddYP_By_ml, places a copy of meiTiao beside it and jumps to step 3.
	/// </summary>
	public void Step_3(){
		if (lvzhi_1 == null && lvzhi_2 == null) {
			return;
		}
		if (GameObject.Find ("smalltiejiaqiqiu")) {
			return;
		}
		LabObjectChem lab_magno;
		if (lvzhi_1 != null) {
			if (psFlare_LvZhi1.isPlaying) {
				return;
			}
			if (!lvzhi_1.GetComponent<chm_zenvano_058_isCJ> ().isCaiJian) {
				lab_magno = lablvzhi_1;
				Lab3D.DeleteLabObject (lablvzhi_2.name);
				Lab3D.RemoveLinkTos (lab_magno, true);
				Lab3D.RemoveAllLinkeds ();
			} else {
				if (lvzhi_2 == null || lvzhi_2.GetComponent<chm_zenvano_058_isCJ> ().isCaiJian) {
					return;
				}
				lab_magno = lablvzhi_2;
				Lab3D.DeleteLabObject (lablvzhi_1.name);
				Lab3D.RemoveAllLinkeds ();
			}
		} else {
			if (lvzhi_2.GetComponent<chm_zenvano_058_isCJ> ().isCaiJian) {
				return;
			}
			if (psFlare_LvZhi2.isPlaying) {
				return;
			}
			lab_magno = lablvzhi_2;
		}

		LabObjectChem lab_jiaoBanChild = Lab3D.FindLabObjectByGameObject (Lab3D.GetChildGameObjectStartsWith (lab_magno.gmeObj, "Chek_jiaban")) as LabObjectChem;
		lab_magno.chemContainer.ClearYP ();
		if (lab_jiaoBanChild != null) {
			lab_jiaoBanChild.chemContainer.ClearYP ();
		}
		lab_magno.chemContainer.AddYP_By_g ("reagent_2", 4f);
		lab_magno.chemContainer.AddYP_By_g ("reagent_1", 10F);
		if (lab_jiaoBanChild != null) {
			lab_jiaoBanChild.chemContainer.AddYP_By_ml ("reagent_3", 3.4f);
		}
		lab_magno.gmeObj.transform.GetChild (0).gameObject.SetActive (true);
		lab_magno.gmeObj.transform.Find ("Plane001").gameObject.SetActive (false);
		lab_magno.gmeObj.transform.position = smallQuan.transform.position + new Vector3 (0.08f, -0.02f, 0);
		for (int i = Lab3D.labObjs.Count - 1; i >= 0; i--) {
			if (Lab3D.labObjs [i].name.StartsWith ("CopyChek_jiaban")) {
				Lab3D.DeleteLabObject (Lab3D.labObjs[i].name);
			}
		}
		// The copy appears 0.03 to the right of the kept piece.
		GameObject meiTiaoCopy = UnityEngine.Object.Instantiate<GameObject> (meiTiao, lab_magno.gmeObj.transform.position+new Vector3(0.03f,0), new Quaternion (0, 0, 180, 1));
		// Reading .material on the copy's renderer gives it its own instance, so whitening child_1
		// leaves meiTiao's renderer unchanged.
		Lab3D.GetChildGameObjectByName (meiTiaoCopy, "child_1").GetComponent<MeshRenderer> ().material.color = Color.white;
		Lab3D.RemoveLinkTos (Lab3D.FindLabObjectByGameObject (gmeJianDao), true);
		Vector3 pos1 = new Vector3 (1000, 100, 10);
		gmeJianDao.transform.position = pos1;
		Lab3D.UpdatePlayerAndPlayerControl();
		UnityEngine.Object.DestroyImmediate (GameObject.Find ("smalltiejiaqiqiu"));
		stepNum = 3;
	}
	/// <summary>
	/// After one second, if ShowLine.UseObj is this object, IsResUse is set and HitPos is detached
	/// from its parent before the object is deleted.
	/// </summary>
	IEnumerator deleteObj(GameObject geObj){
		yield return new WaitForSeconds(1);
		if (ShowLine.UseObj == geObj) {
			ShowLine.IsResUse = true;
			ShowLine.HitPos.transform.SetParent (null);
		}
		Lab3D.DeleteLabObject (geObj.name);
	}
	/// <summary>
	/// Acts only when gmeYouMa is on layer "zhuanjiaoHide" and mouseState is 0. A local x between
	/// -0.016 and 0.007 snaps to -0.005, and an x above 0.075 snaps to 0.085. For example, 0.08
	/// becomes 0.085, while 0.03 is left unchanged.
	/// </summary>
	void YouMaCtr(){
		if (gmeYouMa.layer == LayerMask.NameToLayer ("zhuanjiaoHide")) {
			if (Lab3D.mouseState == 0) {
				Vector3 pos = gmeYouMa.transform.localPosition;
				if (pos.x > -0.016f && pos.x < 0.007f) {
					gmeYouMa.transform.localPosition = new Vector3(-0.005f,gmeYouMa.transform.localPosition.y,gmeYouMa.transform.localPosition.z);
				} else {
					Vector3 pos1 = gmeYouMa.transform.localPosition;
					if(pos1.x>0.075f){
						gmeYouMa.transform.localPosition = new Vector3(0.085f,gmeYouMa.transform.localPosition.y,gmeYouMa.transform.localPosition.z);
					}
				}
			}
		}
	}

	/// <summary>
	/// Links are cleared and Lab3D.Init1 runs before loading "Simulation5" is requested.
	/// </summary>
	public void CSXY(){
		Lab3D.RemoveAllLinkeds ();
		Lab3D.Init1();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Simulation5");
	}
}
