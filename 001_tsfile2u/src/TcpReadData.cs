/*
 * Holds one received reply: the request type, the response type and the payload bytes. The error
 * flag is decided once, at construction. A type mismatch marks an error, except for ALIVE replies
 * or requests of NONE, and so do SERVER_ERROR, CONNECT_ERROR and ANSYNC_DATA responses. The string
 * constructor always marks an error and stores the message as payload. The getters decode the
 * payload at given offsets through TsTcpClientServer's conversion helpers.
 */
using System;
using System.Net.Sockets;

namespace tsfile2u
{
    /// <summary>
    /// 受信データを調べるための構造体
    /// </summary>
    class TcpReadData
    {
        TsTcpClientServer.CONNECT_TYPE request_type;
        TsTcpClientServer.CONNECT_TYPE response_type;
        /// <summary>
        /// Never null after setup; a null argument becomes an empty array.
        /// </summary>
        byte[] data;
        bool is_error;

        /// <summary>
        /// エラーかどうか
        /// </summary>
        internal bool IsError
        {
            get
            {
                return is_error;
            }
        }

        /// <summary>
        /// 応答の種別
        /// </summary>
        internal TsTcpClientServer.CONNECT_TYPE Type
        {
            get
            {
                return response_type;
            }
        }

        /// <summary>
        /// 応答の種別を文字列で取得する
        /// </summary>
        internal string TypeString
        {
            get
            {
                return response_type.ToString();
            }
        }

        /// <summary>
        /// リクエストと応答の種別が一致しないかどうか
        /// </summary>
        internal bool IsUnMatchType
        {
            get
            {
                // Example: request NONE from the two-argument constructor never mismatches, and
                // request X with response ALIVE returns false. Only differing types with neither
                // exception return true.
                if (request_type != response_type)
                {
                    if (response_type != TsTcpClientServer.CONNECT_TYPE.ALIVE && request_type != TsTcpClientServer.CONNECT_TYPE.NONE)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// エラーの理由
        /// </summary>
        internal string ErrorString
        {
            get
            {
                // ALIVE is checked before the error flag, so an ALIVE reply yields an empty string
                // even when the string constructor set is_error. A SERVER_ERROR reply returns its
                // payload as the message.
                if (this.response_type == TsTcpClientServer.CONNECT_TYPE.ALIVE)
                {
                    return "";
                }
                if (IsError)
                {
                    if (response_type == TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR)
                    {
                        return GetString();
                    }
                    else if (response_type == TsTcpClientServer.CONNECT_TYPE.CONNECT_ERROR)
                    {
                        return "接続に失敗しました。";
                    }
                    else if (response_type == TsTcpClientServer.CONNECT_TYPE.ANSYNC_DATA)
                    {
                        return "データの同期に失敗しました。";
                    }
                    else if (request_type != response_type)
                    {
                        return "リクエストと応答の種別が一致しませんでした。";
                    }
                    else
                    {
                        return "不明なエラーです。";
                    }
                }
                return "";
            }
        }

        internal TcpReadData(TsTcpClientServer.CONNECT_TYPE request_type, TsTcpClientServer.CONNECT_TYPE response_type, byte[] data)
        {
            setup(request_type, response_type, data);
        }

        internal TcpReadData(TsTcpClientServer.CONNECT_TYPE response_type, byte[] data)
        {
            setup(TsTcpClientServer.CONNECT_TYPE.NONE, response_type, data);
        }

        internal TcpReadData(TsTcpClientServer.CONNECT_TYPE request_type, TsTcpClientServer.CONNECT_TYPE response_type, string error)
        {
            setup(request_type, response_type, TsTcpClientServer.string2byte(error));
            // This runs after setup, so the flag is true whatever setup computed.
            is_error = true;
        }

        void setup(TsTcpClientServer.CONNECT_TYPE request_type, TsTcpClientServer.CONNECT_TYPE response_type, byte[] data)
        {
            this.request_type = request_type;
            this.response_type = response_type;

            // Each branch sets the same flag, so their order does not change the result. The flag
            // starts false and setup never clears it.
            if (IsUnMatchType)
            {
                is_error = true;
            }
            else if (response_type == TsTcpClientServer.CONNECT_TYPE.SERVER_ERROR || response_type == TsTcpClientServer.CONNECT_TYPE.CONNECT_ERROR)
            {
                is_error = true;
            }
            else if (response_type == TsTcpClientServer.CONNECT_TYPE.ANSYNC_DATA)
            {
                is_error = true;
            }

            if (data != null)
            {
                this.data = data;
            }
            else
            {
                this.data = new byte[0];
            }
        }

        public string GetString()
        {
            return GetString(0);
        }

        public string GetString(int offset)
        {
            // Reads from offset to the end of the payload, a length of data.Length minus offset.
            return TsTcpClientServer.byte2string(data, offset, data.Length - offset);
        }

        public string GetString(int offset, int size)
        {
            return TsTcpClientServer.byte2string(data, offset, size);
        }

        public int GetInt(int offset)
        {
            return TsTcpClientServer.byte2int(data, offset);
        }

        public long GetLong(int offset)
        {
            return TsTcpClientServer.byte2long(data, offset);
        }

        /// <summary>
        /// Returns the stored array itself, the same reference setup kept, so changes by the caller
        /// show up in later getters.
        /// </summary>
        public byte[] GetData()
        {
            return this.data;
        }

        /// <summary>
        /// This is the only getter here that checks the length. An offset at or past the payload
        /// length is logged and yields 0.
        /// </summary>
        public byte GetByte(int offset)
        {
            if (data.Length <= offset)
            {
                CommonLog.write_debug("転送データサイズをoffsetがオーバー (" + offset + " / " + data.Length);
                return 0;
            }
            return data[offset];
        }
    }
}
