/*
 * Starts one ServerForm per ini path, taken from the arguments or else next to the exe. A named
 * mutex built from that path stops a second copy on the same ini, which brings the running window
 * to the front instead.
 */
using System;
using System.Windows.Forms;
using System.Threading;


namespace tsfile2u
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			//引数にiniが指定されていればそちらを利用する
			string iniPath = CommonMethod.getFilePathFromArgs(args, ".ini");
			if (iniPath == "")
			{
				//指定がなければexe直下のiniを使う(カレントディレクトリに依存してはならない)
				iniPath = ServerForm.GetDefaultIniPath();
			}

			// Backslashes are replaced because they are reserved in kernel object names, and
			// upper-casing makes path case irrelevant, e.g. C:\a.ini gives C:--A.INI.
			Mutex mutex = new Mutex(false, iniPath.Replace(@"\","--").ToUpper() ); //ミューテックスを作成
			if( mutex.WaitOne(0, false) == false )
			{
				//起動してる場合は最前面に持ってくる
				WakeUpWindow.WakeUpWindowClass.WakeupWindow(true);
			}
			else
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new ServerForm(args));
			}
			GC.KeepAlive(mutex);
			mutex.Close();
		}
	}
}
