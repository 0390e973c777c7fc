/*
 * Sends and receives typed frames over one TcpClient. On the wire each frame is three sync bytes,
 * a one-byte CONNECT_TYPE, a big-endian 32-bit length and the payload; on receive a negative
 * length marks a gzip-compressed payload. sendData writes frames, readResData scans for the sync
 * bytes and reads one frame, and request pairs a send with repeated reads until a reply other than
 * ALIVE arrives. Each send and read holds objLock4connect and then a per-TcpClient lock kept in
 * the static hshLock table through Lock and UnLock. close marks the link as closing, sends
 * CLOSE_CONNECT if it was still connected, then closes the socket and drops its lock entry.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using System.Data;

namespace tsfile2u
{
    internal class TsTcpClientServer
    {
        // TCP待受ポート
        public const int DEFAULT_ACCESS_PORT = 2029;
        // 同期バイト
        private const byte SYNC_BYTE = 0x49;
        /// <summary>
        /// Number of sync bytes in a row that start every frame; also how many header bytes are
        /// preset in sync_header_temp.
        /// </summary>
        private const int SYNC_COUNT = 3;
       
        // オーバーヘッドを考慮して、10秒でタイムアウト
        private const int READ_TIMEOUT_MSEC = 10 * 1000;
        /// <summary>
        /// Byte widths for the int and long converters; the frame length field uses Int32size.
        /// </summary>
        public const int Int32size = 4;
        public const int Int64size = 8;
        /// <summary>
        /// checkTimeout adds TIMEOUT_DELEY_MSEC per call and treats TIMEOUT_MSEC as the idle limit,
        /// which is 500 calls with no traffic.
        /// </summary>
        private const int TIMEOUT_DELEY_MSEC = 10;
        private const int TIMEOUT_MSEC = 5000;

        /// <summary>
        /// Values of the type byte in each frame header; a received byte is cast directly, so a
        /// value outside this list still becomes a CONNECT_TYPE.
        /// </summary>
        [FlagsAttribute()]
        public enum CONNECT_TYPE : byte
        {
            NONE = 0,          /* データなし */
            SERVER_CONNECT = 1,
            CONNECT_ERROR = 2,
            SERVER_ERROR = 3,
            ANSYNC_DATA = 4,
            OPEN_DIRECTORY = 5,
            TRANSFER_MODE = 6,
            OPEN_FILE = 7,
            FULL_SEC = 8,
            TS_DATA = 9,
            SELECT_SERVICE = 10,
            PAUSE = 11,
            SEEK_SEC = 12,
            CLOSE_FILE = 13,
            CLOSE_CONNECT = 14,
            ALIVE = 15,
            /// <summary>
            /// These aliases share their numbers with SERVER_CONNECT and SEEK_SEC, so on the wire
            /// they cannot be told apart from them.
            /// </summary>
            ACCESSKEY_CHECK = SERVER_CONNECT, /* 認証はSERVER_CONNECTで送る */
            SEEK_TRIGGER = SEEK_SEC,
            TIMEOUT = 0xFE,     /* 送信失敗（ローカルのみ） */
            NO_RESPONSE = 0xFF, /* 応答なし（ローカルのみ） */
        };

        internal TcpClient tcp_client;
        private IPEndPoint remote_end_point;
        /// <summary>
        /// Reusable 8-byte send header: bytes 0–2 sync, byte 3 type, bytes 4–7 length. All sends
        /// share it, so it is written only under objLock4connect.
        /// </summary>
        private byte[] sync_header_temp;

        /// <summary>
        /// Blocks every send except CLOSE_CONNECT while close runs.
        /// </summary>
        private bool is_closing = false;
        /// <summary>
        /// Set once the peer sends CLOSE_CONNECT; from then on IsConnecting stays false.
        /// </summary>
        private bool close_from_remote = false;
        /// <summary>
        /// Idle time as counted by checkTimeout; each successful send or complete read sets it back
        /// to 0.
        /// </summary>
        private int timeout_count = 0;

        private object objLock4connect = new object();
        /// <summary>
        /// A frame read in the same call as stray bytes is held here so the stray bytes are
        /// returned first; the next readResData returns it.
        /// </summary>
        private TcpReadData next_res = null;
        private object objLock4NextRes = new object();
        /// <summary>
        /// Maps each TcpClient to the object used as its lock, so every TsTcpClientServer wrapping
        /// the same client waits on one lock.
        /// </summary>
        static Hashtable hshLock = null;
        /// <summary>
        /// hshLock is shared by every connection, so it is changed under this one lock.
        /// </summary>
        static readonly object objLock4hshLock = new object();

        /// <summary>
        /// Collects bytes that arrived ahead of a sync run; readSyncByte empties it into an
        /// ANSYNC_DATA result.
        /// </summary>
        private MemoryStream ansync_data = new MemoryStream();

        internal static int CalcTcpBufferSize(int packet_count)
        {
            // Passes 3 MiB, packet_count * 188 * 4 and 64 MiB to CommonMethod.mathRange; 10000
            // packets gives 7,520,000 for the middle value. The product is int arithmetic and
            // wraps past about 2.85 million packets when unchecked.
            return CommonMethod.mathRange(3 * 1024 * 1024, packet_count * 188 * 4, 64 * 1024 * 1024);
        }

        internal IPEndPoint EndPoint
        {
            get { return remote_end_point; }
        }

        public TsTcpClientServer(TcpClient tcp_client)
        {
            this.tcp_client = tcp_client;
            this.remote_end_point = (IPEndPoint)tcp_client.Client.RemoteEndPoint;
            tcp_client.NoDelay = true;
            // Sends get 300 ms and blocking reads 1 s, so a stalled peer makes Write or Read throw
            // instead of blocking for good.
            tcp_client.SendTimeout = 300;
            tcp_client.ReceiveTimeout = 1 * 1000;

            // Only the sync bytes are set here; sendData rewrites the type and length bytes for
            // every frame.
            sync_header_temp = new byte[8];

            for (int i = 0; i < SYNC_COUNT; ++i)
            {
                sync_header_temp[i] = SYNC_BYTE;
            }
        }

        internal void close()
        {
            // objLock4connect is held for the whole shutdown so no send or read runs in between;
            // the lock is re-entrant, so sendData taking it again does not block.
            lock (this.objLock4connect)
            {
                // Read before is_closing is set, because IsConnecting reports false once closing
                // has started.
                bool bConnect = this.IsConnecting;

                is_closing = true;
                
                // sendData still lets CLOSE_CONNECT through while closing; a failure is only
                // logged and the socket is closed anyway.
                if (bConnect && this.sendData(CONNECT_TYPE.CLOSE_CONNECT, null) == false)
                {
                    CommonLog.write_debug(@"切断要求失敗");
                }
                if (tcp_client != null)
                {
                    tcp_client.Close();
                    // Locks are taken in the order objLock4connect then objLock4hshLock, the same
                    // order Lock and UnLock use.
                    lock (objLock4hshLock) if (hshLock != null) hshLock.Remove(tcp_client);
                }
                tcp_client = null;
            }
            // Cleared outside the lock; since tcp_client is now null, IsConnecting stays false
            // anyway.
            is_closing = false;
        }

        internal bool IsConnecting
        {
            get
            {
                // Closing, a CLOSE_CONNECT from the peer or a missing client all report false
                // without touching the socket; otherwise TcpClient.Connected, which reflects the
                // last socket operation.
                if (close_from_remote || tcp_client == null || is_closing)
                {
                    return false;
                }
                return tcp_client.Connected;
            }
        }
        /// <summary>
        /// While connected, a null stream gives true, so the caller goes on to a blocking read.
        /// </summary>
        internal bool DataAvailable(NetworkStream tcp_stream)
        {
            if (IsConnecting == false)
            {
                return false;
            }
            if (tcp_stream != null)
            {
                try
                {
                    // This 3 ms sleep is paid on every poll; the second IsConnecting check catches
                    // a close that happened during it.
                    Thread.Sleep(3);
                    if (IsConnecting == false)
                    {
                        return false;
                    }
                    return tcp_stream.DataAvailable;
                }
                catch (Exception e)
                {
                    CommonLog.write_debug(@"DataAvailable失敗", e);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns true when the link is down or has been idle too long. Below the limit each call
        /// sleeps 10 ms and adds 10, so 500 quiet calls bring timeout_count to 5000. After that,
        /// with send_alive an ALIVE frame is sent; its success resets the count to 0 before the
        /// final +10 leaves it at 10. Without send_alive, or if that send fails, it returns true.
        /// </summary>
        internal bool checkTimeout(bool send_alive)
        {
            if (IsConnecting == false)
            {
                return true;
            }

            if (timeout_count >= TIMEOUT_MSEC)
            {
                if (send_alive)
                {
                    if (this.sendData(CONNECT_TYPE.ALIVE, null) == false)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                Thread.Sleep(TIMEOUT_DELEY_MSEC);
            }
            timeout_count += TIMEOUT_DELEY_MSEC;
            return false;
        }

        /// <summary>
        /// サーバにリクエストを送信する
        /// レスポンスが返ってくるまで戻ってこない
        /// </summary>
        /// <param name="type"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        internal TcpReadData request(CONNECT_TYPE type, byte[] request)
        {
            TcpReadData res = null;
            // The per-client lock stays held across the send and every read, so another thread's
            // request cannot take this reply; readResData entering the same monitor again works
            // because monitors are re-entrant.
            if (Lock() == false)
            {
                return new TcpReadData(type, CONNECT_TYPE.CONNECT_ERROR, "接続待ちがタイムアウトになりました。");
            }
            if (sendData(type, request))
            {
                // Up to 200 polls, skipping ALIVE frames. Each poll sleeps at least 3 ms in
                // DataAvailable, 3 ms here and 1 ms in UnLock. If nothing else arrives, the result
                // is null or the last ALIVE frame.
                for (int i = 0; i < 200; ++i)
                {
                    res = readResData(type);
                    if (res != null && res.Type != CONNECT_TYPE.ALIVE)
                    {
                        break;
                    }
                    Thread.Sleep(3);
                }
            }
            else
            {
                res = new TcpReadData(type, CONNECT_TYPE.CONNECT_ERROR, "リクエスト送信に失敗しました。");
            }
            UnLock();
            return res;
        }

        /// <summary>
        /// サーバにリクエストを送信する
        /// レスポンスが返ってくるまで戻ってこない
        /// </summary>
        /// <param name="type"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        internal TcpReadData request(CONNECT_TYPE type, string request)
        {
            // The string goes out as bytes in the shared enc encoding.
            return this.request(type, string2byte(request));
        }

        internal TcpReadData request(CONNECT_TYPE type)
        {
            // An empty array still sends a full header with length 0.
            return request(type, new byte[0]);
        }

        internal TcpReadData readResData(CONNECT_TYPE request_type)
        {
            CONNECT_TYPE type = CONNECT_TYPE.NONE;
            byte[] data = null;
            bool bRecvSuccess = false;
            TcpReadData async_res = null;
            // With no client, any queued frame is dropped and a CLOSE_CONNECT result is returned.
            if (tcp_client == null)
            {
                next_res = null;
                return new TcpReadData(request_type, CONNECT_TYPE.CLOSE_CONNECT, "接続はすでに閉じられています。");
            }
            lock (objLock4NextRes)
            {
                // A frame held back by an earlier call is returned before anything new is read
                // from the socket.
                if (next_res != null)
                {
                    TcpReadData tmp_res = next_res;
                    next_res = null;
                    
                    return tmp_res;
                }
            }

            int data_size = 0;
            lock (objLock4connect)
            {
                NetworkStream tcp_stream = null;
                if (Lock() == false)
                {
                    return new TcpReadData(type, CONNECT_TYPE.CONNECT_ERROR, "接続待ちがタイムアウトになりました。");
                }
                try
                {
                    next_res = null;
                    tcp_stream = tcp_client.GetStream();
                    if (tcp_stream == null)
                    {
                        next_res = null;
                        return new TcpReadData(request_type, CONNECT_TYPE.CLOSE_CONNECT, "接続はすでに閉じられています。");
                    }
                    // With nothing waiting, the call returns null rather than an error; request
                    // treats null as a reason to poll again.
                    if (DataAvailable(tcp_stream) == false)
                    {
                        return null;
                    }
                    // Skips ahead to the next three sync bytes. If they are not found, the call
                    // ends with whatever readSyncByte built: stray-byte data, a read error, or
                    // null.
                    if (readSyncByte(tcp_stream, out async_res) == false)
                    {
                        return async_res;
                    }
                    if (IsConnecting)
                    {
                        int readcount = 0;
                        bool is_compress = false;
                        try
                        {
                            // After the sync bytes come one type byte and a 4-byte big-endian
                            // length; a header cut short by a closed stream leaves zeros in the
                            // missing bytes.
                            byte[] header = new byte[1 + Int32size];
                            // The header may come in several reads, like the data below.
                            int header_count = 0;
                            while (header_count < header.Length)
                            {
                                int tmpcount = tcp_stream.Read(header, header_count, header.Length - header_count);
                                if (tmpcount <= 0) break;
                                header_count += tmpcount;
                            }
                            type = (CONNECT_TYPE)(header[0]);
                            data_size = byte2int(header, 1);
                            // A negative length flags a gzip payload of that many bytes, so -200
                            // means 200 compressed bytes. int.MinValue makes Math.Abs throw
                            // OverflowException, and the read then ends as a failure.
                            if (data_size < 0)
                            {
                                is_compress = true;
                                data_size = Math.Abs(data_size);
                            }
                            data = new byte[data_size];
                            // Each Read may return only part of the payload, so the loop repeats
                            // until data_size bytes arrive or a read returns 0.
                            while (readcount < data_size)
                            {
                                int tmpcount = tcp_stream.Read(data, readcount, data_size - readcount);
                                readcount += tmpcount;
                                if (tmpcount <= 0)
                                {
                                    break;
                                }
                            }
                            // A short payload becomes CONNECT_ERROR with a text giving received
                            // and expected counts, for example (120/500).
                            if (readcount < data_size)
                            {
                                debug_write_error_byte(data);
                                type = CONNECT_TYPE.CONNECT_ERROR;
                                data = string2byte("受信データサイズが不足しています。（" + readcount + "/" + data_size + "）");
                            }
                            else if (is_compress)
                            {
                                // Inflates in 1 KiB chunks into a new buffer, so data ends up
                                // holding the uncompressed bytes and may be longer than data_size.
                                GZipStream decompressStream = new GZipStream(new MemoryStream(data) { Position = 0 }, CompressionMode.Decompress);
                                MemoryStream tmpData = new MemoryStream();
                                byte[] tmpbuffer = new byte[1024];
                                while (true)
                                {
                                    int readsize = decompressStream.Read(tmpbuffer, 0, tmpbuffer.Length);
                                    if (readsize == 0)
                                    {
                                        break;
                                    }
                                    tmpData.Write(tmpbuffer, 0, readsize);
                                }
                                decompressStream.Flush();
                                tmpData.Flush();
                                data = tmpData.ToArray();
                                tmpData.Close();
                                decompressStream.Close();
                            }
                            // Only a complete frame resets the idle count used by checkTimeout.
                            timeout_count = 0;
                            bRecvSuccess = true;
                        }
                        catch (Exception e)
                        {
                            type = CONNECT_TYPE.CONNECT_ERROR;
                            data = string2byte(e.Message);
                            CommonLog.write_debug(@"readData失敗", e);
                        }

                    }
                    // Any read that did not complete is reported as SERVER_ERROR with a timeout
                    // text, including one whose exception set CONNECT_ERROR above and one skipped
                    // because the link had dropped.
                    if (bRecvSuccess == false)
                    {
                        type = CONNECT_TYPE.SERVER_ERROR;
                        data = string2byte("接続はタイムアウトになりました。");
                    }
                }
                catch (Exception e)
                {
                    CommonLog.write_debug(@"読込処理でエラーが発生しました。", e);
                }
                finally
                {
                    this.UnLock();
                }
            }
            // The result is tagged with the request type it answers; the logged data_size is the
            // size on the wire, which differs from the data length for compressed or failed
            // frames.
            TcpReadData tmpretTcp = new TcpReadData(request_type, type, data);
            CommonLog.write_debug(@"▽受信：" + tmpretTcp.TypeString + " " + tmpretTcp.GetData().Length + " / " + data_size);
            // A CLOSE_CONNECT from the peer makes IsConnecting false from now on, although the
            // socket stays open until close is called.
            if (tmpretTcp.Type == CONNECT_TYPE.CLOSE_CONNECT)
            {
                close_from_remote = true;
            }
            // When stray bytes came before this frame, they are returned now and the frame is
            // queued as next_res for the next call.
            if (async_res != null)
            {
                lock (this.objLock4NextRes)
                {
                    next_res = tmpretTcp;
                }
                return async_res;
            }
            return tmpretTcp;
        }
        private bool readSyncByte(NetworkStream tcp_stream, out TcpReadData res)
        {
            byte[] async_data = null;
            res = null;
            // Holds up to three candidate sync bytes; sync_count is how many at its front are
            // already known to be sync bytes.
            byte[] buffer = new byte[Int32size + 1]; // 同期バイトとint
            int sync_count = 0;
            bool break_flag = false;
            try
            {
                while (break_flag == false)
                {
                    // Only the missing bytes are read, into the slots after the sync bytes already
                    // kept.
                    int read_get_count = SYNC_COUNT - sync_count;
                    int read_size = tcp_stream.Read(buffer, sync_count, read_get_count);
                    if (read_size < read_get_count)
                    {
                        sync_count += read_size;
                        // The rest of the sync bytes is read on (0: the connection is closed).
                        if (read_size > 0) continue;
                        break;
                    }
                    sync_count = 0;
                    // Counts the run of sync bytes at the end of the three. With S for a sync
                    // byte, [x, S, S] keeps two: x goes to ansync_data, the two S move to the
                    // front, and the next read fetches one byte. [S, x, S] keeps one and sends S,
                    // x to ansync_data.
                    for (int i = (SYNC_COUNT - 1); i >= 0; i--)
                    {
                        if (buffer[i] == SYNC_BYTE)
                        {
                            sync_count++;
                        }
                        else
                        {
                            read_get_count = SYNC_COUNT - sync_count;
                            ansync_data.Write(buffer, 0, read_get_count);
                            Array.Copy(buffer, read_get_count, buffer, 0, sync_count);
                            break;
                        }
                    }
                    if (sync_count == SYNC_COUNT)
                    {
                        break_flag = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // A read error, including a receive timeout, is logged and becomes CONNECT_ERROR,
                // unless stray bytes below replace it.
                res = new TcpReadData(CONNECT_TYPE.NONE, CONNECT_TYPE.CONNECT_ERROR, e.Message);
                CommonLog.write_debug(@"同期処理readData失敗", e);
            }

            if (ansync_data.Length > 0)
            {
                // The stray-byte result carries the skipped bytes followed by the first three
                // buffer bytes, which are the sync run when the scan succeeded.
                ansync_data.Write(buffer, 0, SYNC_COUNT);
                async_data = ansync_data.ToArray();
                debug_write_error_byte(async_data);
                ansync_data = new MemoryStream();

                res = new TcpReadData(CONNECT_TYPE.NONE, CONNECT_TYPE.ANSYNC_DATA, async_data);
            }

            // True only when a full sync run was read; the stream then sits at the type byte.
            return sync_count == SYNC_COUNT;
        }
        private void debug_write_error_byte(byte[] data)
        {
        }
        internal TcpReadData readResData()
        {
            return readResData(CONNECT_TYPE.NONE);
        }

        internal bool sendData(CONNECT_TYPE type, byte[] data)
        {
            NetworkStream tcp_stream = null;
            // Checked here and again inside the lock, so a send that waited for the lock while
            // close began is refused as well.
            if (is_closing && type != CONNECT_TYPE.CLOSE_CONNECT)
            {
                return false;
            }
            bool bret = true;
            lock (objLock4connect)
            {
                if (is_closing && type != CONNECT_TYPE.CLOSE_CONNECT)
                {
                    return false;
                }
                // Fails when there is no client or the per-client lock does not come free within 1
                // s.
                if (Lock() == false)
                {
                    return false;
                }
                try
                {
                    tcp_stream = tcp_client.GetStream();
                    if (tcp_stream == null)
                    {
                        return false;
                    }
                    try
                    {
                        CommonLog.write_debug(@"▲送信：" + type + " " + (data != null ? data.Length.ToString() : "0"));
                        // A frame is the header with the type at byte 3 and the big-endian length
                        // at bytes 4–7, then the payload; ALIVE with no data is S S S 0x0F 00 00
                        // 00 00. The length written here is never negative, so frames sent this
                        // way are never marked compressed.
                        sync_header_temp[3] = (byte)type;
                        int data_size = 0;
                        if (data != null)
                        {
                            data_size = data.Length;
                            int2byte(data_size, sync_header_temp, Int32size);
                            tcp_stream.Write(sync_header_temp, 0, sync_header_temp.Length);
                            tcp_stream.Write(data, 0, data.Length);
                        }
                        else
                        {
                            int2byte(0, sync_header_temp, Int32size);
                            tcp_stream.Write(sync_header_temp, 0, sync_header_temp.Length);
                        }
                        // A successful send also counts as activity for checkTimeout.
                        timeout_count = 0;
                        bret = true;
                    }
                    catch (Exception e)
                    {
                        CommonLog.write_debug(@"送信失敗", e);
                        bret = false;
                    }

                }
                catch (Exception e)
                {
                    bret = false;
                    CommonLog.write_debug(@"送信処理でエラーが発生しました。", e);
                }
                finally
                {
                    if (tcp_stream != null)
                    {
                        tcp_stream.Flush();
                    }
                    UnLock();
                }
            }
            return bret;
        }
        internal bool sendString(CONNECT_TYPE type, String message)
        {
            return sendData(type, string2byte(message));
        }

        private bool Lock()
        {
            object objTcpLock;
            // Takes objLock4connect then objLock4hshLock, the same order close uses, and creates
            // the client's lock object on first use. The monitor is entered outside those locks
            // with a 1 s limit; each true result must be matched by exactly one UnLock on the same
            // thread.
            lock (objLock4connect)
            lock (objLock4hshLock)
            {
                if (tcp_client == null)
                {
                    return false;
                }
                if (hshLock == null)
                {
                    hshLock = new Hashtable();
                }
                if (hshLock.ContainsKey(tcp_client))
                {
                    objTcpLock = hshLock[tcp_client];
                }
                else
                {
                    objTcpLock = new object();
                    hshLock.Add(tcp_client, objTcpLock);
                }
            }
            return Monitor.TryEnter(objTcpLock, 1 * 1000);
        }

        private void UnLock()
        {
            object objTcpLock;
            // Looks up the same per-client object Lock entered, and Monitor.Exit needs the thread
            // that entered it.
            lock (objLock4connect)
            lock (objLock4hshLock)
            {
                if (tcp_client == null)
                {
                    return;
                }
                if (hshLock == null)
                {
                    hshLock = new Hashtable();
                }
                if (hshLock.ContainsKey(tcp_client))
                {
                    objTcpLock = hshLock[tcp_client];
                }
                else
                {
                    objTcpLock = new object();
                    hshLock.Add(tcp_client, objTcpLock);
                }
            }
            Monitor.Exit(objTcpLock);
            // The 1 ms sleep after release lets a thread waiting in Lock take the monitor.
            Thread.Sleep(1);
        }

        internal static bool int2byte(int value, byte[] data, int start)
        {
            // Big-endian, most significant byte first: 300 is written as 00 00 01 2C. If fewer
            // than four bytes remain after start, it writes nothing and returns false.
            if (data.Length < (start + Int32size))
            {
                return false;
            }
            data[start + 0] = (byte)((value >> 24) & 0xFF);
            data[start + 1] = (byte)((value >> 16) & 0xFF);
            data[start + 2] = (byte)((value >> 8) & 0xFF);
            data[start + 3] = (byte)((value >> 0) & 0xFF);
            return true;
        }
        internal static int byte2int(byte[] data, int start)
        {
            if (data.Length < (start + Int32size))
            {
                return 0;
            }
            // Inverse of int2byte: FF FF FF FB reads back as -5, because the first byte is shifted
            // into the sign bit. A range past the end of the array yields 0.
            int value = data[start];
            value = (value << 8) | data[start + 1];
            value = (value << 8) | data[start + 2];
            value = (value << 8) | data[start + 3];
            return value;
        }


        internal static bool long2byte(Int64 value, byte[] data, int start)
        {
            if (data.Length < (start + Int64size))
            {
                return false;
            }
            // Same big-endian layout over eight bytes.
            data[start + 0] = (byte)((value >> 56) & 0xFF);
            data[start + 1] = (byte)((value >> 48) & 0xFF);
            data[start + 2] = (byte)((value >> 40) & 0xFF);
            data[start + 3] = (byte)((value >> 32) & 0xFF);
            data[start + 4] = (byte)((value >> 24) & 0xFF);
            data[start + 5] = (byte)((value >> 16) & 0xFF);
            data[start + 6] = (byte)((value >> 8) & 0xFF);
            data[start + 7] = (byte)((value >> 0) & 0xFF);
            return true;
        }
        internal static Int64 byte2long(byte[] data, int start)
        {
            if (data.Length < (start + Int64size))
            {
                return 0;
            }
            // Each byte is ORed in as a value from 0 to 255, so no sign extension reaches the
            // upper bits.
            Int64 value = data[start];
            value = (value << 8) | data[start + 1];
            value = (value << 8) | data[start + 2];
            value = (value << 8) | data[start + 3];
            value = (value << 8) | data[start + 4];
            value = (value << 8) | data[start + 5];
            value = (value << 8) | data[start + 6];
            value = (value << 8) | data[start + 7];
            return value;
        }

        /// <summary>
        /// Shared encoding for every string payload; since it is a public static field, changing it
        /// changes what all connections send and decode.
        /// </summary>
        public static System.Text.Encoding enc = System.Text.Encoding.UTF8;
        internal static byte[] string2byte(String message)
        {
            return enc.GetBytes(message);
        }
        internal static String byte2string(byte[] data, int start, int size)
        {
            // Returns an empty string instead of throwing when start + size runs past the array.
            if (data.Length < (start + size))
            {
                return "";
            }
            return enc.GetString(data, start, size);
        }
    }
}
