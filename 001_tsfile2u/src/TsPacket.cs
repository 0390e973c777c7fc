/*
 * Reads and edits fields of MPEG-2 transport stream packets held in a byte array; each method
 * takes the index of the packet's first byte as start. Header bit accessors feed the PCR, PTS/DTS
 * and TOT/TDT routines, which skip the adaptation field to reach the payload; the PCR and PTS/DTS
 * readers return -2 for errored packets. The rewrite methods rescale timestamps in place around
 * base_pcr by play_speed and shift them back by minus_pcr. PCR is handled as a 42-bit value with
 * the 33-bit base above a 9-bit extension, and PTS/DTS as 33-bit values. Sync helpers find packet
 * boundaries by 0x47 bytes and estimate the packet size.
 */
using System;
using System.Windows.Forms;

namespace tsfile2u
{
    class TsPacket
    {
        /// <summary>
        /// 規定のPID
        /// </summary>
        internal enum PID : int
        {
            /// <summary>
            /// Fixed PIDs of well-known tables; NULL, 0x1FFF, is the PID of stuffing packets.
            /// </summary>
            PAT = 0x0000,
            CAT = 0x0001,
            NIT = 0x0010,
            SDT = 0x0011,
            EIT0 = 0x0012,
            RST = 0x0013,
            TOT = 0x0014,
            DCT = 0x0017,
            DIT = 0x001E,
            SIT = 0x001F,
            ERT = 0x0021,
            PCAT = 0x0022,
            SDTT = 0x0023,
            BIT = 0x0024,
            NBIT = 0x0025,
            EIT1 = 0x0026,
            EIT2 = 0x0027,
            SDTT2 = 0x0028,
            H_CDT = 0x0029,
            MULTI_FRAME = 0x002F,
            NULL = 0x1FFF,
        }

        /// <summary>
        /// StreamType構造定義
        /// </summary>
        internal enum MPEG2StreamType : int
        {
            /// <summary>
            /// -1 marks a stream type that has not been set yet; 0 to 16 follow the stream_type
            /// numbering.
            /// </summary>
            BDA_UNITIALIZED_MPEG2STREAMTYPE = -1,
            Reserved1 = 0,
            ISO_IEC_11172_2_VIDEO = 1,
            ISO_IEC_13818_2_VIDEO = 2,
            ISO_IEC_11172_3_AUDIO = 3,
            ISO_IEC_13818_3_AUDIO = 4,
            ISO_IEC_13818_1_PRIVATE_SECTION = 5,
            ISO_IEC_13818_1_PES = 6,
            ISO_IEC_13522_MHEG = 7,
            ANNEX_A_DSM_CC = 8,
            ITU_T_REC_H_222_1 = 9,
            ISO_IEC_13818_6_TYPE_A = 10,
            ISO_IEC_13818_6_TYPE_B = 11,
            ISO_IEC_13818_6_TYPE_C = 12,
            ISO_IEC_13818_6_TYPE_D = 13,
            ISO_IEC_13818_1_AUXILIARY = 14,
            ISO_IEC_13818_1_RESERVED = 15,
            USER_PRIVATE = 16,
        }

        /// <summary>
        /// Packetの判別
        /// </summary>
        public enum PacketType : int
        {
            PAT = 0,
            PMT,
            PCR,
            EIT,
            TOT,
            NULL,
            ETC,
        }

