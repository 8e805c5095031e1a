/*
 * Runs a one-shot lab reaction scene. Start sets up the camera and scene names, binds the
 * inspector-assigned GameObjects to their LabObjects, and puts "二氧化锰" in the plastic bottle. Once
 * isChongQi is set and that substance is present, Update runs a single pass that empties it and
 * plays smoke. If the candle flame sits inside a "MoverLevel" container and is burning, it also
 * plays a fire cloud and boom and knocks nearby bodies away. A point light then fades for as long
 * as the cloud particles play.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class chm_chu_043_S : MonoBehaviour
{
    public GameObject gmeSuLiaoPing;
    public GameObject gmeWaiZhao;
    public GameObject gmeLaZhu;
    public GameObject gmeDaQiTong;
    GameObject gmeLiuShuiDG;


    LabObjectChem labSuLiaoPing;
    LabObjectChem labWaiZhao;
    LabObjectChem labLaZhu;
    LabObject labDaQiTong;


    GameObject gmeWaiZhaoGai;
    GameObject gmeZhuFire;
    public GameObject gmeLight;
    public GameObject gmeFireCloud;
    public GameObject gmeFireSmoke;

    Light lFire;
    float fLightTime;
    ParticleSystem psFireCloud;
    ParticleSystem psFireSmoke;
    float fInitDianFenMol;

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80/255f, 80/255f, 80/255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "Scene_chm_chu_043_S";
        Lab3D.currentSceneTitleName = "Scene_chm_chu_043_S";
        Lab3D.currentSceneNotesName = "Scene_chm_chu_043_S";
        Lab3D.titleNamePY = "Scene_chm_chu_043_S";

        // Matches each LabObject to a field by comparing GameObject references. Update
        // dereferences these bindings, so they must be set here first.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if ((labObj.gmeObj == gmeSuLiaoPing))
            {
                labSuLiaoPing = labObj as LabObjectChem;
                // Adds 5.5 ml of "二氧化锰". Update's gate needs a positive molar amount of it.
                labSuLiaoPing.chemContainer.AddYP_By_ml("二氧化锰", 5.5f);
            }
            if ((labObj.gmeObj == gmeWaiZhao))
            {
                labWaiZhao = labObj as LabObjectChem;
                gmeWaiZhaoGai = Lab3D.GetChildGameObjectByName(gmeWaiZhao, "Bto");
            }
            if ((labObj.gmeObj == gmeLaZhu))
            {
                labLaZhu = labObj as LabObjectChem;
                gmeZhuFire = Lab3D.GetChildGameObjectByName(gmeLaZhu, "HFire");
            }
            if ((labObj.gmeObj == gmeDaQiTong))
            {
                labDaQiTong = labObj;
            }
        }
        psFireCloud = gmeFireCloud.GetComponent<ParticleSystem>();
        psFireSmoke = gmeFireSmoke.GetComponent<ParticleSystem>();
        lFire = gmeLight.GetComponent<Light>();
    }


    void Update()
    {
        // Only a bottle with a "处于" link runs the reaction.
        if (isChongQi && labSuLiaoPing.chemContainer.yp_mol[labSuLiaoPing.chemContainer.GetYPIndex("二氧化锰")] > 0)
        {
            for (int a = 0; a < labSuLiaoPing.linkedBys.Count; a++)
            {
                if (labSuLiaoPing.linkedBys[a].linkType == "处于")
                {
                    psFireSmoke.Play();
                    // Adds the negative of the current amount, leaving zero. The gate above then
                    // fails on later frames, so the reaction fires only once per scene load.
                    labSuLiaoPing.chemContainer.AddYP("二氧化锰", -labSuLiaoPing.chemContainer.yp_mol[labSuLiaoPing.chemContainer.GetYPIndex("二氧化锰")]);
                    for (int j = 0; j < labSuLiaoPing.linkedTos.Count; j++)
                    {
                        if (labSuLiaoPing.linkedTos[j].linkType == "进气通过")
                        {
                            // Finds which container holds the flame's world position; the float
                            // output is discarded.
                            LabObjectChem loc = LabRongQi.WorldPositionInWitchRongQiByHRStep(labLaZhu, gmeZhuFire.transform.position, out float _);
                            if (loc != null && loc.name.StartsWith("MoverLevel"))
                            {
                                labWaiZhao.isUseGravity = true;
                                // When that container's isDaoZhi flag is set, the cover is sealed
                                // and its collider is made solid so it can hold gas and collide.
                                if (labWaiZhao.labRongQi.isDaoZhi)
                                {
                                    labWaiZhao.chemContainer.isMiFeng = true;
                                    gmeWaiZhaoGai.GetComponent<Collider>().isTrigger = false;
                                }

                                if (gmeZhuFire.GetComponent<ParticleSystem>().isPlaying)
                                {
                                    psFireCloud.Play();
                                    // Gathers every collider within 1 unit of the fire cloud.
                                    Collider[] cols = Physics.OverlapSphere(gmeFireCloud.transform.position, 1f);
                                    List<Rigidbody> rbs = new List<Rigidbody>();
                                    for (int i = 0; i < cols.Length; i++)
                                    {
                                        if (cols[i].gameObject.name.StartsWith("MoverLevel"))
                                        {
                                            if (cols[i].attachedRigidbody != null)
                                            {
                                                // One body can own several colliders, so bodies are
                                                // de-duplicated. The boom plays once per distinct
                                                // body.
                                                if (!rbs.Contains(cols[i].attachedRigidbody))
                                                {
                                                    rbs.Add(cols[i].attachedRigidbody);
                                                    aBoom.Play();
                                                }
                                            }
                                        }
                                    }
                                    foreach (Rigidbody rb in rbs)
                                    {
                                        // Impulse of 0.3 from the cloud centre, radius 0.5, upward
                                        // modifier 1. The flame is stopped inside this loop.
                                        rb.AddExplosionForce(0.3f, gmeFireCloud.transform.position, 0.5f, 1f, ForceMode.Impulse);
                                        gmeZhuFire.GetComponent<ParticleSystem>().Stop();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        if (psFireCloud.isPlaying)
        {
            gmeLight.SetActive(true);
            fLightTime += Time.deltaTime;
            // The green channel rises from 119 to 225 over 3 s while intensity falls from 6 to 0.
            // At 1.5 s, green is 172/255 and intensity is 3.
            lFire.color = new Color(255/255.0f, (106 * fLightTime/3+119)/255.0f, 36/255.0f);
            lFire.intensity = 6 * (1 - fLightTime / 3);
        }
        else
        {
            gmeLight.SetActive(false);
            // Resetting the timer makes the next cloud start at full brightness.
            fLightTime = 0;
        }
    }

    /// <summary>
    /// Restarts the experiment by calling Lab3D.Init1 and then reloading this same scene.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("Scene_chm_chu_043_S");
    }

    public AudioSource aBoom;
    /// <summary>
    /// Read here and by QiTongDa; nothing in this class sets it to true.
    /// </summary>
    public bool isChongQi = false;
}
