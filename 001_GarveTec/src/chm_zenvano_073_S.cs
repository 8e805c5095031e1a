/*
 * Sets up a chemistry lab scene and then watches six tubes and six pH test objects while the user
 * works. Start configures the camera and scene names, then walks Lab3D.labObjs and matches each
 * lab object against the GameObjects assigned in the inspector. For each match it caches the
 * LabObjectChem, and either locks its menu, fills it with starting liquids or disables its menu.
 * Update shows a one-time message, latched by state, once all six pH test objects hold liquid.
 * LateUpdate passes each tube with its own timers and colors slot to CheckShiGuan, which drives
 * bubbles, reaction speed, a dropper child's material and a tint. Start must run first, because
 * the other methods dereference the cached fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_073_S : MonoBehaviour
{
	private void Start()
	{
		// The "1"-suffixed camera fields are filled before initCamrea(camera, 1) is called, so
		// that call can read them.
		Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.18f, -0.53f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.17f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f);
		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
		// CXSY reloads whatever scene name is stored here, so restarting returns to this scene.
		Lab3D.currentSceneName = "chem_scene_073_0_S";
		Lab3D.currentSceneTitleName = "水的电离稀释";
		Lab3D.currentSceneNotesName = "chem_scene_073_0_S_notes";
		Lab3D.titleNamePY = "CHEMISTRY";
		// Each cached field is set only if its GameObject appears in labObjs. Update and
		// LateUpdate dereference all six tubes and all six pH tests without null checks.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == this.gmeShiGuan1)
			{
				// Every menu entry except index 2 is set to -1. For example, with iCount 4,
				// entries 0, 1 and 3 become -1 and entry 2 keeps its state.
				int i = 0;
				while (i < labObject.labMenu.iCount)
				{
					if (i != 2)
					{
						labObject.labMenu.iMenuState[i] = -1;
					}
					i++;
				}
				// The object must actually be a LabObjectChem, because the next line dereferences
				// the result of the `as` cast.
				this.labShiGuan1 = (labObject as LabObjectChem);
				// Reaction speed starts at zero, so the tube does not react until CheckShiGuan
				// sets it to 1 when the tube is shaken with 硫酸 present.
				this.labShiGuan1.chemContainer.fanYingSpeed = 0f;
			}
			else if (labObject.gmeObj == this.gmeShiGuan2)
			{
				int i = 0;
				while (i < labObject.labMenu.iCount)
				{
					if (i != 2)
					{
						labObject.labMenu.iMenuState[i] = -1;
					}
					i++;
				}
				this.labShiGuan2 = (labObject as LabObjectChem);
				this.labShiGuan2.chemContainer.fanYingSpeed = 0f;
			}
			else if (labObject.gmeObj == this.gmeShiGuan3)
			{
				int i = 0;
				while (i < labObject.labMenu.iCount)
				{
					if (i != 2)
					{
						labObject.labMenu.iMenuState[i] = -1;
					}
					i++;
				}
				this.labShiGuan3 = (labObject as LabObjectChem);
				this.labShiGuan3.chemContainer.fanYingSpeed = 0f;
			}
			else if (labObject.gmeObj == this.gmeShiGuan4)
			{
				int i = 0;
				while (i < labObject.labMenu.iCount)
				{
					if (i != 2)
					{
						labObject.labMenu.iMenuState[i] = -1;
					}
					i++;
				}
				this.labShiGuan4 = (labObject as LabObjectChem);
				this.labShiGuan4.chemContainer.fanYingSpeed = 0f;
			}
			else if (labObject.gmeObj == this.gmeShiGuan5)
			{
				int i = 0;
				while (i < labObject.labMenu.iCount)
				{
					if (i != 2)
					{
						labObject.labMenu.iMenuState[i] = -1;
					}
					i++;
				}
				this.labShiGuan5 = (labObject as LabObjectChem);
				this.labShiGuan5.chemContainer.fanYingSpeed = 0f;
			}
			else if (labObject.gmeObj == this.gmeShiGuan6)
			{
				int i = 0;
				while (i < labObject.labMenu.iCount)
				{
					if (i != 2)
					{
						labObject.labMenu.iMenuState[i] = -1;
					}
					i++;
				}
				this.labShiGuan6 = (labObject as LabObjectChem);
				this.labShiGuan6.chemContainer.fanYingSpeed = 0f;
			}
			else if (labObject.gmeObj == this.gmeShiJiPing1)
			{
				this.labShiJiPing1 = (labObject as LabObjectChem);
				// Bottles are filled with 50 ml and their matching droppers with 2 ml. Only the
				// bottles get speedXiShuQD set to 1.
				this.labShiJiPing1.chemContainer.AddYP_By_ml("水", 50f);
				this.labShiJiPing1.labRongQi.speedXiShuQD = 1f;
			}
			else if (labObject.gmeObj == this.gmeShiJiPingDiGuan1)
			{
				this.labShiJiPingDiGuan1 = (labObject as LabObjectChem);
				this.labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("水", 2f);
			}
			else if (labObject.gmeObj == this.gmeShiJiPing2)
			{
				this.labShiJiPing2 = (labObject as LabObjectChem);
				this.labShiJiPing2.chemContainer.AddYP_By_ml("水", 50f);
				this.labShiJiPing2.chemContainer.AddYP("硝酸", 0.005f);
				this.labShiJiPing2.chemContainer.AddYP("醋酸根", 2E-07f);
				this.labShiJiPing2.labRongQi.speedXiShuQD = 1f;
			}
			else if (labObject.gmeObj == this.gmeShiJiPingDiGuan2)
			{
				this.labShiJiPingDiGuan2 = (labObject as LabObjectChem);
				this.labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("水", 2f);
				this.labShiJiPingDiGuan2.chemContainer.AddYP("硝酸", 0.0002f);
				this.labShiJiPingDiGuan2.chemContainer.AddYP("醋酸根", 4E-09f);
			}
			else if (labObject.gmeObj == this.gmeShiJiPing3)
			{
				this.labShiJiPing3 = (labObject as LabObjectChem);
				// Here the base liquid added by volume is 硫酸根, not 水. CheckShiGuan later tests for
				// 硫酸根 to choose bubbles and the dropper material.
				this.labShiJiPing3.chemContainer.AddYP_By_ml("硫酸根", 50f);
				this.labShiJiPing3.chemContainer.AddYP("盐酸", 5E-08f);
				this.labShiJiPing3.labRongQi.speedXiShuQD = 1f;
			}
			else if (labObject.gmeObj == this.gmeShiJiPingDiGuan3)
			{
				this.labShiJiPingDiGuan3 = (labObject as LabObjectChem);
				this.labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("硫酸根", 2f);
				this.labShiJiPingDiGuan3.chemContainer.AddYP("盐酸", 2E-09f);
			}
			else if (labObject.gmeObj == this.gmeShiJiPing4)
			{
				this.labShiJiPing4 = (labObject as LabObjectChem);
				this.labShiJiPing4.chemContainer.AddYP_By_ml("醋酸", 50f);
				this.labShiJiPing4.chemContainer.AddYP("醋酸根", 5E-07f);
				this.labShiJiPing4.labRongQi.speedXiShuQD = 1f;
			}
			else if (labObject.gmeObj == this.gmeShiJiPingDiGuan4)
			{
				this.labShiJiPingDiGuan4 = (labObject as LabObjectChem);
				this.labShiJiPingDiGuan4.chemContainer.AddYP_By_ml("醋酸", 2f);
				this.labShiJiPingDiGuan4.chemContainer.AddYP("醋酸根", 2E-08f);
			}
			else if (labObject.gmeObj == this.gmeShiJiPing5)
			{
				this.labShiJiPing5 = (labObject as LabObjectChem);
				this.labShiJiPing5.chemContainer.AddYP_By_ml("水", 50f);
				this.labShiJiPing5.chemContainer.AddYP("硫酸", 0.1f);
				this.labShiJiPing5.labRongQi.speedXiShuQD = 1f;
			}
			else if (labObject.gmeObj == this.gmeShiJiPingDiGuan5)
			{
				this.labShiJiPingDiGuan5 = (labObject as LabObjectChem);
				this.labShiJiPingDiGuan5.chemContainer.AddYP_By_ml("水", 2f);
				this.labShiJiPingDiGuan5.chemContainer.AddYP("硫酸", 0.004f);
			}
			else if (labObject.gmeObj == this.gmePHTest1)
			{
				this.labPHTest1 = (labObject as LabObjectChem);
				// The pH test objects get no menu. They only report liquid volume to isCheckPH.
				this.labPHTest1.isMenuEnable = false;
			}
			else if (labObject.gmeObj == this.gmePHTest2)
			{
				this.labPHTest2 = (labObject as LabObjectChem);
				this.labPHTest2.isMenuEnable = false;
			}
			else if (labObject.gmeObj == this.gmePHTest3)
			{
				this.labPHTest3 = (labObject as LabObjectChem);
				this.labPHTest3.isMenuEnable = false;
			}
			else if (labObject.gmeObj == this.gmePHTest4)
			{
				this.labPHTest4 = (labObject as LabObjectChem);
				this.labPHTest4.isMenuEnable = false;
			}
			else if (labObject.gmeObj == this.gmePHTest5)
			{
				this.labPHTest5 = (labObject as LabObjectChem);
				this.labPHTest5.isMenuEnable = false;
			}
			else if (labObject.gmeObj == this.gmePHTest6)
			{
				this.labPHTest6 = (labObject as LabObjectChem);
				this.labPHTest6.isMenuEnable = false;
			}
		}
		Lab3D.mouseState = 0;
		_MessageTiShi_S._instance.ShowMessage("烧杯号对应的溶液只能分批倒入 ", "烧杯号对应的溶液只能分批倒入 ");
		// Alpha 0 marks a tube whose color has never been computed, so CheckShiGuan skips the
		// material write for it.
		for (int i = 0; i < this.colors.Length; i++)
		{
			this.colors[i] = new Color(0f, 0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Each tube gets its own timer and color slot by ref, so values built up inside CheckShiGuan
	/// persist across frames.
	/// </summary>
	private void LateUpdate()
	{
		this.CheckShiGuan(this.labShiGuan1, ref this.timers[0], ref this.colors[0]);
		this.CheckShiGuan(this.labShiGuan2, ref this.timers[1], ref this.colors[1]);
		this.CheckShiGuan(this.labShiGuan3, ref this.timers[2], ref this.colors[2]);
		this.CheckShiGuan(this.labShiGuan4, ref this.timers[3], ref this.colors[3]);
		this.CheckShiGuan(this.labShiGuan5, ref this.timers[4], ref this.colors[4]);
		this.CheckShiGuan(this.labShiGuan6, ref this.timers[5], ref this.colors[5]);
	}

	private void Update()
	{
		// The state acts as a latch: after it becomes 1, the check never runs again, so the
		// message appears only once.
		if (this.state != 0)
		{
			return;
		}
		// All six pH objects must hold liquid. The && chain stops at the first empty one.
		if (this.isCheckPH(this.labPHTest1) && this.isCheckPH(this.labPHTest2) && this.isCheckPH(this.labPHTest3) && this.isCheckPH(this.labPHTest4) && this.isCheckPH(this.labPHTest5) && this.isCheckPH(this.labPHTest6))
		{
			_MessageTiShi_S._instance.ShowMessage("烧杯中酸性过强，后续过程没有意义 ", "烧杯中酸性过强，后续过程没有意义 ");
			this.state = 1;
		}
	}

	private bool isCheckPH(LabObjectChem ph)
	{
		// Returns true only for a positive total liquid volume. An empty container gives false.
		return ph.chemContainer.all_yeti_tiji > 0f;
	}

	/// <summary>
	/// Acts on one tube per call. While the tube holds 硫酸 and is being shaken, this enables
	/// reaction and bubbles by content, builds up this tube's timer, lerps its color, and finally
	/// tints the tube's "材质1" material.
	/// </summary>
	private void CheckShiGuan(LabObjectChem labShiGuan, ref float timer, ref Color color)
	{
		// Both conditions are required. Otherwise reaction speed, bubbles, timer and color are
		// left as they were.
		if (labShiGuan.chemContainer.GetYPIndex("硫酸") != -1 && labShiGuan.labRongQi.isZhenDang)
		{
			ParticleSystem colouredBubbles = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "有色气泡").GetComponent<ParticleSystem>();
			Transform bubbleTransform = colouredBubbles.gameObject.transform;
			// Keeps the bubbles' local x and z and moves y to the cut plane height.
			bubbleTransform.localPosition = new Vector3(bubbleTransform.localPosition.x, labShiGuan.labRongQi.cutPlanePosition.y, bubbleTransform.localPosition.z);
			// Nothing in this method sets the speed back, so reaction continues after shaking
			// stops.
			labShiGuan.chemContainer.fanYingSpeed = 1f;
			// 硝酸 is tested first, then 醋酸, then 硫酸根, and the first match wins.
			if (labShiGuan.chemContainer.GetYPIndex("硝酸") != -1)
			{
				if (colouredBubbles.isPlaying)
				{
					colouredBubbles.Stop();
				}
				timer += Time.deltaTime;
				// Color.Lerp clamps t, so the tint reaches its end color after 2 seconds of
				// accumulated shaking. At timer = 1 s, t = 0.5 and alpha ≈ 0.196 + 0.5 × 0.392 ≈
				// 0.392. The timer only advances while this branch runs.
				color = Color.Lerp(new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), new Color(1f, 1f, 1f, 0.5882353f), timer / 2f);
			}
			else if (labShiGuan.chemContainer.GetYPIndex("醋酸") != -1)
			{
				colouredBubbles.Play();
				ParticleSystem colourlessBubbles = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "无色气泡").GetComponent<ParticleSystem>();
				// Queues 2E-05 into the 硫酸 slot of chendian_mol_add only while fewer than 5
				// colorless particles exist and that slot's chendian_mol is not positive.
				if (colourlessBubbles.particleCount < 5 && labShiGuan.chemContainer.chendian_mol[labShiGuan.chemContainer.GetYPIndex("硫酸")] <= 0f)
				{
					labShiGuan.chemContainer.chendian_mol_add[labShiGuan.chemContainer.GetYPIndex("硫酸")] = 2E-05f;
				}
				timer += Time.deltaTime;
				// Uses the same lerp and the same per-tube timer as the 硝酸 branch.
				color = Color.Lerp(new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), new Color(1f, 1f, 1f, 0.5882353f), timer / 2f);
			}
			else if (labShiGuan.chemContainer.GetYPIndex("硫酸根") != -1)
			{
				// This branch only plays bubbles and leaves timer and color unchanged.
				colouredBubbles.Play();
			}
		}
		// transform.Find looks for "滴管" among direct children. Once activated, the activeSelf
		// check skips this block, so the material picked at first match is kept. The priority
		// order here is 硫酸根, 醋酸, 硝酸, which differs from the bubble branches above.
		GameObject gmeObj = labShiGuan.gmeObj.transform.Find("滴管").gameObject;
		if (!gmeObj.activeSelf)
		{
			if (labShiGuan.chemContainer.GetYPIndex("硫酸根") != -1)
			{
				gmeObj.SetActive(true);
				gmeObj.GetComponent<MeshRenderer>().material = this.materialXiJieJing;
			}
			else if (labShiGuan.chemContainer.GetYPIndex("醋酸") != -1)
			{
				gmeObj.SetActive(true);
				gmeObj.GetComponent<MeshRenderer>().material = this.materialXiYiFen;
			}
			else if (labShiGuan.chemContainer.GetYPIndex("硝酸") != -1)
			{
				gmeObj.SetActive(true);
				gmeObj.GetComponent<MeshRenderer>().material = this.materialFeiZaoShui;
			}
		}
		// Skips tubes whose color was never lerped, so their material is not overwritten with a
		// transparent color.
		if (color.a == 0f)
		{
			return;
		}
		// Reading MeshRenderer.material gives this renderer its own material instance, so tinting
		// one tube leaves others sharing the asset unchanged.
		Material material = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "材质1").GetComponent<MeshRenderer>().material;
		material.color = color;
	}

	/// <summary>
	/// Resets Lab3D links and state first, then reloads the scene named in currentSceneName.
	/// </summary>
	public void CXSY()
	{
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}

	/// <summary>
	/// These are assigned in the inspector and matched against labObjs in Start to find the
	/// corresponding lab objects.
	/// </summary>
	public GameObject gmeShiGuan1;

	public GameObject gmeShiGuan2;

	public GameObject gmeShiGuan3;

	public GameObject gmeShiGuan4;

	public GameObject gmeShiGuan5;

	public GameObject gmeShiGuan6;

	public GameObject gmeShiJiPing1;

	public GameObject gmeShiJiPingDiGuan1;

	public GameObject gmeShiJiPing2;

	public GameObject gmeShiJiPingDiGuan2;

	public GameObject gmeShiJiPing3;

	public GameObject gmeShiJiPingDiGuan3;

	public GameObject gmeShiJiPing4;

	public GameObject gmeShiJiPingDiGuan4;

	public GameObject gmeShiJiPing5;

	public GameObject gmeShiJiPingDiGuan5;

	public GameObject gmePHTest1;

	public GameObject gmePHTest2;

	public GameObject gmePHTest3;

	public GameObject gmePHTest4;

	public GameObject gmePHTest5;

	public GameObject gmePHTest6;

	/// <summary>
	/// Applied to a tube's "滴管" child when it is first activated, chosen by which liquid the tube
	/// holds.
	/// </summary>
	public Material materialXiYiFen;

	public Material materialXiJieJing;

	public Material materialFeiZaoShui;

	/// <summary>
	/// Cached in Start from Lab3D.labObjs and used every frame without null checks.
	/// </summary>
	private LabObjectChem labShiGuan1;

	private LabObjectChem labShiGuan2;

	private LabObjectChem labShiGuan3;

	private LabObjectChem labShiGuan4;

	private LabObjectChem labShiGuan5;

	private LabObjectChem labShiGuan6;

	private LabObjectChem labShiJiPing1;

	private LabObjectChem labShiJiPingDiGuan1;

	private LabObjectChem labShiJiPing2;

	private LabObjectChem labShiJiPingDiGuan2;

	private LabObjectChem labShiJiPing3;

	private LabObjectChem labShiJiPingDiGuan3;

	private LabObjectChem labShiJiPing4;

	private LabObjectChem labShiJiPingDiGuan4;

	private LabObjectChem labShiJiPing5;

	private LabObjectChem labShiJiPingDiGuan5;

	private LabObjectChem labPHTest1;

	private LabObjectChem labPHTest2;

	private LabObjectChem labPHTest3;

	private LabObjectChem labPHTest4;

	private LabObjectChem labPHTest5;

	private LabObjectChem labPHTest6;

	/// <summary>
	/// timers and colors need six entries each, one per tube, indexed 0 to 5 in LateUpdate; they
	/// are allocated here with six entries each.
	/// </summary>
	private float[] timers = new float[6];

	/// <summary>
	/// One entry per tube. Alpha 0 means no tint has been computed for that tube yet.
	/// </summary>
	private Color[] colors = new Color[6];

	/// <summary>
	/// Starts at 0 and becomes 1 after the pH message is shown, which stops Update's check.
	/// </summary>
	private int state;
}
