// Stand-in for the obfuscator's holder of named string constants (StringConfig.x). It holds no
// table: each member answers with its own name as text.
public static class StringConfig
{
    public static string MuTiao => nameof(MuTiao);
}
