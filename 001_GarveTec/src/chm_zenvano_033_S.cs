/*
 * Sets up a lab scene and, each frame, drives the gas contents of the container on gmeShiGuanNO2
 * through a small state machine. Start matches scene lab objects to the three assigned
 * GameObjects, seeds the tube with O2, configures the camera, and defers refilling labYaSuoQiPing
 * by one second. Update checks whether the inverted tube's mouth lies inside a box in labShuiCao's
 * local space. While nothing is linked to the tube, it moves state from 0 to 2, adds NO2 until
 * pressure reaches 101325 Pa, then switches to 3. LateUpdate tints the gas by state and clamps the
 * tube's height.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class chm_zenvano_033_S : MonoBehaviour {
    public GameObject gmeYaSuoQiPing;
    public GameObject gmeShiGuanNO2;
    public GameObject gmeShuiCao;

    private LabObjectChem labYaSuoQiPing;
    private LabObjectChem labShiGuanNO2;
    private LabObject labShuiCao;

    private GameObject shiGuanKou;
    private Material materialGas;

    public int state;
    public GameObject buttonCXSY;
    private bool showTiShi;

    void Awake()
    {
        // Done in Awake so the mouth object exists before Update first reads its position.
        shiGuanKou = Lab3D.GetChildGameObjectByName(gmeShiGuanNO2, "目镜");
    }
	// Use this for initialization
	void Start () {
        Lab3D.titleNamePY = "演示8：光合作用";
        if (Lab3D.isPuTongDevice)//普通设备
        {
            buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f,0);
        }
        // Matching is by GameObject reference; Update and LateUpdate assume labShiGuanNO2 and
        // labShuiCao were found here.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuanNO2)
            {
                labShiGuanNO2 = labObj as LabObjectChem;


                // In Unity, .material gives this renderer its own instance, so tinting it leaves
                // other objects sharing the material unchanged.
                materialGas = Lab3D.GetChildGameObjectByName(gmeShiGuanNO2,"rongye").GetComponent<MeshRenderer>().material;
                
                labShiGuanNO2.chemContainer.fanYingSpeed = 0.1F;
                labShiGuanNO2.chemContainer.AddYP_By_ml("O2", 45.0f);
            }
            if(labObj.gmeObj == gmeYaSuoQiPing)
            {
                labYaSuoQiPing = labObj as LabObjectChem;
                labYaSuoQiPing.isMenuEnable = false;
            }
            if (labObj.gmeObj == gmeShuiCao)
            {
                labShuiCao = labObj;
            }
        }
        // Refilling is deferred one second rather than done inline.
        Invoke("TianChongYP", 1.0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01F, 0.28F, -0.69F);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01F, 0.20F, 0.0F);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137F, 0.3137F, 0.3137F, 1.0F);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(),1);

        Lab3D.currentSceneName = "第七章/chm_zenvano_033";
        Lab3D.currentSceneTitleName = "光合作用";
        Lab3D.currentSceneNotesName = "光合作用";
        Lab3D.mouseState = 0;

        _MessageTiShi_S._instance.ShowMessage("演示8：光合作用","拖动【压缩气瓶】的【顶端】可以往容器中通入O2，用于演示光合作用");

    }

    void LateUpdate()
    {
        // States 0 and 3 use the same colour; only alpha differs, 130/255 versus 60/255. The
        // colour is applied only once the O2 volume exceeds 0.001.
        if (state == 0)
        {
            if (labShiGuanNO2.chemContainer.GetYPIndex("O2") != -1)
            {
                if (labShiGuanNO2.chemContainer.yp_tiji[labShiGuanNO2.chemContainer.GetYPIndex("O2")] > 0.001F)
                {
                    materialGas.color = new Color(129.0F / 255F, 88.0F / 255F, 30.0F / 255F, 130F / 255F);
                }
            }
        }
        if (state == 3)
        {
            if (labShiGuanNO2.chemContainer.GetYPIndex("O2") != -1)
            {
                if (labShiGuanNO2.chemContainer.yp_tiji[labShiGuanNO2.chemContainer.GetYPIndex("O2")] > 0.001F)
                {
                    materialGas.color = new Color(129.0F / 255F, 88.0F / 255F, 30.0F / 255F, 60F / 255F);
                }
            }
        }

        // Runs after Update so the clamp overrides any movement made this frame.
        LimitShiGuanPos(labShiGuanNO2);
    }
	// Update is called once per frame
	void Update () {
        if (labShiGuanNO2.labRongQi.isDaoZhi)
        {
            // Example: a local mouth position of (0.05, 0.03, 0.0) passes, since y < 0.056, |x| <
            // 0.092 and |z| < 0.063.
            Vector3 mouthLocal = labShuiCao.gmeObj.transform.InverseTransformPoint(shiGuanKou.transform.position);
            if (mouthLocal.y < 0.056F && mouthLocal.x > -0.092F && mouthLocal.x < 0.092F && mouthLocal.z > -0.063F && mouthLocal.z < 0.063F)
            {
                labShiGuanNO2.labRongQi.isDaoZhiAndInWater = true;
                if (labShiGuanNO2.linkedBys.Count == 0)
                {
                    if (state == 0)
                    {
                        state = 2;
                    }
                    // 101325 Pa is one standard atmosphere. NO2 enters at 5 ml per second; at 60
                    // fps that is about 0.083 ml per frame.
                    if (labShiGuanNO2.chemContainer.fPa < 101325F)
                    {
                        if (state == 2)
                        {
                            labShiGuanNO2.chemContainer.AddYP_By_ml("NO2", 5.0F * Time.deltaTime);
                        }
                    }
                    else
                    {
                        // Nothing in this class sets state back from 3; only reloading the scene
                        // restarts the sequence.
                        state = 3;
                    }
                    // O2 is added at 2 ml per second, and only if CO2 is already present in the
                    // tube.
                    if (labShiGuanNO2.chemContainer.GetYPIndex("CO2") != -1 && state == 3 && labShiGuanNO2.chemContainer.fPa < 101325F)
                    {
                        labShiGuanNO2.chemContainer.AddYP_By_ml("O2", 2.0F*Time.deltaTime);
                    }
                }
            }
            else
            {
                labShiGuanNO2.labRongQi.isDaoZhiAndInWater = false;
                if (labShiGuanNO2.linkedBys.Count == 0)
                {
                    // Leaving the water box with nothing linked empties the tube and resets it to
                    // standard conditions.
                    labShiGuanNO2.chemContainer.ClearYP();
                    LabRongQi.ToStandardAPGasDX(labShiGuanNO2.chemContainer);
                }
            }
        }

        if (state == 3)
        {
            // Runs every frame while state is 3.
            _MessageTiShi_S._instance.ShowMessage("演示8：光合作用","将【压缩气瓶】的【顶端】往【水槽】中的【试管口】拖动，即可收集气体");
        }
	}

    public void CSXY()
    {
        // Links are removed and Lab3D reinitialised before the scene reloads, so the next Start
        // begins from a fresh setup.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("第七章/chm_zenvano_033");
    }

    private void TianChongYP()
    {
        labYaSuoQiPing.chemContainer.ClearYP();
        labYaSuoQiPing.chemContainer.AddYP("O2", 1.0F);
    }

    private void LimitShiGuanPos(LabObjectChem labShiGuan)
    {
        // Example: an inverted tube within 0.096 of the x position of gmeShuiCao at y = 0.15 is
        // lifted to y = 0.167.
        if (labShiGuan.gmeObj.transform.position.x < gmeShuiCao.transform.position.x + 0.096F && labShiGuan.gmeObj.transform.position.x > gmeShuiCao.transform.position.x - 0.096F)
        {
            if (labShiGuan.labRongQi.isDaoZhi)
            {
                if (labShiGuan.gmeObj.transform.position.y < 0.167F)
                {
                    labShiGuan.gmeObj.transform.position = new Vector3(labShiGuan.gmeObj.transform.position.x, 0.167F, labShiGuan.gmeObj.transform.position.z);
                }
            }
        }
    }
}
