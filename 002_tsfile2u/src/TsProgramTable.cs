/*
 * Tracks the PAT and PMTs of an MPEG transport stream so each packet can be classified by PID, and
 * builds substitute PAT and PMT packets for a chosen service. push sends a PAT packet to
 * analyzePat, which files a TsPMT for each listed service. It sends a PMT packet to TsPMT.push,
 * which parses its section and files itself again. Both paths keep the two indexes, by service id
 * and by PID, in step through addPmt and removePmt. createFakePacket then writes a PAT followed by
 * the stored PMT packets, each padded to the caller's packet size. That PAT is either the last one
 * received or one generated through rewritePAT.
 */
using System;
using System.IO;
using System.Collections;

namespace tsfile2u {
	class TsProgramTable {
		private TsSection pat_section;
		private int pat_change_count;
		private int pmt_change_count;
		private Hashtable pmt4service;
		/// <summary>
		/// Maps a PID to a Hashtable of service id to TsPMT, because one PCR or elementary PID can
		/// belong to several services.
		/// </summary>
		private Hashtable pmt4pid;

		/// <summary>
		/// Both buffers start as all 0xFF, so a first byte other than the 0x47 sync byte means
		/// nothing is stored yet. Only 188 bytes are filled. The extra length lets createFakePacket
		/// copy a packet_size above 188 from last_pat_packet with the tail read as 0xFF.
		/// </summary>
		private byte[] last_pat_packet;
		private byte[] last_create_packet;
		/// <summary>
		/// Continuity counter for generated PAT packets; only its low 4 bits reach the packet.
		/// </summary>
		private byte fake_cc;

		internal int PatChangeCount { get { return pat_change_count; } }
		internal int PmtChangeCount { get { return pmt_change_count; } }
		internal Hashtable ServiceList { get { return pmt4service; } }

		public TsProgramTable() {
			this.pat_section = new TsSection((int)TsPacket.PID.PAT);
			this.pmt4service = new Hashtable();
			this.pmt4pid = new Hashtable();

			last_pat_packet = new byte[320];
			last_create_packet = new byte[320];
			for(int i = 0; i < last_pat_packet.Length; i++) {
				last_pat_packet[i] = 0xff;
				last_create_packet[i] = 0xff;
			}
		}

		//パケット処理
		internal TsPacket.PacketType push(byte[] data, int start) {
			int pid = TsPacket.getPid(data, start);
			TsPMT pmt;
			switch((TsPacket.PID)pid) {
				case TsPacket.PID.PAT	://PAT
					analyzePat(data, start, this);
					return TsPacket.PacketType.PAT;
				case TsPacket.PID.EIT0:
				case TsPacket.PID.EIT1:
				case TsPacket.PID.EIT2:
					return TsPacket.PacketType.EIT;
				case TsPacket.PID.TOT:
					return TsPacket.PacketType.TOT;
				case TsPacket.PID.CAT:
				case TsPacket.PID.NIT:
				case TsPacket.PID.SDT:
				case TsPacket.PID.RST:
				case TsPacket.PID.DCT:
				case TsPacket.PID.DIT:
				case TsPacket.PID.SIT:
				case TsPacket.PID.ERT:
				case TsPacket.PID.PCAT:
				case TsPacket.PID.SDTT:
				case TsPacket.PID.BIT:
				case TsPacket.PID.NBIT:
				case TsPacket.PID.SDTT2:
				case TsPacket.PID.H_CDT:
				case TsPacket.PID.MULTI_FRAME:
					return TsPacket.PacketType.ETC;
				case TsPacket.PID.NULL	://NULL
					return TsPacket.PacketType.NULL;
				default	:
					//PMT
					pmt = getPmt(pid);
					//1SegPMT
					if(pmt == null && TsPacket.is1SegPmtPid(pid)) {
						pmt = new TsPMT(-1, pid);
					}
	
					if(pmt != null) {
						int service_id = pmt.ServiceId;
						// The lookup can return a PMT for which pid is its PCR or a stream PID.
						// Only a match on PmtPid is parsed as a PMT.
						if(pmt.PmtPid == pid) {
							//PMT
							if(pmt.push(data, start, this))pmt_change_count++;
							// When parsing changed the service id (for example -1 becoming the
							// table id extension), the PMT is filed again under the new id.
							if(service_id != pmt.ServiceId) {
								removePmt(pmt);
								addPmt(pmt);
							}
							return TsPacket.PacketType.PMT;
						} else if(pmt.PcrPid == pid) {
							//PCR
							return TsPacket.PacketType.PCR;
						}
					}
	
					// Elementary stream packets and PIDs no PMT claims end up here.
					return TsPacket.PacketType.ETC;
			}
		}

