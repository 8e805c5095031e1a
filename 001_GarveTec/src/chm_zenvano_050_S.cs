/*
 * Runs one chemistry scene. Start matches each entry of Lab3D.labObjs against the inspector
 * GameObjects, fills two receiving tubes with water plus KMnO4 or Br2, fixes the heated tube's
 * angle, and writes camera and scene names into the shared Lab3D state. Each frame, Update turns
 * heat above 200 into "yp_Na2CO3" in the heated tube while psSmoke plays. It also breaks that tube
 * on excess liquid, advances istate as each receiving tube loses its colorant, and handles water
 * and the flame. LateUpdate then recolors both liquids from their remaining amounts. When Update
 * does not return early, it ends with CheckPS_RSPos, PlaySmoke and CheckDaoGuan, which place the
 * psRS effect at the connected tube outlet and decide which container may receive reagents.
 */
using System;
using UnityEngine;

/*
 *  烧瓶
 */
public class chm_zenvano_050_S : MonoBehaviour
{
    // shiGuang1 gmeShiGuan1
    public GameObject gmeShiGuan1;

    public GameObject gmeShiGuan2;
    private LabObjectChem labShiGuan2;

    public GameObject gmeShuiCao;
    private LabObject labShuiCao;

    public GameObject gmeShiGuan3;
    public GameObject gmeShiGuan4;
    /// <summary>
    /// 铁架台
    /// </summary>
    public GameObject gmeTieJiaTai;

    public GameObject gmeShiGuanSaiAndDaoGuan;

    private LabObjectChem labShiGuan;
    private LabObjectChem parentLab;
    /// <summary>
    /// Filled by CheckPS_RSPos as the out value of the container lookup; a negative value together
    /// with a found container is what lets that container receive reagents.
    /// </summary>
    private float fWater;

    private LabObjectChem labShiGuan3;
    private LabObjectChem labShiGuan4;

    /// <summary>
    /// 铁架台
    /// </summary>
    private LabObject labTieJiaTai;

    private LabObject labShiGuanSaiAndDaoGuan;

    /// <summary>
    /// 正常的形状
    /// </summary>
    private GameObject gmeShapeShiGuan;
    /// <summary>
    /// 破碎的形状
    /// </summary>
    private GameObject gmeShapeShiGuanBreak;

    /// <summary>
    /// 烧杯3的液体材料
    /// </summary>
    private Material matLiquid_ShiGuan3;

    /// <summary>
    /// 烧杯4的液体材料
    /// </summary>
    private Material matLiquid_ShiGuan4;

    /// <summary>
    /// Amounts read each LateUpdate; Start adds 0.01 of each, so dividing by 0.01 gives 1 at the
    /// start and 0 once fully consumed.
    /// </summary>
    private float KMnO4;
    private float Br2;

    public ParticleSystem psSmoke;

    /// <summary>
    /// 颜色变化时间
    /// </summary>
    public float changeColorTime;

    /// <summary>
    /// Seconds spent above 200 degrees; it is only ever increased, so once it passes
    /// changeColorTime, reheating later no longer restarts the smoke.
    /// </summary>
    private float timer;


    GameObject shiGuanKou;
    /// <summary>
    /// 燃烧的特效
    /// </summary>
    private GameObject gmeFireC2H4;


    private Material mianHuaMaterial;
    private Color startColor;

    /// <summary>
    /// 0 before heating, 1 after the first frame above 200, 2 once the third tube holds "yp_Na2CO3"
    /// with no KMnO4 left, 3 once the fourth tube does the same for Br2; each step is taken only
    /// from the one before.
    /// </summary>
    private int istate = 0;

    /// <summary>
    /// Object psRS is currently attached to, so CheckDaoGuan stops and resets the flame only when
    /// the attachment changes; null while the heated tube has no links.
    /// </summary>
    private GameObject rsPs_Pos;

    public GameObject psRS;
    private ParticleSystem fireC2H4;


    /// <summary>
    /// Pair of four-second timers run by PlaySmoke.
    /// </summary>
    bool startPlay = false;
    float startTime = 0f;

    bool stopPlay = false;
    float stopTime = 0f;

    bool isPlayWhiteSmoke = false;
    public GameObject buttonCXSY;

    private void Awake()
    {
        // Looked up in Awake so it exists before Update tests it against the water trough.
        shiGuanKou = Lab3D.GetChildGameObjectByName(gmeShiGuan2, "kouShigun_50_S");
    }

