/*
 * Static helpers that read and rewrite fields of one transport stream packet at offset start in a
 * larger buffer: header bits, PCR, PES PTS and DTS, TOT and TDT time, and packet boundaries. The
 * rewriters scale times around base_pcr by play_speed, pull them earlier by minus_pcr, and write
 * the new bits back in place. A PCR is kept as its 33-bit base shifted left 9, with the 9-bit
 * extension in the low bits, so PTS code shifts base_pcr right 9 before comparing. The field
 * readers assume start is a packet start and mostly do not check buffer bounds.
 */
using System;
using System.Windows.Forms;

namespace tsfile2u
{
	/// <summary>
	/// TSパケット処理
	/// </summary>
	internal class TsPacket
	{
		/// <summary>
		/// 規定のPID
		/// </summary>
		internal enum PID : int
		{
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
		/// PCRをlongで取得する
		/// 正常に取得できなかった場合は取得できなかった理由を含む負の値を返す
		/// </summary>
		internal static long getPcrtime(byte[] buff, int start)
		{
			// Returns -2 for a transport error and -1 when discontinuity_indicator is set. Returns
			// 0 when there is no adaptation field, its length is outside 1 to 183, the PCR flag is
			// clear, or the buffer ends before byte 11. Any other value is the PCR.
			if( isError(buff, start) ){
				return -2;
			}
			isScramble(buff, start);
			if( (getAdaptationFieldControl(buff, start)&0x2) == 0 ){
				return 0;
			}
			else{
				int adaptationFieldSize = getAdaptationFieldSize(buff, start);				
				// The length byte plus the field must fit in the 184 bytes after the header, and a
				// zero-length field has no flags byte.
				if( adaptationFieldSize <= 0 || 183 < adaptationFieldSize ){
					//不正値
					return 0;
				}
				
				int PCR_flag = (buff[start+5] >> 4) & 0x1;
				if( PCR_flag == 0 ){
					//PCRが存在しない
					return 0;
				}
				
				int discontinuity_indicator = (buff[start+5] >> 7) & 0x1;
				if( discontinuity_indicator > 0 ){
					//PCR計算不可
					return -1;
				}
				if( start+11 >= buff.Length ){
					return 0;
				}
				
				// Bytes 6 to 9 and the top bit of byte 10 form the 33-bit base. After shifting it
				// up 9, bit 0 of byte 10 and all of byte 11 fill the extension, so the result is
				// base * 512 + extension.
				long pcr = 0;
				pcr		 = buff[start+6];
				pcr		 =(pcr<<8) + buff[start+7];				
				pcr		 =(pcr<<8) + buff[start+8];				
				pcr		 =(pcr<<8) + buff[start+9];				
				pcr		<<= 1;				
				pcr		+= (uint)(buff[start+10] & 0x80) >> 7;				
				pcr		<<= 9;				
				pcr		+= (uint)(buff[start+10] & 0x01) << 8;				
				pcr		+= buff[start+11];
				return pcr;
			}
		}
		
		/// <summary>
		/// PCRを再生速度によって変更する
		/// </summary>
		internal static long getPcrtimeWithReWrite(byte[] buff, int start, long base_pcr, double play_speed, long minus_pcr)
		{
			// The PCR and any error code pass through unchanged when no base is set or no scaling
			// is asked. Otherwise the new value is base_pcr - minus_pcr + (received - base_pcr) /
			// play_speed, masked to 42 bits. For base 1000, minus 0, speed 2 and received 3000,
			// that gives 2000.
			long recieved_pcr = getPcrtime(buff, start);
			if( base_pcr == 0 || (play_speed == 1 && minus_pcr == 0) ){
				//再生速度補正必要なし
				return recieved_pcr;
			}
			
			if( recieved_pcr <= 0 ){
				//PCRが取得できなかった
				return recieved_pcr;
			}

			long rewrited_pcr = ((long)(base_pcr - minus_pcr + (recieved_pcr - base_pcr) / play_speed)) & 0x3ffffffffff;

			//再生速度補正してPCR値を書き換え
			long _wk_pcr = rewrited_pcr;
			// Write-back goes from the lowest bits up: first the 9 extension bits, then the base's
			// lowest bit into bit 7 of byte 10, then the remaining 32 bits into bytes 9 to 6. The
			// masks keep the other six bits of byte 10 unchanged.
			buff[start+11] = (byte)(_wk_pcr &	0xff          );

			buff[start+10] &= unchecked((byte)~0x1);
			buff[start+10] |= (byte)((_wk_pcr >> 8) & 0x1);
			_wk_pcr >>= 9;
			
			buff[start+10] &= unchecked((byte)~0x80);
			buff[start+10] |= (byte)((_wk_pcr & 0x1) << 7);
			_wk_pcr >>= 1;
			
			buff[start+9] = (byte)(_wk_pcr & 0xff);
			_wk_pcr >>= 8;

			buff[start+8] = (byte)(_wk_pcr & 0xff);
			_wk_pcr >>= 8;

			buff[start+7] = (byte)(_wk_pcr & 0xff);
			_wk_pcr >>= 8;

			buff[start+6] = (byte)(_wk_pcr & 0xff);

			return rewrited_pcr;
		}
		
