/*
 * Lets the user browse folders on a connected server and pick one file. serverReader.requestFiles
 * returns listings as newline-separated lines of tab-separated fields, and they are appended to
 * the list one page at a time until a response carries no NEXT line. server_has_next and
 * now_open_dir keep that paging state between calls to openDir. Picking a folder reloads the list
 * from that folder, while picking a file stores its name in selected_file and closes the form.
 * Window geometry and column widths are read from settingForm on construction and written back on
 * closing, and a timer closes the form once the client is no longer connected.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

namespace tsfile2u
{
    public partial class ServerFileForm : Form
    {
        /// <summary>
        /// Name of the chosen file, set only when a file row is confirmed through closeForm; it
        /// stays empty if the form closes any other way.
        /// </summary>
        internal string selected_file = "";
        private SettingForm settingForm;
        private ClientForm client_form;
        private TsServerListener serverReader;
        /// <summary>
        /// Folder whose rows the list currently shows. It starts as null, so the first openDir
        /// always clears the list and resets paging.
        /// </summary>
        private string now_open_dir = null;
        /// <summary>
        /// Column last sorted on. It starts at -1 so that the first header click always counts as a
        /// new column.
        /// </summary>
        private int last_sort_column = -1;
        /// <summary>
        /// True while the server may still have more rows for now_open_dir. openDir does nothing
        /// once this is false, until closeForm sets it back to true before opening another folder.
        /// </summary>
        private bool server_has_next = true;

        public ServerFileForm(ClientForm client_form, SettingForm settingForm)
        {
            InitializeComponent();

            this.client_form = client_form;
            this.serverReader = this.client_form.serverReader;
            this.settingForm = settingForm;
            // Restores the saved geometry. Width and height are raised to MinimumSize, so a saved
            // value of zero or a too-small value still gives a usable window.
            this.Location = this.settingForm.RemoteFileFormPosition;
            this.Size = new Size(Math.Max(this.settingForm.RemoteFileFormWidth, this.MinimumSize.Width)
                , Math.Max(this.settingForm.RemoteFileFormHeight, this.MinimumSize.Height));
            this.NameColmun.Width = this.settingForm.RemoteFileNameColumn;
            this.DateColumn.Width = this.settingForm.RemoteFileDateColumn;
            this.SizeColumn.Width = this.settingForm.RemoteFileSizeColumn;
            this.TimeColumn.Width = this.settingForm.RemoteFileTimeColumn;

            // Loads only the first page here, before the form is shown. ServerFileForm_Shown
            // fetches the remaining pages of the same folder, and they are appended because
            // now_open_dir already matches.
            this.openDir(this.settingForm.last_remote_folder, false);
            // Kept disabled until ServerFileForm_Shown has loaded the remaining pages.
            lstFileList.Enabled = false;
            // The server address is added to the title only while the reader is connected and
            // reports an endpoint.
            if (serverReader.IsConnecting)
            {
                EndPoint remoteEnd = serverReader.RemoteEndPoint;
                if (remoteEnd != null)
                {
                    this.Text += " " + remoteEnd.ToString();
                }
            }
            // DoubleBuffered is a protected Control property, so it is switched on through
            // reflection, which reduces flicker while many rows are added.
            System.Type type = typeof(DataGridView);
            System.Reflection.PropertyInfo pi = type.GetProperty("DoubleBuffered",
                                                                 System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            pi.SetValue(this.lstFileList, true, null);
        }

        private void ServerFileForm_Shown(object sender, EventArgs e)
        {
            this.openDir(settingForm.last_remote_folder, true);
            this.lstFileList.Enabled = true;
        }
        /// <summary>
        /// Loads one folder into the list. A different folder first clears the rows and hides the
        /// resume label; the same folder keeps its rows and appends. With can_loop false only one
        /// page is requested; with true, requests repeat while each response reports more. The form
        /// is disabled and the timer stopped during loading, so no clicks or disconnect checks
        /// interleave with a request.
        /// </summary>
        private void openDir(string dir, bool can_loop)
        {
            // Nothing is left to fetch for the current folder. A caller opening another folder
            // must set server_has_next to true first, as closeForm does.
            if (server_has_next == false)
            {
                return;
            }
            this.Enabled = false;
            timer1.Stop();
            if (now_open_dir != dir)
            {
                lblCanResume.Visible = false;
                this.lstFileList.Items.Clear();
                now_open_dir = dir;
                server_has_next = true;
            }
            do
            {
                server_has_next = addFiles(dir);
            } while (can_loop && server_has_next);
            this.Enabled = true;
            timer1.Start();
        }

        /// <summary>
        /// Requests one page for dir and appends its rows. Returns true only when the response
        /// contains a NEXT line, meaning more pages follow. A line with three or more tab-separated
        /// fields becomes a row of name, date, size and an optional fourth time field. Lines after
        /// NEXT are not read.
        /// </summary>
        private bool addFiles(String dir)
        {
            String fileInfo = serverReader.requestFiles(dir);
            // A missing or empty response ends paging for this folder.
            if (fileInfo == null || fileInfo == "")
            {
                return false;
            }
            String[] ary = fileInfo.Split("\n".ToCharArray());
            if (ary == null || ary.Length <= 0)
            {
                return false;
            }
            String[] file_infos, columns;
            long LongTemp;
            int ImageIndex;
            String WorkString;
            try
            {                
                this.lstFileList.BeginUpdate();
                ListViewItem listItem;
                foreach (String fileItem in ary)
                {
                    file_infos = fileItem.Split("\t".ToCharArray());
                    if (file_infos.Length >= 3)
                    {
                        columns = new String[] {
                        file_infos[0],
                        file_infos[1],
                        file_infos[2], 
                        ""
                        };
                        ImageIndex = 0;
                        WorkString = columns[2].ToString();
                        // A numeric size marks a file and is shown right-aligned to 14 characters
                        // with group separators; under comma grouping, 1234567 becomes 1,234,567
                        // padded with spaces. Any other size text marks a folder entry, which is
                        // padded to the same width and gets a folder icon.
                        if (Int64.TryParse(WorkString, out LongTemp) == true)
                        {
                            columns[2] = string.Format("{0,14:N0}", LongTemp);
                        }
                        else
                        {
                            columns[2] = string.Format("{0,14:D}", WorkString);
                            // Icon indexes follow the imageList1 keys: 0 tsfile, 1 dir, 2 rootdir,
                            // 3 dir_up, 4 rootdir_up. The name :: gets 4, and so does a root entry
                            // that the current path begins with. Any other entry that the current
                            // path begins with gets 3; for example, entry A when the current
                            // folder is A\B.
                            if (columns[0] == "::")
                            {
                                ImageIndex = 4;
                            }
                            else if (columns[2].IndexOf("<ROOT") >= 0)
                            {
                                if (dir.IndexOf(columns[0]) == 0)
                                {
                                    ImageIndex = 4;
                                }
                                else
                                {
                                    ImageIndex = 2;
                                }
                            }
                            else if (dir.IndexOf(columns[0]) == 0)
                            {
                                ImageIndex = 3;
                            }
                            else
                            {
                                ImageIndex = 1;
                            }
                        }
                        if (file_infos.Length >= 4)
                        {
                            columns[3] = file_infos[3];
                        }
                        listItem = new ListViewItem(columns);
                        listItem.ImageIndex = ImageIndex;
                        // Files with a saved resume position greater than zero are drawn in red,
                        // and the legend label is shown.
                        if (settingForm.searchResumeSecond(file_infos[0]) > 0)
                        {
                            listItem.ForeColor = Color.Red;
                            lblCanResume.Visible = true;
                        }
                        this.lstFileList.Items.Add(listItem);
                    }
                    else if (lstFileList.Items.Count == 0 && file_infos.Length > 0)
                    {
                        //現在のフォルダを保持
                        dir = file_infos[0];
                        // Before any row has been added, a line with fewer than three fields names
                        // the current folder. That line also replaces dir, so later icon checks in
                        // this page compare against it. The name :: is shown as the start folder.
                        if (dir == "::")
                        {
                            lblCurrentDir.Text = "[[ スタートフォルダ ]]";
                        }
                        else
                        {
                            lblCurrentDir.Text = dir;
                        }
                    }
                    else if (fileItem == "NEXT")
                    {
                        // Stops reading at NEXT and tells openDir that another page can be
                        // requested.
                        return true;
                    }
                }
            }
            finally
            {
                this.lstFileList.EndUpdate();
                // Lets the window repaint and handle pending messages between pages, because
                // loading runs on the UI thread.
                System.Windows.Forms.Application.DoEvents();

            }
            // The response ended without a NEXT line, so this folder is fully loaded.
            return false;
        }

        //選択したとき
        private void lstFileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The open button is enabled only for a file row; a folder is opened by
            // double-clicking it, which goes through closeForm.
            btnEnter.Enabled = (isSelectedFile() == 1);
        }

        //Enterを押したとき
        private void btnEnter_Click(object sender, EventArgs e)
        {
            closeForm();
        }

        /// <summary>
        /// Acts on the selected row. A file is stored in selected_file and the form closes. A
        /// folder is saved as last_remote_folder and loaded with all its pages while the form stays
        /// open. With nothing selected, the form simply closes.
        /// </summary>
        private void closeForm()
        {
            if (lstFileList.SelectedItems.Count > 0)
            {
                switch (isSelectedFile())
                {
                    case 1:
                        //選択されたファイル名を保持
                        this.selected_file = lstFileList.SelectedItems[0].Text;
                        break;

                    case 0:
                        //選択されたファイル名を保持
                        String dir = lstFileList.SelectedItems[0].Text;
                        settingForm.last_remote_folder = dir;

                        // Turns paging back on, since the previous folder may have ended it;
                        // otherwise openDir would return at once.
                        server_has_next = true;
                        this.openDir(dir, true);
                        return;
                }
            }
            Close();
        }

        #region isSelectedFile()
        /// <summary>
        /// 選択中のアイテムがファイルなら 1
        /// ディレクトリ なら 0
        /// 未選択なら -1
        /// </summary>
        private int isSelectedFile()
        {
            if (lstFileList.SelectedItems.Count <= 0)
            {
                return -1;
            }

            // Undoes the size formatting from addFiles. Trimming the padding and removing commas
            // lets a file size such as "     1,234,567" parse as 1234567, while folder size text
            // does not parse and so gives 0.
            String size_value = lstFileList.SelectedItems[0].SubItems[2].Text.Trim().Replace(",", "");
            long file_size;
            if (Int64.TryParse(size_value, out file_size) == true)
            {
                return 1;
            }

            return 0;
        }

        #endregion

        #region FileListFormClosing()
        private void ServerFileForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopped first so that no further tick calls Close on a form that is already closing.
            timer1.Stop();//タイマー停止
            // Saves exactly what the constructor restores, so the next form opens with the same
            // position, size and column widths.
            this.settingForm.RemoteFileFormPosition = this.Location;
            this.settingForm.RemoteFileFormWidth = this.Size.Width;
            this.settingForm.RemoteFileFormHeight = this.Size.Height;
            this.settingForm.RemoteFileNameColumn = this.NameColmun.Width;
            this.settingForm.RemoteFileDateColumn = this.DateColumn.Width;
            this.settingForm.RemoteFileSizeColumn = this.SizeColumn.Width;
            this.settingForm.RemoteFileTimeColumn = this.TimeColumn.Width;
        }
        #endregion

        /// <summary>
        /// ソート
        /// </summary>
        private void lstFileList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.lstFileList.BeginUpdate();
            //ソート用のクラス
            ServerFileForm.ListViewItemComparer comp = null;
            // A new column clears the arrow marks from every header and starts in ascending order.
            // Clicking the same column again flips between ascending and descending.
            if (this.last_sort_column != e.Column)
            {
                foreach (ColumnHeader ch in lstFileList.Columns)
                {
                    ch.Text = ch.Text.Replace("▲", "");
                    ch.Text = ch.Text.Replace("▼", "");
                }
                this.lstFileList.Sorting = SortOrder.Ascending;
                this.last_sort_column = e.Column;
            }
            else
            {
                switch (this.lstFileList.Sorting)
                {
                    case SortOrder.Ascending:
                        this.lstFileList.Sorting = SortOrder.Descending;
                        break;

                    default:
                        this.lstFileList.Sorting = SortOrder.Ascending;
                        break;
                }
            }

            //ソートに使用するクラスを作成
            {
                // Rows compare by the text of the clicked column, so sizes and times are ordered
                // as text, not as numbers. The comparer's sorting field is set only for descending
                // order.
                comp = new ServerFileForm.ListViewItemComparer(e.Column);

                //見出し行の文言を取得
                ColumnHeader hed = this.lstFileList.Columns[e.Column];

                //見出しの文言から、ソート矢印文字列を取り除く
                hed.Text = hed.Text.Replace("▲", "");
                hed.Text = hed.Text.Replace("▼", "");

                switch (this.lstFileList.Sorting)
                {
                    case SortOrder.Ascending:
                        //見出しの文言に矢印(昇順)を付ける
                        hed.Text += "▲";
                        break;

                    case SortOrder.Descending:
                        comp.sorting = SortOrder.Descending;

                        //見出しの文言に矢印(降順)を付ける
                        hed.Text += "▼";
                        break;
                }

                //ソート用クラスをListViewにセット
                this.lstFileList.ListViewItemSorter = comp;

                //ソート実行
                this.lstFileList.Sort();

                this.lstFileList.EndUpdate();
                this.lstFileList.Visible = true;
            }

        }
        private void lstFileList_DoubleClick(object sender, EventArgs e)
        {
            closeForm();
        }

        /// <summary>
        /// Fires every 500 ms while the form is idle. On disconnect it stops itself, shows the
        /// error once and closes the form.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (client_form.IsConnecting == false)
            {
                timer1.Stop();
                CommonLog.show_error("サーバーとの接続が切断されました。", null);
                Close();
            }
        }

        /// <summary>
        /// ListView のための新しいソート用ロジックを実装します
        /// </summary>
        internal class ListViewItemComparer : IComparer
        {
            /// <summary>比較する列番号</summary>
            private int _column;
            /// <summary>
            /// Left at its default value unless set to Descending, and only Descending changes the
            /// comparison results.
            /// </summary>
            internal SortOrder sorting;
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="col">比較する列番号</param>
            internal ListViewItemComparer(int col)
            {
                _column = col;
            }

            /// <summary>
            /// xがyより小さい時は -1 を返し、 
            /// xがyより大きい時は 1 を返し、 
            /// それ以外は 0 を返します 
            /// </summary>
            /// <param name="x">比較するオブジェクト</param>
            /// <param name="y">比較するオブジェクト</param>
            /// <returns>xとyの大小関係</returns>
            public int Compare(object x, object y)
            {
                //ListViewItemの取得
                ListViewItem itemx = (ListViewItem)x;
                ListViewItem itemy = (ListViewItem)y;


                //結果の返却
                int result = string.Compare(itemx.SubItems[_column].Text, itemy.SubItems[_column].Text);
                // Passing the result through return_result makes descending order reverse every
                // comparison.
                return return_result(result);
            }

            #region return_result
            /// <summary>
            /// 戻り値を修正
            /// </summary>
            private int return_result(int result)
            {
                if (this.sorting == SortOrder.Descending)
                {
                    return -result;
                }
                else
                {
                    return result;
                }
            }
            #endregion
        }
    }
}
