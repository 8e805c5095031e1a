// Stand-in for ResString, the holder of the program's named text constants, which is not shipped.
// No file names a hidden-strings key for these, so each constant is its own name as text.
public static class ResString
{
    public const string sFennerelDianAChildNameStartsWith = nameof(sFennerelDianAChildNameStartsWith);
    public const string sFennerelDianBChildNameStartsWith = nameof(sFennerelDianBChildNameStartsWith);
    public const string sFloorName = nameof(sFloorName);
    public const string sGasMeshChildNameStartsWith = nameof(sGasMeshChildNameStartsWith);
    public const string sLabelObjGuanSW = nameof(sLabelObjGuanSW);
    public const string sLabelObjNameNO = nameof(sLabelObjNameNO);
    public const string sLayerNameInPacker = nameof(sLayerNameInPacker);
    public const string sLayerNameLabObject = nameof(sLayerNameLabObject);
    public const string sLiquidMeshChildNameStartsWith = nameof(sLiquidMeshChildNameStartsWith);
    public const string sMenuLiquidTuiChu = nameof(sMenuLiquidTuiChu);
    public const string sMenuPrefixFennerelDian = nameof(sMenuPrefixFennerelDian);
    public const string sMenuPrefixQiPao = nameof(sMenuPrefixQiPao);
    public const string sMenuSolidTuiChu = nameof(sMenuSolidTuiChu);
    public const string sNameTypeGuan = nameof(sNameTypeGuan);
    public const string sNameTypeLouDou = nameof(sNameTypeLouDou);
    public const string sNameTypeZhiLiu = nameof(sNameTypeZhiLiu);
    public const string sPrefabBoTongGuan = nameof(sPrefabBoTongGuan);
    public const string sPrefabShuiDi = nameof(sPrefabShuiDi);
    public const string sQiPaoAChildNameStartsWith = nameof(sQiPaoAChildNameStartsWith);
    public const string sQiPaoBChildNameStartsWith = nameof(sQiPaoBChildNameStartsWith);
    public const string sSettingDialogNameDiDingGuan = nameof(sSettingDialogNameDiDingGuan);
    public const string sSlider_VRChildNameStartsWith = nameof(sSlider_VRChildNameStartsWith);
    public const string sSolidFenMoChildNameStartsWith = nameof(sSolidFenMoChildNameStartsWith);
    public const string sSolidKeLiChildNameStartsWith = nameof(sSolidKeLiChildNameStartsWith);
    public const string sSolidMeshChildNameStartsWith = nameof(sSolidMeshChildNameStartsWith);
}
