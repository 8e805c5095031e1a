// Stand-in for Lab3DDataType, the holder of the program's dialog and type names, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
public static class Lab3DDataType
{
    public const string DLG_SET_YAOPIN = nameof(DLG_SET_YAOPIN);
    public const string LABTOOLTYPE_STR = nameof(LABTOOLTYPE_STR);
}
