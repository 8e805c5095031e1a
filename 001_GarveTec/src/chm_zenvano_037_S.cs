/*
 * Sets up a chemistry lab scene: camera, title, matching of the scene's lab objects to the
 * inspector-assigned vessels, and starting reagents in each vessel. After each frame, it tints the
 * dish liquid by the dish's pH once copper patina is present. CXSY restarts the scene by reloading
 * it, so Start runs again and the vessels are refilled.
 */
using UnityEngine;


public class chm_zenvano_037_S : MonoBehaviour {
	public GameObject gmeLvZhi;
    public GameObject gmeZhengFaMin, gmePeiYangMin, gmeGuangKouPing, gmeShiJiPing;
    //器皿脚本
    LabObjectChem labLvZhi, labZhengFaMin, labPeiYangMin, labGuangKouPing, labShiJiPing;

    //药品名称
    const string ypReagent1 = "药品1";
    const string ypReagent2 = "药品2";

    //验证酸溶液
    Material liquidMat;
	/// <summary>
	/// The camera fields ending in 1 are assigned before initCamrea is called with 1.
	/// </summary>
	void Start () {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.32f, -0.64f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.26f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("主相机").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_zenvano_037_S";
        Lab3D.currentSceneTitleName = "";
        Lab3D.currentSceneNotesName = "";
        Lab3D.titleNamePY = "铜绿的加热分解";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        // Each lab object is compared with the five vessel references. The as-cast gives null when
        // an object is not a LabObjectChem. Only the reagent bottle keeps its menu enabled.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if(labObj.gmeObj == gmeLvZhi)
            {
                labLvZhi = labObj as LabObjectChem;
                labLvZhi.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeZhengFaMin)
            {
                labZhengFaMin = labObj as LabObjectChem;
                labZhengFaMin.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmePeiYangMin)
            {
                labPeiYangMin = labObj as LabObjectChem;
                labPeiYangMin.chemContainer.AddYP(ypReagent1, 5f);
                labPeiYangMin.isMenuEnable = false;
                // The material of child "A" is kept so LateUpdate can recolour the dish liquid.
                liquidMat = Lab3D.GetChildGameObjectByName(gmePeiYangMin, "A").GetComponent<MeshRenderer>().material;
            }
            else if (labObj.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = labObj as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP(ypReagent2, 0.4f);
                labGuangKouPing.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = labObj as LabObjectChem;
                labShiJiPing.chemContainer.AddYP("铜绿", 0.4f);
                labShiJiPing.chemContainer.AddYP_By_ml(ypReagent1, 50f);
            }
        }

        _MessageTiShi_S._instance.ShowMessage("提示", "将铜绿在培养皿中加热, 并分析试管及烧杯里的产物.");
        Lab3D.mouseState = 0;
    }
	
	void LateUpdate () {
        if (labPeiYangMin.chemContainer.GetYPIndex("铜绿") != -1)
        {
            // The lerp factor is (pH − 7) / 3, and Color.Lerp clamps it to 0–1. For example, pH
            // 8.5 gives 0.5, halfway between the two colours. pH 7 or lower keeps the first
            // colour, and pH 10 or higher gives the second.
            liquidMat.color = Color.Lerp(new Color(0.7058824f, 0.7764706f, 0.8f,0.19607843f), new Color(0.5882353f, 0f, 0.4509804f,0.54901963f), (labPeiYangMin.chemContainer.GetPH() - 7)/3);
        }
    }

    /// <summary>
    /// 重新实验
    /// </summary>
    public void CXSY()
    {
        // Links are removed and Init1 runs before the reload, which uses the scene name Start
        // stored.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
    }



    /// <summary>
    /// Start moves this restart button's anchored position.
    /// </summary>
    public GameObject buttonCXSY;
}
