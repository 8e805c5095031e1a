/*
 * Sets up a lab scene whose two wire ends each sit on a CubeTest, and lights two lamps only while
 * both ends rest on one target. Start writes the scene titles and camera settings into the static
 * Lab3D state. It then finds the lab objects that belong to the assigned GameObjects and fills
 * their chemical containers. Update reads the two CubeTest parents every frame to decide
 * isConnected, and the lights follow that value. LateUpdate keeps the wires attached to their
 * anchor transforms. CSXY resets Lab3D and reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_052_S : MonoBehaviour
{
    public GameObject gmeShiGuan4;
    public GameObject gmeShiGuan5;
    public GameObject gmeShiGuan6;
    public GameObject gmeXiKouPing;
    public GameObject gmeXiKouPing1;
    public GameObject gmeXiKouPing2;
    public GameObject gmeShaoBeiDiGuan;
    public GameObject gmeLvPian;
    public GameObject gmeCuPian;
    public GameObject gmeYCuPian;
    LabObjectChem labShiGuan4;
    LabObjectChem labShiGuan5;
    LabObjectChem labShiGuan6;
    LabObjectChem labXiKouPing;
    LabObjectChem labXiKouPing1;
    LabObjectChem labXiKouPing2;
    LabObjectChem labShaoBeiDiGuan;

    public GameObject daoXian_1;
    public GameObject daoXian_2;
    public Transform pos_1;
    public Transform pos_2;
    public GameObject endPos_1;
    public GameObject endPos_2;
    public GameObject qiCai_1;
    public GameObject qiCai_2;
    Light pointLight_1;
    Light pointLight_2;
    bool isConnected;
    

    void Start()
    {
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(104868);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(104894);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(104926);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(105012);

        // Sets an opaque mid-grey background: 80/255 is about 0.31 on each channel.
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 255 / 255f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        // The camera is found by a looked-up name, and index 1 picks the same slot as the
        // "1"-suffixed settings written just above.
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);

        // Lab objects are matched to the Inspector fields by reference equality, so a field whose
        // object is not in Lab3D.labObjs leaves its LabObjectChem null.
        foreach (LabObject a in Lab3D.labObjs)
        {
            if (a.gmeObj == gmeShiGuan4)
            {
                labShiGuan4 = a as LabObjectChem;
                labShiGuan4.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92610), 0.1f);
            }
            if (a.gmeObj == gmeShiGuan5)
            {
                labShiGuan5 = a as LabObjectChem;
                labShiGuan5.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(45688), 3);
            }
            if (a.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = a as LabObjectChem;
                labXiKouPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 20);
                labXiKouPing.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 100);
                labXiKouPing.labRongQi.speedXiShuQD = 0.7f;
            }
            if (a.gmeObj == gmeXiKouPing1)
            {
                labXiKouPing1 = a as LabObjectChem;
                labXiKouPing1.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84184), 0.53f);
                labXiKouPing1.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 5);
            }
            if (a.gmeObj == gmeXiKouPing2)
            {
                labXiKouPing2 = a as LabObjectChem;
                labXiKouPing2.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(98780), 0.53f);
                labXiKouPing2.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 5);
            }
            if (a.gmeObj == gmeShaoBeiDiGuan)
            {
                labShaoBeiDiGuan = a as LabObjectChem;
                labShaoBeiDiGuan.labMenu.iMenuState[0] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[1] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[2] = -1;
            }
        }

        // Both lights are searched for under qiCai_1 and start disabled, so nothing is lit until
        // Update finds a connection.
        pointLight_1 = Lab3D.GetChildGameObjectByName(qiCai_1, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94972)).GetComponent<Light>();
        pointLight_2 = Lab3D.GetChildGameObjectByName(qiCai_1, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94996)).GetComponent<Light>();
        pointLight_1.enabled = false;
        pointLight_2.enabled = false;
    }

    private void LateUpdate()
    {
        // Runs after Update and physics, so each wire ends the frame 0.008 units above its anchor,
        // wherever the anchor moved.
        daoXian_1.transform.position = pos_1.position + new Vector3(0, 0.008f, 0);
        daoXian_2.transform.position = pos_2.position + new Vector3(0, 0.008f, 0);
    }
    void Update()
    {
        // GetComponent runs on each end's parent every frame, so both parents must carry a
        // CubeTest or this line throws.
        if (endPos_1.transform.parent.GetComponent<CubeTest>().isShoot == true && endPos_2.transform.parent.GetComponent<CubeTest>().isShoot == true)
        {
            // While both ends are touching, qiCai_2 is made kinematic and gravity-free so it stays
            // still. No height below 0.0658 is allowed.
            qiCai_2.GetComponent<Rigidbody>().useGravity = false;
            qiCai_2.GetComponent<Rigidbody>().isKinematic = true;
            if (qiCai_2.transform.position.y < 0.0658f)
            {
                qiCai_2.transform.position = new Vector3(qiCai_2.transform.position.x, 0.0658f, qiCai_2.transform.position.z);
            }

            // The names are checked for null before getObj is used. CubeTest sets the name and
            // object together, so a non-null name means the distance test below has objects to
            // measure.
            if (endPos_1.transform.parent.GetComponent<CubeTest>().sTargetName == null)
            {
                isConnected = false;
            }
            else if (endPos_2.transform.parent.GetComponent<CubeTest>().sTargetName == null)
            {
                isConnected = false;
            }
            else if (endPos_1.transform.parent.GetComponent<CubeTest>().sTargetName == endPos_2.transform.parent.GetComponent<CubeTest>().sTargetName)
            {
                isConnected = true;
            }
            else if (Vector3.Distance(endPos_1.transform.parent.GetComponent<CubeTest>().getObj.transform.position,
                endPos_2.transform.parent.GetComponent<CubeTest>().getObj.transform.position) < 0.1f)
            {
                isConnected = true;
            }
            else
            {
                isConnected = false;
            }
        }
        else
        {
            isConnected = false;
        }

        // The lights are rewritten every frame, so they switch off the same frame the connection
        // breaks.
        if (isConnected)
        {
            pointLight_1.enabled = true;
            pointLight_2.enabled = true;
        }
        else
        {
            pointLight_1.enabled = false;
            pointLight_2.enabled = false;
        }
    }

    public void CSXY()
    {
        // Lab3D holds static state, which outlives a scene load, so it is reset first. The load
        // then uses the same lookup key that Start stored as currentSceneName.
        Lab3D.Init1();
        Lab3D.RemoveAllLinkeds();
        SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(104868));
    }
}
