/*
 * Moves liquid between a container and another container found directly below a point above it,
 * and draws a falling stream for the pour. A downward raycast finds the receiver, and the source's
 * pressure (liquid head plus gas pressure) is compared with the receiver's gas pressure. If the
 * source pressure is higher, liquid is sent down and the stream object is stretched to the
 * receiver's surface, returning 1. If the outlet is submerged and the receiver's pressure is more
 * than 100 higher, liquid is drawn back up, returning -1. Every other case returns 0, and an iType
 * of 0 only reports the direction without moving liquid.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public partial class LabRongQi : MonoBehaviour
{
    #region 处理溶液和流水 
    /// <summary>
    /// fixedHeight is the vertical offset from the source's position to the outlet point used for
    /// the ray and the stream top.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int DealLvZhiGuoLv(LabObjectChem labObj, float fixedHeight,int iType=1)
    {
        float k_PA, xj, maxXj, liquidHead, wallRadius, xl, liquidY, offsetX;
        float fMaxHeight, yBottom;
        bool isUnderLiquid;
        RaycastHit hit;
        LabObjectChem objChem_he = null;
        GameObject otherObj;
        Vector3 maxPoint;
        // The stream object is created once per source and stays hidden until a pour is drawn.
        if (labObj.gmeLiuShui == null)
        {
            labObj.gmeLiuShui = GameObject.Instantiate(Resources.Load<GameObject>("3DModel/Environment/Chem/Global/LiuShui/LiuShui"), new Vector3(0, 0, 0), Quaternion.identity);
            labObj.gmeLiuShui.SetActive(false);
        }
        if (Lab3D.iPlayStation != 1 || labObj.labRongQi.isQingDao)
        {
            labObj.gmeLiuShui.SetActive(false);
            return 0;
        }
        Vector3 point = labObj.gmeObj.transform.position + new Vector3(0, fixedHeight, 0);
        Ray ray = new Ray(point, Vector3.down);
        // The ray reaches only 0.5 units and hits only the "Container" layer, so other colliders
        // below are ignored.
        int sceneMask = 1 << LayerMask.NameToLayer("Container");
        if (!Physics.Raycast(ray, out hit, 0.5f, sceneMask))
        {
            labObj.gmeLiuShui.SetActive(false);
            return 0;
        }
        otherObj = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
        if (otherObj.name == labObj.name)
        {
            labObj.gmeLiuShui.SetActive(false);
            return 0;
        }
        if (Lab3D.FindLabObjectByGameObject(otherObj) == null)
            return 0;
        objChem_he = Lab3D.FindLabObjectByGameObject(otherObj) as LabObjectChem;
        // eulerAngles.z lies in 0..360, so a slight negative tilt reads near 360 and also stops
        // the flow.
        if (objChem_he.labRongQi.isQingDao || !(Mathf.Abs(otherObj.transform.eulerAngles.z) < 1))
        {
            labObj.gmeLiuShui.SetActive(false);
            return 0;
        }
        yBottom = otherObj.transform.TransformPoint(0, objChem_he.labRongQi.yBottomQD, 0).y;
        if (!(point.y - yBottom < objChem_he.labRongQi.maxHeightQD))
        {
            labObj.gmeLiuShui.SetActive(false);
            return 0;
        }
        fMaxHeight = objChem_he.labRongQi.liquidHeight + objChem_he.labRongQi.fRongQi_y + objChem_he.gmeObj.transform.position.y;//接受溶剂容器液面的绝对y轴
        // With the outlet above the receiver's surface, the whole source height drives the flow.
        // When it is submerged, the depth is subtracted: a height of 0.1 with the outlet 0.03
        // under the surface gives 0.07, and the result never goes below 0.
        if (point.y > fMaxHeight)
        {
            liquidHead = labObj.labRongQi.liquidHeight;
            isUnderLiquid = false;
        }
        else
        {
            liquidHead = labObj.labRongQi.liquidHeight - (fMaxHeight - point.y);
            isUnderLiquid = true;
            if (liquidHead < 0)
                liquidHead = 0;
        }

        if (labObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540)))
            k_PA = 9800 * liquidHead + Lab3D.standardAP;
        else
            k_PA = 9800 * liquidHead + labObj.chemContainer.fPa;
        if (Lab3D.currentSceneName == "OCT_CZXLGReaction")
            k_PA = 1E+10f;

        if (k_PA > objChem_he.chemContainer.fPa)
        {
            if (iType == 0)
                return 1;

            SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labObj.chemContainer, objChem_he.chemContainer, Time.deltaTime * labObj.labRongQi.speedXiShuQD);
            // Once the source is nearly empty, the stream hides and the receiver is flagged to
            // rebuild its solid.
            if (labObj.labRongQi.liquidV < 0.001)
            {
                labObj.gmeLiuShui.SetActive(false);
                objChem_he.labRongQi.isNeedInitSolid = true;
                return 1;
            }

            liquidY = objChem_he.labRongQi.cutPlanePosition.y;
            // HRStep rows hold a height and a wall radius, and the search starts no lower than the
            // first row.
            if (liquidY < objChem_he.labRongQi.HRStep[0, 0])
                liquidY = objChem_he.labRongQi.HRStep[0, 0];
            offsetX = point.x - objChem_he.gmeObj.transform.position.x;
            wallRadius = 0;
            int i = 0;
            while (true)
            {
                for (; i < objChem_he.labRongQi.HRCount - 1; i++)
                {
                    if (liquidY >= objChem_he.labRongQi.HRStep[i, 0] && liquidY <= objChem_he.labRongQi.HRStep[i + 1, 0])
                    {
                        // Linear interpolation: with rows (0, 0.02) and (0.1, 0.03), a liquidY of
                        // 0.05 gives a radius of 0.025.
                        wallRadius = objChem_he.labRongQi.HRStep[i, 1] + (1 - (objChem_he.labRongQi.HRStep[i + 1, 0] - liquidY) / (objChem_he.labRongQi.HRStep[i + 1, 0] - objChem_he.labRongQi.HRStep[i, 0])) * (objChem_he.labRongQi.HRStep[i + 1, 1] - objChem_he.labRongQi.HRStep[i, 1]);//当前液面对应的半径
                        break;
                    }
                }
                // If the outlet lies outside the wall at that height, the target rises by 0.001
                // and the search resumes from the same row, so the stream ends on the wall. It
                // stops at the last row.
                if (Mathf.Abs(offsetX) > wallRadius && i < objChem_he.labRongQi.HRCount - 1)
                    liquidY += 0.001f;
                else
                    break;
            }

            maxPoint = objChem_he.gmeObj.transform.TransformPoint(new Vector3(objChem_he.labRongQi.cutPlanePosition.x, liquidY, objChem_he.labRongQi.cutPlanePosition.z) + new Vector3(0, objChem_he.labRongQi.yRongQi, 0));
            labObj.gmeLiuShui.transform.position = new Vector3(point.x, (point.y + maxPoint.y) / 2, point.z);
            // A speed of 10 gives 0.005, and the width is clamped between 0.001 and 0.005.
            xl = labObj.labRongQi.speedXiShuQD / 10f * 0.005f;
            if (xl < 0.001f)
                xl = 0.001f;
            if (xl > 0.005f)
                xl = 0.005f;
            // The stream sits at the midpoint of the drop, with its Y scale set to half the drop.
            labObj.gmeLiuShui.transform.localScale = new Vector3(xl, (point.y - maxPoint.y) / 2f, xl);
            labObj.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
            if (!labObj.gmeLiuShui.activeSelf)
                labObj.gmeLiuShui.SetActive(true);
            return 1;
        }

        if (iType == 0)
            return -1;

        // Backflow needs a submerged outlet and a receiver pressure more than 100 above the
        // source's.
        if (!isUnderLiquid || !(k_PA + 100 < objChem_he.chemContainer.fPa))
        {
            labObj.gmeLiuShui.SetActive(false);
            return 0;
        }

        xj = Time.deltaTime * objChem_he.labRongQi.speedXiShuQD;
        // Each frame's backflow is capped at a quarter of the source's free volume and is zero
        // when it is full.
        maxXj = (labObj.chemContainer.fMaxV * 1E+06f - (labObj.chemContainer.liquidV + 0.1f)) / 4f;
        if (xj > maxXj)
            xj = maxXj;
        if (xj < 0)
            xj = 0;
        SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), objChem_he.chemContainer, labObj.chemContainer, xj);
        labObj.gmeLiuShui.SetActive(false);
        return -1;
    }
    #endregion
}
