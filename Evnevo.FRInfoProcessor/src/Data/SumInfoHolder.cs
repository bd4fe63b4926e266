/*
 * Loads a Shift_JIS totals file, keeping only the lines tagged as balance-sheet, income-statement
 * or cost rows, and turns each into a SumInfo record. ToDebugWrite appends those records to a text
 * file as comma-separated lines.
 */
namespace Evnevo.FRInfoProcessor.Data
{
    using Evnevo.FRInfoProcessor.Log;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary> BS，PL，CR，SS集計ファイル情報 </summary>
    internal class SumInfoHolder
    {
        // データ
        /// <summary> 集計情報リスト </summary>
        public List<SumInfo> list;

        // メソッド
        /// <summary> コンストラクタ </summary>
        public SumInfoHolder()
        {
            // The list stays null until Load is called, so ToDebugWrite needs a prior Load.
            this.list = null;
        }
        /// <summary> ファイルから集計情報の読み込み </summary>
        public FRICResultCode Load(string fpath)
        {
            // Returns ErrParam for an empty or missing file, leaving any earlier list unchanged.
            if (fpath.Length <= 0 || !File.Exists(fpath))
            {
                return LogUty.ErrRet(FRICResultCode.ErrParam);
            }
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fpath, System.Text.Encoding.GetEncoding("shift_jis"));
                if (this.list == null)
                {
                    this.list = new List<SumInfo>();
                }
                // Clearing makes each Load replace the previous records.
                this.list?.Clear();
                while (-1 < sr.Peek())
                {
                    string line = sr.ReadLine();
                    // Only the tag at the start of the line is tested. The whole line, tag
                    // included, is passed to SumInfo, and every other line is ignored.
                    if (line.StartsWith("[BS_Houkoku]") || line.StartsWith("[PL_Houkoku_withBD]") || line.StartsWith("[Cost]"))
                    {
                        SumInfo sinfo = new SumInfo(line);
                        this.list?.Add(sinfo);
                    }
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                // Logged, then rethrown; the finally block closes the reader.
                throw;
            }
            finally
            {
                sr?.Close();
            }
            return FRICResultCode.Success;
        }
        /// <summary> デバッグ出力 </summary>
        public void ToDebugWrite(string path)
        {
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, " 集計情報\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            foreach (SumInfo smi in this.list)
            {
                string f = string.Join(",", new [] { smi.Code.ToString(), smi.Name, smi.Amount.ToString(), smi.ReportType.ToString() });
                File.AppendAllText(path, f + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            }

            return;
        }
    }
}
