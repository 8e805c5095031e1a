// Stand-in for the obfuscator's Chemistry holder of hidden names that the program reads as named
// constants. No twin file names a key for these places, so each member answers with its own
// name as text.
public static class Chemistry
{
    public static class mlMolNames
    {
        public static string Cu => nameof(Cu);
    }
}
