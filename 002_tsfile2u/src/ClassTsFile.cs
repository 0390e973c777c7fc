/*
 * Caches a file's play length in seconds, together with the file size and last write time seen
 * when that length was read. getMovieTime reads the length again through TsFileReader only when no
 * positive length is cached or the size or time has changed. copyMovieSec fills the same cache
 * from a reader that has already scanned the file. Both methods change the cache only while
 * holding objLock.
 */
using System;
using System.IO;

namespace tsfile2u
{
	/// <summary>
	/// TSファイル扱いクラス
	/// </summary>
	internal class ClassTsFile
	{
		private FileInfo fInfo;

		/// <summary>
		/// The cached movie_sec holds only while these match the file on disk. -1 means no usable
		/// length is cached.
		/// </summary>
		private long		last_size = -1;
		private DateTime	last_update_time = new DateTime(0);
		private int			movie_sec = -1;
		private object		objLock = new object();

		internal ClassTsFile(string filePath)
		{
			if(File.Exists(filePath)){
				fInfo = new FileInfo(filePath);
			}
		}

		/// <summary>
		/// ファイルの再生時間を取得する
		/// 再生時間が取得できない場合はnullを返す
		/// </summary>
		internal string getMovieTime()
		{
			TsFileReader reader;
			try{
				if(!this.Exists){
					return null;
				}
				lock(objLock){
					// A new FileInfo is needed because FileInfo keeps Length and LastWriteTime
					// from its first read until it is refreshed.
					fInfo = new FileInfo(this.FullName);
					if( movie_sec <= 0 || last_size != fInfo.Length || this.last_update_time != this.LastUpdateTime ){
						this.last_size			= fInfo.Length;
						this.last_update_time	= this.LastUpdateTime;

						reader = new TsFileReader();
						try{
							reader.setFilename(this.FullName);
							movie_sec = reader.getFullSec();
						}catch(Exception e){
							CommonLog.write_debug("ファイル時刻読み込み失敗？", e);
							movie_sec = -1;
						}
						reader.closeFile();

						// A failed or zero read leaves movie_sec nonpositive, so the next call
						// reads the file again even if it has not changed.
						if( movie_sec <= 0 ){
							if( reader.isTsFile ){
								return "?:??:??";
							}else{
								return null;
							}
						}
					}
				}

				return CommonMethod.sec2time(movie_sec);
			}catch(Exception e){
				CommonLog.write_debug("ファイル再生時間取得失敗", e);
				return null;
			}
		}

		/// <summary>
		/// Reader側に再生時間と最後に取得したファイルサイズ・LastWriteTimeを問い合わせ、代入する
		/// </summary>
		internal void copyMovieSec(TsFileReader reader)
		{
			lock(objLock){
				this.last_size			= this.FileLength;
				this.last_update_time	= this.LastUpdateTime;
				movie_sec = reader.getFullSec(last_size);
			}
		}

		internal bool Exists{
			get{
				return File.Exists(this.FullName);
			}
		}

		internal string FileName{
			get{
				return fInfo.Name;
			}
		}
		internal string FullName{
			get{
				return fInfo.FullName;
			}
		}

		internal long FileLength{
			get{
				if( this.Exists ){
					return fInfo.Length;
				}
				return 0;
			}
		}

		internal DateTime LastUpdateTime{
			get{
				if( this.Exists ){
					return fInfo.LastWriteTime;
				}else{
					return new DateTime(0);
				}
			}
		}
	}
}
