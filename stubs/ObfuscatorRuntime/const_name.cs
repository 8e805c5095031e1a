// Stand-in for the obfuscator's const_name holder of hidden names that the program reads as named
// constants. No twin file names a key for these places, so each member answers with its own
// name as text.
public static class const_name
{
    public static string YZ => nameof(YZ);
    public static string cu => nameof(cu);
}
