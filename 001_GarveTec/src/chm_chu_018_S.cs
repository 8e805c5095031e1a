/*
 * Sets up one lab scene and drives a temperature-gated reaction. Start configures camera slot 1
 * and the scene labels. It then matches the assigned GameObjects against Lab3D.labObjs and
 * initialises the matching containers, menu state and counters. Update recomputes the ShiGuan
 * container's reaction speed from its temperature on every frame. CSXY resets Lab3D and reloads
 * the same scene name that Start records.
 */
using System.Runtime.CompilerServices;

using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_018_S : MonoBehaviour
{
    public GameObject gmeShiGuan;

    public GameObject gmeTieJiaTaiV;

    public GameObject gmeJiQiPing;

    public GameObject gmeGuanKouPing;

    public LabObjectChem labShiGuan;

    public LabObjectChem labJiQiPing;

    public LabObject labTieJiaTaiV;

    private LabObjectChem labGuanKouPing;

    private int _ICount;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // The slot-1 camera fields are all filled before initCamrea is called with index 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.35f, -0.8f);
        Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("秗秘秙秚秛秜秝秞").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "社";
        Lab3D.currentSceneTitleName = "秦秧秨秩秪秫";
        Lab3D.currentSceneNotesName = "秅秄秆秇秈秉积秋秌种秎秏秐科秒秓秔秕秖秗";
        Lab3D.titleNamePY = "秠秡秢秣秤秥";
        // If several entries share a GameObject, the last match wins for each field.
        foreach (LabObject current in Lab3D.labObjs)
        {
            if (current.gmeObj == gmeShiGuan)
            {
                labShiGuan = (current as LabObjectChem);
                // The reaction speed starts at 0, so nothing reacts until Update sees the
                // temperature threshold.
                labShiGuan.chemContainer.fanYingSpeed = 0f;
                labShiGuan.chemContainer.isDissolving = true;
            }
            if (current.gmeObj == gmeJiQiPing)
            {
                labJiQiPing = (current as LabObjectChem);
                labJiQiPing.labMenu.iMenuState[1] = -1;
            }
            if (current.gmeObj == gmeGuanKouPing)
            {
                labGuanKouPing = (current as LabObjectChem);
                labGuanKouPing.chemContainer.AddYP_By_g("汢汣汤汥汦", 60f);
            }
            if (current.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = current;
                // The intDates slots for the stand start at 1, 0, 0.
                labTieJiaTaiV.intDates[0] = 1;
                labTieJiaTaiV.intDates[1] = 0;
                labTieJiaTaiV.intDates[2] = 0;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // The threshold is inclusive: wendu 219.9 gives speed 0 and 220 gives 2. Because this is
        // re-evaluated each frame, cooling below 220 stops the reaction again. If Start found no
        // matching object, labShiGuan is null here.
        if (labShiGuan.chemContainer.wendu >= 220f)
        {
            labShiGuan.chemContainer.fanYingSpeed = 2f;
        }
        else
        {
            labShiGuan.chemContainer.fanYingSpeed = 0f;
        }
        // Capping at 240 keeps the reacting range between 220 and 240.
        if (labShiGuan.chemContainer.wendu > 240f)
        {
            labShiGuan.chemContainer.wendu = 240f;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CSXY()
    {
        // Lab3D is reset before the reload, so the new Start runs on fresh state.
        Lab3D.Init1();
        SceneManager.LoadScene("社");
    }
}
