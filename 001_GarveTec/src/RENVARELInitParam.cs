/// <summary>
/// Start-up parameters of the program's RENVAREL edition. Nothing in this build starts that edition,
/// so isRENVARELApp stays false.
/// </summary>
public static class RENVARELInitParam
{
    public static bool isRENVARELApp;
}
