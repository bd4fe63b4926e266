/*
 * Loads a Shift_JIS, INI-style file describing the statement of changes in equity, where bracketed
 * headers split it into sections. Lines of four fixed sections feed one shared SSCmnInfo, and
 * lines of every other section feed an SSSumInfo per section, collected in a list. ToDebugWrite
 * dumps both parts and expects Load to have filled cmninfo and list.
 */
namespace Evnevo.FRInfoProcessor.Data
{
    using Evnevo.FRInfoProcessor.Log;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary> 株主資本等変動計算書ファイル情報 </summary>
    internal class SSInfoHolder
    {
        // データ
        /// <summary> 株主資本等変動計算書(共通) </summary>
        public SSCmnInfo cmninfo;
        /// <summary> 株主資本等変動計算書(集計) </summary>
        public List<SSSumInfo> list;

        // メソッド
        /// <summary> コンストラクタ </summary>
        public SSInfoHolder()
        {
            // Both stay null until Load runs; Load creates them on first use and resets them on
            // later calls.
            this.cmninfo = null;
            this.list = null;
        }
        /// <summary> ファイルから株主資本等変動計算書情報の読み込み </summary>
        public FRICResultCode Load(string fpath)
        {
            // An empty or nonexistent path returns ErrParam before anything is reset, so the
            // previous contents stay in place.
            if (fpath.Length <= 0 || !File.Exists(fpath))
            {
                return LogUty.ErrRet(FRICResultCode.ErrParam);
            }
            StreamReader sr = null;
            string line;
            string hlstr;
            SSSumInfo cinfo = null;
            try
            {                
                sr = new StreamReader(fpath, Encoding.GetEncoding("shift_jis"));
                if (this.cmninfo == null)
                {
                    this.cmninfo = new SSCmnInfo();
                }
                // Reset and Clear make a reload replace the earlier data instead of merging with
                // it.
                this.cmninfo?.Reset();
                if (this.list == null)
                {
                    this.list = new List<SSSumInfo>();
                }
                this.list?.Clear();
                // hlstr holds the current section header; starting empty keeps lines before the
                // first header out of the common-section branch.
                hlstr = string.Empty;
                while (sr.Peek() > -1)
                {
                    line = sr.ReadLine();
                    // A line wrapped in brackets starts a new section; the previous section's
                    // record is stored when the next header arrives, the last one after the loop.
                    if(line.StartsWith("[") && line.EndsWith("]"))
                    {
                        hlstr = line;
                        // A record is kept only if its SectionName is non-empty, and a null cinfo
                        // makes the comparison false. A record is also created for each
                        // common-section header and is kept only under the same test.
                        if(0 < cinfo?.SectionName.Length) {
                            this.list.Add(cinfo);
                        }
                        cinfo = new SSSumInfo();
                    }
                    else if(hlstr == "[BaseInfo]" || hlstr == "[ItemName]" || hlstr == "[ItemOut]" || hlstr == "[Jiyuu]")
                    {
                        // Common-section lines go to cmninfo together with their header, so
                        // SetValue can tell which of the four sections a line belongs to.
                        this.cmninfo.SetValue(hlstr, line);
                    }
                    else
                    {
                        // A line before any header reaches this branch with cinfo still null and is
                        // skipped.
                        cinfo?.SetValue(hlstr, line);
                    }
                }
                // 最終セクションの情報を格納
                if(0 < cinfo?.SectionName.Length) {
                    // Without this the final section would be lost, since no further header
                    // arrives to trigger its storage.
                    this.list.Add(cinfo);
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                // The exception is logged and rethrown; the reader is closed in the finally block
                // either way.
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
            string f = string.Empty;

            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, " 株主資本等変動計算書情報(共通)\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            // Joining an object array calls ToString on each element, so UseSokyu prints as True
            // or False.
            f = string.Join(",", new object[] { this.cmninfo.JiyuNameTokiJunRieki, this.cmninfo.JiyuNameOther, this.cmninfo.UseSokyu});
            File.AppendAllText(path,  f + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            // Each entry of JiyuNameAry, ItemNameAry and ItemEnableAry is written on its own
            // labelled line.
            foreach (string jiyumei in this.cmninfo.JiyuNameAry)
            {
                f = string.Join(",", new[] { "事由名：", jiyumei});
                File.AppendAllText(path, f + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            }
            foreach (string itmei in this.cmninfo.ItemNameAry)
            {
                f = string.Join(",", new[] { "項目名：", itmei });
                File.AppendAllText(path, f + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            }
            foreach (bool itenble in this.cmninfo.ItemEnableAry)
            {
                f = string.Join(",", new[] { "項目ON/OFF：", itenble.ToString() });
                File.AppendAllText(path, f + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            }

            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, " 株主資本等変動計算書情報(集計)\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            // Each section gets one summary line followed by its change and retroactive amounts,
            // indented by four spaces.
            foreach (SSSumInfo ss in this.list)
            {
                f = string.Join(",", new object[] { ss.SectionName, ss.Zenki.ToString(), ss.TokiJunRieki.ToString(), ss.HendoTotal.ToString(), ss.Other.ToString(), ss.Kimatsu.ToString() });
                File.AppendAllText(path, f + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));

                foreach (decimal hjy in ss.HendoAry)
                {
                    // Truncate drops any fractional part, so the dump may not match the
                    // stored decimal exactly.
                    decimal hjyi = decimal.Truncate(hjy);
                    f = string.Join(",", new[] { "    変動事由：", hjyi.ToString() });
                    File.AppendAllText(path, f + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
                }
                foreach (decimal sjy in ss.SokyuAry)
                {
                    // For example, 1500.75 is written as 1500 and -20.9 as -20, since Truncate
                    // rounds toward zero.
                    decimal sjyi = decimal.Truncate(sjy);
                    f = string.Join(",", new[] { "    遡及事由：", sjyi.ToString() });
                    File.AppendAllText(path, f + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
                }
            }

            return;
        }
    }
}
