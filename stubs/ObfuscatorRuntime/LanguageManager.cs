// Stand-ins for the program's language lookups (LanguageManager, LanguageMan), which turn a text key
// into the text of the chosen language. They hold no table: each answers with its key unchanged.
public class LanguageManager
{
    public static string GetLocalLanguageTxt(string key)
    {
        return key;
    }
}

public static class LanguageMan
{
    public static string GetText(string key)
    {
        return key;
    }
}
