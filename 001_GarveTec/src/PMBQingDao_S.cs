/*
 * Returns the selected chemistry object to upright. It sets isQingDao, clears isDaoZhi, removes
 * the tilt, resets the stored tilt angle and the label's angle, then closes the launching panel.
 */
using UnityEngine;

public class PMBQingDao_S : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }

    public void OnPointDown()
    {
        LabObjectChem labObj;
        GameObject tmpGme;

        Vector3 start, piv;

        LabRongQi labRongQi;

        if(Lab3D.isShowingDialog) return;

        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        if (labObj == null)
        {
            return;
        }
        labRongQi = labObj.labRongQi;

        labRongQi.isQingDao = true;
        labRongQi.isDaoZhi = false;

        if (labObj.name.StartsWith("Gme_Guan_LiuLiMen"))
        {
            start = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);

            piv = labObj.gmeObj.transform.TransformPoint(start);
            // The object turns about the world forward axis through a pivot halfway up
            // qingDaoPoint, by minus its current z angle. For z = 30 it turns by -30; for z = 330
            // it turns by -330, which lands on the same upright pose.
            labObj.gmeObj.transform.RotateAround(piv, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);

            labObj.intDates[0] = 0;
        }
        else
        {
            // Other objects drop every rotation at once and pivot on their own origin.
            labObj.gmeObj.transform.rotation  = Quaternion.identity;
        }

        labRongQi.oldQingDaoDeg = 0;
        // The stored angle is zeroed to match the new pose, and a full redraw is requested.
        labRongQi.isReDrawAll = true;

        tmpGme = Lab3D.GetChildGameObjectStartsWith(labObj.gmeObj, "BiaoQian");

        if (tmpGme != null)
        {
            if (labObj.name.StartsWith("Gme_Guan_ShuZhi"))
                tmpGme.transform.localEulerAngles = new Vector3(-4, 270, 0);
            else
                tmpGme.transform.localEulerAngles = new Vector3(0, 270, 0);
        }

        if (base.gameObject.transform.parent.name == "菜单层名字")
        {
            GameObject.Find("菜单层名字").SetActive(false);
        }
        else
        {
            tmpGme = GameObject.Find("我的打火机名字");
            tmpGme.SetActive(false);
        }

        labObj.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        Lab3D.isMouseCtrlButton = true;
    }
}
