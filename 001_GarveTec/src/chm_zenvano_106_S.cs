/*
 * Sets up one chemistry lab scene. Start configures the camera and scene names, finds the lab
 * objects for the five assigned GameObjects, fills two bottle and dropper pairs, and limits the
 * tube's menu. Update then looks up a substance index in the tube's container, and LateUpdate uses
 * it to tint the tube. Update reads labShiGuan, so it relies on Start having matched gmeShiGuan
 * first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_106_S : MonoBehaviour
{
	public GameObject gmeShiJiPing;

	public GameObject gmeShiJiPingDiGuan;

	public GameObject gmeShiJiPing2;

	public GameObject gmeShiJiPingDiGuan2;

	public GameObject gmeShiGuan;

	private LabObjectChem labShiJiPing;

	private LabObjectChem labShiJiPingDiGuan;

	private LabObjectChem labShiJiPing2;

	private LabObjectChem labShiJiPingDiGuan2;

	private LabObjectChem labShiGuan;

	private Material material;

	private int state;

	public GameObject buttonCXSY;

	/// <summary>
	/// -1 means the index has not been found yet; Update and LateUpdate both check for this value.
	/// </summary>
	private int indexC6H2Br3OH = -1;

	private void Awake()
	{
		Lab3D.environmentQiTi = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
	}

	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.22f, -0.53f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.2f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70324);
		Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(143482);
		Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(143502);
		Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(143588);
		buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == gmeShiJiPing)
			{
				labShiJiPing = labObj as LabObjectChem;
				// The dropper gets the same concentration as its bottle: 0.2 over 50 ml here and
				// 0.008 over 2 ml below are both 0.004 per ml.
				labShiJiPing.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120786), 0.2f);
			}
			else if (labObj.gmeObj == gmeShiJiPingDiGuan)
			{
				labShiJiPingDiGuan = labObj as LabObjectChem;
				labShiJiPingDiGuan.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2f);
				labShiJiPingDiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120786), 0.008f);
			}
			else if (labObj.gmeObj == gmeShiJiPing2)
			{
				labShiJiPing2 = labObj as LabObjectChem;
				// The second pair also keeps one ratio: 0.01 / 50 and 0.0004 / 2 are both 0.0002
				// per ml.
				labShiJiPing2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing2.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(143336), 0.01f);
			}
			else if (labObj.gmeObj == gmeShiJiPingDiGuan2)
			{
				labShiJiPingDiGuan2 = labObj as LabObjectChem;
				labShiJiPingDiGuan2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2f);
				labShiJiPingDiGuan2.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(143336), 0.0004f);
			}
			else if (labObj.gmeObj == gmeShiGuan)
			{
				// Sets every menu entry except index 2 to -1, which leaves only that entry in its
				// usual state.
				int i = 0;
				while (i < labObj.labMenu.iCount)
				{
					if (i != 2)
					{
						labObj.labMenu.iMenuState[i] = -1;
					}
					i++;
				}
				labShiGuan = labObj as LabObjectChem;
				material = Lab3D.GetChildGameObjectByName(gmeShiGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)).GetComponent<MeshRenderer>().material;
			}
		}
		Lab3D.mouseState = 0;
	}

	private void LateUpdate()
	{
		if (indexC6H2Br3OH != -1)
		{
			// Color.Lerp clamps t to 0..1, so the colour is halfway at an amount of 0.00005 and
			// stops changing at 0.0001 or more.
			material.color = Color.Lerp(new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), new Color(1f, 1f, 1f, 0.78431374f), labShiGuan.chemContainer.yp_mol[indexC6H2Br3OH] / 0.0001f);
		}
	}

	private void Update()
	{
		// The lookup runs again each frame while the index is still -1, so the tint starts only
		// once GetYPIndex returns another value.
		if (indexC6H2Br3OH == -1)
		{
			indexC6H2Br3OH = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(143608));
		}
	}

	public void CXSY()
	{
		// Removes the links and resets Lab3D before the scene reloads, so the new scene starts
		// from its initial state.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}
}
