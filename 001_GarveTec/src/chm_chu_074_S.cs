/*
 * Sets up a chemistry lab scene: Start writes the fixed camera and scene identity into Lab3D's
 * static state. It then walks the shared Lab3D.labObjs list, matches each entry's gmeObj against
 * the six assigned GameObjects, fills that object's container with preset substances and disables
 * its menu. Update then watches the gmePGZ container and recolors pgz once "Cl-" is no longer
 * found. CXSY restarts by resetting Lab3D and reloading this scene.
 */
using JLSGUbWRWlHBPFk832;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_074_S : MonoBehaviour
{
	public GameObject gmeBC;

	public GameObject gmePGZ;

	public GameObject gmeSHS;

	public GameObject gmeFeiZao;

	public GameObject gmeMilk;

	public GameObject gmeEgg;

	private LabObjectChem labBC;

	private LabObjectChem labPGZ;

	private LabObjectChem labSHS;

	private LabObjectChem labFeiZao;

	private LabObjectChem labMilk;

	private LabObjectChem labEgg;

	public MeshRenderer pgz;

	public MeshRenderer gmeMileLiquidMesh;

	private void Start()
	{
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        // The slot-1 camera fields above are written before initCamrea is called with slot 1.
        Lab3D.labScene.initCamrea(GameObject.Find("LabCamerFixFloat").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_074_S";
        Lab3D.currentSceneTitleName = "Testing Hard Water";
        Lab3D.currentSceneNotesName = "chu_072_tiaoji";
		Lab3D.titleNamePY = "sesyuzhengtiaoji";
		// Each entry matches at most one branch, and entries matching none are left untouched. A
		// field whose GameObject is in no entry keeps its LabObjectChem null.
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == gmePGZ)
			{
				labPGZ = labObj as LabObjectChem;
				// The first substance goes in by mass via AddYP_By_g. The three AddYP calls add
				// small plain amounts, for example 0.00521 and 5.65e-05.
				labPGZ.chemContainer.AddYP_By_g(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93226), 50f);
				labPGZ.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93242), 0.00521f);
				labPGZ.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62040), 5.65e-05f);
				labPGZ.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62056), 5.081e-09f);
				labPGZ.isMenuEnable = false;
			}
			else if (labObj.gmeObj == gmeSHS)
			{
				labSHS = labObj as LabObjectChem;
				labSHS.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95668), 0.2f);
				labSHS.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labSHS.isMenuEnable = false;
			}
			else if (labObj.gmeObj == gmeFeiZao)
			{
				labFeiZao = labObj as LabObjectChem;
				labFeiZao.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(88522), 0.03f);
				labFeiZao.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labFeiZao.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62040), 1e-11f);
				labFeiZao.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62056), 8e-08f);
				labFeiZao.isMenuEnable = false;
			}
			else if (labObj.gmeObj == gmeBC)
			{
				labBC = labObj as LabObjectChem;
				labBC.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93200), 0.15f);
				labBC.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labBC.isMenuEnable = false;
			}
			else if (labObj.gmeObj == gmeEgg)
			{
				labEgg = labObj as LabObjectChem;
				labEgg.chemContainer.AddYP_By_g(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95706), 40f);
				labEgg.isMenuEnable = false;
			}
			else if (labObj.gmeObj == gmeMilk)
			{
				labMilk = labObj as LabObjectChem;
				labMilk.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(95690), 0.5f);
				labMilk.isMenuEnable = false;
			}
		}
	}

	/// <summary>
	/// Lab3D is cleared and reinitialised before LoadScene, so the reloaded scene's Start fills
	/// every container again.
	/// </summary>
	public void CXSY()
	{
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene("chm_chu_074_S");
	}

	private void Update()
	{
		// While no "Cl-" entry is found (index -1), the same color is reassigned on every frame.
		if (labPGZ.chemContainer.GetYPIndex("Cl-") == -1)
		{
			pgz.material.color = new Color(0.859f, 0.576f, 0.08f, 0.44f);
		}
	}
}
