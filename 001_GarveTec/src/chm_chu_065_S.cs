/*
 * Runs a two-container chemistry demo scene. Start sets up the camera and scene labels, finds the
 * lab objects for gmeHCl and gmeH2SO4, fills their containers and seals both by setting isMiFeng.
 * Each frame, Update checks each container's isMiFeng flag. Unsealing one moves shou beside it and
 * starts waitForSec, which shows shou and then a caption in TiShi. A fixed caption takes over
 * while both are open, and Message hides once both are sealed again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class chm_chu_065_S : MonoBehaviour
{
    /// <summary>
    /// Offset from shou to gmeHCl, captured in Start and reused so shou lands at the same relative
    /// spot beside either container.
    /// </summary>
    Vector3 distance;
    public GameObject gmeHCl;
    public GameObject gmeH2SO4;
    private LabObjectChem labHCl;
    private LabObjectChem labH2SO4;
    private ParticleSystem smoke_HCl;
    public GameObject Message;
    public Text TiShi;
    private MeshRenderer liquid;
    public GameObject shou;
    private bool isFirst = true;
    /// <summary>
    /// Latch for gmeH2SO4: it is 1 while sealed and 0 once an unsealing has been handled, so that
    /// container's coroutine starts only once per unsealing.
    /// </summary>
    private int icount = 1;


    // Use this for initialization
    void Start()
    {
        liquid = Lab3D.GetChildGameObjectByName(gmeH2SO4, "liquid").GetComponent<MeshRenderer>();

        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.1f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm2";
        Lab3D.currentSceneTitleName = "教材实验";
        Lab3D.currentSceneNotesName = "chm_chu_065_S_notes";
        Lab3D.titleNamePY = "chemistry";
        // Start needs entries for both gmeHCl and gmeH2SO4 in this list; otherwise labHCl or
        // labH2SO4 stays null and the isMiFeng lines below throw.
        foreach (var lso in Lab3D.labObjs)
        {
            if (lso.gmeObj == gmeHCl)
            {
                labHCl = lso as LabObjectChem;
                labHCl.chemContainer.AddYP_By_ml("H2S", 90f);
                labHCl.chemContainer.AddYP("FeS", 0.1f);
                labHCl.isMenuEnable = false;
            }
            else if (lso.gmeObj == gmeH2SO4)
            {
                labH2SO4 = lso as LabObjectChem;
                labH2SO4.chemContainer.AddYP("NaOH", 2f);
                labH2SO4.chemContainer.AddYP_By_g("H2S", 90f);
                labH2SO4.isMenuEnable = false;
            }
        }

        smoke_HCl = gmeHCl.transform.Find("smoke_HCl").GetComponent<ParticleSystem>();
        smoke_HCl.Stop();

        Lab3D.mouseState = 0;
        shou.SetActive(false);
        Message.SetActive(false);
        // Taken before shou is ever moved, so this is the scene's initial offset.
        distance = gmeHCl.transform.position - shou.transform.position;
        labHCl.chemContainer.isMiFeng = true;
        labH2SO4.chemContainer.isMiFeng = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The first frame returns before any isMiFeng check.
        if (isFirst)
        {
            isFirst = false;
            return;
        }

        // smoke_HCl.isPlaying doubles as the latch here, so the coroutine starts once and not
        // again while the smoke keeps playing.
        if (!labHCl.chemContainer.isMiFeng && !smoke_HCl.isPlaying)
        {
            smoke_HCl.Play();
            shou.transform.position = gmeHCl.transform.position - distance;
            StartCoroutine(waitForSec("<color=#666666FF>盐酸加入试管中，产生的酸雾进入乙烧杯。"));
        }
        else if (labHCl.chemContainer.isMiFeng && smoke_HCl.isPlaying)
        {
            smoke_HCl.Stop();
        }

        if (labH2SO4.chemContainer.isMiFeng)
        {
            icount = 1;
        }
        else
        {
            if (icount != 0)
            {
                shou.transform.position = gmeH2SO4.transform.position - distance;
                StartCoroutine(waitForSec("硫酸亚铁溶液可使滴加的KSCN溶液变为<color=red>红色</color>。"));
            }
            icount = 0;
        }

        // Mixed states leave Message as it is. While both are open, the text is rewritten every
        // frame, so a caption set later by waitForSec is replaced on the next frame.
        if (labHCl.chemContainer.isMiFeng && labH2SO4.chemContainer.isMiFeng)
        {
            Message.SetActive(false);
        }
        else if (!labHCl.chemContainer.isMiFeng && !labH2SO4.chemContainer.isMiFeng)
        {
            Message.SetActive(true);
            TiShi.text = "但是硫酸可氧化硫化亚铁与空气接触的表面，使滴加的KSCN变为<color=red>棕黄色</color>。";
        }
    }

    /// <summary>
    /// Takes about four seconds: shou appears after two, then after two more the caption shows and
    /// shou hides.
    /// </summary>
    IEnumerator waitForSec(string tishi)
    {
        yield return new WaitForSeconds(2f);
        shou.SetActive(true);
        yield return new WaitForSeconds(2f);
        Message.SetActive(true);
        TiShi.text = tishi;
        shou.SetActive(false);
    }

    /// <summary>
    /// Resets Lab3D state through Init1 before loading the chm2 scene.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("chm2");
    }


}
