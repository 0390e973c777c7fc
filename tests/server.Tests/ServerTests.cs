using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace tsfile2u
{
	/// <summary>
	/// The server's jobs through ServerForm and TsFileServer, with a plain framed client on loopback.
	/// A session is ended by the client closing first: when the server closes first, its port waits in
	/// TIME_WAIT and the listener restart takes about a minute on Linux.
	/// </summary>
	public class ServerTests : IDisposable
	{
		// PAT (service 1 -> PMT 0x100) and a changed PAT (version 1, service 2), with their CRC.
		static readonly byte[] Pat = { 0x00, 0xB0, 0x0D, 0x00, 0x01, 0xC1, 0x00, 0x00, 0x00, 0x01, 0xE1, 0x00, 0xE8, 0xF9, 0x5E, 0x7D };
		static readonly byte[] Pat2 = { 0x00, 0xB0, 0x0D, 0x00, 0x01, 0xC3, 0x00, 0x00, 0x00, 0x02, 0xE1, 0x10, 0x38, 0x2F, 0xA0, 0xA6 };
		readonly string dir = Path.Combine(Path.GetTempPath(), "tsf2u_" + Guid.NewGuid().ToString("N"));
		readonly int port = Loopback.FreePort();
		ServerForm form;

		public ServerTests()
		{
			CommonLog.open(null, false);
			Directory.CreateDirectory(Path.Combine(dir, "a", "sub"));
			Directory.CreateDirectory(Path.Combine(dir, "b"));
			TsFileMaker.Create(Path.Combine(dir, "a/one.ts"), 3, 0, 1);
			TsFileMaker.Create(Path.Combine(dir, "a/two.ts"), 3, 0, 1);
			TsFileMaker.Create(Path.Combine(dir, "a/sub/three.ts"), 2, 0, 1);
			TsFileMaker.Create(Path.Combine(dir, "b/four.TS"), 2, 0, 1);
			File.WriteAllText(Path.Combine(dir, "a", "readme.txt"), "x");
			File.WriteAllBytes(Path.Combine(dir, "a", "bad.ts"), new byte[1000]);
		}

		public void Dispose()
		{
			if (form != null && form.server != null) form.server.closeAll();
			if (form != null) form.Dispose();
			Directory.Delete(dir, true);
		}

		static byte[] Packet(int pid, int cc, byte[] section)
		{
			byte[] p = Enumerable.Repeat((byte)0xFF, 188).ToArray();
			p[0] = 0x47; p[1] = (byte)(0x40 | pid >> 8); p[2] = (byte)pid; p[3] = (byte)(0x10 | cc & 15); p[4] = 0;
			section.CopyTo(p, 5);
			return p;
		}

		/// <summary>The server starts when the window is first shown, or here without a window.</summary>
		ServerForm Start(string folders = "path0={a}\r\nalias0=Movies\r\nsub0=1\r\npath1={b}\r\n", bool show = false)
		{
			string ini = Path.Combine(dir, "s.ini");
			File.WriteAllText(ini, ("[server]\r\naccess_key=key\r\nport=" + port + "\r\next=*.TS;*.ts;;\r\nmax_fileinfo_read=1\r\n[folder]\r\n" + folders)
				.Replace("{a}", Path.Combine(dir, "a")).Replace("{b}", Path.Combine(dir, "b")));
			form = new ServerForm(new[] { ini });
			if (show) form.Show();
			else form.startServer();
			Assert.NotNull(form.server);
			return form;
		}

		static byte[] Int(params int[] values)
		{
			byte[] b = new byte[values.Length * 4];
			for (int i = 0; i < values.Length; i++) TsTcpClientServer.int2byte(values[i], b, i * 4);
			return b;
		}

		/// <summary>A plain TCP client speaking the framed protocol: 49 49 49, type, int32 length, payload.</summary>
		class Client : IDisposable
		{
			internal TcpClient tcp;
			internal MemoryStream ts = new MemoryStream();
			internal List<int> types = new List<int>();

			internal Client(int port)
			{
				tcp = new TcpClient("127.0.0.1", port);
				tcp.GetStream().ReadTimeout = 10000;
			}

			internal void Send(int type, byte[] data = null)
			{
				data = data ?? new byte[0];
				byte[] h = { 0x49, 0x49, 0x49, (byte)type, 0, 0, 0, 0 };
				TsTcpClientServer.int2byte(data.Length, h, 4);
				tcp.GetStream().Write(h.Concat(data).ToArray(), 0, h.Length + data.Length);
			}

			byte[] Read(int n)
			{
				byte[] b = new byte[n];
				for (int got = 0, r; got < n; got += r)
				{
					if ((r = tcp.GetStream().Read(b, got, n - got)) <= 0) throw new EndOfStreamException();
				}
				return b;
			}

			/// <summary>Next frame; TS_DATA payloads are also kept in ts.</summary>
			internal int Recv(out byte[] data)
			{
				byte[] h = Read(8);
				Assert.Equal(new byte[] { 0x49, 0x49, 0x49 }, h.Take(3));
				data = Read(TsTcpClientServer.byte2int(h, 4));
				if (h[3] == 9) ts.Write(data, 0, data.Length);
				types.Add(h[3]);
				return h[3];
			}

			/// <summary>Sends a request and returns the first reply that is not ALIVE, FULL_SEC or TS_DATA.</summary>
			internal int Req(int type, byte[] data, out byte[] reply)
			{
				Send(type, data);
				int t;
				while ((t = Recv(out reply)) == 15 || t == 8 || t == 9) { }
				return t;
			}

			internal string Req(int type, string s, int expect)
			{
				byte[] reply;
				Assert.Equal(expect, Req(type, Encoding.UTF8.GetBytes(s), out reply));
				return Encoding.UTF8.GetString(reply);
			}

			/// <summary>Reads whatever frames arrive during ms.</summary>
			internal void Pump(int ms)
			{
				byte[] d;
				for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(10))
				{
					while (tcp.Available > 0) Recv(out d);
				}
			}

			/// <summary>Ends the session from this side first (CLOSE_CONNECT, then close).</summary>
			public void Dispose()
			{
				try { Send(14); } catch (IOException) { }
				tcp.Close();
			}
		}

		[Fact]
		public void StartJob_KeyIsCheckedAndTheNextClientIsServedAfterASession()
		{
			Start();
			using (Client c = new Client(port))
			{
				byte[] reply;
				Assert.Equal(1, c.Req(1, Encoding.UTF8.GetBytes("key"), out reply));
				Assert.True(TsTcpClientServer.byte2int(reply, 0) >= 1);
				Assert.Equal(Application.ProductVersion, Encoding.UTF8.GetString(reply, 4, reply.Length - 4));
			}
			Thread.Sleep(500);
			using (Client c = new Client(port))
			{
				Assert.Equal("アクセスキーが一致しませんでした。", c.Req(1, "wrong", 3));
			}
		}

		[Fact]
		public void Listing_RootsAliasesSubfoldersAndPages()
		{
			Start();
			using (Client c = new Client(port))
			{
				c.Req(1, "key", 1);
				string[] roots = c.Req(5, "::", 5).Split('\n');
				Assert.Equal(new[] { "::", "Movies::", "b::" }, roots.Select(l => l.Split('\t')[0]));
				// Page size 1: one new file per reply, "NEXT" while more remain; the client repeats the request.
				List<string> files = new List<string>();
				string[] page = c.Req(5, "Movies::", 5).Split('\n');
				Assert.Contains("Movies::sub\t", page[2]);
				while (page.Last() == "NEXT")
				{
					files.AddRange(page.Where(l => l.EndsWith("\t0:00:03")).Select(l => l.Split('\t')[0]));
					page = c.Req(5, "Movies::", 5).Split('\n');
				}
				Assert.Equal(new[] { "Movies::one.ts", "Movies::two.ts" }, files.OrderBy(f => f));
				// Listed again (from the server's cache), a file that is not TS stays out.
				c.Req(5, "::", 5);
				Assert.DoesNotContain("bad.ts", c.Req(5, "Movies::", 5));
				Assert.Contains("Movies::\\sub\\three.ts\t", c.Req(5, "Movies::\\sub", 5));
				Assert.Contains("b::four.TS\t", c.Req(5, "b::", 5));
			}
		}

		[Fact]
		public void Listing_OneRootIsListedAndOpenedUnderItsAlias()
		{
			Start("path0={a}\r\nalias0=Only\r\nsub0=1\r\n");
			using (Client c = new Client(port))
			{
				c.Req(1, "key", 1);
				Assert.Contains("\nOnly::sub\t", c.Req(5, "::", 5));
				Assert.Equal(6, c.Req(6, Int(2, 0, 10, 0).Concat(new byte[] { 0, 0, 0, 1, 0, 0, 0 }).Concat(Int(0)).ToArray(), out _));
				Assert.Equal(7, c.Req(7, Encoding.UTF8.GetBytes("Only::one.ts"), out _));
			}
		}

		[Fact]
		public void Listing_WithoutPlayingTimesAlsoForFilesListedBefore()
		{
			Start();
			form.chkSendFiletime.Checked = false;
			form.nudMaxFileinfoRead.Value = 0;
			form.btnApply_Click(null, null);
			using (Client c = new Client(port))
			{
				c.Req(1, "key", 1);
				for (int i = 0; i < 2; i++)
				{
					string list = c.Req(5, "Movies::", 5);
					Assert.Contains("Movies::one.ts\t", list);
					Assert.DoesNotContain("0:00:03", list);
					c.Req(5, "::", 5);
				}
			}
		}

		/// <summary>Opens a file and receives its TS bytes by UDP (0), by TCP through the SendTSTCP stand-in (1) or in-band (2).</summary>
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		public void OpenFile_StreamsTheFileInEachTransferMode(int mode)
		{
			Start();
			int data_port = Loopback.FreePort();
			MemoryStream got = new MemoryStream();
			UdpClient udp = mode == 0 ? new UdpClient(new IPEndPoint(IPAddress.Loopback, data_port)) : null;
			TcpListener tcp = mode == 1 ? new TcpListener(IPAddress.Loopback, data_port) : null;
			if (tcp != null) tcp.Start();
			using (Client c = new Client(port))
			{
				byte[] reply;
				c.Req(1, "key", 1);
				Assert.Equal(6, c.Req(6, Int(mode, data_port, 10, 0).Concat(new byte[] { 0, 0, 0, 1, 0, 0, 0 }).Concat(Int(0)).ToArray(), out reply));
				Assert.Equal(7, c.Req(7, Encoding.UTF8.GetBytes("Movies::\\sub\\three.ts"), out reply));
				Assert.Equal(new FileInfo(Path.Combine(dir, "a", "sub", "three.ts")).Length, TsTcpClientServer.byte2long(reply, 0));
				Assert.Equal(2, TsTcpClientServer.byte2int(reply, 8));
				Assert.Equal(188, TsTcpClientServer.byte2int(reply, 12));
				c.Send(10, Int(0));
				TcpClient data = null;
				for (int i = 0; i < 30 && got.Length + c.ts.Length < 3 * 188; i++)
				{
					c.Pump(100);
					if (tcp != null && data == null && tcp.Pending()) data = tcp.AcceptTcpClient();
					while (udp != null && udp.Available > 0) { IPEndPoint ep = null; byte[] d = udp.Receive(ref ep); got.Write(d, 0, d.Length); }
					while (data != null && data.Available > 0) { byte[] d = new byte[data.Available]; got.Write(d, 0, data.GetStream().Read(d, 0, d.Length)); }
				}
				byte[] ts = mode == 2 ? c.ts.ToArray() : got.ToArray();
				Assert.True(ts.Length >= 3 * 188 && ts.Length % 188 == 0 && ts[0] == 0x47 && ts[188] == 0x47, "TS bytes " + ts.Length);
				if (data != null) data.Close();
			}
			if (udp != null) udp.Close();
			if (tcp != null) tcp.Stop();
		}

		[Fact]
		public void OpenFile_PauseSeekAndCloseFile()
		{
			Start();
			UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
			using (Client c = new Client(port))
			{
				byte[] reply;
				c.Req(1, "key", 1);
				c.Req(6, Int(0, ((IPEndPoint)udp.Client.LocalEndPoint).Port, 10, 0).Concat(new byte[] { 0, 0, 0, 1, 0, 0, 0 }).Concat(Int(0)).ToArray(), out reply);
				Assert.Equal(7, c.Req(7, Encoding.UTF8.GetBytes("Movies::one.ts"), out reply));
				c.Send(10, Int(0));
				c.Pump(500);
				c.Send(11, Int(0));
				c.Pump(300);
				int n = udp.Available;
				c.Pump(700);
				Assert.True(n > 0 && udp.Available == n, "paused at " + n + ", now " + udp.Available);
				Assert.Equal(11, c.Req(11, Int(1), out reply));
				Assert.Equal(12, c.Req(12, Int(1), out reply));
				Assert.Equal(13, c.Req(13, null, out reply));
				// Closing the file drops the session to "not authenticated": the key is asked again.
				Assert.Equal(1, c.Req(1, Encoding.UTF8.GetBytes("key"), out reply));
			}
			udp.Close();
		}

		[Fact]
		public void Request_OutsideARootIsRefused()
		{
			Start();
			using (Client c = new Client(port))
			{
				byte[] reply;
				c.Req(1, "key", 1);
				c.Req(6, Int(2, 0, 10, 0).Concat(new byte[] { 0, 0, 0, 1, 0, 0, 0 }).Concat(Int(0)).ToArray(), out reply);
				Assert.Equal("指定されたフォルダを開けませんでした。", c.Req(7, "Movies::\\..\\b\\four.TS", 3));
				Assert.Equal("指定されたフォルダを開けませんでした。", c.Req(7, "Nothing::one.ts", 3));
				Assert.DoesNotContain("four", c.Req(5, "Movies::\\..\\b", 5));
			}
			Assert.Null(form.rootDirs.joinRootDir("Movies::\\..\\a2"));
		}

		[Fact]
		public void SecondClient_IsTurnedAwayWhileOneIsServed()
		{
			Start();
			using (Client c = new Client(port))
			{
				c.Req(1, "key", 1);
				using (Client d = new Client(port))
				{
					byte[] reply;
					Assert.Equal(3, d.Recv(out reply));
					Assert.Equal("他のクライアントと接続中です。", Encoding.UTF8.GetString(reply));
				}
				Assert.StartsWith("::\n", c.Req(5, "::", 5));
			}
			Thread.Sleep(300);
			Assert.Contains(form.lstLog.Items.Cast<string>(), l => l.Contains("接続をキャンセルしました。"));
		}

		[Fact]
		public void Settings_AreSavedToTheIniAndReadBackClamped()
		{
			string ini = Path.Combine(dir, "new.ini");
			using (ServerForm f = new ServerForm(new[] { ini }))
			{
				f.txtAccessKey.Text = "secret";
				f.nudPort.Value = 3000;
				f.txtExt.Text = "*.ts;*.m2t";
				f.nudBufferCount.Value = 3;
				f.nudMaxFileinfoRead.Value = 0;
				f.chkSendFiletime.Checked = false;
				f.rootDirs.add(new TsRootDirectory(Path.Combine(dir, "a"), true, "Movies", null));
				f.rootDirs.add(new TsRootDirectory(Path.Combine(dir, "b"), false, "", null));
				f.saveIni();
			}
			using (ServerForm f = new ServerForm(new[] { ini }))
			{
				Assert.Equal(new object[] { "secret", 3000m, "*.ts;*.m2t", 3m, 0m, false },
					new object[] { f.txtAccessKey.Text, f.nudPort.Value, f.txtExt.Text, f.nudBufferCount.Value, f.nudMaxFileinfoRead.Value, f.chkSendFiletime.Checked });
				Assert.Equal(new[] { "Movies|" + Path.Combine(dir, "a") + "|True", "b|" + Path.Combine(dir, "b") + "|False" },
					f.lstFolder.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "|" + i.SubItems[1].Text + "|" + i.Checked));
			}
			// ini2nud keeps out-of-range values inside the controls' limits.
			File.WriteAllText(ini, "[server]\r\nport=99999\r\nbuffer_count=0\r\nmax_fileinfo_read=-5\r\n");
			using (ServerForm f = new ServerForm(new[] { ini }))
			{
				Assert.Equal(new[] { 65535m, 1m, 0m }, new[] { f.nudPort.Value, f.nudBufferCount.Value, f.nudMaxFileinfoRead.Value });
			}
		}

		[Fact]
		public void Settings_AChangeRestartsTheServer()
		{
			Start();
			TsFileServer first = form.server;
			form.btnApply_Click(null, null);
			Assert.Same(first, form.server);
			int new_port = Loopback.FreePort();
			form.nudPort.Value = new_port;
			form.txtAccessKey.Text = "new";
			form.btnApply_Click(null, null);
			Assert.NotSame(first, form.server);
			Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
			using (Client c = new Client(new_port))
			{
				c.Req(1, "new", 1);
			}
		}

		[Fact]
		public void Folders_AddedOrUncheckedInTheListReachTheRunningServer()
		{
			Start("path0={a}\r\nalias0=Movies\r\nsub0=1\r\n", true);
			using (Client c = new Client(port))
			{
				c.Req(1, "key", 1);
				Assert.Contains("Movies::sub\t", c.Req(5, "Movies::", 5));
				form.rootDirs.add(new TsRootDirectory(Path.Combine(dir, "b"), false, "Other", null));
				Assert.Contains("Other::\t", c.Req(5, "::", 5));
				form.lstFolder.Items[0].Checked = false;
				Application.DoEvents();
				Assert.DoesNotContain("Movies::sub\t", c.Req(5, "Movies::", 5));
			}
		}

		/// <summary>A folder that does not exist, then an alias already listed: each gives its message and the dialog stays open; a right entry then is added and saved.</summary>
		[Fact]
		public void Folders_AMistakeInTheDialogKeepsItOpen()
		{
			Start("path0={a}\r\nalias0=Movies\r\nsub0=1\r\n", true);
			string[][] entries = { new[] { "", "" }, new[] { Path.Combine(dir, "b"), "Movies" }, new[] { Path.Combine(dir, "b"), "Other" } };
			int clicked = 0, boxes = 0;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				if (box != null) { boxes++; box.Close(); return; }
				DirectorySettingForm d = Application.OpenForms.OfType<DirectorySettingForm>().FirstOrDefault();
				if (d == null || clicked > boxes || clicked == entries.Length) return;
				d.Controls.Find("txtDirectory", true)[0].Text = entries[clicked][0];
				d.Controls.Find("txtAlias", true)[0].Text = entries[clicked][1];
				clicked++;
				d.BeginInvoke((Action)(() => ((Button)d.Controls.Find("btnOk", true)[0]).PerformClick()));
			};
			timer.Start();
			((Button)form.Controls.Find("btnAdd", true)[0]).PerformClick();
			timer.Dispose();
			Assert.Equal(new[] { 3, 2 }, new[] { clicked, boxes });
			Assert.NotNull(form.rootDirs.searchRootDir("Other::"));
			Assert.Contains("alias1=Other", File.ReadAllText(Path.Combine(dir, "s.ini")));
		}

		[Fact]
		public void Rules_AliasMatching()
		{
			TsServerRootDirectory dirs = new TsServerRootDirectory(new ListView());
			Assert.True(dirs.add(new TsRootDirectory(dir, true, "Movies", null)));
			Assert.False(dirs.add(new TsRootDirectory(dir, true, "MOVIES", null)));
			Assert.NotNull(dirs.searchRootDir("movies::\\sub\\x.ts"));
			Assert.Null(dirs.searchRootDir("Movie::"));
			Assert.Equal("A;;B", new TsRootDirectory(dir, true, "A::B", null).alias);
			Assert.Equal(Path.GetFileName(dir), new TsRootDirectory(dir, true, "", null).alias);
		}

		/// <summary>The section parser accepts a real PAT with its CRC, and a changed PAT right after it.</summary>
		[Fact]
		public void Rules_PatSectionWithCrcIsAccepted()
		{
			TsSection section = new TsSection(0);
			section.put(Packet(0, 0, Pat), 0);
			Assert.Equal(1, section.ChangeCount);
			Assert.Equal(new byte[] { 0x00, 0x01, 0xE1, 0x00 }, section.getData());
			section.put(Packet(0, 1, Pat2), 0);
			Assert.Equal(2, section.ChangeCount);
			Assert.False(section.isError);
		}

		/// <summary>A PMT that changes is filed again in one step: a reader holding the table's lock always finds its service.</summary>
		[Fact]
		public void Rules_AChangingPmtNeverLeavesTheServiceList()
		{
			TsProgramTable table = new TsProgramTable();
			table.push(Packet(0, 0, Pat), 0);
			bool missing = false;
			int pushes = 0;
			Thread reader = new Thread(() =>
			{
				while (pushes < 20000) lock (table) missing |= table.ServiceList[1] == null;
			});
			reader.Start();
			for (; pushes < 20000; pushes++)
			{
				// PMT of service 1: PCR PID 0x101, one stream whose PID changes each time.
				byte[] pmt = { 0x02, 0xB0, 0x12, 0x00, 0x01, 0xC1, 0x00, 0x00, 0xE1, 0x01, 0xF0, 0x00, 0x02, 0xE1, (byte)(2 + pushes % 2), 0xF0, 0x00, 0, 0, 0, 0 };
				uint crc = CommonMethod.crc32(pmt, 0, 17);
				for (int i = 0; i < 4; i++) pmt[17 + i] = (byte)(crc >> (24 - i * 8));
				table.push(Packet(0x100, pushes, pmt), 0);
			}
			reader.Join();
			Assert.Single(table.ServiceList);
			Assert.False(missing);
		}

		[Theory]
		[InlineData(1, 3145728)]
		[InlineData(5000, 3760000)]
		[InlineData(1000000, 67108864)]
		public void Rules_CalcTcpBufferSize(int packets, int size)
		{
			Assert.Equal(size, TsTcpClientServer.CalcTcpBufferSize(packets));
		}

		/// <summary>RewriteTOT (PC time in the TOT) writes the MJD that getTotDatetime reads back.</summary>
		[Theory]
		[InlineData("2023-07-15 12:34:56", 60140)]
		[InlineData("2024-02-29 00:00:00", 60369)]
		[InlineData("2000-01-01 23:59:59", 51544)]
		public void Rules_TotRewriteKeepsTheDate(string date, int mjd)
		{
			byte[] tot = Packet(0x14, 0, new byte[] { 0x73, 0x70, 0x0B, 0, 0, 0, 0, 0, 0xF0, 0x00, 0, 0, 0, 0 });
			DateTime d = DateTime.Parse(date), back;
			Assert.True(TsPacket.RewriteTOT(tot, 0, d));
			Assert.Equal(mjd, tot[8] << 8 | tot[9]);
			Assert.True(TsPacket.getTotDatetime(tot, 0, out back));
			Assert.Equal(d, back);
		}
	}
}
