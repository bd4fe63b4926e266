/*
 * Drives the two phases of producing XBRL financial-statement files, each run on a
 * BackgroundWorker behind a modal ProgressDlg. Init runs bwHndl_InitSub, which loads summed files
 * into a DataFacade, checks the accounts and merges the data. Export takes an output folder and
 * four statement flags from SelectDlg and stores them in fields. It then runs bwHndl_ExportSub,
 * which validates characters, creates the folder and writes the instance, label, presentation and
 * schema files through XbrlWriter. One DataFacade instance serves both phases and is handed to
 * SelectDlg and XbrlWriter. Handlers put FRICResultCode values in e.Result, and the public methods
 * decide on the code cast from progressDlg.Result.
 */
using System;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

using Evnevo.FRInfoProcessor.Data;
using Evnevo.FRInfoProcessor.Dlg;
using Evnevo.FRInfoProcessor.Env;
using Evnevo.FRInfoProcessor.Msg;
using Evnevo.FRInfoProcessor.Log;

namespace Evnevo.FRInfoProcessor.Proc
{
    /// <summary>
    /// 財務情報生成委譲クラス
    /// </summary>
    class ETaxFileCreator
    {
        /// <summary>
        /// Supplies the company name, period type and period number; it is never replaced after
        /// construction.
        /// </summary>
        private FRIPBaseInfo _baseinfo;

        /// <summary>
        /// Created once and kept for the object's lifetime, so the data loaded during Init is still
        /// present for Export.
        /// </summary>
        private DataFacade _datafacade;

        /// <summary>
        /// Set from SelectDlg in Export and read on the worker thread; an empty path makes
        /// bwHndl_ExportSub and makeOuputDir fail with ErrSequence.
        /// </summary>
        private string _exportPath;
        /// <summary>
        /// These statement flags are passed to XbrlWriter; bwHndl_ExportSub refuses to run when all
        /// four are false.
        /// </summary>
        private bool _exportBS;
        private bool _exportPL;
        private bool _exportCR;
        private bool _exportSS;

        /// <summary>
        /// Record whether the optional label and presentation files were written in the current
        /// export. They are reset at its start, passed to WriteXsd and used to list files in the
        /// completion message.
        /// </summary>
        private bool _lblFileExported;
        private bool _prsFileExported;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="basesrc"></param>
        public ETaxFileCreator(FRIPBaseInfo basesrc)
        {
            _baseinfo = basesrc;

            _datafacade = new DataFacade();

            _exportPath = string.Empty;
            _exportBS = false;
            _exportPL = false;
            _exportCR = false;
            _exportSS = false;

            _lblFileExported = false;
            _prsFileExported = false;
        }

