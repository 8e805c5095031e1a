/*
 * Sets up and runs one Unity chemistry lab scene. Start configures the camera and scene globals,
 * binds each Lab3D.labObjs entry to its scene object by GameObject reference, preloads reagents
 * and locks menu entries. Update then runs every frame: it sets the reaction speed of labShiGuan,
 * moves liquid from labShaoBei into labShiGuan while labShiGuan is inverted with its mouth under
 * the surface, and advances the state field that decides which prompts appear. CXSY resets Lab3D
 * and reloads the current scene.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

// Token: 0x02000007 RID: 7
public class chm_zenvano_032_S : MonoBehaviour
{
	public GameObject gmeShiGuan;

	public GameObject gmeShaoBei;

	public GameObject gmeShiJiPingPinHong;

	public GameObject gmeShiJiPingDiGuanPinHong;

	public GameObject gmeShiGuanZhiJia;

	public GameObject gmePHShiZhi;

	public GameObject gmeBiSeKa;

	public GameObject gmeShiGuan2;

	private LabObjectChem labShiGuan;

	private LabObjectChem labShaoBei;

	private LabObjectChem labShiJiPingPinHong;

	private LabObjectChem labShiJiPingDiGuanPinHong;

	private LabObjectChem labPHShiZhi;

	private LabObject labBiSeKa;

	private LabObjectChem labShiGuan2;

	private GameObject shiGuanKou;

	private bool isFirstAddWater;

	/// <summary>
	/// Progress marker that starts at 0; Update sets it to 1, 2, 3, 4, 5 or 10, and most prompts
	/// fire only on one specific transition, so each shows once.
	/// </summary>
	private int state;

	public GameObject buttonCXSY;

	// Token: 0x0600001D RID: 29 RVA: 0x00002914 File Offset: 0x00000B14
	private void Awake()
	{
		// The "koubu" child is looked up once here, and Update tests its world position against
		// containers every frame.
		this.shiGuanKou = global::Lab3D.GetChildGameObjectByName(this.gmeShiGuan, "koubu");
	}

	// Token: 0x0600001E RID: 30 RVA: 0x00002930 File Offset: 0x00000B30
	private void Start()
	{
		global::Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.25f, -0.62f);
		global::Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.2f, 0f);
		global::Lab3D.labScene.initfieldOfView1 = 60f;
		global::Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		// Camera slot 1 reads the initial position, look-at, field of view and colour assigned
		// just above, so those assignments must come first.
		global::Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);
		global::Lab3D.environmentQiTi = "用小药匙取适量（约0.1g）硫酸亚铁固体放入试管，再边振荡边逐滴加入2.5mol/L氢氧化钠溶液直至过量。";
		global::Lab3D.currentSceneName = "ge_032_S";
		global::Lab3D.currentSceneTitleName = "硫酸亚铁和氢氧化钠反应";
		global::Lab3D.currentSceneNotesName = "chm_ge_032_S";
		global::Lab3D.titleNamePY = "先加液，再加固";
		this.buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
		// Objects are matched by GameObject reference. Update dereferences labShiGuan and
		// labPHShiZhi without a null check, so both objects must be present in labObjs.
		foreach (LabObject labObject in global::Lab3D.labObjs)
		{
			if (labObject.gmeObj == this.gmeShiGuan)
			{
				this.labShiGuan = (labObject as LabObjectChem);
				this.labShiGuan.chemContainer.fanYingSpeed = 0.01f;
				this.labShiGuan.labRongQi.speedXiShuQD = 1f;
			}
			else if (labObject.gmeObj == this.gmeShaoBei)
			{
				for (int i = 0; i < labObject.labMenu.iCount; i++)
				{
					labObject.labMenu.iMenuState[i] = -1;
				}
				this.labShaoBei = (labObject as LabObjectChem);
				this.labShaoBei.chemContainer.AddYP("硫酸亚铁", 5f);
			}
			else if (labObject.gmeObj == this.gmeShiJiPingPinHong)
			{
				for (int j = 0; j < labObject.labMenu.iCount; j++)
				{
					labObject.labMenu.iMenuState[j] = 0;
				}
				this.labShiJiPingPinHong = (labObject as LabObjectChem);
				this.labShiJiPingPinHong.chemContainer.AddYP("氢氧化钠", 0.1f);
				this.labShiJiPingPinHong.chemContainer.AddYP_By_ml("硫酸亚铁", 50f);
			}
			else if (labObject.gmeObj == this.gmeShiJiPingDiGuanPinHong)
			{
				this.labShiJiPingDiGuanPinHong = (labObject as LabObjectChem);
				this.labShiJiPingDiGuanPinHong.chemContainer.AddYP("氢氧化钠", 0.004f);
				this.labShiJiPingDiGuanPinHong.chemContainer.AddYP_By_ml("硫酸亚铁", 2f);
			}
			else if (labObject.gmeObj == this.gmePHShiZhi)
			{
				this.labPHShiZhi = (labObject as LabObjectChem);
				this.labPHShiZhi.isMenuEnable = false;
			}
			else if (labObject.gmeObj == this.gmeBiSeKa)
			{
				this.labBiSeKa = labObject;
				this.labBiSeKa.isMenuEnable = false;
			}
			else if (labObject.gmeObj == this.gmeShiGuan2)
			{
				// The loop starts at index 2, so the first two menu entries keep their existing
				// state.
				for (int k = 2; k < labObject.labMenu.iCount; k++)
				{
					labObject.labMenu.iMenuState[k] = -1;
				}
				this.labShiGuan2 = (labObject as LabObjectChem);
				this.labShiGuan2.isMenuEnable = false;
			}
		}
		global::_MessageTiShi_S._instance.ShowMessage("实验步骤", "向主菜单中选择正确的操作...");
		global::Lab3D.mouseState = 0;
		// Unity's Invoke calls the method by its string name after one second, so renaming that
		// method breaks the call without a compile error.
		base.Invoke("CheckMenuState", 1f);
	}

	// Token: 0x0600001F RID: 31 RVA: 0x00002CAC File Offset: 0x00000EAC
	private void Update()
	{
		// Shaking or a temperature above 25 gives speed 1; otherwise the speed is 0.01, a hundred
		// times slower. This is recomputed every frame, so it overrides the value set in Start.
		if (this.labShiGuan.labRongQi.isZhenDang || this.labShiGuan.chemContainer.wendu > 25f)
		{
			this.labShiGuan.chemContainer.fanYingSpeed = 1f;
		}
		else
		{
			this.labShiGuan.chemContainer.fanYingSpeed = 0.01f;
		}
		if (this.labShiGuan.labRongQi.isDaoZhi)
		{
			float waterDistance;
			// waterDistance is the mouth's height relative to the liquid surface of the container it sits
			// in; zero or below means the mouth is at or under the surface.
			LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labShiGuan, this.shiGuanKou.transform.position, out waterDistance);
			if (labObjectChem != null && labObjectChem.name.StartsWith("ShaoBei"))
			{
				if (waterDistance <= 0f)
				{
					this.labShiGuan.labRongQi.isDaoZhiAndInWater = true;
					this.labShiGuan.isMenuEnable = false;
					if (this.labShiGuan.linkedBys.Count == 0)
					{
						if (this.labShiGuan.chemContainer.GetYPIndex("SO2") != -1 && this.labShiGuan.chemContainer.yp_tiji[this.labShiGuan.chemContainer.GetYPIndex("SO2")] > 0f)
						{
							// The limit is two thirds of fMaxV scaled by 1e6. For example, an
							// fMaxV of 0.00003 gives 30 ml, so filling continues only while the
							// liquid is below 20.
							if (this.labShiGuan.chemContainer.all_yeti_tiji < this.labShiGuan.chemContainer.fMaxV * 2f / 3f * 1E+06f)
							{
								// Both amounts are scaled by deltaTime, so the rates are per
								// second regardless of frame rate: at 60 fps the tube gains 1/60
								// ml and the beaker loses 1/240 ml each frame.
								this.labShiGuan.chemContainer.AddYP_By_ml("硫酸亚铁", 1f * Time.deltaTime);
								this.labShaoBei.chemContainer.AddYP_By_ml("硫酸亚铁", -0.25f * Time.deltaTime);
								if (this.state == 1)
								{
									WaringMessage._instance.ShowMessageJinZenvano("请将试管放在滴管上！");
									this.state = 2;
								}
							}
							else
							{
								global::_MessageTiShi_S._instance.ShowMessage("操作失败", "滴入试管的液体不能超过试管的2/3体积，请更换滴瓶！");
								if (this.state == 2)
								{
									WaringMessage._instance.ShowMessageTiShi("试管中未装有固体药品！");
								}
								this.state = 3;
								LabRongQi.ToStandardAPGasDX(this.labShiGuan.chemContainer);
							}
						}
						else
						{
							global::_MessageTiShi_S._instance.ShowMessage("操作失败", "滴入试管的液体不能超过试管的2/3体积，请更换滴瓶！");
							if (this.state == 2)
							{
								WaringMessage._instance.ShowMessageTiShi("试管中未装有固体药品！");
							}
							this.state = 3;
						}
					}
					else if (this.labShiGuan.chemContainer.all_yeti_tiji < 0.001f && this.labShiGuan.linkedBys.Count > 0 && this.labShiGuan.chemContainer.GetYPIndex("SO2") != -1 && this.labShiGuan.chemContainer.yp_tiji[this.labShiGuan.chemContainer.GetYPIndex("SO2")] > 0f && waterDistance <= -0.01f)
					{
						global::_MessageTiShi_S._instance.ShowMessage("试管", "正在加热中，为防止意外，已锁住试管！");
						if (this.state == 0)
						{
							WaringMessage._instance.ShowMessageTiShi("要想加入试管，需将滴管扶置于试管上方！");
						}
						this.state = 1;
					}
				}
				else
				{
					this.labShiGuan.labRongQi.isDaoZhiAndInWater = false;
					// The menu is re-enabled only when this component's own GameObject has no
					// parent.
					if (base.gameObject.transform.parent == null)
					{
						this.labShiGuan.isMenuEnable = true;
					}
				}
			}
		}
		// While the reagent is present in labPHShiZhi's container, this branch forces state to 4
		// and re-shows the step message every frame, ahead of the other checks.
		if (this.labPHShiZhi.chemContainer.GetYPIndex("氢氧化钠") != -1)
		{
			this.state = 4;
			global::_MessageTiShi_S._instance.ShowMessage("实验步骤", "向主菜单中选择正确的操作...");
		}
		else if (this.state == 3 && !this.labShiGuan.labRongQi.isDaoZhi)
		{
			WaringMessage._instance.ShowMessageTiShi("紫色石蕊试液滴入试管后，试液变红色。只好换用pH试纸了...");
			this.state = 10;
		}
		// In states 4 and 5, when less than 3 liquid remains, speedXiShuQD drops to 0.1, one tenth
		// of the value set in Start.
		if ((this.state == 4 || this.state == 5) && this.labShiGuan.chemContainer.all_yeti_tiji < 3f)
		{
			this.labShiGuan.labRongQi.speedXiShuQD = 0.1f;
		}
		// Moving from state 4 to 5 makes this message show on the transition rather than being
		// gated by a later check.
		if (this.labShiGuan.chemContainer.GetYPIndex("氢氧化钠") != -1 && this.labShiGuan.chemContainer.GetYPIndex("氢氧化钠") != -1 && this.state == 4)
		{
			this.state = 5;
			global::_MessageTiShi_S._instance.ShowMessage("实验C312", "enzhuLabel: 【问题3】按照实验操作流程，在步骤3时，两种方案在操作上最大区别是：“C312”，在步骤4时，滴入NaOH溶液时的操作不同是：“C3120”。");
		}
	}

	// Token: 0x06000020 RID: 32 RVA: 0x000030F4 File Offset: 0x000012F4
	public void CXSY()
	{
		// Links are removed and Lab3D is reinitialised before the reload, so the reloaded scene's
		// Start rebuilds everything from a reset state.
		global::Lab3D.RemoveAllLinkeds();
		global::Lab3D.Init1();
		SceneManager.LoadScene(global::Lab3D.currentSceneName);
	}

	// Token: 0x06000021 RID: 33 RVA: 0x00003118 File Offset: 0x00001318
	private void AddSO2()
	{
		// The container is cleared first, so it ends up holding only SO2, filled to its full
		// capacity of fMaxV scaled by 1e6 in ml.
		this.labShiGuan.chemContainer.ClearYP();
		this.labShiGuan.chemContainer.AddYP_By_ml("SO2", this.labShiGuan.chemContainer.fMaxV * 1E+06f);
	}
}