        /// <summary>
        /// pcrを取得
        /// </summary>
        internal static long getPcrtime(byte[] buff, int start)
        {
            // Return codes are -2 for an errored packet, -1 when the discontinuity indicator is
            // set, 0 when there is no usable PCR, and otherwise the packed PCR.
            if (isError(buff, start))
            {
                return -2;//エラーpacket
            }
            if (isScramble(buff, start))
            {
                //暗号化
            }
            // Bit 0x2 of adaptation_field_control means an adaptation field is present; without
            // one there is no PCR.
            if ((getAdaptationFieldControl(buff, start) & 0x2) == 0)
            {
                return 0;
            }
            int adaptationFieldSize = getAdaptationFieldSize(buff, start);
            // Byte 4 is the adaptation field length. Zero leaves no room for the flags byte, and
            // more than 183 would run past a 188-byte packet.
            if ((adaptationFieldSize <= 0) || (183 < adaptationFieldSize))
            {
                return 0;
            }
            // Byte 5 holds the adaptation flags: bit 4 is the PCR flag and bit 7 is the
            // discontinuity indicator.
            int pcr_flag = ((buff[start + 5] >> 4) & 0x01);
            if (pcr_flag == 0)
            {
                return 0;
            }
            int discontinuity_indicator = ((buff[start + 5] >> 7) & 0x01);
            if (discontinuity_indicator > 0)
            {
                //discontinue検出時
                return -1;
            }
            // The PCR occupies bytes 6 to 11, so the last of them must lie inside the buffer.
            if (start + 11 >= buff.Length)
            {
                return 0;
            }
            long pcr = 0;
            // Builds the 33-bit base from bytes 6 to 9 plus the top bit of byte 10. It then shifts
            // the base up 9 bits and adds the 9-bit extension, taken from bit 0 of byte 10 and all
            // of byte 11. The result is base * 512 + extension, which is why the base is recovered
            // elsewhere with >> 9.
            pcr = buff[start + 6];
            pcr = (pcr << 8) + buff[start + 7];
            pcr = (pcr << 8) + buff[start + 8];
            pcr = (pcr << 8) + buff[start + 9];
            pcr <<= 1;
            pcr += (uint)((buff[start + 10] & 0x080) >> 7);
            pcr <<= 9;
            pcr += ((buff[start + 10] & 0x01) << 8);
            pcr += buff[start + 11];
            return pcr;
        }

        /// <summary>
        /// pcrの取得と書き換え
        /// </summary>
        internal static long getPcrtimeWithReWrite(byte[] buff, int start, long base_pcr, double play_speed, long minus_pcr)
        {
            long now_pcr = getPcrtime(buff, start);
            // Nothing is rewritten when base_pcr is 0 or the mapping would be the identity. Error,
            // discontinuity and missing-PCR codes are also passed back unchanged.
            if (base_pcr == 0 || (play_speed == 1.0d && minus_pcr == 0))
            {
                return now_pcr;
            }

            if (now_pcr <= 0)
            {
                return now_pcr;
            }

            // Maps the PCR so that base_pcr moves to base_pcr - minus_pcr and distances from it
            // are divided by play_speed, wrapping to 42 bits. For example, base 1,000,000, current
            // 1,090,000, speed 2 and minus 0 give 1,045,000.
            long mod_pcr = (long)((base_pcr - minus_pcr) + ((now_pcr - base_pcr) / (play_speed))) & 0x3ffffffffff;
            long ret_pcr = mod_pcr;
            // Writes the value back into the same bit positions it was read from, keeping the six
            // middle bits of byte 10.
            buff[start + 11] = (byte)(ret_pcr & 0xff);
            buff[start + 10] = (byte)((buff[start + 10] & 0xfe) | ((ret_pcr >> 8) & 0x1));
            ret_pcr >>= 9;
            buff[start + 10] = (byte)((buff[start + 10] & 0x7f) | ((ret_pcr & 0x1) << 7));
            ret_pcr >>= 1;
            buff[start + 9] = (byte)(ret_pcr & 0xff);
            ret_pcr >>= 8;
            buff[start + 8] = (byte)(ret_pcr & 0xff);
            ret_pcr >>= 8;
            buff[start + 7] = (byte)(ret_pcr & 0xff);
            ret_pcr >>= 8;
            buff[start + 6] = (byte)(ret_pcr & 0xff);

            // Returns the new value; ReWritePtsDtsFromBytePosition returns the old one instead.
            return mod_pcr;
        }

        /// <summary>
        /// PCRの時刻差から経過時間[msec]を求める 
        /// </summary>
        /// <remarks>
        /// PCRは[27MHz]・[（2^33）-1]を周期として変化する。
        /// そのためPCRをmsec単位に変換するには、
        ///     1[clock] = [27000]分の[1]
        ///     1[sec]   = [27000[clock]]
        ///     1[msec]  = [27[clock]]
        /// より、27で割る必要がある。
        /// しかし、33bit（8589934591）で一周するので、
        /// 27で割ったあとに、
        ///     (2^33) / 27 ＝ 318444064.185185185...
        /// の剰余に直す必要がある。
        /// つまり、結局90で割って問題ないことになる。
        /// </remarks>
        internal static long pcr2msec(long pcr_from, long pcr_to)
        {
            // Drops the 9-bit extension and masks the base difference to 33 bits, so a wrap past
            // the maximum still gives a small positive tick count; the 90 kHz ticks are then
            // divided by 90. A base difference of 90000 gives 1000 ms. Going from base 0x1FFFFFFF0
            // to base 0x10 gives 32 ticks, which is 0 ms.
            return ((((pcr_to - pcr_from) >> 9) & 0x1ffffffff) / 90);
        }

