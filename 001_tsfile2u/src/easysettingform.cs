/*
 * Offers a simplified dialog that edits a subset of SettingForm's UDP settings: viewer program,
 * its arguments, port, and packets sent at once. The constructor copies those values, plus the
 * window position and size, from the SettingForm it is given. OK checks that the viewer exists,
 * writes the values back and selects UDP sending. Cancel and the detail-mode button discard edits
 * but still pass back the window position. change_form tells the caller whether the user asked for
 * the detailed form. Arguments are filled in automatically from the port for recognised viewers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace tsfile2u 
{
    /// <summary>
    /// 簡単設定
    /// </summary>
    public class EasySettingForm : Form {
        private SettingForm settingForm;
        /// <summary>
        /// Set to true only by the detail-mode button; OK and Cancel set it to false. The caller
        /// reads it after the dialog closes.
        /// </summary>
        internal bool change_form = false;

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

#region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.grpViewUdp = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtViewProgramUdp = new System.Windows.Forms.TextBox();
            this.btnSelectViewUdp = new System.Windows.Forms.Button();
            this.txtViewArgsUdp = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpUdpSender = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.nudUdpPort = new System.Windows.Forms.NumericUpDown();
            this.nudSendPacketCount = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnDetailMode = new System.Windows.Forms.Button();
            this.ofdViewUdp = new System.Windows.Forms.OpenFileDialog();
            this.lblPlaing = new System.Windows.Forms.Label();
            this.lblChangeUdp = new System.Windows.Forms.Label();
            this.grpViewUdp.SuspendLayout();
            this.grpUdpSender.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUdpPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSendPacketCount)).BeginInit();
            this.SuspendLayout();
            // 
            // grpViewUdp
            // 
            this.grpViewUdp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpViewUdp.Controls.Add(this.label1);
            this.grpViewUdp.Controls.Add(this.txtViewProgramUdp);
            this.grpViewUdp.Controls.Add(this.btnSelectViewUdp);
            this.grpViewUdp.Controls.Add(this.txtViewArgsUdp);
            this.grpViewUdp.Controls.Add(this.label4);
            this.grpViewUdp.Location = new System.Drawing.Point(8, 12);
            this.grpViewUdp.Name = "grpViewUdp";
            this.grpViewUdp.Size = new System.Drawing.Size(350, 117);
            this.grpViewUdp.TabIndex = 17;
            this.grpViewUdp.TabStop = false;
            this.grpViewUdp.Text = "視聴アプリケーション(UDP送信時)";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(6, 89);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(338, 25);
            this.label1.TabIndex = 410;
            this.label1.Text = "TvTest.exe、TvH264.exe、VLC.exeの場合は、\r\n自動的にコマンドオプションが入力されます。";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtViewProgramUdp
            // 
            this.txtViewProgramUdp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtViewProgramUdp.Location = new System.Drawing.Point(6, 18);
            this.txtViewProgramUdp.Name = "txtViewProgramUdp";
            this.txtViewProgramUdp.Size = new System.Drawing.Size(338, 19);
            this.txtViewProgramUdp.TabIndex = 401;
            // 
            // btnSelectViewUdp
            // 
            this.btnSelectViewUdp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectViewUdp.Location = new System.Drawing.Point(303, 42);
            this.btnSelectViewUdp.Name = "btnSelectViewUdp";
            this.btnSelectViewUdp.Size = new System.Drawing.Size(41, 19);
            this.btnSelectViewUdp.TabIndex = 402;
            this.btnSelectViewUdp.Text = "参照";
            this.btnSelectViewUdp.UseVisualStyleBackColor = true;
            this.btnSelectViewUdp.Click += new System.EventHandler(this.btnSelectViewUdp_Click);
            // 
            // txtViewArgsUdp
            // 
            this.txtViewArgsUdp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtViewArgsUdp.Location = new System.Drawing.Point(6, 67);
            this.txtViewArgsUdp.Name = "txtViewArgsUdp";
            this.txtViewArgsUdp.Size = new System.Drawing.Size(338, 19);
            this.txtViewArgsUdp.TabIndex = 403;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "コマンドオプション";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(190, 327);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(81, 24);
            this.btnOk.TabIndex = 980;
            this.btnOk.Text = "設定保存";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(277, 327);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 24);
            this.btnCancel.TabIndex = 990;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpUdpSender
            // 
            this.grpUdpSender.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpUdpSender.Controls.Add(this.label14);
            this.grpUdpSender.Controls.Add(this.nudUdpPort);
            this.grpUdpSender.Controls.Add(this.nudSendPacketCount);
            this.grpUdpSender.Controls.Add(this.label2);
            this.grpUdpSender.Controls.Add(this.label13);
            this.grpUdpSender.Controls.Add(this.label6);
            this.grpUdpSender.Location = new System.Drawing.Point(8, 158);
            this.grpUdpSender.Name = "grpUdpSender";
            this.grpUdpSender.Size = new System.Drawing.Size(350, 77);
            this.grpUdpSender.TabIndex = 406;
            this.grpUdpSender.TabStop = false;
            this.grpUdpSender.Text = "UDP送信設定";
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label14.ForeColor = System.Drawing.Color.Red;
            this.label14.Location = new System.Drawing.Point(54, 63);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(269, 11);
            this.label14.TabIndex = 409;
            this.label14.Text = "再生が上手くいかない時に調整してください。";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // nudUdpPort
            // 
            this.nudUdpPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.nudUdpPort.Location = new System.Drawing.Point(45, 17);
            this.nudUdpPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudUdpPort.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.nudUdpPort.Name = "nudUdpPort";
            this.nudUdpPort.Size = new System.Drawing.Size(52, 19);
            this.nudUdpPort.TabIndex = 512;
            this.nudUdpPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudUdpPort.Value = new decimal(new int[] {
            1234,
            0,
            0,
            0});
            this.nudUdpPort.ValueChanged += new System.EventHandler(this.nudUdpPort_ValueChanged);
            // 
            // nudSendPacketCount
            // 
            this.nudSendPacketCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.nudSendPacketCount.Location = new System.Drawing.Point(141, 37);
            this.nudSendPacketCount.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudSendPacketCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSendPacketCount.Name = "nudSendPacketCount";
            this.nudSendPacketCount.Size = new System.Drawing.Size(52, 19);
            this.nudSendPacketCount.TabIndex = 610;
            this.nudSendPacketCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudSendPacketCount.Value = new decimal(new int[] {
            150,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "ポート";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(199, 39);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(39, 12);
            this.label13.TabIndex = 408;
            this.label13.Text = "パケット";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 39);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(127, 12);
            this.label6.TabIndex = 407;
            this.label6.Text = "一度に送信するパケット数";
            // 
            // btnDetailMode
            // 
            this.btnDetailMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDetailMode.Location = new System.Drawing.Point(6, 327);
            this.btnDetailMode.Name = "btnDetailMode";
            this.btnDetailMode.Size = new System.Drawing.Size(104, 24);
            this.btnDetailMode.TabIndex = 900;
            this.btnDetailMode.Text = "詳細設定モードへ";
            this.btnDetailMode.UseVisualStyleBackColor = true;
            this.btnDetailMode.Click += new System.EventHandler(this.btnDetailMode_Click);
            // 
            // ofdViewUdp
            // 
            this.ofdViewUdp.FileName = "TvTest.exe";
            this.ofdViewUdp.Filter = "実行ファイル|*.exe|すべてのファイル|*.*";
            this.ofdViewUdp.Title = "視聴アプリケーション選択";
            // 
            // lblPlaing
            // 
            this.lblPlaing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPlaing.Location = new System.Drawing.Point(6, 248);
            this.lblPlaing.Name = "lblPlaing";
            this.lblPlaing.Size = new System.Drawing.Size(352, 31);
            this.lblPlaing.TabIndex = 611;
            this.lblPlaing.Text = "ファイル再生中は設定を変更できません。";
            this.lblPlaing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPlaing.Visible = false;
            // 
            // lblChangeUdp
            // 
            this.lblChangeUdp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblChangeUdp.ForeColor = System.Drawing.Color.Red;
            this.lblChangeUdp.Location = new System.Drawing.Point(6, 306);
            this.lblChangeUdp.Name = "lblChangeUdp";
            this.lblChangeUdp.Size = new System.Drawing.Size(352, 18);
            this.lblChangeUdp.TabIndex = 991;
            this.lblChangeUdp.Text = "簡単設定をすると送信がUDPになります。";
            this.lblChangeUdp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblChangeUdp.Visible = false;
            // 
            // EasySettingForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(362, 358);
            this.ControlBox = false;
            this.Controls.Add(this.lblChangeUdp);
            this.Controls.Add(this.lblPlaing);
            this.Controls.Add(this.btnDetailMode);
            this.Controls.Add(this.grpUdpSender);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpViewUdp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EasySettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "簡単設定";
            this.grpViewUdp.ResumeLayout(false);
            this.grpViewUdp.PerformLayout();
            this.grpUdpSender.ResumeLayout(false);
            this.grpUdpSender.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUdpPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSendPacketCount)).EndInit();
            this.ResumeLayout(false);

        }
#endregion

        private System.ComponentModel.IContainer components;

        private GroupBox grpViewUdp;
        private Button btnSelectViewUdp;
        private Label label4;
        private Button btnOk;
        private Button btnCancel;
        private GroupBox grpUdpSender;
        internal NumericUpDown nudUdpPort;
        private Label label2;
        private Label label14;
        internal NumericUpDown nudSendPacketCount;
        private Label label13;
        private Label label6;
        private Button btnDetailMode;
        private OpenFileDialog ofdViewUdp;
        internal TextBox txtViewProgramUdp;
        internal TextBox txtViewArgsUdp;
        private Label label1;
        private Label lblPlaing;
        private Label lblChangeUdp;

        public EasySettingForm(SettingForm settingForm) {
            InitializeComponent();

            this.settingForm = settingForm;
            this.txtViewProgramUdp.Text = this.settingForm.txtViewProgramUdp.Text;
            // The port is set before the arguments, so its change handler does not replace the saved ones.
            this.nudUdpPort.Value = this.settingForm.nudUdpPort.Value;
            this.txtViewArgsUdp.Text = this.settingForm.txtViewArgsUdp.Text;
            this.nudSendPacketCount.Value = this.settingForm.nudSendPacketCount.Value;
            this.Location = this.settingForm.Location;
            this.Width = this.settingForm.Width;
            this.Height = this.settingForm.Height;

            // While a file is playing, only Cancel and the detail-mode button stay usable.
            if (this.settingForm.plaing) {
                grpUdpSender.Enabled = false;
                grpViewUdp.Enabled = false;
                btnOk.Enabled = false;
                lblPlaing.Visible = true;
            }
            // The warning appears whenever the current send type is not 0, because OK always
            // switches to UDP.
            this.lblChangeUdp.Visible = (this.settingForm.send_type != 0);
        }

        private void btnOk_Click(object sender, EventArgs e) {
            try {
                // If the path is not an existing file, nothing is saved and the dialog stays open.
                if (!File.Exists(txtViewProgramUdp.Text)) {
                    MessageBox.Show("視聴アプリが適切に指定されていません。");
                    return;
                }
            }
            catch {
                MessageBox.Show("視聴アプリが指定されていません。");
                return;
            }

            // This is the only place edits reach SettingForm.
            this.settingForm.txtViewProgramUdp.Text = this.txtViewProgramUdp.Text;
            this.settingForm.txtViewArgsUdp.Text = this.txtViewArgsUdp.Text;
            this.settingForm.nudUdpPort.Value = this.nudUdpPort.Value;
            this.settingForm.nudSendPacketCount.Value = this.nudSendPacketCount.Value;
            // Checking rdbUDP is what switches the send type to UDP.
            this.settingForm.rdbUDP.Checked = true;
            change_form = false;
            this.settingForm.Location = this.Location;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            change_form = false;
            this.settingForm.Location = this.Location;
            Close();
        }

        private void btnDetailMode_Click(object sender, EventArgs e) {
            change_form = true;
            this.settingForm.Location = this.Location;
            Close();
        }

        //視聴アプリを指定する
        private void btnSelectViewUdp_Click(object sender, EventArgs e) {
            if (ofdViewUdp.ShowDialog() == DialogResult.OK) {
                txtViewProgramUdp.Text = ofdViewUdp.FileName;
                setCommandArgs();
            }
        }

        private void setCommandArgs() {
            // Matched case-insensitively against the known viewers; any other program leaves the
            // arguments as they are.
            // A path with characters a path cannot hold (such as quotes) is no known viewer.
            string fileName = "";
            try { fileName = Path.GetFileName(this.txtViewProgramUdp.Text).ToLower(); } catch (ArgumentException) { }
            if (fileName == "tvtest.exe" || fileName == "tvh264.exe") {
                this.txtViewArgsUdp.Text = "/d BonDriver_UDP.dll /p " + nudUdpPort.Value;
            }
            else if (fileName == "vlc.exe") {
                this.txtViewArgsUdp.Text = "udp://@:" + nudUdpPort.Value;
            }
        }

        /// <summary>
        /// Each port change rewrites the arguments for recognised viewers, replacing any
        /// hand-edited arguments.
        /// </summary>
        private void nudUdpPort_ValueChanged(object sender, EventArgs e) {
            setCommandArgs();
        }
    }
}
