extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Srv = server::tsfile2u;

namespace tsfile2u
{
	/// <summary>
	/// Remote files through ClientForm, ServerFileForm and TsServerListener, against the real server (ServerForm, TsFileServer) on loopback.
	/// </summary>
	public class RemoteTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "tsf2u_" + Guid.NewGuid().ToString("N"));
		readonly string received, log;
		readonly int port = Loopback.FreePort();
		readonly Srv.ServerForm server;
		readonly ClientForm form;

		public RemoteTests()
		{
			Srv.CommonLog.open(null, false);
			// CommonLog writes beside the exe, the test host's folder that every test run on the machine shares: a name of this test's own.
			log = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Path.GetFileName(dir) + ".log");
			File.Delete(log);
			CommonLog.open(log, false);
			Directory.CreateDirectory(Path.Combine(dir, "m", "sub"));
			Directory.CreateDirectory(Path.Combine(dir, "b"));
			TsFileMaker.Create(Path.Combine(dir, "m", "a.ts"), 20, 100, 1, 2);
			TsFileMaker.Create(Path.Combine(dir, "m", "c.ts"), 4, 0, 1);
			TsFileMaker.Create(Path.Combine(dir, "m", "sub", "d.ts"), 4, 0, 1);
			string ini = Path.Combine(dir, "s.ini");
			File.WriteAllText(ini, "[server]\r\naccess_key=key\r\nport=" + port + "\r\next=*.ts\r\nmax_fileinfo_read=1\r\n[folder]\r\npath0=" + Path.Combine(dir, "m")
				+ "\r\nalias0=Movies\r\nsub0=1\r\npath1=" + Path.Combine(dir, "b") + "\r\n");
			server = new Srv.ServerForm(new[] { ini });
			server.startServer();

			received = Path.Combine(dir, "received.ts");
			form = PlaybackTests.ViewerClient(received, Path.Combine(dir, "c.ini"));
			SettingForm s = form.settingForm;
			s.read_type = 1;
			s.txtServerAddress.Text = "127.0.0.1";
			s.nudServerPort.Value = port;
			s.txtAccessKey.Text = "key";
			form.Show();
		}

		public void Dispose()
		{
			form.Close();
			form.Dispose();
			server.server.closeAll();
			server.Dispose();
			CommonLog.open(null, false);
			File.Delete(log);
			Directory.Delete(dir, true);
		}

		static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		static ListViewItem[] Items(ServerFileForm f)
		{
			return Get<ListView>(f, "lstFileList").Items.Cast<ListViewItem>().ToArray();
		}

		static bool Has(ServerFileForm f, params string[] names)
		{
			return names.All(n => Items(f).Any(i => i.Text == n));
		}

		/// <summary>Selects an entry and opens it as a double click does: into a folder, or the file to play.</summary>
		static bool Enter(ServerFileForm f, string name)
		{
			Items(f).First(i => i.Text == name).Selected = true;
			typeof(ServerFileForm).GetMethod("closeForm", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
			return true;
		}

		static bool Close(ServerFileForm f)
		{
			f.Close();
			return true;
		}

		/// <summary>
		/// Clicks the open button and runs the steps on the remote-files dialog while it waits for the user:
		/// each step returns false to be tried again on the next tick. The dialog is closed after 20 s.
		/// </summary>
		void Browse(params Func<ServerFileForm, bool>[] steps)
		{
			int next = 0;
			Exception error = null;
			DateTime end = DateTime.Now.AddSeconds(20);
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				ServerFileForm f = Application.OpenForms.OfType<ServerFileForm>().FirstOrDefault();
				if (f == null || !f.Enabled) return;
				try
				{
					if (DateTime.Now > end) throw new TimeoutException("step " + next + ": " + string.Join(" | ", Items(f).Select(i => i.Text + "/" + i.ImageIndex)) + " log: " + Log);
					if (next < steps.Length && steps[next](f)) next++;
				}
				catch (Exception ex)
				{
					error = error ?? ex;
					f.Close();
				}
			};
			timer.Start();
			Get<Button>(form, "btnOpen").PerformClick();
			timer.Dispose();
			if (error != null || next < steps.Length) throw new Exception("in the dialog at step " + next + ": " + Log, error);
		}

		string Log { get { return File.Exists(log) ? File.ReadAllText(log) : ""; } }

		[Fact]
		public void Browse_RootsPagesFoldersResumeMarksAndTheLastFolder()
		{
			form.settingForm.nudResumeCount.Value = 5;
			form.settingForm.saveResume("Movies::c.ts", 2);
			form.settingForm.chkKeepLastRemoteFolder.Checked = true;
			Browse(f => Has(f, "Movies::", "b::"),
				f => Enter(f, "Movies::"),
				// One file per page: the dialog asks again while the server says NEXT.
				f => Has(f, "::", "Movies::sub", "Movies::a.ts", "Movies::c.ts"),
				f => Items(f).Single(i => i.ForeColor == System.Drawing.Color.Red).Text == "Movies::c.ts" && Get<Label>(f, "lblCanResume").Visible,
				f => Enter(f, "Movies::sub"),
				f => Has(f, "Movies::sub\\d.ts") && Items(f).Single(i => i.ImageIndex == 4).Text == "Movies::",
				f => Enter(f, "Movies::"),
				f => Has(f, "Movies::a.ts"),
				Close);
			// The folder last opened is where the next dialog starts, unless the setting is off.
			Browse(f => Has(f, "Movies::a.ts", "Movies::c.ts"), Close);
			form.settingForm.chkKeepLastRemoteFolder.Checked = false;
			Browse(f => Has(f, "Movies::", "b::"), Close);

			// A dropped connection closes the dialog with a message.
			Browse(f => { server.server.closeAll(); return true; });
			Assert.Contains("サーバーとの接続が切断されました。", Log);
		}

		[Fact]
		public void Browse_AWrongKeyOrNoServerGivesTheMessageAndTheDialogCloses()
		{
			form.settingForm.txtAccessKey.Text = "wrong";
			Browse();
			Assert.Contains("アクセスキーが一致しませんでした。", Log);
			Assert.Contains("サーバーとの接続が切断されました。", Log);

			// Nothing listening, then a peer that closes at once without a reply.
			form.settingForm.nudServerPort.Value = Loopback.FreePort();
			Browse();
			Assert.Contains("サーバーとの接続に失敗しました。", Log);
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			form.settingForm.nudServerPort.Value = ((IPEndPoint)l.LocalEndpoint).Port;
			l.BeginAcceptTcpClient(r => l.EndAcceptTcpClient(r).Close(), null);
			Browse();
			Assert.Matches("データ送信に失敗しました。|サーバーから応答がありませんでした。", Log);
			l.Stop();
		}

		Process Viewer { get { return form.settingForm.viewProcess; } }

		void Play(string name)
		{
			Browse(f => Has(f, "Movies::") && Enter(f, "Movies::"), f => Has(f, name) && Enter(f, name));
		}

		/// <summary>Via the client (TS_DATA in-band, on to the client's sender), or direct: the server sends UDP, or TCP through SendTSTCP, to the viewer.</summary>
		[Theory]
		[InlineData(true, 0)]
		[InlineData(false, 0)]
		[InlineData(false, 1)]
		public void Play_ViaTheClientOrDirectToTheViewerToTheEnd(bool via_client, int send_type)
		{
			form.settingForm.transfer_via_client = via_client;
			form.settingForm.send_type = send_type;
			Play("Movies::c.ts");
			Process viewer = Viewer;
			Assert.NotNull(viewer);
			Assert.True(PlaybackTests.Pump(() => viewer.HasExited), "the viewer is closed after the end");
			byte[] ts = File.ReadAllBytes(Path.Combine(dir, "m", "c.ts")), sent = File.ReadAllBytes(received);
			Assert.True(ts.SequenceEqual(sent), ts.Length + " bytes sent, " + sent.Length + " received");
			Assert.Null(form.reader);
		}

		/// <summary>Another server file chosen while one plays is played, on the same connection, to its end.</summary>
		[Fact]
		public void Play_AnotherFileChosenDuringAPlayIsPlayed()
		{
			form.settingForm.transfer_via_client = true;
			Play("Movies::a.ts");
			Assert.True(Pump(() => form.reader != null && form.reader.getNowSecond() >= 2));
			Play("Movies::c.ts");
			Process viewer = Viewer;
			Assert.True(Pump(() => viewer.HasExited), "plays to the end: " + Log);
			byte[] ts = File.ReadAllBytes(Path.Combine(dir, "m", "c.ts")), sent = File.ReadAllBytes(received);
			Assert.True(sent.Skip(sent.Length - ts.Length).SequenceEqual(ts), sent.Length + " bytes received: " + Log);
			Assert.Equal("", Log);
		}

		/// <summary>A packet count saved in the settings during a play reaches the server, and the play goes on.</summary>
		[Fact]
		public void Play_SettingsSavedDuringAPlayReachTheServer()
		{
			form.settingForm.transfer_via_client = true;
			Play("Movies::a.ts");
			Assert.True(Pump(() => form.reader != null && form.reader.getNowSecond() >= 1));
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				if (!form.settingForm.Visible) return;
				form.settingForm.nudTransferPacketCount.Value = 321;
				Get<Button>(form.settingForm, "btnOk").PerformClick();
			};
			timer.Start();
			Call("btnSetting_Click", null);
			timer.Dispose();
			object sender = typeof(Srv.TsFileServer).GetField("sender", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(server.server);
			Assert.Equal(321, ((Srv.TsPacketSender)sender).PacketCount);
			int now = form.reader.getNowSecond();
			Assert.True(Pump(() => form.reader != null && form.reader.getNowSecond() > now), "plays on: " + Log);
		}

		static bool Pump(Func<bool> until) { return PlaybackTests.Pump(until); }

		void Call(string handler, object e)
		{
			typeof(ClientForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, e });
		}

		long Received { get { return new FileInfo(received).Length; } }

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Play_PausesResumesChoosesAServiceSeeksAndEnds(bool via_client)
		{
			SettingForm s = form.settingForm;
			s.transfer_via_client = via_client;
			s.resume_mode = 1;
			s.nudResumeCount.Value = 5;
			Play("Movies::a.ts");
			TsReader reader = form.reader;
			Assert.True(Pump(() => form.cmbService.Items.Count == 3 && reader.getNowSecond() >= 3), "all and the two services, at " + reader.getNowSecond());

			// Paused, the viewer gets nothing more.
			form.btnPause.PerformClick();
			Assert.True(reader.isPause);
			PlaybackTests.Pump(() => false, 1000);
			long paused = Received;
			PlaybackTests.Pump(() => false, 1500);
			Assert.Equal(paused, Received);

			// A stop saves the position, and the next open of the file resumes there.
			form.btnStop.PerformClick();
			int saved = s.searchResumeSecond("Movies::a.ts");
			Assert.InRange(saved, 3, 8);
			// The server takes a new client once it has restarted its listener.
			Assert.True(Pump(() => !server.server.isConnecting));
			PlaybackTests.Pump(() => false, 500);
			Play("Movies::a.ts");
			reader = form.reader;
			Assert.True(Pump(() => reader != null && reader.getNowSecond() >= saved && form.cmbService.Items.Count == 3), saved + " " + Log);

			// The second service only, from a seek to 5 s before the end (Ctrl+Right past the end, then Left).
			form.cmbService.SelectedIndex = 2;
			Call("cmbService_SelectionChangeCommitted", null);
			PlaybackTests.Key(form, Keys.Control | Keys.Right);
			PlaybackTests.Key(form, Keys.Left);
			Assert.True(Pump(() => reader.getNowSecond() >= reader.getFullSec() - 5 && !reader.isSeeking));
			long before = Received;
			Process viewer = Viewer;
			DateTime seeked = DateTime.Now;
			Assert.True(Pump(() => viewer.HasExited), "plays to the end");
			Assert.InRange((DateTime.Now - seeked).TotalSeconds, 0, 9);
			byte[] sent = File.ReadAllBytes(received).Skip((int)before).ToArray();
			int[] pids = Enumerable.Range(0, sent.Length / 188).Select(i => (sent[i * 188 + 1] & 0x1F) << 8 | sent[i * 188 + 2]).Distinct().ToArray();
			Assert.DoesNotContain(TsFileMaker.PcrPid(1), pids);
			Assert.Contains(TsFileMaker.PcrPid(2), pids);
		}

		[Fact]
		public void Rule_AReconnectSendsTheTransferModeAgainWithTheTotSetting()
		{
			TsServerListener l = new TsServerListener();
			Assert.True(l.setServer("127.0.0.1", port, "key"));
			// Not connected yet: kept, and sent when setFilename connects. The server applies the TOT setting in direct mode.
			Assert.False(l.setTransferMode(0, Loopback.FreePort(), 10, 0, 0, false, false, true, TsReader.SendTotType.CHANGE_TOT_PC_TIME, 7, 0, false));
			Assert.True(l.setFilename("Movies::c.ts"));
			object r = typeof(Srv.TsFileServer).GetField("fileReader", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(server.server);
			Func<string, object> f = name => typeof(Srv.TsReader).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(r);
			Assert.Equal(new object[] { "CHANGE_TOT_PC_TIME", 7 }, new[] { f("send_tot_type").ToString(), f("tot_deley_second_from_pctime") });
			l.closeConnect(false);
		}

		/// <summary>
		/// Stray bytes, then a frame whose first sync byte came in the same read: the frame follows the stray bytes; a
		/// frame that comes in pieces, split in its sync bytes and in its header, is read whole (both copies).
		/// </summary>
		[Fact]
		public void Rule_AFrameAfterStrayBytesIsKept()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			byte[] bytes = { 0x00, 0x01, 0x49, 0x49, 0x49, 8, 0, 0, 0, 4, 0, 0, 0, 42 };
			byte[][] pieces = { new byte[] { 0x49 }, new byte[] { 0x49, 0x49, 8, 0 }, new byte[] { 0, 0, 4, 0, 0, 0, 43 } };
			for (int copy = 0; copy < 2; copy++)
			{
				using (TcpClient a = new TcpClient("127.0.0.1", ((IPEndPoint)l.LocalEndpoint).Port))
				using (TcpClient b = l.AcceptTcpClient())
				{
					a.GetStream().Write(bytes, 0, bytes.Length);
					System.Threading.Thread.Sleep(200);
					new System.Threading.Thread(() =>
					{
						foreach (byte[] p in pieces)
						{
							System.Threading.Thread.Sleep(150);
							a.GetStream().Write(p, 0, p.Length);
						}
					}).Start();
					if (copy == 0)
					{
						TsTcpClientServer c = new TsTcpClientServer(b);
						Assert.Equal(TsTcpClientServer.CONNECT_TYPE.ANSYNC_DATA, c.readResData().Type);
						TcpReadData d = c.readResData();
						Assert.Equal(new object[] { TsTcpClientServer.CONNECT_TYPE.FULL_SEC, 42 }, new object[] { d.Type, d.GetInt(0) });
						for (DateTime end = DateTime.Now.AddSeconds(2); (d = c.readResData()) == null && DateTime.Now < end; ) { }
						Assert.Equal(new object[] { TsTcpClientServer.CONNECT_TYPE.FULL_SEC, 43 }, new object[] { d.Type, d.GetInt(0) });
					}
					else
					{
						Srv.TsTcpClientServer c = new Srv.TsTcpClientServer(b);
						Assert.Equal(Srv.TsTcpClientServer.CONNECT_TYPE.ANSYNC_DATA, c.readResData().Type);
						Srv.TcpReadData d = c.readResData();
						Assert.Equal(new object[] { Srv.TsTcpClientServer.CONNECT_TYPE.FULL_SEC, 42 }, new object[] { d.Type, d.GetInt(0) });
						for (DateTime end = DateTime.Now.AddSeconds(2); (d = c.readResData()) == null && DateTime.Now < end; ) { }
						Assert.Equal(new object[] { Srv.TsTcpClientServer.CONNECT_TYPE.FULL_SEC, 43 }, new object[] { d.Type, d.GetInt(0) });
					}
				}
			}
			l.Stop();
		}

		/// <summary>PTS and DTS of a PES start packet without an adaptation field (both copies): the DTS (1), the PTS (2), the PTS when the DTS mark is wrong (1 or 2), 0 without timestamps.</summary>
		[Fact]
		public void Rule_PesTimestampsAreRead()
		{
			Func<int, long, byte[]> stamp = (mark, v) => new byte[] { (byte)(mark << 4 | (v >> 29 & 0xE) | 1), (byte)(v >> 22), (byte)(v >> 14 | 1), (byte)(v >> 7), (byte)(v << 1 | 1) };
			Func<int, byte[], byte[]> pes = (flags, stamps) =>
			{
				byte[] p = Enumerable.Repeat((byte)0xFF, 188).ToArray();
				new byte[] { 0x47, 0x41, 0x00, 0x10, 0, 0, 1, 0xE0, 0, 0, 0x80, (byte)(flags << 6), (byte)stamps.Length }.Concat(stamps).ToArray().CopyTo(p, 0);
				return p;
			};
			byte[] both = pes(3, stamp(3, 1000).Concat(stamp(1, 900)).ToArray()), badDts = pes(3, stamp(3, 1000).Concat(stamp(0, 900)).ToArray()), none = pes(0, new byte[0]);
			Func<byte[], int, long>[] copies = { (p, f) => TsPacket.getPtsDtsTime(p, 0, f), (p, f) => Srv.TsPacket.getPtsDtsTime(p, 0, f) };
			foreach (Func<byte[], int, long> get in copies)
			{
				Assert.Equal(new long[] { 900, 1000, 1000, 0 }, new[] { get(both, 1), get(both, 2), get(badDts, 3), get(none, 3) });
			}
		}
	}
}
