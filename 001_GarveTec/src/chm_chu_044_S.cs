/*
 * Runs a chemistry scene in which the test tube's contents drive a small state value and a
 * simulated temperature. Start sets up the camera and scene names, picks four lab objects out of
 * Lab3D.labObjs by GameObject reference, stocks the jar and beaker, and finds or creates the tip
 * text. Each frame, Update first derives testState from the tube's C6H12O6 and H2O amounts and
 * then eases the tube's temperature. LateUpdate then shows or hides the tip based on that
 * temperature. The remaining helpers compute CO2 fractions and a gas-column height for a
 * container.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_chu_044_S : MonoBehaviour
{
    private LabObjectChem labShiGuan;
    private LabObjectChem labJiaoTouDiGuan;
    private LabObjectChem labGuangKouPing;
    private LabObjectChem labShaoBei;

    public GameObject gmeShiGuan;
    public GameObject gmeJiaoTouDiGuan;
    public GameObject gmeGuangKouPing;

    public GameObject gmeShaoBei;
    /// <summary>
    /// Stays 0 until the tube holds both C6H12O6 and H2O, then is 2 while both remain and 3 once
    /// either is used up.
    /// </summary>
    private int testState;
    private GameObject Tishi;
    public GameObject Canvas;

    private float fTextContinueTime = 0;
    private bool bStartCount = false;
    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0x50 / 255.0f, 0x50 / 255.0f, 0x50 / 255.0f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "Lab/solsato/chm_chu_044_S";
        Lab3D.currentSceneTitleName = "化学：二氧化碳的化质";
        Lab3D.currentSceneNotesName = "Lab/solsato/化学：二氧化碳的化质";
        Lab3D.titleNamePY = "二氧化碳的??质";

        // The test tube must be matched here, because Update reads labShiGuan every frame. The
        // first three menu states are set to -1 on the tube and the beaker only.
        foreach (LabObject Labobject in Lab3D.labObjs)
        {
            if(Labobject.gmeObj == gmeShiGuan)
            {
                labShiGuan = Labobject as LabObjectChem;
                labShiGuan.labMenu.iMenuState[0] = -1;
                labShiGuan.labMenu.iMenuState[1] = -1;
                labShiGuan.labMenu.iMenuState[2] = -1;
            }
            if(Labobject.gmeObj == gmeJiaoTouDiGuan)
            {
                labJiaoTouDiGuan = Labobject as LabObjectChem;
            }
            if (Labobject.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = Labobject as LabObjectChem;
                // The jar gets 3 units through AddYP, while the beaker below is filled by volume,
                // 45 ml, through AddYP_By_ml.
                labGuangKouPing.chemContainer.AddYP("C6H12O6", 3);
            }
            if (Labobject.gmeObj == gmeShaoBei)
            {
                labShaoBei = Labobject as LabObjectChem;
                labShaoBei.chemContainer.AddYP_By_ml("H2O", 45);
                labShaoBei.labMenu.iMenuState[0] = -1;
                labShaoBei.labMenu.iMenuState[1] = -1;
                labShaoBei.labMenu.iMenuState[2] = -1;
            }
        }

        testState = 0;

        // An existing tip under Canvas is reused. Only when no child name starts with "Tishi" is
        // the InstructionTip prefab spawned, named "Tishi" so later searches find it, given zero
        // depth and unit scale, and cleared.
        Tishi = Lab3D.GetChildGameObjectStartsWith(Canvas, "Tishi");
        if (Tishi == null)
        {
            Tishi = (Instantiate(Resources.Load("InstructionTip"),
                      new Vector3(0.0f, 38.9f, 0.0f),
                    Quaternion.identity) as GameObject);
            Tishi.name = "Tishi";
            Tishi.transform.parent = GameObject.Find("Canvas").transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 38.9f);
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0);
            Tishi.transform.localScale = new Vector3(1, 1, 1);
            Tishi.GetComponent<Text>().text = string.Empty;
        }
    }
    private void LateUpdate() {
        // Runs after Update, so it sees this frame's state and temperature, with 50 degrees as the
        // switch point. In state 3 the text is replaced before the tip is hidden.
        if (testState == 2)
        {
            if (labShiGuan.chemContainer.wendu > 50)
            {
                Tishi.SetActive(true);
                Tishi.GetComponent<Text>().text = "C6H12O6 + 6O2 = 6H2O + 6CO2 \n为吸热反应,所以火焰变大。";
            }
        }
        else if (testState == 3)
        {
            if (labShiGuan.chemContainer.wendu < 50)
            {
                Tishi.GetComponent<Text>().text = "C6H12O6 + 6O2 = 6H2O + 6CO2 \n为吸热反应,所以火焰变小。";

                Tishi.SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The state is refreshed first so that the temperature step acts on this frame's state.
        StateControl();
        TemperatureControl();
    }

    void StateControl()
    {
        // testState is left unchanged unless both substances are present in the tube, and an
        // amount below 1e-7 counts as used up.
        if (labShiGuan.chemContainer.GetYPIndex("C6H12O6") != -1 &&
            labShiGuan.chemContainer.GetYPIndex("H2O") != -1)
        {
            if (labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("C6H12O6")] < 0.0000001f)
            {
                testState = 3;
            }
            else if (labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("H2O")] < 0.0000001f)
            {
                testState = 3;
            }
            else
            {
                testState = 2;
            }
        }
    }

    void TemperatureControl()
    {
        if (testState == 2)
        {
            // Eases toward 100 by the fraction deltaTime of the remaining gap: at 20 degrees and
            // 0.02 s per frame it rises by 1.6. Once at or above 100 it is pinned there.
            if (labShiGuan.chemContainer.wendu < 100.0f)
            {
                labShiGuan.chemContainer.wendu += (100 - labShiGuan.chemContainer.wendu) * Time.deltaTime;
            }
            else
            {
                labShiGuan.chemContainer.wendu = 100.0f;
            }
        }
        else if (testState == 3)
        {
            if (labShiGuan.chemContainer.wendu > 20.0f)
            {
                // Eases toward 20: at 60 degrees and 0.02 s per frame, it drops by 0.8 degrees.
                labShiGuan.chemContainer.wendu -= (labShiGuan.chemContainer.wendu - 20.0f) * Time.deltaTime;
            }
            else
            {
                labShiGuan.chemContainer.wendu = 20.0f;
            }

            // Clears all C12H22O11 from the tube by adding the negative of its current amount.
            if (labShiGuan.chemContainer.GetYPIndex("C12H22O11") != -1)
            {
                labShiGuan.chemContainer.AddYP("C12H22O11", -labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("C12H22O11")]);
            }
        }
    }
    public void CXSY()
    {
        // LoadScene completes on a later frame, so Init1 runs before the reloaded scene's Start.
        SceneManager.LoadScene("Lab/solsato/chm_chu_044_S");
        Lab3D.Init1();
    }

    /// <summary>
    /// Returns the volume share of symbol among all gases, taken from the last matching entry. It
    /// is 0 when the symbol is absent, and NaN or infinity when all_qiti_tiji is 0.
    /// </summary>
    float QiTitiji(ChemContainer ChemContainer, string symbol)
    {
        float tempFloat = 0.0f;
        int i;

        for (i = 0; i < ChemContainer.yp.Count; i++)
        {
            if (ChemContainer.yp[i].symbol == symbol)
            {
                tempFloat = ChemContainer.yp_tiji[i];
            }
        }

        return tempFloat / ChemContainer.all_qiti_tiji;
    }

    /// <summary>
    /// Threshold amount scaled by the container's capacity over standardV times 0.001 and by
    /// standardT over the current Kelvin temperature, so it shrinks as the container heats.
    /// </summary>
    float CO2Gas(ChemContainer chemContainer)
    {
        return chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK) * 0.00031f;

    }
    /// <summary>
    /// Returns 0 unless some CO2 entry exceeds CO2Gas. Otherwise it returns the CO2 volume share
    /// times the first column of HVStep's last row, stacked on the liquid height when that is
    /// positive, e.g. 0.02 + 0.5 × 0.1 = 0.07.
    /// </summary>
    float Height(LabObjectChem Labobject)
    {
        bool Found = false;
        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == "CO2")
            {
                if (Labobject.chemContainer.yp_mol[i] > CO2Gas(Labobject.chemContainer))
                {
                    Found = true;
                }
            }
        }

        if (!Found)
        {
            return 0;
        }

        if (Labobject.labRongQi.liquidHeight > 0)
        {
            return Labobject.labRongQi.liquidHeight + QiTitiji(Labobject.chemContainer, "CO2") * (Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0]);
        }
        else
        {
            return QiTitiji(Labobject.chemContainer, "CO2") * (Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0]);
        }

    }
    
    /// <summary>
    /// CO2's share of total gas moles, from the last CO2 entry, which is 0 when no CO2 is present.
    /// </summary>
    float fpersent(LabObjectChem Labobject)
    {
        float temp = 0.0f;
        int i;

        for (i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == "CO2")
            {
                temp = Labobject.chemContainer.yp_mol[i];
            }
        }

        return temp / Labobject.chemContainer.all_qiti_mol;
    }
}
