/*
 * Builds a free-standing lab object, registers it in Lab3D.labObjs, and keeps its meshes, particle
 * system and in-parent flags in step with an optional parent lab object. Awake looks up the child
 * objects and, unless a load is in progress, creates and registers a LabObjectChem. Start fills
 * that object's labRongQi height tables, builds the initial mesh and wires up the particle system.
 * Each frame, Update redraws through labRongQi and recomputes the in-parent flags, and LateUpdate
 * corrects the particle system against the parent. Start, Update and LateUpdate all read the
 * shared labObj, so it must be set before Start runs.
 */
using UnityEngine;

public class _FreeObjectForQiPu_S : MonoBehaviour
{
    GameObject gmeBody;
    private string mlType;

    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from the children whose names start with "solidMesh0" through
    /// "solidMesh9".
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    GameObject gmePSQiPaoTypeA;

    /// <summary>
    /// Body x-scale divided by 6.30, so a body x-scale of 6.3 gives 1. Every height in Start is
    /// multiplied by this value.
    /// </summary>
    private float initMeshScale;
    public LabObjectChem labObj;

    #region Unity

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void Awake()
{
        // The body is looked up under the parent transform, not under this object, so this object
        // must have a parent when Awake runs.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject.transform.parent.gameObject, "body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "psQiPaoTypeA");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "solidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "solidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int j = 0; j < 10; j++)
        {
            gmeSolidMeshKeLi[j] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "solidMesh" + j);
        }
        // Parsed in Start as the capacity scale for the HVStep volumes.
        mlType = "75";
        initMeshScale = gmeBody.transform.localScale.x / 6.30f;

        // While loading, no LabObjectChem is created or registered here. The public labObj field
        // must then be assigned before Start, which dereferences it.
        if (Lab3D.isLoading)
        {
            return;
        }

        labObj = new LabObjectChem();
        // Reads the shared counter and then increments it. With the counter at 4, the name becomes
        // "qiPu4" and the counter becomes 5.
        base.gameObject.name = "qiPu" + Lab3D.ObjNameNO++;
        labObj.gmeObj = base.gameObject;
        labObj.name = base.gameObject.name;
        labObj.showName = labObj.name;
        labObj.parentName = "";
        labObj.prefabName = "";
        labObj.isFreeObject = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isMenuEnable = false;
        labObj.settingDialogName = "";

