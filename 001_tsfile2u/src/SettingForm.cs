/*
 * Runs the application's settings dialog. At construction it loads every option from an ini file,
 * and it writes the whole file back when saving. Designer controls hold most options, and each
 * control's name without its first three characters serves as its ini key. Separate tables hold
 * extension types, per-application key or window-position events, a resume list kept oldest first,
 * and service names imported from channel list files into a companion csv. Other code reads the
 * chosen modes through internal fields set by radio-button handlers, and through lookups such as
 * getServiceName, getExtensionType and getLastResumeFile. Reads and changes of the resume list
 * after construction lock the list itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace tsfile2u
{
    public partial class SettingForm : Form
    {
        /// <summary>
        /// Builds an ini path with the executable's folder and base name, so X.exe gives X.ini; the
        /// constructor works from its ini_path argument instead.
        /// </summary>
        static readonly string DEFAULT_INI_PATH = Path.ChangeExtension(Application.ExecutablePath, ".ini");

        // 設定値（画面の状態と合わせて保持する）
        internal int send_type = 0;
        /// <summary>
        /// The read-source radio handlers set this to 0 for local file reading or 1 for the server;
        /// the resume tab allows playback only under 0.
        /// </summary>
        internal int read_type = 0;
        /// <summary>
        /// The rdbResume handlers set this to 0, 1 or 2, the same numbering getLastResumeFile
        /// accepts for its mode.
        /// </summary>
        internal int resume_mode = 0;

        // 実行中の状態
        internal string resume_file = "";
        /// <summary>
        /// Path of the file now playing; the resume tab will not offer this same path for resuming.
        /// </summary>
        internal string now_plaing_file = "";
        internal bool plaing = false;
        /// <summary>
        /// Viewer process that btnGetWindowRect measures; while it is null, that button leaves the
        /// position fields untouched.
        /// </summary>
        internal System.Diagnostics.Process viewProcess = null;
        /// <summary>
        /// Column the service list was last sorted on; the starting value of -1 makes the first
        /// click on any column sort ascending.
        /// </summary>
        private int last_sort_column = -1;

        /// <summary>
        /// Resume entries, oldest first, with each new entry appended at the end, so index 0 is
        /// always the next one trimmed.
        /// </summary>
        private ArrayList aryResumeList = new ArrayList();
        /// <summary>
        /// Maps a lower-case extension with its leading dot, such as ".ts", to an ExtensionType
        /// name stored as a string; loadSetting always re-adds ".ts" as MPEG2TS.
        /// </summary>
        private Hashtable hshExtension = new Hashtable();
        /// <summary>
        /// Service names keyed by the string ",service,network,ts", e.g. ",101,4,16"; the leading
        /// comma lets saveServiceName write name plus key as one csv row.
        /// </summary>
        private Hashtable hshServiceName = new Hashtable();
        /// <summary>
        /// Fallback names keyed by the service id alone, as a boxed int; the last imported row with
        /// a given id wins.
        /// </summary>
        private Hashtable hshServiceNameOnlyService = new Hashtable();
        /// <summary>
        /// The csv sits beside the ini with the same base name and holds every service name
        /// imported so far.
        /// </summary>
        private string service_csv;
        private string ini_path;

        // プレイリスト・リモートファイル画面の位置と大きさ
        internal string last_remote_folder = "";
        /// <summary>
        /// Play list form geometry, kept in memory and round-tripped through the ini's [window]
        /// section by the constructor and saveSetting.
        /// </summary>
        internal System.Drawing.Point PlayListFormPosition;
        /// <summary>
        /// Width and height stay 0 when the ini has no value for them.
        /// </summary>
        internal int PlayListFormWidth, PlayListFormHeight;
        /// <summary>
        /// Column widths in pixels, used as defaults when the ini lacks the keys.
        /// </summary>
        internal int PlayListNameColumn = 200, PlayListDateColumn = 130, PlayListSizeColumn = 100, PlayListTimeColumn = 60;
        internal System.Drawing.Point RemoteFileFormPosition;
        /// <summary>
        /// The remote file form falls back to 528 x 346 when the ini lacks these keys.
        /// </summary>
        internal int RemoteFileFormWidth = 528, RemoteFileFormHeight = 346;
        internal int RemoteFileNameColumn = 200, RemoteFileDateColumn = 130, RemoteFileSizeColumn = 100, RemoteFileTimeColumn = 60;

        /// <summary>
        /// Steps run in a fixed order: combo lists, then loadSetting, then window geometry, resume
        /// entries and service names. loadSetting must come before the resume trim, because that
        /// trim count is read from nudResumeCount.
        /// </summary>
        public SettingForm(string ini_path)
        {
            InitializeComponent();
            this.ini_path = ini_path;
            this.service_csv = Path.ChangeExtension(ini_path, ".csv");
            // Controls listed here are loaded and saved generically, keyed by their name minus
            // three characters under [setting]. Renaming a control renames its key. Any control
            // type other than NumericUpDown, TextBox or CheckBox is cast to RadioButton.
            this.setting_controls = new Control[] {
                chkViewTOT, chkNonStopPlayList, rdbService1SEG, rdbServiceAll, txtDefaultTitle, chkPausingStart, chkRetrySeek,
                nudSeekbarSecond, nudShortJump, nudLongJump, chkTopMost, chkCloseExe,
                rdbFileRead, rdbServer, nudBufferCount, chkNoCloseFile, txtServerAddress, nudServerPort, txtAccessKey,
                rdbServer2Direct, rdbServer2Client, chkKeepLastRemoteFolder, nudTransferPacketCount,
                rdbUDP, rdbBonDriverTCP, rdbBonDriverPipe, rdbFileWrite, nudUdpPort, nudTcpPort, nudPipeNumber, nudSendPacketCount,
                chkSendFakePAT, chkSendFakePATbeforePCR, chkNoSendStreamTypeD, chkPacket188Byte, nudFirstSendTime, chkChangePcrtime,
                rdbSendTotType_NoChange, rdbSendTotType_NoSend, rdbSendTotType_Change2Pctime, nudTotDeleySecondFromPctime,
                rdbResume0, rdbResume1, rdbResume2, nudResumeCount,
                txtViewProgramUdp, txtViewArgsUdp, txtViewProgramTcp, txtViewArgsTcp, txtViewProgramPipe, txtViewArgsPipe,
                nudViewWaitSecond, nudCloseViewProgramDeley, chkBootBWTHelper, txtBWTHelperPath, chkShutdownBWTHelper,
                chkSendKey2ViewApp, chkSendOnlyActive };

            // NONE is left out so it cannot be assigned; as a result
            // lstExtension_SelectedIndexChanged finds no combo item for unmapped extensions.
            foreach (ExtensionType type in Enum.GetValues(typeof(ExtensionType)))
            {
                if (type != ExtensionType.NONE) this.cmbExtensionType.Items.Add(type.ToString());
            }
            // Only events with a display string are offered; the combo holds enum values, and the
            // Format handler below turns them into text.
            foreach (SEND_KEY_EVENT ev in Enum.GetValues(typeof(SEND_KEY_EVENT)))
            {
                if (SendKeyEventCommon.getEventString(ev) != "") this.cmbEvent.Items.Add(ev);
            }
            foreach (Keys key in Enum.GetValues(typeof(Keys)))
            {
                // The range skips Keys.None, the KeyCode mask and the modifier flags above it. The
                // Contains test drops names sharing a value, such as Enter and Return (both 13),
                // so each code appears once.
                if (key > Keys.None && key < Keys.KeyCode && !this.cmbSendKeyCode.Items.Contains(key)) this.cmbSendKeyCode.Items.Add(key);
            }
            // Format changes only the displayed text, so SelectedItem stays a SEND_KEY_EVENT or
            // Keys value, which setEventRow and lstEventKeys_SelectedIndexChanged cast directly.
            this.cmbEvent.Format += delegate(object sender, ListControlConvertEventArgs e) { e.Value = SendKeyEventCommon.getEventString((SEND_KEY_EVENT)e.ListItem); };
            this.cmbSendKeyCode.Format += delegate(object sender, ListControlConvertEventArgs e) { e.Value = SendKeyEventCommon.getKeyCodeString((Keys)e.ListItem); };
            // Index 0 needs every one of these combos to have at least one item from the loops
            // above.
            this.cmbExtensionType.SelectedIndex = this.cmbEvent.SelectedIndex = this.cmbSendKeyCode.SelectedIndex = 0;

            // Fills the controls and the extension and send-key tables; a control whose key is
            // missing keeps its designer value.
            loadSetting();
            // Missing positions default to (0,0), and missing sizes and column widths keep the
            // field values declared above.
            PlayListFormPosition = new Point(iniInt("PlayListFormX", 0), iniInt("PlayListFormY", 0));
            PlayListFormWidth = iniInt("PlayListFormWidth", PlayListFormWidth);
            PlayListFormHeight = iniInt("PlayListFormHeight", PlayListFormHeight);
            PlayListNameColumn = iniInt("PlayListNameColumn", PlayListNameColumn);
            PlayListDateColumn = iniInt("PlayListDateColumn", PlayListDateColumn);
            PlayListSizeColumn = iniInt("PlayListSizeColumn", PlayListSizeColumn);
            PlayListTimeColumn = iniInt("PlayListTimeColumn", PlayListTimeColumn);
            RemoteFileFormPosition = new Point(iniInt("RemoteFileFormX", 0), iniInt("RemoteFileFormY", 0));
            RemoteFileFormWidth = iniInt("RemoteFileFormWidth", RemoteFileFormWidth);
            RemoteFileFormHeight = iniInt("RemoteFileFormHeight", RemoteFileFormHeight);
            RemoteFileNameColumn = iniInt("RemoteFileNameColumn", RemoteFileNameColumn);
            RemoteFileDateColumn = iniInt("RemoteFileDateColumn", RemoteFileDateColumn);
            RemoteFileSizeColumn = iniInt("RemoteFileSizeColumn", RemoteFileSizeColumn);
            RemoteFileTimeColumn = iniInt("RemoteFileTimeColumn", RemoteFileTimeColumn);
            // An empty string here means no remote folder was remembered.
            last_remote_folder = IniFileHandler.GetPrivateProfileString("window", "last_remote_folder", "", ini_path);

            // レジューム情報（古い順）
            string file;
            // Reads file0, file1 and so on from [resume] until the first empty value, so
            // saveSetting must number entries without gaps; a missing sec key gives 0.
            for (int i = 0; (file = IniFileHandler.GetPrivateProfileString("resume", "file" + i, "", ini_path)) != ""; i++)
            {
                clsResume resume = new clsResume();
                resume.filepath = file;
                resume.resume_sec = IniFileHandler.GetPrivateProfileInt("resume", "sec" + i, 0, ini_path);
                this.aryResumeList.Add(resume);
            }
            // With an empty file name nothing is added: the call only trims the list to the loaded
            // nudResumeCount and fills lstResumeFiles.
            saveResume("", 0);

            // The csv from saveServiceName has name, service, network and ts in columns 0 to 3, so
            // 4 is the minimum field count; a missing file is skipped.
            loadServiceName(service_csv, ",", new int[] { 0, 1, 2, 3 }, 4);
            makeServiceList();

            // 初回はその場の値（初期値）を保存しておき、キャンセル時に戻せるようにする
            if (!File.Exists(ini_path)) saveSetting();
            // Shown は最初の表示でしか来ないので、2回目以降の表示でも同じ更新をする
            this.VisibleChanged += delegate { if (this.Visible) SettingForm_Shown(this, EventArgs.Empty); };
        }

        /// <summary>
        /// Filled in the constructor; loadSetting and saveSetting both walk it, so a control added
        /// here is persisted automatically.
        /// </summary>
        private Control[] setting_controls;
        /// <summary>
        /// Events per viewer exe name; loadSetting clears and refills it, and commitEventKeys
        /// writes edits back.
        /// </summary>
        internal SendKeysEventList sendKeysEventList = new SendKeysEventList();
        /// <summary>
        /// Event table of the app selected in cmbKeySendApp; its row order matches lstEventKeys, so
        /// list indices address rows directly.
        /// </summary>
        private System.Data.DataTable dtEventKeys;

        /// <summary>
        /// Win32 call that fills the window's edges in screen coordinates and returns false on
        /// failure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
        /// <summary>
        /// Field order matches the Win32 RECT layout of left, top, right and bottom, which the
        /// default sequential struct layout keeps.
        /// </summary>
        private struct RECT { public int Left, Top, Right, Bottom; }

        /// <summary>
        /// Reads an integer from [window], returning value when the key is absent.
        /// </summary>
        private int iniInt(string key, int value)
        {
            return IniFileHandler.GetPrivateProfileInt("window", key, value, ini_path);
        }

        /// <summary>
        /// iniから画面の設定値と拡張子・キー送信の表を読み込む（キーがなければ今の値のまま）
        /// </summary>
        private void loadSetting()
        {
            // Each control's current state is passed as the default, so a missing key leaves that
            // control unchanged.
            foreach (Control c in setting_controls)
            {
                // For example, "chkViewTOT" gives the key "ViewTOT".
                string key = c.Name.Substring(3);
                // A radio button is only ever switched on here; a stored 0 is left to the group's
                // default auto-check, which clears it when a sibling stored as 1 is switched on.
                if (c is NumericUpDown) IniFileHandler.ini2nud((NumericUpDown)c, ini_path, "setting", key, (int)((NumericUpDown)c).Value);
                else if (c is TextBox) c.Text = IniFileHandler.GetPrivateProfileString("setting", key, c.Text, ini_path);
                else if (c is CheckBox) ((CheckBox)c).Checked = IniFileHandler.GetPrivateProfileInt("setting", key, ((CheckBox)c).Checked ? 1 : 0, ini_path) != 0;
                else if (IniFileHandler.GetPrivateProfileInt("setting", key, ((RadioButton)c).Checked ? 1 : 0, ini_path) != 0) ((RadioButton)c).Checked = true;
            }

            // Cleared first so a Cancel reload drops extensions added since the last save.
            this.hshExtension.Clear();
            // A null key asks for the section's key names; keys are lower-cased so lookups in
            // getExtensionType, which lower-cases too, match.
            foreach (string key in IniFileHandler.GetPrivateProfileStringList("extension", null, "", ini_path))
            {
                this.hshExtension[key.ToLower()] = IniFileHandler.GetPrivateProfileString("extension", key, "", ini_path);
            }
            // Set after reading so the ini can neither drop ".ts" nor give it another type.
            this.hshExtension[".ts"] = ExtensionType.MPEG2TS.ToString();
            updateExtensionList();
            updateExtensionButton();

            // キー送信： exe名,イベント名,キー または exe名,イベント名,x,y,幅,高さ,最前面
            this.sendKeysEventList.clear();
            string[] data;
            // Stops at the first event whose value splits into fewer than 3 fields, including a
            // missing key, since "" splits into one field. Seven or more fields mean
            // exe,event,x,y,width,height,topmost, e.g. "a.exe,EV,10,20,640,360,1". Otherwise field
            // 2 is the Keys value as an int, e.g. 65 for Keys.A. A non-numeric field makes
            // int.Parse throw.
            for (int i = 0; (data = IniFileHandler.GetPrivateProfileString("sendkeys", "event" + i, "", ini_path).Split(',')).Length >= 3; i++)
            {
                this.sendKeysEventList.addEventKey(data[0], data[1], (data.Length < 7) ? new SendKeysEventList.SendKeysData((Keys)int.Parse(data[2])) :
                    new SendKeysEventList.SendKeysData(int.Parse(data[2]), int.Parse(data[3]), int.Parse(data[4]), int.Parse(data[5]), data[6] == "1"));
            }
            // Rebuilds the app combo so it reflects the reloaded events and viewer paths.
            updateAppList();
        }

        // 送信メソッドおよびViewアプリ設定

        private void chkSendKey2ViewApp_CheckedChanged(object sender, EventArgs e)
        {
            // Key-sending settings are editable only while sending keys to the viewer is switched
            // on.
            pnlSendKeysTab.Enabled = this.chkSendKey2ViewApp.Checked;
        }

        /// <summary>
        /// Picks the viewer for the current send method; send_type 3 (file write) or any other
        /// value gives "", meaning no viewer.
        /// </summary>
        internal string getViewProccessPath()
        {
            switch (this.send_type)
            {
                case 0: return this.txtViewProgramUdp.Text;
                case 1: return this.txtViewProgramTcp.Text;
                case 2: return this.txtViewProgramPipe.Text;
            }
            return "";
        }

        /// <summary>
        /// Same mapping as getViewProccessPath, returning the arguments instead of the program.
        /// </summary>
        internal string getViewProccessArgs()
        {
            switch (this.send_type)
            {
                case 1: return this.txtViewArgsTcp.Text;
                case 0: return this.txtViewArgsUdp.Text;
                case 2: return this.txtViewArgsPipe.Text;
            }
            return "";
        }

        /// <summary>
        /// "" stands for not starting the helper, whatever the path box holds.
        /// </summary>
        internal string getBWTHelperPath() 
        { 
            if (this.chkBootBWTHelper.Checked) return txtBWTHelperPath.Text;
            return "";
        }

        internal bool IsShutdownBWTHelper()
        {
            return this.chkShutdownBWTHelper.Checked;
        }


        // 送信時の偽PATの扱い

        internal int sendFakePatTiming
        {
            // Bit flags: 1 for sending a fake PAT and 2 for sending it before the PCR, so both
            // checked gives 3.
            get
            {
                int result = 0;
                if (chkSendFakePAT.Checked) result++;
                if (chkSendFakePATbeforePCR.Checked) result+=2;
                return result;
            }
        }


        // レジューム情報

        internal void saveResume(string file, int sec)
        {
            // Moves file to the newest position with sec seconds. Any old entry, matched
            // case-insensitively, is removed and the new one appended. Then the oldest entries
            // beyond nudResumeCount are dropped and the view rebuilt. A sec of 0 still records the
            // file, shown as なし; an empty file only trims and redraws.
            clsResume remove_resume;
            // Monitor locks are re-entrant, so searchResume locking the same list inside this
            // block does not block.
            lock (this.aryResumeList)
            {
                // 該当ファイルのログ情報があれば削除
                remove_resume = searchResume(file);   // file=="" の場合は不要
                if (remove_resume != null)
                {
                    this.aryResumeList.Remove(remove_resume);
                }

                // エントリ
                if (file != "")
                {
                    // Appended at the end, making it the newest and the last one the trim below
                    // removes.
                    clsResume resume = new clsResume();
                    resume.filepath = file;
                    resume.resume_sec = sec;
                    this.aryResumeList.Add(resume);
                }

                // Only the newest nudResumeCount entries are kept; a count of zero drops them all.
                while (this.aryResumeList.Count > nudResumeCount.Value)
                {
                    // Index 0 holds the oldest entry.
                    this.aryResumeList.RemoveAt(0);
                }

                // リストを再作成する 
                this.lstResumeFiles.BeginUpdate();
                this.lstResumeFiles.Items.Clear();
                // Walks oldest first and inserts each at the top, so the view shows newest first:
                // entries a, b, c display as c, b, a.
                foreach (clsResume item in this.aryResumeList.ToArray())
                {
                    string[] strs = { item.filepath, "なし" };

                    // Positions of 0 or less keep the なし text.
                    if (item.resume_sec > 0)
                    {
                        strs[1] = CommonMethod.sec2time(item.resume_sec);
                    }

                    this.lstResumeFiles.Items.Insert(0, new ListViewItem(strs));
                }
                this.lstResumeFiles.EndUpdate();
            }
        }

        // 特定のファイルのレジューム情報を探す
        private clsResume searchResume(string file)
        {
            // An empty name matches nothing; otherwise the first entry equal to file, ignoring
            // case, is returned.
            if (file == "") return null;
            file = file.ToLower();

            lock (this.aryResumeList)
            {
                foreach (clsResume item in this.aryResumeList.ToArray())
                {
                    if (item.filepath.ToLower() == file)
                    {
                        return item ;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns 0 when there is no entry, the same value as an entry without a position.
        /// </summary>
        internal int searchResumeSecond(string file)
        {
            clsResume item = searchResume(file);
            if (item != null)
            {
                return item.resume_sec;
            }

            return 0;
        }

        /// <summary>
        /// Walks newest to oldest, skips entries with no position, and returns the first that suits
        /// mode, or "" when none does.
        /// </summary>
        internal string getLastResumeFile(int mode)
        {
            lock (aryResumeList)
            {
                for (int i = aryResumeList.Count - 1; i >= 0; i--)
                {
                    clsResume item = (clsResume)aryResumeList[i];
                    if (item.resume_sec > 0)
                    {
                        switch (mode)
                        {
                            // Entries with no "::", or with it only at index 0, count as local
                            // files here.
                            case 1 :
                                // file のみ
                                if (item.filepath.IndexOf("::") <= 0)
                                {
                                    // A local entry whose file is gone has its position zeroed in
                                    // memory, so this and later scans pass it over and the walk
                                    // moves to older entries.
                                    if (System.IO.File.Exists(item.filepath)) return item.filepath;
                                    item.resume_sec = 0;
                                }
                                break;

                            // Mode 2 takes the newest entry with "::" after the first character,
                            // without any existence check.
                            case 2 :
                                // capture のみ
                                if (item.filepath.IndexOf("::") > 0) return item.filepath;
                                break;

                            // Any other mode, 0 included, takes the newest entry that has a
                            // position.
                            default:
                                return item.filepath;
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// The three resume handlers use the same numbering as getLastResumeFile's modes.
        /// </summary>
        private void rdbResume0_CheckedChanged(object sender, EventArgs e)
        {
            resume_mode = 0;
        }

        private void rdbResume1_CheckedChanged(object sender, EventArgs e)
        {
            resume_mode = 1;
        }

        private void rdbResume2_CheckedChanged(object sender, EventArgs e)
        {
            resume_mode = 2;
        }

        /// <summary>
        /// Resume and delete are enabled only when reading local files and a selected entry exists
        /// on disk and is not the file playing. Otherwise lblResumeEtc says why. Other handlers
        /// call it with null arguments to refresh.
        /// </summary>
        private void lstResumeFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            string path = selectedListResumeFile();

            // path is "" both when nothing is selected and when no selected file exists on disk.
            bool can_resume = ((this.read_type == 0) && ((path != "") && (this.now_plaing_file != path)));
            this.btnResume.Enabled = can_resume;
            this.btnResume.Visible = can_resume;
            this.btnResumeDelete.Enabled = can_resume;

            if (can_resume)
            {
                this.lblResumeEtc.Text = "";
                return;
            }

            if (this.read_type != 0) this.lblResumeEtc.Text = "ローカルファイル読み込み設定時のみ、ここからレジューム再生を行えます。";
            else
            {
                // With a selection, an empty path means the file is missing; without one, the
                // label is cleared.
                if (this.lstResumeFiles.SelectedItems.Count > 0)
                {
                    this.lblResumeEtc.Text = (path == "") ? "レジュームファイルが存在していない可能性があります。" :
                                                (this.now_plaing_file == path) ? "現在再生中のファイルです。" :
                                                "";
                }
                else
                {
                    this.lblResumeEtc.Text = "";
                }
            }
        }

        /// <summary>
        /// On success resume_file keeps the chosen path while the OK button is clicked
        /// programmatically. If the file has vanished, the buttons and label are refreshed instead.
        /// </summary>
        private void btnResume_Click(object sender, EventArgs e)
        {
            this.resume_file = selectedListResumeFile();
            if (this.resume_file != "")
            {
                this.btnOk.PerformClick();
            }
            else
            {
                lstResumeFiles_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// saveResume with 0 does not remove the entry; it re-adds it as the newest with no
        /// position, so it shows なし and getLastResumeFile skips it.
        /// </summary>
        private void btnResumeDelete_Click(object sender, EventArgs e)
        {
            this.resume_file = selectedListResumeFile();
            if (this.resume_file != "")
            {
                    saveResume(this.resume_file, 0);
                    // Cleared so the path chosen only for deletion is not read as a resume
                    // request.
                    this.resume_file = "";
            }
            lstResumeFiles_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// The selection is checked again first, so a double click on a missing or playing file
        /// does nothing.
        /// </summary>
        private void lstResumeFiles_DoubleClick(object sender, EventArgs e)
        {
            lstResumeFiles_SelectedIndexChanged(null, null);
            if(btnResume.Enabled){ 
                btnResume.PerformClick();//リストダブルクリックでレジューム再生
            }
        }

        /// <summary>
        /// Returns the first selected entry whose file exists, or "".
        /// </summary>
        private string selectedListResumeFile()
        {
            foreach (ListViewItem item in this.lstResumeFiles.SelectedItems)
            {
                string path = item.SubItems[0].Text;
                if (File.Exists(path)) return path;
            }

            return "";
        }

        // 拡張子関連付け

        private void btnAddExtension_Click(object sender, EventArgs e)
        {
            // The type is stored as its name string; an existing key is overwritten, which is the
            // 変更 case in updateExtensionButton.
            this.hshExtension[txtExtension.Text.ToLower()] = cmbExtensionType.SelectedItem.ToString();
            updateExtensionList();
        }

        private void btnDelExtension_Click(object sender, EventArgs e)
        {
            if (this.lstExtension.SelectedItems.Count > 0)
            {
                // The extension is read while the item is still selected; after the item is
                // removed, getSelectedExtension would return "".
                ExtensionControl.DeleteExtension(this.getSelectedExtension());
                this.hshExtension.Remove(this.getSelectedExtension());
                this.lstExtension.SelectedItems[0].Remove();
                this.updateExtensionButton();
                this.updateExtensionButtons();
            }
        }

        private void lstExtension_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copying the selection into the text box also runs txtExtension_TextChanged.
            string extension = getSelectedExtension();
            this.txtExtension.Text = extension;
            this.updateExtensionButton();
            this.updateExtensionButtons();

            // 扱い情報を引っ張ってきて、必要なら下段のコントロールを変更する

            // iniファイル
            string inipath = ExtensionControl.FindAssociatedExecutableIni(extension);
            // The associated ini is shown and becomes the file dialog's starting name.
            this.txtExtensionIni.Text = inipath;
            this.ofdExtensionIni.FileName = inipath;

            // NONE for unmapped extensions; NONE is not in the combo, so the loop below then
            // leaves the selection as it was.
            string type = this.getExtensionType(extension).ToString();

            // 拡張子タイプ
            for (int i = 0; i < this.cmbExtensionType.Items.Count; i++)
            {
                if (cmbExtensionType.Items[i].ToString() == type)
                {
                    this.cmbExtensionType.SelectedIndex = i;
                    return;
                }
            }
        }

        private void txtExtension_TextChanged(object sender, EventArgs e)
        {
            // Adding needs text starting with a dot: ".mpg" enables the button, while "mpg" or
            // "a.mpg" disable it.
            if (this.txtExtension.Text.IndexOf(".") != 0)
            {
                // 'はじまりではない
                this.btnAddExtension.Enabled = false;
            }
            else
            {
                this.btnAddExtension.Enabled = true;
            }

            // Applies the same rule again, together with the ".ts" rule.
            this.updateExtensionButton();

            return;
        }

        private void updateExtensionList()
        {
            // Remembered so the rebuilt list reselects the same extension.
            string extension = getSelectedExtension();

            lstExtension.BeginUpdate();
            lstExtension.Items.Clear();
            // Hashtable order is unspecified, so rows appear in no fixed order.
            foreach(string key in this.hshExtension.Keys)
            {
                string[] data = { key, this.hshExtension[key].ToString() };
                ListViewItem item = new ListViewItem(data);
                lstExtension.Items.Add(item);

                if (extension == item.SubItems[0].Text) item.Selected = true;
            }
            lstExtension.EndUpdate();
            
        }

        /// <summary>
        /// Labels the button 変更 for an extension already in the table and 追加 otherwise.
        /// </summary>
        private void updateExtensionButton()
        {
            string extension = txtExtension.Text.ToLower();
            // ".ts" is fixed: it can be neither added nor changed.
            if (extension == ".ts")
            {
                btnAddExtension.Text = "追加";
                btnAddExtension.Enabled = false;
            }
            else
            {
                if (this.hshExtension.ContainsKey(extension))
                {
                    btnAddExtension.Text = "変更";
                }
                else
                {
                    btnAddExtension.Text = "追加";
                }
                // Same dot rule as txtExtension_TextChanged, e.g. ".mpg" enables and "mpg"
                // disables.
                btnAddExtension.Enabled = (extension.IndexOf(".") == 0);
            }

        }

        private void updateExtensionButtons()
        {
            // The association group is usable only with a selection; the register and unregister
            // buttons are enabled opposite to each other, depending on whether the extension opens
            // this executable.
            bool selected = (this.lstExtension.SelectedItems.Count > 0);

            grpEntryExtension.Enabled = selected;

            if (selected)
            {        
                bool assoc = ExtensionControl.IsAssociatedExecutable(getSelectedExtension(), System.Windows.Forms.Application.ExecutablePath);
                this.btnEntryExtension.Enabled = !assoc;
                this.btnDeleteEntryExtension.Enabled = assoc;
            }

            // ".ts" can never be deleted from the table.
            this.btnDelExtension.Enabled = (selected && (getSelectedExtension() != ".ts"));
        }

        private void btnExtensionIni_Click(object sender, EventArgs e)
        {
            if (this.txtExtensionIni.Text == "")
            {
                // With no ini chosen, the dialog starts at the main ini file.
                this.ofdExtensionIni.FileName = this.ini_path;
            }

            if (this.ofdExtensionIni.ShowDialog() == DialogResult.OK)
            {
                this.txtExtensionIni.Text = this.ofdExtensionIni.FileName;
            }
        }

        private void btnEntryExtension_Click(object sender, EventArgs e)
        {
            // 呼び出しmodeは、とりあえず指定しない

            string inipath = "";
            // A path that does not name an existing file is passed as "" instead.
            if (File.Exists(this.txtExtensionIni.Text)) inipath=this.txtExtensionIni.Text;
            ExtensionControl.EntryExtension(getSelectedExtension(), inipath ,"mpeg2ts", "open", "mpeg2ts送信", -1);
            this.updateExtensionButtons();
        }

        private void btnDeleteEntryExtension_Click(object sender, EventArgs e)
        {
            ExtensionControl.DeleteExtension(getSelectedExtension());
            this.updateExtensionButtons();
        }

        /// <summary>
        /// Returns the first selected extension as shown, or "" without a selection.
        /// </summary>
        private string getSelectedExtension()
        {
            if (this.lstExtension.SelectedItems.Count>0)
            {
                ListViewItem item = this.lstExtension.SelectedItems[0];
                return item.SubItems[0].Text.ToString();
            }

            return "";
        }

        #region 録画中だったらresumeするための
        /// <summary>
        /// One resume entry: the path, plus a position in seconds where 0 means no position.
        /// </summary>
        private class clsResume
        {
            public clsResume()
            {
            }
            internal int resume_sec = 0;
            internal string filepath = "";
        }
        #endregion

        #region 変換対象拡張子のenum

        /// <summary>
        /// Stored in hshExtension by name, so renaming a value orphans existing ini entries.
        /// </summary>
        internal enum ExtensionType
        {
            NONE,
            MPEG2TS,
            SJIS_TEXT,
            UTF8_TEXT,
        }

        #endregion

        /// <summary>
        /// For example, "a.TS" gives ".ts" and returns MPEG2TS; an unmapped extension or an
        /// unrecognised type string returns NONE.
        /// </summary>
        internal ExtensionType getExtensionType(string extension)
        {
            // Accepts a full file name or path and reduces it to its extension, which includes the
            // leading dot; keys are stored lower-case, so the lookup is lower-case too.
            extension = Path.GetExtension(extension).ToLower();
            if (this.hshExtension.ContainsKey(extension))
            {
                string typestr = this.hshExtension[extension].ToString();
                ExtensionType[] types = (ExtensionType[])Enum.GetValues(typeof(ExtensionType));
                foreach (ExtensionType item in types)
                {
                    if (item.ToString() == typestr)
                    {
                        return item;
                    }
                }
            }
            return ExtensionType.NONE;
        }

        /// <summary>
        /// Returns a new array of the extension keys, in Hashtable order.
        /// </summary>
        internal string[] getExtensions()
        {
            Queue<string> queue = new Queue<string>();
            foreach (string key in this.hshExtension.Keys)
            {
                queue.Enqueue(key);
            }
            return queue.ToArray();
        }

        //　チャンネル名インポート関連

        private void lstServiceName_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            //ListViewItemSorterを作成
            lstServiceName.BeginUpdate();

            // A new column starts ascending, and clicking the same column again flips the
            // direction.
            if (this.last_sort_column != e.Column)
            {
                lstServiceName.Sorting = SortOrder.Ascending;
                this.last_sort_column = e.Column;
            }
            else
            {
                //表示中の順序の逆にする
                switch (lstServiceName.Sorting)
                {
                    case System.Windows.Forms.SortOrder.Ascending:
                        lstServiceName.Sorting = System.Windows.Forms.SortOrder.Descending;
                        break;
                    default:
                        lstServiceName.Sorting = System.Windows.Forms.SortOrder.Ascending;
                        break;
                }
            }
            // A comparer for the clicked column is installed before Sort runs.
            lstServiceName.ListViewItemSorter = new ServerFileForm.ListViewItemComparer(e.Column);

            //ListViewItemSorterプロパティにComparerを指定s
            lstServiceName.Sort();
            lstServiceName.EndUpdate();
            lstServiceName.Visible = true;
        }

        private void btnServiceImport_Click(object sender, EventArgs e)
        {
            // For each file, picks the separator, the id columns index[1..3] (service, network,
            // ts) and must_index, the minimum field count. Files of other kinds keep -1 and are
            // skipped.
            if (this.ofdServiceImport.ShowDialog() == DialogResult.OK)
            {
                foreach (string filepath in this.ofdServiceImport.FileNames)
                {
                    string sepa = ",";
                    int[] index = { -1, -1, -1, -1};
                    int must_index = -1;

                    switch (Path.GetExtension(filepath).ToLower())
                    {
                        // .ch2 is comma separated, with ids in columns 5, 6 and 7.
                        case ".ch2":
                            #region .ch2
                            index[0] = 0;
                            index[1] = 5;
                            index[2] = 6;
                            index[3] = 7;
                            must_index = 8;
                            break;
                            #endregion
                        case ".txt":
                            // Both .txt formats here are tab separated.
                            sepa = "\t";
                            if (Path.GetFileName(filepath).ToLower() == "chset5.txt")
                            {
                                index[0] = 0;
                                index[1] = 4;
                                index[2] = 2;
                                index[3] = 3;
                                must_index = 5;
                                break;
                            }
                            // Removing ".txt" exposes the inner extension: "list.chset2.txt"
                            // becomes "list.chset2", giving ".chset2".
                            switch (Path.GetExtension(filepath.Replace(".txt", "")).ToLower())
                            {
                                // かなり強引…
                                case ".chset2":
                                    index[0] = 0;
                                    index[1] = 3;
                                    index[2] = 5;
                                    index[3] = 4;
                                    must_index = 6;
                                    break;
                            }
                            break;
                    }

                    if (must_index >= 0)
                    {
                        this.loadServiceName(filepath, sepa, index, must_index);
                    }
                }
                // The merged table, including entries from earlier imports, is written back to the
                // csv, and then the list is rebuilt.
                saveServiceName();
                makeServiceList();
            }

            return;
        }

        /// <summary>
        /// Reads a Shift_JIS file line by line into both name tables; field 0 is always the name,
        /// and index[1..3] locate the ids. must_index equals the highest id column plus one, so the
        /// index reads stay in range.
        /// </summary>
        private void loadServiceName(string filepath, string sepa,int[] index,int must_index)
        {
            try
            {
                if (!File.Exists(filepath)) return;

                StreamReader sr = new StreamReader(filepath, Encoding.GetEncoding("Shift_JIS"));
                string[] sepas = { sepa };
                while (sr.Peek() >= 0)
                {
                    string str = sr.ReadLine();
                    string[] strArry = str.Split(sepas, StringSplitOptions.None);
                    // Lines with fewer fields than must_index, an empty name or any id that fails
                    // to parse are skipped.
                    if (strArry.Length >= must_index)
                    {
                        int si, ni, ti;
                        if (strArry[0].Length > 0)
                        {
                            int idx = 1;
                            if (System.Int32.TryParse(strArry[index[idx]], out si))
                            {
                                idx++;
                                if (System.Int32.TryParse(strArry[index[idx]], out ni))
                                {
                                    idx++;
                                    if (System.Int32.TryParse(strArry[index[idx]], out ti))
                                    {
                                        // For example, name "Ch1" with ids 101, 4, 16 is stored
                                        // under ",101,4,16"; a later line with the same key
                                        // overwrites it.
                                        this.hshServiceName[string.Concat(",", si, ",", ni, ",", ti)] = strArry[0];
                                        this.hshServiceNameOnlyService[si] = strArry[0];
                                    }
                                }
                            }
                        }
                    }
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                // A read error ends this file with a message; rows read before it stay in the
                // tables.
                CommonLog.show_error("サービス名のインポートに失敗しました。", ex);
            }
        }

        /// <summary>
        /// Overwrites the csv. Each row is name + key + ",", e.g. "Ch1,101,4,16,", which the
        /// constructor reads back using columns 1 to 3.
        /// </summary>
        private void saveServiceName()
        {
            StreamWriter sw = new StreamWriter(service_csv, false, Encoding.GetEncoding("shift_jis"));
            string[] sepa = { "," };
            string[] strArry;
            foreach (string str in this.hshServiceName.Keys)
            {
                strArry = str.Split(sepa, StringSplitOptions.None);
                // Each key splits into "", service, network and ts.
                if (strArry.Length >= 4)
                {
                    sw.Write(this.hshServiceName[str] + str + ",\r\n");
                }

            }
            sw.Close();
        }

        private void makeServiceList()
        {
            lstServiceName.BeginUpdate();

            lstServiceName.Items.Clear();

            string[] sepa = {","};
            string[] strArry;
            foreach (string str in this.hshServiceName.Keys)
            {
                // Slot 0 of the split key is empty and gets replaced by the name, giving name,
                // service, network and ts columns.
                strArry = str.Split(sepa, StringSplitOptions.None);
                if (strArry.Length >= 4)
                {
                    strArry[0] = this.hshServiceName[str].ToString();
                    // Ids are left-padded with spaces to six characters, so "16" becomes "    16";
                    // a text sort of those columns then follows numeric order for ids up to six
                    // digits.
                    for (int i=1; i<4; i++)
                    {
                        for (int j =strArry[i].Length;j<6; j++)
                        {
                            strArry[i] = " " + strArry[i];
                        }
                    }
                    this.lstServiceName.Items.Add(new ListViewItem(strArry));
                }
            }

            //ListViewItemSorterを作成
            lstServiceName.ListViewItemSorter = new ServerFileForm.ListViewItemComparer(0);
            // The rebuilt list starts sorted by name, ascending.
            lstServiceName.Sorting = SortOrder.Ascending;
            lstServiceName.Sort();
            lstServiceName.EndUpdate();
        }

        /// <summary>
        /// Tries the full id triple, then the service id alone, then a label such as "サービス101". For
        /// one-seg, "（ワンセグ）" is appended to a found name, or "ワンセグ" prefixes the id.
        /// </summary>
        internal string getServiceName(int service_id, int network_id, int ts_id, bool is_1seg)
        {
            string name = ",";
            name += service_id + "," +network_id+ "," + ts_id;
            if (this.hshServiceName.ContainsKey(name))
            {
                if (is_1seg)return this.hshServiceName[name] + "（ワンセグ）";
                return this.hshServiceName[name].ToString();
            }
            else if (this.hshServiceNameOnlyService.ContainsKey( service_id))
            {
                if (is_1seg) return this.hshServiceNameOnlyService[service_id] + "（ワンセグ）";
                return this.hshServiceNameOnlyService[service_id].ToString();
            }
            else
            {
                if (is_1seg) return "ワンセグ" + service_id;
                return "サービス" + service_id;
            }
        }

        /// <summary>
        /// Clears both tables and the list and deletes the csv; a failed deletion is ignored, and
        /// the old csv is then read again at the next start.
        /// </summary>
        private void btnServiceReset_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("サービス名情報をリセットします。\r\nよろしいですか？", "削除確認", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.hshServiceName.Clear();
                this.hshServiceNameOnlyService.Clear();
                this.lstServiceName.Items.Clear();
                try
                {
                    File.Delete(this.service_csv);
                }
                catch
                {

                }
            }
        }

        // 読込・送信方法の選択

        internal TsReader.SendTotType send_tot_type = TsReader.SendTotType.NO_CHANGE;
        /// <summary>
        /// Set only by btnEasyMode_Click before it closes, marking a switch to the easy settings
        /// rather than OK or Cancel.
        /// </summary>
        internal bool change_form = false;

        /// <summary>
        /// read_type is 0 for local files and 1 for the server; send_type is 0 UDP, 1 TCP, 2 pipe
        /// and 3 file write, matching getViewProccessPath.
        /// </summary>
        private void rdbFile_CheckedChanged(object sender, EventArgs e) { read_type = 0; }
        private void rdbServer_CheckedChanged(object sender, EventArgs e) { read_type = 1; }
        private void rdbUDP_CheckedChanged(object sender, EventArgs e) { send_type = 0; }
        private void rdbBonDriverTCP_CheckedChanged(object sender, EventArgs e) { send_type = 1; }
        private void rdbBonDriverPipe_CheckedChanged(object sender, EventArgs e) { send_type = 2; }
        private void rdbFileWrite_CheckedChanged(object sender, EventArgs e) { send_type = 3; }
        private void rdbSendTotType_NoChange_CheckedChanged(object sender, EventArgs e) { send_tot_type = TsReader.SendTotType.NO_CHANGE; }
        private void rdbSendTotType_NoSend_CheckedChanged(object sender, EventArgs e) { send_tot_type = TsReader.SendTotType.NO_SEND; }
        private void rdbSendTotType_Change2Pctime_CheckedChanged(object sender, EventArgs e) { send_tot_type = TsReader.SendTotType.CHANGE_TOT_PC_TIME; }
        /// <summary>
        /// Set by the two server-transfer radio handlers below.
        /// </summary>
        internal bool transfer_via_client = false;
        private void rdbServer2Client_CheckedChanged(object sender, EventArgs e) { transfer_via_client = true; }
        private void rdbServer2Direct_CheckedChanged(object sender, EventArgs e) { transfer_via_client = false; }

        /// <summary>
        /// iniファイルを作り直して全設定を保存する（フラグは0/1）
        /// </summary>
        internal void saveSetting()
        {
            // Rewrites the file section by section, in the order [setting], [extension], [resume],
            // [sendkeys], [window]; the first call starts the file and later ones append headers.
            IniFileHandler.CreateIniHeader(ini_path, "setting");
            foreach (Control c in setting_controls)
            {
                // Numbers are stored as ints, dropping any fraction, and flags as 1 or 0, which is
                // what loadSetting reads back.
                object value = (c is NumericUpDown) ? (object)(int)((NumericUpDown)c).Value :
                               (c is TextBox) ? (object)c.Text :
                               (c is CheckBox) ? ((CheckBox)c).Checked ? 1 : 0 :
                               ((RadioButton)c).Checked ? 1 : 0;
                IniFileHandler.appendIni(ini_path, "setting", c.Name.Substring(3), value, null);
            }

            IniFileHandler.AddIniHeader(ini_path, "extension");
            foreach (string key in this.hshExtension.Keys)
            {
                IniFileHandler.appendIni(ini_path, "extension", key, this.hshExtension[key], null);
            }

            IniFileHandler.AddIniHeader(ini_path, "resume");
            lock (this.aryResumeList)
            {
                // Written oldest first as file0/sec0 onward, so the constructor reloads them in
                // the same order.
                for (int i = 0; i < this.aryResumeList.Count; i++)
                {
                    IniFileHandler.appendIni(ini_path, "resume", "file" + i, ((clsResume)this.aryResumeList[i]).filepath, null);
                    IniFileHandler.appendIni(ini_path, "resume", "sec" + i, ((clsResume)this.aryResumeList[i]).resume_sec, null);
                }
            }

            IniFileHandler.AddIniHeader(ini_path, "sendkeys");
            // n runs across all exes, so event numbers have no gaps; loadSetting stops at the
            // first missing one.
            int n = 0;
            foreach (string exe in this.sendKeysEventList.getExeNameList())
            {
                foreach (System.Data.DataRow row in this.sendKeysEventList.getEventKeyTable(exe).Rows)
                {
                    SendKeysEventList.SendKeysData d = (SendKeysEventList.SendKeysData)row["key_data"];
                    // Window entries become five numbers, giving seven fields with the exe and the
                    // event name, which loadSetting tells apart from the three fields of a key
                    // entry.
                    string data = (d.type == SendKeysEventList.SendKeysData.SEND_KEY_TYPE.WINDOW_POS) ?
                        string.Join(",", new object[] { d.pos.X, d.pos.Y, d.size.Width, d.size.Height, d.topmost ? 1 : 0 }) : ((int)d.key).ToString();
                    IniFileHandler.appendIni(ini_path, "sendkeys", "event" + n++, exe + "," + (SEND_KEY_EVENT)row["event_id"] + "," + data, null);
                }
            }

            IniFileHandler.AddIniHeader(ini_path, "window");
            // Alternating key and value pairs; the loop below steps by two.
            object[] window = {
                "PlayListFormX", PlayListFormPosition.X, "PlayListFormY", PlayListFormPosition.Y, "PlayListFormWidth", PlayListFormWidth, "PlayListFormHeight", PlayListFormHeight,
                "PlayListNameColumn", PlayListNameColumn, "PlayListDateColumn", PlayListDateColumn, "PlayListSizeColumn", PlayListSizeColumn, "PlayListTimeColumn", PlayListTimeColumn,
                "RemoteFileFormX", RemoteFileFormPosition.X, "RemoteFileFormY", RemoteFileFormPosition.Y, "RemoteFileFormWidth", RemoteFileFormWidth, "RemoteFileFormHeight", RemoteFileFormHeight,
                "RemoteFileNameColumn", RemoteFileNameColumn, "RemoteFileDateColumn", RemoteFileDateColumn, "RemoteFileSizeColumn", RemoteFileSizeColumn, "RemoteFileTimeColumn", RemoteFileTimeColumn,
                "last_remote_folder", last_remote_folder };
            for (int i = 0; i < window.Length; i += 2)
            {
                IniFileHandler.appendIni(ini_path, "window", (string)window[i], window[i + 1], null);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Settings are written before the dialog result is set and the form closes.
            saveSetting();
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Reloads the controls and the extension and send-key tables from the ini, discarding
        /// unsaved edits; the resume list and service names are not reloaded.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // 保存済みの値に戻す
            loadSetting();
        }

        private void btnEasyMode_Click(object sender, EventArgs e)
        {
            // 簡単設定へ切り替える（この画面での未保存の変更は破棄）
            loadSetting();
            // Changes made on this screen have already been discarded by the reload above.
            change_form = true;
            Close();
        }

        /// <summary>
        /// Runs on every show through the VisibleChanged hook. It clears resume_file so an earlier
        /// choice is not reused, then refreshes the controls that depend on other settings.
        /// </summary>
        private void SettingForm_Shown(object sender, EventArgs e)
        {
            this.resume_file = "";
            chkSendKey2ViewApp_CheckedChanged(null, null);
            lstResumeFiles_SelectedIndexChanged(null, null);
            updateAppList();
        }

        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // タブは左側に縦に並ぶので、文字を横書きで描く
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            // Text is centred both ways in the tab's bounds, and the selected tab gets the window
            // background.
            StringFormat format = new StringFormat();
            format.Alignment = format.LineAlignment = StringAlignment.Center;
            e.Graphics.FillRectangle(selected ? SystemBrushes.Window : SystemBrushes.Control, e.Bounds);
            e.Graphics.DrawString(tabControl1.TabPages[e.Index].Text, tabControl1.Font, SystemBrushes.ControlText, e.Bounds, format);
        }

        /// <summary>
        /// Refreshes only on the send-key tab, picking up viewer paths changed on another tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 視聴設定で変えたアプリを連携タブに反映
            if (tabControl1.SelectedTab == tpgSendkey) updateAppList();
        }

        private void nudSeekbarSecond_ValueChanged(object sender, EventArgs e)
        {
            // Both jump settings count in steps of the seekbar seconds, e.g. 10 shows "x 10 秒".
            lblShortJump.Text = lblLongJump.Text = "x " + nudSeekbarSecond.Value + " 秒";
        }

        private void selectFile(TextBox txt)
        {
            // Only a confirmed dialog changes the text box.
            if (ofdView.ShowDialog() == DialogResult.OK) txt.Text = ofdView.FileName;
        }

        private void btnBWTHelper_Click(object sender, EventArgs e) { selectFile(txtBWTHelperPath); }
        private void btnSelectViewPipe_Click(object sender, EventArgs e) { selectFile(txtViewProgramPipe); }
        private void btnSelectViewTcp_Click(object sender, EventArgs e) { selectFile(txtViewProgramTcp); }
        private void btnSelectViewUdp_Click(object sender, EventArgs e) { selectFile(txtViewProgramUdp); }

        // 視聴アプリ連携（キー送信・ウィンドウ位置）

        private void updateAppList()
        {
            // Kept so the current choice survives the rebuild when still listed.
            string selected = cmbKeySendApp.Text;
            List<string> names = new List<string>();
            // Viewer names are lower-case file names, so paths that differ only in folder or case
            // collapse into one entry.
            foreach (string path in new string[] { txtViewProgramUdp.Text, txtViewProgramTcp.Text, txtViewProgramPipe.Text })
            {
                names.Add(Path.GetFileName(path).ToLower());
            }
            names.AddRange(sendKeysEventList.getExeNameList());
            cmbKeySendApp.Items.Clear();
            foreach (string exe in names)
            {
                // Empty names from blank paths are skipped, and so are duplicates.
                if (exe != "" && !cmbKeySendApp.Items.Contains(exe)) cmbKeySendApp.Items.Add(exe);
            }
            // IndexOf gives -1 when the earlier choice is gone, and Math.Max turns that into the
            // first item.
            if (cmbKeySendApp.Items.Count > 0) cmbKeySendApp.SelectedIndex = Math.Max(0, cmbKeySendApp.Items.IndexOf(selected));
            // Called even when no app is listed; the event table is then looked up under "".
            cmbApp_SelectedIndexChanged(null, null);
        }

        private void cmbApp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is filled from this table in row order, so each list index equals a row
            // index.
            dtEventKeys = sendKeysEventList.getEventKeyTable(cmbKeySendApp.Text);
            lstEventKeys.Items.Clear();
            foreach (System.Data.DataRow row in dtEventKeys.Rows)
            {
                lstEventKeys.Items.Add(new ListViewItem(new string[] { row["event_name"].ToString(), row["key_data"].ToString() }));
            }
        }

        private void lstEventKeys_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing is selected while the list is being cleared or rebuilt.
            if (lstEventKeys.SelectedIndices.Count == 0) return;
            System.Data.DataRow row = dtEventKeys.Rows[lstEventKeys.SelectedIndices[0]];
            SendKeysEventList.SendKeysData data = (SendKeysEventList.SendKeysData)row["key_data"];
            cmbEvent.SelectedItem = (SEND_KEY_EVENT)row["event_id"];
            if (data.type == SendKeysEventList.SendKeysData.SEND_KEY_TYPE.WINDOW_POS)
            {
                tabSendCommand.SelectedTab = tbpWindowPos;
                setWindowRect(data.pos.X, data.pos.Y, data.size.Width, data.size.Height);
                chkAppTopMost.Checked = data.topmost;
            }
            else
            {
                tabSendCommand.SelectedTab = tbpSendKeys;
                // Modifier bits are stripped so the combo finds the plain key; the modifiers go to
                // the three check boxes.
                cmbSendKeyCode.SelectedItem = data.key & Keys.KeyCode;
                chkCtrl.Checked = CommonMethod.isKeyMod(data.key, Keys.Control);
                chkAlt.Checked = CommonMethod.isKeyMod(data.key, Keys.Alt);
                chkShift.Checked = CommonMethod.isKeyMod(data.key, Keys.Shift);
            }
        }

        /// <summary>
        /// 入力中のイベントと送信内容（選択中のタブ：キー または ウィンドウ位置）を行に書く
        /// </summary>
        private void setEventRow(System.Data.DataRow row)
        {
            // Builds the key from the combo plus Ctrl, Alt and Shift, e.g. A with Ctrl gives
            // Keys.A | Keys.Control; the selected tab decides whether key or window data is
            // stored.
            Keys key = (Keys)cmbSendKeyCode.SelectedItem;
            if (chkCtrl.Checked) key |= Keys.Control;
            if (chkAlt.Checked) key |= Keys.Alt;
            if (chkShift.Checked) key |= Keys.Shift;
            row["event_id"] = cmbEvent.SelectedItem;
            row["event_name"] = SendKeyEventCommon.getEventString((SEND_KEY_EVENT)cmbEvent.SelectedItem);
            row["key_data"] = (tabSendCommand.SelectedTab == tbpWindowPos) ?
                new SendKeysEventList.SendKeysData((int)nudAppPosX.Value, (int)nudAppPosY.Value, (int)nudAppWidth.Value, (int)nudAppHeight.Value, chkAppTopMost.Checked) :
                new SendKeysEventList.SendKeysData(key);
        }

        /// <summary>
        /// Writes the edited table back under the selected app, then rebuilds the list so its
        /// indices again match the table rows.
        /// </summary>
        private void commitEventKeys()
        {
            sendKeysEventList.commitDataTable(cmbKeySendApp.Text, dtEventKeys);
            cmbApp_SelectedIndexChanged(null, null);
        }

        private void btnAddEvent_Click(object sender, EventArgs e)
        {
            // Without an app name there is no table to attach the event to.
            if (cmbKeySendApp.Text == "") return;
            System.Data.DataRow row = dtEventKeys.NewRow();
            setEventRow(row);
            dtEventKeys.Rows.Add(row);
            commitEventKeys();
        }

        private void btnDelEvent_Click(object sender, EventArgs e)
        {
            if (lstEventKeys.SelectedIndices.Count == 0) return;
            // The selected list index equals the row index, because the list was filled from this
            // same table.
            dtEventKeys.Rows.RemoveAt(lstEventKeys.SelectedIndices[0]);
            commitEventKeys();
        }

        private void btnUpdateEvent_Click(object sender, EventArgs e)
        {
            if (lstEventKeys.SelectedIndices.Count == 0) return;
            // Overwrites the selected row in place with the current editor values.
            setEventRow(dtEventKeys.Rows[lstEventKeys.SelectedIndices[0]]);
            commitEventKeys();
        }

        private void setWindowRect(int x, int y, int width, int height)
        {
            int[] values = { x, y, width, height };
            NumericUpDown[] nuds = { nudAppPosX, nudAppPosY, nudAppWidth, nudAppHeight };
            for (int i = 0; i < nuds.Length; i++)
            {
                // NumericUpDown.Value throws outside Minimum..Maximum, so each value goes through
                // mathRange with those bounds before assignment.
                nuds[i].Value = CommonMethod.mathRange(values[i], (int)nuds[i].Minimum, (int)nuds[i].Maximum);
            }
        }

        private void btnGetWindowRect_Click(object sender, EventArgs e)
        {
            // 再生中の視聴アプリのウィンドウ位置と大きさ（viewProcess は ClientForm が設定）
            RECT rect;
            // MainWindowHandle is zero when the process has no main window; then GetWindowRect
            // fails and the fields stay unchanged.
            if (viewProcess == null || !GetWindowRect(viewProcess.MainWindowHandle, out rect)) return;
            // Win32 gives edges, not sizes: Left 100 and Right 740 give a width of 640.
            setWindowRect(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
        }

        /// <summary>
        /// Disposes designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }


}
