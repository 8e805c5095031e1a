/// <summary>
/// The split (拆分) mode of the apparatus view: while isFen is set, the parts are shown taken apart
/// and are not put back on the floor or given physics.
/// </summary>
public static class _ChaiFen
{
    public static bool isFen;
}
