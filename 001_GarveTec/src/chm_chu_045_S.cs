/*
 * Runs a Unity lab scene in which a flame at the end of labDaoGuan2 is held inside a tipped-over
 * beaker (gmeShaoBei). Start configures the camera and scene names, binds the scene's LabObjects
 * to the assigned GameObjects and loads their containers, and caches the beaker's particle
 * children. Update moves through testStep 1 (tip the beaker, wait for the flame inside it and for
 * water to collect) and testStep 2 (turn it upright and re-enable its menu). On every frame it
 * also converts any CO2 in the beaker into H2O. LateUpdate drives the flame's size from
 * labYaSuoQiPing.fSwitch2 and animates the droplet and mist particle systems depending on which
 * container holds the flame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class chm_chu_045_S : MonoBehaviour
{
    public GameObject gmeJiQiPing;
    public GameObject gmeYaSuoQiPing;
    public GameObject gmeDaoGuan1;
    public GameObject gmeDaoGuan2;
    public GameObject gmeShaoBei;
    public GameObject gmeXiKouPing;
    /// <summary>
    /// Set in Start by matching each Lab3D.labObjs entry's gmeObj against the public GameObjects; a
    /// GameObject that matches no entry leaves its field null.
    /// </summary>
    private LabObjectChem labJiQiPing;
    private LabObjectChem labYaSuoQiPing;
    private LabObjectChem labShaoBei;
    private LabObjectChem labXiKouPing;
    private LabObject labDaoGuan1;
    private LabObject labDaoGuan2;
    private GameObject gmeFireCH4;
    private ParticleSystem psFireCH4;
    /// <summary>
    /// Previous and current fSwitch2 values, compared so the flame's startSize is rewritten only
    /// when the valve setting changes.
    /// </summary>
    private float oldSwitchSize, newSwitchSize;
    private GameObject ShuiDi;
    private ParticleSystem PsShuiDi;
    private GameObject gmePs;
    /// <summary>
    /// Buffer sized in Start to the droplet system's maxParticles, so GetParticles can fill it
    /// without reallocating.
    /// </summary>
    private ParticleSystem.Particle[] arrPar;

    /// <summary>
    /// Holds timestamps for the branch where the flame is outside the beaker; it is cleared and
    /// then given one entry on each of those frames.
    /// </summary>
    private List<float> _time = new List<float>();
    private int arrCount;
    public float speed;
    /// <summary>
    /// Target z that droplet particles are lerped toward in LateUpdate.
    /// </summary>
    public float Z;
    private GameObject PsShaoBeiBi;
    /// <summary>
    /// The four mist particle objects under PsShaoBeiBi, filled in Start in a fixed order and all
    /// given the same playback speed together.
    /// </summary>
    private GameObject[] _PsShuiWu = new GameObject[4];
    private float _CurrentTime;
    private bool isStartGet;
    /// <summary>
    /// 0 until Start finishes, then 1 while the beaker is tipped and waiting, and 2 once enough
    /// water has collected.
    /// </summary>
    private int testStep = 0;

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_chu_045_R";
        Lab3D.currentSceneTitleName = "验证燃烧产物二氧化碳";
        Lab3D.currentSceneNotesName = "chm_chu_045";
        Lab3D.titleNamePY = "Yanzheng ranshao chanwu erhuatan";
        // Each matching branch clears or seeds a container, so these amounts are reset every time
        // the scene loads.
        foreach (LabObject a in Lab3D.labObjs)
        {
            if (a.gmeObj == gmeJiQiPing)
            {
                labJiQiPing = a as LabObjectChem;
                labJiQiPing.chemContainer.ClearYP();
                // The CO2 moles come from 0.07 divided by Lab3D.standardV, scaled by 0.9317755.
                labJiQiPing.chemContainer.AddYP(ChemConst.yp_CO2_symbol, 0.07f / Lab3D.standardV * 0.9317755f);
            }
            else if (a.gmeObj == gmeYaSuoQiPing)
            {
                labYaSuoQiPing = a as LabObjectChem;
                labYaSuoQiPing.chemContainer.ClearYP();
                labYaSuoQiPing.chemContainer.AddYP(ChemConst.yp_CO2_symbol, 1);
            }
            else if (a.gmeObj == gmeDaoGuan1)
            {
                labDaoGuan1 = a;
            }
            else if (a.gmeObj == gmeDaoGuan2)
            {
                labDaoGuan2 = a;
                // The flame is a child of the second tube and starts hidden; LateUpdate turns it
                // on only while isDianRaning is set and the valve is open.
                gmeFireCH4 = Lab3D.GetChildGameObjectByName(gmeDaoGuan2, "FireCH4");
                psFireCH4 = gmeFireCH4.GetComponent<ParticleSystem>();
                gmeFireCH4.SetActive(false);
            }
            else if (a.gmeObj == gmeShaoBei)
            {
                labShaoBei = a as LabObjectChem;
                // Menu entries 0 and 1 of the beaker are set to -1 so those actions are not
                // offered.
                labShaoBei.labMenu.iMenuState[0] = -1;
                labShaoBei.labMenu.iMenuState[1] = -1;
            }
            else if (a.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = a as LabObjectChem;
                labXiKouPing.chemContainer.AddYP_By_g(ChemConst.yp_H2O_symbol, 10);
                labXiKouPing.chemContainer.AddYP_By_g(ChemConst.yp_Ca_OH_2_symbol, 40);
                labXiKouPing.labRongQi.speedXiShuQD = 2;
            }
        }
        // Setting the step here means Update's step-1 logic starts only after every reference
        // above has been bound.
        testStep = 1;
        // Reuses an existing hint text under Canvas if there is one; otherwise it creates one from
        // the "Tishi" resource, places it under the object named "Canvas", and empties its text.
        Tishi = Lab3D.GetChildGameObjectStartsWith(Canvas, "Tishi");
        if (Tishi == null)
        {
            Tishi = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Tishi"), new Vector3(0, 38.9f, 0), Quaternion.identity) as GameObject;
            Tishi.name = "Tishi";
            Tishi.transform.parent = UnityEngine.GameObject.Find("Canvas").transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 38.9f, 0);
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0f);
            Tishi.transform.localScale = new Vector3(1, 1, 1);
            Tishi.GetComponent<Text>().text = string.Empty;
        }

        // ShuiDi, gmePs and PsShuiDi all resolve to the same "StopwatchLiquid" child, which serves
        // as the droplet particle system.
        ShuiDi = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "StopwatchLiquid");

        PsShaoBeiBi = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "小烧杯上升水雾透气gmeSRC");

        gmePs = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "StopwatchLiquid");

        PsShuiDi = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "StopwatchLiquid").GetComponent<ParticleSystem>();
        arrPar = new ParticleSystem.Particle[PsShuiDi.maxParticles];
        PsShuiDi.playbackSpeed = 0.007f;
        // The mist parent is hidden here and is shown only after the flame has been in the beaker
        // long enough.
        PsShaoBeiBi.SetActive(false);

        _PsShuiWu[0] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "小烧杯上升小水雾gme");
        _PsShuiWu[1] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "小烧杯上升中水雾gme");
        _PsShuiWu[2] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "小烧杯下降大水雾gme");
        _PsShuiWu[3] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "小烧杯下降水花gme");
    }
    void Update()
    {
        LabObjectChem c;
        float i;
        if (testStep == 1)
        {
            labShaoBei.isMenuEnable = false;
            // Only while the beaker is on the layer named "0": below y 0.1 it is lifted to 0.15,
            // above 0.13 it is rotated to 135° about z, and between those heights nothing happens.
            if (gmeShaoBei.layer == LayerMask.NameToLayer("0"))
            {
                if (gmeShaoBei.GetComponent<Rigidbody>() != null)
                {
                    labShaoBei.isKinematic = true;
                }
                Vector3 p = gmeShaoBei.transform.position;
                if (p.y < 0.1f)
                {
                    iTween.MoveTo(gmeShaoBei, new Vector3(gmeShaoBei.transform.position.x, 0.15f, gmeShaoBei.transform.position.z), 0.5f);
                }
                else if (p.y > 0.13f)
                {
                    iTween.RotateTo(gmeShaoBei, new Vector3(0, 0, 135), 0.5f);
                }
            }
            // Checks which container the flame's world position lies in; a name starting with
            // "小烧杯" counts as the beaker and latches isStartGet.
            c = LabRongQi.WorldPositionInWitchRongQiByHRStep(labDaoGuan2, gmeFireCH4.transform.position, out i);
            if (c != null)
            {
                if (c.name.StartsWith("小烧杯"))
                {
                    isStartGet = true;
                }
            }
            if (isStartGet)
            {
                // Step 2 begins once the beaker holds more than 0.2 of H2O (read from
                // yp_zhiliang); until then the hint prompt stays visible.
                if (labShaoBei.chemContainer.yp_zhiliang[labShaoBei.chemContainer.GetYPIndex("H2O")] > 0.2f)
                {
                    isStartGet = false;
                    testStep = 2;
                    Tishi.SetActive(false);
                }
                else
                {
                    Tishi.SetActive(true);
                    Tishi.GetComponent<Text>().text = "看是否有气泡产生";
                }
            }
        }
        else if (testStep == 2)
        {
            c = LabRongQi.WorldPositionInWitchRongQiByHRStep(labDaoGuan2, gmeFireCH4.transform.position, out i);
            // When the flame has left the beaker, it is rotated back upright and physics resumes;
            // iTween.Stop() is called once the Euler angles are exactly zero.
            if (c == null || !c.name.StartsWith("小烧杯"))
            {
                iTween.RotateTo(gmeShaoBei, new Vector3(0, 0, 0), 0.5f);
                if (gmeShaoBei.GetComponent<Rigidbody>() != null)
                {
                    labShaoBei.isKinematic = false;
                }
                if (gmeShaoBei.transform.eulerAngles == Vector3.zero)
                {
                    iTween.Stop();
                }
            }
            Debug.Log(labShaoBei.isMenuEnable + "        " + labShaoBei.labMenu.iMenuState[2]);
            // The menu is enabled again only after the beaker no longer carries an iTween
            // component, meaning its tween has ended.
            if (gmeShaoBei.GetComponent<iTween>() == null)
            {
                labShaoBei.isMenuEnable = true;
            }
        }

        // Runs every frame in every step: all CO2 moles in the beaker are removed and the same
        // number of moles is added as H2O, e.g. 0.01 mol CO2 becomes 0.01 mol H2O. With no CO2, k
        // stays 0 and both calls add zero.
        float k = 0f;
        if (labShaoBei.chemContainer.GetYPIndex(ChemConst.yp_CO2_symbol) != -1)
        {
            k = labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex(ChemConst.yp_CO2_symbol)];
        }
        labShaoBei.chemContainer.AddYP(ChemConst.yp_CO2_symbol, -k);
        labShaoBei.chemContainer.AddYP("H2O", k);
    }

    void LateUpdate()
    {
        // Below 0.02 the valve counts as closed, so the flame is forced off and the ignition flag
        // is cleared; it has to be relit after the valve reopens.
        if (labYaSuoQiPing.fSwitch2 < 0.02f)
        {
            labDaoGuan2.isDianRaning = false;
            gmeFireCH4.SetActive(false);
        }
        else if (labDaoGuan2.isDianRaning)
        {
            if (!gmeFireCH4.activeInHierarchy)
            {
                gmeFireCH4.SetActive(true);
                // Flame size grows linearly with the valve: fSwitch2 0.88 gives 0.08 and 0.44
                // gives 0.04.
                psFireCH4.startSize = 0.08f * labYaSuoQiPing.fSwitch2 / 0.88f;
            }
        }
        // Everything after this point runs only while the flame is visible.
        if (!gmeFireCH4.activeInHierarchy)
        {
            return;
        }
        newSwitchSize = labYaSuoQiPing.fSwitch2;
        if (newSwitchSize != oldSwitchSize)
        {
            psFireCH4.startSize = 0.08f * newSwitchSize / 0.88f;
        }
        oldSwitchSize = newSwitchSize;

        float f;
        LabObjectChem c = LabRongQi.WorldPositionInWitchRongQiByHRStep(labDaoGuan2, gmeFireCH4.transform.position, out f);
        if (c == null)
        {
            return;
        }
        // Flame inside the beaker: droplets are played and, once 100 or more particles have passed
        // z 0.06, the droplet object is switched off and on again to restart it.
        if (c.name.StartsWith("小烧杯"))
        {
            ShuiDi.SetActive(true);
            PsShuiDi.Play();
            int d = PsShuiDi.GetParticles(arrPar);
            int e = 0;
            for (int a = 0; a < d; a++)
            {
                Vector3 h = arrPar[a].position;
                if (h.z > 0.06f)
                {
                    e++;
                }
            }
            if (e >= 100)
            {
                gmePs.SetActive(false);
                gmePs.SetActive(true);
            }
            // The mist appears once Time.time is more than 7 s past _CurrentTime; it plays at 0.3
            // until the first mist system reaches 980 particles and then slows to 0.05.
            if (Time.time - _CurrentTime > 7f)
            {
                PsShaoBeiBi.SetActive(true);
                float s = _PsShuiWu[0].GetComponent<ParticleSystem>().particleCount;
                if (s < 980)
                {
                    _PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;

                    _PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;

                    _PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;

                    _PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                }
                else
                {
                    _PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                    _PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                    _PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                    _PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                }
            }
            PsShuiDi.playbackSpeed = 0.007f;
            speed = 0.00003f;
            arrCount = PsShuiDi.GetParticles(arrPar);
            Vector3 j = Vector3.zero;
            // Particles beyond z 0.05 are moved to z -10000, and every particle is lerped toward z
            // = Z by a factor of 0.00003; for example z 0.04 with Z 0 moves by 0.0000012 in one
            // frame.
            for (int a = 0; a < arrCount; a++)
            {
                Vector3 m = arrPar[a].position;
                if (m.z > 0.05f)
                {
                    arrPar[a].position = new Vector3(0, 0, -10000);
                }
                Vector3 n = arrPar[a].position;
                j = new Vector3(n.x, n.y, Z);
                arrPar[a].position = Vector3.Lerp(arrPar[a].position, j, speed);
            }
            PsShuiDi.SetParticles(arrPar, arrCount);
            // Emission slows to 0.001 once 100 particles exist, which caps how many droplets build
            // up.
            if (PsShuiDi.particleCount >= 100)
            {
                PsShuiDi.playbackSpeed = 0.001f;
            }
        }
        else
        {
            // Flame in another container: the droplet system's playback speed ends at 0, which
            // freezes the drops.
            _time.Clear();
            PsShuiDi.playbackSpeed = 0.001f;
            _time.Add(Time.time);
            PsShuiDi.playbackSpeed = 0f;
            speed = 0.00007f;
            if (_time[_time.Count - 1] - _time[0] > 10f)
            {
                arrCount = PsShuiDi.GetParticles(arrPar);
                Vector3 p = Vector3.zero;
                // Only even indices are handled. Those with z ≤ 0.025 are lerped; the rest
                // continue only at multiples of 6 with z ≤ 0.035, and otherwise only at multiples
                // of 12. For example, r 6 at z 0.03 moves, r 12 at z 0.04 moves, and r 4 at z 0.03
                // does not.
                for (int r = 0; r < arrCount; r++)
                {
                    if (r % 2 != 0) continue;
                    Vector3 s = arrPar[r].position;
                    if (s.z <= 0.025f)
                    {
                        Vector3 t = arrPar[r].position;
                        if (t.z > 0.05f)
                        {
                            arrPar[r].position = new Vector3(0, 0, -10000);
                        }
                        Vector3 v = arrPar[r].position;
                        p = new Vector3(v.x, v.y, Z);
                        arrPar[r].position = Vector3.Lerp(arrPar[r].position, p, speed);
                    }
                    else
                    {
                        if (r % 3 != 0) continue;
                        Vector3 x = arrPar[r].position;
                        if (x.z <= 0.035f)
                        {
                            Vector3 y = arrPar[r].position;
                            if (y.z > 0.05f)
                            {
                                arrPar[r].position = new Vector3(0, 0, -10000);
                            }
                            Vector3 u = arrPar[r].position;
                            p = new Vector3(u.x, u.y, Z);
                            arrPar[r].position = Vector3.Lerp(arrPar[r].position, p, speed);
                        }
                        else
                        {
                            if (r % 4 != 0) continue;
                            Vector3 h = arrPar[r].position;
                            if (h.z > 0.05f)
                            {
                                // This branch sets z to +10000, whereas the other branches use
                                // -10000.
                                arrPar[r].position = new Vector3(0, 0, 10000);
                            }
                            Vector3 w = arrPar[r].position;
                            p = new Vector3(w.x, w.y, Z);
                            arrPar[r].position = Vector3.Lerp(arrPar[r].position, p, speed);
                        }
                    }
                }
                PsShuiDi.SetParticles(arrPar, arrCount);
            }
        }
    }

    /// <summary>
    /// 体积占比
    /// </summary>
    /// <returns></returns>
    float QiTitiji(ChemContainer ChemContainer, string symbol)
    {
        // Returns the gas volume fraction of the given symbol; if the symbol is absent the
        // numerator is 0, and if it appears more than once the last match wins. For example,
        // yp_tiji 0.2 over all_qiti_tiji 0.8 gives 0.25.
        float yz_tiji = 0f;
        for (int i = 0; i < ChemContainer.yp.Count; i++)
        {
            if (ChemContainer.yp[i].symbol == symbol)
            {
                yz_tiji = ChemContainer.yp_tiji[i];
            }
        }
        float fPersentTiji = yz_tiji / ChemContainer.all_qiti_tiji;
        return fPersentTiji;
    }
    /// <summary>
    /// 二氧化碳占比
    /// </summary>
    /// <param name="chemContainer"></param>
    float CO2Gas(ChemContainer chemContainer)
    {
        // The amount of gas in the container is fMaxV over standardV·0.001, scaled by
        // standardT/wenduK so that a warmer container holds less; only the 0.00031 CO2 share of it
        // is returned. For example, 100 at standard temperature returns 0.031.
        float mass = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
        float O2 = mass * 0.21f;
        float N2 = mass * 0.78f;
        float H2 = mass * 0.0094f;
        float H2O = mass * 0.00029f;
        float CO2 = mass * 0.00031f;
        return CO2;
    }
    float Height(LabObjectChem Labobject)
    {
        bool valueTrue = false;
        float Height = 0;
        int _Count = 0;
        while (_Count < Labobject.chemContainer.yp.Count)
        {
            if (Labobject.chemContainer.yp[_Count].symbol == "H2O")
            {
                // H2O counts as present only when its moles exceed the CO2 share computed by
                // CO2Gas for the same container.
                if (Labobject.chemContainer.yp_mol[_Count] > CO2Gas(Labobject.chemContainer))
                {
                    valueTrue = true;
                }
            }
            _Count++;
        }
        if (valueTrue == true)
        {
            if (Labobject.labRongQi.liquidHeight > 0)
            {
                // The height is the H2O volume fraction times HVStep[HVCount-1, 0], added on top
                // of liquidHeight when that is positive. For example, a fraction of 0.5 with a top
                // step of 0.1 on liquid 0.02 gives 0.07.
                Height = Labobject.labRongQi.liquidHeight + QiTitiji(Labobject.chemContainer, "H2O") * Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0];
            }
            else
            {
                Height = QiTitiji(Labobject.chemContainer, "H2O") * Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0];
            }
            return Height;
        }
        else return 0;
    }

    /// <summary>
    /// Returns H2O moles divided by all_qiti_mol, or 0 when the container lists no H2O.
    /// </summary>
    float fpersent(LabObjectChem Labobject)
    {
        float ypmol = 0f;
        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == "H2O")
            {
                ypmol = Labobject.chemContainer.yp_mol[i];
            }
        }
        float fpersent = ypmol / Labobject.chemContainer.all_qiti_mol;
        return fpersent;
    }
    /// <summary>
    /// Restarts the experiment by calling Lab3D.Init1 and then reloading "chm_chu_045_R", the same
    /// name Start assigns to currentSceneName.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("chm_chu_045_R");
    }
    private GameObject Tishi;
    /// <summary>
    /// Parent searched in Start for an existing "Tishi" hint before a new one is instantiated.
    /// </summary>
    public GameObject Canvas;
}
