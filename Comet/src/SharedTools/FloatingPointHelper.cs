/*
 * Wraps the C runtime's _fpreset, which reinitializes the floating-point math package, behind a
 * static Reset method.
 */
using System.Runtime.InteropServices;

namespace SharedTools
{
    class FloatingPointHelper
    {

        [DllImport("api-ms-win-crt-runtime-l1-1-0.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int _fpreset();

        /// <summary>
        /// 重置浮点数处理器.
        /// </summary>
        public static void Reset()
        {
            _fpreset();
        }
    }
}
