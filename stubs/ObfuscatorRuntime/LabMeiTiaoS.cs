// Stand-in for LabMeiTiaoS, the holder of the magnesium ribbon's chemical and link names, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
public static class LabMeiTiaoS
{
    public const string Cl2 = nameof(Cl2);
    public const string MgChangHouBoXY = nameof(MgChangHouBoXY);
    public const string O2 = nameof(O2);
    public const string meiTiaoSChangHouBoXY = nameof(meiTiaoSChangHouBoXY);
}
