/*
 * Runs a chemistry lab scene. On start it sets the camera and scene names, fills two containers
 * found in Lab3D.labObjs with reagents, and finds a particle effect and a label. Each frame it
 * reads the beaker's "HSO" mole amount, plays the effect when that amount first appears or
 * changes, and turns the label while the other container is tipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 铜与浓硫酸的反应实验控制
/// </summary>
public class Chm_chu_022_S : MonoBehaviour
{
    private LabObjectChem labObjShiJiPin;//实际物组件
    private LabObjectChem labObjShaoBei;//烧杯组件
    private ParticleSystem PinHon;//表达冒汽
    private GameObject BiaoQian;//标签
    private float _old;
    private float _cha;
    public GameObject gmeShiJiPin;
    public GameObject gmeShaoBei;
    public GameObject gmeDiGuan;

    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 255f / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("camMain").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "化学";
        Lab3D.currentSceneTitleName = "铜与浓硫酸的反应";
        Lab3D.currentSceneNotesName = "铜与浓硫酸的反应";
        Lab3D.titleNamePY = "TITLE_PINYIN";

        // Containers are matched by reference to the objects assigned in the inspector. If either
        // one is not found, its field stays null and Update throws.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiJiPin)
            {
                labObjShiJiPin = labObj as LabObjectChem;
                labObjShiJiPin.chemContainer.AddYP("Fe", 1.5f);
                labObjShiJiPin.chemContainer.AddYP("HSO", 2f);
                labObjShiJiPin.labRongQi.speedXiShuQD = 1;
            }
            if (labObj.gmeObj == gmeShaoBei)
            {
                labObjShaoBei = labObj as LabObjectChem;
                labObjShaoBei.chemContainer.AddYP("Fe", 8f);
                labObjShaoBei.labRongQi.speedXiShuQD = 1;
                labObjShaoBei.chemContainer.isDissolving = true;
            }
        }

        PinHon = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "pinhon").GetComponent<ParticleSystem>();
        this.BiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPin, "BiaoQian");
    }

    // Update is called once per frame
    void Update()
    {
        labObjShaoBei.labRongQi.maxHeightQD = 0.1094838f;
        float tempPinHon = _PinHon();
        // A zero _old means no product was read last frame. For example, a reading going from 0 to
        // 0.3 moves the effect to the dropper's x and plays it, and a later 0.3 to 0.5 gives _cha
        // = 0.2, which plays it again.
        if (_old == 0)
        {
            if (tempPinHon != 0)
            {
                PinHon.transform.position = new Vector3(gmeDiGuan.transform.position.x, PinHon.transform.position.y, PinHon.transform.position.z);
                PinHon.Play();
            }
        }
        else
        {
            // _cha is only refreshed here, so after a zero reading it keeps its previous value.
            _cha = tempPinHon - _old;
        }
        _old = tempPinHon;

        if (_cha != 0)//有变化
        {
            PinHon.Play();
        }

        // While the container is tipped, the label is turned 270 degrees about Y.
        if (labObjShiJiPin.labRongQi.isQingDao)
        {
            this.BiaoQian.transform.localEulerAngles = new Vector3(0, 270f, 0);
        }
        else
        {
            this.BiaoQian.transform.localEulerAngles = new Vector3(0, 0, 0f);
        }
    }
    private void LateUpdate()
    {
    }
    public void CXSY()
    {
        // Lab3D is reset before the scene is reloaded.
        Lab3D.Init1();
        SceneManager.LoadScene("化学");
    }

    /// <summary>
    /// 取出烧杯中生成物的摩尔量
    /// </summary>
    /// <returns></returns>
    private float _PinHon()
    {

        float reVal = 0;
        // yp_mol is indexed in parallel with yp. If several entries match, the last one wins, and
        // 0 is returned when none does.
        for (int i = 0; i <= labObjShaoBei.chemContainer.yp.Count - 1; i++)
        {
            if (labObjShaoBei.chemContainer.yp[i].symbol == "HSO")
            {
                reVal = labObjShaoBei.chemContainer.yp_mol[i];
            }
        }
        return reVal;
    }  
}