		/*-----------------------------------------------
		 * PAT
		-----------------------------------------------*/
		private void analyzePat(byte[] buff, int start, TsProgramTable parent) {
			if(TsPacket.getPid(buff, start) != (int)TsPacket.PID.PAT)return;//PATパケットじゃなければ何もしない
			lock(this) {
				//最後に処理した最後のPATパケットを保存（途中でストリームが変わったときのダミーPAT用）
				Array.Copy(buff, start, last_pat_packet, 0, 188);
	
				pat_section.put(buff, start);
				// When the section's ChangeCount equals the last one seen, this returns without
				// touching the PMT set.
				if(pat_section.ChangeCount == pat_change_count)return;
				pat_change_count = pat_section.ChangeCount;
				// A PAT change also counts as a PMT change for PmtChangeCount readers.
				pmt_change_count++;
				//4回以上PATに登場しなかったPMTを削除
				ArrayList removeList = new ArrayList();
				foreach(TsPMT removePmt in pmt4service.Values) {
					removePmt.no_pat_count++;
					// The count rises on every changed PAT and is reset below for services still
					// listed. A PMT missing from four changed PATs in a row reaches 4 and is
					// removed. Entries with service id -1 go on any change.
					if(removePmt.no_pat_count > 3 || removePmt.ServiceId == -1) {
						removeList.Add(removePmt);
					}
				}
				// Removal runs over a separate list because removePmt alters pmt4service, which
				// cannot change while its Values are enumerated.
				foreach(TsPMT removePmt in removeList.ToArray()) {
					parent.removePmt(removePmt);
				}
	
				//PATを処理
				byte[] pat = pat_section.getData();
				// The section data is read as 4-byte entries: a 16-bit program number, then a
				// 13-bit PID under 3 reserved bits. Example: 00 01 E1 00 gives service 1 with PMT
				// PID 0x100. Program number 0 is skipped.
				for(int i = 0; i <= pat.Length - 4; i += 4) {
					int service_id = (pat[i] << 8 | pat[i + 1]);
					if(service_id > 0) {
						int pid = ((pat[i + 2] & 0x1f) << 8 | pat[i + 3]);
	
						TsPMT pmt = getPmt(pid);
						//サーチしていたPMTと異なったら新規登録
						if(pmt == null || pmt.ServiceId != service_id) {
							pmt = new TsPMT(service_id, pid);
						}
						addPmt(pmt);
						pmt.no_pat_count = 0;
					}
				}
			}
		}

		/// <summary>
		/// getPmt returns just one of the PMTs filed under pid, and true means that one names pid
		/// as its PCR PID.
		/// </summary>
		internal bool isPcrPid(int pid) {
			TsPMT pmt = getPmt(pid);
			if(pmt == null || pmt.PcrPid != pid)return false;
			return true;
		}
		/*-----------------------------------------------
		 * Fake
		-----------------------------------------------*/
		internal byte[] createFakePacket(int service_id, int packet_size, bool only_pat) {
			byte[] fake = null;
			MemoryStream mem = new MemoryStream();
			//サービス指定もワンセグも無く、最後のPATパケットがある場合はそれをそのまま使う
			TsPMT pmt4service_1seg = getPmt4Service(-1);
			// A generated PAT is used when a service was asked for, when a 1Seg PMT exists, or
			// when no real PAT is stored. Otherwise fake stays null and the last real PAT is
			// copied as it is.
			if(service_id != 0 || pmt4service_1seg != null || last_pat_packet[0] != 0x47) {
				//ワンセグが無い場合は指定サービス
				if(pmt4service_1seg == null) {
					pmt4service_1seg = getPmt4Service(service_id);
				}
				//対象サービスがあれば
				if(pmt4service_1seg != null) {
					//トランスポートストリーム全体並べたPATを作る
					if(service_id == 0)fake = createFakePatPacket();
					//対象サービスだけPATを作る
					else fake = createFakePatPacket(pmt4service_1seg);

					mem.Write(fake, 0, fake.Length);
					for(int i = fake.Length; i < packet_size; i++) {
						mem.WriteByte(0xff);
					}
				}
			}

			// With no matching service, the stored PAT bytes are written, and these are all 0xFF
			// if no PAT has arrived.
			if(fake == null) {
				mem.Write(last_pat_packet, 0, packet_size);
			}

			if(!only_pat) {
				foreach(TsPMT pmt in pmt4service.Values) {
					// && binds tighter than ||. For service_id 0 every PMT is written; otherwise
					// only the PMT whose service id matches the chosen one, the 1Seg PMT or the
					// requested service.
					if(service_id == 0 || pmt4service_1seg != null && pmt4service_1seg.ServiceId == pmt.ServiceId) {
						for(int i = 0; i < TsPMT.MAX_PMT_PACKET_COUNT; i++) {
							// Only PMT packet slots that hold a sync byte are written out. Slots
							// cleared to zero are skipped. Each is padded with 0xFF up to packet_size.
							if(pmt.last_packet[(i * 188)] == 0x47) {
								mem.Write(pmt.last_packet, i * 188, 188);
								for(int j = 188; j < packet_size; j++) {
									mem.WriteByte(0xff);
								}
							}
						}
					}
				}
			}

			return mem.ToArray();
		}

