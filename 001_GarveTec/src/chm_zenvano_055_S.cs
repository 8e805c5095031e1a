/*
 * Runs one chemistry lab scene. Start sets the camera and scene names, finds this scene's lab
 * objects by their GameObjects or by name prefix, loads the reagent containers and the first two
 * tubes, and locks most tube menus and automatic reactions. Every frame, Update checks both tubes:
 * when one holds liquid with wendu at 100 or more and YP_LiuSuan, C2H6O and C2H4O2 are all above
 * zero, it drains C2H6O and C2H4O2 and adds C2H5Na. When that tube is linked through the connector
 * and sits close enough, product also goes to another tube and a one-off message is scheduled.
 * CXSY reloads the scene by the name Start stored.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_055_S : MonoBehaviour
{
    /// <summary>
    /// Scene GameObjects set in the Inspector; Start matches them against each LabObject's gmeObj
    /// to find the wrappers below.
    /// </summary>
    public GameObject gmeYiChun, gmeYiSuan, gmeLiuSuan;
    public GameObject gmeShiGuan_1, gmeShiGuan_2, gmeShiGuan_3;
    /// <summary>
    /// Two outlet points; Update measures how far each lies from the tubes to decide whether
    /// product passes across.
    /// </summary>
    public GameObject LinkToCenter_1, LinkToCenter_2;

    /// <summary>
    /// Filled only in Start; Update uses the tube wrappers and labDaoGuanSai with no null check, so
    /// each must have matched an object in Lab3D.labObjs.
    /// </summary>
    private LabObjectChem labYiChun, labYiSuan, labLiuSuan;
    private LabObjectChem labShiGuan_1, labShiGuan_2, labShiGuan_3;
    private LabObject labDaoGuanSai;

    public GameObject textTiShi;
    /// <summary>
    /// Cleared by tiShi, so the message is scheduled again only until it has been shown once.
    /// </summary>
    private bool canShowTiShi = true;

    public GameObject buttonCXSY;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void Start()
    {
        // These camera values must be set before initCamrea, which is passed the Camera and slot 1
        // to match the fields ending in 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.3f, -0.64f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.24f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);

        // CXSY reloads the scene by this name, so it must equal the scene's build name.
        Lab3D.currentSceneName = "chm_zenvano_055";
        Lab3D.currentSceneTitleName = "SceneTitle";
        Lab3D.currentSceneNotesName = "SceneNotes";
        Lab3D.titleNamePY = "TitlePY";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        foreach (LabObject lb in Lab3D.labObjs)
        {
            // Each object matches at most one branch; objects that match none are left untouched.
            if (lb.gmeObj == gmeYiChun)
            {
                labYiChun = lb as LabObjectChem;
                labYiChun.chemContainer.AddYP("C2H6O", 0.5f);
                labYiChun.labRongQi.speedXiShuQD *= 0.1f; //为避免倾倒时流得过快，所以减小此系数，流得更慢一些
            }
            else if (lb.gmeObj == gmeYiSuan)
            {
                labYiSuan = lb as LabObjectChem;
                labYiSuan.chemContainer.AddYP("C2H4O2", 0.5f);
                labYiSuan.chemContainer.AddYP("H2O", 2f);
                labYiSuan.labRongQi.speedXiShuQD *= 0.1f;   //为避免倾倒时流得过快，所以减小此系数，流得更慢一些
            }
            else if (lb.gmeObj == gmeLiuSuan)
            {
                labLiuSuan = lb as LabObjectChem;
                labLiuSuan.chemContainer.AddYP("YP_LiuSuan", 2f);
                labLiuSuan.chemContainer.AddYP("H2O", 2);
                labLiuSuan.labRongQi.speedXiShuQD *= 0.1f;  //为避免倾倒时流得过快，所以减小此系数，流得更慢一些
            }
            else if (lb.gmeObj == gmeShiGuan_1)
            {
                // Every menu entry except index 2 is set to -1; with fewer than three entries, all
                // of them are set.
                for (int i = 0; i < lb.labMenu.iCount; i++)
                {
                    if (i == 2)
                    {
                        continue;
                    }
                    lb.labMenu.iMenuState[i] = -1;
                }

                labShiGuan_1 = lb as LabObjectChem;

                // Automatic reactions are off here, so this tube's product comes only from the
                // manual step in Update.
                labShiGuan_1.chemContainer.isAutoFanYing = false;

                labShiGuan_1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("China_PH3zi")]);

                labShiGuan_1.chemContainer.fanYingSpeed *= 0.2f;//反应速度减慢，否则会倒吸
            }
            else if (lb.gmeObj == gmeShiGuan_2)
            {
                labShiGuan_2 = lb as LabObjectChem;

                labShiGuan_2.chemContainer.AddYP("YP_ShiGuan2", 0.1f);
                labShiGuan_2.chemContainer.AddYP("H2O", 0.4f);

                labShiGuan_2.chemContainer.isAutoFanYing = false;

                labShiGuan_2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("China_PH3zi")]);
                labShiGuan_2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("China_AgNO3yeti")]);
                labShiGuan_2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("China_HClye")]);

                for (int i = 0; i < lb.labMenu.iCount; i++)
                {
                    if (i == 2)
                    {
                        continue;
                    }
                    lb.labMenu.iMenuState[i] = -1;
                }
            }
            else if (lb.gmeObj == gmeShiGuan_3)
            {
                labShiGuan_3 = lb as LabObjectChem;
            }
            else if (lb.gmeObj.name.StartsWith("连接管"))
            {
                // Matched by name prefix; if more than one object matches, the last one in
                // Lab3D.labObjs is kept.
                labDaoGuanSai = lb;
            }
            else if (lb.gmeObj.name.StartsWith("instrument_YiQiTaiBi"))
            {
                lb.intDates[2] = 0;
            }
        }

        textTiShi.SetActive(false);

        // Put last so the scene starts in mouse state 0 whatever the setup above changed.
        Lab3D.mouseState = 0;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private void Update()
    {
        // Every index starts at -1 and stays there unless its tube holds liquid with wendu at 100
        // or more, which keeps the reaction blocks below from running.
        int yiSuanIndex1 = -1;
        int yiChunIndex1 = -1;
        int liuSuanIndex1 = -1;
        int yiSuanIndex2 = -1;
        int yiChunIndex2 = -1;
        int liuSuanIndex2 = -1;

        if (labShiGuan_1.chemContainer.liquidV > 0 && labShiGuan_1.chemContainer.wendu >= 100)
        {
            // If a symbol appears more than once, the last index found wins.
            for (int i = 0; i < labShiGuan_1.chemContainer.yp.Count; i++)
            {
                if (labShiGuan_1.chemContainer.yp[i].symbol == "YP_LiuSuan")
                {
                    liuSuanIndex1 = i;
                }
                else if (labShiGuan_1.chemContainer.yp[i].symbol == "C2H6O")
                {
                    yiChunIndex1 = i;
                }
                else if (labShiGuan_1.chemContainer.yp[i].symbol == "C2H4O2")
                {
                    yiSuanIndex1 = i;
                }
            }
            // Added every frame while the tube is heated and holds liquid, whether or not the
            // reagents are present.
            labShiGuan_1.chemContainer.qi_pao_molB += 1e-08f;
        }

        if (labShiGuan_2.chemContainer.liquidV > 0 && labShiGuan_2.chemContainer.wendu >= 100)
        {
            for (int j = 0; j < labShiGuan_2.chemContainer.yp.Count; j++)
            {
                if (labShiGuan_2.chemContainer.yp[j].symbol == "YP_LiuSuan")
                {
                    liuSuanIndex2 = j;
                }
                else if (labShiGuan_2.chemContainer.yp[j].symbol == "C2H6O")
                {
                    yiChunIndex2 = j;
                }
                else if (labShiGuan_2.chemContainer.yp[j].symbol == "C2H4O2")
                {
                    yiSuanIndex2 = j;
                }
            }
        }

        if (liuSuanIndex1 != -1 && yiChunIndex1 != -1 && yiSuanIndex1 != -1 &&
            labShiGuan_1.chemContainer.yp_mol[liuSuanIndex1] > 0 &&
            labShiGuan_1.chemContainer.yp_mol[yiChunIndex1] > 0 &&
            labShiGuan_1.chemContainer.yp_mol[yiSuanIndex1] > 0)
        {
            // The rate is scaled by frame time: at deltaTime 0.02, C2H6O and C2H4O2 each drop by
            // 0.00002, and C2H5Na rises by the same 0.00002.
            labShiGuan_1.chemContainer.yp_mol[yiChunIndex1] -= Time.deltaTime * 0.001f;
            labShiGuan_1.chemContainer.yp_mol[yiSuanIndex1] -= Time.deltaTime * 0.001f;
            labShiGuan_1.chemContainer.AddYP("C2H5Na", 0.001f * Time.deltaTime);

            // The transfer needs this tube to be linked and the connector to have a target as
            // well.
            if (labShiGuan_1.linkedBys.Count > 0 && labDaoGuanSai.linkedTos.Count > 0)
            {
                // Tube 2 counts as near if it is within 0.02 horizontally and the outlet height
                // above it, less its liquid height, is below 0.04; for example, outlet y 0.30,
                // tube y 0.20 and liquid 0.07 give 0.03, which passes.
                bool nearLink1 = Mathf.Abs(LinkToCenter_1.transform.position.x - gmeShiGuan_2.transform.position.x) < 0.02f &&
                    LinkToCenter_1.transform.position.y - gmeShiGuan_2.transform.position.y - labShiGuan_2.labRongQi.liquidHeight < 0.04f;
                // Checked only when nearLink1 fails, so the result is the same as an OR of the two
                // tests.
                bool nearLink2 = !nearLink1 &&
                    Mathf.Abs(LinkToCenter_2.transform.position.x - gmeShiGuan_2.transform.position.x) < 0.02f &&
                    LinkToCenter_2.transform.position.y - gmeShiGuan_2.transform.position.y - labShiGuan_2.labRongQi.liquidHeight < 0.04f;

                if (nearLink1 || nearLink2)
                {
                    // Tube 3 receives 0.0004 per second, 40% of what tube 1 forms.
                    labShiGuan_3.chemContainer.AddYP("C2H5Na", 0.0004f * Time.deltaTime);
                    labShiGuan_3.gmeObj.transform.localPosition = new Vector3(gmeShiGuan_3.transform.localPosition.x, labShiGuan_2.labRongQi.liquidHeight, 0f);
                    if (!textTiShi.activeSelf && this.canShowTiShi)
                    {
                        // The flag only clears when tiShi runs one second later, so the guard
                        // stays open until then.
                        Invoke("tiShi", 1);
                    }
                }
            }
        }

        // As with tube 1, all three reagents must be present with a positive amount.
        if (liuSuanIndex2 != -1 && yiChunIndex2 != -1 && yiSuanIndex2 != -1 &&
            labShiGuan_2.chemContainer.yp_mol[liuSuanIndex2] > 0 &&
            labShiGuan_2.chemContainer.yp_mol[yiChunIndex2] > 0 &&
            labShiGuan_2.chemContainer.yp_mol[yiSuanIndex2] > 0)
        {
            labShiGuan_2.chemContainer.yp_mol[yiChunIndex2] -= Time.deltaTime * 0.001f;
            labShiGuan_2.chemContainer.yp_mol[yiSuanIndex2] -= Time.deltaTime * 0.001f;
            // Tube 2 forms 0.0007 per second, less than the 0.001 it uses of each reagent; at
            // deltaTime 0.02 that is 0.000014 added.
            labShiGuan_2.chemContainer.AddYP("C2H5Na", 0.0007f * Time.deltaTime);

            if (labShiGuan_2.linkedBys.Count > 0 && labDaoGuanSai.linkedTos.Count > 0)
            {
                bool nearLink1 = Mathf.Abs(LinkToCenter_1.transform.position.x - gmeShiGuan_1.transform.position.x) < 0.02f &&
                    LinkToCenter_1.transform.position.y - gmeShiGuan_1.transform.position.y - labShiGuan_1.labRongQi.liquidHeight < 0.04f;
                bool nearLink2 = !nearLink1 &&
                    Mathf.Abs(LinkToCenter_2.transform.position.x - gmeShiGuan_1.transform.position.x) < 0.02f &&
                    LinkToCenter_2.transform.position.y - gmeShiGuan_2.transform.position.y - labShiGuan_2.labRongQi.liquidHeight < 0.04f;

                if (nearLink1 || nearLink2)
                {
                    // The transfer goes back into tube 1, with no position change here.
                    labShiGuan_1.chemContainer.AddYP("C2H5Na", 0.0004f * Time.deltaTime);
                    if (!textTiShi.activeSelf && this.canShowTiShi)
                    {
                        Invoke("tiShi", 1);
                    }
                }
            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void tiShi()
    {
        // Shown through the _Message_S component on textTiShi, with the Lab3D tags wrapped around
        // the second sentence.
        textTiShi.GetComponent<_Message_S>().ShowMessage("你已经在2号试剂瓶制备了”乙醇钠”，现在可以开始<size=60>做实验</size>，预测出可能生成的产物，并检验、确认产物。" + Lab3D.FontBig + "观察生成一种密度小于水的液体且难溶于水。。" + Lab3D.FontEnd, 0);

        this.canShowTiShi = false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // Links are removed and Lab3D is reset before the reload, so the next Start begins from
        // fresh shared state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

}
