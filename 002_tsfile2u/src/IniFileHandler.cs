using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace tsfile2u
{
	/// <summary>
	/// プロパティを１ファイル１クラスにすると、csが増えすぎるので、
	/// 関係深いもの同士をひとつのクラスにする。。。
	/// </summary>
	class IniFileHandler
	{
		#region [DllImport]
		/// <summary>
		/// ini ファイルを操作する １
		/// </summary>
		/// <param name="lpAppName"></param>
		/// <param name="lpKeyName"></param>
		/// <param name="lpDefault"></param>
		/// <param name="lpReturnedString"></param>
		/// <param name="nSize"></param>
		/// <param name="lpFileName"></param>
		/// <returns></returns>
		[DllImport("KERNEL32.DLL")]
		public static extern uint
				GetPrivateProfileString(
				string lpAppName,        // アプリケ?ションのセクション名
				string lpKeyName,        // キ?の名前
				string lpDefault,        // 初期値
				StringBuilder lpReturnedString, // 説?文字列
				uint nSize,              // 説?文字列サイズ
				string lpFileName        // 初期化ファイルの名前
				);
		/// <summary>
		/// ini ファイルを操作する ２
		/// </summary>
		/// <param name="lpAppName"></param>
		/// <param name="lpKeyName"></param>
		/// <param name="lpDefault"></param>
		/// <param name="lpReturnedString"></param>
		/// <param name="nSize"></param>
		/// <param name="lpFileName"></param>
		/// <returns></returns>
		[DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
		public static extern uint
				GetPrivateProfileStringByByteArray(
				string lpAppName,        // アプリケ?ションのセクション名
				string lpKeyName,        // キ?の名前
				string lpDefault,        // 初期値
				byte[] lpReturnedString, // 説?文字列
				uint nSize,              // 説?文字列サイズ
				string lpFileName        // 初期化ファイルの名前
				);
		/// <summary>
		/// ini ファイルを操作する ３
		/// </summary>
		/// <param name="lpAppName"></param>
		/// <param name="lpKeyName"></param>
		/// <param name="lpDefault"></param>
		/// <param name="lpFileName"></param>
		/// <returns></returns>
		[DllImport("KERNEL32.DLL")]
		public static extern int
				GetPrivateProfileInt(
				string lpAppName,        // アプリケ?ションのセクション名
				string lpKeyName,        // キ?の名前
				int nDefault,            // 初期値
				string lpFileName        // 初期化ファイルの名前
				);

		[DllImport("KERNEL32.DLL")]
		public static extern uint
				WritePrivateProfileString(
				string lpAppName,     // セクション名
				string lpKeyName,     // キー名
				string lpString,      // セット文字
				string lpFileName     // 書込ファイル名      
				);
		#endregion

		#region ファイルしてw行
		/// <summary>
		/// ファイル新規作成
		/// </summary>
		/// <param name="ini_path"></param>
		/// <param name="iniApp"></param>
		public static void CreateIniHeader(string ini_path, string iniApp)
		{
			// Any existing file is removed first, so the section header is always the first line
			// of a fresh file.
			IniFileHandler.InitializeIni(ini_path);
			AddIniHeader(ini_path, iniApp);
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="ini_path"></param>
		public static void InitializeIni(string ini_path)
		{
			File.Delete(ini_path);
		}

		public static void AddIniHeader(string ini_path, string iniApp)
		{
			// Written with Encoding.Default so the ANSI profile APIs read it back with the same
			// code page.
			File.AppendAllText(ini_path, "[" + iniApp + "]" + "\r\n", Encoding.Default);
		}

		#endregion


		/// <summary>
		/// ini値読込、文字列１つです
		/// </summary>
		/// <param name="lpAppName">セクション</param>
		/// <param name="lpKeyName">キー</param>
		/// <param name="lpDefault">デフォルト値</param>
		/// <param name="lpFileName">ファイル</param>
		/// <returns>戻り値</returns>
		public static string GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpFileName)
		{
			StringBuilder sb = new StringBuilder(1024);
			// The lpDefault argument is ignored: an empty string is passed, so a missing key
			// yields "" rather than the caller's default. Values longer than 1023 characters are
			// cut off by the API.
			GetPrivateProfileString(lpAppName, lpKeyName, "", sb, (uint)sb.Capacity, lpFileName);
			return sb.ToString();
		}
		/// <summary>
		/// ini値読込、文字列配列です。
		/// </summary>
		/// <param name="lpAppName">セクション</param>
		/// <param name="lpKeyName">キー</param>
		/// <param name="lpDefault">デフォルト値</param>
		/// <param name="lpFileName">ファイル</param>
		/// <returns></returns>
		public static string[] GetPrivateProfileStringList(string lpAppName, string lpKeyName, string lpDefault, string lpFileName)
		{
			// バッファ long にすること Unicode32 に対応
			byte[] lpReturnedString = new byte[4096];

			// The ANSI entry point is bound explicitly so the byte buffer holds Encoding.Default
			// bytes, matching the decode below.
			uint ret = IniFileHandler.GetPrivateProfileStringByByteArray(lpAppName, lpKeyName, "", lpReturnedString, (uint)lpReturnedString.Length, lpFileName);

			// 文字列要素を分割して返す
			// 終端が \0\0 なので
			if (0 < ret)
			{
				// With a null key the API returns all key names separated by '\0'; ret excludes
				// the final terminator, so dropping one more byte removes the trailing '\0' and
				// Split yields no empty last entry. Example: "a\0b\0" gives ret 4, the first 3
				// bytes decode to "a\0b", which splits into two names.
				string token = Encoding.Default.GetString(lpReturnedString, 0, (int)ret - 1);
				return token.Split(new char[] { '\0' });
			}
			// A return of 0 means nothing found, and an empty array is returned rather than null.
			return new string[0];
		}

		/// <summary>
		/// iniローカルファイルに追記
		/// </summary>
		/// <param name="iniPath"></param>
		/// <param name="iniApp">項目名</param>
		/// <param name="iniKey">項目値</param>
		/// <param name="value">値</param>
		/// <memo name="memo">備考</memo>
		internal static void appendIni(string iniPath, string iniApp, string iniKey, object value,string memo)
		{
			string valueString = "";
			if (iniKey != null && iniKey != "")
			{
				// value.ToString() is only called when a key is given, so value may be null for
				// memo-only lines.
				valueString = iniKey + "=" + value.ToString() + "\r\n";
			}
			if (memo != null && memo != "")
			{
				memo = memo + "\r\n";
			}

			// Either part may be empty; with both empty nothing visible is appended.
			File.AppendAllText(iniPath, valueString + memo, Encoding.Default);
		}

		/// <summary>
		/// INIファイル読込む
		/// キーが登録されていない場合は、何も行わない。
		/// </summary>
		internal static void ini2nud(System.Windows.Forms.NumericUpDown nud, string iniPath, 
			string iniApp, string iniKey, int defaultValue)
		{
			// 読みに行く数値をnudの制限内にする。
			int iniValue = IniFileHandler.GetPrivateProfileInt(iniApp, iniKey, defaultValue, iniPath);
			// Clamped so an out-of-range INI value cannot throw when assigned to the
			// NumericUpDown.
			nud.Value = CommonMethod.mathRange(iniValue,
				(int)nud.Minimum, (int)nud.Maximum);
		}

	}
}