		private byte[] createFakePatPacket() {
			TsPMT[] array = new TsPMT[pmt4service.Count];
			pmt4service.Values.CopyTo(array, 0);
			return createFakePatPacket(array);
		}

		private byte[] createFakePatPacket(TsPMT pmt) {
			TsPMT[] array = new TsPMT[1]{pmt};
			return createFakePatPacket(array);
		}

		private byte[] createFakePatPacket(TsPMT[] pmt_list) {
			fake_cc++;
			byte[] buff = new byte[188];

			for(int i = 0; i < 12; i++) {
				buff[i] = 0;
			}
			for(int i = 12; i < 188; i++) {
				buff[i] = 0xff;
			}
			// Sync byte 0x47 with payload_unit_start set and PID 0. Byte 3 holds
			// adaptation_field_control 01 (payload only) and the counter in its low nibble.
			buff[0] = 0x47;
			buff[1] |= 0x40;
			buff[3] = (byte)(0x10 | (fake_cc & 0x0F));

			int start_index = TsPacket.getSectionStartIndex(buff, 0);
			// With payload_unit_start set, the first payload byte is the pointer field, 0 here, so
			// the table starts one byte after it.
			if(TsPacket.getPayloadUnitStartIndicator(buff, 0)) {
				start_index += (buff[start_index] + 1);
			}

			// table_id 0 marks a PAT. 0xB0 sets section_syntax_indicator, and rewritePAT fills the
			// length bits.
			buff[start_index] = 0;
			buff[start_index + 1] = 0xB0;

			// Section bytes 3 to 7 (transport_stream_id, version and section numbers) are copied
			// from the last real PAT, so the stream id and version carry over. rewritePAT then
			// zeroes bytes 6 and 7.
			if(last_pat_packet[0] == 0x47) {
				int last_start_index = TsPacket.getSectionStartIndex(last_pat_packet, 0);
				if(TsPacket.getPayloadUnitStartIndicator(last_pat_packet, 0)) {
					last_start_index += (last_pat_packet[last_start_index] + 1);
				}

				buff[start_index + 3] = last_pat_packet[last_start_index + 3];
				buff[start_index + 4] = last_pat_packet[last_start_index + 4];
				buff[start_index + 5] = last_pat_packet[last_start_index + 5];
				buff[start_index + 6] = last_pat_packet[last_start_index + 6];
				buff[start_index + 7] = last_pat_packet[last_start_index + 7];
			}
			else {
				//デフォルトは怪しい
				buff[start_index + 3] = 0x7F;
				buff[start_index + 4] = 0xE4;
				buff[start_index + 5] = 0xC0;
				buff[start_index + 6] = 0;
				buff[start_index + 7] = 0;
			}
			rewritePAT(ref buff, 0, pmt_list, true);
	
			// If the counter nibble and all bytes after the 4-byte header match the packet last
			// recorded by a rewritePAT call with from_create false, that earlier array is returned
			// instead.
			if((buff[3] & 0x0F) == (last_create_packet[3] & 0x0F) &&
				CommonMethod.memcmp(buff, 4, last_create_packet, 4, 188-4) == 0) {
				buff = last_create_packet;
			}

			return buff;
		}

