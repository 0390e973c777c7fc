/*
 * Sends TS data over a TcpClientServer connection as TS_DATA messages, copying the buffer to
 * exactly size bytes first. After at least one successful send, close sends CLOSE_FILE.
 * wait_response_count rises with each send and falls in sendNext, never below zero. A failed send
 * closes the connection.
 */
using System;
using System.Net.Sockets;

namespace tsfile2u {
	class TsTcpClientSender :TsPacketSender {
		private TsTcpClientServer connecter;
		private int wait_response_count;
		private bool is_sending;

		internal void setConnecter(TsTcpClientServer connecter) {
			this.connecter = connecter;
			wait_response_count = 0;
		}

		internal void sendNext() {
			wait_response_count = Math.Max(0, wait_response_count - 1);
		}

		protected override bool send(byte[] data, int size) {
			byte[] send_data = data;
			if(data.Length != size) {
				send_data = new byte[size];
				Array.Copy(data, 0, send_data, 0, size);
			}
			wait_response_count++;
			bool ret = connecter.sendData(TsTcpClientServer.CONNECT_TYPE.TS_DATA, send_data);
			if(!ret) {
				connecter.close();
			} else {
				is_sending = true;
			}
			return ret;
		}

		internal override bool open() {
			wait_response_count = 0;
			return true;
		}

		internal override bool close() {
			wait_response_count = 0;
			if(is_sending)connecter.sendData(TsTcpClientServer.CONNECT_TYPE.CLOSE_FILE, null);
			is_sending = false;
			return true;
		}
	}
}
