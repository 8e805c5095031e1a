/*
 * Sets up a chemistry lab scene and, each frame, draws the amounts of "Cu(OH)2" and "CuO" in
 * labShiGuan as particles. Start configures the camera and scene globals, finds the lab objects
 * that match the assigned GameObjects, preloads their containers and sets most of their menu
 * entries to -1. LateUpdate sizes and colours the particle system "psAg" from the mole amounts,
 * then calls PSXiuZheng to keep each particle inside the tilted liquid. The two methods share
 * indexCuO, color, lastV and isReDrawPS, so PSXiuZheng relies on LateUpdate having refreshed them
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class chm_zenvano_108_S : MonoBehaviour
{
    public GameObject gmeShiGuan, gmeLiangTong, gmeLiangTong2, gmeShiJiPingAgNO3, gmeShiJiPingDiGuanAgNO3, gmeShiJiPingNH4OH, gmeShiJiPingDiGuanNH4OH, gmeShiJiPingPuTaoTang, gmeShiJiPingDiGuanPuTaoTang;
    private LabObjectChem labShiGuan, labLiangTong, labLiangTong2, labShiJiPingAgNO3, labShiJiPingDiGuanAgNO3, labShiJiPingNH4OH, labShiJiPingDiGuanNH4OH, labShiJiPingPuTaoTang, labShiJiPingDiGuanPuTaoTang;
    private Material liqMaterial;
    private ParticleSystem psFennerelDian;
    private ParticleSystem.ShapeModule psShape;
    private bool isFirstZhengDang;
    private int state;
    private float timer;
    public GameObject buttonCXSY;

    void Awake()
    {
        // Set in Awake so it is in place before any Start method reads it.
        Lab3D.environmentQiTi = "甲烷";
    }
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.19f, -0.50f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.17f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "Chm_zenvano_108_S";
        Lab3D.currentSceneTitleName = "初三 第12章 二欧姆定律   高频考点 连接单个滑动变阻器";
        Lab3D.currentSceneNotesName = "教学视频";
        Lab3D.titleNamePY = "";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        foreach (LabObject obj1 in Lab3D.labObjs)
        {
            if (obj1.gmeObj == gmeShiGuan)
            {
                labShiGuan = obj1 as LabObjectChem;
                // The same entry is added three times, so fcs[2] below is the third copy only if
                // fcs started empty.
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("NH4OH")]);
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("NH4OH")]);
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("NH4OH")]);
                labShiGuan.chemContainer.fcs[2].canBeShow = false;
                psFennerelDian = Lab3D.GetChildGameObjectByName(gmeShiGuan, "psAg").GetComponent<ParticleSystem>();
                psShape = psFennerelDian.shape;
                liqMaterial = Lab3D.GetChildGameObjectByName(gmeShiGuan, "m10").GetComponent<MeshRenderer>().material;
                labShiGuan.chemContainer.isAutoFanYing = false;
                // Every menu entry of this object except indices 2 and 10 gets state -1, while the
                // two LiangTong objects keep entries 0 and 1.
                for (int i1 = 0; i1 < obj1.labMenu.iCount; i1++) { if (i1 != 2 && i1 != 10) obj1.labMenu.iMenuState[i1] = -1; }
            }
            else if (obj1.gmeObj == gmeLiangTong)
            {
                labLiangTong = obj1 as LabObjectChem;
                for (int i1 = 2; i1 < obj1.labMenu.iCount; i1++) { obj1.labMenu.iMenuState[i1] = -1; }
            }
            else if (obj1.gmeObj == gmeLiangTong2)
            {
                labLiangTong2 = obj1 as LabObjectChem;
                for (int i1 = 2; i1 < obj1.labMenu.iCount; i1++) { obj1.labMenu.iMenuState[i1] = -1; }
            }
            else if (obj1.gmeObj == gmeShiJiPingAgNO3)
            {
                labShiJiPingAgNO3 = obj1 as LabObjectChem;
                labShiJiPingAgNO3.chemContainer.AddYP_By_g("AgNO3", 5);
                labShiJiPingAgNO3.chemContainer.AddYP_By_ml("NH4OH", 45);
                labShiJiPingAgNO3.labRongQi.speedXiShuQD = 2;
                for (int i1 = 0; i1 < obj1.labMenu.iCount; i1++) { obj1.labMenu.iMenuState[i1] = -1; }
            }
            else if (obj1.gmeObj == gmeShiJiPingDiGuanAgNO3)
            {
                labShiJiPingDiGuanAgNO3 = obj1 as LabObjectChem;
                labShiJiPingDiGuanAgNO3.chemContainer.AddYP_By_g("AgNO3", 0.22f);
                labShiJiPingDiGuanAgNO3.chemContainer.AddYP_By_ml("NH4OH", 2);
            }
            else if (obj1.gmeObj == gmeShiJiPingNH4OH)
            {
                labShiJiPingNH4OH = obj1 as LabObjectChem;
                labShiJiPingNH4OH.labRongQi.speedXiShuQD = 2;
                labShiJiPingNH4OH.chemContainer.AddYP("H2O", 1);
                labShiJiPingNH4OH.chemContainer.AddYP_By_ml("NH4OH", 50);
                for (int i1 = 0; i1 < obj1.labMenu.iCount; i1++) { obj1.labMenu.iMenuState[i1] = -1; }
            }
            else if (obj1.gmeObj == gmeShiJiPingDiGuanNH4OH)
            {
                labShiJiPingDiGuanNH4OH = obj1 as LabObjectChem;
                labShiJiPingDiGuanNH4OH.chemContainer.AddYP("H2O", 0.01f);
                labShiJiPingDiGuanNH4OH.chemContainer.AddYP_By_ml("NH4OH", 2);
            }
            else if (obj1.gmeObj == gmeShiJiPingPuTaoTang)
            {
                labShiJiPingPuTaoTang = obj1 as LabObjectChem;
                labShiJiPingPuTaoTang.chemContainer.AddYP_By_ml("COH6O6", 50);
                for (int i1 = 0; i1 < obj1.labMenu.iCount; i1++) { obj1.labMenu.iMenuState[i1] = -1; }
            }
            else if (obj1.gmeObj == gmeShiJiPingDiGuanPuTaoTang)
            {
                labShiJiPingDiGuanPuTaoTang = obj1 as LabObjectChem;
                labShiJiPingDiGuanPuTaoTang.chemContainer.AddYP_By_ml("COH6O6", 0.5f);
            }
        }
        Lab3D.mouseState = 0;
    }
    void LateUpdate()
    {
        indexCuOH = labShiGuan.chemContainer.GetYPIndex("Cu(OH)2");
        indexCuO = labShiGuan.chemContainer.GetYPIndex("CuO");
        // GetYPIndex gives -1 while Cu(OH)2 is absent, so nothing is drawn until it forms.
        if (indexCuOH == -1) return;
        if (labShiGuan.labRongQi.liquidV <= 0)
        {
            psFennerelDian.Clear();
            return;
        }
        psFennerelDian.startColor = new Color(0, 0.49411765f, 1);
        // When isQingDao flips, the existing particles are cleared so they are emitted again at
        // the new size and shape.
        if (lastState != labShiGuan.labRongQi.isQingDao)
        {
            lastState = labShiGuan.labRongQi.isQingDao;
            psFennerelDian.Clear();
        }
        if (lastState)
        {
            psFennerelDian.startSize = 0.0005f;
            size = 0.000001f;
            psShape.scale = new Vector3(0.015f, 0.015f, 0.12f - psFennerelDian.startSize);
        }
        else
        {
            psFennerelDian.startSize = 0.002f;
            size = 0.00001f;
            // Upright: the emitter depth is twice the emitter height, which this method sets further
            // down to half the liquid surface height.
            psShape.scale = new Vector3(0.015f, 0.015f, psFennerelDian.transform.localPosition.y * 2);
        }
        // One particle per size mol. For example, 0.0001 mol upright with size 0.00001 gives 10
        // particles, and tilted with size 0.000001 gives 100.
        int count = (int)(labShiGuan.chemContainer.yp_mol[indexCuOH] / size);
        if (indexCuO != -1 && labShiGuan.chemContainer.yp_mol[indexCuO] > 0)
        {
            // CuO counts double. With 0.0001 mol Cu(OH)2 and 0.00002 mol CuO upright, the count is
            // 10 + 4 = 14.
            count = (int)(labShiGuan.chemContainer.yp_mol[indexCuOH] / size + labShiGuan.chemContainer.yp_mol[indexCuO] / size * 2);
            timer += Time.deltaTime;
            // Color.Lerp clamps t, so the colour is halfway after 1.5 s and fully the second
            // colour from 3 s on, since timer is never reset.
            color = Color.Lerp(new Color(0, 0.49411765f, 1), new Color(0.5882353f, 0.078431375f, 0), timer / 3);
        }
        // The count is a cap on live particles. Play is called every frame, and it keeps the
        // system running.
        psFennerelDian.maxParticles = count;
        psFennerelDian.Play();
        psFennerelDian.transform.localPosition = new Vector3(psFennerelDian.transform.localPosition.x, labShiGuan.labRongQi.cutPlanePosition.y * 0.5f, psFennerelDian.transform.localPosition.z);
        // This is called after the emitter is moved so the clamping uses this frame's position,
        // and iType 1 turns on the full per-particle correction.
        PSXiuZheng(psFennerelDian, labShiGuan, psFennerelDian.transform.localPosition, 1);
    }
    void Update() { }
    void ChangeColor(ParticleSystem ps, Color A)
    {
        // Copies the live particles, sets their start colour and writes them back, only while the
        // system is playing.
        if (ps.isPlaying)
        {
            ParticleSystem.Particle[] pat = new ParticleSystem.Particle[ps.particleCount];
            int count = ps.GetParticles(pat);
            for (int i = 0; i < count; i++) { pat[i].startColor = A; }
            ps.SetParticles(pat, count);
        }
    }
    Color color;
    int indexCuOH = -1, indexCuO = -1;
    float size;
    float lastV;
    bool isReDrawPS;
    bool lastState;
    public void CXSY()
    {
        // Reloads the scene by the name Start stored, after clearing links and calling Init1.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    public void PSXiuZheng(ParticleSystem ps, LabObjectChem labObj, Vector3 localPosition, int iType)
    {
        if (ps == null) return;
        ParticleSystem.Particle[] pat = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(pat);
        float rad = 0;
        // The tilt angle comes from forceDeg when isForceDeg is set, otherwise from oldQingDaoDeg.
        if (labObj.labRongQi.isForceDeg) rad = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        else rad = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        // lastV is raised only when volume grows by more than 0.1. From 2.0, 2.05 does nothing
        // while 2.15 triggers a redraw and stores 2.15, and drops never lower it.
        if (labObj.chemContainer.all_yeti_tiji - lastV > 0.1f)
        {
            isReDrawPS = true;
            this.lastV = labObj.chemContainer.all_yeti_tiji;
        }
        for (int i = 0; i < count; i++)
        {
            // Particle z is height and x is sideways, both offset by the emitter's local position.
            float h1 = pat[i].position.z + localPosition.y;
            float x1 = pat[i].position.x + localPosition.x;
            float pSize = pat[i].GetCurrentSize(ps);
            // Particles taller than the liquid shrink by 20% on each pass until they fit.
            if (pSize > labObj.labRongQi.liquidHeight) pat[i].startSize *= 0.8f;
            if (iType != 1) continue;

            // On a redraw pass, the first half of the particles expire at once so new ones replace
            // them.
            if (isReDrawPS && i < count / 2) pat[i].remainingLifetime = 0;
            // A lifetime falling from 1 stays above 0.8 within one frame and is reset to 1, so
            // these particles live for as long as this runs each frame.
            if (pat[i].remainingLifetime <= 1.2f && pat[i].remainingLifetime > 0.8f) pat[i].remainingLifetime = 1;
            if (indexCuO != -1 && labObj.chemContainer.yp_mol[indexCuO] > 0)
            {
                // The cut-off uses 0.000001 whatever size LateUpdate chose. With 0.00002 mol CuO,
                // the first 40 particles take the blended colour.
                if (i < (int)(labObj.chemContainer.yp_mol[indexCuO] / 0.000001f * 2)) pat[i].startColor = color;
                else pat[i].startColor = new Color(0, 0.49411765f, 1);
            }

            // qieMian projects the cut plane onto the tilted up axis, and top is the particle's
            // highest point on that axis. At rad 0, with cut y 0.04, h1 0.05 and size 0.002, over
            // is 0.011 and h1 becomes 0.039.
            float qieMian = labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(rad) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(rad);
            float top = x1 * Mathf.Sin(rad) + h1 * Mathf.Cos(rad) + pSize / 2;
            if (top > qieMian)
            {
                float over = top - qieMian;
                h1 -= over * Mathf.Cos(rad);
                x1 -= over * Mathf.Sin(rad);
                pat[i].position = new Vector3(x1 - localPosition.x, pat[i].position.y, h1 - localPosition.y);
            }
            // Keeps the particle's bottom at or above the first HRStep height.
            if (h1 - pSize / 2 < labObj.labRongQi.HRStep[0, 0])
            {
                h1 = labObj.labRongQi.HRStep[0, 0] + pSize / 2;
                pat[i].position = new Vector3(pat[i].position.x, pat[i].position.y, h1 - localPosition.y);
            }
            float Xlong = x1 * x1 + pat[i].position.y * pat[i].position.y;
            float rad1 = Math3D.XYToRad(x1, pat[i].position.y);

            #region 计算阈值H1
            // HRStep rows pair a height [k,0] with a radius [k,1], and a particle whose height
            // lies outside every row gets no radial clamp.
            for (int k = 0; k < labObj.labRongQi.HRCount - 1; k++)
            {
                if (h1 >= labObj.labRongQi.HRStep[k, 0] && h1 < labObj.labRongQi.HRStep[k + 1, 0])
                {
                    // Linear interpolation of radius by height. Rows (0, 0.01) and (0.1, 0.02) at
                    // h1 0.05 give 0.015.
                    float yDashQieMian = labObj.labRongQi.HRStep[k, 1] + (1 - (labObj.labRongQi.HRStep[k + 1, 0] - h1) / (labObj.labRongQi.HRStep[k + 1, 0] - labObj.labRongQi.HRStep[k, 0])) * (labObj.labRongQi.HRStep[k + 1, 1] - labObj.labRongQi.HRStep[k, 1]);
                    // A particle wider than 95% of the local radius gets a start size of 20% of
                    // that radius.
                    if (pSize > yDashQieMian * 0.95f) pat[i].startSize = yDashQieMian * 0.2f;
                    float reducedRadius = yDashQieMian - pSize;
                    // Xlong is a squared distance, so it is compared with reducedRadius squared;
                    // particles outside the reduced radius are moved onto it at the same angle rad1.
                    if (Xlong > reducedRadius * reducedRadius)
                    {
                        pat[i].position = new Vector3(reducedRadius * Mathf.Cos(rad1) - localPosition.x, reducedRadius * Mathf.Sin(rad1), pat[i].position.z);
                    }
                    break;
                }
            }
            #endregion
        }
        ps.SetParticles(pat, count);
        // Types 1 and 2 set psLeftTime to 0.78, and other types leave it unchanged.
        if (iType == 1 || iType == 2) labObj.chemContainer.psLeftTime = 0.78f;
        // The redraw flag lasts for one pass only.
        isReDrawPS = false;
    }
}
