/*
 * Advances gas exchange for one simulation step of fStepTime in two passes. The first pass walks
 * Lab3D.labObjs and brings each placed unsealed container, and each sealed "Qi" object without a
 * "Quan" link, toward Lab3D.standardAP, either venting gas through LabRongQi.SendYaoPin or adding
 * air through AddYP. The second pass walks ChemCommon.logicDaoGuans, resolves both ends of each
 * tube, and moves gas from the higher-pressure end to the lower. Instead of moving gas, it can
 * fill a container from a water trough or let outside air in. It also writes each tube's
 * send_mol1/send_mol2 and the per-end counters in floatDates.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 化学计算核类
/// </summary>
public static partial class ChemKernel
{
    /// <summary>
    /// Objects whose name starts with this prefix are given a fixed pressure of 1e7 in the tube
    /// pass. They send floatDates[0] × fSwitch2 × fStepTime each step, not an amount derived from
    /// pressures.
    /// </summary>
    private const string GasSourceNamePrefix = "GasSource";
    /// <summary>
    /// Compared against gmeObj.name of the receiving end. Only such vessels get the sealed-redirect
    /// and inverted-limit handling in the tube pass.
    /// </summary>
    private const string VesselNamePrefix = "Vessel";

    #region 刀管发送

    /// <summary>
    /// 刀管发送
    /// </summary>
    /// <param name="fStepTime"></param>
    public static void SendQTByLogicDaoGuan(float fStepTime)
    {
        // Reused as the loop variable of the first pass. It holds each object cast to
        // LabObjectChem, or null when the cast fails.
        LabObjectChem supplyQtpLabObj;
        // Scratch values shared by every branch below. Liquid and solid volumes are multiplied by
        // 0.000001 so they can be subtracted from fMaxV. Mole counts become millilitres at
        // standard conditions through R × standardT / standardAP × 1000000.
        float sonVolume;
        float gasSpace;
        float standardGasV;
        float missingV;
        float excessMol;
        float excessMl;
        float fu_yp_mo;

        //遍历所有容器，与外界大气平衡压强
        supplyQtpLabObj = null;
        {
            // This balancing runs over all lab objects before any tube is handled, so the tube
            // pass starts from containers already nudged toward atmospheric pressure.
            foreach (LabObject labObj in Lab3D.labObjs)
            {
                // Objects that are not LabObjectChem are skipped. Free objects are skipped too.
                supplyQtpLabObj = labObj as LabObjectChem;
                if (supplyQtpLabObj == null)
                {
                    continue;
                }
                if (supplyQtpLabObj.isFreeObject)
                {
                    continue;
                }

                //如果实验物不是密封容器
                if (supplyQtpLabObj.chemContainer.isMiFeng == false)
                {
                    //如果实验物不是倒置的
                    if (supplyQtpLabObj.labRongQi.isDaoZhi == false)
                    {
                        // Liquid plus solid volume of a child object held inside this container.
                        // It counts as occupied space, so it shrinks the gas room.
                        float supplyYadongMl = 0;
                        if (supplyQtpLabObj.chemContainer.sonLabObj != null)
                        {
                            LabRongQi.UpdateChemContainer(
                                supplyQtpLabObj.chemContainer.sonLabObj
                                    .chemContainer);
                            supplyYadongMl = supplyQtpLabObj.chemContainer.sonLabObj.chemContainer
                                                 .all_yeti_tiji + supplyQtpLabObj.chemContainer.sonLabObj.chemContainer
                                                 .all_guti_tiji;
                        }

                        // Overpressure: vent the part of the gas that would not fit in the free
                        // room at atmospheric pressure.
                        if (supplyQtpLabObj.chemContainer.fPa > Lab3D.standardAP)
                        {
                            // Free gas room is fMaxV minus solids, liquids and the child's volume,
                            // with those volumes scaled by 0.000001.
                            gasSpace = supplyQtpLabObj.chemContainer.fMaxV -
                                          (supplyQtpLabObj.chemContainer.all_guti_tiji +
                                           supplyQtpLabObj.chemContainer.all_yeti_tiji +
                                           supplyYadongMl) * 0.000001f;
                            // Volume the current gas would take at standardAP and the container's
                            // temperature, n·R·T/P.
                            standardGasV = supplyQtpLabObj.chemContainer.all_qiti_mol * Lab3D.standardR *
                                    supplyQtpLabObj.chemContainer.wenduK / Lab3D.standardAP;
                            // Share of the gas that does not fit. For example, gasSpace 0.001 and
                            // standardGasV 0.0015 give (0.0015 − 0.001)/0.0015 = 1/3, so a third
                            // of all_qiti_mol is vented.
                            fu_yp_mo = (standardGasV - gasSpace) / standardGasV;
                            excessMol = supplyQtpLabObj.chemContainer.all_qiti_mol * fu_yp_mo;
                            // Converts the excess moles to millilitres at standard temperature and
                            // pressure, the amount passed to SendYaoPin.
                            excessMl = excessMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP *
                                     1000000;
                            // The target container is null, so the vented gas is given to no other
                            // container.
                            LabRongQi.SendYaoPin("YanQi", supplyQtpLabObj.chemContainer, null, excessMl);
                        }
                        else if (supplyQtpLabObj.chemContainer.fPa < Lab3D.standardAP)
                        {
                            gasSpace = supplyQtpLabObj.chemContainer.fMaxV -
                                          (supplyQtpLabObj.chemContainer.all_guti_tiji +
                                           supplyQtpLabObj.chemContainer.all_yeti_tiji +
                                           supplyYadongMl) * 0.000001f;
                            standardGasV = supplyQtpLabObj.chemContainer.all_qiti_mol * Lab3D.standardR *
                                    supplyQtpLabObj.chemContainer.wenduK / Lab3D.standardAP;

                            // Underpressure: air is drawn in only when the gas, expanded to
                            // atmospheric pressure, would still not fill the free room.
                            if (gasSpace > standardGasV)
                            {
                                missingV = gasSpace - standardGasV;
                                // Amount to fill the gap: missingV divided by standardV × 0.001,
                                // scaled by standardT / wenduK, so a hotter container takes less.
                                // For example, if standardV × 0.001 were 0.02 and wenduK equalled
                                // standardT, a gap of 0.0002 would add 0.01.
                                fu_yp_mo = missingV / (Lab3D.standardV * 0.001f) *
                                    (Lab3D.standardT / supplyQtpLabObj.chemContainer.wenduK);

                                // In 标准态 the whole intake is added as O2. In 现实态 it is split among
                                // four gases. Any other value of environmentQiTi adds nothing.
                                if (Lab3D.environmentQiTi == "标准态")
                                {
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(
                                            "O2")], fu_yp_mo);
                                }
                                else if (Lab3D.environmentQiTi == "现实态")
                                {
                                    // The four fractions added sum to 0.99969 (unused_mo is never
                                    // added), so almost the whole intake is added.
                                    float n2_mo = fu_yp_mo * 0.78f;
                                    float o2_mo = fu_yp_mo * 0.21f;
                                    float h2o_mo = fu_yp_mo * 0.0094f;
                                    float unused_mo = fu_yp_mo * 0.00031f;
                                    float co2_mo = fu_yp_mo * 0.00029f;

                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("N2")],
                                        n2_mo);
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("O2")],
                                        o2_mo);
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("H2O")],
                                        h2o_mo);
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("CO2")],
                                        co2_mo);
                                }
                            }
                        }
                    }
                    //实验物是倒置的
                    else
                    {
                        // Inverted container: the same balance as the upright case, but the kind
                        // of venting depends on the liquid held, and intake is blocked while the
                        // mouth is in water.
                        sonVolume = 0;
                        if (supplyQtpLabObj.chemContainer.sonLabObj != null)
                        {
                            LabRongQi.UpdateChemContainer(
                                supplyQtpLabObj.chemContainer.sonLabObj.chemContainer);
                            sonVolume = supplyQtpLabObj.chemContainer.sonLabObj.chemContainer.all_yeti_tiji +
                                          supplyQtpLabObj.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
                        }

                        if (supplyQtpLabObj.chemContainer.fPa > Lab3D.standardAP)
                        {
                            gasSpace = supplyQtpLabObj.chemContainer.fMaxV -
                                          (supplyQtpLabObj.chemContainer.all_guti_tiji +
                                           supplyQtpLabObj.chemContainer.all_yeti_tiji +
                                           sonVolume) * 0.000001f;
                            standardGasV = supplyQtpLabObj.chemContainer.all_qiti_mol * Lab3D.standardR *
                                    supplyQtpLabObj.chemContainer.wenduK / Lab3D.standardAP;
                            //如果供气管气的压强大于初始气体，排出剩余的气体
                            float getExceedFenZiMol = (standardGasV - gasSpace) / standardGasV;
                            // getExceedFenZiMol is the share that does not fit, getExceedFenZiV
                            // the moles vented, and getExceedFenZiP their standard volume in
                            // millilitres, computed as in the upright branch.
                            float getExceedFenZiV =
                                supplyQtpLabObj.chemContainer.all_qiti_mol * getExceedFenZiMol;
                            float getExceedFenZiP =
                                getExceedFenZiV * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1000000;

                            //如果存在液态药品，液体被蒸馏释放气体
                            if (supplyQtpLabObj.chemContainer.all_yeti_tiji > 0.001f)
                            {
                                // With more than 0.001 of liquid, the excess leaves as
                                // "ZhengZhenQiTi". At or below 0.001 it leaves as "YanQi".
                                LabRongQi.SendYaoPin("ZhengZhenQiTi", supplyQtpLabObj.chemContainer, null,
                                    getExceedFenZiP);
                            }
                            else
                            {
                                LabRongQi.SendYaoPin("YanQi", supplyQtpLabObj.chemContainer, null, getExceedFenZiP);
                            }
                        }
                        else if (supplyQtpLabObj.chemContainer.fPa < Lab3D.standardAP &&
                                 supplyQtpLabObj.labRongQi.isDaoZhiAndInWater == false)
                        {
                            // Reached only while isDaoZhiAndInWater is false. An inverted vessel
                            // with its mouth in water takes in no air here, however low its
                            // pressure.
                            gasSpace = supplyQtpLabObj.chemContainer.fMaxV -
                                          (supplyQtpLabObj.chemContainer.all_guti_tiji +
                                           supplyQtpLabObj.chemContainer.all_yeti_tiji +
                                           sonVolume) * 0.000001f;
                            standardGasV = supplyQtpLabObj.chemContainer.all_qiti_mol * Lab3D.standardR *
                                    supplyQtpLabObj.chemContainer.wenduK / Lab3D.standardAP;
                            if (gasSpace > standardGasV)
                            {
                                missingV = gasSpace - standardGasV;
                                // Same intake amount and same 标准态/现实态 split as in the upright
                                // branch.
                                fu_yp_mo = missingV / (Lab3D.standardV * 0.001f) *
                                    (Lab3D.standardT / supplyQtpLabObj.chemContainer.wenduK);

                                if (Lab3D.environmentQiTi == "标准态")
                                {
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(
                                            "O2")], fu_yp_mo);
                                }
                                else if (Lab3D.environmentQiTi == "现实态")
                                {
                                    float n2_mo = fu_yp_mo * 0.78f;
                                    float o2_mo = fu_yp_mo * 0.21f;
                                    float h2o_mo = fu_yp_mo * 0.0094f;
                                    float unused_mo = fu_yp_mo * 0.00031f;
                                    float co2_mo = fu_yp_mo * 0.00029f;

                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("N2")],
                                        n2_mo);
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("O2")],
                                        o2_mo);
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("H2O")],
                                        h2o_mo);
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("CO2")],
                                        co2_mo);
                                }
                            }
                        }
                    }
                }
                else if (supplyQtpLabObj.name.StartsWith("Qi")) //如果实验物就是气体
                {
                    //求实验物是否是线上Qi状态
                    bool isQiOnLine = false;
                    // This branch covers sealed objects whose name starts with "Qi". Any "Quan"
                    // entry among linkedBys marks the object as on-line. The loop keeps going
                    // after a match, which does not change the result.
                    foreach (var linkedBy in supplyQtpLabObj.linkedBys)
                    {
                        if (linkedBy.linkType == "Quan")
                        {
                            isQiOnLine = true;
                        }
                    }

                    //如果实验物是线下Qi状态
                    if (isQiOnLine == false)
                    {
                        // Off-line Qi objects balance like unsealed containers, except that
                        // venting is scaled by fSwitch1.
                        sonVolume = 0;
                        if (supplyQtpLabObj.chemContainer.sonLabObj != null)
                        {
                            LabRongQi.UpdateChemContainer(
                                supplyQtpLabObj.chemContainer.sonLabObj.chemContainer);
                            sonVolume = supplyQtpLabObj.chemContainer.sonLabObj.chemContainer.all_yeti_tiji +
                                          supplyQtpLabObj.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
                        }

                        if (supplyQtpLabObj.chemContainer.fPa > Lab3D.standardAP)
                        {
                            gasSpace = supplyQtpLabObj.chemContainer.fMaxV -
                                          (supplyQtpLabObj.chemContainer.all_guti_tiji +
                                           supplyQtpLabObj.chemContainer.all_yeti_tiji +
                                           sonVolume) * 0.000001f;
                            standardGasV = supplyQtpLabObj.chemContainer.all_qiti_mol * Lab3D.standardR *
                                    supplyQtpLabObj.chemContainer.wenduK / Lab3D.standardAP;
                            //如果供气管气的压强大于初始气体，排出剩余的气体
                            float getExceedFenZiMol = (standardGasV - gasSpace) / standardGasV;
                            float getExceedFenZiV =
                                supplyQtpLabObj.chemContainer.all_qiti_mol * getExceedFenZiMol;
                            float getExceedFenZiP =
                                getExceedFenZiV * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1000000;

                            // fSwitch1 scales the vented amount. For example, 0.5 vents half of
                            // the computed excess.
                            LabRongQi.SendYaoPin("YanQi", supplyQtpLabObj.chemContainer, null,
                                getExceedFenZiP * supplyQtpLabObj.fSwitch1);
                        }
                        else if (supplyQtpLabObj.chemContainer.fPa < Lab3D.standardAP)
                        {
                            gasSpace = supplyQtpLabObj.chemContainer.fMaxV -
                                          (supplyQtpLabObj.chemContainer.all_guti_tiji +
                                           supplyQtpLabObj.chemContainer.all_yeti_tiji +
                                           sonVolume) * 0.000001f;
                            standardGasV = supplyQtpLabObj.chemContainer.all_qiti_mol * Lab3D.standardR *
                                    supplyQtpLabObj.chemContainer.wenduK / Lab3D.standardAP;
                            if (gasSpace > standardGasV)
                            {
                                missingV = gasSpace - standardGasV;
                                // Intake here is not multiplied by fSwitch1, unlike the venting
                                // above.
                                fu_yp_mo = missingV / (Lab3D.standardV * 0.001f) *
                                    (Lab3D.standardT / supplyQtpLabObj.chemContainer.wenduK);

                                if (Lab3D.environmentQiTi == "标准态")
                                {
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(
                                            "O2")], fu_yp_mo);
                                }
                                else if (Lab3D.environmentQiTi == "现实态")
                                {
                                    float n2_mo = fu_yp_mo * 0.78f;
                                    float o2_mo = fu_yp_mo * 0.21f;
                                    float h2o_mo = fu_yp_mo * 0.0094f;
                                    float unused_mo = fu_yp_mo * 0.00031f;
                                    float co2_mo = fu_yp_mo * 0.00029f;

                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("N2")],
                                        n2_mo);
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("O2")],
                                        o2_mo);
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("H2O")],
                                        h2o_mo);
                                    supplyQtpLabObj.chemContainer.AddYP(
                                        ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("CO2")],
                                        co2_mo);
                                }
                            }
                        }
                    }
                }
            }
        }


        #region 单刀管发送

        // Each tube is handled in list order. A tube is skipped for this step when either resolved
        // end reports isCanBeSendYaoPin false.
        for (int logicDaoGuanIndex = 0; logicDaoGuanIndex < ChemCommon.logicDaoGuans.Count; logicDaoGuanIndex++)
        {
            // labObj1/labObj2 are the raw ends. Either may be null or not a LabObjectChem, and in
            // both cases the cast below gives null.
            var logicDaoGuan = ChemCommon.logicDaoGuans[logicDaoGuanIndex];
            LabObjectChem labObjChem1 = logicDaoGuan.labObj1 as LabObjectChem;
            LabObjectChem labObjChem2 = logicDaoGuan.labObj2 as LabObjectChem;

            //任一端容器不能发送药品时结束发送
            if (labObjChem1 != null && labObjChem1.chemContainer.isCanBeSendYaoPin == false)
            {
                // Only this tube is skipped for this step. Tubes later in the list are still
                // processed.
                continue;
            }

            if (labObjChem2 != null && labObjChem2.chemContainer.isCanBeSendYaoPin == false)
            {
                continue;
            }

            //刀管接口1是气体时，取其圈连接的密封容器
            if (labObjChem1 != null && labObjChem1.name.StartsWith("Qi"))
            {
                // A Qi end on side 1 is replaced by the first object reached through a "Quan" link
                // whose container is sealed. If none is sealed, side 1 becomes null and counts as
                // atmosphere.
                bool hasMiFeng = false;
                foreach (var linkedTo in labObjChem1.linkedTos)
                {
                    if (linkedTo.linkType != "Quan")
                    {
                        continue;
                    }

                    // labObjChem1 is reassigned inside the loop. The foreach still walks the Qi
                    // object's linkedTos, because that collection was read once when the loop
                    // started.
                    labObjChem1 = Lab3D.FindLabObjectByGuid(linkedTo.guid) as LabObjectChem;
                    if (labObjChem1.chemContainer.isMiFeng)
                    {
                        hasMiFeng = true;
                        break;
                    }
                }

                if (hasMiFeng == false)
                {
                    labObjChem1 = null;
                }
            }

            //刀管接口2是气体时，取其圈连接的容器
            if (labObjChem2 != null && labObjChem2.name.StartsWith("Qi"))
            {
                // Side 2 takes the first "Quan" link whether or not its container is sealed. With
                // no such link, side 2 becomes null.
                bool hasQuan = false;
                foreach (var linkedTo in labObjChem2.linkedTos)
                {
                    if (linkedTo.linkType == "Quan")
                    {
                        hasQuan = true;
                        labObjChem2 = Lab3D.FindLabObjectByGuid(linkedTo.guid) as LabObjectChem;
                        break;
                    }
                }

                if (hasQuan == false)
                {
                    labObjChem2 = null;
                }
            }

            // Both recorded amounts are cleared every step. When the end pressures are equal,
            // neither branch below runs, so the tube reports zero and its counters keep their
            // values.
            logicDaoGuan.send_mol1 = 0;
            logicDaoGuan.send_mol2 = 0;

            //求两端压强，空端按大气压计算
            float sonV1 = 0;
            float sonV2 = 0;
            float pressure1;
            float pressure2;

            // An empty end stands for the outside air at standardAP.
            if (labObjChem1 == null)
            {
                pressure1 = Lab3D.standardAP;
            }
            else
            {
                // A gas source is given 1e7, so it outranks any end whose fPa is below that.
                pressure1 = labObjChem1.name.StartsWith(GasSourceNamePrefix)
                    ? 1e7f
                    : labObjChem1.chemContainer.fPa;
                if (labObjChem1.chemContainer.sonLabObj != null)
                {
                    LabRongQi.UpdateChemContainer(labObjChem1.chemContainer.sonLabObj.chemContainer);
                    sonV1 = labObjChem1.chemContainer.sonLabObj.chemContainer.all_yeti_tiji +
                            labObjChem1.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
                }
            }

            if (labObjChem2 == null)
            {
                pressure2 = Lab3D.standardAP;
            }
            else
            {
                pressure2 = labObjChem2.name.StartsWith(GasSourceNamePrefix)
                    ? 1e7f
                    : labObjChem2.chemContainer.fPa;
                if (labObjChem2.chemContainer.sonLabObj != null)
                {
                    LabRongQi.UpdateChemContainer(labObjChem2.chemContainer.sonLabObj.chemContainer);
                    sonV2 = labObjChem2.chemContainer.sonLabObj.chemContainer.all_yeti_tiji +
                            labObjChem2.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
                }
            }

            //接口1压强大，由接口1向接口2发送
            if (pressure1 > pressure2)
            {
                // Side 1 is higher. If it resolved to a container, gas flows out of it. If only a
                // raw labObj1 exists, a water trough there can feed side 2. With no end 1 at all,
                // outside air enters side 2.
                if (labObjChem1 != null)
                {
                    // Sender's gas room, with its child's volume removed.
                    float qiV1 = labObjChem1.chemContainer.fMaxV -
                                 (labObjChem1.chemContainer.all_guti_tiji +
                                  labObjChem1.chemContainer.all_yeti_tiji + sonV1) * 0.000001f;
                    // Volume the sender's gas would take at the mean of the two pressures. The
                    // divide by (p1 + p2) followed by × 2 is the same as dividing by (p1 + p2) /
                    // 2.
                    float balanceV1 = labObjChem1.chemContainer.all_qiti_mol * Lab3D.standardR *
                        labObjChem1.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
                    // Sent share is the part of that volume beyond the gas room. For example, take
                    // p1 = 200000, p2 = 100000, and gas exactly filling qiV1 at p1. Then balanceV1
                    // = 4/3 qiV1, and (4/3 − 1)/(4/3) gives a quarter of all_qiti_mol sent.
                    float sendMol = labObjChem1.chemContainer.all_qiti_mol * ((balanceV1 - qiV1) / balanceV1);
                    // Moles to millilitres at standard temperature and pressure.
                    float sendAmount = sendMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1000000;

                    if (labObjChem1.name.StartsWith("Qi"))
                    {
                        // A Qi sender's outflow is scaled by fSwitch1.
                        sendAmount *= labObjChem1.fSwitch1;
                    }

                    if (labObjChem1.name.StartsWith(GasSourceNamePrefix))
                    {
                        // A gas source sets yp_mol[0] to 1 and replaces the pressure-derived
                        // amount with a rate. For example, floatDates[0] 50, fSwitch2 1 and
                        // fStepTime 0.02 send 1 per step, whatever the pressures.
                        labObjChem1.chemContainer.yp_mol[0] = 1f;
                        sendAmount = labObjChem1.floatDates[0] * labObjChem1.fSwitch2 * fStepTime;
                    }

                    if (labObjChem2 != null)
                    {
                        // Receiver's gas room and the volume of its gas at the mean pressure. Both
                        // are used only to build limitAmount.
                        float qiV2 = labObjChem2.chemContainer.fMaxV -
                                     (labObjChem2.chemContainer.all_guti_tiji +
                                      labObjChem2.chemContainer.all_yeti_tiji + sonV2) * 0.000001f;
                        float balanceV2 = labObjChem2.chemContainer.all_qiti_mol * Lab3D.standardR *
                            labObjChem2.chemContainer.wenduK / (pressure1 + pressure2) * 2f;

                        //发送量不超过接收端能容纳的量
                        float limitMol;
                        // When the sender's difference is the smaller, limitMol is the sender's
                        // own share. Otherwise it is the sender's moles times the receiver's
                        // difference over the sender's gas room, made positive by Math.Abs.
                        if (balanceV1 - qiV1 < balanceV2 - qiV2)
                        {
                            limitMol = labObjChem1.chemContainer.all_qiti_mol * ((balanceV1 - qiV1) / balanceV1);
                        }
                        else
                        {
                            limitMol = labObjChem1.chemContainer.all_qiti_mol *
                                       Math.Abs((balanceV2 - qiV2) / qiV1);
                        }

                        // limitAmount is applied only when the receiver is an inverted, unsealed,
                        // unlinked vessel, below.
                        float limitAmount = limitMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP *
                                            1000000;

                        // send_mol2 stores sendAmount, the millilitre figure for this step.
                        logicDaoGuan.send_mol2 = sendAmount;

                        // The end-2 counter grows while gas reaches an end-2 mouth under liquid
                        // from an end 1 that is not under liquid. It uses floatDates[0] when
                        // daoGuan2LinkNO is 1, otherwise floatDates[1]. In any step where that
                        // condition fails, the counter is reset to 0.
                        if (logicDaoGuan.isUnderLiquid2 && logicDaoGuan.isUnderLiquid1 == false)
                        {
                            if (logicDaoGuan.daoGuan2LinkNO == 1)
                            {
                                logicDaoGuan.daoGuan2.floatDates[0] += sendAmount;
                            }
                            else
                            {
                                logicDaoGuan.daoGuan2.floatDates[1] += sendAmount;
                            }
                        }
                        else
                        {
                            if (logicDaoGuan.daoGuan2LinkNO == 1)
                            {
                                logicDaoGuan.daoGuan2.floatDates[0] = 0;
                            }
                            else
                            {
                                logicDaoGuan.daoGuan2.floatDates[1] = 0;
                            }
                        }

                        // When end 1's mouth is under liquid, gas leaves as "ZhengZhenQiTi" toward
                        // end 2. A Qi sender under liquid sends nothing at all.
                        if (logicDaoGuan.isUnderLiquid1)
                        {
                            if (labObjChem1.name.StartsWith("Qi") == false)
                            {
                                LabRongQi.SendYaoPin("ZhengZhenQiTi", labObjChem1.chemContainer,
                                    labObjChem2.chemContainer, sendAmount);
                            }
                        }
                        else if (labObjChem2.gmeObj.name.StartsWith(VesselNamePrefix) &&
                                 labObjChem2.chemContainer.isMiFeng &&
                                 labObjChem2.linkedBys.Count == 0)
                        {
                            // A sealed Vessel at end 2 with no linkedBys does not receive. End 1's
                            // gas is sent with a null target instead.
                            LabRongQi.SendYaoPin("YanQi", labObjChem1.chemContainer, null, sendAmount);
                        }
                        else if (labObjChem2.gmeObj.name.StartsWith(VesselNamePrefix) &&
                                 labObjChem2.labRongQi.isDaoZhi &&
                                 labObjChem2.chemContainer.isMiFeng == false &&
                                 labObjChem2.linkedBys.Count == 0)
                        {
                            // An inverted, unsealed, unlinked vessel takes no more than the limited
                            // amount, so it is not filled past what it can hold. A gas source sends
                            // its configured amount.
                            LabRongQi.SendYaoPin("YanQi", labObjChem1.chemContainer, labObjChem2.chemContainer,
                                labObjChem1.name.StartsWith(GasSourceNamePrefix)
                                    ? sendAmount
                                    : Math.Min(sendAmount, limitAmount));
                        }
                        else
                        {
                            // Any other receiver gets the full sendAmount.
                            LabRongQi.SendYaoPin("YanQi", labObjChem1.chemContainer, labObjChem2.chemContainer,
                                sendAmount);
                        }
                    }
                    else
                    {
                        //接口2为空，气体排向外界
                        if (logicDaoGuan.isUnderLiquid1)
                        {
                            // With no resolved receiver, the gas leaves end 1 with a null target.
                            // Again, a Qi sender under liquid sends nothing.
                            if (labObjChem1.name.StartsWith("Qi") == false)
                            {
                                LabRongQi.SendYaoPin("ZhengZhenQiTi", labObjChem1.chemContainer, null, sendAmount);
                            }
                        }
                        else
                        {
                            LabRongQi.SendYaoPin("YanQi", labObjChem1.chemContainer, null, sendAmount);
                        }

                        // The raw labObj2 is checked because a trough does not resolve to
                        // labObjChem2. Its counter grows only while end 1 is not under liquid, and
                        // is reset otherwise.
                        if (logicDaoGuan.labObj2 != null &&
                            logicDaoGuan.labObj2.name.StartsWith("ShuiCao") &&
                            logicDaoGuan.isUnderLiquid1 == false)
                        {
                            if (logicDaoGuan.daoGuan2LinkNO == 1)
                            {
                                logicDaoGuan.daoGuan2.floatDates[0] += sendAmount;
                            }
                            else
                            {
                                logicDaoGuan.daoGuan2.floatDates[1] += sendAmount;
                            }
                        }
                        else
                        {
                            if (logicDaoGuan.daoGuan2LinkNO == 1)
                            {
                                logicDaoGuan.daoGuan2.floatDates[0] = 0;
                            }
                            else
                            {
                                logicDaoGuan.daoGuan2.floatDates[1] = 0;
                            }
                        }
                    }
                }
                else if (logicDaoGuan.labObj1 != null)
                {
                    //接口1是水槽，水流入接口2的容器
                    if (logicDaoGuan.labObj1.name.StartsWith("ShuiCao"))
                    {
                        // The name is reset to exactly "ShuiCao". This drops any suffix but still
                        // passes the StartsWith checks on later steps.
                        logicDaoGuan.labObj1.name = "ShuiCao";
                        if (labObjChem2 != null)
                        {
                            // Unlike the gas branches, this gas room ignores any child object's
                            // volume.
                            float qiV2 = labObjChem2.chemContainer.fMaxV -
                                         (labObjChem2.chemContainer.all_guti_tiji +
                                          labObjChem2.chemContainer.all_yeti_tiji) * 0.000001f;
                            // Volume of the receiver's gas at standardAP. Water fills only the
                            // room beyond that volume.
                            float airV2 = labObjChem2.chemContainer.all_qiti_mol * Lab3D.standardR *
                                          labObjChem2.chemContainer.wenduK / Lab3D.standardAP;
                            if (qiV2 > airV2)
                            {
                                float emptyMl = (qiV2 - airV2) * 1000000;
                                // Inflow is 75% of the empty room per step, scaled by 10 ×
                                // fStepTime when fStepTime is under 0.1. For example, emptyMl 100
                                // with fStepTime 0.02 gives 15 mL, and with fStepTime 0.2 gives 75
                                // mL.
                                float inflowMl = fStepTime < 0.1f
                                    ? emptyMl * 0.75f * 10f * fStepTime
                                    : emptyMl * 0.75f;
                                if (inflowMl > emptyMl)
                                {
                                    inflowMl = emptyMl;
                                }

                                // The amount passed to AddYP is inflowMl divided by
                                // yp_shui.fenziliang.
                                labObjChem2.chemContainer.AddYP(ChemCommon.yp_shui,
                                    inflowMl / ChemCommon.yp_shui.fenziliang);
                            }
                        }
                    }
                }
                else
                {
                    //接口1为空，外界空气进入接口2
                    float qiV2 = labObjChem2.chemContainer.fMaxV -
                                 (labObjChem2.chemContainer.all_guti_tiji +
                                  labObjChem2.chemContainer.all_yeti_tiji + sonV2) * 0.000001f;
                    // labObjChem2 is non-null here. End 1 is empty and at standardAP, so pressure2
                    // can be lower only when end 2 resolved to a container. A raw labObj1 that is
                    // not a trough leads to nothing at all in this step.
                    float balanceV2 = labObjChem2.chemContainer.all_qiti_mol * Lab3D.standardR *
                        labObjChem2.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
                    // The sign flip makes the intake positive. For example, take p2 = 50000, p1 =
                    // 100000, and gas exactly filling qiV2 at p2. Then balanceV2 = 2/3 qiV2, (2/3
                    // − 1)/(2/3) = −0.5, and half of all_qiti_mol enters.
                    float airMol = -labObjChem2.chemContainer.all_qiti_mol * ((balanceV2 - qiV2) / balanceV2);
                    float airAmount = airMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1000000;

                    if (labObjChem2.name.StartsWith("Qi"))
                    {
                        // fSwitch1 scales airAmount, which feeds send_mol2 and the counter. The
                        // AddYP calls below use the unscaled airMol.
                        airAmount *= labObjChem2.fSwitch1;
                    }

                    logicDaoGuan.send_mol2 = airAmount;

                    // Here the end-2 counter grows whenever end 2 is under liquid, with no
                    // condition on end 1.
                    if (logicDaoGuan.isUnderLiquid2)
                    {
                        if (logicDaoGuan.daoGuan2LinkNO == 1)
                        {
                            logicDaoGuan.daoGuan2.floatDates[0] += airAmount;
                        }
                        else
                        {
                            logicDaoGuan.daoGuan2.floatDates[1] += airAmount;
                        }
                    }
                    else
                    {
                        if (logicDaoGuan.daoGuan2LinkNO == 1)
                        {
                            logicDaoGuan.daoGuan2.floatDates[0] = 0;
                        }
                        else
                        {
                            logicDaoGuan.daoGuan2.floatDates[1] = 0;
                        }
                    }

                    // Outside air is added with the same 标准态/现实态 rules as in the first pass.
                    if (Lab3D.environmentQiTi == "标准态")
                    {
                        labObjChem2.chemContainer.AddYP(
                            ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("O2")], airMol);
                    }
                    else if (Lab3D.environmentQiTi == "现实态")
                    {
                        float n2_mo = airMol * 0.78f;
                        float o2_mo = airMol * 0.21f;
                        float h2o_mo = airMol * 0.0094f;
                        float unused_mo = airMol * 0.00031f;
                        float co2_mo = airMol * 0.00029f;

                        labObjChem2.chemContainer.AddYP(
                            ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("N2")], n2_mo);
                        labObjChem2.chemContainer.AddYP(
                            ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("O2")], o2_mo);
                        labObjChem2.chemContainer.AddYP(
                            ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("H2O")], h2o_mo);
                        labObjChem2.chemContainer.AddYP(
                            ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("CO2")], co2_mo);
                    }
                }
            }
            //接口2压强大，由接口2向接口1发送
            else if (pressure2 > pressure1)
            {
                // Mirror of the branch above with the ends swapped. End 2 sends and end 1
                // receives, and send_mol1 and the daoGuan1 counters are written.
                if (labObjChem2 != null)
                {
                    float qiV2 = labObjChem2.chemContainer.fMaxV -
                                 (labObjChem2.chemContainer.all_guti_tiji +
                                  labObjChem2.chemContainer.all_yeti_tiji + sonV2) * 0.000001f;
                    float balanceV2 = labObjChem2.chemContainer.all_qiti_mol * Lab3D.standardR *
                        labObjChem2.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
                    float sendMol = labObjChem2.chemContainer.all_qiti_mol * ((balanceV2 - qiV2) / balanceV2);
                    float sendAmount = sendMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1000000;

                    if (labObjChem2.name.StartsWith("Qi"))
                    {
                        sendAmount *= labObjChem2.fSwitch1;
                    }

                    // A gas source at end 2 replaces the amount with its rate, as on side 1.
                    if (labObjChem2.name.StartsWith(GasSourceNamePrefix))
                    {
                        labObjChem2.chemContainer.yp_mol[0] = 1f;
                        sendAmount = labObjChem2.floatDates[0] * labObjChem2.fSwitch2 * fStepTime;
                    }

                    if (labObjChem1 != null)
                    {
                        float qiV1 = labObjChem1.chemContainer.fMaxV -
                                     (labObjChem1.chemContainer.all_guti_tiji +
                                      labObjChem1.chemContainer.all_yeti_tiji + sonV1) * 0.000001f;
                        float balanceV1 = labObjChem1.chemContainer.all_qiti_mol * Lab3D.standardR *
                            labObjChem1.chemContainer.wenduK / (pressure1 + pressure2) * 2f;

                        //发送量不超过接收端能容纳的量
                        float limitMol;
                        // The limit is chosen the same way, from end 2's moles and gas room.
                        if (balanceV2 - qiV2 < balanceV1 - qiV1)
                        {
                            limitMol = labObjChem2.chemContainer.all_qiti_mol * ((balanceV2 - qiV2) / balanceV2);
                        }
                        else
                        {
                            limitMol = labObjChem2.chemContainer.all_qiti_mol *
                                       Math.Abs((balanceV1 - qiV1) / qiV2);
                        }

                        float limitAmount = limitMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP *
                                            1000000;

                        // The amount flowing toward end 1 is stored in send_mol1.
                        logicDaoGuan.send_mol1 = sendAmount;

                        // The end-1 counter grows only while end 1 is under liquid and end 2 is
                        // not. It is reset to 0 otherwise.
                        if (logicDaoGuan.isUnderLiquid1 && logicDaoGuan.isUnderLiquid2 == false)
                        {
                            if (logicDaoGuan.daoGuan1LinkNO == 1)
                            {
                                logicDaoGuan.daoGuan1.floatDates[0] += sendAmount;
                            }
                            else
                            {
                                logicDaoGuan.daoGuan1.floatDates[1] += sendAmount;
                            }
                        }
                        else
                        {
                            if (logicDaoGuan.daoGuan1LinkNO == 1)
                            {
                                logicDaoGuan.daoGuan1.floatDates[0] = 0;
                            }
                            else
                            {
                                logicDaoGuan.daoGuan1.floatDates[1] = 0;
                            }
                        }

                        // If end 2's mouth is under liquid, it sends "ZhengZhenQiTi". If end 1 is
                        // a sealed, unlinked Vessel, the gas goes to a null target. If end 1 is an
                        // inverted, unsealed, unlinked Vessel, it gets at most limitAmount unless
                        // the sender is a gas source.
                        if (logicDaoGuan.isUnderLiquid2)
                        {
                            if (labObjChem2.name.StartsWith("Qi") == false)
                            {
                                LabRongQi.SendYaoPin("ZhengZhenQiTi", labObjChem2.chemContainer,
                                    labObjChem1.chemContainer, sendAmount);
                            }
                        }
                        else if (labObjChem1.gmeObj.name.StartsWith(VesselNamePrefix) &&
                                 labObjChem1.chemContainer.isMiFeng &&
                                 labObjChem1.linkedBys.Count == 0)
                        {
                            LabRongQi.SendYaoPin("YanQi", labObjChem2.chemContainer, null, sendAmount);
                        }
                        else if (labObjChem1.gmeObj.name.StartsWith(VesselNamePrefix) &&
                                 labObjChem1.labRongQi.isDaoZhi &&
                                 labObjChem1.chemContainer.isMiFeng == false &&
                                 labObjChem1.linkedBys.Count == 0)
                        {
                            LabRongQi.SendYaoPin("YanQi", labObjChem2.chemContainer, labObjChem1.chemContainer,
                                labObjChem2.name.StartsWith(GasSourceNamePrefix)
                                    ? sendAmount
                                    : Math.Min(sendAmount, limitAmount));
                        }
                        else
                        {
                            // Any other end 1 receives the full sendAmount.
                            LabRongQi.SendYaoPin("YanQi", labObjChem2.chemContainer, labObjChem1.chemContainer,
                                sendAmount);
                        }
                    }
                    else
                    {
                        //接口1为空，气体排向外界
                        if (logicDaoGuan.isUnderLiquid2)
                        {
                            // With end 1 empty, gas leaves end 2 with a null target. A Qi sender
                            // under liquid sends nothing.
                            if (labObjChem2.name.StartsWith("Qi") == false)
                            {
                                LabRongQi.SendYaoPin("ZhengZhenQiTi", labObjChem2.chemContainer, null, sendAmount);
                            }
                        }
                        else
                        {
                            LabRongQi.SendYaoPin("YanQi", labObjChem2.chemContainer, null, sendAmount);
                        }

                        // A trough at raw end 1 counts gas bubbling into it while end 2 is not
                        // under liquid.
                        if (logicDaoGuan.labObj1 != null &&
                            logicDaoGuan.labObj1.name.StartsWith("ShuiCao") &&
                            logicDaoGuan.isUnderLiquid2 == false)
                        {
                            if (logicDaoGuan.daoGuan1LinkNO == 1)
                            {
                                logicDaoGuan.daoGuan1.floatDates[0] += sendAmount;
                            }
                            else
                            {
                                logicDaoGuan.daoGuan1.floatDates[1] += sendAmount;
                            }
                        }
                        else
                        {
                            if (logicDaoGuan.daoGuan1LinkNO == 1)
                            {
                                logicDaoGuan.daoGuan1.floatDates[0] = 0;
                            }
                            else
                            {
                                logicDaoGuan.daoGuan1.floatDates[1] = 0;
                            }
                        }
                    }
                }
                else if (logicDaoGuan.labObj2 != null)
                {
                    //接口2是水槽，水流入接口1的容器
                    if (logicDaoGuan.labObj2.name.StartsWith("ShuiCao"))
                    {
                        // Same name reset and water inflow as for a trough at end 1, now filling
                        // the container at end 1.
                        logicDaoGuan.labObj2.name = "ShuiCao";
                        if (labObjChem1 != null)
                        {
                            float qiV1 = labObjChem1.chemContainer.fMaxV -
                                         (labObjChem1.chemContainer.all_guti_tiji +
                                          labObjChem1.chemContainer.all_yeti_tiji) * 0.000001f;
                            float airV1 = labObjChem1.chemContainer.all_qiti_mol * Lab3D.standardR *
                                          labObjChem1.chemContainer.wenduK / Lab3D.standardAP;
                            if (qiV1 > airV1)
                            {
                                float emptyMl = (qiV1 - airV1) * 1000000;
                                // Same inflow rule: 75% of the empty room, scaled by 10 ×
                                // fStepTime for steps under 0.1.
                                float inflowMl = fStepTime < 0.1f
                                    ? emptyMl * 0.75f * 10f * fStepTime
                                    : emptyMl * 0.75f;
                                if (inflowMl > emptyMl)
                                {
                                    inflowMl = emptyMl;
                                }

                                labObjChem1.chemContainer.AddYP(ChemCommon.yp_shui,
                                    inflowMl / ChemCommon.yp_shui.fenziliang);
                            }
                        }
                    }
                }
                else
                {
                    //接口2为空，外界空气进入接口1
                    float qiV1 = labObjChem1.chemContainer.fMaxV -
                                 (labObjChem1.chemContainer.all_guti_tiji +
                                  labObjChem1.chemContainer.all_yeti_tiji + sonV1) * 0.000001f;
                    // labObjChem1 is non-null here by the same pressure argument as on side 2.
                    // Outside air fills end 1.
                    float balanceV1 = labObjChem1.chemContainer.all_qiti_mol * Lab3D.standardR *
                        labObjChem1.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
                    // Positive intake share, worked the same way as in the end-2 example.
                    float airMol = -labObjChem1.chemContainer.all_qiti_mol * ((balanceV1 - qiV1) / balanceV1);
                    float airAmount = airMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1000000;

                    if (labObjChem1.name.StartsWith("Qi"))
                    {
                        // The scaling affects only airAmount and what it feeds, not the airMol
                        // added below.
                        airAmount *= labObjChem1.fSwitch1;
                    }

                    logicDaoGuan.send_mol1 = airAmount;

                    // The end-1 counter grows while end 1 is under liquid and resets to 0
                    // otherwise.
                    if (logicDaoGuan.isUnderLiquid1)
                    {
                        if (logicDaoGuan.daoGuan1LinkNO == 1)
                        {
                            logicDaoGuan.daoGuan1.floatDates[0] += airAmount;
                        }
                        else
                        {
                            logicDaoGuan.daoGuan1.floatDates[1] += airAmount;
                        }
                    }
                    else
                    {
                        if (logicDaoGuan.daoGuan1LinkNO == 1)
                        {
                            logicDaoGuan.daoGuan1.floatDates[0] = 0;
                        }
                        else
                        {
                            logicDaoGuan.daoGuan1.floatDates[1] = 0;
                        }
                    }

                    // Same air composition rules as for end 2.
                    if (Lab3D.environmentQiTi == "标准态")
                    {
                        labObjChem1.chemContainer.AddYP(
                            ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("O2")], airMol);
                    }
                    else if (Lab3D.environmentQiTi == "现实态")
                    {
                        float n2_mo = airMol * 0.78f;
                        float o2_mo = airMol * 0.21f;
                        float h2o_mo = airMol * 0.0094f;
                        float unused_mo = airMol * 0.00031f;
                        float co2_mo = airMol * 0.00029f;

                        labObjChem1.chemContainer.AddYP(
                            ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("N2")], n2_mo);
                        labObjChem1.chemContainer.AddYP(
                            ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("O2")], o2_mo);
                        labObjChem1.chemContainer.AddYP(
                            ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("H2O")], h2o_mo);
                        labObjChem1.chemContainer.AddYP(
                            ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("CO2")], co2_mo);
                    }
                }
            }
        }

        #endregion
    }

    #endregion
}
