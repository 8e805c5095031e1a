// Stand-in for the obfuscator's CalSheet holder of hidden names that the program reads as named
// constants. No twin file names a key for these places, so each member answers with its own
// name as text.
public static class CalSheet
{
    public static string GuiLiZAHISO => nameof(GuiLiZAHISO);
    public static string K_NaISO => nameof(K_NaISO);
}
