/*
 * Sets up one lab scene and runs its per-frame chemistry checks. Start configures the shared Lab3D
 * camera and scene labels, then matches each Lab3D.labObjs entry to the inspector-assigned
 * GameObjects to cache LabObjectChem references, add starting contents, set speedXiShuQD and
 * disable menu entries. Update passes the three gmeShiGuan containers to CheckState, which raises
 * their contents while pH stays below 10. CXSY resets Lab3D and reloads the scene. Update depends
 * on Start having filled the fields it reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_039_S : MonoBehaviour
{
	public GameObject gmeShiJiPing;
	public GameObject gmeShiJiPingDiGuan;
	public GameObject gmeShiJiPing2;
	public GameObject gmeShiJiPingDiGuan2;
	public GameObject gmeShiJiPing3;
	public GameObject gmeShiJiPingDiGuan3;
	public GameObject gmeAl;
	public GameObject gmeMg;
	public GameObject gmeMg2;
	public GameObject gmeShiGuan;
	public GameObject gmeShiGuan2;
	public GameObject gmeShiGuan3;
	public GameObject gmeLiangTong2;
	public GameObject gmeLiangTong;

	private LabObjectChem labShiJiPing;
	private LabObjectChem labShiJiPingDiGuan;
	private LabObjectChem labShiJiPing2;
	private LabObjectChem labShiJiPingDiGuan2;
	private LabObjectChem labShiJiPing3;
	private LabObjectChem labShiJiPingDiGuan3;
	private LabObjectChem labAl;
	private LabObjectChem labMg;
	private LabObjectChem labMg2;
	private LabObjectChem labShiGuan;
	private LabObjectChem labShiGuan2;
	private LabObjectChem labShiGuan3;
	private LabObjectChem labLiangTong2;
	private LabObjectChem labLiangTong;

	private ParticleSystem psQiPaoAl;
	private Material materialAl;
	private float timeAl;
	private ParticleSystem psQiPaoMg;
	private Material materialMg;
	private float timeMg;
	private ParticleSystem psQiPaoMg2;
	private Material materialMg2;
	private float timeMg2;

	public GameObject buttonCXSY;

	void Start()
	{
		// The values set here use the "1" suffix, matching the index 1 passed to initCamrea below.
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.17f, -0.45f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.14f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find("").GetComponent<Camera>(), 1);

		Lab3D.currentSceneName = "";
		Lab3D.currentSceneTitleName = "";
		Lab3D.currentSceneNotesName = "";
		Lab3D.titleNamePY = "";

		buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

		// Entries are matched by GameObject reference. An entry that matches no field is ignored.
		foreach (LabObject obj in Lab3D.labObjs)
		{
			if (obj.gmeObj == gmeShiJiPing)
			{
				// The `as` cast yields null for a non-LabObjectChem entry, so the next line would
				// then throw.
				labShiJiPing = obj as LabObjectChem;
				labShiJiPing.chemContainer.AddYP_By_ml("", 50f);
				labShiJiPing.chemContainer.AddYP("", 0.05f);
				labShiJiPing.labRongQi.speedXiShuQD = 1f;
			}
			else if (obj.gmeObj == gmeShiJiPingDiGuan)
			{
				labShiJiPingDiGuan = obj as LabObjectChem;
				labShiJiPingDiGuan.chemContainer.AddYP_By_ml("", 2f);
				labShiJiPingDiGuan.chemContainer.AddYP("", 0.002f);
			}
			else if (obj.gmeObj == gmeShiJiPing2)
			{
				labShiJiPing2 = obj as LabObjectChem;
				labShiJiPing2.chemContainer.AddYP_By_ml("", 50f);
				labShiJiPing2.labRongQi.speedXiShuQD = 1f;
			}
			else if (obj.gmeObj == gmeShiJiPingDiGuan2)
			{
				labShiJiPingDiGuan2 = obj as LabObjectChem;
				labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("", 2f);
			}

			// A plain if starts a second chain here. Every entry is therefore tested against both
			// chains, even after a match in the first one.
			if (obj.gmeObj == gmeShiJiPing3)
			{
				labShiJiPing3 = obj as LabObjectChem;
				labShiJiPing3.chemContainer.AddYP_By_ml("", 50f);
				labShiJiPing3.chemContainer.AddYP("", 0.05f);
				labShiJiPing3.labRongQi.speedXiShuQD = 1f;
			}
			else if (obj.gmeObj == gmeShiJiPingDiGuan3)
			{
				labShiJiPingDiGuan3 = obj as LabObjectChem;
				labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("", 2f);
				labShiJiPingDiGuan3.chemContainer.AddYP("", 0.002f);
			}
			else if (obj.gmeObj == gmeAl)
			{
				labAl = obj as LabObjectChem;
				psQiPaoAl = gmeAl.GetComponentInChildren<ParticleSystem>();
				materialAl = gmeAl.GetComponentInChildren<MeshRenderer>().material;
			}
			else if (obj.gmeObj == gmeMg)
			{
				labMg = obj as LabObjectChem;
				psQiPaoMg = gmeMg.GetComponentInChildren<ParticleSystem>();
				materialMg = gmeMg.GetComponentInChildren<MeshRenderer>().material;
			}
			else if (obj.gmeObj == gmeMg2)
			{
				labMg2 = obj as LabObjectChem;
				psQiPaoMg2 = gmeMg2.GetComponentInChildren<ParticleSystem>();
				materialMg2 = gmeMg2.GetComponentInChildren<MeshRenderer>().material;
			}
			else if (obj.gmeObj == gmeShiGuan)
			{
				// Sets every menu state to -1 except index 10. For example, with iCount 12,
				// indexes 0–9 and 11 are set.
				for (int i = 0; i < obj.labMenu.iCount; i++)
				{
					if (i != 10)
						obj.labMenu.iMenuState[i] = -1;
				}
				labShiGuan = obj as LabObjectChem;
			}
			else if (obj.gmeObj == gmeShiGuan2)
			{
				for (int i = 0; i < obj.labMenu.iCount; i++)
				{
					if (i != 10)
						obj.labMenu.iMenuState[i] = -1;
				}
				labShiGuan2 = obj as LabObjectChem;
			}
			else if (obj.gmeObj == gmeShiGuan3)
			{
				for (int i = 0; i < obj.labMenu.iCount; i++)
				{
					if (i != 10)
						obj.labMenu.iMenuState[i] = -1;
				}
				labShiGuan3 = obj as LabObjectChem;
			}
			else if (obj.gmeObj == gmeLiangTong2)
			{
				// Starts at index 2, so only menu entries 0 and 1 keep their state.
				for (int i = 2; i < obj.labMenu.iCount; i++)
					obj.labMenu.iMenuState[i] = -1;
				labLiangTong2 = obj as LabObjectChem;
				labLiangTong2.labRongQi.speedXiShuQD = 5f;
			}
			else if (obj.gmeObj == gmeLiangTong)
			{
				for (int i = 2; i < obj.labMenu.iCount; i++)
					obj.labMenu.iMenuState[i] = -1;
				labLiangTong = obj as LabObjectChem;
				labLiangTong.labRongQi.speedXiShuQD = 5f;
			}
		}

		Lab3D.mouseState = 0;
		_MessageTiShi_S._instance.ShowMessage("", "");
	}

	void Update()
	{
		// If no labObjs entry matched one of these fields, it stays null and CheckState throws on
		// every frame.
		CheckState(labShiGuan);
		CheckState(labShiGuan2);
		CheckState(labShiGuan3);
	}

	/// <summary>
	/// Clears links, runs Lab3D.Init1, then reloads the scene named in Lab3D.currentSceneName,
	/// which Start assigned.
	/// </summary>
	public void CXSY()
	{
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}

	void CheckState(LabObjectChem lab)
	{
		// Nothing is added or shown unless the lookup finds the entry; -1 means it was not found.
		if (lab.chemContainer.GetYPIndex("") == -1)
			return;

		// Scaling by Time.deltaTime makes the rate 0.0001 per second whatever the frame rate. At
		// 60 fps each frame adds about 0.0000017. Additions stop once GetPH reaches 10.
		if (lab.chemContainer.GetPH() < 10f)
			lab.chemContainer.AddYP("", 0.0001f * Time.deltaTime);

		// This runs every frame while the lookup succeeds, so ShowMessage is called repeatedly,
		// not once.
		if (lab.chemContainer.GetYPIndex("") != -1)
			_MessageTiShi_S._instance.ShowMessage("", "");
	}
}
