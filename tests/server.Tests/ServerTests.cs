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
using CT = tsfile2u.TsTcpClientServer.CONNECT_TYPE;

namespace tsfile2u
{
	/// <summary>
	/// The server's jobs that the client's tests (RemoteTests) do not take, through ServerForm and TsFileServer, with the project's own framing on loopback.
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

		/// <summary>A section with its CRC appended.</summary>
		static byte[] Crc(params byte[] section)
		{
			uint crc = CommonMethod.crc32(section, 0, section.Length);
			return section.Concat(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }).ToArray();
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

		/// <summary>A client through the project's own framing (TsTcpClientServer), the key accepted; its close() ends the session from this side first (CLOSE_CONNECT).</summary>
		static TsTcpClientServer Connect(int port, string key = "key")
		{
			TsTcpClientServer c = new TsTcpClientServer(new TcpClient("127.0.0.1", port));
			Assert.Equal(TsTcpClientServer.CONNECT_TYPE.SERVER_CONNECT, c.request(TsTcpClientServer.CONNECT_TYPE.SERVER_CONNECT, key).Type);
			return c;
		}

		static string Req(TsTcpClientServer c, TsTcpClientServer.CONNECT_TYPE type, string s, TsTcpClientServer.CONNECT_TYPE expect)
		{
			TcpReadData reply = c.request(type, s);
			Assert.Equal(expect, reply.Type);
			return reply.GetString();
		}

		[Fact]
		public void Listing_OneRootIsListedAndOpenedUnderItsAlias()
		{
			Start("path0={a}\r\nalias0=Only\r\nsub0=1\r\n");
			TsTcpClientServer c = Connect(port);
			Assert.Contains("\nOnly::sub\t", Req(c, CT.OPEN_DIRECTORY, "::", CT.OPEN_DIRECTORY));
			Assert.Equal(CT.TRANSFER_MODE, c.request(CT.TRANSFER_MODE, TransferMode).Type);
			Req(c, CT.OPEN_FILE, "Only::one.ts", CT.OPEN_FILE);
			c.close();
		}

		/// <summary>TRANSFER_MODE: via the client (2), port 0, 10 packets, no wait, 188-byte packets.</summary>
		static readonly byte[] TransferMode = Int(2, 0, 10, 0).Concat(new byte[] { 0, 0, 0, 1, 0, 0, 0 }).Concat(Int(0)).ToArray();

		/// <summary>The root list asked for while a folder still has pages left holds the roots alone.</summary>
		[Fact]
		public void Listing_TheRootListAfterAPagedFolderHoldsOnlyTheRoots()
		{
			Start();
			TsTcpClientServer c = Connect(port);
			Assert.EndsWith("NEXT", Req(c, CT.OPEN_DIRECTORY, "Movies::", CT.OPEN_DIRECTORY));
			string roots = Req(c, CT.OPEN_DIRECTORY, "::", CT.OPEN_DIRECTORY);
			Assert.Contains("\nMovies::\t", roots);
			Assert.DoesNotContain(".ts", roots);
			c.close();
		}

		[Fact]
		public void Listing_WithoutPlayingTimesAlsoForFilesListedBefore()
		{
			Start();
			form.chkSendFiletime.Checked = false;
			form.nudMaxFileinfoRead.Value = 0;
			form.btnApply_Click(null, null);
			TsTcpClientServer c = Connect(port);
			for (int i = 0; i < 2; i++)
			{
				string list = Req(c, CT.OPEN_DIRECTORY, "Movies::", CT.OPEN_DIRECTORY);
				Assert.Contains("Movies::one.ts\t", list);
				Assert.DoesNotContain("0:00:03", list);
				Req(c, CT.OPEN_DIRECTORY, "::", CT.OPEN_DIRECTORY);
			}
			c.close();
		}

		[Fact]
		public void Request_OutsideARootIsRefused()
		{
			Start();
			TsTcpClientServer c = Connect(port);
			c.request(CT.TRANSFER_MODE, TransferMode);
			Assert.Equal("指定されたフォルダを開けませんでした。", Req(c, CT.OPEN_FILE, "Movies::\\..\\b\\four.TS", CT.SERVER_ERROR));
			Assert.Equal("指定されたフォルダを開けませんでした。", Req(c, CT.OPEN_FILE, "Nothing::one.ts", CT.SERVER_ERROR));
			Assert.DoesNotContain("four", Req(c, CT.OPEN_DIRECTORY, "Movies::\\..\\b", CT.OPEN_DIRECTORY));
			c.close();
			Assert.Null(form.rootDirs.joinRootDir("Movies::\\..\\a2"));
		}

		[Fact]
		public void SecondClient_IsTurnedAwayWhileOneIsServed()
		{
			Start();
			TsTcpClientServer c = Connect(port);
			TsTcpClientServer d = new TsTcpClientServer(new TcpClient("127.0.0.1", port));
			TcpReadData reply = null;
			for (int i = 0; i < 500 && (reply = d.readResData()) == null; i++) Thread.Sleep(10);
			Assert.Equal(new object[] { CT.SERVER_ERROR, "他のクライアントと接続中です。" }, new object[] { reply.Type, reply.GetString() });
			d.close();
			Assert.StartsWith("::\n", Req(c, CT.OPEN_DIRECTORY, "::", CT.OPEN_DIRECTORY));
			c.close();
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
			Connect(new_port, "new").close();
		}

