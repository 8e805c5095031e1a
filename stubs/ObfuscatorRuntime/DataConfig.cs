// Stand-in for DataConfig, the holder of the program's node and chemical names, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
public static class DataConfig
{
    public const string Drug_AirBT = nameof(Drug_AirBT);
    public const string Drug_LZYD = nameof(Drug_LZYD);
    public const string Drug_Shiying = nameof(Drug_Shiying);
    public const string SW_Angle = nameof(SW_Angle);
    public const string SW_Default = nameof(SW_Default);
    public const string SW_Dingyi = nameof(SW_Dingyi);
    public const string SW_LContainer = nameof(SW_LContainer);
    public const string SW_PengChuBiLv = nameof(SW_PengChuBiLv);
    public const string SW_Point = nameof(SW_Point);
    public const string SW_Position = nameof(SW_Position);
    public const string SW_PropertyAndExamples = nameof(SW_PropertyAndExamples);
    public const string SW_ShaZi = nameof(SW_ShaZi);
    public const string SW_XiTongYouXiao = nameof(SW_XiTongYouXiao);
    public const string SW_bukejian = nameof(SW_bukejian);
    public const string SW_chm_zenvano_58_LvZhi_2 = nameof(SW_chm_zenvano_58_LvZhi_2);
    public const string SW_fenmo = nameof(SW_fenmo);
    public const string SW_hyo58_h1_n_5 = nameof(SW_hyo58_h1_n_5);
    public const string SW_hyo58_h1_n_7 = nameof(SW_hyo58_h1_n_7);
    public const string SW_hyo58_h1_n_8 = nameof(SW_hyo58_h1_n_8);
    public const string SW_hyo58_h1_n_9 = nameof(SW_hyo58_h1_n_9);
    public const string SW_hyo58_h1_xd = nameof(SW_hyo58_h1_xd);
    public const string SW_renwu = nameof(SW_renwu);
    public const string SW_xiaoZhi = nameof(SW_xiaoZhi);
}
