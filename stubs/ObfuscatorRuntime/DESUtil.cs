// Stand-in for the obfuscator's DESUtil, whose DecryptDES turns an encoded literal back into
// the program's text. It holds no key and decodes nothing: it answers with its argument unchanged.
public static class DESUtil
{
    public static string DecryptDES(string text)
    {
        return text;
    }
}
