/*
 * Runs a lab scene in which silver chloride keeps being added to gmeBiaoMianMin's container while
 * it holds any solid, and a message panel is shown or hidden from the test tube's contents. Start
 * sets the camera and scene titles, then matches each Lab3D.labObjs entry to one of the four
 * assigned GameObjects to seed reagents and limit menus. Update relies on those matched references
 * being set. CXSY resets shared Lab3D state and reloads this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_069_S : MonoBehaviour {
    public GameObject gmeGuangKouPing;
    public GameObject gmeShiGuan;
    public GameObject gmeBiaoMianMin;
    public GameObject gmeXiKouPing;
    LabObjectChem labGuangKouPing;
    LabObjectChem labShiGuan;
    LabObjectChem labBiaoMianMin;
    LabObjectChem labXiKouPing;
    public GameObject textMessage;
    GameObject gmeSolidMeshFenMo_BMM;

    // Use this for initialization
    void Start () {
        Lab3D.currentSceneName = "chm_chu_069_S";

        //  场景常量参数设置(以下参数均有默认值, 可根据各实验情况特殊设置)
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initfieldOfView1 = 60;
        //	初始化场景摄像机，第2个参数是摄像机类型
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        // The panel is the grandparent of textMessage; it starts hidden and only Update shows it
        // again.
        textMessage.transform.parent.parent.gameObject.SetActive(false);
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.mouseState = 0;

        Lab3D.currentSceneTitleName = "遮挡光线";
        Lab3D.currentSceneNotesName = "逐渐加入氯化银固体。";

        Lab3D.titleNamePY = "逐渐加入氯化银固体";

        //	初始化场景中各物体
        foreach (LabObject labObj in Lab3D.labObjs) {
            if (labObj.gmeObj == gmeGuangKouPing) {
                labGuangKouPing = (LabObjectChem)labObj;

                labGuangKouPing.chemContainer.AddYP("nacl", 1);

                labGuangKouPing.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShiGuan) {
                labShiGuan = (LabObjectChem)labObj;

                labShiGuan.chemContainer.isDissolving = true;

                labShiGuan.chemContainer.rongJieSpeed *= 10;

                // Starting at index 2 zeroes every menu state after the first two, which stay as
                // they were.
                for (int i = 2; i < labShiGuan.labMenu.iMenuState.Length; i++)
                    labShiGuan.labMenu.iMenuState[i] = 0;
           }
            else if (labObj.gmeObj == gmeBiaoMianMin) {
                     
                labBiaoMianMin = (LabObjectChem)labObj;
                labBiaoMianMin.isMenuEnable = false;

                // Takes the starting solid volume so that Update can compare against it.
                tiji_BMM = labBiaoMianMin.chemContainer.all_guti_tiji;

                labBiaoMianMin.chemContainer.isDissolving = true;

                labBiaoMianMin.chemContainer.rongJieSpeed *= 50;
            }
            else if (labObj.gmeObj == gmeXiKouPing) {
                labXiKouPing = (LabObjectChem)labObj;

                labXiKouPing.chemContainer.AddYP("agcl", 2);
               

                for (int i = 2; i < labXiKouPing.labMenu.iMenuState.Length; i++)
                    labXiKouPing.labMenu.iMenuState[i] = 0;
            }
        }
       
        //获取氯化银的固体形态
        gmeSolidMeshFenMo_BMM = Lab3D.GetChildGameObjectStartsWith(gmeBiaoMianMin,"Solid_Mesh_FenMo");

    }
    /// <summary>
    /// Zero means the timed feed has not started yet.
    /// </summary>
    float addYp_time;
    float tiji_BMM;
    // Update is called once per frame
    void Update () {
        if (labBiaoMianMin.chemContainer.all_guti_tiji != tiji_BMM)
            tiji_BMM = labBiaoMianMin.chemContainer.all_guti_tiji;

        if (labBiaoMianMin.chemContainer.all_guti_tiji > 0) {
            // The first frame that has solid fixes the start of the feed schedule.
            if (addYp_time == 0)
                addYp_time = Time.time;

            // Rates are per second because they are scaled by deltaTime. For example, the first 15
            // s add 0.002 × 15 = 0.03, seconds 15 to 40 add 0.025, and the rate is 0.0005 per
            // second after that.
            if (Time.time - addYp_time < 15)
                labBiaoMianMin.chemContainer.AddYP("agcl", 0.002f * Time.deltaTime);
            else if (Time.time - addYp_time < 40)
                labBiaoMianMin.chemContainer.AddYP("agcl", 0.001f * Time.deltaTime);
            else
                labBiaoMianMin.chemContainer.AddYP("agcl", 0.0005f * Time.deltaTime);
        }

        // The panel is shown only when there is both solid and liquid. Solid without liquid leaves
        // the panel as it was.
        if (labShiGuan.labRongQi.solidV > 0) {
            if (labShiGuan.chemContainer.liquidV > 0)
                textMessage.transform.parent.parent.gameObject.SetActive(true);
        }
        else if (labShiGuan.labRongQi.solidV == 0) {
            textMessage.transform.parent.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Links are cleared and Lab3D is re-initialised before the reload, so the new Start begins
    /// from fresh shared state.
    /// </summary>
    public void CXSY() {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_069_S");
    }
}
