/*
 * Sets up a chemistry lab scene and handles a two-stage hair interaction. Start configures the
 * camera and scene names on Lab3D. It then finds the lab objects whose gmeObj matches the
 * inspector references, fills their chemContainer with the listed amounts and turns off every
 * object's menu. QuTouFa lays the touFa objects at the pos markers and, one second later through
 * YanChi, shows laTouFa. LaShen then swaps each touFa for its touFa_2 counterpart, and CXSY
 * reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_075_S : MonoBehaviour {
    public GameObject gmeXFJ;
    public GameObject gmeHFS;
    public GameObject gmeHCl;
    public GameObject gmeCu;
    public GameObject gmeH2O;
    public GameObject gmeNa2CO3;
    public GameObject gmeNaOH;
    LabObjectChem labXFJ;
    LabObjectChem labHFS;
    LabObjectChem labHCl;
    LabObjectChem labCu;
    LabObjectChem labH2O;
    LabObjectChem labNa2CO3;
    LabObjectChem labNaOH;
    public GameObject[] touFa;
    public GameObject[] touFa_2;
    public GameObject quToufa;
    public GameObject laTouFa;
    public Transform[] pos;
    MeshRenderer xfj;
    MeshRenderer hfs;
    void Start()
    {
        Lab3D.mouseState = 0;
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.titleNamePY = "cheng/hua/xue/shi/yan/shi/yan";
        Lab3D.currentSceneName = "chm_chu_075_S";
        Lab3D.currentSceneNotesName = "chm_chu_075_notes";
        Lab3D.currentSceneTitleName = "cheng/hua/xue/shi/yan/shi/yan";
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        xfj = Lab3D.GetChildGameObjectByName(gmeXFJ, "g0").GetComponent<MeshRenderer>();
        hfs = Lab3D.GetChildGameObjectByName(gmeHFS, "g0").GetComponent<MeshRenderer>();
        // Each matched object is cast with as, so it must be a LabObjectChem, otherwise the null
        // result throws at the first AddYP call.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeXFJ)
            {
                labXFJ = obj as LabObjectChem;
                labXFJ.chemContainer.AddYP("H2O", 2);
                labXFJ.chemContainer.AddYP("H+", 3e-07f);
                labXFJ.chemContainer.AddYP("HFS_dm_C93_1", 1e-10f);
                labXFJ.isMenuEnable = false;
            }           
            else if (obj.gmeObj == gmeHFS)
            {
                labHFS = obj as LabObjectChem;
                labHFS.chemContainer.AddYP("H2O", 2);
                labHFS.chemContainer.AddYP("HFS_dm_C93_1", 3e-07f);
                labHFS.chemContainer.AddYP("H+", 1e-10f);
                labHFS.isMenuEnable = false;
            }
            else if (obj.gmeObj == gmeHCl)
            {
                labHCl = obj as LabObjectChem;
                labHCl.chemContainer.AddYP("H+", 0.1f);
                labHCl.chemContainer.AddYP("H2O", 0.5f);
            }
            else if (obj.gmeObj == gmeCu)
            {
                labCu = obj as LabObjectChem;
                labCu.chemContainer.AddYP("HFS_dm_C02", 0.001f);
                labCu.chemContainer.AddYP("H2O", 0.5f);
            }
            else if (obj.gmeObj == gmeH2O)
            {
                labH2O = obj as LabObjectChem;
                labH2O.chemContainer.AddYP("H2O", 0.5f);
            }
            else if (obj.gmeObj == gmeNa2CO3)
            {
                labNa2CO3 = obj as LabObjectChem;
                labNa2CO3.chemContainer.AddYP("HFS_dm_T06", 0.000001f);
                labNa2CO3.chemContainer.AddYP("H2O", 0.5f);
            }
            else if (obj.gmeObj == gmeNaOH)
            {
                labNaOH = obj as LabObjectChem;
                labNaOH.chemContainer.AddYP("HFS_dm_T02", 0.0001f);
                labNaOH.chemContainer.AddYP("H2O", 0.5f);
            }
            // Runs for every object, matched or not, so after the loop no object in Lab3D.labObjs
            // has its menu enabled.
            if (obj.isMenuEnable)
            {
                obj.isMenuEnable = false;
            }
        }
    }
    void Update()
    {
        // Reassigned every frame, so the g0 child of gmeHFS keeps this tint with alpha 0.2
        // whatever else sets its color.
        hfs.material.color = new Color(0.84f,0.816f,0.46f,0.2f);
    }
    /// <summary>
    /// pos must hold at least as many entries as touFa, since entry i places touFa object i.
    /// </summary>
    public void QuTouFa()
    {
        for (int i = 0; i < touFa.Length; i++)
        {
            touFa[i].transform.eulerAngles = new Vector3(90, 0, 0);
        }
        // YanChi runs one second later, so quToufa is hidden at once while laTouFa appears only
        // after the delay.
        Invoke("YanChi",1f);
        quToufa.SetActive(false);
        for(int i=0;i< touFa.Length; i++)
        {
            touFa[i].transform.position = pos[i].position;
            // SetParent with one argument keeps the world position, so the pos placement just made
            // survives the detach.
            touFa[i].transform.SetParent(null);
        }
    }
    /// <summary>
    /// Indexes touFa by touFa_2.Length, so touFa must be at least as long as touFa_2. Each touFa_2
    /// entry takes its partner's position before that partner is destroyed.
    /// </summary>
    public void LaShen()
    {
        for(int i = 0; i < touFa_2.Length; i++)
        {
            touFa_2[i].SetActive(true);
            touFa_2[i].transform.position = touFa[i].transform.position;
        }
        laTouFa.SetActive(false);
        // Destroy takes effect at the end of the frame, after the positions above have been read.
        for(int i = 0; i < touFa_2.Length; i++)
        {
            Destroy(touFa[i]);
        }
        for(int i = 0; i < touFa_2.Length; i++)
        {
            touFa_2[i].transform.eulerAngles = new Vector3(90, 0, 0);
        }
    }
    void YanChi()
    {
        laTouFa.SetActive(true);
    }
    void DeleteTouFa()
    {
        for(int i = 0; i < touFa_2.Length; i++)
        {
            Destroy(touFa_2[i]);
        }
    }
    /// <summary>
    /// Lab3D is used through its type, and static state outlives a scene load, so links are removed
    /// and Init1 is called before this same scene loads again.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_075_S");
    }
}
