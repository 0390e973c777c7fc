/*
 * Frames typed messages over one connected TcpClient and returns each received message as a
 * TcpReadData. Each frame on the wire is SYNC_COUNT copies of SYNC_BYTE, a one-byte CONNECT_TYPE,
 * a big-endian four-byte length and the payload; a negative length marks a gzip-compressed payload
 * on receipt. request sends a frame and then polls readResData until a reply other than ALIVE
 * arrives. readResData finds the sync bytes through readSyncByte, reports any bytes skipped before
 * them as an ANSYNC_DATA result first, and keeps the frame that followed in next_res for the next
 * call. Sends and reads on one client are serialised by objLock4connect and by a per-client
 * monitor in the static hshLock table, which Lock and UnLock take and release in pairs.
 */
using System;
using System.Collections;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Threading;

namespace tsfile2u
{
    /// <summary>
    /// One instance wraps one connected TcpClient; after close sets the client to null, sends
    /// return false and reads report CLOSE_CONNECT.
    /// </summary>
    class TsTcpClientServer
    {
        public const int DEFAULT_ACCESS_PORT = 2029;

        /// <summary>
        /// Passes packet_count times 188 bytes times PKT_DATA_CNT_PER_SEC to
        /// CommonMethod.mathRange, with TCP_BUF_SIZE (3,145,728) and MAX_PKT_SIZE (67,108,864) as
        /// the other arguments; for example, 5000 packets give 5000 * 188 * 4 = 3,760,000 bytes.
        /// </summary>
        internal static int CalcTcpBufferSize(int packet_count)
        {
            return CommonMethod.mathRange(TCP_BUF_SIZE, packet_count * 188 * PKT_DATA_CNT_PER_SEC, MAX_PKT_SIZE);
        }

        [FlagsAttribute]
        public enum CONNECT_TYPE : byte
        {
            NONE = 0x00,
            SERVER_CONNECT = 0x01,
            CONNECT_ERROR = 0x02,
            SERVER_ERROR = 0x03,
            ANSYNC_DATA = 0x04,
            OPEN_DIRECTORY = 0x05,
            TRANSFER_MODE = 0x06,
            OPEN_FILE = 0x07,
            FULL_SEC = 0x08,
            TS_DATA = 0x09,
            SELECT_SERVICE = 0x0A,
            PAUSE = 0x0B,
            SEEK_SEC = 0x0C,
            CLOSE_FILE = 0x0D,
            CLOSE_CONNECT = 0x0E,
            ALIVE = 0x0F,
            ACCESSKEY_CHECK = SERVER_CONNECT, /* 認証はSERVER_CONNECTで送る */
            SEEK_TRIGGER = SEEK_SEC,
            TIMEOUT = 0xFE,     /* 送信失敗（ローカルのみ） */
            NO_RESPONSE = 0xFF, /* 応答なし（ローカルのみ） */
        }

