/*
 * Sends TS data as UDP datagrams to the inherited endpoint. The subclass also runs every pushed
 * packet through a TsProgramTable and copies PAT, PMT, PCR and TOT packets into a memory buffer.
 * Before each datagram goes out, send hands that buffer to the TCP connecter once it holds more
 * than twenty packets. push, send and clear share the buffer under a lock on the table object.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;

namespace tsfile2u {
	class TsPacketUdpSender : TsPacketSender {
		private UdpClient udp = new UdpClient();
		internal override bool open() {
			return true;
		}
		internal override bool close() {
			return true;
		}
		protected override bool send(byte[] data, int size) {
			try {
				// A zero or negative byte count from Send is reported as failure, the same as an
				// exception.
				int len = udp.Send(data, size, endpoint);
				if(len <= 0)return false;
			} catch(Exception e) {
				last_excetion = e;
				CommonLog.write_debug("UDP送信エラー",e);
				return false;
			}
			return true;
		}
	}

	class TsPacketUdpWSender :TsPacketUdpSender {
		private TsProgramTable pat;
		private TsTcpClientServer connecter;
		private MemoryStream mem;
		internal TsPacketUdpWSender() {
			pat = new TsProgramTable();
			mem = new MemoryStream();
		}
		internal void setConnecter(TsTcpClientServer connecter) {
			this.connecter = connecter;
		}
		internal override int push(byte[] data, int offset, int size) {
			int ret = base.push(data, offset, size);
			lock(pat) {
				// null data only flushes the buffer (base.push), there are no packets to copy.
				for(; data != null && size > 0; size -= packet_size, offset += packet_size) {
					switch(pat.push(data, offset)) {
						case TsPacket.PacketType.PAT:break;
						case TsPacket.PacketType.PMT:break;
						case TsPacket.PacketType.PCR:break;
						case TsPacket.PacketType.TOT:break;
						default : continue;
					}
					mem.Write(data, offset, packet_size);
				}
			}
			return ret;
		}
		protected override bool send(byte[] data, int size) {
			lock(pat) {
				// Example: with a packet_size of 188 the buffer is forwarded once it exceeds 3760
				// bytes, that is at 21 packets. setConnecter must have been called before this
				// point is reached.
				if(mem.Length > packet_size * 20) {
					connecter.sendData(TsTcpClientServer.CONNECT_TYPE.TS_DATA, mem.ToArray());
					mem.Close();
					mem = new MemoryStream();
				}
			}
			return base.send(data, size);
		}
		internal override void clear() {
			lock(pat) {
				mem = new MemoryStream();
			}
			base.clear();
		}
		internal override bool close() {
			// A fresh table means the next stream's packets are classified without the previous
			// stream's PMTs.
			pat = new TsProgramTable();
			return base.close();
		}
	}
}
