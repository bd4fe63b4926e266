/*
 * Frees unmanaged memory that was allocated with Marshal.AllocHGlobal, and does nothing for
 * IntPtr.Zero so an unset pointer can be passed.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.EV1
{
    /// <summary>
    /// 共通処理
    /// </summary>
    public static class CCom
    {
        /// <summary>
        /// Marshal.AllocHGlobal で確保したメモリを解放する（IntPtr.Zero は何もしない）
        /// </summary>
        public static void FreeMemory(IntPtr data)
        {
            if (data != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(data);
            }
        }
    }
}
