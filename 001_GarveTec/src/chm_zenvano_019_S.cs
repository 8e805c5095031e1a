/*
 * Sets up a carbonate-properties chemistry scene. On Start it places the camera and sets the scene
 * titles. It then finds the three reagent lab objects in Lab3D.labObjs by their GameObjects, fills
 * their chemical containers, and shows an operation hint. CXSY reloads the current scene, and
 * changeScene keeps only the chemMaterial objects and reveals the gmeJinShu objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_019_S : MonoBehaviour {
	public GameObject gmeHCl; // 这里我们可以选择加点材料啥的
	public GameObject gmeNa2CO3; // 这里我们可以选择加点材料啥的
	public GameObject gmeK2CO3; // 这里我们可以选择加点材料啥的
	LabObjectChem labHCl; // 实验材料脚本
	LabObjectChem labNa2CO3; // 实验材料脚本
	LabObjectChem labK2CO3; // 实验材料脚本
	public GameObject gmeChangeScene; // 提示
	public GameObject[] gmeJinShu;

	public GameObject buttonCXSY; //移动页面重新实验按钮
	// Use this for initialization
	void Start () {
		// 摄象机初始化
		Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.29f, -0.64f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.24f, 0.00f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f,0.3137255f,0.3137255f,1f);
		Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);

		Lab3D.currentSceneName = "chm_test019";
		Lab3D.currentSceneTitleName = "碳酸盐的性质实验";
		Lab3D.currentSceneNotesName = "实验说明："; 
		Lab3D.titleNamePY = "化学——碳酸盐的性质实验"; // 界面标题
		buttonCXSY.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-46.6f, 0f); // 移动重新实验网页问题

		// Objects are matched by reference against the three inspector GameObjects. Unmatched
		// objects are left untouched, and the context menu is switched off on each matched
		// reagent.
		foreach(LabObject lab in Lab3D.labObjs){
			if (lab.gmeObj == gmeHCl) {
				labHCl = lab as LabObjectChem;
				labHCl.chemContainer.AddYP("物质的量类别n", 3);
				labHCl.chemContainer.AddYP("物质状态类别state", 0.2f);
				labHCl.isMenuEnable = false;
			} else if (lab.gmeObj == gmeK2CO3) {
				labK2CO3 = lab as LabObjectChem;
				labK2CO3.chemContainer.AddYP("物质的量类别n", 3);
				labK2CO3.chemContainer.AddYP("物质的量类别n", 0.25f);
				labK2CO3.chemContainer.AddYP("物质的量类别n", 0.1f);
				labK2CO3.isMenuEnable = false;
			} else if (lab.gmeObj == gmeNa2CO3) {
				labNa2CO3 = lab as LabObjectChem;
				labNa2CO3.chemContainer.AddYP("物质的量类别n", 3);
				labNa2CO3.chemContainer.AddYP("物质的量类别n", 0.3f);
				labNa2CO3.isMenuEnable = false;
			}
		}

		Lab3D.mouseState = 0;

		_MessageTiShi_S._instance.ShowMessage("操作提示", "鼠标中键旋转仪器。\n右键滚轮移动镜头。\n");
	}
	// Update is called once per frame
	void Update () {

	}
	public void CXSY(){
		Lab3D.RemoveAllLinkeds ();
		Lab3D.Init1 ();
		// Links are removed and Lab3D is re-initialised before the reload, so the shared Lab3D
		// state starts over with the new scene.
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}
	public void changeScene(){
		for(int i = 0; i < Lab3D.labObjs.Count; i ++){
			if (Lab3D.labObjs[i].name.StartsWith("chemMaterial")) {
				continue;
			}
			Lab3D.DeleteLabObject(Lab3D.labObjs[i].name);
			// Stepping i back revisits the same index after a deletion shrinks labObjs. For
			// example, with [chemMaterialA, X, Y], X is deleted at 1, Y shifts to 1 and is checked
			// next.
			i --;
		}
		Lab3D.PlayerControllers.Clear();
		Lab3D.Players.Clear();
		Lab3D.mouseState = 0;
		gmeChangeScene.SetActive(false);
		for(int i = 0; i < gmeJinShu.Length; i ++){
			gmeJinShu [i].SetActive (true);
		}
		// Player lists are rebuilt only after the old ones are cleared and the gmeJinShu objects
		// are active.
		Lab3D.UpdatePlayerAndPlayerControl();
	}
}
