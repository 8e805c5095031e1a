/*
 * Runs a Unity chemistry scene. Start pairs each scene GameObject with its entry in Lab3D.labObjs,
 * seeds the containers with reagents and flags, and sets up the camera and titles. Each frame,
 * Update turns the two bottle labels while they pour, resets the maximum pour heights, and, while
 * the ShuiCao component reports _InShuiCao, tracks the NH4+ amount in the second beaker to move
 * reagents and fade in the Plan panel. It also tints the liquid of both beakers and the test tube
 * pink while they hold NH3H2O whose pH from GetPH is above 7.5. Update reads fields that only
 * Start assigns, so Start must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_023_S : MonoBehaviour
{
    public GameObject gmeShaoBeiA, gmeShaoBeiB, gmeShiJiPingNH3H2O, gmeFenTai, gmeShiGuan, gmeShuiCao, gmeLianTong;

    public GameObject Plan;
    /// <summary>
    /// Set in Start by matching gmeObj. A field stays null if no entry matches, and Start or Update
    /// then throws on its first use.
    /// </summary>
    private LabObjectChem LabSHaobeiA, LabShaobeiB, LabShiJiPingNH3H2O, LabFenTai, LabShiGuan, LabLianTong;
    /// <summary>
    /// Holds every amount passed to NH4max, one entry per call with no limit. After each call,
    /// index 0 holds the largest value.
    /// </summary>
    private List<float> NH4_ = new List<float>();
    private GameObject LiQuid;//酸碱度变色用

    //计划
    private bool _plan;
    private GameObject BiaoQianFenTai, BiaoQianAnShui;
    /// <summary>
    /// Each flag latches once its vessel's liquid is exactly the target pink, and is cleared when
    /// YiQiColor turns false.
    /// </summary>
    private bool _shaoBeiAPink, _shaoBeiBPink, _shiGuanPink;

    /*开始加载场景*/
    void Start()
    {
        // Matches by reference, so when two entries share a GameObject the later one wins.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShaoBeiA) { LabSHaobeiA = labObj as LabObjectChem; }
            if (labObj.gmeObj == gmeShaoBeiB) { LabShaobeiB = labObj as LabObjectChem; }
            if (labObj.gmeObj == gmeShiJiPingNH3H2O) { LabShiJiPingNH3H2O = labObj as LabObjectChem; }
            if (labObj.gmeObj == gmeFenTai) { LabFenTai = labObj as LabObjectChem; }
            if (labObj.gmeObj == gmeShiGuan) { LabShiGuan = labObj as LabObjectChem; }
            if (labObj.gmeObj == gmeLianTong) { LabLianTong = labObj as LabObjectChem; }
        }

        LabSHaobeiA.chemContainer.AddYP(ChemConst.yp_name_XiMeng, 1.1f);
        LabShiJiPingNH3H2O.chemContainer.AddYP(ChemConst.yp_name_XiMeng, 3);
        LabFenTai.chemContainer.AddYP(ChemConst.yp_name_XiMeng, 1.5f);
        LabShiJiPingNH3H2O.chemContainer.AddYP(ChemConst.yp_name_NH4ClSoild, 1f);//减少浓度
        LabFenTai.chemContainer.AddYP(ChemConst.yp_name_NH3H2O, 1.5f);
        LabSHaobeiA.labRongQi.speedXiShuQD = 1f;//减少液体
        LabShaobeiB.chemContainer.isHydrogenion = true;//有H离子
        LabSHaobeiA.chemContainer.isHydrogenion = true;
        LabSHaobeiA.chemContainer.isDissolving = true;
        LabShiJiPingNH3H2O.chemContainer.isHydrogenion = true;
        LabShiGuan.chemContainer.isHydrogenion = true;
        LabShiJiPingNH3H2O.labRongQi.speedXiShuQD = 2f;
        LabFenTai.labRongQi.speedXiShuQD = 2f;

        Plan.SetActive(false);
        Lab3D.labScene.backGroundColor1 = new Color32(80, 80, 80, 255);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        // GameObject.Find returns null if no object has this name, and the GetComponent call then
        // throws.
        Lab3D.labScene.initCamrea(GameObject.Find("First Person Character").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_023_S";
        Lab3D.currentSceneTitleName = "化学实验-初级-BCP108";
        Lab3D.currentSceneNotesName = "化学实验-初级-BCP108";

       
        LiQuid = Lab3D.GetChildGameObjectStartsWith(gmeShaoBeiA, "pCylinder2_2");//酸碱度变色

        Lab3D.titleNamePY = "NH3";

        //图片
        BiaoQianFenTai = Lab3D.GetChildGameObjectStartsWith(gmeFenTai, "BiaoQian");
        BiaoQianAnShui = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPingNH3H2O, "BiaoQian");

        Plan.GetComponent<Image>().color = new Color(0, 0, 0, 0);
    }

    /*运行*/
    void Update()
    {
        // Runs every frame: the label turns to 270 degrees on Y while the bottle pours and back to
        // 0 when it stops.
        if (LabShiJiPingNH3H2O.labRongQi.isQingDao)
        {
            BiaoQianAnShui.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        else
        {
            BiaoQianAnShui.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        if (LabFenTai.labRongQi.isQingDao)
        {
            BiaoQianFenTai.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        else
        {
            BiaoQianFenTai.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        // These heights are written every frame, so any value set elsewhere is overwritten on the
        // next frame.
        LabLianTong.labRongQi.maxHeightQD = 0.1127233f;
        LabSHaobeiA.labRongQi.maxHeightQD = 0.08064248f;
        LabShaobeiB.labRongQi.maxHeightQD = 0.08064248f;
        LabShiGuan.labRongQi.maxHeightQD = 0.1633338f;

        if (gmeShuiCao.GetComponent<ShuiCao>()._InShuiCao)
        {
            for (int i = 0; i < LabShaobeiB.chemContainer.yp.Count; i++)
                if (LabShaobeiB.chemContainer.yp[i].symbol == "NH4+")
                {
                    float _NH4 = LabShaobeiB.chemContainer.yp_mol[i];
                    // NH4max stores the current amount and returns the largest seen so far. With a
                    // peak of 0.02, a reading of 0.016 passes, since it is at least 0.015. The
                    // current value is part of that maximum, so the first non-negative reading
                    // always passes.
                    if (_NH4 >= NH4max(_NH4) * 0.75f)
                    {
                        YpMove();
                    }
                    // Arms _plan only while the image is still fully transparent, that is, before
                    // any fade. Once armed, it stays true until YDSJ runs.
                    if (Plan.GetComponent<Image>().color == new Color(0, 0, 0, 0)) { _plan = true; }
                }
            if (_plan)
            {
                Plan.SetActive(true);
                Color planColor = Plan.GetComponent<Image>().color;
                // Alpha rises by half of deltaTime per frame, so it climbs from 0 to 0.82 in about
                // 1.64 seconds. After that the colour is no longer written, and it stays at the
                // last alpha that was at most 0.82.
                float alpha = planColor.a + Time.deltaTime / 2;
                if (alpha <= 0.82f)
                {
                    Plan.GetComponent<Image>().color = new Color(0, 0, 0, alpha);
                }
            }
        }

        // BianSe starts a tween toward pink. Once the material equals that pink, the flag latches
        // and the colour is written back each frame until YiQiColor turns false.
        if (YiQiColor(LabSHaobeiA.chemContainer))
        {
            BianSe(Lab3D.GetChildGameObjectStartsWith(gmeShaoBeiA, "pCylinder2_2"));
            if (Lab3D.GetChildGameObjectStartsWith(gmeShaoBeiA, "pCylinder2_2").GetComponent<MeshRenderer>().material.color == new Color32(208, 89, 141, 95))
                _shaoBeiAPink = true;
            if (_shaoBeiAPink)
                Lab3D.GetChildGameObjectStartsWith(gmeShaoBeiA, "pCylinder2_2").GetComponent<MeshRenderer>().material.color = new Color32(208, 89, 141, 95);
        }
        else
        {
            _shaoBeiAPink = false;
        }

        if (YiQiColor(LabShaobeiB.chemContainer))
        {
            BianSe(Lab3D.GetChildGameObjectStartsWith(gmeShaoBeiB, "pCylinder2_2"));
            if (Lab3D.GetChildGameObjectStartsWith(gmeShaoBeiB, "pCylinder2_2").GetComponent<MeshRenderer>().material.color == new Color32(208, 89, 141, 95))
                _shaoBeiBPink = true;
            if (_shaoBeiBPink)
                Lab3D.GetChildGameObjectStartsWith(gmeShaoBeiB, "pCylinder2_2").GetComponent<MeshRenderer>().material.color = new Color32(208, 89, 141, 95);
        }
        else
        {
            _shaoBeiBPink = false;
        }

        if(YiQiColor(LabShiGuan.chemContainer))
        {
            BianSe(Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "pCylinder2_2"));
            if (Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "pCylinder2_2").GetComponent<MeshRenderer>().material.color == new Color32(208, 89, 141, 95))
                _shiGuanPink = true;
            if (_shiGuanPink)
                Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "pCylinder2_2").GetComponent<MeshRenderer>().material.color = new Color32(208, 89, 141, 95);
        }
        else
        {
            _shiGuanPink = false;
        }
    }

    //计划书
    public void CXSY()
    {
        // Reloads this scene after Lab3D.Init1, so the whole setup in Start runs again.
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_023_S");
    }
    //YP移动
    private void YpMove()
    {
        // Runs on every frame in which the 75% test passes. Each time, it sends 0.001 of "NaOH"
        // from the second beaker with a null target and adds 0.0001 of yp_name_NH4ClSoild to the
        // first.
        LabRongQi.SendYaoPin("NaOH", LabShaobeiB.chemContainer, null, 0.001f);
        LabSHaobeiA.chemContainer.AddYP(ChemConst.yp_name_NH4ClSoild, 0.0001f);
        
    }
    //达到溶解最高点
    private float NH4max(float _NH3)
    {
        NH4_.Add(_NH3);
        // Makes one pass that swaps slot 0 with any later value at least as large, so only slot 0
        // ends up ordered. For example, [0.01, 0.03, 0.02] becomes [0.03, 0.01, 0.02] and the
        // method returns 0.03.
        for (int i = 0; i < NH4_.Count - 1; i++)
        {
            if (NH4_[0] <= NH4_[i + 1])
            {
                float ix = NH4_[0];
                NH4_[0] = NH4_[i + 1];
                NH4_[i + 1] = ix;
            }
        }
        return NH4_[0];
    }
    public void YDSJ()
    {
        _plan = false;
        Plan.SetActive(false);
    }

    public void PointDown()//鼠标监听下
    {
        // Sets a shared Lab3D flag; nothing in this class clears it.
        Lab3D.isMouseCtrlButton = true;
    }
    float PH( ChemContainer chemContainer)//得到酸碱度
    {
        // Uses the volume of the yp_shui entry and the net excess of H+ or OH-. An excess of 0.001
        // in a volume of 1 gives 1e-6 and a pH of 6, or 8 when OH- is in excess. Equal amounts
        // return 7.
        float PH = 7;
        float Num_h_ion = 0;
        float Num_oh_ion = 0;
        float Num_jc = 0;
        float shuiTiJi = 0;
        int i;

        for (i = 0; i < chemContainer.yp.Count; i++)
        {
            if (chemContainer.yp[i] == ChemCommon.yp_shui)
            {
                shuiTiJi = chemContainer.yp_tiji[i];
            }
        }
        for (i = 0; i < chemContainer.yp.Count; i++)
        {
            if (chemContainer.yp[i].symbol == "H+")
            {
                Num_h_ion = chemContainer.yp_mol[i];
            }
            if (chemContainer.yp[i].symbol == "OH-")
            {
                Num_oh_ion = chemContainer.yp_mol[i];
            }
        }
        if (Num_h_ion > Num_oh_ion)
        {
            Num_jc = (Num_h_ion - Num_oh_ion) / shuiTiJi * 0.001f;
            PH = -Mathf.Log10(Num_jc);
            UnityEngine.Debug.Log("所有离子和:" + Num_h_ion + "    碱性时离子和:" + Num_oh_ion + "   算出酸碱度:" + Mathf.Log10(Num_jc));
        }
        else if (Num_h_ion < Num_oh_ion)
        {
            Num_jc = (Num_oh_ion - Num_h_ion) / shuiTiJi * 0.001f;
            PH = 14 + Mathf.Log10(Num_jc);
            UnityEngine.Debug.Log("所有离子和:" + Num_h_ion + "    碱性时离子和:" + Num_oh_ion + "   算出酸碱度:" + Mathf.Log10(Num_jc));
        }
       return PH;
    }
    public float GetPH( ChemContainer chemContainer)//实际应该需要的
    {
        float PH = 7;
        float Num_h_ion = 0;
        float Num_oh_ion = 0;
        int i;

        // Counts only liquid, solution or vapour entries; when a symbol appears more than once,
        // the last match wins.
        for (i = 0; i < chemContainer.yp.Count; i++)
        {
            string wutai = chemContainer.yp[i].wutai;
            if (wutai == "液态" || wutai == "液体" || wutai == "溶液" || wutai == "水蒸汽")
            {
                if (chemContainer.yp[i].symbol == "H+") //氢离子浓度大小
                {
                    Num_h_ion = chemContainer.yp_mol[i];
                }
                if (chemContainer.yp[i].symbol == "OH-") //氢氧根离子的浓度大小
                {
                    Num_oh_ion = chemContainer.yp_mol[i];
                }
            }
        }
        // If the liquid volume is at or below this threshold, the method returns 7.
        if (chemContainer.all_yeti_tiji > 0.0000000001)
        {
            if (Num_h_ion > 0)
            {
                // Moles over the volume times 0.001 give the concentration; for example 0.001
                // mol in a volume of 1000 gives 0.001 and a pH of 3.
                PH = -Mathf.Log10(Num_h_ion / (chemContainer.all_yeti_tiji * 0.001f));
                if (PH > 14)
                    PH = 14;
            }
            else if (Num_oh_ion > 0)
            {
                PH = 14;
            }
            else
            {
                PH = 7;
            }
            if (Num_h_ion > 0 && Num_oh_ion > 0)
                PH = 7;
        }
        return PH;
    }
    private bool YiQiColor(ChemContainer chemContainer)
    {
        bool isYiQi = false;
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            // True when any NH3H2O entry has a positive amount and GetPH is above 7.5. Because of
            // how GetPH works, this in effect means OH- with no H+ present.
            if (chemContainer.yp[i].symbol == ChemConst.yp_name_NH3H2O && chemContainer.yp_mol[i] > 0)
            {
                if (GetPH(chemContainer) > 7.5f)
                    isYiQi = true;
            }

        }
            return isYiQi;

    }//关于氨气的是否考虑的
    private void BianSe(GameObject _LiquidMesh)
    {
        bool flah;
        // Starts a one-second colour tween only while the material is not yet the target pink.
        // Update calls this every frame, so a new tween starts each frame until the colour
        // arrives.
        if (_LiquidMesh.GetComponent<MeshRenderer>().material.GetColor(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(6670)) != new Color32(208, 89, 141, 95))
        {
           flah = false;
        }
        else
        {
            flah = true;
        }
        if (flah)
        {
         
        }
        else
        {
            iTween.ColorTo(_LiquidMesh, new Color32(208, 89, 141, 95), 1);
        }
    }
}
