/*
 * Serves TS files over TCP, one client at a time: a client authenticates with an access key,
 * browses the configured root folders page by page, opens a file and controls playback while a
 * file reader streams it through a UDP, TCP or connection-based sender. The constructor starts the
 * listener and a thread running ListenStart, which accepts a client, posts an async accept whose
 * callback refuses any other client, and calls Response for each message while connect_status
 * climbs from 0 to 3. When a session ends, rebootConnect resets per-session state and restarts the
 * listener. openDir keeps now_open_dir and que_now_finfo between calls for paging, and hshFileInfo
 * is a shared file cache guarded by a lock. stopServer and closeAll clear loop_flg from another
 * thread and join the listening thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace tsfile2u
{
  /// <summary>
  /// TSファイルの送信サーバ処理スレッド実装クラス
  /// </summary>
  class TsFileServer
  {
    /// <summary>
    /// Form used for log output and control refreshes; it is called from the listening thread and
    /// from the accept callback.
    /// </summary>
    private ServerForm server_form;
    private TsServerRootDirectory root_direcotries;
    private int port;
    /// <summary>
    /// Compared as-is with the string carried by SERVER_CONNECT.
    /// </summary>
    private string access_key = "";
    private string clientAddress = "";
    /// <summary>
    /// Built from the semicolon-separated ext argument, for example "*.ts;*.m2ts" gives "*.ts" and
    /// "*.m2ts". openDir strips the '*' and lowercases each entry.
    /// </summary>
    private string[] ext_list;
    /// <summary>
    /// Start wait read from offset 12 of TRANSFER_MODE and passed to fileReader.Start when a file
    /// is opened.
    /// </summary>
    private int wait_star_time;
    /// <summary>
    /// Cache from full path to ClassTsFile, locked in openDir and rebootConnect. Entries whose
    /// movie time is null are dropped on reconnect, and stopServer clears the whole cache.
    /// </summary>
    private Hashtable hshFileInfo = new Hashtable();
    /// <summary>
    /// Number of file entries listed for the current folder, or -1 when the folder could not be
    /// opened.
    /// </summary>
    private int file_count;
    /// <summary>
    /// Last duration sent to the client. ListenStart sends FULL_SEC whenever the reader reports a
    /// different positive value.
    /// </summary>
    private int file_full_sec;
    private bool send_filetime = true;
    private Thread thread;
    private TcpListener listener;
    private TsPacketSender sender;
    /// <summary>
    /// True from accept until the session loop ends; exposed through isConnecting.
    /// </summary>
    private bool is_connecting;
    private TsPacketUdpWSender udpSender;
    private TsPacketTcpWSender tcpSender;
    private TsTcpClientSender clientSender;
    private TsFileReader fileReader;
    /// <summary>
    /// Keeps the listening loop and the listener restart loop running; only stopServer clears it.
    /// </summary>
    private bool loop_flg;
    /// <summary>
    /// Folder string whose listing is being paged. Null makes the next openDir call start a fresh
    /// listing even for the same string.
    /// </summary>
    private string now_open_dir = null;
    /// <summary>
    /// Alias-form path placed in front of every listed name.
    /// </summary>
    private string now_open_dir4remote;
    /// <summary>
    /// Files of the current folder not yet listed; openDir consumes it over several calls.
    /// </summary>
    private System.Collections.Generic.Queue<System.IO.FileInfo> que_now_finfo;
    /// <summary>
    /// Lowercase extensions accepted for new files, rebuilt each time a folder is opened.
    /// </summary>
    private Hashtable hshExt = new Hashtable();
    /// <summary>
    /// Most new (uncached) files read per page; 0 or less turns paging off.
    /// </summary>
    private int max_fileinfo_transfer_count = 4;

    /* ***************************************
     * サーバインスタンス生成
     * =======================================
     */
    internal TsFileServer(ServerForm server_form, string access_key, int port, int buffer_count, string ext,
          TsServerRootDirectory root_direcotries, bool send_filetime, int max_fileinfo_read)
    {
      this.server_form = server_form;
      this.access_key = access_key;
      this.port = port;
      this.ext_list = ext.Split(";".ToCharArray());
      this.root_direcotries = root_direcotries;
      this.send_filetime = send_filetime;
      this.max_fileinfo_transfer_count = max_fileinfo_read;
      udpSender = new TsPacketUdpWSender();
      tcpSender = new TsPacketTcpWSender();
      clientSender = new TsTcpClientSender();
      // UDP is the default sender until TRANSFER_MODE chooses another.
      this.sender = udpSender;
      this.fileReader = new TsFileReader();
      // With isLoop off, ListenStart ends the session with CLOSE_FILE once the reader's isRun
      // becomes false.
      this.fileReader.isLoop = false;
      this.fileReader.bufferCount = buffer_count;

      listener = new System.Net.Sockets.TcpListener(IPAddress.Any, port);
      // Set before Start so no other socket can share the port.
      this.listener.ExclusiveAddressUse = true;
      Exception except = null;
      // Up to 500 tries 100 ms apart, about 50 seconds, while Start keeps throwing. DoEvents keeps
      // the form responsive meanwhile. After the last failure, listener is set to null, the last
      // exception is rethrown and no thread is started.
      for (int i = 0; i < 500; i++)
      {
        try
        {
          listener.Start();
          except = null;
        }
        catch (Exception e)
        {
            this.server_form.write_log("リスナを起動しています・・・。");
            except = e;
            Application.DoEvents();
            Thread.Sleep(100);
            continue;
        }
        break;
      }
      if (except != null)
      {
            listener = null;
            throw except;
      }

      // Set before the thread starts so the while condition in ListenStart is already true.
      loop_flg = true;
      thread = new Thread(new ThreadStart(this.ListenStart));
      thread.Start();
      this.server_form.write_log("接続待ち受けを開始しました。");
    }

    /// <summary>
    /// 接続クライアントのアドレス
    /// </summary>
    internal string ClientAddress
    {
      get { return clientAddress; }
    }

    /* ***************************************
     * ディレクトリオープン
     * =======================================
     */
    private string[] openDir(string dir)
    {
      try
      {
        // The same string as the folder being paged means "send the next page" from que_now_finfo.
        // For example, a folder with more entries than one page returns a list ending in "NEXT",
        // and the client repeats the request to get the rest.
        bool is_new_open = (now_open_dir != dir);
        ArrayList list = new ArrayList();
        if (is_new_open)
        {
          /* *** 最初の読み込み *** */
          now_open_dir = dir;
          now_open_dir4remote = dir;
          // Files left over from the pages of the folder opened before are not listed here.
          que_now_finfo = null;
          TsRootDirectory[] root_dirs = root_direcotries.getRootDirectories();
          string open_dir = null;

          /* ディレクトリ確認＆追加準備 */
          if (now_open_dir4remote == "::") now_open_dir4remote = "";
          else if (now_open_dir4remote.Length > 1)
          {
            open_dir = root_direcotries.joinRootDir(now_open_dir4remote);
          }
          // A missing folder is handled like no folder, so it falls through to the root handling
          // below.
          if (open_dir != null && Directory.Exists(open_dir) == false) open_dir = null;
          // With one root its contents are shown directly under "alias::". With no roots the
          // result is empty and file_count is -1. With several roots only their entries are
          // listed; no files are queued, so the listing ends in one call.
          if (open_dir == null)
          {
            /* 全ドライブ指定等の場合 */
            if (root_dirs.Length == 1)
            {
              /* root_dirが1個の場合 */
              DirectoryInfo tdinfo = new DirectoryInfo(root_dirs[0].path);
              open_dir = tdinfo.FullName;
              now_open_dir4remote = root_dirs[0].alias + "::";
            }
            else if (root_dirs.Length == 0)
            {
              /* 1つも指定がない場合 */
              file_count = -1;
              return new string[0];
            }
            else
            {
              /* root_dirが複数個の場合 */
              list = createRootDir(root_dirs);
            }
          }


          /* ファイル情報追加 */
          if (open_dir != null)
          {
            // If the alias does not allow subfolders and the path goes past "alias::", the path is
            // cut back to the alias root. For example, "A::x\y" becomes "A::", and that root is
            // reopened.
            bool accsessibleFolderAlias = root_direcotries.isAcceptSubDirectory(now_open_dir4remote);
            if (!accsessibleFolderAlias && now_open_dir4remote.IndexOf("::") > 0 &&
              now_open_dir4remote.IndexOf("::") < now_open_dir4remote.Length - 2)
            {
              now_open_dir4remote = now_open_dir4remote.Substring(0, dir.IndexOf("::") + 2);
              open_dir = root_direcotries.joinRootDir(now_open_dir4remote);
              if (open_dir == null || Directory.Exists(open_dir) == false)
              {
                file_count = -1;
                return new string[0];
              }
            }



            DirectoryInfo dinfo = new DirectoryInfo(open_dir);
            if (dinfo.Exists)
            {
              // A parent entry comes first when the path has a parent alias.
              string parent_alias = TsServerRootDirectory.splitParentDirectory(now_open_dir4remote);
              if (parent_alias != "")
              {
                addDirecotryInfoString(parent_alias, dinfo.Parent, list);
              }


              // At a root, a "::" entry lets the client go back to the root list when there are
              // several roots. Below a root, a backslash is appended so entries read as
              // "prefix\name".
              if (TsServerRootDirectory.isRootDirectory(now_open_dir4remote))
              {
                if (root_dirs.Length > 1 && parent_alias != "::")
                {
                  /* root_dirが複数個の場合 */
                  addDirecotryInfoString("::", null, list);
                }

              }
              else
              {
                now_open_dir4remote += "\\";
              }

              // Subfolders are listed only when the alias accepts subdirectories.
              if (accsessibleFolderAlias)
              {
                DirectoryInfo[] subDinfo = dinfo.GetDirectories();

                foreach (DirectoryInfo sdinfo in subDinfo)
                {
                  addDirecotryInfoString(now_open_dir4remote + sdinfo.Name, sdinfo, list);
                }
              }

              FileInfo[] finfos = dinfo.GetFiles();
              // Every file is queued here, and the loop below lists them a page at a time.
              que_now_finfo = new Queue<FileInfo>(finfos);

              // The extension set is rebuilt for this folder, and ".ts" is added whatever ext_list
              // holds.
              file_count = 0;
              hshExt.Clear();
              foreach (string e in ext_list)
              {
                string ext = e.Replace("*", "").ToLower();
                hshExt[ext] = ext;
              }
              hshExt[".ts"] = ".ts";

            }
            else
            {
              file_count = -1;
            }
          }
        }

        /* 各ファイルの情報を追加 */
        if (que_now_finfo != null && que_now_finfo.Count > 0)
        {
          // count grows only for newly created ClassTsFile entries, so cached files do not fill a
          // page. With a limit of 4 and 10 new TS files, calls return 4 plus NEXT, then 4 plus
          // NEXT, then 2. With exactly 8 files, the third call finds the queue empty and returns
          // an empty list.
          lock (hshFileInfo)
          {
            int count = 0;
            while (que_now_finfo.Count > 0)
            {
              FileInfo finfo = que_now_finfo.Dequeue();

              string movie_time = "-:--:--";
              ClassTsFile ctfile;
              // Cached files are listed whatever their extension. Their movie time is "" when
              // send_filetime is off.
              if (hshFileInfo.ContainsKey(finfo.FullName))
              {
                ctfile = (ClassTsFile)hshFileInfo[finfo.FullName];
                movie_time = send_filetime ? ctfile.getMovieTime() : "";
              }
              else
              {
                // New files with an unaccepted extension are skipped and do not count toward the
                // page.
                if (hshExt.ContainsKey(finfo.Extension.ToLower()) == false)
                {
                  /* TSで無ければ追加しない */
                  continue;
                }
                ctfile = new ClassTsFile(finfo.FullName);
                hshFileInfo[finfo.FullName] = ctfile;
                if (send_filetime) movie_time = ctfile.getMovieTime();
                else movie_time = "";
                count++;
              }
              // Entries whose movie time is null are left out. Each line is prefix plus name, the
              // update time as "yyyy/MM/dd HH:mm:ss", the length and the movie time, separated by
              // tabs.
              if (movie_time != null)
              {
                list.Add(now_open_dir4remote +
                  ctfile.FileName + "\t" + ctfile.LastUpdateTime.ToString("yyyy/MM/dd HH:mm:ss") +
                  "\t" + ctfile.FileLength + "\t" + movie_time);
                file_count++;
              }

              /* サイズオーバーチェックして、超えている場合次のリードの為次情報を追加 */
              if (max_fileinfo_transfer_count > 0 && max_fileinfo_transfer_count <= count)
              {
                list.Add("NEXT");
                break;
              }
            }
          }
        }

        // After the last page the same folder is read again from the start (a dialog opened again).
        if (!list.Contains("NEXT")) now_open_dir = null;
        return (string[])list.ToArray(typeof(string));
      }
      catch (Exception e)
      {
        // Any exception gives an empty listing and sets file_count to -1.
        file_count = -1;
        CommonLog.write_debug("ディレクトリオープンエラー", e);
        return new string[0];
      }
    }

    /// <summary>
    /// Adds one "alias::" entry per configured root.
    /// </summary>
    private ArrayList createRootDir(TsRootDirectory[] root_dirs)
    {
      ArrayList list = new ArrayList();
      foreach (TsRootDirectory srd in root_dirs)
      {
        DirectoryInfo tdinfo = new DirectoryInfo(srd.path);
        addDirecotryInfoString(srd.alias + "::", tdinfo, list);
      }

      return list;
    }


    /// <summary>
    /// The "::" entry gets a blank date and never reads dinfo, so dinfo may be null only for that
    /// alias. Other roots are marked &lt;ROOT DIR&gt; and plain folders &lt;DIR&gt;.
    /// </summary>
    private void addDirecotryInfoString(string dir_alias, DirectoryInfo dinfo, ArrayList ary)
    {
      if (dir_alias == "::")
      {
        ary.Add(dir_alias + "\t \t<ROOT DIR>");
        return;
      }
      
      if (TsServerRootDirectory.isRootDirectory(dir_alias))
      {
        ary.Add(dir_alias + "\t" + dinfo.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss") + "\t<ROOT DIR>");
        return;
      }

      ary.Add(dir_alias + "\t" + dinfo.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss") + "\t<DIR>");
    }





    /* ***************************************
     * 接続要求待ち処理
     * =======================================
     */
    private void ListenStart()
    {
      try
      {
        while (loop_flg)
        {
          // Pending is polled every 100 ms so a cleared loop_flg is noticed without blocking in
          // Accept.
          if (listener.Pending())
          {
            TsTcpClientServer connecter = null;
            try
            {
              is_connecting = true;
              connecter = new TsTcpClientServer(listener.AcceptTcpClient());
              // While this client is served, a posted async accept hands any other client to
              // cancelConnectCallback, which refuses it.
              listener.BeginAcceptTcpClient(cancelConnectCallback, listener);
              IPEndPoint ep = (IPEndPoint)connecter.tcp_client.Client.RemoteEndPoint;
              clientAddress = ep.Address.ToString();
              server_form.write_log(clientAddress, "接続しました。");
              server_form.updateWindowControl();

              /* 通信処理 */
              int connect_status = 0;
              string down_status = "クライアントとの接続を切断しました。";
              file_full_sec = 0;
              // connect_status: 0 means not authenticated or back after CLOSE_FILE, 1
              // authenticated, 2 transfer mode set, 3 file open, and a negative value ends the
              // session.
              while (loop_flg && connect_status >=0 && connecter.IsConnecting)
              {
                Response(connecter, ref connect_status, ref down_status);
                // Once a file is open and the reader has stopped running, CLOSE_FILE is sent and
                // the session ends.
                if (connect_status >=3)
                {
                  if (fileReader.isRun == false)
                  {
                    connecter.sendData(TsTcpClientServer.CONNECT_TYPE.CLOSE_FILE, null);
                    connect_status = -1;
                    down_status = "ファイルの再生を終了しました。";
                    break;
                  }
                }
                if (!connecter.IsConnecting)
                {
                  connect_status = -1;
                  break;
                }
                if (connecter.checkTimeout(true))
                {
                  connect_status = -1;
                  down_status = "クライアントとの通信が途絶えました。";
                  break;
                }
                // Only positive durations are sent, as a 4-byte int. file_full_sec was reset to 0
                // at session start, so the first positive value is always sent.
                if (file_full_sec != fileReader.getFullSec())
                {
                  int fs = fileReader.getFullSec();
                  if (fs > 0)
                  {
                    file_full_sec = fs;
                    byte[] bytes = new byte[4];
                    TsTcpClientServer.int2byte(file_full_sec, bytes, 0);
                    connecter.sendData(TsTcpClientServer.CONNECT_TYPE.FULL_SEC, bytes);
                  }
                }
              }
              server_form.write_log(clientAddress, down_status);
            }
            catch (Exception e)
            {
                server_form.write_log("通信関連の処理でエラーが発生しました。\r\n", e.Message);
            }
            // If the listener restarts, the loop waits for the next client; otherwise it leaves
            // the loop and stops the listener below.
            is_connecting = false;
            if (rebootConnect(connecter)) continue;
            break;
          } else Thread.Sleep(100);
        }
      }
      catch (Exception e)
      {
        CommonLog.write_debug("通信スレッドでエラーが発生しました。", e);
        server_form.write_log("通信スレッドでエラーが発生しました。 " + e.Message);
      }

      try
      {
        listener.Stop();
        server_form.write_log("", "接続待ち受けを終了しました。");
      }
      catch (Exception e)
      {
        CommonLog.write_debug("接続待ち受け終了失敗", e);
      }
      listener = null;
    }

    /* ***************************************
     * 再起動処理
     * =======================================
     */
    private bool rebootConnect(TsTcpClientServer connecter)
    {
      // Playback, the open file and the client socket are closed, and the paging state is cleared,
      // so the next client starts from scratch.
      fileReader.Stop();
      fileReader.closeFile();
      if (connecter != null) connecter.close();
      clientAddress = "";
      now_open_dir = null;
      que_now_finfo = null;
      if (loop_flg)
        server_form.updateWindowControl();

      // Stopping the listener also ends the async accept posted in ListenStart; its callback
      // catches the resulting ObjectDisposedException.
      listener.Stop();
      server_form.write_log("");
      Exception except = null;
      bool irei_log = false;

      /* 検索情報消去 */
      lock (hshFileInfo)
      {
        // Keys are collected first and removed afterwards, because a Hashtable cannot change while
        // its keys are being enumerated.
        Queue q = new Queue();
        foreach (string ff in hshFileInfo.Keys)
        {
          ClassTsFile ct = (ClassTsFile)hshFileInfo[ff];
          if (ct.getMovieTime() == null) q.Enqueue(ff);
        }
        while (q.Count > 0)
        {
          hshFileInfo.Remove(q.Dequeue());
        }
      }
      
      /* リスナの再開始 */

      for (int i = 0; i < 1000 && loop_flg; i++)
      {
        try
        {
          Thread.Sleep(100);
          listener.Start();
          except = null;
        }
        catch (Exception e)
        {
          server_form.write_log("リスナを再起動しています・・・。");
          except = e;
          irei_log = true;
          continue;
        }
        break;
      }
      if (except != null)
      {
        CommonLog.write_debug("リスナの再起動に失敗しました。", except);
        server_form.write_log("リスナの再起動に失敗しました。 " + except.Message);
        return false;
      }

      // irei_log records that at least one retry was needed.
      if (irei_log) {
        server_form.write_log("リスナを再起動しました。");
      }else{
        server_form.write_log("");
      }

      return true;
    }

    /* ***************************************
     * 受信データ処理
     * =======================================
     */
    private void Response(TsTcpClientServer connecter, ref int connect_status, ref string down_status)
    {
      // A null result means no message this round, and the caller goes on to its timeout and
      // duration checks.
      TcpReadData resData = connecter.readResData();

      if (resData == null) {
        return;
      }

      /* クライアントからの接続（接続確立市開始時のみの処理） */
      if (connect_status == 0 || resData.Type == TsTcpClientServer.CONNECT_TYPE.SERVER_CONNECT)
      {
        if (resData.Type != TsTcpClientServer.CONNECT_TYPE.SERVER_CONNECT)
        {
          connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "通信手順が不正です。（アクセス認証）");
          down_status = "手順の異なる接続要求を受信しました。";
          connect_status = -1;
          return;
        }
        /* サーバ接続要求(アクセス認証) */
        string ss = resData.GetString();
        if (ss != this.access_key)
        {
          /* アクセスキー不一致通知 */
          connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "アクセスキーが一致しませんでした。");
          down_status = "異なるアクセスキーでの接続要求がありました。";
          connect_status = -1;
        }
        else
        {
          /* アクセスキー一致OK応答 */
          connect_status = Math.Max(connect_status, 1);
          byte[] b = TsTcpClientServer.string2byte(Application.ProductVersion);
          byte[] rev = new byte[4 + b.Length];
        
          TsTcpClientServer.int2byte(connect_status, rev, 0);
          Array.Copy(b, 0, rev, 4, b.Length);
          connecter.sendData(TsTcpClientServer.CONNECT_TYPE.SERVER_CONNECT, rev);
        }
        return;
      }

      /* 処理形態によって処理分岐 */
      switch (resData.Type)
      {
        // Reachable only after authentication. The reply is the requested string, a newline, then
        // the entries joined by newlines.
        case TsTcpClientServer.CONNECT_TYPE.OPEN_DIRECTORY:
          /* ディレクトリ情報要求 */
          string df = resData.GetString();
          string[] fnames = openDir(df);
          connecter.sendString(resData.Type, df + "\n" + string.Join("\n", fnames));
          break;

        case TsTcpClientServer.CONNECT_TYPE.TRANSFER_MODE:
          /* 送信リクエスト */
          try
          {
            // The sender is chosen only before a file is open. Payload layout: mode int at 0 (0
            // UDP, 1 TCP, other values the connection sender), port int at 4, packet count int at
            // 8, start wait int at 12, flag bytes 16 to 22, TOT value int at 23.
            if (connect_status < 3)
            {

              switch (resData.GetInt(0))
              {
                case 0:
                  sender = this.udpSender;
                  udpSender.setConnecter(connecter);
                  sender.setEndPoint(connecter.EndPoint.Address, resData.GetInt(4));
                  fileReader.ReWritePAT = true;
                  break;
                case 1:
                  // On a TCP library error the inner break leaves only the inner switch; the
                  // negative status then ends this case.
                  if (tcpSender.getDllError() != null)
                  {
                    connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "サーバー側でエラーが発生しました。\r\n" +
                      tcpSender.getDllError());
                    down_status = tcpSender.getDllError();
                    connect_status = -1;
                    break;
                  }
                  sender = tcpSender;
                  tcpSender.setConnecter(connecter);
                  sender.setEndPoint(connecter.EndPoint.Address, resData.GetInt(4));
                  fileReader.ReWritePAT = true;
                  break;
                default:
                  sender = this.clientSender;
                  clientSender.setConnecter(connecter);
                  fileReader.ReWritePAT = false;
                  break;
              }
            }

            if (connect_status < 0) break;
            sender.PacketCount = resData.GetInt(8);
            if (sender == this.clientSender)
            {
              try
              {
                // The send buffer is only ever enlarged, never reduced.
                connecter.tcp_client.SendBufferSize = Math.Max(connecter.tcp_client.SendBufferSize, TsTcpClientServer.CalcTcpBufferSize(sender.PacketCount));
              }
              catch(Exception e)
              {
                CommonLog.write_debug("送信バッファサイズ設定失敗 " + 
                  connecter.tcp_client.SendBufferSize + " -> " + TsTcpClientServer.CalcTcpBufferSize(sender.PacketCount),e);
              }
            }
            wait_star_time = resData.GetInt(12);
            fileReader.setSendFakePAT(resData.GetByte(16));
            fileReader.setNoSendTypeD(resData.GetByte(17) == 0 ? false : true);
            fileReader.setRetrySeek(resData.GetByte(18) == 0 ? false : true);
            fileReader.isPacket188Byte = (resData.GetByte(19) == 0 ? false : true );
            // The connection sender always uses NO_CHANGE, ignoring bytes 20 and 23.
            if (sender == this.clientSender)
              fileReader.setSendTotType(TsReader.SendTotType.NO_CHANGE, 0);
            else
              fileReader.setSendTotType((TsReader.SendTotType)resData.GetByte(20), resData.GetInt(23));
            fileReader.setFirstSend100msec(resData.GetByte(21));
            fileReader.ChangePcrtime = (resData.GetByte(22) == 0 ? false : true);

            fileReader.TsSender = sender;
            // An empty TRANSFER_MODE is sent as the acknowledgement, and the status moves to 2
            // only if that send succeeds.
            if (connecter.sendData(resData.Type, null))
            {
              connect_status = Math.Max(connect_status, 2);
            }
          }
          catch (Exception e)
          {
            server_form.write_log(e.Message);
            connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, e.Message);
          }
          break;

        case TsTcpClientServer.CONNECT_TYPE.OPEN_FILE:
          /* ファイルオーブン要求 */
          if (connect_status < 2)
          {
            connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "通信手順が不正です。（ファイルオープン）");
            return;
          }
          string seiki_name = resData.GetString();
          fileReader.Stop();
          // A null path from joinRootDir is reported as a folder that could not be opened.
          string fi_name = root_direcotries.joinRootDir(seiki_name);
          if (fi_name == null)
          {
            fileReader.closeFile();
            connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "指定されたフォルダを開けませんでした。");
            break;
          }

          if (fileReader.setFilename(fi_name))
          {
            // Reply layout: file length as a long at 0, duration at 8, read packet size at 12. The
            // status moves to 3 only if the reply is sent.
            byte[] bytes = new byte[16];
            TsTcpClientServer.long2byte(fileReader.getFileLength(), bytes, 0);
            file_full_sec = fileReader.getFullSec();
            TsTcpClientServer.int2byte(file_full_sec, bytes, 8);
            TsTcpClientServer.int2byte(fileReader.ReadPacketSize, bytes, 12);
            if (connecter.sendData(resData.Type, bytes))
            {
              server_form.write_log(clientAddress, seiki_name + " をオープン");
              connect_status = Math.Max(connect_status, 3);
            }
            // isPause is set both before and after Start so the reader stays paused;
            // SELECT_SERVICE or PAUSE unpauses it later.
            fileReader.isPause = true;
            fileReader.Start(wait_star_time);
            fileReader.isPause = true;
          }
          else
          {
            fileReader.closeFile();
            connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "指定されたファイルを開けませんでした。\r\n" + fi_name);
          }
          break;

        case TsTcpClientServer.CONNECT_TYPE.TS_DATA:
          // sendNext runs for every TS_DATA, before the status check.
          clientSender.sendNext();
          //  TS送信 
          if (connect_status < 3)
          {
            /* 通信手順エラー */
            connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "通信手順が不正です。（データ送信）");
            return;
          }
          break;

        case TsTcpClientServer.CONNECT_TYPE.SELECT_SERVICE:
          if (connect_status < 3)
          {
            /* 通信手順エラー */
            connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "通信手順が不正です。（サービス選択）");
            return;
          }
          // Choosing a service also resumes playback.
          fileReader.isPause = false;
          fileReader.SendService = resData.GetInt(0);
          break;

        case TsTcpClientServer.CONNECT_TYPE.PAUSE:
          if (connect_status < 3)
          {
            /* 通信手順エラー */
            connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "通信手順が不正です。（ポーズ）");
            return;
          }
          // 0 pauses and any other value resumes; only a resume is acknowledged.
          fileReader.isPause = (resData.GetInt(0) == 0 ? true : false);
          if (!fileReader.isPause)
          {
            connecter.sendData(resData.Type, null);
          }
          break;

        case TsTcpClientServer.CONNECT_TYPE.SEEK_SEC:
          if (connect_status < 3)
          {
            /* 通信手順エラー */
            connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "通信手順が不正です。（シーク）");
            return;
          }
          
          // After the seek the reader is briefly unpaused, the method waits for wait4pause_end,
          // and the reader is paused again before the acknowledgement.
          fileReader.seekSec(resData.GetInt(0));
          fileReader.isPause = false;
          fileReader.wait4pause_end();
          fileReader.isPause = true;

          connecter.sendData(resData.Type, null);
          break;

        case TsTcpClientServer.CONNECT_TYPE.CLOSE_FILE:
          fileReader.Stop();
          connecter.sendData(resData.Type, null);
          // Resetting to 0 keeps the socket open, but the next message must be SERVER_CONNECT
          // again.
          connect_status = 0;
          down_status = "クライアントから再生終了されました。";
          break;

        case TsTcpClientServer.CONNECT_TYPE.CLOSE_CONNECT:
          fileReader.Stop();
          connect_status = -1;
          down_status = "クライアントから接続を切断されました。";
          break;
        // An error from the client ends the session, and its text becomes the disconnect log
        // message.
        case TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR:
          connect_status = -1;
          server_form.write_log(clientAddress, resData.ErrorString);
          down_status = resData.ErrorString;
          break;
        // This type only travels from server to client, so receiving it is answered with an error.
        case TsTcpClientServer.CONNECT_TYPE.ANSYNC_DATA:
          /* 同期データ用パケットがクライアント発信なのでエラー。*/
          connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "サーバー側でデータの受信に失敗しました。。");
          break;

        case TsTcpClientServer.CONNECT_TYPE.ALIVE:
          /* 何もしない。アプリの停止やエラー判明の為の処理*/
          break;
        default:
          /* 不正要求通知 */
          connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "不明な要求コードです。");
          break;

      }

    }

    /* ***************************************
     * 終了処理
     * =======================================
     */
    internal void stopServer()
    {
      // The reader is stopped before loop_flg is cleared. The thread gets up to 20000 ms, in 100
      // ms Join steps with DoEvents between them, and is then aborted. The join is skipped when
      // this runs on the listening thread itself.
      lock (this)
      {
        /* スレッド止める前にストリーム止める */
        fileReader.Stop();
        fileReader.closeFile();

        loop_flg = false;
        if (thread != null && thread != Thread.CurrentThread)
        {
          int count = 20000;
          while (count > 0)
          {
            if (thread.Join(100)) break;
            count -= 100;
            Application.DoEvents();
          }
          if (count <= 0)
          {
            /* 不測の事態で終了されないので強制終了 */
            CommonLog.write_debug("スレッド強制終了");
            thread.Abort();
            listener = null;
          }
        }
        thread = null;
        server_form.updateWindowControl();
      }
      // The cache is cleared after the lock is released.
      hshFileInfo.Clear();
    }


    /* ***************************************
     * 再生サーバークローズ
     * =======================================
     */
    internal void closeAll()
    {
      // The senders are closed before stopServer stops the listening thread.
      fileReader.Stop();
      udpSender.close();
      tcpSender.close();
      clientSender.close();
      stopServer();
    }

    /* ***************************************
     * 複数のクライアントから接続された場合の処理
     * =======================================
     */

    private void cancelConnectCallback(IAsyncResult ar)
    {
      // Each extra client is accepted, sent a SERVER_ERROR refusal and closed after 100 ms, then
      // the accept is posted again so later clients are refused too. Once the listener is stopped,
      // ObjectDisposedException ends this chain.
      TcpListener _listener = ar.AsyncState as TcpListener;
      TsTcpClientServer connecter = null;

      try {
        //クライアントからの接続要求を受諾する
        TcpClient tcpClient = _listener.EndAcceptTcpClient(ar);
        connecter = new TsTcpClientServer(tcpClient);
        connecter.sendString(TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR, "他のクライアントと接続中です。");
        server_form.write_log(tcpClient.Client.RemoteEndPoint.ToString(), "接続をキャンセルしました。");
        server_form.updateWindowControl();
        Thread.Sleep(100);
        connecter.close();
        _listener.BeginAcceptTcpClient(cancelConnectCallback, _listener);
      }catch(System.ObjectDisposedException e){
        CommonLog.write_debug("複数接続待ち終了",e);
      }catch(Exception e){
        CommonLog.write_debug("２つ目の接続のキャンセル失敗",e);
      }
    }
    internal bool isConnecting
    {
      get { return is_connecting; }
    }
    /// <summary>
    /// Returns 0 when there is no reader.
    /// </summary>
    internal int getNowBufferCount()
    {
      if (fileReader != null)
      {
        return fileReader.getNowBufferCount();
      }
      return 0;
    }
  }
}