		/// <summary>
		/// Drops the extension bits and masks the base difference to 33 bits, so a wrap of pcr_to
		/// past zero still gives a positive span. The 90 kHz ticks are then divided by 90. A raw
		/// difference of 46080000 is 90000 ticks, which gives 1000.
		/// </summary>
		internal static long pcr2msec(long pcr_from, long pcr_to)
		{
			return	(((((pcr_to - pcr_from) >> 9) & 0x1ffffffff) / 90));
		}
		
		internal static long pcrAddMsec(long pcr_from, long msec)
		{
			// Builds a 90 kHz base count from the milliseconds and moves it above the 9 extension
			// bits. The + binds before &, so the sum is masked to 42 bits.
			return	(pcr_from + ((msec * 90) << 9) & 0x3ffffffffff);
		}
		
		/// <summary>
		///	Packet ます内に存在するPES header Optional Fieldの
		/// dtsを返す（pts_dts_flag=１） or ptsを返す（pts_dts_flag=2）
		/// 又はPESを発見できなかった(PES headerがなかった）場合は０を返す
		/// </summary>
		internal static long getPtsDtsTime(byte[] buff, int start, int pts_dts_flag)
		{
			// pts_dts_flag is a bit mask: bit 1 asks for the DTS and bit 2 for the PTS. With both
			// bits set, the DTS is used if it has its prefix and the PTS otherwise. Returns -2 for
			// a transport error. Returns 0 for a scrambled packet, no payload, a payload not
			// starting with 00 00 01, or no matching stamp.
			if( isError(buff, start) ){
				return -2;
			}
			else if( isScramble(buff, start) ){
				return 0;
			}
			else if( (getAdaptationFieldControl(buff, start)&0x1) == 0 ){
				return 0;
			}
			else{
				int adaptationFieldSize = getAdaptationFieldSize(buff, start);				
				// Byte 4 is the adaptation field length only when the packet has one.
				if( (getAdaptationFieldControl(buff, start)&0x2) > 0 && (adaptationFieldSize <= 0 || 183 < adaptationFieldSize) ){
					//不正値
					return 0;
				}
				
				// Skips the length byte, the field and the 4-byte header. With a field length of
				// 7, the PES header starts at start + 12.
				if( (getAdaptationFieldControl(buff, start)&0x2) > 0 ){
					start++;
					start += adaptationFieldSize;
				}
				start += 4;			

				if(	buff[start+0] == 0x00 &&
					buff[start+1] == 0x00 &&
					buff[start+2] == 0x01 )
				{
					// The top two bits of PES byte 7 hold PTS_DTS_flags. The PTS starts at byte 9,
					// and when the flags are 3 the DTS starts at byte 14. Each stamp has a 4-bit
					// prefix, which is checked below.
					int PTS_DTS_flags = (buff[start+7] >> 6);
					if( PTS_DTS_flags == 3 && (pts_dts_flag & 1) != 0 ){
						//pts_dts_flag=1は必ずPTS_DTS_flags=2 or 3として
						start += 14;
						if( (buff[start+0] >> 4) != 1 ){
							if( (pts_dts_flag & 2) != 0 ){
								//DTSの印が無いので、+9のPTSを返す
								pts_dts_flag = 2;
								start -= 5;
							}else{
								return 0;
							}
						}
					}
					// Both present, only bit 2 asked: the PTS at byte 9.
					else if( PTS_DTS_flags == 3 && (pts_dts_flag & 2) != 0 ){
						start += 9;
					}
					else if( PTS_DTS_flags == 2 ){
						start += 9;
						if( (buff[start+0] >> 4) != 2 ){
							return 0;
						}
						if( (pts_dts_flag & 2) == 0 ){
							return 0;
						}
					}
					else{
						// No timestamp in this header.
						return 0;
					}
					
					return getPtsDtsFromBytePosition(buff, start);
				}
			}
			return 0;
		}
	
