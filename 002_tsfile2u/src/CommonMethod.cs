/*
 * Stateless helpers shared by client and server code. They cover checksum and byte comparison,
 * clamping and time formatting, picking file paths out of command-line arguments, and testing
 * modifier keys. Nothing here keeps state, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace tsfile2u
{
	/// <summary>
	/// クライアントとサーバーで共通の処理
	/// 
	/// static
	/// </summary>
	static class CommonMethod
	{
		/// <summary>
		/// CRC32(MPEG-2)を計算する
		/// 多項式0x04C11DB7、初期値0xFFFFFFFF、反転なし
		/// CRCまで含めて計算すると0になる
		/// </summary>
		internal static uint crc32(byte[] buf, int start, int length)
		{
			uint crc = 0xFFFFFFFF;
			for (int i = start; i < start + length; i++)
			{
				// The byte enters the top 8 bits and is shifted out most-significant bit first,
				// which is the non-reflected form the summary describes.
				crc ^= (uint)buf[i] << 24;
				for (int bit = 0; bit < 8; bit++)
				{
					crc = (crc & 0x80000000) != 0 ? (crc << 1) ^ 0x04C11DB7 : crc << 1;
				}
			}
			return crc;
		}

		/// <summary>
		/// バイト列を比較する
		/// 一致すれば0、不一致または範囲外なら0以外
		/// </summary>
		internal static int memcmp(byte[] a, int a_start, byte[] b, int b_start, int length)
		{
			if (a == null || b == null || a_start < 0 || b_start < 0 || a.Length < a_start + length || b.Length < b_start + length)
			{
				return -1;
			}
			for (int i = 0; i < length; i++)
			{
				if (a[a_start + i] != b[b_start + i])
				{
					// The sign shows which side is larger at the first difference, e.g. 0x10
					// against 0x20 gives -16; bad arguments also give -1, so only 0 means a match.
					return a[a_start + i] - b[b_start + i];
				}
			}
			return 0;
		}

		/// <summary>
		/// 3つの値の中央の値を返す
		/// (値, 最小, 最大)でも(最小, 値, 最大)でも範囲内に収めた値になる
		/// </summary>
		internal static int mathRange(int a, int b, int c)
		{
			// Example (15, 0, 10): Min(15,0)=0, Max(15,0)=15, Min(15,10)=10, Max(0,10)=10, so 15
			// is clamped to 10.
			return Math.Max(Math.Min(a, b), Math.Min(Math.Max(a, b), c));
		}

		/// <summary>
		/// 秒をH:MM:SSの文字列にする
		/// </summary>
		internal static string sec2time(int sec)
		{
			// Example 3725 gives "1:02:05"; hours are not padded or wrapped, so 90000 gives
			// "25:00:00".
			return (sec / 3600) + ":" + (sec / 60 % 60).ToString("00") + ":" + (sec % 60).ToString("00");
		}

		/// <summary>
		/// 引数から指定の拡張子のファイルパスを取得する
		/// 無ければ""を返す
		/// </summary>
		internal static string getFilePathFromArgs(string[] args, string ext)
		{
			foreach (string arg in args)
			{
				// Spaces and quotes are trimmed before the extension test, and the first matching
				// argument wins.
				string path = arg.Trim(' ', '"');
				if (path.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
				{
					return path;
				}
			}
			return "";
		}

		/// <summary>
		/// 引数から指定の拡張子以外の存在するファイルパスをフルパスで取得する
		/// </summary>
		internal static string[] getAnyFilePathFromArgsWithout(string[] args, string ext)
		{
			List<string> list = new List<string>();
			foreach (string arg in args)
			{
				string path = arg.Trim(' ', '"');
				// Skips switches starting with "-", files with the excluded extension, and paths
				// that do not exist.
				if (path.StartsWith("-") || path.EndsWith(ext, StringComparison.OrdinalIgnoreCase) || !File.Exists(path))
				{
					continue;
				}
				list.Add(Path.GetFullPath(path));
			}
			return list.ToArray();
		}

		/// <summary>
		/// キーに修飾キーが含まれるかどうか
		/// </summary>
		internal static bool isKeyMod(Keys key, Keys mod)
		{
			return (key & mod) == mod;
		}
	}
}
