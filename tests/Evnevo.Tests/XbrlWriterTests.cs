/*
 * Calls XbrlWriter directly, without the dialog, to write a partial selection of statements from
 * the merged sample data. It checks that only the instance and the schema are produced.
 */
using System.IO;
using System.Linq;
using Evnevo.FRInfoProcessor;
using Evnevo.FRInfoProcessor.Data;
using Evnevo.FRInfoProcessor.Env;
using Evnevo.FRInfoProcessor.Proc;
using Xunit;

namespace Evnevo.Tests
{
    public class XbrlWriterTests
    {
        [Fact]
        public void StatementsWithoutExtensionsGetNoLinkbases()
        {
            var info = TestSupport.Sample("TWriter");
            EnvFacade.Inst.InitialLoad(info.Symbol);
            var df = new DataFacade();
            df.LoadSumFiles(info);
            Assert.Equal(FRICResultCode.Success, df.MergeData(info.SumPeriodType));

            var writer = new XbrlWriter(info);
            writer.AttachDataFacade(df);
            writer.SetOutInfos(false, true, true, false);
            string dir = TestSupport.TempDir();

            Assert.Equal(FRICResultCode.Success, writer.WriteXbrl(dir, "b"));
            // With no extension accounts among the chosen statements, label and presentation
            // writing return Cancel and create no file. The schema gets neither linkbaseRef
            // entries nor element declarations.
            Assert.Equal(FRICResultCode.Cancel, writer.WriteLabel(dir, "b"));
            Assert.Equal(FRICResultCode.Cancel, writer.WritePresentation(dir, "b"));
            Assert.Equal(FRICResultCode.Success, writer.WriteXsd(dir, "b", false, false));

            string unix = dir.Replace('\\', '/');
            Assert.Equal(new[] { "b-instance.xbrl", "b.xsd" }, Directory.GetFiles(unix).Select(Path.GetFileName).OrderBy(n => n, System.StringComparer.Ordinal));
            string xsd = File.ReadAllText(unix + "/b.xsd");
            Assert.DoesNotContain("linkbaseRef", xsd);
            Assert.DoesNotContain("<xsd:element", xsd);
            string instance = File.ReadAllText(unix + "/b-instance.xbrl");
            // NetSales appears with the value 30000000, while CashAndDeposits, which is present in
            // the full export, is absent here.
            Assert.Contains(">30000000</jpfr-t-cte:NetSales>", instance);
            Assert.DoesNotContain("CashAndDeposits", instance);
        }
    }
}
