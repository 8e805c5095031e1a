/*
 * Sets up a chemistry lab scene and keeps its two test tubes' reaction speed in step with their
 * state. Start fixes the camera and the Lab3D scene names, then walks the shared Lab3D.labObjs
 * list. It matches each entry's GameObject against the inspector-assigned fields, caches a typed
 * reference, limits the test tubes' menus and fills each container. Update uses the cached
 * test-tube references every frame, setting reaction speed from each tube's labRongQi.isZhenDang
 * flag. CXSY resets Lab3D and reloads the scene whose name Start recorded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
public class chm_zenvano_021_S : MonoBehaviour
{
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiJiPingHCl;
    public GameObject gmeShiJiPingDiGuanHCl;
    public GameObject gmeShiJiPingNaOH;
    public GameObject gmeShiJiPingDiGuanNaOH;
    public GameObject gmeShiGuanZhiJia;
    private LabObjectChem labShiGuan1;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labShiJiPingHCl;
    private LabObjectChem labShiJiPingNaOH;
    private LabObjectChem labShiJiPingDiGuanHCl;
    private LabObjectChem labShiJiPingDiGuanNaOH;
    public GameObject buttonCXSY;

    private void Start()
    {
        // The camera values are assigned first, then initCamrea is called with the scene camera
        // and slot index 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.18f, -0.42f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.15f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("SceneCamera").GetComponent<Camera>(), 1);
        Lab3D.environmentQiTi = "EnvironmentGas";
        Lab3D.currentSceneName = "chm_zenvano_021-S";
        Lab3D.currentSceneTitleName = "SceneTitle";
        Lab3D.currentSceneNotesName = "SceneNotes";
        Lab3D.titleNamePY = "单组分溶液的滴定";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);//按钮的位置调整

        // Entries are matched by GameObject identity, and continue skips the remaining checks once
        // one matches. Any field that matches no entry leaves its cached reference null.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan1)
            {
                // Every menu entry except indices 2, 4 and 10 is set to -1, so only those three
                // keep their prior state.
                for (int j = 0; j < labObj.labMenu.iCount; j++)
                {
                    if (j == 10 || j == 4 || j == 2) continue;
                    labObj.labMenu.iMenuState[j] = -1;
                }
                labShiGuan1 = labObj as LabObjectChem;
                // Both tubes get the same amount of H2C2O4 and start at 0.01, the same idle speed
                // that Update falls back to.
                labShiGuan1.chemContainer.AddYP("H2C2O4", 0.01f);
                labShiGuan1.chemContainer.fanYingSpeed = 0.01f;
                continue;
            }
            if (labObj.gmeObj == gmeShiGuan2)
            {
                for (int j = 0; j < labObj.labMenu.iCount; j++)
                {
                    if (j == 10 || j == 4 || j == 2) continue;
                    labObj.labMenu.iMenuState[j] = -1;
                }
                labShiGuan2 = labObj as LabObjectChem;
                labShiGuan2.chemContainer.AddYP("H2C2O4", 0.01f);
                labShiGuan2.chemContainer.fanYingSpeed = 0.01f;
                continue;
            }
            if (labObj.gmeObj == gmeShiJiPingHCl)
            {
                labShiJiPingHCl = labObj as LabObjectChem;
                labShiJiPingHCl.chemContainer.AddYP("π(OH)", 0.5f);
                labShiJiPingHCl.chemContainer.AddYP_By_ml("NaOH0.1M", 50f);
                // The two bottles have their menus switched off, while the two dropper entries
                // below keep theirs.
                labShiJiPingHCl.isMenuEnable = false;
                continue;
            }
            if (labObj.gmeObj == gmeShiJiPingNaOH)
            {
                labShiJiPingNaOH = labObj as LabObjectChem;
                labShiJiPingNaOH.chemContainer.AddYP("π(H)", 0.5f);
                labShiJiPingNaOH.chemContainer.AddYP_By_ml("NaOH0.1M", 50f);
                labShiJiPingNaOH.isMenuEnable = false;
                continue;
            }
            if (labObj.gmeObj == gmeShiJiPingDiGuanHCl)
            {
                labShiJiPingDiGuanHCl = labObj as LabObjectChem;
                labShiJiPingDiGuanHCl.chemContainer.AddYP("π(OH)", 0.02f);
                labShiJiPingDiGuanHCl.chemContainer.AddYP_By_ml("NaOH0.1M", 2f);
                continue;
            }
            if (labObj.gmeObj == gmeShiJiPingDiGuanNaOH)
            {
                labShiJiPingDiGuanNaOH = labObj as LabObjectChem;
                labShiJiPingDiGuanNaOH.chemContainer.AddYP("π(H)", 0.02f);
                labShiJiPingDiGuanNaOH.chemContainer.AddYP_By_ml("NaOH0.1M", 2f);
                continue;
            }
        }
        _MessageTiShi_S._instance.ShowMessage("提示", "1.选择唯一的指示剂.\r\n2.点击滴定按钮开始操作.\r\n3.滴定完成后计算科学数。");

        // mouseState is reset last, after every object is configured and the message is shown.
        Lab3D.mouseState = 0;
    }
    private void Update()
    {
        // Runs every frame: the speed is 10 while isZhenDang is set and 0.01 otherwise, a
        // thousandfold difference.
        if (labShiGuan1.labRongQi.isZhenDang)
        {
            labShiGuan1.chemContainer.fanYingSpeed = 10f;
        }
        else
        {
            labShiGuan1.chemContainer.fanYingSpeed = 0.01f;
        }
        if (labShiGuan2.labRongQi.isZhenDang)
        {
            labShiGuan2.chemContainer.fanYingSpeed = 10f;
        }
        else
        {
            labShiGuan2.chemContainer.fanYingSpeed = 0.01f;
        }
    }
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        // The name matches the currentSceneName set in Start, so this reloads the same scene once
        // Lab3D has been cleared and reinitialised.
        SceneManager.LoadScene("chm_zenvano_021-S");
    }
}
