/*
 * Serves as the COM entry point of a company-information module. Init stores the caller's company
 * info, then builds a trace log file whose path uses that info's Symbol, loads the module
 * environment and switches logging to Verbose when the module config asks for it. ShowDlg
 * refreshes the stored info and passes it to an ETaxFileCreator, running its Init and then its
 * Export. The stored BaseInfoHolder and the trace listener are kept per instance. Dispose ends the
 * CLogFacade singleton and detaches the listener.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using Evnevo.FRInfoProcessor.Log;
using Evnevo.FRInfoProcessor.Data;
using Evnevo.FRInfoProcessor.Env;
using Evnevo.FRInfoProcessor.Proc;


namespace Evnevo.FRInfoProcessor
{
    //-**-******************************************************
    // クラス :FRInfoProcessor
    // 機能   :等報酬 企業情報管理モジュールのインターフェイスクラス
    //-**-******************************************************
    //-2017/01/27-
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("00761249-7E12-4CAB-8AE5-A2D6C99DA59A")]
    public class FRInfoProcessor : IFRInfoProcessor
    {
        //-**-******************************************
        // 変数定義
        //-**-******************************************
        bool _disposed;                 //IDisposableのデストラクタ実行済みフラグ
        /// <summary>
        /// Stays false when Init throws before reaching its final steps, so the caller can call
        /// Init again after a failure.
        /// </summary>
        bool _initialized;              //初期化完了フラグ
        BaseInfoHolder _baseinfo;       //企業情報
        /// <summary>
        /// Kept so that a retried Init or a later Dispose can detach and dispose the listener that
        /// was last attached to Logging.
        /// </summary>
        MyTraceListener _traceListener; //ログ出力ハンドラ


        //-**-******************************************
        // コンストラクタ
        //-**-******************************************
        public FRInfoProcessor()
        {
            _disposed = false;
            _initialized = false;
            _traceListener = null;
            _baseinfo = new BaseInfoHolder();
        }

        //-**-******************************************
        // デストラクタ
        //-**-******************************************
        ~FRInfoProcessor()
        {
            // The finalizer passes false, so it only sets the disposed flag. The log facade and
            // listener are not touched from the finalizer thread.
            this.Dispose(false);
        }

        //-**-******************************************
        // 破棄処理
        //-**-******************************************
        public void Dispose()
        {
            this.Dispose(true);
            // ガベージ コレクションを実行しないようにする
            GC.SuppressFinalize(this);
        }

        //-**-******************************************
        // 破棄処理
        //-**-******************************************
        private void Dispose(bool disposing)
        {
            //二重解放抑止
            if (!_disposed)
            {
                // マネージドリソース
                if (disposing)
                {
                    // Runs on the first Dispose(true) call whether or not Init ever succeeded.
                    CLogFacade.Inst.Term();

                    //ログ出力側の終了処理
                    if (_traceListener != null)
                    {
                        Logging.RemoveListener(_traceListener);
                        _traceListener.Dispose();
                        _traceListener = null;
                    }
                }

                // Set on both the Dispose and finalizer paths, so any later call does nothing.
                _disposed = true;
            }
        }

        //-**-******************************************
        // 初期化 　等報酬企業情報入力
        //-**-******************************************
        [return: MarshalAs(UnmanagedType.I4)]
        public FRICResultCode Init(ref FRIPBaseInfo srcinfo, out string exceptionMsg)
        {
            exceptionMsg = String.Empty;

            // A second Init after a successful one is rejected before the stored info or the
            // logging setup is changed.
            if (_initialized)
            {
                //正常動作中判定
                return FRICResultCode.AlreadyInitialized;
            }

            // Any exception below returns the LogUty result and puts the full exception text in
            // exceptionMsg.
            try
            {
                //企業情報セット
                _baseinfo.SetInfo(srcinfo);

                //ログ出力出力先指定
                Logging.SetSourceLevel(SourceLevels.Off);

                //失敗した前回のInitのログ出力ハンドラを解放
                if (_traceListener != null)
                {
                    Logging.RemoveListener(_traceListener);
                    _traceListener.Dispose();
                }

                // The log path is built from the Symbol set by SetInfo, so SetInfo must run first,
                // e.g. <Personal folder>\Evnevo\<Symbol>\FRInfoProcessorTraceLog.txt.
                var trl = new MyTraceListener(Path.Combine(
                   Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), $@"Evnevo\{_baseinfo.GetInfo().Symbol}")
                   , "FRInfoProcessorTraceLog.txt"));
                // AutoFlush writes each trace line as it is logged, so the log file stays complete
                // even if the process stops without disposing.
                trl.Name = "FRInfoProcessorTraceLog";
                trl.AutoFlush = true;

                _traceListener = trl;
                Logging.AddListener(_traceListener);

                //INTERNALモジュール部環境ロード
                EnvFacade.Inst.InitialLoad(_baseinfo.GetInfo().Symbol);

                //情報モジュール部のログ出力アクセス関連処理
                if (EnvFacade.Inst.ModConf.OutLog)
                {
                    // The source level was set to Off above, so logging stays silent unless OutLog
                    // is true.
                    Logging.SetSourceLevel(SourceLevels.Verbose);
                }

                // This flag is set before the closing log calls. If one of them throws, Init
                // returns an error code, but the instance still counts as initialized.
                _initialized = true;

                //企業情報設定ログ出力
                Logging.Info(LogResources.BaseInfoAccept, EnvFacade.Inst.InterEnv.ProductSymbol, _baseinfo.GetInfo().Company);

                //初期化完了
                Logging.Info(LogResources.OperationCompleted, LogResources.ModuleInit);

                if (!CLogFacade.Inst.IsOK())
                {
                    // This only records the state. The AddTraceLog call below still runs either
                    // way.
                    Logging.Info("Skip call CSBridge.");
                }

                CLogFacade.Inst.AddTraceLog(LogResources.Trace1);
            }
            catch (Exception e)
            {
                exceptionMsg = e.ToString();
                return LogUty.ExceptionRet(e.ToString());
            }
            return FRICResultCode.Success;
        }

        //-**-******************************************
        // 親ウィンドウハンドル設定
        //-**-******************************************
        public void SetParentWnd(IntPtr handle)
        {
            // This writes to the shared environment object and does not check whether Init has
            // run.
            EnvFacade.Inst.InterEnv.ParentHwnd = handle;
        }

        //-**-******************************************
        // 子モジュールダイアログ起動
        // パラメータ
        //   dstpath：本関数起動元のモジュールの出力ファイル名を含むパスを格納
        //   exceptionMsg：例外発生時の例外情報を格納
        // 戻り値
        //   結果コードを返却する
        //-**-******************************************
        [return: MarshalAs(UnmanagedType.I4)]
        public FRICResultCode ShowDlg(out string dstpath, out string exceptionMsg)
        {
            // Holds the result of each creator step in turn, so the failing code can be handed to
            // LogUty.ErrRet.
            FRICResultCode type = FRICResultCode.Success;
            dstpath = String.Empty;
            exceptionMsg = String.Empty;

            CLogFacade.Inst.AddTraceLog(LogResources.Trace2);

            try
            {
                //企業情報更新
                _baseinfo.Update();

                //ETax形式作成モジュール
                ETaxFileCreator creator = new ETaxFileCreator(_baseinfo.GetInfo());
                // Export is only reached when the creator's Init returns Success.
                if ((type = creator.Init()) != FRICResultCode.Success) { return LogUty.ErrRet(type); }
                // A user cancel is treated as success, so the caller gets Success with whatever
                // path Export left in dstpath.
                if ((type = creator.Export(ref dstpath)) == FRICResultCode.Cancel)
                {
                    type = FRICResultCode.Success;
                }
                if (type != FRICResultCode.Success) { return LogUty.ErrRet(type); }
            }
            catch (Exception e)
            {
                exceptionMsg = e.ToString();
                return LogUty.ExceptionRet(e.ToString());
            }

            // Trace3 is logged only on the success path. Error and exception returns skip it.
            CLogFacade.Inst.AddTraceLog(LogResources.Trace3);
            return FRICResultCode.Success;
        }
    }
}
