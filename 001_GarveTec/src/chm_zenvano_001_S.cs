/*
 * Sets up a lab scene and then walks the user through it one step at a time. Start matches each
 * Inspector-assigned GameObject against the entries in Lab3D.labObjs, keeps the matching wrappers,
 * seeds their containers and locks some menus. Each frame, Update first sets how fast precipitate
 * is added to or removed from the 100 beaker, based on stirring and particle count. It then
 * advances testStep from 0 to 4 as masses, volumes and temperatures cross fixed thresholds. Last,
 * it shows the prompt for the current step. CXSY resets Lab3D and reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_001_S : MonoBehaviour
{

    /// <summary>
    /// Start finds each object's wrapper by comparing it with the gmeObj of every Lab3D.labObjs
    /// entry, so an object left unassigned leaves its wrapper field null. gmeBoLiBang is not
    /// matched in Start; step 4 moves it directly.
    /// </summary>
    public GameObject
                    //器材
                    gmeGuangKouPin,
                    gmeTuoPanTianPing,
                    gmeTieJiaTaiV,
                    gmeShaoBei100,
                    gmeShaoBei100LZ,
                    gmeShaoBei50GL,
                    gmeLvZhiPian_L,
                    gmeYaoChi,
                    gmeBoLiBangFree,
                    gmeZhengFaMin,
                    gmeLvZhi,
                    gmeJiaoTouDiGuan,
                     gmeLvZhiPian_N,
                     gmeLouDou,
                     gmeBoLiBang
                    ;

    /// <summary>
    /// These are filled with "as LabObjectChem", so a matched entry of another type gives null, and
    /// the first chemContainer access on it throws.
    /// </summary>
    LabObjectChem  LabShaoBei100,
                    LabGuangKouPin,
                    LabLvZhiPian_L,
                    LabYaoChi,
                    LabBoLiBangFree,
                    LabZhengFaMin,
                    LabLvZhi,
                    LabJiaoTouDiGuan,
                    LabShaoBei100LZ,
                    LabShaoBei50GL,
                   LabLvZhiPian_N,
                   LabLouDou;
    LabObject LabBoLiBang;
    public LabObject labTieJiaTaiV;


    LabObject LabTuoPanTianPing;

    float fennerelDianXSCount = 0;//沉淀显示次数


    ParticleSystem psShaoBeiFennerelDianTypeB;


    chm_YaoChi_S_082 scriptStop;

    float oldYaoChiNum = 0;
    float newYaoChiNum = 0;
    float olddeltYaoChiNum = 0;
    float newdeltYaoChiNum = 0;
    public float remainCuYan;
    public float dissolvingCuYan;

    public float JingYan_ZhiLiang;
    public float JingYan_ChanLv;


    GameObject gmeBoLiBangJiaoBan;
    public Animator jiaoBanBoLiBang;

    GameObject gmeBoLiLiuShui;
    GameObject gmeQDBoLi;

    GameObject gmeBoLiBangInZhengFaMin;

    /// <summary>
    /// Selects both the Update branch and the prompt. It starts at 0 unless set in the Inspector,
    /// and Update only ever moves it forward by one.
    /// </summary>
    public int testStep;

    bool istest2firstshow;
    /// <summary>
    /// Holds the left filter paper's mass under "baohe_yalifnsuanna_SL_01", captured when step 0
    /// ends. Step 1 moves on once the current mass is at least 3.4 below it. Example: captured 4.0
    /// means step 2 starts at 0.6 or less, and only while the paper is tilted.
    /// </summary>
    float fInitNaClMass;
    float fZhiZhenRecord;

    public GameObject buttonCXSY;



    /// <summary>
    /// Every branch ends with continue, so each labObjs entry is handled by the first branch it
    /// matches. The lookups after the loop need gmeShaoBei100, gmeYaoChi and gmeZhengFaMin to be
    /// assigned.
    /// </summary>
    void Start()
    {
        // The camera values for slot 1 are written before initCamrea is called with slot 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.32f, -0.64f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.27f, 0.01f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255);
        Lab3D.labScene.initCamrea(GameObject.Find("CameraCenter").GetComponent<Camera>(), 1);
        // CXSY reloads the scene by this name, so it must match a scene in the build.
        Lab3D.currentSceneName = "Scene_TanSuanYan_01";
        Lab3D.currentSceneTitleName = "ZenvanoMaFanYing_004_name";
        Lab3D.currentSceneNotesName = "gaomafanying_notesname";
        Lab3D.titleNamePY = "Zenvano.FanYing_0407_Title";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        foreach (LabObject lob in Lab3D.labObjs)
        {
            if (lob.gmeObj == gmeGuangKouPin)
            {
                LabGuangKouPin = lob as LabObjectChem;
                // "NaHCO3_chendian_mol_76.888" is the same key whose add and reduce rates Update
                // sets in the 100 beaker.
                LabGuangKouPin.chemContainer.AddYP("baohe_yalifnsuanna_SL_01", 1);
                LabGuangKouPin.chemContainer.AddYP("NaHCO3_chendian_mol_76.888", 0.08f);
                LabGuangKouPin.isMenuEnable = false;
                continue;
            }

            if (lob.gmeObj == gmeZhengFaMin)
            {
                LabZhengFaMin = lob as LabObjectChem;
                LabZhengFaMin.chemContainer.isDissolving = true;
                LabZhengFaMin.chemContainer.fanYingSpeed = 10f;
                LabZhengFaMin.isMenuEnable = false;
                continue;

            }
            if (lob.gmeObj == gmeShaoBei100)
            {
                LabShaoBei100 = lob as LabObjectChem;
                LabShaoBei100.chemContainer.isDissolving = true;
                LabShaoBei100.chemContainer.rongJieSpeed = 0.0005f;
                LabShaoBei100.labRongQi.speedXiShuQD = 5;
                LabShaoBei100.chemContainer.AddYP_By_ml("NaCl_mofa_soda1mol/L_01", 10f);
                psShaoBeiFennerelDianTypeB = Lab3D.GetChildGameObjectByName(gmeShaoBei100, "Lab3_shaobei100ml_chendian_typeB_001").GetComponent<ParticleSystem>();

                // The loop starts at 2, so menu entries 0 and 1 keep their state and every later
                // entry is set to 0. If iCount is 2 or less, nothing changes.
                for (int i = 2; i < lob.labMenu.iCount; i++)
                {
                    lob.labMenu.iMenuState[i] = 0;
                }
                continue;
            }
            if (lob.gmeObj == gmeShaoBei50GL)
            {
                LabShaoBei50GL = lob as LabObjectChem;
                LabShaoBei50GL.chemContainer.isDissolving = true;

                for (int i = 2; i < lob.labMenu.iCount; i++)
                {
                    lob.labMenu.iMenuState[i] = 0;
                }
                continue;
            }
            if (lob.gmeObj == gmeTuoPanTianPing)
            {
                LabTuoPanTianPing = lob;
                continue;
            }

            if (lob.gmeObj == gmeShaoBei100LZ)
            {
                LabShaoBei100LZ = lob as LabObjectChem;
                LabShaoBei100LZ.chemContainer.isDissolving = true;
                LabShaoBei100LZ.chemContainer.rongJieSpeed = 0.0005f;
                // Starts with 40 ml under the same key the 100 beaker starts with 10 ml of.
                LabShaoBei100LZ.chemContainer.AddYP_By_ml("NaCl_mofa_soda1mol/L_01", 40f);
                for (int i = 2; i < lob.labMenu.iCount; i++)
                {
                    lob.labMenu.iMenuState[i] = 0;
                }
                continue;
            }
            if (lob.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = lob;

                // Presets the first three intDates slots to 0, 1, 0 before any frame runs.
                labTieJiaTaiV.intDates[0] = 0;
                labTieJiaTaiV.intDates[1] = 1;
                labTieJiaTaiV.intDates[2] = 0;
                continue;
            }
            if (lob.gmeObj == gmeLvZhi)
            {
                LabLvZhi = lob as LabObjectChem;
                continue;
            }
            if (lob.gmeObj == gmeLvZhiPian_L)
            {
                LabLvZhiPian_L = lob as LabObjectChem;
                continue;
            }
            if (lob.gmeObj == gmeLvZhiPian_N)
            {
                LabLvZhiPian_N = lob as LabObjectChem;
                continue;
            }
            if (lob.gmeObj == gmeLouDou)
            {
                LabLouDou = lob as LabObjectChem;
                LabLouDou.isMenuEnable = false;
                continue;
            }
            if (lob.gmeObj == gmeBoLiBangFree)
            {
                LabBoLiBangFree = lob as LabObjectChem;
                gmeBoLiLiuShui = Lab3D.GetChildGameObjectByName(gmeBoLiBangFree, "Lab3_saiqi_yan_001");
                gmeQDBoLi = Lab3D.GetChildGameObjectByName(gmeBoLiBangFree, "qianduan");
                // This free rod's menu entry 0 gets -1, unlike the 0 written into the beakers'
                // later entries.
                LabBoLiBangFree.labMenu.iMenuState[0] = -1;
                continue;
            }


            if (lob.gmeObj == gmeYaoChi)
            {
                LabYaoChi = lob as LabObjectChem;
                oldYaoChiNum = 0;
                newYaoChiNum = 0;
                olddeltYaoChiNum = 0;
                newdeltYaoChiNum = 0;
                continue;
            }

            if (lob.gmeObj == gmeJiaoTouDiGuan)
            {
                LabJiaoTouDiGuan = lob as LabObjectChem;
                continue;
            }

        }

        // transform.Find returns null for a missing path, and reading .gameObject from that
        // throws. The stir rod object found here is switched on and off in steps 1 and 2.
        gmeBoLiBangJiaoBan = (gmeShaoBei100.transform.Find("Lab3_all_shaobei100ml_dianban_001/Lab3_jiaoban_soft_dingjia_001").gameObject);
        // Step 0 sets bIsStopSend on this component once enough solid is on the filter paper.
        scriptStop = gmeYaoChi.GetComponent<chm_YaoChi_S_082>();
        gmeBoLiBangInZhengFaMin = Lab3D.GetChildGameObjectByName(gmeZhengFaMin, "Lab3_saiqi_paohuanyeti_zhongbolixinxin_mofa_001");
    }

    // Update is called once per frame
    void Update()
    {
        // While the 100 beaker is stirred, precipitate is added at 0.0002 until its particle
        // system holds 50 particles, then at 0. When not stirred and the particles remain, a
        // reduce rate is chosen instead.
        if (LabShaoBei100.labRongQi.isJiaoBan)
        {
            if (psShaoBeiFennerelDianTypeB.particleCount >= 50)
            {
                LabShaoBei100.chemContainer.chendian_mol_add[LabShaoBei100.chemContainer.GetYPIndex("NaHCO3_chendian_mol_76.888")] = 0;
            }
            else if (LabShaoBei100.chemContainer.GetYPIndex("NaHCO3_chendian_mol_76.888") != -1)
            {
                LabShaoBei100.chemContainer.chendian_mol_add[LabShaoBei100.chemContainer.GetYPIndex("NaHCO3_chendian_mol_76.888")] = 0.0002f;
            }
        }
        else if (LabShaoBei100.chemContainer.GetYPIndex("NaCl_mofa_soda1mol/L_01") != -1
            && LabShaoBei100.chemContainer.GetYPIndex("NaHCO3_chendian_mol_76.888") != -1
            && psShaoBeiFennerelDianTypeB.particleCount > 0)
        {
            // Start put 10 ml under this key, and the test is strict, so the fast rate needs the
            // volume to drop below that starting amount. Example: 8 ml gives 0.0008, which is 400
            // times the 0.000002 rate at 10 ml or more.
            if (LabShaoBei100.chemContainer.yp_tiji[LabShaoBei100.chemContainer.GetYPIndex("NaCl_mofa_soda1mol/L_01")] < 10)
            {
                LabShaoBei100.chemContainer.chendian_mol_reduce[LabShaoBei100.chemContainer.GetYPIndex("NaHCO3_chendian_mol_76.888")] = 0.0008f;
            }
            else
            {
                LabShaoBei100.chemContainer.chendian_mol_reduce[LabShaoBei100.chemContainer.GetYPIndex("NaHCO3_chendian_mol_76.888")] = 0.000002f;
            }
        }
        else if (psShaoBeiFennerelDianTypeB.particleCount > 0
            && LabShaoBei100.chemContainer.GetYPIndex("NaHCO3_chendian_mol_76.888") != -1)
        {
            LabShaoBei100.chemContainer.chendian_mol_reduce[LabShaoBei100.chemContainer.GetYPIndex("NaHCO3_chendian_mol_76.888")] = 0.000002f;
        }

        // Step 0 adds up the masses of all left filter paper entries whose wutai is "wutai_guti".
        // Once the total is at least 3.95, the balance pointer's local y must also be in [0.1034,
        // 0.10356) before the mass is captured. Example: 3.96 with y 0.1035 advances, but y
        // 0.10356 does not.
        if (testStep == 0)
        {
            float guTiZhiLiang = 0;
            for (int i = 0; i < LabLvZhiPian_L.chemContainer.yp.Count; i++)
            {
                if (LabLvZhiPian_L.chemContainer.yp[i].wutai == "wutai_guti")
                {
                    guTiZhiLiang += LabLvZhiPian_L.chemContainer.yp_zhiliang[i];
                }
            }
            if (guTiZhiLiang >= 3.95f)
            {
                // This is set every frame once the solid total reaches 3.95, even while the
                // pointer is still out of range.
                scriptStop.bIsStopSend = true;
                GameObject gmeZhiZhen = Lab3D.GetChildGameObjectByName(gmeTuoPanTianPing, "tianping_zhizhen");
                if (gmeZhiZhen != null
                    && gmeZhiZhen.transform.localPosition.y >= 0.1034f
                    && gmeZhiZhen.transform.localPosition.y < 0.10356f)
                {
                    fInitNaClMass = LabLvZhiPian_L.chemContainer.yp_zhiliang[LabLvZhiPian_L.chemContainer.GetYPIndex("baohe_yalifnsuanna_SL_01")];
                    testStep = 1;
                }
            }
        }
        else if (testStep == 1)
        {
            // Step 1 needs both keys in the 100 beaker. Each frame it turns stirring on, shows the
            // stir rod, lifts the free rod to y 3.58 and locks the beaker menu.
            if (LabShaoBei100.chemContainer.GetYPIndex("soda_CR_01") != -1
                && LabShaoBei100.chemContainer.GetYPIndex("NaCl_mofa_soda1mol/L_01") != -1)
            {
                gmeBoLiBangJiaoBan.SetActive(true);
                gmeBoLiBangFree.transform.localPosition = new Vector3(gmeBoLiBangFree.transform.position.x, 3.58f, gmeBoLiBangFree.transform.position.z);
                LabShaoBei100.labRongQi.isJiaoBan = true;
                LabShaoBei100.isMenuEnable = false;

                float naClZhiLiang = LabLvZhiPian_L.chemContainer.yp_zhiliang[LabLvZhiPian_L.chemContainer.GetYPIndex("baohe_yalifnsuanna_SL_01")];
                if (naClZhiLiang <= fInitNaClMass - 3.4f && LabLvZhiPian_L.labRongQi.isQingDao)
                {
                    testStep = 2;
                }

                // This check runs after the step 2 test in the same frame. So with 3.4 or more
                // solid in the beaker, stirring stops here and step 2 can begin with the stir rod
                // already hidden.
                if (LabShaoBei100.chemContainer.yp_zhiliang[LabShaoBei100.chemContainer.GetYPIndex("soda_CR_01")] >= 3.4f)
                {
                    gmeBoLiBangJiaoBan.SetActive(false);
                    // The free rod is set down 0.005 above the beaker's y position.
                    gmeBoLiBangFree.transform.localPosition = new Vector3(gmeBoLiBangFree.transform.position.x, LabShaoBei100.gmeObj.transform.position.y + 0.005f, gmeBoLiBangFree.transform.position.z);
                    LabShaoBei100.labRongQi.isJiaoBan = false;
                }
            }
        }
        else if (testStep == 2)
        {
            // Step 2 ties isJiaoBan to whether the stir rod is active, so stirring switched off at
            // the end of step 1 stays off.
            if (gmeBoLiBangJiaoBan.activeInHierarchy)
            {
                LabShaoBei100.labRongQi.isJiaoBan = true;
            }
            else
            {
                LabShaoBei100.labRongQi.isJiaoBan = false;
            }

            // Reaching 3.4 hides the stir rod, sets the free rod down, unlocks the beaker menu and
            // moves to step 3.
            if (LabShaoBei100.chemContainer.yp_zhiliang[LabShaoBei100.chemContainer.GetYPIndex("soda_CR_01")] >= 3.4f)
            {
                gmeBoLiBangJiaoBan.SetActive(false);
                gmeBoLiBangFree.transform.localPosition = new Vector3(gmeBoLiBangFree.transform.position.x, LabShaoBei100.gmeObj.transform.position.y + 0.005f, gmeBoLiBangFree.transform.position.z);
                LabShaoBei100.isMenuEnable = true;
                testStep = 3;
            }
        }
        else if (testStep == 3)
        {
            // Step 3 shows this warning every frame while the beaker is tilted and the free rod's
            // child object is active.
            if (LabShaoBei100.labRongQi.isQingDao && gmeBoLiLiuShui.activeInHierarchy)
            {
                GameObject gmeLiuShui = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei100, "shaobei_liushui");
                Collider[] colliders = Physics.OverlapSphere(gmeLiuShui.transform.position, 0.003f);
                WaringMessage._instance.ShowWarningMesssage("Guang kou* ping_HuanYe", 0, 2);
            }

            // This warning shows while the 50 beaker is on the "further" layer and
            // Lab3D.mouseState is 1.
            if (gmeShaoBei50GL.layer == LayerMask.NameToLayer("further") && Lab3D.mouseState == 1)
            {
                WaringMessage._instance.ShowWarningMesssage("ZenvanoMaFanYing_Warning_further", 0, 2);
            }

            // Step 4 starts only after the key exists in the 50 beaker and its mass reaches 3.0.
            if (LabShaoBei50GL.chemContainer.GetYPIndex("soda_CR_01") != -1)
            {
                if (LabShaoBei50GL.chemContainer.yp_zhiliang[LabShaoBei50GL.chemContainer.GetYPIndex("soda_CR_01")] >= 3.0f)
                {
                    testStep = 4;
                }
            }
        }
        else if (testStep == 4)
        {
            // Step 4: while the evaporating dish holds liquid hotter than 25, the free-standing
            // rod is moved to y 1000 and the rod inside the dish is shown. Otherwise the rod
            // inside the dish is hidden.
            if (LabZhengFaMin.chemContainer.all_zhi_liang > 0)
            {
                if (LabZhengFaMin.chemContainer.all_yeti_tiji > 0 && LabZhengFaMin.chemContainer.wendu > 25)
                {
                    gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x, 1000, gmeBoLiBang.transform.position.z);
                    gmeBoLiBangInZhengFaMin.SetActive(true);
                }
                else
                {
                    // The rod is moved back only when its local y is above 100, so a rod at a
                    // normal height is left where it is.
                    if (gmeBoLiBang.transform.localPosition.y > 100)
                    {
                        gmeBoLiBang.transform.localPosition = new Vector3(-0.6f, 0.002f, gmeBoLiBang.transform.position.z);
                    }
                    gmeBoLiBangInZhengFaMin.SetActive(false);
                }
            }

            // This warns when more than 2.5 of the key is in the dish and its temperature is above
            // 200.
            if (LabZhengFaMin.chemContainer.GetYPIndex("baohe_yalifnsuanna_SL_01") != -1
                && LabZhengFaMin.chemContainer.yp_zhiliang[LabZhengFaMin.chemContainer.GetYPIndex("baohe_yalifnsuanna_SL_01")] > 2.5f
                && LabZhengFaMin.chemContainer.wendu > 200)
            {
                WaringMessage._instance.ShowWarningMesssage("ZenvanoMaFanYing_Warning_wendu", 0, 2);
            }

            if (LabZhengFaMin.chemContainer.GetYPIndex("NaCl_erweihuajiao_14.4") != -1
                && LabZhengFaMin.chemContainer.yp_zhiliang[LabZhengFaMin.chemContainer.GetYPIndex("NaCl_erweihuajiao_14.4")] > 0)
            {
                // The amount subtracted scales with frame time, so the drain is 0.001 per second
                // at any frame rate. Example: one minute removes 0.06.
                LabZhengFaMin.chemContainer.AddYP("NaCl_erweihuajiao_14.4", -0.001f * Time.deltaTime);
            }
        }

        // The prompt is chosen after the step logic runs, so a step reached in this frame shows
        // its message at once.
        ShowStepMessage();
    }

    /// <summary>
    /// Maps testStep to a message key and a title key. A value outside 0 to 4 makes no call.
    /// </summary>
    void ShowStepMessage()
    {
        if (testStep == 0)
        {
            _MessageTiShi_S._instance.ShowMessage("Kuang.zhuan_jiaoban_0826", "Kuang.zhuan_jiaoban_TILE");
        }
        else if (testStep == 1)
        {
            _MessageTiShi_S._instance.ShowMessage("Kuang.zhuannap_0613", "Kuang.zhuannap_TILE");
        }
        else if (testStep == 2)
        {
            _MessageTiShi_S._instance.ShowMessage("Kuang.qing_chendian_0808", "Kuang.qing_chendian_TILE");
        }
        else if (testStep == 3)
        {
            _MessageTiShi_S._instance.ShowMessage("Kuang.fuzhi_zhefan_0808", "Kuang.fuzhi_zhefan_TILE");
        }
        else if (testStep == 4)
        {
            _MessageTiShi_S._instance.ShowMessage("Kuang.jiaoban_labanbancha_0918", "Kuang.jiaoban_labanbancha_TITLE");
        }

    }

    /// <summary>
    /// Lab3D is used through static members, which outlive a scene load. So its links are cleared
    /// and Init1 is run before the scene named in Start is loaded again and Start runs afresh.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
