/*
 * Reads a transport stream file ahead on a background thread into a queue of buffers, which read()
 * hands to the TsReader base one at a time. The file stream is locked for every read and seek, so
 * the thread, seek() and readArea() never move its position at once. A zero-byte read marks the
 * tail, and read() then reports end of file instead of waiting; new data or a seek clears the
 * mark. FileInfo is refreshed once a second so a growing file reports its newer length.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;

namespace tsfile2u
{
	/// <summary>
	/// ファイル読み込み、シーク処理を分離。
	///  TsReaderBase内部のスレッド処理で誤読が出るため、ここたて処理
	/// </summary>
	class TsFileReader : TsReader
	{
		Queue<clsReadBuffer> queBuffer = new Queue<clsReadBuffer>();

		protected FileStream fStream;
		private FileInfo fInfo;
		/// <summary>
		/// After the one-second deadline the getter builds a new FileInfo for the same path, so
		/// Length follows a file still being written; in between it returns the cached object.
		/// </summary>
		protected FileInfo FileInfo
		{
			get
			{
				// 新しいファイルを取得するために1秒に1回リフレッシュ
				if( next_update_finfo_time < DateTime.Now && fInfo!=null)
				{
					fInfo = new FileInfo(fInfo.FullName);
					next_update_finfo_time = DateTime.Now.AddSeconds(1);
				}
				return fInfo;
			}
			set { fInfo = value; }
		}

		private DateTime next_update_finfo_time = DateTime.Now.AddSeconds(1);
		private int buffer_count = 10;
		internal int bufferCount
		{
			// Clamped to at least 1, e.g. 0 becomes 1, so the read thread can always queue a
			// buffer.
			set{ buffer_count = Math.Max(value,1); }
		}

		private Thread thdRead;
		private object objLockThread = new object();
		private bool thread_loop = false;
		bool is_file_position_tail = false;
		/// <summary>
		/// Runs until thread_loop is cleared or the stream is closed. While seek_sec2 is negative
		/// it adds at most one buffer per pass; otherwise it reads nothing and only pumps messages
		/// and briefly waits on objPcrTimeLock.
		/// </summary>
		protected virtual void ReadThreadMethod()
		{
			thread_loop = true;
			this.isFileEnd = false;
			clearBuffer();
			while( this.thread_loop && fStream != null )
			{
				try
				{
					int sleep_ms = 1;
					if(seek_sec2 < 0)
					{
						int que_length = queBuffer.Count;
						//10バッファ分
						if( que_length < buffer_count )
						{
							clsReadBuffer rb = new clsReadBuffer();
							int iRead = 0;
							lock( fStream )
							{
								iRead = rb.readFile(fStream, readByteSize);
							}
							if( iRead>0 )
							{
								// Data after the tail (a file still being recorded) clears the tail mark.
								lock(queBuffer){ queBuffer.Enqueue(rb); this.is_file_position_tail = false; }
							}
							else
							{
								this.is_file_position_tail = true;
							}
						}
						// The sleep grows with queued data, using the count taken before this
						// pass: e.g. 10 buffers of 512 KiB give 5 MiB and a 50 ms sleep, and under
						// 1 MiB it polls every 2 ms.
						int que_mb = (que_length * readByteSize) >> 20;
						if(que_mb >= 4)
						{
							sleep_ms = 50;
						}
						else if(que_mb >= 1)
						{
							sleep_ms = 20;
						}
						else
						{
							sleep_ms = 2;
						}
						Thread.Sleep(sleep_ms);
					}
					else
					{
						System.Windows.Forms.Application.DoEvents();
						// Entering and leaving at once just waits up to 10 ms for the current
						// holder.
						if (Monitor.TryEnter(objPcrTimeLock, 10))
						{
							Monitor.Exit(objPcrTimeLock);
						}
					}
				}
				catch( Exception e )
				{
					showError("ファイル読み込み処理でエラーが発生しました。", e);
				}
			}
			thread_loop = false;
		}
		
		/// <summary>
		/// If the base start fails, Stop() undoes the whole start and false is returned.
		/// </summary>
		internal override bool Start(int wait_second)
		{
			// A running read thread is told to end, so the stop does not wait the full 10 s for it.
			thread_loop = false;
			stopReadThread();
			bool ret = startReadThread();
			if(ret)
			{
				ret = base.Start(wait_second);
				if(!ret)
				{
					Stop();
				}
			}
			return ret;
		}

		/// <summary>
		/// A new Thread is made when stopReadThread has dropped the old one, since a finished
		/// thread cannot be started again. Returns false only when creating or starting it throws.
		/// </summary>
		private bool startReadThread()
		{
			bool ret = true;
			try
			{
				lock(objLockThread)
				{
					if( thread_loop == false )
					{
						if( thdRead == null )
						{
							thdRead = new Thread(ReadThreadMethod);
						}
						if( thdRead.IsAlive == false )
						{
							thdRead.Start();
						}
					}
				}
			}
			catch (Exception e)
			{
				ret = false;
				showError("ファイル読み込みスレッド開始エラー", e);
			}
			return ret;
		}
			

		/// <summary>
		/// Waits up to 10 s before aborting. Join is skipped when called on the read thread itself,
		/// where it could never return. The reference is cleared either way.
		/// </summary>
		private void stopReadThread()
		{
			lock(objLockThread)
			{
				if( thdRead != null )
				{
					if (thdRead != Thread.CurrentThread && thdRead.IsAlive == true)
					{
						if (thdRead.Join(10000) == true)
						{
							debugWrite("ファイル読み込みスレッド終了成功");
						}
						else
						{
							thdRead.Abort();
							debugWrite("ファイル読み込みスレッド終了タイムアウト");
						}
					}
					thdRead = null;
				}
			}
		}

		/// <summary>
		/// A missing file returns false and changes nothing. A different path, compared ignoring
		/// case, closes and stops the current file first; the same path only rewinds to second 0.
		/// </summary>
		internal override bool setFilename(string filename)
		{
			FileInfo tempFInfo = new FileInfo(filename);
			if( tempFInfo.Exists )
			{
				if(this.FileInfo != null)
				{
					if( tempFInfo.FullName.ToLower() != this.FileInfo.FullName.ToLower() )
					{
						close();
						Stop();
					}
					else
					{
						seekSec(0);
					}
				}
				FileInfo = tempFInfo;
				return setFilename(filename, FileInfo.Length );
			}
			else
			{
				return false;
			}
		}

		internal override long getFileLength()
		{
			if(this.FileInfo == null)
			{
				return 0;
			}
			if (base.getFileLength() != this.FileInfo.Length)
			{
				//ファイル長が違う場合、こちらを採用
				//ファイルサイズは変化するので、こういった事態が発生しうる
				return this.FileInfo.Length;
			}
			return base.getFileLength();
		}

		/// <summary>
		/// Returns null when no buffer is queued. At the tail that null comes with isFileEnd set;
		/// otherwise the empty lock waits out a read in progress on the thread so the caller can
		/// retry.
		/// </summary>
		protected override clsReadBuffer read()
		{
			try
			{
				lock(queBuffer)
				{
					if(this.queBuffer.Count > 0)
					{
						return this.queBuffer.Dequeue();
					}
				}
				if( this.is_file_position_tail )
				{
					this.isFileEnd = true;
				}
				else if(fStream != null)
				{
					this.debugWrite("読み込み待ち 開始");
					lock( fStream ){}
					this.debugWrite("読み込み待ち 終わり");
				}
			}
			catch( Exception e )
			{
				debugWrite("読み込みバッファ取得失敗",e);
			}
			return null;
		}

		internal override void seekSec(int sec)
		{
			base.seekSec(sec);
			// Without this, read() would report end of file right after seeking back from the
			// tail.
			this.is_file_position_tail = false;
		}
		
		/// <summary>
		/// Reuses queued data when the target lies in a buffer: earlier buffers are dropped and
		/// that one is trimmed, e.g. buffer at 1000 with 500 bytes and seek 1200 keeps 300 bytes
		/// from 1200. Otherwise the queue empties and the stream itself moves. Out-of-range targets
		/// return 0 and move nothing.
		/// </summary>
		protected override long seek(long seek)
		{
			long ret = 0;
			if( 0 <= seek && seek <= this.getFileLength() )
			{
				lock(queBuffer)
				{
					this.is_file_position_tail = false;
					while(queBuffer.Count > 0)
					{
						clsReadBuffer rb = queBuffer.Peek();
						if( rb.position <= seek && seek < rb.position + rb.length )
						{
							int startPos = (int)(seek - rb.position);
							int sendSize = rb.length - startPos;
							rb.overWrite(rb.data, startPos, sendSize);
							rb.position = seek;
							ret = rb.position;
							break;
						}
						else if( rb.position > seek )
						{
							//シーク完了するまでバッファを消す
							clearBuffer();
							break;
						}
						queBuffer.Dequeue();
					}
					if( queBuffer.Count == 0)
					{
						lock( fStream )
						{
							fStream.Seek(seek, SeekOrigin.Begin);
							ret = seek;
						}
					}
				}
				if (isRun == true)
				{
					this.startReadThread();
				}
			}
			return ret;
		}

		/// <summary>
		/// Saves and restores the stream position under the lock so sequential reading is not
		/// disturbed. Negative offsets become 0, a short read gives a shorter array, and failure
		/// gives an empty one.
		/// </summary>
		protected override byte[] readArea(long seek, int size)
		{
			try
			{
				lock(fStream)
				{
					byte[] data = new byte[size];
					long backSeek = fStream.Position;
					fStream.Seek(Math.Max(seek,0), SeekOrigin.Begin);
					int iRead = fStream.Read(data, 0, size);
					if(iRead < size)
					{
						byte[] ret = new byte[iRead];
						Array.Copy(data, ret, iRead);
						data = ret;
					}
					fStream.Seek(backSeek, SeekOrigin.Begin);
					return data;
				}
			}
			catch (Exception e)
			{
				debugWrite(string.Format("指定位置読み込み失敗  pos={0} size={1}", seek, size), e);
				GC.Collect();
				return new byte[0];
			}
		}

		protected override bool open()
		{
			if(isOpen)
			{
				return true;
			}
			if( FileInfo == null || FileInfo.Exists == false )
			{
				return false;
			}
			if(fStream == null)
			{
				this.is_file_position_tail = false;
				// FileShare.ReadWrite allows opening a file another process is still writing.
				fStream = new FileStream(this.filename, FileMode.Open, FileAccess.Read,FileShare.ReadWrite);
			}

			return base.open() && this.fStream != null;
		}

		protected override bool close()
		{
			closeFile();
			return base.close();
		}

		/// <summary>
		/// The thread is stopped before the stream closes, and the queue is cleared last to drop
		/// any buffer it added meanwhile.
		/// </summary>
		internal void closeFile()
		{
			thread_loop = false;
			stopReadThread();
			if(fStream != null)
			{
				fStream.Close();
				fStream = null;
			}
			this.FileInfo = null;
			this.filename = "";
			clearBuffer();
		}

		protected override void clearBuffer()
		{
			lock(queBuffer)
			{
				queBuffer.Clear();
			}
		}

		internal override int getNowBufferCount()
		{
			return this.queBuffer.Count;
		}
	}
}
