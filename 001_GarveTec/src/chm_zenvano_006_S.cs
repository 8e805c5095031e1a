/*
 * Runs a Unity chemistry scene: solid from the wide-mouth jar is dissolved in a beaker, poured and
 * rinsed into a volumetric flask, and the flask is then shaken and inverted. Start sets up the
 * camera, the scene names, the starting reagents and the menu-state entries of each lab object,
 * then caches the UI and scene objects. Update drives the steps through iState and animates the
 * flask through flaskStep, which the DianDao and YaoHuang button handlers also set. Each frame it
 * compares the flask volume with the previous frame's to decide whether to check a pour. CXSY
 * reloads the scene to restart.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Events;

public class chm_zenvano_006_S : MonoBehaviour
{
    //1.烧杯
    public GameObject gmeShaoBei;

    //2.烧杯
    public GameObject gmeShaoBei2;

    //3.洗瓶
    public GameObject gmeXiKouPing;

    //4.广口瓶
    public GameObject gmeGuangKouPing;

    //5.容量瓶
    public GameObject gmeRongLiangPing;

    /// <summary>
    /// Filled in Start by matching Lab3D.labObjs entries against the public GameObjects above.
    /// Update dereferences labShaoBei, labRLP and labXiKouPing, so those objects must be present in
    /// the scene.
    /// </summary>
    LabObjectChem labShaoBei;
    LabObjectChem labShaoBei2;

    LabObjectChem labXiKouPing;
    LabObjectChem labGuangKouPing;
    LabObjectChem labRLP;

    //6.托盘天平
    public GameObject gmeTuoPanTP;
    _TuoPanTianPing_S TuoPanTP;

    //7.仪器提示框
    public GameObject messageTiShi;//仪器提示
    /// <summary>
    /// Child texts "text_Nr" and "text_Num" of messageTiShi; each stage writes a new pair of
    /// message keys into them.
    /// </summary>
    private Text textMessage;
    private Text textNum;

    /// <summary>
    /// Found by name in Start; every warning in this class goes through its _Message_S.ShowMessage.
    /// </summary>
    private GameObject _message;

    /// <summary>
    /// Pivot for the shake and inversion swings, placed 0.09 above the flask each time an animation
    /// starts.
    /// </summary>
    public GameObject rotateAround;

    private GameObject buttonDD;//颠倒

    private GameObject buttonYaoH;//摇晃

    public GameObject gmeBoLiBang;

    GameObject gmeBoLiBangLs;

    /// <summary>
    /// Shown only while the beaker still holds solid.
    /// </summary>
    public GameObject gmeBoLiBangJiaoBan;

    public GameObject gmeYouMa;

    public GameObject buttonCXSY;

    /// <summary>
    /// Starts at 0. It becomes 2 while solid is in the beaker, then 3 during rinsing, 4 once rinsed
    /// and shaken, and 5 after inversion. Value 4 has no branch of its own in Update.
    /// </summary>
    int iState; //2加水 //3摇晃

    /// <summary>
    /// 1 rotates the flask the negative way about rotateAround, 2 the positive way; the shake and
    /// inversion code share it.
    /// </summary>
    int isZheng = 0;//1.01.向左摇晃  2.顺时针摇晃

    /// <summary>
    /// -1 idle, -2 shaking, -3 shake finished, 0 to 3 inverting, 4 finishing the inversion, 5 done.
    /// At 5, DianDao can no longer restart it.
    /// </summary>
    int flaskStep = -1;

    /// <summary>
    /// Set by YaoHuang and not cleared in this class. It also gates the move from iState 3 to 4.
    /// </summary>
    bool isShake = false;//摇晃

    /// <summary>
    /// Accumulated across frames and never reset, so the 4-second shake can happen only once per
    /// scene load.
    /// </summary>
    float time_Shake;

    /// <summary>
    /// Counts beaker fill-and-empty cycles during iState 3; two are needed.
    /// </summary>
    int xiDi_num = 0;//洗涤的次数累加

    bool HaveWater_SB = false;//小烧杯是否有水

    float water_Xkp;//洗瓶里面的总水量

    /// <summary>
    /// Flask liquid volume from the previous frame. Its 0 start skips the pour check on the first
    /// frame.
    /// </summary>
    float water_Rlp;//容量瓶的水量

    float water_Sb;//烧杯里面的水量

    // Use this for initialization
    void Start()
    {
        //相机初始位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.31f, -0.66f);

        //镜头拉近
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.26f, 0);

        //视野拉近
        Lab3D.labScene.initfieldOfView1 = 60f;

        //背景颜色
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f,1f);

        // Called after the four camera values above are assigned.
        Lab3D.labScene.initCamrea(GameObject.Find("mainCamera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "Chem_Init_Chapter2_Section1_7";

        Lab3D.currentSceneTitleName = "cong_rong_liang_zhi_zhun_liao_kai_shi_1";

        //当前注释场景名字(与XMLdata.xml里面的name相符合)
        Lab3D.currentSceneNotesName = "ConstantVolumeHiddenPart";

        Lab3D.titleNamePY = "hua_xue_chu_er_zhang_bu_fen_dao_ru_xi_di";

        // Else-if chain: each lab object takes at most one branch. Objects matched by none are
        // left untouched, unless their name starts with chm_YaoJuJia.
        foreach (LabObject a in Lab3D.labObjs)
        {
            //烧杯
            if (a.gmeObj == gmeShaoBei)
            {
                labShaoBei = a as LabObjectChem;

                labShaoBei.chemContainer.AddYP("chm_YP_Water", 3.5f);//烧杯添加等量的水

                labShaoBei.chemContainer.isDissolving = true;

                // Menu entries from index 2 upward are set to 0, and entries 0 and 1 are kept. The
                // wash bottle and reagent shelf below use the same loop.
                for (int i = 2; i < a.labMenu.iCount; i++)
                {
                    a.labMenu.iMenuState[i] = 0;
                }

                // Triples the beaker's dissolving speed.
                labShaoBei.chemContainer.rongJieSpeed *= 3f;
            }
            else if (a.gmeObj == gmeShaoBei2)
            {
                labShaoBei2 = a as LabObjectChem;

                labShaoBei2.isMenuEnable = false;
            }

            //洗瓶
            else if (a.gmeObj == gmeXiKouPing)
            {
                for (int i = 2; i < a.labMenu.iCount; i++)
                {
                    a.labMenu.iMenuState[i] = 0;
                }

                labXiKouPing = a as LabObjectChem;

                labXiKouPing.chemContainer.AddYP("chm_YP_Water", 5f);//洗瓶添加5ml水

                labXiKouPing.labRongQi.speedXiShuQD *= 0.2f;//减少喷速

            }

            //广口瓶
            else if (a.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = a as LabObjectChem;

                labGuangKouPing.isMenuEnable = false;//菜单是否启用

                labGuangKouPing.chemContainer.AddYP("chm_YP_NaOH", 1f);
                
            }

            //容量瓶
            else if (a.gmeObj == gmeRongLiangPing)
            {
                // Every flask menu entry except index 4 is set to 0.
                for (int i = 0; i < a.labMenu.iCount; i++)
                {
                    if (i == 4)
                        continue;

                    a.labMenu.iMenuState[i] = 0;
                }

                labRLP = a as LabObjectChem;

                labRLP.labRongQi.maxHeightQD = 0.17f;
            }

            else if (a.gmeObj.name.StartsWith("chm_YaoJuJia"))//药剂架
            {
                for (int i = 2; i < a.labMenu.iCount; i++)
                {
                    a.labMenu.iMenuState[i] = 0;
                }
            }

        }

        //实验中的固定工具
        TuoPanTP = gmeTuoPanTP.GetComponent<_TuoPanTianPing_S>();

        textMessage = Lab3D.GetChildGameObjectByName(messageTiShi, "text_Nr").GetComponent<Text>();

        textNum = Lab3D.GetChildGameObjectByName(messageTiShi, "text_Num").GetComponent<Text>();

        _message = GameObject.Find("AlertKuang");

        _message.GetComponent<_Message_S>().ShowMessage(null, 0);

        buttonDD = GameObject.Find("button_DD");

        buttonYaoH = GameObject.Find("button_YaoH");

        //需要隐藏的部分
        gmeBoLiBangJiaoBan.SetActive(false);

        // First child of the glass rod.
        gmeBoLiBangLs = gmeBoLiBang.transform.GetChild(0).gameObject;

        Lab3D.mouseState = 0;

        textMessage.text = "lv_shi_rong_liang_ping_ying_b";

        textNum.text = "nei_rong_liang_ping_bu_ne_1";

        // Stacks the restart, invert and shake buttons at x -46.6 and y 0, 40 and 80.
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        buttonDD.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 40f);

        buttonYaoH.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 80f);

    }

    //颠倒
    public void DianDao()
    {
        Lab3D.isMouseCtrlButton = true;

        Vector3 position = gmeRongLiangPing.transform.position;
        // If the rod sits within 0.05 horizontally and 0.15 vertically of the flask, it is moved
        // to 0.07 left and 0.15 above the flask before the flask is lifted.
        if (Mathf.Abs(position.x - gmeBoLiBang.transform.position.x) < 0.05f
            && Mathf.Abs(position.y - gmeBoLiBang.transform.position.y) < 0.15f)
        {
            gmeBoLiBang.transform.position = gmeRongLiangPing.transform.position - new Vector3(0.07f, -0.15f, 0f);
        }

        // Together with Update's early return above 102, inversion is allowed only for a flask
        // volume above 98 and up to 102.
        if (labRLP.labRongQi.liquidV <= 98f)
        {
            _message.GetComponent<_Message_S>().ShowMessage("kai_shi_mo_sh_3", 0);
            return;
        }

        if (!labRLP.chemContainer.isMiFeng)
        {
            _message.GetComponent<_Message_S>().ShowMessage("kai_shi_mo_sh_2", 0);
            return;
        }

        // Inversion starts only when flaskStep is negative. That holds once a shake has set flaskStep to -3,
        // or while flaskStep is -1 or -2. The volume and seal checks above must pass before flaskStep is reset
        // to 0, which hands the flask to the inversion block in Update.
        if (flaskStep <= -1)
        {
            flaskStep = 0;
        }
    }

    //摇晃
    public void YaoHuang()
    {
        // Uses the same rod move as DianDao. No volume or seal check is made here; Update starts
        // the shake only while flaskStep is -1 or -2.
        Vector3 position = gmeRongLiangPing.transform.position;

        if (Mathf.Abs(position.x - gmeBoLiBang.transform.position.x) < 0.05f
            && Mathf.Abs(position.y - gmeBoLiBang.transform.position.y) < 0.15f)
        {
            gmeBoLiBang.transform.position = gmeRongLiangPing.transform.position - new Vector3(0.07f, -0.15f, 0f);
        }

        Lab3D.isMouseCtrlButton = true;

        isShake = true;
    }

    //游码
    private void YouMaCtr()
    {
        if(gmeYouMa.layer == LayerMask.NameToLayer("MouseInvildLayer"))
        {
            if(Lab3D.mouseState == 0)
            {
                Vector3 pos = gmeYouMa.transform.localPosition;
                // When the rider is on MouseInvildLayer, no mouse state is active and its local x
                // lies between 0.015 and 0.035, it snaps to x 0.0232.
                if (pos.x > 0.015f && pos.x < 0.035f)
                {
                    gmeYouMa.transform.localPosition = new Vector3(0.0232f, gmeYouMa.transform.localPosition.y, gmeYouMa.transform.localPosition.z);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //搅拌
        if (labShaoBei.labRongQi.solidV > 0f)
        {
            gmeBoLiBangJiaoBan.SetActive(true);

            labShaoBei.labRongQi.isJiaoBan = true;

            gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x, 1000f, gmeBoLiBang.transform.position.z);
        }
        else
        {
            gmeBoLiBangJiaoBan.SetActive(false);

            if (gmeBoLiBang.transform.position.y > 100f)
            {
                gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x, 0.002f, gmeBoLiBang.transform.position.z);
            }
        }

        // An overfilled flask returns here every frame, so no animation, state change or water_Rlp
        // update happens until the volume drops back.
        if (labRLP.labRongQi.liquidV > 102f)
        {
            _message.GetComponent<_Message_S>().ShowMessage("di_hua_xue_09_2", 0);

            return;
        }

        // Any solid in the beaker forces iState back to 2, even from a later state.
        if (labShaoBei.labRongQi.solidV > 0f)
        {
            textMessage.text = "di_hua_xue_09_1";

            textNum.text = "nei_rong_liang_ping_bu_ne_2";

            iState = 2;
        }

        if (iState == 2)
        {
            // Once the beaker is emptied to 0.2 or less, rinsing starts and the shake button
            // appears. Pouring while solid is left only shows a warning.
            if (labShaoBei.labRongQi.liquidV <= 0.2f)
            {
                textMessage.text = "di_hua_xue_09_4";

                textNum.text = "nei_rong_liang_ping_bu_ne_3";

                iState = 3;

                buttonYaoH.SetActive(true);
            }
            else if (labShaoBei.labRongQi.isQingDao && labShaoBei.labRongQi.solidV > 0f)
            {
                _message.GetComponent<_Message_S>().ShowMessage("di_hua_xue_09_3", 0);
            }
        }

        else if (iState == 3)
        {
            // Example: the beaker is refilled to 1.0 and HaveWater_SB latches; it is poured below
            // 0.2, the latch clears and xiDi_num becomes 1. A second cycle makes it 2.
            if (labShaoBei.labRongQi.liquidV > 0.2f)
            {
                HaveWater_SB = true;
            }

            if (HaveWater_SB && labShaoBei.labRongQi.liquidV < 0.2f)
            {
                HaveWater_SB = false;

                xiDi_num++;
            }

            if (xiDi_num >= 2 && isShake)
            {
                textMessage.text = "lv_shi_rong_liang_ping_ying_e";

                textNum.text = "nei_rong_liang_ping_bu_ne_4";

                iState = 4;
            }
        }

        else if (iState == 5)
        {
            // NaCl mass alone is read unless the flask also holds solid, in which case the NaOH
            // mass is added.
            float mass;

            if (labRLP.labRongQi.solidV > 0f)
            {
                mass = labRLP.chemContainer.yp_zhiliang[labRLP.chemContainer.GetYPIndex("chm_YP_NaOH")]
                    + labRLP.chemContainer.yp_zhiliang[labRLP.chemContainer.GetYPIndex("chm_YP_NaCl")];
            }
            else
            {
                mass = labRLP.chemContainer.yp_zhiliang[labRLP.chemContainer.GetYPIndex("chm_YP_NaCl")];
            }

            // Masses from 5.5 to 6.1 give no message. For example, 5.0 shows kai_shi_mo_sh_4 and
            // 6.3 shows kai_shi_mo_sh_1.
            if (mass < 5.5f)
            {
                _message.GetComponent<_Message_S>().ShowMessage("kai_shi_mo_sh_4", 0);
            }
            else if (mass > 6.1f)
            {
                _message.GetComponent<_Message_S>().ShowMessage("kai_shi_mo_sh_1", 0);
            }
        }

        // After the inversion loop has counted four passes, this branch runs once: the flask is
        // stood upright and handed back to physics, and iState becomes 5 so the NaOH/NaCl mass
        // check starts. The flaskStep++ moves flaskStep to 5, so neither this block nor the rotation block
        // runs again.
        if (flaskStep == 4)
        {
            labRLP.isKinematic = false;

            gmeRongLiangPing.transform.eulerAngles = Vector3.zero;

            // Hides child 8, which was shown when the inversion started.
            gmeRongLiangPing.transform.GetChild(8).gameObject.SetActive(false);

            flaskStep++;

            iState = 5;

            LabRongQi rlQD = labRLP.labRongQi;

            // The angle was just reset, so 0 is passed here.
            rlQD.forceDeg = gmeRongLiangPing.transform.eulerAngles.z;

            rlQD.isReDrawAll = true;

            rlQD.isForceDeg = true;

            // Subtracts 0.3 ml of water from the flask once the inversion ends.
            labRLP.chemContainer.AddYP_By_ml("chm_YP_Water", -0.3f);
        }
        else if (flaskStep >= 0 && flaskStep < 4)
        {
            //颠倒
            if (flaskStep == 0)
            {
                // First inversion frame only: child 8 is shown, the flask is raised 0.05, the
                // pivot is placed above it, and physics is switched off.
                gmeRongLiangPing.transform.GetChild(8).gameObject.SetActive(true);

                gmeRongLiangPing.transform.position += new Vector3(0f, 0.05f, 0f);

                rotateAround.transform.position = gmeRongLiangPing.transform.position + new Vector3(0, 0.09f, 0);

                labRLP.isKinematic = true;
            }

            gmeRongLiangPing.layer = LayerMask.NameToLayer("Default");

            Vector3 v3 = gmeRongLiangPing.transform.eulerAngles;

            // The flask swings back and forth about rotateAround at 180 degrees per second.
            // Between 180 and 270 degrees it turns the negative way, and from 270 degrees or at
            // exactly zero it turns the positive way. Each frame that meets the second condition
            // adds one to flaskStep, so the count goes by frames in that range, not by full swings.
            if (v3.z >= 180f && v3.z < 270f)
            {
                isZheng = 1;
            }
            else if (v3.z >= 270f || v3.z == 0f)
            {
                isZheng = 2;

                flaskStep++;
            }

            // Example: from 0 the flask turns the positive way up to 180 and then reverses. Going
            // back through 0 it wraps to about 359, which falls in the 270-plus range, so
            // flaskStep rises and the turn becomes positive again.
            if (isZheng == 1)
            {
                gmeRongLiangPing.transform.RotateAround(rotateAround.transform.position, Vector3.forward, -180 * Time.deltaTime);
            }

            else if (isZheng == 2)
            {
                gmeRongLiangPing.transform.RotateAround(rotateAround.transform.position, Vector3.forward, 180 * Time.deltaTime);
            }

            // Each frame hands the current z angle to the container's forceDeg, with isReDrawAll
            // and isForceDeg set.
            LabRongQi rlQD = labRLP.labRongQi;

            rlQD.forceDeg = gmeRongLiangPing.transform.eulerAngles.z;

            rlQD.isReDrawAll = true;

            rlQD.isForceDeg = true;
        }

        //摇晃
        if (isShake && flaskStep > -3 && flaskStep < 0)
        {
            // First shake frame only: the flask is raised, child 9 shown, physics switched off and
            // the swing started the negative way. flaskStep then moves to -2, so this setup does
            // not repeat.
            if (flaskStep == -1)
            {
                gmeRongLiangPing.transform.position += new Vector3(0f, 0.05f, 0f);

                gmeRongLiangPing.transform.GetChild(9).gameObject.SetActive(true);

                rotateAround.transform.position = gmeRongLiangPing.transform.position + new Vector3(0, 0.09f, 0);

                labRLP.isKinematic = true;

                isZheng = 1;

                flaskStep--;
            }

            if (time_Shake < 4f)
            {
                gmeRongLiangPing.layer = LayerMask.NameToLayer("Default");

                time_Shake += Time.deltaTime;

                Vector3 v3 = gmeRongLiangPing.transform.eulerAngles;

                // The swing reverses inside the 30 to 60 degree band and the 300 to 330 degree
                // band at 90 degrees per second. When 4 seconds of accumulated time have passed,
                // flaskStep becomes -3, which ends the shake and lets DianDao start an inversion.
                if (v3.z >= 30f && v3.z <= 60f)
                {
                    // Example: starting at 0 and turning negative, the flask wraps to about 359
                    // and reaches 330, reverses in the 300 to 330 band, and swings back through 0
                    // to 30. There it reverses again, so it rocks about 30 degrees each side.
                    isZheng = 1;
                }
                else if (v3.z <= 330f && v3.z >= 300f)
                {
                    isZheng = 2;
                }

                if (isZheng == 1)
                {
                    gmeRongLiangPing.transform.RotateAround(rotateAround.transform.position, Vector3.forward, -90 * Time.deltaTime);
                }
                else if (isZheng == 2)
                {
                    gmeRongLiangPing.transform.RotateAround(rotateAround.transform.position, Vector3.forward, 90 * Time.deltaTime);
                }
            }
            else
            {
                // After 4 seconds the flask is set upright, handed back to physics and child 9 is
                // hidden.
                flaskStep = -3;

                labRLP.isKinematic = false;

                gmeRongLiangPing.transform.eulerAngles = Vector3.zero;

                gmeRongLiangPing.transform.GetChild(9).gameObject.SetActive(false);
            }
        }

        // Checks run only on frames where the flask volume changed, the previous volume was
        // nonzero and the flask is not overfilled.
        if (labRLP.labRongQi.liquidV != water_Rlp && water_Rlp != 0f && labRLP.labRongQi.liquidV < 102f)
        {
            if (labShaoBei.labRongQi.isQingDao && labShaoBei.labRongQi.liquidV > 0f)
            {
                RaycastHit hit;

                // Casts 0.5 straight down from the beaker's pouring point, in world space, against
                // the Alls_Liquid layer. If the hit maps up to the flask and the rod's second
                // child has a local x angle of 271 or less, kai_shi_mo_sh_5 is shown.
                Ray ray = new Ray(labShaoBei.gmeObj.transform.TransformPoint(labShaoBei.labRongQi.qingDaoPoint), Vector3.down);

                int layerMask = 1 << LayerMask.NameToLayer("Alls_Liquid");

                if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
                {
                    GameObject gmeHit = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);

                    if (gmeHit == gmeRongLiangPing && gmeBoLiBang.transform.GetChild(1).localEulerAngles.x <= 271f)
                    {
                        _message.GetComponent<_Message_S>().ShowMessage("kai_shi_mo_sh_5", 0);
                    }
                }
            }

            // Same ray test for liquid poured from the wash bottle.
            if (labXiKouPing.labRongQi.isQingDao && labXiKouPing.labRongQi.liquidV > 0f)
            {
                RaycastHit hit2;

                Ray ray2 = new Ray(labXiKouPing.gmeObj.transform.TransformPoint(labXiKouPing.labRongQi.qingDaoPoint), Vector3.down);

                int layerMask2 = 1 << LayerMask.NameToLayer("Alls_Liquid");

                if (Physics.Raycast(ray2, out hit2, 0.5f, layerMask2))
                {
                    GameObject gmeHit2 = Lab3D.GetRootGameObjectFormChild(hit2.transform.gameObject, 1);

                    if (gmeHit2 == gmeRongLiangPing && gmeBoLiBang.transform.GetChild(1).localEulerAngles.x <= 271f)
                    {
                        _message.GetComponent<_Message_S>().ShowMessage("kai_shi_mo_sh_5", 0);
                    }
                }
            }
        }

        // Stored for the next frame's comparison. It is not reached after the overflow return
        // above.
        water_Rlp = labRLP.labRongQi.liquidV;
    }

    /// <summary>
    /// 重新实验
    /// </summary>
    public void CXSY()
    {
        Lab3D.isMouseCtrlButton = true;

        // Clears Lab3D's links and reinitialises Lab3D before reloading this scene by name, so
        // every field here starts fresh.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_zenvano_006_S");
    }

    public void button()
    {
        Lab3D.isMouseCtrlButton = true;
    }
}
