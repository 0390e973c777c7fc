/*
 * Writes packet data to a named pipe whose name ends in the two-digit pipe number 0 to 10.
 * setPipeNumber sets the name and reopens a handle that is already open. open retries OpenPipe
 * with 100 ms pauses until a handle exists, close is called, or 100 failed rounds have
 * accumulated. send calls open before every write and writes any shortfall once more. Handle
 * changes are guarded by lock(this), and the finalizer closes a handle still open.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

namespace tsfile2u
{
    class TsPacketPipeSender : TsPacketSender
    {
        const uint GENERIC_READ = 0x80000000;
        const uint OPEN_EXISTING = 0x00000003;
        const uint NMPWAIT_USE_DEFAULT_WAIT = 0x00000000;

        [DllImport("kernel32")]
        static extern IntPtr CreateFile(
          string IpFileName,
          uint dwDesiredAccess,
          uint dwShareMode,
          IntPtr IpSecurityAttributes,
          uint dwcreationDisposition,
          uint dwFlagsAndAttributes,
          IntPtr hTemplateFile
        );
        [DllImport("kernel32")]
        static extern bool WaitNamedPipe(
          string lpNamedPipeName,
          uint nTimeOut
        );
        [DllImport("Kernel32.dll",SetLastError=true)]
        static extern bool WriteFile(
           IntPtr handle,
           byte[] buffer,
           uint NumberOfBytesToWrite,//書き込みバイト数
           out uint NumberOfBytesWritten,//実際に書き込まれたバイト数
           IntPtr overlapped
        );
        [DllImport("kernel32", SetLastError = true)]
        static extern bool CloseHandle(         
          IntPtr hObject          
        );

        private string m_pipeName;
        /// <summary>
        /// -1 means no pipe chosen; open then selects pipe 0.
        /// </summary>
        private int number = -1;
        private IntPtr hPipe = IntPtr.Zero;
        /// <summary>
        /// The last pipe number whose open failure was shown to the user, so the dialog appears
        /// once per number; -2 matches no valid number.
        /// </summary>
        private int last_error_number=-2;
        /// <summary>
        /// Counts failed rounds across open calls and is not reset when an open succeeds. Once it
        /// reaches 100, open makes no attempt and only reports whether a handle is held.
        /// </summary>
        private int open_error_count = 0;
        private bool is_closing;

        internal TsPacketPipeSender()
        {
            PacketCount = 50;
        }
        ~TsPacketPipeSender()
        {
            lock (this)
            {
                if (hPipe != IntPtr.Zero)
                {
                    CloseHandle(hPipe);
                    hPipe = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Accepts 0 to 10 inclusive, otherwise returns false. Example: 3 gives the name
        /// BonDriver_Pipe03.
        /// </summary>
        internal bool setPipeNumber(int number)
        {
            if (number < 0 || number > 10)
            {
                return false;
            }
            lock (this)
            {
                open_error_count = 0;
                this.number = number;
                m_pipeName = "\\\\.\\pipe\\BonDriver_Pipe" + string.Format("{0:D2}", this.number);
                // A reopen happens only when a handle was already open; otherwise the new name is
                // used by the next open.
                if (hPipe != IntPtr.Zero)
                {
                    ClosePipe();
                    if (!OpenPipe())
                    {
                        if (last_error_number != number)
                        {
                            CommonLog.show_error("名前付きパイプのオープンに失敗しました。\r\n", last_excetion);
                            last_error_number = number;
                        }
                    }
                }
                // Marked set up even if the reopen above failed.
                is_setup_ok = true;
                return true;
            }
        }

        internal int PipeNumber { get { return number; } }

        private bool OpenPipe()
        {
            lock (this)
            {
                if (hPipe == IntPtr.Zero)
                {
                    try
                    {
                        Application.DoEvents();
                        // Waits up to 5000 ms for a pipe instance. A CreateFile result of -1 is
                        // turned back into zero so every other check can treat zero as closed.
                        if (WaitNamedPipe(m_pipeName, 5000))
                        {
                            hPipe = CreateFile(m_pipeName,
                            0x40000000, 0, IntPtr.Zero, OPEN_EXISTING, NMPWAIT_USE_DEFAULT_WAIT, IntPtr.Zero);
                            if (hPipe == new IntPtr(-1))
                            {
                                CommonLog.write_debug("名前付きパイプのオープンに失敗しました(1)\r\n" + m_pipeName);
                                hPipe = IntPtr.Zero;
                            }
                        }
                        else
                        {
                            CommonLog.write_debug("WaitNamedPipeに失敗しました\r\n" + m_pipeName);
                        }
                    }
                    catch (Exception ex)
                    {
                        last_excetion = ex;
                        CommonLog.write_debug("名前付きパイプのオープンに失敗しました(2)\r\n", ex);
                    }
                }
            }
            // True also when a handle opened earlier is still held.
            return hPipe != IntPtr.Zero;
        }

        internal void ClosePipe()
        {
            lock(this){
                if (hPipe != IntPtr.Zero)
                {
                    CloseHandle(hPipe);
                    hPipe = IntPtr.Zero;
                }
            }
        }

        internal override bool open()
        {
            is_closing = false;

            while (open_error_count < 100)
            {
                if (number < 0)
                {
                    // With no handle open, setPipeNumber only sets the name, so this round opens
                    // nothing and the real attempt happens on the next round.
                    setPipeNumber(0);
                }
                else
                {
                    OpenPipe();
                }

                if (hPipe != IntPtr.Zero || is_closing)
                {
                    break;
                }
                Application.DoEvents();
                Thread.Sleep(100);
                Application.DoEvents();
                // Messages pumped during the pause may run close, which sets is_closing and ends
                // the loop without counting this round.
                if (is_closing)
                {
                    break;
                }
                open_error_count++;
            }
            return hPipe != IntPtr.Zero;
        }

        internal override bool close()
        {
            bool rc = true;
            is_closing = true;

            ClosePipe();

            // Resets the count so a later open gets a full 100 rounds.
            open_error_count = 0;

            return rc;
        }

        /// <summary>
        /// If the write fails, the pipe is closed and reopened. When the failed write reported
        /// nothing written, the whole buffer is written again on the new handle. Example: size 1000
        /// with 600 written copies bytes 600 to 999 and writes those 400 once; the second write's
        /// result is returned.
        /// </summary>
        protected override bool send(byte[] data, int size)
        {
            open();
            UInt32 length = 0;
            bool write_ok = WriteFile(hPipe, data, (uint)size, out length, IntPtr.Zero);

            if (!write_ok)
            {
                ClosePipe();
                OpenPipe();
            }
            if (size > length)
            {
                //試験結果では、バイト数が足りなかったら2回目で書き込まれた。3回目を試験したことは一度もない。
                uint left_length = (uint)size - length;
                byte[] buffer_tmp = new byte[left_length];
                Array.Copy(data, length, buffer_tmp, 0, left_length);

                write_ok = WriteFile(hPipe, buffer_tmp, left_length, out length, IntPtr.Zero);
            }
            return write_ok;
        }

    }
}
