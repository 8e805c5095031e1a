using System.Runtime.InteropServices;

/// <summary>
/// Calls into Windows' common dialog library. GetOpenFileName shows the open-file dialog and
/// returns true with ofn.file filled in when the user picks a file, false when cancelled.
/// </summary>
public static class WinDll
{
    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    public static extern bool GetOpenFileName([In, Out] OpenFileName ofn);
}
