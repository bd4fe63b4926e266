/*
 * Runs a caller-supplied DoWork handler on a BackgroundWorker behind a modal progress bar, then
 * closes with a DialogResult that tells how the work ended. SetHandlerArgument must be called
 * before the form is shown, because the Shown event starts the worker with whatever argument is
 * stored at that moment. Progress reports update the bar and label, and completion copies the
 * outcome into Result or Error.
 */
namespace Evnevo.FRInfoProcessor.Dlg
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class ProgressDlg : Form
    {
        /// <summary>
        /// Passed to RunWorkerAsync when Shown fires; null if SetHandlerArgument was never called.
        /// </summary>
        private object _workerArgument;

        /// <summary>
        /// Set only on normal completion; after an error or cancel it stays null.
        /// </summary>
        public object Result { get; private set; }
        public Exception Error { get; private set; }

        public BackgroundWorker BackgroundWorker
        {
            get { return _bw; }
        }

        /// <summary>
        /// Create new instance.
        /// </summary>
        /// <param name="doWork">Event handler which called by BackgroundWorker::DoWork(object, DoWorkEventArgs)</param>
        public ProgressDlg(DoWorkEventHandler doWork)
        {
            InitializeComponent();

            // ProgressBar
            this.progbar.Minimum = 0;
            this.progbar.Maximum = 100;
            this.progbar.Value = 0;

            // Cancel Button
            this.btCancel.Enabled = false;
            this.btCancel.Visible = false;

            // BackgroundWorker
            this._bw.WorkerReportsProgress = true;
            this._bw.WorkerSupportsCancellation = true;
            // The handler gets the worker as sender and the stored argument as e.Argument, and may
            // call ReportProgress because WorkerReportsProgress is on.
            this._bw.DoWork += doWork;

            //Attach event handler                         
            this.Shown += new EventHandler(ProgressDlg_Shown);
            this.btCancel.Click += new EventHandler(cancelAsyncButton_Click);
            this._bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            this._bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        }

        #region プロパティ、メソッド
        /// <summary>
        /// ダイアログのキャプションを設定を行う
        /// </summary>
        /// <param name="caption"></param>
        public void SetCaption(string caption)
        {
            this.Text = caption;
        }

        /// <summary>
        /// ダイアログのプログレスバーに表示するテキスト設定を行う
        /// </summary>
        /// <param name="lbltext"></param>
        public void SetLblText(string lbltext)
        {
            this.lblMsg.Text = lbltext;
        }

        /// <summary>
        /// バックグラウンドプロセスに渡すパラメータの設定を行う
        /// </summary>
        /// <param name="argument"></param>
        public void SetHandlerArgument(object argument)
        {
            this._workerArgument = argument;
        }

        #endregion

        private void ProgressDlg_Shown(object sender, EventArgs e)
        {
            _bw.RunWorkerAsync(_workerArgument); // call OnDowork, 
        }

        private void cancelAsyncButton_Click(object sender, EventArgs e)
        {
            // Disabling first blocks repeated clicks; CancelAsync only sets CancellationPending,
            // so the DoWork handler must check it and set e.Cancel for the Cancelled branch below
            // to run.
            this.btCancel.Enabled = false;
            this._bw.CancelAsync();
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Values are clamped because ProgressBar.Value throws outside Minimum..Maximum; e.g.
            // 150 shows as 100 and -5 as 0.
            if (e.ProgressPercentage < progbar.Minimum)
            {
                progbar.Value = progbar.Minimum;
            }
            else if (progbar.Maximum < e.ProgressPercentage)
            {
                progbar.Value = progbar.Maximum;
            }
            else
            {
                progbar.Value = e.ProgressPercentage;
            }

            this.lblMsg.Text = (string)e.UserState;
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is tested first because reading e.Result after a failure or cancel throws;
            // setting DialogResult ends ShowDialog with Abort, Cancel or OK.
            if (e.Error != null)
            {
                this.Error = e.Error;
                DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.Result = e.Result;
                DialogResult = DialogResult.OK;
            }

            Close();
        }
    }
}
