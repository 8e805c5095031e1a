/*
 * Keeps the lower end of a tube from sitting below a container's lower limit. Start finds the
 * container whose object is gmeLimit, then each LateUpdate puts this object's position into that
 * container's local space and lifts it back up when it is inside the container's cylinder but
 * under the minimum height.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

//导管的下端不能放在容器的下限之下
public class LimitDaoGuanLinkToPos : MonoBehaviour {

    public GameObject gmeLimit;
    private LabObjectChem labZhenFaMin;

    /// <summary>
    /// labZhenFaMin stays null if no entry's gmeObj is gmeLimit or if the match is not a
    /// LabObjectChem, and LateUpdate needs it set.
    /// </summary>
    private void Start() {
        foreach (LabObject labObj in Lab3D.labObjs) {
            if (labObj.gmeObj == gmeLimit) {
                labZhenFaMin = labObj as LabObjectChem;
                break;
            }
        }
    }

    float fWaterDis=0;
    /// <summary>
    /// LateUpdate runs after every Update, so the clamp acts on wherever other scripts moved this
    /// object this frame.
    /// </summary>
    void LateUpdate() {
        Vector3 localPosition = labZhenFaMin.gmeObj.transform.InverseTransformPoint(transform.position);

        //如果位置在上限和0点的Y轴间
        if (localPosition.y >= 0 && localPosition.y <= labZhenFaMin.labRongQi.daoGuanAxisMax.y) {
            Vector3 vec3 = labZhenFaMin.gmeObj.transform.InverseTransformPoint(transform.position);
            if (vec3.y < labZhenFaMin.labRongQi.daoGuanAxisMin.y) {
                // Comparing squared distance to R squared avoids a square root: x=0.3, z=0.3 gives
                // 0.18, which is inside when R is 0.5 (0.25).
                float fR = localPosition.x * localPosition.x + localPosition.z * localPosition.z;   //判断平面距离是否在R之内
                if (fR <= labZhenFaMin.labRongQi.daoGuanAxisR * labZhenFaMin.labRongQi.daoGuanAxisR) {
                    //修正到下限的Y轴
                    transform.position = new Vector3(transform.position.x, labZhenFaMin.gmeObj.transform.position.y + labZhenFaMin.labRongQi.daoGuanAxisMin.y, transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// True when the point is within radius daoGuanAxisR and between local height 0 and
    /// daoGuanAxisMax.y; the out value is then its world height above the container's cut plane,
    /// otherwise 0.
    /// </summary>
    private bool WorldPositionInWitchRongQi(LabObjectChem labObjChem, Vector3 dotPosition, out float fWaterDistance) {   //在容器范围内
        if (labObjChem != null) {

            Vector3 localPosition = labObjChem.gmeObj.transform.InverseTransformPoint(dotPosition);     //本地坐标系
            float fR = localPosition.x * localPosition.x + localPosition.z * localPosition.z;   //判断平面距离是否在R之内

            if (localPosition.y <= labObjChem.labRongQi.daoGuanAxisMax.y && fR<=labObjChem.labRongQi.daoGuanAxisR*labObjChem.labRongQi.daoGuanAxisR)
            {
                if (localPosition.y >= 0)
                {
                    fWaterDistance = dotPosition.y - labObjChem.gmeObj.transform.TransformPoint(labObjChem.labRongQi.cutPlanePosition).y;

                    return true;
                }

            }
        }

        fWaterDistance = 0;
        return false;
    }
}
