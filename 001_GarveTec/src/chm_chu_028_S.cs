/*
 * Sets up the lab camera and scene labels, turns off the menu of the lab object that wraps
 * gmeShaoBei, and runs its "renluo_water" particle system at a tenth of normal speed. While
 * gmeShaoBei is on the "ForBlock" layer and mouseState is 1, Update turns off its gravity, tilts
 * it and keeps it at or above y=0.1. CSXY reloads this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_028_S : MonoBehaviour {
    public GameObject gmeShaoBei;
    LabObjectChem LabShaoBei;
    GameObject ShuiDi;
    ParticleSystem PsShuiDi;

    // Use this for initialization
    void Start() {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.1f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "shuizu_48q_QD_d4_1";
        Lab3D.currentSceneTitleName = "Exp3";
        Lab3D.currentSceneNotesName = "实验名称:装置气密性的检查";
        Lab3D.titleNamePY = "探究性实验";
        // If several lab objects match, the last one wins; Update needs a match because it writes
        // LabShaoBei without a null check.
        foreach (LabObject lo in Lab3D.labObjs)
        {
            if (lo.gmeObj==gmeShaoBei)
            {
                LabShaoBei = lo as LabObjectChem;
                LabShaoBei.isMenuEnable = false;
            }
        }
        ShuiDi = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "ShuiRu");
        PsShuiDi = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "renluo_water").GetComponent<ParticleSystem>();
        PsShuiDi.playbackSpeed = 0.1f;
    }

    // Update is called once per frame
    void Update() {
        if (gmeShaoBei.layer == LayerMask.NameToLayer("ForBlock"))
        {
            if (Lab3D.mouseState == 1)
            {
                // Gravity is turned off here and is not turned back on in this class.
                LabShaoBei.isUseGravity = false;
                gmeShaoBei.transform.localEulerAngles = new Vector3(0, 0, 130);
                if (gmeShaoBei.transform.position.y< 0.1f)
                {
                    gmeShaoBei.transform.position = new Vector3(gmeShaoBei.transform.position.x, 0.1f, gmeShaoBei.transform.position.z);
                }
            } 
        }
    }
    /// <summary>
    /// LoadScene finishes at the end of the frame, so Init1 runs before the reloaded scene starts.
    /// </summary>
    public void CSXY()
    {
        SceneManager.LoadScene("shuizu_48q_QD_d4_1");
        Lab3D.Init1();
    }
}
