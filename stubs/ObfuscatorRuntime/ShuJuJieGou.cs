// Stand-in for ShuJuJieGou, a holder of the program's named text constants, which is not shipped.
// No file names a hidden-strings key for these, so each constant is its own name as text.
public static class ShuJuJieGou
{
    public const string StrLayTrigger = nameof(StrLayTrigger);
    public const string STRLAYFORBUTTON_CHEM = nameof(STRLAYFORBUTTON_CHEM);
}
