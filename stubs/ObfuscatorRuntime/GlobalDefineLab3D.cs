// Stand-in for GlobalDefineLab3D, the holder of the program's named text constants, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
public static class GlobalDefineLab3D
{
    public const string CHUI_DAO_S = nameof(CHUI_DAO_S);
    public const string DA_KAI_LOU_DOU_FA_MEN = nameof(DA_KAI_LOU_DOU_FA_MEN);
    public const string GUAN_BI_LOU_DOU_FA_MEN = nameof(GUAN_BI_LOU_DOU_FA_MEN);
    public const string JING_ZHI_S = nameof(JING_ZHI_S);
    public const string LAB_TOOL_BEAKER = nameof(LAB_TOOL_BEAKER);
    public const string LAB_TOOL_FUNNEL = nameof(LAB_TOOL_FUNNEL);
    public const string LAB_TOOL_LVZHI = nameof(LAB_TOOL_LVZHI);
    public const string LIU_JIN = nameof(LIU_JIN);
    public const string LOU_DOU = nameof(LOU_DOU);
    public const string PREFAB_LOU_DOU = nameof(PREFAB_LOU_DOU);
    public const string QING_DAO = nameof(QING_DAO);
    public const string YP_S_1 = nameof(YP_S_1);
    public const string type_MenPan = nameof(type_MenPan);
    public const string type_NaoKou = nameof(type_NaoKou);
    public const string type_NaoShao = nameof(type_NaoShao);
    public const string type_TieJiaTai = nameof(type_TieJiaTai);
    public const string type_TieQuan = nameof(type_TieQuan);
}
