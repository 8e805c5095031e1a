/*
 * Prepares one chemistry lab scene when it starts. It registers the scene and its title names with
 * Lab3D, places the camera and moves the CXSY button. It then walks Lab3D.labObjs and matches each
 * entry against the inspector-assigned GameObjects. Each match is cached as a LabObjectChem, its
 * container is pre-filled with reagent and water, and its menu is limited. CXSY clears links,
 * reinitializes Lab3D and reloads this same scene, so Start runs again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class chm_zenvano_008_S : MonoBehaviour
{
    public GameObject gmeShiGuan1, gmeShiGuan2, gmeShiJiPingKCl, gmeShiJiPingDiGuanKCl;
    public GameObject gmeShiJiPingBaCl2, gmeShiJiPingDiGuanBaCl2,gmeShiGuanZhiJia;
    LabObjectChem labShiGuan1, labShiGuan2,labShiJiPingKCl,labShiJiPingBaCl2,labShiJiPingDiGuanKCl,labShiJiPingDiGuanBaCl2;
    public GameObject buttonCXSY;

    void Start()
    {
        Lab3D.currentSceneName = "chm_zenvano_008";
        Lab3D.currentSceneTitleName = "实验_多次促车卡因比色滴定法";
        Lab3D.currentSceneNotesName = "实验说明_多次促车卡因比色滴定法";

        Lab3D.titleNamePY = "多次促车卡因比色滴定法";
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.17f, 0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.18f, -0.42f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        // The index 1 passed here goes with the "1"-suffixed camera settings assigned just above.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        // One counter is shared by both test-tube menu loops; each loop resets it to 3.
        int iCount;
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan1)
            {
                // Menu entries from index 3 up to labMenu.iCount - 1 are set to -1, except entries
                // 4 and 10; entries 0–2 are untouched. For example, with labMenu.iCount 12,
                // entries 3, 5–9 and 11 become -1.
                for (iCount = 3; iCount < labObj.labMenu.iCount; iCount++)
                {
                    if (iCount != 10 && iCount != 4)
                    {
                        labObj.labMenu.iMenuState[iCount] = -1;
                    }
                }
                // If the object is not a LabObjectChem, the cast yields null and the chemContainer
                // call below throws.
                labShiGuan1 = labObj as LabObjectChem;
                labShiGuan1.chemContainer.AddYP("氯化钾", 0.01f);
                labShiGuan1.chemContainer.AddYP_By_ml("水", 10);
            }
            else if (labObj.gmeObj == gmeShiGuan2)
            {
                for (iCount = 3; iCount < labObj.labMenu.iCount; iCount++)
                {
                    if (iCount != 10 && iCount != 4)
                    {
                        labObj.labMenu.iMenuState[iCount] = -1;
                    }
                }
                labShiGuan2 = labObj as LabObjectChem;
                labShiGuan2.chemContainer.AddYP("氯化钾", 0.01f);
                labShiGuan2.chemContainer.AddYP_By_ml("水", 10);
            }
            else if (labObj.gmeObj == gmeShiJiPingKCl)
            {
                labShiJiPingKCl = labObj as LabObjectChem;
                labShiJiPingKCl.chemContainer.AddYP("氯化钾", 0.06f);
                labShiJiPingKCl.chemContainer.AddYP("水", 2f);
                // The two plain reagent bottles get no menu at all, while the dropper bottles keep
                // theirs.
                labShiJiPingKCl.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShiJiPingBaCl2)
            {
                labShiJiPingBaCl2 = labObj as LabObjectChem;
                labShiJiPingBaCl2.chemContainer.AddYP("氯化钡", 0.03f);
                labShiJiPingBaCl2.chemContainer.AddYP("水", 2);
                labShiJiPingBaCl2.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuanKCl)
            {
                labShiJiPingDiGuanKCl = labObj as LabObjectChem;
                labShiJiPingDiGuanKCl.chemContainer.AddYP("氯化钾", 0.006f);
                labShiJiPingDiGuanKCl.chemContainer.AddYP_By_ml("水", 2f);
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuanBaCl2)
            {
                labShiJiPingDiGuanBaCl2 = labObj as LabObjectChem;
                labShiJiPingDiGuanBaCl2.chemContainer.AddYP("氯化钡", 0.003f);
                labShiJiPingDiGuanBaCl2.chemContainer.AddYP_By_ml("水", 2f);
            }
        }
        Lab3D.mouseState = 0;
    }
    public void CXSY()
    {
        // Links are cleared and Lab3D is reset before the reload, so the reloaded scene starts
        // from that state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_zenvano_008");
    }
}
