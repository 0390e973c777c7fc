/*
 * Drives local playback through the client to the viewer program built beside the tests, one
 * client per instance writing into received.ts in its own temp folder. ViewerClient points the
 * UDP, TCP and pipe viewer settings at the same program, and the first word of each argument
 * string names the transport. Play clears the play list, adds one path and starts it. Pump runs
 * the message loop on this thread until a condition holds, because playback progress and the
 * viewer's close are handled there. The tests compare the received bytes with the file, check
 * which PIDs were sent after a service choice, check resume after a stop, and check a TOT date
 * rewrite.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tsfile2u
{
	/// <summary>
	/// Local playback through ClientForm, to the viewer stand-in (stubs/viewer) in each send type.
	/// </summary>
	public class PlaybackTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "tsf2u_" + Guid.NewGuid().ToString("N"));
		readonly string received;
		readonly ClientForm form;

		public PlaybackTests()
		{
			Directory.CreateDirectory(dir);
			CommonLog.open(null, false);
			received = Path.Combine(dir, "received.ts");
			// The client is shown before any test runs so its timers and handlers can run while
			// Pump spins.
			form = ViewerClient(received, Path.Combine(dir, "c.ini"));
			form.Show();
		}

		/// <summary>
		/// A client whose viewer is the stand-in, writing what it receives to <paramref name="received"/>
		/// in each send type, with a second for the viewer to start before sending and a second
		/// after the end before it is closed.
		/// </summary>
		internal static ClientForm ViewerClient(string received, params string[] args)
		{
			ClientForm client = new ClientForm(args);
			SettingForm s = client.settingForm;
			// A one-second wait before sending and a one-second delay before closing keep each run
			// short.
			s.nudViewWaitSecond.Value = 1;
			s.nudCloseViewProgramDeley.Value = 1;
			s.txtViewProgramUdp.Text = s.txtViewProgramTcp.Text = s.txtViewProgramPipe.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tsviewer");
			// UDP uses a port found free at run time. TCP uses the fixed port 2239 and the pipe
			// uses number 8.
			s.nudUdpPort.Value = Loopback.FreePort();
			s.txtViewArgsUdp.Text = "udp " + s.nudUdpPort.Value + " \"" + received + "\"";
			s.nudTcpPort.Value = 2239;
			s.txtViewArgsTcp.Text = "tcp 2239 \"" + received + "\"";
			s.nudPipeNumber.Value = 8;
			s.txtViewArgsPipe.Text = "pipe 8 \"" + received + "\"";
			return client;
		}

		public void Dispose()
		{
			form.Close();
			form.Dispose();
		}

		internal static bool Pump(Func<bool> until, int msec = 15000)
		{
			// Polls every 20 ms. DoEvents lets the form's queued work run before each check.
			// Returns true at the first check that holds, or false after msec, which defaults to
			// 15000.
			for (DateTime end = DateTime.Now.AddMilliseconds(msec); DateTime.Now < end; System.Threading.Thread.Sleep(20))
			{
				Application.DoEvents();
				if (until()) return true;
			}
			return false;
		}

		void Play(string path)
		{
			// Clearing first makes the given path the only entry, so openNextLocalFile starts it.
			form.playListForm.resetPlayList();
			form.playListForm.addPlayList(new[] { path });
			form.openNextLocalFile();
		}

		Process Viewer { get { return form.settingForm.viewProcess; } }

		static int[] Pids(byte[] ts)
		{
			// Each whole 188-byte packet's PID is the low 5 bits of byte 1 and all of byte 2. For
			// example, 0x41 0x00 gives (0x01 << 8) | 0x00 = 256. A trailing partial packet is
			// dropped by the integer division.
			return Enumerable.Range(0, ts.Length / 188).Select(i => (ts[i * 188 + 1] & 0x1F) << 8 | ts[i * 188 + 2]).Distinct().ToArray();
		}

		/// <summary>
		/// One run for each of the three send types.
		/// </summary>
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		public void PlaysAFileToTheViewerAndClosesItAtTheEnd(int send_type)
		{
			string ts = TsFileMaker.Create(Path.Combine(dir, "a.ts"), 3, 0, 1);
			form.settingForm.send_type = send_type;
			Play(ts);
			Process viewer = Viewer;
			Assert.NotNull(viewer);
			Assert.True(Pump(() => viewer.HasExited), "the viewer is closed after the end");
			// The viewer must have received the file byte for byte.
			Assert.Equal(File.ReadAllBytes(ts), File.ReadAllBytes(received));
			Assert.Equal("", form.settingForm.now_plaing_file);
		}

		[Fact]
		public void PausesSeeksAndSendsOnlyTheChosenService()
		{
			string ts = TsFileMaker.Create(Path.Combine(dir, "b.ts"), 20, 100, 1, 2);
			// Starting paused holds the reader until the service and seek steps are set up.
			form.settingForm.chkPausingStart.Checked = true;
			Play(ts);
			TsReader reader = form.reader;
			// Three entries: one for all services and one for each of the two services in the
			// file.
			Assert.True(Pump(() => form.cmbService.Items.Count == 3), "all and the two services");
			Assert.True(reader.isPause);

			// The second service only: no packet of the first one's PIDs is sent after that.
			form.cmbService.SelectedIndex = 2;
			// Setting SelectedIndex from code does not raise SelectionChangeCommitted in Windows
			// Forms, so the handler is invoked directly.
			typeof(ClientForm).GetMethod("cmbService_SelectionChangeCommitted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { null, null });
			Assert.Equal(2, reader.SendService);

			// Ctrl+Right jumps 30 s, past the end: the seek stops at the last second.
			Key(form, Keys.Control | Keys.Right);
			// A 30 s jump past the end stops at the full length, and Left then steps back 5 s.
			Assert.True(Pump(() => reader.getNowSecond() == reader.getFullSec()));
			Key(form, Keys.Left);
			Assert.True(Pump(() => reader.getNowSecond() == reader.getFullSec() - 5));

			// The length before resuming marks where the bytes sent after the service choice
			// begin.
			long before = new FileInfo(received).Length;
			Process viewer = Viewer;
			form.btnPause.PerformClick();
			Assert.False(reader.isPause);
			Assert.True(Pump(() => viewer.HasExited), "plays to the end");
			byte[] sent = File.ReadAllBytes(received).Skip((int)before).ToArray();
			Assert.NotEmpty(sent);
			// Only service 2's PCR PID may appear in what was sent after the choice.
			Assert.DoesNotContain(TsFileMaker.PcrPid(1), Pids(sent));
			Assert.Contains(TsFileMaker.PcrPid(2), Pids(sent));
		}

		/// <summary>A key pressed in the main window, wherever the focus is.</summary>
		internal static void Key(ClientForm form, Keys key)
		{
			Message msg = new Message();
			// The Message struct is boxed into the argument array, and the key includes any
			// modifier flags.
			typeof(ClientForm).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { msg, key });
		}

		[Fact]
		public void StopSavesThePositionAndTheNextOpenResumesThere()
		{
			string ts = TsFileMaker.Create(Path.Combine(dir, "c.ts"), 30, 100, 1);
			form.settingForm.nudResumeCount.Value = 5;
			// resume_mode 1 with room for five entries makes a stop save the position.
			form.settingForm.resume_mode = 1;
			Play(ts);
			Assert.True(Pump(() => form.reader != null && form.reader.getNowSecond() >= 3));
			form.btnStop.PerformClick();
			int saved = form.settingForm.searchResumeSecond(ts);
			// The range allows for time passing between the 3 s check and the stop.
			Assert.InRange(saved, 3, 10);
			Assert.True(Pump(() => Viewer == null), "a stop closes the viewer too");

			Play(ts);
			// The second open must start at or after the saved second.
			Assert.True(Pump(() => form.reader.getNowSecond() >= saved));
		}

		/// <summary>The TOT sent with the PC time (SendTotType CHANGE_TOT_PC_TIME) carries the right date.</summary>
		[Fact]
		public void TotRewrittenWithThePcTimeKeepsTheDate()
		{
			byte[] tot = Enumerable.Repeat((byte)0xFF, 188).ToArray();
			// A TOT section: sync 0x47, PID 0x0014, pointer 0, table id 0x73. The rest of the
			// packet is 0xFF.
			new byte[] { 0x47, 0x40, 0x14, 0x10, 0, 0x73, 0x70, 0x0B, 0, 0, 0, 0, 0, 0xF0, 0x00, 0, 0, 0, 0 }.CopyTo(tot, 0);
			DateTime date = new DateTime(2023, 7, 15, 12, 34, 56), back;
			Assert.True(TsPacket.RewriteTOT(tot, 0, date));
			// Bytes 8 and 9 hold the Modified Julian Date. 2023-07-15 is 59945 (2023-01-01) plus
			// 195 days, which is 60140.
			Assert.Equal(60140, tot[8] << 8 | tot[9]);
			Assert.True(TsPacket.getTotDatetime(tot, 0, out back));
			Assert.Equal(date, back);
		}
	}
}