		internal void rewritePAT(ref byte[] data, int start, TsPMT pmt, bool from_create) {
			TsPMT[] array = new TsPMT[]{pmt};
			rewritePAT(ref data, start, array, from_create);
		}

		/// <summary>
		/// Rewrites the PAT section in the 188-byte packet at start: entry 0 pointing at PID
		/// 0x0010, one entry per PMT, then a new CRC. section_length counts 9 fixed bytes after the
		/// length field, 4 bytes per service and the 4-byte CRC. Example: 2 services give 13 + 8 =
		/// 21.
		/// </summary>
		internal void rewritePAT(ref byte[] data, int start, TsPMT[] pmt_list, bool from_create) {
			int section_length = 13 + pmt_list.Length * 4;

			int start_index = TsPacket.getSectionStartIndex(data, start);
			if(TsPacket.getPayloadUnitStartIndicator(data, start)) {
				start_index += (data[start_index] + 1);
			}

			// Stuffing starts at start_index + section_length; the CRC written last overwrites the
			// first three of these bytes.
			for(int i = start_index + section_length; i < (start + 188); i++) {
				data[i] = 0xFF;
			}

			// The high nibble keeps the syntax and reserved bits, and the low nibble plus the next
			// byte hold the 12-bit length.
			data[start_index + 1] = (byte)((data[start_index + 1] & 0xF0) | section_length >> 8);
			data[start_index + 2] = (byte)(section_length & 0xFF);
			data[start_index + 6] = 0;
			data[start_index + 7] = 0;
			data[start_index + 8] = 0;
			data[start_index + 9] = 0;
			data[start_index + 10] = 0xE0;
			data[start_index + 11] = 0x10;

			int i2 = start_index + 12;
			foreach(TsPMT pmt in pmt_list) {
				data[i2 + 0] = (byte)((pmt.ServiceId & 0xFF00) >> 8);
				data[i2 + 1] = (byte)((pmt.ServiceId & 0x00FF));
				// The top three bits of the PID field are reserved and set to 1.
				data[i2 + 2] = (byte)(((pmt.PmtPid & 0xFF00) >> 8) | 0xE0);
				data[i2 + 3] = (byte)(pmt.PmtPid & 0x00FF);
				i2 += 4;
			}

			// The CRC covers table_id through the last entry, which is section_length - 4 + 3
			// bytes, for example 20 for two services.
			int crc_data_length = section_length - 4 + 3;//CRC以外
			uint crc = CommonMethod.crc32(data, start_index, crc_data_length);
			data[i2 + 0] = (byte)(crc >> 24);
			data[i2 + 1] = (byte)(crc >> 16);
			data[i2 + 2] = (byte)(crc >> 8);
			data[i2 + 3] = (byte)(crc >> 0);

			// Copies the first 188 bytes of data for createFakePatPacket's reuse check.
			if(!from_create) {
				Array.Copy(data, last_create_packet, 188);
			}
		}

		/*-----------------------------------------------
		 * PIDから対応PMT取得
		-----------------------------------------------*/
		internal TsPMT getPmt(int pid) {
			lock(this) {
				Hashtable list = getPmtList(pid);
				if(list != null && list.Count > 0) {
					foreach(TsPMT pmt in list.Values)return pmt;
				}
			}
			return null;
		}

		/*-----------------------------------------------
		 * PIDから複数PMT取得
		-----------------------------------------------*/
		internal Hashtable getPmtList(int pid) {
			lock(this) {
				if(!pmt4pid.ContainsKey(pid))return null;
				return (Hashtable)pmt4pid[pid];
			}
		}

		/*-----------------------------------------------
		 * Service ID から PMT取得
		-----------------------------------------------*/
		internal TsPMT getPmt4Service(int service_id) {
			if(service_id >= 0) {
				return  (TsPMT)pmt4service[service_id];
			}
			else {
				foreach(TsPMT pmt in pmt4service.Values) {
					if(TsPacket.is1SegPmtPid(pmt.PmtPid)) {
						return pmt;
					}
				}
			}
			return null;
		}

		/*-----------------------------------------------
		 * サービスIDリスト取得
		-----------------------------------------------*/
		internal string ToServiceListString(int pid) {
			string list = "";
			Hashtable pmt_list = getPmtList(pid);
			int[] keys = new int[pmt_list.Count];
			pmt_list.Keys.CopyTo(keys, 0);
			Array.Sort(keys);
			string delimiter = "";
			foreach(int key in keys) {
				TsPMT pmt = (TsPMT)pmt_list[key];
				list += delimiter + pmt.ServiceId;
				delimiter = ",";
			}
			return list;
		}

