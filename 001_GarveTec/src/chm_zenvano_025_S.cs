using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Start gives five lab objects their starting contents and locks the tube menus. Update then runs
/// JingShui on each tube about every tenth of a second, and CXSY reloads the scene.
/// </summary>
public class chm_zenvano_025_S : MonoBehaviour
{
    /// <summary>
    /// These are set in the inspector, and Start finds the matching Lab3D.labObjs entries by
    /// comparing references.
    /// </summary>
    public GameObject gmeShiGuan_1;
    public GameObject gmeShiGuan_2;
    public GameObject gmeShiGuan_3;
    public GameObject gmeGuangKouPing;
    public GameObject gmeXiKouPing;

    /// <summary>
    /// These are filled by Start and stay null when no Lab3D.labObjs entry has the matching
    /// GameObject.
    /// </summary>
    private LabObjectChem labShiGuan_1;
    private LabObjectChem labShiGuan_2;
    private LabObjectChem labShiGuan_3;
    private LabObjectChem labGuangKouPing;
    private LabObjectChem labXiKouPing;
    public GameObject buttonCXSY;

    /// <summary>
    /// This timer sums frame times so that Update can run the reaction step at about 10 Hz instead
    /// of every frame.
    /// </summary>
    private float time_ZhenDang;
    private float preTime_ZhenDang;

    void Start()
    {
        // initCamrea with slot 1 is called after these slot-1 fields are written, so the fields
        // must be assigned before that call.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f,0.21f,-0.53f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f,0.19f,0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f,0.3137255f,0.3137255f,1);

        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(),1);

