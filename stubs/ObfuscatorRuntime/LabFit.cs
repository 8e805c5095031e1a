// Stand-in for LabFit, the holder of the program's layer names, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
public static class LabFit
{
    public const string DropHandAndCR2 = nameof(DropHandAndCR2);
}
