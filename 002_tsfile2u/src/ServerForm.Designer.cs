namespace tsfile2u
{
	partial class ServerForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lstFolder = new System.Windows.Forms.ListView();
			this.columnAlias = new System.Windows.Forms.ColumnHeader();
			this.columnPath = new System.Windows.Forms.ColumnHeader();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtAccessKey = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.nudPort = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.txtExt = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.nudBufferCount = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.nudMaxFileinfoRead = new System.Windows.Forms.NumericUpDown();
			this.chkSendFiletime = new System.Windows.Forms.CheckBox();
			this.btnApply = new System.Windows.Forms.Button();
			this.lstLog = new System.Windows.Forms.ListBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuShow = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudBufferCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxFileinfoRead)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstFolder
			// 
			this.lstFolder.CheckBoxes = true;
			this.lstFolder.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnAlias,
			this.columnPath});
			this.lstFolder.FullRowSelect = true;
			this.lstFolder.HideSelection = false;
			this.lstFolder.Location = new System.Drawing.Point(12, 12);
			this.lstFolder.MultiSelect = false;
			this.lstFolder.Name = "lstFolder";
			this.lstFolder.Size = new System.Drawing.Size(400, 120);
			this.lstFolder.TabIndex = 0;
			this.lstFolder.UseCompatibleStateImageBehavior = false;
			this.lstFolder.View = System.Windows.Forms.View.Details;
			this.lstFolder.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstFolder_ItemChecked);
			this.lstFolder.DoubleClick += new System.EventHandler(this.btnEdit_Click);
			// 
			// columnAlias
			// 
			this.columnAlias.Text = "名称（チェックでサブフォルダ許可）";
			this.columnAlias.Width = 180;
			// 
			// columnPath
			// 
			this.columnPath.Text = "フォルダ";
			this.columnPath.Width = 210;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(420, 12);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "追加";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(420, 41);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(75, 23);
			this.btnEdit.TabIndex = 2;
			this.btnEdit.Text = "編集";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(420, 70);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "削除";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 145);
			this.label1.Name = "label1";
			this.label1.Text = "アクセスキー";
			// 
			// txtAccessKey
			// 
			this.txtAccessKey.Location = new System.Drawing.Point(110, 142);
			this.txtAccessKey.Name = "txtAccessKey";
			this.txtAccessKey.Size = new System.Drawing.Size(120, 19);
			this.txtAccessKey.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(250, 145);
			this.label2.Name = "label2";
			this.label2.Text = "ポート";
			// 
			// nudPort
			// 
			this.nudPort.Location = new System.Drawing.Point(330, 142);
			this.nudPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
			this.nudPort.Minimum = new decimal(new int[] { 1024, 0, 0, 0 });
			this.nudPort.Name = "nudPort";
			this.nudPort.Size = new System.Drawing.Size(80, 19);
			this.nudPort.TabIndex = 5;
			this.nudPort.Value = new decimal(new int[] { 2029, 0, 0, 0 });
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 172);
			this.label3.Name = "label3";
			this.label3.Text = "拡張子（;区切り）";
			// 
			// txtExt
			// 
			this.txtExt.Location = new System.Drawing.Point(110, 169);
			this.txtExt.Name = "txtExt";
			this.txtExt.Size = new System.Drawing.Size(300, 19);
			this.txtExt.TabIndex = 6;
			this.txtExt.Text = "*.ts;*.m2ts";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 199);
			this.label4.Name = "label4";
			this.label4.Text = "バッファ数(MB)";
			// 
			// nudBufferCount
			// 
			this.nudBufferCount.Location = new System.Drawing.Point(110, 196);
			this.nudBufferCount.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.nudBufferCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nudBufferCount.Name = "nudBufferCount";
			this.nudBufferCount.Size = new System.Drawing.Size(60, 19);
			this.nudBufferCount.TabIndex = 7;
			this.nudBufferCount.Value = new decimal(new int[] { 10, 0, 0, 0 });
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(190, 199);
			this.label5.Name = "label5";
			this.label5.Text = "一覧の1回の解析件数(0:全部)";
			// 
			// nudMaxFileinfoRead
			// 
			this.nudMaxFileinfoRead.Location = new System.Drawing.Point(350, 196);
			this.nudMaxFileinfoRead.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.nudMaxFileinfoRead.Name = "nudMaxFileinfoRead";
			this.nudMaxFileinfoRead.Size = new System.Drawing.Size(60, 19);
			this.nudMaxFileinfoRead.TabIndex = 8;
			this.nudMaxFileinfoRead.Value = new decimal(new int[] { 4, 0, 0, 0 });
			// 
			// chkSendFiletime
			// 
			this.chkSendFiletime.AutoSize = true;
			this.chkSendFiletime.Checked = true;
			this.chkSendFiletime.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSendFiletime.Location = new System.Drawing.Point(14, 224);
			this.chkSendFiletime.Name = "chkSendFiletime";
			this.chkSendFiletime.TabIndex = 9;
			this.chkSendFiletime.Text = "一覧に再生時間を表示する";
			this.chkSendFiletime.UseVisualStyleBackColor = true;
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(420, 194);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 50);
			this.btnApply.TabIndex = 10;
			this.btnApply.Text = "設定を反映";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// lstLog
			// 
			this.lstLog.HorizontalScrollbar = true;
			this.lstLog.Location = new System.Drawing.Point(12, 252);
			this.lstLog.Name = "lstLog";
			this.lstLog.Size = new System.Drawing.Size(483, 136);
			this.lstLog.TabIndex = 11;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(12, 394);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(483, 16);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
			this.notifyIcon1.Text = "tsfile2u_server";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.DoubleClick += new System.EventHandler(this.mnuShow_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuShow,
			this.mnuExit});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			// 
			// mnuShow
			// 
			this.mnuShow.Name = "mnuShow";
			this.mnuShow.Text = "表示";
			this.mnuShow.Click += new System.EventHandler(this.mnuShow_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Name = "mnuExit";
			this.mnuExit.Text = "終了";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 250;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// ServerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(507, 418);
			this.Controls.Add(this.lstFolder);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtAccessKey);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.nudPort);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtExt);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.nudBufferCount);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.nudMaxFileinfoRead);
			this.Controls.Add(this.chkSendFiletime);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.lstLog);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "ServerForm";
			this.Text = "tsfile2u_server";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ServerForm_FormClosing);
			this.Shown += new System.EventHandler(this.ServerForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudBufferCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxFileinfoRead)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal System.Windows.Forms.ListView lstFolder;
		private System.Windows.Forms.ColumnHeader columnAlias;
		private System.Windows.Forms.ColumnHeader columnPath;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Label label1;
		internal System.Windows.Forms.TextBox txtAccessKey;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.NumericUpDown nudPort;
		private System.Windows.Forms.Label label3;
		internal System.Windows.Forms.TextBox txtExt;
		private System.Windows.Forms.Label label4;
		internal System.Windows.Forms.NumericUpDown nudBufferCount;
		private System.Windows.Forms.Label label5;
		internal System.Windows.Forms.NumericUpDown nudMaxFileinfoRead;
		internal System.Windows.Forms.CheckBox chkSendFiletime;
		private System.Windows.Forms.Button btnApply;
		internal System.Windows.Forms.ListBox lstLog;
		internal System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem mnuShow;
		private System.Windows.Forms.ToolStripMenuItem mnuExit;
		private System.Windows.Forms.Timer timer1;
	}
}
