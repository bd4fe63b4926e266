/*
 * Collects the amounts of one section from key=value lines. SetValue drops lines from sections
 * whose header does not end in "0]" or "1]". It keeps the first accepted header as SectionName and
 * stores known keys either as single totals or in two 20-slot arrays. GetSSTypeFromSectionName
 * later maps that header to a DeSSType. One instance serves one section, since later headers never
 * replace the name.
 */
using System;
using System.Linq;

namespace Evnevo.FRInfoProcessor.Data
{
    internal class SSSumInfo
    {
        public decimal[] HendoAry;
        public decimal[] SokyuAry;

        public string SectionName { get; set; }
        public decimal Zenki { get; set; }
        public decimal TokiJunRieki { get; set; }
        public decimal Other { get; set; }
        public decimal HendoTotal { get; set; }
        public decimal Kimatsu { get; set; }

        /// <summary>
        /// All amounts start at zero, and each array has 20 slots to match key numbers 1 to 20.
        /// </summary>
        public SSSumInfo()
        {
            SectionName = string.Empty;
            Zenki = 0.0m;
            HendoAry = new decimal[20];
            TokiJunRieki = 0.0m;
            Other = 0.0m;
            HendoTotal = 0.0m;
            Kimatsu = 0.0m;
            SokyuAry = new decimal[20];
            HendoAry = Enumerable.Repeat(0.0m, HendoAry.Length).ToArray();
            SokyuAry = Enumerable.Repeat(0.0m, SokyuAry.Length).ToArray();
        }

        public void SetValue(string section, string src)
        {
            // "[ShihonKin0]" and "[ShihonKin1]" pass this test; "[BaseInfo]" returns here.
            if (!section.EndsWith("0]") && !section.EndsWith("1]"))
            {
                return;
            }

            int no = 0;

            if (string.IsNullOrEmpty(SectionName))
            {
                SectionName = section;
            }

            // Each key test runs on its own and matches by prefix, and each value is the text
            // after the first "=". "Toukihendo_Goukei" also starts with "Toukihendo", so that line
            // reaches the numbered branch too. That branch writes a slot only when the last two
            // key characters convert to a number from 1 to 20.
            if (src.StartsWith("Zenki_Zandaka"))
            {
                Zenki = src.Substring(src.IndexOf("=") + 1).ToDecimal();
            }

            if (src.StartsWith("Toukijunrieki"))
            {
                TokiJunRieki = src.Substring(src.IndexOf("=") + 1).ToDecimal();
            }

            if (src.StartsWith("Other"))
            {
                Other = src.Substring(src.IndexOf("=") + 1).ToDecimal();
            }

            if (src.StartsWith("Toukihendo_Goukei"))
            {
                HendoTotal = src.Substring(src.IndexOf("=") + 1).ToDecimal();
            }

            if (src.StartsWith("Touki_Zandaka"))
            {
                Kimatsu = src.Substring(src.IndexOf("=") + 1).ToDecimal();
            }

            if (src.StartsWith("Toukihendo"))
            {
                // "Toukihendo03=1500" reads "03", so slot 2 gets 1500; numbers outside 1–20 are
                // ignored.
                no = src.Substring(src.IndexOf("=") - 2, 2).ToInt();
                if (0 < no && no <= HendoAry.Length)
                {
                    HendoAry[no - 1] = src.Substring(src.IndexOf("=") + 1).ToDecimal();
                }
            }

            if (src.StartsWith("Sokyumeisai"))
            {
                // Sokyumeisai keys use the same two-character numbering, but for the second array.
                no = src.Substring(src.IndexOf("=") - 2, 2).ToInt();
                if (0 < no && no <= SokyuAry.Length)
                {
                    SokyuAry[no - 1] = src.Substring(src.IndexOf("=") + 1).ToDecimal();
                }
            }
        }

        public DeSSType GetSSTypeFromSectionName()
        {
            // Each pattern needs the whole bracketed name followed by 0 or 1 and a closing
            // bracket, so "[jikokabushikimoshikomi0]" does not match the earlier jikokabushiki
            // pattern. An empty or unmatched name gives Unknown.
            if (SectionName.RegexMatchLow(@"\[shihonkin[01]\]"))
            {
                return DeSSType.ShihonKin;
            }
            else if (SectionName.RegexMatchLow(@"\[shinkabumoshikomi[01]\]"))
            {
                return DeSSType.ShinkabuMoshikomi;
            }
            else if (SectionName.RegexMatchLow(@"\[shihonjunbikin[01]\]"))
            {
                return DeSSType.ShihonJyunbiKin;
            }
            else if (SectionName.RegexMatchLow(@"\[sonotashihonjyouyokin[01]\]"))
            {
                return DeSSType.SonotaShihonJyoyoKin;
            }
            else if (SectionName.RegexMatchLow(@"\[shihonjyouyokin_goukei[01]\]"))
            {
                return DeSSType.ShihonJyoyoKinTotal;
            }
            else if (SectionName.RegexMatchLow(@"\[riekijunbikin[01]\]"))
            {
                return DeSSType.RiekiJyunbiKin;
            }
            else if (SectionName.RegexMatchLow(@"\[tumitatekin[01]\]"))
            {
                return DeSSType.BettoTsumitateKin;
            }
            else if (SectionName.RegexMatchLow(@"\[kurikoshiriekijyouyokin[01]\]"))
            {
                return DeSSType.KurikoshiRiekiJyoyoKin;
            }
            else if (SectionName.RegexMatchLow(@"\[riekijyouyokin_goukei[01]\]"))
            {
                return DeSSType.RiekiJyoyoKinTotal;
            }
            else if (SectionName.RegexMatchLow(@"\[jikokabushiki[01]\]"))
            {
                return DeSSType.JikoKabushiki;
            }
            else if (SectionName.RegexMatchLow(@"\[jikokabushikimoshikomi[01]\]"))
            {
                return DeSSType.JikoKabushikiMoshikomi;
            }
            else if (SectionName.RegexMatchLow(@"\[kabunushishihon_goukei[01]\]"))
            {
                return DeSSType.KabunushiShihonTotal;
            }
            else if (SectionName.RegexMatchLow(@"\[hyoukakanzansagakunado[01]\]"))
            {
                return DeSSType.HyokaKansan;
            }
            else if (SectionName.RegexMatchLow(@"\[shinkabuyoyakuken[01]\]"))
            {
                return DeSSType.ShinkabuYoyakuKen;
            }
            else if (SectionName.RegexMatchLow(@"\[junshisan_goukei[01]\]"))
            {
                return DeSSType.JyunshisanTotal;
            }
            else
            {
                return DeSSType.Unknown;
            }
        }
    }
}
