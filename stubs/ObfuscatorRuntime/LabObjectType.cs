// Stand-in for the obfuscator's LabObjectType holder of hidden names that the program reads as named
// constants. No twin file names a key for these places, so each member answers with its own
// name as text.
public static class LabObjectType
{
    public static string Box => nameof(Box);
}
