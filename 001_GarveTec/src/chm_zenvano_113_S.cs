/*
 * Builds and runs a simulated plant scene with four reactor containers, a beaker, a measuring
 * cylinder, seven reagent bottles each paired with a bottom tube, and a pH tester. Start sets up
 * the camera and scene titles, then matches every entry in Lab3D.labObjs to these inspector
 * objects, loads their starting contents and locks some menu items. It finishes by showing the
 * instruction text. Each frame, Update sends every reactor through CheckShiGuan, which raises
 * notices from the amounts of named substances and the shared state field, and then through
 * CheckYinJin, which drives the reactor's liquid children and gas particles from temperature and
 * contents. HeightY, GetR and ChangeMesh compute the liquid's scale and clip its mesh, and CXSY
 * reloads the scene so that Start runs again.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

// 模拟工厂循环生产300W吨乙酸、98%硫酸各10万吨/年（36000mol/h)醋硫联产反应器
public class chm_zenvano_113_S : MonoBehaviour
{
    // gmeShiGuan1为循环罐，gmeShiGuan2为吸收塔，gmeShiGuan3为蒸馏釜，gmeShiGuan4为精馏塔
    public GameObject gmeShiGuan1, gmeShiGuan2, gmeShiGuan3, gmeShiGuan4;
    // gmeShaoBei为烧杯，gmeLiangTong为量筒，gmeShiJiPing1-7为试剂瓶，gmeShiJiPingDiGuan为试剂瓶底管
    public GameObject gmeShaoBei, gmeLiangTong;
    /// <summary>
    /// Each reagent bottle has a matching bottom-tube object, and Start loads the tube with the
    /// same mix at a smaller volume.
    /// </summary>
    public GameObject gmeShiJiPing1, gmeShiJiPingDiGuan1, gmeShiJiPing2, gmeShiJiPingDiGuan2, gmeShiJiPing3, gmeShiJiPingDiGuan3, gmeShiJiPing4, gmeShiJiPingDiGuan4, gmeShiJiPing5, gmeShiJiPingDiGuan5, gmeShiJiPing6, gmeShiJiPingDiGuan6, gmeShiJiPing7, gmeShiJiPingDiGuan7;
    public GameObject gmePHTest;

    // LabObject，为方便对象引用
    private LabObjectChem labShiGuan1, labShiGuan2, labShiGuan3, labShiGuan4, labShaoBei, labLiangTong;
    /// <summary>
    /// Start fills these by matching gmeObj references, and a field stays null if no lab object
    /// matches its GameObject. Update and its checks read the four reactor fields without a null
    /// test.
    /// </summary>
    private LabObjectChem labShiJiPing1, labShiJiPingDiGuan1, labShiJiPing2, labShiJiPingDiGuan2, labShiJiPing3, labShiJiPingDiGuan3, labShiJiPing4, labShiJiPingDiGuan4, labShiJiPing5, labShiJiPingDiGuan5, labShiJiPing6, labShiJiPingDiGuan6, labShiJiPing7, labShiJiPingDiGuan7;
    private LabObjectChem labPHTest;

    // 判断是否第一次针对场景的操作
    private bool[] isFirstZhengDangs;

    // 状态标记
    private int state = 10;

    /// <summary>
    /// Start must run before Update, because it assigns the reactor references that every per-frame
    /// check dereferences.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        #region 初始视角设置
        // These camera values are set before initCamrea is called, so that the call sees them.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.50f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.11f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        // GameObject.Find returns null when no active object is named MainCamera, and GetComponent
        // would then throw.
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        #endregion

        // 设置三维场景概要的名字
        Lab3D.environmentQiTi = "普通化学 > 3D反应器";
        // 设置三维场景ID
        Lab3D.currentSceneName = "chm_zenvano_113_S";
        // 设置当前场景名字
        Lab3D.currentSceneTitleName = "模拟工厂循环生产300W吨乙酸、98%硫酸各10万吨/年（36000mol/h)醋硫联产反应器";
        // 设置装置编号
        Lab3D.currentSceneNotesName = "JN3-113-S";
        // The same title string is stored both here and in currentSceneTitleName.
        Lab3D.titleNamePY = "模拟工厂循环生产300W吨乙酸、98%硫酸各10万吨/年（36000mol/h)醋硫联产反应器";

        #region 定义容器用于储存LabObject
        // Each lab object is matched by reference against the inspector fields, and the first
        // matching branch wins. An object that matches none of them is left unchanged.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShiGuan1)
            {
                // Menu entries from index 3 upward are set to -1, so the first three keep their
                // existing state.
                for (int i = 3; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                // The as cast yields null when the object is not a LabObjectChem, and the next
                // line would then throw.
                labShiGuan1 = obj as LabObjectChem;
                labShiGuan1.labRongQi.speedXiShuQD = 2;
                // isAutoFanYing is turned off and five formula entries are added to fcs. The other
                // three reactors get exactly the same list in the same order.
                labShiGuan1.chemContainer.isAutoFanYing = false;
                labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3CH2OH")]);
                labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("H2O")]);
                labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3CHO")]);
                labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3OOH")]);
                labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("H2SO4")]);
            }
            else if (obj.gmeObj == gmeShiGuan2)
            {
                // Same setup as the first reactor, applied to the second.
                for (int i = 3; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = obj as LabObjectChem;
                labShiGuan2.labRongQi.speedXiShuQD = 2;
                labShiGuan2.chemContainer.isAutoFanYing = false;
                labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3CH2OH")]);
                labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("H2O")]);
                labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3CHO")]);
                labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3OOH")]);
                labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("H2SO4")]);
            }
            else if (obj.gmeObj == gmeShiGuan3)
            {
                for (int i = 3; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan3 = obj as LabObjectChem;
                labShiGuan3.labRongQi.speedXiShuQD = 2;
                labShiGuan3.chemContainer.isAutoFanYing = false;
                labShiGuan3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3CH2OH")]);
                labShiGuan3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("H2O")]);
                labShiGuan3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3CHO")]);
                labShiGuan3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3OOH")]);
                labShiGuan3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("H2SO4")]);
            }
            else if (obj.gmeObj == gmeShiGuan4)
            {
                for (int i = 3; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan4 = obj as LabObjectChem;
                labShiGuan4.labRongQi.speedXiShuQD = 2;
                labShiGuan4.chemContainer.isAutoFanYing = false;
                labShiGuan4.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3CH2OH")]);
                labShiGuan4.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("H2O")]);
                labShiGuan4.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3CHO")]);
                labShiGuan4.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CH3OOH")]);
                labShiGuan4.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("H2SO4")]);
            }
            else if (obj.gmeObj == gmeShaoBei)
            {
                // Unlike the reactors, the beaker has every menu entry disabled, starting from
                // index 0.
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = -1;
                }
                labShaoBei = obj as LabObjectChem;
                // The beaker starts with 70 mL of 63% sulfuric acid solution.
                labShaoBei.chemContainer.AddYP_By_ml("63%硫酸溶液", 70);
            }
            else if (obj.gmeObj == gmeLiangTong)
            {
                labLiangTong = obj as LabObjectChem;
                // The cylinder starts empty, with automatic reaction turned off.
                labLiangTong.chemContainer.isAutoFanYing = false;
            }
            #region 试剂瓶部分设置
            else if (obj.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = obj as LabObjectChem;
                // Each bottle and its tube carry the same ratio of named item to acid. Here 1 g
                // over 50 mL is 0.02 per mL, and the tube gets 0.04 g over 2 mL, which is also
                // 0.02 per mL.
                labShiJiPing1.chemContainer.AddYP_By_g("1伏特的电压", 1);
                labShiJiPing1.chemContainer.AddYP_By_ml("63%硫酸溶液", 50);
                labShiJiPing1.labRongQi.speedXiShuQD = 2;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = obj as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_g("1伏特的电压", 0.04f);
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("63%硫酸溶液", 2);
            }
            else if (obj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = obj as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_g("25℃的温度", 1);
                labShiJiPing2.chemContainer.AddYP_By_ml("63%硫酸溶液", 50);
                labShiJiPing2.labRongQi.speedXiShuQD = 2;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = obj as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_g("25℃的温度", 0.04f);
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("63%硫酸溶液", 2);
            }
            else if (obj.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = obj as LabObjectChem;
                // The ratio is 5 g over 45 mL, about 0.1111 per mL, and the tube's 0.2222 g over 2
                // mL gives the same value.
                labShiJiPing3.chemContainer.AddYP_By_g("乙烯", 5);
                labShiJiPing3.chemContainer.AddYP_By_ml("63%硫酸溶液", 45);
                labShiJiPing3.labRongQi.speedXiShuQD = 2;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = obj as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("63%硫酸溶液", 2);
                labShiJiPingDiGuan3.chemContainer.AddYP_By_g("乙烯", 0.2222f);
            }
            else if (obj.gmeObj == gmeShiJiPing4)
            {
                labShiJiPing4 = obj as LabObjectChem;
                labShiJiPing4.chemContainer.AddYP_By_g("120℃的温度", 5);
                labShiJiPing4.chemContainer.AddYP_By_ml("63%硫酸溶液", 45);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan4)
            {
                labShiJiPingDiGuan4 = obj as LabObjectChem;
                labShiJiPingDiGuan4.chemContainer.AddYP_By_ml("63%硫酸溶液", 2);
                labShiJiPingDiGuan4.chemContainer.AddYP_By_g("120℃的温度", 0.2222f);
            }
            else if (obj.gmeObj == gmeShiJiPing5)
            {
                labShiJiPing5 = obj as LabObjectChem;
                // AddYP is used here without the _By_g or _By_ml suffix. The bottle gets 0.05 with
                // 50 mL and the tube gets 0.002 with 2 mL, both 0.001 per mL.
                labShiJiPing5.chemContainer.AddYP("CH3CHO", 0.05f);
                labShiJiPing5.chemContainer.AddYP_By_ml("63%硫酸溶液", 50);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan5)
            {
                labShiJiPingDiGuan5 = obj as LabObjectChem;
                labShiJiPingDiGuan5.chemContainer.AddYP_By_ml("63%硫酸溶液", 2);
                labShiJiPingDiGuan5.chemContainer.AddYP("CH3CHO", 0.002f);
            }
            else if (obj.gmeObj == gmeShiJiPing6)
            {
                labShiJiPing6 = obj as LabObjectChem;
                // The ratio is 0.1 over 50 mL, or 0.002 per mL, matching the tube's 0.004 over 2
                // mL.
                labShiJiPing6.chemContainer.AddYP("5伏特的电压", 0.1f);
                labShiJiPing6.chemContainer.AddYP_By_ml("63%硫酸溶液", 50);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan6)
            {
                labShiJiPingDiGuan6 = obj as LabObjectChem;
                labShiJiPingDiGuan6.chemContainer.AddYP_By_ml("63%硫酸溶液", 2);
                labShiJiPingDiGuan6.chemContainer.AddYP("5伏特的电压", 0.004f);
            }
            else if (obj.gmeObj == gmeShiJiPing7)
            {
                labShiJiPing7 = obj as LabObjectChem;
                // Bottle seven and its tube hold only acid solution.
                labShiJiPing7.chemContainer.AddYP_By_ml("63%硫酸溶液", 60);
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan7)
            {
                labShiJiPingDiGuan7 = obj as LabObjectChem;
                labShiJiPingDiGuan7.chemContainer.AddYP_By_ml("63%硫酸溶液", 2);
            }
            #endregion
            else if (obj.gmeObj == gmePHTest)
            {
                labPHTest = obj as LabObjectChem;
                // The pH tester's menu is turned off entirely.
                labPHTest.isMenuEnable = false;
            }
        }
        #endregion

        #region 指导手册初始化
        // The instruction text is shown once at startup, under the title 说明.
        _MessageTiShi_S._instance.ShowMessage("1.试剂瓶中分别装有60%硫酸溶液、乙酸进液阀开加14000mL乙酸进循环罐和1吨35%硫酸溶液储气瓶阀开加入9500mL硫酸溶液进循环罐（也可直接加入15000mLCO2）" +
            "2.充15000mLCO2进储气瓶" +
            "3.进压缩机开开阀充一个大气压乙烯，用PH计检多个能接法兰解决乙烯泄漏问题" +
            "4.现在塔顶管中开始流出高压乙烯气经过压缩机变为高压乙烯进储气瓶" +
            "5.将60mL90℃的60%硫酸溶液用移液枪反应一会再加入循环罐反应一段时间，停止加硫酸加入15000mLCO2" +
            "6.设置合适流量开始进行反应，一段时间后再进液机营造下可循环的条件，但进液机量分别为20mL/min和18mL/min即进循环罐和进硫酸罐。反应一段时间后生成乙醛，可通过液体颜色直接观察到。" +
            "7.增大进液量进液速度，反应一会后有醋酸生成，此时化学式是CH3OOH，通过吸收塔，到蒸馏釜，到精馏塔，精馏出一定量醋酸后关闭精馏塔电压，再打开出液机（二次反应）反应一会打开精馏塔电压继续反应再重复一遍，先前关闭的阀门再打开，进行连续的生产，要保证在具备了二次反应的条件且控制好温度精馏分离除杂。最后停液收集浓度98%硫酸和醋酸", "说明");
        #endregion

        // The mouse state is reset to 0 when the scene starts.
        Lab3D.mouseState = 0;

        // One flag per reactor is created, and all of them start as true.
        isFirstZhengDangs = new bool[4];
        for (int i = 0; i < isFirstZhengDangs.Length; i++)
        {
            isFirstZhengDangs[i] = true;
        }
    }


    // 每一帧都执行的代码
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {

        // All four reactors pass through CheckShiGuan before any of them goes through CheckYinJin.
        // This lets a state change made by one check be seen in the same frame.
        CheckShiGuan(labShiGuan1);
        CheckShiGuan(labShiGuan2);
        CheckShiGuan(labShiGuan3);
        CheckShiGuan(labShiGuan4);

        CheckYinJin(labShiGuan1);
        CheckYinJin(labShiGuan2);
        CheckYinJin(labShiGuan3);
        CheckYinJin(labShiGuan4);
    }


    // 改变粒子系统的颜色
    // A为目标颜色
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void ChangeColor(ParticleSystem ps, Color A)
    {
        // The buffer is sized from particleCount before the isPlaying test. GetParticles then
        // reports how many particles were actually copied, and that count bounds the loop.
        ParticleSystem.Particle[] particle = new ParticleSystem.Particle[ps.particleCount];

        int count;

        if (!ps.isPlaying)
        {
            return;
        }
        count = ps.GetParticles(particle);

        for (int i = 0; i < count; i++)
        {
            // Only particles that are alive now get the new color and size. Particles emitted
            // later use the system's own settings.
            particle[i].startColor = A;

            particle[i].startSize = 0.0005f;
        }
        ps.SetParticles(particle, count);
    }

    /// <summary>
    /// The notice path runs only when the container has an 乙烯 entry and a C2H5OC2H5 entry with a
    /// positive mol amount.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void CheckShiGuan(LabObjectChem labShiGuan)
    {
        int yiXiIndex = labShiGuan.chemContainer.GetYPIndex("乙烯");
        if (yiXiIndex == -1)
        {
            return;
        }

        int yiMiIndex = labShiGuan.chemContainer.GetYPIndex("C2H5OC2H5");
        if (yiMiIndex == -1)
        {
            return;
        }
        // Writing the test as !(x > 0) also returns when the value is NaN.
        if (!(labShiGuan.chemContainer.yp_mol[yiMiIndex] > 0))
        {
            return;
        }

        int yiQuanIndex = labShiGuan.chemContainer.GetYPIndex("CH3CHO");
        // An existing CH3CHO entry at zero or below shows the 注意1 notice and sets state to 1.
        // Nothing in this branch stops the notice from being sent again on the next frame.
        if (yiQuanIndex != -1 && labShiGuan.chemContainer.yp_mol[yiQuanIndex] <= 0)
        {
            _MessageTiShi_S._instance.ShowMessage("试剂瓶abcdefg中检测不到硫酸（H2SO4)，请确保实验合理性，否则实验可能无法正常进行！", "注意1");
            state = 1;
            return;
        }

        // The warning needs the 乙烯 amount to be at zero or below.
        if (!(labShiGuan.chemContainer.yp_mol[yiXiIndex] <= 0))
        {
            return;
        }
        // The warning is shown only when state is 0. The field starts at 10, and this method only
        // ever sets it to 1.
        if (state != 0)
        {
            return;
        }
        // While the warning panel is already visible, the warning is not re-sent each frame.
        if (WaringMessage._instance.waringPanel.activeSelf)
        {
            return;
        }
        WaringMessage._instance.ShowWarningMesssage("液体意外流入容器！", 0, 4f);
    }

    // 修改三维大容器内物质的显示
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void HeightY(GameObject yinJingZhi, LabObjectChem labShiGuan)
    {
        // The y scale is (liquidHeight − 0.006) / (last HVStep height − 0.006470136) × 0.1, while
        // x and z stay at 0.1. For example, a liquidHeight of 0.006 gives a y scale of 0.
        yinJingZhi.transform.localScale = new Vector3(0.1f, ((labShiGuan.labRongQi.liquidHeight - 0.006f) / (labShiGuan.labRongQi.HVStep[labShiGuan.labRongQi.HVCount - 1, 0] - 0.006470136f)) * 0.1f, 0.1f);
    }
    // 获取液体隔离物体Mesh的当前半径
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    float GetR(LabObjectChem labShiGuan)
    {
        float r = 0;
        // At or above the last HRStep height, the radius of the last step is returned.
        if (labShiGuan.labRongQi.liquidHeight >= labShiGuan.labRongQi.HRStep[labShiGuan.labRongQi.HRCount - 1, 0])
        {
            return labShiGuan.labRongQi.HRStep[labShiGuan.labRongQi.HRCount - 1, 1];
        }
        var j = 0;
        // For the step pair with HRStep[j,0] < h < HRStep[j+1,0], r is the mean of the two radii.
        // With steps (0.01, 0.02) and (0.03, 0.04) and h = 0.02, r = 0.03. A height at or below
        // the first step, or exactly on an inner step, leaves r at 0.
        for (; j < labShiGuan.labRongQi.HRCount - 1; ++j)
        {
            if (labShiGuan.labRongQi.liquidHeight <= labShiGuan.labRongQi.HRStep[j, 0])
            {
                continue;
            }
            else if (labShiGuan.labRongQi.liquidHeight >= labShiGuan.labRongQi.HRStep[j + 1, 0])
            {
                continue;
            }
            r = (labShiGuan.labRongQi.HRStep[j, 1] + labShiGuan.labRongQi.HRStep[j + 1, 1]) / 2;
        }
        return r;


    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void ChangeMesh(Mesh mesh, GameObject yinJingZhi, LabObjectChem labShiGuan)
    {
        Vector3[] p;
        // mesh.vertices returns a copy, so the edits below only take effect when the array is
        // assigned back to the mesh.
        p = mesh.vertices;  //把顶点数据转换为数组

        int i;
        for (i = 0; i < mesh.vertexCount; i++)
        {
            // The cut plane's world height comes from cutPlanePosition, moved through the
            // reactor's transform. A vertex at or above it has its world y replaced by that
            // height, and the result is converted back to a local y.
            Vector3 wp = yinJingZhi.transform.TransformPoint(p[i]);
            if (wp.y >= labShiGuan.gmeObj.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y)
            {
                p[i].x = p[i].x;
                p[i].y = yinJingZhi.transform.InverseTransformPoint(
                    new Vector3(
                    yinJingZhi.transform.TransformPoint(p[i]).x,
                        labShiGuan.gmeObj.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y,
                        yinJingZhi.transform.TransformPoint(p[i]).z)).y;
                p[i].z = p[i].z;
            }
            else if (yinJingZhi.transform.TransformPoint(p[i]).y >= labShiGuan.gmeObj.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y - Mathf.Abs(Mathf.Sin(labShiGuan.gmeObj.transform.localEulerAngles.z * Mathf.PI / 180) * GetR(labShiGuan)))
            {
                p[i].x = p[i].x;
                p[i].y = yinJingZhi.transform.InverseTransformPoint(
                    new Vector3(
                    yinJingZhi.transform.TransformPoint(p[i]).x,
                        labShiGuan.gmeObj.transform.TransformPoint(labShiGuan.labRongQi.cutPlanePosition).y,
                        yinJingZhi.transform.TransformPoint(p[i]).z)).y;
                p[i].z = p[i].z;
            }



        }
        // Writing the array back applies the clipped shape to the mesh.
        mesh.vertices = p;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void CheckYinJin(LabObjectChem labShiGuan)
    {
        GameObject yinJingZhi, yinJingFenGe;
        ParticleSystem particle;

        Color c;
        int wenDuIndex, yanIndex, shuiIndex, loushisuanIndex;
        float targetAlpha = 0;
        Color yinJingFenGe_Endcolor;
        Mesh mesh;

        // Liquid1, Liquid2 and Effect_ZenvanoWen_QiTi are looked up before any guard, so all three
        // children must exist under each reactor.
        yinJingZhi = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "Liquid1");
        yinJingFenGe = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "Liquid2");
        c = ((MeshRenderer)yinJingFenGe.GetComponent(typeof(MeshRenderer))).material.color;
        // MeshFilter.mesh gives this renderer its own mesh instance, which ChangeMesh then edits
        // in place.
        mesh = yinJingZhi.GetComponent<MeshFilter>().mesh;
        // All child lookups run before any guard, so Liquid1, Liquid2 and Effect_ZenvanoWen_QiTi must
        // exist under every reactor object.
        particle = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "Effect_ZenvanoWen_QiTi").GetComponent<ParticleSystem>();

        // The four indexes are looked up by the substance strings shown, under their variable
        // names as they stand.
        yanIndex = labShiGuan.chemContainer.GetYPIndex("C2H5OC2H5");
        loushisuanIndex = labShiGuan.chemContainer.GetYPIndex("120℃的温度");
        shuiIndex = labShiGuan.chemContainer.GetYPIndex("C2H2");
        wenDuIndex = labShiGuan.chemContainer.GetYPIndex("H2O");

        // At or below 70 degrees, nothing in the display changes.
        if (!(labShiGuan.chemContainer.wendu > 70f))
        {
            return;
        }
        // The reactor must have a positive C2H5OC2H5 amount or, failing that, a positive 120℃的温度
        // amount. In either case it also needs a positive C2H2 amount.
        if (yanIndex == -1 || !(labShiGuan.chemContainer.yp_mol[yanIndex] > 0))
        {
            if (loushisuanIndex == -1)
            {
                return;
            }
            if (!(labShiGuan.chemContainer.yp_mol[loushisuanIndex] > 0))
            {
                return;
            }
        }
        if (shuiIndex == -1)
        {
            return;
        }
        if (!(labShiGuan.chemContainer.yp_mol[shuiIndex] > 0))
        {
            return;
        }

        // Below 100 degrees, with no positive H2O mass and no particles playing, both liquid
        // objects are shown and faded.
        if (labShiGuan.chemContainer.wendu < 100f && (wenDuIndex == -1 || labShiGuan.chemContainer.yp_zhiliang[wenDuIndex] <= 0) && !particle.isPlaying)
        {
            // 只改变液体高度的情况下，一定不为下方出口在液面下的情况
            if (!yinJingZhi.activeSelf)
            {
                HeightY(yinJingZhi, labShiGuan);
            }
            yinJingFenGe.SetActive(true);
            yinJingZhi.SetActive(true);
            targetAlpha = 1;
            // A 25℃的温度 mass above 0.1 lowers the target alpha from 1 to 0.05882353.
            if (labShiGuan.chemContainer.GetYPIndex("25℃的温度") != -1 && labShiGuan.chemContainer.yp_zhiliang[labShiGuan.chemContainer.GetYPIndex("25℃的温度")] > 0.1f)
            {
                targetAlpha = 0.05882353f;
            }
            // Both fades over 10 seconds use Liquid2's current color channels, so the two objects
            // share one color.
            iTween.ColorTo(yinJingFenGe, new Color(c.r, c.g, c.b, targetAlpha), 10f);
            iTween.ColorTo(yinJingZhi, new Color(c.r, c.g, c.b, targetAlpha), 10f);
            // The color is read right after the fade starts, so it holds the current alpha rather
            // than the target. The mesh is clipped only while that alpha is below the threshold.
            yinJingFenGe_Endcolor = ((MeshRenderer)yinJingFenGe.GetComponent(typeof(MeshRenderer))).material.color;
            if (yinJingFenGe_Endcolor.a < 0.039215688f)
            {
                // 更改隔离物体的Mesh，在当前液面高度和夹角的情况下，改变隔离物体网格使其刚好呈现当前的情形
                ChangeMesh(mesh, yinJingZhi, labShiGuan);
            }
            return;
        }

        // Above 100 degrees, or with a positive H2O mass, the gas particles start and the fades
        // stop, but only while Liquid2 is inactive. At exactly 100 degrees with no H2O mass,
        // neither branch applies and the frame changes nothing.
        if (labShiGuan.chemContainer.wendu > 100f || (wenDuIndex != -1 && labShiGuan.chemContainer.yp_zhiliang[wenDuIndex] > 0))
        {
            if (!yinJingFenGe.activeSelf)
            {
                iTween.Stop(yinJingFenGe);
                iTween.Stop(yinJingZhi);
                particle.Play();
            }
        }
    }

    // labShiGuan, isFirstZhengDang为反应器的LabObject的引用和是否初次的情况的bool值
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void CheckHuanYuan(LabObjectChem labShiGuan, bool isFirstZhengDang)
    {
        // The Effect_JianGe particle count is kept within limits by setting per-frame add or
        // reduce amounts on the CO2 entry. The particle's color is then tinted by the share of
        // CH3OOH.
        ParticleSystem particle;

        int qingIndex, zhengIndex;
        // 零时颜色，为某些物质组合时使用
        Color ling;
        ParticleSystem.ShapeModule shape;

        particle = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "Effect_JianGe").GetComponent<ParticleSystem>();
        shape = particle.shape;
        qingIndex = labShiGuan.chemContainer.GetYPIndex("CO2");

        if (qingIndex != -1)
        {
            if (particle.isPlaying)
            {
                // While the effect plays, its shape radius follows the particle object's local
                // height inside the reactor.
                shape.radius = labShiGuan.gmeObj.transform.InverseTransformPoint(particle.gameObject.transform.position).y;
                particle.startSize = 0.0005f;
            }
            // Below 10000 particles, CO2 is added at 0.0002. While shaking, the first shaking
            // frame clears the particles, and the add amount becomes 0.001 while the count is
            // below 15000.
            if (particle.particleCount < 10000)
            {
                labShiGuan.chemContainer.chendian_mol_add[qingIndex] = 0.0002f;
            }
            if (labShiGuan.labRongQi.isZhenDang)
            {
                // isFirstZhengDang is a value parameter, so any change to it lasts only for this
                // call.
                if (isFirstZhengDang)
                {
                    particle.Clear();
                    isFirstZhengDang = false;
                }
                if (particle.particleCount < 15000)
                {
                    labShiGuan.chemContainer.chendian_mol_add[qingIndex] = 0.001f;
                }
            }
            else
            {
                isFirstZhengDang = true;
                // When not shaking and the count is above 10500, the reduce amount is set to
                // 0.0002.
                if (particle.particleCount > 10500)
                {
                    labShiGuan.chemContainer.chendian_mol_reduce[qingIndex] = 0.0002f;
                }
            }
        }

        zhengIndex = labShiGuan.chemContainer.GetYPIndex("CH3OOH");
        if (zhengIndex == -1)
        {
            return;
        }
        // The blend factor is the CH3OOH mass over the combined CH3OOH and CO2 mass. For example,
        // 3 g and 1 g give 0.75, which is mostly the second color.
        ling = Color.Lerp(new Color(0, 0.039215688f, 1, 0.78431374f), new Color(0.9254902f, 0.49411765f, 0.22352941f), labShiGuan.chemContainer.yp_zhiliang[zhengIndex] / (labShiGuan.chemContainer.yp_zhiliang[zhengIndex] + labShiGuan.chemContainer.yp_zhiliang[qingIndex]));
        ChangeColor(particle, ling);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // Unused assets and links are cleared, and the library is reset, before the scene is
        // reloaded by the ID set in Start. Start then runs again and rebuilds all the contents.
        Resources.UnloadUnusedAssets();
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    /// <summary>
    /// LateUpdate has an empty body and does no work each frame.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
    }
}