        /// <summary>
        /// 集計済みファイルの読み込みを行う
        /// </summary>
        /// <returns>処理結果コード</returns>
        FRICResultCode loadSumFiles()
        {
            try
            {
                // Non-success codes are logged through ErrRet and returned. Exceptions are logged
                // and rethrown, and bwHndl_InitSub turns them into ExceptionOccured.
                FRICResultCode ret = _datafacade.LoadSumFiles(_baseinfo);

                if (ret != FRICResultCode.Success)
                {
                    return LogUty.ErrRet(ret);
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }

        /// <summary>
        /// 読み込んだファイルでリスト構造を生成する
        /// </summary>
        /// <returns>処理結果コード</returns>
        FRICResultCode checkAndMakeList()
        {
            try
            {
                FRICResultCode ret;

                //期間が年度以外の集計定義の場合は税務の組替が必要な雑収入・雑損失の有り無しをチェックする
                if (_baseinfo.SumPeriodType != FRIPKsnPeriodType.Year)
                {
                    // Runs only for non-yearly periods. Finding such entries shows a notice but is
                    // not a failure, so processing continues.
                    ret = _datafacade.CheckUseSokyu(out bool exists);
                    if (ret != FRICResultCode.Success)
                    {
                        return LogUty.ErrRet(ret);
                    }

                    if (exists)
                    {
                        _ = MsgFacade.DispMsg(EnvFacade.Inst.InterEnv.ParentHwnd, "NMLMSG_FRIP_SOKYUFOUND");
                    }
                }

                //税勘定科目が未連携のままトレーラまで到達した科目がないかチェック
                ret = _datafacade.CheckLonelyKmkExist(out long n, out int kmkCode, out string kmkName);
                if (ret != FRICResultCode.Success)
                {
                    return LogUty.ErrRet(ret);
                }

                //前チェックで引っかかってる場合は未連携のまま到達した科目名をメッセージに出力して抜ける
                if (0L < n)
                {
                    // n counts the unlinked accounts, but only one code and name come back, so
                    // with more than one the name gets など appended.
                    if (1 < n)
                    {
                        kmkName += "　など";
                    }

                    _ = MsgFacade.DispMsg(EnvFacade.Inst.InterEnv.ParentHwnd, "ERRMSG_FRIP_NOTKSKAMOKULINKED", kmkCode, kmkName);

                    // Returns Cancel rather than an error code after showing its own message. Init
                    // shows the generic load-error message only for other codes, so the user sees
                    // a single message.
                    return FRICResultCode.Cancel;
                }

                //集計用連携強制対応項目、納税充当金調整仕訳ロック制御等の前処理を行う
                ret = _datafacade.MergeData(_baseinfo.SumPeriodType);
                if (ret != FRICResultCode.Success)
                {
                    return LogUty.ErrRet(ret);
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }


        /// <summary>
        /// 差出ファイルのディレクトリを作成
        /// </summary>
        /// <returns></returns>
        FRICResultCode makeOuputDir()
        {
            // Calling this before Export has stored a path gives ErrSequence.
            if (String.IsNullOrEmpty(_exportPath))
            {
                return LogUty.ErrRet(FRICResultCode.ErrSequence);
            }

            try
            {
                // Errors from the directory calls, such as a bad path or denied access, are logged
                // and returned as Fail instead of thrown.
                if (!Directory.Exists(_exportPath))
                {
                    Directory.CreateDirectory(_exportPath);
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                return LogUty.ErrRet(FRICResultCode.Fail);
            }

            return FRICResultCode.Success;
        }

        /// <summary>
        /// 各ファイル作成本体
        /// </summary>
        /// <param name="bw"></param>
        /// <returns></returns>
        FRICResultCode exportFiles(BackgroundWorker bw)
        {
            string fileNameBase;

            FRICResultCode ret;

            // A new writer is built for each export, and the four statement flags are set on it
            // before any Write call.
            XbrlWriter writer = new XbrlWriter(_baseinfo);
            writer.AttachDataFacade(_datafacade);

            writer.SetOutInfos(_exportBS, _exportPL, _exportCR, _exportSS);

            try
            {
                //ファイル作るのに必要な情報を準備
                fileNameBase = _baseinfo.GetFileNameBase();

                //インスタンスファイル生成
                ret = writer.WriteXbrl(_exportPath, fileNameBase);
                if (ret != FRICResultCode.Success)
                {
                    return LogUty.ErrRet(ret);
                }

                // bw may be null, and then progress is simply not reported.
                bw?.ReportProgress(40, "処理中...");

                //ラベルファイル生成
                _lblFileExported = true;
                // The flag is raised before the call and lowered on failure. A Cancel from the
                // writer means the label file is skipped: it becomes Success and the export
                // continues without it, while any other code aborts.
                ret = writer.WriteLabel(_exportPath, fileNameBase);
                if (ret != FRICResultCode.Success)
                {
                    _lblFileExported = false;

                    if (ret == FRICResultCode.Cancel)
                    {
                        ret = FRICResultCode.Success;
                    }
                    else
                    {
                        return LogUty.ErrRet(ret);
                    }
                }

                bw?.ReportProgress(60, "処理中...");

                //プレゼンテーションファイル生成
                _prsFileExported = true;
                // The presentation file gets the same Cancel handling as the label file.
                ret = writer.WritePresentation(_exportPath, fileNameBase);
                if (ret != FRICResultCode.Success)
                {
                    _prsFileExported = false;

                    if (ret == FRICResultCode.Cancel)
                    {
                        ret = FRICResultCode.Success;
                    }
                    else
                    {
                        return LogUty.ErrRet(ret);
                    }
                }

                bw?.ReportProgress(80, "処理中...");

                //スキーマファイル生成
                ret = writer.WriteXsd(_exportPath, fileNameBase, _lblFileExported, _prsFileExported);
                // The schema is written last because WriteXsd is given the two flags that record
                // whether the label and presentation files exist.
                if (ret != FRICResultCode.Success)
                {
                    return LogUty.ErrRet(ret);
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }

        /// <summary>
        /// Blocks the export when the company name or any account label uses a rejected character.
        /// It shows the offending text and returns Fail before anything is written to disk.
        /// </summary>
        FRICResultCode checkUseInvalidChars()
        {
            try
            {
                //会社名称チェック
                if (_baseinfo.Company.IsUseInvalidChars())
                {
                    MsgFacade.DispMsg(EnvFacade.Inst.InterEnv.ParentHwnd, "ERRMSG_FRIP_BADCARACTER", "事業所名");

                    return LogUty.ErrRet(FRICResultCode.Fail);
                }

                //データ全般に対して勘定科目ラベル名称を対象に対象文字列チェック
                bool isUseInvalidChar = false;
                string invalidWord = string.Empty;

                // The facade reports the offending text through invalidWord, which goes straight
                // into the message.
                FRICResultCode ret = _datafacade.CheckInvalidCharUsed(ref isUseInvalidChar, ref invalidWord);
                if (ret != FRICResultCode.Success)
                {
                    return LogUty.ErrRet(ret);
                }

                if (isUseInvalidChar)
                {
                    MsgFacade.DispMsg(EnvFacade.Inst.InterEnv.ParentHwnd, "ERRMSG_FRIP_BADCARACTER", invalidWord);

                    return LogUty.ErrRet(FRICResultCode.Fail);
                }
            }
            catch (Exception e)
            {
                LogUty.ExceptionRet(e.ToString());
                throw;
            }

            return FRICResultCode.Success;
        }



        #region BackGroundWorker Handlers

        /// <summary>
        /// 初期化処理のルーチン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void bwHndl_InitSub(object sender, DoWorkEventArgs e)
        {
            var bgWorker = (BackgroundWorker)sender;
            // A null sender leaves ErrSequence as the result without any work being done.
            if (bgWorker == null)
            {
                e.Result = FRICResultCode.ErrSequence;
                return;
            }

            try
            {
                Thread.Sleep(500);
                bgWorker.ReportProgress(10, "集計中...");

                //データ読んだり数値連携更新したり
                FRICResultCode ret = loadSumFiles();

                if (ret != FRICResultCode.Success)
                {
                    e.Result = ret;
                    return;
                }

                bgWorker.ReportProgress(60, "集計中...");

                //キャンセル要求が来ていたら戻り値設定して抜ける
                if (bgWorker.CancellationPending)
                {
                    // Cancellation is checked only here, between loading and list building, so a
                    // request made during either step takes effect at this point or not at all.
                    e.Cancel = true;
                    e.Result = FRICResultCode.Cancel;
                    return;
                }

                //リストを作る
                ret = checkAndMakeList();
                if (ret != FRICResultCode.Success)
                {
                    e.Result = ret;
                    return;
                }

                bgWorker.ReportProgress(100, "集計中...");
            }
            catch (Exception ex)
            {
                // Exceptions rethrown by the helpers end here. They are logged and reported as
                // ExceptionOccured instead of escaping the worker.
                LogUty.ExceptionRet(ex.ToString());
                e.Result = FRICResultCode.ExceptionOccured;
                return;
            }

            e.Result = FRICResultCode.Success;
        }

        /// <summary>
        /// 差出ファイル生成のルーチン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void bwHndl_ExportSub(object sender, DoWorkEventArgs e)
        {
            var bgWorker = (BackgroundWorker)sender;
            // Export must have stored a path and at least one statement flag before this runs;
            // otherwise the result is ErrSequence.
            if (bgWorker == null || String.IsNullOrEmpty(_exportPath) || !(_exportBS || _exportPL || _exportCR || _exportSS))
            {
                e.Result = FRICResultCode.ErrSequence;
                return;
            }

            try
            {
                // Reset so the previous export's values cannot reach WriteXsd or the completion
                // message.
                _lblFileExported = false;
                _prsFileExported = false;

                FRICResultCode ret;

                //文字列の使用チェック
                ret = checkUseInvalidChars();
                // checkUseInvalidChars has already shown its own message, so no further message is
                // added on its failure.
                if (ret != FRICResultCode.Success)
                {
                    e.Result = ret;
                    return;
                }

                bgWorker.ReportProgress(10, "処理中...");

                //出力ディレクトリ作る
                ret = makeOuputDir();
                if (ret != FRICResultCode.Success)
                {
                    e.Result = ret;
                    return;
                }

                bgWorker.ReportProgress(20, "処理中...");

                //各ファイル作成
                ret = this.exportFiles(bgWorker);
                if (ret != FRICResultCode.Success)
                {
                    // Only a failure in file writing shows the generic output-error message here.
                    _ = MsgFacade.DispMsg(EnvFacade.Inst.InterEnv.ParentHwnd, "ERRMSG_FRIP_OUTXBRLERR");

                    e.Result = ret;
                    return;
                }

                bgWorker.ReportProgress(100, "処理中...");

                //正常終了報告
                string fileNameBase = _baseinfo.GetFileNameBase();

                // The base name is rebuilt from the same _baseinfo, so it matches the names
                // exportFiles used. Lines after the first start with a full-width space; the label
                // and presentation lines appear only when those files were written.
                StringBuilder exportFiles = new StringBuilder();
                exportFiles.AppendLine($"{fileNameBase}{ProcResouces.XbrlFNLast}");
                exportFiles.AppendLine($"　{fileNameBase}{ProcResouces.XsdFNLast}");
                if (_lblFileExported)
                {
                    exportFiles.AppendLine($"　{fileNameBase}{ProcResouces.LblFNLast}");
                }
                if (_prsFileExported)
                {
                    exportFiles.AppendLine($"　{fileNameBase}{ProcResouces.PreFNLast}");
                }

                _ = MsgFacade.DispMsg(EnvFacade.Inst.InterEnv.ParentHwnd, "NMLMSG_FRIP_OUTXBRLOK", exportFiles.ToString());
            }
            catch (Exception ex)
            {
                // The error message is shown and the exception logged, and the result becomes
                // ExceptionOccured.
                _ = MsgFacade.DispMsg(EnvFacade.Inst.InterEnv.ParentHwnd, "ERRMSG_FRIP_OUTXBRLERR");
                LogUty.ExceptionRet(ex.ToString());

                e.Result = FRICResultCode.ExceptionOccured;
                return;
            }

            e.Result = FRICResultCode.Success;
            return;
        }

        #endregion


        #region IFileCreator メンバー
        public FRICResultCode Init()
        {
            DialogResult dlgRet = DialogResult.None;

            // The dialog runs bwHndl_InitSub on its worker while ShowDialog blocks.
            ProgressDlg progressDlg = new ProgressDlg(new DoWorkEventHandler(bwHndl_InitSub));

            try
            {
                progressDlg.SetLblText("集計中......");

                dlgRet = progressDlg.ShowDialog(Control.FromHandle(EnvFacade.Inst.InterEnv.ParentHwnd));

                //失敗してたらoutして終了
                if ((FRICResultCode)progressDlg.Result != FRICResultCode.Success)
                {
                    // Cancel skips the generic load-error message; the unlinked-account check has
                    // already shown its own message before returning Cancel.
                    if ((FRICResultCode)progressDlg.Result != FRICResultCode.Cancel)
                    {
                        _ = MsgFacade.DispMsg(EnvFacade.Inst.InterEnv.ParentHwnd, "ERRMSG_FRIP_LOADERR");
                    }

                    return LogUty.ErrRet((FRICResultCode)progressDlg.Result);
                }
            }
            catch
            {
                //ダイアログの中で何か起きてて例外喰らってる場合、そこで起きた例外を記録
                if (dlgRet == DialogResult.Abort && progressDlg.Error != null)
                {
                    // When the dialog ended with Abort and holds an Error, that error is logged
                    // before the exception is rethrown.
                    LogUty.ExceptionRet(progressDlg.Error.ToString());
                }
                throw;
            }
            finally
            {
                // Runs on every path, including success, error returns and rethrow.
                progressDlg.Dispose();
            }

            return FRICResultCode.Success;
        }

        /// <summary>
        /// 財務情報ファイル生成本体
        /// </summary>
        /// <param name="dstpath"></param>
        /// <returns>処理結果コード</returns>
        public FRICResultCode Export(ref string dstpath)
        {
            // Cleared first, so the caller sees an empty path on every outcome other than success.
            dstpath = string.Empty;

            SelectDlg selectDlg = new SelectDlg(_baseinfo, _datafacade);
            ProgressDlg progressDlg = new ProgressDlg(new DoWorkEventHandler(bwHndl_ExportSub));

            DialogResult dlgRet = DialogResult.None;

            try
            {
                //差出情報を入力してもらう
                if (selectDlg.ShowDialog() != DialogResult.OK)
                {
                    // Closing the selection dialog without OK ends as Cancel and leaves the stored
                    // export settings unchanged.
                    CLogFacade.Inst.AddTraceLog(LogResources.Trace5);
                    return FRICResultCode.Cancel;
                }

                // These fields are written on the UI thread before the worker starts;
                // bwHndl_ExportSub and exportFiles then read them.
                _exportPath = selectDlg.ExportPath;
                _exportBS = selectDlg.ExportBS;
                _exportPL = selectDlg.ExportPL;
                _exportCR = selectDlg.ExportCR;
                _exportSS = selectDlg.ExportSS;

                //ファイル書き出しに移行
                dlgRet = progressDlg.ShowDialog(Control.FromHandle(EnvFacade.Inst.InterEnv.ParentHwnd));

                //失敗してたらoutして終了
                if ((FRICResultCode)progressDlg.Result != FRICResultCode.Success)
                {
                    return LogUty.ErrRet((FRICResultCode)progressDlg.Result);
                }

                // Set only after the worker's code came back as Success.
                dstpath = _exportPath;
            }
            catch (Exception e)
            {
                // Logs the dialog's recorded Error when it ended with Abort; otherwise it logs the
                // caught exception.
                if (dlgRet == DialogResult.Abort && progressDlg.Error != null)
                {
                    LogUty.ExceptionRet(progressDlg.Error.ToString());
                }
                else
                {
                    LogUty.ExceptionRet(e.ToString());
                }
                throw;
            }
            finally
            {
                // Both dialogs are disposed on every path, including early Cancel and rethrow.
                selectDlg.Dispose();
                progressDlg.Dispose();
            }

            return FRICResultCode.Success;
        }
        #endregion
    }
}