        // CXSY reloads the scene named here.
        Lab3D.currentSceneName = "chm_zenvano_025_2";
        Lab3D.currentSceneTitleName = "实验名称";
        Lab3D.currentSceneNotesName = "chm_zenvano_025_2";
        Lab3D.titleNamePY = "实验器材";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f,0);

        foreach(LabObject labObj in Lab3D.labObjs)
        {
            if(labObj.gmeObj == gmeShiGuan_1)
            {
                // Every menu entry except index 2 is set to -1, and entry 2 keeps its current
                // state.
                for(int i=0;i<labObj.labMenu.iCount;i++)
                {
                    if(i!=2)
                    {
                        labObj.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan_1 = labObj as LabObjectChem;
                // Each tube starts with 0.6 H2 O and 0.015 KOH, and JingShui returns at once for
                // any container with no KOH entry.
                labShiGuan_1.chemContainer.AddYP("H2 O",0.6f);
                labShiGuan_1.chemContainer.AddYP("KOH",0.015f);

            }
            else if(labObj.gmeObj == gmeShiGuan_2)
            {
                for(int i=0;i<labObj.labMenu.iCount;i++)
                {
                    if(i!=2)
                    {
                        labObj.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan_2 = labObj as LabObjectChem;
                labShiGuan_2.chemContainer.AddYP("H2 O",0.6f);
                labShiGuan_2.chemContainer.AddYP("KOH",0.015f);

            }
            else if(labObj.gmeObj == gmeShiGuan_3)
            {
                for(int i=0;i<labObj.labMenu.iCount;i++)
                {
                    if(i!=2)
                    {
                        labObj.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan_3 = labObj as LabObjectChem;
                labShiGuan_3.chemContainer.AddYP("H2 O",0.6f);
                labShiGuan_3.chemContainer.AddYP("KOH",0.015f);

            }
            else if(labObj.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = labObj as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP("KCl",0.072f);
                // The menu is switched off only for this container, which starts with 0.072 KCl.
                labGuangKouPing.isMenuEnable = false;
            }
            else if(labObj.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = labObj as LabObjectChem;
                labXiKouPing.chemContainer.AddYP("H2 O",1.5f);
                labXiKouPing.chemContainer.AddYP("Al2 Si2 O5(OH)4",0.04f);
            }

        }

        Lab3D.mouseState = 0;
    }

    /// <summary>
    /// This holds one reaction state per tube, with indexes 0 to 2 for tubes 1 to 3. A state is 0
    /// while idle, becomes 1 once the tube holds a solid or Al2 Si2 O5(OH)4, and becomes 2 once
    /// labRongQi.isZhenDang is set. No code lowers a state, so it keeps its highest value.
    /// </summary>
    int[] isZhenDang = new int[3];

    void Update()
    {
        time_ZhenDang +=Time.deltaTime;
        if(time_ZhenDang>0.1f)
        {
            // Resetting to zero drops any time past 0.1 s, so steps run no more than once per 0.1
            // s of frames.
            time_ZhenDang = 0;
            JingShui(labShiGuan_1,ref isZhenDang[0]);
            JingShui(labShiGuan_2,ref isZhenDang[1]);
            JingShui(labShiGuan_3,ref isZhenDang[2]);
        }
    }

    /// <summary>
    /// JingShui updates the zhenDang state passed by ref, then lowers yp_mol and raises
    /// chendian_mol_add in place, scaled by the current frame's deltaTime.
    /// </summary>
    void JingShui(LabObjectChem labObj,ref int zhenDang)
    {
        int indexKOH = labObj.chemContainer.GetYPIndex("KOH");
        if(indexKOH==-1)
        {
            return;
        }

        if(labObj.labRongQi.solidV>0||labObj.chemContainer.GetYPIndex("Al2 Si2 O5(OH)4")!=-1)
        {
            if(zhenDang==0)
            {
                zhenDang = 1;
            }
            // The check on isZhenDang runs only inside the solid-or-Al check, so a tube that holds
            // neither stays at 0 even if isZhenDang is set.
            if(labObj.labRongQi.isZhenDang)
            {
                zhenDang = 2;
            }
        }

        if(zhenDang==2)
        {
            // For example, with a 0.02 s frame in state 2, a solid present lowers KOH by 0.0004,
            // adds 0.00008 to its precipitate and lowers KCl by 0.00003.
            if(labObj.labRongQi.solidV>0)
            {
                labObj.chemContainer.yp_mol[indexKOH]-=Time.deltaTime*0.02f;
                // Precipitate is added only while KOH is still positive after the subtraction.
                if(labObj.chemContainer.yp_mol[indexKOH]>0)
                {
                    labObj.chemContainer.chendian_mol_add[indexKOH]+=Time.deltaTime*0.004f;
                }
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("KCl")]-=Time.deltaTime*0.0015f;
            }
            // The Al2 Si2 O5(OH)4 step works on its own, so a tube holding both a solid and that
            // reagent takes both reductions in the same pass.
            int indexAl = labObj.chemContainer.GetYPIndex("Al2 Si2 O5(OH)4");
            if(indexAl!=-1&&labObj.chemContainer.yp_mol[indexAl]>0)
            {
                labObj.chemContainer.yp_mol[indexKOH]-=Time.deltaTime*0.01f;
                if(labObj.chemContainer.yp_mol[indexKOH]>0)
                {
                    labObj.chemContainer.chendian_mol_add[indexKOH]+=Time.deltaTime*0.0015f;
                }
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Al2 Si2 O5(OH)4")]-=Time.deltaTime*0.001f;
            }
        }
        else if(zhenDang==1)
        {
            // State 1 uses much lower rates than state 2. With the Al reagent, KOH drops at 0.004
            // per second instead of 0.01, and that reagent drops at 0.00004 instead of 0.001.
            int indexAl = labObj.chemContainer.GetYPIndex("Al2 Si2 O5(OH)4");
            if(indexAl!=-1&&labObj.chemContainer.yp_mol[indexAl]>0)
            {
                labObj.chemContainer.yp_mol[indexKOH]-=Time.deltaTime*0.004f;
                if(labObj.chemContainer.yp_mol[indexKOH]>0)
                {
                    labObj.chemContainer.chendian_mol_add[indexKOH]+=Time.deltaTime*0.00006f;
                }
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Al2 Si2 O5(OH)4")]-=Time.deltaTime*0.00004f;
            }
            if(labObj.labRongQi.solidV>0)
            {
                labObj.chemContainer.yp_mol[indexKOH]-=Time.deltaTime*0.002f;
                if(labObj.chemContainer.yp_mol[indexKOH]>0)
                {
                    labObj.chemContainer.chendian_mol_add[indexKOH]+=Time.deltaTime*0.00008f;
                }
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("KCl")]-=Time.deltaTime*0.00005f;
            }
        }
    }

    public void CXSY()
    {
        // Links are cleared and Lab3D is re-initialised before the reload, so the reloaded scene
        // starts from fresh shared state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
