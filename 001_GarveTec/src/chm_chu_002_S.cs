/*
 * Sets up one chemistry experiment scene. Start writes the scene's title, name, notes and pinyin
 * title into Lab3D's shared statics, sets a gray background and the starting camera, and seeds the
 * container tied to gmeYanBo with its starting reagent. CXSY restarts the experiment by resetting
 * Lab3D and reloading the scene under the same key stored as currentSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_002_S : MonoBehaviour
{
    public GameObject gmeYanBo;
    public GameObject gmeYanBoBang;

    public LabObjectChem labYanBo;

    // Start is called before the first frame update
    void Start()
    {
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81320);
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81294);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81334);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81420);
        // 80/255 on each colour channel gives a mid-dark gray at full opacity.
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 255 / 255f);

        // Only the camera position is specific to this scene; the look-at point and field of view
        // reuse Lab3D's default values.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.35f, -0.8f);
        Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);


        // Entries are matched by GameObject reference, so gmeYanBo must be the same object
        // registered in Lab3D.labObjs.
        foreach (LabObject lo in Lab3D.labObjs)
        {
            if (lo.gmeObj == gmeYanBo)
            {
                labYanBo = lo as LabObjectChem;
                // The rod script may have added the starting reagent already.
                if (labYanBo.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81434)) == -1)
                {
                    labYanBo.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81434), 1.5f);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //重玩按钮
    public void CXSY()
    {
        // Lab3D is reset before the load so the reloaded scene starts from fresh shared state.
        Lab3D.Init1();
        SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81294));
    }
}
