/*
 * Sends transport-stream data over TCP by handing it to the native SendTSTCP.dll through P/Invoke.
 * Each object owns one native instance id, created lazily by Initialize and released only by the
 * finalizer. Every operation calls Initialize first, so a failed load is retried on each call.
 * open registers the base class's endpoint and starts sending; close stops sending and clears the
 * addresses; clear empties the native buffer before the base buffer; send queues bytes.
 * Initialization failures become a message kept for getDllError, and a dialog is shown once per
 * object.
 */
using System;
using System.Runtime.InteropServices;

namespace tsfile2u {
    class TsPacketTcpSender : TsPacketSender {
        /// <summary>
        /// The native calls report 1 for success and 0 for failure. send requires exactly NO_ERR,
        /// while open only rejects ERR_FALSE.
        /// </summary>
        static uint NO_ERR = 1;
        static uint ERR_FALSE = 0;

        /// <summary>
        /// Every entry point except InitializeDLL takes the instance id that InitializeDLL
        /// returned.
        /// </summary>
        private class BonDriverTcpFileHandler {
            [DllImport("SendTSTCP.dll")]
            public static extern int InitializeDLL();
            [DllImport("SendTSTCP.dll")]
            public static extern uint UnInitializeDLL(int iID);

            [DllImport("SendTSTCP.dll", CharSet = CharSet.Unicode)]
            public static extern uint AddSendAddrDLL(int iID, [MarshalAs(UnmanagedType.LPWStr)] string lpcwszIP, uint dwPort);

            [DllImport("SendTSTCP.dll")]
            public static extern uint ClearSendAddrDLL(int iID);

            [DllImport("SendTSTCP.dll")]
            public static extern uint StartSendDLL(int iID);

            [DllImport("SendTSTCP.dll")]
            public static extern uint StopSendDLL(int iID);

            [DllImport("SendTSTCP.dll")]
            public static extern uint AddSendDataDLL(int iID, byte[] pbData, uint dwSize);

            [DllImport("SendTSTCP.dll")]
            public static extern uint ClearSendBuffDLL(int iID);
        }

        /// <summary>
        /// A negative value means no native instance; Initialize sets it and the finalizer resets
        /// it.
        /// </summary>
        int iID = -1;
        string dll_error;
        bool initialize_error = false; //dllの初期化に失敗した時一度だけエラー表示をする用

        internal TsPacketTcpSender() {
            Initialize();
        }

        //初期化できたらtrue できなかったらfalse iIDに初期化状態は保存される
        private bool Initialize() {
            // open, close and clear call this while already holding the same lock; Monitor is
            // re-entrant, so the nested lock does not block.
            lock (this) {
                if (iID < 0) {
                    string stock_error = null;
                    try {
                        iID = BonDriverTcpFileHandler.InitializeDLL();
                    }
                    catch (BadImageFormatException ex) {
                        last_excetion = ex;
                        stock_error = "x86とx64が間違ってるかもしれません。" + "\r\n" +
                            "DLLを入れ替えてみてください。";
                        // The message is picked by pointer size: 4 bytes means a 32-bit process
                        // needing the x86 DLL, and 8 bytes means the x64 one.
                        if(IntPtr.Size == 4){
                            stock_error = "現在32bitで動作しているので、x86のDLLを入れてください。";
                        }
                        else if(IntPtr.Size == 8){
                            stock_error = "現在64bitで動作しているので、x64のDLLを入れてください。";
                        }
                    }
                    catch (DllNotFoundException ex) {
                        last_excetion = ex;
                        stock_error = "SendTSTCP.dllが見つかりません。" + "\r\n" +
                            "SendTSTCP.dllが置いてあるのにこのエラーが出る時は、" + "\r\n" +
                            "SendTSTCP.dllに必要なランタイムがインストールされて" + "\r\n" +
                            "いない可能性があります。" + "\r\n" +
                            "詳しくはEpgDataCap_BonのReadMeを参照してください。";
                    }
                    catch (Exception ex) {
                        last_excetion = ex;
                        stock_error = "SendTSTCP.dllを正しく配置してください。";
                    }

                    // dll_error is rewritten on every failed attempt, but initialize_error lets
                    // the dialog appear only after the first failure.
                    if (stock_error != null) { //エラー表示
                        dll_error = "SendTSTCP.dll初期化でエラーが発生しました。" + "\r\n" + stock_error + "\r\n\r\n" + last_excetion.Message;
                        if (!initialize_error) { //一度だけダイアログ表示
                            CommonLog.show_error("SendTSTCP.dll初期化でエラーが発生しました。" + "\r\n" + stock_error, last_excetion);
                            initialize_error = true;
                        }
                        // Forcing -1 after a failure makes the next call try InitializeDLL again.
                        iID = -1;
                    }
                }
            }
            return (iID != -1);
        }

        /// <summary>
        /// No Dispose path exists, so the native instance lives until the garbage collector
        /// finalizes this object.
        /// </summary>
        ~TsPacketTcpSender() {
            lock (this) {
                if (iID >= 0) {
                    BonDriverTcpFileHandler.UnInitializeDLL(iID);
                    iID = -1;
                }
            }
        }

        /// <summary>
        /// SendTSTCP.dllの初期化でエラーが発生した時のエラーメッセージ取得
        /// </summary>
        /// <returns>SendTSTCP.dllの初期化でエラーが発生していなかったらnull</returns>
        internal string getDllError() {
            return this.dll_error;
        }

        internal override bool open() {
            // If InitializeDLL returned a negative id without throwing, Initialize leaves
            // last_excetion null, and the generic message below is used.
            last_excetion = null;
            bool is_succ = true;

            lock (this) {
                Initialize();

                if (iID >= 0) {
                    // The address goes to the library as text and the port as uint.
                    uint ret = BonDriverTcpFileHandler.AddSendAddrDLL(iID, endpoint.Address.ToString(), (uint)endpoint.Port);
                    if (ret == ERR_FALSE) {
                        last_excetion = new Exception("SendTSTCP.dllの送信先登録に失敗しました。 " + endpoint.ToString());
                        return false;
                    }
                    ret = BonDriverTcpFileHandler.StartSendDLL(iID);
                    if (ret == ERR_FALSE) {
                        last_excetion = new Exception("SendTSTCP.dllの送信開始処理でエラーを返されました。");
                        return false;
                    }
                }
                else {
                    if (last_excetion == null) {
                        last_excetion = new Exception("SendTSTCP.dllの初期化に失敗しました。");
                    }
                    is_succ = false;
                }
            }

            return is_succ;
        }

        /// <summary>
        /// Always returns true; the native results of stopping and clearing are ignored.
        /// </summary>
        internal override bool close() {
            bool is_succ = true;

            lock (this) {
                Initialize();

                if (iID >= 0) {
                    BonDriverTcpFileHandler.StopSendDLL(iID);
                    BonDriverTcpFileHandler.ClearSendAddrDLL(iID);
                }
            }

            return is_succ;
        }

        internal override void clear() {
            lock (this) {
                Initialize();
                if (iID >= 0) {
                    // The native buffer is cleared before base.clear.
                    BonDriverTcpFileHandler.ClearSendBuffDLL(iID);
                }
            }
            base.clear();
        }

        /// <summary>
        /// Runs without the lock. It succeeds only when the native call returns NO_ERR.
        /// </summary>
        protected override bool send(byte[] data, int size) {
            Initialize();
            uint ret = BonDriverTcpFileHandler.AddSendDataDLL(iID, data, (uint)size);
            return (ret == NO_ERR);
        }
    }
}
