// Stand-in for the obfuscator's named-constant holder H3Data. No twin file names a key for H3Data.ResourcesPath,
// so the member answers with its own name as text.
public static class H3Data
{
    public static string ResourcesPath => nameof(ResourcesPath);
}
