/*
 * Holds one FRIPBaseInfo value and refreshes two of its fields from the text file that its
 * BaseInfoPath names. SetInfo must run before Update, because Update reads the path from the held
 * value. Update reads the file as Shift_JIS one line at a time and keeps track of the current
 * bracketed section. It writes Period_Num and Company from the [BaseInfo] section back into the
 * held value, which GetInfo then returns.
 */
using System;
using System.IO;
using System.Text;

namespace Evnevo.FRInfoProcessor.Data
{
    /// <summary>
    /// 基礎情報保持
    /// </summary>
    internal class BaseInfoHolder
    {
        /// <summary>
        /// FRIPインターフェースの基礎情報
        /// </summary>
        private FRIPBaseInfo _baseinfo;

        /// <summary>
        /// 情報をセットする
        /// </summary>
        /// <param name="info">FRIPインターフェースの基礎情報</param>
        public void SetInfo(FRIPBaseInfo info)
        {
            this._baseinfo = info;
        }

        /// <summary>
        /// 情報をゲットする
        /// </summary>
        /// <returns>FRIPインターフェースの基礎情報</returns>
        public FRIPBaseInfo GetInfo()
        {
            return this._baseinfo;
        }

        /// <summary>
        /// 情報を更新する（外部参照ファイルから情報を取得して所有の変数に設定する）
        /// </summary>
        public void Update()
        {
            // FRIPBaseInfoにセットしたパスのファイルが存在しないときは何もしない
            if (string.IsNullOrEmpty(this._baseinfo.BaseInfoPath) ||
                !File.Exists(this._baseinfo.BaseInfoPath))
            {
                // A null or empty path, or a file that does not exist, leaves the held values as
                // they were and raises no error.
                return;
            }

            try
            {
                using (var reader = new StreamReader(this._baseinfo.BaseInfoPath,
                            Encoding.GetEncoding("shift_jis")))
                {
                    string strLine;

                    // 対象セクションの値
                    string section = string.Empty;

                    // 一行づつ取得
                    while (reader.Peek() > -1)
                    {
                        strLine = reader.ReadLine();
                        // Any line starting with a bracket becomes the current section; lines
                        // before the first header see an empty section and are skipped.
                        if (strLine.StartsWith("["))
                        {
                            section = strLine;
                            continue;
                        }

                        // StartsWith is used, so any header that begins with "[BaseInfo]" counts
                        // as this section.
                        if (section.StartsWith("[BaseInfo]"))
                        {
                            // The value is everything after the first equals sign, so
                            // "Period_Num=12" gives "12" and "Company=A=B" gives "A=B".
                            if (strLine.StartsWith("Period_Num="))
                            {
                                // 期数

                                this._baseinfo.PeriodNum =
                                    strLine.Substring(strLine.IndexOf("=") + 1).ToInt();
                            }
                            else if (strLine.StartsWith("Company="))
                            {
                                // 会社名

                                this._baseinfo.Company =
                                    strLine.Substring(strLine.IndexOf("=") + 1);
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
