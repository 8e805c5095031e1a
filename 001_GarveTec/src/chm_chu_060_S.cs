/*
 * Sets up one lab scene when it starts. Start writes the camera view and the scene name keys into
 * the shared Lab3D state. It then walks Lab3D.labObjs and matches each object's gmeObj against the
 * GameObjects assigned in the Inspector. For each match it stores the LabObjectChem and gives it
 * its starting contents, dissolving flags and speeds. CXSY restarts the scene, and Start then runs
 * again and repeats the whole setup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class chm_chu_060_S : MonoBehaviour
{
    public GameObject gmeShaoBei;
    public GameObject gmeLianTong;
    public GameObject gmeShaoBeiA;
    public GameObject gmeShaoBeiB;
    public GameObject gmeShaoBeiC;
    public GameObject gmeLvZhiA;
    public GameObject gmeLvZhiB;
    public GameObject gmeLvZhiC;

    /// <summary>
    /// Set only in Start, when an object in Lab3D.labObjs has the matching gmeObj. The as cast
    /// gives null for an object that is not a LabObjectChem, and the member access right after it
    /// would then throw.
    /// </summary>
    LabObjectChem LabLianTong;
    LabObjectChem LabShaoBei;
    LabObjectChem LabShaoBeiA;
    LabObjectChem LabShaoBeiB;
    LabObjectChem LabShaoBeiC;
    LabObjectChem LabLvZhiA;
    LabObjectChem LabLvZhiB;
    LabObjectChem LabLvZhiC;

    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        // 80/255 is about 0.314 for each channel, which gives an opaque mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
        // Uses the same key, 100606, that CXSY passes to LoadScene, so a restart reloads this
        // scene.
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100606);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100632);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100650);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100736);

        // The checks are separate ifs rather than else-ifs, so every object is tested against all
        // eight fields.
        foreach (LabObject current in Lab3D.labObjs)
        {
            if (current.gmeObj == gmeShaoBei)
            {
                LabShaoBei = (current as LabObjectChem);
                // Only this container and LvZhiA–C start with contents. ShaoBei gets 120 g under
                // key 29556, and LianTong gets the same speedXiShuQD of 3.
                LabShaoBei.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 120f);
                LabShaoBei.labRongQi.speedXiShuQD = 3f;
            }
            if (current.gmeObj == gmeLianTong)
            {
                LabLianTong = (current as LabObjectChem);
                LabLianTong.labRongQi.speedXiShuQD = 3f;
            }
            if (current.gmeObj == gmeShaoBeiA)
            {
                LabShaoBeiA = (current as LabObjectChem);
                // The three ShaoBei containers and the three LvZhi containers all dissolve at the
                // same rongJieSpeed of 0.001.
                LabShaoBeiA.chemContainer.isDissolving = true;
                LabShaoBeiA.chemContainer.rongJieSpeed = 0.001f;
            }
            if (current.gmeObj == gmeShaoBeiB)
            {
                LabShaoBeiB = (current as LabObjectChem);
                LabShaoBeiB.chemContainer.isDissolving = true;
                LabShaoBeiB.chemContainer.rongJieSpeed = 0.001f;
            }
            if (current.gmeObj == gmeShaoBeiC)
            {
                LabShaoBeiC = (current as LabObjectChem);
                LabShaoBeiC.chemContainer.isDissolving = true;
                LabShaoBeiC.chemContainer.rongJieSpeed = 0.001f;
            }
            if (current.gmeObj == gmeLvZhiA)
            {
                LabLvZhiA = (current as LabObjectChem);
                LabLvZhiA.chemContainer.isDissolving = true;
                LabLvZhiA.chemContainer.rongJieSpeed = 0.001f;
                // LvZhiA, B and C get 0.1, 0.5 and 2 g of the same key, 22718. The three differ
                // only in that amount.
                LabLvZhiA.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22718), 0.1f);
            }
            if (current.gmeObj == gmeLvZhiB)
            {
                LabLvZhiB = (current as LabObjectChem);
                LabLvZhiB.chemContainer.isDissolving = true;
                LabLvZhiB.chemContainer.rongJieSpeed = 0.001f;
                LabLvZhiB.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22718), 0.5f);
            }
            if (current.gmeObj == gmeLvZhiC)
            {
                LabLvZhiC = (current as LabObjectChem);
                LabLvZhiC.chemContainer.isDissolving = true;
                LabLvZhiC.chemContainer.rongJieSpeed = 0.001f;
                LabLvZhiC.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22718), 2f);
            }
            // Runs for every lab object. It zeroes menu states from index 2 up and leaves indices
            // 0 and 1 as they were. An iCount of 2 or less changes nothing.
            for (int i = 2; i < current.labMenu.iCount; i++)
            {
                current.labMenu.iMenuState[i] = 0;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CXSY()
    {
        // Linked objects are cleared and Init1 is called before the reload. The new scene's Start
        // then rebuilds the setup from scratch.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100606));
    }
}