		/// <summary>
		/// 指定された位置からpts/dtsの３３bitを返す
		/// </summary>
		private static long getPtsDtsFromBytePosition(byte[] buff, int pts_start)
		{
			// Joins 33 bits that marker bits split over five bytes. Three bits from byte 0, 8 from
			// byte 1 and 7 from byte 2 form the upper 18 bits, which are shifted up 15. Byte 3 and
			// 7 bits of byte 4 form the lower 15.
			return (
				 ((long)(uint)(
				   (buff[pts_start+0]         & 0xE) << 14 |
				   (buff[pts_start+1] & 0xFF)        <<  7 |
				   (buff[pts_start+2] & 0xFF) >>      1
				 ) << 15)
				| (uint)(
				  (buff[pts_start+3] & 0xFF) <<  7 |
				  (buff[pts_start+4] & 0xFF) >>   1
				)
			);
		}

		/// <summary>
		/// 指定された位置のpts/dtsを再生速度補正して書き換え、書き換え前の３３bitを返す
		/// </summary>
		private static long ReWritePtsDtsFromBytePosition(byte[] buff, int pts_start, long base_pcr, double play_speed, long minus_pcr)
		{
			// base_pcr and minus_pcr arrive in PCR layout and are shifted right 9 to become 90 kHz
			// ticks. With base 512000 (1000 ticks), minus 0, speed 2 and a stamp of 3000, the new
			// stamp is 2000. The write keeps byte 0's prefix nibble and sets every marker bit to
			// 1.
			long	sr = getPtsDtsFromBytePosition(buff, pts_start);

			//再生速度補正し、正規化し、PTS33bit
			base_pcr >>= 9;
			minus_pcr >>= 9;
			long	new_sr = (base_pcr - minus_pcr + (long)((sr - base_pcr) / play_speed)) & 0x1ffffffff;
			
			buff[pts_start+0]  = (byte)(buff[pts_start+0] & 0xF0 | (new_sr >>   29)             & 0xE  | 1);
			buff[pts_start+1]  = (byte)((new_sr >>   22) & 0xFF);
			buff[pts_start+2]  = (byte)((new_sr >>   14) & 0xFE | 1);
			buff[pts_start+3]  = (byte)((new_sr >>    7) & 0xFF);
			buff[pts_start+4]  = (byte)((new_sr <<    1) & 0xFE | 1);

			return sr;
		}

