/*
 * Plays a transport stream that a remote server sends over TCP, in place of reading a local file,
 * by plugging a network source into the TsReader pipeline. connect_server opens the socket, checks
 * the access key and the version, and then starts RecievedThreadMethod, which reads every server
 * message and hands it to Response. TS chunks go into queTsData, and ThreadMethod drains that
 * queue through read(), checks PCR and PAT, and passes packets to sender. Commands go through
 * request, which sends a message and waits for the reply of the same type under
 * objLock4connect_setting, passing any other message to Response. Pause and seek are handled by
 * pause2seek_server on the transfer thread, and closeConnect tears the connection down.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.Net;


namespace tsfile2u
{
    class TsServerListener : TsReader
    {
        /// <summary>
        /// Null while disconnected. It is created in connect_server, nulled in closeConnect, and
        /// every server command goes through it.
        /// </summary>
        TsTcpClientServer connecter;
        string server_ip = "";
        int server_port = TsTcpClientServer.DEFAULT_ACCESS_PORT;
        string access_key = "";

        /// <summary>
        /// Guards connecter and the transfer settings. request holds it for the whole
        /// send-and-wait, so a reply cannot be taken by another reader, and closeConnect waits only
        /// 2 s for it.
        /// </summary>
        object objLock4connect_setting = new object();

        /// <summary>
        /// Set from the OPEN_FILE reply or from a later FULL_SEC message. getFullSec returns it and
        /// ignores the file length it is given.
        /// </summary>
        int full_sec = 0;
        int transfer_mode;
        int send_port;
        /// <summary>
        /// setTransferMode clamps this to at least 1 before storing it and sending it.
        /// </summary>
        int transfer_packet_count = 50;
        int wait_second;
        int send_fake_pat_timing;
        bool no_send_type_d;
        TsReader.SendTotType send_tot_type;
		int tot_deley_second_from_pctime;
        bool retry_seek;
        byte first_send_sec;
        bool change_pcrtime;

        /// <summary>
        /// Set at the start of closeConnect and cleared only by connect_server. While it is true,
        /// request and sendData refuse work, and closeConnect returns at once.
        /// </summary>
        bool is_closing = false;
        /// <summary>
        /// The PAUSE reply in Response sets this. The first TS_DATA or ANSYNC_DATA after it calls
        /// resetSyncPcr again and clears it.
        /// </summary>
        bool is_seek_jump = false;      //ポーズ後に一定時間PCRを取らないようにするフラグ

        /// <summary>
        /// Set just before SEEK_TRIGGER is requested. A PAUSE message that arrives while it is set
        /// clears seek_sec2 and this flag.
        /// </summary>
        bool waiting_seek = false;
        Thread recieved_thread = null;

        /// <summary>
        /// Filled by the receive thread through download and drained by the transfer thread through
        /// read. Both lock the queue object itself, not objLock4connect_setting.
        /// </summary>
        Queue<TsReaderBase.clsReadBuffer> queTsData = new Queue<TsReaderBase.clsReadBuffer>();

        /// <summary>
        /// Replaced by the socket's own receive buffer size once connected. setTransferMode never
        /// sets the buffer below this value.
        /// </summary>
        int default_tcp_buffer_size = 8192;

        internal string ServerAddress
        {
            get { return server_ip; }
        }
        internal int ServerPort
        {
            get { return server_port; }
        }

        internal override bool isSendFinished
        {
            get { return false; }
        }

        internal override bool isPause
        {
            get { return is_pausing; }
        }

        /// <summary>
        /// closeConnect(false) sends CLOSE_CONNECT to the server unless a close is already under
        /// way.
        /// </summary>
        ~TsServerListener()
        {
            closeConnect(false);
        }

		/// <summary>受信側の設定</summary>
		/// <param name="ip">サーバーのIPアドレス</param>
		/// <param name="port">サーバーのポート</param>
		/// <param name="access_key">サーバーのアクセスキー</param>
		/// <returns></returns>
        internal bool setServer(string ip, int port, string access_key)
        {
            // A lookup that returns no address rejects the setting. A lookup that throws is only
            // logged, and the method goes on to store the address.
            try
            {
                IPAddress[] ipAdd = Dns.GetHostAddresses(ip);
                if (ipAdd.Length <= 0)
                    return false;
            }
            catch (Exception ex)
            {
                debugWrite("IPアドレスへの変換失敗", ex);
            }

            // The address is stored before the port and key are checked. For example, port 80
            // returns false but leaves server_ip changed and server_port unchanged.
            this.server_ip = ip;
            if (port < 1024 || 65535 < port)
                return false;
            this.server_port = port;
            // The access_key parameter shadows the field, which is why the field is written
            // through this.
            if (access_key.Length == 0)
                return false;
            this.access_key = access_key;

            return true;
        }

        #region サーバー接続・切断
        /// <summary>
        /// Returns -1 on any failure, 9 when already connected, and otherwise the int at offset 0
        /// of the ACCESSKEY_CHECK reply. setFilename treats 1 as "send the transfer mode" and 2, 3
        /// or 9 as ready.
        /// </summary>
        protected int connect_server()
        {
            lock (objLock4connect_setting)
            {
                // Cleared first so the request and sendData calls below are not refused because of
                // an earlier close. The recursive reconnect path also relies on this.
                is_closing = false;
                if (connecter == null)
                {
                    if (access_key.Length == 0) { showError("アクセスキーが設定されていません。", null); return -1; }

                    //入力されたサーバー接続
                    try
                    {
                        // The TcpClient constructor connects at once, so an unreachable host lands
                        // in the catch and returns -1.
                        connecter = new TsTcpClientServer(new TcpClient(server_ip, server_port));
                    }
                    catch (Exception ex)
                    {
                        connecter = null;
                        showError("サーバーとの接続に失敗しました。", ex);
                        return -1;
                    }

                    // Remembered before setTransferMode can enlarge the buffer, so later resizes
                    // have a floor to fall back to.
                    default_tcp_buffer_size = connecter.tcp_client.ReceiveBufferSize;

                    //接続、認証処理
                    TcpReadData res = request(TsTcpClientServer.CONNECT_TYPE.ACCESSKEY_CHECK, access_key);
                    // request itself returns an error record when it cannot send or gets no reply,
                    // so this one check covers those cases too.
                    if (res.IsError)
                    {
                        showError(res.GetString(), null);
                        closeConnect(true);
                        return -1;
                    }
                    // The reply carries the server version as a string from offset 4. A mismatch
                    // only asks the user, and choosing No disconnects with a CLOSE_CONNECT.
                    if (res.GetString(4) != Application.ProductVersion)
                    {
                        if(MessageBox.Show("サーバーとクライアントのバージョンが異なりますが続行しますか？\r\nクライアント ver." + Application.ProductVersion + "\r\nサーバー　　 ver." + res.GetString(4), "確認", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            closeConnect(false);
                            return -1;
                        }
                    }
                    // Started only after authentication, so the handshake reply above is read by
                    // request alone.
                    recieved_thread = new Thread(RecievedThreadMethod);
                    recieved_thread.Start();
                    return res.GetInt(0);
                }
                else
                {
                    // A live connection returns 9. A dead one is closed with connect_error true,
                    // so no CLOSE_CONNECT is sent, and then the connection is built again through
                    // the first branch, because connecter is now null.
                    if (connecter.IsConnecting) return 9;

                    //再接続
                    closeConnect(true);
                    return connect_server();
                }
            }
        }

        /// <summary>リモートのEndPointを取得</summary>
        internal EndPoint RemoteEndPoint
        {
            get
            {
                try
                {
                    if (connecter != null) return connecter.EndPoint;
                }
                catch (Exception ex) { debugWrite("TsServerListener.RemoteEndPoint", ex); }

                return null;
            }
        }

        internal string requestFiles(string dir)
        {
            // A result of zero or below counts as failure here, so a server that answers 0 to the
            // key check yields null.
            if (connect_server() <= 0) return null;
            // On success the reply is one string built by the server from the listing of dir. On
            // error the connection is dropped.
            TcpReadData res = request(TsTcpClientServer.CONNECT_TYPE.OPEN_DIRECTORY, dir);
            if (res == null) return null;
            if (!res.IsError)
            {
                return res.GetString();
            }
            else
            {
                debugWrite(res.GetString());
                closeConnect(false);
                return null;
            }
        }

        /// <summary>サーバーの送信モード変更＆送信先の設定</summary>
        internal bool setTransferMode(int transfer_mode, int port, int transfer_packet_count, int wait_second, int send_fake_pat_timing, bool no_send_type_d, bool retry_seek, bool packet188byte, TsReader.SendTotType send_tot_type, int tot_deley_second_from_pctime, byte first_send_sec, bool change_pcrtime)
        {
            // Every value is stored even when there is no connection, so setFilename can replay
            // the same settings after connect_server returns 1.
            lock (objLock4connect_setting)
            {
                this.transfer_mode = transfer_mode;
                this.send_port = port;
                this.transfer_packet_count = Math.Max(transfer_packet_count, 1);
                try
                {
                    // The receive buffer is sized for ReadPacketSize with CalcTcpBufferSize, but
                    // never below the size the socket had at connect. A failed resize is only
                    // logged.
                    if (connecter != null && connecter.tcp_client != null) connecter.tcp_client.ReceiveBufferSize = Math.Max(default_tcp_buffer_size, TsTcpClientServer.CalcTcpBufferSize(ReadPacketSize));
                }
                catch (Exception ex)
                {
                    debugWrite("受信バッファサイズ変更失敗", ex);
                }

                this.wait_second = wait_second;
                this.send_fake_pat_timing = send_fake_pat_timing;
                this.no_send_type_d = no_send_type_d;
                // setSendTotType gets the values before the fields change, and the fields keep
                // copies for later replays.
                setSendTotType(send_tot_type, tot_deley_second_from_pctime);
                this.send_tot_type = send_tot_type;
                this.tot_deley_second_from_pctime = tot_deley_second_from_pctime;
                this.retry_seek = retry_seek;
                this.isPacket188Byte = packet188byte;
                this.first_send_sec = first_send_sec;
                this.change_pcrtime = change_pcrtime;

                if (connecter != null)
                {
					if (transfer_mode == -1)
						no_data_accept_second = 5;
					
					// 27-byte TRANSFER_MODE message. Ints sit at 0, 4, 8 and 12, one byte each at
					// 16 to 22, and the TOT delay int at 23.
					byte[] data = new byte[4 + 4 + 4 + 4 + 1 + 1 + 1 + 1 + 1 + 1 + 1 + 4];
                    TsTcpClientServer.int2byte(transfer_mode, data, 0);
                    TsTcpClientServer.int2byte(port, data, 4);
                    // The clamped field is sent here and not the parameter, so a count of 0 goes
                    // out as 1.
                    TsTcpClientServer.int2byte(this.transfer_packet_count, data, 8);
                    TsTcpClientServer.int2byte(wait_second, data, 12);
                    // The cast keeps only the low byte; for example 300 is sent as 44.
                    data[16] = (byte)send_fake_pat_timing;
                    data[17] = (byte)(no_send_type_d ? 1 : 0);
                    data[18] = (byte)(retry_seek ? 1 : 0);
                    data[19] = (byte)(packet188byte ? 1 : 0);
                    data[20] = (byte)send_tot_type;
                    data[21] = first_send_sec;
                    data[22] = (byte)(change_pcrtime ? 1 : 0);
					TsTcpClientServer.int2byte(tot_deley_second_from_pctime, data, 23);

                    TcpReadData res = request(TsTcpClientServer.CONNECT_TYPE.TRANSFER_MODE, data);
                    if (!res.IsError)
                        return true;
                    showError(res.GetString(), null);
                }
            }

            // Reached when the server rejects the mode or there is no connection. The connection
            // is dropped only when playback is not running.
            if (!isRun)
                closeConnect(false);

            return false;
        }

        /// <summary>
        /// Resends the full mode, keeping the current transfer mode, port and wait and changing
        /// only the per-packet options.
        /// </summary>
        internal void changePacketCount(int packet_count, int send_fake_pat_timing, bool no_send_type_d, bool retry_seek, bool packet188byte, TsReader.SendTotType send_tot_type, int tot_deley_second_from_pctime, byte first_send_sec, bool change_pcrtime)
        {
            setTransferMode(transfer_mode, send_port, packet_count, wait_second, send_fake_pat_timing, no_send_type_d, retry_seek, packet188byte, send_tot_type, tot_deley_second_from_pctime, first_send_sec, change_pcrtime);
        }
        #endregion

        #region ファイル設定

        internal override bool setFilename(string filename)
        {
            lock (objLock4connect_setting)
            {
                // Connects or reuses the connection before opening. Only a fresh connection (1)
                // needs the stored transfer mode sent first.
                switch (connect_server())
                {
                    case 1:
                        if (!setTransferMode(transfer_mode, send_port, transfer_packet_count, wait_second, send_fake_pat_timing, no_send_type_d, retry_seek, isPacket188Byte, send_tot_type, tot_deley_second_from_pctime, first_send_sec, change_pcrtime)) return false;
                        break;
                    case 2:
                    case 3:
                    case 9:
                        break;
                    default:
                        // Any other result, including -1, also sends CLOSE_CONNECT and gives up.
                        closeConnect(false);
                        return false;
                }

                {
                    // The reply carries the file length as a long at 0, the play length in seconds
                    // at 8, and the packet size at 12.
                    TcpReadData res = request(TsTcpClientServer.CONNECT_TYPE.OPEN_FILE, filename);
                    if (res == null) return false;
                    if (res.IsError)
                    {
                        debugWrite(res.GetString());
                        closeConnect(false);
                        return false;
                    }

                    full_sec = res.GetInt(8);
                    base.setFilename(filename, res.GetLong(0));

                    // Set after base.setFilename, so the server's packet size is what the transfer
                    // thread uses.
                    ReadPacketSize = res.GetInt(12);
                }

                this.filename = filename;

                return true;
            }
        }

        internal override int getFullSec(long fileLength)
        {
            return full_sec;
        }
        #endregion

        #region 送信パケットの解析設定・PSI強制送信タイミング変更

        internal override int SendService
        {
            set
            {
                // Compared before base.SendService is updated, so the server gets SELECT_SERVICE
                // only when the service really changes.
                if (value != SendService)
                {
                    byte[] data = new byte[4];
                    TsTcpClientServer.int2byte(value, data, 0);
                    sendData(TsTcpClientServer.CONNECT_TYPE.SELECT_SERVICE, data);
                }

                base.SendService = value;
            }
        }

        #endregion

        #region サーバー切断

        /// <summary>
        /// The is_closing guard makes any further call during a close return true at once. This
        /// lets the nested calls from sendData, request and Response end without looping.
        /// </summary>
        internal bool closeConnect(bool connect_error)
        {
            if (is_closing)
                return true;

            is_closing = true;

            //接続先にキャンセルを投げる（タイムアウト時は省略）
            if (!connect_error)
            {
                // sendData lets CLOSE_CONNECT through even though is_closing is now set.
                // connect_error true skips it because the link is assumed gone.
                sendData(TsTcpClientServer.CONNECT_TYPE.CLOSE_CONNECT);
            }

            bool lock_enterd = false;
            try
            {
                // If another thread holds the lock, for example request waiting for a reply, the
                // teardown goes ahead without it after 2 s.
                lock_enterd = System.Threading.Monitor.TryEnter(objLock4connect_setting, 2000);

                if (connecter != null)
                {
                    try
                    {
                        connecter.close();
                    }
                    catch (Exception ex) { debugWrite("TCPクローズエラー", ex); }
                    debugWrite("切断しました。");
                }

                // Stops the transfer thread through the base class before the fields are reset.
                Stop();

                connecter = null;
                filename = "";
                full_sec = 0;
            }
            finally {  if (lock_enterd) System.Threading.Monitor.Exit(objLock4connect_setting); }

            // Skipped on the receive thread itself, for example when Response handles
            // CONNECT_ERROR, because a thread cannot join itself. Otherwise it waits at most 1 s.
            if (recieved_thread != null && Thread.CurrentThread != recieved_thread)
            {
                recieved_thread.Join(1000);
                recieved_thread = null;
            }

            return true;
        }

        /// <summary>
        /// 次のファイルを同じ接続で開くときは、停止で接続を切らない（サーバーは接続中のOPEN_FILEで前のファイルを止めて開き直す）
        /// </summary>
        internal bool keep_connect = false;

        protected override bool close()
        {
            // With keep_connect set, stopping leaves the socket open so the next OPEN_FILE can
            // reuse it.
            if (!keep_connect) closeConnect(false);
            return base.close();
        }
        #endregion

        #region TCP通信

        protected override void ThreadMethod()
        {
            // Cleared because a seek that was waiting in an earlier run must not clear seek_sec2
            // when the first PAUSE message of this run comes in.
            waiting_seek  = false;

            try
            {
                bool flag = true;

                clearBuffer();

                if (!open())
                {
                    showError("ファイルオープンエラー", null);
                    flag = false;
                }

                if (!sender.open())
                {
                    showError("送信先接続エラー", null);
                    flag = false;
                }

                if (flag)
                {
                    // After the start delay, firstDelay also tells the server to go on by sending
                    // PAUSE with -1.
                    firstDelay(deley_start_time);

                    debugWrite("データ転送スレッド ループ開始");

                    int timeout_count = 0;
                    // Keeps running after the server reports CLOSE_FILE, even when thread_run_flag
                    // is off, so queued data is still played out.
                    while (isFileEnd || (thread_run_flag && !is_closing))
                    {
                        TsReaderBase.clsReadBuffer data = null;
                        pause2seek_server();

                        try
                        {
                            data = read();
                            if (isFileEnd && data == null)
                            {
                                // After the file end, 100 empty reads in a row end the loop. Each
                                // empty read sleeps 10 ms below, so this is about 1 s with nothing
                                // left.
                                if (++timeout_count > 100)
                                {
                                    debugWrite(">> break 1");
                                    break;
                                }
                            }
                            else timeout_count = 0;
                        }
                        catch (Exception ex)
                        {
                            debugWrite("キュー取得エラー", ex);
                        }

                        if (data != null)
                        {
                            debugWrite("[read] " + data.length + "byte");
                            int pos = 0;
							byte[] buf = data.data;
							
                            // Walks whole packets of ReadPacketSize bytes, and stops as soon as a
                            // seek is pending (seek_sec2 >= 0) so the old data is not sent.
                            while (pos <= buf.Length - ReadPacketSize
                                && (seek_sec2 < 0 && (isFileEnd || (thread_run_flag && !is_closing))))
                            {
                                TsPacket.PacketType pattype = TsPacket.PacketType.ETC;
                                int next_pos = 0;
                                int size = 0;
                                lock (objPcrTimeLock)
                                {
                                    // analyzeNowPcr moves pos to the packet start and gives the
                                    // next position in next_pos. The PCR lock keeps this in step with
                                    // the seek handling in pause2seek_server.
                                    size = analyzeNowPcr(buf, 0, ref pos, out next_pos, buf.Length, PlaySpeed);

                                    //PAT格納
                                    if (size > 0)
                                    {
                                        // push records PAT packets and returns the packet type,
                                        // which pushPacket2Sender uses below.
                                        pattype = getPat().push(buf, pos);
                                    }
                                }

                                // In direct mode (0, 1) the server sends to the viewer itself; the PAT/PMT/PCR
                                // copies it also sends here only give the time and the services.
                                int pushed_size = (transfer_mode == 0 || transfer_mode == 1) ? 0 : pushPacket2Sender(buf, pos, size, pattype);
                                if (pushed_size < 0) debugWrite("send error");
                                else if (pushed_size > 0)
                                {
                                    // Paces sending by PCR time after each packet that was
                                    // actually handed to sender.
                                    syncSendTiming(false);

                                    if (!isFileEnd && !thread_run_flag)
                                    {
                                        debugWrite(">> break 2");
                                        break;
                                    }
                                }
                                // A true result means a seek was sent and the queue and sender
                                // were cleared, so the rest of this chunk is dropped.
                                if (pause2seek_server())
                                {
                                    debugWrite(">> break 3");
                                    break;
                                }

                                pos = next_pos;
                            }

                            debugWrite("[read end] 残り" + (buf.Length - pos) + "byte");
                        }

                        // Sleeps only when the queue is empty, so a backlog is drained without
                        // delay.
                        if (queTsData.Count <= 0)
                            Thread.Sleep(10);
                    }
                }
            }
            catch (Exception ex)
            {
                showError("データ転送スレッドでエラーが発生しました。", ex);
            }
            debugWrite("データ転送スレッド終了1");
            // The shutdown order matters. Pending packets are flushed, the thread is marked
            // finished and the time reset, then close disconnects unless keep_connect is set, and
            // the end callback runs last.
            sender.send_all();
            setThreadFinishedFlag();
            nowMilliSec = 0;
            close();
            callback4PlayEnd();
            debugWrite("データ転送スレッド終了2");
        }
        #endregion

        #region サーバーからの受信

        protected void RecievedThreadMethod()
        {
            debugWrite("通信スレッド開始");
            try
            {
                // Every server message after the handshake passes through here. A null read, from
                // a timeout or a disconnect, ends the thread.
                while (IsConnecting && !is_closing)
                {
                    if (is_closing) break;
                    TcpReadData res = readResDataMust(TsTcpClientServer.CONNECT_TYPE.NONE);
                    if (res == null) break;
                    Response(res);
                }
            }
            catch (Exception ex)
            {
                showError("通信スレッドでエラーが発生しました。", ex);
            }

            setThreadFinishedFlag();
            debugWrite("通信スレッド終了");
        }
        #endregion

        #region 受信内容による処理

        private void download(TsReaderBase.clsReadBuffer data)
        {
            lock (queTsData)
            {
                queTsData.Enqueue(data);
            }
        }

        bool pause2seek_server()
        {
            bool flag = false;

            byte[] buf = new byte[4];
            // Starts at 150 so the first pass of the loop sends PAUSE at once.
            int count = 150;
            // While paused, PAUSE with value 0 is sent at once, then about every 150 × 20 ms = 3 s. DoEvents
            // keeps the UI responsive while this thread spins.
            while (isPause)
            {
                Thread.Sleep(20);
                flag = true;

                TsTcpClientServer.int2byte(0, buf, 0);
                if (++count > 150)
                {
                    count = 0;
                    sendData(TsTcpClientServer.CONNECT_TYPE.PAUSE, buf);
                }

                Application.DoEvents();
            }

            // A pause or a pending seek leads into a settling wait. The loop repeats in 200 ms
            // steps until seek_sec2 stays the same over one step and the pause is off, so quick
            // repeated seeks send only the last position.
            int seek_sec = seek_sec2;
            if (flag || seek_sec >= 0)
            {
                do
                {
                    seek_sec = seek_sec2;
                    Thread.Sleep(200);
                    Application.DoEvents();
                }
                while (seek_sec != seek_sec2 || isPause);

                bool retval = false;
                if (seek_sec >= 0)
                {
                    // The target time is in milliseconds; for example, seek_sec 90 gives 90000. It
                    // is set again under the PCR lock after the reply.
                    nowMilliSec = seek_sec * 1000;

                    byte[] data = new byte[4];
                    TsTcpClientServer.int2byte(seek_sec, data, 0);

                    // Set before the request, so a PAUSE message that arrives during or after the
                    // seek clears seek_sec2 in Response.
                    waiting_seek = true;

                    request(TsTcpClientServer.CONNECT_TYPE.SEEK_TRIGGER, data);

                    lock (objPcrTimeLock)
                    {
                        nowMilliSec = seek_sec * 1000;
                        // Done under objPcrTimeLock so the packet loop in ThreadMethod cannot
                        // parse old data while the buffers are cleared.
                        sender.clear();
                        clearBuffer();
                        isFileEnd = false;
                        seek_sec2 = -1;
                    }
                    retval = true;
                    callback4SeekEnd();
                }

                // PAUSE with -1 ends every pause or seek, the same value firstDelay sends at
                // start. The method returns true only if a seek was sent.
                TsTcpClientServer.int2byte(-1, buf, 0);
                sendData(TsTcpClientServer.CONNECT_TYPE.PAUSE, buf);

                return retval;
            }

            return false;
        }
        #endregion

        #region サーバーとのデータ送受信

        internal bool IsConnecting
        {
            get
            {
                try
                {
                    // Any exception while checking counts as not connected.
                    return (connecter != null && connecter.IsConnecting);
                }
                catch (Exception ex) { debugWrite("IsConnectingチェックエラー", ex); }
                return false;
            }
        }

        /// <summary>
        /// サーバーからデータ受信
        /// </summary>
        /// <param name="request_type">受信を期待するデータタイプ</param>
        /// <returns></returns>
        private TcpReadData readResDataMust(TsTcpClientServer.CONNECT_TYPE request_type)
        {
            if (is_closing)
                return null;

            TcpReadData data = null;
            try
            {
                // Loops until a message arrives. An empty read counts as failure only once
                // checkTimeout reports a timeout; otherwise it reads again.
                while (data == null && !is_closing)
                {
                    if (!IsConnecting || is_closing) return null;
                    lock (objLock4connect_setting)
                    {
                        if (IsConnecting && !is_closing)
                        {
                            // The read happens under the settings lock, so the receive thread and
                            // a running request never read from the socket at the same time.
                            if (connecter != null) data = connecter.readResData(request_type);
                            else break;
                        }
                    }

                    if (data == null)
                    {
                        if (!IsConnecting || is_closing) return null;
                        if (connecter.checkTimeout(true))
                        {
                            return null;
                        }
                        else continue;
                    }

                    // A CONNECT_ERROR message is returned at once so the caller can close.
                    if (data.Type == TsTcpClientServer.CONNECT_TYPE.CONNECT_ERROR) break;
                }
            }
            catch (Exception ex) { debugWrite("TsServerListener.readResData", ex); }

            return data;
        }

        private void Response(TcpReadData res)
        {
            switch(res.Type)
            {
                //送信終了
                case TsTcpClientServer.CONNECT_TYPE.CONNECT_ERROR:
                    // Uses connect_error true, so no CLOSE_CONNECT is sent back over the broken
                    // link.
                    showError("サーバーとの接続が切られました。", new Exception(res.ErrorString));
                    closeConnect(true);
                    break;

                //シーク
                case TsTcpClientServer.CONNECT_TYPE.SEEK_SEC:
                    // The server has moved to a new position, so the data already queued locally
                    // and in sender is stale.
                    clearBuffer();
                    sender.clear();
                    break;

                //PAUSEフラグON
                case TsTcpClientServer.CONNECT_TYPE.PAUSE:
                    // A PAUSE while a seek is being confirmed marks the seek as done. Resetting
                    // the PCR sync and setting is_seek_jump makes the next data restart timing.
                    if (waiting_seek)
                    {
                        seek_sec2 = -1;
                        waiting_seek = false;
                    }
                    resetSyncPcr();
                    is_seek_jump = true;
                    break;

                //再生時間取得
                case TsTcpClientServer.CONNECT_TYPE.FULL_SEC:
                    this.full_sec = res.GetInt(0);
                    CommonLog.write_debug("再生時間：" + full_sec);
                    break;

                //ファイル送信完了
                case TsTcpClientServer.CONNECT_TYPE.CLOSE_FILE:
                    isFileEnd = true;
                    break;

                case TsTcpClientServer.CONNECT_TYPE.CLOSE_CONNECT:
                    // After CLOSE_FILE, a CLOSE_CONNECT is ignored so the transfer thread can
                    // finish the data still queued.
                    if (isFileEnd)
                        break;

                    debugWrite("closeConnect(1)");
                    closeConnect(false);
                    break;

                case TsTcpClientServer.CONNECT_TYPE.ANSYNC_DATA:
                case TsTcpClientServer.CONNECT_TYPE.TS_DATA:
                    if (is_seek_jump)
                    {
                        resetSyncPcr();
                        is_seek_jump = false;
                    }

                    // Data that arrives while a seek is pending belongs to the old position and is
                    // dropped.
                    if (seek_sec2 < 0)
                    {
                        TsReaderBase.clsReadBuffer buf = new TsReaderBase.clsReadBuffer();
                        buf.data = res.GetData();
                        download(buf);
                    }
                    break;

                default:
                    break;
            }

        }

        private TcpReadData request(TsTcpClientServer.CONNECT_TYPE type, byte[] data)
        {
            TcpReadData retval = null;

            // Checked again inside the lock because a close may begin while this call waits for
            // it.
            if (is_closing)
            {
                return new TcpReadData(TsTcpClientServer.CONNECT_TYPE.NONE, TsTcpClientServer.CONNECT_TYPE.NONE, "切断中なのでリクエストをキャンセルしました。");
            }

            lock (objLock4connect_setting)
            {
                if (is_closing)
                {
                    return new TcpReadData(TsTcpClientServer.CONNECT_TYPE.NONE, TsTcpClientServer.CONNECT_TYPE.NONE, "切断中なのでリクエストをキャンセルしました。");
                }

                //送信
                if (!sendData(type, data))
                {
                    closeConnect(true);
                    return new TcpReadData(TsTcpClientServer.CONNECT_TYPE.NONE, TsTcpClientServer.CONNECT_TYPE.TIMEOUT, "データ送信に失敗しました。");
                }

                //受信
                for (int i = 0; i < 1000; i++)
                {
                    if (!IsConnecting || is_closing) break;

                    retval = readResDataMust(type);

                    if (retval == null || (retval.Type == type || retval.Type == TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR || retval.Type == TsTcpClientServer.CONNECT_TYPE.ANSYNC_DATA))
                        break;

                    Response(retval);

                    Application.DoEvents();
                    Thread.Sleep(5);
                }
            }

            // A null read becomes a NO_RESPONSE record, so callers that check IsError need no null
            // check.
            if (retval == null)
                retval = new TcpReadData(type, TsTcpClientServer.CONNECT_TYPE.NO_RESPONSE, "サーバーから応答がありませんでした。");
            return retval;
        }

        private TcpReadData request(TsTcpClientServer.CONNECT_TYPE type, string message)
        {
            return request(type, TsTcpClientServer.string2byte(message));
        }

        private TcpReadData request(TsTcpClientServer.CONNECT_TYPE type)
        {
            return request(type, new byte[0]);
        }

        private bool sendData(TsTcpClientServer.CONNECT_TYPE type, byte[] data)
        {
            // While closing, only CLOSE_CONNECT may go out. This lets closeConnect notify the
            // server after it has set is_closing.
            if (is_closing && type != TsTcpClientServer.CONNECT_TYPE.CLOSE_CONNECT)
                return false;

            try
            {
                // With no connecter this returns true without sending anything. A failed send
                // closes the connection, but an exception only logs and returns false.
                if (connecter != null && !connecter.sendData(type, data))
                {
                    closeConnect(true);
                    return false;
                }
                return true;
            }
            catch(Exception ex)
            {
                debugWrite("TsServerListner.sendData", ex);
            }

            return false;
        }
        private bool sendData(TsTcpClientServer.CONNECT_TYPE type, string message)
        {
            return sendData(type, TsTcpClientServer.string2byte(message));
        }

        private bool sendData(TsTcpClientServer.CONNECT_TYPE type)
        {
            return sendData(type, new byte[0]);
        }

        #endregion

        protected override TsReaderBase.clsReadBuffer read()
        {
            lock (queTsData)
            {
                // Returns null when the queue is empty, and ThreadMethod counts that toward its
                // end-of-file timeout.
                if (queTsData.Count > 0)
                    return queTsData.Dequeue();
                else
                    return null;
            }
        }

        /// <summary>
        /// サーバーから受信するので、ファイル位置の移動は使わない
        /// </summary>
        protected override long seek(long seek)
        {
            return 0;
        }

        /// <summary>
        /// サーバーから受信するので、指定位置の読み込みは使わない（空は読み込み失敗）
        /// </summary>
        protected override byte[] readArea(long seek, int size)
        {
            return new byte[0];
        }

        protected override void clearBuffer()
        {
            lock (queTsData)
            {
                queTsData.Clear();
            }
        }

        protected override void firstDelay(DateTime start_time)
        {
            base.firstDelay(start_time);

            // Not sent when a seek is already pending, because pause2seek_server sends the same -1
            // after the seek.
            if (seek_sec2 < 0)
            {
                byte[] buf = new byte[4];
                TsTcpClientServer.int2byte(-1, buf, 0);
                sendData(TsTcpClientServer.CONNECT_TYPE.PAUSE, buf);
            }
        }

        internal override int getNowBufferCount()
        {
            // Counts queued chunks as the server sent them, not bytes or packets.
            return queTsData.Count;
        }

        internal override void seekSec(int sec)
        {
            // Seeks are ignored once the server has reported CLOSE_FILE, since the server has
            // finished sending this file.
            if (!isFileEnd)
                base.seekSec(sec);
        }
    }
}
