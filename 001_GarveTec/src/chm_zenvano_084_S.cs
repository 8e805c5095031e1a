/*
 * Sets up a lab scene with two beakers holding 450 ml of "水" and two round flasks holding 250 ml
 * of "NO2", then drives it every frame. Start finds the four lab objects in Lab3D.labObjs and
 * caches them. Update and LateUpdate rely on these cached fields. Update pins the beakers at 80
 * and 0 degrees. LateUpdate tints each flask by its own container temperature while it is linked,
 * then snaps a flask onto a beaker whenever it comes close. CXSY restarts the experiment by
 * reloading the scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class chm_zenvano_084_S : MonoBehaviour
{
    public GameObject gmeShaoBei1;

    public GameObject gmeShaoBei2;

    public GameObject gmeYuanDiShaoPing1;

    public GameObject gmeYuanDiShaoPing2;

    private LabObjectChem labShaoBei1;

    private LabObjectChem labShaoBei2;

    private LabObjectChem labYuanDiShaoPing1;

    private LabObjectChem labYuanDiShaoPing2;

    private int state;

    public GameObject buttonCXSY;

    private bool isMiFeng;

    private void Awake()
    {
        // Set in Awake as well as Start, so the value is already in place before any Start method
        // runs this frame.
        Lab3D.environmentQiTi = "4号";
    }
    private void Start()
    {
        Lab3D.currentSceneName = "实验(高)-084";
        Lab3D.currentSceneNotesName = "实验(高)-084 Notes";
        Lab3D.currentSceneTitleName = "实验(高)-084 Title";
        Lab3D.titleNamePY = "N_084";
        Lab3D.mouseState = 0;
        Lab3D.environmentQiTi = "4号";

        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.27f, -0.49f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1.0f);
        // The camera start values above must be assigned before initCamrea reads them through slot
        // 1.
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        // Matches on the scene GameObject, so each inspector reference fills only its own cached
        // LabObjectChem.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShaoBei1)
            {
                labShaoBei1 = labObj as LabObjectChem;
                labShaoBei1.chemContainer.AddYP_By_ml("水", 450);
                labShaoBei1.isMenuEnable = false;
            }

            if (labObj.gmeObj == gmeShaoBei2)
            {
                labShaoBei2 = labObj as LabObjectChem;
                labShaoBei2.chemContainer.AddYP_By_ml("水", 450);
                labShaoBei2.isMenuEnable = false;
            }
            if (labObj.gmeObj == gmeYuanDiShaoPing1)
            {
                labYuanDiShaoPing1 = labObj as LabObjectChem;
                labYuanDiShaoPing1.chemContainer.AddYP_By_ml("NO2", 250);
                labYuanDiShaoPing1.isMenuEnable = false;
            }

            if (labObj.gmeObj == gmeYuanDiShaoPing2)
            {
                labYuanDiShaoPing2 = labObj as LabObjectChem;
                labYuanDiShaoPing2.chemContainer.AddYP_By_ml("NO2", 250);
                labYuanDiShaoPing2.isMenuEnable = false;
            }
        }
    }

    void LateUpdate()
    {
        ChangeColor(labYuanDiShaoPing1);
        ChangeColor(labYuanDiShaoPing2);

        LimitPos(gmeYuanDiShaoPing1.transform, gmeShaoBei1.transform);
        LimitPos(gmeYuanDiShaoPing1.transform, gmeShaoBei2.transform);

        LimitPos(gmeYuanDiShaoPing2.transform, gmeShaoBei1.transform);
        LimitPos(gmeYuanDiShaoPing2.transform, gmeShaoBei2.transform);
    }

    private void Update()
    {
        // Written every frame, so anything else that changes the beaker temperatures is
        // overwritten before the next render.
        labShaoBei1.chemContainer.wendu = 80;
        labShaoBei2.chemContainer.wendu = 0;
    }

    /// <summary>
    /// 复原实验现象
    /// </summary>
    public void CXSY()
    {
        // Links are cleared and Lab3D reinitialised before the reload, so the new Start begins
        // from an empty link state; the scene name comes from Start.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    void ChangeColor(LabObjectChem lab)
    {
        // A flask counts as sealed while anything is linked to it. The field is reset on every
        // call, so each flask's result never carries over to the other.
        if (lab.linkedBys.Count > 0)
        {
            isMiFeng = true;
        }
        else
        {
            isMiFeng = false;
        }
        Material mat = Lab3D.GetChildGameObjectByName(lab.gmeObj, "YanTong_01").GetComponent<MeshRenderer>().material;
        // When the flask has no links, the colour is left at whatever it was last set to.
        if (isMiFeng)
        {
            if (lab.chemContainer.wendu > 20)
            {
                // Color.Lerp clamps t to 0..1, so 50 degrees gives t = 0.5 and anything from 80 up
                // stays at the darker, more opaque end.
                mat.color = Color.Lerp(new Color(129f / 255f, 88f / 255f, 30f / 255f, 110f / 255f), new Color(110f / 255f, 45f / 255f, 10f / 255f, 150f / 255f), (lab.chemContainer.wendu - 20) / 60);
            }
            else if (lab.chemContainer.wendu < 20)
            {
                // Below 20 only alpha changes: 10 degrees gives t = 0.5, so alpha falls halfway
                // from 110 toward 30.
                mat.color = Color.Lerp(new Color(129f / 255f, 88f / 255f, 30f / 255f, 110f / 255f), new Color(129f / 255f, 88f / 255f, 30f / 255f, 30f / 255f), (20f - lab.chemContainer.wendu) / 20);
            }
            else
            {
                mat.color = new Color(129f / 255f, 88f / 255f, 30f / 255f, 110f / 255f);
            }
        }
    }

    /// <summary>
    // 限制元底烧瓶不能靠近烧杯 ,规定碰撞条件
    /// </summary>
    /// <param name="transShaoPing"></param>
    /// <param name="transShaoBei"></param>
    private void LimitPos(Transform transShaoPing, Transform transShaoBei)
    {
        //烧瓶位置＞烧杯位置-40mm
        if (transShaoPing.position.x > transShaoBei.position.x - 0.04f)
        {
            //烧瓶位置＜烧杯位置+40mm
            if (transShaoPing.position.x < transShaoBei.position.x + 0.04f)
            {
                //烧瓶位置＞烧杯位置-120mm
                if (transShaoPing.position.y > transShaoBei.position.y - 0.12f)
                {
                    // Inside a box of ±0.04 in x and from -0.12 to +0.125 in y around the beaker,
                    // the flask is centred on the beaker in x.
                    if (transShaoPing.position.y < transShaoBei.position.y + 0.125f)
                    {
                        transShaoPing.position = new Vector3(transShaoBei.position.x, transShaoPing.position.y, transShaoPing.position.z);

                        //烧瓶位置＞烧杯位置-20mm
                        if (transShaoPing.position.y > transShaoBei.position.y - 0.02f)
                        {
                            // Example: beaker at (0,0) and flask at (0.03,-0.01) gives x = 0
                            // first, then y is raised to 0.004, so the flask rests on the beaker.
                            if (transShaoPing.position.y < transShaoBei.position.y + 0.004f)
                            {
                                transShaoPing.position = new Vector3(transShaoBei.position.x, transShaoBei.position.y + 0.004f, transShaoPing.position.z);
                            }
                        }
                    }
                }
            }
        }
    }
}
