/*
 * Writes the camera position, the current look-at point and the blackboard's anchored position to
 * a text file once the frame has been drawn, runs a callback after a delay, and switches to a VR
 * device, then spawns a rig from Resources. The delegates and the RECT struct are type
 * declarations only.
 */
using UnityEngine.XR;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using System.Security;
using System.Security.Cryptography;

using Valve.VR;
using UnityEngine.Events;
using DG.Tweening;

public partial class CameraMain_S : MonoBehaviour
{

    public delegate void ChangeFrame(float fps);
    
    public delegate void ChangeQuality(int i);

    private delegate void Fun();

    private struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// Waiting for the end of the frame makes the saved values match what was rendered in that
    /// frame.
    /// </summary>
    IEnumerator time(string fileName) {
        yield return new WaitForEndOfFrame();

        FileInfo fi = new FileInfo(fileName);

        StreamWriter sw = fi.CreateText();
        GameObject gmeBlackBoard = gme_CanvasMain.GetComponent<_CanvasMain_TongBu_S>().gmeBlackBoard;
        // Builds one line: three camera coordinates, three look-at coordinates, then two
        // blackboard anchor coordinates, separated by "<>" inside fixed marker text.
        sw.WriteLine("00002<-" + this.gameObject.transform.position.x + "<>" + this.gameObject.transform.position.y + "<>" + this.gameObject.transform.position.z + "<@" + "({" + Lab3D.labScene.lookAtPositionNow1.x + "<>" + Lab3D.labScene.lookAtPositionNow1.y + "<>" + Lab3D.labScene.lookAtPositionNow1.z + "}%C#)>-<" + (gmeBlackBoard.GetComponent<RectTransform>().anchoredPosition.x) + "<>" + (gmeBlackBoard.GetComponent<RectTransform>().anchoredPosition.y) + ">00003");
        sw.Flush();
        sw.Dispose();
        sw.Close();
    }

    IEnumerator ToWait(float time, Fun function)
    {
        yield return new WaitForSeconds(time);
        if (function != null)
        {
            function();
        }
    }

    IEnumerator LoadDevice(string name)
    {
        XRSettings.LoadDeviceByName(name);
        // A device load takes effect on the next frame, so XR is enabled one frame later.
        yield return null;
        XRSettings.enabled = true;

        GameObject vrRig = (GameObject)Instantiate(Resources.Load("VRCameraRig"), new Vector3(0f, -0.8587947f, -0.3f), Quaternion.identity);
        // Only direct children are checked; if several are named "Head" the last wins, and if none
        // is, VR_Head keeps its old value.
        foreach (Transform child in vrRig.transform)
        {
            if (child.name == "Head")
            {
                ShowLine.VR_Head = child.gameObject;
            }
        }

        ChangeLEDShow("VR");
        Lab3D.mouseState = 0;
        isFirstMouseDown = false;
    }
}
