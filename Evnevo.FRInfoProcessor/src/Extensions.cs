/*
 * Provides extension helpers used across the processor. They cover lenient parsing of strings and
 * XML node text to int, decimal and the FRICResultCode enum, returning 0 or Unknown on failure,
 * and string comparisons that ignore case, spaces or character width. They also check and filter
 * characters outside a permitted set, and build an output file-name base from FRIPBaseInfo.
 * GetFileNameBase chains CutSpace and CutPlatformDependentChar, so changing either of those also
 * changes generated file names. All members are static and keep no state between calls.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Globalization;

namespace Evnevo.FRInfoProcessor
{
    internal static class Extensions
    {
        /// <summary>
        /// intをFRIC戻り値に定義されてるenum型にキャストする
        /// </summary>
        /// <param name="source">キャスト先のenum型</param>
        /// <returns>キャスト結果</returns>
        public static FRICResultCode ToFRICResultCode(this int source)
        {
            try
            {
                // Enum.Parse is given the decimal text of the number; any exception it throws is
                // swallowed and Unknown is returned instead.
                return (FRICResultCode)Enum.Parse(typeof(FRICResultCode), source.ToString());
            }
            catch
            {
                //失敗時は分からないってことにしちゃう
                return FRICResultCode.Unknown;
            }
        }

        public static string ToStringWithHyphen(this int self)
        {
            // The second index counts the first hyphen: 12345678 becomes 1234-5678 and then
            // 1234-56-78. The text needs at least six characters, otherwise the second Insert
            // throws ArgumentOutOfRangeException.
            return self.ToString().Insert(4, "-").Insert(7, "-");
        }

        public static string GetAppliedXmlEscape(this string self)
        {
            // & has to be replaced first; done later, it would also rewrite the & in the &lt; and
            // &gt; just produced. Only these three characters are escaped.
            return self.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        public static bool IsUseInvalidChars(this string self)
        {
            // Twelve specific symbols are rejected outright; the regex below adds a second test.
            char[] invalidChars = new char[]
            {
                '℃','№','℡','Å','⌒','★','☆','♀','♂','♪','♭','♯',
            };

            foreach (char invalidChar in invalidChars)
            {
                if (self.IndexOf(invalidChar) != -1)
                {
                    return true;
                }
            }

            // Matches any character in the half-width katakana and punctuation block U+FF61 to
            // U+FF9F.
            if (Regex.IsMatch(self, @"[\uFF61-\uFF9F]"))
            {
                return true;
            }

            // An empty string contains none of the characters, so it returns false.
            return false;
        }


        /// <summary>
        /// 文字列をintにキャストする
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static int ToInt(this string self)
        {
            int ret = 0;
            // TryParse leaves ret at 0 on failure, so null, empty, non-numeric or out-of-range
            // text all yield 0, the same as a literal "0".
            int.TryParse(self, out ret);
            return ret;
        }

        /// <summary>
        /// 文字列をdecimalにキャストする
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static decimal ToDecimal(this string self)
        {
            decimal ret = 0;
            // Same rule as ToInt: any text that does not parse gives 0.
            decimal.TryParse(self, out ret);
            return ret;
        }

        /// <summary>
        /// 文字列をFRIC戻り値に定義されてるenum型にキャストする
        /// </summary>
        /// <param name="source">キャスト先のenum型</param>
        /// <returns>キャスト結果</returns>
        public static FRICResultCode ToFRICResultCode(this string source)
        {
            try
            {
                // Member names match case-insensitively; a null or unmatched source throws inside
                // Parse and falls through to Unknown.
                return (FRICResultCode)Enum.Parse(typeof(FRICResultCode), source,true);
            }
            catch
            {
                //失敗時は分からないってことにしちゃう
                return FRICResultCode.Unknown;
            }
        }

        /// <summary>
        /// 文字列から全角半角スペースを除去する
        /// </summary>
        /// <param name="self">対象の文字列</param>
        /// <returns>処理後の文字列</returns>
        public static string CutSpace(this string self)
        {
            // Removes only the ASCII space and the full-width ideographic space U+3000; tabs and
            // line breaks stay.
            return self.Replace(" ", "").Replace("　", "");
        }

        /// <summary>
        /// 文字列から機種依存文字を除去する
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static string CutPlatformDependentChar(this string self)
        {
            // Each character is encoded on its own, and its byte count decides how it is treated.
            Encoding s_jisEncoding = System.Text.Encoding.GetEncoding("shift_jis");

            Byte[] bytes;
            int byteNum;

            int decisionNum_1;
            int decisionNum_2;

            StringBuilder rebuildStr;

            rebuildStr = new StringBuilder();

            foreach (char targetChar in self)
            {
                decisionNum_1 = 0;
                decisionNum_2 = 0;

                //Shift-JISに変換
                bytes = s_jisEncoding.GetBytes(targetChar.ToString());

                //変換後のByte数が２バイト以外は対象外
                byteNum = bytes.Length;
                // Only two-byte results are tested against the ranges; a character whose encoding
                // has any other byte count is appended unchanged.
                if (byteNum != 2)
                {
                    rebuildStr.Append(targetChar);
                    continue;
                }

                //分割
                if ((int.TryParse(bytes[0].ToString(), out decisionNum_1)) &&
                (int.TryParse(bytes[1].ToString(), out decisionNum_2)))
                {
                    //コード計算
                    decisionNum_1 = (decisionNum_1 * 256) + decisionNum_2;

                    //許可する文字コードの範囲に含まれてる場合のみ残す
                    if ((33106 <= decisionNum_1 && decisionNum_1 <= 33109)
                    || (33111 <= decisionNum_1 && decisionNum_1 <= 33112)
                    || (33114 <= decisionNum_1 && decisionNum_1 <= 33115)
                    || (33439 <= decisionNum_1 && decisionNum_1 <= 33521)
                    || (33600 <= decisionNum_1 && decisionNum_1 <= 33686)
                    || (33695 <= decisionNum_1 && decisionNum_1 <= 33718)
                    || (33727 <= decisionNum_1 && decisionNum_1 <= 33750)
                    || (33856 <= decisionNum_1 && decisionNum_1 <= 33888)
                    || (33904 <= decisionNum_1 && decisionNum_1 <= 33937)
                    || (34961 <= decisionNum_1 && decisionNum_1 <= 39026)
                    || (39071 <= decisionNum_1 && decisionNum_1 <= 60068))
                    {
                        // The byte pair is read as a 16-bit code, first byte × 256 + second; for
                        // example, bytes 130 and 160 give 130×256+160 = 33440, which lies inside
                        // 33439–33521, so the character is kept. A two-byte character outside
                        // every range is dropped.
                        rebuildStr.Append(targetChar);
                    }
                }
            }

            return rebuildStr.ToString();
        }

        /// <summary>
        /// 小文字として比較
        /// </summary>
        /// <param name="self"></param>
        /// <param name="pare"></param>
        /// <returns></returns>
        public static bool EqualsLow(this string self, string pare)
        {
            // ToLower uses the current culture. A null self throws NullReferenceException, while a
            // null pare just gives false through the null-conditional.
            return self.ToLower().Equals(pare?.ToLower());
        }

        /// <summary>
        /// スペースを省略して比較
        /// </summary>
        /// <param name="self"></param>
        /// <param name="pare"></param>
        /// <returns></returns>
        public static bool EqualsWOS(this string self, string pare)
        {
            // Spaces of both widths are removed on both sides before comparing, so "A B" equals
            // "AB"; a null pare gives false.
            return self.CutSpace().Equals(pare?.CutSpace());
        }

        /// <summary>
        /// 全角半角を無視して比較
        /// </summary>
        /// <param name="self">比較対象文字列</param>
        /// <param name="pare">比較パラメータ</param>
        /// <returns></returns>
        public static bool CompareIW(this string self, string pare)
        {
            // IgnoreWidth makes full-width and half-width forms compare equal, e.g. "ＡＢＣ" and
            // "ABC"; case and hiragana versus katakana still count.
            return CultureInfo.CurrentCulture.CompareInfo.Compare(
                self, pare, CompareOptions.IgnoreWidth) == 0;
        }

        /// <summary>
        /// 大文字小文字を無視して正規表記の比較
        /// </summary>
        /// <param name="self"></param>
        /// <param name="pare"></param>
        /// <returns></returns>
        public static bool RegexMatchLow(this string self, string pare)
        {
            // pare is a regular expression, not literal text, so characters such as . * ( are
            // interpreted; an invalid pattern throws ArgumentException.
            return Regex.IsMatch(self, pare, RegexOptions.IgnoreCase);
        }



        /// <summary>
        /// XmlNodeから指定したノード名の文字列をintにキャストして返す
        /// </summary>
        /// <param name="self"></param>
        /// <param name="nodename"></param>
        /// <returns></returns>
        public static int SelectSingleNodeToInt(this XmlNode self, string nodename)
        {
            int ret = 0;
            // nodename is an XPath expression. A missing node gives null through ?., which
            // TryParse rejects, so missing, empty and non-numeric nodes all return 0.
            int.TryParse(self.SelectSingleNode(nodename)?.InnerText, out ret);
            return ret;
        }

        /// <summary>
        /// FRIC戻り値をintにキャストする
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static int ToInt(this FRICResultCode source)
        {
            return (int)source;
        }

        /// <summary>
        /// 出力ファイル名のベース部分を生成する
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static string GetFileNameBase(this FRIPBaseInfo self)
        {
            string fileName = string.Empty;
            StringBuilder rebuildStr = new StringBuilder();

            // A null Company skips straight to the fallback name. Whitespace-only text passes this
            // test, but CutSpace empties it, so it also ends at the fallback.
            if (!string.IsNullOrEmpty(self.Company) || !string.IsNullOrWhiteSpace(self.Company))
            {
                fileName = self.Company.CutSpace();

                //ファイル名に使えない記号を除去
                string[] invalidFileChars = new string[]
                {
                    "/",":",",",";","*","?","\"","<",">","|","#","\\","%","{","}",
                    "^","[","]","`","@","&","=","+","$","!","'","(",")","~",
                };

                foreach (string invalidFileChar in invalidFileChars)
                {
                    // Each listed symbol is removed wherever it appears, not only at the ends.
                    fileName = fileName.Replace(invalidFileChar, "");
                }

                // Two-byte characters outside the permitted Shift_JIS ranges are dropped, then
                // spaces are cut a second time.
                fileName = fileName.CutPlatformDependentChar().CutSpace();

                rebuildStr.Clear();

                //先頭に来てはいけない文字
                char[] headSkipChars = new char[]
                {
                    '0','1','2','3','4','5','6','7','8','9','-','.','ヽ','ヾ','ゝ','ゞ','々','ー',
                };

                bool isHead = true;

                // Only the leading run of listed characters is dropped. Once any other character
                // is kept, isHead stays false and later digits, hyphens or dots survive; e.g.
                // "12-3AB4" becomes "AB4".
                foreach (char targetChar in fileName)
                {
                    bool isSkip = false;

                    if (isHead)
                    {
                        foreach (char headSkipChar in headSkipChars)
                        {
                            if (targetChar == headSkipChar)
                            {
                                isSkip = true;
                                break;
                            }
                        }
                    }

                    if (!isSkip)
                    {
                        isHead = false;
                        rebuildStr.Append(targetChar);
                    }
                }

                fileName = rebuildStr.ToString();
            }

            // Covers both a null company and a name that the filters reduced to nothing.
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrWhiteSpace(fileName))
            {
                fileName = "XBRL形式財務情報";
            }

            // For example, a cleaned name "AB4" and PeriodNum 5 give "AB4_第5期".
            fileName = string.Format("{0}_第{1}期", fileName, self.PeriodNum);

            return fileName;
        }
    }
}