		/// <summary>
		/// Packet ます内に存在するPES header Optional Fieldの
		/// ptsを再生速度補正して書き換える（pts_dts_flag=１） or dtsを再生速度補正して書き換える（pts_dts_flag=2）
		/// 又はPESを発見できなかった(PES headerがなかった）場合、再生速度補正する必要がない場合は０を返す
		/// </summary>
		internal static long RewritePtsDtsTime(byte[] buff, int start, long base_pcr, double play_speed, long minus_pcr)
		{
			// Only packets with payload_unit_start_indicator set and a PES start code are
			// rewritten. The DTS at byte 14 is rewritten before the PTS at byte 9, so when both
			// are rewritten the PTS's old value is returned. A stamp with a mismatched prefix is
			// left alone, and 0 is returned if nothing was rewritten.
			if( base_pcr == 0 || (play_speed == 1 && minus_pcr == 0) ){
				//再生速度補正必要なし
				return 0;
			}

			if( isError(buff, start) ){
				return -2;
			}
			else if( isScramble(buff, start) ){
				return 0;
			}
			else if( (getAdaptationFieldControl(buff, start)&0x1) == 0 ){
				//PESでない
				return 0;
			}
			else if( !getPayloadUnitStartIndicator(buff, start) ){
				return 0;
			}
			else{
				int adaptationFieldSize = getAdaptationFieldSize(buff, start);
								
				if( adaptationFieldSize < 0 || 183 < adaptationFieldSize ){
					//不正値
					return 0;
				}

				if( (getAdaptationFieldControl(buff, start)&0x2) > 0 ){
					start++;
					start += adaptationFieldSize;
				}

				start += 4;
				if( buff[start+0] == 0x00 &&
					buff[start+1] == 0x00 &&
					buff[start+2] == 0x01 )
				{
					long rewrite_pts_dts = 0;
					int PTS_DTS_flags = (buff[start+7] >> 6);
					if( PTS_DTS_flags == 3 ){
						if((buff[start+14] >> 4) == 1){
							rewrite_pts_dts = ReWritePtsDtsFromBytePosition(buff, start+14, base_pcr, play_speed, minus_pcr);
						}
						if((buff[start+ 9] >> 4) == 3){
							rewrite_pts_dts = ReWritePtsDtsFromBytePosition(buff, start+ 9, base_pcr, play_speed, minus_pcr);
						}
					}
					else if( PTS_DTS_flags == 2 ){
						if((buff[start+9] >> 4) == 2){
							rewrite_pts_dts = ReWritePtsDtsFromBytePosition(buff, start+9, base_pcr, play_speed, minus_pcr);
						}
					}
					return rewrite_pts_dts;
				}
			}
			return 0;
		}

		/// <summary>
		/// TSパケットのpidを返す
		/// </summary>
		internal static int getPid(byte[] buff, int start)
		{
			// The 13-bit PID comes from the low 5 bits of byte 1 and all of byte 2, so bytes 0x41
			// 0x00 give 0x100.
			return ((buff[start+1] & 0x1f) << 8) + buff[start+2];
		}
		
		/// <summary>
		/// TSパケットのadaptation_field_controlを返す
		/// </summary>
		internal static int getAdaptationFieldControl(byte[] buff, int start)
		{
			// 1 means payload only, 2 means adaptation field only, and 3 means both. Callers test
			// bit 2 for the field and bit 1 for the payload.
			return (buff[start+3] >> 4) & 0x3;
		}
		
		/// <summary>
		/// TSパケットのadaptation_field_sizeを返す
		/// </summary>
		internal static int getAdaptationFieldSize(byte[] buff, int start)
		{
			// This byte is the field length only when the control has bit 2 set; otherwise it is a
			// payload byte.
			return buff[start+4];
		}
		
		/// <summary>
		/// TSパケットにトランスポートエラーが存在するか
		/// </summary>
		internal static bool isError(byte[] buff, int start)
		{
			return ((buff[start+1] >> 7) & 0x1) > 0;
		}
		
		/// <summary>
		/// TSパケットが暗号化または停止されているか
		/// </summary>
		internal static bool isScramble(byte[] buff, int start)
		{
			return ((buff[start+3] >> 6) & 0x3) > 0;
		}

		/// <summary>
		/// TSパケットにpayload_unit_start_indicatorが存在するか
		/// </summary>
		internal static bool getPayloadUnitStartIndicator(byte[] buff, int start)
		{
			return ((buff[start+1] >> 6) & 0x1) > 0;
		}

		/// <summary>
		/// TSパケットのセクション開始位置を返す
		/// </summary>
		internal static int getSectionStartIndex(byte[] data, int start)
		{
			// Returns the first payload byte after the header and the adaptation field. For a
			// section this is the pointer field, which is not skipped here.
			int _start = start + 4;	//4 = TsPacket.HEADER_SIZE
			if( (getAdaptationFieldControl(data, start)&0x2) > 0 ){
				_start += data[_start] + 1;
			}
			return _start;
		}
		
