/*
 * Holds the shareholders' equity change statement in two lists. list is seeded by Init from a
 * fixed table, and hendolist holds change-amount rows linked to list rows by parent unique name.
 * Init must run first: most methods log ErrSequence and stop while a list they need is still null,
 * and IsThereExtendHyokaKansan and ToDebugWrite dereference list directly. SetAmounts writes
 * opening, change-total and closing amounts into list and two named change amounts into hendolist.
 * AddHendoAmount appends further change rows, AddExtendHyokaKansan builds a second SrAcc_
 * valuation group, and SetExCaptionAndEnableYN applies captions by item index.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Evnevo.FRInfoProcessor.Log;
using System;

namespace Evnevo.FRInfoProcessor.Data
{
    // 正規化した株主資本等変動計算書情報保持クラス
    internal class NormalizedSSInfoHolder
    {
        /// <summary>
        /// Statement rows in display order; null until Init.
        /// </summary>
        public List<NormalizedSSInfo> list;     // 科目情報リスト
        /// <summary>
        /// Change-amount rows, printed by ToDebugWrite under the list row whose unique name equals
        /// their BaseParentUniqueName; null until Init.
        /// </summary>
        public List<NormalizedSSInfo> hendolist; // 変動額情報リスト

        public NormalizedSSInfoHolder()
        {
            list = null;
            hendolist = null;
        }

        /// <summary>
        /// Only rows whose Type equals type are touched. zenki, hendototal and kimatsu go to list
        /// rows, while jyunrieki and other go to hendolist rows. Rows that are missing are simply
        /// skipped, and the method returns nothing, so success is visible only in the log.
        /// </summary>
        public void SetAmounts(DeSSType type, decimal zenki, decimal other, decimal jyunrieki, decimal hendototal, decimal kimatsu)
        {
            if (list == null || hendolist == null)
            {
                _ = LogUty.ErrRet(FRICResultCode.ErrSequence);
                return;
            }

            // chk gives each subtype its own weight (1, 10, 100) so that 111 means each was set
            // once and the scan can stop. For example, Zenki, HendoTotal, Kimatsu gives 1, 11, 111
            // and breaks. A second ZenkiAmount before the others gives 2, 12, 112, so the loop
            // runs to the end and still sets every matching row. Title and HendoTitle rows fall
            // through the default branch.
            long chk = 0;

            // 科目情報リストを操作
            foreach (var info in list)
            {
                if (info.Type != type)
                {
                    continue;
                }

                switch (info.SubType)
                {
                    case DeSSSubType.ZenkiAmount:
                        info.Amount = zenki;
                        chk++;
                        break;
                    case DeSSSubType.HendoTotal:
                        info.Amount = hendototal;
                        chk += 10;
                        break;
                    case DeSSSubType.KimatsuAmount:
                        info.Amount = kimatsu;
                        chk += 100;
                        break;
                    default:
                        break;
                }

                if (chk == (1 + 10 + 100))
                {
                    break;
                }
            }

            // 変動額情報リストを操作
            chk = 0;
            // Same early-exit scheme with weights 1 and 10: 11 means both the net-income row and
            // the non-equity row have been set once.
            foreach (var info in hendolist)
            {
                if (info.Type != type)
                {
                    continue;
                }

                // Rows whose unique name starts with SrAcc are skipped, such as the
                // SrAcc_SrAccSSHykKnsHA copies that AddExtendHyokaKansan appends. Only the
                // non-SrAcc rows receive these amounts. BaseUniqueName must be non-null here.
                if (info.BaseUniqueName.StartsWith("SrAcc"))
                {
                    continue;
                }

                // Net income is matched by exact caption equality, while the non-equity row only
                // needs its caption to contain the phrase. Any other row of the type is left
                // unchanged. BaseCaption must be non-null for Contains.
                if ("当期純利益" == info.BaseCaption)
                {
                    info.Amount = jyunrieki;
                    chk++;
                }
                else if (info.BaseCaption.Contains("株主資本以外"))
                {
                    info.Amount = other;
                    chk += 10;
                }

                if (chk == (1 + 10))
                {
                    break;
                }
            }
        }

        // 変動額情報登録(別表5-2の名称変更に伴う追加)
        public void AddHendoAmount(DeSSType type, string uniname, string basecaption, string caption, bool isextend, decimal amount)
        {
            // Needs hendolist and three non-empty strings; otherwise it logs ErrSequence, even for
            // bad arguments, and adds nothing. No duplicate check is made, so repeating a call
            // adds another row.
            if (hendolist == null || (uniname?.Length ?? 0) <= 0 || (basecaption?.Length ?? 0) <= 0 || (caption?.Length ?? 0) <= 0)
            {
                _ = LogUty.ErrRet(FRICResultCode.ErrSequence);
                return;
            }

            // The new row takes as parent the parent of the type's HendoTotal row in list. In the
            // extended valuation group, that parent is SrAcc_SrAccSSHykKnsH, the HendoTitle copy's
            // own unique name. This is what makes ToDebugWrite print the row under that heading.
            // If list holds no such row, the parent is an empty string.
            NormalizedSSInfo info = new NormalizedSSInfo()
            {
                BaseCaption = basecaption,
                BaseUniqueName = uniname,
                BaseParentUniqueName = GetParentUniqueNameFromTypes(type, DeSSSubType.HendoTotal),
                BaseItemIndex = -1,
                XbrlCaption = caption,
                IsExtend = isextend,
                Amount = amount,
                Type = type,
                SubType = DeSSSubType.HendoAmount
            };
            hendolist.Add(info);
        }

        // 変動額リスト参照用タイプから親先頭科目ユニーク名の取得
        public string GetParentUniqueNameFromTypes(DeSSType type, DeSSSubType subtype)
        {
            // A null list logs ErrSequence and returns an empty string, which AddHendoAmount
            // stores as the parent.
            if (list == null)
            {
                _ = LogUty.ErrRet(FRICResultCode.ErrSequence);
                return string.Empty;
            }

            string ret = string.Empty;

            // The scan never stops early, so when several rows share the type and subtype, the
            // last one in list order decides. No match leaves the empty string.
            foreach (var info in list)
            {
                if (info.Type != type)
                {
                    continue;
                }
                if (info.SubType == subtype)
                {
                    ret = info.BaseParentUniqueName;
                }
            }

            return ret;
        }

        // 評価・換算差額等の拡張があるか
        public bool IsThereExtendHyokaKansan()
        {
            // list is used without a null check, so Init must have run. Returns true as soon as
            // any HyokaKansan row has a unique name starting with SrAcc. None of the HyokaKansan
            // rows in Init's table do.
            foreach (var info in list)
            {
                if ((info.BaseUniqueName.StartsWith("SrAcc")) &&
                    (DeSSType.HyokaKansan == info.Type))
                {
                    return true;
                }
            }

            // 拡張はない
            return false;
        }

        // 評価・換算差額等項目を拡張リストに追加
        public FRICResultCode AddExtendHyokaKansan()
        {
            // Works in two phases. First it copies the valuation rows of list into a new SrAcc_
            // group inserted right after the HyokaKansanTitle row. Then it appends SrAcc_ copies
            // of every HyokaKansan row in hendolist.
            try
            {
                if (list == null || hendolist == null)
                {
                    return LogUty.ErrRet(FRICResultCode.ErrSequence);
                }

                // ix ends as the index of the last HyokaKansanTitle row. In Init's table that is
                // 65, so the five copies land at 66 to 70 and the original valuation rows shift to
                // 71 to 75.
                int ix = -1;
                int cnt;

                // 拡張するリスト情報の退避
                NormalizedSSInfo[] newinfo = new NormalizedSSInfo[5]; // 正規化科目情報保持用

                #region 評価・換算差額等関連情報を"SrAcc"に繋がるもの以外追加
                foreach (var info in list)
                {
                    if (info.Type == DeSSType.HyokaKansanTitle)
                    {
                        ix = list.IndexOf(info);
                    }

                    if (info.Type != DeSSType.HyokaKansan)
                    {
                        continue;
                    }

                    // Each of the five subtypes fills one slot of newinfo, so list must hold a
                    // HyokaKansan row of every subtype, as Init's table does; a later duplicate
                    // overwrites the earlier slot. After the switch, every HyokaKansan row has
                    // IsExtend cleared, and only the inserted copies get it set.
                    switch (info.SubType)
                    {
                        // The copy keeps the original heading caption as its BaseCaption, while
                        // the original row's XbrlCaption becomes the total caption. The other
                        // copies hang under SrAcc_SrAccSSHykKns, and the HendoTotal copy hangs
                        // under the HendoTitle copy. ZenkiAmount and KimatsuAmount share the ZK
                        // name, as opening and closing rows share a name in Init's table.
                        case DeSSSubType.Title:
                            newinfo[0] = new NormalizedSSInfo(info)
                            {
                                BaseCaption = info.XbrlCaption,
                                BaseUniqueName = "SrAcc_SrAccSSHykKns"
                            };
                            info.XbrlCaption = "評価・換算差額等合計";
                            break;
                        case DeSSSubType.ZenkiAmount:
                            newinfo[1] = new NormalizedSSInfo(info)
                            {
                                BaseCaption = info.XbrlCaption,
                                BaseUniqueName = "SrAcc_SrAccSSHykKnsZK",
                                BaseParentUniqueName = "SrAcc_SrAccSSHykKns"
                            };
                            break;
                        case DeSSSubType.HendoTitle:
                            newinfo[2] = new NormalizedSSInfo(info)
                            {
                                BaseCaption = info.XbrlCaption,
                                BaseUniqueName = "SrAcc_SrAccSSHykKnsH",
                                BaseParentUniqueName = "SrAcc_SrAccSSHykKns"
                            };
                            break;
                        case DeSSSubType.HendoTotal:
                            newinfo[3] = new NormalizedSSInfo(info)
                            {
                                BaseCaption = info.XbrlCaption,
                                BaseUniqueName = "SrAcc_SrAccSSHykKnsHT",
                                BaseParentUniqueName = "SrAcc_SrAccSSHykKnsH"
                            };
                            break;
                        case DeSSSubType.KimatsuAmount:
                            newinfo[4] = new NormalizedSSInfo(info)
                            {
                                BaseCaption = info.XbrlCaption,
                                BaseUniqueName = "SrAcc_SrAccSSHykKnsZK",
                                BaseParentUniqueName = "SrAcc_SrAccSSHykKns"
                            };
                            break;
                        default:
                            break;
                    }

                    // 拡張フラグを落としておく
                    info.IsExtend = false;
                }

                // With no HyokaKansanTitle row there is nowhere to insert, so ErrSequence returns
                // before list grows. The IsExtend flags and the renamed caption have already
                // changed by then.
                if (ix < 0)
                {
                    return LogUty.ErrRet(FRICResultCode.ErrSequence);
                }

                // リストに新しい情報を追加する
                for (int ii = 0; ii < newinfo.Length; ii++)
                {
                    // Insertion happens after the foreach because changing list during enumeration
                    // would throw. ix is incremented before each insert, so the copies keep slot
                    // order: Title, ZenkiAmount, HendoTitle, HendoTotal, KimatsuAmount.
                    ix++;
                    newinfo[ii].IsExtend = true;
                    list.Insert(ix, newinfo[ii]);
                }
                #endregion

                #region 評価・換算差額等細部関連情報を作成
                // 必要な項目を新たに作成
                cnt = 0;   // 拡張科目に番号を振る,ユニークネーム用
                // Copies are collected in tmp and appended afterwards, because adding to hendolist
                // inside its own foreach would throw InvalidOperationException.
                List<NormalizedSSInfo> tmp = new List<NormalizedSSInfo>();

                foreach (var info in hendolist)
                {
                    if (info.Type != DeSSType.HyokaKansan)
                    {
                        continue;
                    }

                    // cnt numbers the copies from 1 in hendolist order, giving
                    // SrAcc_SrAccSSHykKnsHA1, HA2 and so on. All of them hang under the HendoTitle
                    // copy SrAcc_SrAccSSHykKnsH, and the original rows stay in hendolist.
                    cnt++;
                    NormalizedSSInfo nsinfo = new NormalizedSSInfo(info)
                    {
                        BaseUniqueName = "SrAcc_SrAccSSHykKnsHA" + cnt.ToString(),
                        BaseParentUniqueName = "SrAcc_SrAccSSHykKnsH",
                        IsExtend = true
                    };

                    tmp.Add(nsinfo);
                }

                foreach (var item in tmp)
                {
                    hendolist.Add(item);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so callers see Success, ErrSequence, or the original
                // exception.
                _ = LogUty.ExceptionRet(ex.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }

        // 拡張科目の表示名と有効無効の設定
        public FRICResultCode SetExCaptionAndEnableYN(string[] captary)
        {
            if (list == null || hendolist == null)
            {
                return LogUty.ErrRet(FRICResultCode.ErrSequence);
            }
            // Only an empty array is rejected here with ErrParam.
            if ((captary != null) && (captary.Length == 0))
            {
                return LogUty.ErrRet(FRICResultCode.ErrParam);
            }

            try
            {
                foreach (var info in list)
                {
                    // Only list rows whose BaseItemIndex lies in 0 to captary.Length-1 are
                    // updated, through NormalizedXbrlCaption. For example, with three captions,
                    // rows indexed 0, 1 and 2 change, while rows indexed -1 or 5 keep their
                    // captions. hendolist rows are never visited.
                    if ((info.BaseItemIndex < captary.Length) && (0 <= info.BaseItemIndex))
                    {
                        info.NormalizedXbrlCaption(captary[info.BaseItemIndex]);
                    }
                }
            }
            catch (Exception ex)
            {
                _ = LogUty.ExceptionRet(ex.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }

        // 初期情報作成
        public void Init()
        {
            // 準備
            if (list == null)
            {
                // Both lists are reused and cleared, so calling Init again discards all amounts,
                // added change rows and the extended valuation group.
                list = new List<NormalizedSSInfo>();
            }
            list.Clear();
            if (hendolist == null)
            {
                hendolist = new List<NormalizedSSInfo>();
            }
            hendolist.Clear();

            // 追加する株主資本等変動計算書の初期情報
            string[] ary = {
                // 株式会社等における項目(標準)
                "株主資本等変動計算書,jpfr-t-cte_StatementsOfChangesInNetAssetsAbstract,,-1,1,SSRoot,Title",
                    "株主資本,jpfr-t-cte_ShareholdersEquitySSAbstract,jpfr-t-cte_StatementsOfChangesInNetAssetsAbstract,0,1,KabunushiShihon,Title",
                        "資本金,jpfr-t-cte_CapitalStockSSAbstract,jpfr-t-cte_ShareholdersEquitySSAbstract,1,0,ShihonKin,Title",
                            ",jpfr-t-cte_CapitalStock,jpfr-t-cte_CapitalStockSSAbstract,-1,0,ShihonKin,ZenkiAmount",
                            ",jpfr-t-cte_ChangesOfItemsDuringThePeriodCAPAbstract,jpfr-t-cte_CapitalStockSSAbstract,-1,0,ShihonKin,HendoTitle",
                            ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodCAP,jpfr-t-cte_ChangesOfItemsDuringThePeriodCAPAbstract,-1,0,ShihonKin,HendoTotal",
                            ",jpfr-t-cte_CapitalStock,jpfr-t-cte_CapitalStockSSAbstract,-1,0,ShihonKin,KimatsuAmount",
                        "新株申込証拠金,SrAcc_SrAccSSSnkb,jpfr-t-cte_ShareholdersEquitySSAbstract,2,0,ShinkabuMoshikomi,Title",
                            ",SrAcc_SrAccSSSnkbZK,SrAcc_SrAccSSSnkb,-1,0,ShinkabuMoshikomi,ZenkiAmount",
                            ",SrAcc_SrAccSSSnkbH,SrAcc_SrAccSSSnkb,-1,0,ShinkabuMoshikomi,HendoTitle",
                            ",SrAcc_SrAccSSSnkbHT,SrAcc_SrAccSSSnkbH,-1,0,ShinkabuMoshikomi,HendoTotal",
                            ",SrAcc_SrAccSSSnkbZK,SrAcc_SrAccSSSnkb,-1,0,ShinkabuMoshikomi,KimatsuAmount",
                    "資本剰余金,jpfr-t-cte_CapitalSurplusSSAbstract,jpfr-t-cte_ShareholdersEquitySSAbstract,3,1,ShihonJyoyoKin,Title",
                        "資本準備金,jpfr-t-cte_LegalCapitalSurplusSSAbstract,jpfr-t-cte_CapitalSurplusSSAbstract,4,0,ShihonJyunbiKin,Title",
                            ",jpfr-t-cte_LegalCapitalSurplus,jpfr-t-cte_LegalCapitalSurplusSSAbstract,-1,0,ShihonJyunbiKin,ZenkiAmount",
                            ",jpfr-t-cte_ChangesOfItemsDuringThePeriodLCSAbstract,jpfr-t-cte_LegalCapitalSurplusSSAbstract,-1,0,ShihonJyunbiKin,HendoTitle",
                            ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodLCS,jpfr-t-cte_ChangesOfItemsDuringThePeriodLCSAbstract,-1,0,ShihonJyunbiKin,HendoTotal",
                            ",jpfr-t-cte_LegalCapitalSurplus,jpfr-t-cte_LegalCapitalSurplusSSAbstract,-1,0,ShihonJyunbiKin,KimatsuAmount",
                        "その他資本剰余金,jpfr-t-cte_OtherCapitalSurplusSSAbstract,jpfr-t-cte_CapitalSurplusSSAbstract,5,0,SonotaShihonJyoyoKin,Title",
                            ",jpfr-t-cte_OtherCapitalSurplus,jpfr-t-cte_OtherCapitalSurplusSSAbstract,-1,0,SonotaShihonJyoyoKin,ZenkiAmount",
                            ",jpfr-t-cte_ChangesOfItemsDuringThePeriodOCSAbstract,jpfr-t-cte_OtherCapitalSurplusSSAbstract,-1,0,SonotaShihonJyoyoKin,HendoTitle",
                            ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodOCS,jpfr-t-cte_ChangesOfItemsDuringThePeriodOCSAbstract,-1,0,SonotaShihonJyoyoKin,HendoTotal",
                            ",jpfr-t-cte_OtherCapitalSurplus,jpfr-t-cte_OtherCapitalSurplusSSAbstract,-1,0,SonotaShihonJyoyoKin,KimatsuAmount",
                        ",jpfr-t-cte_TotalCapitalSurplusSSAbstract,jpfr-t-cte_CapitalSurplusSSAbstract,3,1,ShihonJyoyoKinTotal,Title",
                            ",jpfr-t-cte_CapitalSurplus,jpfr-t-cte_TotalCapitalSurplusSSAbstract,-1,1,ShihonJyoyoKinTotal,ZenkiAmount",
                            ",jpfr-t-cte_ChangesOfItemsDuringThePeriodCSAbstract,jpfr-t-cte_TotalCapitalSurplusSSAbstract,-1,1,ShihonJyoyoKinTotal,HendoTitle",
                            ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodCS,jpfr-t-cte_ChangesOfItemsDuringThePeriodCSAbstract,-1,1,ShihonJyoyoKinTotal,HendoTotal",
                            ",jpfr-t-cte_CapitalSurplus,jpfr-t-cte_TotalCapitalSurplusSSAbstract,-1,1,ShihonJyoyoKinTotal,KimatsuAmount",
                    "利益剰余金,jpfr-t-cte_RetainedEarningsSSAbstract,jpfr-t-cte_ShareholdersEquitySSAbstract,6,1,RiekiJyoyoKin,Title",
                        "利益準備金,jpfr-t-cte_LegalRetainedEarningsSSAbstract,jpfr-t-cte_RetainedEarningsSSAbstract,7,0,RiekiJyunbiKin,Title",
                            ",jpfr-t-cte_LegalRetainedEarnings,jpfr-t-cte_LegalRetainedEarningsSSAbstract,-1,0,RiekiJyunbiKin,ZenkiAmount",
                            ",jpfr-t-cte_ChangesOfItemsDuringThePeriodLREAbstract,jpfr-t-cte_LegalRetainedEarningsSSAbstract,-1,0,RiekiJyunbiKin,HendoTitle",
                            ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodLRE,jpfr-t-cte_ChangesOfItemsDuringThePeriodLREAbstract,-1,0,RiekiJyunbiKin,HendoTotal",
                            ",jpfr-t-cte_LegalRetainedEarnings,jpfr-t-cte_LegalRetainedEarningsSSAbstract,-1,0,RiekiJyunbiKin,KimatsuAmount",
                        "その他利益剰余金,jpfr-t-cte_OtherRetainedEarningsSSAbstract,jpfr-t-cte_RetainedEarningsSSAbstract,8,1,SonotaRiekiJyoyoKin,Title",
                            "別途積立金,jpfr-etax-t-cte_ReserveAbstract,jpfr-t-cte_OtherRetainedEarningsSSAbstract,9,0,BettoTsumitateKin,Title",
                                ",jpfr-etax-t-cte_Reserve,jpfr-etax-t-cte_ReserveAbstract,-1,0,BettoTsumitateKin,ZenkiAmount",
                                ",jpfr-etax-t-cte_ChangesOfItemsDuringThePeriodReserveAbstract,jpfr-etax-t-cte_ReserveAbstract,-1,0,BettoTsumitateKin,HendoTitle",
                                ",jpfr-etax-t-cte_TotalChangesOfItemsDuringThePeriodReserve,jpfr-etax-t-cte_ChangesOfItemsDuringThePeriodReserveAbstract,-1,0,BettoTsumitateKin,HendoTotal",
                                ",jpfr-etax-t-cte_Reserve,jpfr-etax-t-cte_ReserveAbstract,-1,0,BettoTsumitateKin,KimatsuAmount",
                            "繰越利益剰余金,jpfr-t-cte_RetainedEarningsBroughtForwardSSAbstract,jpfr-t-cte_OtherRetainedEarningsSSAbstract,10,0,KurikoshiRiekiJyoyoKin,Title",
                                ",jpfr-t-cte_RetainedEarningsBroughtForward,jpfr-t-cte_RetainedEarningsBroughtForwardSSAbstract,-1,0,KurikoshiRiekiJyoyoKin,ZenkiAmount",
                                ",jpfr-t-cte_ChangesOfItemsDuringThePeriodREBFAbstract,jpfr-t-cte_RetainedEarningsBroughtForwardSSAbstract,-1,0,KurikoshiRiekiJyoyoKin,HendoTitle",
                                ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodREBF,jpfr-t-cte_ChangesOfItemsDuringThePeriodREBFAbstract,-1,0,KurikoshiRiekiJyoyoKin,HendoTotal",
                                ",jpfr-t-cte_RetainedEarningsBroughtForward,jpfr-t-cte_RetainedEarningsBroughtForwardSSAbstract,-1,0,KurikoshiRiekiJyoyoKin,KimatsuAmount",
                        ",jpfr-t-cte_TotalRetainedEarningsSSAbstract,jpfr-t-cte_RetainedEarningsSSAbstract,6,1,RiekiJyoyoKinTotal,Title",
                            ",jpfr-t-cte_RetainedEarnings,jpfr-t-cte_TotalRetainedEarningsSSAbstract,-1,1,RiekiJyoyoKinTotal,ZenkiAmount",
                            ",jpfr-t-cte_ChangesOfItemsDuringThePeriodREAbstract,jpfr-t-cte_TotalRetainedEarningsSSAbstract,-1,1,RiekiJyoyoKinTotal,HendoTitle",
                            ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodRE,jpfr-t-cte_ChangesOfItemsDuringThePeriodREAbstract,-1,1,RiekiJyoyoKinTotal,HendoTotal",
                            ",jpfr-t-cte_RetainedEarnings,jpfr-t-cte_TotalRetainedEarningsSSAbstract,-1,1,RiekiJyoyoKinTotal,KimatsuAmount",
                    "自己株式,jpfr-t-cte_TreasuryStockSSAbstract,jpfr-t-cte_ShareholdersEquitySSAbstract,11,0,JikoKabushiki,Title",
                        ",jpfr-t-cte_TreasuryStock,jpfr-t-cte_TreasuryStockSSAbstract,-1,0,JikoKabushiki,ZenkiAmount",
                        ",jpfr-t-cte_ChangesOfItemsDuringThePeriodTSAbstract,jpfr-t-cte_TreasuryStockSSAbstract,-1,0,JikoKabushiki,HendoTitle",
                        ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodTS,jpfr-t-cte_ChangesOfItemsDuringThePeriodTSAbstract,-1,0,JikoKabushiki,HendoTotal",
                        ",jpfr-t-cte_TreasuryStock,jpfr-t-cte_TreasuryStockSSAbstract,-1,0,JikoKabushiki,KimatsuAmount",
                    "自己株式申込証拠金,SrAcc_SrAccSSJkkb,jpfr-t-cte_ShareholdersEquitySSAbstract,12,0,JikoKabushikiMoshikomi,Title",
                        ",SrAcc_SrAccSSJkkbZK,SrAcc_SrAccSSJkkb,-1,0,JikoKabushikiMoshikomi,ZenkiAmount",
                        ",SrAcc_SrAccSSJkkbH,SrAcc_SrAccSSJkkb,-1,0,JikoKabushikiMoshikomi,HendoTitle",
                        ",SrAcc_SrAccSSJkkbHT,SrAcc_SrAccSSJkkbH,-1,0,JikoKabushikiMoshikomi,HendoTotal",
                        ",SrAcc_SrAccSSJkkbZK,SrAcc_SrAccSSJkkb,-1,0,JikoKabushikiMoshikomi,KimatsuAmount",
                    "株主資本合計,jpfr-t-cte_TotalShareholdersEquitySSAbstract,jpfr-t-cte_ShareholdersEquitySSAbstract,13,1,KabunushiShihonTotal,Title",
                        ",jpfr-t-cte_ShareholdersEquity,jpfr-t-cte_TotalShareholdersEquitySSAbstract,-1,1,KabunushiShihonTotal,ZenkiAmount",
                        ",jpfr-t-cte_ChangesOfItemsDuringThePeriodSEAbstract,jpfr-t-cte_TotalShareholdersEquitySSAbstract,-1,1,KabunushiShihonTotal,HendoTitle",
                        ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodSE,jpfr-t-cte_ChangesOfItemsDuringThePeriodSEAbstract,-1,1,KabunushiShihonTotal,HendoTotal",
                        ",jpfr-t-cte_ShareholdersEquity,jpfr-t-cte_TotalShareholdersEquitySSAbstract,-1,1,KabunushiShihonTotal,KimatsuAmount",
                ",jpfr-t-cte_ValuationAndTranslationAdjustmentsSSAbstract,jpfr-t-cte_StatementsOfChangesInNetAssetsAbstract,-1,1,HyokaKansanTitle,Title",
                    "評価・換算差額等,jpfr-t-cte_TotalValuationAndTranslationAdjustmentsSSAbstract,jpfr-t-cte_ValuationAndTranslationAdjustmentsSSAbstract,14,0,HyokaKansan,Title",
                        ",jpfr-t-cte_ValuationAndTranslationAdjustments,jpfr-t-cte_TotalValuationAndTranslationAdjustmentsSSAbstract,-1,0,HyokaKansan,ZenkiAmount",
                        ",jpfr-t-cte_ChangesOfItemsDuringThePeriodVTAAbstract,jpfr-t-cte_TotalValuationAndTranslationAdjustmentsSSAbstract,-1,0,HyokaKansan,HendoTitle",
                        ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodVTA,jpfr-t-cte_ChangesOfItemsDuringThePeriodVTAAbstract,-1,0,HyokaKansan,HendoTotal",
                        ",jpfr-t-cte_ValuationAndTranslationAdjustments,jpfr-t-cte_TotalValuationAndTranslationAdjustmentsSSAbstract,-1,0,HyokaKansan,KimatsuAmount",
                "新株予約権,jpfr-t-cte_SubscriptionRightsToSharesSSAbstract,jpfr-t-cte_StatementsOfChangesInNetAssetsAbstract,15,0,ShinkabuYoyakuKen,Title",
                    ",jpfr-t-cte_SubscriptionRightsToShares,jpfr-t-cte_SubscriptionRightsToSharesSSAbstract,-1,0,ShinkabuYoyakuKen,ZenkiAmount",
                    ",jpfr-t-cte_ChangesOfItemsDuringThePeriodSRSAbstract,jpfr-t-cte_SubscriptionRightsToSharesSSAbstract,-1,0,ShinkabuYoyakuKen,HendoTitle",
                    ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodSRS,jpfr-t-cte_ChangesOfItemsDuringThePeriodSRSAbstract,-1,0,ShinkabuYoyakuKen,HendoTotal",
                    ",jpfr-t-cte_SubscriptionRightsToShares,jpfr-t-cte_SubscriptionRightsToSharesSSAbstract,-1,0,ShinkabuYoyakuKen,KimatsuAmount",
                "純資産合計,jpfr-t-cte_NetAssetsSSAbstract,jpfr-t-cte_StatementsOfChangesInNetAssetsAbstract,16,1,JyunshisanTotal,Title",
                    ",jpfr-t-cte_NetAssets,jpfr-t-cte_NetAssetsSSAbstract,-1,1,JyunshisanTotal,ZenkiAmount",
                    ",jpfr-t-cte_ChangesOfItemsDuringThePeriodNAAbstract,jpfr-t-cte_NetAssetsSSAbstract,-1,1,JyunshisanTotal,HendoTitle",
                    ",jpfr-t-cte_TotalChangesOfItemsDuringThePeriodNA,jpfr-t-cte_ChangesOfItemsDuringThePeriodNAAbstract,-1,1,JyunshisanTotal,HendoTotal",
                    ",jpfr-t-cte_NetAssets,jpfr-t-cte_NetAssetsSSAbstract,-1,1,JyunshisanTotal,KimatsuAmount",
            };

            // Each comma-separated row of the table is passed whole to the NormalizedSSInfo
            // constructor and appended in table order. AddExtendHyokaKansan's insertion index and
            // ToDebugWrite's output depend on this order. Each item is a Title row followed by its
            // ZenkiAmount, HendoTitle, HendoTotal and KimatsuAmount rows. The last two fields
            // match the DeSSType and DeSSSubType names used in this class.
            foreach (var data in ary)
            {
                var info = new NormalizedSSInfo(data);
                list.Add(info);
            }
        }

        #region デバッグサポート

        // ログ出力
        public void ToDebugWrite(string path)
        {
            // Appends Shift_JIS lines, opening and closing the file for each one; list must be
            // non-null.
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, " 正規化後の株主資本等変動計算書情報\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
            File.AppendAllText(path, "***************************************************\r\n", System.Text.Encoding.GetEncoding("shift_jis"));

            string res;
            foreach (var data in list)
            {
                res = string.Join(",", new object[]
                {
                    data.Type,
                    data.SubType,
                    data.BaseCaption,
                    data.XbrlCaption,
                    data.Amount,
                    data.BaseUniqueName,
                    data.BaseParentUniqueName,
                    data.BaseItemIndex,
                    data.IsExtend ? "拡張" : "通常",
                    data.IsFixed ? "変更不可" : "変更可"
                });
                File.AppendAllText(path, res + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));

                // After each HendoTitle row, every hendolist row whose parent equals that row's
                // unique name is printed, so change amounts appear under their heading. hendolist
                // is rescanned for each HendoTitle row. A change row whose parent matches no
                // HendoTitle row is never printed.
                if (DeSSSubType.HendoTitle == data.SubType)
                {
                    foreach (var items in hendolist)
                    {
                        if (items.BaseParentUniqueName == data.BaseUniqueName)
                        {
                            res = string.Join(",", new object[]
                            {
                                items.Type,
                                items.SubType,
                                items.BaseCaption,
                                items.XbrlCaption,
                                items.Amount,
                                items.BaseUniqueName,
                                items.BaseParentUniqueName,
                                items.BaseItemIndex,
                                items.IsExtend ? "拡張" : "通常",
                                items.IsFixed ? "変更不可" : "変更可"
                            });
                            File.AppendAllText(path, res + "\r\n", System.Text.Encoding.GetEncoding("shift_jis"));
                        }
                    }
                }
            }
        }
        #endregion
    }
}
