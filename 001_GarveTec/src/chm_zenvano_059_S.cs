/*
 * Sets up a Unity chemistry lab scene, then checks the crucible, two beakers and the funnel every
 * frame for the reagent "固态有机物X4", to show warnings or drive a stirring and precipitate effect.
 * Start matches each inspector-assigned GameObject against Lab3D.labObjs. It caches the matching
 * lab wrapper, fills the reagent bottles and limits menus. Update dereferences the cached
 * crucible, funnel and two beaker wrappers, so Start must find each of them. CheckShaoBei moves
 * one shared glass rod and overwrites two shared fields for whichever beaker it checks. CXSY
 * reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class chm_zenvano_059_S : MonoBehaviour
{
    public GameObject gmeShaobei;
    public GameObject gmeShaobei2;
    public GameObject gmeShaobei3;
    public GameObject gmeLiangTong;
    public GameObject gmeShiJiPingH2SO4;
    public GameObject gmeShiJiPingDiGuanH2SO4;
    public GameObject gmeShiJiPingH2O;
    public GameObject gmeShiJiPingDiGuanH2O;
    public GameObject gmeShiJiPingC2H5OH;
    public GameObject gmeShiJiPingDiGuanC2H5OH;
    public GameObject gmeShiJiPingDianFen;
    public GameObject gmeShiJiPingDiGuanDianFen;
    public GameObject gmeShiJiPingH2O2;
    public GameObject gmeShiJiPingDiGuanH2O2;
    public GameObject gmeLouDou;
    public GameObject gmeGanGuo;
    public GameObject gmeTieJiaTai;
    public GameObject gmeBoLiBang;

    private LabObjectChem labShaoBei;
    private LabObjectChem labShaobei2;
    private LabObjectChem labShaobei3;
    private LabObjectChem labLiangTong;
    private LabObjectChem labShiJiPingH2SO4;
    private LabObjectChem labShiJiPingDiGuanH2SO4;
    private LabObjectChem labShiJiPingH2O;
    private LabObjectChem labShiJiPingDiGuanH2O;
    private LabObjectChem labShiJiPingC2H5OH;
    private LabObjectChem labShiJiPingDiGuanC2H5OH;
    private LabObjectChem labShiJiPingDianFen;
    private LabObjectChem labShiJiPingDiGuanDianFen;
    private LabObjectChem labShiJiPingH2O2;
    private LabObjectChem labShiJiPingDiGuanH2O2;
    private LabObjectChem labLouDou;
    private LabObjectChem labGanGuo;
    private LabObject labTieJiaTai;
    private LabObjectChem labBoLiBang;

    private int state;

    private GameObject boLiBangJiaoBan;
    private ParticleSystem psShaoBeiFennerelDianTypeA;
    public GameObject buttonCXSY;

	void Start()
	{
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.27f, -0.59f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.21f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

		Lab3D.currentSceneName = "chemSceneZenvano059";
        Lab3D.currentSceneTitleName = "验证性实验 少量乙醇的燃烧";
		Lab3D.currentSceneNotesName = "Zenvano_059";
		Lab3D.titleNamePY = "硫酸、类类化合物（尤其是淀粉）发生的聚沉现象";

		buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        // Objects are matched by reference. Any field with no matching object leaves its wrapper
        // null, and the `as LabObjectChem` cast also gives null for an object that is not that
        // type.
        foreach (LabObject lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeShaobei)
            {
                labShaoBei = lab as LabObjectChem;
                labShaoBei.isMenuEnable = false;
                labShaoBei.labRongQi.speedXiShuQD = 5;
            }

            if (lab.gmeObj == gmeShaobei2)
            {
                // Menu entries from index 2 upward are set to 0 and the first two are left alone;
                // with iCount 5, indices 2, 3 and 4 change.
                for (int i = 2; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = 0;
                }
                labShaobei2 = lab as LabObjectChem;
                labShaobei2.labRongQi.speedXiShuQD = 5;
            }

            if (lab.gmeObj == gmeShaobei3)
            {
                for (int i = 2; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = 0;
                }
                labShaobei3 = lab as LabObjectChem;
                // Only the third beaker gets isHydrogenion, so the two beakers that CheckShaoBei
                // handles are not set up the same way.
                labShaobei3.chemContainer.isHydrogenion = true;
                labShaobei3.labRongQi.speedXiShuQD = 5;
            }

            if (lab.gmeObj == gmeLiangTong)
            {
                for (int i = 2; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = 0;
                }
                labLiangTong = lab as LabObjectChem;
                labLiangTong.labRongQi.speedXiShuQD = 5;
            }

            if (lab.gmeObj == gmeShiJiPingH2SO4)
            {
                labShiJiPingH2SO4 = lab as LabObjectChem;
                // Each dropper bottle keeps the same ratio as its large bottle. Sulfuric acid is
                // 0.15/50 and 0.006/2, both 0.003 per ml. Hydrochloric acid is 0.1/50 and 0.004/2,
                // both 0.002 per ml. Peroxide is 1.5/50 and 0.06/2, both 0.03 g per ml.
                labShiJiPingH2SO4.chemContainer.AddYP("硫酸", 0.15f);
                labShiJiPingH2SO4.chemContainer.AddYP_By_ml("去离子水", 50);
            }

            if (lab.gmeObj == gmeShiJiPingDiGuanH2SO4)
            {
                labShiJiPingDiGuanH2SO4 = lab as LabObjectChem;
                labShiJiPingDiGuanH2SO4.chemContainer.AddYP("硫酸", 0.006f);
                labShiJiPingDiGuanH2SO4.chemContainer.AddYP_By_ml("去离子水", 2);
            }

            if (lab.gmeObj == gmeShiJiPingH2O)
            {
                labShiJiPingH2O = lab as LabObjectChem;
                labShiJiPingH2O.chemContainer.AddYP_By_ml("去离子水", 50);
                labShiJiPingH2O.labRongQi.speedXiShuQD = 5;
            }

            if (lab.gmeObj == gmeShiJiPingDiGuanH2O)
            {
                labShiJiPingDiGuanH2O = lab as LabObjectChem;
                labShiJiPingDiGuanH2O.chemContainer.AddYP_By_ml("去离子水", 2);
            }

            if (lab.gmeObj == gmeShiJiPingC2H5OH)
            {
                labShiJiPingC2H5OH = lab as LabObjectChem;
                labShiJiPingC2H5OH.chemContainer.AddYP_By_ml("C_99_294", 50);
            }

            if (lab.gmeObj == gmeShiJiPingDiGuanC2H5OH)
            {
                labShiJiPingDiGuanC2H5OH = lab as LabObjectChem;
                labShiJiPingDiGuanC2H5OH.chemContainer.AddYP_By_ml("C_99_294", 2);
            }

            if (lab.gmeObj == gmeShiJiPingDianFen)
            {
                labShiJiPingDianFen = lab as LabObjectChem;
                labShiJiPingDianFen.chemContainer.AddYP_By_ml("去离子水", 50);
                labShiJiPingDianFen.chemContainer.AddYP("盐酸", 0.1f);
            }

            if (lab.gmeObj == gmeShiJiPingDiGuanDianFen)
            {
                labShiJiPingDiGuanDianFen = lab as LabObjectChem;
                labShiJiPingDiGuanDianFen.chemContainer.AddYP_By_ml("去离子水", 2);
                labShiJiPingDiGuanDianFen.chemContainer.AddYP("盐酸", 0.004f);
            }

            if (lab.gmeObj == gmeShiJiPingH2O2)
            {
                labShiJiPingH2O2 = lab as LabObjectChem;
                labShiJiPingH2O2.chemContainer.AddYP_By_ml("去离子水", 50);
                labShiJiPingH2O2.chemContainer.AddYP_By_g("过氧化氢F2", 1.5f);
            }

            if (lab.gmeObj == gmeShiJiPingDiGuanH2O2)
            {
                labShiJiPingDiGuanH2O2 = lab as LabObjectChem;
                labShiJiPingDiGuanH2O2.chemContainer.AddYP_By_ml("去离子水", 2);
                labShiJiPingDiGuanH2O2.chemContainer.AddYP_By_g("过氧化氢F2", 0.06f);
            }

            if (lab.gmeObj == gmeLouDou)
            {
                labLouDou = lab as LabObjectChem;
                labLouDou.isMenuEnable = false;
            }

            if (lab.gmeObj == gmeGanGuo)
            {
                labGanGuo = lab as LabObjectChem;
                // GetComponentInChildren takes the first CanBeFired_S found on the crucible or its
                // children; a crucible without one throws here.
                labGanGuo.gmeObj.GetComponentInChildren<CanBeFired_S>().ColdSpeed = 10;
                labGanGuo.isMenuEnable = false;
            }

            if (lab.gmeObj == gmeTieJiaTai)
            {
                labTieJiaTai = lab;
                labTieJiaTai.intDates[0] = 0;
                labTieJiaTai.isMenuEnable = false;
            }

            if (lab.gmeObj == gmeBoLiBang)
            {
                labBoLiBang = lab as LabObjectChem;
            }
        }

        _MessageTiShi_S._instance.ShowMessage("点击物品，拖动物品，按住鼠标可以旋转视角，鼠标滚轮可以缩放视角", "操作提示");

        Lab3D.mouseState = 0;
	}

	void Update()
	{
		// GetYPIndex returns -1 for an absent reagent, so this check comes before yp_mol is
		// indexed. The message repeats every frame while the amount is above 0.01 and the
		// temperature is below 50; for example, 0.02 at 40 degrees triggers it.
		if (labGanGuo.chemContainer.GetYPIndex("固态有机物X4") != -1)
		{
			if (labGanGuo.chemContainer.yp_mol[labGanGuo.chemContainer.GetYPIndex("固态有机物X4")] > 0.01f)
			{
				if (labGanGuo.chemContainer.wendu < 50)
				{
					_MessageTiShi_S._instance.ShowMessage("做固体药品与液体药品反应的实验时，试管加热受热温度必须要按要求。才能使固体药品降解，生成二氧化碳、水", 
                                                          "操作错误");
				}
			}
		}

		// Both checks share boLiBangJiaoBan and psShaoBeiFennerelDianTypeA, so after this pair
		// those fields hold the third beaker's objects.
		CheckShaoBei(labShaobei2);
		CheckShaoBei(labShaobei3);

		// The funnel warning needs only the presence of both reagents, at any amount, and repeats
		// every frame.
		if (labLouDou.chemContainer.GetYPIndex("固态有机物X4") != -1)
		{
			if (labLouDou.chemContainer.GetYPIndex("二氧化锰") != -1)
			{
				_MessageTiShi_S._instance.ShowMessage("做实验时不要向物质（尤其散状固态物，如瓜子、花生等各种粉末状东西）吹气", 
                                                      "操作错误");
			}
		}
	}

	public void CXSY()
	{
		Lab3D.Init1();
		// Unity finishes LoadScene on a later frame, so RemoveAllLinkeds still runs before the
		// reloaded scene's Start.
		SceneManager.LoadScene(Lab3D.currentSceneName);
		Lab3D.RemoveAllLinkeds();
	}

	private void CheckShaoBei(LabObjectChem lab)
	{
		// Both child lookups run before the early returns, so every beaker passed in must have
		// children named BoLiBangJiaoBanArea and FennerelDianEff, even when it is empty.
		boLiBangJiaoBan = Lab3D.GetChildGameObjectByName(lab.gmeObj, "BoLiBangJiaoBanArea");
		psShaoBeiFennerelDianTypeA = Lab3D.GetChildGameObjectByName(lab.gmeObj, "FennerelDianEff").GetComponent<ParticleSystem>();

		// Nothing below runs unless the beaker holds both "固态有机物X4" and "去离子水".
		if (lab.chemContainer.GetYPIndex("固态有机物X4") == -1)
		{
			return;
		}

		if (lab.chemContainer.GetYPIndex("去离子水") == -1)
		{
			return;
		}

		if (lab.chemContainer.GetYPIndex("二氧化锰") != -1)
		{
			// Stirring stops only when "二氧化锰" exceeds 0.004 and stirring is active. The stir area
			// is hidden, the rod drops to 0.005 above the beaker's origin, and limitEXType becomes
			// 1. A trace amount at or below 0.004 neither stops nor starts stirring.
			if (lab.chemContainer.yp_mol[lab.chemContainer.GetYPIndex("二氧化锰")] > 0.004f)
			{
				if (lab.labRongQi.isJiaoBan)
				{
					boLiBangJiaoBan.SetActive(false);
					gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x, lab.gmeObj.transform.position.y + 0.005f, gmeBoLiBang.transform.position.z);
					labBoLiBang.limitEXType = 1;
					lab.labRongQi.isJiaoBan = false;
				}
			}
		}
		else
		{
			// This branch is reached only when "二氧化锰" is absent. Above 30 degrees it turns
			// stirring on and sends the rod to y = 1000, keeping its x and z.
			if (lab.chemContainer.wendu > 30)
			{
				boLiBangJiaoBan.SetActive(true);
				gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x, 1000, gmeBoLiBang.transform.position.z);
				lab.labRongQi.isJiaoBan = true;
			}
		}

		if (lab.chemContainer.wendu > 98)
		{
			// The amount added scales with frame time, 0.001 per second. From zero, about 4
			// seconds above 98 degrees pass 0.004, and the next frame's check above then ends
			// stirring.
			lab.chemContainer.AddYP("二氧化锰", 0.001f * Time.deltaTime);
		}

		// While stirring or at 100 degrees or more, the particle count acts as a cap. Below 500
		// the precipitate add rate is set to 0.0002; at 500 or more the reduce rate is set to
		// 0.0001. The return keeps the faster reduction below from also applying.
		if (lab.labRongQi.isJiaoBan || lab.chemContainer.wendu >= 100)
		{
			if (psShaoBeiFennerelDianTypeA.particleCount < 500)
			{
				// These lines assign a rate rather than adding to one, so each frame overwrites
				// the previous value. The index is not -1 here because the early return already
				// confirmed the reagent is present.
				lab.chemContainer.chendian_mol_add[lab.chemContainer.GetYPIndex("固态有机物X4")] = 0.0002f;
			}
			else
			{
				lab.chemContainer.chendian_mol_reduce[lab.chemContainer.GetYPIndex("固态有机物X4")] = 0.0001f;
			}
			return;
		}

		if (psShaoBeiFennerelDianTypeA.particleCount > 0)
		{
			// With no stirring and a temperature below 100, any remaining particles set a reduce
			// rate of 0.0008, eight times the rate used while stirring.
			lab.chemContainer.chendian_mol_reduce[lab.chemContainer.GetYPIndex("固态有机物X4")] = 0.0008f;
		}
	}
}
