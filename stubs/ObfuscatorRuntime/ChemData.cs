// Stand-in for ChemData, the obfuscator's holder of named chemical constants. It holds no table:
// each member answers with its own name as text.
public static class ChemData
{
    public static string HCl { get { return "HCl"; } }
    public static string H2O { get { return "H2O"; } }
    public static string CuSO4 { get { return "CuSO4"; } }
    public static string FenTai { get { return "FenTai"; } }
}
