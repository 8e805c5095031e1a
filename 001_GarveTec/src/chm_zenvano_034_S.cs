/*
 * Sets up the chm_zenvano_034 scene: Start places the side-view camera, sets the Lab3D scene and
 * title names, fills the two beakers with their starting contents and locks their menus, and CXSY
 * clears the scene and reloads it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class chm_zenvano_034_S : MonoBehaviour {

	
	public GameObject gmeShaoBei1;
	public GameObject gmeShaoBei3;
	private LabObjectChem labShaoBei1;
	private LabObjectChem labShaoBei3;
	public GameObject buttonCXSY;
	void Start () {
		#region 摄像机位置设置侧视图
		Lab3D.labScene.initCameraPosition1 = new Vector3(-0.02f,0.29f,-0.63f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.02f,0.25f,0);
		Lab3D.labScene.initfieldOfView1=60;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f,0.3137255f,0.3137255f,1);
		Lab3D.labScene.initCamrea( GameObject.Find("CameraMainScene").GetComponent<Camera>(),1);
		#endregion
		Lab3D.currentSceneName = "chm_zenvano_034";
		Lab3D.currentSceneTitleName = "探究溶液或者指示剂与酸碱指示剂";
		Lab3D.currentSceneNotesName = "chm_zenvano_034_Notes";
		Lab3D.titleNamePY="chm_zenvano_034_Title";
		buttonCXSY.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-46.6f, 0f);


		// Finds the beakers only if they were added to Lab3D.labObjs before this Start runs.
		foreach(LabObject labObj in Lab3D.labObjs) {
			if(labObj.gmeObj == gmeShaoBei1) {
				labShaoBei1 = labObj as LabObjectChem;
				labShaoBei1.chemContainer.AddYP("pure_sodium_hydroxide_solution",1);
				labShaoBei1.chemContainer.AddYP_By_ml("clay",100);
				labShaoBei1.isMenuEnable=false;
			}else if(labObj.gmeObj == gmeShaoBei3) {
				labShaoBei3 = labObj as LabObjectChem;
				labShaoBei3.chemContainer.AddYP("sulfuric_acid_solution",0.15f);
				labShaoBei3.chemContainer.AddYP_By_ml("clay",100);
				labShaoBei3.isMenuEnable=false;
			}
		}
		Lab3D.mouseState = Lab3D.MouseState.MouseUp;
		_MessageTiShi_S._instance.gameObject.SetActive (false);
	}
	void Update(){
		
	}
	public void CXSY(){
		// Links are removed and Lab3D reinitialised before the reload, since Lab3D's static lists
		// persist across scene loads.
		Lab3D.RemoveAllLinkeds ();
		Lab3D.Init1();
		SceneManager.LoadScene (Lab3D.currentSceneName);
	}
}
