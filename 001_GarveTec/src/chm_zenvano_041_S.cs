/*
 * Sets up a lab scene by placing the camera, setting titles and filling two containers with fixed
 * amounts of two substances. Each frame it watches one substance's mole amount in the tube
 * container and heats the tube while that amount rises. Once the amount has not risen for ten
 * seconds, it cools the tube slowly toward 20. CXSY reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_041_S : MonoBehaviour {
	public GameObject gmeShiJiPing;

	public GameObject gmeShiJiPingDiGuan;

	public GameObject gmeAl;

	public GameObject gmeShiGuan;

	public GameObject gmeWenDuJi;

	private LabObjectChem labShiJiPing;

	private LabObjectChem labShiJiPingDiGuan;

	private LabObjectChem labAl;

	private LabObjectChem labShiGuan;

	private LabObject labWenDuJi;

	private ParticleSystem psQiPaoAl;

	public GameObject buttonCXSY;

	private int index = -1;

	private float maxAlCl3;

	private float timer;

	private void Start() {
		Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.19f, -0.47f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.17f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "chm_zenvano_041_S";
		Lab3D.currentSceneTitleName = "研究浓度对 CO₂ 生成速率的影响";
		Lab3D.currentSceneNotesName = "实验记录 3";
		Lab3D.titleNamePY = "实验器材";
		buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
		// Binds each scene object to its LabObject by matching gmeObj, and gives the two
		// containers their starting contents.
		foreach (LabObject current in Lab3D.labObjs) {
			if (current.gmeObj == gmeShiJiPing) {
				labShiJiPing = (current as LabObjectChem);
				labShiJiPing.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 0.3f);
				labShiJiPing.labRongQi.speedXiShuQD = 1f;
			} else if (current.gmeObj == gmeShiJiPingDiGuan) {
				labShiJiPingDiGuan = (current as LabObjectChem);
				labShiJiPingDiGuan.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2f);
				labShiJiPingDiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 0.012f);
			} else if (current.gmeObj == gmeAl) {
				labAl = (current as LabObjectChem);
				psQiPaoAl = gmeAl.GetComponentInChildren<ParticleSystem>();
			} else if (current.gmeObj == gmeWenDuJi) {
				labWenDuJi = current;
				labWenDuJi.isMenuEnable = false;
			} else if (current.gmeObj == gmeShiGuan) {
				labShiGuan = (current as LabObjectChem);
				labShiGuan.isMenuEnable = false;
			}
		}
		Lab3D.mouseState = 0;
	}

	private void Update() {
		// The first frame only looks up the substance's slot, so the tracking below starts on the
		// next frame.
		if (index == -1) {
			index = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(122506));
			return;
		}
		// maxAlCl3 still holds the old peak here, so the difference is this frame's gain. For
		// example, a rise from 0.0010 to 0.0012 mol adds 0.6 degrees.
		if (timer < 10f || labShiGuan.chemContainer.yp_mol[index] > maxAlCl3) {
			labShiGuan.chemContainer.wendu += (labShiGuan.chemContainer.yp_mol[index] - maxAlCl3) * 3000f;
		} else if (labShiGuan.chemContainer.wendu > 20f) {
			// Cools by 0.3 degrees per second while above 20.
			labShiGuan.chemContainer.wendu -= 0.3f * Time.deltaTime;
		}
		// A new peak restarts the ten-second heating window.
		if (maxAlCl3 < labShiGuan.chemContainer.yp_mol[index]) {
			maxAlCl3 = labShiGuan.chemContainer.yp_mol[index];
			timer = 0f;
		} else {
			timer += Time.deltaTime;
		}
	}

	/// <summary>
	/// Clears links and resets Lab3D before reloading the scene named in Start.
	/// </summary>
	public void CXSY() {
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}
}
