/*
 * Gathers settings from sectioned key=value lines. SetValue is called once per line with the
 * section header the line falls under. It fills a flag, two named reasons and three fixed-size
 * arrays whose numbered keys map 1-based to slots. Reset clears everything without changing the
 * array sizes.
 */
using System;
using System.Linq;

namespace Evnevo.FRInfoProcessor.Data
{
    internal class SSCmnInfo
    {
        public string[] JiyuNameAry;
        public string[] ItemNameAry;
        public bool[] ItemEnableAry;
        public bool UseSokyu;

        public string JiyuNameTokiJunRieki { get; set; }
        public string JiyuNameOther { get; set; }

        public SSCmnInfo()
        {
            // Slot counts are 20 reasons, 17 item names and 17 enable flags; key numbers above
            // these are dropped.
            JiyuNameAry = new string[20];
            ItemNameAry = new string[17];
            ItemEnableAry = new bool[17];
            Reset();
        }

        public void Reset()
        {
            JiyuNameTokiJunRieki = string.Empty;
            JiyuNameOther = string.Empty;
            UseSokyu = false;
            // Reset builds new arrays of the same length, so an array reference taken earlier
            // keeps its old contents.
            JiyuNameAry = Enumerable.Repeat(string.Empty, JiyuNameAry.Length).ToArray();
            ItemNameAry = Enumerable.Repeat(string.Empty, ItemNameAry.Length).ToArray();
            ItemEnableAry = Enumerable.Repeat(false, ItemEnableAry.Length).ToArray();
        }

        public void SetValue(string section, string src)
        {
            if (section.EqualsLow("[BaseInfo]") && src.StartsWith("Use_Sokyu"))
            {
                // The value is the text after the first "="; any non-zero number turns the flag
                // on.
                UseSokyu = src.Substring(src.IndexOf("=") + 1).ToInt() != 0;
            }

            int no;
            if (section.EqualsLow("[ItemName]"))
            {
                if (src.StartsWith("ItemName"))
                {
                    // The key number is the two characters just before "=", so each line needs "="
                    // with at least two characters ahead of it: "ItemName05=Cash" gives 5 and
                    // fills slot 4.
                    no = src.Substring(src.IndexOf("=") - 2, 2).ToInt();
                    if (0 < no && no <= ItemNameAry.Length)
                    {
                        ItemNameAry[no - 1] = src.Substring(src.IndexOf("=") + 1);
                    }
                }
            }

            if (section.EqualsLow("[ItemOut]"))
            {
                if (src.StartsWith("ItemOut"))
                {
                    no = src.Substring(src.IndexOf("=") - 2, 2).ToInt();
                    if (0 < no && no <= ItemEnableAry.Length)
                    {
                        ItemEnableAry[no - 1] = src.Substring(src.IndexOf("=") + 1).ToInt() != 0;
                    }
                }
            }

            if (section.EqualsLow("[Jiyuu]"))
            {
                // The two named keys are tested before the bare prefix, so they are not read as
                // numbered reasons.
                if (src.StartsWith("Jiyuu_Toukijunrieki"))
                {
                    JiyuNameTokiJunRieki = src.Substring(src.IndexOf("=") + 1);
                }
                else if (src.StartsWith("Jiyuu_Other"))
                {
                    JiyuNameOther = src.Substring(src.IndexOf("=") + 1);
                }
                else if (src.StartsWith("Jiyuu"))
                {
                    // Any other Jiyuu key is read as a numbered reason, again from the two
                    // characters before "="; blank and other lines are skipped.
                    no = src.Substring(src.IndexOf("=") - 2, 2).ToInt();
                    if (0 < no && no <= JiyuNameAry.Length)
                    {
                        JiyuNameAry[no - 1] = src.Substring(src.IndexOf("=") + 1);
                    }
                }
            }
        }
    }
}
