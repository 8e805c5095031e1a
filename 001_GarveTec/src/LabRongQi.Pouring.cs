/*
 * Simulates liquid running from a tilted lab container into whatever object lies below its pour
 * point, one frame at a time. DealQingDao casts a short ray from the source's qingDaoPoint, picks
 * the hit object's root, and decides whether to transfer liquid via SendYaoPin and show a thin
 * colored column (gmeLiuShui) between the two. Amounts are scaled by Time.deltaTime, so each call
 * moves one frame's share at rate speedXiShuQD and never lets the source drop below fLeftLiquid.
 * The fields labQingDaoToObj and isQingDaoYeTi persist between calls: they track a target that was
 * snapped and tilted to receive liquid, and the last block restores it once pouring stops.
 */
using UnityEngine;

public partial class LabRongQi : MonoBehaviour
{
    public void DealQingDao(LabObjectChem labObj, float fLeftLiquid = 0)
    {
        // The column object is created once per source, on first use, and starts hidden; later
        // calls only move, scale, recolor or toggle it.
        if (labObj.gmeLiuShui == null)
        {
            labObj.gmeLiuShui = Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71328)), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            labObj.gmeLiuShui.SetActive(false);
        }
        // For a source whose name matches the prefix for key 30968, intDates[0] is cleared on
        // every call; it becomes 1 again further down only if this frame still finds a valid
        // target.
        if (labObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30968)))
        {
            labObj.intDates[0] = 0;
        }

        // Pouring is considered only in two cases: when iPlayStation is 1 and the source is
        // flagged isQingDao and unsealed (not isMiFeng), or when its name matches the prefix for
        // key 19838 and intDates[0] is positive. In every other case the method goes straight to
        // the stop handling below.
        bool isLiuShui = (Lab3D.iPlayStation == 1 && labObj.labRongQi.isQingDao && !labObj.chemContainer.isMiFeng)
            || (labObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)) && labObj.intDates[0] > 0);
        bool isStop = !isLiuShui;

        if (isLiuShui)
        {
            //清道
            labObj.labRongQi.isQingDao = true;
            // qingDaoPoint is in the source's local space; converting it to world space keeps the
            // ray origin on the spout as the source moves or tilts.
            Vector3 qdPoint = labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint);
            Ray ray = new Ray(qdPoint, Vector3.down);
            if (labObj.labRongQi.isQingDaoYeTi)
            {
                // While a target is held in the tilted receiving pose (isQingDaoYeTi), the ray is
                // angled toward negative x as well as downward, rather than straight down.
                ray = new Ray(qdPoint, new Vector3(-1, -Mathf.Tan(1.3603096f)));
            }
            // The mask selects one named layer, so only colliders on that layer can become
            // targets.
            int layerMask = 1 << LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2272));
            RaycastHit hit;
            // Nothing within 0.5 units along the ray means there is no receiver, and the stream is
            // stopped.
            if (!Physics.Raycast(ray, out hit, 0.5f, layerMask))
            {
                isStop = true;
            }
            else
            {
                // The hit collider may belong to a child, so the root object is compared and
                // looked up; a ray that hits the source itself counts as no target.
                GameObject gmeTarget = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                if (gmeTarget.name == labObj.name)
                {
                    isStop = true;
                }
                else
                {
                    LabObjectChem labObjTar = Lab3D.FindLabObjectByGameObject(gmeTarget) as LabObjectChem;
                    // Returning here skips the stop and restore steps at the end, so the column
                    // and any tilted target keep their current state for this call.
                    if (labObjTar == null)
                        return;

                    // Targets with either of these two name prefixes carry their own column
                    // objects on components, which are driven alongside the source's column in
                    // this branch.
                    if (labObjTar.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30968)) || labObjTar.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71398)))
                    {
                        _BoLiBangYL_S labBoliYL = null;
                        chm_zenvano_006_BoLiBang liD = null;
                        _BoLiBangC_S labBoliC = null;
                        if (labObjTar.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30968)))
                        {
                            labBoliYL = labObjTar.gmeObj.GetComponent<_BoLiBangYL_S>();
                        }
                        else
                        {
                            liD = labObjTar.gmeObj.GetComponent<chm_zenvano_006_BoLiBang>();
                            labBoliC = labObjTar.gmeObj.GetComponent<_BoLiBangC_S>();
                        }

                        // Liquid moves into these targets only when the target's intDates[0] is
                        // exactly 1 and the hit point lies within 0.02 units of the pour point;
                        // otherwise both columns are hidden, but isStop stays false.
                        if (labObjTar.intDates[0] != 1 || !(Vector3.Distance(qdPoint, hit.point) < 0.02))
                        {
                            labObj.gmeLiuShui.SetActive(false);
                            if (labBoliYL != null)
                            {
                                labBoliYL.gmeLiuShui.SetActive(false);
                            }
                            else if (liD != null)
                            {
                                liD.gmeLiuShui.SetActive(false);
                            }
                        }
                        else
                        {
                            float fV = labObj.labRongQi.liquidV;
                            float fLQ = Time.deltaTime * labObj.labRongQi.speedXiShuQD;
                            // Clamping example: deltaTime 0.02 and speedXiShuQD 5 give fLQ 0.1;
                            // with all_yeti_tiji 0.25 and fLeftLiquid 0.2 the else branch sends
                            // only 0.05, and nothing is sent once the volume reaches fLeftLiquid.
                            if (labObj.chemContainer.all_yeti_tiji - fLQ >= fLeftLiquid)
                            {
                                SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labObj.chemContainer, labObjTar.chemContainer, fLQ);
                            }
                            else
                            {
                                fLQ = labObj.chemContainer.all_yeti_tiji - fLeftLiquid;
                                if (fLQ > 0)
                                {
                                    SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labObj.chemContainer, labObjTar.chemContainer, fLQ);
                                }
                            }

                            // fV is read before this frame's transfer. Below 0.0501 the column is
                            // hidden, a different substance key is sent at 0.1 times the liquid
                            // rate, and the target is flagged to rebuild its solid.
                            if (fV < 0.0501)
                            {
                                labObj.gmeLiuShui.SetActive(false);
                                SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39554), labObj.chemContainer, labObjTar.chemContainer, 0.1f * Time.deltaTime * labObj.labRongQi.speedXiShuQD);
                                labObjTar.labRongQi.isNeedInitSolid = true;
                                if (labBoliYL != null)
                                {
                                    labBoliYL.gmeLiuShui.SetActive(false);
                                }
                                else if (liD != null)
                                {
                                    liD.gmeLiuShui.SetActive(false);
                                }
                                else if (labBoliC != null)
                                {
                                    labBoliC.gmeLiuShui.SetActive(false);
                                }
                            }
                            else
                            {
                                // The column is centered halfway between spout and hit point, with
                                // its y scale set to half that drop; for example, spout y 1.2 and
                                // hit y 1.0 give center y 1.1 and y scale 0.1.
                                labObj.gmeLiuShui.transform.position = new Vector3(qdPoint.x, (qdPoint.y + hit.point.y) / 2, qdPoint.z);
                                labObj.gmeLiuShui.transform.localScale = new Vector3(0.005f, (qdPoint.y - hit.point.y) / 2, 0.005f);
                                labObj.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
                                if (!labObj.gmeLiuShui.activeSelf)
                                {
                                    labObj.gmeLiuShui.SetActive(true);
                                }
                                if (labBoliYL != null)
                                {
                                    // The target's own column spans from the hit point to the
                                    // target's origin, raised 0.001 units and slightly thicker
                                    // (0.006) than the source column.
                                    labBoliYL.gmeLiuShui.transform.position = (hit.point + labObjTar.gmeObj.transform.position) / 2 + new Vector3(0, 0.001f, 0);
                                    labBoliYL.gmeLiuShui.transform.localScale = new Vector3(0.006f, Vector3.Distance(hit.point, labObjTar.gmeObj.transform.position) / 2, 0.006f);
                                    labBoliYL.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
                                    if (!labBoliYL.gmeLiuShui.activeSelf)
                                    {
                                        labBoliYL.gmeLiuShui.SetActive(true);
                                    }
                                }
                                else if (labBoliC != null)
                                {
                                    labBoliC.gmeLiuShui.transform.position = (hit.point + labObjTar.gmeObj.transform.position) / 2 + new Vector3(0, 0.001f, 0);
                                    labBoliC.gmeLiuShui.transform.localScale = new Vector3(0.006f, Vector3.Distance(hit.point, labObjTar.gmeObj.transform.position) / 2, 0.006f);
                                    labBoliC.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
                                    if (!labBoliC.gmeLiuShui.activeSelf)
                                    {
                                        labBoliC.gmeLiuShui.SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                    else if (labObjTar.labRongQi.isQingDao || labObjTar.chemContainer.isMiFeng)
                    {
                        // A target that is itself pouring or is sealed cannot receive liquid.
                        isStop = true;
                    }
                    else
                    {
                        Vector3 euleAngle = gmeTarget.transform.eulerAngles;
                        // eulerAngles.z lies in 0–360, so the target passes only when z is below 1
                        // or above 349; for example, z = 355 passes and z = 20 stops the stream.
                        if (!(Mathf.Abs(euleAngle.z) < 1) && !(Mathf.Abs(euleAngle.z - 360) < 11))
                        {
                            isStop = true;
                        }
                        else
                        {
                            // yBottomQD is the target's local bottom height; the stream stops when
                            // the spout is maxHeightQD or more above it in world y.
                            float floorY = gmeTarget.transform.TransformPoint(0, labObjTar.labRongQi.yBottomQD, 0).y;
                            if (!(qdPoint.y - floorY < labObjTar.labRongQi.maxHeightQD))
                            {
                                isStop = true;
                            }
                            else
                            {
                                if (labObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30968)) || labObjTar.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71398)))
                                {
                                    // This marks the source as pouring, which keeps the isLiuShui
                                    // test above true next frame for a source with the 19838
                                    // prefix.
                                    labObj.intDates[0] = 1;
                                }
                                else if (gmeTarget.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838))
                                    && labObjTar.linkedTos.Count <= 1
                                    && labObjTar.chemContainer.parentLabObj == null
                                    && !isQingDaoYeTi)
                                {
                                    // The target is moved so the pour point sits at its top
                                    // profile row, offset by that row's radius in x and the last
                                    // HVStep height in y. It is then rotated −10 degrees about the
                                    // pour point on the z axis. The limits on links and parent
                                    // keep objects that are attached to others from being moved.
                                    gmeTarget.transform.position = qdPoint - new Vector3(labObjTar.labRongQi.HRStep[labObjTar.labRongQi.HRCount - 1, 1], labObjTar.labRongQi.HVStep[labObjTar.labRongQi.HVCount - 1, 0], 0);
                                    gmeTarget.transform.eulerAngles = Vector3.zero;
                                    gmeTarget.transform.RotateAround(qdPoint, Vector3.forward, -10);
                                    // Storing the target in labQingDaoToObj and setting
                                    // isQingDaoYeTi lets later calls keep the slanted ray and
                                    // restore this target when pouring ends.
                                    labQingDaoToObj = labObjTar;
                                    labObjTar.labRongQi.isBeingQD = true;
                                    isQingDaoYeTi = true;
                                    if (gmeTarget.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)))
                                    {
                                        labObjTar.intDates[0] = -10;
                                    }
                                    labObjTar.labRongQi.forceDeg = -10;
                                    labObjTar.labRongQi.isForceDeg = true;
                                }

                                float fV = labObj.labRongQi.liquidV;
                                float fLQ = Time.deltaTime * labObj.labRongQi.speedXiShuQD;
                                bool isSend = true;
                                // Same clamping as above: a transfer is skipped when the source
                                // has nothing left above fLeftLiquid.
                                if (!(labObj.chemContainer.all_yeti_tiji - fLQ >= fLeftLiquid))
                                {
                                    fLQ = labObj.chemContainer.all_yeti_tiji - fLeftLiquid;
                                    isSend = fLQ > 0;
                                }
                                if (isSend)
                                {
                                    LabObjectChem linkedTarget = null;
                                    // Only the first entry in linkedBys is examined because of the
                                    // break. When its linkByNameSW matches, liquid goes to the
                                    // object linked by that guid instead of the hit object.
                                    if (labObjTar.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28738)) && labObjTar.linkedBys.Count > 0)
                                    {
                                        foreach (Lab3D.LinkedBy link in labObjTar.linkedBys)
                                        {
                                            if (link.linkByNameSW == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540))
                                            {
                                                linkedTarget = Lab3D.FindLabObjectByGuid(link.linkByGuid) as LabObjectChem;
                                            }
                                            break;
                                        }
                                    }
                                    if (linkedTarget != null)
                                    {
                                        SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labObj.chemContainer, linkedTarget.chemContainer, fLQ);
                                    }
                                    else
                                    {
                                        SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labObj.chemContainer, labObjTar.chemContainer, fLQ);
                                    }
                                }

                                // fV is read before this frame's transfer. As in the earlier
                                // branch, a nearly empty source hides the column and sends the
                                // other substance, here at 0.05 times the liquid rate.
                                if (fV < 0.0501)
                                {
                                    labObj.gmeLiuShui.SetActive(false);
                                    SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39554), labObj.chemContainer, labObjTar.chemContainer, 0.05f * Time.deltaTime * labObj.labRongQi.speedXiShuQD);
                                    labObjTar.labRongQi.isNeedInitSolid = true;
                                }
                                else
                                {
                                    // The stream's lower end starts at the target's cut plane
                                    // height, raised to the first profile row if it lies below it.
                                    float LiquidY = labObjTar.labRongQi.cutPlanePosition.y;
                                    if (LiquidY < labObjTar.labRongQi.HRStep[0, 0])
                                    {
                                        LiquidY = labObjTar.labRongQi.HRStep[0, 0];
                                    }
                                    // offsetX is taken in world x from the target's origin and
                                    // compared with radii from HRStep, so it lines up only while
                                    // the target is upright.
                                    float offsetX = qdPoint.x - labObjTar.gmeObj.transform.position.x;
                                    float wallRadius = 0;
                                    int stepIndex = 0;
                                    // This walks the level up in 0.001 steps until the
                                    // interpolated radius wallRadius covers the horizontal offset
                                    // offsetX of the pour point. It also stops at the top of the
                                    // profile, so the stream ends where it meets the liquid
                                    // surface or the vessel wall.
                                    while (true)
                                    {
                                        // stepIndex is not reset between passes, so as LiquidY
                                        // rises the search resumes from the row last matched
                                        // instead of rescanning from row 0.
                                        for (; stepIndex < labObjTar.labRongQi.HRCount - 1; stepIndex++)
                                        {
                                            if (LiquidY >= labObjTar.labRongQi.HRStep[stepIndex, 0] && LiquidY <= labObjTar.labRongQi.HRStep[stepIndex + 1, 0])
                                            {
                                                // This is a linear interpolation of the radius
                                                // between two profile rows. For example, rows (0,
                                                // 0.02) and (0.1, 0.04) at level 0.05 give
                                                // wallRadius = 0.02 + 0.5 × 0.02 = 0.03.
                                                wallRadius = labObjTar.labRongQi.HRStep[stepIndex, 1]
                                                    + (1 - (labObjTar.labRongQi.HRStep[stepIndex + 1, 0] - LiquidY) / (labObjTar.labRongQi.HRStep[stepIndex + 1, 0] - labObjTar.labRongQi.HRStep[stepIndex, 0]))
                                                    * (labObjTar.labRongQi.HRStep[stepIndex + 1, 1] - labObjTar.labRongQi.HRStep[stepIndex, 1]);
                                                break;
                                            }
                                        }
                                        // The loop also ends when LiquidY is above the last
                                        // profile row, since stepIndex then reaches HRCount − 1.
                                        if (!(Mathf.Abs(offsetX) > wallRadius) || stepIndex >= labObjTar.labRongQi.HRCount - 1)
                                            break;
                                        LiquidY += 0.001f;
                                    }

                                    // yRongQi is added to the local height before conversion, so
                                    // maxPoint is the world point where the stream lands in the
                                    // target.
                                    Vector3 maxPoint = labObjTar.gmeObj.transform.TransformPoint(new Vector3(labObjTar.labRongQi.cutPlanePosition.x, LiquidY, labObjTar.labRongQi.cutPlanePosition.z) + new Vector3(0, labObjTar.labRongQi.yRongQi, 0));
                                    // The column is shown only while the spout is above the
                                    // landing point; otherwise it is hidden.
                                    if (qdPoint.y - maxPoint.y > 0)
                                    {
                                        labObj.gmeLiuShui.transform.position = new Vector3(qdPoint.x, (qdPoint.y + maxPoint.y) / 2, qdPoint.z);
                                        labObj.gmeLiuShui.transform.localScale = new Vector3(0.005f, (qdPoint.y - maxPoint.y) / 2, 0.005f);
                                        labObj.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
                                        if (!labObj.gmeLiuShui.activeSelf)
                                        {
                                            labObj.gmeLiuShui.SetActive(true);
                                        }
                                    }
                                    else
                                    {
                                        labObj.gmeLiuShui.SetActive(false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // A stop hides the column and clears isQingDaoYeTi, which leads into the restore block
        // below.
        if (isStop)
        {
            labObj.gmeLiuShui.SetActive(false);
            isQingDaoYeTi = false;
        }

        // Once no tilted pour is active, the held target is put back upright and unflagged.
        // forceDeg is copied after intDates[0] is set to 0, so it also becomes 0. isReDrawAll asks
        // for a full redraw, and clearing labQingDaoToObj makes this run only once per release.
        if (!isQingDaoYeTi && labQingDaoToObj != null)
        {
            labQingDaoToObj.gmeObj.transform.eulerAngles = Vector3.zero;
            labQingDaoToObj.labRongQi.isBeingQD = false;
            labQingDaoToObj.intDates[0] = 0;
            labQingDaoToObj.labRongQi.forceDeg = labQingDaoToObj.intDates[0];
            labQingDaoToObj.labRongQi.isReDrawAll = true;
            labQingDaoToObj = null;
        }
    }
}
