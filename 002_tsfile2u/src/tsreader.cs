/*
 * Streams an MPEG transport stream file to a sender in real time, pacing each packet by its PCR
 * clock and optionally rewriting PCR, PTS/DTS, PAT and TOT along the way. setFilename opens the
 * file and scans PCRs near its head and tail to get the length in seconds and to start a
 * per-second byte-offset index. Start launches a worker thread running ThreadMethod, which refills
 * a buffer from the abstract read(), aligns packets, lets analyzeNowPcr update timing, filters
 * with isSendPacket, pushes to the sender and waits in syncSendTiming. Other threads request seeks
 * through seekSec, which sets seek_sec2; the worker sees this and repositions through
 * seekSec4Thread. The worker and the setters share the pcrtime array, pat, seekIndex4Sec and
 * play_speed, mostly under objPcrTimeLock, and subclasses supply the raw file access and buffer
 * methods.
 */
using System;
using System.Collections;

namespace tsfile2u
{
    /// <summary>
    /// tsファイルの読み込み基底クラス
    /// </summary>
    abstract class TsReader : TsReaderBase
    {
        /// <summary>
        /// 全長取得用の中途読みを行う間隔
        /// PCRなしでも別のPIDは送出できている可能性は高いので、大きな問題はないはず
        /// </summary>
        const int pcrCheckSize = 1048576;

        /// <summary>
        /// 再生開始時間
        /// </summary>
        protected DateTime deley_start_time;

        /// <summary>
        /// Open済みのファイル名
        /// </summary>
        protected string filename = "";

        /// <summary>
        /// 送るデータが無いときに待つ最大秒数
        /// </summary>
        protected int no_data_accept_second = 5;

        /// <summary>
        /// 初回送信を所定の時間早める
        /// ffmpeg TCPのバッファを空かせないように修正
        /// </summary>
        int first_send_msec;

        /// <summary>
        /// 基本PAT
        /// </summary>
        TsProgramTable pat;

        /// <summary>
        /// シンクエラー回数
        /// </summary>
        int sync_error_count;

        /// <summary>
        /// 録画開始日時
        /// </summary>
        DateTime record_start_time;

        /// <summary>
        /// TOTを取得できているか
        /// </summary>
        bool is_get_tot;

        /// <summary>
        /// 自身の動作開始停止フラグ
        /// </summary>
        bool is_run;

        /// <summary>
        /// スレッド実行フラグ
        /// </summary>
        protected bool thread_run_flag;

        /// <summary>
        /// 一時停止フラグ
        /// </summary>
        protected bool is_pausing;

        /// <summary>
        /// 送信完了
        /// </summary>
        bool is_send_finished;

        /// <summary>
        /// One PCR timing record per possible PID, indexed directly by the 13-bit transport stream
        /// PID (0 to 8191); all records share pcr_service4manager for per-service values.
        /// </summary>
        protected TsReaderBase.PcrSync[] pcrtime = new TsReaderBase.PcrSync[8192];

        /// <summary>
        /// 今見てるのは何秒後か（PCR)
        /// </summary>
        protected long nowMilliSec;

        /// <summary>
        /// PID of the PCR that last advanced nowPlayMilliSec; getSyncTimingGap paces from it, and
        /// analyzeNowPcr treats 0 as "no PCR seen yet" when aligning a newly started PID.
        /// </summary>
        protected int last_pcr_pid;

        /// <summary>
        /// Shared per-service PCR store handed to every PcrSync in the constructor; resetSyncPcr
        /// calls ClearSync on it, resetTopPcr calls Reset, and its topPcrTime and minusPcrtime per
        /// service feed the PTS/DTS and PCR rewrites.
        /// </summary>
        protected TsReaderBase.PcrSync4ServiceManager pcr_service4manager = new TsReaderBase.PcrSync4ServiceManager();

        /// <summary>
        /// 動作用スレッド
        /// </summary>
        System.Threading.Thread thread;

        /// <summary>
        /// 全長
        /// </summary>
        long fileLength;

        /// <summary>
        /// 現在openしようとしているファイルのサイズ
        /// </summary>
        long openingFileLength;

        /// <summary>
        /// 秒オフセットテーブル
        /// </summary>
        long[] seekIndex4Sec;

        /// <summary>
        /// 先頭PCRを確保してるか
        /// </summary>
        bool isHavingTopPcrtime;

        /// <summary>
        /// 全長(sec換算)
        /// </summary>
        int fullSec;

        /// <summary>
        /// 内部で計算している再生時間
        /// </summary>
        long nowPlayMilliSec;

        /// <summary>
        /// 再生スピード
        /// </summary>
        protected double play_speed = 1.0;

        /// <summary>
        /// 一時停止ロック用のオブジェクト
        /// </summary>
        protected object lock4Pause = new object();

        /// <summary>
        /// 最後に送った送出パケット単位の読み込みレート
        /// </summary>
        int read_rate_msec;

        /// <summary>
        /// PCRループ時間
        /// </summary>
        int pcrWrapAroundSec;

        /// <summary>
        /// Seek時のロック
        /// </summary>
        object objLockSeek2Sec = new object();

        /// <summary>
        /// Seekする秒
        /// </summary>
        protected int seek_sec2 = -1;

        /// <summary>
        /// Guards the PCR records, pat, the seek index and play_speed; the worker holds it while
        /// analysing each packet and while servicing a seek, and getNowSecond waits at most 100 ms
        /// for it.
        /// </summary>
        protected object objPcrTimeLock = new object();

        /// <summary>
        /// サービスID(0:なし 負:1Seg)
        /// </summary>
        int send_service_id;

        /// <summary>
        /// フェイクPAT設定
        /// </summary>
        int send_fake_PAT;

        /// <summary>
        /// PacketType Dを送信しない
        /// </summary>
        bool no_send_type_d;

        /// <summary>
        /// PAT書き換えフラグ
        /// </summary>
        bool rewrite_pat = true;

        /// <summary>
        /// TOT送信フラグ
        /// </summary>
        SendTotType send_tot_type;
        /// <summary>
        /// Chooses what isSendPacket does with TOT packets.
        /// </summary>
        internal enum SendTotType
        {
            NO_CHANGE,
            /// <summary>
            /// TOT packets are dropped.
            /// </summary>
            NO_SEND,
            /// <summary>
            /// TOT time is overwritten with the PC clock plus tot_deley_second_from_pctime seconds.
            /// </summary>
            CHANGE_TOT_PC_TIME
        };

        /// <summary>
        /// TOT時刻を出力時刻から何秒後にするか
        /// </summary>
        int tot_deley_second_from_pctime;


        /// <summary>
        /// When true, seekSec4Thread refines an indexed or interpolated offset by reading real PCRs
        /// up to 16 times before seeking.
        /// </summary>
        bool retry_seek;

        /// <summary>
        /// 初回連続送信時間(msec)
        /// </summary>
        int first_send_msec_org;

        #region read関数
        /// <summary>
        /// バッファにためるストリーム読み込み
        /// </summary>
        /// <returns></returns>
        protected abstract TsReaderBase.clsReadBuffer read();
        /// <summary>
        /// ストリームで指定位置から読み込み
        /// </summary>
        /// <param name="seek"></param>
        /// <returns></returns>
        protected abstract long seek(long seek);
        /// <summary>
        /// 指定位置から指定サイズ読み込み
        /// </summary>
        /// <param name="seek"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        protected abstract byte[] readArea(long seek, int size);

        #endregion

        /// <summary>
        /// 送信待ちのバッファ数
        /// </summary>
        /// <returns></returns>
        internal abstract int getNowBufferCount();

        /// <summary>
        /// 動作中かどうか
        /// </summary>
        internal bool isRun
        {
            get { return is_run; }
        }

        /// <summary>
        /// 再生スピード
        /// </summary>
        internal double PlaySpeed
        {
            get { return play_speed; }
            set
            {
                // Taken under the PCR lock so a speed change never lands between the PTS/DTS
                // rewrite and the PCR analysis of one packet, both of which read PlaySpeed inside
                // that lock.
                lock (objPcrTimeLock)
                {
                    play_speed = value;
                }
            }
        }

