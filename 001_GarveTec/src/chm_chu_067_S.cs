/*
 * Sets up a pouring exercise with four lab containers and, each frame, moves liquid between two
 * beakers and shows hints based on where and what is being poured. Start configures the camera and
 * scene names, matches each entry of Lab3D.labObjs to one of the four assigned GameObjects, and
 * seeds two of them with liquid. Update then handles three cases in turn: pouring from gmeH2O into
 * gmeShaoBei_1, pouring from gmeH2SO4, and steadily draining labShaoBei_2 while its temperature is
 * exactly 100. Start must run first, because Update relies on all four lab fields it assigns.
 */
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_067_S : MonoBehaviour {
    public GameObject gmeH2SO4;
    public GameObject gmeH2O;
    public GameObject gmeShaoBei_1;
    public GameObject gmeShaoBei_2;
    private LabObjectChem labH2SO4;
    private LabObjectChem labH2O;

    private LabObjectChem labShaoBei_1;
    private LabObjectChem labShaoBei_2;
    public UnityEngine.UI.Text TiShi_text;

    public GameObject gmeBoLiBang;

    private float old_h2o_shaobei;


    // Use this for initialization
    void Start() {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80 / 255f, 80f / 255f, 255f / 255f);
        // Finds the camera by name and initialises it as camera slot 1, using the position,
        // look-at point and field of view set just above.
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93900);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93926);

        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93942);

		Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94028);

		foreach (LabObject tmplabObj in Lab3D.labObjs) {
            if (tmplabObj.gmeObj == gmeH2SO4) {
                labH2SO4 = tmplabObj as LabObjectChem;

                // Both added substances go into the same container; UpdateH2SO4_ND later measures
                // the second symbol's share of the total mass.
                labH2SO4.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 100f);
                labH2SO4.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92630), 9.2f);
                labH2SO4.labRongQi.speedXiShuQD = 5;
            }
            else if (tmplabObj.gmeObj == gmeH2O) {
                labH2O = tmplabObj as LabObjectChem;
                labH2O.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 100f);
            } else if(tmplabObj.gmeObj == gmeShaoBei_1) {
                labShaoBei_1 = tmplabObj as LabObjectChem;
                labShaoBei_1.isMenuEnable = false;
            } else if (tmplabObj.gmeObj == gmeShaoBei_2) {
                labShaoBei_2 = tmplabObj as LabObjectChem;
                labShaoBei_2.isMenuEnable = false;
            }
        }

		// Uses labH2SO4's menu count for both menus, and zeroes every state from index 2 upward;
		// entries 0 and 1 keep their state.
		for( int i = 2; i < labH2SO4.labMenu.iCount; i ++ ) {
            labH2SO4.labMenu.iMenuState[i] = 0;
            labH2O.labMenu.iMenuState[i] = 0;
		}

		// Hides the hint panel two levels above the text; the hint branches in Update show it
		// again.
		TiShi_text.transform.parent.parent.gameObject.SetActive(false);

        Lab3D.mouseState = 0;
	}
    /// <summary>
    /// Returns the mass of the second symbol added in Start divided by the container's total mass,
    /// e.g. 46 of 50 gives 0.92. If the symbol is absent the result is 0; a total of 0 gives NaN or
    /// infinity under float division.
    /// </summary>
    float UpdateH2SO4_ND(LabObjectChem tmplabObj) {
        float s = 0f;
        for (int i = 0; i < tmplabObj.chemContainer.yp.Count; i++) {
            if (tmplabObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92630)) {
                s = tmplabObj.chemContainer.yp_zhiliang[i];
                break;
            }
        }
        return s / tmplabObj.chemContainer.all_zhi_liang;
    }
    /// <summary>
    /// ShaoBei_1's volume when the current pour began hitting the target layer; 0 means no pour is
    /// being tracked.
    /// </summary>
    float old_liquid;

	// Update is called once per frame
	void Update () {
		if (labH2O.labRongQi.isQingDao) {
            if (labH2O.chemContainer.liquidV > 0) {
                Vector3 h2oPoint = labH2O.gmeObj.transform.TransformPoint(labH2O.labRongQi.qingDaoPoint);
                Ray ray = new Ray(h2oPoint, Vector3.down);
                int layerMask = 1 << LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2272));
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 0.5f, layerMask)) {
                    // Captured only while old_liquid is 0, so an empty beaker is re-captured every
                    // frame.
                    if (old_liquid == 0) {
                        old_liquid = labShaoBei_1.chemContainer.liquidV;
                    }

                    GameObject gme = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);

                    if (gme.name == gmeShaoBei_1.name) {
                        float nd = UpdateH2SO4_ND(labShaoBei_1);

                        if (nd > 0.8f) {
                            // Sends only the volume ShaoBei_1 gained during this pour, e.g. 23 now
                            // minus 20 at start sends 3.
                            LabRongQi.SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labShaoBei_1.chemContainer, labShaoBei_2.chemContainer, labShaoBei_1.chemContainer.liquidV - old_liquid);

                            // Places ShaoBei_2 2 mm below the liquid surface in ShaoBei_1, at z 0.
                            labShaoBei_2.gmeObj.transform.position = new Vector3(gmeShaoBei_2.transform.position.x, gmeShaoBei_1.transform.position.y + labShaoBei_1.labRongQi.liquidHeight - 0.002f, 0f);
                            // The temperature of exactly 100 is what enables the drain at the end
                            // of Update.
                            labShaoBei_2.chemContainer.wendu = 100f;

                            TiShi_text.transform.parent.parent.gameObject.SetActive(true);
                            TiShi_text.text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94044);

                            // Nudges the poured container up and right every frame this branch
                            // runs.
                            labH2O.gmeObj.transform.position += new Vector3(0.05f, 0.05f, 0f);
                        } else {
                            labShaoBei_2.gmeObj.transform.position = new Vector3(gmeShaoBei_2.transform.position.x, gmeShaoBei_1.transform.position.y + labShaoBei_1.labRongQi.liquidHeight - 0.002f, 0f);
                            labShaoBei_2.chemContainer.wendu = 20f;

                            // Above 4, it returns a per-second fraction, e.g. 10 at a 0.02 s frame
                            // sends 0.2; at 4 or below it returns everything at once.
                            if (labShaoBei_2.chemContainer.liquidV > 4f) {
                                LabRongQi.SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labShaoBei_2.chemContainer, labShaoBei_1.chemContainer, labShaoBei_2.chemContainer.liquidV * Time.deltaTime);
                            } else if (labShaoBei_2.chemContainer.liquidV > 0f) {
                                LabRongQi.SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labShaoBei_2.chemContainer, labShaoBei_1.chemContainer, labShaoBei_2.chemContainer.liquidV);
                            }
                        }
                    }
                } else {
                    // Resets tracking so the next hit records a fresh starting volume.
                    old_liquid = 0;
                }
            }
		}

        if (labH2SO4.labRongQi.isQingDao) {
            if (labH2SO4.chemContainer.liquidV > 0) {
                Vector3 h2so4Point = labH2SO4.gmeObj.transform.TransformPoint(labH2SO4.labRongQi.qingDaoPoint);
                Ray ray = new Ray(h2so4Point, Vector3.down);
                int layerMask = 1 << LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2272));
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 0.5f, layerMask)) {
                    float nd2 = UpdateH2SO4_ND(labShaoBei_1);

                    // Checks whether the pour point is more than 0.027 to the right of ShaoBei_1
                    // in world x.
                    if (h2so4Point.x - gmeShaoBei_1.transform.position.x > 0.027f) {
                        if (nd2 < 0.85f && labShaoBei_1.chemContainer.liquidV > 2f) {
                            TiShi_text.text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94144);
                            TiShi_text.transform.parent.parent.gameObject.SetActive(true);
                        } else {
                            TiShi_text.transform.parent.parent.gameObject.SetActive(false);
                        }
                    } else {
                        TiShi_text.text = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94182);
                        TiShi_text.transform.parent.parent.gameObject.SetActive(true);
                    }
                } else if (labH2O.gmeObj.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))) {
                    TiShi_text.transform.parent.parent.gameObject.SetActive(false);
                }
            }
        }

        if (labShaoBei_2.chemContainer.liquidV > 0f) {
            if (labShaoBei_2.chemContainer.wendu == 100f) {
                // Passing null as the target removes liquid at 2 per second, e.g. about 0.033 per
                // frame at 60 fps.
                LabRongQi.SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labShaoBei_2.chemContainer, null, 2f*Time.deltaTime);
            }
        }
	}

    /// <summary>
    /// Clears links, reinitialises Lab3D, then reloads the scene by the same name string stored as
    /// currentSceneName in Start.
    /// </summary>
    public void CXSY() {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93900));

    }
}
