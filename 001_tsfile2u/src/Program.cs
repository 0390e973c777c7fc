/*
 * Starts the application, allowing only one running instance unless "-new" is given. The first
 * instance owns a named mutex and runs ClientForm. A later launch does not open a window; it
 * brings the running one forward and sends it the argument file paths, .ini files excluded, joined
 * by tabs.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using WakeUpWindow;

namespace tsfile2u {
    static class Program {
        /// <summary>
        /// アプリケーションのメインエントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            bool new_process = false;
            foreach (string arg in args) {
                // Compared in lower case, so "-NEW" also matches.
                if (arg.ToLower() == "-new") {
                    new_process = true;
                    break;
                }
            }
            if (new_process) {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new ClientForm(args));
                return;
            }

            string mutexName = "tsfile2u";
            Mutex mutex = new Mutex(false, mutexName);

            // A zero timeout makes this a non-blocking check; true means this process now owns the
            // mutex.
            bool myProcess = mutex.WaitOne(0, false);
            if (myProcess) {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new ClientForm(args));
            }
            else {
                Process paramSendedParent = WakeUpWindowClass.WakeupWindow(true);
                try {
                    string[] filePathList = CommonMethod.getAnyFilePathFromArgsWithout(args, ".ini");
                    // Nothing is sent when no process was returned or no file paths remain.
                    if (paramSendedParent != null && filePathList.Length>0) {
                        ClassSendMessage.SendMessageString(paramSendedParent.MainWindowHandle, String.Join("\t", filePathList));
                    }
                }
                catch (Exception ex) {
                    CommonLog.show_error("二重起動の引数渡しに失敗しました。", ex);
                }
            }
            // Keeps the mutex reachable until Run returns, so it is not collected and released
            // while the form is open.
            GC.KeepAlive(mutex);
            mutex.Close();
        }
    }
}
