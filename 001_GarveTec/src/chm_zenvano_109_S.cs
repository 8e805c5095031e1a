/*
 * Sets up a chemistry lab scene. Start configures the shared Lab3D camera and scene strings, finds
 * the four lab objects in Lab3D.labObjs by matching their GameObjects, fills their containers with
 * starting substances and disables their menus. Each LateUpdate tints the liquid material of
 * gmeShiGuan by how much of one tracked substance it holds, so it relies on Start having assigned
 * labShiGuan and materialLiq. Update moves the two DaoGuan objects once isStart is set, and CXSY
 * reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_109_S : MonoBehaviour {

	public GameObject gmeShiGuan;
	public GameObject gmeLouDou;
	public GameObject gmeJiQiPing1;
	public GameObject gmeJiQiPing2;
    /// <summary>
    /// Assigned in Start by matching the public GameObject fields, and left null if no entry in
    /// Lab3D.labObjs matches.
    /// </summary>
    LabObjectChem labShiGuan;
    LabObjectChem labLouDou;
    LabObjectChem labJiQiPing1;
    LabObjectChem labJiQiPing2;

    public GameObject gmeDaoGuan1;
    public GameObject gmeDaoGuan2;

    int state = 0;
    /// <summary>
    /// When true, Update places the DaoGuan objects at fixed positions once timer exceeds 0.2 s,
    /// then clears the flag.
    /// </summary>
    bool isStart = false;
    /// <summary>
    /// Counts up from scene start and is never reset, so after the first 0.2 s any set isStart
    /// takes effect on the next frame.
    /// </summary>
    float timer = 0;

    /// <summary>
    /// Material of a named child of gmeShiGuan, recolored every LateUpdate.
    /// </summary>
    Material materialLiq;

    public GameObject buttonCXSY;

    // Use this for initialization
    void Start () {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.29f, -0.62f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
        Lab3D.environmentQiTi = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70486);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(144154);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(144192);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(144278);
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
        foreach (LabObject paragraph in Lab3D.labObjs)
        {
            if (paragraph.gmeObj == gmeShiGuan)
            {
                // Every menu entry of gmeShiGuan is set to -1.
                for (int iCount = 0; iCount < paragraph.labMenu.iCount; iCount++)
                {
                    paragraph.labMenu.iMenuState[iCount] = -1;
                }
                labShiGuan = paragraph as LabObjectChem;
                labShiGuan.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 10f);
                labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(143408), 0.01f);
                materialLiq = Lab3D.GetChildGameObjectByName(gmeShiGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)).GetComponent<MeshRenderer>().material;
            }
            else if (paragraph.gmeObj == gmeLouDou)
            {
                labLouDou = paragraph as LabObjectChem;
                labLouDou.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(127188), 50f);
                labLouDou.isMenuEnable = false;
            }
            else if (paragraph.gmeObj == gmeJiQiPing1)
            {
                labJiQiPing1 = paragraph as LabObjectChem;
                labJiQiPing1.isMenuEnable = false;
                labJiQiPing1.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(83446), 0.1f);
                LabRongQi.ToStandardAPGasDX(labJiQiPing1.chemContainer);
            }
            else if (paragraph.gmeObj == gmeJiQiPing2)
            {
                labJiQiPing2 = paragraph as LabObjectChem;
                labJiQiPing2.isMenuEnable = false;
                labJiQiPing2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 150f);
                labJiQiPing2.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97528), 0.17f);
                labJiQiPing2.chemContainer.isDissolving = false;
                LabRongQi.ToStandardAPGasDX(labJiQiPing2.chemContainer);
            }
        }
        Lab3D.mouseState = 0;
    }

    void LateUpdate()
    {        
        int lqPIndex;
        lqPIndex = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(143336));
        // A result of -1 means the substance is absent, and the color is left unchanged.
        if (lqPIndex != -1)
        {
            // Color.Lerp clamps t to 0..1, so 0 mol gives the first color, 0.005 mol gives the
            // midpoint, and 0.01 mol or more gives the second color.
            materialLiq.color = Color.Lerp(new Color(0.69803923f, 0.7764706f, 0.8f, 0.2f),
                new Color(1f, 1f, 1f, 0.5882353f),
                labShiGuan.chemContainer.yp_mol[lqPIndex] / 0.01f);
        }       
    }
    // Update is called once per frame
    void Update () {
        timer += Time.deltaTime;
        if (isStart)
        {
            if (timer > 0.2f)
            {
                // Fixed world positions, not offsets from where the objects currently are.
                gmeDaoGuan1.transform.position = new Vector3(0.013f, 0.1882f, 0f);
                gmeDaoGuan2.transform.position = new Vector3(0.137f, 0.1882f, 0f);
                isStart = false;
            }
        }
	}

    public void CXSY()
    {
        // Lab3D is reset before the reload so that the reloaded scene's Start runs against fresh
        // shared state. The reload uses the currentSceneName that Start assigned.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
