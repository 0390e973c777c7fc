namespace tsfile2u
{
    partial class PlayListForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayListForm));
            this.lstPlayList = new System.Windows.Forms.ListView();
            this.NameColmun = new System.Windows.Forms.ColumnHeader();
            this.DateColumn = new System.Windows.Forms.ColumnHeader();
            this.SizeColumn = new System.Windows.Forms.ColumnHeader();
            this.TimeColumn = new System.Windows.Forms.ColumnHeader();
            this.FullPathColumn = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDelFile = new System.Windows.Forms.Button();
            this.btnAddFile = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.ofdFile = new System.Windows.Forms.OpenFileDialog();
            this.btnNextFile = new System.Windows.Forms.Button();
            this.btnFrontFile = new System.Windows.Forms.Button();
            this.btnPlayStart = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.lblPlaing = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lstPlayList
            // 
            this.lstPlayList.AllowDrop = true;
            this.lstPlayList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstPlayList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColmun,
            this.DateColumn,
            this.SizeColumn,
            this.TimeColumn,
            this.FullPathColumn});
            this.lstPlayList.FullRowSelect = true;
            this.lstPlayList.GridLines = true;
            this.lstPlayList.Location = new System.Drawing.Point( -1, 0 );
            this.lstPlayList.MultiSelect = false;
            this.lstPlayList.Name = "lstPlayList";
            this.lstPlayList.ShowItemToolTips = true;
            this.lstPlayList.Size = new System.Drawing.Size( 514, 146 );
            this.lstPlayList.TabIndex = 100;
            this.lstPlayList.UseCompatibleStateImageBehavior = false;
            this.lstPlayList.View = System.Windows.Forms.View.Details;
            this.lstPlayList.SelectedIndexChanged += new System.EventHandler( this.lstPlayList_SelectedIndexChanged );
            this.lstPlayList.DoubleClick += new System.EventHandler( this.lstPlayList_DoubleClick );
            this.lstPlayList.DragDrop += new System.Windows.Forms.DragEventHandler( this.lstPlayList_DragDrop );
            this.lstPlayList.DragEnter += new System.Windows.Forms.DragEventHandler( this.lstPlayList_DragEnter );
            // 
            // NameColmun
            // 
            this.NameColmun.Text = "名前";
            this.NameColmun.Width = 200;
            // 
            // DateColumn
            // 
            this.DateColumn.Text = "更新日時";
            this.DateColumn.Width = 130;
            // 
            // SizeColumn
            // 
            this.SizeColumn.Text = "サイズ";
            this.SizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.SizeColumn.Width = 100;
            // 
            // TimeColumn
            // 
            this.TimeColumn.Text = "時間";
            this.TimeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // FullPathColumn
            // 
            this.FullPathColumn.Text = "フルパス";
            this.FullPathColumn.Width = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point( 446, 149 );
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size( 54, 20 );
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "閉じる";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUp.Enabled = false;
            this.btnUp.Location = new System.Drawing.Point( 139, 149 );
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size( 37, 20 );
            this.btnUp.TabIndex = 203;
            this.btnUp.Text = "上へ";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler( this.btnUp_Click );
            // 
            // btnDelFile
            // 
            this.btnDelFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelFile.Enabled = false;
            this.btnDelFile.Location = new System.Drawing.Point( 42, 149 );
            this.btnDelFile.Name = "btnDelFile";
            this.btnDelFile.Size = new System.Drawing.Size( 37, 20 );
            this.btnDelFile.TabIndex = 202;
            this.btnDelFile.Text = "除外";
            this.btnDelFile.UseVisualStyleBackColor = true;
            this.btnDelFile.Click += new System.EventHandler( this.btnDelFile_Click );
            // 
            // btnAddFile
            // 
            this.btnAddFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddFile.Location = new System.Drawing.Point( -1, 149 );
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size( 37, 20 );
            this.btnAddFile.TabIndex = 201;
            this.btnAddFile.Text = "追加";
            this.btnAddFile.UseVisualStyleBackColor = true;
            this.btnAddFile.Click += new System.EventHandler( this.btnAddFile_Click );
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDown.Enabled = false;
            this.btnDown.Location = new System.Drawing.Point( 182, 149 );
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size( 37, 20 );
            this.btnDown.TabIndex = 204;
            this.btnDown.Text = "下へ";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler( this.btnDown_Click );
            // 
            // ofdFile
            // 
            this.ofdFile.Filter = "tsファイル|*.ts";
            this.ofdFile.Multiselect = true;
            // 
            // btnNextFile
            // 
            this.btnNextFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNextFile.Enabled = false;
            this.btnNextFile.Location = new System.Drawing.Point( 312, 150 );
            this.btnNextFile.Name = "btnNextFile";
            this.btnNextFile.Size = new System.Drawing.Size( 32, 20 );
            this.btnNextFile.TabIndex = 302;
            this.btnNextFile.Text = ">>";
            this.btnNextFile.UseVisualStyleBackColor = true;
            this.btnNextFile.Click += new System.EventHandler( this.btnNextFile_Click );
            // 
            // btnFrontFile
            // 
            this.btnFrontFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFrontFile.Enabled = false;
            this.btnFrontFile.Location = new System.Drawing.Point( 274, 149 );
            this.btnFrontFile.Name = "btnFrontFile";
            this.btnFrontFile.Size = new System.Drawing.Size( 32, 20 );
            this.btnFrontFile.TabIndex = 301;
            this.btnFrontFile.Text = "<<";
            this.btnFrontFile.UseVisualStyleBackColor = true;
            this.btnFrontFile.Click += new System.EventHandler( this.btnFrontFile_Click );
            // 
            // btnPlayStart
            // 
            this.btnPlayStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPlayStart.Enabled = false;
            this.btnPlayStart.Location = new System.Drawing.Point( 225, 149 );
            this.btnPlayStart.Name = "btnPlayStart";
            this.btnPlayStart.Size = new System.Drawing.Size( 43, 20 );
            this.btnPlayStart.TabIndex = 303;
            this.btnPlayStart.Text = "再生";
            this.btnPlayStart.UseVisualStyleBackColor = true;
            this.btnPlayStart.Click += new System.EventHandler( this.btnPlayStart_Click );
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point( 85, 149 );
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size( 48, 20 );
            this.btnClear.TabIndex = 304;
            this.btnClear.Text = "全ｸﾘｱ";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler( this.btnClear_Click );
            // 
            // lblPlaing
            // 
            this.lblPlaing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPlaing.ForeColor = System.Drawing.Color.Navy;
            this.lblPlaing.Location = new System.Drawing.Point( 350, 149 );
            this.lblPlaing.Name = "lblPlaing";
            this.lblPlaing.Size = new System.Drawing.Size( 90, 27 );
            this.lblPlaing.TabIndex = 305;
            this.lblPlaing.Text = "太字は再生中のファイルです。";
            this.lblPlaing.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblPlaing.Visible = false;
            // 
            // PlayListForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size( 512, 174 );
            this.Controls.Add( this.lblPlaing );
            this.Controls.Add( this.btnClear );
            this.Controls.Add( this.btnPlayStart );
            this.Controls.Add( this.btnFrontFile );
            this.Controls.Add( this.btnNextFile );
            this.Controls.Add( this.btnDown );
            this.Controls.Add( this.btnAddFile );
            this.Controls.Add( this.btnDelFile );
            this.Controls.Add( this.btnUp );
            this.Controls.Add( this.btnOK );
            this.Controls.Add( this.lstPlayList );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.Name = "PlayListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "プレイリスト";
            this.Load += new System.EventHandler( this.PlayListForm_Load );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.PlayListForm_FormClosing );
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.ListView lstPlayList;
        private System.Windows.Forms.ColumnHeader NameColmun;
        private System.Windows.Forms.ColumnHeader DateColumn;
        private System.Windows.Forms.ColumnHeader SizeColumn;
        private System.Windows.Forms.ColumnHeader TimeColumn;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDelFile;
        private System.Windows.Forms.Button btnAddFile;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.OpenFileDialog ofdFile;
        private System.Windows.Forms.ColumnHeader FullPathColumn;
        private System.Windows.Forms.Button btnNextFile;
        private System.Windows.Forms.Button btnFrontFile;
        private System.Windows.Forms.Button btnPlayStart;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lblPlaing;


    }
}
