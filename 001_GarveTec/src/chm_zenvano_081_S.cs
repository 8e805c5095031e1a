/*
 * Runs one chemistry lab scene. In Start it looks up the scene's lab objects that match its
 * GameObject fields and blanks their menus. It then fills the containers with reagents and
 * reaction entries, and sets up the title and the camera. Each LateUpdate, UpdateShiGuan reads
 * both test tubes' contents, writes the observation texts and tints each tube's material by its
 * silicon amount. Update writes the conclusion once both observations exist. Writing any of these
 * texts for the first time lowers the results panel through the TableMove coroutine, which shares
 * tableState and coro_Table with Click_TableMove.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_081_S : MonoBehaviour
{
	public GameObject gmeShiJiPing1;//石英砂和氧化镁

	public GameObject gmeShiJiPingDiGuan1;

	public GameObject gmeShiJiPing2;

	public GameObject gmeShiJiPingDiGuan2;

	public GameObject gmeShiJiPing3;

	public GameObject gmeShiJiPingDiGuan3;

	public GameObject gmeShiJiPing4;

	public GameObject gmeShiJiPingDiGuan4;
    public GameObject gmeShiGuan; //最左侧试管
	public GameObject gmeShiGuan2;//单个试管
    public GameObject gmeLiangTong1;//量筒40ml，原始状态
	public GameObject gmeLiangTong2;
	public GameObject gmeLiangTong3;

    /// <summary>
    /// Start fills these by matching each LabObject's gmeObj against the public fields, so every
    /// one of those GameObjects must be present in Lab3D.labObjs before the setup code below runs.
    /// </summary>
    LabObjectChem labShiJiPing1;
	LabObjectChem labShiJiPingDiGuan1;
	LabObjectChem labShiJiPing2;
	LabObjectChem labShiJiPingDiGuan2;
	LabObjectChem labShiJiPing3;
	LabObjectChem labShiJiPingDiGuan3;
	LabObjectChem labShiJiPing4;
	LabObjectChem labShiJiPingDiGuan4;
	LabObjectChem labShiGuan;//最左侧试管
	LabObjectChem labShiGuan2;//单个试管
	LabObjectChem labLiangTong1;//量筒40ml，原始状态
	LabObjectChem labLiangTong2;//量筒25ml，产生的气体通入其中
	LabObjectChem labLiangTong3;	//量筒10ml，最终收集产物

	public Text textXianXiang1;//左边现象
	public Text textXianXiang2;//右边现象
	public Text textJieLun;//下边结论

	/// <summary>
	/// Hidden in Start and shown the first time aluminium appears in either tube.
	/// </summary>
	public _Message_S message;

    float[] timers = new float[20];

    /// <summary>
    /// Stays 0 until the conclusion is written, then 1, so Update's block runs only once.
    /// </summary>
    int state;

    /// <summary>
    /// Shared by both tubes, so the aluminium message appears once per scene, not once per tube.
    /// </summary>
    bool isFirstTiShi = true;

    Material material1;
    Material material2;

    public GameObject buttonCXSY;

    public RectTransform plane_Table;

    /// <summary>
    /// Starts as up, the enum's zero value, so the first move lowers the panel.
    /// </summary>
    TableState tableState;

    /// <summary>
    /// Holds the running slide so Click_TableMove can stop it; TableMove clears it when it
    /// finishes.
    /// </summary>
    Coroutine coro_Table;

    private void Start()
    {
        // Objects matching no field hit the continue and keep their menus; matched ones get every
        // entry of iMenuState up to iCount set to -1.
        foreach (LabObject a in Lab3D.labObjs)
        {
            if (a.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = a as LabObjectChem;
            }
            else if (a.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeShiJiPing4)
            {
                labShiJiPing4 = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeShiJiPingDiGuan4)
            {
                labShiJiPingDiGuan4 = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeShiGuan)
            {
                labShiGuan = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeLiangTong1)
            {
                labLiangTong1 = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeLiangTong2)
            {
                labLiangTong2 = a as LabObjectChem;

            }
            else if (a.gmeObj == gmeLiangTong3)
            {
                labLiangTong3 = a as LabObjectChem;

            }
            else
            {
                continue;

            }

            for (int i = 0; i < a.labMenu.iCount; ++i)
            {
                a.labMenu.iMenuState[i] = -1;
            }
        }



        for (int i=0;i<timers.Length;++i)
		{
			timers[i] = 0;
		}

		// Reactions are appended to each tube's fcs list, with each looked up by name through
		// NameToIndexALLFCS.
		labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("催化氧化")]);
		labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("催化氧化")]);

        labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("海水提溴之氯气置换溴单质")]);

        // AddYP adds an amount of a substance, while AddYP_By_ml adds liquids by millilitres.
        labShiJiPing1.chemContainer.AddYP("石英砂", 0.002f);
		labShiJiPing1.labRongQi.speedXiShuQD = 1;

		labShiJiPing2.chemContainer.AddYP("氯化镁粉末", 0.005f);
		labShiJiPing2.chemContainer.AddYP_By_ml("水", 50);
		labShiJiPing2.labRongQi.speedXiShuQD = 1;

		labShiJiPing3.chemContainer.AddYP_By_ml("水", 50);
		labShiJiPing3.chemContainer.AddYP("钼酸铵晶体",0.1f);
		labShiJiPing3.labRongQi.speedXiShuQD = 1;

		labShiJiPing4.chemContainer.AddYP_By_ml("水", 50);
		labShiJiPing4.chemContainer.AddYP("N溴苯",0.05f);
		labShiJiPing4.labRongQi.speedXiShuQD = 1;

		labShiJiPingDiGuan1.chemContainer.AddYP("高锰酸钾", 0.002f);
		labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("浓盐酸", 1);

		labShiJiPingDiGuan2.chemContainer.AddYP("铁粉", 0.0002f);
        labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("浓盐酸", 1);

		labShiJiPingDiGuan3.chemContainer.AddYP("铝镁硼合金", 0.001f);
		labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("苛性钠溶液", 1);

		labShiJiPingDiGuan4.chemContainer.AddYP("溴化钠", 0.001f);
		labShiJiPingDiGuan4.chemContainer.AddYP_By_ml("浓硫酸", 1);

		labShiGuan.chemContainer.fanYingSpeed = 0.5f;
		labShiGuan.chemContainer.isAutoFanYing = false;

		labShiGuan2.chemContainer.fanYingSpeed = 0.5f;
		labShiGuan2.chemContainer.isAutoFanYing = false;

		Lab3D.currentSceneTitleName = "化学与社会发展";
		Lab3D.currentSceneNotesName = "资源的综合利用（二）\n海水资源的开发利用";
		Lab3D.currentSceneName = "chm_zenvano_081_S";
		Lab3D.titleNamePY = "huaxueyushehuifazhan";

		Lab3D.mouseState = 0;	//改变鼠标显示状态

		message.gameObject.SetActive(false);

		// MeshRenderer.material returns a per-renderer instance, so recolouring one tube does not
		// tint the other.
		material1 = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "Colum_GB").GetComponent<MeshRenderer>().material;
		material2 = Lab3D.GetChildGameObjectByName(labShiGuan2.gmeObj, "Colum_GB").GetComponent<MeshRenderer>().material;

        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.27f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.22f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        // Each channel is 0x50/255, about 0.31, which gives an opaque mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f, 0xff / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        // In the RENVAREL app the restart button is placed at x = -46.6.
        if (RENVARELInitParam.isRENVARELApp)
        {
            buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
        }
    }

    private void LateUpdate()
    {
        // Runs after Update, so texts written here are checked by Update on the next frame.
        UpdateShiGuan(labShiGuan, material1);
        UpdateShiGuan(labShiGuan2, material2);
    }

    private void Update()
    {
        // The panel is lowered only if it is up and no conclusion has been shown yet.
        if (state == 0 && textXianXiang1.text != string.Empty && textXianXiang2.text != string.Empty)
        {
            state = 1;
            if (tableState == TableState.up && textJieLun.text == string.Empty)
            {
                Click_TableMove();
            }
            textJieLun.text = "这样可获得发展原子经济的反应";
        }
    }

    /// <summary>
    /// Checks one tube. GetYPIndex returns -1 for an absent substance, and every use of an index
    /// below is guarded by that test.
    /// </summary>
    void UpdateShiGuan(LabObjectChem lab,Material material)
	{
		//获取Br
		int indexBr=lab.chemContainer.GetYPIndex("溴单质");
		//获取铝
		int indexAl=lab.chemContainer.GetYPIndex("铝单质");

        if (indexAl != -1 && isFirstTiShi)
        {
            isFirstTiShi = false;
            message.gameObject.SetActive(true);
            message.ShowMessage("已经有铝硅单质生成", 0);
        }

        //获取硅
        int indexSi=lab.chemContainer.GetYPIndex("硅单质");
        //获取Cl2
        int indexCl2 = lab.chemContainer.GetYPIndex("氯气");

        // The tube must hold silicon below 0.0001 mol and some chlorine. Bromine is tested first,
        // so a tube holding both bromine and aluminium fills only the right-hand text.
        if (indexSi != -1 && lab.chemContainer.yp_mol[indexSi] < 0.0001f && indexCl2 != -1 && lab.chemContainer.yp_mol[indexCl2] > 0f)
        {
            if (indexBr != -1)
            {
                // The empty-text test keeps the panel from being toggled again on later frames
                // that rewrite the same text.
                if (tableState == TableState.up && textXianXiang2.text == string.Empty)
                {
                    Click_TableMove();
                }
                textXianXiang2.text = "有红棕色气体生成";
            }
            else if (indexAl != -1)
            {
                if (tableState == TableState.up && textXianXiang1.text == string.Empty)
                {
                    Click_TableMove();
                }
                textXianXiang1.text = "已置换出生成的铝硅单质";
            }
        }

        // t = (mol − 0.0001) / 0.0045, and Color.Lerp clamps t to 0–1. For example, 0.00235 mol
        // gives t = 0.5, a colour halfway between the pale and the dark blue. At 0.0046 mol or
        // more the tube is fully dark. At exactly 0.0001 mol the colour is left unchanged.
        if (indexSi != -1 && lab.chemContainer.yp_mol[indexSi] > 0.0001f)
        {
            material.color = Color.Lerp(new Color(0xb8 / 255.0f, 0xc6 / 255.0f, 0xcc / 255.0f, 50 / 255.0f), new Color(30 / 255.0f, 30 / 255.0f, 70 / 255.0f, 250 / 255.0f), (lab.chemContainer.yp_mol[indexSi] - 0.0001f) / 0.0045f);
        }
	}

    #region RENVAREL
    /// <summary>
    /// Clears links and re-initialises Lab3D before reloading the scene whose name Start stored in
    /// currentSceneName.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();

        UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    #endregion

    /// <summary>
    /// Stops any slide in progress so that two coroutines never move the panel at once. tableState
    /// flips only when a slide completes, so a restart keeps the same direction.
    /// </summary>
    public void Click_TableMove()
    {
        if (coro_Table != null)
        {
            StopCoroutine(coro_Table);
        }
        coro_Table = StartCoroutine(TableMove());
    }

    /// <summary>
    /// Moves 800 units per second and stops at y = -85 (down) or y = 4 (up). The 89-unit trip takes
    /// about 0.11 s. At the end it snaps to the limit, flips tableState and clears coro_Table.
    /// </summary>
    IEnumerator TableMove()
    {
        while (true)
        {
            if (tableState == TableState.up)
            {
                if (plane_Table.anchoredPosition.y > -85f)
                {
                    plane_Table.anchoredPosition -= new Vector2(0, Time.deltaTime * 800f);
                }
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -85f);
                    tableState = TableState.down;
                    coro_Table = null;
                    yield break;
                }
            }
            else
            {
                if (plane_Table.anchoredPosition.y < 4f)
                {
                    plane_Table.anchoredPosition += new Vector2(0, Time.deltaTime * 800f);
                }
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, 4f);
                    tableState = TableState.up;
                    coro_Table = null;
                    yield break;
                }
            }
            // Waits one frame per step, so movement is scaled by Time.deltaTime.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// up means the panel rests at y = 4, and down means it rests at y = -85.
    /// </summary>
    enum TableState
    {
        up = 0,
        down = 1,
    }
}
