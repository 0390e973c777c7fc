/*
 * Moves input focus to a target window and later hands it back to the window that was in front
 * before. attach records the current foreground window, saves the system foreground lock timeout
 * and sets it to zero, and attaches input queues to the target window's thread. It then calls
 * setForegroundWindow. deattach and deattachNotResetForeground detach those queues and write the
 * saved timeout back; deattach also retries bringing the old window forward. Thread ids are looked
 * up only on the first getProcessId call, so later attaches on the same instance reuse them.
 * Static helpers check window handles and refresh a Process whose main window handle is not yet
 * valid.
 */
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace SendInputImport
{
    public class SetForeGround
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        static extern int GetWindowThreadProcessId(IntPtr hWnd, out uint ProcessId);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, IntPtr pvParam, uint fWinIni);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SystemParametersInfo(uint uiAction, uint uiParam, ref IntPtr pvParam, uint fWinIni);
        [DllImport("kernel32.dll")]
        static extern int GetCurrentThreadId();
        [DllImport("user32.dll")]
        public static extern bool AttachThreadInput(int idAttach, int idAttachTo, bool fAttach);
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool BringWindowToTop(IntPtr hWnd);
        [DllImport("user32.dll")]
        protected static extern bool IsWindowVisible(IntPtr hWnd);
        [DllImport("user32.dll")]
        protected static extern bool IsWindow(IntPtr hWnd);

        /// <summary>
        /// These are SystemParametersInfo action codes for reading and writing the foreground lock
        /// timeout. The value read is kept in sp_time.
        /// </summary>
        private const int SPI_GETFOREGROUNDLOCKTIMEOUT = 0x2000;
        private const int SPI_SETFOREGROUNDLOCKTIMEOUT = 0x2001;
        /// <summary>
        /// The foreground window captured by attach or setForegroundWindow; resetForegroundWindow
        /// returns focus to it.
        /// </summary>
        private IntPtr hOld = IntPtr.Zero;
        private IntPtr hNew = IntPtr.Zero;
        private IntPtr sp_time = IntPtr.Zero;
        /// <summary>
        /// Thread owning hOld, left at zero when hOld was zero; dtid is the thread owning the
        /// target window hNew.
        /// </summary>
        private int stid;
        private int dtid;
        /// <summary>
        /// Set on the first lookup so that stid and dtid are never recomputed for this instance.
        /// </summary>
        private bool get_id;
        private Form frmSelf;

        internal SetForeGround(IntPtr hWnd,Form frmSelf)
        {
            hNew = hWnd;
            this.frmSelf = frmSelf;
        }

        /// <summary>
        /// When active_self is true and no form of this application is active, a foreground window
        /// on a different thread than the target cancels the operation. In that case the saved
        /// timeout is written back and false is returned.
        /// </summary>
        internal bool attach(bool active_self)
        {
            if (hNew == IntPtr.Zero)
            {
                return false;
            }
            hOld = GetForegroundWindow();
            try
            {
                // Saves the current lock timeout, then sets it to zero so SetForegroundWindow is
                // not held back by it. The saved value is restored by deattachNotResetForeground.
                SystemParametersInfo(SPI_GETFOREGROUNDLOCKTIMEOUT,0, ref sp_time, 0);
                SystemParametersInfo(SPI_SETFOREGROUNDLOCKTIMEOUT, 0, IntPtr.Zero, 0);

                if (Form.ActiveForm == null)
                {
                    if (active_self)
                    {
                        getProcessId();
                        if (stid != dtid)
                        {
                            tsfile2u.CommonLog.write_debug("他アプリ使用中なので連携キーキャンセル");
                            SystemParametersInfo(SPI_SETFOREGROUNDLOCKTIMEOUT, 0, sp_time, 0);
                            return false;
                        }
                    }
                }
                if (frmSelf != null)
                {
                    frmSelf.Activate();
                    tsfile2u.CommonLog.write_debug("キー送信のためにアクティブ化");
                }

                // This is a no-op if the ids were already read in the active_self branch above.
                getProcessId();
                if (stid != dtid)
                {
                    // Attaches the calling thread's input to the target's thread unless the caller
                    // is itself the old foreground thread. It then attaches the old foreground
                    // thread, skipped when stid is zero because there was no foreground window.
                    if (stid != GetCurrentThreadId())
                    {
                        AttachThreadInput(GetCurrentThreadId(), dtid, true);
                    }
                    if (stid != 0)
                    {
                        AttachThreadInput(stid, dtid, true);
                    }
                }
                // On success the lock timeout stays at zero and the queues stay attached until
                // deattach or deattachNotResetForeground is called.
                return setForegroundWindow();
            }
            catch (Exception ex)
            {
                tsfile2u.CommonLog.write_debug("フォアグラウンド設定失敗", ex);
            }
            return false;
        }

        /// <summary>
        /// Works only while hNew is still a window. If hOld was not captured yet, it records it now
        /// so resetForegroundWindow still has a window to return to.
        /// </summary>
        internal bool setForegroundWindow()
        {
            if (IsWindowHandle(hNew))
            {
                try
                {
                    if (hOld == IntPtr.Zero)
                    {
                        hOld = GetForegroundWindow();
                    }
                    BringWindowToTop(hNew);
                    return SetForegroundWindow(hNew);
                }
                catch (Exception ex)
                {
                    tsfile2u.CommonLog.write_debug("フォアグラウンド設定失敗", ex);
                }
            }
            return false;
        }

        /// <summary>
        /// GetWindowThreadProcessId returns the owning thread id; the process id in the out
        /// parameter is discarded.
        /// </summary>
        private void getProcessId()
        {
            if (!get_id)
            {
                get_id = true;
                UInt32 id;
                if (hOld != IntPtr.Zero)
                {
                    stid = GetWindowThreadProcessId(hOld, out id);
                }
                dtid = GetWindowThreadProcessId(hNew, out id);
            }
        }

        internal bool deattach()
        {
            deattachNotResetForeground();
            return resetForegroundWindow();
        }

        internal void deattachNotResetForeground()
        {
            // Without both thread ids nothing is detached here; the lock timeout that attach set
            // to zero is still restored.
            if (hNew == IntPtr.Zero || stid == 0 || dtid == 0)
            {
                tsfile2u.CommonLog.write_debug("デタッチキャンセル");
                if (hNew != IntPtr.Zero) SystemParametersInfo(SPI_SETFOREGROUNDLOCKTIMEOUT, 0, sp_time, 0);
                return;
            }
            // Detaches in the reverse order of attach, and only when the two threads differ,
            // matching the condition under which attach attached them.
            if (stid != dtid)
            {
                AttachThreadInput(stid, dtid, false);
                if (stid != GetCurrentThreadId())
                {
                    AttachThreadInput(GetCurrentThreadId(), dtid, false);
                }
            }
            SystemParametersInfo(SPI_SETFOREGROUNDLOCKTIMEOUT,0, sp_time, 0); 
        }

        /// <summary>
        /// Makes up to 10 attempts, each calling BringWindowToTop and SetForegroundWindow on hOld,
        /// and succeeds as soon as GetForegroundWindow reports hOld. Between attempts it pumps
        /// messages and sleeps 1 ms. It returns false if hOld is not a valid window or all attempts
        /// fail.
        /// </summary>
        internal bool resetForegroundWindow()
        {
            if (IsWindowHandle(hOld))
            {
                try
                {
                    for (int i = 0; i < 10; i++)
                    {
                        if (BringWindowToTop(hOld))
                        {
                            tsfile2u.CommonLog.write_debug("BringWindowToTop (" + i + ")");
                        }

                        if (SetForegroundWindow(hOld))
                        {
                            tsfile2u.CommonLog.write_debug("SetForegroundWindow (" + i + ")");
                        }
                        if (hOld == GetForegroundWindow())
                        {
                            return true;
                        }
                        Application.DoEvents();
                        Thread.Sleep(1);
                    }
                }
                catch (Exception ex)
                {
                    tsfile2u.CommonLog.write_debug("フォアグラウンド復帰失敗", ex);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null for a null or exited process. If MainWindowHandle is not a valid window
        /// yet, it waits up to 5000 ms for input idle and fetches a fresh Process by id. The caller
        /// may get back a different object that still has no window.
        /// </summary>
        internal static Process updateMainWindowHandleProcess(Process ps)
        {
            if (ps != null && !ps.HasExited)
            {
                if (!IsWindowHandle(ps.MainWindowHandle))
                {
                    ps.WaitForInputIdle(5000);
                    ps = Process.GetProcessById(ps.Id);
                }
                return ps;
            }
            return null;
        }

        /// <summary>
        /// A zero handle is false without calling IsWindow, and any exception from the call is also
        /// reported as false.
        /// </summary>
        internal static bool IsWindowHandle(IntPtr hWnd)
        {
            if (hWnd != IntPtr.Zero)
            {
                try
                {
                    return IsWindow(hWnd);
                }
                catch
                {

                }
            }
            return false;
        }
    }
}