        /// <summary>
        /// 現在の秒
        /// </summary>
        int nowSec
        {
            // Truncates toward zero: 2999 ms gives 2, and the negative countdown set by
            // firstDelay, such as -800 ms, gives 0.
            get { return (int)(nowMilliSec / 1000); }
        }

        /// <summary>
        /// PCRループ時間
        /// </summary>
        internal int PcrWrapAroundSec
        {
            get { return pcrWrapAroundSec; }
        }

        /// <summary>
        /// Fills all 8192 slots so pcrtime can be indexed by any PID without null checks.
        /// </summary>
        internal TsReader()
        {
            for (int i = 0; i < 8192; i++)
            {
                pcrtime[i] = new TsReaderBase.PcrSync(pcr_service4manager);
            }
        }

        ~TsReader()
        {
        }

        /// <summary>
        /// 受け入れるファイル名かどうか
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        internal abstract bool setFilename(string filename);

        /// <summary>
        /// Order matters: open first (a fresh PAT and cleared top PCRs when not yet open), then
        /// getFullSec scans the file; a result of zero or less seconds rejects the file and leaves
        /// the base class untouched.
        /// </summary>
        protected override bool setFilename(string filename, long fileLength)
        {

            lock (objPcrTimeLock)
            {
                debugWrite("ファイル名セット");
                this.filename = filename;
                this.fileLength = fileLength;
                // Zeroing the cached length makes getFullSec rescan instead of returning the old
                // fullSec for a file of the same size.
                openingFileLength = 0;
                is_get_tot = false;
                if (!open())
                {
                    return false;
                }

                // Forces getFullSec to run analyzeTopPcr again and to discard the old seek index.
                isHavingTopPcrtime = false;

                fullSec = getFullSec(fileLength);
                if (fullSec <= 0)
                {
                    return false;
                }

                // Clears per-PID start and last PCR values left by the scans while keeping the top
                // PCRs they found.
                resetSyncPcr();

                return base.setFilename(filename, fileLength);
            }
        }

        /// <summary>
        /// 現在開いてるファイル名を取得
        /// </summary>
        /// <returns></returns>
        internal string getFilename()
        {
            return filename;
        }



        /// <summary>
        /// Only when not yet open: a new PAT table, service selection back to 0 (all services) and
        /// cleared top PCRs, so state from a previous file does not carry over.
        /// </summary>
        protected override bool open()
        {
            if (!isOpen)
            {
                pat = new TsProgramTable();
                send_service_id = 0;
                resetTopPcr();
            }

            return base.open();
        }

        /// <summary>
        /// Clears fullSec and filename, so Start refuses to run again until setFilename succeeds;
        /// the sender is emptied before it is closed.
        /// </summary>
        protected override bool close()
        {
            base.close();
            thread_run_flag = false;
            fullSec = 0;
            filename = "";

            clearBuffer();

            if (sender != null)
            {
                sender.clear();
                sender.close();
            }

            return true;
        }

