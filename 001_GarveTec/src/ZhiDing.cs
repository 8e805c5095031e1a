/*
 * Keeps the game's own window above all other windows. Awake acts only once per process, guarded
 * by the static StarNum. It finds the process's top-level window with GetProcessWnd, reads its
 * screen rectangle, and hands that same position and size back to SetWindowPos with the topmost
 * insert value, so the window is pinned without moving or resizing.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Diagnostics;

//该脚本用于固定窗口
public class ZhiDing : MonoBehaviour
{
    private struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    public delegate bool WNDENUMPROC(System.IntPtr hwnd, uint lParam);

    [DllImport("user32.dll", SetLastError = true)]
    public static extern bool EnumWindows(WNDENUMPROC lpEnumFunc, uint lParam);


    [DllImport("user32.dll")]
    public static extern uint GetWindowThreadProcessId(System.IntPtr hWnd, ref uint lpdwProcessId);


    [DllImport("kernel32.dll")]
    public static extern void SetLastError(uint dwErrCode);


    [DllImport("user32.dll")]
    private static extern bool SetWindowPos(System.IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);


    [DllImport("user32.dll")]
    private static extern bool GetWindowRect(System.IntPtr hWnd, ref RECT lpRect);


    [DllImport("user32.dll", SetLastError = true)]
    public static extern System.IntPtr GetParent(System.IntPtr hWnd);


    public Rect screenPosition;


    /// <summary>
    /// Shared by all instances and across scene loads. Awake sets it to 1 after its first attempt,
    /// even if SetWindowPos failed.
    /// </summary>
    public static int StarNum = 0;

    void Awake()
    {
        if (StarNum != 0)
        {
            return;
        }

        RECT r = new RECT();
        System.IntPtr handle = GetProcessWnd();
        GetWindowRect(handle, ref r);


        // Size comes from the rectangle edges; left 100 and right 1380 give a width of 1280.
        float sh = r.bottom - r.top;
        float sw = r.right - r.left;

        // -1 is HWND_TOPMOST and 0x0040 is SWP_SHOWWINDOW, so the window joins the topmost band at
        // its current bounds.
        bool result = SetWindowPos(handle, -1, r.left, r.top, (int)sw, (int)sh, 0x0040);

        StarNum = 1;
    }

    public static System.IntPtr GetProcessWnd()
    {
        System.IntPtr ptrWnd = System.IntPtr.Zero;
        uint pid = (uint)Process.GetCurrentProcess().Id;
        bool bResult = EnumWindows(new WNDENUMPROC(delegate (System.IntPtr hwnd, uint lParam)
        {
            uint id = 0;

            if (GetParent(hwnd) == System.IntPtr.Zero)
            {
                GetWindowThreadProcessId(hwnd, ref id);
                if (id == lParam)    // 找到进程对应的主窗
                {
                    ptrWnd = hwnd;    // 把句柄缓存起来
                    SetLastError(0);    // 设置无错误
                    return false;    // 返回 false 以终止枚举窗口
                }
            }
            return true;
        }), pid);

        // True means the callback never stopped the enumeration, so no window matched. False with
        // a nonzero last error is a real failure, not the deliberate stop; that is why the
        // callback clears the error first.
        if (bResult || Marshal.GetLastWin32Error() != 0)
        {
            return System.IntPtr.Zero;
        }
        return ptrWnd;
    }
}
