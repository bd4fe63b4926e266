/*
 * Checks three logging pieces on their own: MyTraceListener's size-based rotation, how CLogFacade
 * splits trace text into bridge log lines, and how ModuleConfig reads OUTLOG from a config file
 * placed beside the assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Evnevo.FRInfoProcessor.Env;
using Evnevo.FRInfoProcessor.Log;
using Xunit;

namespace Evnevo.Tests
{
    public class LogTests
    {
        [Fact]
        public void TraceLogRotatesPastTenMebibytes()
        {
            string path = Path.Combine(TestSupport.TempDir().Replace('\\', '/'), "trace.txt");
            // The first write is one character past 10485760. The listener is expected to move the
            // file to .old before the second write, leaving only "next" in the current file.
            using (var listener = new MyTraceListener(path) { AutoFlush = true })
            {
                listener.Write(new string('x', 10485761));
                listener.Write("next");
            }
            Assert.True(new FileInfo(path + ".old").Length > 10485760);
            Assert.Equal("next", File.ReadAllText(path));
        }

        [Fact]
        public void BridgeGetsTextInChunksOfAtMost1024ShiftJisBytes()
        {
            EnvFacade.Inst.InitialLoad("TChunk");
            string bridge = TestSupport.PersonalPath("Evnevo", "CSBridge.log");
            long start = TestSupport.Length(bridge);
            // The text is 1 + 400×3 + 3 characters. Each kana takes two Shift_JIS bytes, so it
            // totals 1 + 2400 + 3 = 2404 bytes, which cannot fit in two 1024-byte chunks and must
            // become exactly three.
            string text = "a" + string.Concat(Enumerable.Repeat("あいう", 400)) + "end";

            CLogFacade.Inst.AddTraceLog(text);

            var sjis = Encoding.GetEncoding("shift_jis");
            string[] chunks = TestSupport.ReadFrom(bridge, start)
                .Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                .Select(l => l.Split(new[] { '\t' }, 5)[4]).ToArray();
            Assert.Equal(3, chunks.Length);
            Assert.All(chunks, c => Assert.True(sjis.GetByteCount(c) <= 1024));
            Assert.Equal(text, string.Concat(chunks));
        }

        [Fact]
        public void ModuleConfigReadsOutLogBesideTheAssembly()
        {
            string dir = Path.GetDirectoryName(typeof(ModuleConfig).Assembly.Location);
            // The config is written beside the assembly, so Load receives only the file name. TRUE
            // parses as true, yes throws FormatException, and a missing file leaves OutLog false.
            Func<string, ModuleConfig> load = value =>
            {
                File.WriteAllText(Path.Combine(dir, "OutLogTest.config"),
                    $"<configuration><appSettings><add key=\"OUTLOG\" value=\"{value}\"/></appSettings></configuration>");
                var conf = new ModuleConfig();
                conf.Load("OutLogTest.config");
                return conf;
            };

            Assert.True(load("TRUE").OutLog);
            Assert.Throws<FormatException>(() => load("yes"));
            var missing = new ModuleConfig();
            missing.Load("NoSuchFile.config");
            Assert.False(missing.OutLog);
        }
    }
}
