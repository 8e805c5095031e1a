/*
 * After each frame's updates, pins this object's height just above any chemistry container it
 * hangs beneath. A container counts only when isDaoZhi and isQingDao are both false and this
 * object lies in a thin band under that container's daoGuanAxisMin, close to its local vertical
 * axis.
 */
using UnityEngine;

public class LimitLinkToPos : MonoBehaviour
{

    #region

    /// <summary>
    /// 限制位置相关游戏对象
    /// </summary>
    GameObject gmeLimit;

    /// <summary>
    /// 实验对象
    /// </summary>
    LabObjectChem labParent;

    /// <summary>
    /// 次游戏对象和实验对象距离
    /// </summary>
    float fWaterDis;

    #endregion

    void Start()
    {

    }


    void LateUpdate()
    {

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            LabObjectChem labChem = labObj as LabObjectChem;
            if (labChem == null)
            {
                continue;
            }


            Vector3 localPosition = labChem.gmeObj.transform.InverseTransformPoint(this.gameObject.transform.position);

            //起到规定游戏物体区域老使用
            if (!labChem.labRongQi.isDaoZhi)
            {
                if (labChem.labRongQi.isQingDao)
                {
                    continue;
                }
                // With daoGuanAxisMin.y at 0.1, a local y of 0.095 passes, while 0.1 or 0.085
                // skips.
                if (localPosition.y <= labChem.labRongQi.daoGuanAxisMax.y && localPosition.y < labChem.labRongQi.daoGuanAxisMin.y && localPosition.y > labChem.labRongQi.daoGuanAxisMin.y - 0.01f)
                {
                    fWaterDis = localPosition.x * localPosition.x + localPosition.z * localPosition.z;
                    // Squared distance against 0.0004 means a radius of 0.02: local x 0.01 and z
                    // 0.01 give 0.0002 and pass.
                    if (fWaterDis > 0.0004f)
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
            }
            else
            {
                continue;
            }

            //起到限制游戏物体位置作用
            {
                // Each match overwrites the height, so the last matching container in the list
                // wins.
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, labChem.gmeObj.transform.position.y + 0.005f, gameObject.transform.position.z);
            }

        }
    }
}
