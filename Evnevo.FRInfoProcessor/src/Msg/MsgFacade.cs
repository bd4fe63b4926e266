/*
 * Shows a message identified by its resource name and returns the user's choice as an int. DispMsg
 * looks up the entry's settings in MsgList and the text in MsgResources. _DispMsgSub then first
 * tries the native DispMsgHWND function in LinkMsg.dll, passing those settings, the serial and the
 * product symbol. If that path is skipped or throws, the same text is shown in a WinForms
 * MessageBox whose buttons, icon and default button are decoded from the entry's Style bits. A
 * name with no entry ends in a fixed error dialog instead.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Evnevo.FRInfoProcessor.Env;
using Evnevo.FRInfoProcessor.Log;
namespace Evnevo.FRInfoProcessor.Msg {
    internal class MsgFacade {
        #region Methods of outer modules (linkmsg.dll).
        /// <summary>
        /// LinkMsg.dll の DispMsgHWND 関数を参照する。
        /// </summary>
        /// <param name="Parent">親ウインドウのハンドル。</param>
        /// <param name="Caption">メッセージボックスのキャプション。</param>
        /// <param name="ErrMsg">表示するメッセージ。</param>
        /// <param name="Style">書式パターン。</param>
        /// <param name="MsgCode">メッセージコード。</param>
        /// <param name="LinkHyj">LinkMsgを呼び出すか否か。true:LinkMsgを呼び出す。false:呼び出さない。</param>
        /// <param name="Symbol">OutputClsと明示</param>
        /// <returns>メッセージボックスのボタンタイプによる戻り値。</returns>
        [System.Runtime.InteropServices.DllImport("LinkMsg.dll", EntryPoint = "DispMsgHWND")]
        static extern int _dispmsghwnd(nint Parent, string Caption, string ErrMsg, int Style, int MsgCode, bool LinkHyj, int DispID, string Serial, string Symbol);
        #endregion
        #region Private methods.
        /// <summary>
        /// メッセージダイアログ表示の本体。
        /// </summary>
        /// <param name="parentHwnd">親ウインドウのハンドル。</param>
        /// <param name="msgInfo">メッセージリソースの情報。</param>
        /// <param name="msg">メッセージリソースのメッセージパターン。</param>
        /// <returns></returns>
        private static int _DispMsgSub(nint parentHwnd, MsgInfo msgInfo, string msg) {
            // The same caption is used for the native dialog and for the MessageBox fallback.
            string caption = /* ﾌﾟﾛｸﾞﾗﾑ名 */ "決算書e-Tax用出力";
            // No entry for the name: a fixed error text is shown with an OK button only, and
            // DialogResult.OK is returned as an int.
            if (msgInfo == null)return (int)MessageBox.Show(text: "エラーが発生しました。(4000)", caption: caption, buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Error);
            #region dispmsghwnd
            // The native dialog is tried when there is a parent window, a product symbol or a
            // serial. With none of them, display goes straight to MessageBox.
            if (parentHwnd != IntPtr.Zero || 0 < EnvFacade.Inst.InterEnv.ProductSymbol.Length || 0 < EnvFacade.Inst.InterEnv.Serial.Length) {
                try {
                    // If the native call throws, for example because LinkMsg.dll cannot be loaded,
                    // the exception text goes to LogUty.ExceptionRet and the MessageBox fallback
                    // below runs instead.
                    return _dispmsghwnd(Parent: parentHwnd,
                                        Caption: caption,
                                        ErrMsg: msg,
                                        Style: msgInfo.Style,
                                        MsgCode: msgInfo.Code,
                                        LinkHyj: msgInfo.LinkYN,
                                        DispID: msgInfo.IdDispType,
                                        Serial: EnvFacade.Inst.InterEnv.Serial,
                                        Symbol: $"OutputCls-{EnvFacade.Inst.InterEnv.ProductSymbol}");
                } catch (Exception ex) { LogUty.ExceptionRet(ex.ToString()); }
            }
            #endregion
            #region MessageBox.Show
            MessageBoxButtons btn;
            MessageBoxIcon icon;
            MessageBoxDefaultButton defbtn;
            // The low nibble of Style holds the button set in Win32 MB_* layout; MessageBox has no
            // Cancel/Try/Continue set, so MB_CANCELTRYCONTINUE is shown as Abort/Retry/Ignore.
            switch ((MsgStyle)(msgInfo.Style & 0x0000000F)) {
                case MsgStyle.MB_OKCANCEL: btn = MessageBoxButtons.OKCancel; break;
                case MsgStyle.MB_ABORTRETRYIGNORE:
                case MsgStyle.MB_CANCELTRYCONTINUE: btn = MessageBoxButtons.AbortRetryIgnore; break;
                case MsgStyle.MB_YESNOCANCEL: btn = MessageBoxButtons.YesNoCancel; break;
                case MsgStyle.MB_YESNO: btn = MessageBoxButtons.YesNo; break;
                case MsgStyle.MB_RETRYCANCEL: btn = MessageBoxButtons.RetryCancel; break;
                default: btn = MessageBoxButtons.OK; break;
            }
            // The second nibble selects the icon; an unrecognised or zero value falls through to
            // Information.
            switch ((MsgStyle)(msgInfo.Style & 0x000000F0)) {
                case /* MB_ICONHAND, MB_ICONSTOP */ MsgStyle.MB_ICONERROR: icon = MessageBoxIcon.Error; break;
                case MsgStyle.MB_ICONQUESTION: icon = MessageBoxIcon.Question; break;
                case /* MB_ICONWARNING */ MsgStyle.MB_ICONEXCLAMATION: icon = MessageBoxIcon.Warning; break;
                default:
                case /* MB_ICONASTERISK */ MsgStyle.MB_ICONINFORMATION: icon = MessageBoxIcon.Information; break;
            }
            // The third nibble selects the default button, which is Button1 unless the second or
            // third is named. For example, MB_OKCANCEL | MB_ICONQUESTION, as used for
            // NMLMSG_FRIP_CREATEFOLDER, gives OKCancel buttons, the Question icon and Button1.
            switch ((MsgStyle)(msgInfo.Style & 0x00000F00)) {
                case MsgStyle.MB_DEFBUTTON2: defbtn = MessageBoxDefaultButton.Button2; break;
                case MsgStyle.MB_DEFBUTTON3: defbtn = MessageBoxDefaultButton.Button3; break;
                default: defbtn = MessageBoxDefaultButton.Button1; break;
            }
            // The chosen DialogResult is returned as its integer value.
            return (int)MessageBox.Show(text: msg, caption: caption, buttons: btn, icon: icon, defaultButton: defbtn);
            #endregion
        }
        #endregion
        #region Common method of dispmsg.
        /// <summary>
        /// メッセージ表示。
        /// </summary>
        /// <param name="parentHwnd">親ウインドウのハンドル。</param>
        /// <param name="msgname">メッセージリソース名（<b>"NMLMSG_XXX"</b> or <b>"ERRMSG_XXX"</b>）。</param>
        /// <returns></returns>
        public static int DispMsg(nint parentHwnd, string msgname) {
            // An unknown name yields a null entry, which makes _DispMsgSub show the fixed error
            // dialog.
            MsgInfo msgInfo = MsgList.Get(name: msgname);
            // The text is used as-is; this overload does not treat braces in it as placeholders.
            string msg = MsgResources.ResourceManager.GetString(msgname);
            return _DispMsgSub(parentHwnd: parentHwnd, msgInfo: msgInfo, msg: msg);
        }
        /// <summary>
        /// メッセージ表示。
        /// </summary>
        /// <param name="parentHwnd">親ウインドウのハンドル。</param>
        /// <param name="msgname">メッセージリソース名（<b>"NMLMSG_XXX"</b> or <b>"ERRMSG_XXX"</b>）。</param>
        /// <param name="vars"><b>"NMLMSG_XXX"</b> or <b>"ERRMSG_XXX"</b> の中の{0}、{1}、{2}等に挿入する語句。</param>
        /// <returns></returns>
        public static int DispMsg(nint parentHwnd, string msgname, params object[] vars) {
            MsgInfo msgInfo = MsgList.Get(name: msgname);
            // A missing resource string makes String.Format throw ArgumentNullException before any
            // dialog is shown. Too few vars cause FormatException, and extra vars are ignored.
            string msg = String.Format(MsgResources.ResourceManager.GetString(msgname), vars);
            return _DispMsgSub(parentHwnd: parentHwnd, msgInfo: msgInfo, msg: msg);
        }
        #endregion
    }
}
