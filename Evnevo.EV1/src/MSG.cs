using System;

namespace Evnevo.EV1
{
    /// <summary>
    /// 処理キューのメッセージ
    /// </summary>
    public struct MSG
    {
        /// <summary>
        /// 処理データ（Marshal.AllocHGlobal で確保したアンマネージメモリ）
        /// </summary>
        public IntPtr data;
    }
}
