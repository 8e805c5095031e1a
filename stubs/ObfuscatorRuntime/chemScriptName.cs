// Stand-in for the obfuscator's chemScriptName holder of hidden names that the program reads as named
// constants. No twin file names a key for these places, so each member answers with its own
// name as text.
public static class chemScriptName
{
    public static string N2 => nameof(N2);
}