    void Start()
    {

        RectTransform buttonTra = buttonCXSY.GetComponent<RectTransform>();
        buttonTra.anchoredPosition = new Vector2(-46.6f, 0);

        //    更改实验名称
        Lab3D.titleNamePY = "二氧化碳的制法";
        Lab3D.currentSceneNotesName = "ScenePY011_chm_zenvano_050_S_note";
        Lab3D.currentSceneTitleName = "制取并收集二氧化碳;  验证其性质";

        //   初始化当前场景的名字
        Lab3D.currentSceneName = "ScenePY011_chm_zenvano_050_S";

        //   默认情况下鼠标左键的状态
        Lab3D.mouseState = 0;

        //   实验初始化主摄像头的位置为(,,),朝向方向为(,,)
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.05f, 0.29f, -0.59f);

        //   实验初始化主摄像头的视线焦点为(,,);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.05f, 0.22f, 0f);

        //   实验初始化视角
        Lab3D.labScene.initfieldOfView1 = 60;

        //   实验默认背景色
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);

        //   实验初始化当前主摄像头
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);


        // Each lab object is compared with the inspector references and goes into at most one
        // branch, because the branches are chained with else-if.
        foreach (LabObject lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeShiGuan4)
            {
                labShiGuan4 = lab as LabObjectChem;
                // The 0.01 of Br2 is the same value LateUpdate divides by, so this tube starts at
                // full color.
                labShiGuan4.chemContainer.AddYP_By_ml("yp_H2O", 10);
                labShiGuan4.chemContainer.AddYP("yp_Br2", 0.01f);
                labShiGuan4.isMenuEnable = false;
                matLiquid_ShiGuan4 = (Lab3D.GetChildGameObjectByName(gmeShiGuan4, "liquid_221_S").GetComponent("MeshRenderer") as MeshRenderer).material;

                continue;
            }
            else if (lab.gmeObj == gmeShiGuan1)
            {
                labShiGuan = lab as LabObjectChem;
                // The tube is held at -90 degrees through forceDeg and isForceDeg, and intDates[0]
                // is set to the same angle.
                labShiGuan.intDates[0] = -90;
                labShiGuan.labRongQi.forceDeg = -90;
                labShiGuan.labRongQi.isForceDeg = true;
                mianHuaMaterial = (Lab3D.GetChildGameObjectByName(gmeShiGuan1, "Pz_111_S").GetComponent("MeshRenderer") as MeshRenderer).material;

                gmeShapeShiGuan = Lab3D.GetChildGameObjectByName(gmeShiGuan1, "shigun_50_S");
                gmeShapeShiGuanBreak = Lab3D.GetChildGameObjectByName(gmeShiGuan1, "shigun_50_S_break");
                startColor = mianHuaMaterial.color;
                // Every menu entry of this tube is set to -1.
                for (int i = 0; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = -1;
                }

                continue;
            }
            else if (lab.gmeObj == gmeShiGuan3)
            {
                labShiGuan3 = lab as LabObjectChem;
                labShiGuan3.isMenuEnable = false;
                // The 0.01 of KMnO4 matches the divisor used in LateUpdate.
                labShiGuan3.chemContainer.AddYP("yp_KMnO4", 0.01f);
                labShiGuan3.chemContainer.AddYP_By_ml("yp_H2O", 10);
                labShiGuan3.chemContainer.AddYP("yp_Reagent", 0.1f);

                matLiquid_ShiGuan3 = (Lab3D.GetChildGameObjectByName(gmeShiGuan3, "liquid_221_S").GetComponent("MeshRenderer") as MeshRenderer).material;
                continue;
            }
            else if (lab.gmeObj == gmeTieJiaTai)
            {
                labTieJiaTai = lab;

                labTieJiaTai.intDates[2] = 0;
                labTieJiaTai.isMenuEnable = false;
            }
            else if (lab.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = lab as LabObjectChem;
                gmeFireC2H4 = Lab3D.GetChildGameObjectByName(gmeShiGuan2, "fireC2H4");

                // 藏火
                gmeFireC2H4.SetActive(false);
            }
            else if (lab.gmeObj == gmeShuiCao)
            {
                labShuiCao = lab;
                labShuiCao.isMenuEnable = false;
            }
            else if (lab.gmeObj == gmeShiGuanSaiAndDaoGuan)
            {
                labShiGuanSaiAndDaoGuan = lab;
            }
        }

        _MessageTiShi_S._instance.ShowMessage("", _Message.reBackLab);

        // fireC2H4 is psRS's second child, so psRS needs at least two children; otherwise GetChild
        // throws.
        fireC2H4 = psRS.transform.GetChild(1).GetComponent<ParticleSystem>();

    }

    private void LateUpdate()
    {
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke);
        KMnO4 = labShiGuan3.chemContainer.yp_mol[labShiGuan3.chemContainer.GetYPIndex("yp_KMnO4")];
        // Color.Lerp clamps its factor to 0..1; for example, 0.005 of KMnO4 gives 0.5, halfway
        // between the pale and the dark color.
        matLiquid_ShiGuan3.SetColor("_Color", Color.Lerp(new Color(180 / 255f, 198 / 255f, 204 / 255f, 50 / 255f),
                                                new Color(10 / 255f, 0 / 255f, 10 / 255f, 200 / 255f), KMnO4 / 0.01f));

        matLiquid_ShiGuan3.SetColor("_ReflectColor", Color.Lerp(new Color(0 / 255f, 0 / 255f, 0 / 255f, 0 / 255f),
                                                new Color(30 / 255f, 0 / 255f, 30 / 255f, 0 / 255f), KMnO4 / 0.01f));

        // Same mapping for the fourth tube: 0.0025 of Br2 gives a factor of 0.25 toward the
        // orange-brown color.
        Br2 = labShiGuan4.chemContainer.yp_mol[labShiGuan4.chemContainer.GetYPIndex("yp_Br2")];
        matLiquid_ShiGuan4.SetColor("_Color", Color.Lerp(new Color(180 / 255f, 198 / 255f, 204 / 255f, 50 / 255f),
                                        new Color(176 / 255f, 53 / 255f, 0 / 255f, 160 / 255f), Br2 / 0.01f));
    }

    void Update()
    {
        // Any liquid volume above 0.1 in the heated tube, for example 0.11, swaps in the broken
        // shape and shows the warning.
        if (labShiGuan.chemContainer.all_yeti_tiji > 0.1f)
        {
            gmeShapeShiGuan.SetActive(false);
            gmeShapeShiGuanBreak.SetActive(true);
            WaringMessage._instance.ShowMessageJinZenvano("产生强烈碱性气流,有烧伤皮肤的危险");
        }

        // Nothing in this class reactivates the normal shape, so a break lasts until CXSY reloads
        // the scene. Each frame the contents are cleared, receiving is blocked, both effects stop,
        // and the rest of Update is skipped, including the three helpers.
        if (gmeShapeShiGuanBreak.activeSelf == true)
        {
            labShiGuan.chemContainer.yp.Clear();
            LabRongQi.ToStandardAPGasDX(labShiGuan.chemContainer);
            labShiGuan.chemContainer.isCanBeSendYaoPin = false;
            psSmoke.Stop();
            fireC2H4.Stop();
            return;
        }

        if (labShiGuan.chemContainer.wendu > 200f)
        {
            timer += Time.deltaTime;
            // For example, with changeColorTime at 5, about 0.0005 per second is added for the
            // first 5 seconds of heating, roughly 0.0025 in total.
            if (timer < changeColorTime)
            {
                labShiGuan.chemContainer.AddYP("yp_Na2CO3", 0.0005f * Time.deltaTime);
                psSmoke.Play();
            }
            else
            {
                if (psSmoke.isPlaying)
                {
                    psSmoke.Stop();
                }

                // After the smoke is stopped, particles still alive keep producing at the same
                // rate.
                if (psSmoke.particleCount > 0)
                {
                    labShiGuan.chemContainer.AddYP("yp_Na2CO3", 0.0005f * Time.deltaTime);
                }
            }

            // The cotton material fades from startColor toward white as timer approaches
            // changeColorTime, and stays white beyond it.
            mianHuaMaterial.color = Color.Lerp(startColor, Color.white, timer / changeColorTime);

            if (istate == 0)
            {
                istate = 1;
            }
        }
        else
        {
            psSmoke.Stop();
            if (psSmoke.particleCount > 0)
            {
                // Remaining particles while cool add product at a fifth of the heated rate.
                labShiGuan.chemContainer.AddYP("yp_Na2CO3", 0.0001f * Time.deltaTime);
            }
            // The current color becomes the fade's starting point for the next heating.
            startColor = mianHuaMaterial.color;
        }

        // A found index means "yp_Na2CO3" has reached the third tube; the state advances only once
        // its KMnO4 has been used up.
        if (labShiGuan3.chemContainer.GetYPIndex("yp_Na2CO3") != -1 &&
                labShiGuan3.chemContainer.yp_mol[labShiGuan3.chemContainer.GetYPIndex("yp_KMnO4")] <= 0 &&
                istate == 1)
        {
            istate = 2;
        }

        if (labShiGuan4.chemContainer.GetYPIndex("yp_Na2CO3") != -1 &&
                labShiGuan4.chemContainer.yp_mol[labShiGuan4.chemContainer.GetYPIndex("yp_Br2")] <= 0 &&
                istate == 2)
        {
            istate = 3;
        }

        // isDaoZhiAndInWater is updated only while the second tube is inverted; otherwise it keeps
        // its last value.
        if (labShiGuan2.labRongQi.isDaoZhi)
        {
            if (IsInShuiCao(shiGuanKou.transform.position))
            {
                labShiGuan2.labRongQi.isDaoZhiAndInWater = true;
            }
            else
            {
                labShiGuan2.labRongQi.isDaoZhiAndInWater = false;
            }
        }

        // The flame effect is put out whenever psRS sits inside the water trough.
        if (IsInShuiCao(psRS.transform.position))
        {
            if (fireC2H4.isPlaying)
            {
                fireC2H4.Stop();
            }
        }

        // While the flame object is shown, it consumes "yp_Na2CO3" from the second tube at 0.0002
        // per second, and it is hidden once that amount reaches zero.
        if (labShiGuan2.chemContainer.GetYPIndex("yp_Na2CO3") != -1)
        {
            if (labShiGuan2.chemContainer.yp_mol[labShiGuan2.chemContainer.GetYPIndex("yp_Na2CO3")] <= 0)
            {
                gmeFireC2H4.SetActive(false);
            }
            else if (gmeFireC2H4.activeSelf)
            {
                labShiGuan2.chemContainer.AddYP("yp_Na2CO3", -0.0002f * Time.deltaTime);
            }
        }

        if (istate == 1)
        {
            _MessageTiShi_S._instance.ShowMessage("", _Message.reBackLab);
        }
        else if (istate == 2)
        {
            _MessageTiShi_S._instance.ShowMessage("", _Message.reBackLab);
        }
        else if (istate == 3)
        {
            _MessageTiShi_S._instance.ShowMessage("", _Message.reBackLab);
        }

        CheckPS_RSPos();
        PlaySmoke();
        CheckDaoGuan();
    }

    /// <summary>
    /// 检测RS的位置
    /// </summary>
    private void CheckPS_RSPos()
    {
        // If psRS sits below the liquid level of a container, that container may receive reagents;
        // otherwise only the third and fourth tubes are blocked, so any other container already
        // enabled stays enabled.
        parentLab = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, psRS.transform.position, out fWater);
        if (parentLab != null && fWater < 0)
        {
            parentLab.chemContainer.isCanBeSendYaoPin = true;
        }
        else
        {
            labShiGuan3.chemContainer.isCanBeSendYaoPin = false;
            labShiGuan4.chemContainer.isCanBeSendYaoPin = false;
        }
    }

    /// <summary>
    /// 播放烟雾
    /// </summary>
    private void PlaySmoke()
    {
        // startPlay runs while the smoke plays and restarts every four seconds. After the smoke
        // stops, the current start period finishes before stopPlay counts its own four seconds, so
        // the flame stops 4 to 8 seconds later.
        if (startPlay)
        {
            startTime += Time.deltaTime;
            if (startTime > 4)
            {
                startTime = 0;
                startPlay = false;
            }
        }
        else if (stopPlay)
        {
            stopTime += Time.deltaTime;

            if (stopTime > 4)
            {
                if (fireC2H4.isPlaying)
                {
                    fireC2H4.Stop();
                }
                stopTime = 0;
                stopPlay = false;
            }
        }

        if (psSmoke.isPlaying)
        {
            if (!startPlay)
            {
                startPlay = true;
            }
        }
        else if (!stopPlay)
        {
            stopPlay = true;
        }
    }

    private void CheckDaoGuan()
    {
        Vector3 v1 = new Vector3();
        Vector3 v2 = new Vector3();
        Vector3 up1 = new Vector3();
        Vector3 up2 = new Vector3();

        // With the heated tube linked but the stopper object free, psRS is placed 0.04 to the
        // right of the stopper with zero rotation, and the outlet search below is skipped.
        if (labShiGuan.linkedBys.Count > 0)
        {
            if (labShiGuanSaiAndDaoGuan.linkedBys.Count <= 0)
            {
                // Already at the stopper, so the flame is not reset again.
                if (rsPs_Pos == gmeShiGuanSaiAndDaoGuan)
                {
                    return;
                }

                // The flame is stopped and its GameObject turned off and on before psRS moves.
                if (fireC2H4.isPlaying)
                {
                    fireC2H4.Stop();
                    fireC2H4.gameObject.SetActive(false);
                    fireC2H4.gameObject.SetActive(true);
                }

                psRS.transform.position = gmeShiGuanSaiAndDaoGuan.transform.position + new Vector3(0.04f, 0, 0);
                psRS.transform.eulerAngles = Vector3.zero;
                rsPs_Pos = gmeShiGuanSaiAndDaoGuan;
                return;
            }
        }
        else
        {
            if (fireC2H4.isPlaying)
            {
                fireC2H4.Stop();
                fireC2H4.gameObject.SetActive(false);
                fireC2H4.gameObject.SetActive(true);
            }

            rsPs_Pos = null;
        }

        // Outlets are followed only while the heated tube is sealed; for each connection whose end
        // object name starts with "shiGuan_221_S", psRS moves to the connecting tube at the other
        // end.
        for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
        {
            if (!labShiGuan.chemContainer.isMiFeng)
            {
                continue;
            }

            if (ChemCommon.logicDaoGuans[i].labObj1 != null && ChemCommon.logicDaoGuans[i].labObj1.name.StartsWith("shiGuan_221_S"))
            {
                if (rsPs_Pos != ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj)
                {
                    if (fireC2H4.isPlaying)
                    {
                        fireC2H4.Stop();
                        fireC2H4.gameObject.SetActive(false);
                        fireC2H4.gameObject.SetActive(true);
                    }

                    psRS.transform.position = new Vector3(1, 1, 1);
                    rsPs_Pos = ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj;
                }

                // Link number 1 uses the direction toward "OneToTwo" and the "Grrr" point; any
                // other number uses "fanx" and "ggg".
                if (ChemCommon.logicDaoGuans[i].daoGuan2LinkNO == 1)
                {
                    v2 = ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj.transform.Find("OneToTwo").position - ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj.transform.position;
                    psRS.transform.eulerAngles = new Vector3(0, 0, GetAngle(Vector3.right, v2));
                    psRS.transform.position = Lab3D.GetChildGameObjectByName(ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj, "Grrr").transform.position;
                }
                else
                {
                    up2 = ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj.transform.Find("fanx").position - ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj.transform.position;
                    psRS.transform.eulerAngles = new Vector3(0, 0, GetAngle(Vector3.right, up2));
                    psRS.transform.position = Lab3D.GetChildGameObjectByName(ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj, "ggg").transform.position;
                }
            }
            else if (ChemCommon.logicDaoGuans[i].labObj2 != null && ChemCommon.logicDaoGuans[i].labObj2.name.StartsWith("shiGuan_221_S"))
            {
                if (rsPs_Pos != ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj)
                {
                    if (fireC2H4.isPlaying)
                    {
                        fireC2H4.Stop();
                        fireC2H4.gameObject.SetActive(false);
                        fireC2H4.gameObject.SetActive(true);
                    }

                    psRS.transform.position = new Vector3(1, 1, 1);
                    rsPs_Pos = ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj;
                }

                if (ChemCommon.logicDaoGuans[i].daoGuan1LinkNO == 1)
                {
                    v1 = ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj.transform.Find("OneToTwo").position - ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj.transform.position;
                    psRS.transform.eulerAngles = new Vector3(0, 0, GetAngle(Vector3.right, v1));
                    psRS.transform.position = Lab3D.GetChildGameObjectByName(ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj, "Grrr").transform.position;
                }
                else
                {
                    up1 = ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj.transform.Find("fanx").position - ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj.transform.position;
                    psRS.transform.eulerAngles = new Vector3(0, 0, GetAngle(Vector3.right, up1));
                    psRS.transform.position = Lab3D.GetChildGameObjectByName(ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj, "ggg").transform.position;
                }
            }
        }
    }

    private bool IsInShuiCao(Vector3 worldPosition)
    {
        Vector3 localPosition = labShuiCao.gmeObj.transform.InverseTransformPoint(worldPosition);
        // Tests a box in the trough's local space: |x| < 0.092 and |z| < 0.063 with only an upper
        // limit on y, so a local point such as (0.05, -1, 0) counts as inside.
        if (localPosition.x < 0.092f && localPosition.x > -0.092f && localPosition.z < 0.063f && localPosition.z > -0.063f && localPosition.y < 0.056f)
        {
            return true;
        }

        return false;
    }

    private float GetAngle(Vector3 _from, Vector3 _to)
    {
        // Counterclockwise angle about z in the range 0..360: (0,1,0) gives 90, (0,-1,0) gives
        // 270, and a vector along _from gives 360, since a zero cross product takes the else
        // branch.
        if (Vector3.Cross(_from, _to).z > 0)
            return Vector3.Angle(_from, _to);
        else
            return 360 - Vector3.Angle(_from, _to);
    }



    public void CXSY()
    {
        // Links are cleared and Lab3D reset before the scene named in Start is loaded again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