        /// <summary>
        /// readSyncByte discards input until it has seen SYNC_COUNT of this byte in a row, which
        /// marks the start of a frame.
        /// </summary>
        const byte SYNC_BYTE = 0x49;
        const int SYNC_COUNT = 3;
        const int READ_TIMEOUT_MSEC = 10000;
        private const int TCP_BUF_SIZE = 512 * 6 * 1024;
        /// <summary>
        /// Caps both the length field accepted from a frame header and the size of a payload after
        /// decompression.
        /// </summary>
        private const int MAX_PKT_SIZE = 64 * 1024 * 1024;
        private const int PKT_DATA_CNT_PER_SEC = 4;
        /// <summary>
        /// Besides sizing buffers, int2byte uses Int32size as a shift multiplier: 4*6, 4*4, 4*2 and
        /// 4*0 give shifts of 24, 16, 8 and 0.
        /// </summary>
        public const int Int32size = 4;
        public const int Int64size = 8;
        private const int TIMEOUT_DELEY_MSEC = 10;
        /// <summary>
        /// checkTimeout adds TIMEOUT_DELEY_MSEC per call, so 5000 / 10 = 500 calls with no traffic
        /// reach this limit.
        /// </summary>
        private const int TIMEOUT_MSEC = 5 * 1000;
        internal TcpClient tcp_client;
        private IPEndPoint remote_end_point;
        /// <summary>
        /// Reusable 8-byte frame header: the sync bytes are written once in the constructor, and
        /// each sendData overwrites the type and length while it holds objLock4connect.
        /// </summary>
        private byte[] sync_header_temp;
        private bool is_closing;
        /// <summary>
        /// Set when a CLOSE_CONNECT frame is read; nothing in this class clears it, so IsConnecting
        /// then stays false for this instance.
        /// </summary>
        private bool close_from_remote;
        public static Encoding enc = Encoding.UTF8;
        private object objLock4connect = new object();
        /// <summary>
        /// Estimated idle milliseconds counted by checkTimeout; a successful send or a fully read
        /// frame resets it to zero.
        /// </summary>
        private int timeout_count;
        private object objLock4NextRes = new object();
        /// <summary>
        /// Holds a frame read in the same call as stray pre-sync bytes; the next readResData call
        /// returns it before touching the socket.
        /// </summary>
        private TcpReadData next_res = null;
        /// <summary>
        /// Collects bytes skipped while searching for sync; it is replaced by a new stream after
        /// each ANSYNC_DATA report.
        /// </summary>
        private MemoryStream ansync_data = new MemoryStream();
        /// <summary>
        /// Maps each TcpClient to the monitor object used by Lock and UnLock; because it is static
        /// and keyed by client, two instances wrapping the same client would share one monitor.
        /// </summary>
        private static Hashtable hshLock;
        /// <summary>
        /// hshLock is shared by every connection, so it is changed under this one lock.
        /// </summary>
        private static readonly object objLock4hshLock = new object();

        /// <summary>
        /// Captured in the constructor, so it stays readable after close has dropped tcp_client.
        /// </summary>
        internal IPEndPoint EndPoint
        {
            get
            {
                return remote_end_point;
            }
        }

        /// <summary>
        /// With these timeouts a blocking Read throws after about 1 s and a Write after 300 ms; the
        /// read and send paths catch those exceptions and turn them into results.
        /// </summary>
        public TsTcpClientServer(TcpClient tcp_client)
        {
            this.tcp_client = tcp_client;
            this.remote_end_point = (IPEndPoint)tcp_client.Client.RemoteEndPoint;
            this.tcp_client.NoDelay = true;
            this.tcp_client.SendTimeout = 300;
            this.tcp_client.ReceiveTimeout = 1000;
            // 8 bytes = SYNC_COUNT (3) sync bytes + 1 type byte + 4 length bytes.
            sync_header_temp = new byte[(Int32size * 2)];
            for (int i = 0; i < SYNC_COUNT; i++)
            {
                sync_header_temp[i] = SYNC_BYTE;
            }
        }

        internal void close()
        {
            lock (objLock4connect)
            {
                // Read before is_closing is set, because IsConnecting returns false once
                // is_closing is true.
                bool is_executed = this.IsConnecting;
                is_closing = true;

                // sendData still lets CLOSE_CONNECT through while is_closing is set, so the peer
                // is told before the socket closes, but only when the connection was still up.
                if (is_executed
                    &&
                    !sendData(TsTcpClientServer.CONNECT_TYPE.CLOSE_CONNECT, null))
                {
                    CommonLog.write_debug("切断要求失敗");
                }
                if (tcp_client != null)
                {
                    tcp_client.Close();
                    // Drops this client's monitor from the shared table, taking the table lock in
                    // the same order as Lock does.
                    lock (objLock4hshLock) if (hshLock != null) hshLock.Remove(tcp_client);
                }
                // From here on Lock fails, so sendData returns false and readResData reports
                // CLOSE_CONNECT.
                tcp_client = null;
            }
            is_closing = false;
        }

        internal bool IsConnecting
        {
            // Order of checks: a remote close, then a dropped or closing client, and only then the
            // socket's own Connected flag.
            get
            {
                if (close_from_remote)
                {
                    return false;
                }
                if (tcp_client == null || is_closing)
                {
                    return false;
                }
                return tcp_client.Connected;
            }
        }

