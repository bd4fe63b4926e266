/*
 * Drives one SelectDlg through each rejection in turn before an accepted choice, with the driver
 * answering every warning between clicks: no sheet chosen, blank path, path too long, bad
 * character, folder creation declined, and overwrite declined. On the first open it also records
 * control states, expecting CR to be disabled and SS unchecked when SeizoType and SumPeriodType
 * are 0.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evnevo.FRInfoProcessor;
using Evnevo.FRInfoProcessor.Data;
using Evnevo.FRInfoProcessor.Dlg;
using Evnevo.FRInfoProcessor.Env;
using Xunit;

namespace Evnevo.Tests
{
    public class SelectDlgTests
    {
        [Fact]
        public void Output_ChecksSelectionAndFolderBeforeClosing()
        {
            var info = TestSupport.Sample("TSel");
            info.SeizoType = 0;
            info.SumPeriodType = 0;
            EnvFacade.Inst.InitialLoad(info.Symbol);
            var df = new DataFacade();
            df.LoadSumFiles(info);
            df.MergeData(info.SumPeriodType);

            string dir = TestSupport.TempDir();
            string existing = TestSupport.TempDir();
            // A leftover instance file in dir makes a later attempt ask about overwriting. The
            // folder existing holds only a label file, so the final PL-only click there closes the
            // dialog with OK and no confirmation.
            File.WriteAllText(dir.Replace('\\', '/') + "/仮_第1期-instance.xbrl", "");
            // PLには拡張科目がないのでラベルファイルは上書き確認の対象外
            File.WriteAllText(existing.Replace('\\', '/') + "/仮_第1期-label.xml", "");

            bool crEnabled = true, ssChecked = true;
            // Seven Select steps and six Box steps alternate. Only the last Select has no box
            // after it, so the driver's steps run out as the dialog closes.
            var driver = new DialogDriver()
                .Select(d =>
                {
                    crEnabled = TestSupport.Field<CheckBox>(d, "chbCR").Enabled;
                    ssChecked = TestSupport.Field<CheckBox>(d, "chbSS").Checked;
                    TestSupport.Output(d, dir, false, false, false, false);
                }).Box("OK")
                .Select(d => TestSupport.Output(d, " ", pl: false)).Box("OK")
                .Select(d => TestSupport.Output(d, "\\" + new string('あ', 120))).Box("OK")
                .Select(d => TestSupport.Output(d, dir + "\\a*b")).Box("OK")
                .Select(d => TestSupport.Output(d, dir + "\\new")).Box("Cancel")
                .Select(d => TestSupport.Output(d, dir, true, false, false, false)).Box("Cancel")
                .Select(d => TestSupport.Output(d, existing, false, true, false, false))
                .Start();

            using (var dlg = new SelectDlg(info, df))
            {
                // The driver is disposed only after ShowDialog returns, because its steps act on
                // this dialog's forms while the modal loop runs.
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                driver.Dispose();
                Assert.Equal(existing, dlg.ExportPath);
                Assert.True(dlg.ExportPL && !dlg.ExportBS && !dlg.ExportCR && !dlg.ExportSS);
            }

            Assert.False(crEnabled);
            Assert.False(ssChecked);
            Assert.Equal(new[]
            {
                "出力対象帳票が選択されていません。",
                "出力先が指定されていません。",
                "出力先のパスが長すぎます。",
                "出力先に使用できない文字が含まれています。",
                "出力先のフォルダが存在しません。\nフォルダを作成してよろしいですか？",
                "出力先に同じ名前のファイルが存在します。\n上書きしてよろしいですか？",
            }, driver.Messages.Select(m => m.Split('|')[0]));
        }
    }
}
