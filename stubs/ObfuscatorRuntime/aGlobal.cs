// Stand-in for aGlobal, a holder of the program's named text constants, which is not shipped.
// No file names a hidden-strings key for it, so the constant is its own name as text.
public static class aGlobal
{
    public const string SelectLayerName = nameof(SelectLayerName);
}
