/*
 * Static helpers that put the lab camera into one of three preset views. Each writes a look-at
 * point, camera position, field of view and grey background into Lab3D.labScene, then applies them
 * to Main Camera through initCamrea with index 1.
 */
using UnityEngine;

public class InitCam : MonoBehaviour {
    /// <summary>
    /// Default view: the farthest and highest position, with the field of view taken from the
    /// stored initFieldOfView1Value.
    /// </summary>
    public static void InitSj()
    {
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(1.4f, 0.9f, 0f);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 255f / 255);
        // Must run after the fields are assigned, since initCamrea reads them.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(),1);
    }
    public static void SetSj()
    {
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        // A closer, lower view with a narrow 24° field of view.
        Lab3D.labScene.initCameraPosition1 = new Vector3(1f, 0.2f, 0f);
        Lab3D.labScene.initfieldOfView1 = 24f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 255f / 255);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(),1);
    }
    public static void Set3DShiJiao()
    {
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        // Very close to the look-at point, with a wide 60° field of view.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.35f, 0.04f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 255f / 255);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(),1);
    }
}
