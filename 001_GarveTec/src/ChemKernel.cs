/*
 * Rebuilds the shared list ChemCommon.logicDaoGuans from objects in Lab3D.labObjs whose names
 * start with a given prefix, then finds what each link's two ends sit in. The intDates[0] flags
 * are zeroed before CreatLogicDaoGuan is called for each matched object, so the reset loop must
 * run first. An end with no object is tested against each LabObjectChem's cylindrical zone and
 * then against boxes of ShuiCao objects. The first hit is stored along with whether the end is
 * under liquid.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public static partial class ChemKernel
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UpdateLogicDaoGuans()
    {
        // The list is rebuilt from empty on every call, so links from an earlier call are dropped
        // rather than updated.
        ChemCommon.logicDaoGuans.Clear();

        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            if (!Lab3D.labObjs[i].name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(0x7CBC)))
            {
                continue;
            }

            // Reset the flag on every object whose name starts with the prefix from
            // hidden string 0x7CBC; the next loop skips any whose flag is 1 by the
            // time it is reached, so each object starts a link at most once per pass.
            Lab3D.labObjs[i].intDates[0] = 0;
        }

        // Passed as the starting link, with 0, for every object; how a null link and 0 are handled
        // is decided inside CreatLogicDaoGuan.
        ChemCommon.LogicDaoGuan noDaoGuan = null;

        for (int j = 0; j < Lab3D.labObjs.Count; j++)
        {
            if (!Lab3D.labObjs[j].name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(0x7CBC))) continue;

            LabObject labObjE = Lab3D.labObjs[j];

            // Only CreatLogicDaoGuan runs between the reset and this check, so any flag found at 1
            // here was set by one of those calls.
            if (labObjE.intDates[0] == 1)
            {
                continue;
            }

            CreatLogicDaoGuan(labObjE, noDaoGuan, 0);
        }

        for (int k = 0; k < ChemCommon.logicDaoGuans.Count; k++)
        {
            ChemCommon.LogicDaoGuan logicDaoGuan = ChemCommon.logicDaoGuans[k];

            // End 1 is searched only while labObj1 is null; an end already bound keeps its object
            // and its isUnderLiquid1 value.
            if (logicDaoGuan.labObj1 == null)
            {
                bool isObjectInYeti = false;
                // daoGuan1LinkNO is 1-based: link number 1 reads element 0 of linkByPropertys, and
                // 0 would index -1 and throw.
                Vector3 worldPosition =
                    logicDaoGuan.daoGuan1.linkByPropertys[
                            logicDaoGuan.daoGuan1LinkNO - 1]
                        .position;

                // The break below makes the first LabObjectChem in list order that holds the point
                // win; later overlapping containers are never tested.
                foreach (var labObj in Lab3D.labObjs)
                {
                    LabObjectChem labObjChem1 = labObj as LabObjectChem;
                    if (labObjChem1 == null)
                    {
                        continue;
                    }

                    // In the container's local space, the zone can be tested as an upright
                    // cylinder on the local y axis however the container is placed or rotated.
                    Vector3 localPosition = labObjChem1.gmeObj.transform.InverseTransformPoint(worldPosition);
                    if (localPosition.y < labObjChem1.labRongQi.daoGuanAxisMin.y)
                    {
                        continue;
                    }

                    if (localPosition.y > labObjChem1.labRongQi.daoGuanAxisMax.y)
                    {
                        continue;
                    }

                    // Squared distance from the local y axis is compared with the squared radius,
                    // so no square root is needed. With R = 0.02, a point at x = 0.01, z = 0.01
                    // gives 0.0002, which is not above 0.0004, so the point is inside.
                    float distanceFromZ2 = localPosition.x * localPosition.x +
                                           localPosition.z * localPosition.z;
                    if (distanceFromZ2 >
                        labObjChem1.labRongQi.daoGuanAxisR * labObjChem1.labRongQi.daoGuanAxisR)
                    {
                        continue;
                    }

                    logicDaoGuan.labObj1 = labObjChem1;

                    // Below 0.1 total volume the end counts as dry, and floatDates is left as it
                    // was.
                    if (labObjChem1.chemContainer.all_yeti_tiji < 0.1f)
                    {
                        logicDaoGuan.isUnderLiquid1 = false;
                    }
                    else
                    {
                        Vector3 cutPlanePosition =
                            labObjChem1.gmeObj.transform.TransformPoint(
                                labObjChem1.labRongQi.cutPlanePosition);
                        // Only world heights are compared: the end is under liquid when it is
                        // below the world y of the transformed cutPlanePosition, whatever the
                        // container's tilt.
                        if (worldPosition.y < cutPlanePosition.y)
                        {
                            // Link number 1 writes slot 2 and any other number writes slot 3,
                            // storing -1 below the surface and 1 above it.
                            if (logicDaoGuan.daoGuan1LinkNO == 1)
                            {
                                logicDaoGuan.daoGuan1.floatDates[2] = -1;
                            }
                            else
                            {
                                logicDaoGuan.daoGuan1.floatDates[3] = -1;
                            }

                            logicDaoGuan.isUnderLiquid1 = true;
                        }
                        else
                        {
                            if (logicDaoGuan.daoGuan1LinkNO == 1)
                            {
                                logicDaoGuan.daoGuan1.floatDates[2] = 1;
                            }
                            else
                            {
                                logicDaoGuan.daoGuan1.floatDates[3] = 1;
                            }

                            logicDaoGuan.isUnderLiquid1 = false;
                        }
                    }

                    isObjectInYeti = true;
                    break;
                }

                // Runs only when no chem container held the point; the first ShuiCao object whose
                // local box holds it takes the end.
                if (!isObjectInYeti)
                {
                    foreach (var labObj in Lab3D.labObjs)
                    {
                        if (!labObj.name.StartsWith("ShuiCao"))
                            continue;

                        Vector3 localPosition = labObj.gmeObj.transform.InverseTransformPoint(worldPosition);

                        // All six bounds are strict, so a point exactly on a face, such as local y
                        // = 0.005, is rejected.
                        if (localPosition.y <= 0.005f)
                        {
                            continue;
                        }

                        if (localPosition.y >= 0.056f)
                        {
                            continue;
                        }

                        if (localPosition.x <= -0.092f)
                        {
                            continue;
                        }

                        if (localPosition.x >= 0.092f)
                        {
                            continue;
                        }

                        if (localPosition.z <= -0.063f)
                        {
                            continue;
                        }

                        if (localPosition.z >= 0.063f)
                        {
                            continue;
                        }

                        // A ShuiCao hit always counts as under liquid and writes nothing to
                        // floatDates. On a miss, labObj1 stays null and isUnderLiquid1 is
                        // unchanged.
                        logicDaoGuan.labObj1 = labObj;
                        logicDaoGuan.isUnderLiquid1 = true;
                        break;
                    }
                }
            }

            // This continue skips only the search for end 2. That search mirrors end 1, using
            // daoGuan2, daoGuan2LinkNO and isUnderLiquid2.
            if (logicDaoGuan.labObj2 != null)
            {
                continue;
            }

            bool isObjectInYeti2 = false;
            Vector3 worldPosition2 =
                logicDaoGuan.daoGuan2.linkByPropertys[
                        logicDaoGuan.daoGuan2LinkNO - 1]
                    .position;

            foreach (var labObj in Lab3D.labObjs)
            {
                LabObjectChem labObjChem2 = labObj as LabObjectChem;
                if (labObjChem2 == null)
                {
                    continue;
                }

                Vector3 localPosition2 = labObjChem2.gmeObj.transform.InverseTransformPoint(worldPosition2);
                if (localPosition2.y < labObjChem2.labRongQi.daoGuanAxisMin.y)
                {
                    continue;
                }

                if (localPosition2.y > labObjChem2.labRongQi.daoGuanAxisMax.y)
                {
                    continue;
                }

                float distanceFromZ2 = localPosition2.x * localPosition2.x +
                                       localPosition2.z * localPosition2.z;
                if (distanceFromZ2 >
                    labObjChem2.labRongQi.daoGuanAxisR * labObjChem2.labRongQi.daoGuanAxisR)
                {
                    continue;
                }

                logicDaoGuan.labObj2 = labObjChem2;

                if (labObjChem2.chemContainer.all_yeti_tiji < 0.1f)
                {
                    logicDaoGuan.isUnderLiquid2 = false;
                }
                else
                {
                Vector3 cutPlanePosition2 =
                    labObjChem2.gmeObj.transform.TransformPoint(
                        labObjChem2.labRongQi.cutPlanePosition);
                if (worldPosition2.y < cutPlanePosition2.y)
                {
                    if (logicDaoGuan.daoGuan2LinkNO == 1)
                    {
                        logicDaoGuan.daoGuan2.floatDates[2] = -1;
                    }
                    else
                    {
                        logicDaoGuan.daoGuan2.floatDates[3] = -1;
                    }

                    logicDaoGuan.isUnderLiquid2 = true;
                }
                else
                {
                    if (logicDaoGuan.daoGuan2LinkNO == 1)
                    {
                        logicDaoGuan.daoGuan2.floatDates[2] = 1;
                    }
                    else
                    {
                        logicDaoGuan.daoGuan2.floatDates[3] = 1;
                    }

                    logicDaoGuan.isUnderLiquid2 = false;
                }

                }

                isObjectInYeti2 = true;
                break;
            }

            // A chem container hit ends the work for this link; only a miss falls through to the
            // ShuiCao box test.
            if (isObjectInYeti2)
            {
                continue;
            }

            foreach (var labObj in Lab3D.labObjs)
            {
                if (!labObj.name.StartsWith("ShuiCao"))
                    continue;

                Vector3 localPosition2 = labObj.gmeObj.transform.InverseTransformPoint(worldPosition2);

                if (localPosition2.y <= 0.005f)
                {
                    continue;
                }

                if (localPosition2.y >= 0.056f)
                {
                    continue;
                }

                if (localPosition2.x <= -0.092f)
                {
                    continue;
                }

                if (localPosition2.x >= 0.092f)
                {
                    continue;
                }

                if (localPosition2.z <= -0.063f)
                {
                    continue;
                }

                if (localPosition2.z >= 0.063f)
                {
                    continue;
                }

                // Same strict box and the same always-under-liquid result as the fallback for end
                // 1; on a miss, labObj2 stays null for this call.
                logicDaoGuan.labObj2 = labObj;
                logicDaoGuan.isUnderLiquid2 = true;
                break;
            }
        }
    }
}
