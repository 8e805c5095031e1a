// Stand-in for the obfuscator's holder of named string constants (LabGameVarConst.x). It holds no
// table: each member answers with its own name as text.
public static class LabGameVarConst
{
    public static string LaboratoryTable2Tie => nameof(LaboratoryTable2Tie);
}
