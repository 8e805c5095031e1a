// Stand-in for the obfuscator's encoded-literal call OLUIJJOJHDRNIHLKHYP.ILUINP("..."): it decodes
// nothing and answers with its argument unchanged.
public static class OLUIJJOJHDRNIHLKHYP
{
    public static string ILUINP(string text)
    {
        return text;
    }
}
