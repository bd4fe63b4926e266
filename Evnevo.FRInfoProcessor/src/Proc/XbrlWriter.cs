/*
 * Writes the XBRL 2.1 file set for the selected financial statements: an instance document, a
 * label linkbase, a presentation linkbase and an extension schema, all named fileNameBase plus a
 * ProcResouces suffix under path. The caller must construct the writer with the base info, call
 * AttachDataFacade and SetOutInfos, and only then call the Write methods. Otherwise each returns
 * ErrSequence. Every writer filters the DataFacade's XbrlInfo list to the selected report types
 * and keeps list order. WriteLabel and WritePresentation return Cancel without creating a file
 * when no selected report has extension items, and WriteXsd takes flags telling it which of those
 * two files exist so it links only to them. Exceptions are logged and rethrown, not turned into
 * result codes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using Evnevo.FRInfoProcessor.Data;
using Evnevo.FRInfoProcessor.Log;

namespace Evnevo.FRInfoProcessor.Proc
{
    /// <summary>
    /// XBRL(Spec2.1)形式ファイル出力クラス
    /// </summary>
    class XbrlWriter
    {
        /// <summary>
        /// 標準タクソノミの名前空間とスキーマの所在（プリフィックス毎）
        /// </summary>
        private const string JpfrPrefix = "jpfr-t-cte";
        private const string JpfrNamespace = "http://info.edinet-fsa.go.jp/jp/fr/gaap/t/cte/2012-01-25";
        private const string JpfrSchema = "http://info.edinet-fsa.go.jp/jp/fr/gaap/t/cte/2012-01-25/jpfr-t-cte-2012-01-25.xsd";
        /// <summary>
        /// qNameOf and schemaOf compare an id's prefix against JpfrPrefix and EtaxPrefix. Any other
        /// prefix is treated as an extension element.
        /// </summary>
        private const string EtaxPrefix = "jpfr-etax-t-cte";
        private const string EtaxNamespace = "http://xml.e-tax.nta.go.jp/jp/fr/etax/t/cte/2013-03-25";
        private const string EtaxSchema = "http://xml.e-tax.nta.go.jp/jp/fr/etax/t/cte/2013-03-25/jpfr-etax-t-cte-2013-03-25.xsd";

        /// <summary>
        /// 帳票毎の表示リンクのロール（ReportType 1:BS 2:PL 3:CR 4:SS）
        /// </summary>
        private const string RoleSchema = "http://xml.e-tax.nta.go.jp/jp/fr/etax/o/rt/2013-03-25/jpfr-etax-rt-2013-03-25.xsd";
        private const string RoleBase = "http://xml.e-tax.nta.go.jp/jp/fr/etax/role/";
        /// <summary>
        /// Indexed with ReportType - 1 in WritePresentation, so this order must follow DeReportType
        /// from BS to SS.
        /// </summary>
        private static readonly string[] RoleNames = new string[]
        {
            "NonConsolidatedBalanceSheets",
            "NonConsolidatedStatementsOfIncome",
            "NonConsolidatedScheduleCostGoodsManufactured",
            "NonConsolidatedStatementsOfChangesInNetAssets",
        };

        /// <summary>
        /// 拡張科目の名前空間（期末日を付けて使用する）
        /// </summary>
        private const string ExtNamespaceBase = "http://www.example.com/jp/fr/etax/";

        private const string XsdXbrli = "http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd";
        /// <summary>
        /// Shared by the instance root and both linkbase roots, so all three declare the same
        /// xbrli, link and xlink prefixes.
        /// </summary>
        private const string NsHeader = "xmlns:xbrli=\"http://www.xbrl.org/2003/instance\" xmlns:link=\"http://www.xbrl.org/2003/linkbase\" xmlns:xlink=\"http://www.w3.org/1999/xlink\"";
        private const string LinkbaseStart = "<link:linkbase " + NsHeader + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.xbrl.org/2003/linkbase http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd\">";

        /// <summary>
        /// These ids are the only contexts the instance defines. Every contextRef written in
        /// WriteXbrl must be one of them.
        /// </summary>
        private const string CtxDuration = "CurrentYearNonConsolidatedDuration";
        private const string CtxInstant = "CurrentYearNonConsolidatedInstant";
        private const string CtxPriorInstant = "Prior1YearNonConsolidatedInstant";

        /// <summary>
        /// Null until AttachDataFacade, and the four flags below stay false until SetOutInfos.
        /// isReady checks both conditions.
        /// </summary>
        private FRIPBaseInfo _baseinfo;
        private DataFacade _datafacade;

        private bool _outBS;
        private bool _outPL;
        private bool _outCR;
        private bool _outSS;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseinfo">企業情報</param>
        public XbrlWriter(FRIPBaseInfo baseinfo)
        {
            _baseinfo = baseinfo;
            _datafacade = null;
        }

        /// <summary>
        /// 出力対象データの関連付け
        /// </summary>
        /// <param name="df"></param>
        public void AttachDataFacade(DataFacade df)
        {
            _datafacade = df;
        }

        /// <summary>
        /// 出力対象帳票の設定
        /// </summary>
        public void SetOutInfos(bool bs, bool pl, bool cr, bool ss)
        {
            _outBS = bs;
            _outPL = pl;
            _outCR = cr;
            _outSS = ss;
        }

        #region private methods

        /// <summary>
        /// 出力対象帳票の科目一覧（MergeData後のリスト順）
        /// </summary>
        private List<XbrlInfo> getOutItems()
        {
            // Where keeps the DataFacade list order, so the first row for a duplicated element
            // decides what gets written.
            return _datafacade.GetXbrlInfoHolder().list
                .Where(x => isOutReport(x.ReportType)).ToList();
        }

        private bool isOutReport(int reportType)
        {
            // Any reportType outside BS, PL, CR and SS gives false.
            return (reportType == (int)DeReportType.BS && _outBS)
                || (reportType == (int)DeReportType.PL && _outPL)
                || (reportType == (int)DeReportType.CR && _outCR)
                || (reportType == (int)DeReportType.SS && _outSS);
        }

        /// <summary>
        /// 出力可否の前提チェック
        /// </summary>
        private bool isReady()
        {
            // Needs a non-null list from an attached facade and at least one selected report.
            return _datafacade?.GetXbrlInfoHolder()?.list != null && (_outBS || _outPL || _outCR || _outSS);
        }

        /// <summary>
        /// 選択帳票に金額ありの拡張科目があるか（ない場合はラベル・表示リンクを作らずCancel）
        /// </summary>
        private FRICResultCode checkExtendKmk()
        {
            // A failing check result is returned through LogUty.ErrRet, so the caller cannot tell
            // it apart from a write error.
            FRICResultCode ret = _datafacade.CheckExtendKmkExist(out bool bs, out bool pl, out bool cr, out bool ss);
            if (ret != FRICResultCode.Success)
            {
                return LogUty.ErrRet(ret);
            }
            // Only selected reports count. For example, if extension items exist only in SS and
            // only BS is selected, the result is Cancel.
            return ((bs && _outBS) || (pl && _outPL) || (cr && _outCR) || (ss && _outSS))
                ? FRICResultCode.Success : FRICResultCode.Cancel;
        }

        private static bool isExtElement(XbrlInfo x)
        {
            // Both conditions must hold. An IsExtend row whose name lacks ExtPrefix gets no label
            // and no schema element.
            return x.IsExtend && x.XbrlUniqueName.StartsWith(ProcResouces.ExtPrefix);
        }

        /// <summary>
        /// id形式の名称（プリフィックス_ローカル名）のプリフィックス部分
        /// </summary>
        private static string prefixOf(string idName)
        {
            // With no '_', IndexOf gives -1, which is clamped to 0, so the result is empty. For
            // example, "jpfr-t-cte_NetSales" gives "jpfr-t-cte".
            return idName.Substring(0, Math.Max(idName.IndexOf('_'), 0));
        }

        /// <summary>
        /// 要素の名前空間上の名称（プリフィックス:ローカル名）
        /// </summary>
        private static string qNameOf(string idName)
        {
            // For example, "jpfr-t-cte_CashAndDeposits" becomes "jpfr-t-cte:CashAndDeposits". Any
            // other prefix, including an empty one, is replaced by ExtXmlPrefix, and the local
            // name is whatever follows the first '_'.
            string prefix = prefixOf(idName);
            if (prefix != JpfrPrefix && prefix != EtaxPrefix)
            {
                prefix = ProcResouces.ExtXmlPrefix;
            }
            return prefix + ":" + idName.Substring(idName.IndexOf('_') + 1);
        }

        /// <summary>
        /// 要素を定義しているスキーマ（拡張科目は自前のスキーマ）
        /// </summary>
        private static string schemaOf(string idName, string fileNameBase)
        {
            switch (prefixOf(idName))
            {
                case JpfrPrefix: return JpfrSchema;
                case EtaxPrefix: return EtaxSchema;
                // Extension elements resolve to the schema file WriteXsd creates, so its suffix
                // must stay ProcResouces.XsdFNLast.
                default: return fileNameBase + ProcResouces.XsdFNLast;
            }
        }

        private string extNamespace()
        {
            // For example, a period end of 20250331 gives the base, ExtXmlPrefix, "/2025-03-31".
            // The instance xmlns and the schema targetNamespace both use this value, so they
            // always match.
            return ExtNamespaceBase + ProcResouces.ExtXmlPrefix + "/" + _baseinfo.SumPeriodTo.ToStringWithHyphen();
        }

        /// <summary>
        /// 期首・期末残高の行が使う期首・期末ラベルのロール（それ以外はnull）
        /// </summary>
        private static string periodLabelRole(XbrlInfo x)
        {
            // WriteLabel writes a label with this role and WritePresentation uses it as
            // preferredLabel. Changing it in one place only would leave the preferred label
            // without a matching label.
            return x.NssiSubType == (int)DeSSSubType.ZenkiAmount ? "http://www.xbrl.org/2003/role/periodStartLabel"
                : x.NssiSubType == (int)DeSSSubType.KimatsuAmount ? "http://www.xbrl.org/2003/role/periodEndLabel" : null;
        }

        private static string orderText(double order)
        {
            // Going through decimal keeps exponent forms such as 1E-05 out of the order attribute,
            // and the invariant culture always gives a '.' separator.
            return Convert.ToDecimal(order).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 出力ファイルを開いてXML宣言を書く
        /// </summary>
        private static StreamWriter openWriter(string path, string fileNameBase, string last)
        {
            // Overwrites any existing file, and writes UTF-8 without a BOM to match the
            // declaration below. The path is joined with a backslash.
            StreamWriter sw = new StreamWriter(path + "\\" + fileNameBase + last, false, new UTF8Encoding(false));
            sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            return sw;
        }

        #endregion

        /// <summary>
        /// インスタンスファイル生成
        /// </summary>
        public FRICResultCode WriteXbrl(string path, string fileNameBase)
        {
            if (!isReady())
            {
                return LogUty.ErrRet(FRICResultCode.ErrSequence);
            }

            try
            {
                string from = _baseinfo.SumPeriodFrom.ToStringWithHyphen();
                string to = _baseinfo.SumPeriodTo.ToStringWithHyphen();
                // The prior instant is the day before the period start. For example, a start of
                // 2024-04-01 gives 2024-03-31.
                string prior = DateTime.ParseExact(from, "yyyy-MM-dd", CultureInfo.InvariantCulture).AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                // The company name is escaped because it is placed inside element text.
                string entity = $"<xbrli:entity><xbrli:identifier scheme=\"http://www.e-tax.nta.go.jp\">{_baseinfo.Company.GetAppliedXmlEscape()}</xbrli:identifier></xbrli:entity>";

                using (StreamWriter sw = openWriter(path, fileNameBase, ProcResouces.XbrlFNLast))
                {
                    sw.WriteLine($"<xbrli:xbrl {NsHeader} xmlns:iso4217=\"http://www.xbrl.org/2003/iso4217\" xmlns:{JpfrPrefix}=\"{JpfrNamespace}\" xmlns:{EtaxPrefix}=\"{EtaxNamespace}\" xmlns:{ProcResouces.ExtXmlPrefix}=\"{extNamespace()}\">");
                    // Points at the schema WriteXsd writes under the same fileNameBase.
                    sw.WriteLine($"  <link:schemaRef xlink:type=\"simple\" xlink:href=\"{fileNameBase}{ProcResouces.XsdFNLast}\"/>");

                    //コンテキスト(当期期間、当期末時点、前期末時点)
                    sw.WriteLine($"  <xbrli:context id=\"{CtxDuration}\">{entity}<xbrli:period><xbrli:startDate>{from}</xbrli:startDate><xbrli:endDate>{to}</xbrli:endDate></xbrli:period></xbrli:context>");
                    sw.WriteLine($"  <xbrli:context id=\"{CtxInstant}\">{entity}<xbrli:period><xbrli:instant>{to}</xbrli:instant></xbrli:period></xbrli:context>");
                    sw.WriteLine($"  <xbrli:context id=\"{CtxPriorInstant}\">{entity}<xbrli:period><xbrli:instant>{prior}</xbrli:instant></xbrli:period></xbrli:context>");
                    sw.WriteLine("  <xbrli:unit id=\"JPY\"><xbrli:measure>iso4217:JPY</xbrli:measure></xbrli:unit>");

                    //金額のある非抽象の金額科目を要素とコンテキストの組で一度だけ出力する
                    HashSet<string> written = new HashSet<string>();
                    foreach (XbrlInfo xbi in getOutItems())
                    {
                        // Zero amounts are left out entirely rather than written as 0.
                        if (xbi.Abst || xbi.ItemType != (int)DeItemType.Money || xbi.Amount == decimal.Zero)
                        {
                            continue;
                        }

                        // Duration items use the current period. Instant items use the prior
                        // year-end when they are opening (ZenkiAmount) rows and the current
                        // year-end otherwise.
                        string ctx = xbi.PeriodType == (int)DePeriodType.Duration ? CtxDuration
                            : xbi.NssiSubType == (int)DeSSSubType.ZenkiAmount ? CtxPriorInstant : CtxInstant;
                        string qname = qNameOf(xbi.XbrlUniqueName);
                        // An element can appear once per context. For example, opening and closing
                        // balance rows of one element both get written, but a second row with the
                        // same element and context is dropped, whatever its amount.
                        if (!written.Add(qname + "@" + ctx))
                        {
                            continue;
                        }

                        // Written with no decimal places, matching decimals="0".
                        sw.WriteLine($"  <{qname} contextRef=\"{ctx}\" unitRef=\"JPY\" decimals=\"0\">{xbi.Amount.ToString("0", CultureInfo.InvariantCulture)}</{qname}>");
                    }

                    sw.WriteLine("</xbrli:xbrl>");
                }
            }
            catch (Exception e)
            {
                // Logs and then rethrows. Success is returned only after the writer has closed the
                // complete file.
                LogUty.ExceptionRet(e.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }

        /// <summary>
        /// ラベルリンクベースファイル生成（拡張科目がない場合は作成せずCancelを返す）
        /// </summary>
        public FRICResultCode WriteLabel(string path, string fileNameBase)
        {
            if (!isReady())
            {
                return LogUty.ErrRet(FRICResultCode.ErrSequence);
            }

            try
            {
                // Returns before the file is opened, so a Cancel leaves no label file.
                FRICResultCode ret = checkExtendKmk();
                if (ret != FRICResultCode.Success)
                {
                    return ret;
                }

                using (StreamWriter sw = openWriter(path, fileNameBase, ProcResouces.LblFNLast))
                {
                    sw.WriteLine(LinkbaseStart);
                    sw.WriteLine("  <link:labelLink xlink:type=\"extended\" xlink:role=\"http://www.xbrl.org/2003/role/link\">");

                    HashSet<string> written = new HashSet<string>();
                    HashSet<string> periodLabels = new HashSet<string>();
                    foreach (XbrlInfo xbi in getOutItems().Where(isExtElement))
                    {
                        string id = xbi.XbrlUniqueName;
                        // All label resources for one element share this xlink:label, so the
                        // single arc written below reaches every one of them, including any period
                        // label added by a later row.
                        string lbl = "label_" + id;

                        if (written.Add(id))
                        {
                            sw.WriteLine($"    <link:loc xlink:type=\"locator\" xlink:href=\"{fileNameBase}{ProcResouces.XsdFNLast}#{id}\" xlink:label=\"{id}\"/>");
                            sw.WriteLine($"    <link:label xlink:type=\"resource\" xlink:label=\"{lbl}\" xlink:role=\"http://www.xbrl.org/2003/role/label\" xml:lang=\"ja\">{xbi.Caption.GetAppliedXmlEscape()}</link:label>");
                            // A verbose label is added only when ClassCaption is non-empty and
                            // differs from Caption. The first row for an id supplies both
                            // captions.
                            if (!string.IsNullOrEmpty(xbi.ClassCaption) && xbi.ClassCaption != xbi.Caption)
                            {
                                sw.WriteLine($"    <link:label xlink:type=\"resource\" xlink:label=\"{lbl}\" xlink:role=\"http://www.xbrl.org/2003/role/verboseLabel\" xml:lang=\"ja\">{xbi.ClassCaption.GetAppliedXmlEscape()}</link:label>");
                            }
                            sw.WriteLine($"    <link:labelArc xlink:type=\"arc\" xlink:arcrole=\"http://www.xbrl.org/2003/arcrole/concept-label\" xlink:from=\"{id}\" xlink:to=\"{lbl}\"/>");
                        }

                        //期首・期末の対になる科目は表示リンクの優先ラベルに合わせたラベルも持つ
                        string role = periodLabelRole(xbi);
                        // Keyed by id plus role, so an element used for both opening and closing
                        // rows gets one start label and one end label.
                        if (role != null && periodLabels.Add(id + role))
                        {
                            sw.WriteLine($"    <link:label xlink:type=\"resource\" xlink:label=\"{lbl}\" xlink:role=\"{role}\" xml:lang=\"ja\">{xbi.Caption.GetAppliedXmlEscape()}</link:label>");
                        }
                    }

                    sw.WriteLine("  </link:labelLink>");
                    sw.WriteLine("</link:linkbase>");
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }

        /// <summary>
        /// プレゼンテーションリンクベースファイル生成（拡張科目がない場合は作成せずCancelを返す）
        /// </summary>
        public FRICResultCode WritePresentation(string path, string fileNameBase)
        {
            if (!isReady())
            {
                return LogUty.ErrRet(FRICResultCode.ErrSequence);
            }

            try
            {
                FRICResultCode ret = checkExtendKmk();
                if (ret != FRICResultCode.Success)
                {
                    return ret;
                }

                // Fetched once and reused for every report loop below.
                List<XbrlInfo> items = getOutItems();

                using (StreamWriter sw = openWriter(path, fileNameBase, ProcResouces.PreFNLast))
                {
                    sw.WriteLine(LinkbaseStart);

                    // Every roleRef is written before any presentationLink, as the XBRL linkbase
                    // content order requires.
                    for (int rt = (int)DeReportType.BS; rt <= (int)DeReportType.SS; rt++)
                    {
                        if (!isOutReport(rt))
                        {
                            continue;
                        }
                        sw.WriteLine($"  <link:roleRef roleURI=\"{RoleBase}{RoleNames[rt - 1]}\" xlink:type=\"simple\" xlink:href=\"{RoleSchema}#{RoleNames[rt - 1]}\"/>");
                    }

                    //帳票毎に親科目から子科目へのアークを出力する
                    for (int rt = (int)DeReportType.BS; rt <= (int)DeReportType.SS; rt++)
                    {
                        if (!isOutReport(rt))
                        {
                            continue;
                        }

                        sw.WriteLine($"  <link:presentationLink xlink:type=\"extended\" xlink:role=\"{RoleBase}{RoleNames[rt - 1]}\">");

                        // Locators belong to one extended link, so the set restarts for each
                        // report.
                        HashSet<string> locs = new HashSet<string>();
                        // Only rows with a parent produce arcs, so top-level items appear only as
                        // the from side. Abstract and zero-amount rows are included here, unlike
                        // in the instance.
                        foreach (XbrlInfo xbi in items.Where(x => x.ReportType == rt && !string.IsNullOrEmpty(x.XbrlParentUniqueName)))
                        {
                            // The parent's locator is written first so each arc's endpoints exist
                            // within this link.
                            foreach (string id in new string[] { xbi.XbrlParentUniqueName, xbi.XbrlUniqueName })
                            {
                                if (locs.Add(id))
                                {
                                    sw.WriteLine($"    <link:loc xlink:type=\"locator\" xlink:href=\"{schemaOf(id, fileNameBase)}#{id}\" xlink:label=\"{id}\"/>");
                                }
                            }

                            string role = periodLabelRole(xbi);
                            string preferred = role == null ? string.Empty : $" preferredLabel=\"{role}\"";

                            sw.WriteLine($"    <link:presentationArc xlink:type=\"arc\" xlink:arcrole=\"http://www.xbrl.org/2003/arcrole/parent-child\" xlink:from=\"{xbi.XbrlParentUniqueName}\" xlink:to=\"{xbi.XbrlUniqueName}\" order=\"{orderText(xbi.Order)}\"{preferred}/>");
                        }

                        sw.WriteLine("  </link:presentationLink>");
                    }

                    sw.WriteLine("</link:linkbase>");
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }

        /// <summary>
        /// 拡張分スキーマファイル生成
        /// </summary>
        /// <param name="lblExported">ラベルファイルを作成済み</param>
        /// <param name="prsExported">プレゼンテーションファイルを作成済み</param>
        public FRICResultCode WriteXsd(string path, string fileNameBase, bool lblExported, bool prsExported)
        {
            if (!isReady())
            {
                return LogUty.ErrRet(FRICResultCode.ErrSequence);
            }

            try
            {
                // Parent names are included in the prefix set, and a null parent maps to an empty
                // prefix that matches neither standard prefix.
                List<XbrlInfo> items = getOutItems();
                string ns = extNamespace();

                //使用している標準タクソノミ
                HashSet<string> prefixes = new HashSet<string>(items
                    .SelectMany(x => new string[] { prefixOf(x.XbrlUniqueName), prefixOf(x.XbrlParentUniqueName ?? string.Empty) }));

                using (StreamWriter sw = openWriter(path, fileNameBase, ProcResouces.XsdFNLast))
                {
                    sw.WriteLine($"<xsd:schema targetNamespace=\"{ns}\" elementFormDefault=\"qualified\" attributeFormDefault=\"unqualified\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" {NsHeader} xmlns:{ProcResouces.ExtXmlPrefix}=\"{ns}\">");
                    sw.WriteLine("  <xsd:annotation>");
                    sw.WriteLine("    <xsd:appinfo>");
                    // The caller passes whether the label and presentation files were actually
                    // written, usually meaning their Write method returned Success. A linkbaseRef
                    // to a file that was not written would point at nothing.
                    if (lblExported)
                    {
                        sw.WriteLine($"      <link:linkbaseRef xlink:type=\"simple\" xlink:href=\"{fileNameBase}{ProcResouces.LblFNLast}\" xlink:role=\"http://www.xbrl.org/2003/role/labelLinkbaseRef\" xlink:arcrole=\"http://www.w3.org/1999/xlink/properties/linkbase\"/>");
                    }
                    if (prsExported)
                    {
                        sw.WriteLine($"      <link:linkbaseRef xlink:type=\"simple\" xlink:href=\"{fileNameBase}{ProcResouces.PreFNLast}\" xlink:role=\"http://www.xbrl.org/2003/role/presentationLinkbaseRef\" xlink:arcrole=\"http://www.w3.org/1999/xlink/properties/linkbase\"/>");
                    }
                    sw.WriteLine("    </xsd:appinfo>");
                    sw.WriteLine("  </xsd:annotation>");

                    // The xbrli instance schema is always imported, while the standard taxonomies
                    // are imported only when some selected row uses their prefix.
                    sw.WriteLine($"  <xsd:import namespace=\"http://www.xbrl.org/2003/instance\" schemaLocation=\"{XsdXbrli}\"/>");
                    if (prefixes.Contains(JpfrPrefix))
                    {
                        sw.WriteLine($"  <xsd:import namespace=\"{JpfrNamespace}\" schemaLocation=\"{JpfrSchema}\"/>");
                    }
                    if (prefixes.Contains(EtaxPrefix))
                    {
                        sw.WriteLine($"  <xsd:import namespace=\"{EtaxNamespace}\" schemaLocation=\"{EtaxSchema}\"/>");
                    }

                    //拡張科目の要素定義（期首・期末で共有する要素は一度だけ）
                    HashSet<string> written = new HashSet<string>();
                    foreach (XbrlInfo xbi in items.Where(isExtElement))
                    {
                        // The first row per element decides its type, period and balance.
                        if (!written.Add(xbi.XbrlUniqueName))
                        {
                            continue;
                        }

                        bool money = xbi.ItemType == (int)DeItemType.Money;
                        // A balance attribute appears only on monetary items, and only when
                        // Balance is Debit or Credit.
                        string balance = !money ? string.Empty
                            : xbi.Balance == (int)DeBalance.Debit ? " xbrli:balance=\"debit\""
                            : xbi.Balance == (int)DeBalance.Credit ? " xbrli:balance=\"credit\"" : string.Empty;
                        // Any PeriodType other than Instant is declared as duration.
                        string period = xbi.PeriodType == (int)DePeriodType.Instant ? "instant" : "duration";

                        // The id keeps the full prefixed name that locators use after '#', and the
                        // name is the local part that qNameOf gives the instance facts.
                        sw.WriteLine($"  <xsd:element id=\"{xbi.XbrlUniqueName}\" name=\"{xbi.XbrlUniqueName.Substring(xbi.XbrlUniqueName.IndexOf('_') + 1)}\" substitutionGroup=\"xbrli:item\" abstract=\"{(xbi.Abst ? "true" : "false")}\" type=\"{(money ? "xbrli:monetaryItemType" : "xbrli:stringItemType")}\" xbrli:periodType=\"{period}\"{balance} nillable=\"true\"/>");
                    }

                    sw.WriteLine("</xsd:schema>");
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }
    }
}