        /// <summary>
        /// A null stream counts as available. Each call sleeps 3 ms, which sets the pace of the
        /// polling loop in request.
        /// </summary>
        internal bool DataAvailable(NetworkStream tcp_stream)
        {
            if (!this.IsConnecting)
            {
                return false;
            }
            if (tcp_stream != null)
            {
                try
                {
                    Thread.Sleep(3);
                    if (!this.IsConnecting)
                    {
                        return false;
                    }
                    return tcp_stream.DataAvailable;
                }
                catch (Exception e)
                {
                    CommonLog.write_debug("DataAvailable失敗", e);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when the connection should be treated as dead. With no traffic, after 500
        /// calls (about 5 s of 10 ms sleeps) timeout_count reaches 5000; with send_alive, a
        /// successful ALIVE resets it to 0, the line below adds 10, and the count starts over;
        /// without send_alive, every call returns true until some traffic resets the counter.
        /// </summary>
        internal bool checkTimeout(bool send_alive)
        {
            if (!IsConnecting)
            {
                return true;
            }
            if (timeout_count >= TIMEOUT_MSEC)
            {
                if (send_alive)
                {
                    if (!sendData(TsTcpClientServer.CONNECT_TYPE.ALIVE, null))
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
        /// Holds the per-client monitor for the whole send-and-wait; Monitor is re-entrant, so the
        /// Lock calls inside sendData and readResData succeed on this thread, while other threads
        /// wait up to 1 s in Lock and then fail.
        /// </summary>
        internal TcpReadData request(TsTcpClientServer.CONNECT_TYPE type, byte[] request)
        {
            TcpReadData res = null;
            if (!Lock())
            {
                return new TcpReadData(type, CONNECT_TYPE.CONNECT_ERROR,
                    "接続待ちがタイムアウトになりました。");
            }
            if (sendData(type, request))
            {
                // Up to 200 polls of at least 6 ms each (3 ms here plus 3 ms in DataAvailable). If
                // nothing but ALIVE arrives, res ends as null or as the last ALIVE response.
                for (int i = 0; i < 200; i++)
                {
                    res = readResData(type);
                    if (res != null)
                    {
                        if (res.Type != CONNECT_TYPE.ALIVE)
                        {
                            break;
                        }
                    }
                    Thread.Sleep(3);
                }
            }
            else
            {
                res = new TcpReadData(type, CONNECT_TYPE.CONNECT_ERROR,
                    "リクエスト送信に失敗しました。");
            }
            UnLock();
            return res;
        }

        internal TcpReadData request(TsTcpClientServer.CONNECT_TYPE type, string request)
        {
            return this.request(type, string2byte(request));
        }

        /// <summary>
        /// An empty array sends a header-only frame with length 0, the same bytes that sendData
        /// writes for null.
        /// </summary>
        internal TcpReadData request(CONNECT_TYPE type)
        {
            return request(type, new byte[0]);
        }

        /// <summary>
        /// Returns null when nothing is waiting on the socket, so callers poll again; any other
        /// outcome, including errors, is returned as a TcpReadData.
        /// </summary>
        internal TcpReadData readResData(CONNECT_TYPE request_type)
        {
            TsTcpClientServer.CONNECT_TYPE response_type = CONNECT_TYPE.NONE;
            byte[] data = null;
            TcpReadData res = null;
            bool is_read_ok = false;
            if (tcp_client == null)
            {
                next_res = null;
                return new TcpReadData(request_type, CONNECT_TYPE.CLOSE_CONNECT,
                    "接続はすでに閉じられています。");
            }

            // A frame left behind by an earlier ANSYNC_DATA report is delivered first, in arrival
            // order.
            lock (objLock4NextRes)
            {
                if (next_res != null)
                {
                    TcpReadData read_data = next_res;
                    next_res = null;
                    return read_data;
                }
            }

            int data_size = 0;
            lock (objLock4connect)
            {
                NetworkStream tcp_stream = null;

                // Lock is taken inside objLock4connect; the finally below releases it on every
                // path after this point.
                if (!Lock())
                {
                    return new TcpReadData(response_type, CONNECT_TYPE.CONNECT_ERROR,
                        "接続待ちがタイムアウトになりました。");
                }

                try
                {
                    next_res = null;
                    tcp_stream = tcp_client.GetStream();
                    if (tcp_stream == null)
                    {
                        next_res = null;
                        return new TcpReadData(request_type, CONNECT_TYPE.CLOSE_CONNECT,
                            "接続はすでに閉じられています。");
                    }
                    if (!DataAvailable(tcp_stream))
                    {
                        // Null signals "no data yet", unlike the error results returned elsewhere.
                        return null;
                    }
                    if (!readSyncByte(tcp_stream, out res))
                    {
                        // res here is a sync error, an ANSYNC_DATA report of skipped bytes, or
                        // null when the stream ended with nothing skipped.
                        return res;
                    }
                    if (IsConnecting)
                    {
                        int size = 0;
                        bool is_compress = false;
                        try
                        {
                            // The type byte and the four length bytes that follow the sync bytes
                            // in every frame.
                            byte[] type_length = new byte[1 + Int32size];
                            // The type and length may come in several reads, like the data below.
                            int header_size = 0;
                            while (header_size < type_length.Length)
                            {
                                int read_size = tcp_stream.Read(type_length, header_size, type_length.Length - header_size);
                                if (read_size <= 0)
                                {
                                    break;
                                }
                                header_size += read_size;
                            }
                            response_type = (CONNECT_TYPE)type_length[0];
                            // Big-endian signed length; for example, bytes FF FF FC 18 decode to
                            // -1000, meaning 1000 gzip-compressed bytes follow.
                            data_size = byte2int(type_length, 1);
                            if (data_size < 0)
                            {
                                is_compress = true;
                                data_size = Math.Abs(data_size);
                            }
                            // Checked before allocation, so a bad header cannot make the buffer
                            // larger than 64 MiB.
                            if (data_size > MAX_PKT_SIZE)
                            {
                                throw new InvalidDataException("受信データサイズが上限を超えています。（"
                                    + data_size + "/" + MAX_PKT_SIZE + "）");
                            }
                            data = new byte[data_size];
                            while (size < data_size)
                            {
                                // Read may return fewer bytes than asked for, so the loop
                                // continues until data_size bytes are in; a zero read means the
                                // peer closed and ends it early.
                                int read_size = tcp_stream.Read(data, size, data_size - size);
                                size += read_size;
                                if (read_size <= 0)
                                {
                                    break;
                                }
                            }
                            // A short payload becomes a CONNECT_ERROR whose text gives the
                            // received and expected byte counts.
                            if (size < data_size)
                            {
                                debug_write_error_byte(data);
                                response_type = CONNECT_TYPE.CONNECT_ERROR;
                                data = string2byte("受信データサイズが不足しています。（"
                                    + size + "/" + data_size + "）");
                            }
                            else if (is_compress)
                            {
                                // Decompresses in 1024-byte chunks and checks the running total
                                // before each write, so the output never grows past MAX_PKT_SIZE.
                                GZipStream gzip_stream = new GZipStream(new MemoryStream(data, 0,
                                    data.Length) { Position = 0 },
                                    CompressionMode.Decompress);
                                MemoryStream decomp_stream = new System.IO.MemoryStream();
                                byte[] read = new byte[1024];
                                while (true)
                                {
                                    int readlen = gzip_stream.Read(read, 0, read.Length);
                                    if (readlen == 0)
                                        break;
                                    if (decomp_stream.Length + readlen > MAX_PKT_SIZE)
                                    {
                                        decomp_stream.Close();
                                        gzip_stream.Close();
                                        throw new InvalidDataException("展開後のデータサイズが上限を超えています。");
                                    }
                                    decomp_stream.Write(read, 0, readlen);
                                }
                                gzip_stream.Flush();
                                decomp_stream.Flush();
                                data = decomp_stream.ToArray();
                                decomp_stream.Close();
                                gzip_stream.Close();
                            }
                            timeout_count = 0;
                            is_read_ok = true;
                        }
                        catch (Exception e)
                        {
                            response_type = CONNECT_TYPE.CONNECT_ERROR;
                            data = string2byte(e.Message);
                            CommonLog.write_debug("readData失敗", e);
                        }
                    }
                    // Every path that did not finish a frame, including the exception caught just
                    // above and a connection lost right after sync, ends as SERVER_ERROR with the
                    // timeout text, which replaces any earlier message.
                    if (!is_read_ok)
                    {
                        response_type = CONNECT_TYPE.SERVER_ERROR;
                        data = string2byte("接続はタイムアウトになりました。");
                    }
                }
                catch (Exception e)
                {
                    CommonLog.write_debug("読込処理でエラーが発生しました。", e);
                }
                finally
                {
                    UnLock();
                }
            }

            // Passing request_type lets TcpReadData mark a reply of a different type as an error.
            TcpReadData recv_res = new TcpReadData(request_type, response_type, data);
            CommonLog.write_debug("▽受信："
                + recv_res.TypeString + " "
                + recv_res.GetData().Length + " / " + data_size);
            if (recv_res.Type == TsTcpClientServer.CONNECT_TYPE.CLOSE_CONNECT)
            {
                close_from_remote = true;
            }

            // When stray bytes came before the frame, the ANSYNC_DATA report is returned now and
            // the frame itself is kept for the next call.
            if (res != null)
            {
                lock (objLock4NextRes)
                {
                    next_res = recv_res;
                }
                return res;
            }

            return recv_res;
        }

        /// <summary>
        /// Returns true only after SYNC_COUNT sync bytes are read in a row. Any non-sync bytes are
        /// moved into ansync_data, and res reports them, or a read exception, to the caller.
        /// </summary>
        private bool readSyncByte(NetworkStream tcp_stream, out TcpReadData res)
        {
            byte[] ansync_byte = null;
            res = null;
            byte[] get_data = new byte[SYNC_COUNT + 2];
            int sync_count = 0;
            bool sync_ok = false;

            try
            {
                while (!sync_ok)
                {
                    int remain_byte = SYNC_COUNT - sync_count;
                    int read_size = tcp_stream.Read(get_data, sync_count, remain_byte);
                    // A short read goes on reading the rest of the sync bytes; Read returning 0
                    // on a closed stream ends the search.
                    if (read_size < remain_byte)
                    {
                        sync_count += read_size;
                        if (read_size > 0)
                        {
                            continue;
                        }
                        break;
                    }
                    sync_count = 0;
                    // Scans backward to count trailing sync bytes; for example, [00 49 49] counts
                    // 2, stores the leading 00 as stray, moves [49 49] to the front, and the next
                    // pass reads just one more byte into index 2.
                    for (int i = SYNC_COUNT - 1; i >= 0; i--)
                    {
                        if (get_data[i] == SYNC_BYTE)
                        {
                            sync_count++;
                        }
                        else
                        {
                            remain_byte = SYNC_COUNT - sync_count;
                            ansync_data.Write(get_data, 0, remain_byte);
                            Array.Copy(get_data, remain_byte, get_data, 0, sync_count);
                            break;
                        }
                    }
                    if (sync_count == SYNC_COUNT)
                    {
                        sync_ok = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // A read exception, such as the receive timeout, ends the search; res is replaced
                // below if stray bytes were also collected.
                res = new TcpReadData(CONNECT_TYPE.NONE, CONNECT_TYPE.CONNECT_ERROR, e.Message);
                CommonLog.write_debug("同期処理readData失敗", e);
            }
            if (ansync_data.Length > 0)
            {
                // The three bytes now in get_data are appended after the skipped bytes, so the
                // reported payload holds both.
                ansync_data.Write(get_data, 0, SYNC_COUNT);
                ansync_byte = ansync_data.ToArray();
                debug_write_error_byte(ansync_byte);
                // A fresh stream makes each ANSYNC_DATA report hold only the bytes skipped since
                // the previous one.
                ansync_data = new MemoryStream();
                res = new TcpReadData(CONNECT_TYPE.NONE, CONNECT_TYPE.ANSYNC_DATA, ansync_byte);
            }
            return sync_count == SYNC_COUNT;
        }

        private void debug_write_error_byte(byte[] data)
        {
        }

        internal TcpReadData readResData()
        {
            return readResData(CONNECT_TYPE.NONE);
        }

        /// <summary>
        /// Returns true when the header and payload were written without an exception. Only
        /// CLOSE_CONNECT gets through while close is running, and is_closing is checked both before
        /// and after taking objLock4connect.
        /// </summary>
        internal bool sendData(CONNECT_TYPE type, byte[] data)
        {
            NetworkStream tcp_stream = null;

            if (is_closing && type != TsTcpClientServer.CONNECT_TYPE.CLOSE_CONNECT)
            {
                return false;
            }
            bool is_send_ok = true;
            lock (objLock4connect)
            {
                if (is_closing && type != TsTcpClientServer.CONNECT_TYPE.CLOSE_CONNECT)
                {
                    return false;
                }

                if (!Lock())
                {
                    // Lock fails when the client is already gone or the monitor stays busy for 1
                    // s.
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
                        CommonLog.write_debug("▲送信："
                            + type + " "
                            + (data != null ? data.Length.ToString() : "0"));
                        // The type goes in byte 3 of the shared header, right after the sync
                        // bytes.
                        sync_header_temp[SYNC_COUNT] = (byte)type;
                        int size = 0;
                        // The length written is never negative, so frames sent by this method are
                        // never marked compressed. For example, a 300-byte payload gives the
                        // length bytes 00 00 01 2C.
                        if (data != null)
                        {
                            size = data.Length;
                            int2byte(size, sync_header_temp, Int32size * 1);
                            tcp_stream.Write(sync_header_temp, 0, sync_header_temp.Length);
                            tcp_stream.Write(data, 0, data.Length);
                        }
                        else
                        {
                            int2byte(size, sync_header_temp, Int32size * 1);
                            tcp_stream.Write(sync_header_temp, 0, sync_header_temp.Length);
                        }
                        timeout_count = 0;
                        is_send_ok = true;
                    }
                    catch (Exception e)
                    {
                        CommonLog.write_debug("送信失敗", e);
                        is_send_ok = false;
                    }
                }
                catch (Exception e)
                {
                    is_send_ok = false;
                    CommonLog.write_debug("送信処理でエラーが発生しました。", e);
                }
                finally
                {
                    if (tcp_stream != null)
                    {
                        // Runs on every exit from the try, including failures, before the monitor
                        // is released.
                        tcp_stream.Flush();
                    }
                    UnLock();
                }
            }
            return is_send_ok;
        }

        internal bool sendString(CONNECT_TYPE type, string message)
        {
            return sendData(type, string2byte(message));
        }

        /// <summary>
        /// Returns true when the calling thread holds this client's monitor; only then may it call
        /// UnLock. It takes objLock4connect and then objLock4hshLock, the same order close uses,
        /// and creates the table and the client's entry on first use.
        /// </summary>
        private bool Lock()
        {
            object _objLock;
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
                    _objLock = hshLock[tcp_client];
                }
                else
                {
                    _objLock = new object();
                    hshLock.Add(tcp_client, _objLock);
                }
            }
            return Monitor.TryEnter(_objLock, 1000);
        }

        /// <summary>
        /// Looks up the monitor the same way Lock does and releases it; Monitor.Exit requires that
        /// this thread entered it through Lock.
        /// </summary>
        private void UnLock()
        {
            object _objLock;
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
                    _objLock = hshLock[tcp_client];
                }
                else
                {
                    _objLock = new object();
                    hshLock.Add(tcp_client, _objLock);
                }
            }
            Monitor.Exit(_objLock);
            // Yields briefly so a thread waiting in Lock's TryEnter can take the monitor before
            // this thread takes it again.
            Thread.Sleep(1);
        }

        /// <summary>
        /// Writes value big-endian into four bytes at start, or writes nothing and returns false
        /// when the buffer is too short; for example, 300 becomes 00 00 01 2C and -1 becomes FF FF
        /// FF FF.
        /// </summary>
        internal static bool int2byte(int value, byte[] data, int start)
        {
            if (data.Length < start + Int32size)
            {
                return false;
            }
            data[start + 0] = (byte)((value & 0xFF000000) >> (Int32size * 6));
            data[start + 1] = (byte)((value & 0x00FF0000) >> (Int32size * 4));
            data[start + 2] = (byte)((value & 0x0000FF00) >> (Int32size * 2));
            data[start + 3] = (byte)((value & 0x000000FF) >> (Int32size * 0));
            return true;
        }

        /// <summary>
        /// Rebuilds a big-endian int, so 00 00 01 2C gives 300; a buffer that is too short gives 0,
        /// which looks the same as a real zero.
        /// </summary>
        internal static int byte2int(byte[] data, int start)
        {
            if (data.Length < start + Int32size)
            {
                return 0;
            }
            int value = data[start + 0];
            value = value << 8 | data[start + 1];
            value = value << 8 | data[start + 2];
            value = value << 8 | data[start + 3];
            return value;
        }

        /// <summary>
        /// Writes value big-endian into eight bytes. The first byte shifts before masking, which
        /// keeps the sign bit out of the mask, so a negative value still yields its top byte.
        /// </summary>
        internal static bool long2byte(long value, byte[] data, int start)
        {
            if (data.Length < start + Int64size)
            {
                return false;
            }
            data[start + 0] = (byte)((value >> (Int64size * 7)) & 0xFF);
            data[start + 1] = (byte)((value & 0x00FF000000000000) >> (Int64size * 6));
            data[start + 2] = (byte)((value & 0x0000FF0000000000) >> (Int64size * 5));
            data[start + 3] = (byte)((value & 0x000000FF00000000) >> (Int64size * 4));
            data[start + 4] = (byte)((value & 0x00000000FF000000) >> (Int64size * 3));
            data[start + 5] = (byte)((value & 0x0000000000FF0000) >> (Int64size * 2));
            data[start + 6] = (byte)((value & 0x000000000000FF00) >> (Int64size * 1));
            data[start + 7] = (byte)((value & 0x00000000000000FF) >> (Int64size * 0));
            return true;
        }

        /// <summary>
        /// Big-endian counterpart of long2byte; like byte2int, it returns 0 when fewer than eight
        /// bytes remain after start.
        /// </summary>
        internal static long byte2long(byte[] data, int start)
        {
            if (data.Length < start + Int64size)
            {
                return 0;
            }
            long value = data[start + 0];
            value = value << 8 | data[start + 1];
            value = value << 8 | data[start + 2];
            value = value << 8 | data[start + 3];
            value = value << 8 | data[start + 4];
            value = value << 8 | data[start + 5];
            value = value << 8 | data[start + 6];
            value = value << 8 | data[start + 7];
            return value;
        }

        /// <summary>
        /// All text in payloads is UTF-8 through enc, both for sending and in byte2string.
        /// </summary>
        internal static byte[] string2byte(string message)
        {
            return enc.GetBytes(message);
        }

        /// <summary>
        /// Returns an empty string instead of throwing when start + size runs past the array.
        /// </summary>
        internal static string byte2string(byte[] data, int start, int size)
        {
            if (data.Length < start + size)
            {
                return "";
            }
            return enc.GetString(data, start, size);
        }
    }

    /// <summary>
    /// Pairs the expected request type with the received type and payload; the error flag is
    /// decided once, in setup.
    /// </summary>
    class TcpReadData
    {
        TsTcpClientServer.CONNECT_TYPE request_type;
        TsTcpClientServer.CONNECT_TYPE response_type;
        byte[] data;
        bool is_error;

        internal bool IsError
        {
            get
            {
                return is_error;
            }
        }

        internal TsTcpClientServer.CONNECT_TYPE Type
        {
            get
            {
                return response_type;
            }
        }
        internal string TypeString
        {
            get
            {
                return response_type.ToString();
            }
        }

        /// <summary>
        /// True only when the types differ, the reply is not ALIVE and a specific request was made;
        /// for example, OPEN_FILE answered by TS_DATA is a mismatch, while any reply to a NONE
        /// request is not.
        /// </summary>
        internal bool IsUnMatchType
        {
            get
            {
                if (request_type != response_type
                    && response_type != TsTcpClientServer.CONNECT_TYPE.ALIVE
                    && request_type != TsTcpClientServer.CONNECT_TYPE.NONE)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// ALIVE never yields text. SERVER_ERROR shows the payload sent as a message, and the other
        /// error kinds map to fixed texts.
        /// </summary>
        internal string ErrorString
        {
            get
            {
                if (response_type == TsTcpClientServer.CONNECT_TYPE.ALIVE)
                {
                    return "";
                }
                if (IsError)
                {
                    if (response_type == TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR)
                    {
                        return GetString();
                    }
                    if (response_type == TsTcpClientServer.CONNECT_TYPE.CONNECT_ERROR)
                    {
                        return "接続に失敗しました。";
                    }
                    if (response_type == TsTcpClientServer.CONNECT_TYPE.ANSYNC_DATA)
                    {
                        return "データの同期に失敗しました。";
                    }
                    if (request_type != response_type)
                    {
                        return "リクエストと応答の種別が一致しませんでした。";
                    }
                    return "不明なエラーです。";
                }
                return "";
            }
        }

        internal TcpReadData(TsTcpClientServer.CONNECT_TYPE request_type,
            TsTcpClientServer.CONNECT_TYPE response_type, byte[] data)
        {
            setup(request_type, response_type, data);
        }

        internal TcpReadData(TsTcpClientServer.CONNECT_TYPE response_type, byte[] data)
        {
            setup(TsTcpClientServer.CONNECT_TYPE.NONE, response_type, data);
        }

        /// <summary>
        /// Always an error, whatever the types, with the message stored as a UTF-8 payload.
        /// </summary>
        internal TcpReadData(TsTcpClientServer.CONNECT_TYPE request_type, TsTcpClientServer.CONNECT_TYPE response_type, string error)
        {
            setup(request_type, response_type, TsTcpClientServer.string2byte(error));
            is_error = true;
        }

        /// <summary>
        /// Marks errors for mismatched types, SERVER_ERROR, CONNECT_ERROR and ANSYNC_DATA; a null
        /// payload becomes an empty array, so GetData never returns null.
        /// </summary>
        private void setup(TsTcpClientServer.CONNECT_TYPE request_type,
            TsTcpClientServer.CONNECT_TYPE response_type, byte[] data)
        {
            this.request_type = request_type;
            this.response_type = response_type;
            if (IsUnMatchType)
            {
                is_error = true;
            }
            if (response_type == TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR ||
                response_type == TsTcpClientServer.CONNECT_TYPE.CONNECT_ERROR)
            {
                is_error = true;
            }
            if (response_type == TsTcpClientServer.CONNECT_TYPE.ANSYNC_DATA)
            {
                is_error = true;
            }
            if (data != null)
            {
                this.data = data;
            }
            else
            {
                this.data = new byte[0];
            }
        }

        public string GetString()
        {
            return GetString(0);
        }
        public string GetString(int offset)
        {
            return TsTcpClientServer.byte2string(data, offset, data.Length - offset);
        }
        public string GetString(int offset, int size)
        {
            return TsTcpClientServer.byte2string(data, offset, size);
        }
        /// <summary>
        /// Decodes a big-endian int at offset; 0 when fewer than four bytes remain.
        /// </summary>
        public int GetInt(int offset)
        {
            return TsTcpClientServer.byte2int(data, offset);
        }
        public long GetLong(int offset)
        {
            return TsTcpClientServer.byte2long(data, offset);
        }
        public byte[] GetData()
        {
            return data;
        }
        /// <summary>
        /// Returns 0 and logs when offset is past the end, so a zero cannot be told apart from a
        /// short payload.
        /// </summary>
        public byte GetByte(int offset)
        {
            if (data.Length <= offset)
            {
                CommonLog.write_debug("転送データサイズをoffsetがオーバー ("
                    + offset + " / " + data.Length);
                return 0;
            }
            return data[offset];
        }
    }

    /// <summary>
    /// Playback event hooks; each takes no arguments and returns nothing, so any details must come
    /// from the implementing object's own state.
    /// </summary>
    interface ICallBack
    {
        void callback4SeekEnd();
        void callback4PlayStart();
        void callback4PlayEnd();
        void callback4ChangeFullsec();
        void callback4PcrWrapAround();
    }
}
