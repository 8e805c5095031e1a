// Stand-in for the obfuscator's LabChem holder of hidden names that the program reads as named
// constants. No twin file names a key for these places, so each member answers with its own
// name as text.
public static class LabChem
{
    public static class substances
    {
        public static string gas_N2 => nameof(gas_N2);
    }
}
