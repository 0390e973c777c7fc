using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace tsfile2u
{
    public partial class SettingForm : Form
    {
        static readonly string DEFAULT_INI_PATH = Path.ChangeExtension(Application.ExecutablePath, ".ini");

        // 設定値（画面の状態と合わせて保持する）
        internal int send_type = 0;
        internal int read_type = 0;
        internal int resume_mode = 0;

        // 実行中の状態
        internal string resume_file = "";
        internal string now_plaing_file = "";
        internal bool plaing = false;
        internal System.Diagnostics.Process viewProcess = null;
        private int last_sort_column = -1;

        private ArrayList aryResumeList = new ArrayList();
        private Hashtable hshExtension = new Hashtable();
        private Hashtable hshServiceName = new Hashtable();
        private Hashtable hshServiceNameOnlyService = new Hashtable();
        private string service_csv;
        private string ini_path;

        // プレイリスト・リモートファイル画面の位置と大きさ
        internal string last_remote_folder = "";
        internal System.Drawing.Point PlayListFormPosition;
        internal int PlayListFormWidth, PlayListFormHeight;
        internal int PlayListNameColumn = 200, PlayListDateColumn = 130, PlayListSizeColumn = 100, PlayListTimeColumn = 60;
        internal System.Drawing.Point RemoteFileFormPosition;
        internal int RemoteFileFormWidth = 528, RemoteFileFormHeight = 346;
        internal int RemoteFileNameColumn = 200, RemoteFileDateColumn = 130, RemoteFileSizeColumn = 100, RemoteFileTimeColumn = 60;

        public SettingForm(string ini_path)
        {
            InitializeComponent();
            this.ini_path = ini_path;
            this.service_csv = Path.ChangeExtension(ini_path, ".csv");
            this.hshExtension[".ts"] = ExtensionType.MPEG2TS.ToString();
        }

        // 送信メソッドおよびViewアプリ設定

        private void chkSendKey2ViewApp_CheckedChanged(object sender, EventArgs e)
        {
            pnlSendKeysTab.Enabled = this.chkSendKey2ViewApp.Checked;
        }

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
            get
            {
                int result = 0;
                // Bit 1 sends a fake PAT and bit 2 sends it before PCR, so both checked gives 3.
                if (chkSendFakePAT.Checked) result++;
                if (chkSendFakePATbeforePCR.Checked) result+=2;
                return result;
            }
        }


        // レジューム情報

        internal void saveResume(string file, int sec)
        {
            // A count of zero turns resume tracking off: the whole list is dropped and nothing is
            // recorded, even for a new file.
            if (nudResumeCount.Value == 0)
            {
                this.aryResumeList.Clear();
                return;
            }

            clsResume remove_resume;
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
                    clsResume resume = new clsResume();
                    resume.filepath = file;
                    resume.resume_sec = sec;
                    this.aryResumeList.Add(resume);
                }

                // リストを再作成する 
                this.lstResumeFiles.BeginUpdate();
                this.lstResumeFiles.Items.Clear();
                foreach (clsResume item in this.aryResumeList.ToArray())
                {
                    string[] strs = { item.filepath, "なし" };

                    // A second count of zero or less is shown as "なし", so saving 0 keeps the file
                    // listed but marks it as having no resume point.
                    if (item.resume_sec > 0)
                    {
                        strs[1] = CommonMethod.sec2time(item.resume_sec);
                    }

                    // Each entry is inserted at the top, so the view shows the newest entry first
                    // while aryResumeList keeps the oldest first.
                    this.lstResumeFiles.Items.Insert(0, new ListViewItem(strs));
                }
                this.lstResumeFiles.EndUpdate();
            }
        }

        // 特定のファイルのレジューム情報を探す
        private clsResume searchResume(string file)
        {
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

        internal int searchResumeSecond(string file)
        {
            clsResume item = searchResume(file);
            if (item != null)
            {
                return item.resume_sec;
            }

            return 0;
        }

        internal string getLastResumeFile(int mode)
        {
            lock (aryResumeList)
            {
                // Walks from the end, so the most recently saved entry that has a positive resume
                // second is returned first.
                for (int i = aryResumeList.Count - 1; i >= 0; i--)
                {
                    clsResume item = (clsResume)aryResumeList[i];
                    if (item.resume_sec > 0)
                    {
                        switch (mode)
                        {
                            case 1 :
                                // file のみ
                                if (item.filepath.IndexOf("::") <= 0)
                                {
                                    if (System.IO.File.Exists(item.filepath)) return item.filepath;
                                    // A plain file that no longer exists has its resume point
                                    // zeroed, so later searches skip it, but the entry itself
                                    // stays in the list.
                                    item.resume_sec = 0;
                                }
                                break;

                            case 2 :
                                // capture のみ
                                if (item.filepath.IndexOf("::") > 0) return item.filepath;
                                break;

                            // Any mode other than 1 or 2 returns the newest entry with a resume
                            // point, whether file or capture.
                            default:
                                return item.filepath;
                        }
                    }
                }
            }
            return "";
        }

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

        private void lstResumeFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            string path = selectedListResumeFile();

            // Resume from the list is only offered when reading local files, the selected file
            // exists on disk, and it is not the one currently playing.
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
                if (this.lstResumeFiles.SelectedItems.Count > 0)
                {
                    // An empty path here means the selected entry's file is missing, since
                    // selectedListResumeFile returns "" for paths that do not exist.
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

        private void btnResume_Click(object sender, EventArgs e)
        {
            this.resume_file = selectedListResumeFile();
            if (this.resume_file != "")
            {
                this.btnOk.PerformClick();
            }
            else
            {
                // The file vanished between selection and click, so the buttons and message are
                // refreshed instead of closing the dialog.
                lstResumeFiles_SelectedIndexChanged(null, null);
            }
        }

        private void btnResumeDelete_Click(object sender, EventArgs e)
        {
            this.resume_file = selectedListResumeFile();
            if (this.resume_file != "")
            {
                    // Saving with 0 seconds removes the old entry and re-adds it with no resume
                    // point, so it is re-listed as "なし" rather than removed.
                    saveResume(this.resume_file, 0);
                    this.resume_file = "";
            }
            lstResumeFiles_SelectedIndexChanged(null, null);
        }

        private void lstResumeFiles_DoubleClick(object sender, EventArgs e)
        {
            // Re-evaluates the buttons first so a double-click on a missing or playing file does
            // not start playback.
            lstResumeFiles_SelectedIndexChanged(null, null);
            if(btnResume.Enabled){ 
                btnResume.PerformClick();//リストダブルクリックでレジューム再生
            }
        }

        private string selectedListResumeFile()
        {
            foreach (ListViewItem item in this.lstResumeFiles.SelectedItems)
            {
                string path = item.SubItems[0].Text;
                // Returns the first selected path that exists, skipping selected entries whose
                // files are gone.
                if (File.Exists(path)) return path;
            }

            return "";
        }

        // 拡張子関連付け

        private void btnAddExtension_Click(object sender, EventArgs e)
        {
            // Keys are stored lower-case, so adding ".TS" and ".ts" updates the same entry.
            this.hshExtension[txtExtension.Text.ToLower()] = cmbExtensionType.SelectedItem.ToString();
            updateExtensionList();
        }

        private void btnDelExtension_Click(object sender, EventArgs e)
        {
            if (this.lstExtension.SelectedItems.Count > 0)
            {
                ExtensionControl.DeleteExtension(this.getSelectedExtension());
                // Removes the row from the view only; the entry in hshExtension is not removed
                // here.
                this.lstExtension.SelectedItems[0].Remove();
                this.updateExtensionButton();
                this.updateExtensionButtons();
            }
        }

        private void lstExtension_SelectedIndexChanged(object sender, EventArgs e)
        {
            string extension = getSelectedExtension();
            this.txtExtension.Text = extension;
            this.updateExtensionButton();
            this.updateExtensionButtons();

            // 扱い情報を引っ張ってきて、必要なら下段のコントロールを変更する

            // iniファイル
            string inipath = ExtensionControl.FindAssociatedExecutableIni(extension);
            this.txtExtensionIni.Text = inipath;
            this.ofdExtensionIni.FileName = inipath;

            string type = this.getExtensionType(extension).ToString();

            // 拡張子タイプ
            for (int i = 0; i < this.cmbExtensionType.Items.Count; i++)
            {
                if (cmbExtensionType.Items[i].ToString() == type)
                {
                    this.cmbExtensionType.SelectedIndex = i;
                    // Stops at the first combo item whose text matches the type name; if none
                    // matches, the previous selection is left as is.
                    return;
                }
            }
        }

        private void txtExtension_TextChanged(object sender, EventArgs e)
        {
            string str = this.txtExtension.Text;
            // Only text beginning with "." can be added, so a bare "ts" or "x.ts" disables the add
            // button.
            if (str.IndexOf(".") != 0)
            {
                // 'はじまりではない
                this.btnAddExtension.Enabled = false;
            }
            else
            {
                this.btnAddExtension.Enabled = true;
            }

            // Runs after the enable rule above and sets Enabled again, so its result is what
            // remains.
            this.updateExtensionButton();

            return;
        }

        private void updateExtensionList()
        {
            string extension = getSelectedExtension();

            lstExtension.BeginUpdate();
            lstExtension.Items.Clear();
            foreach(string key in this.hshExtension.Keys)
            {
                string[] data = { key, this.hshExtension[key].ToString() };
                ListViewItem item = new ListViewItem(data);
                lstExtension.Items.Add(item);

                if (extension == item.SubItems[0].Text) item.Selected = true;
            }
            lstExtension.EndUpdate();
            
        }

        private void updateExtensionButton()
        {
            string extension = txtExtension.Text;
            // ".ts" is fixed: while it is selected in the list, it can be neither added nor
            // changed.
            if (getSelectedExtension() == ".ts")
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
                btnAddExtension.Enabled = true;
            }

        }

        private void updateExtensionButtons()
        {
            bool selected = (this.lstExtension.SelectedItems.Count > 0);

            grpEntryExtension.Enabled = selected;

            if (selected)
            {        
                bool assoc = ExtensionControl.IsAssociatedExecutable(getSelectedExtension(), System.Windows.Forms.Application.ExecutablePath);
                this.btnEntryExtension.Enabled = !assoc;
                this.btnDeleteEntryExtension.Enabled = assoc;
            }

            // ".ts" cannot be deleted from the list.
            this.btnDelExtension.Enabled = (selected && (getSelectedExtension() != ".ts"));
        }

        private void btnExtensionIni_Click(object sender, EventArgs e)
        {
            if (this.txtExtensionIni.Text == "")
            {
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
            // An ini path that does not exist on disk is registered as empty rather than passed
            // through.
            if (File.Exists(this.txtExtensionIni.Text)) inipath=this.txtExtensionIni.Text;
            ExtensionControl.EntryExtension(getSelectedExtension(), inipath ,"mpeg2ts", "open", "mpeg2ts送信", -1);
            this.updateExtensionButtons();
        }

        private void btnDeleteEntryExtension_Click(object sender, EventArgs e)
        {
            ExtensionControl.DeleteExtension(getSelectedExtension());
            this.updateExtensionButtons();
        }

        private string getSelectedExtension()
        {
            if (this.lstExtension.SelectedItems.Count>0)
            {
                ListViewItem item = this.lstExtension.SelectedItems[0];
                string str = item.SubItems[0].Text.ToString();
                return str;
            }

            return "";
        }

        #region 録画中だったらresumeするための
        /// <summary>
        /// Pairs a file path with a resume position in seconds, so a file still being recorded can
        /// be processed later.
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

        internal enum ExtensionType
        {
            /// <summary>
            /// NONE is the first member, so an unset ExtensionType defaults to it.
            /// </summary>
            NONE,
            MPEG2TS,
            SJIS_TEXT,
            UTF8_TEXT,
        }

        #endregion

        internal ExtensionType getExtensionType(string extension)
        {
            // Accepts a full file name or path and reduces it to its extension, which includes the
            // leading dot; keys added from the dialog are lower-case, but no case change happens
            // here.
            extension = Path.GetExtension(extension);
            if (this.hshExtension.ContainsKey(extension))
            {
                string typestr = this.hshExtension[extension].ToString();
                // Matches the stored type text against enum names; an unknown text falls back to
                // NONE.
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

            // Clicking a new column always starts ascending; clicking the same column again flips
            // the order.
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
            ServerFileForm.ListViewItemComparer lvwItemComparer = new ServerFileForm.ListViewItemComparer(e.Column);
            lstServiceName.ListViewItemSorter = lvwItemComparer;

            //ListViewItemSorterプロパティにComparerを指定s
            lstServiceName.Sort();
            lstServiceName.EndUpdate();
            lstServiceName.Visible = true;
        }

        private void btnServiceImport_Click(object sender, EventArgs e)
        {
            if (this.ofdServiceImport.ShowDialog() == DialogResult.OK)
            {
                foreach (string filepath in this.ofdServiceImport.FileNames)
                {
                    string sepa = ",";
                    // index holds the name, service id, network id and ts id columns, in that
                    // order, for each supported file format.
                    int[] index = { -1, -1, -1, -1};
                    // must_index is the least number of fields a row needs; it stays -1 for
                    // unknown formats, which are then skipped.
                    int must_index = -1;

                    switch (Path.GetExtension(filepath).ToLower())
                    {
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
                            sepa = "\t";
                            // chset5.txt is matched by exact name before the ".chset2.txt" check
                            // below.
                            if (Path.GetFileName(filepath).ToLower() == "chset5.txt")
                            {
                                index[0] = 0;
                                index[1] = 4;
                                index[2] = 2;
                                index[3] = 3;
                                must_index = 5;
                                break;
                            }
                            // Strips ".txt" to look at the inner extension, e.g. "foo.chset2.txt"
                            // becomes "foo.chset2", whose extension is ".chset2".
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
                // Saved and redisplayed once after all selected files are read, including files
                // that were skipped.
                saveServiceName();
                makeServiceList();
            }

            return;
        }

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
                    // Rows with too few fields, an empty name, or a non-numeric id are silently
                    // skipped.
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
                                        // Keys look like ",si,ni,ts", e.g. ",1024,32736,32736",
                                        // matching the key built in getServiceName; a later row
                                        // with the same ids overwrites the earlier name.
                                        this.hshServiceName[string.Concat(",", si, ",", ni, ",", ti)] = strArry[0];
                                        // The service-only table keeps the last name seen for a
                                        // service id, used when the full key is missing.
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
                CommonLog.show_error("サービス名のインポートに失敗しました。", ex);
            }
        }

        private void saveServiceName()
        {
            StreamWriter sw = new StreamWriter(service_csv, false, Encoding.GetEncoding("shift_jis"));
            string[] sepa = { "," };
            string[] strArry;
            foreach (string str in this.hshServiceName.Keys)
            {
                strArry = str.Split(sepa, StringSplitOptions.None);
                if (strArry.Length >= 4)
                {
                    // Writes name followed by the key and a trailing comma, e.g.
                    // "NHK,1024,32736,32736,".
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
                strArry = str.Split(sepa, StringSplitOptions.None);
                if (strArry.Length >= 4)
                {
                    strArry[0] = this.hshServiceName[str].ToString();
                    for (int i=1; i<4; i++)
                    {
                        // Left-pads each id to 6 characters so the text sort of the list orders
                        // them numerically, e.g. "1024" becomes "  1024".
                        for (int j =strArry[i].Length;j<6; j++)
                        {
                            strArry[i] = " " + strArry[i];
                        }
                    }
                    ListViewItem item = new ListViewItem(strArry);
                    this.lstServiceName.Items.Add(item);
                }
            }

            //ListViewItemSorterを作成
            ServerFileForm.ListViewItemComparer lvwItemComparer = new ServerFileForm.ListViewItemComparer(0);
            lstServiceName.ListViewItemSorter = lvwItemComparer;
            lstServiceName.Sorting = SortOrder.Ascending;
            lstServiceName.Sort();
            lstServiceName.EndUpdate();
        }

        internal string getServiceName(int service_id, int network_id, int ts_id, bool is_1seg)
        {
            string name = ",";
            name += service_id + "," +network_id+ "," + ts_id;
            // Lookup order is the exact service, network and ts id triple, then the service id
            // alone, then a generated name from the service id.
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

        private void btnServiceReset_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("サービス名情報をリセットします。\r\nよろしいですか？", "削除確認", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.hshServiceName.Clear();
                this.hshServiceNameOnlyService.Clear();
                this.lstServiceName.Items.Clear();
                try
                {
                    // A failed delete, such as a missing file, is ignored; the in-memory tables
                    // are cleared either way.
                    File.Delete(this.service_csv);
                }
                catch
                {

                }
            }
        }

        // 読込・送信方法の選択

        internal TsReader.SendTotType send_tot_type = TsReader.SendTotType.NO_CHANGE;
        internal bool change_form = false;

        private void rdbFile_CheckedChanged(object sender, EventArgs e) { read_type = 0; }
        private void rdbServer_CheckedChanged(object sender, EventArgs e) { read_type = 1; }
        private void rdbUDP_CheckedChanged(object sender, EventArgs e) { send_type = 0; }
        private void rdbBonDriverTCP_CheckedChanged(object sender, EventArgs e) { send_type = 1; }
        private void rdbBonDriverPipe_CheckedChanged(object sender, EventArgs e) { send_type = 2; }
        private void rdbFileWrite_CheckedChanged(object sender, EventArgs e) { send_type = 3; }
        private void rdbSendTotType_NoChange_CheckedChanged(object sender, EventArgs e) { send_tot_type = TsReader.SendTotType.NO_CHANGE; }
        private void rdbSendTotType_NoSend_CheckedChanged(object sender, EventArgs e) { send_tot_type = TsReader.SendTotType.NO_SEND; }
        private void rdbSendTotType_Change2Pctime_CheckedChanged(object sender, EventArgs e) { send_tot_type = TsReader.SendTotType.CHANGE_TOT_PC_TIME; }
        private void rdbServer2Client_CheckedChanged(object sender, EventArgs e) { }
        private void rdbServer2Direct_CheckedChanged(object sender, EventArgs e) { }

        internal void saveSetting() { }
        private void btnOk_Click(object sender, EventArgs e) { }
        private void btnCancel_Click(object sender, EventArgs e) { }
        private void btnEasyMode_Click(object sender, EventArgs e) { }
        private void SettingForm_Shown(object sender, EventArgs e) { }
        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e) { }
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) { }
        private void nudSeekbarSecond_ValueChanged(object sender, EventArgs e) { }
        private void btnBWTHelper_Click(object sender, EventArgs e) { }
        private void btnSelectViewPipe_Click(object sender, EventArgs e) { }
        private void btnSelectViewTcp_Click(object sender, EventArgs e) { }
        private void btnSelectViewUdp_Click(object sender, EventArgs e) { }
        private void btnGetWindowRect_Click(object sender, EventArgs e) { }
        private void btnAddEvent_Click(object sender, EventArgs e) { }
        private void btnDelEvent_Click(object sender, EventArgs e) { }
        private void btnUpdateEvent_Click(object sender, EventArgs e) { }
        private void cmbApp_SelectedIndexChanged(object sender, EventArgs e) { }
        private void lstEventKeys_SelectedIndexChanged(object sender, EventArgs e) { }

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
