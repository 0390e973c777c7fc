/*
 * Writes timestamped lines to a log file in the executable's folder, and reports errors either in
 * a message box or in that log. open sets both the file and the reporting mode. Until open gives a
 * non-empty name, filename stays empty and write_log writes nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace tsfile2u
{
	/// <summary>
	/// ログとエラーを表示するクラス。
	/// エラー表示はMessageBoxで。
	/// 
	/// static
	/// </summary>
	class CommonLog
	{
		static string filename = "";
		/// <summary>
		/// filename itself is replaced by open, so the log is locked on this object.
		/// </summary>
		static readonly object objLock = new object();

		static bool message_box_show = true;

		internal static void open(string file, bool use_message_box)
		{
			message_box_show = use_message_box;

			// 現在位置を保存
			lock (objLock)
			{
				if (file != null && file != "")
				{
					// Only the file name part of file is kept and placed in the executable's
					// folder, so "logs\run.txt" becomes the executable's folder plus "run.txt".
					filename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), System.IO.Path.GetFileName(file));
				}
				else
				{
					filename = "";
				}
			}
		}

		internal static void write_log(string message)
		{
			lock (objLock)
			{
				if (filename != "")
				{
					// Each entry gets a local timestamp prefix and ends with CRLF. AppendAllText
					// creates the file if it is missing.
					System.IO.File.AppendAllText(filename, "[" + System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "] " + message + "\r\n");
				}
			}
		} // write_log

		#region デバッグ用

		static string queLog = "";

		internal static void write_debug(string message)
		{
		}
		internal static void write_debug(string message, Exception ex)
		{
		}
		#endregion

		internal static void show_error(string error, Exception ex)
		{
			if (ex != null)
			{
				error += "\r\n\r\n" + ex.Message;
			}

			// When open turned message boxes off, the error text goes to the log instead, so it is
			// lost if no log file is set.
			if (message_box_show)
			{
				MessageBox.Show(error, "エラー");
			}
			else
			{ 
				write_log(error);
			}
		}

		#region デバッグ用
		internal static void write_byte(byte[] data)
		{
		}
		#endregion

		internal static void flush_push_debug()
		{

		}
	}
}
