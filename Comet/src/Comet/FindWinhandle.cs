using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace comet
{
    /// <summary>
    /// Finds the top-level window of a process by the process name ("recog.exe" or "recog"). The
    /// windows are enumerated, so a hidden window (recog's hidden mode) is found as well. Built into
    /// both exes: comet finds recog's window with it, recog the main app's.
    /// </summary>
    internal static class FindWinhandle
    {
        // Its own callback type: each exe declares a WNDENUMPROC of its own namespace.
        private delegate bool EnumWindowsProc(IntPtr hWnd, uint lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, uint lParam);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        [DllImport("user32.dll")]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        private const uint GW_OWNER = 4;

        public static IntPtr GetHandleByProcessName(string processName)
        {
            if (processName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                processName = processName.Substring(0, processName.Length - 4);
            }
            IntPtr found = IntPtr.Zero;
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                uint pid = (uint)process.Id;
                // The first unowned window with a title: the application's own window, not one of
                // the helper windows (IME, GDI+) the process also owns.
                EnumWindows(delegate (IntPtr hWnd, uint lParam)
                {
                    uint id;
                    GetWindowThreadProcessId(hWnd, out id);
                    if (id == pid && GetWindow(hWnd, GW_OWNER) == IntPtr.Zero && GetWindowTextLength(hWnd) > 0)
                    {
                        found = hWnd;
                        return false;
                    }
                    return true;
                }, 0);
                if (found != IntPtr.Zero)
                {
                    break;
                }
            }
            return found;
        }
    }
}
