// Stand-in for the obfuscator's JiaMiTools.ASCII85 literal decoder that the program calls with an
// encoded literal. It decodes nothing: the literal is returned unchanged.
namespace JiaMiTools
{
    public static class ASCII85
    {
        public static string Decode(string encoded)
        {
            return encoded;
        }
    }
}
