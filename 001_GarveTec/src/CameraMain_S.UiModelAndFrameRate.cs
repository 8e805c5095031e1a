/*
 * Prepares UI panels for physics hits by tagging controls and giving them box colliders, saves
 * screenshots as PNG files, and lowers graphics quality when the measured frame rate stays low.
 * Each call of Update_Frame counts one frame. Once per updateInterval seconds it computes fps,
 * raises OnFrameChanged and, while isCheck_Frame is set, passes the value to Check_Frame.
 * Check_Frame keeps a rolling window of samples and moves curState_Frame from 0 to 1 to 2, raising
 * OnQualityChanged at each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;


public partial class CameraMain_S : MonoBehaviour
{
    static CameraMain_S()
    {
        TriggerFree = 0.1f;
        limitTime = new DateTime(2020, 6, 1);
    }

    /// <summary>
    /// Subscribers receive the fps value computed at the end of each measuring interval.
    /// </summary>
    public static event ChangeFrame OnFrameChanged
    {
        add { changeFrameHandler += value; }
        remove { changeFrameHandler -= value; }
    }

    public static event ChangeQuality OnQualityChanged
    {
        add { changeQualityHandler += value; }
        remove { changeQualityHandler -= value; }
    }

    #region 隐藏正常面板

    /// <summary>
    /// The ColliderObj_Rule marker is looked for first and created last, so a second call on the
    /// same root returns early and adds no duplicate colliders. Only direct children are visited,
    /// plus their children when the child is Image_Main or is named Canvas… or Image….
    /// </summary>
    public void ChangeUIModel(GameObject Tar)
  {
    foreach (Transform child in Tar.transform)
    {
      if (child.name == "ColliderObj_Rule")
        return;
    }
    foreach (Transform target in Tar.transform)
    {
      if (target.name == "Image_Main" || target.name.StartsWith("Canvas", StringComparison.Ordinal) || target.name.StartsWith("Image", StringComparison.Ordinal))
      {
        foreach (Transform child in target)
        {
          // Text labels are excluded from UI raycasts.
          if (child.GetComponent<Text>() != null)
            child.GetComponent<Text>().raycastTarget = false;
          if (child.GetComponent<Button>() != null)
            AddBox(child.gameObject, "JHTag_Btn");
          if (child.GetComponent<Slider>() != null)
            AddBox(child.gameObject, "JHTag");
          if (child.GetComponent<Scrollbar>() != null)
            AddBox(child.gameObject, "JHTag_Alone");
        }
      }
      if (target.GetComponent<Button>() != null)
        AddBox(target.gameObject, "JHTag_Btn");
      if (target.GetComponent<Slider>() != null)
        AddBox(target.gameObject, "JHTag");
      if (target.GetComponent<Scrollbar>() != null)
        AddBox(target.gameObject, "JHTag_Alone");
      if (target.GetComponent<Text>() != null)
        target.GetComponent<Text>().raycastTarget = false;
    }
    GameObject marker = new GameObject();
    marker.transform.parent = Tar.transform;
    marker.name = "ColliderObj_Rule";
  }

    private void AddBox(GameObject target, string type)
  {
    target.transform.tag = type;
    BoxCollider boxCollider = target.gameObject.AddComponent<BoxCollider>();
    // The box takes the RectTransform's rect size with zero depth, so a 200 by 50 button gets a
    // 200 x 50 x 0 collider; the target must have a RectTransform.
    boxCollider.size = new Vector3(target.GetComponent<RectTransform>().rect.width, target.GetComponent<RectTransform>().rect.height, 0.0f);
  }

    #endregion
    #region 截屏

    private IEnumerator getScreenTexture(string fileName)
  {
    // Waiting for the end of the frame means rendering is finished before ReadPixels copies the
    // screen.
    yield return new WaitForEndOfFrame();
    Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
    ss.ReadPixels(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0, false);
    ss.Apply();
    byte[] bytes = ss.EncodeToPNG();
    File.WriteAllBytes(fileName, bytes);
    Debug.Log("保存成功:" + fileName);
  }

    #endregion
    #region 截视频

    private IEnumerator getCameraTransform(string fileName)
  {
    FileInfo fileInfo = new FileInfo(fileName + "/Camera_Transform.txt");
    StreamWriter Sr = fileInfo.CreateText();
    GameObject sphere = UnityEngine.Object.Instantiate(Resources.Load("Cylinder")) as GameObject;
    yield return null;
  }

    #endregion
    #region 帧率控制

    /// <summary>
    /// Starts at quality level 3 in state 0 with checking on, aiming for 120 fps.
    /// </summary>
    private void Init_Frame()
  {
    this.isCheck_Frame = true;
    QualitySettings.SetQualityLevel(3);
    QualitySettings.antiAliasing = this.initAntiAliasing_OS_WINDOWS;
    this.curState_Frame = 0;
    Application.targetFrameRate = 120;
  }

    private void Update_Frame()
    {
        ++this.frames;
        if (Time.realtimeSinceStartup > this.lastInterval + this.updateInterval)
        {
            // For example, 45 frames over 0.5 seconds gives 90 fps.
            this.fps = (float)(this.frames / (Time.realtimeSinceStartup - this.lastInterval));
            this.frames = 0;
            this.lastInterval = Time.realtimeSinceStartup;
            if (changeFrameHandler != null)
            {
                changeFrameHandler(this.fps);
            }
            if (this.isCheck_Frame)
            {
                this.Check_Frame(this.fps);
            }
        }
    }

    private void Check_Frame(float curFPS)
  {
    // Until the window holds updateCount_Frame samples, values are only collected and no decision
    // is made.
    if (this.list_fps.Count < this.updateCount_Frame)
    {
      this.list_fps.Add(curFPS);
      return;
    }

    // After that, the oldest sample is overwritten in ring order, and the index wraps back to 0.
    this.list_fps[this.curCount_Frame] = curFPS;
    ++this.curCount_Frame;
    if (this.curCount_Frame >= this.updateCount_Frame)
      this.curCount_Frame = 0;

    float sumFps = 0.0f;
    for (int index = 0; index < this.list_fps.Count; ++index)
      sumFps += this.list_fps[index];
    // The list is full at this point, so dividing by updateCount_Frame gives the true mean.
    float averageFps = sumFps / this.updateCount_Frame;

    if (this.curState_Frame == 0)
    {
      if (averageFps <= 30f)
      {
        this.isCheck_Frame = false;
        this.curState_Frame = 1;
        QualitySettings.SetQualityLevel(2);
        QualitySettings.antiAliasing = 2;
        if (changeQualityHandler != null)
          changeQualityHandler(this.curState_Frame);
        // Checking pauses for five seconds after the drop to level 2 with 2x antialiasing. The
        // window keeps its older samples, so the next average still mixes in readings taken before
        // the change.
        base.StartCoroutine(this.WaitForSeconds(5f, new CameraMain_S.Fun(this.ResumeCheck_Frame)));
      }
    }
    else if (this.curState_Frame == 1)
    {
      // Entering state 2 leaves isCheck_Frame false with no resume, so frame checking stops for
      // good, though fps events keep firing.
      if (averageFps <= 20f)
      {
        this.isCheck_Frame = false;
        this.curState_Frame = 2;
        if (changeQualityHandler != null)
          changeQualityHandler(this.curState_Frame);
      }
    }
  }

    private void ResumeCheck_Frame()
    {
        this.isCheck_Frame = true;
    }

    #endregion
    #region 其他方法

    /// <summary>
    /// WaitForSeconds uses scaled time, so the callback is delayed if Time.timeScale is reduced.
    /// </summary>
    private IEnumerator WaitForSeconds(float time, CameraMain_S.Fun function)
  {
    yield return new WaitForSeconds(time);
    function();
  }

    private IEnumerator ChangeVRSDK(string name)
  {
    XRSettings.LoadDeviceByName(name);
    // The loaded device becomes active only on a later frame, so XR is enabled after waiting for
    // the next frame.
    yield return null;
    XRSettings.enabled = true;
  }

    private void OnApplicationQuit()
    {
        // On quit, every saved PlayerPrefs value is erased and the window is set to 1600x900,
        // windowed.
        PlayerPrefs.DeleteAll();
        Screen.SetResolution(1600, 900, false);
    }

    
    #endregion
}
