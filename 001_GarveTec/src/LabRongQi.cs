/*
 * Holds the geometry, drawing state and flags of one lab vessel, and redraws its contents and its
 * tilt. DrawAll draws liquid, then gas, then solid. The pour angle returned by the liquid step
 * goes to the gas and solid steps and then drives the vessel's rotation. Each rotation first
 * undoes the angle kept in oldQingDaoDeg, so tilts replace each other rather than add up.
 * DrawZhengQi turns the steam produced by the container's reactions into playing or stopping a
 * particle system. The CreatInitMesh methods build initMesh from the HRStep profile.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public partial class LabRongQi : MonoBehaviour
{
    public LabObjectChem labObj;
    public LabObjectChem parentLabObj;
    public float fRongQi_y;
    /// <summary>
    /// Profile table passed with HRCount and degStep to the LabMesh builders in CreatInitMesh and
    /// CreatInitMeshShaoBei, whose result replaces initMesh.
    /// </summary>
    public float[,] HRStep;
    public int HRCount;
    public float degStep;
    public Mesh initMesh;

    public float[,] HVStep;
    public int HVCount;

    //manage the qingdao for the 量筒
    public float[,] QDStep;
    public int QDCount;
    /// <summary>
    /// Tilt last applied to the vessel transform by DrawAll; the next call rotates back by it
    /// before applying the new angle.
    /// </summary>
    public float oldQingDaoDeg;
    public float[,] QDSolidStep;
    public int QDSolidCount;
    public float daoGuanAxisR;
    // Vessel-local points set by each apparatus: the pipe-end axis range, the liquid cut plane
    // (and its empty-vessel default), the pour pivot and the particle emitter positions.
    public Vector3 daoGuanAxisMin;
    public Vector3 daoGuanAxisMax;
    public Vector3 cutPlanePosition;
    public Vector3 initCutPlanePosition;
    public Vector3 qingDaoPoint;
    public Vector3 psSolidQiPaoPosition;
    public Vector3 psLiquidQiPaoPosition;
    public Vector3 psFennerelDianTypeAPosition;
    public Vector3 psFennerelDianTypeBPosition;

    //for DrawLiquid()
    public float liquidV;
    public float oldLiquidV;

    public float liquidHeight;
    public Color liquidColor;
    public Color oldLiquidColor;
    public Color gasColor;
    public Color oldGasColor;
    bool isRedrawGas;

    //for DrawSolid
    public bool isNeedInitSolid;//for demoActivity007, is true for drawasolidMesh, shenkouchi;
    public float SQXb2;//本参数用来判断烧杯中的粉末相当于在 烧瓶中高度，使得各化学物质均有自己的mesh，若SQXb2过大则使用侧视图。
    Mesh initSolidMeshFM = new Mesh();
    public int randomIndexFM;//these are used in DrawNSymbol
    /// <summary>
    /// Ten granule meshes, matching the ten slots of randomIndexKL and the ten-entry solidKL arrays
    /// below.
    /// </summary>
    Mesh[] initSolidMeshKL = { new Mesh(), new Mesh(), new Mesh(), new Mesh(), new Mesh(), new Mesh(), new Mesh(), new Mesh(), new Mesh(), new Mesh() };
    public int[] randomIndexKL = new int[10];

    float solidFMTiJi;
    float oldSolidFMTiJi;
    int[] solidKLIndex = new int[10];
    int[] oldSolidKLIndex = new int[10];
    string[] solidKLSymbol = new string[10];
    string[] oldSolidKLSymbol = new string[10];

    float[] solidKLTiJi = new float[10];
    float[] oldSolidKLTiJi = new float[10];

    int solidKLCount;
    int oldSolidKLCount;

    float fInitHeight;
    public float solidV;
    float oldSolidV;

    Color solidFMColor;
    Color oldSolidFMColor;

    public bool isReDrawSolid;

    int oldFrameCount;

    //for fennerelDian particle system;
    public ParticleSystem psSolidQiPao;
    public ParticleSystem.EmissionModule emSolidQiPao;
    public ParticleSystem.ShapeModule shapeSolidQiPao;
    public float psSolidQiPaoInitR;
    public float psSolidQiPaoR;
    public float psSolidQiPaoXPianYi;

    public ParticleSystem psLiquidQiPao;
    public ParticleSystem.EmissionModule emLiquidQiPao;
    public ParticleSystem.ShapeModule shapeLiquidQiPao;
    public float psLiquidQiPaoH;

    public ParticleSystem psFennerelDianTypeA;
    public ParticleSystem.EmissionModule emFennerelDianTypeA;
    public ParticleSystem.ShapeModule shapeFennerelDianTypeA;

    public ParticleSystem psFennerelDianTypeB;
    public ParticleSystem.EmissionModule emFennerelDianTypeB;
    public ParticleSystem.ShapeModule shapeFennerelDianTypeB;

    public float psFennerelDianTypeAR;
    public float psFennerelDianTypeBR;
    public float psFennerelDianTypeAXPianYi;
    public float psFennerelDianTypeBXPianYi;

    //used to record the color of the particle system's  particle;
    int[] psReducePSCountA = new int[300];
    Color[] psReducePSColorA = new Color[300];

    int[] psReducePSCountB = new int[300];
    Color[] psReducePSColorB = new Color[300];

    int emitCountFennerelDianA;
    int reduceCountFennerelDianA;

    int emitCountFennerelDianB;
    int reduceCountFennerelDianB;

    int psReduceCountA;
    int psReduceCountB;

    int QingDaoType;//0:isSolid, 1:isYeTi
    bool isQingDaoYeTi;
    LabObjectChem labQingDaoToObj;


    public bool isBeingQD;
    //for fennerelDian temperature
    public bool isZhenDang;
    public bool isJiaoBan;
    public float speedZD;
    public float minRadZD;
    public float maxRadZD;
    public float currentRadZD;
    public float lifeTimeZD;
    public bool boolZD;

    public bool isDaoZhi;
    public bool isDaoZhiAndInWater;

    public bool isQingDao;
    public bool isForceDeg;
    public float forceDeg;
    public bool isReDrawAll;
    public bool isYiChu;

    //for cylinder open fa men;
    public bool isFaMenOpen;
    public float yRongQi;
    public float yBottomQD;
    public float maxHeightQD;
    public float speedXiShuQD;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CreatInitMesh(bool isAroud, bool isTop, bool isBottom)
    {
        initMesh = LabMesh.CreatMesh(HRCount, degStep, HRStep, isAroud, isTop, isBottom);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CreatInitMeshShaoBei(bool isAroud, bool isTop, bool isBottom, float initMeshScale)
    {
        initMesh = LabMesh.CreatMeshShaoBei(HRCount, degStep, HRStep, isAroud, isTop, isBottom, initMeshScale);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DrawZhengQi(ParticleSystem ps)
    {

        bool boolZhengQiBegin = false;
        float fZhengQiTijiTimes = 0;

        // Sums the per-second amount of steam over every reaction record: last step's moles times
        // the product's coefficient, divided by the frame time. Only the first steam product of
        // each record counts.
        foreach (var fc in labObj.chemContainer.fcs)
        {
            for (int i = 0; i < fc.productCount; i++)
            {
                if (fc.strProduct[i] == "zqh2o")
                {
                    fZhengQiTijiTimes += fc.fLastMol * fc.iProduct[i] / Time.deltaTime;
                    break;
                }
            }
        }

        //change color of the gmeZhengQi;
        if (fZhengQiTijiTimes > 0.0001f)
        {
            // The tint is set only when the system starts, so later rate changes do not recolour a
            // system that is already playing.
            if (!ps.isPlaying)
            {
                Color colorO = ps.GetComponent<Renderer>().material.GetColor("_TintColor");

                // Alpha grows linearly and is 0.24 at a rate of 0.0005; a rate of 0.002 gives
                // 0.96, which the clamp caps at 0.5.
                float colorIo = 0.24f * fZhengQiTijiTimes / 0.0005f;

                if (colorIo > 0.5f)
                    colorIo = 0.5f;

                ps.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(colorO.r, colorO.g, colorO.b, colorIo));

                ps.Play();
            }

            boolZhengQiBegin = true;
        }
        else if (boolZhengQiBegin == false)
        {
            // The flag is local and still false here, so the system stops whenever the rate is at
            // or below the threshold.
            ps.Stop();
        }
    }

    //this function is called when user make any change to the 容器
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DrawAll(LabObjectChem labObj, ref GameObject gmeLiquidMesh, ref GameObject gmeGasMesh,
        ref GameObject gmeSolidMeshFenMo, ref GameObject[] gmeSolidMeshKeLi)
    {
        float QingDaoDeg = 0;
        int isForceGutiBaoliu = 0;
        Vector3 worldCenter;
        Vector3 localCenter = new Vector3(0, 0, 0);

        //a simple way for xiaochi, 
        psSolidQiPaoXPianYi = 0;
        psSolidQiPaoR = psSolidQiPaoInitR;
        psFennerelDianTypeAXPianYi = 0;

        QingDaoDeg = 0;
        // Without a liquid mesh the angle stays 0, so the gas and solid steps get 0 and any
        // current tilt is undone below.
        if (gmeLiquidMesh != null)
        {
            // DrawLiquid runs first because its returned pour angle feeds the gas and solid
            // drawing and the rotation below.
            QingDaoDeg = DrawLiquid(labObj.chemContainer, ref gmeLiquidMesh, isQingDao, isForceDeg, forceDeg);
            psLiquidQiPaoH = liquidHeight;
        }

        //here we need add the functions for special containers. 
        if (labObj.name.StartsWith("fengkou"))
            DrawGasYZBLG(labObj.chemContainer, ref gmeGasMesh);
        else
            DrawGas(labObj.chemContainer, ref gmeGasMesh, QingDaoDeg);

        // The flag passed to DrawSolid is 1 for fengkou vessels, and for a bottle being poured
        // while its total solid volume is under 9. Otherwise it is 0.
        if (labObj.name.StartsWith("fengkou"))
            isForceGutiBaoliu = 1;
        else if (labObj.name.StartsWith("bottle") && labObj.labRongQi.isQingDao && labObj.chemContainer.all_guti_tiji < 9f)
            isForceGutiBaoliu = 1;

        DrawSolid(labObj.chemContainer, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi, QingDaoDeg, isForceGutiBaoliu);

        // With a forced angle no rotation happens here, and oldQingDaoDeg keeps its earlier value.
        if (!isForceDeg)
        {
            //placepoint 指玻璃仪器中心点，如管道转动中心点。容器和管道的转动中心点不同。
            if (labObj.name.StartsWith("fengkou"))
            {
                // Pivot on the vessel's local axis at half the pour point's height, converted to
                // world space.
                localCenter = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                worldCenter = labObj.gmeObj.transform.TransformPoint(localCenter);

                //to let the container rotate, we need to record the old rotate degree. 
                if (oldQingDaoDeg == 0)
                    labObj.gmeObj.transform.RotateAround(worldCenter, Vector3.forward, -oldQingDaoDeg);
                else
                    labObj.gmeObj.transform.RotateAround(worldCenter, Vector3.forward, -oldQingDaoDeg + labObj.intDates[0]);

                // Nonzero angles are offset by intDates[0] both when undone and when applied, so
                // the net turn is the angle minus the offset. With offset 10, tilting to 45
                // rotates by 35. A later call at 50 first rotates by -35 and then by 40, leaving
                // 40.
                if (isQingDao)
                {
                    if (QingDaoDeg == 0)
                        labObj.gmeObj.transform.RotateAround(worldCenter, Vector3.forward, QingDaoDeg);
                    else
                        labObj.gmeObj.transform.RotateAround(worldCenter, Vector3.forward, QingDaoDeg - labObj.intDates[0]);
                }
                else
                {
                    // When not pouring, the undo above leaves the vessel upright, and storing 0
                    // keeps the next undo from rotating it again.
                    QingDaoDeg = 0;
                }
            }
            else
            {
                // Other vessels pivot about qingDaoPoint around the world Z axis. The same world
                // point is used for the undo and the new tilt.
                Vector3 pointInWorld = labObj.gmeObj.transform.TransformPoint(qingDaoPoint);

                labObj.gmeObj.transform.RotateAround(pointInWorld, Vector3.forward, -oldQingDaoDeg);

                if (isQingDao)
                    labObj.gmeObj.transform.RotateAround(pointInWorld, Vector3.forward, QingDaoDeg);
                else
                    QingDaoDeg = 0;
            }

            // Recorded only after the rotation has been applied, so the next call undoes exactly
            // this angle.
            oldQingDaoDeg = QingDaoDeg;
        }

        // The redraw request is cleared after all three drawing steps have run.
        if (isReDrawAll == true)
        {
            isReDrawAll = false;
        }
    }
}
