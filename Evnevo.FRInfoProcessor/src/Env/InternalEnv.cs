/*
 * Keeps the product symbol, the serial and the parent window handle, and SetupSerial loads the
 * serial from the machine registry. The constructor starts with empty strings and a zero handle.
 * Serial changes only when SetupSerial finds a non-empty value.
 */
using System;
using Microsoft.Win32;

namespace Evnevo.FRInfoProcessor.Env
{
    /// <summary>
    /// 内部環境
    /// </summary>
    internal class InternalEnv
    {
        /// <summary>
        /// 商品記号
        /// </summary>
        public string ProductSymbol { get; set; }

        /// <summary>
        /// シリアル値
        /// </summary>
        public string Serial { get; set; }

        /// <summary>
        /// 親ウィンドウ情報（ハンドル値）
        /// </summary>
        public IntPtr ParentHwnd { get; set; }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public InternalEnv()
        {
            ProductSymbol = string.Empty;
            Serial = string.Empty;
            ParentHwnd = IntPtr.Zero;
        }

        /// <summary>
        /// シリアル値を設定する
        /// </summary>
        /// <param name="keystr">キー文字列</param>
        /// <returns>真偽値</returns>
        public bool SetupSerial(string keystr)
        {
            if (string.IsNullOrEmpty(keystr))
            {
                return false;
            }

            string value = string.Empty;
            // The 32-bit registry view is opened explicitly, so a 64-bit process reads the same
            // key that a 32-bit process would. The subkey is opened read-only.
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                RegistryView.Registry32))
            using (var subkey = baseKey.OpenSubKey(
                string.Format(@"SOFTWARE\Evnevo\{0}\Registration", keystr), false))
            {
                if (subkey == null)
                {
                    return false;
                }

                value = (string)subkey.GetValue("Serial");
            }

            // A missing value reads as null and fails this check, as does an empty string; either
            // way Serial keeps its previous value.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            Serial = value;
            return true;
        }
    }
}
