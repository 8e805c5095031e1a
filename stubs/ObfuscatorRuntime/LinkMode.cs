// Stand-in for LinkMode, the holder of the program's link type names, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
public static class LinkMode
{
    public const string LinkType_Create = nameof(LinkType_Create);
    public const string LinkType_DaoGuan = nameof(LinkType_DaoGuan);
    public const string LinkType_JiaZi = nameof(LinkType_JiaZi);
    public const string LinkType_JiuJingDeng = nameof(LinkType_JiuJingDeng);
    public const string LinkType_PaoYangMin = nameof(LinkType_PaoYangMin);
    public const string LinkType_SaiZi = nameof(LinkType_SaiZi);
    public const string LinkType_ShiGuan = nameof(LinkType_ShiGuan);
    public const string LinkType_TieJia = nameof(LinkType_TieJia);
}
