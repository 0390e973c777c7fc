using System;
using System.Text;
using System.Runtime.InteropServices; // 構造体作成するのに必要

namespace tsfile2u
{
    /// <summary>
    /// Sends text to another window with WM_COPYDATA, picking the struct layout that matches the
    /// process bitness.
    /// </summary>
    class ClassSendMessage
    {
        /// <summary>
        /// 構造体つくるので、COPYDATASTRUCT使うのに必要
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public int dwData;
            public int cbData;
            public string lpData;
        }
        /// <summary>
        /// Used only when IntPtr.Size is 8; its fields are widened to Int64 for that case.
        /// </summary>
        public struct COPYDATASTRUCT64
        {
            public Int64 dwData;
            public Int64 cbData;
            public string lpData;
        }
        /// <summary>
        /// メッセージを送信するのに必要
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int SendMessage(
            IntPtr hWnd, // handle to destination window 
            int Msg, // message 
            int wParam, // first message parameter 
            ref COPYDATASTRUCT lParam // second message parameter 
        );

        [DllImport("User32.dll")]
        public static extern int SendMessage(
            IntPtr hWnd, // handle to destination window 
            int Msg, // message 
            int wParam, // first message parameter 
            ref COPYDATASTRUCT64 lParam // second message parameter 
        );

        [DllImport("User32.dll")]
        public static extern int SendMessage(
            IntPtr hWnd,      // handle to destination window
            int Msg,          // message
            int wParam,       // first message parameter
            int lParam        // second message parameter
        );

        /// <summary>
        /// 定義しているCOPYDATASTRUCTとWM_COPYDATAでメッセージ送信する
        /// </summary>

        public const int WM_COPYDATA = 0x004A;

        public static int SendMessageString(IntPtr hWnd, String message)
        {
            var encoding = System.Text.Encoding.Default;  // 既定の文字コード
            byte[] messageBytes = encoding.GetBytes(message); // string型のメッセージをバイト配列に変換
            int byteLength = messageBytes.Length;  // 変換したメッセージの長さを取得

            int returnValue;

            if (IntPtr.Size == 8) // 64ビット
            {
                // 送信構造体の準備
                COPYDATASTRUCT64 copyData = new COPYDATASTRUCT64();

                // 文字列送信
                copyData.dwData = 0;
                copyData.lpData = message;
                // cbData counts bytes in Encoding.Default plus one for a terminating zero, not
                // characters; three one-byte characters give 4.
                copyData.cbData = byteLength + 1;
                // 送信 
                returnValue = ClassSendMessage.SendMessage(hWnd, WM_COPYDATA, 0, ref copyData);
            }
            else
            {
                // 送信構造体の準備
                COPYDATASTRUCT copyData = new COPYDATASTRUCT();

                // 文字列送信
                copyData.dwData = 0;
                copyData.lpData = message;
                copyData.cbData = byteLength + 1;
                // 送信 
                returnValue = ClassSendMessage.SendMessage(hWnd, WM_COPYDATA, 0, ref copyData);
            }
            // The value the receiving window returns for WM_COPYDATA is passed back unchanged.
            return returnValue;
        }
    }
}
