/*
 * Sets up a lab scene with reagent bottles, droppers, a jar, two test tubes and two measuring
 * cylinders, then times each tube from the moment AgCl appears until its NaCl is used up. Start
 * fills the containers and sets menu entries. Each LateUpdate runs UpdateShiGuan on both tubes,
 * which drives the tint, the stopwatches and the result texts. Update then writes the conclusion
 * once both results exist. TableMove slides a UI panel between two heights.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class chm_zenvano_080_S : MonoBehaviour
{
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeGuangKouPing;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeLiangTong1;
    public GameObject gmeLiangTong2;


    /// <summary>
    /// Set in Start by matching each entry of Lab3D.labObjs to the GameObjects above by reference.
    /// </summary>
    private LabObjectChem labShiJiPing1;
    private LabObjectChem labShiJiPingDiGuan1;
    private LabObjectChem labShiJiPing2;
    private LabObjectChem labShiJiPingDiGuan2;
    private LabObjectChem labGuangKouPing;
    private LabObjectChem labShiGuan;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labLiangTong1;
    private LabObjectChem labLiangTong2;

    public UnityEngine.UI.Text textXianXiang1;
    public UnityEngine.UI.Text textXianXiang2;
    public UnityEngine.UI.Text textJieLun;

    public GameObject gmeClock1;
    public chm_zenvano_MiaoBiao_S clockS_1;
    public GameObject gmeClock2;
    public chm_zenvano_MiaoBiao_S clockS_2;

    public int speed = 1;//加快快进的倍数
    /// <summary>
    /// KBr index returned by UpdateShiGuan for each tube; -1 means that tube holds no KBr.
    /// </summary>
    private int indexMnSO4_1 = -1;
    private int indexMnSO4_2 = -1;

    private int state = 0; //0表示正常，1表示完成

    public GameObject buttonCXSY;

    public RectTransform plane_Table;
    enum TableState { up, down };
    /// <summary>
    /// Flips only when TableMove reaches an end stop, so it keeps its old value while a move is in
    /// progress.
    /// </summary>
    TableState tableState = TableState.down;
    /// <summary>
    /// Kept so that a new move can stop the running one; cleared when a move finishes.
    /// </summary>
    Coroutine coro_Table = null;

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.26f, -0.53f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.22f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        //////////////修改背景色，////////////
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        // CXSY reloads the scene by this name.
        Lab3D.currentSceneName = "chm_zenvano_080_S";
        Lab3D.currentSceneTitleName = "氯离子的鉴别";
        Lab3D.currentSceneNotesName = "";
        Lab3D.titleNamePY = "";
        ////////////////////////////////////////
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        // Each dropper gets its bottle's reagents at 1/25 of the amount: 50 ml becomes 2 ml and
        // 0.005 becomes 0.0002.
        foreach (LabObject itObj in Lab3D.labObjs)
        {

            if (itObj.gmeObj == gmeShiJiPing1)//试剂瓶
            {
                labShiJiPing1 = itObj as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP_By_ml("AgNO3", 50);
                labShiJiPing1.chemContainer.AddYP("NaCl", 0.005f);
                labShiJiPing1.chemContainer.AddYP("NH3-H2O", 0.015f);
                labShiJiPing1.labRongQi.speedXiShuQD = 1f;
            }
            else if (itObj.gmeObj == gmeShiJiPingDiGuan1)//滴管
            {
                labShiJiPingDiGuan1 = itObj as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("AgNO3", 2);
                labShiJiPingDiGuan1.chemContainer.AddYP("NaCl", 0.0002f);
                labShiJiPingDiGuan1.chemContainer.AddYP("NH3-H2O", 0.0006f);
            }
            else if (itObj.gmeObj == gmeShiJiPing2)//滴瓶
            {
                labShiJiPing2 = itObj as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("AgNO3", 50);
                labShiJiPing2.chemContainer.AddYP("NaI", 0.05f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1f;
            }

            else if (itObj.gmeObj == gmeShiJiPingDiGuan2)//滴管
            {
                labShiJiPingDiGuan2 = itObj as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("AgNO3", 2);
                labShiJiPingDiGuan2.chemContainer.AddYP("NaI", 0.002f);
            }
            else if (itObj.gmeObj == gmeGuangKouPing)//广口瓶
            {
                // Every menu entry of the jar is set to -1. The tubes below keep entry 2, and the
                // cylinders keep entries 0 and 1.
                int i = 0;
                for (; i < itObj.labMenu.iCount; i++)
                {
                    itObj.labMenu.iMenuState[i] = -1;
                }

                labGuangKouPing = itObj as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP("KBr", 0.5f);
            }
            else if (itObj.gmeObj == gmeShiGuan)//试管
            {
                int i = 0;
                for (; i < itObj.labMenu.iCount; i++)
                {
                    if (i == 2) continue;
                    itObj.labMenu.iMenuState[i] = -1;
                }

                labShiGuan = itObj as LabObjectChem;
                labShiGuan.chemContainer.isDissolving = true;
            }

            else if (itObj.gmeObj == gmeShiGuan2)//试管
            {
                int i = 0;
                for (; i < itObj.labMenu.iCount; i++)
                {
                    if (i == 2) continue;
                    itObj.labMenu.iMenuState[i] = -1;
                }

                labShiGuan2 = itObj as LabObjectChem;
                labShiGuan2.chemContainer.isDissolving = true;
            }

            else if (itObj.gmeObj == gmeLiangTong1)//量筒
            {
                int i = 2;
                for (; i < itObj.labMenu.iCount; i++)
                {
                    itObj.labMenu.iMenuState[i] = -1;
                }

                labLiangTong1 = itObj as LabObjectChem;
            }


            else if (itObj.gmeObj == gmeLiangTong2)//量筒
            {
                int i = 2;
                for (; i < itObj.labMenu.iCount; i++)
                {
                    itObj.labMenu.iMenuState[i] = -1;
                }

                labLiangTong2 = itObj as LabObjectChem;
            }

        }
        Lab3D.mouseState = 0;

    }

    /// <summary>
    /// The speed set here is read by the next frame's UpdateShiGuan calls, so a change lags one
    /// frame. For example, on the first frame with KBr a tube gets 0.015, and from the next frame
    /// it gets 0.03.
    /// </summary>
    void LateUpdate()
    {
        indexMnSO4_1 = UpdateShiGuan(labShiGuan);
        indexMnSO4_2 = UpdateShiGuan(labShiGuan2);
        if (indexMnSO4_2 != -1 || indexMnSO4_1 != -1)
        {
            speed = 2;
            clockS_1.speed = speed;
            clockS_2.speed = speed;
        }
        else
        {
            speed = 1;
            clockS_1.speed = 1f;
            clockS_2.speed = 1f;
        }
    }

    /// <summary>
    /// The state flag makes the conclusion get written only once, after both result texts are
    /// filled. A raised panel is lowered first, but only when no conclusion is shown yet.
    /// </summary>
    void Update()
    {
        if (textXianXiang1.text != "" && textXianXiang2.text != "" && state == 0)
        {
            state = 1;
            if (tableState == TableState.up && textJieLun.text == "")
            {
                Click_TableMove();
            }
            textJieLun.text = "试管里的NaCl全部溶解，在水浴加热那里乘以5000，cos70/cos300*1000";
        }
    }

    /// <summary>
    /// Returns the tube's KBr index and, on the way, sets its reaction speed, tint, stopwatch and
    /// result text. With no AgCl, only the speed is set. While NaCl remains, the tube is tinted and
    /// its stopwatch started. Once NaCl reaches zero, the time is recorded.
    /// </summary>
    private int UpdateShiGuan(LabObjectChem lab)
    {
        int XisheliIndex = lab.chemContainer.GetYPIndex("KBr");
        int indexNaCl = lab.chemContainer.GetYPIndex("NaCl");
        int indexAgCl = lab.chemContainer.GetYPIndex("AgCl");
        // Shrinks this value a thousandfold on every frame.
        lab.chemContainer.qi_pao_molB *= 0.001f;
        if (XisheliIndex != -1)
        {
            // This is five times the rate without KBr at the same speed, for example 0.03 against
            // 0.006 when speed is 2.
            lab.chemContainer.fanYingSpeed = 0.015f * speed;
        }
        else
        {
            lab.chemContainer.fanYingSpeed = 0.003f * speed;
        }
        Material mat = Lab3D.GetChildGameObjectByName(lab.gmeObj, "chemical").GetComponent<MeshRenderer>().material;
        if (indexAgCl == -1)
        {
            return XisheliIndex;
        }

        if (lab.chemContainer.yp_mol[indexNaCl] > 0)
        {
            // The blend factor is yp_mol / 0.0004, which Color.Lerp clamps to 0..1. At 0.0004 mol
            // or more the tint is the second colour, and at 0.0002 mol it is the midpoint.
            mat.color = Color.Lerp(new Color(181 / 255f, 191 / 255f, 195 / 255f, 54 / 255f), new Color(172 / 255f, 118 / 255f, 184 / 255f, 84 / 255f), lab.chemContainer.yp_mol[indexNaCl] / 0.0004f);
            if (lab == labShiGuan)
            {
                // The clock starts only on the first such frame, while its object is still
                // inactive.
                if (gmeClock1.activeSelf == false)
                {
                    gmeClock1.SetActive(true);
                    clockS_1.startRun = true;
                }
            }
            else
            {
                if (gmeClock2.activeSelf == false)
                {
                    gmeClock2.SetActive(true);
                    clockS_2.startRun = true;
                }
            }
            return XisheliIndex;
        }

        chm_zenvano_MiaoBiao_S clockS = lab == labShiGuan ? clockS_1 : clockS_2;
        // A tube with KBr rewrites textXianXiang2 every frame with its stopped time. A tube
        // without KBr fills textXianXiang1 only while it is empty. A raised panel is lowered
        // before the text is written.
        if (XisheliIndex != -1)
        {
            clockS.startRun = false;
            if (tableState == TableState.up && textXianXiang2.text == "")
            {
                Click_TableMove();
            }
            textXianXiang2.text = clockS.timer.ToString("hh':'mm'':'ss");
        }
        else if (textXianXiang1.text == "")
        {
            clockS.startRun = false;
            if (tableState == TableState.up)
            {
                Click_TableMove();
            }
            textXianXiang1.text = clockS.timer.ToString("hh':'mm'':'ss");
        }
        // Same colour that the Lerp above reaches at zero NaCl.
        mat.color = new Color(181 / 255f, 191 / 255f, 195 / 255f, 54 / 255f);
        return XisheliIndex;
    }

    /// <summary>
    /// Lab3D is cleared and reinitialised before the reload, so Start in the reloaded scene runs
    /// after that reset.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    /// <summary>
    /// Stopping the previous coroutine keeps two moves from pushing the panel at once. Because
    /// tableState changes only at the end, a call made mid-move restarts in the same direction
    /// rather than reversing.
    /// </summary>
    public void Click_TableMove()
    {
        if (coro_Table != null)
        {
            StopCoroutine(coro_Table);
        }
        coro_Table = StartCoroutine(TableMove());
    }

    /// <summary>
    /// Moves the panel at 800 units per second toward y = 4 when down or y = -85 when up, then
    /// snaps to the stop and flips tableState. A full trip of 89 units takes about 0.11 s.
    /// </summary>
    IEnumerator TableMove()
    {
        while (true)
        {
            if (tableState == TableState.down)
            {
                Vector2 pos = plane_Table.anchoredPosition;
                if (pos.y < 4)
                {
                    plane_Table.anchoredPosition += new Vector2(0, Time.deltaTime * 800f);
                }
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, 4f);
                    tableState = TableState.up;
                    coro_Table = null;
                    yield break;
                }
            }
            else
            {
                Vector2 pos = plane_Table.anchoredPosition;
                if (pos.y > -85)
                {
                    plane_Table.anchoredPosition -= new Vector2(0, Time.deltaTime * 800f);
                }
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -85f);
                    tableState = TableState.down;
                    coro_Table = null;
                    yield break;
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