		internal enum MPEG2StreamType : int
		{ 
			/// BDA BDA_UNITIALIZED_MPEG2STREAMTYPE (-1)
			BDA_UNITIALIZED_MPEG2STREAMTYPE = -1,
			Reserved1 = 0,
			/// ISO/IEC TR 11172-2 Video
			ISO_IEC_11172_2_VIDEO = 1,
			/// ISO/IEC 13818-2 Video
			ISO_IEC_13818_2_VIDEO = 2,
			/// ISO/IEC 11172-3 Audio
			ISO_IEC_11172_3_AUDIO = 3,
			/// ISO/IEC 13818-3 Audio
			ISO_IEC_13818_3_AUDIO = 4,
			/// ISO/IEC 13818-1 Private Section
			ISO_IEC_13818_1_PRIVATE_SECTION = 5,
			/// ISO/IEC 13818-1 Private PES
			ISO_IEC_13818_1_PES = 6,
			/// ISO/IEC 13522 MHEG
			ISO_IEC_13522_MHEG = 7,
			/// ISO/IEC 13818-1 ANNEX A - DSM CC
			ANNEX_A_DSM_CC = 8,
			/// ITU-T Rec. H.222.1
			ITU_T_REC_H_222_1 = 9,
			/// ISO/IEC 13818-6 Type A
			ISO_IEC_13818_6_TYPE_A = 10,
			/// ISO/IEC 13818-6 Type B
			ISO_IEC_13818_6_TYPE_B = 11,
			/// ISO/IEC 13818-6 Type C
			ISO_IEC_13818_6_TYPE_C = 12,
			/// ISO/IEC 13818-6 Type D
			ISO_IEC_13818_6_TYPE_D = 13,
			/// ISO/IEC 13818-1 auxiliary
			ISO_IEC_13818_1_AUXILIARY = 14,
			/// ISO/IEC 13818-1 reserved
			ISO_IEC_13818_1_RESERVED = 15,
			/// User Private  (16 - 127)
			USER_PRIVATE = 16,
		}

		public enum PacketType{
			PAT,
			PMT,
			PCR,
			EIT,
			TOT,
			NULL,
			ETC,
		}

		/// <summary>
		/// PIDが1SegPMT_PIDかどうか
		/// </summary>
		internal static bool is1SegPmtPid(int pid)
		{
			// Covers eight PIDs, 0x1FC8 to 0x1FCF inclusive.
			return (0x1FC8<=pid && pid<=0x1FCF);
		}

