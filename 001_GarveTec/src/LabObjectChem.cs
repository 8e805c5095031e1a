using UnityEngine;

/// <summary>
/// 化学专用的烧杯
/// </summary>
public class LabObjectChem:LabObject
{
    public GameObject gmeLiuShui;
    public LabRongQi labRongQi;
    public ChemContainer chemContainer;
    public Vector3 oldPosition;        //上次检查时的位置，移动后要重画
    public Vector3 oldEulerAngles;     //上次检查时的转角
    public const string gmeType_TieGuanJia = "TieGuanJia";      //铁管夹的物体名开头
    public const string gmeType_JieGuanDang = "JieGuanDang";    //接管挡的物体名开头

    /// <summary>
    /// Writes the container's chemicals first, then the vessel state; SubLoad must read in this
    /// same order or the stream falls out of step.
    /// </summary>
    public override void SubSave(System.IO.BinaryWriter bw)
    {
        chemContainer.Save(bw);
        labRongQi.Save(bw);
    }

    /// <summary>
    /// Reads the chemicals before the vessel state, mirroring SubSave.
    /// </summary>
    public override void SubLoad(System.IO.BinaryReader br)
    {
        chemContainer.Load(br);
        labRongQi.Load(br);
    }

    /// <summary>
    /// Throws InvalidCastException if from is not a LabObjectChem.
    /// </summary>
    public override void SubCopy(LabObject from)
    {
        // Copies the chemicals into this beaker's own ChemContainer, so each beaker keeps a
        // separate container, as labRongQi only has its fields copied.
        chemContainer.Copy(((LabObjectChem)from).chemContainer);
        // Copies the vessel's tilt, pouring, shaking and overflow state field by field onto this
        // beaker's own labRongQi.
        labRongQi.forceDeg = ((LabObjectChem)from).labRongQi.forceDeg;
        labRongQi.isDaoZhi = ((LabObjectChem)from).labRongQi.isDaoZhi;
        labRongQi.isFaMenOpen = ((LabObjectChem)from).labRongQi.isFaMenOpen;
        labRongQi.minRadZD = ((LabObjectChem)from).labRongQi.minRadZD;
        labRongQi.boolZD = ((LabObjectChem)from).labRongQi.boolZD;
        labRongQi.maxRadZD = ((LabObjectChem)from).labRongQi.maxRadZD;
        labRongQi.isZhenDang = ((LabObjectChem)from).labRongQi.isZhenDang;
        labRongQi.speedZD = ((LabObjectChem)from).labRongQi.speedZD;
        labRongQi.currentRadZD = ((LabObjectChem)from).labRongQi.currentRadZD;
        labRongQi.yRongQi = ((LabObjectChem)from).labRongQi.yRongQi;
        labRongQi.yBottomQD = ((LabObjectChem)from).labRongQi.yBottomQD;
        labRongQi.isReDrawAll = ((LabObjectChem)from).labRongQi.isReDrawAll;
        labRongQi.isForceDeg = ((LabObjectChem)from).labRongQi.isForceDeg;
        labRongQi.speedXiShuQD = ((LabObjectChem)from).labRongQi.speedXiShuQD;
        labRongQi.isJiaoBan = ((LabObjectChem)from).labRongQi.isJiaoBan;
        labRongQi.isYiChu = ((LabObjectChem)from).labRongQi.isYiChu;
        labRongQi.lifeTimeZD = ((LabObjectChem)from).labRongQi.lifeTimeZD;
        labRongQi.oldQingDaoDeg = ((LabObjectChem)from).labRongQi.oldQingDaoDeg;
        labRongQi.maxHeightQD = ((LabObjectChem)from).labRongQi.maxHeightQD;
        labRongQi.isQingDao = ((LabObjectChem)from).labRongQi.isQingDao;
        labRongQi.isDaoZhiAndInWater = ((LabObjectChem)from).labRongQi.isDaoZhiAndInWater;
    }

    /// <summary>
    /// A new chemistry object comes with its own empty chemical container and vessel, each pointing
    /// back at it; the apparatus fill them in Awake and Start.
    /// </summary>
    public LabObjectChem()
    {
        chemContainer = new ChemContainer();
        chemContainer.labObj = this;
        labRongQi = new LabRongQi();
        labRongQi.labObj = this;
    }
}
