/*
 * Keeps a playlist of TS files in aryPlayList and shows it in a ListView that is rebuilt from that
 * list. playListNextIndex is a cursor: getNextFile hands out the entry at the cursor and moves
 * past it, so the playing entry sits at cursor minus one. The playback buttons and double-click
 * only move the cursor and then ask ClientForm to open the next file. Window layout is copied from
 * SettingForm on show and written back on hide; closing only hides the form. Changes to the list
 * are made under a lock on aryPlayList.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;

namespace tsfile2u {

    public partial class PlayListForm : Form {

        /// <summary>
        /// Index of the entry getNextFile returns next. After item 3 starts playing it holds 4.
        /// </summary>
        private int playListNextIndex;
        readonly private ArrayList aryPlayList = new ArrayList();

        ClientForm clientForm;
        SettingForm settingForm;
        ListViewItem lviLastSelectedItem;
        /// <summary>
        /// Entry last handed out by getNextFile and drawn in bold; null when nothing from the list
        /// is playing.
        /// </summary>
        ClassTsFilePlayListData now_plaing_file;
        ToolTip ToolTip1;

        /// <summary>
        /// While false, updateList does nothing and FormClosing lets the close go ahead.
        /// </summary>
        bool is_shown = false;
        internal bool IsShown { get { return is_shown; } }
        /// <summary>
        /// Set once copySetting has run, so hideForm writes layout back only after it was first
        /// read from SettingForm.
        /// </summary>
        bool load_setting = false;

        public PlayListForm(ClientForm form, SettingForm settingForm) {
            InitializeComponent();
            this.clientForm = form;
            this.settingForm = settingForm;
            // The designer size becomes the smallest size the user can drag the window to.
            this.MinimumSize = new Size(this.Width, this.Height);


            //描写がちらつくのを防止するため
            //DataGridView.DoubleBuffered プロパティを trueにする
            Type dgvType = typeof(DataGridView);
            PropertyInfo dgvPropertyInfo = dgvType.GetProperty(
                "DoubleBuffered",
                BindingFlags.Instance | BindingFlags.NonPublic);
            dgvPropertyInfo.SetValue(this.lstPlayList, true, null);
        }

        private void PlayListForm_Load(object sender, EventArgs e) {
            //ツールチップ作成
            ToolTip1 = new ToolTip();
            // Delays are in milliseconds.
            ToolTip1.InitialDelay = 2000;
            ToolTip1.ReshowDelay = 1000;
            ToolTip1.AutoPopDelay = 10000;
            ToolTip1.ShowAlways = true;
            ToolTip1.SetToolTip(this.btnFrontFile, "現在再生中の一つ前のファイルを再生");
            ToolTip1.SetToolTip(this.btnNextFile, "現在再生中の一つ後のファイルを再生");
            ToolTip1.SetToolTip(this.btnPlayStart, "リストを最初から再生");
        }

        private void PlayListForm_FormClosing(object sender, FormClosingEventArgs e) {
            // While shown, a close request becomes a hide, so the instance and its playlist stay
            // alive.
            if (is_shown) {
                hideForm();
                e.Cancel = true;
            }
        }

        internal void showForm() {
            // Must be set before updateList, which returns early while the form counts as hidden.
            is_shown = true;
            copySetting();
            // Keeps the full-path column hidden; changeListColor still reads its text.
            FullPathColumn.Width = 0;

            updateList();
            this.Show();
        }

        private void copySetting() {
            this.Location = settingForm.PlayListFormPosition;
            // Max with MinimumSize stops a stored small or zero size from shrinking the form below
            // its designer size.
            this.Size = new Size(Math.Max(settingForm.PlayListFormWidth, this.MinimumSize.Width), Math.Max(settingForm.PlayListFormHeight, this.MinimumSize.Height));
            NameColmun.Width = settingForm.PlayListNameColumn;
            DateColumn.Width = settingForm.PlayListDateColumn;
            SizeColumn.Width = settingForm.PlayListSizeColumn;
            TimeColumn.Width = settingForm.PlayListTimeColumn;

            load_setting = true;
            System.Diagnostics.Debug.WriteLine("playlistformsetting copied ");
        }

        internal void hideForm() {
            if (load_setting) {
                settingForm.PlayListFormPosition = this.Location;
                settingForm.PlayListFormWidth = this.Size.Width;
                settingForm.PlayListFormHeight = this.Size.Height;
                settingForm.PlayListNameColumn = NameColmun.Width;
                settingForm.PlayListDateColumn = DateColumn.Width;
                settingForm.PlayListSizeColumn = SizeColumn.Width;
                settingForm.PlayListTimeColumn = TimeColumn.Width;
                System.Diagnostics.Debug.WriteLine("playlistformsetting saved ");
            }
            this.Hide();
            is_shown = false;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            hideForm();
        }

        #region p/l
        internal void loopToTop() {
            playListNextIndex = 0;
        }
        internal void resetPlayList() {
            lock (aryPlayList) {
                aryPlayList.Clear();
                // stopPlayList clears the playing entry, sets the cursor to 0 and redraws.
                stopPlayList();
            }
        }
        internal void stopPlayList() {
            now_plaing_file = null;
            loopToTop();
            updateList();
        }

        /// <summary>
        /// Returns how many entries were added. TS files are added directly; SJIS or UTF-8 text
        /// files are read line by line, each line taken as a path. Files of other types are skipped
        /// without any message. Failed names are gathered into one message box at the end. The form
        /// is disabled meanwhile, and DoEvents lets the visible list repaint after each addition.
        /// </summary>
        internal int addPlayList(string[] files) {
            int ret = 0;
            lock (aryPlayList) {
                string add_failed_string = "";
                this.Enabled = false;
                foreach (string file in files) {
                    switch (settingForm.getExtensionType(file)) {
                        case SettingForm.ExtensionType.MPEG2TS:
                            if (addPlayListTs(file)) {
                                if (IsShown) {
                                    updateList();
                                    Application.DoEvents();
                                }
                                ret++;
                            }
                            else {
                                add_failed_string += "\r\n" + file;
                            }
                            continue;
                        case SettingForm.ExtensionType.SJIS_TEXT:
                        case SettingForm.ExtensionType.UTF8_TEXT:
                            //ロード
                            FileInfo fi = new FileInfo(file);
                            // Missing text files, or ones of 100 KiB and more, are skipped with no
                            // error message.
                            if (fi.Exists && fi.Length < 1024 * 100) {
                                //文字コード指定
                                Encoding enc = Encoding.GetEncoding(932);
                                switch (settingForm.getExtensionType(file)) {
                                    case SettingForm.ExtensionType.SJIS_TEXT:
                                        enc = Encoding.GetEncoding(932);
                                        break;
                                    case SettingForm.ExtensionType.UTF8_TEXT:
                                        enc = Encoding.UTF8;
                                        break;
                                }

                                int retTxt = 0;
                                string retErrMsg = "";
                                StreamReader fs = new StreamReader(file, enc);
                                while (fs.Peek() > -1) {
                                    string filepath = fs.ReadLine();
                                    if (addPlayListTs(filepath)) {
                                        if (IsShown) {
                                            updateList();
                                            Application.DoEvents();
                                        }
                                        retTxt++;
                                    }
                                    else {
                                        retErrMsg += "\r\n" + filepath;
                                    }
                                }
                                fs.Close();
                                ret += retTxt;
                                // When no line of a text file worked, the text file's own name is
                                // reported instead of its lines. Example: three lines with two
                                // valid paths add 2 to ret and report only the bad line.
                                if(retTxt==0){
                                add_failed_string += "\r\n" + file;
                                } else {
                                    add_failed_string += retErrMsg;
                                }
                            }
                            continue;
                    }
                }
                if (add_failed_string.Length > 0) {
                    MessageBox.Show("ファイルを開けませんでした。\r\nmpeg2tsファイルではない可能性があります。" + add_failed_string);
                }
                this.Enabled = true;
            }
            return ret;
        }
        bool addPlayListTs(string tsfile_path) {
            // A single-NUL path is refused up front.
            if (tsfile_path == "\0") return false;
            lock (aryPlayList) {

                // The type is checked again because paths read from a text file have not been
                // filtered yet.
                switch (settingForm.getExtensionType(tsfile_path)) {
                    case SettingForm.ExtensionType.MPEG2TS:
                        ClassTsFilePlayListData tsfile_path_save_data = new ClassTsFilePlayListData(tsfile_path);
                        // Entries whose getMovieTime returns null are not added, and the caller
                        // reports them as failures.
                        if (tsfile_path_save_data.getMovieTime() != null) {
                            aryPlayList.Add(tsfile_path_save_data);
                            return true;
                        }
                        break;
                }
            }
            return false;
        }
        void removePlayList(int index) {
            lock (aryPlayList) {
                // Removing an entry before the cursor pulls the cursor back so it still points at
                // the same next entry: with the cursor at 3, removing item 1 gives 2.
                if (index < playListNextIndex) {
                    playListNextIndex--;
                }
                if (index < aryPlayList.Count) {
                    aryPlayList.RemoveAt(index);
                }
            }
        }
        void replacePlayList(int index1, int index2) {
            lock (aryPlayList) {
                // The swap happens only when both indexes are in range.
                if (aryPlayList.Count > index1 && aryPlayList.Count > index2 && index1 >= 0 && index2 >= 0) {
                    object temp;
                    temp = aryPlayList[index1];
                    aryPlayList[index1] = aryPlayList[index2];
                    aryPlayList[index2] = temp;
                }

                //再生済みindexの调整
                if ((index1 == playListNextIndex && index2 == playListNextIndex - 1) ||
                    (index2 == playListNextIndex && index1 == playListNextIndex - 1)
                    ) {
                    // The playing entry and the next one swapped places, so the cursor moves up to
                    // stay just past the playing entry. Cursor 3, swapping 2 and 3: playing moves
                    // to 3, cursor becomes 4.
                    playListNextIndex++;
                }
                else if ((index1 == playListNextIndex - 2 && index2 == playListNextIndex - 1) ||
                    (index2 == playListNextIndex - 2 && index1 == playListNextIndex - 1)
                    ) {
                    // The playing entry moved up one row, so the cursor follows. Cursor 3,
                    // swapping 1 and 2: playing moves to 1, cursor becomes 2 and the displaced
                    // entry is next.
                    playListNextIndex--;
                }
            }
        }


        internal string getNextFile() {
            lock (aryPlayList) {

                // Entries whose movie time now reads null are removed at the cursor; that index is
                // not below the cursor, so the cursor stays and the loop checks the entry that
                // slid into place. Monitor locks are re-entrant, so removePlayList can take the
                // lock again.
                while (playListNextIndex < aryPlayList.Count) {
                    ClassTsFilePlayListData pfpd = (ClassTsFilePlayListData)aryPlayList[playListNextIndex];
                    if (pfpd.getMovieTime() != null) {
                        playListNextIndex++;

                        now_plaing_file = pfpd;
                        updateList();
                        return pfpd.FullName;
                    }
                    removePlayList(playListNextIndex);
                }
                // At the end of the list the cursor goes back to 0 and an empty string tells the
                // caller nothing is left.
                playListNextIndex = 0;
            }
            now_plaing_file = null;
            updateList();
            return "";
        }

        internal int Count {
            get {
                return aryPlayList.Count;
            }
        }
        internal bool HasNextFile {
            get {
                // True while the cursor still points inside the list.
                return aryPlayList.Count > playListNextIndex;
            }
        }
        #endregion

        private void lstPlayList_DragDrop(object sender, DragEventArgs e) {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            addPlayList(files);
        }
        private void lstPlayList_DragEnter(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                // Copy is the only effect accepted, and only for file drops.
                e.Effect = DragDropEffects.Copy;
            }
            else {
                e.Effect = DragDropEffects.None;
            }
        }

        private void updateList() {
            if (!IsShown) return;

            // BeginUpdate and EndUpdate hold off repainting while every row is cleared and added
            // back.
            lstPlayList.BeginUpdate();

            // The row selected before the rebuild is selected again.
            ListViewItem last_selected = lviLastSelectedItem;
            lstPlayList.Items.Clear();
            lviLastSelectedItem = null;

            bool is_selected = false;
            ClassTsFilePlayListData[] pfpds = (ClassTsFilePlayListData[])aryPlayList.ToArray(typeof(ClassTsFilePlayListData));
            foreach (var pfpd in pfpds) {
                ListViewItem lvi = pfpd.getListViewItem();
                lstPlayList.Items.Add(lvi);
                if (last_selected == lvi) {
                    lvi.Selected = true;
                    is_selected = true;
                }
                // Each row is coloured after it is added, since changeListColor looks rows up by
                // index.
                changeListColor(lvi.Index);
            }

            lstPlayList.EndUpdate();

            updateFileButton();
            btnClear.Enabled = lstPlayList.Items.Count > 0;

            if (!is_selected) {
                // With nothing selected again, the handler is called directly so it clears the row
                // buttons.
                lstPlayList_SelectedIndexChanged(null, null);
            }
        }

        private void lstPlayList_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                // The previously selected row is repainted as unselected; an exception from a row
                // that is gone is ignored.
                if (lviLastSelectedItem != null) {
                    changeListColor(lviLastSelectedItem.Index);
                }
            }
            catch {
            }
            if (lstPlayList.SelectedItems.Count > 0) {
                int index = lstPlayList.SelectedItems[0].Index;
                changeListColor(index);
                btnDelFile.Enabled = true;
                // Up is disabled on the first row and Down on the last, matching the range check
                // in replacePlayList.
                btnUp.Enabled = index > 0;
                btnDown.Enabled = index < aryPlayList.Count - 1;
            }
            else {
                btnDelFile.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
        }

        /// <summary>
        /// Draws selection by hand through BackColor and ForeColor, bolds the playing entry, and
        /// turns the text red when settingForm.searchResumeSecond returns a positive value for the
        /// row's full path. Exceptions while painting are swallowed.
        /// </summary>
        private void changeListColor(int index) {
            if (index < 0 || lstPlayList.Items.Count <= index) return;
            ListViewItem lvi = lstPlayList.Items[index];
            try {
                string path = lvi.SubItems[FullPathColumn.Index].Text;
                System.Diagnostics.Debug.WriteLine(path);
                Color fore = lstPlayList.ForeColor;
                if (lvi.Selected) {
                    // Remembers the painted row so the next selection change can repaint it back
                    // to normal.
                    lviLastSelectedItem = lvi;
                    lvi.BackColor = SystemColors.Highlight;
                    fore = SystemColors.HighlightText;
                } else {
                    lvi.BackColor = lstPlayList.BackColor;
                }

                if (now_plaing_file!=null && now_plaing_file.getListViewItem() == lvi) {
                    lvi.Font = new Font(lvi.Font, FontStyle.Bold);
                }else{
                    lvi.Font = new Font(lvi.Font, FontStyle.Regular);
                }


                int resume_sec = settingForm.searchResumeSecond(path);
                if (resume_sec > 0) {
                    // Red replaces the highlight text colour too, so a selected row with a resume
                    // point still shows red.
                    fore = Color.Red;
                }
                lvi.ForeColor = fore;

            }catch{
            }


            updateFileButton();
        }

        private void btnAddFile_Click(object sender, EventArgs e) {
            if (ofdFile.ShowDialog() == DialogResult.OK) {
                addPlayList(ofdFile.FileNames);
                updateList();
            }
        }
        private void btnDelFile_Click(object sender, EventArgs e) {
            if (lstPlayList.SelectedItems.Count > 0) {
                int index = lstPlayList.SelectedItems[0].Index;
                removePlayList(index);
                updateList();
            }
        }
        private void btnClear_Click(object sender, EventArgs e) {
            resetPlayList();
        }
        private void btnUp_Click(object sender, EventArgs e) {
            if (lstPlayList.SelectedItems.Count > 0) {
                int index = lstPlayList.SelectedItems[0].Index;
                // The button is disabled on the first row, so index minus 1 is not negative here.
                replacePlayList(index, index - 1);
                updateList();
            }
        }
        private void btnDown_Click(object sender, EventArgs e) {
            if (lstPlayList.SelectedItems.Count > 0) {
                int index = lstPlayList.SelectedItems[0].Index;
                replacePlayList(index, index + 1);
                updateList();
            }
        }
        private void btnPlayStart_Click(object sender, EventArgs e) {
            btnPlayStart.Enabled = false;
            // The cursor goes to 0 so ClientForm starts from the first entry.
            loopToTop();
            clientForm.openNextLocalFile();
        }
        private void btnFrontFile_Click(object sender, EventArgs e) {
            btnPlayStart.Enabled = false;
            btnFrontFile.Enabled = false;
            btnNextFile.Enabled = false;
            // Steps back past the playing entry to the one before it: playing item 3 leaves the
            // cursor at 4, so it becomes 2.
            playListNextIndex -= 2;
            clientForm.openNextLocalFile();
        }
        private void btnNextFile_Click(object sender, EventArgs e) {
            btnPlayStart.Enabled = false;
            btnFrontFile.Enabled = false;
            btnNextFile.Enabled = false;
            // The cursor already points just past the playing entry, so no change is needed.
            clientForm.openNextLocalFile();
        }
        private void updateFileButton() {
            bool is_playing = now_plaing_file != null;
            btnPlayStart.Enabled = !is_playing;
            // Previous needs a cursor above 1, meaning at least one entry before the playing one.
            btnFrontFile.Enabled = is_playing && playListNextIndex > 1;
            btnNextFile.Enabled = is_playing && playListNextIndex >= 0 && playListNextIndex < aryPlayList.Count;
            // This second assignment decides the state, so starting also needs a non-empty list.
            btnPlayStart.Enabled = !is_playing && aryPlayList.Count > 0;
            lblPlaing.Visible = is_playing;
        }

        private void lstPlayList_DoubleClick(object sender, EventArgs e) {
            if (lstPlayList.SelectedItems.Count > 0) {
                int index = lstPlayList.SelectedItems[0].Index;
                // Makes the double-clicked row the next entry handed out.
                playListNextIndex = index;
                clientForm.openNextLocalFile();
            }
        }
    }
}
