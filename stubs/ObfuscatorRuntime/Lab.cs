// Stand-in for Lab, a holder of the program's named text constants, which is not shipped.
// No file names a hidden-strings key for these, so each constant is its own name as text.
public static class Lab
{
    public const string s_changeInfo_S = nameof(s_changeInfo_S);
    public const string s_copyC = nameof(s_copyC);
    public const string s_copyF = nameof(s_copyF);
    public const string s_delete = nameof(s_delete);
    public const string s_panelSetLabInfo = nameof(s_panelSetLabInfo);
    public const string s_lianJie = nameof(s_lianJie);
}
