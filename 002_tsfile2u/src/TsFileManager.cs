/*
 * Reassembles MPEG-2 TS PSI sections carried on one PID from 188-byte packets. put rejects packets
 * from other PIDs and exact repeats of the previous packet, then branches on
 * payload_unit_start_indicator. Start packets first give the pointer_field bytes to the section in
 * progress, then begin one or more new sections; continuation packets only append. Bytes collect
 * in a MemoryStream that is capped at section_length+3. Once that many bytes are present, the CRC
 * is checked and the payload between the header and the CRC is stored; change_count rises only
 * when those bytes differ from the last stored payload. TsSectionHeader parses the 3-byte short
 * header or the 8-byte long one.
 */
using System;

namespace tsfile2u
{
    class TsSection
    {
        /// <summary>
        /// Holds the bytes of the section being assembled; it is set to null after every commit, so
        /// each section starts in a fresh stream.
        /// </summary>
        System.IO.MemoryStream mem = null;
        int pid;
        /// <summary>
        /// Payload of the last committed section, without header and CRC; null until the first
        /// CRC-valid section.
        /// </summary>
        byte[] data;
        /// <summary>
        /// Compared by callers between calls, this counter reveals a table whose content changed;
        /// an identical resend leaves it as is.
        /// </summary>
        int change_count;
        TsSectionHeader header;
        /// <summary>
        /// Header of the section in progress; null when none is pending, after a commit, or after a
        /// header error, and while null, continuation packets are dropped.
        /// </summary>
        TsSectionHeader header_work;
        /// <summary>
        /// Once set, by a PID mismatch, a bad pointer field or a CRC failure, this flag is never
        /// cleared in this class.
        /// </summary>
        bool is_error;
        internal int ChangeCount { get { return this.change_count; } }
        internal TsSectionHeader SectionHeader { get { return this.header; } }

        public TsSection(int pid)
        {
            this.pid = pid;
            this.header_work = null;
            is_error = false;
            // Filling with 0xff keeps the first real packet from being taken as a repeat.
            for (int i = 0; i < 188; i++)
            {
                last_packet[i] = 0xff;
            }
        }

        ~TsSection()
        {
            if (mem != null)
            {
                mem.Close();
                mem = null;
            }
        }
        byte[] last_packet = new Byte[188];
        internal bool put(byte[] data,int start)
        {
            if (TsPacket.getPid(data, start) != this.pid)
            {
                this.is_error = true;
                return false;
            }
            // A packet byte-identical to the previous one is ignored, so a duplicated packet
            // cannot append its payload twice.
            if (CommonMethod.memcmp(last_packet, 0, data, start, 188) == 0)
            {
                return false;
            }
            Array.Copy(data, start,last_packet, 0, 188);
            int sec_start = TsPacket.getSectionStartIndex(data, start);
            // Payload bytes from the section start to the end of the packet; with no adaptation
            // field, sec_start is start+4, so size is 184.
            int size = 188 - (sec_start - start);
            if (size < 0 || 188 < size)
            {
                //異常
                return false;
            }
            if (TsPacket.getPayloadUnitStartIndicator(data, start))
            {
                return put_include_section_start(data, sec_start, size);
            }
            else
            {
                return put_exclude_section_start(data, sec_start, size);
            }

        }
        /// <summary>
        /// スタートインジケータの入ったデータを処理する
        /// </summary>
        private bool put_include_section_start(byte[] data,int sec_start,int size)
        {

            int end = sec_start + size;
            int pointer_field = 0;
            // The pointer field counts the bytes that finish the previous section before the new
            // one begins; for example, pointer_field 10 sends 10 tail bytes to the old section,
            // and the new one starts 10 bytes later.
            pointer_field = data[sec_start];
            sec_start++; size--;
            // The new section must begin inside this packet, so at least one byte has to remain
            // after the pointed-to bytes.
            if (pointer_field >= size)
            {
                this.is_error = true;
                return false;
            }
            if (pointer_field > 0)
            {
                // These tail bytes complete the section already in progress (none at the first
                // packet or after an error: they are skipped); if that fails, the new section is
                // not started.
                bool ret_ = this.header_work == null || this.put_exclude_section_start(data, sec_start, pointer_field);
                if (!ret_)
                {
                    return ret_;
                }
                sec_start += pointer_field;
            }
            // A section left incomplete (a lost packet) is dropped, so the new one starts alone.
            if (this.mem != null) this.mem.SetLength(0);
            this.header_work = new TsSectionHeader(data, sec_start, size);

            bool update = false;
            // One packet can carry several short sections back to back; the loop stops at the
            // packet end or at 0xff stuffing where a table_id would be.
            do
            {
                append_section_data(data, sec_start, end - sec_start);
                if (this.check_section_complete())
                {
                    //完了
                    if (!this.commit_elem_updated())
                    {
                        this.is_error = true;
                        return false;
                    }
                    update = true;
                }
                else
                {
                    // The section runs on into later packets; true reports that the bytes were
                    // accepted.
                    return true;
                }
                // Moves past the section just committed: its payload, its header and the 4-byte
                // CRC.
                sec_start += this.data.Length+ this.header.section_header_length + 4; // + CRC32
            } while (sec_start < end && data[sec_start] != 0xff);
            // True only if at least one section was committed from this packet.
            return update;

        }
        /// <summary>
        /// スタートインジケータがないデーターを処理する
        /// </summary>
        private bool put_exclude_section_start(byte[] data,int sec_start,int size)
        {
            if (this.header_work == null)
                return false;
            if (sec_start >= sec_start + 188)
            {
                this.header_work = null;
                this.is_error = true;
                return false;
            }
            this.append_section_data(data, sec_start, size);
            if (this.check_section_complete())
            {
                if (!this.commit_elem_updated())
                {
                    this.is_error = true;
                    return false;
                }
            }
            // True whether or not the section is complete yet; false only when nothing is pending
            // or on a CRC failure.
            return true;
        }
        /// <summary>
        /// Appends bytes to the pending section and, if no header is pending, parses one from these
        /// bytes; a header that cannot be parsed abandons the section.
        /// </summary>
        private bool append_section_data(byte[] data, int sec_start, int size)
        {
            if (this.mem == null)
                mem = new System.IO.MemoryStream();
            if( data.Length < sec_start+size){
                return false;
            }
            this.mem.Write(data, sec_start, size);
            if (this.header_work == null)
            {
                this.header_work = new TsSectionHeader(data, sec_start, size);
            }
            if (this.header_work.isError)
            {
                this.header_work = null;
                return false;
            }

            // section_length counts the bytes after the first three (table_id and the length
            // field), so the full section is section_length+3; for example, 176 gives 179.
            // Anything beyond that, such as stuffing or the start of the next section, is cut off.
            int cut_size = this.header_work.section_length + 3;
            if (mem.Length > cut_size)
            {
                System.IO.MemoryStream new_mem = new System.IO.MemoryStream();
                new_mem.Write(this.mem.ToArray(), 0, cut_size);
                mem.Close();
                this.mem = new_mem;

            }
            return true;
        }
        private bool check_section_complete()
        {
            if (header_work == null)
                return false;
            int mem_size = (int)mem.Length;
            int section_size = this.header_work.section_length + 3;
            if (section_size > mem_size)
            {
                return false;
            }

            return true;
        }

