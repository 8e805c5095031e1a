// Stand-in for the obfuscator's holder of named string constants (Chemicals.x). It holds no
// table: each member answers with its own name as text.
public static class Chemicals
{
    public static string ChemicalNameO2 => nameof(ChemicalNameO2);
    public static string ChemicalNameCO2 => nameof(ChemicalNameCO2);
}
