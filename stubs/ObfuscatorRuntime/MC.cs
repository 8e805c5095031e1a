// Stand-in for the obfuscator's named-constant holder MC. No twin file names a key for MC.APP_VERSION,
// so the member answers with its own name as text.
public static class MC
{
    public static string APP_VERSION => nameof(APP_VERSION);
}
