/*
 * Reads a Shift_JIS master file into a list of MasterInfo records, one per line, and can append
 * the loaded records to a text file for debugging. Load must run before ToDebugWrite, because the
 * list stays null until a load reaches the reader stage. Each Load replaces what a previous one
 * read.
 */
namespace Evnevo.FRInfoProcessor.Data
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Evnevo.FRInfoProcessor.Log;

    /// <summary> XBRLマスタファイル情報 </summary>
    internal class MasterInfoHolder
    {
        // データ
        /// <summary> 勘定科目情報リスト </summary>
        public List<MasterInfo> list;

        // メソッド
        /// <summary> コンストラクタ </summary>
        public MasterInfoHolder()
        {
            // Null marks that no file has been loaded yet; Load creates the list on first use.
            this.list = null;
        }
        /// <summary> ファイルからXBRLマスターの読み込み </summary>
        public FRICResultCode Load(string fpath)
        {
            // A null path gives a null length, so the first test is false, but File.Exists returns
            // false for null, so a null path still ends here with ErrParam.
            if (fpath?.Length <= 0 || !File.Exists(fpath))
            {
                return LogUty.ErrRet(FRICResultCode.ErrParam);
            }
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(fpath, Encoding.GetEncoding("shift_jis"));
                if (this.list == null)
                {
                    this.list = new List<MasterInfo>();
                }
                // Clearing makes a second Load replace the records rather than add to them.
                this.list?.Clear();
                while (-1 < sr.Peek())
                {
                    string line = sr.ReadLine();
                    // Lines beginning with "//" are comments in the master file; every other line,
                    // including a blank one, is handed whole to MasterInfo.
                    if (!line.StartsWith("//"))
                    {
                        MasterInfo minfo = new MasterInfo(line);
                        this.list?.Add(minfo);
                    }
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                // The exception is logged and then rethrown, so callers see it instead of a result
                // code; the finally block still closes the reader.
                throw;
            }
            finally
            {
                sr?.Close();
            }
            return FRICResultCode.Success;
        }
        /// <summary> デバッグ出力 </summary>
        public void ToDebugWrite(string path, string mfpath)
        {
            // Each call opens, appends and closes the file, so output accumulates across calls
            // rather than overwriting earlier dumps.
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, " MasterFile : " + mfpath + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            foreach (MasterInfo mas in this.list)
            {
                string f = string.Join(",", new[] { mas.MasterCode.ToString(), mas.UniqueName, mas.ParentUniqueName, mas.Caption, mas.ClassCaption
                    , mas.Balance.ToString(), mas.ItemType.ToString(), mas.PeriodType.ToString(), mas.Depth.ToString(), mas.Lineage.ToString(), mas.Order.ToString(), mas.Abst.ToString(), mas.OrderType.ToString() });
                File.AppendAllText(path, f + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            }

            return;
        }
    }
}
