/*
 * Enumerations naming report kinds, line kinds, equity-statement sections and subtypes, and XBRL
 * item attributes. Other code stores several of them as plain ints and compares against a cast, as
 * XbrlInfoHolder does with ReportType and NssiSubType.
 */
namespace Evnevo.FRInfoProcessor.Data
{
    using System;
    using System.Xml.Serialization;
    using Evnevo.FRInfoProcessor.Log;

    /// <summary> 帳票の種類 </summary>
    internal enum DeReportType
    {
        /// <summary>
        /// Unknown is 0 here, so a default-initialized value reads as Unknown.
        /// </summary>
        Unknown = 0,
        BS = 1,
        PL = 2,
        CR = 3,
        SS = 4,
    }
    /// <summary> 貸借対照表，損益計算書科目の種類 </summary>
    internal enum DeKskKind
    {
        Normal = 0,             // 通常の科目
        HeadLine,               // 見出し（＋ものも含む）
        Total1,                 // 集計行１
        Total2,                 // 集計行２
        Total3,                 // 集計行３
        Total4,                 // 集計行４
    }
    /// <summary> 株主資本等変動計算書の種類 </summary>
    internal enum DeSSType
    {
        /// <summary>
        /// Unknown is -1 so that SSRoot takes 0 and the following names count up from 1 in
        /// declaration order; inserting a member renumbers everything after it.
        /// </summary>
        Unknown = -1,
        SSRoot = 0,
        KabunushiShihon,
        ShihonKin,
        ShinkabuMoshikomi,
        ShihonJyoyoKin,
        ShihonJyunbiKin,
        SonotaShihonJyoyoKin,
        ShihonJyoyoKinTotal,
        RiekiJyoyoKin,
        RiekiJyunbiKin,
        SonotaRiekiJyoyoKin,
        BettoTsumitateKin,
        KurikoshiRiekiJyoyoKin,
        RiekiJyoyoKinTotal,
        JikoKabushiki,
        JikoKabushikiMoshikomi,
        KabunushiShihonTotal,
        HyokaKansanTitle,
        HyokaKansan,
        ShinkabuYoyakuKen,
        JyunshisanTotal,
    }
    /// <summary> 株主資本等変動計算書科目の種類 </summary>
    internal enum DeSSSubType
    {
        Unknown = -1,
        Title = 0,
        /// <summary>
        /// XbrlInfoHolder pairs an extension item of ZenkiAmount with one of KimatsuAmount under
        /// the same parent so both share one XBRL name.
        /// </summary>
        ZenkiAmount,
        HendoTitle,
        HendoAmount,
        HendoTotal,
        KimatsuAmount,
    }
    /// <summary> 貸借区分 </summary>
    internal enum DeBalance
    {
        None = 0,
        Debit,  // 借方
        Credit, // 貸方
    }
    /// <summary> 値の型 </summary>
    enum DeItemType
    {
        None = 0,
        String,
        Money
    }
    internal enum DePeriodType
    {
        None = 0,
        Instant, // 時点
        Duration, // 期間
    }
    internal enum DeOrderType
    {
        Unknown = -1,
        FromPresentation = 0, // 表示順リンクベースから
        FromDefinition = 1, // 定義リンクベースから
        FromExtend = 2, // 拡張書類（表示しない）
    }
}
