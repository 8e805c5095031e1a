/*
 * Sets up a lab scene with three containers, then drives two particle systems each frame from each
 * tube's shaking state and contents. Start configures the camera, finds the particle objects under
 * gmeShiGuanRuanShui and gmeShiGuanYingshui, fills the containers found in Lab3D.labObjs and sets
 * several tube menu entries to -1. While a tube is still, Update keeps its emitter at the liquid
 * surface. While the tube is shaken and holds H2O, Update plays the emitter. When a system reaches
 * a fixed particle count, it is slowed and stops looping, and _RuanCount or _YinCount stops the
 * still-tube branch from moving that emitter again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_025_S : MonoBehaviour
{
	GameObject PsYin;
	GameObject PsRuan;
	GameObject Rposition;
	ParticleSystem PsR;
	ParticleSystem PsY;
	/// <summary>
	/// Each flag is set once its system hits the target count and never cleared, so from then on
	/// the still-tube branch leaves that emitter alone.
	/// </summary>
	bool _RuanCount,_YinCount;
	/// <summary>
	/// Rs becomes 1 together with _RuanCount and turns on the sinking step further down in Update.
	/// </summary>
	int Rs,Ys;
	void Start()
	{
		Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
		Lab3D.labScene.initCamrea(GameObject.Find("Direct Light").GetComponent<Camera>(), 1);
        PsRuan = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanRuanShui, "rusuan_fx_13_4_1");//软水喷粒子
        PsR = PsRuan.GetComponent<ParticleSystem>();
		PsYin =Lab3D.GetChildGameObjectStartsWith(gmeShiGuanYingshui,"suan_fx_13_8_1");//硬水喷粒子
		PsY = PsYin.GetComponent<ParticleSystem>();
		
		// Rposition's x and z are where the soft-tube emitter is placed while shaking; its y
		// follows the emitter while the tube is still.
		Rposition = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanRuanShui, "fx_13_7_0_update_1");

		Lab3D.currentSceneName = "chm_chu_025_ziXiaoShuYan";
        Lab3D.currentSceneTitleName = "用硬水膏和软水膏检验硬水和软水";
        Lab3D.currentSceneNotesName = "通过实验探究硬水和软水的特性";
        Lab3D.titleNamePY = "ziXiaoShuYan";

        // Matching is by reference against the Inspector-settable fields. Both tubes must be in
        // labObjs, since LabShiGuanYing and LabShiGuanRuan are dereferenced right after the loop.
        foreach (LabObject item in Lab3D.labObjs)
        {
			if (item.gmeObj == gmeFeiZaoShui)//未知(废皂水)水
            {
                LabFeiZaoShui = item as LabObjectChem;
                LabFeiZaoShui.chemContainer.AddYP("H2O", 1.8f);
                LabFeiZaoShui.chemContainer.AddYP("H2O", 1);
				LabFeiZaoShui.labRongQi.speedXiShuQD=1f;

			}
            else if (item.gmeObj == gmeShiGuanRuanShui)//软水
            {
                LabShiGuanRuan = item as LabObjectChem;
                LabShiGuanRuan.chemContainer.AddYP("H2O", 0.6f);
            }
            else if (item.gmeObj == gmeShiGuanYingshui)//硬水
            {
                LabShiGuanYing = item as LabObjectChem;
				LabShiGuanYing.chemContainer.AddYP("H2O", 0.6f);
				LabShiGuanYing.chemContainer.AddYP("H2O", 0.2f);
				LabShiGuanYing.chemContainer.AddYP("PbO5N2H6", 0.2f);
            }
        }

		BiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeFeiZaoShui, "BiaoQian");


		// Zero holds the hard tube's contents unreacted; Update raises it to 0.001 only while that
		// tube is shaken.
		LabShiGuanYing.chemContainer.fanYingSpeed = 0;

		LabShiGuanYing.labMenu.iMenuState[1] = -1;
		LabShiGuanYing.labMenu.iMenuState[5] = -1;
		LabShiGuanYing.labMenu.iMenuState[6] = -1;
		LabShiGuanYing.labMenu.iMenuState[7] = -1;
		LabShiGuanYing.labMenu.iMenuState[0] = -1;

		LabShiGuanRuan.labMenu.iMenuState[1] = -1;
		LabShiGuanRuan.labMenu.iMenuState[5] = -1;
		LabShiGuanRuan.labMenu.iMenuState[6] = -1;
		LabShiGuanRuan.labMenu.iMenuState[7] = -1;
		LabShiGuanRuan.labMenu.iMenuState[0] = -1;

		LabShiGuanYing.isMenuAutoControl = false;
		LabShiGuanRuan.isMenuAutoControl = false;

	}
	void Update()
	{
		BiaoQian_Rotate(LabFeiZaoShui, BiaoQian);
		if (!LabShiGuanRuan.labRongQi.isZhenDang)
		{
			// The 0.00075141 offset places the emitter just under the surface: liquidHeight 0.05
			// with tube y 1.0 gives y 1.04924859.
			PsRuan.transform.position = new Vector3(PsRuan.transform.position.x, LabShiGuanRuan.labRongQi.liquidHeight + gmeShiGuanRuanShui.transform.position.y - 0.00075141f, PsRuan.transform.position.z);
			Rposition.transform.position = new Vector3(Rposition.transform.position.x, PsRuan.transform.position.y, Rposition.transform.position.z);
		}
		if (!LabShiGuanYing.labRongQi.isZhenDang)
		{
			// FixPs reads the liquid height from LabShiGuanYing whatever tube is passed in.
			FixPs(gmeShiGuanYingshui, PsYin);
		}
		// Reassigned every frame, so the cap is 0.1633338 again at the start of each Update.
		LabShiGuanYing.labRongQi.maxHeightQD = 0.1633338f;
		LabShiGuanRuan.labRongQi.maxHeightQD = 0.1633338f;
		// Only a frame with exactly 315 particles triggers this. Because of the else-if, the 216
		// check for the hard tube runs only in frames where the soft count is not 315.
		if (PsR.particleCount == 315)//产生了泡沫
		{
			_RuanCount = true;
			PsR.playbackSpeed = 0.1f;
			PsR.loop = false;
			Rs = 1;
		}
		else if (PsY.particleCount == 216)
		{
			_YinCount = true;
			PsY.playbackSpeed = 0.1f;
			PsY.loop = false;
			Ys = 1;
		}
		// While the count decays (1 to 314), the emitter sinks 0.0000009 per frame and recenters
		// on the tube's x and z; at 60 frames per second that is 0.000054 per second.
		if (Rs == 1 && PsR.particleCount < 315 && PsR.particleCount > 0)
		{
			float i = PsRuan.transform.position.y - 0.0000009f;
			PsRuan.transform.position = new Vector3(gmeShiGuanRuanShui.transform.position.x, i, gmeShiGuanRuanShui.transform.position.z);
		}
		if (LabShiGuanRuan.labRongQi.isZhenDang)
		{
			bool hasRuan = false;
			// Scans every entry; any H2O entry enables playback, and an empty yp leaves hasRuan
			// false so nothing plays.
			for (int i = 0; i <= LabShiGuanRuan.chemContainer.yp.Count - 1; i++)
			{
				if (LabShiGuanRuan.chemContainer.yp[i].symbol == "H2O")
				{
					hasRuan = true;
				}
			}
			if (hasRuan)
			{
				PsR.playbackSpeed = 1;
				PsRuan.transform.position = new Vector3(Rposition.transform.position.x, LabShiGuanRuan.labRongQi.liquidHeight + gmeShiGuanRuanShui.transform.position.y - 0.00075141f, Rposition.transform.position.z);
				PsR.Play();
			}
		}
		else if (!_RuanCount)
		{
			PsRuan.transform.position = new Vector3(gmeShiGuanRuanShui.transform.position.x, LabShiGuanRuan.labRongQi.liquidHeight + gmeShiGuanRuanShui.transform.position.y - 0.00075141f, gmeShiGuanRuanShui.transform.position.z);
			PsY.playbackSpeed = 0.1f;
		}
		if (LabShiGuanYing.labRongQi.isZhenDang)
		{
			bool hasYing = false;
			for (int i = 0; i <= LabShiGuanYing.chemContainer.yp.Count - 1; i++)
			{
				if (LabShiGuanYing.chemContainer.yp[i].symbol == "H2O")
				{
					hasYing = true;
				}
			}
			if (hasYing)
			{
				// The reaction runs only during shaking; the else branch sets it back to zero on
				// every still frame.
				LabShiGuanYing.chemContainer.fanYingSpeed = 0.001f;
				PsY.playbackSpeed = 1f;
				PsY.Play();
			}
		}
		else
		{
			LabShiGuanYing.chemContainer.fanYingSpeed = 0;
			if (!_YinCount)
			{
				// Unlike the soft-tube emitter, no offset is subtracted here, so it sits exactly
				// at the surface.
				PsYin.transform.position = new Vector3(gmeShiGuanYingshui.transform.position.x, LabShiGuanYing.labRongQi.liquidHeight + gmeShiGuanYingshui.transform.position.y, gmeShiGuanYingshui.transform.position.z);
				PsY.playbackSpeed = 0.1f;
			}
		}
	}
	/// <summary>
	/// Registers Lab in labObjs and builds a five-entry menu; entries 3 and 4 keep the default
	/// state 0 and null text.
	/// </summary>
	private void ShiGuanMenu(LabObjectChem Lab, GameObject game)
    {
        Lab3D.labObjs.Add(Lab);
        Lab.labMenu = new LabMenu();
        Lab.labMenu.iCount = 5;
        Lab.labMenu.iMenuState = new int[5];
        Lab.labMenu.strMenu = new string[5];
        Lab.labMenu.iMenuState[2] = 2;
        Lab.labMenu.strMenu[2] = "取出试管";
        Lab.labMenu.iMenuState[1] = 2;
        Lab.labMenu.strMenu[0] = "往播放";
        Lab.isMenuEnable = true;

        Lab.labMenu.iMenuState[0] = 1;
        Lab.labMenu.strMenu[1] = "往回放";

        Lab.settingDialogName = "setShijiaru";

        // Position scales with child fx_13_7_2_1: a localScale of 0.024 by 0.02146 gives (30, 30,
        // 0), and double that scale gives (60, 60, 0).
        Lab.labMenu.menuPosition = new Vector3(30 * Lab3D.GetChildGameObjectStartsWith(game , "fx_13_7_2_1").transform.localScale.x / 0.024f, 30 * Lab3D.GetChildGameObjectStartsWith(game, "fx_13_7_2_1").transform.localScale.y / 0.02146f, 0);
    }
	/// <summary>
	/// Resets Lab3D through Init1 before reloading the scene by name, which restarts the
	/// experiment.
	/// </summary>
	public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_025_ziXiaoShuYan");
    }
	private void FixPs(GameObject gmeShiGuan, GameObject Ps)
    {
        Ps.transform.position = new Vector3(gmeShiGuan.transform.position.x, LabShiGuanYing.labRongQi.liquidHeight + gmeShiGuan.transform.position.y, gmeShiGuan.transform.position.z);
    }
	/// <summary>
	/// Called every frame, so the label turns 270 degrees about Y while isQingDao is set and
	/// returns to zero as soon as it clears.
	/// </summary>
	private void BiaoQian_Rotate(LabObjectChem Labobj,GameObject gameBiaoQian)
    {
		if(!Labobj.labRongQi.isQingDao)
        {
            gameBiaoQian.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            gameBiaoQian.transform.localEulerAngles = new Vector3(0, 270,0);
        }
    }
	/// <summary>
	/// Public, so these can be set in the Unity Inspector; Start compares them with each
	/// LabObject.gmeObj.
	/// </summary>
	public GameObject gmeFeiZaoShui;
	public GameObject gmeShiGuanYingshui;
	public GameObject gmeShiGuanRuanShui;
	GameObject BiaoQian;
	LabObjectChem LabShiGuanYing;
    LabObjectChem LabShiGuanRuan;
    LabObjectChem LabFeiZaoShui;
}
