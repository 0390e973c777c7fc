/*
 * Server main window. It loads settings and shared folders from an ini file into its controls and
 * starts a TsFileServer from those values when shown. When Apply is pressed, it rebuilds the
 * server only if the joined settings string has changed. Folder add, edit, delete and checkbox
 * changes go through rootDirs; add, edit and delete also rewrite the ini at once. The server calls
 * write_log and updateWindowControl from its own threads, so those calls run on the UI thread
 * through invokeUI. A 250 ms timer animates the tray icon while a client is connected and
 * refreshes the title and tray text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using tsfile2u.Properties;

namespace tsfile2u
{
	/// <summary>
	/// サーバーのメイン画面
	/// 配信フォルダと設定の編集・ini保存、TsFileServerの起動と停止、ログ、トレイ表示
	/// </summary>
	internal partial class ServerForm : Form
	{
		private const string INI_SERVER = "server";
		private const string INI_FOLDER = "folder";
		private string ini_path;
		internal TsServerRootDirectory rootDirs;
		/// <summary>
		/// Null while stopped or after a failed start; the status text and tray icon both test it.
		/// </summary>
		internal TsFileServer server;
		/// <summary>
		/// 動作中のサーバーに渡した設定。変わったらサーバーを作り直す
		/// </summary>
		private string server_settings;
		/// <summary>
		/// 送信中アニメーション4枚と待機中のアイコン
		/// </summary>
		private Icon[] tray_icons = { Resources.tsfile2u_server_send0, Resources.tsfile2u_server_send1,
			Resources.tsfile2u_server_send2, Resources.tsfile2u_server_send3, Resources.tsfile2u_server_16 };
		/// <summary>
		/// Counts ticks while connected; only its value modulo 4 picks a frame.
		/// </summary>
		private int icon_frame;

		internal ServerForm(string[] args)
		{
			InitializeComponent();
			this.Icon = Resources.tsfile2u_server;
			notifyIcon1.Icon = tray_icons[4];
			// Created before loadIni, because loading adds each saved folder through it.
			rootDirs = new TsServerRootDirectory(lstFolder);
			//Programと同じ順でiniを決める
			ini_path = CommonMethod.getFilePathFromArgs(args, ".ini");
			// An .ini among the arguments is used; otherwise the ini next to the executable.
			if (ini_path == "")
			{
				ini_path = GetDefaultIniPath();
			}
			loadIni();
		}

		/// <summary>
		/// exe直下のini
		/// </summary>
		internal static string GetDefaultIniPath()
		{
			return Path.ChangeExtension(Application.ExecutablePath, ".ini");
		}

		#region ini

		internal void loadIni()
		{
			txtAccessKey.Text = IniFileHandler.GetPrivateProfileString(INI_SERVER, "access_key", "", ini_path);
			string ext = IniFileHandler.GetPrivateProfileString(INI_SERVER, "ext", "", ini_path);
			if (ext != "")
			{
				txtExt.Text = ext;
			}
			// Each current control value is passed as the default, so missing keys keep the
			// designer values; an empty ext likewise keeps "*.ts;*.m2ts".
			IniFileHandler.ini2nud(nudPort, ini_path, INI_SERVER, "port", (int)nudPort.Value);
			IniFileHandler.ini2nud(nudBufferCount, ini_path, INI_SERVER, "buffer_count", (int)nudBufferCount.Value);
			IniFileHandler.ini2nud(nudMaxFileinfoRead, ini_path, INI_SERVER, "max_fileinfo_read", (int)nudMaxFileinfoRead.Value);
			chkSendFiletime.Checked = IniFileHandler.GetPrivateProfileInt(INI_SERVER, "send_filetime", 1, ini_path) != 0;
			//配信フォルダは path0, alias0, sub0, path1 ... と番号付きで並ぶ
			for (int i = 0; ; i++)
			{
				// Reading stops at the first empty path, so with path0 and path2 present but no
				// path1, the folder in path2 is never loaded.
				string path = IniFileHandler.GetPrivateProfileString(INI_FOLDER, "path" + i, "", ini_path);
				if (path == "")
				{
					break;
				}
				rootDirs.add(new TsRootDirectory(path, IniFileHandler.GetPrivateProfileInt(INI_FOLDER, "sub" + i, 0, ini_path) != 0,
					IniFileHandler.GetPrivateProfileString(INI_FOLDER, "alias" + i, "", ini_path), null));
			}
		}

		internal void saveIni()
		{
			IniFileHandler.CreateIniHeader(ini_path, INI_SERVER);
			IniFileHandler.appendIni(ini_path, INI_SERVER, "access_key", txtAccessKey.Text, null);
			IniFileHandler.appendIni(ini_path, INI_SERVER, "port", nudPort.Value, null);
			IniFileHandler.appendIni(ini_path, INI_SERVER, "ext", txtExt.Text, null);
			IniFileHandler.appendIni(ini_path, INI_SERVER, "buffer_count", nudBufferCount.Value, null);
			IniFileHandler.appendIni(ini_path, INI_SERVER, "max_fileinfo_read", nudMaxFileinfoRead.Value, null);
			IniFileHandler.appendIni(ini_path, INI_SERVER, "send_filetime", chkSendFiletime.Checked ? 1 : 0, null);
			IniFileHandler.AddIniHeader(ini_path, INI_FOLDER);
			// Folders are renumbered from 0 in list order, which keeps the unbroken numbering
			// loadIni depends on.
			for (int i = 0; i < lstFolder.Items.Count; i++)
			{
				// A row's first column text is the key used to find its TsRootDirectory.
				TsRootDirectory root_dir = rootDirs.searchRootDir(lstFolder.Items[i].SubItems[0].Text);
				IniFileHandler.appendIni(ini_path, INI_FOLDER, "path" + i, root_dir.path, null);
				IniFileHandler.appendIni(ini_path, INI_FOLDER, "alias" + i, root_dir.alias, null);
				IniFileHandler.appendIni(ini_path, INI_FOLDER, "sub" + i, root_dir.AcceptSubDirectory ? 1 : 0, null);
			}
		}

		#endregion

		#region サーバー起動・停止

		private void ServerForm_Shown(object sender, EventArgs e)
		{
			// The server starts only after the constructor's loadIni has filled the controls it
			// reads.
			startServer();
			timer1.Start();
		}

		/// <summary>
		/// TsFileServerに渡す設定を1つの文字列にする（再起動の要否判定用）
		/// </summary>
		private string getServerSettings()
		{
			// The extension list is normalized first, so " *.TS ; *.ts" and "*.ts" both become
			// ".ts" and compare equal.
			return txtAccessKey.Text + "\n" + nudPort.Value + "\n" + normalizeExt(txtExt.Text) + "\n" + nudBufferCount.Value
				+ "\n" + nudMaxFileinfoRead.Value + "\n" + chkSendFiletime.Checked;
		}

		/// <summary>
		/// 拡張子リストの重複・空要素を除く（空要素で拡張子無しも一覧してしまう）
		/// </summary>
		internal static string normalizeExt(string ext)
		{
			List<string> list = new List<string>();
			foreach (string e in ext.Split(';'))
			{
				// Example "*.TS;;*.m2ts" yields ".ts" and ".m2ts"; the empty middle entry is
				// dropped.
				string s = e.Trim().Replace("*", "").ToLower();
				if (s != "" && !list.Contains(s))
				{
					list.Add(s);
				}
			}
			// If nothing remains, ".ts" is used.
			return list.Count == 0 ? ".ts" : string.Join(";", list.ToArray());
		}

		internal void startServer()
		{
			// Recorded before the attempt; a failed start leaves server null, which makes Apply
			// retry.
			server_settings = getServerSettings();
			try
			{
				server = new TsFileServer(this, txtAccessKey.Text, (int)nudPort.Value, (int)nudBufferCount.Value,
					normalizeExt(txtExt.Text), rootDirs, chkSendFiletime.Checked, (int)nudMaxFileinfoRead.Value);
			}
			catch (Exception e)
			{
				server = null;
				write_log("", "サーバーを開始できませんでした。 " + e.Message);
			}
			updateWindowControl();
		}

		private void stopServer()
		{
			if (server != null)
			{
				server.closeAll();
				server = null;
			}
		}

		internal void btnApply_Click(object sender, EventArgs e)
		{
			saveIni();
			// Settings are saved either way. Folder changes are not part of the settings string,
			// so they alone never restart the server.
			if (server == null || server_settings != getServerSettings())
			{
				stopServer();
				startServer();
			}
		}

		private void ServerForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			timer1.Stop();
			stopServer();
			saveIni();
			// Hiding the icon keeps it from staying in the notification area after the form
			// closes.
			notifyIcon1.Visible = false;
		}

		#endregion

		#region 配信フォルダ

		private void btnAdd_Click(object sender, EventArgs e)
		{
			DirectorySettingForm dlg = new DirectorySettingForm(this, rootDirs, null);
			// The ini is written only when rootDirs.add accepts the new folder.
			if (dlg.ShowDialog(this) == DialogResult.OK && rootDirs.add(dlg.root_dir))
			{
				saveIni();
			}
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			if (lstFolder.SelectedItems.Count == 0)
			{
				return;
			}
			// The selected row is looked up by its first column text, as in saveIni.
			TsRootDirectory root_dir = rootDirs.searchRootDir(lstFolder.SelectedItems[0].SubItems[0].Text);
			DirectorySettingForm dlg = new DirectorySettingForm(this, rootDirs, root_dir);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				//OKでは新しいインスタンスが返るので、編集中の項目に値を写す（リストの表示も変わる）
				root_dir.path = dlg.root_dir.path;
				root_dir.alias = dlg.root_dir.alias;
				root_dir.AcceptSubDirectory = dlg.root_dir.AcceptSubDirectory;
				saveIni();
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (lstFolder.SelectedItems.Count > 0)
			{
				rootDirs.remove(lstFolder.SelectedItems[0]);
				saveIni();
			}
		}

		private void lstFolder_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Only rootDirs changes here; the ini picks this up on the next save.
			rootDirs.changeAcceptSubDirecotry(e.Item.SubItems[0].Text, e.Item.Checked);
		}

		#endregion

		#region ログ・表示（TsFileServerのスレッドからも呼ばれる）

		/// <summary>
		/// UIスレッドで実行する。ハンドルが無い・破棄済みの時は黙って捨てる
		/// </summary>
		private void invokeUI(MethodInvoker method)
		{
			try
			{
				if (InvokeRequired)
				{
					// BeginInvoke queues the call without waiting, so a server thread does not
					// block on the UI.
					BeginInvoke(method);
				}
				else if (!IsDisposed)
				{
					method();
				}
			}
			catch (InvalidOperationException)
			{
			}
		}

		/// <summary>
		/// 状態表示（上書き。""で消す）
		/// </summary>
		internal void write_log(string message)
		{
			invokeUI(delegate { lblStatus.Text = message; });
		}

		/// <summary>
		/// 履歴ログ（接続元アドレスとメッセージ）
		/// </summary>
		internal void write_log(string address, string message)
		{
			invokeUI(delegate
			{
				// Line breaks are turned into spaces so each entry stays on one row, and TopIndex
				// scrolls to the newest entry.
				lstLog.Items.Add(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss ") + (address + " " + message).Replace("\r\n", " "));
				lstLog.TopIndex = lstLog.Items.Count - 1;
			});
		}

		internal void updateWindowControl()
		{
			invokeUI(delegate
			{
				// There are three states: stopped when server is null, waiting when no client is
				// connected, otherwise the client address and buffer count.
				string state = server == null ? "停止中" : !server.isConnecting ? "接続待ち"
					: server.ClientAddress + " と接続中 バッファ" + server.getNowBufferCount();
				Text = "tsfile2u_server - " + state;
				notifyIcon1.Text = state;
			});
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			bool connecting = server != null && server.isConnecting;
			// Frames 0 to 3 cycle while connected; index 4 is the idle icon.
			notifyIcon1.Icon = connecting ? tray_icons[icon_frame++ % 4] : tray_icons[4];
			updateWindowControl();
		}

		private void mnuShow_Click(object sender, EventArgs e)
		{
			Show();
			// Restores a minimized window before bringing it forward.
			WindowState = FormWindowState.Normal;
			Activate();
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion
	}
}
