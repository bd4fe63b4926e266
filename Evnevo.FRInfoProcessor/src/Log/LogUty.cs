/*
 * Static helpers that log a failure through Logging and hand back a result code, so a caller can
 * write return LogUty.ErrRet(code). The ErrRet overloads add the name of the method that called
 * them, found from the stack. ExceptionRet logs only the exception message and always returns
 * ExceptionOccured.
 */
using System.Diagnostics;

namespace Evnevo.FRInfoProcessor.Log
{
    /// <summary>
    /// ログ出力用便利クラス
    /// </summary>
    internal static class LogUty
    {
        /// <summary>
        /// 呼び出し元のメソッド名を取得する
        /// </summary>
        /// <returns>メソッド名</returns>
        private static string getCallerName()
        {
            // If reading the stack fails, the empty string is returned, so getting the caller name
            // does not throw.
            var ret = string.Empty;

            try
            {
                // Frame 0 is this method and frame 1 is ErrRet, so frame 2 is the caller of
                // ErrRet, giving text like "Type.Method".
                var method = new StackTrace().GetFrame(2);
                ret = string.Join(".",
                    new string[] {
                        method.GetMethod().ReflectedType.Name, method.GetMethod().Name
                    });
            }
            catch
            {
                // 何もしない
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// エラーコードからエラーメッセージを出力する
        /// </summary>
        /// <param name="errcode">エラーコード</param>
        /// <returns>エラーコードがそのまま返される</returns>
        public static FRICResultCode ErrRet(FRICResultCode errcode)
        {
            Logging.Error(LogResources.OperationFailed, getCallerName(), errcode);
            return errcode;
        }

        /// <summary>
        /// エラーコードからエラーメッセージを出力する
        /// </summary>
        /// <param name="errcode">エラーコード</param>
        /// <param name="msg">補足メッセージ</param>
        /// <returns>エラーコードがそのまま返される</returns>
        public static FRICResultCode ErrRet(FRICResultCode errcode, string msg)
        {
            Logging.Error(LogResources.OperationFailedMsg, getCallerName(), errcode, msg);
            return errcode;
        }

        /// <summary>
        /// 例外発生からエラーメッセージを出力する
        /// </summary>
        /// <param name="exmsg">例外メッセージ</param>
        /// <returns>例外に対応したエラーコード</returns>
        public static FRICResultCode ExceptionRet(string exmsg)
        {
            Logging.Error(LogResources.OperationCompletedWithError, exmsg);
            return FRICResultCode.ExceptionOccured;
        }
    }
}
