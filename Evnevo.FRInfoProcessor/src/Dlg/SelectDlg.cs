/*
 * Lets the user pick which of four report types to export and an output folder, checks the input
 * on OK, and returns the choices through the Export* properties with DialogResult.OK. On load
 * every box is checked and the path is set to the user's documents folder, then maskCtrl clears
 * and disables boxes that do not apply. On OK the path is tested for emptiness, Shift_JIS length,
 * forbidden characters and existence. checkFileOverWrite then asks the data facade about extension
 * data, to learn which target files could be overwritten. F5 and F12 run browse and OK, and Alt+F
 * focuses the path.
 */
namespace Evnevo.FRInfoProcessor.Dlg
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.IO;
    using Evnevo.FRInfoProcessor.Data;
    using Evnevo.FRInfoProcessor.Msg;
    using Evnevo.FRInfoProcessor.Log;

    internal partial class SelectDlg : Form
    {
        #region private field
        private FRIPBaseInfo _baseinfo;
        private DataFacade _df;
        #endregion

        #region public 
        /// <summary>
        /// These keep their empty or false defaults unless btOK_Click passes every check, so
        /// callers should read them only after DialogResult.OK.
        /// </summary>
        public string ExportPath { get; private set; }
        public bool ExportBS { get; private set; }
        public bool ExportPL { get; private set; }
        public bool ExportCR { get; private set; }
        public bool ExportSS { get; private set; }
        #endregion

        #region constructor
        /// <summary>
        /// Initialize Component
        /// </summary>
        /// <param name="df"></param>
        public SelectDlg(FRIPBaseInfo baseinfo, DataFacade df)
        {
            InitializeComponent();

            this._baseinfo = baseinfo;
            this._df = df;

            this.ExportPath = string.Empty;
            this.ExportBS = false;
            this.ExportPL = false;
            this.ExportCR = false;
            this.ExportSS = false;
        }
        #endregion

        #region private methods

        /// <summary>
        /// フォーム読み込み時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectDlg_Load(object sender, EventArgs e)
        {
            // 初期状態を設定
            this.initExportPath();          // 保存パス初期化
            // All four boxes start checked, and maskCtrl runs after this so it can uncheck the
            // ones that do not apply.
            this.chbBS.Checked = true;
            this.chbPL.Checked = true;
            this.chbCR.Checked = true;
            this.chbSS.Checked = true;

            // コントロールのマスク制御
            this.maskCtrl();
        }

        /// <summary>
        /// 出力時に出力先に同名ファイルが存在しないかを調べる（上書き対象かどうかを調べる）
        /// </summary>
        private bool checkFileOverWrite()
        {
            string strExtExportPathBase;
            // Suffixes added to the base file name; the label entry must come before the
            // presentation entry because the loop stops there.
            string[] strExtExportFileArray = new string[] { 
                "-instance.xbrl", 
                ".xsd", 
                "-label.xml", 
                "-presentation.xml" 
            };
            bool isWriteLabel = false;

            try
            {
                FRICResultCode ret;

                bool boolExpandBS;
                bool boolExpandPL;
                bool boolExpandCR;
                bool boolExpandSS;

                // 勘定科目拡張情報を確認し、拡張情報対象ファイルを作るなら、ラベルファイルも作る処理
                ret = _df.CheckExtendKmkExist(
                    out boolExpandBS,
                    out boolExpandPL,
                    out boolExpandCR,
                    out boolExpandSS);
                // A failed facade call is logged and returns false, so OK goes on as if no file
                // would be overwritten.
                if (ret != FRICResultCode.Success)
                {
                    LogUty.ErrRet(ret);
                    return false;
                }

                // 選択対象外から不要なものを排除し、選択対象の勘定科目拡張情報があるかどうかを調べる
                boolExpandBS = (this.chbBS.Checked) ? boolExpandBS : false;
                boolExpandPL = (this.chbPL.Checked) ? boolExpandPL : false;
                boolExpandCR = (this.chbCR.Checked) ? boolExpandCR : false;
                boolExpandSS = (this.chbSS.Checked) ? boolExpandSS : false;
                if (boolExpandBS || boolExpandPL || boolExpandCR || boolExpandSS)
                {
                    isWriteLabel = true;
                }

                // 拡張報告書の保存ベースを取得
                strExtExportPathBase = _baseinfo.GetFileNameBase();

                // With no label file to write, the break stops at the label suffix, so only the
                // instance and .xsd files are tested. The first path that exists returns true.
                foreach (string strExportFileAfter in strExtExportFileArray)
                {
                    // ラベルは拡張を作る場合
                    if (!isWriteLabel && strExportFileAfter.Contains("label")) { break; }

                    if (File.Exists(this.tbPath.Text + "\\" + strExtExportPathBase + strExportFileAfter))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUty.ExceptionRet(ex.ToString());
                // After logging, the exception is rethrown and leaves btOK_Click.
                throw;
            }

            return false;
        }

        /// <summary>
        /// 保存パス初期化
        /// </summary>
        private void initExportPath()
        {
            this.tbPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// UIコントロール状態表示制御
        /// </summary>
        private void maskCtrl()
        {
            // 製造原価
            if (_baseinfo.SeizoType == 0)
            {
                // A SeizoType of 0 unchecks and locks CR, so it cannot be exported.
                this.chbCR.Checked = false;
                this.chbCR.Enabled = false;
            }

            // 資本等変動計算書
            if (_baseinfo.SumPeriodType == FRIPKsnPeriodType.Year)
            {
                // A Year period does the same for SS.
                this.chbSS.Checked = false;
                this.chbSS.Enabled = false;
            }
        }

        /// <summary>
        /// キーボードのフォーカスを移動する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectDlg_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form even while a child control has focus.
            if ((e.Modifiers & Keys.Alt) == Keys.Alt && e.KeyCode == Keys.F)
            {
                tbPath.Focus();
                return;
            }

            switch (e.KeyCode)
            {
                // Both handlers are called with null EventArgs, and neither reads it.
                case (Keys.F5): btPath_Click(this, null); break;
                case (Keys.F12): btOK_Click(this, null); break;
            }
        }
        #endregion

        /// <summary>
        /// OKボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btOK_Click(object sender, EventArgs e)
        {
            CLogFacade.Inst.AddTraceLog(LogResources.Trace4, this.chbBS.Checked, this.chbPL.Checked, this.chbCR.Checked, this.chbSS.Checked);

            // チェックされているかチェック
            if (!(this.chbBS.Checked | this.chbPL.Checked | this.chbCR.Checked | this.chbSS.Checked))
            {
                // At least one type must be checked, or the message is shown and the dialog stays
                // open.
                MsgFacade.DispMsg(Handle, "ERRMSG_FRIP_NOSEL");
                this.chbBS.Focus(); return;
            }

            // 出力先が設定されているか？
            if (string.IsNullOrEmpty(this.tbPath.Text) ||
                string.IsNullOrWhiteSpace(this.tbPath.Text))
            {
                MsgFacade.DispMsg(Handle, "ERRMSG_FRIP_OUTPATHNULL");
                this.btPath.Focus(); return;
            }

            // ファイルパスは規定文字数を超えていないか？
            Encoding encSjis = Encoding.GetEncoding("shift_jis");
            // Bytes are counted in Shift_JIS, so each full-width character counts twice. For
            // example, 120 full-width characters make 240 bytes and are rejected, while 239 ASCII
            // characters pass.
            if (240 <= encSjis.GetByteCount(this.tbPath.Text))
            {
                MsgFacade.DispMsg(Handle, "ERRMSG_FRIP_FOLDERPATH_OVER");
                this.tbPath.Focus(); return;
            }

            // ファイルパスに規定外の文字列が含まれていないか？
            string[] strInvalid = new string[] { "/", ":", ",", ";", "*", "?", "\"", "<", ">", "|" };
            string strPath = this.tbPath.Text;
            // Everything up to the first colon is dropped so a drive prefix such as "C:" passes,
            // but "C:\a:b" still fails on its second colon.
            if(strPath.IndexOf(":") != -1)
            {
                strPath = this.tbPath.Text.Substring(this.tbPath.Text.IndexOf(":") + 1);
            }
            foreach (string strInvalidChar in strInvalid)
            {
                if (strPath.Contains(strInvalidChar))
                {
                    MsgFacade.DispMsg(Handle, "ERRMSG_FRIP_PATHSTRING");
                    this.tbPath.Focus(); return;
                }
            }

            // 出力先が存在するか
            if (!Directory.Exists(this.tbPath.Text))
            {
                // A DispMsg result of 1 counts as yes. Any other answer returns and leaves the
                // dialog open.
                if (MsgFacade.DispMsg(Handle, "NMLMSG_FRIP_CREATEFOLDER") != 1)
                {
                    // 作成しない場合は出力を抜ける
                    return;
                }
            }

            // ファイルの上書き確認を行う
            if (this.checkFileOverWrite() && (MsgFacade.DispMsg(Handle, "NMLMSG_FRIP_SAMEFILE_EXIST") != 1))
            {
                // 「はい」以外はキャンセル扱い…出力を抜ける
                return;
            }

            // 出力先と出力帳票を格納
            this.ExportPath = this.tbPath.Text;
            // The properties are stored only here, after every check has passed.
            this.ExportBS = this.chbBS.Checked;
            this.ExportPL = this.chbPL.Checked;
            this.ExportCR = this.chbCR.Checked;
            this.ExportSS = this.chbSS.Checked;

            // Setting DialogResult ends ShowDialog; Close also covers a non-modal show.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 「参照」ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btPath_Click(object sender, EventArgs e)
        {
            using FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "フォルダの参照";
            dlg.ShowNewFolderButton = true;

            // テキストボックスにパス文字があったら、そのパスを初期選択フォルダにします。
            if (System.IO.Directory.Exists(this.tbPath.Text))
            {
                // An existing folder in the text box becomes the starting folder.
                dlg.SelectedPath = this.tbPath.Text;
            }
            else
            {
                dlg.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            // フォルダブラウザダイアログオープン
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // If the browser is cancelled, the text box keeps its previous value.
                this.tbPath.Text = dlg.SelectedPath;
            }
        }
    }
}
