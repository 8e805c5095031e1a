/*
 * Sets up a virtual chemistry lab scene by writing shared static state on Lab3D (scene name,
 * camera pose, notes and title keys), then finds the LabObjectChem wrappers of the
 * inspector-assigned objects in Lab3D.labObjs and fills them with starting contents. Update does
 * nothing, so after Start the scene only reacts through CXSY, which rebuilds Lab3D and reloads
 * this scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class chm_zenvano_129_S : MonoBehaviour
{

	public GameObject gmeGuangKouPing;
	public GameObject gmeShiJiPing1;
	public GameObject gmeShiJiPing2;
	public GameObject gmeShiJiPing3;
	public GameObject gmeShiJiPing4;

	LabObjectChem labGuangKouPing;
	LabObjectChem labShiJiPing1;
	LabObjectChem labShiJiPing2;
	LabObjectChem labShiJiPing3;
	LabObjectChem labShiJiPing4;

    int state = 0;

	void Start()
	{
		// CXSY reloads the scene under this name, so it must match this scene's build name.
		Lab3D.currentSceneName = "1008";

		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

		// The camera is set up from the values written just above, so these assignments must come
		// before this call.
		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera_S").GetComponent<Camera>(), 1);

		Lab3D.currentSceneNotesName = "guangkouping";
		Lab3D.currentSceneTitleName = "110";
		Lab3D.mouseState = 0;

		Lab3D.titleNamePY = "31_高考复习_104_小";
		
		// Each entry is matched by reference against the inspector objects; an object not listed
		// in labObjs keeps a null wrapper field.
		foreach (LabObject item in Lab3D.labObjs)
		{
			if (item.gmeObj == gmeGuangKouPing)
			{
				labGuangKouPing = item as LabObjectChem;
				labGuangKouPing.chemContainer.AddYP("cl2", 4.0f);
			}
			else if (item.gmeObj == gmeShiJiPing1)
			{
				labShiJiPing1 = item as LabObjectChem;
				labShiJiPing1.chemContainer.AddYP_By_g("alcl3", 5);
				labShiJiPing1.chemContainer.AddYP_By_ml("nhs", 45f);
				
				// Only the first and third reagent bottles get this factor; the second keeps
				// whatever LabRongQi sets by default.
				labShiJiPing1.labRongQi.speedXiShuQD = 3f;
			}
			else if (item.gmeObj == gmeShiJiPing2)
			{
				labShiJiPing2 = item as LabObjectChem;
				
				labShiJiPing2.chemContainer.AddYP_By_ml("nhs", 45f);
			}
			else if (item.gmeObj == gmeShiJiPing3)
			{
				labShiJiPing3 = item as LabObjectChem;
				
				labShiJiPing3.chemContainer.AddYP_By_ml("nhs", 45f);
				
				labShiJiPing3.labRongQi.speedXiShuQD = 3f;
			}
		}


		// Needs the loop to have found gmeGuangKouPing; otherwise labGuangKouPing is still null
		// here.
		labGuangKouPing.isMenuEnable = false;


		if (true)
		{
			_MessageTiShi_S._instance.ShowMessage("提示", "如果需要拆除橡胶塞，请手动拔出，全息教室不提供拔出动画！");
		} 
	}

	void Update()
	{
	}


	//重新实验
	public void CXSY()
	{
		// Freeing unused assets and clearing links before Lab3D.Init1 lets the reload start from
		// fresh Lab3D state.
		Resources.UnloadUnusedAssets();
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();

		// Loading the scene again runs Start again, which fills every container anew.
		UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);

	}

}
