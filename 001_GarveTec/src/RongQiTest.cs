/*
 * Sets up a lab container object for the Lab3D scene. Awake builds a LabObjectChem record with
 * physics flags and mass, gives the GameObject a numbered name and adds the record to
 * Lab3D.labObjs. Start captures the initial transform and fills the labRongQi tables using fixed
 * mesh factors. It then builds the initial mesh, calls LabRongQi.initGasDX on the chemical
 * container, and corrects position and velocity through Lab3D. Update repeats the Lab3D link,
 * position and velocity passes every frame, relying on the record that Awake creates before Start
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class RongQiTest : MonoBehaviour
{
    GameObject gmeBody;
    GameObject gmeShake;

    float initMeshScaleX;
    float initMeshScaleY;
    float initmlScale;

    /// <summary>
    /// The record shared with Lab3D: created in Awake, filled further in Start, and passed to the
    /// Lab3D calls in Start and Update.
    /// </summary>
    LabObjectChem labObj;

    string mlType;
    float fml;
    float halfR;

    // Use this for initialization
    void Awake()
    {
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.type = "";

        labObj.isRigidbody = true;
        // Mass falls back to 1.0 when no Rigidbody is attached.
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        else
        {
            labObj.mass = 1.0f;
        }
        labObj.isCastShadows = true;

        labObj.isKinematic = false;
        labObj.isUseGravity = false;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_BODY");

        mlType = "InitV";
        // fml is set to the same 98.125 that Start divides by, so initmlScale comes out as exactly
        // 1 and every volume in the tables keeps its literal number.
        fml = 98.125f;

        // The label uses the counter minus one, read before the next statement increments it. For
        // example, with Lab3D.ObjNameNO at 5 the label ends in 4, the object is renamed "RongQi5"
        // and the counter becomes 6.
        labObj.showName = "ÈÝÆ÷" + (Lab3D.ObjNameNO - 1);
        this.gameObject.name = "RongQi" + Lab3D.ObjNameNO++;

        labObj.parentName = "";
        labObj.prefabName = "";

        // Sets the container's back-reference before the record is registered in Lab3D.labObjs.
        labObj.chemContainer.labObj = labObj;
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        // The transform is stored in position0, eulerAngles0 and scale0 and then written back.
        // Rotation is reset to identity and rotated by the stored angles, so the pose is unchanged
        // while the record keeps the starting values.
        labObj.position0 = this.transform.position;

        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        this.transform.rotation = Quaternion.identity;
        this.transform.Rotate(labObj.eulerAngles0);
        this.transform.localScale = labObj.scale0;
        this.transform.position = labObj.position0;

        // Both mesh factors are 0.5, so every length below is halved. For example, daoGuanAxisMax
        // becomes 0.1988 * 0.5 = 0.0994.
        initMeshScaleY = 0.5f;
        initMeshScaleX = 0.5f;
        initmlScale = fml / 98.125f;

        // Applies the flags set in Awake to the attached Rigidbody: gravity off and not kinematic.
        labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;

        halfR = 0.03f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Ten rows of two columns: column 0 is scaled by initMeshScaleY and column 1 by
        // initMeshScaleX. The loop writes defaults, but every row is then overwritten, so row 9
        // ends as 0.09955 and 0.00565.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        for (int i = 0; i < labObj.labRongQi.HRCount; i++)
        {
            labObj.labRongQi.HRStep[i, 0] = 0.002f * initMeshScaleY;
            labObj.labRongQi.HRStep[i, 1] = 0f;
        }
        labObj.labRongQi.HRStep[0, 0] = 0.003f * initMeshScaleY;
        labObj.labRongQi.HRStep[1, 0] = 0.004f * initMeshScaleY;
        labObj.labRongQi.HRStep[2, 0] = 0.005f * initMeshScaleY;
        labObj.labRongQi.HRStep[3, 0] = 0.006f * initMeshScaleY;
        labObj.labRongQi.HRStep[4, 0] = 0.007f * initMeshScaleY;
        labObj.labRongQi.HRStep[5, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[6, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[7, 0] = 0.01f * initMeshScaleY;
        labObj.labRongQi.HRStep[8, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;

        labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
        labObj.labRongQi.HRStep[1, 1] = 0.0031f * initMeshScaleX;
        labObj.labRongQi.HRStep[2, 1] = 0.0062f * initMeshScaleX;
        labObj.labRongQi.HRStep[3, 1] = 0.0065f * initMeshScaleX;
        labObj.labRongQi.HRStep[4, 1] = 0.0068f * initMeshScaleX;
        labObj.labRongQi.HRStep[5, 1] = 0.0075f * initMeshScaleX;
        labObj.labRongQi.HRStep[6, 1] = 0.0085f * initMeshScaleX;
        labObj.labRongQi.HRStep[7, 1] = 0.01f * initMeshScaleX;
        labObj.labRongQi.HRStep[8, 1] = 0.0111f * initMeshScaleX;
        labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;

        // The last row's volume, 98 * 1, times 1e-6 gives fMaxV = 9.8e-5. Because fMaxV indexes
        // HVCount - 1, adding rows changes which row it reads.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;

        labObj.labRongQi.degStep = 3f;

        // Column 0 holds unscaled values, column 1 holds volumes scaled by initmlScale, and column
        // 2 is zero in every row.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 30f * initmlScale;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 85f;
        labObj.labRongQi.QDStep[1, 1] = 60f * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 80f;
        labObj.labRongQi.QDStep[2, 1] = 90f * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 75f;
        labObj.labRongQi.QDStep[3, 1] = 98f * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 70f;
        labObj.labRongQi.QDStep[4, 1] = 80f * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 75f;
        labObj.labRongQi.QDStep[5, 1] = 80f * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0f;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;

        labObj.labRongQi.qingDaoPoint = new Vector3(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);


        // The rows are symmetric about the zero middle row, and column 1 is scaled by
        // initMeshScaleX, so the outer rows give -0.00575 and 0.00575.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = -0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = 0.0115f * initMeshScaleX;

        labObj.labRongQi.SQXb2 = 0.2f;

        // Called only after every labRongQi table above has been filled.
        this.labObj.labRongQi.CreatInitMesh(true, true, true);

        LabRongQi.initGasDX(labObj.chemContainer);

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        Lab3D.UpdateLinkTos(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Each frame updates links through Lab3D, adjusts the transform for links, then corrects
    /// position and velocity. The property refresh runs at both ends of the pass, so the second
    /// call follows the corrected state.
    /// </summary>
    void Update()
    {
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {

    }

    public void UpdateLinkToPropertys()
    {

    }

    public void UpdateTransFormForLink()
    {

    }

}
