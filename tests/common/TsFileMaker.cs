using System;
using System.IO;

namespace tsfile2u
{
	/// <summary>
	/// Writes small MPEG-2 TS files for the tests: a PAT, one PMT per service, and for each
	/// service PCR packets (90 kHz, from 1 s) on its own PID, ten times a second.
	/// </summary>
	static class TsFileMaker
	{
		internal static int PmtPid(int service) { return 0x100 * service; }
		internal static int PcrPid(int service) { return 0x100 * service + 1; }

		/// <summary>
		/// Null packets after each PCR tick give the file a realistic size.
		/// </summary>
		internal static string Create(string path, int seconds, int nulls_per_tick, params int[] services)
		{
			using (FileStream fs = new FileStream(path, FileMode.Create))
			{
				byte[] pat = new byte[8 + services.Length * 4];
				pat[0] = 0x00; pat[3] = 0x00; pat[4] = 0x01; pat[5] = 0xC1;
				for (int i = 0; i < services.Length; i++)
				{
					pat[8 + i * 4 + 1] = (byte)services[i];
					pat[8 + i * 4 + 2] = (byte)(0xE0 | PmtPid(services[i]) >> 8);
					pat[8 + i * 4 + 3] = (byte)PmtPid(services[i]);
				}
				for (int tick = 0; tick <= seconds * 10; tick++)
				{
					if (tick % 5 == 0)
					{
						fs.Write(Section(0, pat), 0, 188);
						foreach (int service in services)
						{
							// PMT: PCR PID, one video stream on the PCR PID.
							byte[] pmt = { 0x02, 0, 0, 0, (byte)service, 0xC1, 0, 0, (byte)(0xE0 | PcrPid(service) >> 8), (byte)PcrPid(service), 0xF0, 0, 0x02, (byte)(0xE0 | PcrPid(service) >> 8), (byte)PcrPid(service), 0xF0, 0 };
							fs.Write(Section(PmtPid(service), pmt), 0, 188);
						}
					}
					foreach (int service in services)
					{
						fs.Write(Pcr(PcrPid(service), 90000 + tick * 9000L), 0, 188);
					}
					for (int i = 0; i < nulls_per_tick; i++)
					{
						fs.Write(Header(0x1FFF, 0x10), 0, 188);
					}
				}
			}
			return path;
		}

		/// <summary>
		/// A section in one packet: the length and the CRC are filled in.
		/// </summary>
		static byte[] Section(int pid, byte[] body)
		{
			byte[] packet = Header(pid, 0x10);
			packet[4] = 0;
			Array.Copy(body, 0, packet, 5, body.Length);
			int length = body.Length - 3 + 4;
			packet[5 + 1] = (byte)(0xB0 | length >> 8);
			packet[5 + 2] = (byte)length;
			uint crc = CommonMethod.crc32(packet, 5, body.Length);
			for (int i = 0; i < 4; i++) packet[5 + body.Length + i] = (byte)(crc >> (24 - i * 8));
			packet[1] |= 0x40;
			return packet;
		}

		static byte[] Pcr(int pid, long b)
		{
			byte[] packet = Header(pid, 0x20);
			packet[4] = 183;
			packet[5] = 0x10;
			packet[6] = (byte)(b >> 25); packet[7] = (byte)(b >> 17); packet[8] = (byte)(b >> 9); packet[9] = (byte)(b >> 1);
			packet[10] = (byte)(((b & 1) << 7) | 0x7E); packet[11] = 0;
			return packet;
		}

		static byte[] Header(int pid, int control)
		{
			byte[] packet = new byte[188];
			for (int i = 4; i < 188; i++) packet[i] = 0xFF;
			packet[0] = 0x47;
			packet[1] = (byte)(pid >> 8);
			packet[2] = (byte)pid;
			packet[3] = (byte)control;
			return packet;
		}
	}
}
