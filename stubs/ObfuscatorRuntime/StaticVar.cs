// Stand-in for the obfuscator's StaticVar holder of hidden names that the program reads as named
// constants. No twin file names a key for these places, so each member answers with its own
// name as text.
public static class StaticVar
{
    public static string GetTime_Yan_Liu_Wei => nameof(GetTime_Yan_Liu_Wei);
    public static string GetTime_Yuan_Zi_Liang => nameof(GetTime_Yuan_Zi_Liang);
}
