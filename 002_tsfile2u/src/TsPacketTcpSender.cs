/*
 * Sends packet data over TCP through the native SendTSTCP.dll, using the handle InitializeDLL
 * returns. Initialize() runs again at the start of open, close, clear and send, so a failed load
 * is retried on each call, while the user is shown the failure only once and getDllError() keeps
 * the message. open() registers the endpoint and starts sending, send() queues bytes in the DLL,
 * close() stops and clears the addresses, and the finalizer releases the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace tsfile2u
{
	class TsPacketTcpSender : TsPacketSender
	{
		private class BonDriverTcpFileHandler
		{
			[DllImport("SendTSTCP.dll", EntryPoint = "InitializeDLL")]
			public static extern int InitializeDLL();

			[DllImport("SendTSTCP.dll", EntryPoint = "UnInitializeDLL")]
			public static extern uint UnInitializeDLL(int iID);

			[DllImport("SendTSTCP.dll", EntryPoint = "AddSendAddrDLL", CharSet = CharSet.Unicode)]
			public static extern uint AddSendAddrDLL(int iID, string lpcwszIP, uint dwPort);

			[DllImport("SendTSTCP.dll", EntryPoint = "ClearSendAddrDLL")]
			public static extern uint ClearSendAddrDLL(int iID);

			[DllImport("SendTSTCP.dll", EntryPoint = "StartSendDLL")]
			public static extern uint StartSendDLL(int iID);

			[DllImport("SendTSTCP.dll", EntryPoint = "StopSendDLL")]
			public static extern uint StopSendDLL(int iID);

			[DllImport("SendTSTCP.dll", EntryPoint = "AddSendDataDLL")]
			public static extern uint AddSendDataDLL(int iID, byte[] pbData, uint dwSize);

			[DllImport("SendTSTCP.dll", EntryPoint = "ClearSendBuffDLL")]
			public static extern uint ClearSendBuffDLL(int iID);
		}

		/// <summary>
		/// DLL result codes compared by send() and open().
		/// </summary>
		private static uint NO_ERR = 1;
		private static uint ERR_FALSE = 0;

		private string dll_error;
		private bool initialize_error;

		/// <summary>
		/// Handle from InitializeDLL; -1 means not yet or not successfully initialized.
		/// </summary>
		private int iID = -1;
		internal TsPacketTcpSender()
		{
			Initialize();
		}

		/// <summary>
		/// Does nothing while a handle is held. Load errors become a message; for a
		/// BadImageFormatException the wording follows IntPtr.Size, where 4 means a 32-bit and 8 a
		/// 64-bit process.
		/// </summary>
		private bool Initialize()
		{
			lock (this)
			{
				if (iID < 0)
				{
					string error = null;
					try
					{
						iID = BonDriverTcpFileHandler.InitializeDLL();
					}
					catch (System.BadImageFormatException e)
					{
						this.last_excetion = e;
						error = "x86とx64が間違ってるかもしれません。\r\nDLLを入れ替えてみてください。";
						if (System.IntPtr.Size == 4)
						{
							error = "現在32bitで動作しているので、x86のDLLを入れてください。";
						}
						else if(System.IntPtr.Size == 8)
						{
							error = "現在64bitで動作しているので、x64のDLLを入れてください。";
						}
					}
					catch (System.DllNotFoundException e)
					{
						last_excetion = e;
						error = "SendTSTCP.dllが見つかりません。\r\nSendTSTCP.dllが置いてあるのにこのエラーが出る時は、\r\nSendTSTCP.dllに必要なランタイムがインストールされて\r\nいない可能性があります。\r\n詳しくはEpgDataCap_BonのReadMeを参照してください。";
					}
					catch (System.Exception e)
					{
						last_excetion = e;
						error = "SendTSTCP.dllを正しく配置してください。";
					}
					if (error != null)
					{
						this.dll_error = "SendTSTCP.dll初期化でエラーが発生しました。\r\n" + error+"\r\n\r\n"+last_excetion.Message;
						// Keeps later retries from showing the same dialog again.
						if(this.initialize_error == false)
						{
							CommonLog.show_error("SendTSTCP.dll初期化でエラーが発生しました。\r\n" + error, last_excetion);
							this.initialize_error = true;
						}
						this.iID = -1;
					}
				}
			}
			return (this.iID != -1);
		}

		/// <summary>
		/// Releases the DLL handle when the object is collected.
		/// </summary>
		~TsPacketTcpSender()
		{
			lock (this)
			{
				if (iID >= 0)
				{
					BonDriverTcpFileHandler.UnInitializeDLL(iID);
					iID = -1;
				}
			}
		}

		internal string getDllError()
		{
			return this.dll_error;
		}

		internal override bool open()
		{
			last_excetion = null;
			bool ret = true;
			lock (this)
			{
				Initialize();
				if (iID >= 0)
				{
					// Registration and start are checked in turn; either failure returns false at
					// once with last_excetion naming the step.
					uint retAdd = BonDriverTcpFileHandler.AddSendAddrDLL(iID, this.endpoint.Address.ToString(), (uint)this.endpoint.Port);
					if (retAdd == ERR_FALSE)
					{
						last_excetion = new Exception("SendTSTCP.dllの送信先登録に失敗しました。 " + this.endpoint.ToString());
						return false;
					}
					uint retStart = BonDriverTcpFileHandler.StartSendDLL(iID);
					if (retStart == ERR_FALSE)
					{
						last_excetion = new Exception("SendTSTCP.dllの送信開始処理でエラーを返されました。");
						return false;
					}
				}
				else
				{
					// An exception recorded by Initialize is kept; otherwise a generic one is set.
					if(last_excetion == null)
					{
						last_excetion = new Exception("SendTSTCP.dllの初期化に失敗しました。");
					}
					ret = false;
				}
			}
			return ret;
		}

		internal override bool close()
		{
			bool ret = true;
			lock (this)
			{
				Initialize();
				if (iID >= 0)
				{
					BonDriverTcpFileHandler.StopSendDLL(iID);
					BonDriverTcpFileHandler.ClearSendAddrDLL(iID);
				}
			}
			return ret;
		}
		
		internal override void clear()
		{
			lock (this)
			{
				Initialize();
				if (iID >= 0)
				{
					BonDriverTcpFileHandler.ClearSendBuffDLL(iID);
				}
			}
			base.clear();
		}

		protected override bool send(byte[] data, int size)
		{
			Initialize();
			uint ret = BonDriverTcpFileHandler.AddSendDataDLL(iID, data, (uint)size);
			// True only when the DLL reports NO_ERR.
			return (ret == NO_ERR);
		}

	}
}
