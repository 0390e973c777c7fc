namespace tsfile2u
{
    partial class ClientForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnPlayList = new System.Windows.Forms.Button();
            this.btnSetting = new System.Windows.Forms.Button();
            this.trbSeek = new System.Windows.Forms.TrackBar();
            this.lblTime = new System.Windows.Forms.Label();
            this.cmbService = new System.Windows.Forms.ComboBox();
            this.ofdOpen = new System.Windows.Forms.OpenFileDialog();
            this.tmrUpdate = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.trbSeek)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(12, 12);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "開く";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(93, 12);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 1;
            this.btnStop.Text = "停止";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnPause
            // 
            this.btnPause.Enabled = false;
            this.btnPause.Location = new System.Drawing.Point(174, 12);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(75, 23);
            this.btnPause.TabIndex = 2;
            this.btnPause.Text = "一時停止";
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnPlayList
            // 
            this.btnPlayList.Location = new System.Drawing.Point(255, 12);
            this.btnPlayList.Name = "btnPlayList";
            this.btnPlayList.Size = new System.Drawing.Size(85, 23);
            this.btnPlayList.TabIndex = 3;
            this.btnPlayList.Text = "プレイリスト";
            this.btnPlayList.UseVisualStyleBackColor = true;
            this.btnPlayList.Click += new System.EventHandler(this.btnPlayList_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(346, 12);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(75, 23);
            this.btnSetting.TabIndex = 4;
            this.btnSetting.Text = "設定";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // trbSeek
            // 
            this.trbSeek.Enabled = false;
            this.trbSeek.Location = new System.Drawing.Point(12, 41);
            this.trbSeek.Name = "trbSeek";
            this.trbSeek.Size = new System.Drawing.Size(409, 45);
            this.trbSeek.TabIndex = 5;
            this.trbSeek.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trbSeek.Scroll += new System.EventHandler(this.trbSeek_Scroll);
            // 
            // lblTime
            // 
            this.lblTime.Location = new System.Drawing.Point(12, 89);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(250, 23);
            this.lblTime.TabIndex = 6;
            this.lblTime.Text = "-:--:-- / -:--:--";
            // 
            // cmbService
            // 
            this.cmbService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbService.Enabled = false;
            this.cmbService.Location = new System.Drawing.Point(268, 86);
            this.cmbService.Name = "cmbService";
            this.cmbService.Size = new System.Drawing.Size(153, 20);
            this.cmbService.TabIndex = 7;
            this.cmbService.SelectionChangeCommitted += new System.EventHandler(this.cmbService_SelectionChangeCommitted);
            // 
            // ofdOpen
            // 
            this.ofdOpen.Filter = "TSファイル|*.ts|すべてのファイル|*.*";
            this.ofdOpen.Multiselect = true;
            // 
            // tmrUpdate
            // 
            this.tmrUpdate.Interval = 500;
            this.tmrUpdate.Tick += new System.EventHandler(this.tmrUpdate_Tick);
            // 
            // ClientForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 118);
            this.Controls.Add(this.cmbService);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.trbSeek);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.btnPlayList);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnOpen);
            this.Name = "ClientForm";
            this.Text = "tsfile2u";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClientForm_FormClosing);
            this.Resize += new System.EventHandler(this.ClientForm_Resize);
            this.Shown += new System.EventHandler(this.ClientForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.trbSeek)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOpen;
        internal System.Windows.Forms.Button btnStop;
        internal System.Windows.Forms.Button btnPause;
        private System.Windows.Forms.Button btnPlayList;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.TrackBar trbSeek;
        private System.Windows.Forms.Label lblTime;
        internal System.Windows.Forms.ComboBox cmbService;
        private System.Windows.Forms.OpenFileDialog ofdOpen;
        private System.Windows.Forms.Timer tmrUpdate;
    }
}
