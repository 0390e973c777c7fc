using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;

namespace tsfile2u
{
    public partial class ServerFileForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnEnter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ListView lstFileList;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ColumnHeader NameColmun;
        private System.Windows.Forms.ColumnHeader DateColumn;
        private System.Windows.Forms.ColumnHeader SizeColumn;
        private System.Windows.Forms.ColumnHeader TimeColumn;
        private System.Windows.Forms.Label lblCanResume;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label lblCurrentDir;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerFileForm));
            this.btnEnter = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lstFileList = new System.Windows.Forms.ListView();
            this.NameColmun = new System.Windows.Forms.ColumnHeader();
            this.DateColumn = new System.Windows.Forms.ColumnHeader();
            this.SizeColumn = new System.Windows.Forms.ColumnHeader();
            this.TimeColumn = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblCanResume = new System.Windows.Forms.Label();
            this.lblCurrentDir = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Enabled = false;
            this.btnEnter.Location = new System.Drawing.Point(360, 279);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(73, 26);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "開く";
            this.btnEnter.UseVisualStyleBackColor = true;
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(439, 279);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lstFileList
            // 
            this.lstFileList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColmun,
            this.DateColumn,
            this.SizeColumn,
            this.TimeColumn});
            this.lstFileList.FullRowSelect = true;
            this.lstFileList.GridLines = true;
            this.lstFileList.HideSelection = false;
            this.lstFileList.Location = new System.Drawing.Point(0, 24);
            this.lstFileList.MultiSelect = false;
            this.lstFileList.Name = "lstFileList";
            this.lstFileList.Size = new System.Drawing.Size(514, 252);
            this.lstFileList.SmallImageList = this.imageList1;
            this.lstFileList.TabIndex = 3;
            this.lstFileList.UseCompatibleStateImageBehavior = false;
            this.lstFileList.View = System.Windows.Forms.View.Details;
            this.lstFileList.SelectedIndexChanged += new System.EventHandler(this.lstFileList_SelectedIndexChanged);
            this.lstFileList.DoubleClick += new System.EventHandler(this.lstFileList_DoubleClick);
            this.lstFileList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstFileList_ColumnClick);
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
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "tsfile.ico");
            this.imageList1.Images.SetKeyName(1, "dir.ico");
            this.imageList1.Images.SetKeyName(2, "rootdir.ico");
            this.imageList1.Images.SetKeyName(3, "dir_up.ico");
            this.imageList1.Images.SetKeyName(4, "rootdir_up.ico");
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblCanResume
            // 
            this.lblCanResume.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCanResume.ForeColor = System.Drawing.Color.Navy;
            this.lblCanResume.Location = new System.Drawing.Point(-1, 285);
            this.lblCanResume.Name = "lblCanResume";
            this.lblCanResume.Size = new System.Drawing.Size(355, 14);
            this.lblCanResume.TabIndex = 306;
            this.lblCanResume.Text = "赤字はレジューム再生可能なファイルです。";
            this.lblCanResume.Visible = false;
            // 
            // lblCurrentDir
            // 
            this.lblCurrentDir.AutoSize = true;
            this.lblCurrentDir.Location = new System.Drawing.Point(-1, 9);
            this.lblCurrentDir.Name = "lblCurrentDir";
            this.lblCurrentDir.Size = new System.Drawing.Size(74, 12);
            this.lblCurrentDir.TabIndex = 307;
            this.lblCurrentDir.Text = "現在のフォルダ";
            // 
            // ServerFileForm
            // 
            this.AcceptButton = this.btnEnter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(512, 308);
            this.ControlBox = false;
            this.Controls.Add(this.lblCurrentDir);
            this.Controls.Add(this.lblCanResume);
            this.Controls.Add(this.lstFileList);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "ServerFileForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ファイルを選択してください";
            this.Shown += new System.EventHandler(this.ServerFileForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ServerFileForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
