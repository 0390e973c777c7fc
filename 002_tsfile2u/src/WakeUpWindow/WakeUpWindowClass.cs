/*
 * Finds another running process with the same name and main module file as this one and returns
 * it, or null. When wakeup is true and one is found, its main window is restored if minimized and
 * then brought to the foreground.
 */
using System.Diagnostics;

namespace WakeUpWindow {
	class WakeUpWindowClass {
		public static Process WakeupWindow(bool wakeup) {
			Process currentProcess;
			Process[] procs;
			Process wakeupProcess = null;

			currentProcess = Process.GetCurrentProcess();
			procs = Process.GetProcessesByName(currentProcess.ProcessName);
			foreach(Process p in procs) {
				if(p.Id != currentProcess.Id) {
					/* プロセス名が同じでパスが同じものを対象にする */
					// A process whose modules cannot be read (another user, elevated) is not ours.
					try {
						if(p.MainModule.FileName == currentProcess.MainModule.FileName) {
							wakeupProcess = p;
							break;
						}
					} catch(System.ComponentModel.Win32Exception) {
					}
				}
			}

			if(wakeupProcess != null) {
				if(wakeup) {
					// Only a minimized window is restored, while SetForegroundWindow runs in
					// either case.
					if(WindowsAPI.IsIconic(wakeupProcess.MainWindowHandle)) {
						WindowsAPI.ShowWindowAsync(
							wakeupProcess.MainWindowHandle,
							WindowsAPI.ShowWindowEnum.SW_RESTORE);
					}

					WindowsAPI.SetForegroundWindow(wakeupProcess.MainWindowHandle);
				}
			}

			return wakeupProcess;
		}
	}
}
