/*
 * Sets up a lab scene and, each frame, moves the wendu of the two gmeShiGuan containers according
 * to where each sits, then derives their fanYingSpeed and qi_pao_molB from it. Start configures
 * the camera and Lab3D scene fields. It then walks Lab3D.labObjs to bind the assigned GameObjects
 * to their LabObjectChem wrappers, turn off their menus, and fill containers with reagents and
 * starting values. Update repeats the same steps for both gmeShiGuan objects: it finds which
 * container holds each one, moves wendu toward 20, 5 or 40, and recomputes the derived fields.
 * CXSY calls Lab3D.Init1 and then loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_046_S : MonoBehaviour
{
    /// <summary>
    /// Scene objects matched by reference against each LabObject's gmeObj in Start; the two
    /// gmeShaoBei objects are also compared in Update to choose which limit applies to a gmeShiGuan
    /// inside them.
    /// </summary>
    public GameObject gmeShiGuan_1;
    public GameObject gmeShiGuan_2;
    public GameObject gmeShiJiPing;
    public GameObject gmeShaoBei_5;
    public GameObject gmeShaoBei_40;
    public GameObject gmeXiKouPing;

    /// <summary>
    /// Wrappers bound in Start; Update reads labShiGuan_1 and labShiGuan_2 every frame with no null
    /// check, so Start must have matched both.
    /// </summary>
    private LabObjectChem labShiGuan_1;
    private LabObjectChem labShiGuan_2;
    private LabObjectChem labShiJiPing;
    private LabObjectChem labShaoBei_5;
    private LabObjectChem labShaoBei_40;
    private LabObjectChem labXiKouPing;

    public GameObject buttonCXSY;

    float JiShi;

	void Start ()
    {
        // View 1 camera values are written into Lab3D.labScene before initCamrea is called with
        // the Camera on the GameObject named "GameObjects".
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.21f, -0.53f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.19f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("GameObjects").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "Scenes/2020Robot/chm_same_claper/S1/023/chm_zenvano_046_S";
        Lab3D.currentSceneTitleName = "操作间(四)";
        Lab3D.currentSceneNotesName = "点击试管夹开启搅拌功能,点击任意空白处关闭该功能";
        Lab3D.titleNamePY = "Lab3dTitleName1";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f,0);
        // Each LabObject is tested against the assigned GameObjects in else-if order, so an object
        // matching one of them never reaches the final "shaijingzhi" name-prefix branch, which
        // divides fanYingSpeed by ten.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiGuan_1)
            {
                labShiGuan_1 = item as LabObjectChem;
                labShiGuan_1.isMenuEnable = false;
            }
            else if (item.gmeObj == gmeShiGuan_2)
            {
                labShiGuan_2 = item as LabObjectChem;
                labShiGuan_2.isMenuEnable = false;
            }
            else if (item.gmeObj == gmeShaoBei_5)
            {
                labShaoBei_5 = item as LabObjectChem;
                // Both gmeShaoBei containers get the same reagent amount and differ only in
                // starting wendu, 5 here and 40 below; Update uses those same numbers as the
                // limits for a gmeShiGuan inside each.
                labShaoBei_5.chemContainer.AddYP("chm_lvhua_xiaodianbanjia", 4);
                labShaoBei_5.isMenuEnable = false;
                labShaoBei_5.chemContainer.wendu = 5;
            }
            else if (item.gmeObj == gmeShaoBei_40)
            {
                labShaoBei_40 = item as LabObjectChem;
                labShaoBei_40.chemContainer.AddYP("chm_lvhua_xiaodianbanjia", 4);
                labShaoBei_40.isMenuEnable = false;
                labShaoBei_40.chemContainer.wendu = 40;
            }
            else if (item.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = item as LabObjectChem;
                labShiJiPing.chemContainer.AddYP("chm_lvhua_xiaodianbanjia", 2);
                labShiJiPing.isMenuEnable = false;
                labShiJiPing.chemContainer.AddYP("chm_feimo_paomen", 0.06f);
                labShiJiPing.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = item as LabObjectChem;
                labXiKouPing.chemContainer.AddYP("chm_feimo_paomen", 0.7f);
                labXiKouPing.chemContainer.AddYP("chm_lvhua_xiaodianbanjia", 1.8f);
                labXiKouPing.chemContainer.fanYingSpeed = 0.05f;
                labXiKouPing.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj.name.StartsWith("shaijingzhi"))
            {
                ((LabObjectChem)item).chemContainer.fanYingSpeed *= 0.1f;
            }
        }
        // mouseState is set to 0 at the end of Start, so the layer-and-mouseState test in Update
        // does not skip either gmeShiGuan until something sets it to 1.
        Lab3D.mouseState = 0;
    }

    void Update()
    {
        // This object's wendu update is skipped for the frame only when it is on the "xishaiq"
        // layer and mouseState is 1 at the same time; either condition alone still lets it update.
        if (!(labShiGuan_1.gmeObj.layer == LayerMask.NameToLayer("xishaiq") && Lab3D.mouseState == 1))
        {
            // Probes a point 0.003 above the object's position; the lookup returns the container
            // holding that point, or null, and fills RimH1 through the out parameter.
            Vector3 CRay1 = labShiGuan_1.gmeObj.transform.position + new Vector3(0, 0.003f, 0);
            float RimH1 = 0;
            LabObjectChem GainLabObj1 = LabRongQi.WorldPositionInWitchRongQiByHRStep(labShiGuan_1, CRay1, out RimH1);
            // No container, or a non-negative RimH1, counts as outside, and wendu moves toward 20
            // at 5 per second. For example, starting from 5 with a 0.02 s frame, it gains 0.1 per
            // frame and reaches 20 in about 3 s.
            if (GainLabObj1 == null || RimH1 >= 0)
            {
                if (labShiGuan_1.chemContainer.wendu != 20)
                {
                    if (labShiGuan_1.chemContainer.wendu < 20)
                    {
                        labShiGuan_1.chemContainer.wendu += 5 * Time.deltaTime;
                    }
                    else
                    {
                        labShiGuan_1.chemContainer.wendu -= 5 * Time.deltaTime;
                    }
                    // Snapping to exactly 20 once within 0.1 lets the != 20 check stop further
                    // steps; otherwise a 5 * deltaTime step could overshoot and keep swinging
                    // around 20.
                    if (Mathf.Abs(labShiGuan_1.chemContainer.wendu - 20) < 0.1f)
                    {
                        labShiGuan_1.chemContainer.wendu = 20;
                    }
                }
            }
            else if (RimH1 < 0)
            {
                // Inside gmeShaoBei_5 the value falls 3 per second and is pinned at 5. Inside
                // gmeShaoBei_40 it rises 5 per second and is pinned at 40. A negative RimH1 in any
                // other container leaves wendu unchanged for the frame.
                if (GainLabObj1.gmeObj == gmeShaoBei_5)
                {
                    if (labShiGuan_1.chemContainer.wendu <= 5)
                    {
                        labShiGuan_1.chemContainer.wendu = 5;
                    }
                    else
                    {
                        labShiGuan_1.chemContainer.wendu -= 3 * Time.deltaTime;
                    }
                }
                else if (GainLabObj1.gmeObj == gmeShaoBei_40)
                {
                    if (labShiGuan_1.chemContainer.wendu >= 40)
                    {
                        labShiGuan_1.chemContainer.wendu = 40;
                    }
                    else
                    {
                        labShiGuan_1.chemContainer.wendu += 5 * Time.deltaTime;
                    }
                }
            }
        }

        // Same steps as above, applied to labShiGuan_2.
        if (!(labShiGuan_2.gmeObj.layer == LayerMask.NameToLayer("xishaiq") && Lab3D.mouseState == 1))
        {
            Vector3 Pray2 = labShiGuan_2.gmeObj.transform.position + new Vector3(0, 0.003f, 0);
            float RimH2 = 0;
            LabObjectChem GainLabObj2 = LabRongQi.WorldPositionInWitchRongQiByHRStep(labShiGuan_2, Pray2, out RimH2);
            if (GainLabObj2 == null || RimH2 >= 0)
            {
                if (labShiGuan_2.chemContainer.wendu != 20)
                {
                    if (labShiGuan_2.chemContainer.wendu < 20)
                    {
                        labShiGuan_2.chemContainer.wendu += 5 * Time.deltaTime;
                    }
                    else
                    {
                        labShiGuan_2.chemContainer.wendu -= 5 * Time.deltaTime;
                    }
                    if (Mathf.Abs(labShiGuan_2.chemContainer.wendu - 20) < 0.1f)
                    {
                        labShiGuan_2.chemContainer.wendu = 20;
                    }
                }
            }
            else if (RimH2 < 0)
            {
                if (GainLabObj2.gmeObj == gmeShaoBei_5)
                {
                    if (labShiGuan_2.chemContainer.wendu <= 5)
                    {
                        labShiGuan_2.chemContainer.wendu = 5;
                    }
                    else
                    {
                        labShiGuan_2.chemContainer.wendu -= 3 * Time.deltaTime;
                    }
                }
                else if (GainLabObj2.gmeObj == gmeShaoBei_40)
                {
                    if (labShiGuan_2.chemContainer.wendu >= 40)
                    {
                        labShiGuan_2.chemContainer.wendu = 40;
                    }
                    else
                    {
                        labShiGuan_2.chemContainer.wendu += 5 * Time.deltaTime;
                    }
                }
            }
        }

        // fanYingSpeed is recomputed from wendu every frame. At 5 it is (5 - 20) * 0.008 + 0.13 =
        // 0.01, at 40 it is 20 * 0.005 + 0.1 = 0.2, and within 0.1 of 20 it is fixed at 0.1.
        if (Mathf.Abs(labShiGuan_1.chemContainer.wendu - 20) > 0.1f)
        {
            if (labShiGuan_1.chemContainer.wendu < 20)
            {
                labShiGuan_1.chemContainer.fanYingSpeed = (labShiGuan_1.chemContainer.wendu - 20) * 0.008f + 0.13f;
                // qi_pao_molB is multiplied rather than assigned, so the scaling compounds frame
                // after frame: by 0.001 below 20, by 0.1 above 20, and by 0.05 near 20.
                labShiGuan_1.chemContainer.qi_pao_molB *= 0.001f;
            }
            else
            {
                labShiGuan_1.chemContainer.fanYingSpeed = (labShiGuan_1.chemContainer.wendu - 20) * 0.005f + 0.1f;
                labShiGuan_1.chemContainer.qi_pao_molB *= 0.1f;
            }
        }
        else
        {
            labShiGuan_1.chemContainer.fanYingSpeed = 0.1f;
            labShiGuan_1.chemContainer.qi_pao_molB *= 0.05f;
        }

        // Same derivation for labShiGuan_2.
        if (Mathf.Abs(labShiGuan_2.chemContainer.wendu - 20) > 0.1f)
        {
            if (labShiGuan_2.chemContainer.wendu < 20)
            {
                labShiGuan_2.chemContainer.fanYingSpeed = (labShiGuan_2.chemContainer.wendu - 20) * 0.008f + 0.13f;
                labShiGuan_2.chemContainer.qi_pao_molB *= 0.001f;
            }
            else
            {
                labShiGuan_2.chemContainer.fanYingSpeed = (labShiGuan_2.chemContainer.wendu - 20) * 0.005f + 0.1f;
                labShiGuan_2.chemContainer.qi_pao_molB *= 0.1f;
            }
        }
        else
        {
            labShiGuan_2.chemContainer.fanYingSpeed = 0.1f;
            labShiGuan_2.chemContainer.qi_pao_molB *= 0.05f;
        }
    }

    /// <summary>
    /// Lab3D.Init1 runs before SceneManager.LoadScene switches to "Scene_Loading".
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
		SceneManager.LoadScene("Scene_Loading");
    }
}
