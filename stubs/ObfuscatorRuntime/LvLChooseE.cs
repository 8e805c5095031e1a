// Stand-in for the obfuscator's named-constant holder LvLChooseE. No twin file names a key for LvLChooseE.cc,
// so the member answers with its own name as text.
public static class LvLChooseE
{
    public static string cc => nameof(cc);
}
