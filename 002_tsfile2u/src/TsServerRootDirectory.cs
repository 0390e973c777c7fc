/*
 * Keeps the list of shared root folders together with the ListView rows that show them. A request
 * path names a root by alias before "::", with an optional subpath after it; searchRootDir matches
 * the alias ignoring case, and joinRootDir turns the request into a real path, refusing any result
 * outside that root. TsRootDirectory holds one folder's path, alias and subfolder flag and writes
 * each change through to its row.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

namespace tsfile2u
{
	internal class TsServerRootDirectory
	{
		/// <summary>
		/// フォルダリストのリストビュー オブジェクト
		/// </summary>
		private ListView lstFolder;
		/// <summary>
		/// 配信フォルダリスト
		/// </summary>
		private ArrayList aryFolder = new ArrayList();
		
		internal TsServerRootDirectory(ListView lstFolder)
		{
			this.lstFolder = lstFolder;
		}

		/// <summary>
		/// A duplicate alias, ignoring case, returns false and adds nothing.
		/// </summary>
		internal bool add(TsRootDirectory root_dir)
		{
			if (searchRootDir(root_dir.alias) != null)
			{
				return false;
			}
			aryFolder.Add(root_dir);
			lstFolder.Items.Add(root_dir.lviFolder);
			return true;
		}

		internal void remove(ListViewItem item)
		{
			TsRootDirectory root_dir = searchRootDir(item.SubItems[0].Text);
			lstFolder.Items.Remove(root_dir.lviFolder);
			aryFolder.Remove(root_dir);
		}

		internal int Count
		{
			get
			{
				return this.aryFolder.Count;
			}
		}
		/// <summary>
		/// Entries whose folder is gone are left out of the result but stay in the list.
		/// </summary>
		internal TsRootDirectory[] getRootDirectories()
		{
			Queue<TsRootDirectory> que_adjusted_root_dir = new Queue<TsRootDirectory>();
			foreach(TsRootDirectory rd in aryFolder.ToArray())
			{
				//無効なパスを削除
				if (Directory.Exists(rd.path))
				{
					que_adjusted_root_dir.Enqueue(rd);
				}
			}
			return que_adjusted_root_dir.ToArray();
		}

		internal void changeAcceptSubDirecotry(string dir_alias, bool accept)
		{
			TsRootDirectory root_dir = searchRootDir(dir_alias);
			if(root_dir != null)
			{
				root_dir.AcceptSubDirectory = accept;
			}
		}

		/// <summary>
		/// E.g. "Movies::\sub\a.ts" becomes "Movies::sub\a.ts", splits into "Movies" and
		/// "sub\a.ts", and gives the Movies root path joined with sub\a.ts; with nothing after "::"
		/// the root path itself is returned.
		/// </summary>
		internal string joinRootDir(string request_path)
		{
			string[] split_key = { "::" };
			string[] dirs = request_path.Replace("::\\","::").Split(split_key,StringSplitOptions.RemoveEmptyEntries);
			TsRootDirectory root_dir = searchRootDir(request_path);
			if ( root_dir == null )
			{
				return null;
			}
			//ルートフォルダ移動中にフォルダが移動されることがあるので一応
			if (Directory.Exists(root_dir.path) == false)
			{
				return null;
			}

			if( dirs.Length >= 2 )
			{
				string joined = Path.Combine( root_dir.path, dirs[dirs.Length-1].Replace('\\', Path.DirectorySeparatorChar) );
				// Rejects results such as "..\x", or a rooted subpath, that resolve outside the
				// root.
				if (isInsideDirectory(root_dir.path, joined) == false)
				{
					return null;
				}
				return joined;	
			}

			return root_dir.path;
		}

		/// <summary>
		/// The separator added before StartsWith keeps C:\data2 from counting as inside C:\data.
		/// Any path error counts as outside.
		/// </summary>
		private static bool isInsideDirectory(string base_dir, string path)
		{
			try
			{
				string full_base = Path.GetFullPath(base_dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				string full_path = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				if (string.Equals(full_path, full_base, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
				return full_path.StartsWith(full_base + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}

		internal bool isAcceptSubDirectory(string path)
		{
			TsRootDirectory root_dir = searchRootDir(path);
			return(root_dir != null && root_dir.AcceptSubDirectory);
		}

		/// <summary>
		/// Takes the first non-empty part split on "::", lower-cased, then only the text after its
		/// last backslash, e.g. "x\Movies::y" matches alias "movies". A trailing backslash keeps
		/// the whole text, so "C:\" can match a drive-root alias.
		/// </summary>
		internal TsRootDirectory searchRootDir(string dir_alias)
		{
			string[] split_key = { "::" };
			string[] key_word = dir_alias.Split(split_key,StringSplitOptions.RemoveEmptyEntries);

			string s_MatchWord = dir_alias.ToLower();
			if(key_word.Length >= 1)
			{
				s_MatchWord = key_word[0].ToLower();
			}

			int iIndexBackSlash = s_MatchWord.LastIndexOf("\\");
			if (iIndexBackSlash < s_MatchWord.Length - 1)
			{
				s_MatchWord = s_MatchWord.Substring(iIndexBackSlash + 1);
			}
			for( int i=0; i<aryFolder.Count; i++ )
			{
				TsRootDirectory root_dir = (TsRootDirectory)aryFolder[i];
				string s_Alias = root_dir.alias.ToLower();
				if (s_MatchWord == s_Alias)
				{
					return root_dir;
				}
			}
			return null;
		}

		/// <summary>
		/// E.g. "Movies::sub\a" gives "Movies::sub", "Movies::sub" gives "Movies::", and "Movies::"
		/// or "Movies::\" gives "::", the top level.
		/// </summary>
		internal static string splitParentDirectory(string dir)
		{
			//直接子ディレクトリを除く
			int index_child_dir_split = dir.LastIndexOf(":\\");
			if( index_child_dir_split == dir.Length-2 )
			{
				return "::";
			}
			else if(dir.IndexOf("\\", index_child_dir_split+2) > 0)
			{
				//親ディレクトリ
				return dir.Substring(0, dir.LastIndexOf("\\"));
			}
			else if(dir.IndexOf("::")>0 && dir.IndexOf("::")<dir.Length-2)
			{
				//別名化されたフォルダのバックスラッシュ
				return dir.Substring(0, dir.LastIndexOf("::")+2);
			}

			return "::";
		}

		/// <summary>
		/// True for "Movies::" but not for "::" alone.
		/// </summary>
		internal static bool isRootDirectory(string dir)
		{
			return dir.Length > 2 && dir.LastIndexOf("::") == dir.Length - 2;
		}
	}
	/// <summary>
	/// ルートフォルダ
	/// </summary>
	internal class TsRootDirectory
	{
		/// <summary>
		/// 配信フォルダのパス
		/// </summary>
		private string fullpath;
		/// <summary>
		/// 配信エイリアス
		/// </summary>
		private string alias_name;
		/// <summary>
		/// サブディレクトリを配信可能かどうか
		/// </summary>
		private bool accept_sub_directory;

		internal string path
		{
			get
			{
				return fullpath;
			}
			set
			{
				fullpath = value;
				lviFolder.SubItems[1].Text = value;
			}
		}
		/// <summary>
		/// Without a set alias the folder name is used, or the whole path when that is empty, e.g.
		/// "D:\rec" gives "rec" and "D:\" gives "D:\". The setter turns "::" into ";;" so an alias
		/// never holds the separator.
		/// </summary>
		internal string alias
		{
			get
			{
				if (alias_name != null && alias_name != "")
				{
					return alias_name;
				}

				string s_Alias = Path.GetFileName(fullpath);
				if (s_Alias == "")
				{
					s_Alias = fullpath;
				}
				return s_Alias;
			}
			set
			{
				alias_name = value;
				if (alias_name == null)
				{
					alias_name = "";
				}
				alias_name = alias_name.Replace("::", ";;");

				// Null during construction, where alias is set before the row is assigned.
				if (lviFolder != null)
				{
					lviFolder.SubItems[0].Text = alias;
				}
			}
		}

		internal bool AcceptSubDirectory
		{
			get
			{
				return accept_sub_directory;
			}
			set
			{
				accept_sub_directory = value;
				this.lviFolder.Checked = value;
			}
		}

		/// <summary>
		/// この配信フォルダ項目のリストビューインスタンス
		/// </summary>
		internal ListViewItem lviFolder;

		internal TsRootDirectory(string path, bool accept_sub, string alias, ListViewItem lviFolder)
		{
			fullpath = path;
			this.alias = alias;
			this.lviFolder = lviFolder;
			if (this.lviFolder == null)
			{
				string[] columns = { this.alias, this.path };
				this.lviFolder = new ListViewItem(columns);
			}
			AcceptSubDirectory = accept_sub;
		}

		
	}
}
