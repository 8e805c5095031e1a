/*
 * Sets up one chemistry lab scene. Start configures the shared Lab3D camera and scene metadata,
 * then finds the three registered lab objects that match the assigned GameObjects and fills their
 * chemical containers with starting reagents. Update then keeps each object's label turned by its
 * isQingDao flag every frame, and CXSY resets the shared state and reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_080_S : MonoBehaviour {
    public GameObject gmeShiGuanA;
    public GameObject gmeShiGuanB;
    public GameObject gmeShiJiPin;

    private LabObjectChem LabShiGuanA;
    private LabObjectChem LabShiGuanB;
    private LabObjectChem LabShiJiPin;

    void Start() {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera (3)").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_080";
        Lab3D.currentSceneTitleName = "氯气的制取与收集";
        Lab3D.currentSceneNotesName = "chm_chu_080-Notes";
        Lab3D.titleNamePY = "1°-4°";

        // Objects are matched by GameObject reference. If one is never matched, its field stays
        // null and Update would throw on it.
        foreach (LabObject labObj in Lab3D.labObjs) {
            if (labObj.gmeObj == gmeShiGuanA) {
                LabShiGuanA = labObj as LabObjectChem;
                LabShiGuanA.chemContainer.AddYP("HCl", 0.4f);
                LabShiGuanA.chemContainer.AddYP("ddddb", 0.05f);
            }

            if (labObj.gmeObj == gmeShiGuanB) {
                LabShiGuanB = labObj as LabObjectChem;
                LabShiGuanB.chemContainer.AddYP("CCl4", 0.05f);
                LabShiGuanB.chemContainer.AddYP("HCl", 0.4f);
            }

            if (labObj.gmeObj == gmeShiJiPin) {
                LabShiJiPin = labObj as LabObjectChem;
                LabShiJiPin.chemContainer.AddYP("HCl", 2f);
                LabShiJiPin.chemContainer.AddYP("MnO2", 0.5f);
            }
        }
    }

    void Update() {
        BiaoQian_Rotate(LabShiJiPin, gmeShiJiPin);
        BiaoQian_Rotate(LabShiGuanA, gmeShiGuanA);
        BiaoQian_Rotate(LabShiGuanB, gmeShiGuanB);
        // This is reapplied every frame, so it overrides any other change to maxHeightQD on these
        // two objects.
        LabShiGuanA.labRongQi.maxHeightQD = 0.1634201f;
        LabShiGuanB.labRongQi.maxHeightQD = 0.1634201f;
    }

    public void CXSY() {
        // The shared Lab3D state is reset before the scene is loaded again by name.
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_080");
    }

    void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject) {
        // The child found with the prefix "BiaoQian" turns to 270 degrees about Y while isQingDao
        // is true, and back to 0 otherwise.
        if (Labobj.labRongQi.isQingDao) { Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 270, 0); }
        else { Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 0, 0); }
    }
}
