/*
 * xUnit tests for loading the sample data files and for the string helpers used in file names and
 * XML output. The load tests call TestSupport.Root before using relative paths such as
 * sample/dsk.xml. TestSupport.Modified writes an edited copy of a sample file, which these tests
 * use to check failure and edge cases.
 */
using System.IO;
using System.Linq;
using Evnevo.FRInfoProcessor;
using Evnevo.FRInfoProcessor.Data;
using Xunit;

namespace Evnevo.Tests
{
    public class DataTests
    {
        [Fact]
        public void BaseInfoFileRefreshesPeriodAndCompany()
        {
            var holder = new BaseInfoHolder();
            holder.SetInfo(TestSupport.Sample("TBase"));
            // Update is expected to fill PeriodNum and Company from the "TBase" sample after
            // SetInfo.
            holder.Update();
            Assert.Equal(10, holder.GetInfo().PeriodNum);
            Assert.Equal("株式会社サンプル商事", holder.GetInfo().Company);
        }

        [Fact]
        public void DskFileNeedsMasterPath()
        {
            TestSupport.Root();
            var holder = new DskInfoHolder();
            Assert.Equal(FRICResultCode.Success, holder.Load("sample/dsk.xml"));
            Assert.Equal("sample/master.itm", holder.mfpath);
            var extension = holder.list.Single(d => d.MasterCode == 0);
            Assert.Equal(113, extension.LinkedKmkCode);

            // With the MasterPath element removed, Load must fail, so MasterPath is required.
            string noMaster = TestSupport.Modified("dsk.xml", s => s.Replace("<MasterPath>sample/master.itm</MasterPath>", ""));
            Assert.Equal(FRICResultCode.Fail, holder.Load(noMaster));
        }

        [Fact]
        public void MasterLinesMapCodesAndSkipComments()
        {
            TestSupport.Root();
            var holder = new MasterInfoHolder();
            Assert.Equal(FRICResultCode.Success, holder.Load("sample/master.itm"));
            Assert.Equal(1001, holder.list[0].MasterCode);
            var cash = holder.list.Single(m => m.UniqueName == "jpfr-t-cte_CashAndDeposits");
            Assert.Equal(new[] { 1, 2, 1 }, new[] { cash.Balance, cash.ItemType, cash.PeriodType });
            var sales = holder.list.Single(m => m.UniqueName == "jpfr-t-cte_NetSales");
            Assert.Equal(new[] { 2, 2, 2 }, new[] { sales.Balance, sales.ItemType, sales.PeriodType });

            // A row with 12 tab-separated fields is expected to give MasterCode 0. A 16-field row
            // with 12345 in the eleventh field is expected to give Order 1.2345.
            var partial = new MasterInfo("1\tjpfr-t-cte_X\t\t名称\t\t借方\tM\tI\t1\t1000\t12345\t0");
            Assert.Equal(0, partial.MasterCode);
            Assert.Equal(1.2345, new MasterInfo("1\tX\t\t\t\t借方\tM\tI\t1\t1000\t12345\t0\t\t\t\t0").Order);
        }

        [Fact]
        public void SumLinesNegateAfterTheAmountAndSkipOtherSections()
        {
            TestSupport.Root();
            var holder = new SumInfoHolder();
            Assert.Equal(FRICResultCode.Success, holder.Load("sample/sum.txt"));
            Assert.Equal(18, holder.list.Count);
            var sales = holder.list.Single(s => s.Code == 411);
            Assert.Equal(new object[] { "売上高", 30000000m, 2, 0 }, new object[] { sales.Name, sales.Amount, sales.ReportType, sales.Kind });
            // A sum line whose amount field is "-5" gives -5.
            Assert.Equal(-5m, new SumInfo("[Cost]=/R1,/M\"-5\"").Amount);
        }

        [Fact]
        public void SSFileKeepsEverySectionIncludingTheLast()
        {
            TestSupport.Root();
            var holder = new SSInfoHolder();
            Assert.Equal(FRICResultCode.Success, holder.Load("sample/kab.ini"));
            Assert.Equal(15, holder.list.Count);
            var last = holder.list.Last();
            Assert.Equal("[JunShisan_Goukei0]", last.SectionName);
            // The last section's opening balance, first two movement columns, net income, movement
            // total and closing balance must all be read, which would fail if the final section
            // were dropped.
            Assert.Equal(new[] { 13000000m, -500000m, 2000000m, 1500000m, 3000000m, 16000000m },
                new[] { last.Zenki, last.HendoAry[0], last.HendoAry[1], last.TokiJunRieki, last.HendoTotal, last.Kimatsu });
            Assert.Equal(DeSSType.JyunshisanTotal, last.GetSSTypeFromSectionName());
            Assert.True("A1".RegexMatchLow(@"^\D\d$"));
            Assert.Equal("任意積立金", holder.cmninfo.ItemNameAry[9]);
            Assert.Equal("新株の発行", holder.cmninfo.JiyuNameAry[1]);
            Assert.False(holder.cmninfo.UseSokyu);

            // [Jiyuu] 内の空行は読み飛ばす
            string blank = TestSupport.Modified("kab.ini", s => s.Replace("[Jiyuu]\r\n", "[Jiyuu]\r\n\r\n"));
            Assert.Equal(FRICResultCode.Success, holder.Load(blank));
            Assert.Equal(15, holder.list.Count);
            Assert.Equal("新株の発行", holder.cmninfo.JiyuNameAry[1]);
        }

        [Fact]
        public void FileNameBaseDropsForbiddenAndLeadingCharacters()
        {
            var info = new FRIPBaseInfo { PeriodNum = 3 };
            // The leading "12-3 " is dropped and "/", ":" and "*" are removed, while the trailing
            // digit is kept. A name that is all digits falls back to the fixed default.
            info.Company = "12-3 株式会社/テ:ス*ト4";
            Assert.Equal("株式会社テスト4_第3期", info.GetFileNameBase());
            info.Company = "123";
            Assert.Equal("XBRL形式財務情報_第3期", info.GetFileNameBase());
        }

        [Fact]
        public void InvalidCharactersAreSymbolsAndHalfWidthKana()
        {
            // The star and half-width kana are rejected, while full-width Latin letters are
            // accepted.
            Assert.True("株式会社★".IsUseInvalidChars());
            Assert.True("ｶﾌﾞｼｷ".IsUseInvalidChars());
            Assert.False("株式会社ＡＢＣ".IsUseInvalidChars());
            Assert.Equal("2025-03-31", 20250331.ToStringWithHyphen());
            Assert.Equal("A&amp;B&lt;C&gt;", "A&B<C>".GetAppliedXmlEscape());
        }
    }
}
