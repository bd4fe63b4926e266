namespace Evnevo.FRInfoProcessor
{
    using Evnevo.FRInfoProcessor;
    using Evnevo.FRInfoProcessor.Data;
    using Evnevo.FRInfoProcessor.Log;
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;


    /// <summary> 返却値 </summary>
    [ComVisible(true)]
    public enum FRICResultCode
    {
        /// <summary>
        /// Callers test for zero as success; Unknown is fixed at 999 so it stays apart from the
        /// sequential codes.
        /// </summary>
        Success = 0,
        Fail,
        ExceptionOccured,
        AlreadyInitialized,
        ErrParam,
        ErrSequence,
        Cancel,
        VerifyError,
        Unknown = 999,
    }
    /// <summary> 集計期間の種類（FRIPBaseInfo.SumPeriodType と比較する） </summary>
    [ComVisible(true)]
    public static class FRIPKsnPeriodType
    {
        /// <summary> 年度（株主資本等変動計算書を作成しない） </summary>
        public const short Year = 0;
    }
    /// <summary> 基本情報 </summary>
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct FRIPBaseInfo
    {
        /// <summary> 略称 </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string Symbol;

        /// <summary> 期の番号 </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int PeriodNum;

        /// <summary> 会社名 </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 61)]
        public string Company;

        /// <summary> 製造・非製造区分 </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short SeizoType;

        /// <summary> 法人個人区分 </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short HojinKojinKbn;

        /// <summary> 集計情報の期首 </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int SumPeriodFrom;

        /// <summary> 集計情報の期末 </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int SumPeriodTo;

        /// <summary> 連結／個別の別 1:個別 2:連結 </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short SumPeriodType;

        /// <summary> 基本情報パス </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string BaseInfoPath;

        /// <summary> 集計情報パス </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string SumInfoPath;

        /// <summary> 株数情報パス </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string KabInfoPath;

        /// <summary> 受取配当金明細情報パス </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string DskInfoPath;
    }

    /// <summary>
    /// The GUID and the dual interface type define the COM contract, and reordering or changing
    /// members breaks existing callers.
    /// </summary>
    [ComVisible(true)]
    [Guid("C76D681D-C124-4700-AF01-E3643F9109BD")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFRInfoProcessor
    {
        /// <summary> 初期化処理 </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        FRICResultCode Init(ref FRIPBaseInfo srcinfo, out string exceptionMsg);

        /// <summary> 親ウィンドウハンドル設定 </summary>
        void SetParentWnd(IntPtr handle);

        /// <summary> ダイアログ表示 </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        FRICResultCode ShowDlg(out string dstpath, out string exceptionMsg);
    }
}
