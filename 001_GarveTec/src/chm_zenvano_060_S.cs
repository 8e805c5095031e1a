/*
 * Runs a silver-mirror chemistry scene: Start finds this scene's lab objects in Lab3D.labObjs,
 * locks most of their menu entries, fills the bottles, droppers and beaker, and hides the test
 * tube's mirror meshes. LateUpdate then reads the test tube's contents each frame, steps a message
 * sequence through `state`, and fades the mirror meshes in or plays a particle effect depending on
 * glucose amount, temperature and remaining "AgOH". HeightY, GetR and ChangeMesh size and trim the
 * mirror mesh against the test tube's liquid. CXSY resets Lab3D and reloads the scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;

public partial class chm_zenvano_060_S : MonoBehaviour
{
    /// <summary>
    /// Working copy of the mirror mesh's vertices, refilled from `mesh` on each ChangeMesh call
    /// before being written back.
    /// </summary>
    Vector3[] vertices;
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

    /// <summary>
    /// Resolved in Start by matching gmeObj; any that finds no match stays null, and LateUpdate
    /// dereferences labShaoBei and labShiGuan every frame.
    /// </summary>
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
    /// Child meshes of the test tube that form the mirror; both start hidden and are shown together
    /// in LateUpdate.
    /// </summary>
    GameObject yinJingZhi;
    GameObject yinJingDi;

    // 材质
    Material materialLiq;

    /// <summary>
    /// Seconds the particle effect has been playing; only added to, so it restarts at zero only
    /// when the scene reloads.
    /// </summary>
    float timer;
    ParticleSystem psFennerelDianAg;
    /// <summary>
    /// Tint read from yinJingDi's material in Start; its RGB is reused for every fade target, so
    /// only alpha changes.
    /// </summary>
    Color color;
    Mesh mesh;

    /// <summary>
    /// Message stage: 0 waits for the precipitate to dissolve, 1 for glucose plus shaking, 2 for a
    /// warm bath, 3 is final.
    /// </summary>
    int state = 0;

    public GameObject gmeClock;
    public GameObject buttonCXSY;

    /// <summary>
    /// The scene's Lab3D objects must already exist here, since the loop below only searches
    /// Lab3D.labObjs.
    /// </summary>
    private void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.24f, -0.49f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.18f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_zenvano_060_S";
        Lab3D.currentSceneTitleName = "硝酸银与氨水的反应";
        Lab3D.currentSceneNotesName = "实验说明";
        Lab3D.titleNamePY = "硝酸银与氨水的反应";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        // A menu entry set to -1 is locked; the test tube keeps entry 2 and each graduated
        // cylinder keeps entries 0 and 1, while the dropper objects keep all their menus.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShaobei)
            {
                for (int j = 0; j < labObj.labMenu.iCount; j++)
                {
                    labObj.labMenu.iMenuState[j] = -1;
                }
                labShaoBei = labObj as LabObjectChem;
                labShaoBei.chemContainer.AddYP_By_ml("jzshui", 70);
            }
            else if (labObj.gmeObj == gmeShiGuan)
            {
                for (int j = 0; j < labObj.labMenu.iCount; j++)
                {
                    if (j != 2)
                        labObj.labMenu.iMenuState[j] = -1;
                }
                labShiGuan = labObj as LabObjectChem;

                yinJingZhi = Lab3D.GetChildGameObjectByName(gmeShiGuan, "yinjingZhi");
                yinJingDi = Lab3D.GetChildGameObjectByName(gmeShiGuan, "yinjingdi");
                yinJingDi.SetActive(false);
                yinJingZhi.SetActive(false);

                color = yinJingDi.GetComponent<MeshRenderer>().material.color;

                mesh = yinJingZhi.GetComponent<MeshFilter>().mesh;

                psFennerelDianAg = (Lab3D.GetChildGameObjectByName(gmeShiGuan, "psFennerelDianAg")).GetComponent<ParticleSystem>();
            }
            else if (labObj.gmeObj == gmeLiangTong)
            {
                for (int j = 2; j < labObj.labMenu.iCount; j++)
                {
                    labObj.labMenu.iMenuState[j] = -1;
                }
                labLiangTong = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeLiangTong2)
            {
                for (int j = 2; j < labObj.labMenu.iCount; j++)
                {
                    labObj.labMenu.iMenuState[j] = -1;
                }
                labLiangTong2 = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeShiJiPingAgNO3)
            {
                for (int j = 0; j < labObj.labMenu.iCount; j++)
                {
                    labObj.labMenu.iMenuState[j] = -1;
                }
                labShiJiPingAgNO3 = labObj as LabObjectChem;
                labShiJiPingAgNO3.chemContainer.AddYP_By_g("AgNO3", 1);
                labShiJiPingAgNO3.chemContainer.AddYP_By_ml("jzshui", 50);
                labShiJiPingAgNO3.labRongQi.speedXiShuQD = 2;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuanAgNO3)
            {
                labShiJiPingDiGuanAgNO3 = labObj as LabObjectChem;
                labShiJiPingDiGuanAgNO3.chemContainer.AddYP_By_g("AgNO3", 0.02f);
                labShiJiPingDiGuanAgNO3.chemContainer.AddYP_By_ml("jzshui", 1);
            }
            else if (labObj.gmeObj == gmeShiJiPingNH4OH)
            {
                for (int j = 0; j < labObj.labMenu.iCount; j++)
                {
                    labObj.labMenu.iMenuState[j] = -1;
                }
                labShiJiPingNH4OH = labObj as LabObjectChem;
                labShiJiPingNH4OH.chemContainer.AddYP_By_g("NH4OH", 1);
                labShiJiPingNH4OH.chemContainer.AddYP_By_ml("jzshui", 50);
                labShiJiPingNH4OH.labRongQi.speedXiShuQD = 2;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuanNH4OH)
            {
                labShiJiPingDiGuanNH4OH = labObj as LabObjectChem;
                labShiJiPingDiGuanNH4OH.chemContainer.AddYP_By_g("NH4OH", 0.04f);
                labShiJiPingDiGuanNH4OH.chemContainer.AddYP_By_ml("jzshui", 2);
            }
            else if (labObj.gmeObj == gmeShiJiPingPuTaoTang)
            {
                for (int j = 0; j < labObj.labMenu.iCount; j++)
                {
                    labObj.labMenu.iMenuState[j] = -1;
                }
                labShiJiPingPuTaoTang = labObj as LabObjectChem;
                labShiJiPingPuTaoTang.chemContainer.AddYP_By_g("盘子糖", 5);
                labShiJiPingPuTaoTang.chemContainer.AddYP_By_ml("jzshui", 50);
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuanPuTaoTang)
            {
                labShiJiPingDiGuanPuTaoTang = labObj as LabObjectChem;
                labShiJiPingDiGuanPuTaoTang.chemContainer.AddYP_By_g("盘子糖", 0.1f);
                labShiJiPingDiGuanPuTaoTang.chemContainer.AddYP_By_ml("jzshui", 1);
            }

        }


        _MessageTiShi_S._instance.ShowMessage("初始状态：瓶A盛1%AgNO3溶液，瓶B、C盛5%的氨水，试管D盛3%的葡萄糖溶液。", "小实验：银镜反应");
        Lab3D.mouseState = 0;

        // Cached because LateUpdate recolours this material every frame while the particle effect
        // plays.
        materialLiq = Lab3D.GetChildGameObjectByName(gmeShiGuan, "Liq").GetComponent<MeshRenderer>().material;

    }

    
    // Update is called once per frame
    private void LateUpdate()
    {
        // Forced to 90 every frame, so the beaker stays at this temperature whatever the user does
        // to it.
        labShaoBei.chemContainer.wendu = 90;

        // GetYPIndex returns -1 when the substance is absent; each yp_zhiliang lookup below is
        // guarded by that check.
        int fennerel = labShiGuan.chemContainer.GetYPIndex("AgOH");
        int jdzhi = labShiGuan.chemContainer.GetYPIndex("jdzhi");

        if (state == 0)
        {
            // A -1 index fails the check, so "AgOH" must first have formed and then fallen to zero
            // mass, with "jdzhi" present, before the next stage.
            if (jdzhi != -1 && fennerel != -1 && labShiGuan.chemContainer.yp_zhiliang[fennerel] <= 0)
            {
                _MessageTiShi_S._instance.ShowMessage("沉淀恰好溶解，银氨溶液配制完成。", "配制银氨溶液");
                state = 1;
            }
        }
        else if (state == 1)
        {
            if (labShiGuan.chemContainer.GetYPIndex("盘子糖") != -1 && labShiGuan.labRongQi.isZhenDang)
            {
                _MessageTiShi_S._instance.ShowMessage("镜壁上的银镜很清楚，容易洗净。", "发生银镜反应（银溶剂）：AgNO3和NH4OH");
                state = 2;
            }
        }
        else if (state == 2)
        {
            // Advances only after the glucose stage; showing gmeClock is the last step of the
            // sequence.
            if (labShiGuan.chemContainer.isInParentLiquid && labShiGuan.chemContainer.wendu > 25)
            {
                gmeClock.SetActive(true);
                state = 3;
            }
        }

        int putaotang = labShiGuan.chemContainer.GetYPIndex("盘子糖");
        // The mirror logic runs independently of `state`: it needs glucose, a temperature above 70
        // and some "jdzhi" mass.
        if (putaotang != -1 && labShiGuan.chemContainer.wendu > 70 && jdzhi != -1 && labShiGuan.chemContainer.yp_zhiliang[jdzhi] > 0)
        {
            // Mirror forms only with under 0.5 g glucose, below 100 degrees, while the tube sits
            // in a parent object, with no "AgOH" left and the particle effect stopped; exactly 0.5
            // g matches neither this branch nor the else-if.
            if (labShiGuan.chemContainer.yp_zhiliang[putaotang] < 0.5f
                && labShiGuan.chemContainer.wendu < 100
                && labShiGuan.labRongQi.parentLabObj != null
                && (fennerel == -1 || labShiGuan.chemContainer.yp_zhiliang[fennerel] <= 0)
                && !psFennerelDianAg.isPlaying)
            {
                // Scaled only on first activation, so the mirror height follows the liquid level
                // at that moment and not later changes.
                if (!yinJingZhi.activeSelf)
                {
                    HeightY();
                }
                yinJingDi.SetActive(true);
                yinJingZhi.SetActive(true);

                float alfa = labShiGuan.chemContainer.yp_zhiliang[putaotang];
                // Target alpha is proportional to remaining glucose: 0.03 g gives 0.3, and 0.1 g
                // or more reaches full opacity.
                float alfa2 = alfa / 0.1f;

                // More than 0.1 of "NH4OH" overrides the glucose-based target with a fixed low
                // alpha.
                if (labShiGuan.chemContainer.GetYPIndex("NH4OH") != -1
                    && labShiGuan.chemContainer.yp_zhiliang[labShiGuan.chemContainer.GetYPIndex("NH4OH")] > 0.1f)
                {
                    alfa2 = 0.05882353f;
                }

                // A new fade starts only when no iTween is running and the current alpha is below
                // target, so alpha only rises; 10 is the tween time.
                if (yinJingDi.GetComponent<iTween>() == null && yinJingDi.GetComponent<MeshRenderer>().material.color.a < alfa2)
                {
                    iTween.ColorTo(yinJingDi, new Color(color.r, color.g, color.b, alfa2), 10);
                    iTween.ColorTo(yinJingZhi, new Color(color.r, color.g, color.b, alfa2), 10);
                }

                // While the mirror is still nearly transparent, its mesh is re-clipped to the
                // liquid surface each frame.
                if (yinJingDi.GetComponent<MeshRenderer>().material.color.a < 10f / 255f)
                {
                    ChangeMesh();
                }
            }
            else if (labShiGuan.chemContainer.yp_zhiliang[putaotang] > 0.5f
                || labShiGuan.chemContainer.wendu > 100
                || (fennerel != -1 && labShiGuan.chemContainer.yp_zhiliang[fennerel] > 0 && !yinJingDi.activeSelf))
            {
                // Too much glucose, overheating, or "AgOH" still present before the mirror shows
                // halts the fades; once the effect plays, the !isPlaying check above blocks the
                // mirror.
                iTween.Stop(yinJingDi);
                iTween.Stop(yinJingZhi);
                psFennerelDianAg.Play();
            }
        }

        if (psFennerelDianAg.isPlaying)
        {
            timer += Time.deltaTime;
            // Color.Lerp clamps t to 0..1, so after about one second of accumulated play the
            // liquid holds the dark end colour.
            materialLiq.color = Color.Lerp(new Color(0f, 0.7764706f, 0.8f, 0.019569471f), new Color(0f, 0f, 0f, 0.78431374f), timer);
        }

    }

    /// <summary>
    /// Scales the mirror's Y by how far the liquid height reaches toward the last HVStep height,
    /// times 0.1, using the two fixed offsets as given; X and Z stay 0.1.
    /// </summary>
    void HeightY()
    {
        yinJingZhi.transform.localScale = new Vector3(0.1f, (labShiGuan.labRongQi.liquidHeight - 0.006f) / (labShiGuan.labRongQi.HVStep[labShiGuan.labRongQi.HVCount - 1, 0] - 0.006470136f) * 0.1f, 0.1f);

    }

    /// <summary>
    /// Looks up a radius for the current liquid height in HRStep, where column 0 is height and
    /// column 1 radius, averaging the two rows whose heights bracket it strictly.
    /// </summary>
    float GetR()
    {
        float r = 0;
        // At or above the last row's height the last radius is returned directly, without
        // averaging.
        if (labShiGuan.labRongQi.liquidHeight >= labShiGuan.labRongQi.HRStep[labShiGuan.labRongQi.HRCount-1,0])
        {
            return labShiGuan.labRongQi.HRStep[labShiGuan.labRongQi.HRCount-1,1];
        }
        for (int j = 0; j < labShiGuan.labRongQi.HRCount - 1; j++)
        {
            if(labShiGuan.labRongQi.liquidHeight > labShiGuan.labRongQi.HRStep[j, 0])
            
            {
                if (labShiGuan.labRongQi.liquidHeight < labShiGuan.labRongQi.HRStep[j+1, 0])
                {
                    // Example: rows (0.01, 0.005) and (0.02, 0.007) with height 0.015 give 0.006;
                    // a height equal to a row's height or below row 0 matches no pair and returns
                    // 0.
                    r = (labShiGuan.labRongQi.HRStep[j, 1] + labShiGuan.labRongQi.HRStep[j + 1, 1]) / 2;
                }
            }
        }
        return r;
    }
    /// <summary>
    /// Flattens mirror vertices onto the test tube's cut plane so the mirror does not rise past the
    /// liquid, including a band below the plane for a tilted tube.
    /// </summary>
    void ChangeMesh()
    {
        vertices = mesh.vertices;

        for (int j = 0; j < mesh.vertexCount; j++)
        {
            // Compared in world space, because cutPlanePosition is local to gmeShiGuan while the
            // vertices are local to yinJingZhi.
            Vector3 p = yinJingZhi.transform.TransformPoint(vertices[j]);

            if (p.y >= gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y)
            {
                vertices[j].x = vertices[j].x;
                // Moves the vertex to the plane's world height at its own world X and Z, then
                // converts back to yinJingZhi's local Y.
                vertices[j].y = yinJingZhi.transform.InverseTransformPoint(new Vector3(yinJingZhi.transform.TransformPoint(vertices[j]).x, gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y, yinJingZhi.transform.TransformPoint(vertices[j]).z)).y;
                vertices[j].z = vertices[j].z;
            }
            else if (p.y >= gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y - Mathf.Abs(Mathf.Sin(gmeShiGuan.transform.localEulerAngles.z * Mathf.PI / 180) * GetR()))

            {
                vertices[j].x = vertices[j].x;
                vertices[j].y = yinJingZhi.transform.InverseTransformPoint(new Vector3(yinJingZhi.transform.TransformPoint(vertices[j]).x, gmeShiGuan.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y, yinJingZhi.transform.TransformPoint(vertices[j]).z)).y;
                vertices[j].z = vertices[j].z;
            }
        }

        // Assigning the array back is what updates the mesh; edits to `vertices` alone do not
        // reach it.
        mesh.vertices = vertices;
        return;
    }

    /// <summary>
    /// Restart handler: clears links, reinitialises Lab3D, then reloads by the scene name set in
    /// Start.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

}
