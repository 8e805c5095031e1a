using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_059_S : MonoBehaviour
{    
    public GameObject gmeShaoBei;
    public GameObject gmeTieJiaTai;
    public GameObject gmeKNO3;
    public GameObject gmeYaoChi;
    public GameObject gmeYan;

    private GameObject gmeWenDuText;
    private bool isAdding;
    private float fAdded;    

    private LabObjectChem LabShaoBei;
    private LabObject labTieJiaTai;
    private LabObjectChem LabKNO3;

    void Start()
    {
        // Each channel is 80/255, so the background is an even grey.
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0); //这里可以修改初始镜头位置        
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f); //这里可以修改初始镜头位置
        Lab3D.labScene.initfieldOfView1 = 60f;
        // GameObject.Find returns null if no object has this exact name, and calling GetComponent
        // on that null throws, so the camera object must exist in the scene.
        Lab3D.labScene.initCamrea(GameObject.Find("10103_CX-SZT-055").GetComponent<Camera>(), 1);

        // The child is found under the beaker object, so gmeShaoBei must be assigned before Start
        // runs.
        gmeWenDuText = Lab3D.GetChildGameObjectByName(gmeShaoBei, "gmeWenDuText");
        gmeYaoChi.SetActive(false);
        Lab3D.currentSceneName = "实验创新";
        Lab3D.currentSceneTitleName = "氨溶于水";
        Lab3D.currentSceneNotesName = "氨溶于水";
        Lab3D.titleNamePY = "a Ràn yú shuǐ;";
        gmeWenDuText.SetActive(false);

        // Each lab object is matched against the assigned references in else-if order, so an
        // object takes only the first branch it matches.
        foreach (LabObject myObject in Lab3D.labObjs)
        {
            #region 烧杯 
            if (myObject.gmeObj == gmeShaoBei)
            {
                LabShaoBei = myObject as LabObjectChem;
                LabShaoBei.chemContainer.rongJieSpeed = 0.004f;

                // Menu entries from index 2 up are set to 0 and entries 0 and 1 are left as they
                // were; with iCount 5, indices 2, 3 and 4 are cleared.
                for (int i = 2; i < myObject.labMenu.iCount; i++)
                {
                    myObject.labMenu.iMenuState[i] = 0;
                }

                // The 20 g is added after rongJieSpeed is set, so dissolving runs at the 0.004
                // speed once isDissolving is on.
                LabShaoBei.chemContainer.AddYP_By_g("Nh4+3H2O", 20f);
                LabShaoBei.chemContainer.isDissolving = true;
            } 
            #endregion

            #region 铁夹台
            else if (myObject.gmeObj == gmeTieJiaTai)
            {
                labTieJiaTai = myObject;
                labTieJiaTai.intDates[0] = 0;//此处记软导管状态
                labTieJiaTai.intDates[1] = 0;//此处记T型管状态
                labTieJiaTai.intDates[2] = 1;//此处记滴定状态
                labTieJiaTai.isMenuEnable = false; //关闭所有菜单
            }
            #endregion

            #region KNO3
            else if (myObject.gmeObj == gmeKNO3)
            {
                LabKNO3 = myObject as LabObjectChem;
                LabKNO3.chemContainer.AddYP_By_g("KNO3", 50f);
                LabKNO3.isMenuEnable = false;//关闭KNO3的右键菜单
            } 
            #endregion

            else if (myObject.gmeObj.name.StartsWith("SJFGJC"))
            {
                for (int i = 2; i < myObject.labMenu.iCount; i++)
                {
                    myObject.labMenu.iMenuState[i] = 0;
                }
            }            
        }
    }

    // Update is called once per frame
    void Update()
    {        
    }

    public void CXSY()
    {
        Lab3D.Init1();
        // The scene name matches the one stored in Lab3D.currentSceneName in Start.
        SceneManager.LoadScene("实验创新");
    }

    public void AddKNO3()
    {
        // The counter goes back to zero before isAdding is set, so each call starts a fresh
        // addition with gmeYaoChi shown again after Start hid it.
        fAdded = 0;
        isAdding = true;
        gmeYaoChi.SetActive(true);
        Lab3D.isMouseCtrlButton = true;
    }
}
