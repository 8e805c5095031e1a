/*
 * Looks up the scene object named "Main Camera" when it starts, then forwards each NoMove call to
 * that object's CameraMain_S component.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PanelCheck_S : MonoBehaviour
{
    public _PanelCheck_S()
    {
    }

    private void Start()
    {
        this.gmeMainCamera = GameObject.Find("Main Camera");
        this.sript = this.gmeMainCamera.GetComponent<CameraMain_S>();
    }

    private void Update()
    {
    }

    public void NoMove()
    {
        this.sript.NoMove();
    }

    private GameObject gmeMainCamera;

    private CameraMain_S sript;
}
