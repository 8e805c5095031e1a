// Stand-in for the obfuscator's runtime that the program calls by name. It holds no string table
// and decodes nothing: the hidden-strings call answers with its key as decimal text, and the
// start-up call does nothing.
namespace JLSGUbWRWlHBPFk832
{
    public static class sIUofD4GjFdvBpIyHZ
    {
        public static string AiVF0Wc6T(int key)
        {
            return key.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace mVjiDBJbRPt2wl7USA
{
    public static class UNrqlvEiaD5r6WCLZt
    {
        public static void Hi9OMtYz1wC8b()
        {
        }
    }
}
