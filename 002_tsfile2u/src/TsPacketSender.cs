using System;
using System.Net;

namespace tsfile2u
{
	/// <summary>
	/// TSパケットの転送部分を司るのが、派生クラスのそれぞれの役割。
	/// </summary>
	abstract class TsPacketSender
	{
		#region メンバー、プロパティ関連


		protected int packet_size = 188;

		int packet_count = 150;

		protected bool is_setup_ok = false;

		protected IPEndPoint endpoint = new IPEndPoint(IPAddress.None, 0);

		byte[] buff = null;
		int buffering_size = 0;

		protected object objLock4sender = new object();

		bool is_1seg = false;

		/// <summary>
		/// 送信1回ごとのバイト数
		/// </summary>
		protected int SendDataSize { get{ return Math.Max(packet_count * packet_size, packet_size); } }


		#endregion


		/// <summary>
		/// パケットデータを送信します。
		/// </summary>
		abstract protected bool send(byte[] data, int size);

		internal bool Is1Seg
		{
			set { is_1seg = value; }
		}
		internal abstract bool open();

		internal abstract bool close();

		/// <summary>
		/// 最後に発生した例外情報
		/// </summary>
		protected Exception last_excetion = null;
		internal Exception lastException { get { return last_excetion; } }

		/// <summary>
		/// パケット数の指定と転送処理を行います。
		/// </summary>
		internal virtual int PacketCount
		{
			get { return packet_count; }
			set
			{
				// Counts of zero or less are raised to 1.
				packet_count = Math.Max(value, 1);
				// Reallocating flushes any pending data at the old size first.
				allocBuffer();
			}
		}

		/// <summary>
		/// パケットのサイズを設定
		/// </summary>
		internal virtual void setPacketSize(int size)
		{
			packet_size = size;   // バイト
			allocBuffer();
		}

		/// <summary>
		/// バッファ
		/// </summary>
		private void allocBuffer()
		{
			lock (objLock4sender)
			{
				if (buff == null)
				{
					buff = new byte[SendDataSize];
				}
				else if (buff.Length != SendDataSize)
				{
					// 今溜まってるものを出来る限り送信しておく
					send_all();

					// The new buffer starts empty, so what could not be sent above is dropped
					// rather than sent as zeros.
					buff = new byte[SendDataSize];
					buffering_size = 0;
				}
			}
		} // alocBuffer

		/// <summary>
		/// 送信バッファのサイズ
		/// </summary>
		protected int sendBufferSize
		{
			get
			{
				if (buff != null)
				{
					return buff.Length;
				}
				else
				{
					return 0;
				}
			}
		}
		


		/// <summary>
		/// endpointが正しく、接続が行われたか調べる。
		/// </summary>
		/// <returns></returns>
		internal bool isSetupOk()
		{
			return is_setup_ok;
		}

		internal bool setEndPoint(string ip, int port)
		{
			IPAddress address;
			if (IPAddress.TryParse(ip, out address) == false)
			{
				return false;
			}

			lock (objLock4sender)
			{
				return this.setEndPoint(address, port);
			}
		}

		/// <summary>
		/// ip と port をセットする
		/// 例外はthrowしない
		/// </summary>
		/// <param name="ip"></param>
		/// <param name="port"></param>
		/// <returns></returns>
		internal bool setEndPoint(IPAddress ip, int port)
		{
			// Ports below 1024 are rejected as well as those above 65535.
			if (port < 1024 || 65535 < port)
			{
				return false;
			}

			
			lock (objLock4sender)
			{
				if (ip == null)
				{
					// パケットloopbackはサポートしていない。

					endpoint.Address = IPAddress.Loopback;
				}
				else
				{
					endpoint.Address = ip;
				}
				endpoint.Port = port;

				is_setup_ok = true;
			}
			return true;
		} // SetUpEndPoint()

		/// <summary>
		/// 送り先アドレスを設定する
		/// </summary>
		/// <param name="end_point"></param>
		/// <returns></returns>
		internal bool setEndPoint(System.Net.IPEndPoint end_point)
		{
			bool result;

			lock (objLock4sender)
			{
				// The caller's instance is stored as is; it is not validated, and a null value
				// still marks setup as done.
				endpoint = end_point;
				is_setup_ok = true;
				result = true;
			}

			return result;
		} // setEndPoint

		internal System.Net.IPEndPoint getEndPoint()
		{
			return endpoint;
		}




		#region パケットデータをバッファリング、送信

		/// <summary>
		/// パケットを積んでいき、パケット数が指定数を超えると送る。
		/// マスタースレッドから呼び出される。
		/// 送信失敗の場合は-1を返す
		/// </summary>
		/// <param name="data"></param>
		/// <returns>送信バイト数 or -1</returns>
		internal virtual int push(byte[] data, int offset, int size)
		{
			last_excetion = null;

			int result = 0;

			if (size <= 0)
			{
				return -1;
			}

			lock (objLock4sender)
			{
				if (data != null)
				{
					if (buff == null)
					{
						allocBuffer();
					}
					// Guards the copy below against a fill level beyond the buffer.
					if (buff.Length < buffering_size)
					{
						CommonLog.write_debug("バッファサイズ不正  " + buff.Length + " < " + buffering_size);
						buffering_size = buff.Length;
					}

					while (0 < size)  // まだ push するデータが有ったら終了しない。
					{
						// backing bufferにデーターが半端に残ってる場合にそれを利用する
						int copy_size = Math.Min(buff.Length - buffering_size, size);
						Array.Copy(data, offset, buff, buffering_size, copy_size);
						buffering_size += copy_size;
						
						// 送る
						if (buffering_size >= SendDataSize)
						{
							try
							{
								int send_status = send_all();
								if (send_status < 0)
								{
									// ネットワーク切断エラー
									// 失敗の場合
									// 返値は -1  
									return -1; // 切断エラー発生
								}
								result += send_status;
							}
							catch (Exception e)
							{
								last_excetion = e;
								CommonLog.write_debug("パケットの送信に失敗しました。", e); // ネットワーク切断エラー
								result = -1;
								// Leaving the loop on an exception returns -1 even though earlier
								// sends in this call succeeded.
								break;
							}
						}

						size -= copy_size;
						offset += copy_size;
					}
				}
				else
				{
					try
					{
						// A null data argument flushes whatever is buffered, including a partial
						// batch.
						result = send_all();
					}
					catch (Exception e)
					{
						last_excetion = e;
						CommonLog.write_debug("パケット送信エラー", e);
						result = -1;
					}
				}
			}
			return result;  // 送ったパケットを返す
		}

		/// <summary>
		/// バッファ内のデータを送信。
		/// スレッドから呼ばれる必要がある。
		/// (pushが呼ばれる)
		/// </summary>
		/// <returns></returns>
		internal virtual int send_all()
		{
			// マスター・スレッド両方から呼ばれる
			int sent_size;
			lock (objLock4sender)
			{
				sent_size = 0;

				// A null buffer counts as failure, returning -1 instead of 0.
				if (buff != null && this.send(this.buff, this.buffering_size))
				{
					sent_size = buffering_size;
					
					// 送信成功の場合
					// バッファをクリア
					
				}
				else
				{
					// 送信失敗の場合

					return -1;
				}
				// Reset only after a successful send.
				buffering_size = 0;

				return sent_size;
			} // lock
		} // sendAll

		
		/// <summary>
		/// パケットバッファをクリア
		/// </summary>
		internal virtual void clear()
		{
			// Not taken under the lock, so it must not run concurrently with push or send_all.
			buffering_size = 0;
			buff = null;
		}

		#endregion
	} // class 
} // namespace
