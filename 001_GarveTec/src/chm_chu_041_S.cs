/*
 * Drives a Unity lab scene with three beakers, a reagent bottle and three candles. Start sets up
 * the camera and scene names, matches the inspector GameObjects to entries in Lab3D.labObjs, fills
 * beaker C and the bottle, and caches each candle's flame child. Update then runs per frame on
 * that cached state: flames under the bottle's pour point are put out, and beaker A, when held
 * upside down at table height, seals its container, can lower candles beneath it and draws down
 * one gas while a lit candle is inside. CXSY reloads the scene, and the remaining helpers compute
 * gas fractions and heights from a container.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_041_S : MonoBehaviour
{

    public GameObject gmeShaoBeiA;
    public GameObject gmeShaoBeiB;
    public GameObject gmeShaoBeiC;
    public GameObject gmeShiJiPing;
    public GameObject gmeLaZhuA;
    public GameObject gmeLaZhuB;
    public GameObject gmeLaZhuC;

    /// <summary>
    /// Flame children of candles A, B and C, found by name prefix in Start; Update stops their
    /// ParticleSystem.
    /// </summary>
    GameObject gmeAFire; //A点火焰
    GameObject gmeBFire; //B点火焰
    GameObject gmeCFire; //C点火焰
    GameObject BiaoQian;

    LabObjectChem LabShaoBeiA; //烧杯
    LabObjectChem LabShaoBeiB; //烧杯
    LabObjectChem LabShaoBeiC; //烧杯
    LabObjectChem LabShiJiPing;//试剂瓶
    List<GameObject> _LaZhu = new List<GameObject>();  //list蜡烛的Gameobject
    List<GameObject> _ShaoBei = new List<GameObject>();
    /// <summary>
    /// The bottle's liquid volume from the previous frame; zero means no baseline yet.
    /// </summary>
    float _oldtiji;

    void Start()
    {
        // Camera 1 sits slightly above the bench and 0.65 units in front of it, looking at a point
        // 0.1 units up.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);

        //镜头1
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);

        //main摄像机
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91464);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91490);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91504);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91590);

        // Start must find matching entries here for beaker A and the bottle, because Update and
        // the menu line at the end use them without null checks.
        foreach (LabObject aLabObjects in Lab3D.labObjs)
        {
            if (aLabObjects.gmeObj == gmeShaoBeiA)
            {
                LabShaoBeiA = aLabObjects as LabObjectChem;
                // Only beaker A has automatic menu control turned off; its menu state is set by
                // hand at the end of Start.
                LabShaoBeiA.isMenuAutoControl = false;
            }
            if (aLabObjects.gmeObj == gmeShaoBeiB)
            {
                LabShaoBeiB = aLabObjects as LabObjectChem;
            }
            if (aLabObjects.gmeObj == gmeShaoBeiC)
            {
                LabShaoBeiC = aLabObjects as LabObjectChem;

                LabShaoBeiC.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(83446), 0.3f);
            }
            if (aLabObjects.gmeObj == gmeShiJiPing)
            {
                LabShiJiPing = aLabObjects as LabObjectChem;

                LabShiJiPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 72.08f);
                LabShiJiPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 41.431812f);
            }
        }

        // The same name prefix is used for all three candles, so each candle needs exactly the
        // child that Update expects to stop.
        gmeAFire = Lab3D.GetChildGameObjectStartsWith(gmeLaZhuA, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35988));
        gmeBFire = Lab3D.GetChildGameObjectStartsWith(gmeLaZhuB, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35988));
        gmeCFire = Lab3D.GetChildGameObjectStartsWith(gmeLaZhuC, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35988));

        //蜡烛列表
        _LaZhu.Add(gmeLaZhuA);
        _LaZhu.Add(gmeLaZhuB);
        _LaZhu.Add(gmeLaZhuC);

        _ShaoBei.Add(gmeShaoBeiA);
        _ShaoBei.Add(gmeShaoBeiB);
        _ShaoBei.Add(gmeShaoBeiC);

        BiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPing, "BiaoQian");

        LabShaoBeiA.labMenu.iMenuState[0] = 0;
    }

    void Update()
    {
        // The label is turned 270 degrees about its local y axis while the bottle is tilted, and
        // is set back every frame otherwise.
        if (LabShiJiPing.labRongQi.isQingDao)
        {
            this.BiaoQian.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
        }
        else
        {
            this.BiaoQian.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }

        Vector3 pourPoint = LabShiJiPing.gmeObj.transform.TransformPoint(LabShiJiPing.labRongQi.qingDaoPoint);
        float tiji = LabShiJiPing.chemContainer.all_yeti_tiji;
        float tijiChange = 0f;
        // With no baseline the change stays 0. Example: 50 last frame and 48 now gives -2, so
        // isPouring is true; a rising volume never counts as pouring.
        if (_oldtiji != 0f)
        {
            tijiChange = tiji - _oldtiji;
        }
        _oldtiji = tiji;
        bool isPouring = tijiChange < 0f;

        if (LabShiJiPing.labRongQi.isQingDao && isPouring)
        {
            // Only the x axis is compared, within 0.006 of each flame: with a flame at x 0.100, a
            // pour point at 0.104 stops it and one at 0.107 does not.
            if (pourPoint.x > gmeAFire.transform.position.x - 0.006f && pourPoint.x < gmeAFire.transform.position.x + 0.006f)
            {
                gmeAFire.GetComponent<ParticleSystem>().Stop();
            }
            if (pourPoint.x > gmeBFire.transform.position.x - 0.006f && pourPoint.x < gmeBFire.transform.position.x + 0.006f)
            {
                gmeBFire.GetComponent<ParticleSystem>().Stop();
            }
            if (pourPoint.x > gmeCFire.transform.position.x - 0.006f && pourPoint.x < gmeCFire.transform.position.x + 0.006f)
            {
                gmeCFire.GetComponent<ParticleSystem>().Stop();
            }
        }

        // While beaker A is on this layer and the mouse state is 1, it is forced upside down and
        // kept no lower than y 0.09710053.
        if (gmeShaoBeiA.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            gmeShaoBeiA.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
            Vector3 position = gmeShaoBeiA.transform.position;
            if (position.y < 0.09710053f)
            {
                gmeShaoBeiA.transform.position = new Vector3(position.x, 0.09710053f, position.z);
            }
        }

        // localEulerAngles.z lies in [0, 360), so any tilt from 180 upward counts as inverted when
        // the beaker is at or below y 0.1021007.
        if (gmeShaoBeiA.transform.position.y <= 0.1021007f && gmeShaoBeiA.transform.localEulerAngles.z >= 180f)
        {
            LabShaoBeiA.chemContainer.isMiFeng = true;

            bool isLitCandleUnder = false;
            for (int i = 0; i < _LaZhu.Count; i++)
            {
                // A candle counts as under the beaker when the beaker is within 0.0339 of the
                // candle's x shifted by -0.00705. Example: a candle at 0.2 gives a centre of
                // 0.19295, so beaker x from 0.15905 to 0.22685.
                if (Mathf.Abs(gmeShaoBeiA.transform.position.x - (_LaZhu[i].transform.position.x - 0.00705f)) <= 0.0339f)
                {
                    // It only counts as lit if its flame is still playing and the candle is lower
                    // than the beaker.
                    if (Lab3D.GetChildGameObjectStartsWith(_LaZhu[i], JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35988)).GetComponent<ParticleSystem>().isPlaying
                        && _LaZhu[i].transform.position.y < gmeShaoBeiA.transform.position.y)
                    {
                        isLitCandleUnder = true;
                    }
                    // When the mouse state is 0, a candle at or above the beaker's height is moved
                    // down to it, and then its Rigidbody is made non-kinematic so physics moves
                    // it.
                    if (_LaZhu[i].transform.position.y >= gmeShaoBeiA.transform.position.y && Lab3D.mouseState == 0)
                    {
                        _LaZhu[i].transform.position = new Vector3(_LaZhu[i].transform.position.x, gmeShaoBeiA.transform.position.y, _LaZhu[i].transform.position.z);
                        if (_LaZhu[i].transform.position.y == gmeShaoBeiA.transform.position.y)
                        {
                            _LaZhu[i].GetComponent<Rigidbody>().isKinematic = false;
                        }
                    }
                }
            }
            if (isLitCandleUnder)
            {
                // On every frame with a lit candle under it, each matching entry that is still
                // positive loses 1e-05 mol. The container is then refreshed through
                // LabRongQi.UpdateChemContainer.
                for (int i = 0; i < LabShaoBeiA.chemContainer.yp.Count; i++)
                {
                    if (LabShaoBeiA.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002))
                    {
                        if (LabShaoBeiA.chemContainer.yp_mol[i] > 0.0f)
                        {
                            LabShaoBeiA.chemContainer.yp_mol[i] -= 1e-05f;
                            LabRongQi.UpdateChemContainer(LabShaoBeiA.chemContainer, 0f);
                        }
                    }
                }
            }
        }
        else
        {
            // On any frame the beaker is not inverted at table height, it is unsealed, emptied and
            // passed to LabRongQi.initGasDX.
            LabShaoBeiA.chemContainer.isMiFeng = false;
            LabShaoBeiA.chemContainer.ClearYP();
            LabRongQi.initGasDX(LabShaoBeiA.chemContainer);
        }
    }

    public void CXSY()
    {
        // The scene name uses the same string index as currentSceneName in Start. Unity finishes
        // the load on the next frame, so Lab3D.Init1 runs before the new scene's Start.
        SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(91464));
        Lab3D.Init1();
    }

    float QiTitiji(ChemContainer ChemContainer, string symbol)
    {
        // If several entries match, the last one wins; if none match, the result is 0.
        float fTiji = 0f;
        for (int i = 0; i < ChemContainer.yp.Count; i++)
        {
            if (ChemContainer.yp[i].symbol == symbol)
            {
                // Example: an entry volume of 0.02 with all_qiti_tiji 0.1 gives a fraction of 0.2.
                fTiji = ChemContainer.yp_tiji[i];
            }
        }
        return fTiji / ChemContainer.all_qiti_tiji;
    }

    private float CO2Gas(ChemContainer chemContainer)
    {
        // The container volume is divided by standardV scaled by 0.001, corrected by standardT
        // over wenduK, then multiplied by 0.00031 to give a mole threshold.
        return chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK) * 0.00031f;
    }

    float Height(LabObjectChem Labobject)
    {
        // Height stays 0 unless the matching entry has more moles than CO2Gas allows for this
        // container.
        bool hasExcessGas = false;
        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504)
                && Labobject.chemContainer.yp_mol[i] > CO2Gas(Labobject.chemContainer))
            {
                hasExcessGas = true;
            }
        }
        if (!hasExcessGas)
        {
            return 0f;
        }
        if (Labobject.labRongQi.liquidHeight > 0f)
        {
            // The gas fraction scales the first column of the last HVStep row and is stacked on
            // top of any positive liquid height.
            return Labobject.labRongQi.liquidHeight + QiTitiji(Labobject.chemContainer, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504)) *
                Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0];
        }
        return QiTitiji(Labobject.chemContainer, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504)) * Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0];
    }

    float fpersent(LabObjectChem Labobject)
    {
        float fMol = 0f;
        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504))
            {
                fMol = Labobject.chemContainer.yp_mol[i];
            }
        }
        // This is a mole fraction; as with QiTitiji, the last matching entry is the one used.
        return fMol / Labobject.chemContainer.all_qiti_mol;
    }
}
