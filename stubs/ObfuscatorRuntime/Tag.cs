// Stand-in for the obfuscator's Tag holder of hidden names that the program reads as named
// constants. No twin file names a key for these places, so each member answers with its own
// name as text.
public static class Tag
{
    public static string Tag_BeiDing => nameof(Tag_BeiDing);
    public static string Tag_Key => nameof(Tag_Key);
}
