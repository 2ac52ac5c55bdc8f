using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace comet
{
    /// <summary>
    /// Finds the top-level window of a running program by its process name ("recog.exe" or
    /// "recog"), walking the windows with EnumWindows (WNDENUMPROC). Hidden windows count too, so
    /// the OCR helper's window is found while it runs without UI. IntPtr.Zero when none.
    /// </summary>
    internal static class FindWinhandle
    {
        [DllImport("user32.dll")]
        private static extern bool EnumWindows(WNDENUMPROC lpEnumFunc, uint lParam);
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        public static IntPtr GetHandleByProcessName(string processName)
        {
            string name = processName;
            if (name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - 4);
            }
            foreach (Process p in Process.GetProcessesByName(name))
            {
                IntPtr found = IntPtr.Zero;
                uint pid = (uint)p.Id;
                EnumWindows(delegate (IntPtr hWnd, uint lParam)
                {
                    uint wpid;
                    GetWindowThreadProcessId(hWnd, out wpid);
                    StringBuilder title = new StringBuilder(256);
                    if (wpid == pid && GetWindowText(hWnd, title, title.Capacity) > 0)
                    {
                        found = hWnd;
                        return false;
                    }
                    return true;
                }, 0);
                if (found != IntPtr.Zero)
                {
                    return found;
                }
            }
            return IntPtr.Zero;
        }
    }
}
