/*
 * Sets up a Unity lab scene with four reagent bottles, four matching droppers and a test tube,
 * then each frame shows the silver compounds in the tube as a particle precipitate. Start fills
 * each container through Lab3D's object list and caches the tube's particle systems and liquid
 * material. LateUpdate first runs CheckShiGuan, which copies the tube's AgNO3, AgCl, AgI and Ag2S
 * amounts into fields, tints the liquid and tops up particles at one per 0.000001 of amount.
 * PSXiuZheng then reads those same fields to colour the particles and push them back inside the
 * liquid and the tube walls. CXSY reloads the scene from scratch.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_090_S : MonoBehaviour
{
    /// <summary>
    /// Scene objects assigned in the Inspector; Start pairs each with the LabObject in
    /// Lab3D.labObjs whose gmeObj is this same instance.
    /// </summary>
    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiJiPing4;
    public GameObject gmeShiJiPingDiGuan4;
    public GameObject gmeShiGuan;


    /// <summary>
    /// Set in Start with an "as" cast, so each stays null if no LabObject matches or the match is
    /// not a LabObjectChem.
    /// </summary>
    private LabObjectChem labShiJiPing;
    private LabObjectChem labShiJiPingDiGuan;
    private LabObjectChem labShiJiPing2;
    private LabObjectChem labShiJiPingDiGuan2;
    private LabObjectChem labShiJiPing3;
    private LabObjectChem labShiJiPingDiGuan3;
    private LabObjectChem labShiJiPing4;
    private LabObjectChem labShiJiPingDiGuan4;
    private LabObjectChem labShiGuan;

    /// <summary>
    /// psFennerelDian_Add carries the precipitate; its main and shape modules are cached below so
    /// CheckShiGuan can change the particle limit and emitter size every frame.
    /// </summary>
    private ParticleSystem psFennerelDian;
    private ParticleSystem psFennerelDian_Add;



    //主模块
    ParticleSystem.MainModule main;
    //形状
    ParticleSystem.ShapeModule shape;



    Material materialLiq;

    /// <summary>
    /// -1 means the compound has not been found in the tube yet; CheckShiGuan repeats GetYPIndex
    /// each frame until it returns another value, then reads the amount from that index.
    /// </summary>
    int index_AgNO3 = -1;
    int index_AgCl = -1;
    int index_AgI = -1;
    int index_AgS = -1;
    int state = 0;

    public GameObject buttonCXSY;

    Color color1;
    Color color2;

    /// <summary>
    /// Latest amounts copied from the tube; each stays 0 until its index is known, and PSXiuZheng
    /// reads them in the same LateUpdate.
    /// </summary>
    float AgNO3;
    float AgCl;
    float AgI;
    float Ag2S;
    // Use this for initialization
    void Start()
    {
        // These camera settings are assigned before the initCamrea call below, so they are already
        // in place when it runs.
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.23f, -0.52f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.2f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 255f / 255);

        //初始化相机
        Lab3D.labScene.initCamrea(GameObject.Find("My Camera").
            GetComponent<Camera>(), 1);

        //当前页面的名称当前页面讲义的名称
        Lab3D.currentSceneName = "Chm_Zenvano_090_S";

        Lab3D.currentSceneTitleName = "成键和解离-8.2.2";

        Lab3D.currentSceneNotesName = "Chm_Zenvano_090_S";

        Lab3D.titleNamePY = "浙科版（2019）化学反应原理可视化演示实验";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        //化学仪器
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = obj as LabObjectChem;
                // Bottles get 50 ml of water and 0.005 of the reagent, droppers 2 ml and 0.0002,
                // the same 25:1 ratio in both water and reagent.
                labShiJiPing.chemContainer.AddYP_By_ml("H2O", 50);
                labShiJiPing.chemContainer.AddYP("Cl2", 0.005f);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = obj as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("H2O", 2);
                labShiJiPingDiGuan.chemContainer.AddYP("Cl2", 0.0002f);
            }
            else if (obj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = obj as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("H2O", 50);
                labShiJiPing2.chemContainer.AddYP("O3", 0.005f);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = obj as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("H2O", 2);
                labShiJiPingDiGuan2.chemContainer.AddYP("O3", 0.0002f);
            }
            else if (obj.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = obj as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("H2O", 50);
                labShiJiPing3.chemContainer.AddYP("Br2", 0.005f);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = obj as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("H2O", 2);
                labShiJiPingDiGuan3.chemContainer.AddYP("Br2", 0.0002f);
            }
            else if (obj.gmeObj == gmeShiJiPing4)
            {
                labShiJiPing4 = obj as LabObjectChem;
                labShiJiPing4.chemContainer.AddYP_By_ml("H2O", 50);
                labShiJiPing4.chemContainer.AddYP("AgNO3", 0.005f);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan4)
            {
                labShiJiPingDiGuan4 = obj as LabObjectChem;
                labShiJiPingDiGuan4.chemContainer.AddYP_By_ml("H2O", 2);
                labShiJiPingDiGuan4.chemContainer.AddYP("AgNO3", 0.0002f);
            }
            else if (obj.gmeObj == gmeShiGuan)
            {
                //试管
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    // Every menu entry of the tube except 4 and 10 gets state -1.
                    if (i == 4 || i == 10) continue;
                    obj.labMenu.iMenuState[i] = -1;
                }

                labShiGuan = obj as LabObjectChem;

                // The tube model must contain children named ps_Dian and ps_Dian_Add. LateUpdate
                // uses psFennerelDian_Add every frame.
                psFennerelDian = Lab3D.GetChildGameObjectByName(gmeShiGuan, "ps_Dian").GetComponent<ParticleSystem>();
                psFennerelDian_Add = Lab3D.GetChildGameObjectByName(gmeShiGuan, "ps_Dian_Add").GetComponent<ParticleSystem>();
                main = psFennerelDian_Add.main;
                shape = psFennerelDian_Add.shape;
            }
        }

        Lab3D.mouseState = 0;

        //试管中的颜色
        materialLiq = Lab3D.GetChildGameObjectByName(gmeShiGuan, "ye_1").GetComponent<MeshRenderer>().material;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // CheckShiGuan must run first: it moves the emitter, emits particles and refreshes Ag2S
        // and AgI, which PSXiuZheng then uses for colour and placement.
        CheckShiGuan();
        // Passing 2 turns on the full correction, not just the size shrink.
        PSXiuZheng(psFennerelDian_Add, labShiGuan, psFennerelDian_Add.transform.localPosition, 2);
    }

    void Update()
    {
    }

    void CheckShiGuan()
    {
        // On the frame an index is first found its amount is not read yet; it is picked up on the
        // next LateUpdate.
        if (index_AgNO3 != -1)
        {
            AgNO3 = labShiGuan.chemContainer.yp_mol[index_AgNO3];
        }
        else
        {
            index_AgNO3 = labShiGuan.chemContainer.GetYPIndex("AgNO3");
        }

        if (index_AgCl != -1)
        {
            AgCl = labShiGuan.chemContainer.yp_mol[index_AgCl];
        }
        else
        {
            index_AgCl = labShiGuan.chemContainer.GetYPIndex("AgCl");
        }

        if (index_AgI != -1)
        {
            AgI = labShiGuan.chemContainer.yp_mol[index_AgI];
        }
        else
        {
            color1 = materialLiq.color;
            index_AgI = labShiGuan.chemContainer.GetYPIndex("AgI");
        }

        if (index_AgS != -1)
        {
            Ag2S = labShiGuan.chemContainer.yp_mol[index_AgS];
        }
        else
        {
            color2 = materialLiq.color;
            index_AgS = labShiGuan.chemContainer.GetYPIndex("Ag2S");
        }

        // Colour follows the first found of Ag2S, AgI, AgCl in that order; once an index is found
        // it is never reset, so the colour does not fall back while the scene runs.
        if (index_AgS != -1)
        {
            materialLiq.color = new Color(72f / 255, 63f / 255, 38f / 255, 200f / 255);
        }
        else if (index_AgI != -1)
        {
            materialLiq.color = new Color(179f / 255, 160f / 255, 90f / 255, 200f / 255);
        }
        else if (index_AgCl != -1)
        {
            materialLiq.color = new Color(1, 1, 1, 150f / 255);
        }

        // The emitter sits at half the liquid height and its shape spans the full height, so
        // particles start spread through the liquid.
        psFennerelDian_Add.transform.localPosition = new Vector3(0, labShiGuan.labRongQi.cutPlanePosition.y / 2, 0);
        shape.scale = new Vector3(0.01f, 0.01f, labShiGuan.labRongQi.cutPlanePosition.y);
        // Each particle stands for 0.000001 of amount, Ag2S counted twice: Ag2S 0.00001 and AgI
        // 0.00002 give (0.00002 + 0.00002) / 0.000001 = 40; the int cast truncates, so 39.99
        // becomes 39.
        main.maxParticles = (int)((Ag2S * 2 + AgCl + AgI) / 0.000001f);

        // Top-ups run from the Ag2S count, then AgI, then AgCl, each stacked on the targets before
        // it. The live count ends at the sum of the three targets.
        if (psFennerelDian_Add.particleCount < Ag2S * 2 / 0.000001f)
        {
            psFennerelDian_Add.Emit((int)(Ag2S * 2 / 0.000001f) - psFennerelDian_Add.particleCount);
        }
        if (psFennerelDian_Add.particleCount < (Ag2S * 2 + AgI) / 0.000001f)
        {
            psFennerelDian_Add.Emit((int)((Ag2S * 2 + AgI) / 0.000001f) - psFennerelDian_Add.particleCount);
        }
        if (psFennerelDian_Add.particleCount < (Ag2S * 2 + AgI + AgCl) / 0.000001f)
        {
            psFennerelDian_Add.Emit((int)((Ag2S * 2 + AgI + AgCl) / 0.000001f) - psFennerelDian_Add.particleCount);
        }
    }

    /// <summary>
    /// Recolours the live particles of ps by share of the total count, using a scale of 0.00005 per
    /// compound and counting Ag2S twice; it does nothing while ps is not playing.
    /// </summary>
    void ChangeColor(ParticleSystem ps)
    {
        ParticleSystem.Particle[] ps_ps = null;
        int count = 0;
        float Ag = 0;
        if (!ps.isPlaying)
        {
            return;
        }
        //1.取得粒子系统的长度
        ps_ps = new ParticleSystem.Particle[ps.particleCount];

        //2.取得粒子系统粒子数据
        count = ps.GetParticles(ps_ps);


        float AgCl = 0;
        Ag = 0;
        float Ag2 = 0;

        if (labShiGuan.chemContainer.GetYPIndex("AgCl") != -1)
        {
            AgCl = labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("AgCl")];
        }
        if (labShiGuan.chemContainer.GetYPIndex("AgI") != -1)
        {
            Ag = labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("AgI")];
        }
        if (labShiGuan.chemContainer.GetYPIndex("Ag2S") != -1)
        {
            Ag2 = labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("Ag2S")];
        }

        // for循环为粒子系统数组ps_ps对其成员num_ps的颜色赋值
        for (int num_ps = 0; num_ps < count; num_ps++)
        {
            // With Ag2 = 0.00001 and count 100 the limit is 0.00002 / 0.00005 * 100 = 40, so
            // particles 0 to 40 turn black; Convert.ToInt16 rounds to nearest and throws
            // OverflowException above 32767.
            if (num_ps <= Convert.ToInt16(Ag2 * 2 / 0.00005f * count))
            {
                ps_ps[num_ps].startColor = Color.black;
            }
            else if (num_ps <= Convert.ToInt16((Ag2 * 2 + Ag) / 0.00005f * count))
            {
                ps_ps[num_ps].startColor = new Color(179f / 255, 183f / 255, 134f / 255, 200f / 255);
            }
        }

        //3.设置新的粒子系统颜色渲染
        ps.SetParticles(ps_ps, count);
    }

    /// <summary>
    /// Clears Lab3D links and state, then reloads the current scene so Start refills every
    /// container.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }


    /// <summary>
    /// 修改粒子位置
    /// </summary>
    private void PSXiuZheng(ParticleSystem ps, LabObjectChem labObj, Vector3 localPosition, int iType)
    {
        // Reads all particles of ps, adjusts size, colour, lifetime and position against labObj's
        // vessel, then writes them back; positions are offset by localPosition because particles
        // are stored relative to the emitter.
        ParticleSystem.Particle[] ps_ps = null;
        int count = 0;

        float radianjh = 0;//基本旋转

        if (ps == null)
        {
            return;
        }

        //1.取得粒子系统的长度
        ps_ps = new ParticleSystem.Particle[ps.particleCount];

        //2.取得粒子系统粒子数据
        count = ps.GetParticles(ps_ps);

        // Tilt angle of the vessel in radians, taken from forceDeg when forced, otherwise
        // oldQingDaoDeg.
        if (labObj.labRongQi.isForceDeg)
        {
            radianjh = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        }
        else
        {
            radianjh = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }

        for (int num_ps = 0; num_ps < count; num_ps++)
        {
            // Particle z plus the emitter's local y gives height in the vessel; x is shifted the
            // same way so both are compared in vessel space.
            float z = ps_ps[num_ps].position.z + localPosition.y;
            float x = ps_ps[num_ps].position.x + localPosition.x;
            float radius = 0;
            float size = ps_ps[num_ps].GetCurrentSize(ps);

            //修正形状大小
            if (size > labObj.labRongQi.liquidHeight)
            {
                // This runs every frame, so an oversized particle keeps shrinking by 0.8 each
                // frame until it is no taller than the liquid.
                ps_ps[num_ps].startSize *= 0.8f;
            }

            // Any other iType stops after the size shrink.
            if (iType != 2)
            {
                continue;
            }

            ps_ps[num_ps].velocity = new Vector3(0, 0, 0);
            // Index order sets colour: the first Ag2S * 2 / 0.000001 particles are black, the next
            // AgI share yellowish, the rest keep their colour; "<=" makes each band one particle
            // wider.
            if (num_ps <= Convert.ToInt16(Ag2S * 2 / 0.000001f))
            {
                ps_ps[num_ps].startColor = Color.black;
            }
            else if (num_ps <= Convert.ToInt16((Ag2S * 2 + AgI) / 0.000001f))
            {
                ps_ps[num_ps].startColor = new Color(179f / 255, 183f / 255, 134f / 255, 200f / 255);
            }

            // Lifetime drops into the window, is set to 1.0, then falls by one frame's time and is
            // set to 1.0 again, so particles never expire while frames take under 0.2 s.
            if (ps_ps[num_ps].remainingLifetime <= 1.2f && ps_ps[num_ps].remainingLifetime > 0.8f)
            {
                ps_ps[num_ps].remainingLifetime = 1.0f;
            }

            //粒子超出液面时，沿倾倒方向移回液面以下
            float cutValue = labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(radianjh)
                + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(radianjh);
            // Projects the particle's top onto the tilted surface normal; at angle 0 this reduces
            // to z + size / 2 > cutPlane y, and the overshoot is removed along that normal.
            if (x * Mathf.Sin(radianjh) + z * Mathf.Cos(radianjh) + size / 2 > cutValue)
            {
                float over = x * Mathf.Sin(radianjh) + z * Mathf.Cos(radianjh) + size / 2 - cutValue;
                z -= over * Mathf.Cos(radianjh);
                x -= over * Mathf.Sin(radianjh);
                ps_ps[num_ps].position = new Vector3(x - localPosition.x, ps_ps[num_ps].position.y, z - localPosition.y);
            }

            //粒子底部位置
            if (z - size / 2 < labObj.labRongQi.HRStep[0, 0])
            {
                // Particles below the first step height are lifted so their bottom rests on it.
                z = labObj.labRongQi.HRStep[0, 0] + size / 2;
                ps_ps[num_ps].position = new Vector3(ps_ps[num_ps].position.x, ps_ps[num_ps].position.y, z - localPosition.y);
            }

            // Squared radial distance is compared with radius squared, so no square root is
            // needed.
            float distance = x * x + ps_ps[num_ps].position.y * ps_ps[num_ps].position.y;
            float angle = Math3D.XYToRad(x, ps_ps[num_ps].position.y);

            // HRStep holds rows of height and radius; only heights between the first and last row
            // get a wall check, and a particle above the last row is left where it is.
            for (int i = 0; i < labObj.labRongQi.HRCount - 1; i++)
            {
                if (z >= labObj.labRongQi.HRStep[i, 0] && z < labObj.labRongQi.HRStep[i + 1, 0])
                {
                    // Linear interpolation between two rows: heights 0 and 0.1 with radii 0.01 and
                    // 0.02 give 0.015 at z = 0.05.
                    float stepRadius = labObj.labRongQi.HRStep[i, 1] + (1 - (labObj.labRongQi.HRStep[i + 1, 0] - z) /
                        (labObj.labRongQi.HRStep[i + 1, 0] - labObj.labRongQi.HRStep[i, 0])) *
                        (labObj.labRongQi.HRStep[i + 1, 1] - labObj.labRongQi.HRStep[i, 1]);

                    // A particle near the local tube width is reset to a fifth of that radius
                    // rather than scaled down step by step.
                    if (size > stepRadius * 0.95f)
                    {
                        ps_ps[num_ps].startSize = stepRadius * 0.2f;
                    }

                    radius = stepRadius - size / 2;
                    //超出容器侧壁时，移回侧壁以内
                    if (distance > radius * radius)
                    {
                        // Pulls the particle onto the circle of allowed radius at its same angle,
                        // leaving its height unchanged.
                        ps_ps[num_ps].position = new Vector3(radius * Mathf.Cos(angle) - localPosition.x,
                            radius * Mathf.Sin(angle), ps_ps[num_ps].position.z);
                    }
                    break;
                }
            }
        }

        //3.设置新的粒子系统
        ps.SetParticles(ps_ps, count);

        // Only types 1 and 2 set psLeftTime on the container; LateUpdate always passes 2.
        if (iType == 1 || iType == 2)
        {
            labObj.chemContainer.psLeftTime = 0.78f;//真正影响时间。
        }
    }
}
