/*
 * Sets up a reaction scene. Start configures the shared Lab3D camera and scene names, then fills
 * the lab containers that match its GameObjects with reagents. Update runs the test tube's
 * reaction only while it holds Na2CO3. Once enough CO2 has reached the labCaOH container, Update
 * keeps clearing that container's CaCO3(s) and Cu2+ entries. CXSY resets Lab3D and reloads the
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class chm_chu_004_S : MonoBehaviour
{
    //实验器材
    public GameObject gmeShiGuan;
    public GameObject gmeTieJiaTai;
    public GameObject gmeShaoBeiHCl;
    public GameObject gmeShaoBeiCaOH;
    public GameObject gmeShiGuanAndDaoGuan;

    //试剂
    public LabObjectChem labShiGuan;
    //烧杯
    LabObjectChem labHCl;
    LabObjectChem labCaOH;
    //漏斗
    LabObject DaoGuan;

    /// <summary>
    /// Update sets this to true once CO2 passes the threshold, and nothing here sets it back, so
    /// the clearing continues for the rest of the scene.
    /// </summary>
    bool _QinChu=false;

    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.3f, -0.6f);
        Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_004_S";
        Lab3D.currentSceneTitleName = "实验02 纯碱溶液与硫酸的反应";
        Lab3D.currentSceneNotesName = "chm_chu_004_S";
        Lab3D.titleNamePY = "实验02 纯碱溶液与硫酸的反应";

        // Each entry is checked against every field, so one entry can match several, and a later
        // match overrides an earlier assignment.
        foreach (var item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeTieJiaTai)
            {
                item.intDates[0] = 1;
                item.intDates[1] = 0;
                item.intDates[2] = 0;
            }

            //试剂
            if (item.gmeObj == gmeShiGuan)
            {
                labShiGuan = item as LabObjectChem;
                // This speed is only a starting value, because Update overwrites it from the first
                // frame.
                labShiGuan.chemContainer.AddYP("H2SO4(aq) 0.01 mol/L", 0.1f);
                labShiGuan.chemContainer.fanYingSpeed = 0.1f;
            }

            //烧杯
            if (item.gmeObj == gmeShaoBeiHCl)
            {
                labHCl = item as LabObjectChem;
                // Despite the field name, this container receives water and Na2CO3, both measured
                // in grams.
                labHCl.chemContainer.AddYP_By_g("H2O", 90.1f);
                labHCl.chemContainer.AddYP_By_g("Na2CO3(aq)", 51.7898f);
            }
            if (item.gmeObj == gmeShaoBeiCaOH)
            {
                labCaOH = item as LabObjectChem;
                labCaOH.chemContainer.AddYP("H2O", 10);
                labCaOH.chemContainer.AddYP("High-concentration Cu2+ solution", 0.01f);
            }

            //漏斗
            if (item.gmeObj == gmeShiGuanAndDaoGuan)
            {
                DaoGuan = item as LabObjectChem;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Start must have found labShiGuan and labCaOH, or this frame throws on null.
        bool isHaveNa2CO3 = false;
        for (int j = 0; j < labShiGuan.chemContainer.yp.Count; j++)
        {
            if (labShiGuan.chemContainer.yp[j].symbol == "Na2CO3(aq)")
            {
                // Amounts below 1e-10 mol count as gone, so float residue does not keep the
                // reaction running.
                if (labShiGuan.chemContainer.yp_mol[j] > 1e-10f)
                {
                    isHaveNa2CO3 = true;
                    break;
                }
            }
        }

        // For example, 1e-9 mol of Na2CO3 gives a speed of 0.2, and once it drops to 1e-11 mol the
        // speed becomes 0 and the reaction stops.
        if (isHaveNa2CO3)
        {
            labShiGuan.chemContainer.fanYingSpeed = 0.2f;
        }
        else
        {
            labShiGuan.chemContainer.fanYingSpeed = 0;
        }

        for (int i = 0; i < labCaOH.chemContainer.yp.Count; i++)
        {
            if (labCaOH.chemContainer.yp[i].symbol == "CO2")
            {
                // More than 4e-6 mol of CO2 sets the flag for good.
                if (labCaOH.chemContainer.yp_mol[i] > 4e-6f)
                {
                    _QinChu = true;
                }
            }
        }

        if (!_QinChu) return;
        for (int i = 0; i < labCaOH.chemContainer.yp.Count; i++)
        {
            if (labCaOH.chemContainer.yp[i].symbol == "CaCO3(s)")
            {
                // Only positive amounts are cleared, so UpdateChemContainer is called once for
                // each entry that changes, not on every frame.
                if (labCaOH.chemContainer.yp_mol[i] > 0)
                {
                    labCaOH.chemContainer.yp_mol[i] = 0;
                    LabRongQi.UpdateChemContainer(labCaOH.chemContainer, 0);
                }
            }
            else if (labCaOH.chemContainer.yp[i].symbol == "High-concentration Cu2+ solution")
            {
                if (labCaOH.chemContainer.yp_mol[i] > 0)
                {
                    labCaOH.chemContainer.yp_mol[i] = 0;
                    LabRongQi.UpdateChemContainer(labCaOH.chemContainer, 0);
                }
            }
        }
    }


    public void CXSY()
    {
        // Lab3D holds static state that outlives a scene load, so Init1 runs before the reload.
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_004_S");
    }
}
