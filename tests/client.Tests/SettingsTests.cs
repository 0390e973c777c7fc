/*
 * Checks SettingForm through its private controls, found by reflection with F for fields and Call
 * for handlers taking a null sender. Each test gets a fresh ini in its own temp folder. Edit hooks
 * Application.Idle once, so the edits and the button click run only after ShowDialog has entered
 * its modal loop, and it returns the dialog's result. Most tests then build a second SettingForm
 * on the same ini to prove what was written. The registry test writes under HKCU and removes its
 * entry in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace tsfile2u
{
    /// <summary>
    /// SettingForm as the settings command uses it: shown, edited, OK or Cancel, and read back by a new SettingForm on the same ini.
    /// </summary>
    public class SettingsTests
    {
        static T F<T>(SettingForm f, string name)
        {
            // The field must be a non-public instance field of SettingForm, and a wrong T throws
            // InvalidCastException.
            return (T)typeof(SettingForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        static void Call(SettingForm f, string name)
        {
            // Handlers take (object, EventArgs). The sender is null and the args are empty.
            typeof(SettingForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
        }

        static string NewIni()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tsfile2u_settings_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Only the folder is made here. The ini file itself is written by the SettingForm
            // constructor, as the first test asserts.
            return Path.Combine(dir, "test.ini");
        }

        static SettingForm Open(string ini)
        {
            SettingForm f = new SettingForm(ini);
            f.Show();
            // Pending messages from Show are processed before the test reads or changes any
            // control.
            Application.DoEvents();
            return f;
        }

        /// <summary>Shows the dialog modally, makes the edits once it waits for the user, then clicks the button.</summary>
        static DialogResult Edit(SettingForm f, Action edit, string button)
        {
            EventHandler idle = null;
            // The handler removes itself first because Idle fires again and again, and the edits
            // must run once. The click sets DialogResult, which ends ShowDialog.
            idle = delegate { Application.Idle -= idle; edit(); F<Button>(f, button).PerformClick(); };
            Application.Idle += idle;
            return f.ShowDialog();
        }

        [Fact]
        public void SettingsOnSeveralTabsSurviveOkAndRestart()
        {
            string ini = NewIni();
            SettingForm f = new SettingForm(ini);
            // The constructor writes the ini at once, before any OK.
            Assert.True(File.Exists(ini));
            DialogResult result = Edit(f, delegate
            {
                F<CheckBox>(f, "chkTopMost").Checked = true;
                F<TextBox>(f, "txtDefaultTitle").Text = "タイトル";
                F<NumericUpDown>(f, "nudSeekbarSecond").Value = 5;
                // rdbServer makes read_type 1, rdbServer2Client makes transfer_via_client true,
                // rdbBonDriverTCP makes send_type 1 and rdbResume2 makes resume_mode 2, all
                // checked after the reload.
                F<RadioButton>(f, "rdbServer").Checked = true;
                F<TextBox>(f, "txtServerAddress").Text = "10.0.0.2";
                F<RadioButton>(f, "rdbServer2Client").Checked = true;
                F<RadioButton>(f, "rdbBonDriverTCP").Checked = true;
                F<CheckBox>(f, "chkPacket188Byte").Checked = false;
                F<RadioButton>(f, "rdbSendTotType_NoSend").Checked = true;
                F<RadioButton>(f, "rdbResume2").Checked = true;
                F<NumericUpDown>(f, "nudResumeCount").Value = 7;
                f.txtViewProgramUdp.Text = "/opt/viewer/TvTest.exe";
                // These values have no control on the dialog, yet OK saves them too.
                f.PlayListFormWidth = 640;
                f.RemoteFileFormPosition = new System.Drawing.Point(30, 40);
                f.last_remote_folder = "録画::sub";
            }, "btnOk");
            Assert.Equal(DialogResult.OK, result);
            // The jump label follows nudSeekbarSecond, so 5 gives "x 5 秒".
            Assert.Equal("x 5 秒", F<Label>(f, "lblShortJump").Text);

            SettingForm g = new SettingForm(ini);
            Assert.True(F<CheckBox>(g, "chkTopMost").Checked);
            Assert.Equal("タイトル", F<TextBox>(g, "txtDefaultTitle").Text);
            Assert.Equal(5, F<NumericUpDown>(g, "nudSeekbarSecond").Value);
            // After a reload the long jump label shows the same seconds, taken from the stored
            // value.
            Assert.Equal("x 5 秒", F<Label>(g, "lblLongJump").Text);
            Assert.Equal("10.0.0.2", F<TextBox>(g, "txtServerAddress").Text);
            Assert.True(g.transfer_via_client);
            Assert.False(F<CheckBox>(g, "chkPacket188Byte").Checked);
            Assert.Equal(7, F<NumericUpDown>(g, "nudResumeCount").Value);
            Assert.Equal("/opt/viewer/TvTest.exe", g.txtViewProgramUdp.Text);
            Assert.Equal(new[] { 1, 1, 2 }, new[] { g.read_type, g.send_type, g.resume_mode });
            Assert.Equal(TsReader.SendTotType.NO_SEND, g.send_tot_type);
            Assert.True(F<RadioButton>(g, "rdbBonDriverTCP").Checked && !F<RadioButton>(g, "rdbUDP").Checked);
            Assert.Equal(640, g.PlayListFormWidth);
            // The name column was never set, so it reads back as 200.
            Assert.Equal(200, g.PlayListNameColumn);
            Assert.Equal(new System.Drawing.Point(30, 40), g.RemoteFileFormPosition);
            Assert.Equal("録画::sub", g.last_remote_folder);
        }

        [Fact]
        public void CancelRestoresTheSavedValues()
        {
            string ini = NewIni();
            SettingForm f = new SettingForm(ini);
            // The first OK stores 1300 for the UDP port.
            Edit(f, delegate { F<NumericUpDown>(f, "nudUdpPort").Value = 1300; }, "btnOk");
            DialogResult result = Edit(f, delegate
            {
                F<NumericUpDown>(f, "nudUdpPort").Value = 1400;
                F<CheckBox>(f, "chkCloseExe").Checked = true;
                F<RadioButton>(f, "rdbBonDriverPipe").Checked = true;
            }, "btnCancel");
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal(1300, F<NumericUpDown>(f, "nudUdpPort").Value);
            Assert.False(F<CheckBox>(f, "chkCloseExe").Checked);
            // send_type stays 0 even though the pipe radio was checked before Cancel.
            Assert.Equal(0, f.send_type);

            SettingForm g = new SettingForm(ini);
            // A new form reads 1300, which shows that Cancel wrote nothing.
            Assert.Equal(1300, F<NumericUpDown>(g, "nudUdpPort").Value);
            Assert.False(F<CheckBox>(g, "chkCloseExe").Checked);
        }

        [Fact]
        public void ExtensionTypesAreLowerCaseStartWithADotAndKeepTs()
        {
            CommonLog.open("settings_test.log", false);
            string ini = NewIni();
            SettingForm f = Open(ini);
            // This tab holds the extension controls.
            F<TabControl>(f, "tabControl1").SelectedTab = F<TabPage>(f, "tabPage6");
            TextBox txt = F<TextBox>(f, "txtExtension");
            Button add = F<Button>(f, "btnAddExtension");
            ComboBox type = F<ComboBox>(f, "cmbExtensionType");
            // The type list offers exactly these three, in this order.
            Assert.Equal(new object[] { "MPEG2TS", "SJIS_TEXT", "UTF8_TEXT" }, type.Items.Cast<object>());

            txt.Text = "m2ts";
            // Add stays disabled until the text starts with a dot.
            Assert.False(add.Enabled);
            txt.Text = ".M2TS";
            Assert.True(add.Enabled);
            // The extension is stored in lower case, which is why its row is found below as
            // ".m2ts".
            Call(f, "btnAddExtension_Click");
            txt.Text = ".Txt";
            type.SelectedItem = "UTF8_TEXT";
            Call(f, "btnAddExtension_Click");
            // The lookup ignores the case of the path's extension, and .ts maps to MPEG2TS.
            Assert.Equal(SettingForm.ExtensionType.MPEG2TS, f.getExtensionType("/a/B.M2TS"));
            Assert.Equal(SettingForm.ExtensionType.MPEG2TS, f.getExtensionType("/a/C.TS"));
            Assert.Equal(SettingForm.ExtensionType.UTF8_TEXT, f.getExtensionType("list.txt"));

            // .ts can be neither changed nor deleted, whichever row is selected
            ListView list = F<ListView>(f, "lstExtension");
            foreach (ListViewItem item in list.Items) item.Selected = (item.Text == ".m2ts");
            txt.Text = ".TS";
            // Typing .TS disables Add even with another row selected, so .ts can never be
            // redefined.
            Assert.False(add.Enabled);
            foreach (ListViewItem item in list.Items) item.Selected = (item.Text == ".ts");
            Call(f, "lstExtension_SelectedIndexChanged");
            // Delete is disabled while the .ts row is selected.
            Assert.False(F<Button>(f, "btnDelExtension").Enabled);

            // deleting .m2ts removes the type, not only the row
            foreach (ListViewItem item in list.Items) item.Selected = (item.Text == ".m2ts");
            Call(f, "btnDelExtension_Click");
            // Once the row is deleted, a lookup of that extension gives NONE.
            Assert.Equal(SettingForm.ExtensionType.NONE, f.getExtensionType("b.m2ts"));

            f.saveSetting();
            SettingForm g = new SettingForm(ini);
            // The order from getExtensions is not relied on, so the list is sorted before
            // comparing.
            Assert.Equal(new[] { ".ts", ".txt" }, Sorted(g.getExtensions()));
            Assert.Equal(SettingForm.ExtensionType.UTF8_TEXT, g.getExtensionType("X.TXT"));
        }

        [Fact]
        public void ResumeListKeepsOrderAndLimit()
        {
            string ini = NewIni();
            SettingForm f = Open(ini);
            // Only two resume entries are kept.
            F<NumericUpDown>(f, "nudResumeCount").Value = 2;
            f.saveResume("/v/a.ts", 10);
            f.saveResume("/v/b.ts", 20);
            f.saveResume("/v/c.ts", 30);
            // The third save pushed out the oldest, a.ts, which now gives 0.
            Assert.Equal(0, f.searchResumeSecond("/v/a.ts"));
            Assert.Equal(2, F<ListView>(f, "lstResumeFiles").Items.Count);
            f.saveResume("/v/b.ts", 25);
            // Saving b.ts again moves it to index 0, the most recent, and updates its second
            // instead of adding a row.
            Assert.Equal("/v/b.ts", f.getLastResumeFile(0));
            f.saveSetting();

            SettingForm g = new SettingForm(ini);
            Assert.Equal("/v/b.ts", g.getLastResumeFile(0));
            // Resume lookup ignores case, so "/V/C.TS" finds c.ts at 30.
            Assert.Equal(30, g.searchResumeSecond("/V/C.TS"));
            Assert.Equal("/v/b.ts", F<ListView>(g, "lstResumeFiles").Items[0].Text);
            F<NumericUpDown>(g, "nudResumeCount").Value = 0;
            // With a limit of 0, a save leaves the list empty, and getLastResumeFile(0) gives "".
            g.saveResume("/v/d.ts", 5);
            Assert.Equal("", g.getLastResumeFile(0));
            Assert.Empty(F<ListView>(g, "lstResumeFiles").Items);
        }

        [Fact]
        public void SendKeysTableIsEditedPerViewerAndKeptInTheIni()
        {
            string ini = NewIni();
            SettingForm f = Open(ini);
            f.txtViewProgramUdp.Text = "/opt/viewer/TvTest.exe";
            F<TabControl>(f, "tabControl1").SelectedTab = F<TabPage>(f, "tpgSendkey");
            ComboBox app = F<ComboBox>(f, "cmbKeySendApp");
            ComboBox ev = F<ComboBox>(f, "cmbEvent");
            ComboBox key = F<ComboBox>(f, "cmbSendKeyCode");
            TabControl tab = F<TabControl>(f, "tabSendCommand");
            ListView list = F<ListView>(f, "lstEventKeys");
            // The app list shows the viewer's file name in lower case.
            Assert.Equal("tvtest.exe", app.SelectedItem);
            // NONE is not offered as an event.
            Assert.DoesNotContain(SEND_KEY_EVENT.NONE, ev.Items.Cast<object>());

            ev.SelectedItem = SEND_KEY_EVENT.PLAY_START;
            key.SelectedItem = Keys.Space;
            F<CheckBox>(f, "chkCtrl").Checked = true;
            // First row: play start sends Ctrl+Space.
            Call(f, "btnAddEvent_Click");
            tab.SelectedTab = F<TabPage>(f, "tbpWindowPos");
            ev.SelectedItem = SEND_KEY_EVENT.PLAY_END;
            F<NumericUpDown>(f, "nudAppPosX").Value = 10;
            F<NumericUpDown>(f, "nudAppPosY").Value = 20;
            F<NumericUpDown>(f, "nudAppWidth").Value = 800;
            F<NumericUpDown>(f, "nudAppHeight").Value = 600;
            F<CheckBox>(f, "chkAppTopMost").Checked = true;
            // With the window position tab selected, the added row stores position, size and
            // topmost for play end.
            Call(f, "btnAddEvent_Click");
            ev.SelectedItem = SEND_KEY_EVENT.PAUSE_START;
            Call(f, "btnAddEvent_Click");
            Assert.Equal(3, list.Items.Count);

            // update the key row, delete the pause row
            list.Items[0].Selected = true;
            // Selecting a row loads its values into the editors and switches to the page that fits
            // its kind.
            Call(f, "lstEventKeys_SelectedIndexChanged");
            Assert.Equal(Keys.Space, key.SelectedItem);
            Assert.Same(F<TabPage>(f, "tbpSendKeys"), tab.SelectedTab);
            key.SelectedItem = Keys.F5;
            // Ctrl is still checked, so the updated row stores Control|F5.
            Call(f, "btnUpdateEvent_Click");
            // "一時停止" is the text of the pause row.
            for (int i = 0; i < list.Items.Count; i++) list.Items[i].Selected = (list.Items[i].Text == "一時停止");
            Call(f, "btnDelEvent_Click");
            Assert.Equal(2, list.Items.Count);
            // Unchecking Ctrl after the update leaves the stored row as it is.
            F<CheckBox>(f, "chkCtrl").Checked = false;
            F<CheckBox>(f, "chkSendKey2ViewApp").Checked = true;
            f.saveSetting();

            SettingForm g = new SettingForm(ini);
            // The lookup by app name ignores case.
            SendKeysEventList.SendKeysData[] start = g.sendKeysEventList.getKeys4Event("TVTEST.EXE", SEND_KEY_EVENT.PLAY_START);
            Assert.Equal(Keys.Control | Keys.F5, start[0].key);
            SendKeysEventList.SendKeysData end = g.sendKeysEventList.getKeys4Event("tvtest.exe", SEND_KEY_EVENT.PLAY_END)[0];
            // The play end row keeps x 10, y 20, 800 by 600.
            Assert.Equal(new System.Drawing.Rectangle(10, 20, 800, 600), new System.Drawing.Rectangle(end.pos, end.size));
            Assert.True(end.topmost);
            Assert.Empty(g.sendKeysEventList.getKeys4Event("tvtest.exe", SEND_KEY_EVENT.PAUSE_START));
            // The first row is still the play start row, shown as "再生開始".
            Assert.Equal("再生開始", F<ListView>(g, "lstEventKeys").Items[0].Text);
            Assert.True(F<CheckBox>(g, "chkSendKey2ViewApp").Checked);
        }

        [Fact]
        public void ExtensionIsRegisteredInTheRegistryAndUnregistered()
        {
            CommonLog.open("settings_test.log", false);
            const string ext = ".tsfile2utest";
            // The per-user Explorer key for this extension, where the entry writes its Application
            // value.
            string fileExts = @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + ext;
            string ini = NewIni();
            SettingForm f = Open(ini);
            F<TabControl>(f, "tabControl1").SelectedTab = F<TabPage>(f, "tabPage6");
            F<TextBox>(f, "txtExtension").Text = ext;
            Call(f, "btnAddExtension_Click");
            foreach (ListViewItem item in F<ListView>(f, "lstExtension").Items) item.Selected = (item.Text == ext);
            Call(f, "lstExtension_SelectedIndexChanged");
            // The ini path given here is what FindAssociatedExecutableIni returns later.
            F<TextBox>(f, "txtExtensionIni").Text = ini;
            Call(f, "btnEntryExtension_Click");
            try
            {
                string exe = Path.GetFileName(Application.ExecutablePath);
                // The Application value holds only the exe's file name, not its full path.
                Assert.Equal(exe, Registry.CurrentUser.OpenSubKey(fileExts).GetValue("Application"));
                Assert.True(ExtensionControl.IsAssociatedExecutable(ext, Application.ExecutablePath));
                Assert.Equal(ini, ExtensionControl.FindAssociatedExecutableIni(ext));
                Assert.True(F<Button>(f, "btnDeleteEntryExtension").Enabled);
            }
            finally
            {
                // Runs even when an assert fails, so the registry entry never stays behind.
                Call(f, "btnDeleteEntryExtension_Click");
            }
            Assert.False(ExtensionControl.IsAssociatedExecutable(ext, Application.ExecutablePath));
            // The key is still present, but its Application value is gone.
            Assert.Null(Registry.CurrentUser.OpenSubKey(fileExts).GetValue("Application"));
            Assert.True(F<Button>(f, "btnEntryExtension").Enabled);
        }

        static string[] Sorted(string[] a)
        {
            // Sorts in place and returns the same array.
            Array.Sort(a);
            return a;
        }
    }
}
