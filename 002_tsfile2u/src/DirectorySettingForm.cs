/*
 * A modal dialog for adding or editing one root directory entry: a folder path, an alias shown to
 * clients, and whether subdirectories are allowed. The constructor fills the fields from an
 * existing entry, if one is given. Any close with an OK result runs the checks in FormClosing: the
 * folder must exist, and the alias must not belong to another registered entry. When a check
 * fails, the close is vetoed. When both pass, root_dir is replaced by a newly built entry, which
 * is what the dialog exposes after it closes.
 */
using System;
using System.Windows.Forms;

namespace tsfile2u
{
    public partial class DirectorySettingForm : Form
    {
        TsServerRootDirectory clsRootDir;
        internal TsRootDirectory root_dir;
        internal DirectorySettingForm(ServerForm form,TsServerRootDirectory root_container,TsRootDirectory root_dir)
        {
            InitializeComponent();
            // Left edges are aligned and the dialog is centred vertically on the parent form; for
            // example, a parent at Y=100 with height 400 and a dialog 180 high gives Y = 100 + 110
            // = 210.
            this.Location = new System.Drawing.Point(form.Location.X, form.Location.Y + (form.Height - this.Height)/2 );
            clsRootDir = root_container;
            this.root_dir = root_dir;
            // A null entry means a new registration, so every field starts empty and unchecked.
            if (this.root_dir != null)
            {
                folderBrowserDialog1.SelectedPath = this.root_dir.path;
                txtDirectory.Text = this.root_dir.path;
                txtAlias.Text = this.root_dir.alias;
                chkAcceptSubDirectory.Checked = this.root_dir.AcceptSubDirectory;  
            }
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            if( folderBrowserDialog1.ShowDialog() == DialogResult.OK )
            {
                txtDirectory.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// btnOk has DialogResult.OK, so any click closes the dialog; the entry is checked when that
        /// close begins (Mono raises FormClosing before the button's Click), and this flag lets
        /// FormClosing veto the close when the check fails. It is cleared after each use.
        /// </summary>
        private bool cancel_close=false;
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!System.IO.Directory.Exists(txtDirectory.Text))
            {
                MessageBox.Show("ディレクトリが存在しません。");
                txtDirectory.Focus();
                txtDirectory.Select(0, txtDirectory.Text.Length);
                cancel_close = true;
                return;
            }
            TsRootDirectory tmp_dir = new TsRootDirectory(txtDirectory.Text, chkAcceptSubDirectory.Checked, txtAlias.Text, null);
            // The lookup uses the alias as held by the constructed entry, not the raw text box
            // value.
            TsRootDirectory equal_dir = clsRootDir.searchRootDir(tmp_dir.alias);
            // A match with the entry being edited is allowed, so saving an entry under its own
            // alias succeeds.
            if (equal_dir != null && equal_dir != this.root_dir)
            {
                MessageBox.Show("登録済みフォルダと同じ名前のフォルダは登録できません。");
                txtAlias.Focus();
                txtAlias.Select(0, txtAlias.Text.Length);
                cancel_close = true;
                return;
            }
            // A new object replaces the reference; the entry passed to the constructor is left
            // unmodified.
            this.root_dir = tmp_dir;
        }

        private void DirectorySettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close is validated; Cancel leaves cancel_close false, so the close always
            // goes through.
            if (DialogResult == DialogResult.OK) btnOk_Click(sender, e);
            e.Cancel = cancel_close;
            cancel_close = false;
        }
    }
}
