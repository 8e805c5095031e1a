/*
 * Sets up and drives one interactive chemistry scene. Start configures the top camera and the
 * scene's name fields, then matches each entry of Lab3D.labObjs against the GameObjects assigned
 * in the Inspector, caching their lab objects, marking menu entries with -1 and pre-filling two
 * containers. Each frame, Update moves a four-step prompt sequence forward, lets CheckYanBo run
 * the timed change inside gmeYanBo, and scrolls gmeFenBi's texture once the beaker holds the
 * produced reagent. LimitPos then pushes nearby objects sideways. Update relies on Start having
 * found every matching object, or the cached references stay null.
 */
using UnityEngine;
using UnityEngine.UI;
using JLSGUbWRWlHBPFk832;
using UnityEngine.SceneManagement;

public class chm_zenvano_099_S : MonoBehaviour
{
    public GameObject gmeYanBo;
    public GameObject gmeShaoBei;
    public GameObject gmeLiangTong;
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeTianPing;
    public GameObject gmeFenBi;
    public GameObject gmeYanChu;
    public GameObject gmeTimePanel;

    /// <summary>
    /// Set the first time the time panel is shown, so SetActive(true) runs only once.
    /// </summary>
    bool hasShow;

    LabObjectChem labYanBo;
    LabObjectChem labShaoBei;

    LabObjectChem labLiangTong;

