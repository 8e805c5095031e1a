/*
 * Sets up a lab container object and keeps its drawing and container flags current each frame.
 * Awake finds the child meshes and the particle emitter and, unless Lab3D.isLoading is set,
 * creates a LabObjectChem and adds it to Lab3D.labObjs. Start fills the container's profile
 * tables, builds the initial mesh, derives the maximum volume, wires up the emitter and then runs
 * Update once. Each frame, Update redraws the contents and bubbles through labRongQi and sets the
 * in-parent flags. LateUpdate then re-aligns the emitter relative to the parent container, if
 * there is one.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class FreeObjectForShiGuan : MonoBehaviour
{
    private GameObject gmeBody;

    private string mlType;


    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSQiPaoTypeA;

    /// <summary>
    /// Multiplier applied to each profile coordinate in Start; at 1 the tables hold the literal
    /// values.
    /// </summary>
    private float initMeshScale = 1f;

    public LabObjectChem labObj;
    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
    {
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "RQDeng1-250DMYPSQiPaoTypeA");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "RQDeng1-250DMYSolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "RQDeng1-250DMYSolidMeshFenMo");
        // Looks up children MYSolidKeli0 through MYSolidKeli9, one per slot of gmeSolidMeshKeLi.
        gmeSolidMeshKeLi = new GameObject[10];
        int num = 0;
        while (num < 10)
        {
            gmeSolidMeshKeLi[num] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "MYSolidKeli" + num);
            num++;
        }
        mlType = "250";
        // While loading, Awake creates nothing, so Start, Update and LateUpdate rely on labObj
        // already being assigned to this public field.
        if (!Lab3D.isLoading)
        {
            labObj = new LabObjectChem();
            // ObjNameNO is read and then incremented, so if it is 5 this object gets suffix 5 and
            // the next one gets 6; the same name goes into name and showName.
            base.gameObject.name = "实验容器-" + Lab3D.ObjNameNO++;
            labObj.gmeObj = base.gameObject;
            labObj.name = base.gameObject.name;
            labObj.showName = labObj.name;
            labObj.parentName = string.Empty;
            labObj.prefabName = string.Empty;
            labObj.isFreeObject = true;
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.isMenuEnable = false;
            labObj.settingDialogName = string.Empty;
            Lab3D.labObjs.Add(labObj);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
    {
        int num = 0;
        // HRStep is an HRCount by 2 table that must be filled before CreatInitMesh reads it; with
        // initMeshScale 1 its rows are (0, 0.0095) and (0.1, 0.0095).
        labObj.labRongQi.HRCount = 2;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[num, 0] = 0f * initMeshScale;
        labObj.labRongQi.HRStep[num, 1] = 0.0095f * initMeshScale;
        num++;
        labObj.labRongQi.HRStep[num, 0] = 0.1f * initMeshScale;
        labObj.labRongQi.HRStep[num, 1] = 0.0095f * initMeshScale;
        labObj.labRongQi.CreatInitMesh(true, true, true);
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        num = 0;
        labObj.labRongQi.HVStep[num, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[num, 1] = 0f;
        num++;
        labObj.labRongQi.HVStep[num, 0] = 0.095f * initMeshScale;
        // This value scales with mlType: for "250" it is 40 * 250 / 250 = 40.
        labObj.labRongQi.HVStep[num, 1] = 40f * float.Parse(mlType) / 250f;
        // fMaxV comes from the last HVStep row's second column times 0.000001, so 40 becomes
        // 0.00004.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        // The emitter's emission and shape modules are cached in labRongQi, and the system is
        // stopped right away.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.chemContainer.isInParentGas = true;
        labObj.chemContainer.isInParentLiquid = false;
        labObj.chemContainer.isInParentSolid = false;
        // Calling Update here draws the container once before the first regular Update.
        Update();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
    {
        // With no parent container there is no local space to convert into, so the emitter is left
        // untouched.
        if (labObj.chemContainer.parentLabObj == null)
        {
            return;
        }
        // The emitter's world position is expressed in the parent's local space and then passed to
        // PSXiuZheng with the parent and 0.
        Vector3 pS = labObj.chemContainer.parentLabObj.gmeObj.transform.InverseTransformPoint(gmePSQiPaoTypeA.transform.position);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj.chemContainer.parentLabObj, pS, 0);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
    {
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        // liquidV is forced to 1 after DrawAll and before DrawQiPao, so the bubble pass sees 1
        // every frame.
        labObj.labRongQi.liquidV = 1f;
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        // The gas flag is set true and the solid flag false every frame, whatever the position.
        labObj.chemContainer.isInParentGas = true;
        if (labObj.chemContainer.parentLabObj != null)
        {
            // The parent's liquidHeight is compared directly with this object's localPosition.y;
            // with no parent, isInParentLiquid keeps its last value, which Start sets to false.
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
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
    }
}
