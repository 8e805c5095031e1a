/*
 * Drives one Unity lab scene. Start sets up the camera and shared scene data, then binds the
 * scene's lab objects by matching their GameObjects to the inspector fields. StartCQ turns on the
 * blowing state once a ZiXiRongQi container's TQiGuanL child sits inside a box in the tank's local
 * space. While that state is on, Update finds which tube end lies in the box, feeds liquids into
 * the container found there through JQPChuiQi, and moves a text hint onto the other tube. A
 * container whose YS_HCl mass runs out is labelled and stored in labJQPRT; once two are stored,
 * every other container gets the second label, while StartHQ and the alpha field drive a timed
 * fade of one plate child.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class chm_chu_007_S : MonoBehaviour
{
    public GameObject gmeJiQiPingKongQi1;
    public GameObject gmeJiQiPingHuChu1;
    public GameObject gmeJiQiPingKongQi2;
    public GameObject gmeJiQiPingHuChu2;
    public GameObject gmeShaoBeiDiGuan;
    public GameObject gmeXiKouPing;
    public GameObject gmeDaoGuan1;
    public GameObject gmeDaoGuan2;
    public GameObject gmeBoLiPianHC;
    public GameObject gmeShuiCao;

    LabObjectChem labJiQiPingKongQi1;
    LabObjectChem labJiQiPingHuChu1;
    LabObjectChem labJiQiPingKongQi2;
    LabObjectChem labJiQiPingHuChu2;
    LabObjectChem labShaoBeiDiGuan;
    LabObjectChem labXiKouPing;
    LabObject labDaoGuan2;
    LabObject labDaoGuan1;
    LabObject labBoLiPianHC;
    LabObject labShuiCao;

    /// <summary>
    /// Set to true only by StartCQ and cleared only inside JQPChuiQi; it gates both the hint
    /// placement and the liquid feeding in Update.
    /// </summary>
    bool isChuiQi;
    /// <summary>
    /// While true, Update raises the plate alpha; once it is cleared, Update lowers it again.
    /// </summary>
    bool isHaQi;
    /// <summary>
    /// Shared by all four bottles checked in JQPJianYan, so the extra 0.0005 of YP_NaOH_SIS goes to
    /// one bottle at most per scene load.
    /// </summary>
    bool isFirstAdd;
    /// <summary>
    /// Flow rate per second, set to 10 in Start only when the first tube is matched; JQPChuiQi
    /// scales every per-frame addition by it.
    /// </summary>
    float tongQiTiJi;

    public Material biaoQianKQ;
    public Material biaoQianRT;

    public GameObject leftTip;
    public GameObject rightTip;

    TextMesh lefttip;
    TextMesh righttip;

    /// <summary>
    /// Containers whose YS_HCl ran out while being fed; JQPChuiQi adds to it and Update reads its
    /// count.
    /// </summary>
    List<LabObjectChem> labJQPRT = new List<LabObjectChem>();
    /// <summary>
    /// Containers given the biaoQianKQ label once two entries sit in labJQPRT.
    /// </summary>
    List<LabObjectChem> labJQPKQ = new List<LabObjectChem>();

    Material tmpMat;
    Material BoLiPianMat;

    /// <summary>
    /// One timer shared by every JQPJianYan call, so it grows once per bottle that passes the check
    /// in each frame.
    /// </summary>
    float tmpNum;
    float tmpNum1;

    /// <summary>
    /// Public, so its starting value comes from the inspector; Update writes it into the plate
    /// material's alpha every frame.
    /// </summary>
    public float alpha;
    // Use this for initialization
    void Start()
    {
        Lab3D.titleNamePY = "xiaoshou_009";
        Lab3D.currentSceneNotesName = "chem_chu_007_S";
        Lab3D.currentSceneTitleName = "鐞嗘兂姘斾綋鐨勫埗鍙栵紙涓夛級";
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.0f);
        Lab3D.currentSceneName = "chm_chu_007_S";
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.2f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.15f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.initCamrea(GameObject.Find("XiaoShouCamera").GetComponent<Camera>(), 1);

        // Each lab object is matched by its GameObject reference, so a field left unassigned in
        // the inspector leaves the matching lab field null.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == gmeJiQiPingKongQi1)
            {
                labJiQiPingKongQi1 = labObject as LabObjectChem;
                labJiQiPingKongQi1.chemContainer.isDissolving = false;
            }
            else if (labObject.gmeObj == gmeJiQiPingHuChu1)
            {
                labJiQiPingHuChu1 = labObject as LabObjectChem;
                labJiQiPingHuChu1.chemContainer.isDissolving = false;
            }
            else if (labObject.gmeObj == gmeJiQiPingKongQi2)
            {
                labJiQiPingKongQi2 = labObject as LabObjectChem;
                labJiQiPingKongQi2.chemContainer.isDissolving = false;
            }
            else if (labObject.gmeObj == gmeJiQiPingHuChu2)
            {
                labJiQiPingHuChu2 = labObject as LabObjectChem;
                labJiQiPingHuChu2.chemContainer.isDissolving = false;
            }
            else if (labObject.gmeObj == gmeShaoBeiDiGuan)
            {
                labShaoBeiDiGuan = labObject as LabObjectChem;
                // The first three menu state slots of this object are set to -1.
                labShaoBeiDiGuan.labMenu.iMenuState[0] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[1] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[2] = -1;
                continue;
            }
            else if (labObject.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = labObject as LabObjectChem;
                // Loads the container with a small YP_NaOH_SIS amount plus 40 g of YS_HCl, and
                // sets its speedXiShuQD to 2.
                labXiKouPing.chemContainer.AddYP("YP_NaOH_SIS", 0.001f);
                labXiKouPing.chemContainer.AddYP_By_g("YS_HCl", 40.0f);
                labXiKouPing.labRongQi.speedXiShuQD = 2.0f;
                continue;
            }
            else if (labObject.gmeObj == gmeDaoGuan1)
            {
                labDaoGuan1 = labObject;
                tongQiTiJi = 10.0f;
                continue;
            }
            else if (labObject.gmeObj == gmeDaoGuan2)
            {
                labDaoGuan2 = labObject;
                continue;
            }
            else if (labObject.gmeObj == gmeBoLiPianHC)
            {
                labBoLiPianHC = labObject;
                continue;
            }
            else if (labObject.gmeObj == gmeShuiCao)
            {
                labShuiCao = labObject;
                continue;
            }
        }

        isChuiQi = false;
        isHaQi = false;

        isFirstAdd = true;

        lefttip = leftTip.GetComponent<TextMesh>();
        righttip = rightTip.GetComponent<TextMesh>();

        // Reading Renderer.material gives this renderer its own material instance, so the alpha
        // changes in Update touch only this plate.
        BoLiPianMat = Lab3D.GetChildGameObjectByName(gmeBoLiPianHC, "chem_chu_007_S_DaoGuanLiaoBoLiPian2").GetComponent<MeshRenderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        if (isChuiQi)
        {
            Transform targetTrans1, lnkTrans1;
            Vector3 endPos1;
            // Turns the active end of the first tube into the tank's local space, so the box test
            // below uses tank-relative coordinates.
            endPos1 = gmeShuiCao.transform.InverseTransformPoint(DaoGuanDuanPos(labDaoGuan1, out targetTrans1, out lnkTrans1));

            Vector3 tmpPosition;

            Transform MaoDaoGuan, TangQiDaoGuan;

            // MaoDaoGuan and TangQiDaoGuan receive the second tube's active end and its opposite
            // end; both are null when that tube has no enabled link pair.
            tmpPosition = gmeShuiCao.transform.InverseTransformPoint(DaoGuanDuanPos(labDaoGuan2, out MaoDaoGuan, out TangQiDaoGuan));

            // Box in tank space, x within ±0.092, y between 0.005 and 0.056, z within ±0.063. The
            // first tube is tested first, so when both ends are inside, only the first tube feeds
            // a container.
            if (endPos1.y > 0.005f && endPos1.y < 0.056f && endPos1.x > -0.092f && endPos1.x < 0.092f && endPos1.z > -0.063f && endPos1.z < 0.063f)
            {
                float tmpY;
                // targetTrans1 comes from DaoGuanDuanPos. It holds the child at the active end, so
                // its position is the point looked up against the containers.
                LabObjectChem labJQP = LabRongQi.WorldPositionInWitchRongQiByHRStep(labDaoGuan1, targetTrans1.position, out tmpY);

                if (labJQP != null && labJQP.name.StartsWith("ZiXiRongQi"))
                {
                    // Feeds the container found under the first tube's end; the hint then goes
                    // onto the second tube.
                    JQPChuiQi(labJQP);

                    // The hint side depends on which tube end lies further left in world x. If
                    // both x values are exactly equal, neither hint changes. The local offsets and
                    // rotations differ per end because the two children have different local axes.
                    // A tube with no enabled link pair has no end to carry the hint.
                    if (MaoDaoGuan != null && MaoDaoGuan.name == "MaoZhiZuiDaoGuan")
                    {
                        if (MaoDaoGuan.position.x < TangQiDaoGuan.position.x)
                        {
                            rightTip.transform.SetParent(MaoDaoGuan);
                            rightTip.transform.localPosition = new Vector3(1.0f, 7.43f, 0.13f);
                            rightTip.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -90.0f);
                            rightTip.SetActive(true);
                            if (leftTip.activeInHierarchy)
                            {
                                leftTip.SetActive(false);
                            }
                        }
                        else if (MaoDaoGuan.position.x > TangQiDaoGuan.position.x)
                        {
                            leftTip.transform.SetParent(MaoDaoGuan);
                            leftTip.transform.localPosition = new Vector3(-1.13f, 1.83f, 0.13f);
                            leftTip.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);
                            leftTip.SetActive(true);
                            if (rightTip.activeInHierarchy)
                            {
                                rightTip.SetActive(false);
                            }
                        }
                    }
                    else if (MaoDaoGuan != null && MaoDaoGuan.name == "LnkToQiPingDaoGuan")
                    {
                        if (MaoDaoGuan.position.x < TangQiDaoGuan.position.x)
                        {
                            rightTip.transform.SetParent(MaoDaoGuan);
                            rightTip.transform.localPosition = new Vector3(-1.05f, -7.6f, 0.13f);
                            rightTip.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);
                            rightTip.SetActive(true);
                            if (leftTip.activeInHierarchy)
                            {
                                leftTip.SetActive(false);
                            }
                        }
                        else if (MaoDaoGuan.position.x > TangQiDaoGuan.position.x)
                        {
                            leftTip.transform.SetParent(MaoDaoGuan);
                            leftTip.transform.localPosition = new Vector3(1.0f, -1.88f, 0.13f);
                            leftTip.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -90.0f);
                            leftTip.SetActive(true);
                            if (rightTip.activeInHierarchy)
                            {
                                rightTip.SetActive(false);
                            }
                        }
                    }
                }
            }
            else if (tmpPosition.y > 0.005f && tmpPosition.y < 0.056f && tmpPosition.x > -0.092f && tmpPosition.x < 0.092f && tmpPosition.z > -0.063f && tmpPosition.z < 0.063f)
            {
                float tmpY1;
                // Mirror of the branch above with the tubes swapped: the second tube's end is the
                // lookup point, and the hint goes onto the first tube's ends.
                LabObjectChem labKQ = LabRongQi.WorldPositionInWitchRongQiByHRStep(labDaoGuan2, MaoDaoGuan.position, out tmpY1);

                if (labKQ != null && labKQ.name.StartsWith("ZiXiRongQi"))
                {
                    JQPChuiQi(labKQ);

                    if (targetTrans1 != null && targetTrans1.name == "MaoZhiZuiDaoGuan")
                    {
                        if (targetTrans1.position.x < lnkTrans1.position.x)
                        {
                            rightTip.transform.SetParent(targetTrans1);
                            rightTip.transform.localPosition = new Vector3(1.0f, 7.43f, 0.13f);
                            rightTip.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -90.0f);
                            rightTip.SetActive(true);
                            if (leftTip.activeInHierarchy)
                            {
                                leftTip.SetActive(false);
                            }
                        }
                        else if (targetTrans1.position.x > lnkTrans1.position.x)
                        {
                            leftTip.transform.SetParent(targetTrans1);
                            leftTip.transform.localPosition = new Vector3(-1.13f, 1.83f, 0.13f);
                            leftTip.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);
                            leftTip.SetActive(true);
                            if (rightTip.activeInHierarchy)
                            {
                                rightTip.SetActive(false);
                            }
                        }
                    }
                    else if (targetTrans1 != null && targetTrans1.name == "LnkToQiPingDaoGuan")
                    {
                        if (targetTrans1.position.x < lnkTrans1.position.x)
                        {
                            rightTip.transform.SetParent(targetTrans1);
                            rightTip.transform.localPosition = new Vector3(-1.05f, -7.6f, 0.13f);
                            rightTip.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);
                            rightTip.SetActive(true);
                            if (leftTip.activeInHierarchy)
                            {
                                leftTip.SetActive(false);
                            }
                        }
                        else if (targetTrans1.position.x > lnkTrans1.position.x)
                        {
                            leftTip.transform.SetParent(targetTrans1);
                            leftTip.transform.localPosition = new Vector3(1.0f, -1.88f, 0.13f);
                            leftTip.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -90.0f);
                            leftTip.SetActive(true);
                            if (rightTip.activeInHierarchy)
                            {
                                rightTip.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Both hints are hidden every frame while blowing is off, and also as soon as
            // JQPChuiQi clears the flag.
            leftTip.SetActive(false);
            rightTip.SetActive(false);
        }

        // Runs while exactly two containers are in labJQPRT. Each ZiXiRongQi container not in that
        // list gets the biaoQianKQ label in a single pass, so the loop is not capped at two
        // additions.
        if (labJQPRT.Count == 2 && labJQPKQ.Count < 2)
        {
            foreach (LabObject labObject in Lab3D.labObjs)
            {
                if (!labObject.name.StartsWith("ZiXiRongQi")) continue;

                LabObjectChem labJQPTemp = labObject as LabObjectChem;

                if (labJQPRT.Contains(labJQPTemp)) continue;

                Lab3D.GetChildGameObjectByName(labJQPTemp.gmeObj, "KQZiJiaBiaoQian").SetActive(true);
                Lab3D.GetChildGameObjectByName(labJQPTemp.gmeObj, "KQZiJiaBiaoQian").GetComponent<MeshRenderer>().material = biaoQianKQ;
                labJQPKQ.Add(labJQPTemp);
            }
        }

        // Called every frame in this fixed order, which decides which bottle gets the one-time
        // addition gated by isFirstAdd.
        JQPJianYan(labJiQiPingHuChu1);
        JQPJianYan(labJiQiPingHuChu2);
        JQPJianYan(labJiQiPingKongQi1);
        JQPJianYan(labJiQiPingKongQi2);

        if (isHaQi)
        {
            // Fade-in rate is 0.053 / 0.3, about 0.177 alpha per second, so from 0 it reaches the
            // 0.53 cap in about 3 seconds.
            alpha += 0.053f / 0.300f * Time.deltaTime;
            BoLiPianMat.color = new Color(BoLiPianMat.color.r, BoLiPianMat.color.g, BoLiPianMat.color.b, alpha);

            if (alpha >= 0.53f)
            {
                alpha = 0.53f;
                isHaQi = false;
                // At the cap the fade-in stops, the plate child is hidden, and from the next frame
                // the else branch starts lowering alpha.
                Lab3D.GetChildGameObjectByName(gmeBoLiPianHC, "chem_chu_007_S_DaoGuanLiaoBoLiPian2").SetActive(false);
            }
        }
        else
        {
            // Fade-out rate is 0.053 per second, so going from 0.53 back to 0 takes about 10
            // seconds; alpha is then held at 0.
            alpha -= 0.053f * Time.deltaTime;
            BoLiPianMat.color = new Color(BoLiPianMat.color.r, BoLiPianMat.color.g, BoLiPianMat.color.b, alpha);

            if (alpha <= 0.0f)
            {
                alpha = 0.0f;
            }
        }
    }

    /// <summary>
    /// Called from Update at most once per frame with the container found under a tube end; it does
    /// nothing unless blowing is on.
    /// </summary>
    void JQPChuiQi(LabObjectChem labJQP)
    {
        if (!isChuiQi)
        {
            return;
        }

        // The first two floatDates entries of both tubes grow by the flow rate times frame time,
        // for example 10 × 0.02 s = 0.2 per frame.
        labDaoGuan1.floatDates[0] = labDaoGuan1.floatDates[0] + tongQiTiJi * Time.deltaTime;
        labDaoGuan1.floatDates[1] = labDaoGuan1.floatDates[1] + tongQiTiJi * Time.deltaTime;
        labDaoGuan2.floatDates[0] = labDaoGuan2.floatDates[0] + tongQiTiJi * Time.deltaTime;
        labDaoGuan2.floatDates[1] = labDaoGuan2.floatDates[1] + tongQiTiJi * Time.deltaTime;

        // Tube values still grow when the container is not flagged isDaoZhi; only the liquid
        // additions below are skipped.
        if (!labJQP.labRongQi.isDaoZhi)
        {
            return;
        }

        // The four fractions 0.75, 0.16, 0.0094 and 0.0806 add up to exactly 1, so the container
        // receives tongQiTiJi ml per second in total, about 0.167 ml per frame at 60 fps.
        labJQP.chemContainer.AddYP_By_ml("YS_HCl", (tongQiTiJi * 0.75f) * Time.deltaTime);
        labJQP.chemContainer.AddYP_By_ml("WaterYP_Draople", (tongQiTiJi * 0.16f) * Time.deltaTime);
        labJQP.chemContainer.AddYP_By_ml("YP_NaOH_SIS", (tongQiTiJi * 0.0094f) * Time.deltaTime);
        labJQP.chemContainer.AddYP_By_ml("YS_HCl", (tongQiTiJi * 0.0806f) * Time.deltaTime);

        // Checks the stored YS_HCl mass at that index. When it is zero or less, blowing stops, the
        // container gets the biaoQianRT label, and it is added to labJQPRT, which feeds the count
        // check in Update.
        if (labJQP.chemContainer.yp_zhiliang[labJQP.chemContainer.GetYPIndex("YS_HCl")] <= 0.0f)
        {
            isChuiQi = false;
            Lab3D.GetChildGameObjectByName(labJQP.gmeObj, "KQZiJiaBiaoQian").SetActive(true);
            Lab3D.GetChildGameObjectByName(labJQP.gmeObj, "KQZiJiaBiaoQian").GetComponent<MeshRenderer>().material = biaoQianRT;
            labJQPRT.Add(labJQP);
        }
    }

    /// <summary>
    /// Containers already in labJQPRT only get the one-time YP_NaOH_SIS top-up. Every other
    /// container gets water while the shared timer stays under one second.
    /// </summary>
    void JQPJianYan(LabObjectChem labJQP)
    {
        if (labJQPRT.Contains(labJQP))
        {
            // The top-up happens only if the container already lists YP_NaOH_SIS, which GetYPIndex
            // reports as anything other than -1.
            if (labJQP.chemContainer.GetYPIndex("YP_NaOH_SIS") != -1 && isFirstAdd)
            {
                labJQP.chemContainer.AddYP("YP_NaOH_SIS", 0.0005f);
                isFirstAdd = false;
            }
        }
        else if (tmpNum < 1.0f)
        {
            // Water is considered only when the container has the TPAugmentedLevel entry; the
            // shared timer advances only in that case.
            if (labJQP.chemContainer.GetFCSIndex("TPAugmentedLevel") != -1)
            {
                // Water is added at 0.1 per second while its share of the gas moles is below 0.21.
                // For example, 0.02 mol of water out of 0.1 mol total gives 0.2, so water is still
                // added.
                if (labJQP.chemContainer.yp_mol[labJQP.chemContainer.GetYPIndex("WaterYP_Draople")] / labJQP.chemContainer.all_qiti_mol < 0.21f)
                {
                    labJQP.chemContainer.AddYP("WaterYP_Draople", 0.100f * Time.deltaTime);
                }

                tmpNum += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Picks the tube's active end from its link flags. Link-by 0 with link-to 1 selects
    /// MaoZhiZuiDaoGuan, and link-by 1 with link-to 2 selects LnkToQiPingDaoGuan; the first pair
    /// wins when both are enabled. It returns that link's world position, and lnkTrans is set to
    /// the opposite child.
    /// </summary>
    Vector3 DaoGuanDuanPos(LabObject labShiGuan, out Transform targetTrans, out Transform lnkTrans)
    {
        if (labShiGuan.linkByPropertys[0].isEnable && labShiGuan.linkToPropertys[1].isEnable)
        {
            targetTrans = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "MaoZhiZuiDaoGuan").transform;
            lnkTrans = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "LnkToQiPingDaoGuan").transform;
            return labShiGuan.linkByPropertys[0].position;
        }
        else if (labShiGuan.linkByPropertys[1].isEnable && labShiGuan.linkToPropertys[2].isEnable)
        {
            targetTrans = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "LnkToQiPingDaoGuan").transform;
            lnkTrans = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "MaoZhiZuiDaoGuan").transform;
            return labShiGuan.linkByPropertys[1].position;
        }
        else
        {
            // With neither pair enabled, both out transforms are null and Vector3.zero is
            // returned, which Update still turns into tank space.
            targetTrans = null;
            lnkTrans = null;
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Calls Lab3D.Init1 before reloading this scene by name, so that step runs before the new
    /// scene's Start.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_007_S");
    }

    /// <summary>
    /// Turns blowing on if any ZiXiRongQi container's TQiGuanL child lies within the tank box. It
    /// never turns blowing off; only JQPChuiQi does that.
    /// </summary>
    public void StartCQ()
    {
        for(int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            if (!Lab3D.labObjs[i].name.StartsWith("ZiXiRongQi"))
            {
                continue;
            }

            GameObject tmpObj = Lab3D.GetChildGameObjectByName(Lab3D.labObjs[i].gmeObj, "TQiGuanL");

            if (tmpObj == null) continue;

            Vector3 tmpPosition =  gmeShuiCao.transform.InverseTransformPoint(tmpObj.transform.position);

            // This box is slightly different from the one in Update: x within ±0.090, y between
            // 0.0025 and 0.060, and no check on z.
            if (tmpPosition.x > -0.090f && tmpPosition.x < 0.090f && tmpPosition.y > 0.0025f && tmpPosition.y < 0.060f)
            {
                isChuiQi = true;
            }
        }
    }

    /// <summary>
    /// Shows the plate child and starts the fade-in in Update, which hides the child again once
    /// alpha reaches 0.53.
    /// </summary>
    public void StartHQ()
    {
        Lab3D.GetChildGameObjectByName(gmeBoLiPianHC, "chem_chu_007_S_DaoGuanLiaoBoLiPian2").SetActive(true);
        isHaQi = true;
    }
}
