/*
 * Runs a Unity chemistry lab scene. Start sets up the camera and scene text, then finds this
 * scene's objects in Lab3D.labObjs, puts 150 g of a reagent into the gmeShaoBei container, zeroes
 * the gmeJiQiPing container's menu states and starts NextPos. After a one-second wait, NextPos
 * finds up to five marks under gmeJiQiPing, places them at heights for evenly spaced volumes and
 * sets step to 1. Each Update reads the links around gmeZhiShuiJia and gmeXiangPiSai to decide
 * whether gmeJiQiPing may be sent reagents and to scale a tube shape. While step is 1, Update also
 * lays the marks out from the current reagent volume through RongQiH. CXSY reinitialises Lab3D and
 * loads the scene named by the same key as currentSceneName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_014_S : MonoBehaviour
{
    public GameObject gmeJiQiPing;
    public GameObject gmeShaoBei;
    public GameObject gmeDaoGuan;
    public GameObject gmeZhiShuiJia;
    public GameObject gmeXiangPiSai;
    LabObjectChem LabJiQiPing;
    LabObjectChem LabShaoBei;
    LabObject LabDaoGuan;
    LabObject LabZhiShuiJia;
    LabObject LabXiangPiSai;
    /// <summary>
    /// Mark objects found by NextPos; only slots 0 to 4 are filled and read.
    /// </summary>
    GameObject[] JiQiPingXian = new GameObject[6];
    /// <summary>
    /// Child shape of gmeDaoGuanRuan, looked up in Update; its y scale shows whether the tube is
    /// attached.
    /// </summary>
    GameObject DaoGuanShapeH;
    /// <summary>
    /// Object linked from gmeZhiShuiJia whose name has a given prefix; once found it stays set.
    /// </summary>
    GameObject gmeDaoGuanRuan;

    /// <summary>
    /// Starts at 0, becomes 1 once NextPos has looked up the marks, and is set to 2 when the second
    /// reagent appears; the mark layout below the step check runs only while it is 1.
    /// </summary>
    int step;

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 1.0f);
        // Slot 1 here matches the ...1 camera settings assigned just above.
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84432);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84458);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84484);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84570);

        // One pass over all lab objects matches each public GameObject field to its LabObject; the
        // two containers are cast to LabObjectChem.
        foreach (LabObject labobj in Lab3D.labObjs)
        {
            if (labobj.gmeObj == gmeZhiShuiJia)
            {
                LabZhiShuiJia = labobj;
            }
            if (labobj.gmeObj == gmeJiQiPing)
            {
                LabJiQiPing = labobj as LabObjectChem;
                LabJiQiPing.chemContainer.fanYingSpeed = 0.02f;
                LabJiQiPing.isMenuAutoControl = false;
            }
            if (labobj.gmeObj == gmeShaoBei)
            {
                LabShaoBei = labobj as LabObjectChem;
                LabShaoBei.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 150);
            }
            if (labobj.gmeObj == gmeDaoGuan)
            {
                LabDaoGuan = labobj;
            }
            if (labobj.gmeObj == gmeXiangPiSai)
            {
                LabXiangPiSai = labobj;
            }
        }

        // Menu slots 0 to 4 are zeroed after auto control was turned off above; this needs
        // LabJiQiPing to have been found in the loop.
        LabJiQiPing.labMenu.iMenuState[0] = 0;
        LabJiQiPing.labMenu.iMenuState[1] = 0;
        LabJiQiPing.labMenu.iMenuState[2] = 0;
        LabJiQiPing.labMenu.iMenuState[3] = 0;
        LabJiQiPing.labMenu.iMenuState[4] = 0;

        // Until NextPos finishes its wait, step stays 0 and Update skips the mark layout.
        StartCoroutine(NextPos());

    }

    void Update()
    {
        // Searches again when Start did not find the object.
        if (LabZhiShuiJia == null)
        {
            foreach (LabObject labObj in Lab3D.labObjs)
            {
                if (labObj.gmeObj == gmeZhiShuiJia)
                {
                    LabZhiShuiJia = labObj;
                }
            }
        }

        // With at most one outgoing link from gmeZhiShuiJia, the container always accepts reagents
        // and the shape is scaled to y 5. With more links, the shape gets y 1.5 and the rules
        // below set the flag.
        if (LabZhiShuiJia.linkedTos.Count <= 1)
        {
            LabJiQiPing.chemContainer.isCanBeSendYaoPin = true;
            if (gmeDaoGuanRuan != null)
            {
                if (DaoGuanShapeH == null)
                {
                    // The lookup and the scale happen in different frames, so the scale applies
                    // from the next frame on.
                    DaoGuanShapeH = Lab3D.GetChildGameObjectStartsWith(gmeDaoGuanRuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18374));
                }
                else
                {
                    DaoGuanShapeH.transform.localScale = new Vector3(5, 5, 0.2541f);
                }
            }
        }
        else
        {
            // If several linked objects match the prefix, the last one wins.
            for (int i = 0; i < LabZhiShuiJia.linkedTos.Count; i++)
            {
                LabObject labLinked = Lab3D.FindLabObjectByGuid(LabZhiShuiJia.linkedTos[i].guid);
                if (labLinked.gmeObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84594)))
                {
                    gmeDaoGuanRuan = labLinked.gmeObj;
                }
            }

            if (gmeDaoGuanRuan != null)
            {
                if (DaoGuanShapeH == null)
                {
                    DaoGuanShapeH = Lab3D.GetChildGameObjectStartsWith(gmeDaoGuanRuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18374));
                }
                else
                {
                    DaoGuanShapeH.transform.localScale = new Vector3(5, 1.5f, 0.2541f);
                }

                // An unsealed container accepts reagents. When it is sealed (isMiFeng), what is
                // linked onto the stopper decides.
                if (!LabJiQiPing.chemContainer.isMiFeng)
                {
                    LabJiQiPing.chemContainer.isCanBeSendYaoPin = true;
                }
                else
                {
                    GameObject gmeDaoguanPai = null;
                    // For each object linked onto gmeXiangPiSai, one name prefix marks a tube
                    // piece to inspect and the soft-tube prefix blocks sending. The later checks
                    // can set the flag again.
                    for (int i = 0; i < LabXiangPiSai.linkedBys.Count; i++)
                    {
                        LabObject labLinkedBy = Lab3D.FindLabObjectByGuid(LabXiangPiSai.linkedBys[i].linkByGuid);
                        string linkedName = labLinkedBy.name;
                        if (linkedName.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84616)))
                        {
                            gmeDaoguanPai = labLinkedBy.gmeObj;
                        }
                        else if (linkedName.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84594)))
                        {
                            LabJiQiPing.chemContainer.isCanBeSendYaoPin = false;
                        }
                    }

                    if (gmeDaoguanPai != null)
                    {
                        LabObject labDaoguanPai = new LabObject();
                        foreach (LabObject labObj2 in Lab3D.labObjs)
                        {
                            if (labObj2.gmeObj == gmeDaoguanPai)
                            {
                                labDaoguanPai = labObj2;
                            }
                        }

                        // A tube piece with fewer than 3 outgoing links and no incoming links
                        // allows sending. Otherwise the soft tube's links decide: 2 or more in
                        // either direction block it.
                        if (labDaoguanPai.linkedTos.Count < 3 && labDaoguanPai.linkedBys.Count < 1)
                        {
                            LabJiQiPing.chemContainer.isCanBeSendYaoPin = true;
                        }
                        else
                        {
                            LabObject labDaoGuanRuan = new LabObject();
                            foreach (LabObject labObj3 in Lab3D.labObjs)
                            {
                                if (labObj3.gmeObj == gmeDaoGuanRuan)
                                {
                                    labDaoGuanRuan = labObj3;
                                }
                            }

                            if (labDaoGuanRuan.linkedBys.Count >= 2 || labDaoGuanRuan.linkedTos.Count >= 2)
                            {
                                LabJiQiPing.chemContainer.isCanBeSendYaoPin = false;
                            }
                            else
                            {
                                LabJiQiPing.chemContainer.isCanBeSendYaoPin = true;
                            }
                        }
                    }
                }

                // This runs whenever the soft tube is found, sealed or not. Any outgoing link from
                // it overrides every earlier decision and blocks sending.
                LabObject LabWaterContainer = Lab3D.FindLabObjectByGameObject(gmeDaoGuanRuan);
                if (LabWaterContainer.linkedTos.Count > 0)
                {
                    LabJiQiPing.chemContainer.isCanBeSendYaoPin = false;
                }
            }
        }

        // While the container is sealed, the marks keep their last positions.
        if (LabJiQiPing.chemContainer.isMiFeng)
        {
            return;
        }

        int yp_index = LabJiQiPing.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556));
        int v_type_index = LabJiQiPing.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22484));
        // Nothing sets step back from 2, so once the second reagent appears the marks are never
        // laid out again.
        if (v_type_index != -1)
        {
            step = 2;
        }
        if (yp_index == -1)
        {
            return;
        }
        if (step != 1)
        {
            return;
        }

        // Volume of the first reagent, compared with 274, the full-scale volume also used in
        // NextPos.
        float v_tiji = LabJiQiPing.chemContainer.yp_tiji[yp_index];
        // At or above 274 there is no room left, so all five marks are hidden.
        if (v_tiji >= 274)
        {
            for (int i = 0; i < 5; i++)
            {
                JiQiPingXian[i].transform.gameObject.SetActive(false);
            }
            return;
        }

        for (int i = 0; i < 5; i++)
        {
            JiQiPingXian[i].transform.gameObject.SetActive(true);
        }

        // Example: a volume of 124 gives add_tiji 150, so the marks target 124, 154, 184, 214 and
        // 244.
        float add_tiji = 274 - v_tiji;

        float deltay;
        float tar_pos;
        for (int i = 0; i < 5; i++)
        {
            tar_pos = v_tiji + add_tiji * (i / 5.0f);
            deltay = RongQiH(LabJiQiPing, tar_pos);
            JiQiPingXian[i].transform.localPosition = new Vector3(JiQiPingXian[i].transform.localPosition.x, deltay, JiQiPingXian[i].transform.localPosition.z);
        }

        // When there is liquid, mark 0 snaps to the liquid surface. Otherwise it is hidden.
        if (LabJiQiPing.labRongQi.liquidHeight > 0)
        {
            JiQiPingXian[0].SetActive(true);
            JiQiPingXian[0].transform.localPosition = new Vector3(JiQiPingXian[0].transform.localPosition.x, LabJiQiPing.labRongQi.liquidHeight, JiQiPingXian[0].transform.localPosition.z);

            // Each row j of HRStep is read as a y bound (column 0) and an x offset (column 1). A
            // mark strictly between the bounds of rows j-1 and j gets x set to minus row j's
            // offset. Row 0 only serves as a lower bound, so the loop skips j 0, and a mark
            // exactly on a bound keeps its x.
            for (int j = 0; j < 9; j++)
            {
                for (int i = 0; i < 5; i++)
                {
                    if (j <= 0)
                    {
                        continue;
                    }
                    Vector3 pos = JiQiPingXian[i].transform.localPosition;
                    if (pos.y < LabJiQiPing.labRongQi.HRStep[j, 0] && pos.y > LabJiQiPing.labRongQi.HRStep[j - 1, 0])
                    {
                        float deltax = -LabJiQiPing.labRongQi.HRStep[j, 1];
                        JiQiPingXian[i].transform.localPosition = new Vector3(deltax, JiQiPingXian[i].transform.localPosition.y, JiQiPingXian[i].transform.localPosition.z);
                    }
                }
            }
        }
        else
        {
            JiQiPingXian[0].SetActive(false);
        }
    }
    IEnumerator NextPos()
    {
        yield return new WaitForSeconds(1f);

        for (int i = 0; i < 5; i++)
        {
            // Child names are a prefix plus 1 to 5. A missing child leaves its slot null.
            string str = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84638) + (i + 1);
            if (Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, str) != null)
            {
                JiQiPingXian[i] = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, str);
                // Mark 0 starts hidden at height 0. Marks 1 to 4 sit at the heights for volumes
                // 274·i/5, which are 54.8, 109.6, 164.4 and 219.2.
                if (i <= 0)
                {
                    JiQiPingXian[i].SetActive(false);
                    JiQiPingXian[i].transform.localPosition = new Vector3(JiQiPingXian[i].transform.localPosition.x, 0, JiQiPingXian[i].transform.localPosition.z);
                }
                else
                {
                    float vh = 274 * (i / 5.0f);
                    float deltay = RongQiH(LabJiQiPing, vh);
                    JiQiPingXian[i].transform.localPosition = new Vector3(JiQiPingXian[i].transform.localPosition.x, deltay, JiQiPingXian[i].transform.localPosition.z);
                }
            }
        }
        // Only moves step from 0 to 1, so a step of 2 set by Update during the wait is kept.
        if (step == 0)
        {
            step = 1;
        }
    }
    /// <summary>
    /// Converts a volume into a liquid height by linear interpolation over HVStep, whose rows hold
    /// height in column 0 and volume in column 1, in rising volume order. Example: rows (0, 0) and
    /// (0.02, 100) with V 50 give 1 − 50/100 = 0.5, so H is 0.01. Volumes above the last row return
    /// its height. A null object, a missing table or a volume below the first row returns 0.
    /// </summary>
    float RongQiH(LabObjectChem labobj, float V)
    {

        if (labobj == null)
        {
            return 0;
        }
        float H = 0;
        if (labobj.labRongQi.HVStep != null)
        {
            if (V > labobj.labRongQi.HVStep[labobj.labRongQi.HVCount - 1, 1])
            {
                H = labobj.labRongQi.HVStep[labobj.labRongQi.HVCount - 1, 0];
                return H;
            }
            for (int i = 0; i < labobj.labRongQi.HVCount - 1; i++)
            {
                if (V < labobj.labRongQi.HVStep[i + 1, 1] && V >= labobj.labRongQi.HVStep[i, 1])
                {
                    H = labobj.labRongQi.HVStep[i, 0] + (1 - ((labobj.labRongQi.HVStep[i + 1, 1] - V) / (labobj.labRongQi.HVStep[i + 1, 1] - labobj.labRongQi.HVStep[i, 1]))) * (labobj.labRongQi.HVStep[i + 1, 0] - labobj.labRongQi.HVStep[i, 0]);
                    break;
                }
            }
            return H;
        }
        else
        {
            return 0;
        }
    }
    public void CXSY()
    {
        // Lab3D is reset before the scene is reloaded.
        Lab3D.Init1();
        SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84432));
    }

}
