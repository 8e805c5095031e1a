using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives one chemistry scene. Start sets up the camera and scene names, binds the Inspector
/// objects to their lab entries and fills their containers. Update then runs the reaction step each
/// frame for every entry whose name starts with "yaoChi".
/// </summary>
public class chm_chu_054_S : MonoBehaviour {
    public GameObject gmeShiGuanZhiJia;
    public GameObject gmeYaoChi;
    public GameObject gmeGuangKouPing1;
    public GameObject gmeGuangKouPing2;
    public GameObject gmeShaoBei1;
    public GameObject gmeShaoBei2;
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiGuan3;
    public GameObject gmeShiGuan4;
    /// <summary>
    /// Start fills these by matching each entry's gmeObj against the Inspector fields above. Any of
    /// them stays null if no entry matches or the entry is not a LabObjectChem.
    /// </summary>
    private LabObjectChem labYaoChi;
    private LabObjectChem labGuangKouPing1;
    private LabObjectChem labGuangKouPing2;
    private LabObjectChem labShaoBei1;
    private LabObjectChem labShaoBei2;
    private LabObjectChem labShiGuan1;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labShiGuan3;
    private LabObjectChem labShiGuan4;

    private LabObject labShiGuanZhiJia;
    /// <summary>
    /// Set once a container holding Cu2+ is shaken, and nothing in this class clears it. From then
    /// on, every qualifying container is tinted each frame, even without further shaking.
    /// </summary>
    private bool bColorChange = false;

    private void Start() {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 255 / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("CameraPrefab1").GetComponent<Camera>(), 1);
        Lab3D.currentSceneTitleName = "Title_kdcl";
        Lab3D.currentSceneName = "cwss";
        Lab3D.titleNamePY = "Title_shishiqin";
        Lab3D.currentSceneNotesName = "Notes_shishiqin";


        // A single pass over Lab3D.labObjs. If two entries share a gmeObj, the later one
        // overwrites the earlier match.
        foreach (LabObject labObj in Lab3D.labObjs) {
            if (labObj.name.StartsWith("yaoChi"))
                labYaoChi = labObj as LabObjectChem;
            if (labObj.gmeObj == gmeShiGuanZhiJia) {
                labShiGuanZhiJia = labObj;
            }
            if (labObj.gmeObj == gmeShaoBei1) {
                labShaoBei1 = labObj as LabObjectChem;
            }
            if (labObj.gmeObj == gmeGuangKouPing1) {
                labGuangKouPing1 = labObj as LabObjectChem;
            }
            if (labObj.gmeObj == gmeGuangKouPing2) {
                labGuangKouPing2 = labObj as LabObjectChem;
            }
            if (labObj.gmeObj == gmeShaoBei2) {
                labShaoBei2 = labObj as LabObjectChem;
            }
            if (labObj.gmeObj == gmeShiGuan1) {
                labShiGuan1 = labObj as LabObjectChem;
            }
            if (labObj.gmeObj == gmeShiGuan2) {
                labShiGuan2 = labObj as LabObjectChem;
            }
            if (labObj.gmeObj == gmeShiGuan3) {
                labShiGuan3 = labObj as LabObjectChem;
            }
            if (labObj.gmeObj == gmeShiGuan4) {
                labShiGuan4 = labObj as LabObjectChem;
            }
        }

        // These calls dereference the matched wrappers directly, so each of these GameObjects
        // needs a matching LabObjectChem entry in Lab3D.labObjs before Start runs.
        labShaoBei1.chemContainer.AddYP("CuO", 3f);
        labShaoBei1.labRongQi.speedXiShuQD = 0.5f;
        labGuangKouPing1.chemContainer.AddYP("NaOH", 0.5f);
        labShaoBei2.chemContainer.AddYP("Al2S3", 0.4f);
        labShaoBei2.labRongQi.speedXiShuQD = 0.5f;  //在盛放粉末的烧杯里搅拌
        labGuangKouPing2.chemContainer.AddYP("HCl", 0.2f);
        labShiGuan1.chemContainer.isDissolving = true;
        labShiGuan3.chemContainer.isDissolving = true;
        labShiGuan4.chemContainer.isDissolving = true;
        labShiGuan2.chemContainer.isDissolving = true;
    }

    private void Update() {
        // Entries with the "yaoChi" prefix that are not LabObjectChem are skipped by the null
        // check below.
        foreach (LabObject labObj in Lab3D.labObjs) {
            if (labObj.name.StartsWith("yaoChi")) {
                LabObjectChem labobjchem = labObj as LabObjectChem;
                if (labobjchem != null) {
                    RongJieGasonline(labobjchem);
                }
            }
        }
    }

    /// <summary>
    /// Acts only on containers holding Al2S3. It turns dissolving off, moves NaOH into Cu2+ at a
    /// fixed rate, and applies the tint once Cu2+ is present and the shared flag is set.
    /// </summary>
    private void RongJieGasonline(LabObjectChem labobj) {
        if (labobj.chemContainer.GetYPIndex("Al2S3") == -1)
        {
            return;
        }
        // Reset every frame while Al2S3 is present, so setting it true elsewhere lasts at most one
        // frame for this container.
        labobj.chemContainer.isDissolving = false;
        if (labobj.chemContainer.GetYPIndex("NaOH") != -1)
        {
            if (labobj.chemContainer.yp_mol[labobj.chemContainer.GetYPIndex("NaOH")] > 0)
            {
                // The rate is 0.01 per second scaled by frame time. At 60 fps, deltaTime is about
                // 0.0167, so about 0.000167 moves from NaOH to Cu2+ each frame.
                float tempF = 0.01f * Time.deltaTime;
                labobj.chemContainer.AddYP("NaOH", -tempF);
                labobj.chemContainer.AddYP("Cu2+", tempF);
            }
        }
        // Without Cu2+ the shake check is skipped, so shaking before any conversion does not set
        // the flag.
        if (labobj.chemContainer.GetYPIndex("Cu2+") == -1)
        {
            return;
        }
        if (labobj.labRongQi.isZhenDang)
        {
            bColorChange = true;
        }
        if (bColorChange)
        {
            // The child is looked up by name every frame, and the color is written to the
            // renderer's material. The alpha is 50/255.
            Lab3D.GetChildGameObjectByName(labobj.gmeObj, "mat_3HCU_yaoChi_02").GetComponent<MeshRenderer>().material.color = new Color(199 / 255f, 12 / 255f, 132 / 255f, 50 / 255f);
        }
    }

    /// <summary>
    /// Calls Lab3D.Init1 before reloading "cwss", the same name Start stores in
    /// Lab3D.currentSceneName.
    /// </summary>
    public void CSXY() {
        Lab3D.Init1();
        SceneManager.LoadScene("cwss");
    }
}
