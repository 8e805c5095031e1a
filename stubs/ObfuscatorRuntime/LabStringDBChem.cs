// Stand-in for the obfuscator's LabStringDBChem holder of hidden link and dialog names. No twin
// file names a key for these places, so each member answers with its own name as text.
public static class LabStringDBChem
{
    public static string s_QingDaoBottom => nameof(s_QingDaoBottom);
    public static string s_ShiGuan => nameof(s_ShiGuan);
    public static string s_NaCl => nameof(s_NaCl);
    public static string s_RongQiBottom => nameof(s_RongQiBottom);
}
