namespace Evnevo.FRInfoProcessor.Dlg
{
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class ProgressDlg
    {
        private IContainer components = null;
        private Label lblMsg;
        private Button btCancel;
        private ProgressBar progbar;
        private BackgroundWorker _bw;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMsg = new System.Windows.Forms.Label();
            this.btCancel = new System.Windows.Forms.Button();
            this.progbar = new System.Windows.Forms.ProgressBar();
            this._bw = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(12, 23);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(47, 12);
            this.lblMsg.TabIndex = 1;
            this.lblMsg.Text = "処理中...";
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(155, 80);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(94, 23);
            this.btCancel.TabIndex = 0;
            this.btCancel.Text = "キャンセル(Esc)";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // progbar
            // 
            this.progbar.Location = new System.Drawing.Point(12, 51);
            this.progbar.Name = "progbar";
            this.progbar.Size = new System.Drawing.Size(378, 23);
            this.progbar.TabIndex = 2;
            // 
            // ProgressDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(408, 108);
            this.ControlBox = false;
            this.Controls.Add(this.progbar);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.lblMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "進捗状況";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
