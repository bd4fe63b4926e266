/*
 * Reads a subject-information XML file into a master path (mfpath) and a list of DskInfo entries,
 * and can dump that list as comma-separated Shift_JIS text. Load must succeed before ToDebugWrite,
 * which reads list without a null check. A Load that fails its checks resets mfpath but leaves the
 * list from an earlier load in place.
 */
using Evnevo.FRInfoProcessor.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Evnevo.FRInfoProcessor.Data
{
    // 電子申告科目情報ファイル "DSK勘定科目内訳書"
    internal class DskInfoHolder
    {
        public List<DskInfo> list;  // 科目情報リスト
        public string mfpath;   // マスターパス

        public DskInfoHolder()
        {
            list = null;
            mfpath = string.Empty;
        }

        // 電子申告科目情報読み込み
        public FRICResultCode Load(string fpath)
        {
            // Null, empty and nonexistent paths return ErrParam before any field changes.
            if ((fpath?.Length ?? 0) <= 0 || !File.Exists(fpath))
            {
                return LogUty.ErrRet(FRICResultCode.ErrParam);
            }

            XmlDocument xDoc = new XmlDocument();
            try
            {
                // XML読み込み
                xDoc.Load(fpath);

                // 科目情報リスト生成
                mfpath = string.Empty;

                // ベース情報
                foreach (XmlNode node in xDoc.SelectNodes("DskKmkInfo/BaseInfo"))
                {
                    // マスターパス
                    mfpath = node.SelectSingleNode("MasterPath")?.InnerText;
                }
                // mfpath is cleared before the loop and each BaseInfo node overwrites it, so the
                // last node wins. A missing MasterPath element yields null, and null or empty both
                // return Fail before list is touched.
                if ((mfpath?.Length ?? 0) <= 0)
                {
                    return LogUty.ErrRet(FRICResultCode.Fail);
                }

                // 科目情報
                if (list == null)
                {
                    list = new List<DskInfo>();
                }
                // The same List object is reused and cleared, so references to it held elsewhere
                // see the new contents.
                list?.Clear();
                foreach (XmlNode node in xDoc.SelectNodes("DskKmkInfo/FinancialReportsItems/FinancialReportsItem"))
                {
                    DskInfo info = new DskInfo(node);
                    list?.Add(info);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown unchanged. Callers get a result code for
                // path or master-path problems, and the original exception for XML or entry
                // errors.
                _ = LogUty.ExceptionRet(ex.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }

        #region デバッグ支援関数

        // ログ出力
        public void ToDebugWrite(string path)
        {
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, " 電子申告科目情報\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));

            string res;
            foreach (var data in list)
            {
                res = string.Join(",", new object[]
                {
                    data.MasterCode,
                    data.UniqueName,
                    data.ParentUniqueName,
                    data.Caption,
                    data.ClassCaption,
                    data.Balance,
                    data.ItemType,
                    data.PeriodType,
                    data.Depth,
                    data.Lineage,
                    data.DispOrder,
                    data.LinkedKmkCode
                });
                File.AppendAllText(path, res + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            }
        }

        #endregion
    }
}
