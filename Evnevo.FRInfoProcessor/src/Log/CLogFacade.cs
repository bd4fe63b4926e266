/*
 * Forwards trace text to an external bridge type, Evnevo.CSBridge.CSBridgeMain, which is loaded by
 * reflection from the Evnevo.CSBridge assembly. Init resolves the assembly, module and type and
 * caches them. AddTraceLog and IsOK call Init, and Term checks the cache; each then creates a
 * fresh bridge instance with Activator. AddTraceLog splits the text into pieces of at most 1024
 * Shift_JIS bytes and sends each piece through a dynamic call, tagged with the environment's
 * serial and product symbol. Failures inside these calls are swallowed; they show only as false or
 * as nothing sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Evnevo.FRInfoProcessor.Env;
namespace Evnevo.FRInfoProcessor.Log {
    /// <summary>
    /// 外部のログ出力モジュールを介してトレースログを出力する。
    /// </summary>
    internal class CLogFacade {
        /// <summary>
        /// Set by Inst while it is still null, inside a lock on _lockHandle.
        /// </summary>
        private static volatile CLogFacade _instance;
        /// <summary>
        /// Assembly情報を保持。
        /// </summary>
        private Assembly _asm = null;
        /// <summary>
        /// Module情報を保持。
        /// </summary>
        private Module _mod = null;
        /// <summary>
        /// Class Type情報を保持。
        /// </summary>
        private Type _cls = null;
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        private CLogFacade() { }
        /// <summary>
        /// 唯一のインスタンスを取得。
        /// </summary>
        public static CLogFacade Inst {
            get {
                if (_instance == null) {
                    lock (_lockHandle) {
                        _instance = new CLogFacade();
                    }
                }
                return _instance;
            }
        }
        #region 外部のログ出力モジュールをラップする。
        /// <summary>
        /// バイト数での文字列を分割して、文字の途中で分割されないように配列で返す。
        /// </summary>
        /// <param name="inStr">変換対象の文字列</param>
        /// <param name="length">分割位置（バイト数）</param>
        /// <returns>分割した文字列の配列</returns>
        private string[] mbStrSplit(string inStr, int length) {
            // Splits by Shift_JIS byte count instead of character count, so a piece never ends in
            // the middle of a character. With length 4, "abc漢" gives "abc" then "漢", because 3+2
            // bytes would exceed 4. "ab漢字" gives "ab漢" (exactly 4 bytes) then "字".
            List<string> ret_strs = new List<string>();
            // Null input or a length below 1 yields an empty array.
            if ((inStr == null) || (length < 1))
                return ret_strs.ToArray();
            string split_str = "";
            Encoding sjisEncoding = Encoding.GetEncoding("shift_jis");
            for (int i = 0; i < inStr.Length; i++) {
                string one_str = inStr[i].ToString();
                // Byte size the current piece would have if this character were appended to it.
                int one_byte = sjisEncoding.GetByteCount(split_str) + sjisEncoding.GetByteCount(one_str);
                if (one_byte == length) {
                    ret_strs.Add(split_str + one_str);
                    split_str = "";
                } else if (one_byte > length) {
                    ret_strs.Add(split_str);
                    split_str = one_str;
                } else {
                    split_str += one_str;
                }
            }
            // A remainder shorter than length is kept as the last piece. An empty remainder is
            // dropped, so an exact multiple adds no trailing empty string.
            if (split_str.Equals(string.Empty) == false)
                ret_strs.Add(split_str);
            return ret_strs.ToArray();
        }
        /// <summary>
        /// Log関連の初期化処理。
        /// </summary>
        /// <returns></returns>
        public bool Init() {
            // All three were already resolved, so later calls reuse the cached reflection data.
            if ((_asm != null) && (_mod != null) && (_cls != null)) return true;
            try {
                _asm = Assembly.Load("Evnevo.CSBridge");
                _mod = _asm?.GetModule("Evnevo.CSBridge.dll");
                _cls = _mod.GetType("Evnevo.CSBridge.CSBridgeMain");
            } catch {
                return false;
            } finally {
                // If any lookup failed, all three are cleared, so the next call retries from the
                // start instead of keeping a partial result.
                if (_asm == null || _mod == null || _cls == null) {
                    _asm = null;
                    _mod = null;
                    _cls = null;
                }
            }
            return _cls != null;
        }
        /// <summary>
        /// Log関連の初期化処理が成功しているか否か。
        /// </summary>
        /// <returns></returns>
        public bool IsOK() {
            if (!Init()) return false;
            try {
                // Whether a bridge instance can be constructed is the test of whether the external
                // module is usable.
                if (Activator.CreateInstance(_cls) == null)
                    return false;
            } catch {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Tracelogに出力する文字列を登録する。
        /// </summary>
        /// <param name="logtxt">ログに出力する文字列の書式</param>
        /// <param name="vars">書式の{0}、{1}、{2}等に挿入する語句。</param>
        public void AddTraceLog(string logtxt, params object[] vars) =>
            AddTraceLog(logtxt: String.Format(logtxt, vars));
        /// <summary>
        /// Tracelogに出力する文字列を登録する。
        /// </summary>
        /// <param name="logtxt">ログに出力する文字列</param>
        public void AddTraceLog(string logtxt) {
            if (!Init()) return;
            object bridge = null;
            try {
                // A new bridge instance is created on every call, and nothing is kept between
                // calls. A null logtxt yields no pieces, so nothing is sent.
                bridge = Activator.CreateInstance(_cls);
                if (bridge == null) return;
                foreach (string val in mbStrSplit(logtxt, 1024)) {
                    ((dynamic)bridge).AddMsgLogHasMsgQuery(EnvFacade.Inst.InterEnv.Serial, $"OutputCls-{EnvFacade.Inst.InterEnv.ProductSymbol}", 0, val);
                }
            } catch {
            }
        }
        /// <summary>
        /// 外部のログ出力モジュールの終了処理を行う。
        /// </summary>
        public void Term() {
            // Does not call Init: if logging was never set up, there is nothing to terminate.
            if (_asm == null || _mod == null || _cls == null) return;
            object bridge = null;
            try {
                bridge = Activator.CreateInstance(_cls);
                if (bridge == null) return;
                ((dynamic)bridge).Terminal();
            } catch {
                ;
            }
        }
        /// <summary>
        /// Lock object used by Inst. As a static readonly field it is initialised before Inst can
        /// first be read.
        /// </summary>
        private static readonly object _lockHandle = new object();
        #endregion
    }
}