		/// <summary>
		/// 指定された位置がパケットの区切りを正しく認識しているかを返す
		/// </summary>
		internal static bool isSync(byte[] buff, int start, int tail, int packet_size, int check_count)
		{
			// Checks the next check_count packet positions after a 0x47 at start, stopping once a
			// packet would pass tail. At the first position without 0x47, the next 512 bytes up to
			// tail are searched. Any 0x47 found there means start is out of step; if none is
			// found, start is accepted. With size 188 and 3 checks, the positions tested are +188,
			// +376 and +564.
			if( buff[start] == 0x47 ){
				//1Packet飛ばしたところに0x47がない、
				//又は同期がとれない場合は何個かは0x47以外になりうることを考慮しそれ以降に
				//次の0x47が存在した場合に限り同期ズレしていると判断
				for(int i = 1;i <= check_count;i++){
					int idx = start + packet_size * i;
					if( tail < idx + packet_size ){
						break;
					}
					if( buff[idx] != 0x47 ){
						for(int j = idx;j < Math.Min(idx + 512, tail);j++){
							if( buff[j] == 0x47 ){
								return false;
							}
						}
						break;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 同期のとれるstart位置以降の位置を返す
		/// </summary>
		internal static int syncPacket(byte[] buff, int start, int tail, int packet_size, bool debug_sync_error)
		{
			// Returns the first offset from start that passes isSync with three checks and has no
			// transport error, or -1.
			for(int tmpStart = start; tmpStart < tail;tmpStart++){
				if( isSync(buff, tmpStart, tail, packet_size, 3) ){
					if( !isError(buff, tmpStart) ){
						return tmpStart;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// 後ろから前に向かって同期のとれるstart位置以降の位置を返す
		/// </summary>
		internal static int syncPacketReverse(byte[] buff, int start, int top, int packet_size)
		{
			// Scans backward from start down to top and tests sync against the whole buffer, not
			// against a tail.
			for(int tmpStart = start;tmpStart >= top;tmpStart--){
				if( buff[tmpStart] != 0x47 ){
					continue;
				}
				if( isSync(buff, tmpStart, buff.Length, packet_size, 3) ){
					if( !isError(buff, tmpStart) ){
						return tmpStart;
					}
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Tries each 0x47 between start and index 320 as a packet start. For every size from 320
		/// down to 188, it counts the run of 0x47 bytes at that stride, stopping at the first gap;
		/// error packets add nothing, and reaching the buffer end adds 3. A size replaces the
		/// current best only with a strictly higher count. The result is returned after the third
		/// candidate start, or -1 if no 0x47 is found.
		/// </summary>
		internal static int analyzePacketSize(byte[] buff, int start)
		{
			//Packet Size解析
			int MAX_PACKET_SIZE = 320;//マジックナンバー
			int [] cntPacketSize = new int[MAX_PACKET_SIZE-188+1];
			int iMaxPacketSize = -1;
			int cntDenger = 0;
			for(int tmpStart = start;tmpStart < Math.Min(buff.Length, MAX_PACKET_SIZE);tmpStart++){
				if(buff[tmpStart] == 0x47){
					//Packet Size解析する必要があるかどうか
					const int USE_SYNC_COUNT = 10;
					for(int j = MAX_PACKET_SIZE;j >= 188;j--){
						//over under どちらになっても対処できない場合
						int continuePacketCount = 0;
						// Larger sizes are probed more times: 10 strides at 188, 14 at 192 and 142
						// at 320.
						for(int k = 1;k <= j - 188 + USE_SYNC_COUNT;k++){
							int syncIdx = tmpStart + j * k;
							if( buff.Length <= syncIdx ){
								continuePacketCount += 3;
								break;
							}
							else if( buff[syncIdx] != 0x47 ){
								break;
							}
							else{
								if( !isError(buff, syncIdx) ){
									continuePacketCount++;
								}
							}
						}
						if( continuePacketCount > 0 ){
							cntPacketSize[j-188] = continuePacketCount;
							if( iMaxPacketSize < 0 || cntPacketSize[iMaxPacketSize - 188] < continuePacketCount ){
								iMaxPacketSize = j;
								cntPacketSize[iMaxPacketSize - 188] = continuePacketCount;
							}
						}
					}
					cntDenger++;
					if( cntDenger >= 3 ){
						return iMaxPacketSize;
					}
				}
			}
			return iMaxPacketSize;
		}
		
		/// <summary>
		/// 指定された位置のTOTから日時を返す
		/// </summary>
		internal static bool getTotDatetime(byte[] buff, int start, out DateTime tot_datetime)
		{
			// Returns false with DateTime(0) for an error or scrambled packet. The code reads the
			// MJD at offsets 4 and 5 and the BCD time at 6 to 8. This fits a pointer byte, a table
			// id and two length bytes before them; the table id is not checked.
			if( isError(buff, start) ){
				tot_datetime = new DateTime(0);
				return false;
			}
			else if( isScramble(buff, start) ){
				tot_datetime = new DateTime(0);
				return false;
			}
			
			int start_index = TsPacket.getSectionStartIndex(buff, start);
			
			//pid = 20
			//table_id = 115

			long mjd = (((uint)buff[start_index+4] << 8) + buff[start_index+5]);
			tot_datetime = mjd2date((uint)mjd);
			tot_datetime = tot_datetime.AddHours	(bcd2int(buff[start_index+6]));
			tot_datetime = tot_datetime.AddMinutes	(bcd2int(buff[start_index+7]));
			tot_datetime = tot_datetime.AddSeconds	(bcd2int(buff[start_index+8]));

			return true;
		}
		
		/// <summary>
		/// Skips a zero pointer byte, then accepts table id 0x73, which has a CRC, or 0x70, which
		/// has none. Any other id returns false and leaves the buffer unchanged. The low 16 bits of
		/// the MJD go big-endian after the id and its two length bytes, followed by BCD hour,
		/// minute and second.
		/// </summary>
		internal static bool RewriteTOT(byte[] buff, int start, DateTime date)
		{
			if( isError(buff, start) ){
				return false;
			}
			else if( isScramble(buff, start) ){
				return false;
			}
			
			int start_index = TsPacket.getSectionStartIndex(buff, start);

			bool with_crc = false;
			if( buff[start_index] == 0x00 ){
				start_index++;
			}
			switch(buff[start_index])
			{
				case 0x73:	with_crc = true; break;
				case 0x70:	break;
				default: return false;
			}


			int rewrite_index = start_index+3;
			uint 	mjd = TsPacket.date2mjd(date);
			buff[rewrite_index+0] = (byte)((mjd >> 8));
			buff[rewrite_index+1] = (byte)(mjd&0xFF);
			buff[rewrite_index+2] = TsPacket.int2BCD(date.Hour);
			buff[rewrite_index+3] = TsPacket.int2BCD(date.Minute);
			buff[rewrite_index+4] = TsPacket.int2BCD(date.Second);
			if( with_crc ){
				// The CRC starts 10 bytes plus the 12-bit length read here past the table id. With
				// a length of 6, it goes at start_index + 16 and is written big-endian.
				int section_length			= ((buff[rewrite_index+5]&0xF) << 8) + (buff[rewrite_index+6]);
				int crc_start_index			= 3 + 7 + section_length;	// 3 -> section_length位置, 7 -> TOTセクション基本長
				uint crc					= CommonMethod.crc32(buff, start_index, crc_start_index);
				buff[start_index+crc_start_index+0] = (byte)((crc>>24)&0xFF);
				buff[start_index+crc_start_index+1] = (byte)((crc>>16)&0xFF);
				buff[start_index+crc_start_index+2] = (byte)((crc>> 8)&0xFF);
				buff[start_index+crc_start_index+3] = (byte)((crc>> 0)&0xFF);
			}
			return true;
		}

		/// <summary>
		/// Turns an MJD into a date using truncating arithmetic. A month0 of 14 or 15 sets k to 1,
		/// so month0 14 gives month 1 of the next year. The loop adds 65536, one wrap of the 16-bit
		/// field, while the year is more than 100 years before the current one.
		/// </summary>
		private static DateTime mjd2date(uint mjd){
			long yy=mjd; int year=0; int month=0; int day=0;int k=0;
			int year_last = DateTime.Now.Year;
			do{
				k = 0;
				int year0 =(int)((yy-15078.2)/365.25);
				int month0=(int)((yy-14956.1-(int)(year0*365.25))/30.6001);
				day   =(int)((yy-14956) -(int)(year0*365.25)-(int)(month0*30.6001));
				if( month0==14 || month0==15 ){
					k=1;
				}
				year =year0+k;
				month =month0-1-k*12;
				year+=1900;
				yy += 65536;
			}while( year < year_last - 100 );
			return new DateTime(year, month, day);
		}
		
		/// <summary>
		/// Reads two BCD digits, so 0x59 gives 59.
		/// </summary>
		private static int bcd2int(byte b){
			return (b>>4)*10 + (b&0xf);
		}
		private static uint date2mjd(DateTime date){
			// January and February count as months 13 and 14 of the previous year.
			int year = (date.Month <= 2) ? date.Year - 1 : date.Year;
			int month = (date.Month <= 2) ? date.Month + 12 : date.Month;
			// Builds a day count from truncated products with the year/400 - year/100 correction.
			// RewriteTOT stores only its low 16 bits.
			return (uint)((int)(365.25 * year) + year / 400 - year / 100 + (int)(30.59 * (month - 2)) + date.Day - 678912);
		}

		/// <summary>
		/// The inverse of bcd2int for 0 to 99, so 45 gives 0x45.
		/// </summary>
		private static byte int2BCD(int i){
			return (byte)(((byte)(i/10)<<4) + (byte)(i%10));
		}
	}
}
