/*
 * Holds the final adjusted items and assigns the names used for e-Tax output. SetXbrlUniqueNames
 * works in two passes: first it gives each item its XBRL name and parent GID, renaming extension
 * items, then it points children of renamed items at the new parent names. ToDebugWrite appends
 * one comma-separated line per item.
 */
namespace Evnevo.FRInfoProcessor.Data
{
    using Evnevo.FRInfoProcessor.Log;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary> 最終情報ファイル情報 </summary>
    internal class XbrlInfoHolder
    {
        // データ
        /// <summary> 最終調整情報リスト </summary>
        public List<XbrlInfo> list;

        // メソッド
        /// <summary> コンストラクタ </summary>
        public XbrlInfoHolder()
        {
            // Unlike the other holders, the list starts empty rather than null, so callers can add
            // items directly.
            this.list = new List<XbrlInfo>();
        }
        /// <summary> e-Tax用のユニーク名を作成する </summary>
        public FRICResultCode SetXbrlUniqueNames()
        {
            // Reached only if the public list field has been set to null.
            if (this.list == null)
            {
                return LogUty.ErrRet(FRICResultCode.ErrSequence);
            }

            List<XbrlInfo> tmplist = new List<XbrlInfo>();

            try
            {
                long uniqueNum = 0;
                bool tmpAdd;
                // とりあえずUniqueNameをxbrlUniqueNameにコピーしておく
                // 合わせてParentGIDを設定する
                foreach (XbrlInfo xbr in this.list)
                {
                    xbr.XbrlUniqueName = xbr.UniqueName;

                    xbr.XbrlParentUniqueName = xbr.ParentUniqueName;
                    // Linear search for the parent among all items with the same report type. The
                    // first match supplies the GID, and if none matches, XbrlParentGID keeps its
                    // prior value.
                    foreach (XbrlInfo pxbr in this.list)
                    {
                        if (xbr.XbrlParentUniqueName.EqualsLow(pxbr.UniqueName) && xbr.ReportType == pxbr.ReportType)
                        {
                            xbr.XbrlParentGID = pxbr.GID;
                            break;
                        }
                    }

                    tmpAdd = false;
                    // 株主資本等変動計算書の拡張科目で前期末残高・当期末残高のものは，
                    // 同じ親科目を持つ対の科目と同じXBRLユニーク名にする
                    foreach (XbrlInfo sxbr in tmplist)
                    {
                        // Only items already renamed earlier in the list are checked, so a pair is
                        // joined only when its partner comes first. With several matches, the last
                        // one wins.
                        if (xbr.IsExtend && xbr.ReportType == (int)DeReportType.SS)
                        {
                            if (xbr.NssiSubType == (int)DeSSSubType.ZenkiAmount || xbr.NssiSubType == (int)DeSSSubType.KimatsuAmount)
                            {
                                if (xbr.ParentUniqueName.EqualsLow(sxbr.ParentUniqueName))
                                {
                                    if ((xbr.NssiSubType == (int)DeSSSubType.ZenkiAmount && sxbr.NssiSubType == (int)DeSSSubType.KimatsuAmount) ||
                                        (xbr.NssiSubType == (int)DeSSSubType.KimatsuAmount && sxbr.NssiSubType == (int)DeSSSubType.ZenkiAmount))
                                    {
                                        xbr.XbrlUniqueName = sxbr.XbrlUniqueName;
                                        tmpAdd = true;
                                    }
                                }
                            }
                        }
                    }
                    // An extension item that did not take a partner's name still has its original
                    // name, so it gets a new sequential one: the first becomes SrAcc_SrAccKmk1,
                    // the next SrAcc_SrAccKmk2. Paired items use no number.
                    if (xbr.IsExtend && xbr.XbrlUniqueName.EqualsLow(xbr.UniqueName))
                    {
                        uniqueNum++;
                        xbr.XbrlUniqueName = "SrAcc_SrAccKmk" + uniqueNum.ToString();
                        tmpAdd = true;
                    }
                    // ユニーク名を変更したものはtmplistに確保
                    if (tmpAdd)
                    {
                        // tmplist keeps a new XbrlInfo built from each renamed item, so the second
                        // pass can map old unique names to new ones.
                        XbrlInfo xsin = new XbrlInfo(xbr);
                        tmplist.Add(xsin);
                    }
                }

                // 親科目情報がまだ変更されていないので，変更しておく
                foreach (XbrlInfo xbr in this.list)
                {
                    // Parents are looked up by original UniqueName and report type, and the first
                    // renamed match sets both the new parent name and its GID. Items whose parent
                    // was not renamed keep the values from the first pass.
                    foreach (XbrlInfo pxbr in tmplist)
                    {
                        if (xbr.ParentUniqueName.EqualsLow(pxbr.UniqueName) && xbr.ReportType == pxbr.ReportType)
                        {
                            xbr.XbrlParentUniqueName = pxbr.XbrlUniqueName;
                            xbr.XbrlParentGID = pxbr.GID;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                // Logged and rethrown to the caller.
                throw;
            }
            return FRICResultCode.Success;
        }
        /// <summary> デバッグ出力 </summary>
        public void ToDebugWrite(string path)
        {
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, " 最終調整情報\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            foreach (XbrlInfo xsi in this.list)
            {
                // "Amt;" and "Odr:" prefix the amount and order so they can be told apart in the
                // dump.
                string f = string.Join(",", new object[] { xsi.ReportType.ToString(), xsi.Caption, "Amt;" + xsi.Amount.ToString(), "Odr:" + xsi.Order.ToString(), xsi.XbrlUniqueName
                    , xsi.XbrlParentUniqueName, xsi.IsExtend.ToString(), xsi.ClassCaption, xsi.UniqueName, xsi.ParentUniqueName
                    , xsi.Balance.ToString(), xsi.ItemType.ToString(), xsi.PeriodType.ToString(), xsi.Abst.ToString(), xsi.OrderType.ToString()});
                File.AppendAllText(path, f + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            }

            return;
        }
    }
}
