/*
 * Runs a two-beaker lab scene. Start fills both beakers with the same water and sulfuric acid mix,
 * binds the Inspector objects to their lab wrappers, and finds the two marker children of yanQiao.
 * Each frame, Update first adjusts the height of whichever object is on layer 8. It then tests
 * whether zinc, copper and yanQiao form a complete setup. If so, the copper bubbles play, the zinc
 * mesh slowly thins and the ammeter pointer swings; otherwise the bubbles pause and the pointer
 * drifts back to its rest band. Update depends on the references Start fills in, and CXSY resets
 * the scene by reloading it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_092_S : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector; Start finds each one's wrapper in Lab3D.labObjs by GameObject
    /// identity.
    /// </summary>
    public GameObject gmeShaoBei, gmeShaoBei2, gmeCu, gmeZn,
        gmeZhengJi, gmeFuJi;

    /// <summary>
    /// Filled with an as-cast in Start, so a field stays null if the matching wrapper is not a
    /// LabObjectChem, and Update would then fail on it.
    /// </summary>
    private LabObjectChem
        labShaoBei, labShaoBei2, labCu, labZn;
    private LabObject
        labZhengji, labFuJi;

    /// <summary>
    /// The pointer turns about its local z axis; yanQiao must have children named leftDot and
    /// rightDot.
    /// </summary>
    public GameObject ampereMeterPointer,yanQiao;

    private GameObject leftDot, rightDot;

    ParticleSystem
        psQiPaoCu, psQiPaoZn;
    /// <summary>
    /// Vertex positions on this zinc mesh are changed in place by ZnChangeMesh.
    /// </summary>
    private Mesh
        mesh;

    private int state = 0;

    /// <summary>
    /// Out values from WorldPositionInWitchRongQi; yanQiao is snapped down only when both are
    /// negative.
    /// </summary>
    private float fLeft, fRight;

    /// <summary>
    /// Containers holding each marker, refreshed every frame; both must be non-null for the setup
    /// to count as complete.
    /// </summary>
    private LabObjectChem leftParent, rightParent;

    // Use this for initialization
    void Start()
    {
        Lab3D.currentSceneName = "chm_zenvano_092_S";
        Lab3D.currentSceneTitleName = "原电池";
        Lab3D.currentSceneNotesName = "chm_zenvano_092_N";

        Lab3D.titleNamePY = "yuan dian chi";

        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.0f);

        Lab3D.labScene.initCameraPosition1 = new Vector3( 0.0f, 0.16f, -0.47f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3( 0.0f, 0.15f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60.0f;

        // Index 1 selects the fields ending in 1 that were set just above.
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);

        Lab3D.mouseState = 0;

        ///初始化
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeZhengJi)
            {
                labZhengji = labObj;
            }
            else if (labObj.gmeObj == gmeFuJi)
            {
                labFuJi = labObj;
            }
            else if (labObj.gmeObj == gmeCu)
            {
                labCu = labObj as LabObjectChem;
                psQiPaoCu = gmeCu.GetComponentInChildren<ParticleSystem>();
            }
            else if(labObj.gmeObj == gmeZn)
            {
                labZn = labObj as LabObjectChem;
                psQiPaoZn = gmeZn.GetComponentInChildren<ParticleSystem>();
                mesh = gmeZn.GetComponentInChildren<MeshFilter>().mesh;
            }
            else if (labObj.gmeObj == gmeShaoBei)
            {
                labShaoBei = labObj as LabObjectChem;
                // Both beakers get 8.0 of h2o and 0.3 of h2so4, and their menus are turned off.
                labShaoBei.chemContainer.AddYP("h2o", 8.0f);
                labShaoBei.chemContainer.AddYP("h2so4", 0.3f);
                labShaoBei.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShaoBei2)
            {
                labShaoBei2 = labObj as LabObjectChem;
                labShaoBei2.chemContainer.AddYP("h2o", 8.0f);
                labShaoBei2.chemContainer.AddYP("h2so4", 0.3f);
                labShaoBei2.isMenuEnable = false;
            }
        }
        leftDot = Lab3D.GetChildGameObjectByName(yanQiao, "leftDot");
        rightDot = Lab3D.GetChildGameObjectByName(yanQiao, "rightDot");
    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed before any other check, so the completeness test below uses this frame's
        // positions.
        leftParent = LabRongQi.WorldPositionInWitchRongQi(leftDot.transform.position, out fLeft);
        rightParent = LabRongQi.WorldPositionInWitchRongQi(rightDot.transform.position, out fRight);

        // Only one layer-8 object is adjusted per frame, checked in the order zinc, copper, then
        // yanQiao. For example, zinc at y 0.001 is raised to 0.005, and if it sits in a container
        // it is set to 0.02.
        if (Lab3D.mouseState == 0)
        {
            if (labZn.gmeObj.layer == 8)
            {
                Vector3 v3PosZn = labZn.gmeObj.transform.position;
                if (v3PosZn.y < 0.005f)
                {
                    labZn.gmeObj.transform.position = new Vector3(v3PosZn.x, 0.005f, v3PosZn.z);
                }
                if (labZn.chemContainer.parentLabObj != null)
                {
                    v3PosZn = labZn.gmeObj.transform.position;
                    labZn.gmeObj.transform.position = new Vector3(v3PosZn.x, 0.02f, v3PosZn.z);
                }
            }
            else if (labCu.gmeObj.layer == 8)
            {
                Vector3 v3PosCu = labCu.gmeObj.transform.position;
                if (v3PosCu.y < 0.005f)
                {
                    labCu.gmeObj.transform.position = new Vector3(v3PosCu.x, 0.005f, v3PosCu.z);
                }
                if (labCu.chemContainer.parentLabObj != null)
                {
                    v3PosCu = labCu.gmeObj.transform.position;
                    labCu.gmeObj.transform.position = new Vector3(v3PosCu.x, 0.02f, v3PosCu.z);
                }
            }
            else if (yanQiao.layer == 8 && fLeft < 0.0f && fRight < 0.0f)
            {
                Vector3 v3Yq = yanQiao.transform.position;
                yanQiao.transform.position = new Vector3(v3Yq.x, 0.02f, v3Yq.z);
            }
        }

        // Every condition must hold. Zinc must be in labShaoBei's liquid and copper in
        // labShaoBei2's. Each must have exactly one link, both markers must lie in containers, and
        // yanQiao must be below labShaoBei's cut plane.
        if (labZn.chemContainer.parentLabObj != null && labCu.chemContainer.parentLabObj != null
            && labZn.chemContainer.parentLabObj == labShaoBei && labCu.chemContainer.parentLabObj == labShaoBei2
            && labZn.chemContainer.isInParentLiquid && labCu.chemContainer.isInParentLiquid
            && labCu.linkedBys.Count == 1 && labZn.linkedBys.Count == 1
            && leftParent != null && rightParent != null
            && yanQiao.transform.position.y < labShaoBei.labRongQi.cutPlanePosition.y)
        {
            if (!psQiPaoCu.isPlaying)
            {
                psQiPaoCu.Play();
            }

            ZnChangeMesh();

            // Index 0 is valid because the count was checked to be exactly 1; what copper links to
            // sets the swing direction.
            LabObject labObjRight = Lab3D.FindLabObjectByGuid(labCu.linkedBys[0].linkByGuid);
            if (Lab3D.mouseState == 0)
            {
                if (labObjRight == labFuJi)
                {
                    Vector3 v3Pos1 = ampereMeterPointer.transform.localEulerAngles;
                    // At 30 degrees a second with deltaTime 0.02, z goes from 10 to 9.4. Once it
                    // wraps past 0 to about 359, it leaves the 0–20 window and stops.
                    if (v3Pos1.z >= 0.0f && v3Pos1.z <= 20.0f)
                    {
                        ampereMeterPointer.transform.Rotate(new Vector3(0.0f, 0.0f, -30.0f) * Time.deltaTime);
                    }
                }
                else
                {
                    Vector3 v3Pos1 = ampereMeterPointer.transform.localEulerAngles;
                    if (v3Pos1.z <= 38.0f)
                    {
                        ampereMeterPointer.transform.Rotate(new Vector3(0.0f, 0.0f, 30.0f) * Time.deltaTime);
                    }
                }
            }
        }
        else
        {
            if (psQiPaoCu.isPlaying)
            {
                psQiPaoCu.Pause();
            }

            Vector3 v3Pos = ampereMeterPointer.transform.localEulerAngles;
            // localEulerAngles runs 0–360, so z 359.5 (just below zero) falls in the second branch
            // and turns up toward the 18.8–19.3 rest band. Between 40 and 350 the pointer stays
            // put.
            if (v3Pos.z > 19.3f && v3Pos.z <= 40.0f)
            {
                ampereMeterPointer.transform.Rotate(new Vector3(0.0f, 0.0f, -30.0f) * Time.deltaTime);
            }
            else if (v3Pos.z < 18.8f || v3Pos.z > 350.0f)
            {
                ampereMeterPointer.transform.Rotate(new Vector3(0.0f, 0.0f, 30.0f) * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Vertices that pass the cut-plane test get their local y nudged 0.00001×deltaTime toward 0.
    /// This reads parentLabObj, which is non-null only under Update's completeness check.
    /// </summary>
    private void ZnChangeMesh()
    {
        Vector3[] vertices = mesh.vertices;
        for(int i=0;i< mesh.vertexCount; i++)
        {
            Vector3 v3Pos = gmeZn.transform.TransformPoint(vertices[i]);
            if (v3Pos.x < labZn.chemContainer.parentLabObj.labRongQi.cutPlanePosition.y)
            {
                if (vertices[i].y < 0.0f)
                {
                    vertices[i].y += (0.00001f * Time.deltaTime);
                }
                else if (vertices[i].y > 0.0f)
                {
                    vertices[i].y -= (0.00001f * Time.deltaTime);
                }
            }
        }
        // The edited array must be assigned back, or the mesh keeps its old vertices.
        mesh.vertices = vertices;
    }
    
    /// <summary>
    /// Clears links and calls Init1 before reloading, then reloads the scene name Start stored.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
