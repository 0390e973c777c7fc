using System.Windows.Forms;

namespace tsfile2u {
   public partial class SettingForm : Form {
      /// <summary>
      /// Windows フォーム デザイナーで必要です。
      /// </summary>
      private void InitializeComponent() {
         this.tabControl1 = new System.Windows.Forms.TabControl();
         this.tabPage1 = new System.Windows.Forms.TabPage();
         this.chkViewTOT = new System.Windows.Forms.CheckBox();
         this.chkNonStopPlayList = new System.Windows.Forms.CheckBox();
         this.grpDefaultService = new System.Windows.Forms.GroupBox();
         this.rdbService1SEG = new System.Windows.Forms.RadioButton();
         this.rdbServiceAll = new System.Windows.Forms.RadioButton();
         this.txtDefaultTitle = new System.Windows.Forms.TextBox();
         this.label27 = new System.Windows.Forms.Label();
         this.chkPausingStart = new System.Windows.Forms.CheckBox();
         this.grpSeekbar = new System.Windows.Forms.GroupBox();
         this.chkRetrySeek = new System.Windows.Forms.CheckBox();
         this.nudLongJump = new System.Windows.Forms.NumericUpDown();
         this.nudShortJump = new System.Windows.Forms.NumericUpDown();
         this.nudSeekbarSecond = new System.Windows.Forms.NumericUpDown();
         this.lblLongJump = new System.Windows.Forms.Label();
         this.label12 = new System.Windows.Forms.Label();
         this.lblShortJump = new System.Windows.Forms.Label();
         this.label10 = new System.Windows.Forms.Label();
         this.label7 = new System.Windows.Forms.Label();
         this.label8 = new System.Windows.Forms.Label();
         this.chkTopMost = new System.Windows.Forms.CheckBox();
         this.chkCloseExe = new System.Windows.Forms.CheckBox();
         this.tabPage2 = new System.Windows.Forms.TabPage();
         this.grpServer = new System.Windows.Forms.GroupBox();
         this.pnlTransferPacket = new System.Windows.Forms.Panel();
         this.label9 = new System.Windows.Forms.Label();
         this.label1 = new System.Windows.Forms.Label();
         this.nudTransferPacketCount = new System.Windows.Forms.NumericUpDown();
         this.pnlRemoteServer = new System.Windows.Forms.Panel();
         this.chkKeepLastRemoteFolder = new System.Windows.Forms.CheckBox();
         this.label25 = new System.Windows.Forms.Label();
         this.label26 = new System.Windows.Forms.Label();
         this.nudServerPort = new System.Windows.Forms.NumericUpDown();
         this.grpServerSendType = new System.Windows.Forms.GroupBox();
         this.rdbServer2Client = new System.Windows.Forms.RadioButton();
         this.rdbServer2Direct = new System.Windows.Forms.RadioButton();
         this.txtServerAddress = new System.Windows.Forms.TextBox();
         this.label21 = new System.Windows.Forms.Label();
         this.txtAccessKey = new System.Windows.Forms.TextBox();
         this.grpReadType = new System.Windows.Forms.GroupBox();
         this.rdbServer = new System.Windows.Forms.RadioButton();
         this.rdbFileRead = new System.Windows.Forms.RadioButton();
         this.grpFileReader = new System.Windows.Forms.GroupBox();
         this.chkNoCloseFile = new System.Windows.Forms.CheckBox();
         this.label3 = new System.Windows.Forms.Label();
         this.nudBufferCount = new System.Windows.Forms.NumericUpDown();
         this.label38 = new System.Windows.Forms.Label();
         this.tabPage3 = new System.Windows.Forms.TabPage();
         this.grpSendTotType = new System.Windows.Forms.GroupBox();
         this.label44 = new System.Windows.Forms.Label();
         this.nudTotDeleySecondFromPctime = new System.Windows.Forms.NumericUpDown();
         this.rdbSendTotType_Change2Pctime = new System.Windows.Forms.RadioButton();
         this.rdbSendTotType_NoSend = new System.Windows.Forms.RadioButton();
         this.rdbSendTotType_NoChange = new System.Windows.Forms.RadioButton();
         this.chkChangePcrtime = new System.Windows.Forms.CheckBox();
         this.label39 = new System.Windows.Forms.Label();
         this.nudFirstSendTime = new System.Windows.Forms.NumericUpDown();
         this.label15 = new System.Windows.Forms.Label();
         this.label19 = new System.Windows.Forms.Label();
         this.chkSendFakePATbeforePCR = new System.Windows.Forms.CheckBox();
         this.chkPacket188Byte = new System.Windows.Forms.CheckBox();
         this.chkNoSendStreamTypeD = new System.Windows.Forms.CheckBox();
         this.chkSendFakePAT = new System.Windows.Forms.CheckBox();
         this.label14 = new System.Windows.Forms.Label();
         this.grpSendType = new System.Windows.Forms.GroupBox();
         this.nudPipeNumber = new System.Windows.Forms.NumericUpDown();
         this.label42 = new System.Windows.Forms.Label();
         this.rdbBonDriverPipe = new System.Windows.Forms.RadioButton();
         this.nudUdpPort = new System.Windows.Forms.NumericUpDown();
         this.nudTcpPort = new System.Windows.Forms.NumericUpDown();
         this.label24 = new System.Windows.Forms.Label();
         this.label2 = new System.Windows.Forms.Label();
         this.rdbFileWrite = new System.Windows.Forms.RadioButton();
         this.rdbBonDriverTCP = new System.Windows.Forms.RadioButton();
         this.rdbUDP = new System.Windows.Forms.RadioButton();
         this.nudSendPacketCount = new System.Windows.Forms.NumericUpDown();
         this.label13 = new System.Windows.Forms.Label();
         this.label6 = new System.Windows.Forms.Label();
         this.tabPage7 = new System.Windows.Forms.TabPage();
         this.btnResumeDelete = new System.Windows.Forms.Button();
         this.lblResumeEtc = new System.Windows.Forms.Label();
         this.btnResume = new System.Windows.Forms.Button();
         this.lstResumeFiles = new System.Windows.Forms.ListView();
         this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
         this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
         this.grpAutoResumeMode = new System.Windows.Forms.GroupBox();
         this.label40 = new System.Windows.Forms.Label();
         this.rdbResume2 = new System.Windows.Forms.RadioButton();
         this.rdbResume1 = new System.Windows.Forms.RadioButton();
         this.rdbResume0 = new System.Windows.Forms.RadioButton();
         this.label5 = new System.Windows.Forms.Label();
         this.nudResumeCount = new System.Windows.Forms.NumericUpDown();
         this.tabPage4 = new System.Windows.Forms.TabPage();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.chkShutdownBWTHelper = new System.Windows.Forms.CheckBox();
         this.chkBootBWTHelper = new System.Windows.Forms.CheckBox();
         this.txtBWTHelperPath = new System.Windows.Forms.TextBox();
         this.btnBWTHelper = new System.Windows.Forms.Button();
         this.grpViewPipe = new System.Windows.Forms.GroupBox();
         this.txtViewProgramPipe = new System.Windows.Forms.TextBox();
         this.btnSelectViewPipe = new System.Windows.Forms.Button();
         this.txtViewArgsPipe = new System.Windows.Forms.TextBox();
         this.label43 = new System.Windows.Forms.Label();
         this.nudCloseViewProgramDeley = new System.Windows.Forms.NumericUpDown();
         this.label20 = new System.Windows.Forms.Label();
         this.label23 = new System.Windows.Forms.Label();
         this.label16 = new System.Windows.Forms.Label();
         this.grpViewTcp = new System.Windows.Forms.GroupBox();
         this.txtViewProgramTcp = new System.Windows.Forms.TextBox();
         this.btnSelectViewTcp = new System.Windows.Forms.Button();
         this.txtViewArgsTcp = new System.Windows.Forms.TextBox();
         this.label22 = new System.Windows.Forms.Label();
         this.nudViewWaitSecond = new System.Windows.Forms.NumericUpDown();
         this.grpViewUdp = new System.Windows.Forms.GroupBox();
         this.txtViewProgramUdp = new System.Windows.Forms.TextBox();
         this.btnSelectViewUdp = new System.Windows.Forms.Button();
         this.txtViewArgsUdp = new System.Windows.Forms.TextBox();
         this.label4 = new System.Windows.Forms.Label();
         this.label17 = new System.Windows.Forms.Label();
         this.label18 = new System.Windows.Forms.Label();
         this.tpgSendkey = new System.Windows.Forms.TabPage();
         this.chkSendKey2ViewApp = new System.Windows.Forms.CheckBox();
         this.pnlSendKeysTab = new System.Windows.Forms.Panel();
         this.chkSendOnlyActive = new System.Windows.Forms.CheckBox();
         this.label11 = new System.Windows.Forms.Label();
         this.label28 = new System.Windows.Forms.Label();
         this.pnlSendKeysSelect = new System.Windows.Forms.Panel();
         this.label33 = new System.Windows.Forms.Label();
         this.tabSendCommand = new System.Windows.Forms.TabControl();
         this.tbpSendKeys = new System.Windows.Forms.TabPage();
         this.cmbSendKeyCode = new System.Windows.Forms.ComboBox();
         this.chkCtrl = new System.Windows.Forms.CheckBox();
         this.chkAlt = new System.Windows.Forms.CheckBox();
         this.chkShift = new System.Windows.Forms.CheckBox();
         this.tbpWindowPos = new System.Windows.Forms.TabPage();
         this.btnGetWindowRect = new System.Windows.Forms.Button();
         this.chkAppTopMost = new System.Windows.Forms.CheckBox();
         this.label32 = new System.Windows.Forms.Label();
         this.label31 = new System.Windows.Forms.Label();
         this.label30 = new System.Windows.Forms.Label();
         this.label29 = new System.Windows.Forms.Label();
         this.nudAppHeight = new System.Windows.Forms.NumericUpDown();
         this.nudAppWidth = new System.Windows.Forms.NumericUpDown();
         this.nudAppPosY = new System.Windows.Forms.NumericUpDown();
         this.nudAppPosX = new System.Windows.Forms.NumericUpDown();
         this.btnUpdateEvent = new System.Windows.Forms.Button();
         this.btnDelEvent = new System.Windows.Forms.Button();
         this.btnAddEvent = new System.Windows.Forms.Button();
         this.cmbEvent = new System.Windows.Forms.ComboBox();
         this.cmbKeySendApp = new System.Windows.Forms.ComboBox();
         this.lstEventKeys = new System.Windows.Forms.ListView();
         this.event_name = new System.Windows.Forms.ColumnHeader();
         this.key_name = new System.Windows.Forms.ColumnHeader();
         this.tabPage6 = new System.Windows.Forms.TabPage();
         this.label37 = new System.Windows.Forms.Label();
         this.label36 = new System.Windows.Forms.Label();
         this.cmbExtensionType = new System.Windows.Forms.ComboBox();
         this.btnDelExtension = new System.Windows.Forms.Button();
         this.grpEntryExtension = new System.Windows.Forms.GroupBox();
         this.btnDeleteEntryExtension = new System.Windows.Forms.Button();
         this.btnExtensionIni = new System.Windows.Forms.Button();
         this.label35 = new System.Windows.Forms.Label();
         this.btnEntryExtension = new System.Windows.Forms.Button();
         this.txtExtensionIni = new System.Windows.Forms.TextBox();
         this.label34 = new System.Windows.Forms.Label();
         this.lstExtension = new System.Windows.Forms.ListView();
         this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
         this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
         this.txtExtension = new System.Windows.Forms.TextBox();
         this.btnAddExtension = new System.Windows.Forms.Button();
         this.tabPage5 = new System.Windows.Forms.TabPage();
         this.btnServiceReset = new System.Windows.Forms.Button();
         this.label41 = new System.Windows.Forms.Label();
         this.btnServiceImport = new System.Windows.Forms.Button();
         this.lstServiceName = new System.Windows.Forms.ListView();
         this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
         this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
         this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
         this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
         this.ofdView = new System.Windows.Forms.OpenFileDialog();
         this.btnCancel = new System.Windows.Forms.Button();
         this.btnOk = new System.Windows.Forms.Button();
         this.ofdExtensionIni = new System.Windows.Forms.OpenFileDialog();
         this.btnEasyMode = new System.Windows.Forms.Button();
         this.ofdServiceImport = new System.Windows.Forms.OpenFileDialog();
         this.tabControl1.SuspendLayout();
         this.tabPage1.SuspendLayout();
         this.grpDefaultService.SuspendLayout();
         this.grpSeekbar.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudLongJump)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudShortJump)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudSeekbarSecond)).BeginInit();
         this.tabPage2.SuspendLayout();
         this.grpServer.SuspendLayout();
         this.pnlTransferPacket.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudTransferPacketCount)).BeginInit();
         this.pnlRemoteServer.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudServerPort)).BeginInit();
         this.grpServerSendType.SuspendLayout();
         this.grpReadType.SuspendLayout();
         this.grpFileReader.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudBufferCount)).BeginInit();
         this.tabPage3.SuspendLayout();
         this.grpSendTotType.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudTotDeleySecondFromPctime)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudFirstSendTime)).BeginInit();
         this.grpSendType.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudPipeNumber)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudUdpPort)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudTcpPort)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudSendPacketCount)).BeginInit();
         this.tabPage7.SuspendLayout();
         this.grpAutoResumeMode.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudResumeCount)).BeginInit();
         this.tabPage4.SuspendLayout();
         this.groupBox1.SuspendLayout();
         this.grpViewPipe.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudCloseViewProgramDeley)).BeginInit();
         this.grpViewTcp.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudViewWaitSecond)).BeginInit();
         this.grpViewUdp.SuspendLayout();
         this.tpgSendkey.SuspendLayout();
         this.pnlSendKeysTab.SuspendLayout();
         this.pnlSendKeysSelect.SuspendLayout();
         this.tabSendCommand.SuspendLayout();
         this.tbpSendKeys.SuspendLayout();
         this.tbpWindowPos.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudAppHeight)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudAppWidth)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudAppPosY)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudAppPosX)).BeginInit();
         this.tabPage6.SuspendLayout();
         this.grpEntryExtension.SuspendLayout();
         this.tabPage5.SuspendLayout();
         this.SuspendLayout();
         // 
         // tabControl1
         // 
         this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Left;
         this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
         this.tabControl1.Controls.Add(this.tabPage1);
         this.tabControl1.Controls.Add(this.tabPage2);
         this.tabControl1.Controls.Add(this.tabPage3);
         this.tabControl1.Controls.Add(this.tabPage7);
         this.tabControl1.Controls.Add(this.tabPage4);
         this.tabControl1.Controls.Add(this.tpgSendkey);
         this.tabControl1.Controls.Add(this.tabPage6);
         this.tabControl1.Controls.Add(this.tabPage5);
         this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
         this.tabControl1.ItemSize = new System.Drawing.Size(25, 96);
         this.tabControl1.Location = new System.Drawing.Point(2, 4);
         this.tabControl1.Multiline = true;
         this.tabControl1.Name = "tabControl1";
         this.tabControl1.SelectedIndex = 0;
         this.tabControl1.Size = new System.Drawing.Size(464, 394);
         this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
         this.tabControl1.TabIndex = 0;
         this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
         this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
         // 
         // tabPage1
         // 
         this.tabPage1.Controls.Add(this.chkViewTOT);
         this.tabPage1.Controls.Add(this.chkNonStopPlayList);
         this.tabPage1.Controls.Add(this.grpDefaultService);
         this.tabPage1.Controls.Add(this.txtDefaultTitle);
         this.tabPage1.Controls.Add(this.label27);
         this.tabPage1.Controls.Add(this.chkPausingStart);
         this.tabPage1.Controls.Add(this.grpSeekbar);
         this.tabPage1.Controls.Add(this.chkTopMost);
         this.tabPage1.Controls.Add(this.chkCloseExe);
         this.tabPage1.Location = new System.Drawing.Point(100, 4);
         this.tabPage1.Name = "tabPage1";
         this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
         this.tabPage1.Size = new System.Drawing.Size(360, 386);
         this.tabPage1.TabIndex = 0;
         this.tabPage1.Text = "基本設定";
         this.tabPage1.UseVisualStyleBackColor = true;
         // 
         // chkViewTOT
         // 
         this.chkViewTOT.AutoSize = true;
         this.chkViewTOT.Location = new System.Drawing.Point(13, 290);
         this.chkViewTOT.Name = "chkViewTOT";
         this.chkViewTOT.Size = new System.Drawing.Size(164, 16);
         this.chkViewTOT.TabIndex = 192;
         this.chkViewTOT.Text = "可能ならTOT時刻も表示する";
         this.chkViewTOT.UseVisualStyleBackColor = true;
         // 
         // chkNonStopPlayList
         // 
         this.chkNonStopPlayList.AutoSize = true;
         this.chkNonStopPlayList.Location = new System.Drawing.Point(13, 246);
         this.chkNonStopPlayList.Name = "chkNonStopPlayList";
         this.chkNonStopPlayList.Size = new System.Drawing.Size(308, 16);
         this.chkNonStopPlayList.TabIndex = 172;
         this.chkNonStopPlayList.Text = "プレイリストでの連続再生時に逐一視聴アプリを終了させない";
         this.chkNonStopPlayList.UseVisualStyleBackColor = true;
         // 
         // grpDefaultService
         // 
         this.grpDefaultService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpDefaultService.Controls.Add(this.rdbService1SEG);
         this.grpDefaultService.Controls.Add(this.rdbServiceAll);
         this.grpDefaultService.Location = new System.Drawing.Point(5, 137);
         this.grpDefaultService.Name = "grpDefaultService";
         this.grpDefaultService.Size = new System.Drawing.Size(349, 40);
         this.grpDefaultService.TabIndex = 409;
         this.grpDefaultService.TabStop = false;
         this.grpDefaultService.Text = "サービス選択の初期値";
         // 
         // rdbService1SEG
         // 
         this.rdbService1SEG.AutoSize = true;
         this.rdbService1SEG.Location = new System.Drawing.Point(107, 18);
         this.rdbService1SEG.Name = "rdbService1SEG";
         this.rdbService1SEG.Size = new System.Drawing.Size(81, 16);
         this.rdbService1SEG.TabIndex = 141;
         this.rdbService1SEG.TabStop = true;
         this.rdbService1SEG.Text = "ワンセグのみ";
         this.rdbService1SEG.UseVisualStyleBackColor = true;
         // 
         // rdbServiceAll
         // 
         this.rdbServiceAll.AutoSize = true;
         this.rdbServiceAll.Checked = true;
         this.rdbServiceAll.Location = new System.Drawing.Point(6, 18);
         this.rdbServiceAll.Name = "rdbServiceAll";
         this.rdbServiceAll.Size = new System.Drawing.Size(91, 16);
         this.rdbServiceAll.TabIndex = 131;
         this.rdbServiceAll.TabStop = true;
         this.rdbServiceAll.Text = "全てのサービス";
         this.rdbServiceAll.UseVisualStyleBackColor = true;
         // 
         // txtDefaultTitle
         // 
         this.txtDefaultTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtDefaultTitle.Location = new System.Drawing.Point(91, 5);
         this.txtDefaultTitle.Name = "txtDefaultTitle";
         this.txtDefaultTitle.Size = new System.Drawing.Size(258, 19);
         this.txtDefaultTitle.TabIndex = 101;
         // 
         // label27
         // 
         this.label27.AutoSize = true;
         this.label27.Location = new System.Drawing.Point(11, 8);
         this.label27.Name = "label27";
         this.label27.Size = new System.Drawing.Size(74, 12);
         this.label27.TabIndex = 408;
         this.label27.Text = "標準のタイトル";
         // 
         // chkPausingStart
         // 
         this.chkPausingStart.AutoSize = true;
         this.chkPausingStart.Location = new System.Drawing.Point(13, 202);
         this.chkPausingStart.Name = "chkPausingStart";
         this.chkPausingStart.Size = new System.Drawing.Size(182, 16);
         this.chkPausingStart.TabIndex = 151;
         this.chkPausingStart.Text = "一時停止状態で再生を開始する";
         this.chkPausingStart.UseVisualStyleBackColor = true;
         // 
         // grpSeekbar
         // 
         this.grpSeekbar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpSeekbar.Controls.Add(this.chkRetrySeek);
         this.grpSeekbar.Controls.Add(this.nudLongJump);
         this.grpSeekbar.Controls.Add(this.nudShortJump);
         this.grpSeekbar.Controls.Add(this.nudSeekbarSecond);
         this.grpSeekbar.Controls.Add(this.lblLongJump);
         this.grpSeekbar.Controls.Add(this.label12);
         this.grpSeekbar.Controls.Add(this.lblShortJump);
         this.grpSeekbar.Controls.Add(this.label10);
         this.grpSeekbar.Controls.Add(this.label7);
         this.grpSeekbar.Controls.Add(this.label8);
         this.grpSeekbar.Location = new System.Drawing.Point(7, 30);
         this.grpSeekbar.Name = "grpSeekbar";
         this.grpSeekbar.Size = new System.Drawing.Size(349, 101);
         this.grpSeekbar.TabIndex = 18;
         this.grpSeekbar.TabStop = false;
         this.grpSeekbar.Text = "シークバー";
         // 
         // chkRetrySeek
         // 
         this.chkRetrySeek.AutoSize = true;
         this.chkRetrySeek.Checked = true;
         this.chkRetrySeek.CheckState = System.Windows.Forms.CheckState.Checked;
         this.chkRetrySeek.Location = new System.Drawing.Point(8, 79);
         this.chkRetrySeek.Name = "chkRetrySeek";
         this.chkRetrySeek.Size = new System.Drawing.Size(144, 16);
         this.chkRetrySeek.TabIndex = 119;
         this.chkRetrySeek.Text = "より正確なシークを試みる";
         this.chkRetrySeek.UseVisualStyleBackColor = true;
         // 
         // nudLongJump
         // 
         this.nudLongJump.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudLongJump.Location = new System.Drawing.Point(150, 59);
         this.nudLongJump.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
         this.nudLongJump.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this.nudLongJump.Name = "nudLongJump";
         this.nudLongJump.Size = new System.Drawing.Size(52, 19);
         this.nudLongJump.TabIndex = 113;
         this.nudLongJump.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudLongJump.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
         // 
         // nudShortJump
         // 
         this.nudShortJump.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudShortJump.Location = new System.Drawing.Point(150, 36);
         this.nudShortJump.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
         this.nudShortJump.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this.nudShortJump.Name = "nudShortJump";
         this.nudShortJump.Size = new System.Drawing.Size(52, 19);
         this.nudShortJump.TabIndex = 112;
         this.nudShortJump.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudShortJump.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
         // 
         // nudSeekbarSecond
         // 
         this.nudSeekbarSecond.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudSeekbarSecond.Location = new System.Drawing.Point(150, 13);
         this.nudSeekbarSecond.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
         this.nudSeekbarSecond.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this.nudSeekbarSecond.Name = "nudSeekbarSecond";
         this.nudSeekbarSecond.Size = new System.Drawing.Size(52, 19);
         this.nudSeekbarSecond.TabIndex = 111;
         this.nudSeekbarSecond.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudSeekbarSecond.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this.nudSeekbarSecond.ValueChanged += new System.EventHandler(this.nudSeekbarSecond_ValueChanged);
         // 
         // lblLongJump
         // 
         this.lblLongJump.AutoSize = true;
         this.lblLongJump.Location = new System.Drawing.Point(211, 61);
         this.lblLongJump.Name = "lblLongJump";
         this.lblLongJump.Size = new System.Drawing.Size(37, 12);
         this.lblLongJump.TabIndex = 16;
         this.lblLongJump.Text = "x 1 秒";
         // 
         // label12
         // 
         this.label12.AutoSize = true;
         this.label12.Location = new System.Drawing.Point(6, 61);
         this.label12.Name = "label12";
         this.label12.Size = new System.Drawing.Size(142, 12);
         this.label12.TabIndex = 15;
         this.label12.Text = "Ctrl+左右キーでのジャンプ量";
         // 
         // lblShortJump
         // 
         this.lblShortJump.AutoSize = true;
         this.lblShortJump.Location = new System.Drawing.Point(211, 38);
         this.lblShortJump.Name = "lblShortJump";
         this.lblShortJump.Size = new System.Drawing.Size(37, 12);
         this.lblShortJump.TabIndex = 13;
         this.lblShortJump.Text = "x 1 秒";
         // 
         // label10
         // 
         this.label10.AutoSize = true;
         this.label10.Location = new System.Drawing.Point(6, 38);
         this.label10.Name = "label10";
         this.label10.Size = new System.Drawing.Size(117, 12);
         this.label10.TabIndex = 12;
         this.label10.Text = "左右キーでのジャンプ量";
         // 
         // label7
         // 
         this.label7.AutoSize = true;
         this.label7.Location = new System.Drawing.Point(208, 15);
         this.label7.Name = "label7";
         this.label7.Size = new System.Drawing.Size(17, 12);
         this.label7.TabIndex = 10;
         this.label7.Text = "秒";
         // 
         // label8
         // 
         this.label8.AutoSize = true;
         this.label8.Location = new System.Drawing.Point(6, 15);
         this.label8.Name = "label8";
         this.label8.Size = new System.Drawing.Size(87, 12);
         this.label8.TabIndex = 9;
         this.label8.Text = "シークバーの単位";
         // 
         // chkTopMost
         // 
         this.chkTopMost.AutoSize = true;
         this.chkTopMost.Location = new System.Drawing.Point(13, 268);
         this.chkTopMost.Name = "chkTopMost";
         this.chkTopMost.Size = new System.Drawing.Size(114, 16);
         this.chkTopMost.TabIndex = 191;
         this.chkTopMost.Text = "常に最前面に表示";
         this.chkTopMost.UseVisualStyleBackColor = true;
         // 
         // chkCloseExe
         // 
         this.chkCloseExe.AutoSize = true;
         this.chkCloseExe.Location = new System.Drawing.Point(13, 224);
         this.chkCloseExe.Name = "chkCloseExe";
         this.chkCloseExe.Size = new System.Drawing.Size(208, 16);
         this.chkCloseExe.TabIndex = 171;
         this.chkCloseExe.Text = "再生終了時にこのプログラムも終了する";
         this.chkCloseExe.UseVisualStyleBackColor = true;
         // 
         // tabPage2
         // 
         this.tabPage2.Controls.Add(this.grpServer);
         this.tabPage2.Controls.Add(this.grpReadType);
         this.tabPage2.Controls.Add(this.grpFileReader);
         this.tabPage2.Location = new System.Drawing.Point(100, 4);
         this.tabPage2.Name = "tabPage2";
         this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
         this.tabPage2.Size = new System.Drawing.Size(360, 386);
         this.tabPage2.TabIndex = 1;
         this.tabPage2.Text = "読込設定";
         this.tabPage2.UseVisualStyleBackColor = true;
         // 
         // grpServer
         // 
         this.grpServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpServer.Controls.Add(this.pnlTransferPacket);
         this.grpServer.Controls.Add(this.pnlRemoteServer);
         this.grpServer.Location = new System.Drawing.Point(6, 137);
         this.grpServer.Name = "grpServer";
         this.grpServer.Size = new System.Drawing.Size(351, 154);
         this.grpServer.TabIndex = 306;
         this.grpServer.TabStop = false;
         this.grpServer.Text = "リモートサーバー設定";
         // 
         // pnlTransferPacket
         // 
         this.pnlTransferPacket.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.pnlTransferPacket.Controls.Add(this.label9);
         this.pnlTransferPacket.Controls.Add(this.label1);
         this.pnlTransferPacket.Controls.Add(this.nudTransferPacketCount);
         this.pnlTransferPacket.Location = new System.Drawing.Point(0, 123);
         this.pnlTransferPacket.Name = "pnlTransferPacket";
         this.pnlTransferPacket.Size = new System.Drawing.Size(348, 28);
         this.pnlTransferPacket.TabIndex = 409;
         // 
         // label9
         // 
         this.label9.AutoSize = true;
         this.label9.Location = new System.Drawing.Point(6, 8);
         this.label9.Name = "label9";
         this.label9.Size = new System.Drawing.Size(127, 12);
         this.label9.TabIndex = 405;
         this.label9.Text = "一度に転送するパケット数";
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point(195, 8);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(39, 12);
         this.label1.TabIndex = 406;
         this.label1.Text = "パケット";
         // 
         // nudTransferPacketCount
         // 
         this.nudTransferPacketCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudTransferPacketCount.Location = new System.Drawing.Point(137, 4);
         this.nudTransferPacketCount.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
         this.nudTransferPacketCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this.nudTransferPacketCount.Name = "nudTransferPacketCount";
         this.nudTransferPacketCount.Size = new System.Drawing.Size(52, 19);
         this.nudTransferPacketCount.TabIndex = 291;
         this.nudTransferPacketCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudTransferPacketCount.Value = new decimal(new int[] {
            1500,
            0,
            0,
            0});
         // 
         // pnlRemoteServer
         // 
         this.pnlRemoteServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.pnlRemoteServer.Controls.Add(this.chkKeepLastRemoteFolder);
         this.pnlRemoteServer.Controls.Add(this.label25);
         this.pnlRemoteServer.Controls.Add(this.label26);
         this.pnlRemoteServer.Controls.Add(this.nudServerPort);
         this.pnlRemoteServer.Controls.Add(this.grpServerSendType);
         this.pnlRemoteServer.Controls.Add(this.txtServerAddress);
         this.pnlRemoteServer.Controls.Add(this.label21);
         this.pnlRemoteServer.Controls.Add(this.txtAccessKey);
         this.pnlRemoteServer.Location = new System.Drawing.Point(0, 11);
         this.pnlRemoteServer.Name = "pnlRemoteServer";
         this.pnlRemoteServer.Size = new System.Drawing.Size(348, 110);
         this.pnlRemoteServer.TabIndex = 408;
         // 
         // chkKeepLastRemoteFolder
         // 
         this.chkKeepLastRemoteFolder.AutoSize = true;
         this.chkKeepLastRemoteFolder.Location = new System.Drawing.Point(5, 91);
         this.chkKeepLastRemoteFolder.Name = "chkKeepLastRemoteFolder";
         this.chkKeepLastRemoteFolder.Size = new System.Drawing.Size(256, 16);
         this.chkKeepLastRemoteFolder.TabIndex = 289;
         this.chkKeepLastRemoteFolder.Text = "リモート接続時に、最後に開いていたフォルダを開く";
         this.chkKeepLastRemoteFolder.UseVisualStyleBackColor = true;
         // 
         // label25
         // 
         this.label25.AutoSize = true;
         this.label25.Location = new System.Drawing.Point(3, 4);
         this.label25.Name = "label25";
         this.label25.Size = new System.Drawing.Size(41, 12);
         this.label25.TabIndex = 231;
         this.label25.Text = "接続先";
         // 
         // label26
         // 
         this.label26.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.label26.AutoSize = true;
         this.label26.Location = new System.Drawing.Point(258, 6);
         this.label26.Name = "label26";
         this.label26.Size = new System.Drawing.Size(33, 12);
         this.label26.TabIndex = 10;
         this.label26.Text = "ポート";
         // 
         // nudServerPort
         // 
         this.nudServerPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.nudServerPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudServerPort.Location = new System.Drawing.Point(293, 2);
         this.nudServerPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
         this.nudServerPort.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
         this.nudServerPort.Name = "nudServerPort";
         this.nudServerPort.Size = new System.Drawing.Size(52, 19);
         this.nudServerPort.TabIndex = 252;
         this.nudServerPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudServerPort.Value = new decimal(new int[] {
            2229,
            0,
            0,
            0});
         // 
         // grpServerSendType
         // 
         this.grpServerSendType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpServerSendType.Controls.Add(this.rdbServer2Client);
         this.grpServerSendType.Controls.Add(this.rdbServer2Direct);
         this.grpServerSendType.Location = new System.Drawing.Point(5, 50);
         this.grpServerSendType.Name = "grpServerSendType";
         this.grpServerSendType.Size = new System.Drawing.Size(319, 37);
         this.grpServerSendType.TabIndex = 404;
         this.grpServerSendType.TabStop = false;
         this.grpServerSendType.Text = "転送方法";
         // 
         // rdbServer2Client
         // 
         this.rdbServer2Client.AutoSize = true;
         this.rdbServer2Client.Location = new System.Drawing.Point(83, 18);
         this.rdbServer2Client.Name = "rdbServer2Client";
         this.rdbServer2Client.Size = new System.Drawing.Size(98, 16);
         this.rdbServer2Client.TabIndex = 262;
         this.rdbServer2Client.TabStop = true;
         this.rdbServer2Client.Text = "クライアント経由";
         this.rdbServer2Client.UseVisualStyleBackColor = true;
         this.rdbServer2Client.CheckedChanged += new System.EventHandler(this.rdbServer2Client_CheckedChanged);
         // 
         // rdbServer2Direct
         // 
         this.rdbServer2Direct.AutoSize = true;
         this.rdbServer2Direct.Checked = true;
         this.rdbServer2Direct.Location = new System.Drawing.Point(6, 18);
         this.rdbServer2Direct.Name = "rdbServer2Direct";
         this.rdbServer2Direct.Size = new System.Drawing.Size(71, 16);
         this.rdbServer2Direct.TabIndex = 261;
         this.rdbServer2Direct.TabStop = true;
         this.rdbServer2Direct.Text = "直接転送";
         this.rdbServer2Direct.UseVisualStyleBackColor = true;
         this.rdbServer2Direct.CheckedChanged += new System.EventHandler(this.rdbServer2Direct_CheckedChanged);
         // 
         // txtServerAddress
         // 
         this.txtServerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtServerAddress.Location = new System.Drawing.Point(50, 2);
         this.txtServerAddress.MaxLength = 256;
         this.txtServerAddress.Name = "txtServerAddress";
         this.txtServerAddress.Size = new System.Drawing.Size(191, 19);
         this.txtServerAddress.TabIndex = 251;
         this.txtServerAddress.Text = "127.0.0.1";
         // 
         // label21
         // 
         this.label21.AutoSize = true;
         this.label21.Location = new System.Drawing.Point(3, 30);
         this.label21.Name = "label21";
         this.label21.Size = new System.Drawing.Size(61, 12);
         this.label21.TabIndex = 403;
         this.label21.Text = "アクセスキー";
         // 
         // txtAccessKey
         // 
         this.txtAccessKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtAccessKey.Location = new System.Drawing.Point(70, 27);
         this.txtAccessKey.Name = "txtAccessKey";
         this.txtAccessKey.Size = new System.Drawing.Size(275, 19);
         this.txtAccessKey.TabIndex = 253;
         // 
         // grpReadType
         // 
         this.grpReadType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpReadType.Controls.Add(this.rdbServer);
         this.grpReadType.Controls.Add(this.rdbFileRead);
         this.grpReadType.Location = new System.Drawing.Point(6, 6);
         this.grpReadType.Name = "grpReadType";
         this.grpReadType.Size = new System.Drawing.Size(348, 40);
         this.grpReadType.TabIndex = 305;
         this.grpReadType.TabStop = false;
         this.grpReadType.Text = "読込方法";
         // 
         // rdbServer
         // 
         this.rdbServer.AutoSize = true;
         this.rdbServer.Location = new System.Drawing.Point(107, 18);
         this.rdbServer.Name = "rdbServer";
         this.rdbServer.Size = new System.Drawing.Size(97, 16);
         this.rdbServer.TabIndex = 202;
         this.rdbServer.TabStop = true;
         this.rdbServer.Text = "リモートサーバー";
         this.rdbServer.UseVisualStyleBackColor = true;
         this.rdbServer.CheckedChanged += new System.EventHandler(this.rdbServer_CheckedChanged);
         // 
         // rdbFileRead
         // 
         this.rdbFileRead.AutoSize = true;
         this.rdbFileRead.Checked = true;
         this.rdbFileRead.Location = new System.Drawing.Point(6, 18);
         this.rdbFileRead.Name = "rdbFileRead";
         this.rdbFileRead.Size = new System.Drawing.Size(95, 16);
         this.rdbFileRead.TabIndex = 201;
         this.rdbFileRead.TabStop = true;
         this.rdbFileRead.Text = "ローカルファイル";
         this.rdbFileRead.UseVisualStyleBackColor = true;
         this.rdbFileRead.CheckedChanged += new System.EventHandler(this.rdbFile_CheckedChanged);
         // 
         // grpFileReader
         // 
         this.grpFileReader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpFileReader.Controls.Add(this.chkNoCloseFile);
         this.grpFileReader.Controls.Add(this.label3);
         this.grpFileReader.Controls.Add(this.nudBufferCount);
         this.grpFileReader.Controls.Add(this.label38);
         this.grpFileReader.Location = new System.Drawing.Point(6, 68);
         this.grpFileReader.Name = "grpFileReader";
         this.grpFileReader.Size = new System.Drawing.Size(351, 54);
         this.grpFileReader.TabIndex = 3;
         this.grpFileReader.TabStop = false;
         this.grpFileReader.Text = "ファイル読み込み設定";
         // 
         // chkNoCloseFile
         // 
         this.chkNoCloseFile.AutoSize = true;
         this.chkNoCloseFile.Location = new System.Drawing.Point(4, 38);
         this.chkNoCloseFile.Name = "chkNoCloseFile";
         this.chkNoCloseFile.Size = new System.Drawing.Size(249, 16);
         this.chkNoCloseFile.TabIndex = 225;
         this.chkNoCloseFile.Text = "ローカルファイル再生終了時にファイルを閉じない";
         this.chkNoCloseFile.UseVisualStyleBackColor = true;
         // 
         // label3
         // 
         this.label3.AutoSize = true;
         this.label3.Location = new System.Drawing.Point(141, 16);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(60, 12);
         this.label3.TabIndex = 224;
         this.label3.Text = "個 × 1MB";
         // 
         // nudBufferCount
         // 
         this.nudBufferCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudBufferCount.Location = new System.Drawing.Point(93, 13);
         this.nudBufferCount.Maximum = new decimal(new int[] {
            128,
            0,
            0,
            0});
         this.nudBufferCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this.nudBufferCount.Name = "nudBufferCount";
         this.nudBufferCount.Size = new System.Drawing.Size(42, 19);
         this.nudBufferCount.TabIndex = 223;
         this.nudBufferCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudBufferCount.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
         // 
         // label38
         // 
         this.label38.AutoSize = true;
         this.label38.Location = new System.Drawing.Point(4, 15);
         this.label38.Name = "label38";
         this.label38.Size = new System.Drawing.Size(83, 12);
         this.label38.TabIndex = 222;
         this.label38.Text = "読み込みバッファ";
         // 
         // tabPage3
         // 
         this.tabPage3.Controls.Add(this.grpSendTotType);
         this.tabPage3.Controls.Add(this.chkChangePcrtime);
         this.tabPage3.Controls.Add(this.label39);
         this.tabPage3.Controls.Add(this.nudFirstSendTime);
         this.tabPage3.Controls.Add(this.label15);
         this.tabPage3.Controls.Add(this.label19);
         this.tabPage3.Controls.Add(this.chkSendFakePATbeforePCR);
         this.tabPage3.Controls.Add(this.chkPacket188Byte);
         this.tabPage3.Controls.Add(this.chkNoSendStreamTypeD);
         this.tabPage3.Controls.Add(this.chkSendFakePAT);
         this.tabPage3.Controls.Add(this.label14);
         this.tabPage3.Controls.Add(this.grpSendType);
         this.tabPage3.Controls.Add(this.nudSendPacketCount);
         this.tabPage3.Controls.Add(this.label13);
         this.tabPage3.Controls.Add(this.label6);
         this.tabPage3.Location = new System.Drawing.Point(100, 4);
         this.tabPage3.Name = "tabPage3";
         this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
         this.tabPage3.Size = new System.Drawing.Size(360, 386);
         this.tabPage3.TabIndex = 2;
         this.tabPage3.Text = "送信設定";
         this.tabPage3.UseVisualStyleBackColor = true;
         // 
         // grpSendTotType
         // 
         this.grpSendTotType.Controls.Add(this.label44);
         this.grpSendTotType.Controls.Add(this.nudTotDeleySecondFromPctime);
         this.grpSendTotType.Controls.Add(this.rdbSendTotType_Change2Pctime);
         this.grpSendTotType.Controls.Add(this.rdbSendTotType_NoSend);
         this.grpSendTotType.Controls.Add(this.rdbSendTotType_NoChange);
         this.grpSendTotType.Location = new System.Drawing.Point(6, 292);
         this.grpSendTotType.Name = "grpSendTotType";
         this.grpSendTotType.Size = new System.Drawing.Size(351, 88);
         this.grpSendTotType.TabIndex = 356;
         this.grpSendTotType.TabStop = false;
         this.grpSendTotType.Text = "TOT（録画時の時刻情報）送信処理";
         // 
         // label44
         // 
         this.label44.AutoSize = true;
         this.label44.Location = new System.Drawing.Point(130, 65);
         this.label44.Name = "label44";
         this.label44.Size = new System.Drawing.Size(166, 12);
         this.label44.TabIndex = 327;
         this.label44.Text = "秒後の時間に書き換えて送信する";
         // 
         // nudTotDeleySecondFromPctime
         // 
         this.nudTotDeleySecondFromPctime.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudTotDeleySecondFromPctime.Location = new System.Drawing.Point(77, 63);
         this.nudTotDeleySecondFromPctime.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
         this.nudTotDeleySecondFromPctime.Minimum = new decimal(new int[] {
            3600,
            0,
            0,
            -2147483648});
         this.nudTotDeleySecondFromPctime.Name = "nudTotDeleySecondFromPctime";
         this.nudTotDeleySecondFromPctime.Size = new System.Drawing.Size(47, 19);
         this.nudTotDeleySecondFromPctime.TabIndex = 326;
         this.nudTotDeleySecondFromPctime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         // 
         // rdbSendTotType_Change2Pctime
         // 
         this.rdbSendTotType_Change2Pctime.AutoSize = true;
         this.rdbSendTotType_Change2Pctime.Location = new System.Drawing.Point(7, 63);
         this.rdbSendTotType_Change2Pctime.Name = "rdbSendTotType_Change2Pctime";
         this.rdbSendTotType_Change2Pctime.Size = new System.Drawing.Size(72, 16);
         this.rdbSendTotType_Change2Pctime.TabIndex = 2;
         this.rdbSendTotType_Change2Pctime.Text = "PC時刻の";
         this.rdbSendTotType_Change2Pctime.UseVisualStyleBackColor = true;
         this.rdbSendTotType_Change2Pctime.CheckedChanged += new System.EventHandler(this.rdbSendTotType_Change2Pctime_CheckedChanged);
         // 
         // rdbSendTotType_NoSend
         // 
         this.rdbSendTotType_NoSend.AutoSize = true;
         this.rdbSendTotType_NoSend.Location = new System.Drawing.Point(7, 41);
         this.rdbSendTotType_NoSend.Name = "rdbSendTotType_NoSend";
         this.rdbSendTotType_NoSend.Size = new System.Drawing.Size(107, 16);
         this.rdbSendTotType_NoSend.TabIndex = 1;
         this.rdbSendTotType_NoSend.Text = "TOTを送信しない";
         this.rdbSendTotType_NoSend.UseVisualStyleBackColor = true;
         this.rdbSendTotType_NoSend.CheckedChanged += new System.EventHandler(this.rdbSendTotType_NoSend_CheckedChanged);
         // 
         // rdbSendTotType_NoChange
         // 
         this.rdbSendTotType_NoChange.AutoSize = true;
         this.rdbSendTotType_NoChange.Checked = true;
         this.rdbSendTotType_NoChange.Location = new System.Drawing.Point(7, 19);
         this.rdbSendTotType_NoChange.Name = "rdbSendTotType_NoChange";
         this.rdbSendTotType_NoChange.Size = new System.Drawing.Size(94, 16);
         this.rdbSendTotType_NoChange.TabIndex = 0;
         this.rdbSendTotType_NoChange.TabStop = true;
         this.rdbSendTotType_NoChange.Text = "特に何もしない";
         this.rdbSendTotType_NoChange.UseVisualStyleBackColor = true;
         this.rdbSendTotType_NoChange.CheckedChanged += new System.EventHandler(this.rdbSendTotType_NoChange_CheckedChanged);
         // 
         // chkChangePcrtime
         // 
         this.chkChangePcrtime.AutoSize = true;
         this.chkChangePcrtime.Location = new System.Drawing.Point(13, 192);
         this.chkChangePcrtime.Name = "chkChangePcrtime";
         this.chkChangePcrtime.Size = new System.Drawing.Size(265, 16);
         this.chkChangePcrtime.TabIndex = 355;
         this.chkChangePcrtime.Text = "PCRやPTS/DTSを書き換えてPCR巡回を抑制する";
         this.chkChangePcrtime.UseVisualStyleBackColor = true;
         // 
         // label39
         // 
         this.label39.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.label39.ForeColor = System.Drawing.Color.Red;
         this.label39.Location = new System.Drawing.Point(88, 275);
         this.label39.Name = "label39";
         this.label39.Size = new System.Drawing.Size(269, 11);
         this.label39.TabIndex = 354;
         this.label39.Text = "視聴アプリのバッファがない場合は０にしてください。";
         this.label39.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // nudFirstSendTime
         // 
         this.nudFirstSendTime.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudFirstSendTime.Location = new System.Drawing.Point(97, 253);
         this.nudFirstSendTime.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
         this.nudFirstSendTime.Name = "nudFirstSendTime";
         this.nudFirstSendTime.Size = new System.Drawing.Size(40, 19);
         this.nudFirstSendTime.TabIndex = 353;
         this.nudFirstSendTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         // 
         // label15
         // 
         this.label15.AutoSize = true;
         this.label15.Location = new System.Drawing.Point(143, 255);
         this.label15.Name = "label15";
         this.label15.Size = new System.Drawing.Size(153, 12);
         this.label15.TabIndex = 352;
         this.label15.Text = "x100ミリ秒分パケットを送信する";
         // 
         // label19
         // 
         this.label19.AutoSize = true;
         this.label19.Location = new System.Drawing.Point(11, 255);
         this.label19.Name = "label19";
         this.label19.Size = new System.Drawing.Size(80, 12);
         this.label19.TabIndex = 351;
         this.label19.Text = "最初に先行して";
         // 
         // chkSendFakePATbeforePCR
         // 
         this.chkSendFakePATbeforePCR.AutoSize = true;
         this.chkSendFakePATbeforePCR.Location = new System.Drawing.Point(13, 170);
         this.chkSendFakePATbeforePCR.Name = "chkSendFakePATbeforePCR";
         this.chkSendFakePATbeforePCR.Size = new System.Drawing.Size(222, 16);
         this.chkSendFakePATbeforePCR.TabIndex = 350;
         this.chkSendFakePATbeforePCR.Text = "PCR送信時に偽のPATパケットも送信する";
         this.chkSendFakePATbeforePCR.UseVisualStyleBackColor = true;
         // 
         // chkPacket188Byte
         // 
         this.chkPacket188Byte.AutoSize = true;
         this.chkPacket188Byte.Checked = true;
         this.chkPacket188Byte.CheckState = System.Windows.Forms.CheckState.Checked;
         this.chkPacket188Byte.Location = new System.Drawing.Point(13, 236);
         this.chkPacket188Byte.Name = "chkPacket188Byte";
         this.chkPacket188Byte.Size = new System.Drawing.Size(189, 16);
         this.chkPacket188Byte.TabIndex = 349;
         this.chkPacket188Byte.Text = "送信パケットは188バイトに統一する";
         this.chkPacket188Byte.UseVisualStyleBackColor = true;
         // 
         // chkNoSendStreamTypeD
         // 
         this.chkNoSendStreamTypeD.AutoSize = true;
         this.chkNoSendStreamTypeD.Checked = true;
         this.chkNoSendStreamTypeD.CheckState = System.Windows.Forms.CheckState.Checked;
         this.chkNoSendStreamTypeD.Location = new System.Drawing.Point(13, 214);
         this.chkNoSendStreamTypeD.Name = "chkNoSendStreamTypeD";
         this.chkNoSendStreamTypeD.Size = new System.Drawing.Size(235, 16);
         this.chkNoSendStreamTypeD.TabIndex = 346;
         this.chkNoSendStreamTypeD.Text = "タイプDのストリーム(データ放送)は送信しない";
         this.chkNoSendStreamTypeD.UseVisualStyleBackColor = true;
         // 
         // chkSendFakePAT
         // 
         this.chkSendFakePAT.AutoSize = true;
         this.chkSendFakePAT.Location = new System.Drawing.Point(13, 149);
         this.chkSendFakePAT.Name = "chkSendFakePAT";
         this.chkSendFakePAT.Size = new System.Drawing.Size(222, 16);
         this.chkSendFakePAT.TabIndex = 341;
         this.chkSendFakePAT.Text = "シーク時などに偽のPATパケットを送信する";
         this.chkSendFakePAT.UseVisualStyleBackColor = true;
         // 
         // label14
         // 
         this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.label14.ForeColor = System.Drawing.Color.Red;
         this.label14.Location = new System.Drawing.Point(85, 135);
         this.label14.Name = "label14";
         this.label14.Size = new System.Drawing.Size(269, 11);
         this.label14.TabIndex = 16;
         this.label14.Text = "再生が上手くいかない時に調整してください。";
         this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // grpSendType
         // 
         this.grpSendType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpSendType.Controls.Add(this.nudPipeNumber);
         this.grpSendType.Controls.Add(this.label42);
         this.grpSendType.Controls.Add(this.rdbBonDriverPipe);
         this.grpSendType.Controls.Add(this.nudUdpPort);
         this.grpSendType.Controls.Add(this.nudTcpPort);
         this.grpSendType.Controls.Add(this.label24);
         this.grpSendType.Controls.Add(this.label2);
         this.grpSendType.Controls.Add(this.rdbFileWrite);
         this.grpSendType.Controls.Add(this.rdbBonDriverTCP);
         this.grpSendType.Controls.Add(this.rdbUDP);
         this.grpSendType.Location = new System.Drawing.Point(6, 6);
         this.grpSendType.Name = "grpSendType";
         this.grpSendType.Size = new System.Drawing.Size(351, 88);
         this.grpSendType.TabIndex = 304;
         this.grpSendType.TabStop = false;
         this.grpSendType.Text = "送信方法";
         // 
         // nudPipeNumber
         // 
         this.nudPipeNumber.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudPipeNumber.Location = new System.Drawing.Point(173, 60);
         this.nudPipeNumber.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
         this.nudPipeNumber.Name = "nudPipeNumber";
         this.nudPipeNumber.Size = new System.Drawing.Size(34, 19);
         this.nudPipeNumber.TabIndex = 325;
         this.nudPipeNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         // 
         // label42
         // 
         this.label42.AutoSize = true;
         this.label42.Location = new System.Drawing.Point(116, 64);
         this.label42.Name = "label42";
         this.label42.Size = new System.Drawing.Size(51, 12);
         this.label42.TabIndex = 323;
         this.label42.Text = "Pipe番号";
         // 
         // rdbBonDriverPipe
         // 
         this.rdbBonDriverPipe.AutoSize = true;
         this.rdbBonDriverPipe.Location = new System.Drawing.Point(7, 62);
         this.rdbBonDriverPipe.Name = "rdbBonDriverPipe";
         this.rdbBonDriverPipe.Size = new System.Drawing.Size(100, 16);
         this.rdbBonDriverPipe.TabIndex = 324;
         this.rdbBonDriverPipe.TabStop = true;
         this.rdbBonDriverPipe.Text = "BonDriver_Pipe";
         this.rdbBonDriverPipe.UseVisualStyleBackColor = true;
         this.rdbBonDriverPipe.CheckedChanged += new System.EventHandler(this.rdbBonDriverPipe_CheckedChanged);
         // 
         // nudUdpPort
         // 
         this.nudUdpPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudUdpPort.Location = new System.Drawing.Point(154, 16);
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
         this.nudUdpPort.TabIndex = 312;
         this.nudUdpPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudUdpPort.Value = new decimal(new int[] {
            1234,
            0,
            0,
            0});
         // 
         // nudTcpPort
         // 
         this.nudTcpPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudTcpPort.Location = new System.Drawing.Point(154, 38);
         this.nudTcpPort.Maximum = new decimal(new int[] {
            2239,
            0,
            0,
            0});
         this.nudTcpPort.Minimum = new decimal(new int[] {
            2230,
            0,
            0,
            0});
         this.nudTcpPort.Name = "nudTcpPort";
         this.nudTcpPort.Size = new System.Drawing.Size(52, 19);
         this.nudTcpPort.TabIndex = 322;
         this.nudTcpPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudTcpPort.Value = new decimal(new int[] {
            2230,
            0,
            0,
            0});
         // 
         // label24
         // 
         this.label24.AutoSize = true;
         this.label24.Location = new System.Drawing.Point(115, 42);
         this.label24.Name = "label24";
         this.label24.Size = new System.Drawing.Size(33, 12);
         this.label24.TabIndex = 10;
         this.label24.Text = "ポート";
         // 
         // label2
         // 
         this.label2.AutoSize = true;
         this.label2.Location = new System.Drawing.Point(115, 20);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(33, 12);
         this.label2.TabIndex = 10;
         this.label2.Text = "ポート";
         // 
         // rdbFileWrite
         // 
         this.rdbFileWrite.AutoSize = true;
         this.rdbFileWrite.Location = new System.Drawing.Point(257, 18);
         this.rdbFileWrite.Name = "rdbFileWrite";
         this.rdbFileWrite.Size = new System.Drawing.Size(81, 16);
         this.rdbFileWrite.TabIndex = 309;
         this.rdbFileWrite.TabStop = true;
         this.rdbFileWrite.Text = "ファイル出力";
         this.rdbFileWrite.UseVisualStyleBackColor = true;
         this.rdbFileWrite.Visible = false;
         this.rdbFileWrite.CheckedChanged += new System.EventHandler(this.rdbFileWrite_CheckedChanged);
         // 
         // rdbBonDriverTCP
         // 
         this.rdbBonDriverTCP.AutoSize = true;
         this.rdbBonDriverTCP.Location = new System.Drawing.Point(6, 40);
         this.rdbBonDriverTCP.Name = "rdbBonDriverTCP";
         this.rdbBonDriverTCP.Size = new System.Drawing.Size(100, 16);
         this.rdbBonDriverTCP.TabIndex = 302;
         this.rdbBonDriverTCP.TabStop = true;
         this.rdbBonDriverTCP.Text = "BonDriver_TCP";
         this.rdbBonDriverTCP.UseVisualStyleBackColor = true;
         this.rdbBonDriverTCP.CheckedChanged += new System.EventHandler(this.rdbBonDriverTCP_CheckedChanged);
         // 
         // rdbUDP
         // 
         this.rdbUDP.AutoSize = true;
         this.rdbUDP.Checked = true;
         this.rdbUDP.Location = new System.Drawing.Point(6, 18);
         this.rdbUDP.Name = "rdbUDP";
         this.rdbUDP.Size = new System.Drawing.Size(46, 16);
         this.rdbUDP.TabIndex = 301;
         this.rdbUDP.TabStop = true;
         this.rdbUDP.Text = "UDP";
         this.rdbUDP.UseVisualStyleBackColor = true;
         this.rdbUDP.CheckedChanged += new System.EventHandler(this.rdbUDP_CheckedChanged);
         // 
         // nudSendPacketCount
         // 
         this.nudSendPacketCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudSendPacketCount.Location = new System.Drawing.Point(143, 113);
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
         this.nudSendPacketCount.TabIndex = 331;
         this.nudSendPacketCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudSendPacketCount.Value = new decimal(new int[] {
            150,
            0,
            0,
            0});
         // 
         // label13
         // 
         this.label13.AutoSize = true;
         this.label13.Location = new System.Drawing.Point(201, 115);
         this.label13.Name = "label13";
         this.label13.Size = new System.Drawing.Size(39, 12);
         this.label13.TabIndex = 14;
         this.label13.Text = "パケット";
         // 
         // label6
         // 
         this.label6.AutoSize = true;
         this.label6.Location = new System.Drawing.Point(10, 115);
         this.label6.Name = "label6";
         this.label6.Size = new System.Drawing.Size(127, 12);
         this.label6.TabIndex = 13;
         this.label6.Text = "一度に送信するパケット数";
         // 
         // tabPage7
         // 
         this.tabPage7.Controls.Add(this.btnResumeDelete);
         this.tabPage7.Controls.Add(this.lblResumeEtc);
         this.tabPage7.Controls.Add(this.btnResume);
         this.tabPage7.Controls.Add(this.lstResumeFiles);
         this.tabPage7.Controls.Add(this.grpAutoResumeMode);
         this.tabPage7.Controls.Add(this.label5);
         this.tabPage7.Controls.Add(this.nudResumeCount);
         this.tabPage7.Location = new System.Drawing.Point(100, 4);
         this.tabPage7.Name = "tabPage7";
         this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
         this.tabPage7.Size = new System.Drawing.Size(360, 386);
         this.tabPage7.TabIndex = 6;
         this.tabPage7.Text = "レジューム設定";
         this.tabPage7.UseVisualStyleBackColor = true;
         // 
         // btnResumeDelete
         // 
         this.btnResumeDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnResumeDelete.Enabled = false;
         this.btnResumeDelete.Location = new System.Drawing.Point(303, 356);
         this.btnResumeDelete.Name = "btnResumeDelete";
         this.btnResumeDelete.Size = new System.Drawing.Size(51, 24);
         this.btnResumeDelete.TabIndex = 599;
         this.btnResumeDelete.Text = "削除";
         this.btnResumeDelete.UseVisualStyleBackColor = true;
         this.btnResumeDelete.Click += new System.EventHandler(this.btnResumeDelete_Click);
         // 
         // lblResumeEtc
         // 
         this.lblResumeEtc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.lblResumeEtc.AutoSize = true;
         this.lblResumeEtc.ForeColor = System.Drawing.Color.Red;
         this.lblResumeEtc.Location = new System.Drawing.Point(4, 362);
         this.lblResumeEtc.Name = "lblResumeEtc";
         this.lblResumeEtc.Size = new System.Drawing.Size(37, 12);
         this.lblResumeEtc.TabIndex = 600;
         this.lblResumeEtc.Text = "　　　　";
         // 
         // btnResume
         // 
         this.btnResume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnResume.Enabled = false;
         this.btnResume.Location = new System.Drawing.Point(189, 356);
         this.btnResume.Name = "btnResume";
         this.btnResume.Size = new System.Drawing.Size(108, 24);
         this.btnResume.TabIndex = 598;
         this.btnResume.Text = "レジューム再生";
         this.btnResume.UseVisualStyleBackColor = true;
         this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
         // 
         // lstResumeFiles
         // 
         this.lstResumeFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.lstResumeFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
         this.lstResumeFiles.FullRowSelect = true;
         this.lstResumeFiles.GridLines = true;
         this.lstResumeFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
         this.lstResumeFiles.Location = new System.Drawing.Point(6, 139);
         this.lstResumeFiles.MultiSelect = false;
         this.lstResumeFiles.Name = "lstResumeFiles";
         this.lstResumeFiles.Size = new System.Drawing.Size(351, 211);
         this.lstResumeFiles.TabIndex = 550;
         this.lstResumeFiles.UseCompatibleStateImageBehavior = false;
         this.lstResumeFiles.View = System.Windows.Forms.View.Details;
         this.lstResumeFiles.SelectedIndexChanged += new System.EventHandler(this.lstResumeFiles_SelectedIndexChanged);
         this.lstResumeFiles.DoubleClick += new System.EventHandler(this.lstResumeFiles_DoubleClick);
         // 
         // columnHeader3
         // 
         this.columnHeader3.Text = "最近開いたファイル";
         this.columnHeader3.Width = 249;
         // 
         // columnHeader4
         // 
         this.columnHeader4.Text = "レジューム";
         this.columnHeader4.Width = 67;
         // 
         // grpAutoResumeMode
         // 
         this.grpAutoResumeMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpAutoResumeMode.Controls.Add(this.label40);
         this.grpAutoResumeMode.Controls.Add(this.rdbResume2);
         this.grpAutoResumeMode.Controls.Add(this.rdbResume1);
         this.grpAutoResumeMode.Controls.Add(this.rdbResume0);
         this.grpAutoResumeMode.Location = new System.Drawing.Point(6, 35);
         this.grpAutoResumeMode.Name = "grpAutoResumeMode";
         this.grpAutoResumeMode.Size = new System.Drawing.Size(351, 98);
         this.grpAutoResumeMode.TabIndex = 411;
         this.grpAutoResumeMode.TabStop = false;
         this.grpAutoResumeMode.Text = "自動レジューム設定";
         // 
         // label40
         // 
         this.label40.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.label40.ForeColor = System.Drawing.Color.Red;
         this.label40.Location = new System.Drawing.Point(77, 79);
         this.label40.Name = "label40";
         this.label40.Size = new System.Drawing.Size(273, 16);
         this.label40.TabIndex = 513;
         this.label40.Text = "リモート接続時は起動時の自動再生はされません。";
         this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // rdbResume2
         // 
         this.rdbResume2.AutoSize = true;
         this.rdbResume2.Location = new System.Drawing.Point(6, 62);
         this.rdbResume2.Name = "rdbResume2";
         this.rdbResume2.Size = new System.Drawing.Size(281, 16);
         this.rdbResume2.TabIndex = 512;
         this.rdbResume2.Text = "プログラム起動時に自動的にレジューム再生を開始する";
         this.rdbResume2.UseVisualStyleBackColor = true;
         this.rdbResume2.CheckedChanged += new System.EventHandler(this.rdbResume2_CheckedChanged);
         // 
         // rdbResume1
         // 
         this.rdbResume1.AutoSize = true;
         this.rdbResume1.Location = new System.Drawing.Point(6, 40);
         this.rdbResume1.Name = "rdbResume1";
         this.rdbResume1.Size = new System.Drawing.Size(262, 16);
         this.rdbResume1.TabIndex = 511;
         this.rdbResume1.Text = "ファイルを開いた時に自動的にレジュームを開始する";
         this.rdbResume1.UseVisualStyleBackColor = true;
         this.rdbResume1.CheckedChanged += new System.EventHandler(this.rdbResume1_CheckedChanged);
         // 
         // rdbResume0
         // 
         this.rdbResume0.AutoSize = true;
         this.rdbResume0.Checked = true;
         this.rdbResume0.Location = new System.Drawing.Point(6, 18);
         this.rdbResume0.Name = "rdbResume0";
         this.rdbResume0.Size = new System.Drawing.Size(265, 16);
         this.rdbResume0.TabIndex = 510;
         this.rdbResume0.TabStop = true;
         this.rdbResume0.Text = "ファイルを開いた時にレジューム確認ダイアログを出す";
         this.rdbResume0.UseVisualStyleBackColor = true;
         this.rdbResume0.CheckedChanged += new System.EventHandler(this.rdbResume0_CheckedChanged);
         // 
         // label5
         // 
         this.label5.AutoSize = true;
         this.label5.Location = new System.Drawing.Point(10, 12);
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size(140, 12);
         this.label5.TabIndex = 409;
         this.label5.Text = "最近開いたファイルの記憶数";
         // 
         // nudResumeCount
         // 
         this.nudResumeCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudResumeCount.Location = new System.Drawing.Point(154, 10);
         this.nudResumeCount.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
         this.nudResumeCount.Name = "nudResumeCount";
         this.nudResumeCount.Size = new System.Drawing.Size(40, 19);
         this.nudResumeCount.TabIndex = 501;
         this.nudResumeCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudResumeCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
         // 
         // tabPage4
         // 
         this.tabPage4.Controls.Add(this.groupBox1);
         this.tabPage4.Controls.Add(this.grpViewPipe);
         this.tabPage4.Controls.Add(this.nudCloseViewProgramDeley);
         this.tabPage4.Controls.Add(this.label20);
         this.tabPage4.Controls.Add(this.label23);
         this.tabPage4.Controls.Add(this.label16);
         this.tabPage4.Controls.Add(this.grpViewTcp);
         this.tabPage4.Controls.Add(this.nudViewWaitSecond);
         this.tabPage4.Controls.Add(this.grpViewUdp);
         this.tabPage4.Controls.Add(this.label17);
         this.tabPage4.Controls.Add(this.label18);
         this.tabPage4.Location = new System.Drawing.Point(100, 4);
         this.tabPage4.Name = "tabPage4";
         this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
         this.tabPage4.Size = new System.Drawing.Size(360, 386);
         this.tabPage4.TabIndex = 3;
         this.tabPage4.Text = "視聴設定";
         this.tabPage4.UseVisualStyleBackColor = true;
         // 
         // groupBox1
         // 
         this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.groupBox1.Controls.Add(this.chkShutdownBWTHelper);
         this.groupBox1.Controls.Add(this.chkBootBWTHelper);
         this.groupBox1.Controls.Add(this.txtBWTHelperPath);
         this.groupBox1.Controls.Add(this.btnBWTHelper);
         this.groupBox1.Location = new System.Drawing.Point(6, 295);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(351, 88);
         this.groupBox1.TabIndex = 462;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "BWTHelper連携";
         // 
         // chkShutdownBWTHelper
         // 
         this.chkShutdownBWTHelper.AutoSize = true;
         this.chkShutdownBWTHelper.Location = new System.Drawing.Point(8, 66);
         this.chkShutdownBWTHelper.Name = "chkShutdownBWTHelper";
         this.chkShutdownBWTHelper.Size = new System.Drawing.Size(202, 16);
         this.chkShutdownBWTHelper.TabIndex = 484;
         this.chkShutdownBWTHelper.Text = "再生終了時にBWTHelperも終了する";
         this.chkShutdownBWTHelper.UseVisualStyleBackColor = true;
         // 
         // chkBootBWTHelper
         // 
         this.chkBootBWTHelper.AutoSize = true;
         this.chkBootBWTHelper.Location = new System.Drawing.Point(8, 44);
         this.chkBootBWTHelper.Name = "chkBootBWTHelper";
         this.chkBootBWTHelper.Size = new System.Drawing.Size(202, 16);
         this.chkBootBWTHelper.TabIndex = 483;
         this.chkBootBWTHelper.Text = "再生開始時にBWTHelperを起動する";
         this.chkBootBWTHelper.UseVisualStyleBackColor = true;
         // 
         // txtBWTHelperPath
         // 
         this.txtBWTHelperPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtBWTHelperPath.Location = new System.Drawing.Point(6, 18);
         this.txtBWTHelperPath.Name = "txtBWTHelperPath";
         this.txtBWTHelperPath.Size = new System.Drawing.Size(292, 19);
         this.txtBWTHelperPath.TabIndex = 481;
         // 
         // btnBWTHelper
         // 
         this.btnBWTHelper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btnBWTHelper.Location = new System.Drawing.Point(304, 18);
         this.btnBWTHelper.Name = "btnBWTHelper";
         this.btnBWTHelper.Size = new System.Drawing.Size(41, 19);
         this.btnBWTHelper.TabIndex = 482;
         this.btnBWTHelper.Text = "参照";
         this.btnBWTHelper.UseVisualStyleBackColor = true;
         this.btnBWTHelper.Click += new System.EventHandler(this.btnBWTHelper_Click);
         // 
         // grpViewPipe
         // 
         this.grpViewPipe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpViewPipe.Controls.Add(this.txtViewProgramPipe);
         this.grpViewPipe.Controls.Add(this.btnSelectViewPipe);
         this.grpViewPipe.Controls.Add(this.txtViewArgsPipe);
         this.grpViewPipe.Controls.Add(this.label43);
         this.grpViewPipe.Location = new System.Drawing.Point(6, 152);
         this.grpViewPipe.Name = "grpViewPipe";
         this.grpViewPipe.Size = new System.Drawing.Size(351, 68);
         this.grpViewPipe.TabIndex = 420;
         this.grpViewPipe.TabStop = false;
         this.grpViewPipe.Text = "視聴アプリケーション(Pipe転送時)";
         // 
         // txtViewProgramPipe
         // 
         this.txtViewProgramPipe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtViewProgramPipe.Location = new System.Drawing.Point(6, 18);
         this.txtViewProgramPipe.Name = "txtViewProgramPipe";
         this.txtViewProgramPipe.Size = new System.Drawing.Size(292, 19);
         this.txtViewProgramPipe.TabIndex = 421;
         // 
         // btnSelectViewPipe
         // 
         this.btnSelectViewPipe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btnSelectViewPipe.Location = new System.Drawing.Point(304, 18);
         this.btnSelectViewPipe.Name = "btnSelectViewPipe";
         this.btnSelectViewPipe.Size = new System.Drawing.Size(41, 19);
         this.btnSelectViewPipe.TabIndex = 422;
         this.btnSelectViewPipe.Text = "参照";
         this.btnSelectViewPipe.UseVisualStyleBackColor = true;
         this.btnSelectViewPipe.Click += new System.EventHandler(this.btnSelectViewPipe_Click);
         // 
         // txtViewArgsPipe
         // 
         this.txtViewArgsPipe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtViewArgsPipe.Location = new System.Drawing.Point(93, 43);
         this.txtViewArgsPipe.Name = "txtViewArgsPipe";
         this.txtViewArgsPipe.Size = new System.Drawing.Size(252, 19);
         this.txtViewArgsPipe.TabIndex = 423;
         // 
         // label43
         // 
         this.label43.AutoSize = true;
         this.label43.Location = new System.Drawing.Point(4, 46);
         this.label43.Name = "label43";
         this.label43.Size = new System.Drawing.Size(83, 12);
         this.label43.TabIndex = 4;
         this.label43.Text = "コマンドオプション";
         // 
         // nudCloseViewProgramDeley
         // 
         this.nudCloseViewProgramDeley.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.nudCloseViewProgramDeley.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudCloseViewProgramDeley.Location = new System.Drawing.Point(102, 244);
         this.nudCloseViewProgramDeley.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
         this.nudCloseViewProgramDeley.Name = "nudCloseViewProgramDeley";
         this.nudCloseViewProgramDeley.Size = new System.Drawing.Size(44, 19);
         this.nudCloseViewProgramDeley.TabIndex = 461;
         this.nudCloseViewProgramDeley.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudCloseViewProgramDeley.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
         // 
         // label20
         // 
         this.label20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.label20.AutoSize = true;
         this.label20.Location = new System.Drawing.Point(152, 246);
         this.label20.Name = "label20";
         this.label20.Size = new System.Drawing.Size(120, 12);
         this.label20.TabIndex = 411;
         this.label20.Text = "秒後に視聴アプリを終了";
         // 
         // label23
         // 
         this.label23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.label23.AutoSize = true;
         this.label23.Location = new System.Drawing.Point(6, 246);
         this.label23.Name = "label23";
         this.label23.Size = new System.Drawing.Size(65, 12);
         this.label23.TabIndex = 410;
         this.label23.Text = "再生終了後";
         // 
         // label16
         // 
         this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.label16.ForeColor = System.Drawing.Color.Red;
         this.label16.Location = new System.Drawing.Point(81, 265);
         this.label16.Name = "label16";
         this.label16.Size = new System.Drawing.Size(273, 16);
         this.label16.TabIndex = 407;
         this.label16.Text = "視聴アプリの起動時間との調整をしたい人向け";
         this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // grpViewTcp
         // 
         this.grpViewTcp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpViewTcp.Controls.Add(this.txtViewProgramTcp);
         this.grpViewTcp.Controls.Add(this.btnSelectViewTcp);
         this.grpViewTcp.Controls.Add(this.txtViewArgsTcp);
         this.grpViewTcp.Controls.Add(this.label22);
         this.grpViewTcp.Location = new System.Drawing.Point(6, 77);
         this.grpViewTcp.Name = "grpViewTcp";
         this.grpViewTcp.Size = new System.Drawing.Size(351, 69);
         this.grpViewTcp.TabIndex = 409;
         this.grpViewTcp.TabStop = false;
         this.grpViewTcp.Text = "視聴アプリケーション(TCP送信時)";
         // 
         // txtViewProgramTcp
         // 
         this.txtViewProgramTcp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtViewProgramTcp.Location = new System.Drawing.Point(6, 18);
         this.txtViewProgramTcp.Name = "txtViewProgramTcp";
         this.txtViewProgramTcp.Size = new System.Drawing.Size(292, 19);
         this.txtViewProgramTcp.TabIndex = 411;
         // 
         // btnSelectViewTcp
         // 
         this.btnSelectViewTcp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btnSelectViewTcp.Location = new System.Drawing.Point(304, 18);
         this.btnSelectViewTcp.Name = "btnSelectViewTcp";
         this.btnSelectViewTcp.Size = new System.Drawing.Size(41, 19);
         this.btnSelectViewTcp.TabIndex = 412;
         this.btnSelectViewTcp.Text = "参照";
         this.btnSelectViewTcp.UseVisualStyleBackColor = true;
         this.btnSelectViewTcp.Click += new System.EventHandler(this.btnSelectViewTcp_Click);
         // 
         // txtViewArgsTcp
         // 
         this.txtViewArgsTcp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtViewArgsTcp.Location = new System.Drawing.Point(95, 43);
         this.txtViewArgsTcp.Name = "txtViewArgsTcp";
         this.txtViewArgsTcp.Size = new System.Drawing.Size(250, 19);
         this.txtViewArgsTcp.TabIndex = 413;
         // 
         // label22
         // 
         this.label22.AutoSize = true;
         this.label22.Location = new System.Drawing.Point(6, 46);
         this.label22.Name = "label22";
         this.label22.Size = new System.Drawing.Size(83, 12);
         this.label22.TabIndex = 4;
         this.label22.Text = "コマンドオプション";
         // 
         // nudViewWaitSecond
         // 
         this.nudViewWaitSecond.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.nudViewWaitSecond.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudViewWaitSecond.Location = new System.Drawing.Point(102, 221);
         this.nudViewWaitSecond.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
         this.nudViewWaitSecond.Name = "nudViewWaitSecond";
         this.nudViewWaitSecond.Size = new System.Drawing.Size(44, 19);
         this.nudViewWaitSecond.TabIndex = 451;
         this.nudViewWaitSecond.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudViewWaitSecond.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
         // 
         // grpViewUdp
         // 
         this.grpViewUdp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpViewUdp.Controls.Add(this.txtViewProgramUdp);
         this.grpViewUdp.Controls.Add(this.btnSelectViewUdp);
         this.grpViewUdp.Controls.Add(this.txtViewArgsUdp);
         this.grpViewUdp.Controls.Add(this.label4);
         this.grpViewUdp.Location = new System.Drawing.Point(6, 3);
         this.grpViewUdp.Name = "grpViewUdp";
         this.grpViewUdp.Size = new System.Drawing.Size(351, 68);
         this.grpViewUdp.TabIndex = 16;
         this.grpViewUdp.TabStop = false;
         this.grpViewUdp.Text = "視聴アプリケーション(UDP送信時)";
         // 
         // txtViewProgramUdp
         // 
         this.txtViewProgramUdp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtViewProgramUdp.Location = new System.Drawing.Point(6, 18);
         this.txtViewProgramUdp.Name = "txtViewProgramUdp";
         this.txtViewProgramUdp.Size = new System.Drawing.Size(292, 19);
         this.txtViewProgramUdp.TabIndex = 401;
         // 
         // btnSelectViewUdp
         // 
         this.btnSelectViewUdp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btnSelectViewUdp.Location = new System.Drawing.Point(304, 18);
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
         this.txtViewArgsUdp.Location = new System.Drawing.Point(93, 40);
         this.txtViewArgsUdp.Name = "txtViewArgsUdp";
         this.txtViewArgsUdp.Size = new System.Drawing.Size(252, 19);
         this.txtViewArgsUdp.TabIndex = 403;
         // 
         // label4
         // 
         this.label4.AutoSize = true;
         this.label4.Location = new System.Drawing.Point(4, 43);
         this.label4.Name = "label4";
         this.label4.Size = new System.Drawing.Size(83, 12);
         this.label4.TabIndex = 4;
         this.label4.Text = "コマンドオプション";
         // 
         // label17
         // 
         this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.label17.AutoSize = true;
         this.label17.Location = new System.Drawing.Point(152, 223);
         this.label17.Name = "label17";
         this.label17.Size = new System.Drawing.Size(102, 12);
         this.label17.TabIndex = 406;
         this.label17.Text = "秒間送信を待たせる";
         // 
         // label18
         // 
         this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.label18.AutoSize = true;
         this.label18.Location = new System.Drawing.Point(6, 223);
         this.label18.Name = "label18";
         this.label18.Size = new System.Drawing.Size(90, 12);
         this.label18.TabIndex = 405;
         this.label18.Text = "視聴アプリ起動後";
         // 
         // tpgSendkey
         // 
         this.tpgSendkey.Controls.Add(this.chkSendKey2ViewApp);
         this.tpgSendkey.Controls.Add(this.pnlSendKeysTab);
         this.tpgSendkey.Location = new System.Drawing.Point(100, 4);
         this.tpgSendkey.Name = "tpgSendkey";
         this.tpgSendkey.Padding = new System.Windows.Forms.Padding(3);
         this.tpgSendkey.Size = new System.Drawing.Size(360, 386);
         this.tpgSendkey.TabIndex = 4;
         this.tpgSendkey.Text = "視聴アプリ連携";
         this.tpgSendkey.UseVisualStyleBackColor = true;
         // 
         // chkSendKey2ViewApp
         // 
         this.chkSendKey2ViewApp.AutoSize = true;
         this.chkSendKey2ViewApp.Location = new System.Drawing.Point(6, 6);
         this.chkSendKey2ViewApp.Name = "chkSendKey2ViewApp";
         this.chkSendKey2ViewApp.Size = new System.Drawing.Size(207, 16);
         this.chkSendKey2ViewApp.TabIndex = 900;
         this.chkSendKey2ViewApp.Text = "視聴アプリに連携キーの送信などを行う";
         this.chkSendKey2ViewApp.UseVisualStyleBackColor = true;
         this.chkSendKey2ViewApp.CheckedChanged += new System.EventHandler(this.chkSendKey2ViewApp_CheckedChanged);
         // 
         // pnlSendKeysTab
         // 
         this.pnlSendKeysTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.pnlSendKeysTab.Controls.Add(this.chkSendOnlyActive);
         this.pnlSendKeysTab.Controls.Add(this.label11);
         this.pnlSendKeysTab.Controls.Add(this.label28);
         this.pnlSendKeysTab.Controls.Add(this.pnlSendKeysSelect);
         this.pnlSendKeysTab.Controls.Add(this.cmbKeySendApp);
         this.pnlSendKeysTab.Controls.Add(this.lstEventKeys);
         this.pnlSendKeysTab.Location = new System.Drawing.Point(3, 28);
         this.pnlSendKeysTab.Name = "pnlSendKeysTab";
         this.pnlSendKeysTab.Size = new System.Drawing.Size(357, 352);
         this.pnlSendKeysTab.TabIndex = 903;
         // 
         // chkSendOnlyActive
         // 
         this.chkSendOnlyActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.chkSendOnlyActive.AutoSize = true;
         this.chkSendOnlyActive.Location = new System.Drawing.Point(3, 287);
         this.chkSendOnlyActive.Name = "chkSendOnlyActive";
         this.chkSendOnlyActive.Size = new System.Drawing.Size(170, 16);
         this.chkSendOnlyActive.TabIndex = 903;
         this.chkSendOnlyActive.Text = "他のアプリ使用中は送信しない";
         this.chkSendOnlyActive.UseVisualStyleBackColor = true;
         // 
         // label11
         // 
         this.label11.AutoSize = true;
         this.label11.Location = new System.Drawing.Point(10, 9);
         this.label11.Name = "label11";
         this.label11.Size = new System.Drawing.Size(54, 12);
         this.label11.TabIndex = 13;
         this.label11.Text = "視聴アプリ";
         // 
         // label28
         // 
         this.label28.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.label28.ForeColor = System.Drawing.Color.Red;
         this.label28.Location = new System.Drawing.Point(3, 306);
         this.label28.Name = "label28";
         this.label28.Size = new System.Drawing.Size(350, 43);
         this.label28.TabIndex = 14;
         this.label28.Text = "\u3000再生時の操作やイベントにあわせて視聴アプリにキー操作を送信します。\r\n\u3000視聴アプリ側でキー割り当てをしておく事で、操作の連携が出来るようになるかも。";
         // 
         // pnlSendKeysSelect
         // 
         this.pnlSendKeysSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.pnlSendKeysSelect.Controls.Add(this.label33);
         this.pnlSendKeysSelect.Controls.Add(this.tabSendCommand);
         this.pnlSendKeysSelect.Controls.Add(this.btnUpdateEvent);
         this.pnlSendKeysSelect.Controls.Add(this.btnDelEvent);
         this.pnlSendKeysSelect.Controls.Add(this.btnAddEvent);
         this.pnlSendKeysSelect.Controls.Add(this.cmbEvent);
         this.pnlSendKeysSelect.Location = new System.Drawing.Point(248, 6);
         this.pnlSendKeysSelect.Name = "pnlSendKeysSelect";
         this.pnlSendKeysSelect.Size = new System.Drawing.Size(106, 297);
         this.pnlSendKeysSelect.TabIndex = 10;
         // 
         // label33
         // 
         this.label33.AutoSize = true;
         this.label33.Location = new System.Drawing.Point(3, 3);
         this.label33.Name = "label33";
         this.label33.Size = new System.Drawing.Size(71, 12);
         this.label33.TabIndex = 904;
         this.label33.Text = "送信タイミング";
         // 
         // tabSendCommand
         // 
         this.tabSendCommand.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.tabSendCommand.Controls.Add(this.tbpSendKeys);
         this.tabSendCommand.Controls.Add(this.tbpWindowPos);
         this.tabSendCommand.Location = new System.Drawing.Point(5, 44);
         this.tabSendCommand.Multiline = true;
         this.tabSendCommand.Name = "tabSendCommand";
         this.tabSendCommand.SelectedIndex = 0;
         this.tabSendCommand.Size = new System.Drawing.Size(98, 198);
         this.tabSendCommand.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
         this.tabSendCommand.TabIndex = 924;
         this.tabSendCommand.Tag = "";
         // 
         // tbpSendKeys
         // 
         this.tbpSendKeys.Controls.Add(this.cmbSendKeyCode);
         this.tbpSendKeys.Controls.Add(this.chkCtrl);
         this.tbpSendKeys.Controls.Add(this.chkAlt);
         this.tbpSendKeys.Controls.Add(this.chkShift);
         this.tbpSendKeys.Location = new System.Drawing.Point(4, 40);
         this.tbpSendKeys.Name = "tbpSendKeys";
         this.tbpSendKeys.Padding = new System.Windows.Forms.Padding(3);
         this.tbpSendKeys.Size = new System.Drawing.Size(90, 154);
         this.tbpSendKeys.TabIndex = 0;
         this.tbpSendKeys.Tag = "0";
         this.tbpSendKeys.Text = "キー送信";
         this.tbpSendKeys.UseVisualStyleBackColor = true;
         // 
         // cmbSendKeyCode
         // 
         this.cmbSendKeyCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this.cmbSendKeyCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cmbSendKeyCode.FormattingEnabled = true;
         this.cmbSendKeyCode.Location = new System.Drawing.Point(6, 73);
         this.cmbSendKeyCode.MaxDropDownItems = 16;
         this.cmbSendKeyCode.Name = "cmbSendKeyCode";
         this.cmbSendKeyCode.Size = new System.Drawing.Size(84, 20);
         this.cmbSendKeyCode.TabIndex = 919;
         // 
         // chkCtrl
         // 
         this.chkCtrl.AutoSize = true;
         this.chkCtrl.Location = new System.Drawing.Point(6, 30);
         this.chkCtrl.Name = "chkCtrl";
         this.chkCtrl.Size = new System.Drawing.Size(43, 16);
         this.chkCtrl.TabIndex = 911;
         this.chkCtrl.Text = "Ctrl";
         this.chkCtrl.UseVisualStyleBackColor = true;
         // 
         // chkAlt
         // 
         this.chkAlt.AutoSize = true;
         this.chkAlt.Location = new System.Drawing.Point(6, 52);
         this.chkAlt.Name = "chkAlt";
         this.chkAlt.Size = new System.Drawing.Size(39, 16);
         this.chkAlt.TabIndex = 912;
         this.chkAlt.Text = "Alt";
         this.chkAlt.UseVisualStyleBackColor = true;
         // 
         // chkShift
         // 
         this.chkShift.AutoSize = true;
         this.chkShift.Location = new System.Drawing.Point(6, 8);
         this.chkShift.Name = "chkShift";
         this.chkShift.Size = new System.Drawing.Size(48, 16);
         this.chkShift.TabIndex = 910;
         this.chkShift.Text = "Shift";
         this.chkShift.UseVisualStyleBackColor = true;
         // 
         // tbpWindowPos
         // 
         this.tbpWindowPos.Controls.Add(this.btnGetWindowRect);
         this.tbpWindowPos.Controls.Add(this.chkAppTopMost);
         this.tbpWindowPos.Controls.Add(this.label32);
         this.tbpWindowPos.Controls.Add(this.label31);
         this.tbpWindowPos.Controls.Add(this.label30);
         this.tbpWindowPos.Controls.Add(this.label29);
         this.tbpWindowPos.Controls.Add(this.nudAppHeight);
         this.tbpWindowPos.Controls.Add(this.nudAppWidth);
         this.tbpWindowPos.Controls.Add(this.nudAppPosY);
         this.tbpWindowPos.Controls.Add(this.nudAppPosX);
         this.tbpWindowPos.Location = new System.Drawing.Point(4, 40);
         this.tbpWindowPos.Name = "tbpWindowPos";
         this.tbpWindowPos.Padding = new System.Windows.Forms.Padding(3);
         this.tbpWindowPos.Size = new System.Drawing.Size(90, 154);
         this.tbpWindowPos.TabIndex = 1;
         this.tbpWindowPos.Tag = "1";
         this.tbpWindowPos.Text = "サイズ変更";
         this.tbpWindowPos.UseVisualStyleBackColor = true;
         // 
         // btnGetWindowRect
         // 
         this.btnGetWindowRect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.btnGetWindowRect.Location = new System.Drawing.Point(3, 131);
         this.btnGetWindowRect.Name = "btnGetWindowRect";
         this.btnGetWindowRect.Size = new System.Drawing.Size(86, 20);
         this.btnGetWindowRect.TabIndex = 925;
         this.btnGetWindowRect.Text = "現在位置取得";
         this.btnGetWindowRect.UseVisualStyleBackColor = true;
         this.btnGetWindowRect.Click += new System.EventHandler(this.btnGetWindowRect_Click);
         // 
         // chkAppTopMost
         // 
         this.chkAppTopMost.AutoSize = true;
         this.chkAppTopMost.Location = new System.Drawing.Point(0, 91);
         this.chkAppTopMost.Name = "chkAppTopMost";
         this.chkAppTopMost.Size = new System.Drawing.Size(93, 16);
         this.chkAppTopMost.TabIndex = 911;
         this.chkAppTopMost.Text = "最前面に移動";
         this.chkAppTopMost.UseVisualStyleBackColor = true;
         // 
         // label32
         // 
         this.label32.AutoSize = true;
         this.label32.Location = new System.Drawing.Point(1, 68);
         this.label32.Name = "label32";
         this.label32.Size = new System.Drawing.Size(25, 12);
         this.label32.TabIndex = 320;
         this.label32.Text = "高さ";
         // 
         // label31
         // 
         this.label31.AutoSize = true;
         this.label31.Location = new System.Drawing.Point(1, 47);
         this.label31.Name = "label31";
         this.label31.Size = new System.Drawing.Size(29, 12);
         this.label31.TabIndex = 319;
         this.label31.Text = "横幅";
         // 
         // label30
         // 
         this.label30.AutoSize = true;
         this.label30.Location = new System.Drawing.Point(1, 26);
         this.label30.Name = "label30";
         this.label30.Size = new System.Drawing.Size(35, 12);
         this.label30.TabIndex = 318;
         this.label30.Text = "上から";
         // 
         // label29
         // 
         this.label29.AutoSize = true;
         this.label29.Location = new System.Drawing.Point(1, 5);
         this.label29.Name = "label29";
         this.label29.Size = new System.Drawing.Size(35, 12);
         this.label29.TabIndex = 317;
         this.label29.Text = "左から";
         // 
         // nudAppHeight
         // 
         this.nudAppHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.nudAppHeight.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudAppHeight.Location = new System.Drawing.Point(39, 66);
         this.nudAppHeight.Maximum = new decimal(new int[] {
            4098,
            0,
            0,
            0});
         this.nudAppHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this.nudAppHeight.Name = "nudAppHeight";
         this.nudAppHeight.Size = new System.Drawing.Size(48, 19);
         this.nudAppHeight.TabIndex = 316;
         this.nudAppHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudAppHeight.Value = new decimal(new int[] {
            1136,
            0,
            0,
            0});
         // 
         // nudAppWidth
         // 
         this.nudAppWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.nudAppWidth.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudAppWidth.Location = new System.Drawing.Point(39, 45);
         this.nudAppWidth.Maximum = new decimal(new int[] {
            4098,
            0,
            0,
            0});
         this.nudAppWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
         this.nudAppWidth.Name = "nudAppWidth";
         this.nudAppWidth.Size = new System.Drawing.Size(48, 19);
         this.nudAppWidth.TabIndex = 315;
         this.nudAppWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudAppWidth.Value = new decimal(new int[] {
            1928,
            0,
            0,
            0});
         // 
         // nudAppPosY
         // 
         this.nudAppPosY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.nudAppPosY.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudAppPosY.Location = new System.Drawing.Point(39, 24);
         this.nudAppPosY.Maximum = new decimal(new int[] {
            4098,
            0,
            0,
            0});
         this.nudAppPosY.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
         this.nudAppPosY.Name = "nudAppPosY";
         this.nudAppPosY.Size = new System.Drawing.Size(48, 19);
         this.nudAppPosY.TabIndex = 314;
         this.nudAppPosY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         // 
         // nudAppPosX
         // 
         this.nudAppPosX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.nudAppPosX.ImeMode = System.Windows.Forms.ImeMode.Disable;
         this.nudAppPosX.Location = new System.Drawing.Point(39, 3);
         this.nudAppPosX.Maximum = new decimal(new int[] {
            4098,
            0,
            0,
            0});
         this.nudAppPosX.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
         this.nudAppPosX.Name = "nudAppPosX";
         this.nudAppPosX.Size = new System.Drawing.Size(48, 19);
         this.nudAppPosX.TabIndex = 313;
         this.nudAppPosX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.nudAppPosX.Value = new decimal(new int[] {
            4,
            0,
            0,
            -2147483648});
         // 
         // btnUpdateEvent
         // 
         this.btnUpdateEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.btnUpdateEvent.Location = new System.Drawing.Point(52, 248);
         this.btnUpdateEvent.Name = "btnUpdateEvent";
         this.btnUpdateEvent.Size = new System.Drawing.Size(47, 20);
         this.btnUpdateEvent.TabIndex = 923;
         this.btnUpdateEvent.Text = "変更";
         this.btnUpdateEvent.UseVisualStyleBackColor = true;
         this.btnUpdateEvent.Click += new System.EventHandler(this.btnUpdateEvent_Click);
         // 
         // btnDelEvent
         // 
         this.btnDelEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.btnDelEvent.Location = new System.Drawing.Point(3, 274);
         this.btnDelEvent.Name = "btnDelEvent";
         this.btnDelEvent.Size = new System.Drawing.Size(47, 20);
         this.btnDelEvent.TabIndex = 922;
         this.btnDelEvent.Text = "削除";
         this.btnDelEvent.UseVisualStyleBackColor = true;
         this.btnDelEvent.Click += new System.EventHandler(this.btnDelEvent_Click);
         // 
         // btnAddEvent
         // 
         this.btnAddEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.btnAddEvent.Location = new System.Drawing.Point(3, 248);
         this.btnAddEvent.Name = "btnAddEvent";
         this.btnAddEvent.Size = new System.Drawing.Size(47, 20);
         this.btnAddEvent.TabIndex = 921;
         this.btnAddEvent.Text = "追加";
         this.btnAddEvent.UseVisualStyleBackColor = true;
         this.btnAddEvent.Click += new System.EventHandler(this.btnAddEvent_Click);
         // 
         // cmbEvent
         // 
         this.cmbEvent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.cmbEvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cmbEvent.FormattingEnabled = true;
         this.cmbEvent.Location = new System.Drawing.Point(12, 18);
         this.cmbEvent.MaxDropDownItems = 16;
         this.cmbEvent.Name = "cmbEvent";
         this.cmbEvent.Size = new System.Drawing.Size(90, 20);
         this.cmbEvent.TabIndex = 920;
         // 
         // cmbKeySendApp
         // 
         this.cmbKeySendApp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cmbKeySendApp.FormattingEnabled = true;
         this.cmbKeySendApp.Location = new System.Drawing.Point(70, 6);
         this.cmbKeySendApp.Name = "cmbKeySendApp";
         this.cmbKeySendApp.Size = new System.Drawing.Size(141, 20);
         this.cmbKeySendApp.TabIndex = 901;
         this.cmbKeySendApp.SelectedIndexChanged += new System.EventHandler(this.cmbApp_SelectedIndexChanged);
         // 
         // lstEventKeys
         // 
         this.lstEventKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.lstEventKeys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.event_name,
            this.key_name});
         this.lstEventKeys.FullRowSelect = true;
         this.lstEventKeys.GridLines = true;
         this.lstEventKeys.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
         this.lstEventKeys.Location = new System.Drawing.Point(3, 29);
         this.lstEventKeys.MultiSelect = false;
         this.lstEventKeys.Name = "lstEventKeys";
         this.lstEventKeys.Size = new System.Drawing.Size(239, 252);
         this.lstEventKeys.TabIndex = 902;
         this.lstEventKeys.UseCompatibleStateImageBehavior = false;
         this.lstEventKeys.View = System.Windows.Forms.View.Details;
         this.lstEventKeys.SelectedIndexChanged += new System.EventHandler(this.lstEventKeys_SelectedIndexChanged);
         // 
         // event_name
         // 
         this.event_name.Text = "送信タイミング";
         this.event_name.Width = 83;
         // 
         // key_name
         // 
         this.key_name.Text = "送信キー";
         this.key_name.Width = 110;
         // 
         // tabPage6
         // 
         this.tabPage6.Controls.Add(this.label37);
         this.tabPage6.Controls.Add(this.label36);
         this.tabPage6.Controls.Add(this.cmbExtensionType);
         this.tabPage6.Controls.Add(this.btnDelExtension);
         this.tabPage6.Controls.Add(this.grpEntryExtension);
         this.tabPage6.Controls.Add(this.label34);
         this.tabPage6.Controls.Add(this.lstExtension);
         this.tabPage6.Controls.Add(this.txtExtension);
         this.tabPage6.Controls.Add(this.btnAddExtension);
         this.tabPage6.Location = new System.Drawing.Point(100, 4);
         this.tabPage6.Name = "tabPage6";
         this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
         this.tabPage6.Size = new System.Drawing.Size(360, 386);
         this.tabPage6.TabIndex = 5;
         this.tabPage6.Text = "拡張子設定";
         this.tabPage6.UseVisualStyleBackColor = true;
         // 
         // label37
         // 
         this.label37.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.label37.ForeColor = System.Drawing.Color.Red;
         this.label37.Location = new System.Drawing.Point(202, 90);
         this.label37.Name = "label37";
         this.label37.Size = new System.Drawing.Size(153, 157);
         this.label37.TabIndex = 930;
         this.label37.Text = "\u3000拡張子は『 . 』（ピリオド）から始まる半角英数文字列で入力してください。\r\n\r\n\u3000テキストファイルの場合は改行区切りのプレイリスト(上限100KB)として開くようになります。";
         // 
         // label36
         // 
         this.label36.AutoSize = true;
         this.label36.Location = new System.Drawing.Point(205, 31);
         this.label36.Name = "label36";
         this.label36.Size = new System.Drawing.Size(29, 12);
         this.label36.TabIndex = 929;
         this.label36.Text = "種類";
         // 
         // cmbExtensionType
         // 
         this.cmbExtensionType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.cmbExtensionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cmbExtensionType.FormattingEnabled = true;
         this.cmbExtensionType.Location = new System.Drawing.Point(254, 28);
         this.cmbExtensionType.MaxDropDownItems = 16;
         this.cmbExtensionType.Name = "cmbExtensionType";
         this.cmbExtensionType.Size = new System.Drawing.Size(97, 20);
         this.cmbExtensionType.TabIndex = 921;
         // 
         // btnDelExtension
         // 
         this.btnDelExtension.Location = new System.Drawing.Point(279, 54);
         this.btnDelExtension.Name = "btnDelExtension";
         this.btnDelExtension.Size = new System.Drawing.Size(71, 20);
         this.btnDelExtension.TabIndex = 931;
         this.btnDelExtension.Text = "削除";
         this.btnDelExtension.UseVisualStyleBackColor = true;
         this.btnDelExtension.Click += new System.EventHandler(this.btnDelExtension_Click);
         // 
         // grpEntryExtension
         // 
         this.grpEntryExtension.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.grpEntryExtension.Controls.Add(this.btnDeleteEntryExtension);
         this.grpEntryExtension.Controls.Add(this.btnExtensionIni);
         this.grpEntryExtension.Controls.Add(this.label35);
         this.grpEntryExtension.Controls.Add(this.btnEntryExtension);
         this.grpEntryExtension.Controls.Add(this.txtExtensionIni);
         this.grpEntryExtension.Enabled = false;
         this.grpEntryExtension.Location = new System.Drawing.Point(5, 303);
         this.grpEntryExtension.Name = "grpEntryExtension";
         this.grpEntryExtension.Size = new System.Drawing.Size(349, 77);
         this.grpEntryExtension.TabIndex = 927;
         this.grpEntryExtension.TabStop = false;
         this.grpEntryExtension.Text = "関連付け設定";
         // 
         // btnDeleteEntryExtension
         // 
         this.btnDeleteEntryExtension.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnDeleteEntryExtension.Location = new System.Drawing.Point(212, 56);
         this.btnDeleteEntryExtension.Name = "btnDeleteEntryExtension";
         this.btnDeleteEntryExtension.Size = new System.Drawing.Size(136, 20);
         this.btnDeleteEntryExtension.TabIndex = 991;
         this.btnDeleteEntryExtension.Text = "関連付けを削除";
         this.btnDeleteEntryExtension.UseVisualStyleBackColor = true;
         this.btnDeleteEntryExtension.Click += new System.EventHandler(this.btnDeleteEntryExtension_Click);
         // 
         // btnExtensionIni
         // 
         this.btnExtensionIni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.btnExtensionIni.Location = new System.Drawing.Point(297, 11);
         this.btnExtensionIni.Name = "btnExtensionIni";
         this.btnExtensionIni.Size = new System.Drawing.Size(51, 19);
         this.btnExtensionIni.TabIndex = 980;
         this.btnExtensionIni.Text = "参照";
         this.btnExtensionIni.UseVisualStyleBackColor = true;
         this.btnExtensionIni.Click += new System.EventHandler(this.btnExtensionIni_Click);
         // 
         // label35
         // 
         this.label35.AutoSize = true;
         this.label35.Location = new System.Drawing.Point(6, 14);
         this.label35.Name = "label35";
         this.label35.Size = new System.Drawing.Size(234, 12);
         this.label35.TabIndex = 926;
         this.label35.Text = "設定ファイル（空欄時は標準のiniファイルを使用）";
         // 
         // btnEntryExtension
         // 
         this.btnEntryExtension.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnEntryExtension.Location = new System.Drawing.Point(70, 56);
         this.btnEntryExtension.Name = "btnEntryExtension";
         this.btnEntryExtension.Size = new System.Drawing.Size(136, 20);
         this.btnEntryExtension.TabIndex = 990;
         this.btnEntryExtension.Text = "ファイルを関連付ける";
         this.btnEntryExtension.UseVisualStyleBackColor = true;
         this.btnEntryExtension.Click += new System.EventHandler(this.btnEntryExtension_Click);
         // 
         // txtExtensionIni
         // 
         this.txtExtensionIni.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.txtExtensionIni.Location = new System.Drawing.Point(6, 33);
         this.txtExtensionIni.Name = "txtExtensionIni";
         this.txtExtensionIni.Size = new System.Drawing.Size(343, 19);
         this.txtExtensionIni.TabIndex = 981;
         // 
         // label34
         // 
         this.label34.AutoSize = true;
         this.label34.Location = new System.Drawing.Point(201, 6);
         this.label34.Name = "label34";
         this.label34.Size = new System.Drawing.Size(41, 12);
         this.label34.TabIndex = 905;
         this.label34.Text = "拡張子";
         // 
         // lstExtension
         // 
         this.lstExtension.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
         this.lstExtension.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
         this.lstExtension.FullRowSelect = true;
         this.lstExtension.GridLines = true;
         this.lstExtension.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
         this.lstExtension.Location = new System.Drawing.Point(6, 6);
         this.lstExtension.MultiSelect = false;
         this.lstExtension.Name = "lstExtension";
         this.lstExtension.Size = new System.Drawing.Size(193, 291);
         this.lstExtension.TabIndex = 900;
         this.lstExtension.UseCompatibleStateImageBehavior = false;
         this.lstExtension.View = System.Windows.Forms.View.Details;
         this.lstExtension.SelectedIndexChanged += new System.EventHandler(this.lstExtension_SelectedIndexChanged);
         // 
         // columnHeader1
         // 
         this.columnHeader1.Text = "拡張子";
         // 
         // columnHeader2
         // 
         this.columnHeader2.Text = "種類";
         this.columnHeader2.Width = 100;
         // 
         // txtExtension
         // 
         this.txtExtension.Location = new System.Drawing.Point(254, 3);
         this.txtExtension.Name = "txtExtension";
         this.txtExtension.Size = new System.Drawing.Size(92, 19);
         this.txtExtension.TabIndex = 920;
         this.txtExtension.TextChanged += new System.EventHandler(this.txtExtension_TextChanged);
         // 
         // btnAddExtension
         // 
         this.btnAddExtension.Location = new System.Drawing.Point(204, 54);
         this.btnAddExtension.Name = "btnAddExtension";
         this.btnAddExtension.Size = new System.Drawing.Size(69, 20);
         this.btnAddExtension.TabIndex = 930;
         this.btnAddExtension.Text = "追加";
         this.btnAddExtension.UseVisualStyleBackColor = true;
         this.btnAddExtension.Click += new System.EventHandler(this.btnAddExtension_Click);
         // 
         // tabPage5
         // 
         this.tabPage5.Controls.Add(this.btnServiceReset);
         this.tabPage5.Controls.Add(this.label41);
         this.tabPage5.Controls.Add(this.btnServiceImport);
         this.tabPage5.Controls.Add(this.lstServiceName);
         this.tabPage5.Location = new System.Drawing.Point(100, 4);
         this.tabPage5.Name = "tabPage5";
         this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
         this.tabPage5.Size = new System.Drawing.Size(360, 386);
         this.tabPage5.TabIndex = 7;
         this.tabPage5.Text = "サービス名";
         this.tabPage5.UseVisualStyleBackColor = true;
         // 
         // btnServiceReset
         // 
         this.btnServiceReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnServiceReset.Location = new System.Drawing.Point(277, 361);
         this.btnServiceReset.Name = "btnServiceReset";
         this.btnServiceReset.Size = new System.Drawing.Size(80, 19);
         this.btnServiceReset.TabIndex = 983;
         this.btnServiceReset.Text = "リセット";
         this.btnServiceReset.UseVisualStyleBackColor = true;
         this.btnServiceReset.Click += new System.EventHandler(this.btnServiceReset_Click);
         // 
         // label41
         // 
         this.label41.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.label41.ForeColor = System.Drawing.Color.Red;
         this.label41.Location = new System.Drawing.Point(6, 334);
         this.label41.Name = "label41";
         this.label41.Size = new System.Drawing.Size(268, 49);
         this.label41.TabIndex = 982;
         this.label41.Text = "TVTest、RecTestの『*.Ch2』ファイル\r\nEpgDataCap_Bon8系の『*.ChSet2.txt』ファイル\r\nEpgDataCap_Bon10系の『ChSet5.txt』ファイル\r\nからインポートできます。";
         // 
         // btnServiceImport
         // 
         this.btnServiceImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnServiceImport.Location = new System.Drawing.Point(277, 337);
         this.btnServiceImport.Name = "btnServiceImport";
         this.btnServiceImport.Size = new System.Drawing.Size(80, 19);
         this.btnServiceImport.TabIndex = 981;
         this.btnServiceImport.Text = "インポート";
         this.btnServiceImport.UseVisualStyleBackColor = true;
         this.btnServiceImport.Click += new System.EventHandler(this.btnServiceImport_Click);
         // 
         // lstServiceName
         // 
         this.lstServiceName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.lstServiceName.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
         this.lstServiceName.FullRowSelect = true;
         this.lstServiceName.GridLines = true;
         this.lstServiceName.Location = new System.Drawing.Point(3, 3);
         this.lstServiceName.MultiSelect = false;
         this.lstServiceName.Name = "lstServiceName";
         this.lstServiceName.Size = new System.Drawing.Size(354, 328);
         this.lstServiceName.TabIndex = 901;
         this.lstServiceName.UseCompatibleStateImageBehavior = false;
         this.lstServiceName.View = System.Windows.Forms.View.Details;
         this.lstServiceName.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstServiceName_ColumnClick);
         // 
         // columnHeader5
         // 
         this.columnHeader5.Text = "サービス名";
         this.columnHeader5.Width = 130;
         // 
         // columnHeader6
         // 
         this.columnHeader6.Text = "サービスID";
         this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.columnHeader6.Width = 70;
         // 
         // columnHeader7
         // 
         this.columnHeader7.Text = "ﾈｯﾄﾜｰｸID";
         this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.columnHeader7.Width = 70;
         // 
         // columnHeader8
         // 
         this.columnHeader8.Text = "TSID";
         this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.columnHeader8.Width = 70;
         // 
         // ofdView
         // 
         this.ofdView.FileName = "TvTest.exe";
         this.ofdView.Filter = "実行ファイル|*.exe|すべてのファイル|*.*";
         this.ofdView.Title = "視聴アプリケーション選択";
         // 
         // btnCancel
         // 
         this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.btnCancel.Location = new System.Drawing.Point(385, 404);
         this.btnCancel.Name = "btnCancel";
         this.btnCancel.Size = new System.Drawing.Size(81, 24);
         this.btnCancel.TabIndex = 999;
         this.btnCancel.Text = "キャンセル";
         this.btnCancel.UseVisualStyleBackColor = true;
         this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
         // 
         // btnOk
         // 
         this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.btnOk.Location = new System.Drawing.Point(298, 404);
         this.btnOk.Name = "btnOk";
         this.btnOk.Size = new System.Drawing.Size(81, 24);
         this.btnOk.TabIndex = 998;
         this.btnOk.Text = "設定保存";
         this.btnOk.UseVisualStyleBackColor = true;
         this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
         // 
         // ofdExtensionIni
         // 
         this.ofdExtensionIni.FileName = DEFAULT_INI_PATH;
         this.ofdExtensionIni.Filter = "設定ファイル|*.ini";
         this.ofdExtensionIni.Title = "関連付け用設定ファイル選択";
         // 
         // btnEasyMode
         // 
         this.btnEasyMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.btnEasyMode.Location = new System.Drawing.Point(6, 404);
         this.btnEasyMode.Name = "btnEasyMode";
         this.btnEasyMode.Size = new System.Drawing.Size(104, 24);
         this.btnEasyMode.TabIndex = 997;
         this.btnEasyMode.Text = "簡単設定モードへ";
         this.btnEasyMode.UseVisualStyleBackColor = true;
         this.btnEasyMode.Click += new System.EventHandler(this.btnEasyMode_Click);
         // 
         // ofdServiceImport
         // 
         this.ofdServiceImport.AddExtension = false;
         this.ofdServiceImport.Filter = "チャンネル設定ファイル|*.Ch2;*.ChSet2.txt;ChSet5.txt";
         this.ofdServiceImport.Multiselect = true;
         this.ofdServiceImport.SupportMultiDottedExtensions = true;
         // 
         // SettingForm
         // 
         this.AcceptButton = this.btnOk;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.btnCancel;
         this.ClientSize = new System.Drawing.Size(470, 435);
         this.ControlBox = false;
         this.Controls.Add(this.btnEasyMode);
         this.Controls.Add(this.btnOk);
         this.Controls.Add(this.btnCancel);
         this.Controls.Add(this.tabControl1);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "SettingForm";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
         this.Text = "詳細設定";
         this.TopMost = true;
         this.Shown += new System.EventHandler(this.SettingForm_Shown);
         this.tabControl1.ResumeLayout(false);
         this.tabPage1.ResumeLayout(false);
         this.tabPage1.PerformLayout();
         this.grpDefaultService.ResumeLayout(false);
         this.grpDefaultService.PerformLayout();
         this.grpSeekbar.ResumeLayout(false);
         this.grpSeekbar.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudLongJump)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudShortJump)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudSeekbarSecond)).EndInit();
         this.tabPage2.ResumeLayout(false);
         this.grpServer.ResumeLayout(false);
         this.pnlTransferPacket.ResumeLayout(false);
         this.pnlTransferPacket.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudTransferPacketCount)).EndInit();
         this.pnlRemoteServer.ResumeLayout(false);
         this.pnlRemoteServer.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudServerPort)).EndInit();
         this.grpServerSendType.ResumeLayout(false);
         this.grpServerSendType.PerformLayout();
         this.grpReadType.ResumeLayout(false);
         this.grpReadType.PerformLayout();
         this.grpFileReader.ResumeLayout(false);
         this.grpFileReader.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudBufferCount)).EndInit();
         this.tabPage3.ResumeLayout(false);
         this.tabPage3.PerformLayout();
         this.grpSendTotType.ResumeLayout(false);
         this.grpSendTotType.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudTotDeleySecondFromPctime)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudFirstSendTime)).EndInit();
         this.grpSendType.ResumeLayout(false);
         this.grpSendType.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudPipeNumber)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudUdpPort)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudTcpPort)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudSendPacketCount)).EndInit();
         this.tabPage7.ResumeLayout(false);
         this.tabPage7.PerformLayout();
         this.grpAutoResumeMode.ResumeLayout(false);
         this.grpAutoResumeMode.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudResumeCount)).EndInit();
         this.tabPage4.ResumeLayout(false);
         this.tabPage4.PerformLayout();
         this.groupBox1.ResumeLayout(false);
         this.groupBox1.PerformLayout();
         this.grpViewPipe.ResumeLayout(false);
         this.grpViewPipe.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudCloseViewProgramDeley)).EndInit();
         this.grpViewTcp.ResumeLayout(false);
         this.grpViewTcp.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudViewWaitSecond)).EndInit();
         this.grpViewUdp.ResumeLayout(false);
         this.grpViewUdp.PerformLayout();
         this.tpgSendkey.ResumeLayout(false);
         this.tpgSendkey.PerformLayout();
         this.pnlSendKeysTab.ResumeLayout(false);
         this.pnlSendKeysTab.PerformLayout();
         this.pnlSendKeysSelect.ResumeLayout(false);
         this.pnlSendKeysSelect.PerformLayout();
         this.tabSendCommand.ResumeLayout(false);
         this.tbpSendKeys.ResumeLayout(false);
         this.tbpSendKeys.PerformLayout();
         this.tbpWindowPos.ResumeLayout(false);
         this.tbpWindowPos.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.nudAppHeight)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudAppWidth)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudAppPosY)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.nudAppPosX)).EndInit();
         this.tabPage6.ResumeLayout(false);
         this.tabPage6.PerformLayout();
         this.grpEntryExtension.ResumeLayout(false);
         this.grpEntryExtension.PerformLayout();
         this.tabPage5.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.TabControl tabControl1;
      private System.Windows.Forms.TabPage tabPage1;
      internal System.Windows.Forms.CheckBox chkViewTOT;
      internal System.Windows.Forms.CheckBox chkNonStopPlayList;
      private System.Windows.Forms.GroupBox grpDefaultService;
      internal System.Windows.Forms.RadioButton rdbService1SEG;
      private System.Windows.Forms.RadioButton rdbServiceAll;
      internal System.Windows.Forms.TextBox txtDefaultTitle;
      private System.Windows.Forms.Label label27;
      internal System.Windows.Forms.CheckBox chkPausingStart;
      private System.Windows.Forms.GroupBox grpSeekbar;
      internal System.Windows.Forms.CheckBox chkRetrySeek;
      internal System.Windows.Forms.NumericUpDown nudLongJump;
      internal System.Windows.Forms.NumericUpDown nudShortJump;
      internal System.Windows.Forms.NumericUpDown nudSeekbarSecond;
      private System.Windows.Forms.Label lblLongJump;
      private System.Windows.Forms.Label label12;
      private System.Windows.Forms.Label lblShortJump;
      private System.Windows.Forms.Label label10;
      private System.Windows.Forms.Label label7;
      private System.Windows.Forms.Label label8;
      internal System.Windows.Forms.CheckBox chkTopMost;
      internal System.Windows.Forms.CheckBox chkCloseExe;
      private System.Windows.Forms.TabPage tabPage2;
      private System.Windows.Forms.GroupBox grpServer;
      private System.Windows.Forms.Panel pnlTransferPacket;
      private System.Windows.Forms.Label label9;
      private System.Windows.Forms.Label label1;
      internal System.Windows.Forms.NumericUpDown nudTransferPacketCount;
      private System.Windows.Forms.Panel pnlRemoteServer;
      internal System.Windows.Forms.CheckBox chkKeepLastRemoteFolder;
      private System.Windows.Forms.Label label25;
      private System.Windows.Forms.Label label26;
      internal System.Windows.Forms.NumericUpDown nudServerPort;
      private System.Windows.Forms.GroupBox grpServerSendType;
      private System.Windows.Forms.RadioButton rdbServer2Client;
      private System.Windows.Forms.RadioButton rdbServer2Direct;
      internal System.Windows.Forms.TextBox txtServerAddress;
      private System.Windows.Forms.Label label21;
      internal System.Windows.Forms.TextBox txtAccessKey;
      private System.Windows.Forms.GroupBox grpReadType;
      private System.Windows.Forms.RadioButton rdbServer;
      private System.Windows.Forms.RadioButton rdbFileRead;
      private System.Windows.Forms.GroupBox grpFileReader;
      internal System.Windows.Forms.CheckBox chkNoCloseFile;
      private System.Windows.Forms.Label label3;
      internal System.Windows.Forms.NumericUpDown nudBufferCount;
      private System.Windows.Forms.Label label38;
      private System.Windows.Forms.TabPage tabPage3;
      private System.Windows.Forms.GroupBox grpSendTotType;
      private System.Windows.Forms.Label label44;
      internal System.Windows.Forms.NumericUpDown nudTotDeleySecondFromPctime;
      private System.Windows.Forms.RadioButton rdbSendTotType_Change2Pctime;
      private System.Windows.Forms.RadioButton rdbSendTotType_NoSend;
      private System.Windows.Forms.RadioButton rdbSendTotType_NoChange;
      internal System.Windows.Forms.CheckBox chkChangePcrtime;
      private System.Windows.Forms.Label label39;
      internal System.Windows.Forms.NumericUpDown nudFirstSendTime;
      private System.Windows.Forms.Label label15;
      private System.Windows.Forms.Label label19;
      private System.Windows.Forms.CheckBox chkSendFakePATbeforePCR;
      internal System.Windows.Forms.CheckBox chkPacket188Byte;
      internal System.Windows.Forms.CheckBox chkNoSendStreamTypeD;
      private System.Windows.Forms.CheckBox chkSendFakePAT;
      private System.Windows.Forms.Label label14;
      private System.Windows.Forms.GroupBox grpSendType;
      internal System.Windows.Forms.NumericUpDown nudPipeNumber;
      private System.Windows.Forms.Label label42;
      private System.Windows.Forms.RadioButton rdbBonDriverPipe;
      internal System.Windows.Forms.NumericUpDown nudUdpPort;
      internal System.Windows.Forms.NumericUpDown nudTcpPort;
      private System.Windows.Forms.Label label24;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.RadioButton rdbFileWrite;
      private System.Windows.Forms.RadioButton rdbBonDriverTCP;
      internal System.Windows.Forms.RadioButton rdbUDP;
      internal System.Windows.Forms.NumericUpDown nudSendPacketCount;
      private System.Windows.Forms.Label label13;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.TabPage tabPage7;
      private System.Windows.Forms.Button btnResumeDelete;
      private System.Windows.Forms.Label lblResumeEtc;
      private System.Windows.Forms.Button btnResume;
      private System.Windows.Forms.ListView lstResumeFiles;
      private System.Windows.Forms.ColumnHeader columnHeader3;
      private System.Windows.Forms.ColumnHeader columnHeader4;
      private System.Windows.Forms.GroupBox grpAutoResumeMode;
      private System.Windows.Forms.Label label40;
      private System.Windows.Forms.RadioButton rdbResume2;
      private System.Windows.Forms.RadioButton rdbResume1;
      private System.Windows.Forms.RadioButton rdbResume0;
      private System.Windows.Forms.Label label5;
      internal System.Windows.Forms.NumericUpDown nudResumeCount;
      private System.Windows.Forms.TabPage tabPage4;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.CheckBox chkShutdownBWTHelper;
      private System.Windows.Forms.CheckBox chkBootBWTHelper;
      private System.Windows.Forms.TextBox txtBWTHelperPath;
      private System.Windows.Forms.Button btnBWTHelper;
      private System.Windows.Forms.GroupBox grpViewPipe;
      internal System.Windows.Forms.TextBox txtViewProgramPipe;
      private System.Windows.Forms.Button btnSelectViewPipe;
      internal System.Windows.Forms.TextBox txtViewArgsPipe;
      private System.Windows.Forms.Label label43;
      internal System.Windows.Forms.NumericUpDown nudCloseViewProgramDeley;
      private System.Windows.Forms.Label label20;
      private System.Windows.Forms.Label label23;
      private System.Windows.Forms.Label label16;
      private System.Windows.Forms.GroupBox grpViewTcp;
      internal System.Windows.Forms.TextBox txtViewProgramTcp;
      private System.Windows.Forms.Button btnSelectViewTcp;
      internal System.Windows.Forms.TextBox txtViewArgsTcp;
      private System.Windows.Forms.Label label22;
      internal System.Windows.Forms.NumericUpDown nudViewWaitSecond;
      private System.Windows.Forms.GroupBox grpViewUdp;
      internal System.Windows.Forms.TextBox txtViewProgramUdp;
      private System.Windows.Forms.Button btnSelectViewUdp;
      internal System.Windows.Forms.TextBox txtViewArgsUdp;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.Label label17;
      private System.Windows.Forms.Label label18;
      private System.Windows.Forms.TabPage tpgSendkey;
      internal System.Windows.Forms.CheckBox chkSendKey2ViewApp;
      private System.Windows.Forms.Panel pnlSendKeysTab;
      internal System.Windows.Forms.CheckBox chkSendOnlyActive;
      private System.Windows.Forms.Label label11;
      private System.Windows.Forms.Label label28;
      private System.Windows.Forms.Panel pnlSendKeysSelect;
      private System.Windows.Forms.Label label33;
      private System.Windows.Forms.TabControl tabSendCommand;
      private System.Windows.Forms.TabPage tbpSendKeys;
      private System.Windows.Forms.ComboBox cmbSendKeyCode;
      private System.Windows.Forms.CheckBox chkCtrl;
      private System.Windows.Forms.CheckBox chkAlt;
      private System.Windows.Forms.CheckBox chkShift;
      private System.Windows.Forms.TabPage tbpWindowPos;
      private System.Windows.Forms.Button btnGetWindowRect;
      private System.Windows.Forms.CheckBox chkAppTopMost;
      private System.Windows.Forms.Label label32;
      private System.Windows.Forms.Label label31;
      private System.Windows.Forms.Label label30;
      private System.Windows.Forms.Label label29;
      private System.Windows.Forms.NumericUpDown nudAppHeight;
      private System.Windows.Forms.NumericUpDown nudAppWidth;
      private System.Windows.Forms.NumericUpDown nudAppPosY;
      private System.Windows.Forms.NumericUpDown nudAppPosX;
      private System.Windows.Forms.Button btnUpdateEvent;
      private System.Windows.Forms.Button btnDelEvent;
      private System.Windows.Forms.Button btnAddEvent;
      private System.Windows.Forms.ComboBox cmbEvent;
      private System.Windows.Forms.ComboBox cmbKeySendApp;
      private System.Windows.Forms.ListView lstEventKeys;
      private System.Windows.Forms.ColumnHeader event_name;
      private System.Windows.Forms.ColumnHeader key_name;
      private System.Windows.Forms.TabPage tabPage6;
      private System.Windows.Forms.Label label37;
      private System.Windows.Forms.Label label36;
      private System.Windows.Forms.ComboBox cmbExtensionType;
      private System.Windows.Forms.Button btnDelExtension;
      private System.Windows.Forms.GroupBox grpEntryExtension;
      private System.Windows.Forms.Button btnDeleteEntryExtension;
      private System.Windows.Forms.Button btnExtensionIni;
      private System.Windows.Forms.Label label35;
      private System.Windows.Forms.Button btnEntryExtension;
      private System.Windows.Forms.TextBox txtExtensionIni;
      private System.Windows.Forms.Label label34;
      private System.Windows.Forms.ListView lstExtension;
      private System.Windows.Forms.ColumnHeader columnHeader1;
      private System.Windows.Forms.ColumnHeader columnHeader2;
      private System.Windows.Forms.TextBox txtExtension;
      private System.Windows.Forms.Button btnAddExtension;
      private System.Windows.Forms.TabPage tabPage5;
      private System.Windows.Forms.Button btnServiceReset;
      private System.Windows.Forms.Label label41;
      private System.Windows.Forms.Button btnServiceImport;
      private System.Windows.Forms.ListView lstServiceName;
      private System.Windows.Forms.ColumnHeader columnHeader5;
      private System.Windows.Forms.ColumnHeader columnHeader6;
      private System.Windows.Forms.ColumnHeader columnHeader7;
      private System.Windows.Forms.ColumnHeader columnHeader8;
      private System.Windows.Forms.OpenFileDialog ofdView;
      private System.Windows.Forms.Button btnCancel;
      private System.Windows.Forms.Button btnOk;
      private System.Windows.Forms.OpenFileDialog ofdExtensionIni;
      private System.Windows.Forms.Button btnEasyMode;
      private System.Windows.Forms.OpenFileDialog ofdServiceImport;

   }
}
