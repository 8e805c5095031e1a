/*
 * Sets up and runs one chemistry bench scene. Start positions the camera and names the scene, then
 * finds each bench object in Lab3D.labObjs by its GameObject, restricts some menus and fills the
 * containers with starting contents. Update advances a step counter from what has entered the
 * second test tube and whether it is being shaken, and LateUpdate tints either tube's liquid once
 * it holds "ypFe(SCN)3". Both per-frame methods use fields that Start assigns, so Start must have
 * matched both tubes first. CXSY restarts by clearing links, resetting Lab3D and reloading the
 * scene Start named.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class chm_zenvano_024_S : MonoBehaviour {

	public GameObject gmeShiGuan1, gmeShiGuan2;
	/// <summary>
	/// 瓶口瓶
	/// </summary>
	public GameObject gmeGuanKouPing;
	/// <summary>
	/// 试剂瓶KSCN溶液
	/// </summary>
	public GameObject gmeShiJiPingKSCN;
	/// <summary>
	/// 试剂瓶滴管的KSCN溶液
	/// </summary>
	public GameObject gmeShiJiPingDiGuanKSCN;
	/// <summary>
	/// 试剂瓶 氯水溶液
	/// </summary>
	public GameObject gmeShiJiPingLvShui;
	/// <summary>
	/// 试剂瓶 氯水滴管溶液
	/// </summary>
	public GameObject gmeShiJiPingDiGuanLvShui;
	/// <summary>
	/// 试管支架
	/// </summary>
	public GameObject gmeShiGuanZhiJia;

	/// <summary>
	/// Assigned in Start by matching each LabObject's gmeObj against the inspector fields; a field
	/// stays null if nothing matches, or if the "as" cast finds an object that is not a
	/// LabObjectChem.
	/// </summary>
	LabObjectChem labShiGuan1, labShiGuan2, labGuanKouPing, labShiJiPingKSCN,
		labShiJiPingDiGuanKSCN, labShiJiPingLvShui, labShiJiPingDiGuanLvShui;

	/// <summary>
	/// Step counter that only moves forward: 0 until step 2 is reported, 1 until step 3, then 2.
	/// </summary>
	int state = 0;
	bool noHaveFeSCN1 = true, noHaveFeSCN2 = true;
	GameObject liquid1, liquid2;

	public GameObject buttonCXSY;

	// Use this for initialization
	void Start () {
		Lab3D.labScene.initCameraPosition1 = new Vector3( 0.01f, 0.19f, -0.42f);
		Lab3D.labScene.initLookAtPosition1 =new Vector3(0.01f,0.17f,0f);

		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f,0.3137255f, 0.3137255f);

		// The camera values set just above are assigned before this call, which receives index 1
		// to match the "1" suffix on those fields.
		Lab3D.labScene.initCamrea (GameObject.Find("Cameras").GetComponent<Camera>(), 1);

		Lab3D.currentSceneName = "conten_chem_104_zzk_AO";
		Lab3D.currentSceneTitleName = "小试" ;
		Lab3D.currentSceneNotesName = "chem_104_zzk_AO" ;
		Lab3D.titleNamePY = "快速检验Fe3+的方法" ;
		buttonCXSY.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-46.6f, 0f);

		foreach (LabObject labObject in Lab3D.labObjs) {
			if (labObject.gmeObj == gmeShiGuan1){
				// The first tube sets menu entries from index 2 upward to -1, and the second from
				// index 3 upward, so entries 0–1 and 0–2 keep their values; the bottles below set
				// every entry to 0.
				for (int i = 2; i < labObject.labMenu.iCount; i++) {
					labObject.labMenu.iMenuState[i] = -1;
				}
				labShiGuan1 = labObject as LabObjectChem;
				liquid1 = Lab3D.GetChildGameObjectByName (gmeShiGuan1, "YP"); 
			}
			else if (labObject.gmeObj == gmeShiGuan2){
				for (int i = 3; i < labObject.labMenu.iCount; i++) {
					labObject.labMenu.iMenuState[i] = -1;
				}
				labShiGuan2 = labObject as LabObjectChem;
				// The second tube starts with "YP8" and 10 ml of "YP6" at a fanYingSpeed of 0.01,
				// which Update raises to 10 while the tube is shaken.
				labShiGuan2.labRongQi.speedXiShuQD = 3f;

				labShiGuan2.chemContainer.AddYP ("YP8", 0.02f);
				labShiGuan2.chemContainer.AddYP_By_ml ("YP6", 10);
				labShiGuan2.chemContainer.fanYingSpeed = 0.01f;
				liquid2 = Lab3D.GetChildGameObjectByName (gmeShiGuan2, "YP"); 
			}
			else if (labObject.gmeObj == gmeGuanKouPing){
				for (int i = 0; i < labObject.labMenu.iCount; i++) {
					labObject.labMenu.iMenuState[i] = 0;
				}
				labGuanKouPing = labObject as LabObjectChem;
				labGuanKouPing.chemContainer.AddYP ("YP1", 3);
			}
			else if (labObject.gmeObj == gmeShiJiPingKSCN){
				for (int i = 0; i < labObject.labMenu.iCount; i++) {
					labObject.labMenu.iMenuState[i] = 0;
				}
				labShiJiPingKSCN = labObject as LabObjectChem;
				labShiJiPingKSCN.chemContainer.AddYP ("sy4", 0.1f);
				labShiJiPingKSCN.chemContainer.AddYP_By_ml ("YP6", 50);
			}
			else if (labObject.gmeObj == gmeShiJiPingDiGuanKSCN){
				// The dropper objects keep their menus as they are and get only their contents, 2
				// ml of "YP6" against the bottles' 50 ml.
				labShiJiPingDiGuanKSCN = labObject as LabObjectChem;
				labShiJiPingDiGuanKSCN.chemContainer.AddYP ("sy4", 0.004f);
				labShiJiPingDiGuanKSCN.chemContainer.AddYP_By_ml ("YP6", 2);
			}
			else if (labObject.gmeObj == gmeShiJiPingLvShui){
				for (int i = 0; i < labObject.labMenu.iCount; i++) {
					labObject.labMenu.iMenuState[i] = 0;
				}
				labShiJiPingLvShui = labObject as LabObjectChem;
				labShiJiPingLvShui.chemContainer.AddYP ("sy8", 1);
				labShiJiPingLvShui.chemContainer.AddYP_By_ml ("YP6", 50);
			}
			else if (labObject.gmeObj == gmeShiJiPingDiGuanLvShui){
				labShiJiPingDiGuanLvShui = labObject as LabObjectChem;
				labShiJiPingDiGuanLvShui.chemContainer.AddYP ("sy8", 0.4f);
				labShiJiPingDiGuanLvShui.chemContainer.AddYP_By_ml ("YP6", 2);
			}
		}

		// Step 1 is reported as soon as setup ends.
		_MessageTiShi_S._instance.ShowMessage("步骤1成功完成.", "https://edu.labcourse.example/experiment/briefPreview.html?class=618040fa317253088c61ecbb&chapter=618040fa317253088c61d005");
		Lab3D.mouseState = 0;
    }

    void LateUpdate()
    {
        if (labShiGuan1.chemContainer.GetYPIndex("ypFe(SCN)3") != -1)
        {
            // A new 2-second ColorTo starts only when no iTween component is on the liquid. While
            // the entry remains, the tint is reissued each time the previous tween finishes,
            // rather than stacking a tween every frame.
            if (liquid1.GetComponent<iTween>() == null)
            {
                iTween.ColorTo(liquid1, new Color(130f / 255f, 0, 0, 200f / 255f), 2f);
            }
        }
        if (labShiGuan2.chemContainer.GetYPIndex("ypFe(SCN)3") != -1)
        {
            if (liquid2.GetComponent<iTween>() == null)
            {
                iTween.ColorTo(liquid2, new Color(130f / 255f, 0, 0, 200f / 255f), 2f);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Reset every frame, so the speed is 10 only while isZhenDang is true and drops back to
        // 0.01 as soon as shaking stops.
        if (labShiGuan2.labRongQi.isZhenDang)
        {
            labShiGuan2.chemContainer.fanYingSpeed = 10;
        }
        else
        {
            labShiGuan2.chemContainer.fanYingSpeed = 0.01f;
        }

        // All three must hold in the same frame. Adding "YP1" without shaking leaves state at 0
        // until shaking begins.
        if (labShiGuan2.chemContainer.GetYPIndex("YP1") != -1 && state == 0 && labShiGuan2.labRongQi.isZhenDang)
        {
            _MessageTiShi_S._instance.ShowMessage("步骤2成功完成.", "https://edu.labcourse.example/experiment/briefPreview.html?class=618040fa317253088c61ecbb&chapter=618040fa317253088c61d009");
            state = 1;
        }

        // If "sy4" is already present before step 2, it counts on the first frame after state
        // becomes 1.
        if (state == 1 && labShiGuan2.chemContainer.GetYPIndex("sy4") != -1)
        {
            _MessageTiShi_S._instance.ShowMessage("步骤3成功完成.", "https://edu.labcourse.example/experiment/briefPreview.html?class=618040fa317253088c61ecbb&chapter=618040fa317253088c61d00e");
            state = 2;
        }

        if (labShiGuan1.chemContainer.GetYPIndex("YP1") != -1)
        {
            // The warning repeats every frame while the first tube holds more than 0.00001 of
            // "YP1". Smaller residues are ignored.
            if (labShiGuan1.chemContainer.yp_zhiliang[labShiGuan1.chemContainer.GetYPIndex("YP1")] > 0.00001f)
            {
                WaringMessage._instance.ShowMessageTiShi("请先从溶液中取出试剂瓶.");
            }
        }
	}

	/// <summary>
	/// 重新实验
	/// </summary>
	public void CXSY(){
		// Links are removed and Lab3D is reset before the scene reloads under the name set in
		// Start.
		Lab3D.RemoveAllLinkeds ();
		Lab3D.Init1 ();
		SceneManager.LoadScene (Lab3D.currentSceneName);
	}
}
