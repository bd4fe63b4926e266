namespace Evnevo.FRInfoProcessor.Dlg
{
    partial class SelectDlg
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btPath;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.TextBox tbPath;
        private System.Windows.Forms.Label lblTop;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.GroupBox grpSelects;
        private System.Windows.Forms.CheckBox chbSS;
        private System.Windows.Forms.CheckBox chbCR;
        private System.Windows.Forms.CheckBox chbPL;
        private System.Windows.Forms.CheckBox chbBS;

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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.btPath = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.lblTop = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.Label();
            this.grpSelects = new System.Windows.Forms.GroupBox();
            this.chbSS = new System.Windows.Forms.CheckBox();
            this.chbCR = new System.Windows.Forms.CheckBox();
            this.chbPL = new System.Windows.Forms.CheckBox();
            this.chbBS = new System.Windows.Forms.CheckBox();
            this.grpSelects.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPath
            // 
            this.btPath.Location = new System.Drawing.Point(425, 181);
            this.btPath.Name = "btPath";
            this.btPath.Size = new System.Drawing.Size(98, 25);
            this.btPath.TabIndex = 5;
            this.btPath.Text = "参照(F5)...";
            this.btPath.UseVisualStyleBackColor = true;
            this.btPath.Click += new System.EventHandler(this.btPath_Click);
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(312, 233);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(98, 25);
            this.btOK.TabIndex = 0;
            this.btOK.Text = "出力(F12)";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(425, 233);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(98, 25);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "キャンセル(Esc)";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // tbPath
            // 
            this.tbPath.AllowDrop = true;
            this.tbPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbPath.Location = new System.Drawing.Point(12, 184);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(398, 19);
            this.tbPath.TabIndex = 4;
            this.tbPath.WordWrap = false;
            // 
            // lblTop
            // 
            this.lblTop.BackColor = System.Drawing.SystemColors.Info;
            this.lblTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTop.Location = new System.Drawing.Point(12, 9);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(511, 20);
            this.lblTop.TabIndex = 2;
            this.lblTop.Text = "決算書の情報を、国税庁e-Taxソフトで取込可能なXBRL(Spec2.1)形式で出力します。";
            this.lblTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(10, 165);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(58, 12);
            this.lblPath.TabIndex = 5;
            this.lblPath.Text = "出力先(F):";
            // 
            // grpSelects
            // 
            this.grpSelects.Controls.Add(this.chbSS);
            this.grpSelects.Controls.Add(this.chbCR);
            this.grpSelects.Controls.Add(this.chbPL);
            this.grpSelects.Controls.Add(this.chbBS);
            this.grpSelects.Location = new System.Drawing.Point(12, 46);
            this.grpSelects.Name = "grpSelects";
            this.grpSelects.Size = new System.Drawing.Size(320, 109);
            this.grpSelects.TabIndex = 3;
            this.grpSelects.TabStop = false;
            this.grpSelects.Text = "出力対象帳票";
            // 
            // chbSS
            // 
            this.chbSS.AutoSize = true;
            this.chbSS.Location = new System.Drawing.Point(16, 84);
            this.chbSS.Name = "chbSS";
            this.chbSS.Size = new System.Drawing.Size(159, 16);
            this.chbSS.TabIndex = 3;
            this.chbSS.Text = "株主資本等変動計算書(&S)";
            this.chbSS.UseVisualStyleBackColor = true;
            // 
            // chbCR
            // 
            this.chbCR.AutoSize = true;
            this.chbCR.Location = new System.Drawing.Point(16, 62);
            this.chbCR.Name = "chbCR";
            this.chbCR.Size = new System.Drawing.Size(124, 16);
            this.chbCR.TabIndex = 2;
            this.chbCR.Text = "製造原価報告書(&C)";
            this.chbCR.UseVisualStyleBackColor = true;
            // 
            // chbPL
            // 
            this.chbPL.AutoSize = true;
            this.chbPL.Location = new System.Drawing.Point(16, 40);
            this.chbPL.Name = "chbPL";
            this.chbPL.Size = new System.Drawing.Size(99, 16);
            this.chbPL.TabIndex = 1;
            this.chbPL.Text = "損益計算書(&P)";
            this.chbPL.UseVisualStyleBackColor = true;
            // 
            // chbBS
            // 
            this.chbBS.AutoSize = true;
            this.chbBS.Location = new System.Drawing.Point(16, 18);
            this.chbBS.Name = "chbBS";
            this.chbBS.Size = new System.Drawing.Size(100, 16);
            this.chbBS.TabIndex = 0;
            this.chbBS.Text = "貸借対照表(&B)";
            this.chbBS.UseVisualStyleBackColor = true;
            // 
            // SelectDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(542, 276);
            this.Controls.Add(this.grpSelects);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.lblTop);
            this.Controls.Add(this.tbPath);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " 決算書e-Tax用出力";
            this.Load += new System.EventHandler(this.SelectDlg_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SelectDlg_KeyDown);
            this.grpSelects.ResumeLayout(false);
            this.grpSelects.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
