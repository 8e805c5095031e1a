// Stand-in for ChemMgr, the obfuscator's holder of named chemical constants. It holds no table:
// each member answers with its own name as text.
public static class ChemMgr
{
    public static string _Cu { get { return "_Cu"; } }
    public static string _Zn { get { return "_Zn"; } }
    public static string _H2 { get { return "_H2"; } }
    public static string _H2SO4 { get { return "_H2SO4"; } }
}