    LabObjectChem labShiJiPing1;
    LabObjectChem labShiJiPingDiGuan1;
    LabObject labTianPing, labFenBi;
    GameObject gmeSuiYe;
    GameObject gmeYanMoJB;
    GameObject gmeYanMoYe;
    GameObject gmeCanLiuYe;
    Material materialCanLiuYe;
    Color startColor;
    /// <summary>
    /// Seconds spent in the CheckYanBo condition. Values between 0 and 2 add reagent in Update.
    /// Passing 2 finishes the change and resets the timer to 0.
    /// </summary>
    float timer;
    Material material;
    /// <summary>
    /// Texture scroll offset for gmeFenBi's material, kept between 0 and 1.
    /// </summary>
    float offsetY;
    /// <summary>
    /// Prompt step, from 0 to 3. Each step waits for one condition in Update and then shows its
    /// message.
    /// </summary>
    int state;
    bool isFirstUpdate;
    void Start()
    {
        // These camera settings fill slot 1 and must be in place before initCamrea applies slot 1
        // to TopCamera.
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.02f, 0.3f, -0.77f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.02f, 0.24f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("TopCamera").GetComponent<Camera>(), 1);
        // CXSY later reloads the scene by this name.
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(69890);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141166);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141194);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141280);

        foreach (LabObject lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeYanBo)
            {
                // Writes -1 to menu entries from index 2 up, leaving entries 0 and 1 unchanged.
                // The gmeShaoBei branch marks every entry.
                for (int i = 2; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = -1;
                }
                labYanBo = lab as LabObjectChem;
                gmeSuiYe = Lab3D.GetChildGameObjectByName(gmeYanBo, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141308));
                gmeYanMoJB = Lab3D.GetChildGameObjectByName(gmeYanBo, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(123134));
                gmeYanMoYe = Lab3D.GetChildGameObjectByName(gmeYanBo, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141120));
                gmeCanLiuYe = Lab3D.GetChildGameObjectByName(gmeYanBo, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141322));
                // The material instance and its color are kept so CheckYanBo can change the alpha
                // later.
                materialCanLiuYe = gmeCanLiuYe.GetComponent<MeshRenderer>().material;
                startColor = materialCanLiuYe.color;
            }
            else if (lab.gmeObj == gmeShaoBei)
            {
                for (int i = 0; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = -1;
                }
                labShaoBei = lab as LabObjectChem;
            }
            else if (lab.gmeObj == gmeLiangTong)
            {
                for (int i = 2; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = -1;
                }
                labLiangTong = lab as LabObjectChem;
            }
            else if (lab.gmeObj == gmeFenBi)
            {
                labFenBi = lab;
                // Taken from the first MeshRenderer among gmeFenBi's children. This is the
                // material whose texture offset Update scrolls.
                material = gmeFenBi.GetComponentInChildren<MeshRenderer>().material;
            }
            else if (lab.gmeObj == gmeShiJiPing1)
            {
                for (int i = 2; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = -1;
                }
                labShiJiPing1 = lab as LabObjectChem;
                // Pre-fills the bottle with 60 ml of the reagent keyed 93414. The dropper below
                // gets 2 ml of the same reagent.
                labShiJiPing1.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93414), 60);
                labShiJiPing1.labRongQi.speedXiShuQD = 3;
            }
            else if (lab.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = lab as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93414), 2);
            }
            else if (lab.gmeObj == gmeTianPing)
            {
                labTianPing = lab;
            }
        }
        // Hidden until Update sees that the link and position conditions hold.
        gmeTimePanel.SetActive(false);
        _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107238), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141342));
        Lab3D.mouseState = 0;
    }
    void Update()
    {
        // The code treats a GetYPIndex result of -1 as absent. Steps advance in order: gmeSuiYe
        // appears, then gmeYanMoYe appears, then the beaker holds reagent 141484.
        if (state == 0)
        {
            if (gmeSuiYe.activeSelf)
            {
                _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141386));
                state = 1;
            }
        }
        else if (state == 1)
        {
            if (gmeYanMoYe.activeSelf)
            {
                _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107412), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141440));
                state = 2;
            }
        }
        else if (state == 2)
        {
            if (labShaoBei.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141484)) != -1)
            {
                // Step 3 is reached only when gmeYanMoYe also compares equal to null.
                if (gmeYanMoYe == null)
                {
                    _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107452), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141502));
                    state = 3;
                }
            }
        }

        if (isFirstUpdate)
        {
            labTianPing.floatDates[2] = 0.0095f;
            isFirstUpdate = false;
        }

        CheckYanBo(labYanBo);

        // For example, at 60 frames per second CheckYanBo adds about 0.0167 per frame, so the swap
        // happens after just over 2 seconds. Before that, about 1 ml of reagent 141484 is added
        // per second, roughly 2 ml in total. The swap shows gmeYanMoYe, hides gmeSuiYe and
        // gmeYanMoJB, and brings gmeYanChu back beside the dish at y 0, z 0.
        if (timer > 2)
        {
            gmeYanMoYe.SetActive(true);
            gmeSuiYe.SetActive(false);
            gmeYanMoJB.SetActive(false);
            gmeYanChu.transform.position = new Vector3(gmeYanBo.transform.position.x + 0.1f, 0, 0);
            timer = 0;
        }
        else if (timer > 0)
        {
            labYanBo.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141484), 1 * Time.deltaTime);
        }

        if (labShaoBei.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141484)) != -1)
        {
            // Scrolling needs more than one link on gmeFenBi. While no mouse mode is active, it
            // counts as in place. Otherwise its y must be below 0.004.
            if (labFenBi.linkedTos.Count > 1)
            {
                bool inPlace = true;
                if (Lab3D.mouseState != 0)
                {
                    Vector3 pos = gmeFenBi.transform.position;
                    inPlace = pos.y < 0.004f;
                }
                if (inPlace)
                {
                    if (!hasShow)
                    {
                        gmeTimePanel.SetActive(true);
                        hasShow = true;
                    }
                    // Adds 0.1 per second, so the offset reaches 1 after about 10 seconds. The
                    // else branch clamps any overshoot back to 1.
                    if (offsetY < 1)
                    {
                        offsetY += 0.1f * Time.deltaTime;
                    }
                    else
                    {
                        offsetY = 1;
                    }
                    material.SetTextureOffset(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32466), new Vector2(0, offsetY));
                }
            }
        }

        // Runs last, after the positions above have been set this frame.
        LimitPos();
    }

    /// <summary>
    /// Does anything only while gmeSuiYe is active and the dish holds more than 9.5 ml of reagent
    /// 93414. Each such frame it shows gmeYanMoJB and gmeCanLiuYe, moves gmeYanChu far away to (0,
    /// 100, 100), advances timer, and shrinks gmeSuiYe by 0.3 per second on each axis.
    /// </summary>
    void CheckYanBo(LabObjectChem lab)
    {
        int index = lab.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93414));
        if (gmeSuiYe.activeSelf)
        {
            if (index != -1)
            {
                if (lab.chemContainer.yp_tiji[index] > 9.5f)
                {
                    gmeYanMoJB.SetActive(true);
                    gmeCanLiuYe.SetActive(true);
                    gmeYanChu.transform.position = new Vector3(0, 100, 100);
                    timer += Time.deltaTime;
                    gmeSuiYe.transform.localScale -= Vector3.one * Time.deltaTime * 0.3f;
                    // Color.Lerp clamps t to 1, so t = 2 gives exactly startColor with alpha set
                    // to 1.
                    materialCanLiuYe.color = Color.Lerp(startColor, new Color(startColor.r, startColor.g, startColor.b, 1), 2);
                }
            }
        }
    }

    /// <summary>
    /// Pushes gmeLiangTong, gmeFenBi and gmeYanChu to dish x + 0.1 (and z 0) whenever one of them
    /// is within 0.1 of the dish in x and lower than y 0.04. For example, with the dish at x 0.2,
    /// an object at x 0.25, y 0.02 moves to x 0.3. Nothing moves while the dish is in its isQingDao
    /// state or is being held in mouse mode 1.
    /// </summary>
    void LimitPos()
    {
        if (labYanBo.labRongQi.isQingDao)
        {
            return;
        }

        if (Lab3D.mouseState == 1 && gmeYanBo.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            return;
        }

        // Skipped while gmeLiangTong is in its own isQingDao state.
        if (!labLiangTong.labRongQi.isQingDao)
        {
            Vector3 posLiangTong = gmeLiangTong.transform.position;
            if (Mathf.Abs(posLiangTong.x - gmeYanBo.transform.position.x) < 0.1f)
            {
                if (gmeLiangTong.transform.position.y < 0.04f)
                {
                    gmeLiangTong.transform.position = new Vector3(gmeYanBo.transform.position.x + 0.1f, gmeLiangTong.transform.position.y, 0);
                }
            }
        }

        // Skipped only while gmeFenBi itself is being held in mouse mode 1.
        if (Lab3D.mouseState != 1 || gmeFenBi.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            Vector3 posFenBi = gmeFenBi.transform.position;
            if (Mathf.Abs(posFenBi.x - gmeYanBo.transform.position.x) < 0.1f)
            {
                if (gmeFenBi.transform.position.y < 0.04f)
                {
                    gmeFenBi.transform.position = new Vector3(gmeYanBo.transform.position.x + 0.1f, gmeFenBi.transform.position.y, 0);
                }
            }
        }

        Vector3 rot = gmeYanChu.transform.localEulerAngles;
        // Checked only when gmeYanChu's local x rotation is positive. Returning here ends
        // LimitPos, since this is its last check.
        if (rot.x > 0)
        {
            if (Lab3D.mouseState == 1 && gmeYanChu.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            {
                return;
            }
            Vector3 posYanChu = gmeYanChu.transform.position;
            if (Mathf.Abs(posYanChu.x - gmeYanBo.transform.position.x) < 0.1f)
            {
                if (gmeYanChu.transform.position.y < 0.04f)
                {
                    gmeYanChu.transform.position = new Vector3(gmeYanBo.transform.position.x + 0.1f, gmeYanChu.transform.position.y, 0);
                }
            }
        }
    }

    /// <summary>
    /// 重新实验
    /// </summary>
    public void CXSY()
    {
        // Clears the links and calls Lab3D.Init1 before reloading the scene named in Start, which
        // runs this script's setup again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }


}
