/*
 * Sets up a chemistry lab scene. Start configures the shared Lab3D camera and scene labels, then
 * scans Lab3D.labObjs to find the lab objects for the two beakers and the copper strip assigned in
 * the Inspector. It turns off some beaker menu entries and adds a starting solution to each
 * beaker. CXSY restarts the experiment by reloading this scene and calling Lab3D.Init1.
 */
using UnityEngine;
//有2个烧杯1个铜片
public class chm_chu_047 : MonoBehaviour
{
    public GameObject gmeMianHua1;

    public GameObject gmeShaoBei1;
    public GameObject gmeShaoBei2;

    public GameObject gmeTongPian;


    LabObjectChem labMianHua1;
    LabObjectChem labShaoBei1;
    LabObjectChem labShaoBei2;

    LabObjectChem labTongPian;

    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1f);
        Lab3D.labScene.initCameraPosition1 =  new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 =  new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.initCamrea(GameObject.Find("camera_point").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_chu_047";

        Lab3D.currentSceneNotesName = "化学实验预习知识点-基础";
        Lab3D.titleNamePY = "空白页";

        Lab3D.currentSceneTitleName = "化学实验操作视频数字化（人教版）第三册";


        // A beaker field stays null if its GameObject is not in labObjs, or if the "as" cast fails
        // because the object is not a LabObjectChem. The AddYP_By_ml calls below would then throw.
        foreach (LabObject labobj1 in Lab3D.labObjs)
        {
            if (labobj1.gmeObj == gmeShaoBei1)//烧杯1
            {
                labShaoBei1 = labobj1 as LabObjectChem;


                //禁止部分菜单
                labShaoBei1.labMenu.iMenuState[0] = -1;
                //禁止部分菜单
                labShaoBei1.labMenu.iMenuState[2] = -1;
                //禁止部分菜单
                labShaoBei1.labMenu.iMenuState[1] = -1;
            }
            else if (labobj1.gmeObj == gmeShaoBei2)//烧杯2
            {
                labShaoBei2 = labobj1 as LabObjectChem;

                //禁止部分菜单
                labShaoBei2.labMenu.iMenuState[0] = -1;
                //禁止部分菜单
                labShaoBei2.labMenu.iMenuState[2] = -1;
                //禁止部分菜单
                labShaoBei2.labMenu.iMenuState[1] = -1;
            }
            else if (labobj1.gmeObj == gmeTongPian)//铜片
            {
                labTongPian = labobj1 as LabObjectChem;
            }
        }

        // The beakers are filled only after the loop, because their fields are assigned inside it.
        labShaoBei1.chemContainer.AddYP_By_ml("NaOH溶液", 60f);

        labShaoBei2.chemContainer.AddYP_By_ml("氯化铜溶液", 30f);
    }

    // Update is called once per frame
    void Update()
    {
        

    }
    public void CXSY()
    {
        // Unity finishes LoadScene on a later frame, so Init1 runs before the reloaded scene's
        // Start.
        UnityEngine.SceneManagement.SceneManager.LoadScene("chm_chu_047");
        Lab3D.Init1();
    }
}
