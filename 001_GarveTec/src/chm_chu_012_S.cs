/*
 * Sets up and runs a chemistry scene with an NaOH bottle, a CuSO4 bottle, a measuring cylinder and
 * a test tube. Start configures the camera and scene names on Lab3D, finds the lab object behind
 * each of the four assigned GameObjects, fills the two bottles and caches child objects by name
 * prefix. Update then reads those cached lab objects every frame, so Start must have found all
 * four first. Each frame it resets pour heights, tracks test-tube temperature and Cu(OH)2 content,
 * and turns the bottle labels while they tip. CSXY restarts the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;




public class chm_chu_012_S : MonoBehaviour
{
    public GameObject gmeShiJiPingNaOH;
    public GameObject gmeShiJiPingCuSO4;
    public GameObject gmeLiangTong;
    public GameObject gmeShiGuan;

    private GameObject BiaoQian_ShiJiPingNaOH;
    private GameObject BiaoQian_ShijiPingCuSO4;
    private GameObject gmeShiGuanCanBeFired;
    private LabObjectChem labObjShiJiPingNaOH;
    private LabObjectChem labObjShiJiPingCuSO4;
    private LabObjectChem labObjLiangTong;
    private LabObjectChem labObjShiGuan;
    private GameObject PsFennerelDian;

    float _oldTime = 0;
    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f);
        Lab3D.labScene.initCamrea(GameObject.Find("MC").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_012_S";
        Lab3D.currentSceneTitleName = "向硫酸铜饱和溶液中滴加氢氧化钠溶液";
        Lab3D.currentSceneNotesName = "chm_chu_012_N";
        Lab3D.titleNamePY = "·CuSO4·5H2O";

        // Lab objects are matched by GameObject reference. If one of the four has no match, or
        // isn't a LabObjectChem, its field stays null and Update fails on it.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiJiPingNaOH)
            {
                labObjShiJiPingNaOH = labObj as LabObjectChem;
                // The NaOH bottle gets 2 of NaOH and 2 of H2O; the CuSO4 bottle below gets 2 of
                // CuSO4 and 3 of H2O.
                labObjShiJiPingNaOH.chemContainer.AddYP("NaOH", 2f);
                labObjShiJiPingNaOH.chemContainer.AddYP("H2O", 2f);
                labObjShiJiPingNaOH.labRongQi.speedXiShuQD = 1;
                labObjShiJiPingNaOH.chemContainer.isDissolving = false;
            }
            if (labObj.gmeObj == gmeShiJiPingCuSO4)
            {
                labObjShiJiPingCuSO4 = labObj as LabObjectChem;
                labObjShiJiPingCuSO4.chemContainer.AddYP("CuSO4", 2f);
                labObjShiJiPingCuSO4.chemContainer.AddYP("H2O", 3f);
                labObjShiJiPingCuSO4.labRongQi.speedXiShuQD = 1;
                labObjShiJiPingCuSO4.chemContainer.isDissolving = false;
            }
            if (labObj.gmeObj == gmeLiangTong)
            {
                labObjLiangTong = labObj as LabObjectChem;
                labObjLiangTong.labRongQi.speedXiShuQD = 1;
                labObjLiangTong.chemContainer.fanYingSpeed = 0.01f;
                labObjLiangTong.chemContainer.isDissolving = false;
            }
            if (labObj.gmeObj == gmeShiGuan)
            {
                labObjShiGuan = labObj as LabObjectChem;
                labObjShiGuan.chemContainer.isDissolving = false;
            }
        }
        // Children are looked up by name prefix under the assigned GameObjects, so renaming them
        // in the scene breaks these lookups.
        gmeShiGuanCanBeFired = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "动画");
        PsFennerelDian = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "FennerelDian");
        BiaoQian_ShiJiPingNaOH = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPingNaOH, "BiaoQian");
        BiaoQian_ShijiPingCuSO4 = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPingCuSO4, "BiaoQian");

    }

    // Update is called once per frame
    void Update()
    {
        // Reassigned every frame, so any other change to these limits lasts at most one frame.
        labObjLiangTong.labRongQi.maxHeightQD = 0.1143346f;
        labObjShiGuan.labRongQi.maxHeightQD = 0.1396399f;
        labObjShiJiPingNaOH.labRongQi.maxHeightQD = 0.09896023f;

        // Updated on each frame the temperature is strictly between 20 and 22. _oldTime therefore
        // holds the time of the last such frame; at exactly 20 or 22 it is not updated.
        if ((labObjShiGuan.chemContainer.wendu > 20) && (labObjShiGuan.chemContainer.wendu < 22))
        {
            _oldTime = Time.time;
        }

        // Becomes true only if the test tube holds Cu(OH)2 with a mass strictly between 0 and 3.5;
        // e.g. 2.0 sets it, but 0 or 3.5 do not.
        bool hasCuOH2 = false;
        for (int i = 0; i < labObjShiGuan.chemContainer.yp.Count; i++)
        {
            if (labObjShiGuan.chemContainer.yp[i].symbol == "Cu(OH)2")
            {
                if ((labObjShiGuan.chemContainer.yp_zhiliang[i] < 3.5f) && (labObjShiGuan.chemContainer.yp_zhiliang[i] > 0f))
                {
                    hasCuOH2 = true;
                }
            }
        }

        // While a bottle is tipped, its label is turned 270° about Y; otherwise it is set back to
        // 0°.
        if (labObjShiJiPingCuSO4.labRongQi.isQingDao == true)
        {
            BiaoQian_ShijiPingCuSO4.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        else
        {
            BiaoQian_ShijiPingCuSO4.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        if (labObjShiJiPingNaOH.labRongQi.isQingDao == true)
        {
            BiaoQian_ShiJiPingNaOH.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        else
        {
            BiaoQian_ShiJiPingNaOH.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

    }



    /// <summary>
    /// Init1 is called before the reload, so the reloaded scene's Start runs against freshly
    /// initialised Lab3D state.
    /// </summary>
    public void CSXY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_012_S");
    }
}
