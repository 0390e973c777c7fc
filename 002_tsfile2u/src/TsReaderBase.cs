/*
 * Base for the TS file readers: it holds read settings (looping, chunk size in KB, packet size, a
 * 188-byte output override) and pushes the effective packet size into the attached TsPacketSender
 * whenever the sender or either size setting changes. It tracks the current file name and last
 * second, and it forwards the playback events to an optional ICallBack with null checks.
 * clsReadBuffer holds one chunk read from a file together with its file position. PcrSync ties a
 * reader's PCR values to the wall clock, while the per-service start and top PCR live in
 * PcrSync4Service objects shared through PcrSync4ServiceManager by service id.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace tsfile2u
{
    class TsReaderBase
    {
        protected TsPacketSender sender = null;
        internal TsPacketSender TsSender
        {
            // Assigning a sender pushes the current packet size into it at once, so it never runs
            // with a stale size.
            set { sender = value; setSendetPakcetSize(); }
        }
        private bool is_file_end = false;
        protected bool isFileEnd{
            get{return is_file_end;}
            // Reaching the end of a file also resets the last second to 0.
            set{
                is_file_end = value;
                if( is_file_end )
                {
                    this.last_sec = 0;
                }
            }
        }
        private int last_sec=0;
        protected void setLastSec(int now_sec)
        {
            last_sec = now_sec;
        }
        protected bool loop_file = true;
        internal bool isLoop
        {
            get { return loop_file; }
            set { loop_file = value; }
        }
        int readKB = 1024;
        internal int ReadKB
        {
            get { return readKB; }
            // Values below 4 are raised to 4; readByteSize shifts by 10, so the default 1024 gives
            // 1,048,576 bytes.
            set { readKB = Math.Max(value, 4); }
        }
        protected int readByteSize { get { return readKB << 10; } }

        protected class clsReadBuffer 
        {
            internal long position;
            private byte[] buffer;
            internal int  length;
            internal void allocateEmpty(int size)
            {
                buffer = new byte[size];
                this.length = 0;
                this.position = 0;
            }
            /// <summary>
            /// A new buffer of the requested size is allocated on every call; the position and the
            /// read happen under a lock on the stream, so position is where this chunk began. The
            /// result is the number of bytes read, 0 at the end of the file, or -1 with no stream.
            /// </summary>
            internal int readFile(FileStream fStream, int size)
            {
                if (fStream == null)
                {
                    return (-1);
                }
                {
                    this.buffer = new byte[size];
                    lock (fStream)
                    {
                        position = fStream.Position;
                        length = fStream.Read(this.buffer, 0, this.buffer.Length);
                    }
                }

                return length;
            }

            internal byte[] data
            {
                get { return this.buffer; }
                // Assigning an array makes the whole array valid data; null gives a length of 0.
                set
                {
                    this.buffer = value;
                    if (this.buffer != null)
                    {
                        length = this.buffer.Length;
                    }
                    else
                    {
                        length = 0;
                    }

                }
            }
            /// <summary>
            /// Replaces the contents from index 0 and sets length to the copied count; the buffer
            /// must already hold at least length bytes.
            /// </summary>
            internal void overWrite(byte[] src, int src_index, int length)
            {
                Array.Copy(src, src_index, this.buffer, 0, length);
                this.length = length;
            }
            /// <summary>
            /// Appends after the current length; the buffer must have room, or Array.Copy throws.
            /// </summary>
            internal int addData(byte[] src, int src_index, int length)
            {
                Array.Copy(src, src_index, this.buffer, this.length, length);
                this.length += length;
                return this.length;
            }
        }
        string last_filename = "";
        internal string getLastFilename(){ return last_filename; }
        internal int getLastSec(){ return last_sec; }
        /// <summary>
        /// Base behaviour records the name and resets the last second, and always returns true;
        /// fileLength is not used here.
        /// </summary>
        protected virtual bool setFilename(string filename, long fileLength)
        {
            //新しいファイル名なので処理する必要がある。
            last_filename = filename;
            last_sec = 0;
            return true;
        }
        private int packet_size = 188;
        internal int ReadPacketSize
        {
            get { if (packet_size > 0) { return packet_size; } else { return 188; } }
            // A negative size marks the input as not TS and closes the reader; 0 still pushes a
            // size, and ReadPacketSize reports 188 for it.
            set
            {
                packet_size = value;
                if (value < 0)
                {

                    close();
                }
                else
                {
                    setSendetPakcetSize();
                }
            }
        }
        internal int SendPacketSize
        {
            get
            {
                // For example, a 192-byte source with the 188-byte override sends 188 bytes per
                // packet.
                if (this.isPacket188Byte)
                {
                    return 188;
                }
                else
                {
                    return this.ReadPacketSize;
                }
            }

        }
        internal bool isTsFile { get { return packet_size > 0; } }
        private void setSendetPakcetSize()
        {
            if (sender != null)
            {
                if (this.packet188byte)
                {
                    sender.setPacketSize(188);
                }
                else
                {
                    sender.setPacketSize(ReadPacketSize);
                }
            }

        }

        private bool packet188byte = false;
        internal bool isPacket188Byte
        { get { return this.packet188byte; } set { this.packet188byte = value; setSendetPakcetSize(); } }

        bool is_open = false;
        /// <summary>
        /// The base only tracks the open flag; derived readers extend these.
        /// </summary>
        protected virtual bool open()
        {
            is_open = true;
            return true;
        }
        protected virtual bool close()
        {
            is_open = false;
            return true;
        }

        protected bool isOpen
        {
            get
            {
                return this.is_open;
            }
        }
        ICallBack callback = null;
        internal void setCallback(ICallBack callback) { this.callback = callback; }
        /// <summary>
        /// Each callback4 method forwards to the callback when one is set and does nothing
        /// otherwise.
        /// </summary>
        protected void callback4SeekEnd()
        {
            if (this.callback != null)
                this.callback.callback4SeekEnd();
        }
        protected void callback4PlayStart()
        {
            if (this.callback != null)
                this.callback.callback4PlayStart();
        }
        protected void callback4PlayEnd()
        {
            if (this.callback != null)
                this.callback.callback4PlayEnd();
        }
        protected void callback4ChangeFullsec()
        {
            if (this.callback != null)
                this.callback.callback4ChangeFullsec();
        }
        protected void callback4PcrWrapAround()
        {
            if (this.callback != null)
                this.callback.callback4PcrWrapAround();
        }
        /// <summary>
        /// PCR timing for one reader; topPcrTime keeps the smallest PCR seen and passes each
        /// positive minimum to the shared service object.
        /// </summary>
        protected class PcrSync
        {
            int service_id;
            PcrSync4ServiceManager service_manager;
            internal PcrSync4Service pcr4service;
            internal PcrSync(PcrSync4ServiceManager manager){
                 service_manager = manager;
            }
            long top_pcrtime = 0;
            internal long topPcrTime
            {
                get { return this.top_pcrtime; }
                set
                {
                    if (top_pcrtime == 0 || this.top_pcrtime > value)
                    {
                        this.top_pcrtime = value;
                        if (value > 0)
                        {
                            if (pcr4service != null)
                            {
                                pcr4service.topPcrTime = value;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Binds to the shared object for this service id, which the manager creates on first
            /// request.
            /// </summary>
            internal void SetServiceId(int service_id)
            {
                this.service_id = service_id;
                this.pcr4service = service_manager.Get( service_id );
                // 0 (no PCR seen yet) would clear the shared top; only positive values reach it.
                if (this.top_pcrtime > 0) pcr4service.topPcrTime = this.top_pcrtime;
            }

            DateTime startTime;
            /// <summary>
            /// The start PCR lives in the shared object, so every PcrSync bound to the same service
            /// id sees it; values of 0 or less are ignored, and the getter returns 0 while unbound.
            /// </summary>
            internal long startPcrtime
            {
                get { if (pcr4service != null) { return pcr4service.startPcrtime; } else { return 0; } }
                set
                {
                    if (value > 0)
                    {
                        if (pcr4service != null)
                        {
                            pcr4service.startPcrtime = value;
                        }
                    }
                }
            }

            internal long last_pcrtime;

            /// <summary>
            /// Playback position in ms minus the wall time since startTime; for example, 2000 ms of
            /// PCR at speed 2 is 1000 ms, and after 800 ms elapsed the gap is +200, meaning the
            /// stream is ahead of the clock.
            /// </summary>
            internal int getGap(double play_speed)
            {
                if (this.startPcrtime > 0)
                {
                    TimeSpan span = DateTime.Now.Subtract(this.startTime);
                    return (int)(this.getPlayPcrMsec(play_speed) - span.TotalMilliseconds);
                }
                else
                {
                    return 0;
                }
            }
            internal long getPlayPcrMsec(double play_speed)
            {
                if (this.startPcrtime > 0)
                {
                    return (long)(TsPacket.pcr2msec(this.startPcrtime, last_pcrtime)/play_speed );
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Position in the file measured from the smallest PCR, without the speed factor; 0
            /// until a top PCR is known.
            /// </summary>
            internal long getNowFileMsec()
            {
                if (this.topPcrTime > 0)
                {
                    return TsPacket.pcr2msec(this.topPcrTime, last_pcrtime);
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Moving startTime later by N ms raises getGap by N ms.
            /// </summary>
            internal void addMillisecond2StartTime(long add_msec)
            {
                this.startTime = this.startTime.AddMilliseconds(add_msec);
            }
            internal void addSecond2StartTime(int add_sec)
            {
                this.startTime = this.startTime.AddSeconds(add_sec);
            }
            internal void resetStartTime()
            {
                this.startTime = DateTime.Now;
            }
            internal DateTime getStartTime() { return this.startTime; }
        }
        /// <summary>
        /// State shared by every reader playing the same service id.
        /// </summary>
        internal class PcrSync4Service
        {
            internal int service_id;

            private long top_pcrtime = 0;

            private long minus_pcrtime = 0;
            internal long startPcrtime;
            internal long topPcrTime
            {
                get { return this.top_pcrtime; }
                set
                {
                    if (top_pcrtime == 0 || this.top_pcrtime > value)
                    {
                        this.top_pcrtime = value;
                    }
                    // Recomputed on every set, even when the minimum is unchanged: the top PCR
                    // less one hour in PCR units.
                    minusPcrtime = top_pcrtime - TsPacket.pcrAddMsec(0, 3600 * 1000);
                }
            }
            internal bool  change_pcrtime;
            internal long minusPcrtime
            {
                // The offset applies only while change_pcrtime is on; otherwise the getter returns
                // 0, although the stored value is kept.
                get { if( change_pcrtime) return minus_pcrtime; else return 0; }
                set
                {
                    minus_pcrtime = value;
                }
            }
            /// <summary>
            /// Adds to the stored offset whatever the flag is, and returns the new raw value.
            /// </summary>
            internal long AddMinusPcr(long plus_pcrtime)
            {
                minus_pcrtime += plus_pcrtime;
                return minus_pcrtime;
            }
        }
        internal class PcrSync4ServiceManager
        {
            protected bool  change_pcrtime;
            /// <summary>
            /// Setting the flag updates every service already created; services created later copy
            /// the current value in Get.
            /// </summary>
            internal bool ChangePcrtime { get { return this.change_pcrtime; } set { this.change_pcrtime = value; foreach( PcrSync4Service service in this.hshService.Values ){ service.change_pcrtime = value;} } }
            System.Collections.Hashtable hshService = new System.Collections.Hashtable();
            
            internal PcrSync4Service Get(int service_id)
            {
                PcrSync4Service service = (PcrSync4Service)hshService[service_id];
                if (service == null)
                {
                    service = new PcrSync4Service();
                    service.service_id = service_id;
                    service.change_pcrtime = this.ChangePcrtime;
                    hshService[service_id] = service;
                }
                return service;
            }
            /// <summary>
            /// Clears only each start PCR; top PCRs and offsets are kept, so timing restarts
            /// without losing the file's base.
            /// </summary>
            internal void ClearSync()
            {
                foreach (PcrSync4Service service in hshService.Values)
                {
                    service.startPcrtime =0;
                }
            }
            /// <summary>
            /// Drops all services; PcrSync objects already bound keep referring to the old
            /// instances.
            /// </summary>
            internal void Reset()
            {
                hshService.Clear();
            }
            /// <summary>
            /// A snapshot array in Hashtable enumeration order, which is unspecified.
            /// </summary>
            internal PcrSync4Service[] GetAll()
            {
                Queue<TsReaderBase.PcrSync4Service> c_list = new Queue<TsReaderBase.PcrSync4Service>();
                foreach (PcrSync4Service service in hshService.Values)
                {
                    c_list.Enqueue(service);
                }
                return c_list.ToArray();
            }
        }
    }

}
