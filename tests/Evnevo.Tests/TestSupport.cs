// テスト用ヘルパー: サンプル入力の場所と、Xvfb 上で開いたダイアログに利用者の代わりに応答するドライバー
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Evnevo.FRInfoProcessor;
using Evnevo.FRInfoProcessor.Dlg;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evnevo.Tests
{
    /// <summary>
    /// Tests share the current directory and the EnvFacade singleton, and the assembly attribute
    /// above makes them run one at a time. Root and Sample reset the current directory so that the
    /// relative sample/ paths resolve.
    /// </summary>
    internal static class TestSupport
    {
        /// <summary> リポジトリのルート（sample/ を持つ）をカレントにして返す </summary>
        public static string Root()
        {
            string dir = Path.GetDirectoryName(typeof(TestSupport).Assembly.Location);
            // Walks up from the test assembly's folder until a parent contains sample/. If none
            // does, GetDirectoryName eventually returns null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(dir, "sample")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            Environment.CurrentDirectory = dir;
            return dir;
        }

        /// <summary> サンプル入力の基本情報 </summary>
        public static FRIPBaseInfo Sample(string symbol)
        {
            Root();
            // The relative paths resolve against the directory Root just set. SumPeriodFrom and
            // SumPeriodTo are yyyymmdd integers, giving a period from 2024-04-01 to 2025-03-31.
            return new FRIPBaseInfo
            {
                Symbol = symbol, PeriodNum = 1, Company = "仮", SeizoType = 1, HojinKojinKbn = 1,
                SumPeriodFrom = 20240401, SumPeriodTo = 20250331, SumPeriodType = 1,
                BaseInfoPath = "sample/baseinfo.ini", SumInfoPath = "sample/sum.txt",
                KabInfoPath = "sample/kab.ini", DskInfoPath = "sample/dsk.xml",
            };
        }

        /// <summary> 空の一時フォルダ（SelectDlg が受け付ける \ 区切り） </summary>
        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "frip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The path is returned with backslashes because the dialog takes that form; callers
            // that touch the file system turn them back into slashes.
            return dir.Replace('/', '\\');
        }

        /// <summary> サンプルファイルを書き換えた写しを一時フォルダに作る </summary>
        public static string Modified(string sampleName, Func<string, string> edit)
        {
            // XML samples are read and written as UTF-8 and all others as Shift_JIS, so the edited
            // copy keeps the sample's encoding. Each call puts the copy, under its original name,
            // in a fresh temporary folder.
            var encoding = sampleName.EndsWith(".xml") ? System.Text.Encoding.UTF8 : System.Text.Encoding.GetEncoding("shift_jis");
            string path = Path.Combine(TempDir().Replace('\\', '/'), sampleName);
            File.WriteAllText(path, edit(File.ReadAllText(Path.Combine(Root(), "sample", sampleName), encoding)), encoding);
            return path;
        }

        public static string PersonalPath(params string[] parts)
        {
            return Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.Personal) }.Concat(parts).ToArray());
        }

        /// <summary> ファイルの長さ（ないときは0） </summary>
        public static long Length(string path) => File.Exists(path) ? new FileInfo(path).Length : 0;

        /// <summary> offset 以降に追記された内容 </summary>
        public static string ReadFrom(string path, long offset)
        {
            // FileShare.ReadWrite lets the test read a log that another stream still holds open
            // for writing. Reading starts at the offset recorded earlier, so only the newer text
            // comes back.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Seek(offset, SeekOrigin.Begin);
                return new StreamReader(fs).ReadToEnd();
            }
        }

        /// <summary>
        /// 別の AppDomain で実行する。Mono の WinForms は完了通知を最初に UI を使ったスレッドへ返すので、
        /// 自前のスレッドでダイアログを出すもの（CTask）はドメインを分ける。
        /// </summary>
        public static void InOwnDomain(Action body)
        {
            // The domain is named after the test method and shares this domain's base directory so
            // it can load the same assembly. The runner is created inside it, body runs there, and
            // the domain is unloaded even if the run throws.
            AppDomain domain = AppDomain.CreateDomain(body.Method.Name, null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                var runner = (DomainRunner)domain.CreateInstanceAndUnwrap(typeof(DomainRunner).Assembly.FullName, typeof(DomainRunner).FullName);
                // Failures come back as text, not as exception objects, and that text becomes the
                // assertion message.
                string error = runner.Run(body);
                Assert.True(error == null, error);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private sealed class DomainRunner : MarshalByRefObject
        {
            public string Run(Action body)
            {
                try { body(); return null; } catch (Exception e) { return e.ToString(); }
            }
        }

        public static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name. A wrong name makes GetField return null, and
            // the call then throws NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary> SelectDlg の出力先と帳票を設定して出力(F12)を押す </summary>
        public static void Output(SelectDlg dlg, string path, bool bs = true, bool pl = true, bool cr = true, bool ss = true)
        {
            // All four checkboxes are set on every call, all selected by default, and OK is then
            // clicked. The driver calls this through BeginInvoke, so it runs on the dialog's
            // thread.
            Field<TextBox>(dlg, "tbPath").Text = path;
            Field<CheckBox>(dlg, "chbBS").Checked = bs;
            Field<CheckBox>(dlg, "chbPL").Checked = pl;
            Field<CheckBox>(dlg, "chbCR").Checked = cr;
            Field<CheckBox>(dlg, "chbSS").Checked = ss;
            Field<Button>(dlg, "btOK").PerformClick();
        }
    }

    /// <summary>
    /// 開いたダイアログに順に応答する。SelectDlg には操作を、メッセージボックスには押すボタンを指定する。
    /// </summary>
    internal sealed class DialogDriver : IDisposable
    {
        /// <summary>
        /// Each step pairs a flag with the action to run on the form: true means a message box,
        /// false means a SelectDlg. Done indexes the next step to run.
        /// </summary>
        private readonly List<Tuple<bool, Action<Form>>> _steps = new List<Tuple<bool, Action<Form>>>();
        private Thread _thread;
        private volatile bool _stop;

        /// <summary> 表示されたメッセージボックスの本文（スタイル付き） </summary>
        public List<string> Messages { get; } = new List<string>();
        public int Done { get; private set; }

        public DialogDriver Select(Action<SelectDlg> act)
        {
            _steps.Add(Tuple.Create(false, (Action<Form>)(f => act((SelectDlg)f))));
            return this;
        }

        public DialogDriver Box(string button)
        {
            _steps.Add(Tuple.Create(true, (Action<Form>)(f =>
            {
                // Reads the message box form's private fields and joins the text, buttons, alert
                // type and default button with '|', which is the format the assertions split on.
                Messages.Add($"{TestSupport.Field<string>(f, "msgbox_text")}|{TestSupport.Field<MessageBoxButtons>(f, "msgbox_buttons")}|{TestSupport.Field<object>(f, "alert_type")}|{TestSupport.Field<MessageBoxDefaultButton>(f, "msgbox_default")}");
                // The button is chosen by its caption, so the string passed to Box must match the
                // displayed text.
                f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            })));
            return this;
        }

        public DialogDriver Start()
        {
            _thread = new Thread(run) { IsBackground = true };
            _thread.Start();
            return this;
        }

        private static bool isBox(Form f) => f.GetType().Name == "MessageBoxForm";

        private void run()
        {
            DateTime last = DateTime.Now;
            Form previous = null;
            while (!_stop && Done < _steps.Count)
            {
                Thread.Sleep(100);
                Form[] forms;
                // OpenForms can change while other threads open or close forms. A failed
                // enumeration simply retries on the next 100 ms tick.
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); } catch { continue; }

                // 直前に応答したボックスが閉じるまで待つ
                if (previous != null && forms.Contains(previous) && !previous.IsDisposed)
                {
                    continue;
                }

                var step = _steps[Done];
                // Steps run strictly in order. A box step waits for a visible message box with a
                // handle, and a SelectDlg step waits for a visible SelectDlg.
                Form target = forms.FirstOrDefault(f => !f.IsDisposed && f.Visible && f.IsHandleCreated && (step.Item1 ? isBox(f) : f is SelectDlg));
                if (target == null)
                {
                    // 応答できないまま止まったら開いているものを閉じてテストを先に進める
                    if ((DateTime.Now - last).TotalSeconds > 30)
                    {
                        foreach (var f in forms) { try { f.BeginInvoke((Action)f.Close); } catch { } }
                        last = DateTime.Now;
                    }
                    continue;
                }

                // The action runs on the form's UI thread. A box is remembered so that the next
                // step waits until it has closed, while a SelectDlg stays open across the boxes it
                // raises.
                target.BeginInvoke((Action)(() => step.Item2(target)));
                previous = step.Item1 ? target : null;
                Done++;
                last = DateTime.Now;
            }
        }

        public void Dispose()
        {
            _stop = true;
            // Stops the loop and waits up to two seconds for it to end. Steps that have not run
            // are abandoned, and Done shows how many did run.
            _thread?.Join(2000);
        }
    }
}