		/// <summary>
		/// Same as ToServiceListString but in four-digit hex, so service 1024 gives 0400.
		/// </summary>
		internal string ToServiceListStringX4(int pid) {
			string list = "";
			Hashtable pmt_list = getPmtList(pid);
			int[] keys = new int[pmt_list.Count];
			pmt_list.Keys.CopyTo(keys, 0);
			Array.Sort(keys);
			string delimiter = "";
			foreach(int key in keys) {
				TsPMT pmt = (TsPMT)pmt_list[key];
				list += delimiter + String.Format("{0:X4}", pmt.ServiceId);
				delimiter = ",";
			}
			return list;
		}

		/*-----------------------------------------------
		 * PMT追加
		-----------------------------------------------*/
		internal void addPmt(TsPMT pmt) {
			lock(this) {
				pmt4service[pmt.ServiceId] = pmt;
				addPmt4Pid(pmt.PmtPid, pmt);
				addPmt4Pid(pmt.PcrPid, pmt);
				foreach(TsPmtStream stream in pmt.StreamList.Values) {
					addPmt4Pid(stream.elementary_pid, pmt);
				}
			}
		}

		private void addPmt4Pid(int pid, TsPMT pmt) {
			// The PAT PID is never used as a key here.
			if(pid == (int)TsPacket.PID.PAT)return;
			lock(this) {
				Hashtable list = getPmtList(pid);
				if(list == null) {
					list = new Hashtable();
				}
				list[pmt.ServiceId] = pmt;
				pmt4pid[pid] = list;
			}
		}

		/*-----------------------------------------------
		 * PMT削除
		-----------------------------------------------*/
		internal void removePmt(TsPMT pmt) {
			lock(this) {
				pmt4service.Remove(pmt.ServiceId);
				foreach(TsPmtStream info in pmt.StreamList.Values) {
					Hashtable list = getPmtList(info.elementary_pid);
					if(list != null) {
						list.Remove(pmt.ServiceId);
					}
				}
			}
		}
	}//TsProgramTable

	/*=============================================
	 * PMT
	=============================================*/
	class TsPMT {
		private int service_id;
		private int network_id;
		private int transport_stream_id;
		private int pmt_pid;
		private int pcr_pid;
		private Hashtable stream_list;
		private int change_count;
		private TsSection section;
		/// <summary>
		/// Holds up to MAX_PMT_PACKET_COUNT 188-byte packets of the latest PMT section. A slot is
		/// in use when its first byte is 0x47.
		/// </summary>
		internal byte[] last_packet;
		internal int no_pat_count; //PATに登場しない

		internal int ServiceId { get { return service_id; } }
		internal int NetWorkId { get { return network_id; } }
		internal int TransportStreamId { get { return transport_stream_id; } }
		internal int PmtPid { get { return pmt_pid; } }
		internal int PcrPid { get { return pcr_pid; } }
		internal Hashtable StreamList { get { lock(this) { return stream_list; } } }

		internal byte[] last_pcr_packet = new byte[188];
	

		public TsPMT(int service_id, int pmt_pid) {
			this.service_id = service_id;
			this.pmt_pid = pmt_pid;
			this.stream_list = new Hashtable();
			this.section = new TsSection(pmt_pid);
			last_packet = new byte[188 * MAX_PMT_PACKET_COUNT];
			Array.Clear(last_packet, 0, last_packet.Length);
		}

