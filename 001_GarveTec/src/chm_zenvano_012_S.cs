/*
 * Sets up a lab scene. It sets the camera, background and static Lab3D titles and notes, finds the
 * registered lab objects for the two assigned GameObjects and turns off their menus, then prompts
 * the user. The restart button clears links and reloads this same scene.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_012_S : MonoBehaviour {
    public GameObject gmeLvZhi;
    public GameObject gmeZhengFaMin;
    LabObjectChem labLvZhi;
    LabObjectChem labZhengFaMin;
    public GameObject buttonCXSY;
    // Use this for initialization
    void Start() {
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.03f, 0.25f, 0);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.03f, 0.3f, -0.64f);
        Lab3D.labScene.initfieldOfView1 = 60F;
        Lab3D.labScene.initCamrea(GameObject.Find("Camrea3D").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chem_zenvano_04";
        Lab3D.titleNamePY = "chem_zenvano_04";

        // Lab3D.labObjs is filled by object scripts in Awake, which runs before this Start for
        // objects in the loaded scene, so both entries can be found here.
        foreach (LabObject obj in Lab3D.labObjs) {
            if (obj.gmeObj == gmeLvZhi) {
                labLvZhi = obj as LabObjectChem;
                labLvZhi.isMenuEnable = false;
            } else if (obj.gmeObj == gmeZhengFaMin) {
                labZhengFaMin = obj as LabObjectChem;
                labZhengFaMin.isMenuEnable = false;
            }
        }
        // mouseState is reset to 0 after the prompt so no mouse mode left over in the static Lab3D
        // state carries into the new scene.
        _MessageTiShi_S._instance.ShowMessage("请在实验台上放置仪器！","");
        Lab3D.mouseState = 0;
        Lab3D.currentSceneTitleName = "高考压轴模拟题01";
        Lab3D.currentSceneNotesName = "白色沉淀部分溶，溶液变蓝色，有无色无味气体产生。";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Lab3D holds static state, which survives a scene load. Links are removed and Init1 is called
    /// before reloading, so the Awake calls in the reloaded scene register their objects again on a
    /// reset state.
    /// </summary>
    public void CXSY() {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chem_zenvano_04");
    }
}