        /// <summary>
        /// 動作開始する
        /// </summary>
        internal virtual bool Start(int wait_second)
        {
            // Returns false and closes when there is no file name or no sender; when already
            // running it returns true without starting another thread.
            bool ret = true;
            lock (this)
            {
                //ファイル名無しなら開始しない
                if (filename.Length == 0)
                {
                    close();
                    return false;
                }

                //送信先無しなら開始しない
                if (sender == null)
                {
                    //送信先がない
                    close();
                    return false;
                }

                if (!is_run)
                {
                    try
                    {
                        if (thread != null)
                        {
                            // The worker can reach here through its own calls, so it never joins
                            // itself; another old thread gets up to 10 seconds to finish.
                            if (thread != System.Threading.Thread.CurrentThread)
                            {
                                thread.Join(1000 * 10);
                            }
                        }
                        thread = null;

                        if (!open())
                        {
                            return false;
                        }

                        read_rate_msec = 0;
                        // Consumed by firstDelay on the worker: with wait_second 3 the worker
                        // waits about 3 seconds before the first packet.
                        deley_start_time = DateTime.Now.AddSeconds(wait_second);

                        is_run = true;
                        thread_run_flag = true;
                        is_send_finished = false;
                        // Flags are set before the thread starts so its loops see thread_run_flag
                        // already true.
                        thread = new System.Threading.Thread(ThreadMethod);
                        thread.Start();
                    }

                    catch (Exception e)
                    {
                        ret = false;
                        is_run = false;
                        thread_run_flag = false;
                        if (thread != null)
                        {
                            if (thread.IsAlive)
                            {
                                // On a start failure the partially started worker is aborted so
                                // is_run and the thread agree.
                                thread.Abort();
                            }
                        }
                        showError("スレッド開始エラー", e);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 動作を停止させる
        /// </summary>
        internal virtual void Stop()
        {
            // Flags change under lock(this) but the join happens after the lock is released;
            // is_pausing is cleared a second time outside the lock so a paused worker leaves
            // pause2seek.
            lock (this)
            {
                debugWrite("[stop]");
                if (is_run)
                {
                    is_pausing = false;
                    thread_run_flag = false;
                    seek_sec2 = -1;
                }

                isFileEnd = false;
                fullSec = 0;
            }
            is_pausing = false;

            if (thread != null)
            {
                //自分のスレッドから呼ばれたらjoinしない
                if (thread != System.Threading.Thread.CurrentThread)
                {
                    if (thread.Join(1000 * 10))
                    {
                        debugWrite("reader終了成功");
                    }
                    else
                    {
                        // A worker that has not exited within 10 seconds is aborted.
                        thread.Abort();
                        debugWrite("reader終了タイムアウト");
                    }
                }
                thread = null;
                // close runs only when a worker thread existed.
                close();
            }
            is_send_finished = true;
        }

        /// <summary>
        /// Lets subclasses mark the reader as no longer running.
        /// </summary>
        protected void setThreadFinishedFlag()
        {
            is_run = false;
        }

        /// <summary>
        /// 送信開始中かどうか(最初の秒までPCRの位置見れたらtrueになります)
        /// </summary>
        internal bool isStarting
        {
            get { return isHavingTopPcrtime; }
        }

        /// <summary>
        /// ファイルの長さを算出する
        /// </summary>
        /// <returns></returns>
        internal virtual long getFileLength()
        {
            // Ensures the file is open before reporting the length stored by setFilename.
            open();
            return fileLength;
        }

        /// <summary>
        /// 送信用スレッド
        /// </summary>
        protected virtual void ThreadMethod()
        {
            try
            {
                bool doThreadMethod = true;
                // The work buffer holds two read blocks and is refilled whenever it drops below
                // half, so a whole packet is normally present after a block boundary.
                int allocate_size = readByteSize * 2;

                TsReaderBase.clsReadBuffer temp_read_buffer = new TsReaderBase.clsReadBuffer();
                temp_read_buffer.allocateEmpty(allocate_size);

                if (!open())
                {
                    showError("ファイルオープンエラー", null);
                    doThreadMethod = false;
                }

                if (!sender.open())
                {
                    showError("送信先への接続に失敗しました。", sender.lastException);
                    doThreadMethod = false;
                }

                // Blocks until deley_start_time or a seek request, then resets timing and fires
                // the play-start callback.
                firstDelay(deley_start_time);

                // Sends a fake PAT at start only when bit 1 of send_fake_PAT is set.
                sendFakePatPacket(1);

                while (doThreadMethod)
                {
                    int start = 0;
                    int last_read = 0;
                    bool isNextRegularTimingSend = false;
                    while (thread_run_flag)
                    {
                        start = 0;
                        //データを入れて
                        if (temp_read_buffer.length < allocate_size >> 1)
                        {
                            TsReaderBase.clsReadBuffer buff = read();
                            if (buff != null)
                            {
                                // Makes position the file offset of the buffer's first byte: with
                                // 500 bytes held and a new block at 2,000,000, position becomes
                                // 1,999,500.
                                temp_read_buffer.position = buff.position - temp_read_buffer.length;
                                temp_read_buffer.addData(buff.data, 0, buff.length);
                            }
                        }
                        // A negative length is treated as a read error and ends the worker.
                        if (temp_read_buffer.length < 0)
                        {
                            showError("ファイルの読み込みでエラーが発生しました。", null);
                            doThreadMethod = false;
                            thread_run_flag = false;
                            break;
                        }

                        //送信バッファの残容量なくて最後まで読んでたら終了
                        if (temp_read_buffer.length < SendPacketSize && getNowBufferCount() == 0)
                        {
                            if (isFileEnd)
                            {
                                is_send_finished = true;
                                //ループでの読み直ししない
                                break;
                            }

                            //5秒たっても送るものがないならやめる
                            if (++last_read > no_data_accept_second * 50)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(20);
                        }
                        else
                        {
                            // Any data to send clears the finished state, which also ends the
                            // pause that isPause derives from it.
                            is_send_finished = false;
                            last_read = 0;
                        }

                        int packet_counter = 0;

                        // Walks packets while a whole read packet remains, no seek is pending and
                        // the thread is allowed to run.
                        while (start <= temp_read_buffer.length - ReadPacketSize
                            && (seek_sec2 < 0 && thread_run_flag))
                        {
                            // Blocks here while paused; a seek requested during the pause breaks
                            // out so it is serviced below.
                            if (pause2seek())
                            {
                                break;
                            }

                            int virtual_next_index = 0;
                            int size = 0;

                            lock (objPcrTimeLock)
                            {
                                int p = TsPacket.getPid(temp_read_buffer.data, start);
                                // Packets of a PID covered by a PMT get their PTS/DTS rewritten
                                // relative to that service's top PCR and the play speed.
                                TsPMT pmt = pat.getPmt(p);
                                if (pmt != null)
                                {
                                    TsPacket.RewritePtsDtsTime(temp_read_buffer.data, start
                                        , pcr_service4manager.Get(pmt.ServiceId).topPcrTime
                                        , PlaySpeed
                                        , pcr_service4manager.Get(pmt.ServiceId).minusPcrtime
                                        );
                                }
                                // Aligns start to the next sync byte, sets virtual_next_index to
                                // the following packet and returns the byte count to send, with 0
                                // meaning skip.
                                size = analyzeNowPcr(temp_read_buffer.data, temp_read_buffer.position
                                    , ref start, out virtual_next_index
                                    , temp_read_buffer.length, PlaySpeed);
                            }

                            if (0 < size)
                            {
                                TsPacket.PacketType packetType = TsPacket.PacketType.ETC;
                                packet_counter++;

                                lock (objPcrTimeLock)
                                {
                                    // Feeds the packet to the PAT/PMT tables and gets its type for
                                    // filtering.
                                    packetType = pat.push(temp_read_buffer.data, start);
                                }

                                if (pause2seek())
                                {
                                    break;
                                }

                                // Negative means the sender failed, 0 means filtered out,
                                // otherwise bytes queued.
                                int pushed_size = pushPacket2Sender(temp_read_buffer.data, start, size, packetType);

                                if (pushed_size < 0)
                                {
                                    //送信に失敗したので止める
                                    showError("パケットの送信に失敗したので再生を停止します。"
                                        , getSenderException());
                                    Stop();
                                    doThreadMethod = false;
                                    break;
                                }
                                else if (0 < pushed_size || isNextRegularTimingSend)
                                {
                                    // Paces after each sent packet; passing true when the buffer
                                    // is under half full lets syncSendTiming ask for a refill
                                    // instead of a long wait, and a true result breaks the packet
                                    // loop.
                                    isNextRegularTimingSend = syncSendTiming(temp_read_buffer.length < temp_read_buffer.data.Length >> 1 && !isNextRegularTimingSend);
                                }
                            }
                            start = virtual_next_index;

                            if (isNextRegularTimingSend)
                            {
                                break;
                            }
                        }

                        //シーク要求を待つ
                        lock (objPcrTimeLock)
                        {
                            // Calls seekSec4Thread up to 20 times until seek_sec2 is cleared, then
                            // drops buffered bytes, empties the sender, resets timing and sends a
                            // fake PAT if bit 1 is set.
                            if (seek_sec2 >= 0)
                            {
                                //Seek要求
                                for (int retry_count = 0; retry_count < 20; retry_count++)
                                {
                                    seekSec4Thread();
                                    if (seek_sec2 < 0)
                                    {
                                        break;
                                    }
                                }

                                temp_read_buffer.length = 0;

                                sender.clear();
                                resetSyncPcr();

                                sendFakePatPacket(1);
                            }
                            else
                            {
                                // Keeps unconsumed bytes: with length 1000 and start 752, the 248
                                // trailing bytes move to the front and position advances by 752.
                                temp_read_buffer.position += start;
                                int gomi = temp_read_buffer.length - start;
                                if (gomi > 0)
                                {
                                    temp_read_buffer.overWrite(temp_read_buffer.data, start, gomi);
                                }
                                else
                                {
                                    temp_read_buffer.length = 0;
                                }
                            }
                        }
                    }
                    // Flushes whatever the sender still holds before deciding to loop or stop.
                    sender.send_all();
                    //送信終了したらフラグをたてる

                    if (thread_run_flag)
                    {
                        // Reaching here with the run flag still set means the data ran out; the
                        // outer loop repeats after 1 second only when isLoop is true.
                        isFileEnd = true;

                        doThreadMethod = isLoop;
                        if (doThreadMethod)
                        {
                            //ループ再生の場合はloop
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                    else
                    {
                        doThreadMethod = false;
                    }
                }
                close();
            }
            catch (Exception e)
            {
                showError("読み込み処理でエラーが発生しました。", e);
            }

            // Runs after both normal exit and an exception, so observers always see the reader
            // stopped and the end callback.
            is_run = false;
            is_send_finished = true;

            callback4PlayEnd();
        }

        /// <summary>
        /// Senderに送信
        /// </summary>
        /// <param name="data"></param>
        /// <param name="start"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        protected int pushPacket2Sender(byte[] data, int start, int size, TsPacket.PacketType packet_type)
        {
            // Packets that isSendPacket rejects return 0 without touching the sender; with
            // isPacket188Byte only the 188 bytes from start are passed even if the read packet is
            // longer.
            if (0 < size && isSendPacket(data, start, packet_type))
            {
                if (isPacket188Byte)
                {
                    size = 188;
                }
                return sender.push(data, start, size);
            }
            return 0;
        }

        /// <summary>
        /// 送信エラー上のExceptionを返す
        /// </summary>
        /// <returns></returns>
        protected Exception getSenderException()
        {
            if (sender != null)
            {
                return sender.lastException;

            }
            return null;
        }
        /// <summary>
        /// フェイクパケット送信
        /// </summary>
        /// <param name="timing"></param>
        void sendFakePatPacket(int timing)
        {
            // send_fake_PAT is a bit mask. Bit 1 means a fake PAT at start, after a seek, and on a
            // service change. Bit 2 means one before each PCR packet, the PAT alone without the
            // PMT packets.
            if ((send_fake_PAT & timing) == timing)
            {
                // Timing 2 (before a PCR) sends the PAT alone; timing 1 also includes PMT packets.
                bool only_pat = false;
                int copy_service_id = send_service_id;
                if (timing == 2)
                {
                    only_pat = true;
                }

                // Built for the currently selected service and sized to SendPacketSize.
                var fake = pat.createFakePacket(copy_service_id, SendPacketSize, only_pat);
                sender.push(fake, 0, fake.Length);
            }
        }

        /// <summary>
        /// 送信していいパケットかどうか、streamidの更新とか
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="start"></param>
        /// <param name="packet_type"></param>
        /// <returns></returns>
        protected bool isSendPacket(byte[] temp, int start, TsPacket.PacketType packet_type)
        {
            // May rewrite the packet in place (PAT or TOT) and can change send_service_id, so it
            // must run before the packet is pushed.
            int pid = TsPacket.getPid(temp, start);
            bool ret = true;

            if (packet_type == TsPacket.PacketType.PAT)
            {
                // With bit 2 set, fake PATs precede every PCR, so the stream's own PATs are
                // withheld.
                if ((send_fake_PAT & 2) > 0)
                {
                    ret = false;
                }
                else if (send_service_id < 0 && 2 < pat.PatChangeCount)
                {
                    bool found_1seg = false;
                    foreach (TsPMT v in pat.ServiceList.Values)
                    {
                        if (TsPacket.is1SegPmtPid(v.PmtPid))
                        {
                            found_1seg = true;
                            break;
                        }
                    }
                    if (!found_1seg)
                    {
                        //1Segが無いので全サービスを送信する
                        send_service_id = 0;
                    }
                }
                // Rewrites the PAT to list only the selected service's PMT when rewriting is
                // enabled.
                if (0 != send_service_id && rewrite_pat)
                {
                    //サービス変更
                    TsPMT pmt = pat.getPmt4Service(send_service_id);
                    if (pmt != null)
                    {
                        pat.rewritePAT(ref temp, start, pmt, false);
                    }
                }
            }
            else if (0 != send_service_id)
            {
                //SID指定
                Hashtable pidlist = pat.getPmtList(pid);
                if (pidlist != null)
                {
                    ret = false;
                    foreach (TsPMT v in pidlist.Values)
                    {
                        if (v.ServiceId == send_service_id)
                        {
                            ret = true;
                            break;
                        }
                        if (send_service_id < 0 && TsPacket.is1SegPmtPid(v.PmtPid))
                        {
                            ret = true;
                            break;
                        }
                    }
                }
            }

            if (ret)
            {

                // Drops ISO/IEC 13818-6 type D streams (DSM-CC data) when requested.
                if (no_send_type_d)
                {
                    TsPMT pmt = pat.getPmt(pid);
                    if (pmt != null)
                    {
                        if (pmt.getStreamType(pid) == TsPacket.MPEG2StreamType.ISO_IEC_13818_6_TYPE_D)
                        {
                            ret = false;
                        }
                    }
                }
                if (packet_type == TsPacket.PacketType.TOT)
                {
                    switch (send_tot_type)
                    {
                        case SendTotType.NO_SEND:
                            ret = false;
                            break;

                        case SendTotType.CHANGE_TOT_PC_TIME:
                            TsPacket.RewriteTOT(temp, start, DateTime.Now.AddSeconds(tot_deley_second_from_pctime));
                            break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Pause中ならポーズから抜けて最初から再生する
        /// backThread
        /// </summary>
        bool pause2seek()
        {
            // Holds lock4Pause for the whole pause so wait4pause_end blocks until it ends; isPause
            // is also true while sending is finished, so the worker parks here at file end too.
            bool isRecoverPause = false;
            lock (lock4Pause)
            {
                while (isPause)
                {
                    System.Threading.Thread.Sleep(20);
                    isRecoverPause = true;
                }
            }
            if (isRecoverPause)
            {
                // After a pause, timing is reset so the packets that follow are not treated as
                // late.
                System.Threading.Thread.Sleep(1);
                read_rate_msec = 0;
                resetSyncPcr();
                if (seek_sec2 >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Playスレッドがポーズ解除されるまで待つ
        /// </summary>
        internal void wait4pause_end()
        {
            // Returns once the worker has released lock4Pause, that is, immediately unless the
            // worker is parked in pause2seek.
            lock (lock4Pause)
            {
                //lock内で何もしない
            }
        }

        /// <summary>
        /// 今シーク中かどうか
        /// </summary>
        internal bool isSeeking
        {
            get
            {
                return (seek_sec2 >= 0);
            }
        }

        /// <summary>
        /// シーク脱出まで待つ
        /// </summary>
        /// <returns>シーク要求があったらtrue</returns>
        internal bool wait4seek_end()
        {
            // Pumps the Windows Forms message queue every 5 ms while waiting; returns true if it
            // had to wait at all.
            bool ret = false;
            while (seek_sec2 >= 0)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(5);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 送信開始まで待つ
        /// </summary>
        virtual protected void firstDelay(DateTime start_time)
        {
            long now_msec;

            TimeSpan ts;
            do
            {
                //スタート時刻まで待ち
                //待ち時間を表示したりする
                ts = start_time.Subtract(DateTime.Now);
                now_msec = (long)ts.TotalMilliseconds;
                if (now_msec < 0 || seek_sec2 >= 0)
                {
                    break;
                }
                // The negative countdown is published as the play position: 2500 ms before start
                // gives nowMilliSec -2500.
                nowMilliSec = -now_msec;

                // Sleeps at most 1 second per pass: with 2500 ms left it sleeps 1000, then
                // recomputes; with 500 ms left it sleeps 500 and leaves.
                System.Threading.Thread.Sleep((int)Math.Min(now_msec, 1000));
                now_msec -= 1000;
            } while (now_msec >= 0 && seek_sec2 < 0);

            resetSyncPcr();
            callback4PlayStart();
        }

        /// <summary>
        /// いまこんなもんです
        /// </summary>
        /// <returns></returns>
        internal int getNowSecond()
        {
            // A file with no known length reports 0 without touching the lock.
            if (fullSec <= 0)
            {
                return 0;
            }
            var isLock = false;
            try
            {
                if (0 < getFullSec())
                {
                    // Waits up to 100 ms for the PCR lock but returns the current position even if
                    // the lock is not obtained.
                    isLock = System.Threading.Monitor.TryEnter(objPcrTimeLock, 100);
                    return (int)(nowMilliSec / 1000);
                }
            }
            finally
            {
                if (isLock)
                {
                    System.Threading.Monitor.Exit(objPcrTimeLock);
                }
            }
            return 0;
        }

        /// <summary>
        /// 基本TS
        /// </summary>
        /// <returns></returns>
        internal TsProgramTable getPat()
        {
            // A null table means no file has been opened yet, so open creates one.
            if (pat == null)
            {
                open();
            }
            return pat;
        }

        /// <summary>
        /// 送信サービスID
        /// </summary>
        internal virtual int SendService
        {
            get
            {
                return send_service_id;
            }
            set
            {
                // A service change while open immediately emits a fake PAT for the new service
                // when bit 1 is set.
                send_service_id = value;
                if (isOpen)
                {
                    sendFakePatPacket(1);
                }
            }
        }

        /// <summary>
        /// PCR操作しない(ファイル保存用)
        /// </summary>
        internal bool ChangePcrtime
        {
            // Forwarded to the shared service manager that the PCR records use.
            get { return pcr_service4manager.ChangePcrtime; }
            set { pcr_service4manager.ChangePcrtime = value; }
        }

        /// <summary>
        /// フェイクパケット送信タイミング
        /// </summary>
        /// <param name="send_fake_pat_timing"></param>
        internal virtual void setSendFakePAT(int send_fake_pat_timing)
        {
            // Bit mask read by sendFakePatPacket and isSendPacket: bit 1 for start, seek and
            // service change, bit 2 before each PCR.
            send_fake_PAT = send_fake_pat_timing;
        }

        /// <summary>
        /// PAT書き換え行うかどうか
        /// </summary>
        internal bool ReWritePAT { set { rewrite_pat = value; } }

        /// <summary>
        /// typeD送信しないかどうか
        /// </summary>
        /// <param name="no_send_type_d"></param>
        internal virtual void setNoSendTypeD(bool no_send_type_d)
        {
            this.no_send_type_d = no_send_type_d;
        }

        /// <summary>
        /// TOT送信設定
        /// </summary>
        /// <param name="send_tot_type"></param>
        /// <param name="tot_deley_second_from_pctime"></param>
        internal virtual void setSendTotType(SendTotType send_tot_type, int tot_deley_second_from_pctime)
        {
            this.send_tot_type = send_tot_type;
            this.tot_deley_second_from_pctime = tot_deley_second_from_pctime;
        }

        /// <summary>
        /// 先頭ぶん連続送信
        /// </summary>
        /// <param name="first_send_100msec"></param>
        virtual internal void setFirstSend100msec(byte first_send_100msec)
        {
            //先頭ぶん連続送信
            first_send_msec_org = first_send_100msec * 100;
            // A value of 5 gives 500 ms; resetSyncPcr restores this value and moves start times
            // back by it so the first packets after a reset go out without waiting, and
            // syncSendTiming drops it to 0 once sending gets ahead.
            first_send_msec = first_send_msec_org;
        }

        /// <summary>
        /// シーク失敗したら再試行設定
        /// </summary>
        /// <param name="retry_seek"></param>
        virtual internal void setRetrySeek(bool retry_seek)
        {
            this.retry_seek = retry_seek;
        }

        /// <summary>
        /// 一時停止状態かどうか
        /// </summary>
        /// <returns></returns>
        virtual internal bool isPause
        {
            get
            {
                // True both for a user pause and after sending has finished.
                return is_pausing || isSendFinished;
            }
            set
            {
                is_pausing = value;
            }
        }

        /// <summary>
        /// 送信完了したかどうか
        /// </summary>
        /// <returns></returns>
        virtual internal bool isSendFinished
        {
            get
            {
                return is_send_finished;
            }
        }
        /// <summary>
        /// シーク
        /// </summary>
        /// <param name="sec"></param>
        virtual internal void seekSec(int sec)
        {
            // A request for the current second is ignored.
            if (sec == nowSec)
            {
                return;
            }

            lock (objLockSeek2Sec)
            {
                // The worker notices seek_sec2 at or above zero and services it; nowMilliSec is
                // set at once so position queries show the target second.
                seek_sec2 = sec;
                nowMilliSec = sec * 1000;
                isFileEnd = false;
                clearBuffer();
                sender.clear();
            }
        }

        /// <summary>
        /// 内部で使用しているバッファをクリアする
        /// </summary>
        abstract protected void clearBuffer();

        /// <summary>
        /// シーク要求AA
        /// </summary>
        virtual protected void seekSec4Thread()
        {
            try
            {
                // The short sleep gives a burst of seek requests time to settle on the latest
                // target.
                System.Threading.Thread.Sleep(50);
                int save_seek_sec2;
                long offset;
                lock (objPcrTimeLock)
                {
                    //指定秒位置からファイルをオープンする

                    save_seek_sec2 = seek_sec2;
                    offset = calcSeekSec2Offset(save_seek_sec2);
                    if (offset <= 0)
                    {
                        offset = 0;
                    }
                    //最後尾のシークだとだめなので再試行しない
                    else if (offset != getFileLength() && retry_seek)
                    {
                        int preaSeekSec = -1;
                        //再試行
                        for (int i = 0; i < 16; i++)
                        {
                            // Reads real PCRs near the offset and records them in the index, so
                            // the recalculated offset below uses finer data; stops on an exact
                            // hit, on repeating the previous result, or when a new seek replaces
                            // this one.
                            int seekedSec = analyzeSeekPcr(save_seek_sec2, offset);
                            if (seekedSec < 0)
                            {
                                //よみとめなかったので再試行してもかわらん
                                break;
                            }
                            offset = calcSeekSec2Offset(save_seek_sec2);
                            if (save_seek_sec2 == seekedSec
                                || preaSeekSec == seekedSec || save_seek_sec2 != seek_sec2)
                            {
                                //シークあってたか、同じだったら再試行しない
                                break;
                            }
                            preaSeekSec = seekedSec;
                        }
                    }
                    isFileEnd = false;
                    // Positions the subclass stream; the returned offset is where reading resumes.
                    offset = seek(offset);
                    lock (objLockSeek2Sec)
                    {
                        resetSyncPcr();
                        sender.clear();
                        // Only clears the request if no newer seek arrived during this one;
                        // otherwise the worker's retry loop handles the new target.
                        if (save_seek_sec2 == seek_sec2 && seek_sec2 >= 0)
                        {
                            debugWrite("seekSec4Thread[end] seek_sec2=" + CommonMethod.sec2time(seek_sec2));
                            seek_sec2 = -1;
                        }
                    }
                }
                // The seek-end callback fires only once no request remains.
                if (seek_sec2 == -1)
                {
                    System.Threading.Thread.Sleep(5);
                    callback4SeekEnd();
                }
            }
            catch (Exception e)
            {
                showError("ファイル位置移動に失敗しました。", e);
            }
        }

        /// <summary>
        /// 秒指定時刻計算
        /// </summary>
        /// <param name="sec"></param>
        /// <returns></returns>
        long calcSeekSec2Offset(int sec)
        {
            // Returns 0 for second 0 or less or unknown length; uses an exact index entry when
            // present, otherwise interpolates between neighbours, otherwise scales linearly by
            // file length.
            try
            {
                long offset = 0;
                if (sec > 0 && getFullSec() > 0)
                {
                    if (seekIndex4Sec != null && sec < seekIndex4Sec.Length)
                    {
                        offset = seekIndex4Sec[sec];
                        if (offset == 0)
                        {
                            //なかったので近似値から再計算
                            int offsetSec = 0;
                            long pre_pos = 0;
                            offsetSec = sec - 1;
                            for (; offsetSec > 0; offsetSec--)
                            {
                                if (seekIndex4Sec[offsetSec] > 0)
                                {
                                    pre_pos = seekIndex4Sec[offsetSec];
                                    break;
                                }
                            }
                            if (pre_pos == 0)
                            {
                                // With no earlier indexed second, interpolation starts from offset
                                // 0 at second 0.
                                offsetSec = 0;
                            }
                            int nextSec = sec + 1;
                            long next_pos = 0;
                            if (sec < seekIndex4Sec.Length - 1)
                            {
                                nextSec = sec + 1;
                                for (; nextSec < seekIndex4Sec.Length; nextSec++)
                                {
                                    if (seekIndex4Sec[nextSec] > 0)
                                    {
                                        next_pos = seekIndex4Sec[nextSec];
                                        break;
                                    }
                                }
                            }
                            // With no later indexed second, the file end and full length in
                            // seconds serve as the upper point.
                            if (next_pos == 0)
                            {
                                next_pos = getFileLength();
                                nextSec = getFullSec();
                            }

                            // With index[100] = 50,000,000 and index[110] = 55,000,000, second 104
                            // gives 5,000,000 * 4 / 10 + 50,000,000 = 52,000,000.
                            offset = (next_pos - pre_pos) * (sec - offsetSec) / (nextSec - offsetSec) + pre_pos;
                            debugWrite(CommonMethod.sec2time(sec) + "  " + offset + " = (" + next_pos + " - " + pre_pos + ") * (" + sec + " - " + offsetSec + ") / (" + nextSec + " - " + offsetSec + ") + " + pre_pos);
                        }
                        else
                        {
                            debugWrite(CommonMethod.sec2time(sec) + " (" + offset + ")");
                        }
                    }

                    if (offset == 0)
                    {
                        // Fallback: a 1,000,000,000 byte file of 1000 seconds puts second 250 at
                        // 250,000,000.
                        offset = getFileLength() * sec / getFullSec();
                    }
                }
                return offset;
            }
            catch (Exception ee)
            {
                showError("ファイル移動位置の算出に失敗しました。", ee);
                return 0;
            }
        }

        /// <summary>
        /// 指定秒時点の動画ファイル内オフセットからPCRを元に秒数を調べる
        /// </summary>
        /// <param name="sec"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        int analyzeSeekPcr(int sec, long offset)
        {
            // Scans up to ten 1 MiB blocks from offset and returns the first PCR second at or past
            // the target, the last one seen if none reaches it, or -1 when nothing is found or a
            // read comes back empty.
            int now_sec = -1;
            //まずは現在ファイルから今の秒数をPCRで割り出す
            for (int i = 0; i < 10; i++)
            {
                long readOffset;
                byte[] buff;
                {
                    readOffset = offset + pcrCheckSize * i;
                    buff = readArea(readOffset, pcrCheckSize);
                }
                if (buff.Length == 0)
                {
                    return -1;
                }
                for (int p = 0; p <= buff.Length - 188; p += ReadPacketSize)
                {
                    // Realigns p to a sync byte before each packet, since the block may start
                    // mid-packet.
                    p = TsPacket.syncPacket(buff, p, buff.Length, ReadPacketSize, false);
                    TsPacket.PacketType packetType = pat.push(buff, p);
                    if (packetType == TsPacket.PacketType.PCR)
                    {
                        //PCRの取得
                        long pcr = TsPacket.getPcrtime(buff, p);
                        if (pcr > 0)
                        {
                            int pid = TsPacket.getPid(buff, p);
                            TsPMT pmt = pat.getPmt(pid);
                            // Only the service's own PCR PID with a known top PCR can give a
                            // file-relative second.
                            if (pcrtime[pid].topPcrTime > 0 && pmt != null && pmt.PcrPid == pid)
                            {
                                pcrtime[pid].last_pcrtime = pcr;
                                now_sec = (int)(pcrtime[pid].getNowFileMsec() / 1000);
                                entrySeekSecond(readOffset + p, now_sec, true);
                                if (now_sec >= sec)
                                {
                                    return now_sec;
                                }
                            }
                        }
                    }
                }
            }
            return now_sec;
        }

        /// <summary>
        /// 秒位置とシークの位置を登録する
        /// </summary>
        /// <param name="seek_position"></param>
        /// <param name="now_sec"></param>
        void entrySeekSecond(long seek_position, int now_sec, bool retry_get_fullsec)
        {
            // Records the lowest byte offset seen for each second; second 0 and negatives are
            // ignored because calcSeekSec2Offset treats second 0 and an offset of 0 as "no entry".
            if (now_sec == 0 || now_sec < 0)
            {
                return;
            }

            lock (objPcrTimeLock)
            {
                if (seekIndex4Sec == null)
                {
                    return;
                }

                // A second beyond the known length triggers a rescan of the length; if it is still
                // beyond, as with a file still being written, nothing is recorded.
                if (retry_get_fullsec)
                {
                    if (now_sec > getFullSec())
                    {
                        if (now_sec > getFullSec(getFileLength()))
                        {
                            //リアルタイムファイルの場合は飛ばす
                            return;
                        }
                    }
                }

                // Grows the index so a second past the old length can be stored.
                if (now_sec >= seekIndex4Sec.Length)
                {
                    reallocSeekIndex(now_sec);
                }

                if (seekIndex4Sec[now_sec] > 0)
                {
                    seekIndex4Sec[now_sec] = Math.Min(seek_position, seekIndex4Sec[now_sec]);
                }
                else
                {
                    seekIndex4Sec[now_sec] = seek_position;
                }

                if (now_sec > 0)
                {
                    // Offsets must rise with seconds: if index[41] is 8,000,000 and second 42
                    // arrives at 7,900,000, the new entry is zeroed so lookups interpolate
                    // instead.
                    if (seekIndex4Sec[now_sec] < seekIndex4Sec[now_sec - 1])
                    {
                        //シーク位置に信頼性が無い
                        seekIndex4Sec[now_sec] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 各種動作用時刻を再設定する
        /// </summary>
        protected void resetSyncPcr()
        {
            // Clears per-PID start and last PCR but keeps top PCRs, so file position survives
            // while pacing restarts; every start time moves back by first_send_msec to allow the
            // initial burst.
            debugWrite("resetSyncPcr");
            first_send_msec = first_send_msec_org;
            for (int i = 0; i < 8192; i++)
            {
                pcrtime[i].startPcrtime = 0;
                pcrtime[i].last_pcrtime = 0;
                pcrtime[i].resetStartTime();
                pcrtime[i].addMillisecond2StartTime(-first_send_msec);
            }
            pcr_service4manager.ClearSync();
            nowPlayMilliSec = 0;
        }

        /// <summary>
        /// 0x47が次にくるまでpitchまわす
        /// </summary>
        /// <param name="buff"></param>
        /// <param name="start"></param>
        /// <param name="next"></param>
        /// <returns></returns>
        protected int checkSyncIndex(byte[] buff, int start, int tail, out int next, bool debug_sync_error)
        {
            // Scans from start for the first index where sync holds for 3 consecutive packets,
            // trying the send packet size first when it differs; returns -1 and sets next to -1
            // when none is found.
            int ret = -1;
            next = -1;
            for (int i = start; i < tail; i++)
            {
                if (SendPacketSize != ReadPacketSize)
                {
                    if (TsPacket.isSync(buff, i, tail, SendPacketSize, 3))
                    {
                        ret = i;
                        next = i + SendPacketSize;
                        break;
                    }
                }

                if (TsPacket.isSync(buff, i, tail, ReadPacketSize, 3))
                {
                    ret = i;
                    next = i + ReadPacketSize;
                    break;
                }
            }
            if (ret == start)
            {

                sync_error_count = 0;
            }
            else
            {
                if (debug_sync_error)
                {
                    CommonLog.write_debug("0x47同期エラー " + start + "=>" + ret + "(" + (ret - start) + ")");
                }
                // The packet size is detected again when a sync byte sits at start yet no
                // alignment holds with a full packet still available, or after more than 5
                // consecutive misaligned calls.
                if ((buff[start] == 0x47 && ret < 0 && start + ReadPacketSize < tail) || ++sync_error_count > 5)
                {

                    ReadPacketSize = TsPacket.analyzePacketSize(buff, start);
                    sync_error_count = 0;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the number of bytes to send for the packet at start, 0 to skip it; start is
        /// moved to the synced packet and next to the one after.
        /// </summary>
        protected int analyzeNowPcr(byte[] buff, long seekPosition, ref int start, out int next, int tail, double change_speed)
        {
            start = checkSyncIndex(buff, start, tail, out next, true);

            if (start < 0)
            {
                // No sync found: the scan jumps to tail so the worker keeps only what lies beyond
                // it.
                start = tail;
                next = tail;
                return 0;
            }
            // The aligned packet runs past the buffered data, so nothing is sent and the scan
            // moves to tail.
            if (next > tail)
            {
                next = tail;
                return 0;
            }

            // TOT packets only update the recording start time and skip PCR handling.
            if (analyzeTot(buff, start, nowSec))
            {
                return next - start;
            }

            //現在のPTSタイムスタンプを特定する
            long pcr = TsPacket.getPcrtime(buff, start);
            // A PCR value of -1 is treated as a discontinuity and restarts pacing; other negatives
            // mean do not send; 0 means the packet carries no PCR.
            if (pcr == -1)
            {
                debugWrite("不連続PCR");
                resetSyncPcr();
                return next - start;
            }
            else if (pcr < 0)
            {
                //送信しないパケット
                return 0;
            }
            else if (pcr == 0)
            {
                //PCR更新無し
                return next - start;
            }

            int pid = TsPacket.getPid(buff, start);
            TsPMT pmt = pat.getPmt(pid);
            long minusTime = 0;
            if (pmt != null)
            {
                bool is_1seg = false;
                // In a known service only its PCR PID drives timing; other PCR-bearing PIDs pass
                // through.
                if (pmt.PcrPid != pid)
                {
                    return next - start;
                }

                if (send_service_id == -1)
                {
                    //1Seg指定
                    is_1seg = true;
                }
                if (pat.ServiceList.Count == 1 && TsPacket.is1SegPmtPid(pmt.PmtPid))
                {
                    is_1seg = true;
                }
                // Tells the sender whether this is one-seg: selected with -1, or the only service
                // has a one-seg PMT PID.
                sender.Is1Seg = is_1seg;

                pcrtime[pid].SetServiceId(pmt.ServiceId);
                minusTime = pcrtime[pid].pcr4service.minusPcrtime;
            }

            long before_pcr = pcrtime[pid].last_pcrtime;
            pcrtime[pid].last_pcrtime = pcr;
            try
            {
                //送信前に送るフェイク
                sendFakePatPacket(2);

                // First PCR on this PID since the last reset: it becomes the start reference, and
                // the packet is returned without pacing.
                if (pcrtime[pid].startPcrtime == 0)
                {
                    long incSpeedGap = 0;
                    pcrtime[pid].startPcrtime = pcr;
                    // A new PID inherits the play position of the previous PCR PID so switching
                    // PIDs does not jump; with no previous PID every start time is realigned to
                    // the current play position minus the burst time.
                    if (0 < last_pcr_pid)
                    {
                        //再生位置移動調節
                        incSpeedGap = pcrtime[last_pcr_pid].getPlayPcrMsec(PlaySpeed);
                        pcrtime[pid].addMillisecond2StartTime(incSpeedGap);
                    }
                    else
                    {
                        for (int i = 0; i < 8192; i++)
                        {
                            pcrtime[i].resetStartTime();
                            pcrtime[i].addMillisecond2StartTime(nowPlayMilliSec - first_send_msec);
                        }
                    }

                    return next - start;
                }
                else if (0 < pcrtime[pid].startPcrtime)
                {
                    // Play time elapsed since this PID's start PCR, used when the next PID starts.
                    nowPlayMilliSec = TsPacket.pcr2msec(pcrtime[pid].startPcrtime, pcr);
                    last_pcr_pid = pid;
                }

                if (0 < pcrtime[pid].topPcrTime)
                {
                    if (seek_sec2 < 0)
                    {
                        // Values below 0 or above 90,000,000 ms (25 hours) from the top PCR are
                        // taken as a wrap, and this PCR becomes the new top.
                        long msec = TsPacket.pcr2msec(pcrtime[pid].topPcrTime, pcr);
                        if (msec < 0 || 90000000 < msec)
                        {
                            //ループしたっぽいので再取得
                            pcrtime[pid].topPcrTime = pcr;
                            msec = 0;
                        }
                        else
                        {
                            // A jump of more than 5 seconds from the previous position restarts
                            // pacing rather than sleeping or rushing to catch up.
                            if (nowMilliSec > 0 && Math.Abs(msec - nowMilliSec) > 5000)
                            {
                                debugWrite("時間がとんだ " + (msec - nowMilliSec) + "msec");
                                resetSyncPcr();
                            }
                        }

                        nowMilliSec = msec;
                        // Every paced PCR adds a file-offset entry to the seek index.
                        entrySeekSecond(seekPosition + start, nowSec, true);
                        if (!isSendFinished)
                        {
                            // The last second of the file reports 0 to setLastSec.
                            if (nowSec < getFullSec() - 1)
                            {
                                setLastSec(nowSec);
                            }
                            else
                            {
                                setLastSec(0);
                            }
                        }

                        // A smaller PCR than before means the 33-bit clock wrapped; the wrap
                        // second is the position minus the time from 0 up to this PCR, and the
                        // callback fires only when it is not negative.
                        if (pcr < before_pcr)
                        {
                            //ループしたので送信再配線する時間を見る
                            pcrWrapAroundSec = (int)((nowMilliSec - TsPacket.pcr2msec(0, pcr)) / 1000);
                            if (pcrWrapAroundSec < 0)
                            {
                                pcrWrapAroundSec = 0;
                            }
                            else
                            {
                                callback4PcrWrapAround();
                            }
                        }
                    }
                    isHavingTopPcrtime = true;
                }
                else
                {
                    // No top PCR for this PID: at position 0 or before, this PCR is the top;
                    // otherwise the top is computed backwards, so after a seek to 120 s the top
                    // becomes this PCR minus 120,000 ms.
                    if (nowMilliSec <= 0)
                    {
                        pcrtime[pid].topPcrTime = pcr;
                    }
                    else if (!isHavingTopPcrtime)
                    {
                        pcrtime[pid].topPcrTime = TsPacket.pcrAddMsec(pcr, -nowMilliSec);
                    }
                    else if (pcrtime[pid].topPcrTime == 0)
                    {
                        //作為的なことしてる等
                        debugWrite("先頭PCRが入ってないので入れなおし now_msec=" + nowMilliSec);
                        pcrtime[pid].topPcrTime = TsPacket.pcrAddMsec(pcr, -nowMilliSec);
                    }
                    // Sending counts as started only once every service's PCR PID has a top PCR.
                    if (!isHavingTopPcrtime)
                    {
                        isHavingTopPcrtime = true;
                        foreach (TsPMT v in pat.ServiceList.Values)
                        {
                            if (0 < v.PcrPid && v.PcrPid < 8191 && pcrtime[v.PcrPid].topPcrTime <= 0)
                            {
                                isHavingTopPcrtime = false;
                                debugWrite(string.Format("PID=0x{0:X4}", pid) + " 先頭PCR見失い");
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                //07/10/05 再生スピードに合わせてPCR時刻を書き換え
                TsPacket.getPcrtimeWithReWrite(buff, start
                    , pcrtime[pid].topPcrTime
                    , change_speed
                    , minusTime);
            }
            return next - start;
        }

        /// <summary>
        /// TOT時刻を取得して記録
        /// </summary>
        /// <param name="buff"></param>
        /// <param name="start"></param>
        /// <param name="now_sec"></param>
        /// <returns></returns>
        virtual protected bool analyzeTot(byte[] buff, int start, int now_sec)
        {
            //ファイル先頭から何秒か
            if (TsPacket.getPid(buff, start) != (int)TsPacket.PID.TOT)
            {
                return false;
            }

            DateTime db;
            if (TsPacket.getTotDatetime(buff, start, out db))
            {
                if (now_sec >= 0)
                {
                    is_get_tot = true;
                    // The recording start is the TOT time minus the file position: a TOT of
                    // 21:00:30 seen at second 30 gives 21:00:00.
                    record_start_time = db.AddSeconds(-now_sec);
                }
            }
            return true;
        }

        /// <summary>
        /// 録画日時文字列を返す
        /// </summary>
        /// <returns></returns>
        internal string getRecordDateTimeString()
        {
            // Empty until a TOT has been read; otherwise full start date and time, then the end
            // time only, computed from the full length.
            if (is_get_tot)
            {
                int fullSec = getFullSec();
                if (fullSec > 0)
                {
                    DateTime end_time = record_start_time.AddSeconds(fullSec);
                    return record_start_time.ToString("yyyy/MM/dd HH:mm:ss")
                        + " - " + end_time.ToString("HH:mm:ss");
                }
            }
            return "";
        }

        /// <summary>
        /// 今録画してるっぽい時間
        /// </summary>
        /// <returns></returns>
        internal string getNowPlaingRecordDateTimeString()
        {
            if (is_get_tot)
            {
                int fullSec = getFullSec();
                if (fullSec > 0)
                {
                    // Recording time of the current play position, derived from the same TOT
                    // anchor.
                    DateTime now_time = record_start_time.AddMilliseconds(nowMilliSec);
                    return now_time.ToString("yyyy/MM/dd HH:mm:ss");
                }
            }
            return "";
        }

        /// <summary>
        /// 送信タイミング取得
        /// </summary>
        /// <returns></returns>
        protected int getSyncTimingGap()
        {
            // Gap for the last PCR PID at the current speed; syncSendTiming waits on positive
            // values.
            return pcrtime[last_pcr_pid].getGap(PlaySpeed);
        }

        /// <summary>
        /// 送信タイミングを考える
        /// </summary>
        /// <param name="reload_flg"></param>
        /// <returns></returns>
        virtual protected bool syncSendTiming(bool reload_flg)
        {

            // Outside ±4000 ms the timing is considered broken and reset; more than the burst time
            // plus 1 second behind adds the lag to read_rate_msec and resets; more than 10 ms
            // ahead waits.
            int nextPlayTiming = getSyncTimingGap();
            //目標時間を過ぎてなかったらバッファから送る
            if (nextPlayTiming > 4000 || nextPlayTiming < -4000)
            {
                //おかしいので飛ばす
                debugWrite("時間がとんだ2 gap=" + nextPlayTiming + "msec");
                resetSyncPcr();
                return false;
            }
            else if (nextPlayTiming < -(first_send_msec + 1000))
            {
                //詰まっちゃてると思うので
                read_rate_msec -= nextPlayTiming;

                resetSyncPcr();
                return false;
            }
            //ちょっとはやいだけなので再生完了容量待機
            else if (nextPlayTiming > 10)
            {
                // Being ahead ends the initial burst until the next reset.
                first_send_msec = 0;
                // With a refill allowed and more than 30 ms to wait, returns true so the worker
                // reads more data first.
                if (nextPlayTiming > 30 && reload_flg)
                {
                    //カクカクして待ち時間が長そうならシーク要求を返してreadからやりなおす
                    return true;
                }
                // Sleeps in 10 ms steps until about 50 ms remain: a 200 ms gap starts at 190 and
                // stops after 14 sleeps, about 140 ms; a gap of 11 to 20 ms gets one sleep of 1 to
                // 10 ms.
                long wait_time = nextPlayTiming - 10;
                while (true)
                {
                    System.Threading.Thread.Sleep((int)Math.Min(wait_time, 10));

                    wait_time -= 10;
                    if (wait_time <= 50 || !thread_run_flag)
                    {
                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 最後に送った送出パケット単位の読み込みレート
        /// </summary>
        /// <returns></returns>
        internal int getReadRateMsec()
        {
            return read_rate_msec;
        }

        /// <summary>
        /// 動画全長を取得する
        /// </summary>
        /// <returns></returns>
        internal int getFullSec()
        {
            // Uses the length stored by setFilename, so the cached result holds until that length
            // changes.
            return getFullSec(fileLength);
        }

        /// <summary>
        /// ファイルを指定してファイルの全尺を取得する
        /// </summary>
        /// <param name="nowFileLength"></param>
        /// <returns></returns>
        internal virtual int getFullSec(long nowFileLength)
        {
            // A zero length clears fullSec; the same length as last time returns the cached value
            // without reading the file.
            if (nowFileLength == 0)
            {
                fullSec = 0;
                return 0;
            }

            if (!open())
            {
                return 0;
            }

            if (openingFileLength == nowFileLength)
            {
                return fullSec;
            }

            long offsetSecMilliSec = 0;
            //07/09/01
            lock (objPcrTimeLock)
            {
                // Top PCRs are found once per file and the seek index is dropped so
                // reallocSeekIndex starts it fresh below.
                if (!isHavingTopPcrtime)
                {
                    //先頭のPCRの位置確認
                    isHavingTopPcrtime = analyzeTopPcr();
                    seekIndex4Sec = null;
                }
                if (!isHavingTopPcrtime)
                {
                    return 0;
                }

                //まずはこのファイルの使用時間のファイル内のPCR分数位置算出
                offsetSecMilliSec = analyzeTailPcr();

                openingFileLength = nowFileLength;
                int old_full_sec = fullSec;
                // Duration is the PCR span from top to tail, truncated to whole seconds.
                fullSec = (int)(offsetSecMilliSec / 1000);
                if (old_full_sec != fullSec)
                {
                    callback4ChangeFullsec();
                }

                reallocSeekIndex(fullSec);
            }

            return fullSec;
        }

        /// <summary>
        /// seek指標確保
        /// </summary>
        void reallocSeekIndex(int length)
        {
            // Existing entries are copied into an array of length+1 slots; the first allocation is
            // sized from fullSec.
            if (seekIndex4Sec != null)
            {
                var old = seekIndex4Sec;
                seekIndex4Sec = new long[length + 1];
                Array.Copy(old, 0, seekIndex4Sec, 0, Math.Min(old.Length, seekIndex4Sec.Length));
            }
            else
            {
                seekIndex4Sec = new long[fullSec + 1];
            }
        }

        /// <summary>
        /// 最初に見つけたPCRを使用する
        /// </summary>
        protected void resetTopPcr()
        {
            // Clears every PID's top PCR and service link plus the manager, so analyzeTopPcr
            // starts from nothing.
            debugWrite("PCR初期化？");
            for (int i = 0; i < 8192; i++)
            {
                pcrtime[i].topPcrTime = 0;
                pcrtime[i].pcr4service = null;
            }
            pcr_service4manager.Reset();
            isHavingTopPcrtime = false;
        }

        /// <summary>
        /// Topの時間調べる
        /// </summary>
        virtual protected bool analyzeTopPcr()
        {
            // Reads up to ten 1 MiB blocks from the start; the first PCR on a PID sets its top,
            // and success is reported the second time a PCR-typed packet appears on a PID that
            // already has one.
            resetTopPcr();

            for (int i = 0; i < 10; i++)
            {
                //ファイルの先頭から順に読み込み
                byte[] buff = readArea(pcrCheckSize * i, pcrCheckSize);
                if (buff.Length == 0)
                {
                    debugWrite("読み込み失敗？");
                    return false;
                }

                if (i == 0)
                {
                    // Packet size is detected from the first block only; a failed detection
                    // rejects the file.
                    ReadPacketSize = TsPacket.analyzePacketSize(buff, 0);

                    if (!isTsFile)
                    {
                        debugWrite("パケットサイズ判定失敗");
                        return false;
                    }
                }

                for (int p = 0; p < buff.Length - 188; )
                {
                    int next;
                    p = checkSyncIndex(buff, p, buff.Length, out next, false);

                    if (p < 0)
                    {
                        break;
                    }

                    // Also fills the PAT/PMT tables, which later filtering and service lookups
                    // depend on.
                    TsPacket.PacketType packetType = pat.push(buff, p);

                    //PCRの取得
                    long pcr = TsPacket.getPcrtime(buff, p);
                    if (pcr > 0)
                    {
                        int pid = TsPacket.getPid(buff, p);
                        TsPMT pmt = pat.getPmt(pid);
                        if (pmt != null)
                        {
                            pcrtime[pid].SetServiceId(pmt.ServiceId);
                        }

                        if (pcrtime[pid].topPcrTime > 0)
                        {
                            if (packetType == TsPacket.PacketType.PCR)
                            {
                                debugWrite("topPCR登録"
                                    + string.Format(" (PID=0x{0:X4})", pid)
                                    + string.Format(" (ServiceID=0x{0:X4})", pmt.ServiceId)
                                    + " (ServiceID=" + pmt.ServiceId + ")");
                                return true;
                            }
                        }
                        else
                        {
                            pcrtime[pid].topPcrTime = pcr;
                        }
                    }

                    p = next;
                }
            }

            debugWrite("PCR見つからず");
            return false;
        }

        /// <summary>
        /// En/tailの時間調べる
        /// </summary>
        /// <returns></returns>
        virtual protected long analyzeTailPcr()
        {
            // Reads 1 MiB blocks backwards from the file end and returns the milliseconds from top
            // to the last PCR of a service PCR PID, or 0 if none is found or a read is empty.
            long offsetSecMilliSec = 0;

            long[] tail_pcrtime = new long[8192];
            for (int i = 0; i < 10; i++)
            {
                // Block i starts (i+1) MiB before the end: in a 5 MiB file block 0 starts at 4
                // MiB.
                long offset = getFileLength() - (pcrCheckSize * (i + 1));

                //末尾から順に読み込み
                byte[] buff = readArea(offset, pcrCheckSize);
                if (buff.Length == 0)
                {
                    return 0;
                }
                // Packets are walked from the block's end toward its start, and syncPacketReverse
                // realigns each step.
                for (int p = buff.Length - ReadPacketSize; p >= 0; p -= ReadPacketSize)
                {
                    p = TsPacket.syncPacketReverse(buff, p, 0, ReadPacketSize);

                    TsPacket.PacketType packetType = pat.push(buff, p);

                    //PCRの取得
                    if (packetType == TsPacket.PacketType.PCR)
                    {
                        int pid = TsPacket.getPid(buff, p);
                        TsPMT pmt = pat.getPmt(pid);
                        if (pmt != null && pmt.PcrPid == pid)
                        {
                            long pcr = TsPacket.getPcrtime(buff, p);
                            if (pcr > 0)
                            {
                                pcrtime[pid].SetServiceId(pmt.ServiceId);

                                // A PID with no own top PCR takes its service's top PCR.
                                if (pcrtime[pid].topPcrTime <= 0)
                                {
                                    //RecpTS用
                                    pcrtime[pid].topPcrTime = pcrtime[pid].pcr4service.topPcrTime;
                                }

                                if (pcrtime[pid].topPcrTime > 0)
                                {
                                    // The first PCR met here is the latest in the file and stays
                                    // as the tail for that PID.
                                    if (tail_pcrtime[pid] == 0)
                                    {
                                        tail_pcrtime[pid] = pcr;
                                    }
                                    offsetSecMilliSec = TsPacket.pcr2msec(pcrtime[pid].topPcrTime, tail_pcrtime[pid]);

                                    entrySeekSecond(offset + p, (int)(offsetSecMilliSec / 1000), false);
                                    //PCRループ時間のデバッグ用
                                    pcrWrapAroundSec = (int)(TsPacket.pcr2msec(pcrtime[pid].topPcrTime, 0) / 1000);
                                    if (pcrWrapAroundSec >= offsetSecMilliSec / 1000)
                                    {
                                        pcrWrapAroundSec = 0;
                                    }
                                    return offsetSecMilliSec;
                                }
                                else
                                {
                                    // PCRs of a PID without a top are kept, but they do not end
                                    // the scan.
                                    tail_pcrtime[pid] = pcr;
                                }
                            }
                        }
                    }
                }
            }
            return offsetSecMilliSec;
        }

        protected virtual void showError(string error, Exception ex)
        {
            CommonLog.show_error(error, ex);
        }

        protected void debugWrite(string err)
        {
        }
        protected void debugWrite(string err, Exception ex)
        {
        }
    }
}
