/*
 * Sets up one lab scene in Start, then checks the test tube's contents every frame in Update to
 * drive its visuals. Start matches the inspector-assigned GameObjects to their LabObjectChem
 * entries in Lab3D.labObjs, sets most menu entries to -1, fills the containers and hides the
 * yinJingZhi and yinJingDi children. Update, HeightY, GetR and ChangeMesh all use the references
 * Start caches, so Start must run first. Update reads the tube's glucose, AgNO3 and Ag2O amounts
 * and its temperature. It then either fades in the two children, sizing them with HeightY and
 * clipping them with ChangeMesh (which uses GetR), or plays a particle effect while the liquid
 * darkens. CXSY reloads the scene.
 */
using UnityEngine;

public class chm_zenvano_107_S : MonoBehaviour
{

    public GameObject gmeShaobei;
    public GameObject gmeShiGuan;
    public GameObject gmeLiangTong;
    public GameObject gmeShiJiPingAgNO3;
    public GameObject gmeShiJiPingDiGuanAgNO3;
    public GameObject gmeShiJiPingNH4OH;
    public GameObject gmeShiJiPingDiGuanNH4OH;
    public GameObject gmeShiJiPingPuTaoTang;
    public GameObject gmeShiJiPingDiGuanPuTaoTang;
    private LabObjectChem labShaoBei;
    private LabObjectChem labShiGuan;
    private LabObjectChem labLiangTong;
    private LabObjectChem labShiJiPingAgNO3;
    private LabObjectChem labShiJiPingDiGuanAgNO3;
    private LabObjectChem labShiJiPingNH4OH;
    private LabObjectChem labShiJiPingDiGuanNH4OH;
    private LabObjectChem labShiJiPingPuTaoTang;
    private LabObjectChem labShiJiPingDiGuanPuTaoTang;
    private GameObject yinJingZhi;
    private GameObject yinJingDi;
    private Material materialLiq;
    private Color color;
    private Mesh mesh;
    // Use this for initialization
    void Start()
    {
        Lab3D.mouseState = 0;
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.2F, -0.5F);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.18F, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.currentSceneName = "CH_M_ZENVANO_107_S";
        Lab3D.currentSceneTitleName = "课题十七：溶液的酸碱性";
        Lab3D.titleNamePY = "化学-高中-107【实】溶液的酸碱性";
        Lab3D.currentSceneNotesName = "107_溶液的酸碱性";
        Lab3D.environmentQiTi = "旋转";
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        // Lab objects are matched to the inspector fields by GameObject identity; the menu loops
        // below use six of these references, so those objects must be registered in Lab3D.labObjs.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == gmeShaobei)
            {
                labShaoBei = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeLiangTong)
            {
                labLiangTong = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeShiJiPingAgNO3)
            {
                labShiJiPingAgNO3 = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuanAgNO3)
            {
                labShiJiPingDiGuanAgNO3 = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeShiJiPingNH4OH)
            {
                labShiJiPingNH4OH = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuanNH4OH)
            {
                labShiJiPingDiGuanNH4OH = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeShiJiPingPuTaoTang)
            {
                labShiJiPingPuTaoTang = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuanPuTaoTang)
            {
                labShiJiPingDiGuanPuTaoTang = labObject as LabObjectChem;
            }
        }
        // Only these six objects have menu states changed; the dropper objects keep their menus as
        // they are.
        for (int i = 0; i < labShaoBei.labMenu.iCount; i++)
        {
            labShaoBei.labMenu.iMenuState[i] = -1;
        }
        // Entry 2 of the test tube's menu is the one entry left at its existing state.
        for (int i = 0; i < labShiGuan.labMenu.iCount; i++)
        {
            if (i != 2)
            {
                labShiGuan.labMenu.iMenuState[i] = -1;
            }
        }
        // Starting the loop at 2 leaves entries 0 and 1 of labLiangTong unchanged.
        for (int i = 2; i < labLiangTong.labMenu.iCount; i++)
        {
            labLiangTong.labMenu.iMenuState[i] = -1;
        }
        for (int i = 0; i < labShiJiPingAgNO3.labMenu.iCount; i++)
        {
            labShiJiPingAgNO3.labMenu.iMenuState[i] = -1;
        }
        for (int i = 0; i < labShiJiPingNH4OH.labMenu.iCount; i++)
        {
            labShiJiPingNH4OH.labMenu.iMenuState[i] = -1;
        }
        for (int i = 0; i < labShiJiPingPuTaoTang.labMenu.iCount; i++)
        {
            labShiJiPingPuTaoTang.labMenu.iMenuState[i] = -1;
        }
        // Each reagent container gets a fixed starting mix: the bottles hold 50 ml of liquid, and
        // the droppers hold 1 to 2 ml with 0.02 to 0.04 g of AgNO3.
        labShiJiPingNH4OH.chemContainer.AddYP_By_ml("H2O", 50f);
        labShiJiPingNH4OH.chemContainer.AddYP_By_g("AgNO3", 1f);
        labShiJiPingNH4OH.labRongQi.speedXiShuQD = 2;
        labShiJiPingPuTaoTang.chemContainer.AddYP_By_ml("C6H12O6", 50f);
        labShiJiPingAgNO3.labRongQi.speedXiShuQD = 2;
        labShiJiPingAgNO3.chemContainer.AddYP_By_g("AgNO3", 1f);
        labShiJiPingAgNO3.chemContainer.AddYP_By_ml("H2O", 50f);
        // Automatic reaction is off for the test tube, and its fcs list gets the all_fcs entries
        // found by the names Ag2O and HNO3.
        labShiGuan.chemContainer.isAutoFanYing = false;
        labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("Ag2O")]);
        labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("HNO3")]);
        labShaoBei.chemContainer.AddYP_By_ml("H2O", 66f);
        labShiJiPingDiGuanNH4OH.chemContainer.AddYP_By_g("AgNO3", 0.04f);
        labShiJiPingDiGuanNH4OH.chemContainer.AddYP_By_ml("H2O", 2);
        labShiJiPingDiGuanAgNO3.chemContainer.AddYP_By_ml("H2O", 1);
        labShiJiPingDiGuanAgNO3.chemContainer.AddYP_By_g("AgNO3", 0.02f);
        labShiJiPingDiGuanPuTaoTang.chemContainer.AddYP_By_ml("C6H12O6", 1);
        // Both children start hidden; Update shows them later and checks yinJingZhi.activeSelf to
        // decide whether HeightY still needs to run.
        yinJingZhi = Lab3D.GetChildGameObjectByName(gmeShiGuan, "yinJingZhi");
        yinJingDi = Lab3D.GetChildGameObjectByName(gmeShiGuan, "yinJingDi");
        yinJingDi.SetActive(false);
        yinJingZhi.SetActive(false);

        materialLiq = Lab3D.GetChildGameObjectByName(gmeShiGuan, "ProLiquid - Water").GetComponent<MeshRenderer>().material;
        // Reading MeshFilter.mesh gives this object its own mesh instance, so ChangeMesh edits
        // only yinJingZhi's geometry. The RGB of yinJingDi is stored so that the fades in Update
        // change only alpha.
        mesh = yinJingZhi.GetComponent<MeshFilter>().mesh;
        color = yinJingDi.GetComponent<MeshRenderer>().material.color;
        psFennerelDianAg = Lab3D.GetChildGameObjectByName(gmeShiGuan, "FennerelDianAg").GetComponent<ParticleSystem>();
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        _MessageTiShi_S._instance.ShowMessage("如何洗净试管", "想想该如何洗净试管");
    }
    /// <summary>
    /// Seconds accumulated while the particle system plays; it is the lerp factor for the liquid
    /// colour and is reset only when the scene reloads.
    /// </summary>
    float timer;
    /// <summary>
    /// Stays 0 until the completion message has been shown, then becomes 1 so that the message
    /// appears only once.
    /// </summary>
    int state = 0;


    private ParticleSystem psFennerelDianAg;
    // Update is called once per frame
    void Update()
    {
        // Forced every frame, which overrides any other change to the beaker's temperature.
        labShaoBei.chemContainer.wendu = 95f;
        int iAg2O = labShiGuan.chemContainer.GetYPIndex("Ag2O");
        int indexAgNO3 = labShiGuan.chemContainer.GetYPIndex("AgNO3");
        // GetYPIndex returns -1 for an absent substance, so each index is checked before use.
        // Completion needs Ag2O listed in the tube with zero or less mass, and more than 0.018 of
        // AgNO3.
        if (state == 0 && indexAgNO3 != -1 && labShiGuan.chemContainer.yp_zhiliang[indexAgNO3] > 0.018f
            && iAg2O != -1 && labShiGuan.chemContainer.yp_zhiliang[iAg2O] <= 0)
        {
            _MessageTiShi_S._instance.ShowMessage("一个漂亮的实验~(u▽u)~", "银镜恢复原状，实验结束！");
            state = 1;
        }

        int indexC6H12O6 = labShiGuan.chemContainer.GetYPIndex("C6H12O6");
        // Outer gate: glucose present, tube above 70 degrees and some AgNO3. The first inner
        // branch grows the film, and the second starts the particle effect. A glucose volume of
        // exactly 1.5 or a temperature of exactly 100 matches neither branch. The same is true of
        // a tube with no parentLabObj when no Ag2O is present.
        if (indexC6H12O6 != -1 && labShiGuan.chemContainer.wendu > 70
            && indexAgNO3 != -1 && labShiGuan.chemContainer.yp_zhiliang[indexAgNO3] > 0)
        {
            if (labShiGuan.chemContainer.yp_tiji[indexC6H12O6] < 1.5f
                && labShiGuan.chemContainer.wendu < 100
                && labShiGuan.labRongQi.parentLabObj != null
                && (iAg2O == -1 || labShiGuan.chemContainer.yp_zhiliang[iAg2O] <= 0)
                && psFennerelDianAg.isPlaying == false)
            {
                // HeightY runs only on the frame the children first appear, so their scale follows
                // the liquid height at that moment.
                if (yinJingZhi.activeSelf == false)
                {
                    HeightY();
                }
                yinJingDi.SetActive(true);
                yinJingZhi.SetActive(true);
                // Target opacity is 1, or 0.05882353 (15/255) when the tube holds more than 0.1 of
                // AgNO3.
                float alpha = 1;
                if (labShiGuan.chemContainer.GetYPIndex("AgNO3") != -1
                    && labShiGuan.chemContainer.yp_zhiliang[labShiGuan.chemContainer.GetYPIndex("AgNO3")] > 0.1f)
                {
                    alpha = 0.05882353f;
                }
                // A fade starts only when yinJingDi has no iTween component and its alpha is below
                // the target, so later frames do not stack tweens; both children fade over 10
                // seconds.
                if (yinJingDi.GetComponent<iTween>() == null)
                {
                    if (yinJingDi.GetComponent<MeshRenderer>().material.color.a < alpha)
                    {
                        iTween.ColorTo(yinJingDi, new Color(color.r, color.g, color.b, alpha), 10);
                        iTween.ColorTo(yinJingZhi, new Color(color.r, color.g, color.b, alpha), 10);
                    }
                }
                // The mesh is clipped to the liquid surface only while yinJingDi's alpha is under
                // 0.039215688 (10/255), early in a fade.
                if (yinJingDi.GetComponent<MeshRenderer>().material.color.a < 0.039215688f)
                {
                    ChangeMesh();
                }
            }
            else
            if (labShiGuan.chemContainer.yp_tiji[indexC6H12O6] > 1.5f
                || labShiGuan.chemContainer.wendu > 100
                || (iAg2O != -1 && labShiGuan.chemContainer.yp_zhiliang[iAg2O] > 0 && yinJingDi.activeSelf == false))
            {
                // Runs when the glucose volume is over 1.5, the temperature is over 100, or Ag2O
                // has positive mass while yinJingDi is still hidden: any running fade stops and
                // the particle effect starts.
                iTween.Stop(yinJingDi);
                iTween.Stop(yinJingZhi);
                psFennerelDianAg.Play();
            }
        }

        // While the particles play, timer blends the liquid from a faint cyan toward nearly opaque
        // black. Color.Lerp clamps its factor, so after one second of play the liquid stays black.
        if (psFennerelDianAg.isPlaying)
        {
            UnityEngine.Material material = materialLiq;
            timer += Time.deltaTime;
            material.color =  Color.Lerp(new Color(0f, 0.7764706f, 0.8f, 0.019569471f), new Color(0f, 0f, 0f, 0.78431374f),timer);
        }
    }
    private void HeightY()
    {
        // Y scale is the liquid height above 0.006, divided by the last HVStep height minus
        // 0.006470136, times 0.1. For example, liquidHeight 0.05 with a top of 0.1 gives 0.044 /
        // 0.09353 * 0.1 ≈ 0.047.
        yinJingZhi.transform.localScale = new Vector3(0.1f, (labShiGuan.labRongQi.liquidHeight - 0.006f) / (labShiGuan.labRongQi.HVStep[labShiGuan.labRongQi.HVCount - 1, 0] - 0.006470136f) * 0.1f, 0.1f);
    }
    //获取短圆柱半径
    private float GetR()
    {
        float result = 0;
        int index = 0;
        // A height at or above the last HRStep row uses that row's radius. A height strictly
        // between two consecutive rows gets the mean of their radii, e.g. rows (0.01, 0.005) and
        // (0.02, 0.007) with height 0.015 give 0.006. A height equal to an inner row's height, or
        // below the first row, returns 0.
        if (labShiGuan.labRongQi.liquidHeight >= labShiGuan.labRongQi.HRStep[labShiGuan.labRongQi.HRCount - 1, 0])
        {
            result = labShiGuan.labRongQi.HRStep[labShiGuan.labRongQi.HRCount - 1, 1];
        }
        else
        {
            for (index = 0; index < labShiGuan.labRongQi.HRCount - 1; index++)
            {
                if (labShiGuan.labRongQi.liquidHeight > labShiGuan.labRongQi.HRStep[index, 0])
                {
                    if (labShiGuan.labRongQi.liquidHeight < labShiGuan.labRongQi.HRStep[index + 1, 0])
                    {
                        result = (labShiGuan.labRongQi.HRStep[index, 1] + labShiGuan.labRongQi.HRStep[index + 1, 1]) / 2;
                    }
                }
            }
        }
        return result;
    }
    private void ChangeMesh()
    {
        Vector3[] vertices;
        Vector3 vertice_0;
        Vector3 temp_pos_n;
        Vector3 temp_pos;
        vertices = mesh.vertices;
        // Each vertex is compared in world space with the tube's cut plane, converted from the
        // tube's local space. Vertices at or above the plane get their local y moved to the plane
        // height. So do vertices in a band just below the plane.
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            vertice_0 = yinJingZhi.transform.TransformPoint(vertices[i]);
            if (vertice_0.y >= gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y)
            {
                vertices[i].y = yinJingZhi.transform.InverseTransformPoint(new Vector3(yinJingZhi.transform.TransformPoint(vertices[i]).x, gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y, yinJingZhi.transform.TransformPoint(vertices[i]).z)).y;
            }
            else
            {
                temp_pos_n = yinJingZhi.transform.TransformPoint(vertices[i]);
                // The band depth is |sin(local Z tilt) * GetR()|: a 30 degree tilt with radius
                // 0.008 gives 0.004, and no tilt gives an empty band.
                if (temp_pos_n.y >= gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y - Mathf.Abs(Mathf.Sin(gmeShiGuan.transform.localEulerAngles.z * Mathf.PI / 180) * GetR()))
                {
                    temp_pos = yinJingZhi.transform.TransformPoint(vertices[i]);
                    if (temp_pos.y < gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y)
                    {
                        // Only the local y is written back, so each vertex's local x and z stay as
                        // they were.
                        vertices[i].y = yinJingZhi.transform.InverseTransformPoint(new Vector3(yinJingZhi.transform.TransformPoint(vertices[i]).x, gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y, yinJingZhi.transform.TransformPoint(vertices[i]).z)).y;
                    }
                }
            }
        }
        // mesh.vertices returns a copy, so the edited array must be assigned back; the clipping
        // builds up across calls because the same mesh is reused.
        mesh.vertices = vertices;
    }
    public void CXSY()
    {
        // Links are removed and Lab3D.Init1 runs before the current scene is loaded again, which
        // runs Start once more.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    /// <summary>
    /// Start sets this button's anchored position, so the field must be assigned in the inspector.
    /// </summary>
    public GameObject buttonCXSY;
}