		/// <summary>
		/// Stores the packet and feeds it to the section. When the section's ChangeCount has moved,
		/// it reparses the PCR PID, service id and streams and returns true.
		/// </summary>
		internal bool push(byte[] data, int start, TsProgramTable parent) {
			// The table is locked first, as analyzePat does, so a reader holding it never finds this
			// PMT's service missing while it is taken out and filed again below.
			lock(parent)
			lock(this) {
				//最後に受け取ったPMTパケットを保存
				if(TsPacket.getPayloadUnitStartIndicator(data, start)) {
					// A start packet begins a new section, so slot 0 takes it and the later slots
					// are cleared.
					Array.Copy(data, start, last_packet, 0, 188);
					Array.Clear(last_packet, 188, last_packet.Length - 188);
				} else {
					// A continuation packet goes into the first free slot after slot 0.
					for(int i = 1; i < MAX_PMT_PACKET_COUNT; i++) {
						// Once every slot holds a packet, further continuation packets are not
						// stored.
						if(last_packet[(i * 188)] != 0x47) {
							Array.Copy(data, start, last_packet, i * 188, 188);
							break;
						}
					}
				}

				//TSセクションにデータを放り込む
				section.put(data, start);
				if(section.ChangeCount != change_count) {
					change_count = section.ChangeCount;
					byte[] buff = section.getData();
					int i = 0;

					//PCR PID
					pcr_pid = ((buff[i] & 0x1f) << 8 | buff[i + 1]);
					i += 2;

					//サービスIDが未定義の場合はここで定義する
					if(service_id <= 0) {
						service_id = section.SectionHeader.table_id_extension;
					}
	
					//descriptor part
					int description_length = (buff[i] & 0x0f) << 8 | buff[i + 1];
					i += 2;
					i += description_length;

					//remove stream info
					parent.removePmt(this);
					stream_list.Clear();
					
					//stream part
					while((i + 5) <= buff.Length) {
						int es_info_length = (buff[i + 3] & 0x0f) << 8 | buff[i + 4];
						// An entry whose ES info would run past the end of the data stops parsing.
						if(i + 5 + es_info_length > buff.Length)break;
						TsPmtStream info = new TsPmtStream(buff, i);
						i += info.Length;
						// A repeated elementary PID keeps the later entry.
						stream_list[info.elementary_pid] = info;
					}

					//add stream info
					parent.addPmt(this);

					return true;
				}
			}
			return false;
		}

		internal TsPmtStream getStream(int pid) {
			lock(this) {
				if(stream_list.ContainsKey(pid))return (TsPmtStream)stream_list[pid];
				return null;
			}
		}

		internal TsPacket.MPEG2StreamType getStreamType(int pid) {
			lock(this) {
				TsPmtStream info = getStream(pid);
				if(info != null)return info.StreamType;
				// An unlisted PID yields Reserved1.
				return TsPacket.MPEG2StreamType.Reserved1;
			}
		}

		internal static int MAX_PMT_PACKET_COUNT = 5;
	}//TsPMT

	/*=============================================
	 * PMTのStream情報
	=============================================*/
	class TsPmtStream {
		internal int stream_type;
		internal int elementary_pid;
		internal int es_length;
		private byte[] es_raw;
		internal DescriptorGroup descriptors = new DescriptorGroup();

		/// <summary>
		/// Parses one PMT stream entry: stream_type, a 13-bit PID, a 12-bit ES info length, then
		/// its descriptors.
		/// </summary>
		internal TsPmtStream(byte[] buff, int start) {
			stream_type = buff[start];
			elementary_pid = ((buff[start + 1] & 0x1f) << 8 | buff[start + 2]);
			es_length = ((buff[start + 3] & 0x0f) << 8 | buff[start + 4]);
			start += 5;
			this.es_raw = new byte[es_length];
			Array.Copy(buff, start, this.es_raw, 0, es_length);

			int i = 0;
			while(i + 2 <= es_length) {
				// Each descriptor is a tag, a length byte and a body, so a length byte of 3 makes
				// it 5 bytes long. A descriptor that would overrun the ES info, or that parses to
				// zero length, ends the loop.
				int descriptor_length = buff[start + 1] + 2;
				if(i + descriptor_length > es_length)break;
				PsiDescriptor descriptor = new PsiDescriptor(buff, start);
				if(descriptor.Length <= 0)break;
				descriptors.push(descriptor);
				start += descriptor.Length;
				i += descriptor.Length;
			}
		}

		/// <summary>
		/// First byte of the stream identification descriptor, or 0 when there is none.
		/// </summary>
		internal byte component_tag {
			get {
				Descriptor descriptor = descriptors.get(Descriptor.DescriptorType.stream_identification_descriptor);
				if(descriptor != null) {
					return descriptor.descriptor_data[0];
				}
				return 0x00;
			}
		}
		/// <summary>
		/// Includes the 5-byte entry header; TsPMT.push advances by this amount.
		/// </summary>
		internal int Length { get { return es_length + 5; } }
		internal TsPacket.MPEG2StreamType StreamType { get { return (TsPacket.MPEG2StreamType)stream_type; } }
	}
}//namespace
