/*
 * Sets up a chemistry lab scene in Unity. Start configures the first camera view and scene state
 * in Lab3D. It then finds two containers in Lab3D.labObjs by matching their GameObjects to
 * inspector-assigned fields, and fills each one. CXSY resets Lab3D and reloads the scene.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_066_S : MonoBehaviour
{
	public GameObject gmeShiJiPing;

	public GameObject gmeXiKouPing;

	public GameObject gmeBoLiBang;

	public GameObject gmeMuTiao;

	private LabObjectChem labShiJiPing;

	private LabObjectChem labXiKouPing;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find("").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "labSceneStart";
		Lab3D.currentSceneTitleName = "";
		Lab3D.currentSceneNotesName = "";
		Lab3D.titleNamePY = "";
		// Matching is by GameObject reference, so a field that matches no entry leaves its
		// LabObjectChem null.
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == gmeXiKouPing)
			{
				labXiKouPing = labObj as LabObjectChem;
				labXiKouPing.chemContainer.AddYP_By_ml("", 100f);
				labXiKouPing.chemContainer.AddYP("", 20f);
				// Only this container has its menu disabled.
				labXiKouPing.isMenuEnable = false;
			}
			else if (labObj.gmeObj == gmeShiJiPing)
			{
				labShiJiPing = labObj as LabObjectChem;
				labShiJiPing.chemContainer.AddYP_By_ml("", 50f);
				labShiJiPing.chemContainer.AddYP("", 10f);
			}
		}
		Lab3D.mouseState = 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		// Reloading runs Start again, which re-fills both containers.
		SceneManager.LoadScene("labSceneStart");
	}
}
