/*
 * Sets up one experiment scene when it starts. It writes the scene name, title, notes and pinyin
 * code into the shared static Lab3D fields and places the camera. It then walks Lab3D.labObjs
 * once, matching each entry against the inspector-assigned GameObjects, caching the matches as
 * LabObjectChem, trimming their menus and pre-filling containers with substances. BiaoQian_Rotate
 * moves a child label according to the isQingDao flag, and CXSY clears links and reloads the
 * scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_072_S : MonoBehaviour
{
    /// <summary>
    /// Matched by reference against each LabObject's gmeObj in Start, so these must be the same
    /// instances that appear in Lab3D.labObjs, or the matching private field below stays null.
    /// </summary>
    public GameObject gmeShaoBei;
    public GameObject gmeXiKouPing_1;
    public GameObject gmeXiKouPing_2;
    public GameObject gmeXiKouPing_3;
    public GameObject gmeLiangTong;

    /// <summary>
    /// Filled in Start from the matching Lab3D.labObjs entry; stays null if no entry matches.
    /// </summary>
    private LabObjectChem labShaoBei;
    private LabObjectChem labXiKouPing_1;
    private LabObjectChem labXiKouPing_2;
    private LabObjectChem labXiKouPing_3;
    private LabObjectChem labLiangTong;


    private void Start()
    {
        // 更改场景数据
        Lab3D.currentSceneName = "鉴别NaCl_KCl";
        Lab3D.currentSceneTitleName = "  锻炼生活实践能力";
        Lab3D.currentSceneNotesName = "从锥形瓶中取出滤纸，用废液缸接，取出脱色后的滤纸，放到滤纸盒里（可制成毛笔），整理桌面。";
        Lab3D.titleNamePY = "dslsjnl";


        // 更改相机位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCamrea(GameObject.Find("Light_SYS").GetComponent<Camera>(), 1);

        // 修改物体属性
        Lab3D.mouseState = 0;
        // The checks below are separate ifs, not else-if, so an object matching several fields
        // receives every matching setup.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            // Here the bound is labMenu.iCount rather than the array length: entries 0 and 1 are
            // kept and entries 2 to iCount-1 are set to 0, e.g. iCount 5 zeroes entries 2, 3 and
            // 4.
            if (labObj.gmeObj.name.StartsWith("螺母"))
            {
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                    labObj.labMenu.iMenuState[i] = 0;
            }
            if(labObj.gmeObj == gmeLiangTong)
            {
                labLiangTong = labObj as LabObjectChem;

                // Zeroes every menu state from index 2 to the end of the array, leaving the first
                // two entries as they were.
                for (int i = 2; i < labLiangTong.labMenu.iMenuState.Length; i++)
                    labLiangTong.labMenu.iMenuState[i] = 0;
                
            }

            if (labObj.gmeObj == gmeShaoBei)
            {
                labShaoBei = labObj as LabObjectChem;
                // This container only gets isHydrogenion set and its menu disabled; nothing is
                // added to it.
                labShaoBei.chemContainer.isHydrogenion = true;
                labShaoBei.isMenuEnable = false;
            }

            if (labObj.gmeObj == gmeXiKouPing_1)
            {
                labXiKouPing_1 = labObj as LabObjectChem;
                for (int i = 2; i < labXiKouPing_1.labMenu.iMenuState.Length; i++)
                    labXiKouPing_1.labMenu.iMenuState[i] = 0;
                // The second bottle adds its first substance through AddYP_By_g instead, so its 4
                // goes to a different method than the 0.06 here.
                labXiKouPing_1.chemContainer.AddYP("铬酸钾", 0.06f);
                labXiKouPing_1.chemContainer.AddYP("钠", 2f);
            }

            if (labObj.gmeObj == gmeXiKouPing_2)
            {
                labXiKouPing_2 = labObj as LabObjectChem;
                for (int i = 2; i < labXiKouPing_2.labMenu.iMenuState.Length; i++)
                    labXiKouPing_2.labMenu.iMenuState[i] = 0;
                labXiKouPing_2.chemContainer.AddYP_By_g("铬酸钾", 4f);
                labXiKouPing_2.chemContainer.AddYP("钠", 2f);
            }

            if (labObj.gmeObj == gmeXiKouPing_3)
            {
                labXiKouPing_3 = labObj as LabObjectChem;

                for (int i = 2; i < labXiKouPing_3.labMenu.iMenuState.Length; i++)
                    labXiKouPing_3.labMenu.iMenuState[i] = 0;
                // Besides its two substances, this is the only bottle here flagged isHydrogenion
                // and given speedXiShuQD 5.
                labXiKouPing_3.chemContainer.AddYP("品红", 0.02f);
                labXiKouPing_3.chemContainer.AddYP("钠", 2);

                labXiKouPing_3.chemContainer.isHydrogenion = true;

                labXiKouPing_3.labRongQi.speedXiShuQD = 5;

            }

        }

        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Moves the child named 标签纸: when isQingDao is false it goes to z -0.0204 turned 180 degrees
    /// about y, otherwise to x 0.0204 turned 90 degrees.
    /// </summary>
    private void BiaoQian_Rotate(LabObjectChem Labobj , GameObject gmeobject)
    {

        GameObject left;
        GameObject right;
        if (!Labobj.labRongQi.isQingDao)
        {
            left = Labobj.gmeObj.transform.Find("标签纸").gameObject;
            if (left != null)
            {
                left.transform.localPosition = new Vector3(0, 0.0385f, -0.0204f);
                left.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
        }
        else
        {
            right = Labobj.gmeObj.transform.Find("标签纸").gameObject;
            right.transform.localPosition = new Vector3(0.0204f, 0.0385f, 0);
            right.transform.localEulerAngles = new Vector3(0, 90, 0);
        }

    }


    /// <summary>
    /// 重现实验
    /// </summary>
    public void CXSY()
    {
        // Links are cleared before the scene is requested; LoadScene completes on the next frame,
        // so Init1 runs before the reload has taken effect.
        Lab3D.RemoveAllLinkeds();

        SceneManager.LoadScene("鉴别NaCl_KCl");

        Lab3D.Init1();
    }
}
