/*
 * Prepares one tube and one ShiJiPing container when the scene starts, writing the camera
 * settings, title and notes into the static Lab3D. Every frame it turns both containers' labels
 * according to their isQingDao flags. Start binds the two fields by comparing each entry of
 * Lab3D.labObjs with the inspector references, and Update reads those fields. CXSY reinitializes
 * Lab3D and reloads the scene named "T", the same name stored in currentSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_079_S : MonoBehaviour
{
    public GameObject gmeShiGuanNa2CO3;
    public GameObject gmeShiJiPing;
    private LabObjectChem LabShiGuan;
    private LabObjectChem LabShiJiPing;
    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.1f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);

        // Title and notes are given as literal text here rather than as keys, and titleNamePY
        // holds the pinyin form of the title.
        Lab3D.currentSceneName = "T";
        Lab3D.currentSceneTitleName = "初中化学老师资格考试：硝酸型离子的鉴定";
        Lab3D.currentSceneNotesName = "初中化学实验探索";

        Lab3D.titleNamePY = "chūzhōnghuàxuélǎoshīzīgékǎoshìxiāosuānxíngdejiàndìng";

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuanNa2CO3)
            {
                LabShiGuan = labObj as LabObjectChem;
                // The tube gets 0.3 each of two entries, while the ShiJiPing container below gets
                // 2.0 and 0.3.
                LabShiGuan.chemContainer.AddYP("S01799", 0.3f);
                LabShiGuan.chemContainer.AddYP("W09165", 0.3f);
            }
            if (labObj.gmeObj == gmeShiJiPing)
            {
                LabShiJiPing = labObj as LabObjectChem;
                LabShiJiPing.chemContainer.AddYP("S01799", 2.0f);//硝酸钠,2g .加入第二个来让左边干涉
                LabShiJiPing.chemContainer.AddYP("S01968", 0.3f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        BiaoQian_Rotate(LabShiJiPing, gmeShiJiPing);
        BiaoQian_Rotate(LabShiGuan, gmeShiGuanNa2CO3);
        // Only the tube's maxHeightQD is reassigned each frame; the ShiJiPing container keeps
        // whatever value it already has.
        LabShiGuan.labRongQi.maxHeightQD = 0.1633338f;
    }


    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("T");
    }
    void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
    {

        //这个是调整 标签正对摄像机。
        if (Labobj.labRongQi.isQingDao)
        {
            // isQingDao true turns the first child whose name starts with "BiaoQian" to local Y
            // 270, and false turns it back to 0.
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 270, 0);

        }
        else
        {
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 0, 0);

        }
    }
}
