/*
 * Runs the EV1 host two ways, each in its own application domain: a CTask fed a queued MSG whose
 * data points at a marshalled FRIPBaseInfo, and the assembly entry point given key=value
 * arguments. Console output goes to a StringWriter that is polled for the destination line, while
 * a DialogDriver answers the dialogs the run opens. Console.Out and Console.In are restored in
 * finally blocks before any assertion reads the captured text.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Evnevo.EV1;
using Evnevo.FRInfoProcessor;
using Xunit;

namespace Evnevo.Tests
{
    public class EV1Tests
    {
        /// <summary> 条件を満たすまで待ってから一行返す標準入力 </summary>
        private sealed class WaitingReader : TextReader
        {
            private readonly Func<bool> _ready;
            public WaitingReader(Func<bool> ready) { _ready = ready; }
            public override string ReadLine()
            {
                for (int i = 0; i < 600 && !_ready(); i++) Thread.Sleep(100);
                return "";
            }
        }

        /// <summary>
        /// Polls the captured text every 100 ms for up to 600 tries, about 60 seconds. On timeout
        /// it returns false, so the assertion fails with the whole captured output as its message.
        /// </summary>
        private static bool waitFor(StringWriter output, string text)
        {
            for (int i = 0; i < 600; i++)
            {
                if (output.ToString().Contains(text)) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        [Fact]
        public void CTask_RunsQueuedRequestAndStopsAfterEnd() => TestSupport.InOwnDomain(runQueuedRequest);

        private static void runQueuedRequest()
        {
            var info = TestSupport.Sample("TTask");
            // The MSG carries an unmanaged buffer sized for FRIPBaseInfo. StructureToPtr with
            // fDeleteOld false copies the sample into it without freeing anything first, since the
            // buffer is freshly allocated.
            MSG msg = new MSG { data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FRIPBaseInfo))) };
            Marshal.StructureToPtr(info, msg.data, false);
            string dir = TestSupport.TempDir();
            var driver = new DialogDriver().Select(d => TestSupport.Output(d, dir)).Box("OK").Start();
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                var task = new CTask();
                task.Start();
                task.AddTask(msg);
                Assert.True(waitFor(output, "出力先:"), output.ToString());
                // End is called only after the destination line has appeared. The private _thread
                // field is then read by reflection to confirm the worker exits within two seconds.
                task.End();
                Assert.True(TestSupport.Field<Thread>(task, "_thread").Join(2000));
            }
            finally
            {
                Console.SetOut(console);
                driver.Dispose();
            }

            Assert.Contains("Init: Success (0)", output.ToString());
            Assert.Contains("ShowDlg: Success (0)", output.ToString());
            Assert.Contains($"出力先: {dir}", output.ToString());
            Assert.True(File.Exists(dir.Replace('\\', '/') + "/株式会社サンプル商事_第10期-instance.xbrl"));
        }

        [Fact]
        public void Main_QueuesArgumentsAndReportsALoadError() => TestSupport.InOwnDomain(runMainWithMissingDsk);

        private static void runMainWithMissingDsk()
        {
            TestSupport.Root();
            var driver = new DialogDriver().Box("OK").Start();
            var output = new StringWriter();
            TextWriter console = Console.Out;
            TextReader input = Console.In;
            Console.SetOut(output);
            Console.SetIn(new WaitingReader(() => output.ToString().Contains("出力先:")));
            try
            {
                // Main is invoked by reflection with a DSK path, sample/none.xml, that the test
                // expects to fail loading. The expected results are the ErrParam (4) code and a
                // load-failure warning, which the driver answers with OK.
                typeof(CTask).Assembly.EntryPoint.Invoke(null, new object[] { new[] {
                    "Symbol=TMain", "SeizoType=1", "SumPeriodType=1", "SumPeriodFrom=20240401", "SumPeriodTo=20250331",
                    "BaseInfoPath=sample/baseinfo.ini", "SumInfoPath=sample/sum.txt", "KabInfoPath=sample/kab.ini", "DskInfoPath=sample/none.xml" } });
            }
            finally
            {
                Console.SetOut(console);
                Console.SetIn(input);
                driver.Dispose();
            }

            Assert.Contains("ShowDlg: ErrParam (4)", output.ToString());
            Assert.StartsWith("集計データの読み込みに失敗しました。|OK|Warning", driver.Messages[0]);
        }
    }
}
