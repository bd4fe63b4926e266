/*
 * Drives FRInfoProcessor through the calls a host makes: Init with an FRIPBaseInfo built from the
 * sample files, then SetParentWnd, ShowDlg and Dispose, and checks the EnvFacade singleton they
 * update. The showDlg helper keeps that order, starts the DialogDriver only after Init, and
 * disposes the driver before the processor. Export tests read the written instance, schema, label
 * and presentation files back with LINQ to XML. Failure tests edit copies of the sample inputs to
 * reach the warning, cancel, bad-character and write-error paths, each checking the result code,
 * the returned path and the message text.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Evnevo.FRInfoProcessor;
using Evnevo.FRInfoProcessor.Env;
using Xunit;

namespace Evnevo.Tests
{
    public class FRInfoProcessorTests
    {
        /// <summary>
        /// These namespaces are used to query the exported files. Jpfr has to match the taxonomy
        /// namespace the writer emits for CashAndDeposits and CapitalStock, or the Element lookups
        /// return null.
        /// </summary>
        private static readonly XNamespace Xbrli = "http://www.xbrl.org/2003/instance";
        private static readonly XNamespace Link = "http://www.xbrl.org/2003/linkbase";
        private static readonly XNamespace Xlink = "http://www.w3.org/1999/xlink";
        private static readonly XNamespace Xsd = "http://www.w3.org/2001/XMLSchema";
        private static readonly XNamespace Jpfr = "http://info.edinet-fsa.go.jp/jp/fr/gaap/t/cte/2012-01-25";

        /// <summary> Init から ShowDlg までをホストと同じ順に呼ぶ </summary>
        private static FRICResultCode showDlg(FRIPBaseInfo info, DialogDriver driver, out string dstpath)
        {
            var processor = new FRInfoProcessor.FRInfoProcessor();
            try
            {
                // A failing Init stops the test here, before the driver thread starts and before
                // any dialog can open.
                Assert.Equal(FRICResultCode.Success, processor.Init(ref info, out _));
                processor.SetParentWnd(IntPtr.Zero);
                driver.Start();
                return processor.ShowDlg(out dstpath, out _);
            }
            finally
            {
                driver.Dispose();
                processor.Dispose();
            }
        }

        [Fact]
        public void Init_KeepsCompany_OpensTraceLog_AndRefusesSecondCall()
        {
            var info = TestSupport.Sample("TInit");
            // The trace log sits under the Personal folder in a per-symbol subfolder. Deleting it
            // first lets ReadFrom at offset 0 see only the lines written by this run.
            string log = TestSupport.PersonalPath("Evnevo", "TInit", "FRInfoProcessorTraceLog.txt");
            File.Delete(log);
            var processor = new FRInfoProcessor.FRInfoProcessor();
            try
            {
                Assert.Equal(FRICResultCode.Success, processor.Init(ref info, out string msg));
                Assert.Equal("", msg);
                // A second Init on the same instance must return AlreadyInitialized instead of
                // reloading.
                Assert.Equal(FRICResultCode.AlreadyInitialized, processor.Init(ref info, out _));
                Assert.Contains("企業情報を受け付けました。(製品:TInit 会社名:仮)", TestSupport.ReadFrom(log, 0));
            }
            finally
            {
                processor.Dispose();
            }
        }

        [Fact]
        public void Init_ReadsTheSerialOfTheProductKey()
        {
            const string key = @"SOFTWARE\Evnevo\AccMed\Registration";
            // The test writes under the 32-bit view of HKLM, so it needs write access there. The
            // key is deleted in finally even if the assertions fail, and the serial stored for
            // AccMed must come back through the AccMes symbol.
            using (var hklm = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32))
            {
                using (var k = hklm.CreateSubKey(key)) k.SetValue("Serial", "S-0001");
                try
                {
                    // AccMes は AccMed の登録を読む
                    EnvFacade.Inst.InitialLoad("AccMes");
                    Assert.Equal("AccMed", EnvFacade.Inst.InterEnv.ProductSymbol);
                    Assert.Equal("S-0001", EnvFacade.Inst.InterEnv.Serial);
                }
                finally
                {
                    hklm.DeleteSubKey(key);
                }
            }
        }

        [Fact]
        public void SetParentWnd_IsTheOwnerOfDialogsAndMessages()
        {
            var info = TestSupport.Sample("TWnd");
            var processor = new FRInfoProcessor.FRInfoProcessor();
            processor.Init(ref info, out _);
            processor.SetParentWnd(new IntPtr(0x1234));
            // No window is created for this handle; only the stored value on
            // EnvFacade.Inst.InterEnv is compared.
            Assert.Equal(new IntPtr(0x1234), EnvFacade.Inst.InterEnv.ParentHwnd);
            processor.Dispose();
        }

        [Fact]
        public void ShowDlg_ExportsInstanceSchemaAndLinkbases()
        {
            // The out subfolder does not exist yet. The first box is therefore the create-folder
            // confirmation and the second the completion notice, whose text names the presentation
            // file.
            string dir = TestSupport.TempDir() + "\\out";
            var driver = new DialogDriver()
                .Select(d => TestSupport.Output(d, dir))
                .Box("OK")      // フォルダ作成の確認
                .Box("OK");     // 出力完了
            Assert.Equal(FRICResultCode.Success, showDlg(TestSupport.Sample("TExport"), driver, out string dstpath));
            // dstpath comes back in the same backslash form the dialog was given. The output files
            // are read through the slash form.
            Assert.Equal(dir, dstpath);
            Assert.StartsWith("出力先のフォルダが存在しません。", driver.Messages[0]);
            Assert.Contains("株式会社サンプル商事_第10期-presentation.xml", driver.Messages[1]);

            string basePath = dir.Replace('\\', '/') + "/株式会社サンプル商事_第10期";
            var instance = XDocument.Load(basePath + "-instance.xbrl");
            var cash = instance.Root.Element(Jpfr + "CashAndDeposits");
            Assert.Equal("15000000", cash.Value);
            // Looks up, by id, the context the cash fact refers to, and expects its instant to be
            // 2025-03-31, derived from SumPeriodTo 20250331.
            var ctx = instance.Root.Elements(Xbrli + "context").Single(c => (string)c.Attribute("id") == (string)cash.Attribute("contextRef"));
            Assert.Equal("2025-03-31", ctx.Descendants(Xbrli + "instant").Single().Value);
            // 期首残高は期首前日の時点
            var opening = instance.Root.Elements(Jpfr + "CapitalStock").Single(e => e.Value == "10000000");
            Assert.Equal("Prior1YearNonConsolidatedInstant", (string)opening.Attribute("contextRef"));

            var xsd = XDocument.Load(basePath + ".xsd");
            // The extension account SrAcc_SrAccKmk1 must be declared as monetary. The schema must
            // carry two linkbaseRef entries, alongside the label and presentation files loaded
            // below.
            var ext = xsd.Root.Elements(Xsd + "element").First(e => (string)e.Attribute("id") == "SrAcc_SrAccKmk1");
            Assert.Equal("xbrli:monetaryItemType", (string)ext.Attribute("type"));
            Assert.Equal(2, xsd.Descendants(Link + "linkbaseRef").Count());

            var label = XDocument.Load(basePath + "-label.xml");
            Assert.Contains(label.Descendants(Link + "label"), l => (string)l.Attribute(Xlink + "label") == "label_SrAcc_SrAccKmk1" && l.Value == "試作品");

            var presentation = XDocument.Load(basePath + "-presentation.xml");
            // In the presentation linkbase, the extension account must sit under
            // CurrentAssetsAbstract with order 2.1.
            var arc = presentation.Descendants(Link + "presentationArc").Single(a => (string)a.Attribute(Xlink + "to") == "SrAcc_SrAccKmk1");
            Assert.Equal("jpfr-t-cte_CurrentAssetsAbstract", (string)arc.Attribute(Xlink + "from"));
            Assert.Equal("2.1", (string)arc.Attribute("order"));
        }

        [Fact]
        public void ShowDlg_UnlinkedSumWarnsAndEndsAsCancel()
        {
            var info = TestSupport.Sample("TLonely");
            // Appends a sum line with code 999 that no account links to. ShowDlg must then show
            // one warning naming the code and name, and return Cancel with an empty path.
            info.SumInfoPath = TestSupport.Modified("sum.txt", s => s + "[BS_Houkoku]=/N\"未連携科目\",/M\"100\",/C999,/I0,/R0\r\n");
            var driver = new DialogDriver().Box("OK");
            Assert.Equal(FRICResultCode.Cancel, showDlg(info, driver, out string dstpath));
            Assert.Equal("", dstpath);
            Assert.EndsWith("科目コード：999\n科目名：未連携科目|OK|Warning|Button1", driver.Messages.Single());
        }

        [Fact]
        public void ShowDlg_RetroactiveAmountsNoticeGoesOn_AndCancelledSelectionIsSuccess()
        {
            var info = TestSupport.Sample("TSokyu");
            // Setting Use_Sokyu and a nonzero Sokyumeisai03 in kab.ini triggers a notice that
            // processing goes on past. Pressing the dialog's cancel button afterwards still yields
            // Success, with an empty path.
            info.KabInfoPath = TestSupport.Modified("kab.ini", s => s.Replace("Use_Sokyu=0", "Use_Sokyu=1").Replace("Sokyumeisai03=0", "Sokyumeisai03=1000"));
            var driver = new DialogDriver()
                .Box("OK")
                .Select(d => TestSupport.Field<System.Windows.Forms.Button>(d, "btCancel").PerformClick());
            Assert.Equal(FRICResultCode.Success, showDlg(info, driver, out string dstpath));
            Assert.Equal("", dstpath);
            Assert.StartsWith("株主資本等変動計算書に遡及処理の金額が入力されています。", driver.Messages.Single());
        }

        [Fact]
        public void ShowDlg_BadCharacterInCompanyNameStopsExport()
        {
            var info = TestSupport.Sample("TBadChr");
            // Adding ★ to the company name in baseinfo.ini makes the export end as Fail, with a
            // single warning and nothing written to the chosen folder.
            info.BaseInfoPath = TestSupport.Modified("baseinfo.ini", s => s.Replace("サンプル", "サンプル★"));
            string dir = TestSupport.TempDir();
            var driver = new DialogDriver().Select(d => TestSupport.Output(d, dir)).Box("OK");
            Assert.Equal(FRICResultCode.Fail, showDlg(info, driver, out string dstpath));
            Assert.Equal("", dstpath);
            Assert.StartsWith("事業所名に使用できない文字が含まれています。", driver.Messages.Single());
            Assert.Empty(Directory.GetFiles(dir.Replace('\\', '/')));
        }

        [Fact]
        public void ShowDlg_WriteFailureShowsOutputError()
        {
            string dir = TestSupport.TempDir();
            // A directory that occupies the instance file's name makes the write fail. The
            // processor reports this as ExceptionOccured with one error box.
            Directory.CreateDirectory(dir.Replace('\\', '/') + "/株式会社サンプル商事_第10期-instance.xbrl");
            var driver = new DialogDriver().Select(d => TestSupport.Output(d, dir)).Box("OK");
            Assert.Equal(FRICResultCode.ExceptionOccured, showDlg(TestSupport.Sample("TWrtErr"), driver, out string dstpath));
            Assert.Equal("", dstpath);
            Assert.StartsWith("XBRL形式のファイルの出力に失敗しました。", driver.Messages.Single());
        }

        [Fact]
        public void Dispose_EndsTheBridgeModuleAndClosesTheLog()
        {
            var info = TestSupport.Sample("TDisp");
            string bridge = TestSupport.PersonalPath("Evnevo", "CSBridge.log");
            string log = TestSupport.PersonalPath("Evnevo", "TDisp", "FRInfoProcessorTraceLog.txt");
            // The bridge log's length is recorded first, so that only the lines this test appends
            // are read.
            long start = TestSupport.Length(bridge);
            var processor = new FRInfoProcessor.FRInfoProcessor();
            processor.Init(ref info, out _);
            processor.Dispose();

            string[] lines = TestSupport.ReadFrom(bridge, start).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // Bridge lines are tab separated. The test checks the trailing fields of the
            // initialisation line and that Terminal is the last line after Dispose.
            Assert.Contains(lines, l => l.EndsWith("\tOutputCls-TDisp\t0\tFRInfoProcessor 初期化完了"));
            Assert.EndsWith("\tTerminal", lines.Last());

            // 閉じたログには以後書かれない
            long size = TestSupport.Length(log);
            Evnevo.FRInfoProcessor.Log.Logging.Error("after dispose");
            Assert.Equal(size, TestSupport.Length(log));
        }
    }
}
