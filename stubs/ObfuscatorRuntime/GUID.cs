// Stand-in for GUID, the holder of the program's layer and tag names, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
public static class GUID
{
    public const string TagCaiJIa = nameof(TagCaiJIa);
    public const string TagCentralPoint = nameof(TagCentralPoint);
    public const string TagChang_JiaZi_Left = nameof(TagChang_JiaZi_Left);
    public const string TagChang_JiaZi_Right = nameof(TagChang_JiaZi_Right);
    public const string TagChang_XuanXiaShow = nameof(TagChang_XuanXiaShow);
    public const string TagGaiZi = nameof(TagGaiZi);
    public const string TagLiuChengQiXie = nameof(TagLiuChengQiXie);
    public const string TagLiuChengQiXie_Kou = nameof(TagLiuChengQiXie_Kou);
    public const string TagPingJing = nameof(TagPingJing);
    public const string TagResUse = nameof(TagResUse);
    public const string TagShape = nameof(TagShape);
    public const string TagShiGuan = nameof(TagShiGuan);
    public const string TagShiGuanJiao_Nei = nameof(TagShiGuanJiao_Nei);
    public const string TagShiLeiTu = nameof(TagShiLeiTu);
    public const string TagShiYanTaiMian = nameof(TagShiYanTaiMian);
    public const string TagShiYuanPingJing = nameof(TagShiYuanPingJing);
}
