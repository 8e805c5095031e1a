// Stand-in for the obfuscator's ChemConst holder of hidden chemical names. No twin file names a
// key for these places, so each member answers with its own name as text.
public static class ChemConst
{
    public static string yp_CO2_symbol => nameof(yp_CO2_symbol);
    public static string yp_H2O_symbol => nameof(yp_H2O_symbol);
    public static string yp_Ca_OH_2_symbol => nameof(yp_Ca_OH_2_symbol);
    public static string YP_ShuiYang => nameof(YP_ShuiYang);
    public static string YP_ShuiZhengQi => nameof(YP_ShuiZhengQi);
    public static string yp_name_XiMeng => nameof(yp_name_XiMeng);
    public static string yp_name_NH4ClSoild => nameof(yp_name_NH4ClSoild);
    public static string yp_name_NH3H2O => nameof(yp_name_NH3H2O);
}
