/*
 * Checks the play list through a full client. Each instance makes its own temp folder and an ini
 * that maps .ts, .txt and .lst to types. Open builds the client with that ini as the first
 * argument, so the client and its play list both read it. Private handlers are invoked by
 * reflection with a null sender. MessageOf catches the message box a call raises, reads its text
 * and closes it so the call can return.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace tsfile2u
{
	/// <summary>
	/// The play list joined to ClientForm: shown from the main window, filled from files and text lists, played in order.
	/// </summary>
	public class PlayListTests : IDisposable
	{
		/// <summary>
		/// A new GUID per instance keeps each test's files apart, since xUnit builds a new instance
		/// for every test.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "tsf2u_" + Guid.NewGuid().ToString("N"));
		readonly string ini;
		ClientForm form;

		public PlayListTests()
		{
			Directory.CreateDirectory(dir);
			CommonLog.open(null, false);
			ini = Path.Combine(dir, "c.ini");
			// .txt and .lst are mapped to different text encodings, so the text list test can read
			// one list of each kind.
			File.WriteAllText(ini, "[extension]\r\n.ts=MPEG2TS\r\n.txt=UTF8_TEXT\r\n.lst=SJIS_TEXT\r\n");
		}

		public void Dispose()
		{
			// The form is null only if the test never opened a client.
			if (form != null) form.Close();
		}

		ClientForm Open(params string[] files)
		{
			// The ini goes first and the files follow, e.g. two files give { ini, f0, f1 }.
			string[] args = new string[files.Length + 1];
			args[0] = ini;
			files.CopyTo(args, 1);
			// The viewer writes what it receives to received.ts in this folder.
			form = PlaybackTests.ViewerClient(Path.Combine(dir, "received.ts"), args);
			return form;
		}

		static void Call(object target, string method)
		{
			// GetMethod returns null if the handler is renamed, and Invoke then throws, so a
			// rename fails the test instead of passing silently.
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
		}

		/// <summary>Runs the call, answering the message box it shows, and gives back its text.</summary>
		static string MessageOf(Action call)
		{
			string text = null;
			// A Windows Forms timer ticks only while the UI thread pumps messages, so it fires
			// inside the modal loop of the box that call() shows.
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					// The box is found by its type name, and its text is read from the private
					// msgbox_text field. Closing it lets call() return, and stopping the timer
					// keeps only the first box's text.
					if (f.GetType().Name == "MessageBoxForm") { text = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f); f.Close(); timer.Stop(); return; }
				}
			};
			timer.Start();
			call();
			timer.Stop();
			// Null when call() showed no box.
			return text;
		}

		[Fact]
		public void IsShownAndHiddenFromTheMainWindowAndKeepsItsGeometry()
		{
			Open().Show();
			Call(form, "btnPlayList_Click");
			Assert.True(form.playListForm.IsShown);
			form.playListForm.Location = new System.Drawing.Point(120, 80);
			form.playListForm.Width = 700;
			// Closing hides the play list and does not dispose it, so the client can show it
			// again.
			form.playListForm.Close();
			Assert.False(form.playListForm.IsShown);
			Assert.False(form.playListForm.IsDisposed);
			// The geometry is written to the ini here, and a new SettingForm on the same ini must
			// read it back.
			form.settingForm.saveSetting();

			SettingForm again = new SettingForm(ini);
			Assert.Equal(new System.Drawing.Point(120, 80), again.PlayListFormPosition);
			Assert.Equal(700, again.PlayListFormWidth);
		}

		[Fact]
		public void TextListsInEitherEncodingAreAddedAndBadLinesReported()
		{
			string a = TsFileMaker.Create(Path.Combine(dir, "a.ts"), 3, 0, 1);
			string b = TsFileMaker.Create(Path.Combine(dir, "番組.ts"), 3, 0, 1);
			string bad = Path.Combine(dir, "bad.ts");
			// 1880 zero bytes are ten 188-byte packets with no 0x47 sync byte, so this line of
			// u.txt should be reported as bad.
			File.WriteAllBytes(bad, new byte[1880]);
			File.WriteAllText(Path.Combine(dir, "u.txt"), a + "\r\n" + bad + "\r\n", Encoding.UTF8);
			// Code page 932 is Shift_JIS, the encoding mapped to .lst, and it is needed for the
			// Japanese file name to read back correctly.
			File.WriteAllText(Path.Combine(dir, "s.lst"), b + "\r\n", Encoding.GetEncoding(932));
			// 100 KiB with no line break: it adds nothing and its name must not show up in the
			// message.
			File.WriteAllText(Path.Combine(dir, "big.txt"), new string('x', 1024 * 100));
			Open().Show();

			int added = 0;
			string message = MessageOf(() => added = form.playListForm.addPlayList(new[] { Path.Combine(dir, "u.txt"), Path.Combine(dir, "s.lst"), Path.Combine(dir, "big.txt") }));
			// Two adds: a.ts from u.txt and 番組.ts from s.lst. bad.ts is left out.
			Assert.Equal(2, added);
			Assert.Contains(bad, message);
			Assert.DoesNotContain("big.txt", message);
		}

		/// <summary>The selected row moved down and up stays selected, with the buttons that fit its place.</summary>
		[Fact]
		public void TheSelectedRowMovedDownOrUpStaysSelected()
		{
			Open().Show();
			string[] files = new string[3];
			for (int i = 0; i < 3; i++) files[i] = TsFileMaker.Create(Path.Combine(dir, i + ".ts"), 1, 0, 1);
			form.playListForm.addPlayList(files);
			form.playListForm.showForm();
			// Column 4 of each row holds the full path, which is compared below.
			ListView list = (ListView)typeof(PlayListForm).GetField("lstPlayList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.playListForm);
			Func<string, Button> button = name => (Button)typeof(PlayListForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.playListForm);
			// Selecting the middle row means Down puts it at index 2, the last row, so Down is
			// disabled and Up is enabled.
			list.Items[1].Selected = true;
			Call(form.playListForm, "btnDown_Click");
			Assert.Equal(files[1], list.SelectedItems[0].SubItems[4].Text);
			Assert.Equal(2, list.SelectedItems[0].Index);
			Assert.True(button("btnUp").Enabled && !button("btnDown").Enabled);
			Call(form.playListForm, "btnUp_Click");
			// Two Ups move the row from 2 to 0, the top, which flips the buttons.
			Call(form.playListForm, "btnUp_Click");
			Assert.Equal(files[1], list.SelectedItems[0].SubItems[4].Text);
			Assert.True(!button("btnUp").Enabled && button("btnDown").Enabled);
		}

		[Fact]
		public void FilesOnTheCommandLinePlayInOrderWithOneViewerAndJump()
		{
			string[] files = new string[3];
			for (int i = 0; i < 3; i++) files[i] = TsFileMaker.Create(Path.Combine(dir, i + ".ts"), 3, 100, 1);
			// Non-stop play makes each file follow the previous one with no user action.
			Open(files).settingForm.chkNonStopPlayList.Checked = true;
			form.Show();
			Assert.True(PlaybackTests.Pump(() => form.settingForm.now_plaing_file == files[0]));
			Process viewer = form.settingForm.viewProcess;
			Assert.True(PlaybackTests.Pump(() => form.settingForm.now_plaing_file == files[1]), "the next file plays by itself");
			// The same Process object shows that one viewer is kept across files and not
			// restarted.
			Assert.Same(viewer, form.settingForm.viewProcess);

			// Front goes back to files[0], and Next then moves on to files[1].
			Call(form.playListForm, "btnFrontFile_Click");
			Assert.Equal(files[0], form.settingForm.now_plaing_file);
			Call(form.playListForm, "btnNextFile_Click");
			Assert.Equal(files[1], form.settingForm.now_plaing_file);
			form.playListForm.showForm();
			((ListView)typeof(PlayListForm).GetField("lstPlayList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.playListForm)).Items[2].Selected = true;
			// A double click plays the selected row, here the third file.
			Call(form.playListForm, "lstPlayList_DoubleClick");
			Assert.Equal(files[2], form.settingForm.now_plaing_file);

			// The longer 20 s wait covers the rest of the last file plus the close delay.
			Assert.True(PlaybackTests.Pump(() => viewer.HasExited, 20000), "the viewer is closed after the last file");
			// After the last file the current-file name is empty.
			Assert.Equal("", form.settingForm.now_plaing_file);
		}
	}
}
