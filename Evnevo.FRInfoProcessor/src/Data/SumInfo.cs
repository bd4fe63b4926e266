/*
 * Parses one line of a .sum file into an account name, amount, code, kind and report type. The
 * part after the first equals sign is split on commas, and each token is recognised by a
 * two-character prefix. The report type comes from the bracketed prefix of the whole line, not
 * from any token.
 */
using System;

namespace Evnevo.FRInfoProcessor.Data
{
    /// <summary>
    /// .sumファイルの取りうる情報を保持する定義オブジェクト
    /// </summary>
    internal class SumInfo
    {
        /// <summary>
        /// 科目名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 金額
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// 報告書種別
        /// </summary>
        public int ReportType { get; set; }

        /// <summary>
        /// 科目コード
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// 特殊情報
        /// </summary>
        public int Kind { get; set; }

        /// <summary>
        /// 一行を指定してインスタンス化
        /// </summary>
        /// <param name="src">一行</param>
        public SumInfo(string src)
        {
            // Without an equals sign, IndexOf gives -1, so the whole line is split. Example:
            // [BS_Houkoku]=/N"Cash",/M"1000",/R1 gives Name Cash, Amount -1000 and ReportType BS.
            foreach (string buff in
                src.Substring(src.IndexOf("=") + 1)
                    .Split(
                        new char[] {
                        ','
                        }))
            {
                if (buff.StartsWith("/N"))
                {
                    // Quotes are stripped only from the name and amount tokens; the /C and /I
                    // values go to ToInt as they are.
                    this.Name = buff.Substring(2)
                        .Replace("\"", "");
                }

                if (buff.StartsWith("/M"))
                {
                    this.Amount = buff.Substring(2)
                        .Replace("\"", "")
                        .ToDecimal();
                }

                if (buff.StartsWith("/C"))
                {
                    this.Code = buff.Substring(2)
                        .ToInt();
                }

                if (buff.StartsWith("/I"))
                {
                    this.Kind = buff.Substring(2)
                        .ToInt();
                }

                // The sign flip applies to the amount read so far, so /R1 must come after /M in
                // the line. A later /M token would replace the negated value.
                if (buff.StartsWith("/R"))
                {
                    // 貸借区分が貸方ならマイナスにする
                    if (buff.Substring(2)
                        .ToInt() == 1)
                    {
                        this.Amount *= -1M;
                    }
                }

                // 報告書種別区分
                if (src.StartsWith("[BS_Houkoku]"))
                {
                    // 貸借対照表
                    this.ReportType = (int)DeReportType.BS;
                }
                else if (src.StartsWith("[PL_Houkoku_withBD]"))
                {
                    // 損益計算書 正味財産増減計算書
                    this.ReportType = (int)DeReportType.PL;
                }
                else if (src.StartsWith("[Cost]"))
                {
                    // 費用計算書
                    this.ReportType = (int)DeReportType.CR;
                }
                else
                {
                    // その他
                    this.ReportType = (int)DeReportType.Unknown;
                }
            }
        }
    }
}
