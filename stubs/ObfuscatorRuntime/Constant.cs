// Stand-in for Constant, the holder of the program's chemical names, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
public static class Constant
{
    public const string QiYPName_HUOXIN = nameof(QiYPName_HUOXIN);
}
