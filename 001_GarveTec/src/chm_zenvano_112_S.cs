/*
 * Sets up and runs one chemistry lab scene. Start matches the inspector-assigned objects against
 * Lab3D.labObjs, fills the beaker and reagent bottles with their starting contents, sets menu
 * entries to -1 and configures the scene and camera through Lab3D. Update then reads the test
 * tube's contents and temperature each frame and shows a one-time message once "银氨溶液" forms. When
 * "葡萄糖溶液" is present and heated, it either fades in the hidden YinJingDi and YinJingZhi children
 * or plays the FennerelDianAg particle system. HeightY, GetR and ChangeMesh fit the YinJingZhi
 * mesh to the liquid level, and CXSY reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_112_S : MonoBehaviour
{
    /// <summary>
    /// Inspector references; Start pairs each one with the entry in Lab3D.labObjs whose gmeObj is
    /// the same object, and Update assumes the test tube pairing succeeded.
    /// </summary>
    public GameObject gmeShaobei;
    public GameObject gmeShiGuan;
    public GameObject gmeLiangTong;
    public GameObject gmeLiangTong2;
    public GameObject gmeShiJiPingAgNO3;
    public GameObject gmeShiJiPingDiGuanAgNO3;
    public GameObject gmeShiJiPingNH4OH;
    public GameObject gmeShiJiPingDiGuanNH4OH;
    public GameObject gmeShiJiPingPuTaoTang;
    public GameObject gmeShiJiPingDiGuanPuTaoTang;

    LabObjectChem labShaoBei;
    LabObjectChem labShiGuan;
    LabObjectChem labLiangTong;
    LabObjectChem labLiangTong2;
    LabObjectChem labShiJiPingAgNO3;
    LabObjectChem labShiJiPingDiGuanAgNO3;
    LabObjectChem labShiJiPingNH4OH;
    LabObjectChem labShiJiPingDiGuanNH4OH;
    LabObjectChem labShiJiPingPuTaoTang;
    LabObjectChem labShiJiPingDiGuanPuTaoTang;
    /// <summary>
    /// Children of the test tube, hidden in Start and only switched on by Update once the reaction
    /// conditions hold.
    /// </summary>
    GameObject yinJingZhi;
    GameObject yinJingDi;
    private ParticleSystem psFennerelDianAg;

    /// <summary>
    /// RGB of YinJingDi's material as it was in Start; every fade reuses it and changes only alpha.
    /// </summary>
    Color color;
    /// <summary>
    /// Mesh of YinJingZhi cached once; ChangeMesh edits it in place, so vertex moves accumulate
    /// across calls and are never undone here.
    /// </summary>
    Mesh mesh;

    /// <summary>
    /// 0 until the "银氨溶液" message has been shown, then 1 so it shows only once; only a scene reload
    /// resets it.
    /// </summary>
    int state = 0;
    // Start is called before the first frame update
    void Start()
    {
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShaobei)
            {
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    // Every menu entry of the beaker is set to -1.
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShaoBei = obj as LabObjectChem;
                labShaoBei.chemContainer.AddYP_By_ml("H2O", 66);
            }
            else if (obj.gmeObj == gmeShiGuan)
            {
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    // Entry 2 keeps its existing state; all other test tube entries are set to -1.
                    if (i == 2)
                        continue;
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = obj as LabObjectChem;
                yinJingZhi = Lab3D.GetChildGameObjectByName(gmeShiGuan, "YinJingZhi");
                yinJingDi = Lab3D.GetChildGameObjectByName(gmeShiGuan, "YinJingDi");
                yinJingDi.SetActive(false);
                yinJingZhi.SetActive(false);
                // Read before any fade starts, so it holds the material's starting color.
                color = yinJingDi.GetComponent<MeshRenderer>().material.color;
                mesh = yinJingZhi.GetComponent<MeshFilter>().mesh;
                psFennerelDianAg = Lab3D.GetChildGameObjectByName(gmeShiGuan, "FennerelDianAg").GetComponent<ParticleSystem>();
            }
            else if (obj.gmeObj == gmeLiangTong)
            {
                // Starts at 2, so entries 0 and 1 of this object keep their state.
                for (int i = 2; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labLiangTong = obj as LabObjectChem;
            }
            else if (obj.gmeObj == gmeLiangTong2)
            {
                for (int i = 2; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labLiangTong2 = obj as LabObjectChem;
            }
            else if (obj.gmeObj == gmeShiJiPingAgNO3)
            {
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShiJiPingAgNO3 = obj as LabObjectChem;
                labShiJiPingAgNO3.chemContainer.AddYP_By_g("AgNO3", 1);
                labShiJiPingAgNO3.chemContainer.AddYP_By_ml("H2O", 50);
                // Same speedXiShuQD value as the NH4OH bottle below.
                labShiJiPingAgNO3.labRongQi.speedXiShuQD = 2;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuanAgNO3)
            {
                labShiJiPingDiGuanAgNO3 = obj as LabObjectChem;
                labShiJiPingDiGuanAgNO3.chemContainer.AddYP_By_g("AgNO3", 0.02f);
                labShiJiPingDiGuanAgNO3.chemContainer.AddYP_By_ml("H2O", 1);
            }
            else if (obj.gmeObj == gmeShiJiPingNH4OH)
            {
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShiJiPingNH4OH = obj as LabObjectChem;
                labShiJiPingNH4OH.chemContainer.AddYP_By_g("NH4OH溶液", 1);
                labShiJiPingNH4OH.chemContainer.AddYP_By_ml("H2O", 50);
                labShiJiPingNH4OH.labRongQi.speedXiShuQD = 2;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuanNH4OH)
            {
                labShiJiPingDiGuanNH4OH = obj as LabObjectChem;
                labShiJiPingDiGuanNH4OH.chemContainer.AddYP_By_g("NH4OH溶液", 0.04f);
                labShiJiPingDiGuanNH4OH.chemContainer.AddYP_By_ml("H2O", 2);
            }
            else if (obj.gmeObj == gmeShiJiPingPuTaoTang)
            {
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShiJiPingPuTaoTang = obj as LabObjectChem;
                labShiJiPingPuTaoTang.chemContainer.AddYP_By_g("葡萄糖溶液", 5);
                labShiJiPingPuTaoTang.chemContainer.AddYP_By_ml("H2O", 50);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuanPuTaoTang)
            {
                labShiJiPingDiGuanPuTaoTang = obj as LabObjectChem;
                labShiJiPingDiGuanPuTaoTang.chemContainer.AddYP_By_g("葡萄糖溶液", 0.1f);
                labShiJiPingDiGuanPuTaoTang.chemContainer.AddYP_By_ml("H2O", 1);
            }
        }
        // Scene identity and environment values are written to Lab3D's shared fields; CXSY later
        // reloads by currentSceneName, so it must match this scene's name.
        _MessageTiShi_S._instance.ShowMessage("W1_4_Note", "W1_4_Operation");
        Lab3D.environmentQiTi = "02_zenvano_112_S_SD_QT";
        Lab3D.mouseState = 0;
        Lab3D.currentSceneName = "W1_4";
        Lab3D.currentSceneTitleName = "示例市第一中学 王老师 《氨的催化氧化》";
        Lab3D.currentSceneNotesName = "W1_4笔记";
        Lab3D.titleNamePY = "W1_4";


        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.11f, 0);
        // The four "1" fields must be set before initCamrea reads them with index 1.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
    }

    // Update is called once per frame
    void Update()
    {
        int nAgNO3 = labShiGuan.chemContainer.GetYPIndex("AgNO3溶液");
        int nAmmonia = labShiGuan.chemContainer.GetYPIndex("银氨溶液");
        // Requires the "AgNO3溶液" entry to exist and be used up; if the entry is missing, the
        // message never shows.
        if (state == 0 && nAmmonia != -1 && labShiGuan.chemContainer.yp_zhiliang[nAmmonia] > 0.018f
            && nAgNO3 != -1 && labShiGuan.chemContainer.yp_zhiliang[nAgNO3] <= 0)
        {
            _MessageTiShi_S._instance.ShowMessage("提示", "银氨溶液配制完成。");
            state = 1;
        }

        int nGlu = labShiGuan.chemContainer.GetYPIndex("葡萄糖溶液");
        if (nGlu == -1)
            return;
        // Written as a negation, so a NaN temperature also returns here.
        if (!(labShiGuan.chemContainer.wendu > 70))
            return;
        if (nAmmonia == -1 || !(labShiGuan.chemContainer.yp_zhiliang[nAmmonia] > 0))
            return;

        // Exactly 0.5 for glucose or 100 for temperature skips this branch and also fails the
        // first test of the branch below. While the particle system is playing, this branch is
        // skipped entirely.
        if (labShiGuan.chemContainer.yp_zhiliang[nGlu] < 0.5f && labShiGuan.chemContainer.wendu < 100
            && labShiGuan.labRongQi.parentLabObj != null
            && (nAgNO3 == -1 || labShiGuan.chemContainer.yp_zhiliang[nAgNO3] <= 0)
            && !psFennerelDianAg.isPlaying)
        {
            // Scale is set only on first appearance, from the liquid height at that moment.
            if (!yinJingZhi.activeSelf)
                HeightY();
            yinJingDi.SetActive(true);
            yinJingZhi.SetActive(true);

            float e = labShiGuan.chemContainer.yp_zhiliang[nGlu];
            // Target alpha scales with the remaining glucose: 0.02 gives 0.2 and 0.05 gives 0.5.
            // With more than 0.1 "NH4OH溶液" in the tube, it is capped at 15/255, about 0.059.
            float targetAlpha = e / 0.1f;
            int nNH4OH = labShiGuan.chemContainer.GetYPIndex("NH4OH溶液");
            if (nNH4OH != -1 && labShiGuan.chemContainer.yp_zhiliang[nNH4OH] > 0.1f)
            {
                targetAlpha = 15.0f / 255.0f;
            }

            // A fade starts only when no iTween is attached and the current alpha is still below
            // the target, so alpha only rises and a running 10-second fade is never restarted.
            if (yinJingDi.GetComponent<iTween>() == null)
            {
                if (yinJingDi.GetComponent<MeshRenderer>().material.color.a < targetAlpha)
                {
                    iTween.ColorTo(yinJingDi, new Color(color.r, color.g, color.b, targetAlpha), 10);
                    iTween.ColorTo(yinJingZhi, new Color(color.r, color.g, color.b, targetAlpha), 10);
                }
            }

            // While the film is below 10/255 alpha (about 0.039), its mesh keeps being flattened
            // to the liquid surface. After that, the shape stays fixed.
            float a1 = 10.0f / 255.0f;
            if (yinJingDi.GetComponent<MeshRenderer>().material.color.a < a1)
            {
                ChangeMesh();
            }
            return;
        }

        // Too much glucose or overheating stops any fade and plays the particle system. The same
        // happens if silver nitrate is still left before the film has appeared.
        if (labShiGuan.chemContainer.yp_zhiliang[nGlu] > 0.5f || labShiGuan.chemContainer.wendu > 100)
        {
            iTween.Stop(yinJingDi);
            iTween.Stop(yinJingZhi);
            psFennerelDianAg.Play();
        }
        else if (nAgNO3 != -1 && labShiGuan.chemContainer.yp_zhiliang[nAgNO3] > 0 && !yinJingDi.activeSelf)
        {
            iTween.Stop(yinJingDi);
            iTween.Stop(yinJingZhi);
            psFennerelDianAg.Play();
        }
    }

    void HeightY()
    {
        // x and z stay at 0.1. y is the liquid height above 0.006 divided by the top HVStep height
        // above 0.006470136, times 0.1. For example, height 0.03 with top 0.06 gives
        // 0.024/0.05353×0.1 ≈ 0.0448.
        yinJingZhi.transform.localScale =
            new Vector3(0.1f, (labShiGuan.labRongQi.liquidHeight - 0.006f) / (labShiGuan.labRongQi.HVStep[labShiGuan.labRongQi.HVCount - 1, 0] - 0.006470136f) * 0.1f, 0.1f);

    }
    /// <summary>
    /// Looks up column 1 of HRStep by liquid height in column 0. At or above the last height it
    /// returns the last value. Strictly inside a band, it returns the mean of the band's two
    /// values: heights 0.01 and 0.02 with values 0.004 and 0.006 give 0.005 at height 0.015. Below
    /// the first height, or exactly on an inner step, it returns 0.
    /// </summary>
    float GetR()
    {
        float r = 0;
        if (labShiGuan.labRongQi.liquidHeight >= labShiGuan.labRongQi.HRStep[labShiGuan.labRongQi.HRCount - 1, 0])
        {
            r = labShiGuan.labRongQi.HRStep[labShiGuan.labRongQi.HRCount - 1, 1];
            return r;
        }
        for (int i = 0; i < labShiGuan.labRongQi.HRCount - 1; i++)
        {
            if (labShiGuan.labRongQi.liquidHeight < labShiGuan.labRongQi.HRStep[i + 1, 0] && labShiGuan.labRongQi.liquidHeight > labShiGuan.labRongQi.HRStep[i, 0])
            {
                r = (labShiGuan.labRongQi.HRStep[i, 1] + labShiGuan.labRongQi.HRStep[i + 1, 1]) / 2;
            }
        }


        return r;
    }
    /// <summary>
    /// Pulls vertices onto the cut plane's world height, keeping world x and z and writing back
    /// only local y. Vertices at or above the plane move down to it. Vertices up to |sin(tilt about
    /// z)·GetR()| below it move up to it; at 30° with GetR 0.008 that band is 0.004 deep, and with
    /// the tube upright it is empty.
    /// </summary>
    void ChangeMesh()
    {
        Vector3[] vertices = mesh.vertices;

        Vector3 vertices1;
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            vertices1 = yinJingZhi.transform.TransformPoint(vertices[i]); //顶点的世界坐标
            if (vertices1.y >= gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y)
            {
                float x = yinJingZhi.transform.TransformPoint(vertices[i]).x;
                float ys = gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y;
                Vector3 v0 = yinJingZhi.transform.TransformPoint(vertices[i]);
                Vector3 v2 = yinJingZhi.transform.InverseTransformPoint(new Vector3(x, ys, v0.z));
                vertices[i].y = v2.y;
            }
            else
            {
                Vector3 vertices2 = yinJingZhi.transform.TransformPoint(vertices[i]); //顶点的世界坐标
                if (vertices2.y >= gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y -
                Mathf.Abs(Mathf.Sin(gmeShiGuan.transform.localEulerAngles.z * Mathf.PI / 180) * GetR()))
                {
                    Vector3 vertices3 = yinJingZhi.transform.TransformPoint(vertices[i]);
                    if (vertices3.y < gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y)
                    {
                        float x = yinJingZhi.transform.TransformPoint(vertices[i]).x;
                        float ys = gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y;
                        Vector3 v0 = yinJingZhi.transform.TransformPoint(vertices[i]);
                        Vector3 v2 = yinJingZhi.transform.InverseTransformPoint(new Vector3(x, ys, v0.z));
                        vertices[i].y = v2.y;
                    }
                }
            }
        }
        // The edited array must be assigned back, because changing the copy returned by
        // mesh.vertices does not change the mesh.
        mesh.vertices = vertices;

    }

    /// <summary>
    /// Clears Lab3D links and state, then reloads the scene named in Start, which runs this setup
    /// again from the beginning.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
