/*
 * Simulates a key combination and moves or resizes windows through user32. To send a key, it
 * presses the virtual key of each modifier flagged in the Keys value, taps the base key, then
 * releases the modifiers in reverse order. The arrays mods and mod_keys are parallel: index i
 * pairs a modifier flag with the key pressed for it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SendInputImport
{
    /// <summary>
    /// 前面のウィンドウへのキー入力と、ウィンドウの位置・大きさの変更
    /// </summary>
    class SendKey
    {
        [DllImport("user32.dll")]
        static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        private const uint KEYEVENTF_KEYUP = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private static readonly Keys[] mods = { Keys.Control, Keys.Alt, Keys.Shift };
        private static readonly Keys[] mod_keys = { Keys.ControlKey, Keys.Menu, Keys.ShiftKey };

        /// <summary>
        /// Ctrl/Alt/Shift を押したままキーを押して離す
        /// </summary>
        internal static void send(Keys key)
        {
            for (int i = 0; i < mods.Length; i++)
            {
                if (tsfile2u.CommonMethod.isKeyMod(key, mods[i])) keybd_event((byte)mod_keys[i], 0, 0, UIntPtr.Zero);
            }
            // Masking with KeyCode strips the modifier bits, so Keys.Control | Keys.F sends just
            // the F code here.
            keybd_event((byte)(key & Keys.KeyCode), 0, 0, UIntPtr.Zero);
            keybd_event((byte)(key & Keys.KeyCode), 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
            for (int i = mods.Length - 1; i >= 0; i--)
            {
                if (tsfile2u.CommonMethod.isKeyMod(key, mods[i])) keybd_event((byte)mod_keys[i], 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
            }
        }

        /// <summary>
        /// 位置と大きさを変える。move_top なら一番手前（HWND_TOP）に、そうでなければ重なり順はそのまま
        /// </summary>
        internal static bool setWindowPos(IntPtr hWnd, Point pos, Size size, bool move_top)
        {
            // IntPtr.Zero as insert-after means the top of the order; SWP_NOZORDER makes that
            // handle ignored, keeping the current stacking.
            return SetWindowPos(hWnd, IntPtr.Zero, pos.X, pos.Y, size.Width, size.Height, move_top ? 0 : SWP_NOZORDER);
        }
    }
}
