/*
 * Runs one FRInfoProcessor session for a queued message. The base info is copied out of the
 * message's unmanaged block, then Init and ShowDlg run in that order, and each result code and any
 * error text is written to the console. The processor is disposed on every path, including the
 * early return after a failed Init and any exception, which is printed rather than rethrown.
 */
using System;
using System.Runtime.InteropServices;
using Evnevo.FRInfoProcessor;

namespace Evnevo.EV1
{
    /// <summary>
    /// 決算書e-Tax用出力の呼び出し（FRInfoProcessor のホスト側）
    /// </summary>
    public class CViewerAction
    {
        /// <summary>
        /// メッセージの基本情報で FRInfoProcessor を起動し、結果を標準出力に表示する
        /// </summary>
        public void Action(MSG msg)
        {
            // Copies the data into a managed struct; msg.data itself is not freed here.
            FRIPBaseInfo info = Marshal.PtrToStructure<FRIPBaseInfo>(msg.data);
            FRInfoProcessor.FRInfoProcessor processor = new FRInfoProcessor.FRInfoProcessor();

            try
            {
                FRICResultCode ret = processor.Init(ref info, out string exceptionMsg);
                Console.WriteLine($"Init: {ret} ({(int)ret})");
                if (ret != FRICResultCode.Success)
                {
                    Console.WriteLine(exceptionMsg);
                    return;
                }

                processor.SetParentWnd(IntPtr.Zero);

                ret = processor.ShowDlg(out string dstpath, out exceptionMsg);
                Console.WriteLine($"ShowDlg: {ret} ({(int)ret})");
                Console.WriteLine($"出力先: {dstpath}");
                if (0 < exceptionMsg.Length)
                {
                    Console.WriteLine(exceptionMsg);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            finally
            {
                processor.Dispose();
            }
        }
    }
}
