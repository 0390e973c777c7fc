/*
 * Extends the TCP sender by collecting PAT, PMT, PCR and TOT packets from pushed data in a memory
 * stream. Each send() first hands the collected packets to the connecter as TS_DATA and starts a
 * new stream, then sends the full data through the base class, so setConnecter must be called
 * before sending.
 */
using System.IO;

namespace tsfile2u
{
	class TsPacketTcpWSender : TsPacketTcpSender
	{
		private TsProgramTable pat;
		private TsTcpClientServer connecter;
		private MemoryStream mem;

		internal TsPacketTcpWSender()
		{
			pat = new TsProgramTable();
			mem = new MemoryStream();
		}

		internal void setConnecter(TsTcpClientServer connecter)
		{
			this.connecter = connecter;
		}

		internal override int push(byte[] data, int offset, int size)
		{
			int iRet = base.push(data, offset, size);

			lock (this.pat)
			{
				// null data only flushes the buffer (base.push), there are no packets to copy.
				while (data != null && size > 0)
				{
					switch (this.pat.push(data, offset))
					{

					case TsPacket.PacketType.PAT:
					case TsPacket.PacketType.PMT:
					case TsPacket.PacketType.PCR:
					case TsPacket.PacketType.TOT:
						this.mem.Write(data, offset, this.packet_size);
						break;

					default:
						break;

					}
					// Steps one packet at a time, e.g. 376 bytes with packet_size 188 make two
					// passes.
					size -= this.packet_size;
					offset += this.packet_size;
				}
			}

			return iRet;
		}
		
		protected override bool send(byte[] data, int size)
		{
			lock (this.pat)
			{
				this.connecter.sendData(TsTcpClientServer.CONNECT_TYPE.TS_DATA, this.mem.ToArray());

				this.mem.Close();
				this.mem = new MemoryStream();
			}

			return base.send(data, size);
		}

		internal override void clear()
		{
			lock (this.pat)
			{
				this.mem = new MemoryStream();
			}

			base.clear();
		}

		internal override bool close()
		{
			this.pat = new TsProgramTable();

			return base.close();
		}
	}
	
}
