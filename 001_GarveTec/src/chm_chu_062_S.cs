/*
 * Runs a chemistry lab scene. Start configures the camera and scene identifiers, links each
 * assigned GameObject to its lab object, gives two containers their starting contents and limits
 * context menus. Update runs two state machines. The first, driven by state, keeps the H2O in the
 * gmeLiangTong container at a target volume (47, then 25) by sending any excess to the
 * gmeShaoBeiH2O container. The second, driven by StateShaoBei, watches the two containers in
 * _gmeShaoBei for one holding 47 of H2O that is pouring into the other, and tops it back up to
 * 23.5. TmpLab and TmpGme share the same downward raycast to find the container under a pouring
 * one.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class chm_chu_062_S : MonoBehaviour
{
    /// <summary>
    /// _ShaoBeiH2O keeps the start position of gmeShaoBeiH2O; ShaoBeiPos reuses its y and z when it
    /// moves that object.
    /// </summary>
    Vector3 _ShaoBeiH2O, _ShaoBeiB;
    public GameObject gmeShaoBeiA;
    public GameObject gmeShaoBeiB;
    public GameObject gmeShaoBeiH2O;
    public GameObject gmeLiangTong;
    public GameObject gmeShaoBeiC;
    public GameObject gmeGuangKouPing;
    public GameObject gmeXiKouPingA;
    public GameObject gmeXiKouPingB;
    public GameObject gmeYaoChi;
    public GameObject gmeYan;
    /// <summary>
    /// Resolved in Start by matching each lab object's gmeObj. A field stays null if no lab object
    /// matches.
    /// </summary>
    LabObjectChem LabShaoBeiA;
    LabObjectChem LabShaoBeiB;
    LabObjectChem LabShaoBeiH2O;
    LabObjectChem LabLiangTong;
    LabObjectChem LabShaoBeiC;
    LabObjectChem LabGuangKouPing ;
    LabObjectChem LabXiKouPingA ;
    LabObjectChem LabXiKouPingB;

    /// <summary>
    /// Holds gmeShaoBeiB at index 0 and gmeShaoBeiC at index 1. _ShaoBeii indexes it, and
    /// _CanBeQinDao stays true once set because nothing in this class clears it.
    /// </summary>
    GameObject[] _gmeShaoBei;
    int _ShaoBeii;
    bool _CanBeQinDao;
    void Start()
    {
        // These fill camera slot 1, so they must be set before initCamrea is called with slot 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0,0.1f,0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "Scene_chu_062";
        Lab3D.currentSceneTitleName = "铝热反应";
        Lab3D.currentSceneNotesName = "Scene_01_chu_062";
        Lab3D.titleNamePY = "062";
        // Hidden until OnButtonAdd3gNaClDown shows it.
        gmeYaoChi.SetActive(false);
        // Captured before anything moves, so later placement uses the scene's original y and z.
        _ShaoBeiH2O = gmeShaoBeiH2O.transform.position;
        _ShaoBeiB = gmeShaoBeiB.transform.position;

        // The else-if chain gives each item at most one role. The menu trimming after the chain
        // applies to every menu-enabled item.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShaoBeiA)
            {
                LabShaoBeiA= (item as LabObjectChem);
                LabShaoBeiA.labRongQi.speedXiShuQD = 4.5f;
                // 1.0f / 1000f is a dissolve rate of 0.001. Beakers A, B and C share this rate and
                // the 4.5 speed factor.
                LabShaoBeiA.chemContainer.rongJieSpeed = 1.0f / 1000f;
                LabShaoBeiA.chemContainer.isDissolving = true;
            }
            else if (item.gmeObj == gmeShaoBeiB)
            {
                LabShaoBeiB = (item as LabObjectChem);
                LabShaoBeiB.labRongQi.speedXiShuQD = 4.5f;
                LabShaoBeiB.chemContainer.rongJieSpeed = 1.0f / 1000f;
                LabShaoBeiB.chemContainer.isDissolving = true;
            }
            else if (item.gmeObj == gmeShaoBeiH2O)
            {
                LabShaoBeiH2O = (item as LabObjectChem);
                LabShaoBeiH2O.chemContainer.AddYP_By_g("H2O", 90f);
                LabShaoBeiH2O.labRongQi.speedXiShuQD = 4.5f;

            }
            else if (item.gmeObj == gmeLiangTong)
            {
                LabLiangTong = (item as LabObjectChem);
                // Disables gmeLiangTong's menu entries from index 3 up, so entries 0 to 2 stay
                // usable. The general rule below is skipped for it because that rule would also
                // disable entry 2.
                for (int i = 3; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = 0;
                }
            }
            else if (item.gmeObj == gmeShaoBeiC)
            {
                LabShaoBeiC = (item as LabObjectChem);
                LabShaoBeiC.labRongQi.speedXiShuQD = 4.5f;
                LabShaoBeiC.chemContainer.rongJieSpeed = 1.0f / 1000f;
                LabShaoBeiC.chemContainer.isDissolving = true;
            }
            else if (item.gmeObj == gmeGuangKouPing)
            {
                LabGuangKouPing = (item as LabObjectChem);
                LabGuangKouPing.chemContainer.AddYP_By_g("ALCl3", 100f);
            }
            else if (item.gmeObj == gmeXiKouPingA)
            {
                LabXiKouPingA = (item as LabObjectChem);
            }
            else if (item.gmeObj == gmeXiKouPingB)
            {
                LabXiKouPingB = (item as LabObjectChem);
            }

            if (item.isMenuEnable && item.gmeObj != gmeLiangTong)
            {
                // Every other menu-enabled object keeps only entries 0 and 1.
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = 0;
                }
            }
        }
        // Update loops over exactly these two entries, and isUnder compares against both indices.
        _gmeShaoBei = new GameObject[2];
        _gmeShaoBei[0] = gmeShaoBeiB;
        _gmeShaoBei[1] = gmeShaoBeiC;
    }
    bool isAdding;
    float fAdded = 0f;

    /// <summary>
    /// Resets the running amount, shows gmeYaoChi and tells Lab3D that the mouse is controlling a
    /// button.
    /// </summary>
    public void OnButtonAdd3gNaClDown()
    {
        isAdding = true;
        fAdded = 0f;
        gmeYaoChi.SetActive(true);
        Lab3D.isMouseCtrlButton = true;
    }
    /// <summary>
    /// Clears links and resets Lab3D state before reloading the scene, so Start runs again on fresh
    /// objects.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_chu_062");
    }
    /// <summary>
    /// state 1 trims gmeLiangTong's H2O to 47, state 2 waits for it to empty, state 3 trims it to
    /// 25, and state 4 ends the sequence.
    /// </summary>
    int state=0;
    int StateShaoBei;
    private void Update()
    {
        if(state == 1)
        {
            // ShaoBeiPos compares H2O mass (yp_zhiliang), while the loop below uses volume
            // (yp_tiji).
            ShaoBeiPos(47f);
            for (int i = 0; i < LabLiangTong.chemContainer.yp.Count; i++)
            {
                if (LabLiangTong.chemContainer.yp[i].symbol == "H2O")
                {
                    // For example, a volume of 50 sends 3 to gmeShaoBeiH2O. The state advances
                    // only on a frame where the volume equals 47f exactly.
                    if (LabLiangTong.chemContainer.yp_tiji[i] > 47f)
                    {
                        float added;
                        added = LabLiangTong.chemContainer.yp_tiji[i] - 47f;
                        LabRongQi.SendYaoPin("Fe2O3", LabLiangTong.chemContainer, LabShaoBeiH2O.chemContainer, added);
                    }
                    else if (LabLiangTong.chemContainer.yp_tiji[i] == 47f)
                    {
                        state = 2;
                    }
                }
            }
        }
        else if (state == 2)
        {
            // Moves on only when an H2O entry reads exactly 0. If H2O leaves yp entirely, the
            // state stays at 2.
            for (int i = 0; i < LabLiangTong.chemContainer.yp.Count; i++)
            {
                if (LabLiangTong.chemContainer.yp[i].symbol == "H2O" && LabLiangTong.chemContainer.yp_tiji[i] == 0f)
                {
                    state = 3;
                }
            }
        }
        else if (state == 3)
        {
            ShaoBeiPos(25f);
            for (int i = 0; i < LabLiangTong.chemContainer.yp.Count; i++)
            {
                if (LabLiangTong.chemContainer.yp[i].symbol.Equals("CuCl2") && LabLiangTong.chemContainer.yp_tiji[i] > 0.1f)
                {
                    // Returns from Update itself, so while CuCl2 volume is above 0.1 the
                    // StateShaoBei block is skipped for that frame too.
                    return;
                }
                else if (LabLiangTong.chemContainer.yp[i].symbol == "H2O")
                {
                    if (LabLiangTong.chemContainer.yp_tiji[i] > 25f)
                    {
                        float added;
                        added = LabLiangTong.chemContainer.yp_tiji[i] - 25f;
                        LabRongQi.SendYaoPin("Fe2O3", LabLiangTong.chemContainer, LabShaoBeiH2O.chemContainer, added);
                    }
                    else if (LabLiangTong.chemContainer.yp_tiji[i] == 25f)
                    {
                        state = 4;
                    }
                }
            }
        }

        if (StateShaoBei == 1)
        {
            float fTiJi = 0f;
            for (int i = 0; i < 2; i++)
            {
                LabObjectChem labShaoBei = Lab3D.FindLabObjectByGameObject(_gmeShaoBei[i]) as LabObjectChem;
                for (int a = 0; a < labShaoBei.chemContainer.yp.Count; a++)
                {
                    if (labShaoBei.chemContainer.yp[a].symbol == "H2O")
                    {
                        // Accepts 47 within 0.001. If both beakers match, the later index wins.
                        if (Mathf.Abs(labShaoBei.chemContainer.yp_tiji[a] - 47f) <= 0.001f)
                        {
                            _CanBeQinDao = true;
                            _ShaoBeii = i;
                        }
                    }
                }
            }

            if (_CanBeQinDao)
            {
                // labQingDao is the beaker holding 47. labJieShou is the upright container under
                // its pour point, or null if there is none.
                LabObjectChem labQingDao = Lab3D.FindLabObjectByGameObject(_gmeShaoBei[_ShaoBeii]) as LabObjectChem;
                LabObjectChem labJieShou = TmpLab(labQingDao);
                bool isUnder = false;
                // TmpGme rejects the pouring beaker by name, so a match here means it is pouring
                // into the other beaker in _gmeShaoBei.
                if (TmpGme(labQingDao) == _gmeShaoBei[0])
                {
                    isUnder = true;
                }
                else if (TmpGme(labQingDao) == _gmeShaoBei[1])
                {
                    isUnder = true;
                }

                if (isUnder)
                {
                    for (int a = 0; a < labQingDao.chemContainer.yp.Count; a++)
                    {
                        if (labQingDao.chemContainer.yp[a].symbol == "H2O")
                        {
                            fTiJi = labQingDao.chemContainer.yp_tiji[a];
                        }
                    }
                    // For example, if 20 remains, fBack is 3.5 and is sent from the receiver back
                    // to the pourer. The pourer then ends at 23.5 and is moved 0.127 along x from
                    // the receiver, at y = 0.
                    if (fTiJi < 23.5f)
                    {
                        float fBack = 23.5f - fTiJi;
                        if (labQingDao != null && labJieShou != null)
                        {
                            LabRongQi.SendYaoPin("Fe2O3", labJieShou.chemContainer, labQingDao.chemContainer, fBack);
                        }
                        _gmeShaoBei[_ShaoBeii].transform.position = new Vector3(TmpGme(labQingDao).transform.position.x + 0.127f, 0f, _gmeShaoBei[_ShaoBeii].transform.position.z);
                        // Setting StateShaoBei to 2 stops this check from running again.
                        StateShaoBei = 2;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame in states 1 and 3. When gmeLiangTong's H2O mass exceeds zhiliang, it moves
    /// gmeShaoBeiH2O beside gmeLiangTong, clears the pour and tilt flags, forces a redraw and hides
    /// the menu.
    /// </summary>
    private void ShaoBeiPos(float zhiliang)
    {
        for (int a = 0; a < LabLiangTong.chemContainer.yp.Count; a++)
        {
            if (LabLiangTong.chemContainer.yp[a].symbol == "H2O")
            {
                if (LabLiangTong.chemContainer.yp_zhiliang[a] > zhiliang)
                {
                    gmeShaoBeiH2O.transform.position = new Vector3(gmeLiangTong.transform.position.x + 0.127f, _ShaoBeiH2O.y, _ShaoBeiH2O.z);
                    LabLiangTong.labRongQi.isQingDao = false;
                    LabLiangTong.labRongQi.isDaoZhi = false;
                    LabLiangTong.labRongQi.isReDrawAll = true;
                    LabLiangTong.labMenu.isShowing = false;
                }
            }
        }
    }

    /// <summary>
    /// Returns null for a sealed (isMiFeng) container or one not pouring. Otherwise it casts a
    /// 0.5-unit ray straight down from the world-space pour point, only when iPlayStation is 1. A
    /// hit's root object is rejected if it is the caller itself (by name), sealed, pouring, or
    /// tilted about z by 1 degree or more.
    /// </summary>
    LabObjectChem TmpLab(LabObjectChem labObj)
    {
        if (labObj.chemContainer.isMiFeng)
            return null;
        if (!labObj.labRongQi.isQingDao)
            return null;

        Vector3 pFrom;

        pFrom = labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint);
        Ray ray = new Ray(pFrom, Vector3.down);
        RaycastHit hit = new RaycastHit();
        int layerMask;
        GameObject gmeBreaker;
        Vector3 euler;
        LabObjectChem labBreaker;

        if (Lab3D.iPlayStation == 1)
        {
            // Builds a bitmask with only that layer's bit set, so the ray ignores every other
            // layer.
            layerMask = 1 << LayerMask.NameToLayer("TmpInvisibleObject");
            if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
            {
                gmeBreaker = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                if (gmeBreaker.name == labObj.name)
                    return null;

                labBreaker = Lab3D.FindLabObjectByGameObject(gmeBreaker) as LabObjectChem;
                if (labBreaker.chemContainer.isMiFeng)
                    return null;
                if (labBreaker.labRongQi.isQingDao)
                    return null;
                euler = gmeBreaker.transform.eulerAngles;
                // eulerAngles.z lies in 0 to 360, so a slight negative tilt reads near 360 and is
                // also rejected.
                if (Mathf.Abs(euler.z) < 1f)
                    return labBreaker;
            }
        }

        return null;
    }
    /// <summary>
    /// Follows the same checks as TmpLab but returns the hit's root GameObject instead of its lab
    /// object. The two methods must change together or Update's isUnder test and labJieShou could
    /// disagree.
    /// </summary>
    GameObject TmpGme(LabObjectChem labObj)
    {
        if (labObj.chemContainer.isMiFeng)
            return null;
        if (!labObj.labRongQi.isQingDao)
            return null;

        Vector3 pFrom;

        pFrom = labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint);
        Ray ray = new Ray(pFrom, Vector3.down);
        RaycastHit hit = new RaycastHit();
        int layerMask;
        GameObject gmeBreaker;
        Vector3 euler;
        LabObjectChem labBreaker;

        if (Lab3D.iPlayStation == 1)
        {
            layerMask = 1 << LayerMask.NameToLayer("TmpInvisibleObject");
            if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
            {
                gmeBreaker = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                if (gmeBreaker.name == labObj.name)
                    return null;

                labBreaker = Lab3D.FindLabObjectByGameObject(gmeBreaker) as LabObjectChem;
                if (labBreaker.chemContainer.isMiFeng)
                    return null;
                if (labBreaker.labRongQi.isQingDao)
                    return null;
                euler = gmeBreaker.transform.eulerAngles;
                if (Mathf.Abs(euler.z) < 1f)
                    return gmeBreaker;
            }
        }

        return null;
    }
}
