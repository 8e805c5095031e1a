/*
 * Runs a heated test-tube scene. Start caches gmeShiGuan1's lab object and liquid material, plus
 * two alternative child liquids of gmeDaoGuan, then sets up the camera and shows an opening
 * message. Update shows one of those two liquids depending on how many links labZhiShuiJia has.
 * Heating above 150 degrees moves gmeHuoSai, adds reagent and enables the test paper's color
 * change, but only while gmeDGZC is the shown liquid. LateUpdate pins the temperature at 20 for
 * the first 3 seconds it rises above 20, and tints the liquid from grey to orange with
 * temperature.
 */
using UnityEngine;
using static Lab3D;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class chm_zenvano_065_S : MonoBehaviour
{
    public GameObject gmeShiGuan1;
    public GameObject gmeZhiShuiJia;
    public GameObject gmeDaoGuan;

    private LabObjectChem labShiGuan1;
    private LabObject labZhiShuiJia;
    private LabObject labDaoGuan;
    public GameObject gmeHuoSai;
    public GameObject gmePHTest;

    private GameObject gmeDGBie;
    private GameObject gmeDGZC;

    private GameObject gmeFeSiRong;
    private Material materialFe;

    private float timer;
    private int state;

    // Start is called before the first frame update
    void Start()
    {
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShiGuan1)
            {
                for (int i = 0; i < obj.labMenu.iCount; i++)
                {
                    if (i == 2)
                    {
                        continue;
                    }

                    obj.labMenu.iMenuState[i] = -1;
                }

                labShiGuan1 = (LabObjectChem)obj;
                gmeFeSiRong = Lab3D.GetChildGameObjectByName(gmeShiGuan1, "液体_二氧化硅溶胶");
                materialFe = gmeFeSiRong.GetComponent<MeshRenderer>().material;
            }
            else if (obj.gmeObj == gmeZhiShuiJia)
            {
                labZhiShuiJia = obj;
            }
            else if (obj.gmeObj == gmeDaoGuan)
            {
                labDaoGuan = obj;
                gmeDGZC = Lab3D.GetChildGameObjectByName(gmeDaoGuan, "液体_正丙醇");
                gmeDGBie = Lab3D.GetChildGameObjectByName(gmeDaoGuan, "液体_苯乙酮");
            }
        }

        ///scene
        Lab3D.mouseState = MouseState.点击;
        Lab3D.titleNamePY = "okm1d3d4d913540";
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.34f, -0.76f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.currentSceneName = "chm_zenvano_067";
        Lab3D.currentSceneTitleName = "okm1d3d4d913434";
        Lab3D.currentSceneNotesName = "okm1d3d4d913454";
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.27f, 0);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        _MessageTiShi_S._instance.ShowMessage("okm72e91412640d", "okm1d3d4d913586");
    }

    private void Update()
    {
        // With more than one link, gmeDGBie is shown, and the return skips all heating logic below
        // for this frame.
        if (labZhiShuiJia.linkedTos.Count > 1)
        {
            gmeDGBie.SetActive(true);
            gmeDGZC.SetActive(false);
            return;
        }

        gmeDGBie.SetActive(false);
        gmeDGZC.SetActive(true);

        // This step runs only above 150 and stops once gmeHuoSai's local z reaches 0.075. Scaled
        // by Time.deltaTime, each second moves it 0.01 in z and adds 10 ml of reagent.
        if (labShiGuan1.chemContainer.wendu > 150)
        {
            Vector3 v3 = gmeHuoSai.transform.localPosition;
            if (v3.z > 0.075f)
            {
                gmeHuoSai.transform.localPosition -= new Vector3(0, 0, 0.01f) * Time.deltaTime;
                labShiGuan1.chemContainer.AddYP_By_ml("okm000000105", 10 * Time.deltaTime);
                gmePHTest.GetComponent<KITestPaper_065>().canChangeColor = true;

                // state makes the message show only the first time.
                if (state == 0)
                {
                    state = 1;
                    _MessageTiShi_S._instance.ShowMessage("okm640aae2fc005", "okm1d3d4d913664");
                }
            }
        }
    }

    private void LateUpdate()
    {
        if (labShiGuan1.chemContainer.wendu > 20)
        {
            // timer advances only in frames where the temperature is above 20, so for 3 seconds of
            // such frames the temperature is forced back to 20; after that, heating takes effect.
            if (timer < 3)
            {
                timer += Time.deltaTime;
                labShiGuan1.chemContainer.wendu = 20;
            }
        }

        // t = (wendu - 20) / 200, clamped by Color.Lerp: 20 or below gives grey, 120 gives halfway
        // and 220 or above gives full orange.
        materialFe.color = Color.Lerp(new Color(86f / 255f, 86f / 255f, 86f / 255f),
            new Color(1f, 100f / 255f, 0),
            (labShiGuan1.chemContainer.wendu - 20) / 200);
    }

    public void CXSY()
    {
        // Reloads the scene named by currentSceneName, which Start set to chm_zenvano_067, after
        // RemoveAllLinkeds and Init1.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
