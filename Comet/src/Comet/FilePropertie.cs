/*
 * Opens the Windows shell's Properties dialog for a file path by calling ShellExecuteEx with the
 * properties verb. The nested SHELLEXECUTEINFO mirrors the native structure field by field.
 * ShowFileProperties fills only the fields this call needs and leaves the rest at zero or null.
 */
using System;
using System.Runtime.InteropServices;

namespace comet
{
    class FilePropertie
    {
        [DllImport("shell32.dll", EntryPoint = "ShellExecuteEx")]
        private static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);
        // 声明打开文件操作
        private const int SW_SHOW = 5;
        /// <summary>
        /// Makes the shell run the verb through the item's context menu, which is where the
        /// properties verb is found.
        /// </summary>
        private const uint SEE_MASK_INVOKEIDLIST = 12;

        // 定义打开文件的属性参数
        public struct SHELLEXECUTEINFO
        {
            public int cbSize;
            public uint fMask;
            public IntPtr hwnd;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpVerb;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpParameters;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpDirectory;
            public int nShow;
            public IntPtr hInstApp;
            public IntPtr lpIDList;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpClass;
            public IntPtr hkeyClass;
            public uint dwHotKey;
            public IntPtr hIcon;
            public IntPtr hProcess;

        }

        
        public static void ShowFileProperties(string Filename)
        {
            SHELLEXECUTEINFO info = new SHELLEXECUTEINFO();
            // cbSize must hold the marshaled size of the structure before the call, so the shell
            // can read the structure correctly.
            info.cbSize = Marshal.SizeOf(info);
            info.lpVerb = "properties";
            info.lpFile = Filename;
            info.nShow = SW_SHOW;
            info.fMask = SEE_MASK_INVOKEIDLIST;
            ShellExecuteEx(ref info);
        }
    }
}
