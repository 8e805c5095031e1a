// Stand-in for the obfuscator's LocalizationManager, whose getStringByKey turns an encoded
// literal back into the program's text. It holds no table and decodes nothing: it answers with
// its argument unchanged.
public static class LocalizationManager
{
    public static string getStringByKey(string key)
    {
        return key;
    }
}