		[Fact]
		public void Folders_AddedOrUncheckedInTheListReachTheRunningServer()
		{
			Start("path0={a}\r\nalias0=Movies\r\nsub0=1\r\n", true);
			TsTcpClientServer c = Connect(port);
			Assert.Contains("Movies::sub\t", Req(c, CT.OPEN_DIRECTORY, "Movies::", CT.OPEN_DIRECTORY));
			form.rootDirs.add(new TsRootDirectory(Path.Combine(dir, "b"), false, "Other", null));
			Assert.Contains("Other::\t", Req(c, CT.OPEN_DIRECTORY, "::", CT.OPEN_DIRECTORY));
			form.lstFolder.Items[0].Checked = false;
			Application.DoEvents();
			Assert.DoesNotContain("Movies::sub\t", Req(c, CT.OPEN_DIRECTORY, "Movies::", CT.OPEN_DIRECTORY));
			c.close();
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

		/// <summary>
		/// The section parser accepts a real PAT with its CRC, also in the first packet seen when it follows the tail of
		/// an earlier section (pointer field), and a changed PAT right after it, also one whose payload is only shorter.
		/// </summary>
		[Fact]
		public void Rules_PatSectionWithCrcIsAccepted()
		{
			TsSection section = new TsSection(0);
			byte[] first = Packet(0, 0, new byte[] { 0x12, 0x34 }.Concat(Pat).ToArray());
			first[4] = 2;
			section.put(first, 0);
			Assert.Equal(1, section.ChangeCount);
			Assert.Equal(new byte[] { 0x00, 0x01, 0xE1, 0x00 }, section.getData());
			section.put(Packet(0, 1, Pat2), 0);
			Assert.Equal(2, section.ChangeCount);
			section.put(Packet(0, 2, Crc(0x00, 0xB0, 0x11, 0x00, 0x01, 0xC5, 0x00, 0x00, 0x00, 0x01, 0xE1, 0x00, 0x00, 0x02, 0xE1, 0x10)), 0);
			section.put(Packet(0, 3, Pat), 0);
			Assert.Equal(4, section.ChangeCount);
			Assert.Equal(new byte[] { 0x00, 0x01, 0xE1, 0x00 }, section.getData());
			Assert.False(section.isError);
		}

		/// <summary>
		/// A PMT PID that a new PAT gives to another service lists that service; a PMT in two packets is replayed
		/// whole; table packets pushed together are all copied for the client (both senders), and a flush copies none.
		/// </summary>
		[Fact]
		public void Rules_ServicesAndTheirTablePackets()
		{
			TsProgramTable table = new TsProgramTable();
			table.push(Packet(0, 0, Pat), 0);
			table.push(Packet(0, 1, Crc(0x00, 0xB0, 0x0D, 0x00, 0x01, 0xC3, 0x00, 0x00, 0x00, 0x02, 0xE1, 0x00)), 0);
			Assert.NotNull(table.ServiceList[2]);

			// PMT of service 1: PCR PID 0x101 and 40 streams, 216 bytes.
			table = new TsProgramTable();
			table.push(Packet(0, 0, Pat), 0);
			byte[] pmt = Crc(new byte[] { 0x02, 0xB0, 0xD5, 0x00, 0x01, 0xC1, 0x00, 0x00, 0xE1, 0x01, 0xF0, 0x00 }
				.Concat(Enumerable.Range(0, 40).SelectMany(i => new byte[] { 0x02, 0xE1, (byte)(2 + i), 0xF0, 0x00 })).ToArray());
			byte[] part1 = Packet(0x100, 0, pmt.Take(183).ToArray());
			byte[] part2 = Enumerable.Repeat((byte)0xFF, 188).ToArray();
			new byte[] { 0x47, 0x01, 0x00, 0x11 }.Concat(pmt.Skip(183)).ToArray().CopyTo(part2, 0);
			table.push(part1, 0);
			table.push(part2, 0);
			byte[] fake = table.createFakePacket(1, 188, false);
			Assert.Equal(part1.Concat(part2), fake.Skip(188));

			byte[] tables = Packet(0, 0, Pat).Concat(part1).ToArray();
			foreach (TsPacketSender sender in new TsPacketSender[] { new TsPacketUdpWSender(), new TsPacketTcpWSender() })
			{
				sender.push(tables, 0, tables.Length);
				Assert.Equal(tables, ((MemoryStream)sender.GetType().GetField("mem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(sender)).ToArray());
				sender.push(null, 0, 188);
			}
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
				byte[] pmt = Crc(0x02, 0xB0, 0x12, 0x00, 0x01, 0xC1, 0x00, 0x00, 0xE1, 0x01, 0xF0, 0x00, 0x02, 0xE1, (byte)(2 + pushes % 2), 0xF0, 0x00);
				table.push(Packet(0x100, pushes, pmt), 0);
			}
			reader.Join();
			Assert.Single(table.ServiceList);
			Assert.False(missing);
		}

		/// <summary>A reader started again while it plays starts at once: its read thread is told to end, not waited out (10 s).</summary>
		[Fact]
		public void Rules_AReaderStartedAgainWhileItPlaysStartsAtOnce()
		{
			TsFileReader reader = new TsFileReader();
			Assert.True(reader.setFilename(Path.Combine(dir, "a", "one.ts")));
			reader.TsSender = new TsPacketUdpSender();
			reader.isPause = true;
			Assert.True(reader.Start(0));
			DateTime again = DateTime.Now;
			Assert.True(reader.Start(0));
			Assert.InRange((DateTime.Now - again).TotalSeconds, 0, 5);
			reader.Stop();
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