        Lab3D.labObjs.Add(labObj);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void Start()
{
        // HRCount must match the 23 rows written below, because HRStep is sized from it.
        labObj.labRongQi.HRCount = 23;
        labObj.labRongQi.degStep = 6.0f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        float unitCapacity = 0.0003f;
        // Every first column has unitHeight subtracted, so row 0 works out to 0.07684*s -
        // 0.07684*s = 0, and the later rows are offsets above it.
        float unitHeight = 0.07684f * initMeshScale;
        labObj.labRongQi.HRStep[0, 0] = 0.07684f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[0, 1] = 0.01523f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.07771f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[1, 1] = 0.01687f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.07879f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[2, 1] = 0.01922f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.08017f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[3, 1] = 0.02157f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.08242f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[4, 1] = 0.02459f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.08498f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[5, 1] = 0.02745f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.08825f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[6, 1] = 0.03016f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.09096f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[7, 1] = 0.03185f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.09500f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[8, 1] = 0.03364f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.10006f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[9, 1] = 0.03461f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[10, 0] = 0.10512f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[10, 1] = 0.03451f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[11, 0] = 0.10977f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[11, 1] = 0.03374f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[12, 0] = 0.11279f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[12, 1] = 0.03302f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[13, 0] = 0.11631f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[13, 1] = 0.03216f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[14, 0] = 0.12035f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[14, 1] = 0.03068f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[15, 0] = 0.12786f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[15, 1] = 0.02674f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[16, 0] = 0.13339f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[16, 1] = 0.02127f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[17, 0] = 0.13942f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[17, 1] = 0.01529f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[18, 0] = 0.16828f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[18, 1] = 0.01920f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[19, 0] = 0.16912f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[19, 1] = 0.01948f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[20, 0] = 0.16990f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[20, 1] = 0.02021f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[21, 0] = 0.17157f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[21, 1] = 0.02094f * initMeshScale - unitCapacity * initMeshScale;
        labObj.labRongQi.HRStep[22, 0] = 0.17519f * initMeshScale - unitHeight;
        labObj.labRongQi.HRStep[22, 1] = 0.02183f * initMeshScale - unitCapacity * initMeshScale;
        // Runs only after all HRStep rows are filled, since the initial mesh is built from this
        // table.
        labObj.labRongQi.CreatInitMesh(true, true, true);
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0312f * initMeshScale;
        // With mlType "75" the three nonzero volumes are 100*75/250 = 30, 200*75/250 = 60 and
        // 500*75/250 = 150.
        labObj.labRongQi.HVStep[1, 1] = 100 * float.Parse(mlType) / 250;
        labObj.labRongQi.HVStep[2, 0] = 0.063f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 200 * float.Parse(mlType) / 250;
        labObj.labRongQi.HVStep[3, 0] = 0.15f * initMeshScale - unitHeight;
        labObj.labRongQi.HVStep[3, 1] = 500 * float.Parse(mlType) / 250;
        // Takes the last HVStep volume and multiplies it by 0.000001, so 150 becomes 0.00015.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        labObj.labRongQi.psSolidQiPaoPosition = new UnityEngine.Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new UnityEngine.Vector3(0, 0.001f, 0);
        // Unity's emission and shape module handles are read from this particle system, so it has
        // to be assigned before the next two lines.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<UnityEngine.ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        // The particle system starts stopped.
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.chemContainer.isInParentGas = true;
        labObj.chemContainer.isInParentLiquid = false;
        labObj.chemContainer.isInParentSolid = false;

        // Calls Update once so the meshes and flags are drawn during setup, before the first
        // frame's Update.
        Update();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void LateUpdate()
{
        // Like Update, this skips the work when there is no parentLabObj.
        if (labObj.chemContainer.parentLabObj == null)
        {
            return;
        }
        // Converts the particle system's world position into the parent object's local space
        // before passing it to PSXiuZheng.
        UnityEngine.Vector3 psGmePos = labObj.chemContainer.parentLabObj.gmeObj.transform.InverseTransformPoint(
            gmePSQiPaoTypeA.transform.position);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao,
            labObj.chemContainer.parentLabObj, psGmePos, 0);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] void Update()
{
        // These locals are reset to null every frame and only receive whatever DrawAll and
        // DrawQiPao hand back by ref; nothing keeps them between frames.
        GameObject solidMeshA = null;
        GameObject solidMeshB = null;
        GameObject qiPaoMesh = null;
        labObj.labRongQi.DrawAll(labObj, ref solidMeshA, ref solidMeshB, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        // liquidV is forced to 1 after DrawAll and before DrawQiPao, so DrawQiPao always sees this
        // value whatever DrawAll left.
        labObj.labRongQi.liquidV = 1;
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref qiPaoMesh);
        // The gas flag is set to true and the solid flag to false on every frame; only the liquid
        // flag depends on position.
        labObj.chemContainer.isInParentGas = true;
        if (labObj.chemContainer.parentLabObj != null)
        {
            // The comparison is strict: with a parent liquidHeight of 0.05 and a local y of 0.03
            // the flag is true, and at equal values it is false. Without a parent, the flag keeps
            // its previous value, which is false from Start.
            if (labObj.chemContainer.parentLabObj.labRongQi.liquidHeight > base.gameObject.transform.localPosition.y)
            {
                labObj.chemContainer.isInParentLiquid = true;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
        }
        labObj.chemContainer.isInParentSolid = false;
    }

    public void UpdateLinkByPropertys(){}
    public void UpdateLinkToPropertys(){}
    public void UpdateTransFormForLink(){}
    #endregion
}
