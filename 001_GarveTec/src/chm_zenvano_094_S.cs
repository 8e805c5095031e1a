/*
 * Runs a timed lab scene whose progress is driven by whether the power-supply component reports
 * isON. Start places the camera through Lab3D, caches the water meshes, materials and particle
 * systems by child name, and shows the step instructions. Each frame, Update advances a shared
 * timer only while the supply is on. It uses that timer to play the particle effects in two
 * phases, shrink the lower water, fade the materials and open a time window for the test paper.
 * CXSY reloads the scene from scratch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class chm_zenvano_094_S : MonoBehaviour
{
    Vector3 startAngle;
    public GameObject gmeCYing;
    public GameObject gmeCYang;
    public GameObject gmeDianYuan;
    public GameObject gmeUXingGuan;
    public GameObject gmeKITestPaper;

    GameObject waterDown;
    GameObject waterUpL;
    GameObject waterUpR;

    Material materialDown;
    Material materialUpL;
    Material materialUpR;

    Color startColor;

    float timer;
    float finalTime;

    ParticleSystem psCl2;
    ParticleSystem psO2;
    ParticleSystem psH2;

    float time1;
    float time2;

    Material materialCu;
    Color cuColor;
    float timerCu;

    // Start is called before the first frame update
    void Start()
    {
        //使用初始化函数
        Lab3D.currentSceneName = "Chemistry_01_320023_04_04_S";
        Lab3D.Init1();
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.03f, 0.19f, -0.47f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.03f, 0.18f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").transform.GetComponent<Camera>(), 1);

        waterDown = Lab3D.GetChildGameObjectByName(gmeUXingGuan, "SG_Water_Down");
        waterUpL = Lab3D.GetChildGameObjectByName(gmeUXingGuan, "SG_Water_UpL");
        waterUpR = Lab3D.GetChildGameObjectByName(gmeUXingGuan, "SG_Water_UpR");

        // Reading .material gives this renderer its own material instance in Unity, so the colour
        // changes below affect only these meshes and not other users of the shared asset.
        materialDown = waterDown.GetComponent<MeshRenderer>().material;
        materialUpL = waterUpL.GetComponent<MeshRenderer>().material;
        materialUpR = waterUpR.GetComponent<MeshRenderer>().material;

        // All three water materials later blend from this one colour, so the two upper meshes also
        // start from the lower mesh's colour.
        startColor = waterDown.GetComponent<MeshRenderer>().material.color;

        psCl2 = Lab3D.GetChildGameObjectByName(gmeCYang, "3^").GetComponent<ParticleSystem>();
        psO2 = Lab3D.GetChildGameObjectByName(gmeCYang, "2^").GetComponent<ParticleSystem>();
        psH2 = Lab3D.GetChildGameObjectByName(gmeCYing, "1^").GetComponent<ParticleSystem>();

        
        materialCu = Lab3D.GetChildGameObjectByName(gmeCYing, "ting").GetComponent<MeshRenderer>().material;

        startAngle = new Vector3(-42.2237f, 0f, 70f);

        _MessageTiShi_S._instance.ShowMessage(string.Empty, "实验步骤：\n1、打开电穿孔仪2、选择脉冲时长3、用枪按键脉冲300V电压");

        Lab3D.titleNamePY = "SG_KeShiTanJiao_S";
        Lab3D.currentSceneTitleName = "Chemistry_01_320023_04_04_Ti";
        Lab3D.currentSceneNotesName = "Chemistry_01_320023_04_04_N";

        // Only the alpha changes over time: the blend target keeps these RGB values and sets alpha
        // to 1.
        cuColor = materialCu.color;

        StartCoroutine(KeShiTanJiao());

        // Resetting mouseState to 0 lets the supply script re-arm its switch on its next Update.
        Lab3D.mouseState = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (gmeDianYuan.GetComponent<chm_zenvano_XueShengDianYuan>().isON)
        {
            // The timer only grows while the supply is on and is never reset here, so switching
            // off pauses progress instead of restarting it.
            timer += Time.deltaTime;

            // First phase: up to finalTime, only psCl2 plays; after that it stops and the second
            // phase begins.
            if (timer <= finalTime)
            {
                if (!psCl2.isPlaying)
                {
                    psCl2.Play();
                }
            }
            else
            {
                psCl2.Stop();

                Vector3 currectScale = waterDown.transform.localScale;
                // The lower water shrinks by 0.0005 per second on z until the scale reaches 0.54.
                // For example, starting from 0.56 takes 0.02 / 0.0005 = 40 seconds of on-time,
                // after which psO2 and psH2 stop.
                if(currectScale.z > 0.54f)
                {
                    if (!psO2.isPlaying)
                    {
                        psO2.Play();
                    }
                    if (!psH2.isPlaying)
                    {
                        psH2.Play();
                    }
                    waterDown.transform.localScale -= new Vector3(0f, 0f, 0.0005f) * Time.deltaTime;
                }
                else
                {
                    psO2.Stop();
                    psH2.Stop();
                }
            }

            startAngle = Vector3.Lerp(new Vector3(-42.2237f, 0f, 70f), new Vector3(-42.2237f, 0f, 21f), timer / finalTime);
            time2 = 0f;

            timerCu += Time.deltaTime;
            // Color.Lerp clamps t to 0..1, so after 20 seconds of on-time the alpha stays at 1.
            materialCu.color = Color.Lerp(cuColor, new Color(cuColor.r, cuColor.g, cuColor.b, 1f), timerCu / 20);
        }
        else
        {
            // Stops every effect when the supply is off, so nothing keeps playing once it is
            // switched off.
            time1 = 0f;
            psCl2.Stop();
            psO2.Stop();
            psH2.Stop();
        }

        // These lines run even while the supply is off, but the timer is frozen then, so the
        // colours hold. Because Lerp clamps, they stay at the grey target once timer passes
        // finalTime.
        materialUpR.color = Color.Lerp(startColor, new Color(150f / 255f, 150f / 255f, 150f / 255f, 12f / 255f), timer / finalTime);
        materialUpL.color = Color.Lerp(startColor, new Color(150f / 255f, 150f / 255f, 150f / 255f, 12f / 255f ), timer / finalTime);
        materialDown.color = Color.Lerp(startColor, new Color(150f / 255f, 150f / 255f, 150f / 255f, 12f / 255f), timer / finalTime);

        // The paper may change colour only while the timer is strictly between 5 and finalTime +
        // 20. For example, finalTime 30 gives the window 5 < timer < 50.
        if (timer > 5 && timer < finalTime + 20)
        {
            gmeKITestPaper.GetComponent<KITestPaper>().canChangeColor = true;
        }
        else
        {
            gmeKITestPaper.GetComponent<KITestPaper>().canChangeColor = false;
        }
    }

    /// <summary>
    /// Clears Lab3D's link state and reinitialises it before reloading, so Start runs again on a
    /// fresh scene.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    // Started once by Start; no file holds its steps (the supply, timers and colours are run by
    // Update), so it ends at once.
    System.Collections.IEnumerator KeShiTanJiao()
    {
        yield break;
    }
}
