/*
 * Feeds a hand model's pose into the shared ShowLine statics every frame and can optionally
 * measure the frame rate. Start sets ShowLine.ProModel to 1 and hands ShowLine the model. Update
 * then copies the model's position, forward and rotation before the optional FPS count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pico : MonoBehaviour {
    public GameObject HandModel;

    public static Scene NowScene;
    private GameObject ChoseSlider;
    private bool IsChangeRo;

    public bool IsShowFps;

    /// <summary>
    /// Never assigned here, so IsShowFps needs it set up first or no text is shown.
    /// </summary>
    private GameObject FpsText;
    private float m_lastupdatashowtime;

    private float m_updatashowdeltatime = 0.4f;

    //数据刷新时间  
    private int m_frameupdata;
    private float m_fps;

    private void Start() {
        ShowLine.ProModel = 1;
        ShowLine.VRcontroller_obj = HandModel;
    }

    // Update is called once per frame
    void Update () {
        PlayerInputTest();

        if (IsShowFps) {//计算FPS
            m_frameupdata++;

            // Frames are averaged over windows of at least 0.4 seconds. For example, 24 frames
            // counted over 0.4 s gives 60 fps.
            if (Time.realtimeSinceStartup - m_lastupdatashowtime >= m_updatashowdeltatime) {
                m_fps = m_frameupdata / (Time.realtimeSinceStartup - m_lastupdatashowtime);

                m_frameupdata = 0;
                m_lastupdatashowtime = Time.realtimeSinceStartup;
            }

            if (FpsText != null) FpsText.GetComponent<TextMesh>().text = m_fps.ToString("f2");
        }
    }

    private void PlayerInputTest() {
        // The pose is published into the static ShowLine fields once per frame, before the FPS
        // work; HandModel must be assigned.
        ShowLine.VRcontroller_pos = HandModel.transform.position;
        ShowLine.VRcontroller_dir = HandModel.transform.forward;
        ShowLine.VRcontroller_rot = HandModel.transform.rotation;
    }
}
