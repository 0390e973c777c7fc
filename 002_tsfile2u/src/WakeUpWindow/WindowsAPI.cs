/*
 * Imports three user32 functions and the restore command value, used to check whether a window is
 * minimized, restore it and bring it to the front.
 */
using System;
using System.Runtime.InteropServices;

namespace WakeUpWindow {
	/// <summary>
	/// ウィンドウを前面に出すためのuser32の関数
	/// </summary>
	class WindowsAPI {
		internal enum ShowWindowEnum : int {
			SW_RESTORE = 9,
		}

		[DllImport("user32.dll")]
		internal static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		internal static extern bool ShowWindowAsync(IntPtr hWnd, ShowWindowEnum nCmdShow);

		[DllImport("user32.dll")]
		internal static extern bool SetForegroundWindow(IntPtr hWnd);
	}
}
