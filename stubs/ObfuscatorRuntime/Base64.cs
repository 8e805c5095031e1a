// Stand-in for the obfuscator's Base64.DecodeBase64 literal decoder that the program calls with an
// encoded literal. It decodes nothing: the literal is returned unchanged.
public static class Base64
{
    public static string DecodeBase64(string encoded)
    {
        return encoded;
    }
}