        /// <summary>
        /// PCRにmsec[msec]の経過時間を加算する
        /// </summary>
        internal static long pcrAddMsec(long pcr_from, long msec)
        {
            // Converts milliseconds to 90 kHz base ticks and moves them above the extension bits;
            // 1000 ms adds 90000 << 9, which is 46,080,000.
            long pcr = pcr_from + ((msec * 90) << 9);

            //42bitに抑える（剰余を計算）
            pcr &= 0x3ffffffffff;
            return pcr;
        }

        /// <summary>
        /// 指定したpacketのptsまたはdtsを返す
        /// </summary>
        /// <param name="pts_dts_flag">1=dts,2=pts (both present: dts at +14, pts at +9)</param>
        internal static long getPtsDtsTime(byte[] buff, int start, int pts_dts_flag)
        {
            // Returns -2 for an errored packet. It returns 0 whenever no timestamp is read: the
            // packet is scrambled, has no payload, has a bad adaptation length, or lacks a PES
            // start code.
            if (isError(buff, start))
            {
                return -2;
            }
            if (isScramble(buff, start))
            {
                return 0;
            }
            // Bit 0x1 of adaptation_field_control means a payload is present.
            if ((getAdaptationFieldControl(buff, start) & 0x01) == 0)
            {
                return 0;
            }
            int adaptationFieldSize = getAdaptationFieldSize(buff, start);
            // Byte 4 is the adaptation field length only when the packet has one; without it the
            // payload starts there.
            if (((getAdaptationFieldControl(buff, start) & 0x2) > 0) && ((adaptationFieldSize <= 0) || (183 < adaptationFieldSize)))
            {
                return 0;
            }

            // Skips the adaptation field and its length byte, then the 4-byte header, to reach the
            // payload.
            if ((getAdaptationFieldControl(buff, start) & 0x2) > 0)
            {
                start++;
                start += adaptationFieldSize;
            }
            start += 4;
            // 00 00 01 is the PES start code. Byte 7 of the PES header holds PTS_DTS_flags in its
            // top two bits: 3 means both stamps are present, 2 means PTS alone.
            if ((buff[start + 0] == 0)
                && (buff[start + 1] == 0)
                && (buff[start + 2] == 1))
            {
                int ptsdts_flags = buff[start + 7] >> 6;
                //見つからない場合は便宜上０返すが、見つかる可能性あり
                if (ptsdts_flags == 0x03 && (pts_dts_flag & 1) != 0)
                {
                    // When both stamps are present, the DTS sits at PES offset 14 and must start
                    // with prefix nibble 1. If it does not, and a PTS was also requested, the
                    // position steps back 5 bytes to the PTS at offset 9.
                    start += 14;
                    if (buff[start] >> 4 != 0x01)
                    {
                        if ((pts_dts_flag & 2) > 0)
                        {
                            pts_dts_flag = 2;
                            start -= 5;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                else if (ptsdts_flags == 0x03 && (pts_dts_flag & 2) > 0)
                {
                    // Both present, only flag 2 asked: the PTS at +9.
                    start += 9;
                }
                else if (ptsdts_flags == 0x02)
                {
                    // A lone PTS starts with prefix nibble 2 and is returned only when flag 2 was
                    // requested.
                    start += 9;
                    if (buff[start] >> 4 != 0x02)
                    {
                        return 0;
                    }
                    if ((pts_dts_flag & 2) == 0)
                    {
                        return 0;
                    }
                }
                else
                {
                    // No timestamp in this header.
                    return 0;
                }
                return getPtsDtsFromBytePosition(buff, start);
            }

            return (0);
        }

        /// <summary>
        /// start以降からptsを取得する。
        /// </summary>
        static private long getPtsDtsFromBytePosition(byte[] buff, int pts_start)
        {

            long data;
            // The 33-bit stamp is spread over five bytes with marker bits. Bits 32 to 30 come from
            // bits 3 to 1 of the first byte; two 15-bit groups follow, each made of a whole byte
            // plus the top 7 bits of the next byte. The upper 18 bits fit in a uint before being
            // widened to long and shifted by 15.
            data = (long)(uint)(((buff[pts_start + 0] & 0x0E) << 14)
                        | (buff[pts_start + 1] << 7)
                        | ((buff[pts_start + 2] >> 1) & 0x7F)) << 15;

            data |= (long)(uint)((buff[pts_start + 3] << 7)
                        | ((buff[pts_start + 4] >> 1) & 0x7F));
            return data;
        }

        /// <summary>
        /// start以降からptsに書き込む
        /// </summary>
        static private long ReWritePtsDtsFromBytePosition(byte[] buff, int pts_start, long base_pcr, double play_speed, long minus_pcr)
        {
            long old_pts = getPtsDtsFromBytePosition(buff, pts_start);
            // Drops the PCR extension so that base_pcr and minus_pcr are in the same 90 kHz units
            // as the stamp.
            base_pcr >>= 9;
            minus_pcr >>= 9;
            // Uses the same mapping as the PCR rewrite but wraps to 33 bits; + binds tighter than
            // &, so the whole sum is masked. With base 100,000, old stamp 190,000, speed 2 and
            // minus 0, the new stamp is 145,000.
            long new_pts = (base_pcr - minus_pcr) + (long)(((old_pts - base_pcr)) / play_speed) & 0x1ffffffff;
            // Each write keeps the prefix nibble of the first byte and sets the marker bit in
            // bytes 0, 2 and 4.
            buff[pts_start + 0] = (byte)((buff[pts_start + 0] & 0xF0) | (byte)((new_pts >> 29)&0x0E) | 1);
            buff[pts_start + 1] = (byte)((new_pts >> 22) & 0xFF);
            buff[pts_start + 2] = (byte)((byte)((new_pts >> 14) & 0xFE) | 1);
            buff[pts_start + 3] = (byte)((new_pts >> 7) & 0xFF);
            buff[pts_start + 4] = (byte)((byte)((new_pts << 1) & 0xFE) | 1);

            // Returns the stamp as it was before the rewrite.
            return old_pts;
        }


        /// <summary>
        /// pts or dtsの取得と書き換え
        /// </summary>
        internal static long RewritePtsDtsTime(byte[] buff, int start, long base_pcr, double play_speed, long minus_pcr)
        {
            // Returns 0 without touching the buffer when there is nothing to change. Otherwise it
            // returns the old value of the last stamp rewritten, or 0 if no stamp matched.
            if (base_pcr == 0 || (play_speed == 1 && minus_pcr == 0))
            {
                return 0;
            }
            if (isError(buff, start))
            {
                return -2;
            }
            if (isScramble(buff, start))
            {
                return 0;
            }
            if ((getAdaptationFieldControl(buff, start) & 0x01) == 0)
            {
                return 0;
            }
            // Only a packet that starts a PES packet carries the PES header, so all other packets
            // are left alone.
            if (getPayloadUnitStartIndicator(buff, start) == false)
            {
                return 0;
            }

            int adaptationFieldSize = getAdaptationFieldSize(buff, start);
            // Byte 4 is read even when there is no adaptation field. In that case it is the first
            // payload byte, which is 0 at a PES start code, so the check passes.
            if ((adaptationFieldSize < 0) || (183 < adaptationFieldSize))
            {
                return 0;
            }

            if ((getAdaptationFieldControl(buff, start) & 0x2) > 0)
            {
                start++;
                start += adaptationFieldSize;
            }

            start += 4;
            if ((buff[start + 0] == 0)
                && (buff[start + 1] == 0)
                && (buff[start + 2] == 1))
            {
                long old_pts = 0;

                int ptsdts_flags = buff[start + 7] >> 6;
                // With both stamps present, the DTS at offset 14 (prefix 1) is rewritten first and
                // the PTS at offset 9 (prefix 3) second. When both match, the old PTS is the value
                // returned.
                if (ptsdts_flags == 0x03)
                {
                    if (buff[start + 14] >> 4 == 0x01)
                    {
                        old_pts = ReWritePtsDtsFromBytePosition(buff, start + 14, base_pcr, play_speed, minus_pcr);
                    }
                    if (buff[start + 9] >> 4 == 0x03)
                    {
                        old_pts = ReWritePtsDtsFromBytePosition(buff, start + 9, base_pcr, play_speed, minus_pcr);
                    }
                }
                else if (ptsdts_flags == 0x02)
                {
                    if (buff[start + 9] >> 4 == 0x02)
                    {
                        old_pts = ReWritePtsDtsFromBytePosition(buff, start + 9, base_pcr, play_speed, minus_pcr);
                    }
                }
                return old_pts;
            }


            return (0);
        }


        internal static int getPid(byte[] buff, int start)
        {
            // The PID is the low 5 bits of byte 1 followed by all of byte 2, 13 bits in all.
            return ((buff[start + 1] & 0x1F) << 8) | buff[start + 2];
        }

        internal static int getAdaptationFieldControl(byte[] buff, int start)
        {
            // Bits 5 and 4 of byte 3; 0x2 means an adaptation field is present and 0x1 means a
            // payload is present.
            return (buff[start + 3] >> 4) & 0x3;
        }

        internal static int getAdaptationFieldSize(byte[] buff, int start)
        {
            return buff[start + 4];
        }

        internal static bool isError(byte[] buff, int start)
        {
            // The transport error indicator, which is the top bit of byte 1.
            return ((buff[start + 1] >> 7) & 0x1) > 0;
        }

        internal static bool isScramble(byte[] buff, int start)
        {
            // The scrambling control field, the top two bits of byte 3; any nonzero value counts
            // as scrambled.
            return ((buff[start + 3] >> 6) & 0x3) > 0;
        }

        internal static  bool  getPayloadUnitStartIndicator(byte[] buff, int start)
        {
            // The payload unit start indicator, bit 6 of byte 1.
            return ((buff[start + 1] >> 6) & 0x1) > 0;
        }

        internal static int getSectionStartIndex(byte[] data, int start)
        {
            // Returns the index of the first payload byte, after the 4-byte header and, when
            // present, the adaptation field with its length byte. At the start of a section this
            // byte is the pointer_field.
            int sect = start + 4;

            if ((getAdaptationFieldControl(data, start) & 0x2) > 0)
            {
                sect += data[sect] + 1;
            }
            return sect;
        }

        /// <summary>
        /// 1Seg限定ロゴを含むpmtパケットのpidなら trueを返却
        /// </summary>
        internal static bool is1SegPmtPid(int pid)
        {
            // True for PIDs 0x1FC8 through 0x1FCF inclusive.
            if (pid < 0x1FC8 || 0x1FCF < pid)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 1つ以上のTSパケットがsyncしているかどうかを判定する
        /// </summary>
        internal static bool isSync(byte[] buff, int start, int tail, int packet_size, int check_count)
        {
            // A position counts as synced when it holds 0x47 and so do the next check_count
            // packets, each packet_size apart. If a following packet would reach past tail, the
            // answer is true because the buffer ends too soon to tell. With size 188 and 3 checks,
            // a full check needs tail to be at least start + 752.
            if (buff[start] == 0x47)
            {
                for (int i = 1; i <= check_count; i++)
                {
                    int pos = start + i * packet_size;
                    if (tail < pos + packet_size)
                    {
                        return true;// ぎりぎりのため判定不可
                    }
                    if (buff[pos] != 0x47)
                    {
                        for (int j = pos; j < Math.Min(pos + 512, tail); j++)
                        {
                            if (buff[j] == 0x47)
                            {
                                return false;// 512 bytes 未満のアラインで次のパケットの開始位置が見つかれば同期はずれていると判定
                            }
                        }
                        return true;// 次のパケットが見つからなかったが、512 bytes 以上の TS 列に sync 漏れが無かったため、とりあえず同期していると判定
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 現在バッファの位置を先頭とし、次のTSパケットの開始位置を返す
        /// </summary>
        internal static int syncPacket(byte[] buff, int start, int tail, int packet_size, bool debug_sync_error)
        {
            // Scans forward for the first position that passes a three-packet sync check and has
            // no error bit set; returns -1 if none is found before tail.
            for (int i = start; i < tail; i++)
            {
                //エラーパケットは読み飛ばす
                if (isSync(buff, i, tail, packet_size, 3) && !isError(buff, i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 現在バッファの位置を先頭とし、次のToP位置を返す
        /// </summary>
        internal static int syncPacketReverse(byte[] buff, int start, int top, int packet_size)
        {
            // Scans backward from start down to top; the forward checks from each candidate use
            // the whole buffer length as their limit.
            for (int i = start; i >= top; i--)
            {
                //エラーパケットは読み飛ばす
                if (buff[i] == 0x47 && isSync(buff, i, buff.Length, packet_size, 3) && !isError(buff, i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 指定位置から10packetを検査し、sync byteが正しい回数と最長のpacket sizeを返す。
        /// </summary>
        internal static int analyzePacketSize(byte[] buff, int start)
        {
            // Holds one score per candidate packet size, from 188 to 320 bytes.
            int[] syncCounts = new int[320 - 188 + 1];
            int bestPacketSize = -1;
            int look_tsplus_count = 0;
            // Only indexes below 320 are scanned, whatever start is, and at most three 0x47 bytes
            // are tried as packet starts.
            for (int i = start; i < Math.Min(buff.Length, 320); i++ )
            {
                if (buff[i] == 0x47)
                {
                    // Each size j is tested, from 320 down to 188, against up to (j - 188) + 10
                    // following packets: 10 for 188, 14 for 192 and 26 for 204. Each further 0x47
                    // without the error bit adds 1, the first mismatch stops the test, and running
                    // past the buffer end adds 3 and stops.
                    for (int j = 320; j >= 188; j--)
                    {
                        int sync = 0;
                        for (int k = 1; k <= ((j - 188) + (10)); k++)
                        {
                            int next_pos = (i + (j * k));
                            if (buff.Length <= next_pos)
                            {
                                sync += 3;
                                break;
                            }
                            else if (buff[next_pos] != 0x47)
                            {
                                break;
                            }
                            else if (isError(buff, next_pos) == false)
                            {
                                sync++;
                            }
                        }
                        if (sync > 0)
                        {
                            syncCounts[j - 188] = sync;
                            // Only a strictly higher score replaces the best size, so among the
                            // sizes tested at one position a tie keeps the larger size.
                            if (bestPacketSize < 0 || syncCounts[bestPacketSize - 188] < sync)
                            {
                                bestPacketSize = j;
                                syncCounts[bestPacketSize - 188] = sync;
                            }
                        }
                    }
                    look_tsplus_count++;
                    if (look_tsplus_count >= 3)
                    {
                        return bestPacketSize;
                    }
                }
            }
            // -1 when no 0x47 was found or no size scored.
            return bestPacketSize;
        }

        #region TOT

        /// <summary>
        /// aribのutc日付を取得する
        /// </summary>
        internal static bool getTotDatetime(byte[] buff, int start, out DateTime tot_datetime)
        {
            if (isError(buff, start))
            {
                // An errored or scrambled packet yields a DateTime of tick 0 and a false result.
                tot_datetime = new DateTime(0);
                return false;
            }
            if (isScramble(buff, start))
            {
                tot_datetime = new DateTime(0); ;
                return false;
            }
            int sect = getSectionStartIndex(buff, start);
            sect += 4;//pointer_field, table_id, section_length
            // The date is a 16-bit Modified Julian Day followed by hours, minutes and seconds in
            // BCD; for example, byte 0x23 gives 23.
            uint mjd = (uint)(buff[sect] << 8) + buff[sect + 1];
            tot_datetime = mjd2date(mjd);
            tot_datetime = tot_datetime.AddHours(bcd2int(buff[sect + 2]));
            tot_datetime = tot_datetime.AddMinutes(bcd2int(buff[sect + 3]));
            tot_datetime = tot_datetime.AddSeconds(bcd2int(buff[sect + 4]));

            return true;

        }
        /// <summary>
        /// aribのutc日付を書き換える
        /// </summary>
        internal static bool RewriteTOT(byte[] buff, int start, DateTime date)
        {
            if (isError(buff, start))
            {
                return false;
            }
            if (isScramble(buff, start))
            {
                return false;
            }
            // Confines every read and write to this packet: 188 bytes, or fewer at the buffer end.
            int packet_end = Math.Min(buff.Length, start + 188);
            int sect = getSectionStartIndex(buff, start);
            if (sect + 1 >= packet_end)
            {
                return false;
            }
            byte table_id = buff[sect];

            bool is_tot = false;
            byte pointer = 0;
            // A leading 0 byte is treated as a pointer_field of 0, so the table id is read from
            // the next byte.
            if (table_id == 0x00)
            {
                pointer++;//popointer_field.
            }
            table_id = buff[sect + pointer];
            // 0x70 is a TDT, which has no CRC, and 0x73 is a TOT, whose CRC must be recomputed;
            // any other table is left untouched.
            if (table_id == 0x70)
            {
                //TDT
            }
            else if (table_id == 0x73)
            {
                //TOT
                is_tot = true;
            }
            else
            {
                return false;
            }
            sect += pointer;
            int time_pos = sect + 3;//table_id, section_length
            // All five time bytes must fit inside the packet.
            if (time_pos + 5 > packet_end)
            {
                return false;
            }
            int crc_start = 0;
            if (is_tot)
            {
                if (time_pos + 7 > packet_end)
                {
                    return false;
                }
                // In a TOT, the two bytes after the time carry a 12-bit length of the descriptors
                // that follow. The CRC comes after 3 header bytes, 5 time bytes, these 2 length
                // bytes and the descriptors. With a length of 6, crc_start is 16 and the CRC fills
                // sect + 16 to sect + 19, which must also fit in the packet.
                int section_length = ((buff[time_pos + 5] & 0x0F) << 8) + buff[time_pos + 6];
                crc_start = 3 + 7 + section_length;
                if (sect + crc_start + 4 > packet_end)
                {
                    return false;
                }
            }
            // Writes the MJD high byte first, then hour, minute and second as BCD; for example, 59
            // becomes 0x59.
            UInt32 mjd = date2mjd(date);
            buff[time_pos] = (byte)(mjd >> 8);
            buff[time_pos + 1] = (byte)(mjd & 0xFF);
            buff[time_pos + 2] = int2BCD(date.Hour);
            buff[time_pos + 3] = int2BCD(date.Minute);
            buff[time_pos + 4] = int2BCD(date.Second);

            if (is_tot)
            {
                // The CRC from CommonMethod.crc32, given sect and crc_start, is stored most
                // significant byte first.
                UInt32 crc = CommonMethod.crc32(buff, sect, crc_start);
                buff[sect + crc_start + 0] = (byte)(crc >> 24 & 0xFF);
                buff[sect + crc_start + 1] = (byte)(crc >> 16 & 0xFF);
                buff[sect + crc_start + 2] = (byte)(crc >> 8 & 0xFF);
                buff[sect + crc_start + 3] = (byte)(crc >> 0 & 0xFF);
            }            
            return true;


        }

        private static DateTime mjd2date(uint mjd)
        {
            // Converts using floating-point year and month approximations. It then steps forward
            // 65536 days at a time while the year is more than 100 years before the current one,
            // so a 16-bit MJD that wrapped lands within 100 years of now.
            long mjd2 = mjd;
            int day, month, year;
            int now = DateTime.Now.Year;


            int k = 0;
            int tmp1;
            int tmp2;
            do
            {
                k = 0;
                tmp1 = (int)((mjd2 - 15078.2) / 365.25);
                tmp2 = (int)((mjd2 - 14956.1 - (int)(tmp1 * 365.25)) / 30.6001);
                day = (int)mjd2 - 14956 - (int)(tmp1 * 365.25) - (int)(tmp2 * 30.6001);

                // A tmp2 of 14 or 15 stands for January or February of the following year; k
                // raises the year by one and takes 12 off the month.
                if ((tmp2 == 14) || (tmp2 == 15))
                {
                    k = 1;
                }
                year = tmp1 + k;
                month = tmp2 - 1 - k * 12;
                year += 1900;
                mjd2 += 65536;//↑の計算は95年の引数で100年に戻すため
            }
            while (year < now - 100);
            return new DateTime(year, month, day);
        }


        private static int bcd2int(byte b)
        {
            // Two BCD digits in one byte; 0x59 gives 59.
            return (((b >> 4) & 0x0F) * 10) + (b & 0x0F);
        }

        private static UInt32 date2mjd(DateTime date)
        {
            // The inverse conversion. The result is cast to 32 bits but stored in a 2-byte field,
            // so only the low 16 bits survive.
            // January and February count as months 13 and 14 of the previous year.
            int year = (date.Month <= 2) ? date.Year - 1 : date.Year;
            int month = (date.Month <= 2) ? date.Month + 12 : date.Month;
            // Counts days using 365.25 days a year plus the Gregorian century corrections and
            // about 30.59 days a month, then subtracts a fixed offset to give the MJD.
            return (UInt32)((int)(365.25 * year) + year / 400 - year / 100 + (int)(30.59 * (month - 2)) + date.Day - 678912);
        }

        static private byte int2BCD(int i)
        {
            // Puts the tens digit in the high nibble and the units digit in the low nibble, so 7
            // becomes 0x07; this holds only for values 0 to 99.
            return (byte)((((byte)(i / 10)) << 4) + (byte)(i % 10));
        }
        #endregion

    }
}
