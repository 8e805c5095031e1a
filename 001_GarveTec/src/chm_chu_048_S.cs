/*
 * Sets up the shared Lab3D state for this experiment scene when it starts. It covers the
 * background colour, tag scale and layout, the camera's start view and movement range, brightness,
 * and the note and report names. CXSY tears down the current run and reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 导入
/// </summary>
public class chm_chu_048_S : MonoBehaviour
{

    void Start()
    {
        // 设置背景颜色
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f);

        // 知识点标签放大缩小  Lab3D.labView.initScale
        //Canvas，每次只需调整Scenes里面Tag!=Chaper的字体大小即可（实验室标签、知识点标签）
        Lab3D.labView.Tag_Scale1 = 0.7f;
        // 知识点布局
        Lab3D.labView.Tag_Layout = UIViewControl.TagLayout.HorizonalLeft;

        // 具体实验场景用的是锁定的相机参数（前面参数SetCameraMotion的值后来没有在上面修改）
        Lab3D.labScene.lockView1 = false;
        // 恢复到初始状态后再锁定视角(复位和解锁之后再锁定)
        Lab3D.labScene.onEndLockView1 = true;
        // 初始化相机视野大小
        Lab3D.labScene.initfieldOfView1 = 60;
        // 锁定视角 重置视野大小
        Lab3D.labScene.initlockfieldOfView1 = 60;
        // 初始看着的地方
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        // 初始化相机位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        // 注意镜像翻转相关内容在
        Lab3D.labScene.initCamrea(GameObject.Find("Camera (eye)").GetComponent<Camera>(), 1);
        // 相机可移动范围
        Lab3D.labScene.SetCameraMotion(0, 0, new Vector4(-0.7f, -0.7f, 0.7f, 0.7f));
        // 档位调节
        Lab3D.labScene.jianliang = 5;
        // 亮度恢复默认
        Lab3D.labScene.isdefaultBrightness = true;


        //这一块当前场景笔记显示  用于五级笔记   对应 (当前实验目录下的NoteSystem文件夹里面的xml)
        //名字需对上
        Lab3D.currentSceneNotesName = "导林当代水彩1" + "笔记";

        // This is the same scene name that CXSY passes to SceneManager.LoadScene.
        Lab3D.currentSceneName = "Scenes"; //当前实验

        Lab3D.currentSceneTitleName = "实验"; //当前实验   如果是实验导航里面的情况则需要自己去创建Tag节点

        //实训报告  一级案例  画室，线稿是 写生场景   知识点ReportTags另外定义
        Lab3D.titleNamePY = "DLDDSC1";

    }

    void Update()
    {
    }

    // 重置
    public void CXSY()
    {
        // Linked objects are cleared before the reload. LoadScene completes on a later frame, so
        // Init1 resets the lab parameters before the reloaded scene's Start assigns its values
        // again.
        Lab3D.RemoveAllLinkeds();
        SceneManager.LoadScene("Scenes");
        Lab3D.Init1();//重置实验室参数
    }


}
