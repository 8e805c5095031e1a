/*
 * Sets up a second chemistry scene. Start places the camera, stores the scene labels and moves the
 * restart button. It then walks Lab3D.labObjs, matching each entry's GameObject against the
 * inspector-assigned instruments to set its menu states and starting contents, and shows an
 * opening message. The first Update moves gmeQiuXingLouDou to a fixed position. Every Update also
 * re-sends a prompt while that object's container holds "Chunshui". CXSY clears links, resets
 * Lab3D and reloads the scene by its literal name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_054_S : MonoBehaviour
{
    //仪器设备
    public GameObject gmeShiGuan;
    public GameObject gmeYuanDiShaoPing;
    public GameObject gmeQiuXingLouDou;
    public GameObject gmeTieJiaTai;
    public GameObject gmeShiJiPingCH3COOH;
    public GameObject gmeShiJiPingDiGuanCH3COOH;

    private LabObjectChem labShiGuan;
    private LabObjectChem labYuanDiShaoPing;
    private LabObjectChem labQiuXingLouDou;

    private LabObject labTieJiaTai;

    private LabObjectChem labShiJiPingDiGuanCH3COOH;
    private LabObjectChem labShiJiPingCH3COOH;

    /// <summary>
    /// Together with timer, this flag makes the position reset in Update run exactly once.
    /// </summary>
    private bool isFirstUpdate = true;

    /// <summary>
    /// Starts at 0.5, already above the 0.2 threshold, so the reset fires on the first Update
    /// rather than after a delay.
    /// </summary>
    private float timer = 0.5f;

    public GameObject buttonCXSY;


    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.06f, 0.31f, -0.62f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.06f, 0.23f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_zenvano_054_motan";
        Lab3D.currentSceneTitleName = "李华";
        Lab3D.currentSceneNotesName = "本实验通过蒸馏实验将梨罐头中的醋酸蒸出，再用氢氧化钠标准溶液进行滴定，测出醋酸浓度";

        Lab3D.titleNamePY = "QDPFChDu";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiGuan)
            {
                // Every menu entry of this object is set to -1, whereas gmeQiuXingLouDou and
                // gmeTieJiaTai get 0 for every entry.
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = item as LabObjectChem;
                labShiGuan.chemContainer.AddYP("ShiGuan_YP2", 0.3f);
                labShiGuan.chemContainer.AddYP("XSTT", 1f);
            }

            else if (item.gmeObj == gmeYuanDiShaoPing)
            {
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labYuanDiShaoPing = item as LabObjectChem;
                labYuanDiShaoPing.chemContainer.AddYP("YuanDiShaoPing_YP", 0.1f);
                // Automatic reactions are turned off here, and the reaction entry named
                // "PinGuaShaoPing" is attached explicitly.
                labYuanDiShaoPing.chemContainer.isAutoFanYing = false;
                labYuanDiShaoPing.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("PinGuaShaoPing")]);
            }


            else if (item.gmeObj == gmeQiuXingLouDou)
            {
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = 0;
                }
                labQiuXingLouDou = item as LabObjectChem;

            }
            else if (item.gmeObj == gmeTieJiaTai)
            {
                for (int i = 0; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = 0;
                }
                labTieJiaTai = item;
                // Only index 2 of intDates is zeroed, so the array must have at least three
                // elements.
                labTieJiaTai.intDates[2] = 0;
            }
            else if (item.gmeObj == gmeShiJiPingCH3COOH)
            {
                labShiJiPingCH3COOH = item as LabObjectChem;
                // These two containers are filled by volume through AddYP_By_ml, 50 ml here and 2
                // ml below, unlike the plain AddYP amounts above.
                labShiJiPingCH3COOH.chemContainer.AddYP_By_ml("Chunshui", 50f);
            }
            else if (item.gmeObj == gmeShiJiPingDiGuanCH3COOH)
            {
                labShiJiPingDiGuanCH3COOH = item as LabObjectChem;
                labShiJiPingDiGuanCH3COOH.chemContainer.AddYP_By_ml("Chunshui", 2f);

            }

        }

        _MessageTiShi_S._instance.ShowMessage("Chem", "本实验要求操作要完全，用烧杯将梨罐头放出的蒸馏水、醋酸钠、浓硫酸的水溶液分别装好，检查蒸馏仪器的各个部件连接是否正确。");


        Lab3D.mouseState = 0;
    }

    void Update()
    {
        // GetYPIndex gives -1 when the substance is absent. While it is present, the same message
        // is sent again on every frame.
        if (labQiuXingLouDou.chemContainer.GetYPIndex("Chunshui") != -1)
        {
            _MessageTiShi_S._instance.ShowMessage("Chem", "请在蒸馏装置中加入3mL浓硫酸。 ");
        }

        if (isFirstUpdate)
        {
            timer += Time.deltaTime;
            if (timer > 0.2f)
            {
                isFirstUpdate = false;
                // This runs once, after Start has populated the scene, and overrides the object's
                // earlier position.
                gmeQiuXingLouDou.transform.position = new Vector3(-0.215153f, 0.129f, 0);
            }
        }
    }

    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();

        // The literal matches the currentSceneName set in Start, so the same scene is reloaded
        // after Lab3D is reset.
        SceneManager.LoadScene("chm_zenvano_054_motan");
    }

}
