using UnityEngine;

public class MouseLook : MonoBehaviour
{
    private GameObject Cam;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {     //当物体跟随摄像机移动的时候，将摄像机的朝向赋值给当前物体；
        Cam = GameObject.Find("CenterEyeAnchor");
        // Copies the camera's world rotation every frame; without a CenterEyeAnchor object this
        // keeps its last rotation.
        if (!Cam) return;
        this.gameObject.transform.rotation = Cam.transform.rotation;
    }
}
