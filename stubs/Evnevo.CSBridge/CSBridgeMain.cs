// スタブ: 外部のトレースログ出力モジュール Evnevo.CSBridge の代替。
// 本物のモジュールは入手できないため、FRInfoProcessor の CLogFacade が呼ぶ二つのメンバーだけを持ち、
// 受け取った内容を <個人用フォルダ>/Evnevo/CSBridge.log に一行ずつ追記する。
// 呼び出しの度に生成されるので、状態は持たない。
using System;
using System.IO;
using System.Text;

namespace Evnevo.CSBridge
{
    public class CSBridgeMain
    {
        /// <summary>
        /// 複数スレッドからの追記を直列化する
        /// </summary>
        private static readonly object _lockObj = new object();

        /// <summary>
        /// ログの出力先
        /// </summary>
        private static readonly string _logPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Evnevo", "CSBridge.log");

        /// <summary>
        /// トレースログを一行追記する
        /// </summary>
        public void AddMsgLogHasMsgQuery(string serial, string symbol, int code, string text)
        {
            append($"{serial}\t{symbol}\t{code}\t{text}");
        }

        /// <summary>
        /// 終了を記録する
        /// </summary>
        public void Terminal()
        {
            append("Terminal");
        }

        private static void append(string line)
        {
            lock (_lockObj)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_logPath));
                File.AppendAllText(_logPath, $"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff}\t{line}{Environment.NewLine}", Encoding.UTF8);
            }
        }
    }
}