        private bool commit_elem_updated()
        {
            bool ret_ = false;
            byte[] total_bytes = this.mem.ToArray();
            // The section's own trailing CRC is included in the check, which expects a result of
            // 0; any other result discards the section and sets the error flag.
            if (CommonMethod.crc32( total_bytes, 0, total_bytes.Length ) == 0 )
            {
                int sec_header_size = this.header_work.section_header_length;
                // For example, a 179-byte section with an 8-byte header leaves 179 - 8 - 4 = 167
                // payload bytes.
                int data_size = total_bytes.Length - sec_header_size - 4; // crc32

                // The stored payload and header are replaced only when the length or the bytes
                // differ, so a repeated table does not count as a change.
                if (this.data == null || this.data.Length != data_size || CommonMethod.memcmp(total_bytes, sec_header_size, this.data, 0, data_size) != 0)
                {
                    this.data = new byte[data_size];
                    Array.Copy(total_bytes, sec_header_size, this.data, 0, data_size);
                    this.header = header_work;
                    this.change_count++;
                }
                ret_ = true;
            }
            else
            {
                this.is_error = true;
                ret_ = false;
            }
            // Pending state is cleared on success and on failure alike, so the next start packet
            // begins cleanly.
            header_work = null;
            mem.Close();
            mem = null;
            return ret_;
        }
        internal bool isError
        {
            get { return this.is_error; }
        }
        internal byte[] getData()
        {
            return this.data;
        }
    }
    /// <summary>
    /// Fields of a PSI section header; the trailing comments give each field's bit width and
    /// encoding.
    /// </summary>
    class TsSectionHeader
    {
        //	8bits
        internal int table_id;                              //  8 uimsbf
        //	16bits
        internal int section_syntax_indicator;              //  1 bslbf
        internal int private_indicator;                     //  1 bslbf
        internal int section_length;                        // 12 uimsbf
        //  48bits
        internal int table_id_extension;                    // 16 uimsbf
        internal int version_number;                        //  5 uimsbf
        internal int current_next_indicator;                //  1 bslbf
        internal int section_number;                        //  8 uimsbf
        internal int last_section_number;                   //  8 bslbf
        internal int section_header_length;
        bool is_error;

        internal TsSectionHeader(byte[] buff, int sec_start, int size)
        {
            this.is_error = false;
            table_id = buff[sec_start];
            section_syntax_indicator = (buff[sec_start + 1] >> 7) & 0x0001;
            private_indicator = (buff[sec_start + 1] >> 6) & 0x0001;
            // The 12-bit length is the low four bits of byte 1 joined with byte 2; the mask drops
            // the two indicator bits and the reserved bits.
            section_length = ((buff[sec_start + 1] << 8) | (buff[sec_start + 2])) & 0x0fff;
            section_header_length = 0;
            // With the syntax indicator at 0, only the 3-byte short header exists and the extended
            // fields keep their defaults.
            if (section_syntax_indicator == 0)//SSYはゼロか
            {
                section_header_length += 3;
                return; 
            }

            section_header_length += 8;
            // The long form needs all 8 header bytes in this first chunk; fewer bytes mark the
            // header as failed, so the section is dropped.
            if (size < 8)
            {
                this.is_error = true;
                return;
            }
            table_id_extension = (buff[sec_start + 3] << 8) | (buff[sec_start + 4]);
            // version_number sits in bits 1–5 of byte 5, above current_next_indicator in bit 0.
            version_number = (buff[sec_start + 5] >> 1) & 0x1f;
            current_next_indicator = (buff[sec_start + 5]) & 0x01;
            section_number = buff[sec_start + 6];
            last_section_number = buff[sec_start + 7];
        }
        internal bool isError { get { return this.is_error; } }

    }
}
