// Stand-in for the obfuscator's named-constant holder StaticTag. No twin file names a key for StaticTag.TAG_TC,
// so the member answers with its own name as text.
public static class StaticTag
{
    public static string TAG_TC => nameof(TAG_TC);
}
