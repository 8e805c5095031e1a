/*
 * Runs one Unity chemistry lab scene in which a flame burns while it sits inside a container that
 * holds H2. Start sets the camera and its bounds, finds the scene's lab objects by their
 * GameObjects, sets their drag limits, fills one container with H2 and, one second later, refills
 * the other. Each Update hides the flame unless a switch is open and both tube links are
 * connected. It then finds which container holds the flame and tints, feeds or shrinks the flame
 * from that. LateUpdate then clamps dragged objects and makes the plate and smoke follow the
 * flame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class chm_zenvano_028_S : MonoBehaviour
{

    public GameObject gmeYaSuoQiPing1; 
    public GameObject gmeJiQiPing;
    public GameObject gmeDaoGuan;
    public GameObject gmeWanDaoGuan;
    public GameObject gmeHuoChaiHe;


    LabObjectChem labJiQiPing;
    LabObjectChem labYaSuoQiPing1; 
    LabObject labDaoGuan;
    LabObject labWanDaoGuan;
    LabObject labHuoChaiHe;
 
    GameObject gmeBoLiPian;

    GameObject linkToCenter1;
    GameObject linkToCenter2;
    GameObject gmeFire;
    ParticleSystem psFire;
    /// <summary>
    /// MainModule is Unity's write-through handle, so assigning startSize or gravityModifier on
    /// this copy changes psFire itself.
    /// </summary>
    ParticleSystem.MainModule main;
    /// <summary>
    /// Running start size and gravity modifier. They are reset to 0.015 and -0.01 whenever the
    /// active flame is outside every container, and they are changed step by step while it dies
    /// out.
    /// </summary>
    float size;
    float gravity;

    ParticleSystem yanWuPS;

    int istate;
    /// <summary>
    /// Container that holds the flame's position, or null. Update recomputes it and LateUpdate
    /// reads it.
    /// </summary>
    LabObjectChem labParent;

    public GameObject buttonCXSY;

    //---------------------------
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.15f, 0.29f, -0.58f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.15f,0.17f, 0f);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        // 0x50/255 is about 0.314 for each channel, a mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_zenvano_028_S";
        Lab3D.currentSceneTitleName = "N_hf_002_S";
        Lab3D.currentSceneNotesName = "N_hf_001_N(chm_zenvano_028_S)";
        Lab3D.titleNamePY = "N_hf_001_N";

        Lab3D.labScene.minCameraPosition1 = new Vector3(-6.8f, -0.6f, -7.15f);
        Lab3D.labScene.maxCameraPosition1 = new Vector3(4.35f, 1.2f, 0.04f);
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        // Objects are matched by GameObject reference. Update and LateUpdate use every field set
        // here without a null check, so each of the five objects must be present in Lab3D.labObjs.
        foreach (LabObject lo in Lab3D.labObjs)
        {
            if (lo.gmeObj == gmeYaSuoQiPing1)
            {
                labYaSuoQiPing1 = lo as LabObjectChem;

                labYaSuoQiPing1.isMenuEnable = false;

                // The x limits here match the clamps in LateUpdate, and z is kept 0.03 inside both
                // desktop depth edges.
                labYaSuoQiPing1.limitMinPosition = new Vector3(-0.44f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.030f);
                labYaSuoQiPing1.limitMaxPosition = new Vector3(0.25f, 0.334f, Lab3D.labScene.desktopMax.z - 0.030f);
            }
            else if (lo.gmeObj == gmeJiQiPing)
            {
                labJiQiPing = lo as LabObjectChem;

                // Clearing first leaves H2 as the only species, with an amount of 1.
                labJiQiPing.chemContainer.ClearYP();
                labJiQiPing.chemContainer.AddYP("H2", 1f);

                yanWuPS = Lab3D.GetChildGameObjectByName(gmeJiQiPing, "YanWu 5").GetComponent<ParticleSystem>();

                labJiQiPing.isMenuEnable = false;

                labJiQiPing.limitMinPosition = new Vector3(-0.44f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.030f);
                labJiQiPing.limitMaxPosition = new Vector3(0.255f, 0.462f, Lab3D.labScene.desktopMax.z - 0.030f);

                gmeBoLiPian = Lab3D.GetChildGameObjectByName(gmeJiQiPing, "BoLiPian");
            }

            else if (lo.gmeObj == gmeDaoGuan)
            {
                labDaoGuan = lo;


                linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeDaoGuan, "link");
                linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeDaoGuan, "link(1)");
            }

            else if (lo.gmeObj == gmeWanDaoGuan)
            {
                labWanDaoGuan = lo;

                gmeFire = Lab3D.GetChildGameObjectByName(gmeWanDaoGuan, "Fire");

                psFire = gmeFire.GetComponent<ParticleSystem>();

                main = psFire.main;

                // The flame starts hidden, and Update never turns it back on.
                gmeFire.SetActive(false);
            }
            else if (lo.gmeObj == gmeHuoChaiHe)
            {
                labHuoChaiHe = lo;
                labHuoChaiHe.limitMinPosition = new Vector3(-0.447f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.030f);
                labHuoChaiHe.limitMaxPosition = new Vector3(0.26f, 0.56f, Lab3D.labScene.desktopMax.z - 0.030f);
            }
        }

        // Invoke finds the method by its string name, so renaming TianChongH2 would silently stop
        // the refill.
        Invoke("TianChongH2", 1.0f);

        _MessageTiShi_S._instance.ShowMessage("本次实验中液氢是观察用的,无需加热",
            "将右侧虚拟仪器悬浮物移动到合适位置,可开始实验");

        Lab3D.mouseState = 0;
    }

    void OnDisable()
    {
        // Replaces the narrowed bounds set in Start with these wider ones.
        Lab3D.labScene.minCameraPosition1 = new Vector3(-3f, -0.6f, -8.5f);
        Lab3D.labScene.maxCameraPosition1 = new Vector3(3.0f, 1.2f, 2.6f);
    }


    void LateUpdate()
    {
        // LateUpdate runs after Update each frame. The match box is held to x in [-0.447, 0.26]
        // and y ≤ 0.56, the same as its limits from Start.
        Vector3 posi = gmeHuoChaiHe.transform.position;

        if (posi.x > 0.26f)
        {
            gmeHuoChaiHe.transform.position = new Vector3(0.26f, gmeHuoChaiHe.transform.position.y, gmeHuoChaiHe.transform.position.z);
        }

        posi = gmeHuoChaiHe.transform.position;

        if (posi.x < -0.447f)
        {
            gmeHuoChaiHe.transform.position = new Vector3(-0.447f, gmeHuoChaiHe.transform.position.y, gmeHuoChaiHe.transform.position.z);
        }

        posi = gmeHuoChaiHe.transform.position;

        if (posi.y > 0.56f)
        {
            gmeHuoChaiHe.transform.position = new Vector3(gmeHuoChaiHe.transform.position.x, 0.56f, gmeHuoChaiHe.transform.position.z);
        }

        // The plate is clamped to x in [-0.44, 0.255], the x limits of its container.
        Vector3 p = gmeBoLiPian.transform.position;

        if (p.x > 0.255f)
        {
            gmeBoLiPian.transform.position = new Vector3(0.255f, gmeBoLiPian.transform.position.y, gmeBoLiPian.transform.position.z);
        }

        p = gmeBoLiPian.transform.position;

        if (p.x < -0.44f)
        {
            gmeBoLiPian.transform.position = new Vector3(-0.44f, gmeBoLiPian.transform.position.y, gmeBoLiPian.transform.position.z);
        }

        // Inside that container the plate follows the flame and overrides the clamp above, with z
        // set to 0. Example: flame x 0.1 puts the plate at 0.115 and the smoke at 0.115 - 0.0376 =
        // 0.0774.
        if (labParent == labJiQiPing)
        {
            gmeBoLiPian.transform.position = new Vector3(gmeFire.transform.position.x + 0.015f, gmeBoLiPian.transform.position.y, 0f);

            if (yanWuPS.isPlaying)
            {
                yanWuPS.transform.position = new Vector3(gmeBoLiPian.transform.position.x - 0.0376f, yanWuPS.transform.position.y, yanWuPS.transform.position.z);
            }
        }
    }

    //---------------------------
    void Update()
    {
        // The branch is empty; only the else matters. The flame is hidden if fSwitch2 ≤ 0 or if
        // either tube link has nothing linked.
        if (labYaSuoQiPing1.fSwitch2 > 0
            && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labDaoGuan, "link") != null
            && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labDaoGuan, "link(1)") != null)
        {
        }
        else
        {
            gmeFire.SetActive(false);
        }

        float waterDistance = 0f;

        // The result is null when the flame position is inside no container.
        labParent = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, gmeFire.transform.position, out waterDistance);

        if (gmeFire.activeSelf)
        {
            if (labParent != null)
            {
                int index = labParent.chemContainer.GetYPIndex("H2");

                // GetYPIndex returns -1 when H2 is absent. An index that exists but holds an
                // amount of 0 or less counts as burnt out.
                if (index != -1 && labParent.chemContainer.yp_mol[index] > 0)
                {
                    gmeFire.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 1f, 1f, 40f / 255f));

                    // This burns 0.0005 per second. From the 1 added in Start, that takes about
                    // 2000 s of burning.
                    labParent.chemContainer.AddYP("H2", -0.0005f * Time.deltaTime);

                    if (!yanWuPS.isPlaying)
                    {
                        yanWuPS.Play();
                    }
                }
                else
                {
                    // Dying out: size falls 0.01/s, so 0.015 reaches 0 in 1.5 s while gravity
                    // rises from -0.01 to 0.005. If the flame was never outside a container, size
                    // is still 0 and the flame is hidden at once.
                    if (size > 0)
                    {
                        size -= 0.01f * Time.deltaTime;
                        main.startSize = size;

                        gravity += 0.01f * Time.deltaTime;
                        main.gravityModifier = gravity;
                    }
                    else
                    {
                        gmeFire.SetActive(false);

                        if (yanWuPS.isPlaying)
                        {
                            yanWuPS.Stop();
                        }
                    }
                }
            }
            else
            {
                // Outside any container the flame shows a bluish tint and reset size and gravity,
                // and smoke is stopped.
                gmeFire.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(79f / 255f, 167f / 255f, 1f, 40f / 255f));

                main.startSize = 0.015f;
                size = 0.015f;

                main.gravityModifier = -0.01f;
                gravity = -0.01f;

                if (yanWuPS.isPlaying)
                {
                    yanWuPS.Stop();
                }
            }
        }
        else
        {
            // Whenever the flame is hidden, the smoke is stopped as well.
            if (yanWuPS.isPlaying)
            {
                yanWuPS.Stop();
            }
        }
    }

    public void CXSY()
    {
        // Links are removed and Lab3D is reset before reloading. The name set in Start makes this
        // reload the same scene.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    void TianChongH2()
    {
        // Replaces whatever the first container holds with this one species at an amount of 1.
        labYaSuoQiPing1.chemContainer.ClearYP();
        labYaSuoQiPing1.chemContainer.AddYP("N2H4原液", 1f);
    }
}
