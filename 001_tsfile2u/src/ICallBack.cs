/*
 * Declares the interface a playback component uses to tell its owner about seek end, play start,
 * abnormal end, a switch to full-second mode and PCR wraparound. It also declares an enum of
 * numbered key-event codes.
 */
using System.Timers;
using System.Net.Sockets;
using System.Windows.Forms;

namespace tsfile2u
{
    interface ICallBack
    {

        /// <summary>
        /// 成功・失敗に関わらず通信終了で呼び出し
        /// </summary>
        void callback4SeekEnd();

        /// <summary>
        /// 最初のデータが到着したために再生開始(リトライ時には呼ばれない)
        /// </summary>
        void callback4PlayStart();

        /// <summary>
        /// 異常終了才2秒後に呼びだし
        /// </summary>
        void callback4PlayEnd();

        /// <summary>
        /// 高画質録画モードへの変更を通知
        /// </summary>
        void callback4ChangeFullsec();

        /// <summary>
        ///   PCRのラップタイムを計測してレートを算出
        /// </summary>
        void callback4PcrWrapAround();
    }

    /// <summary>
    /// Values run without gaps from 0 to 16, so they can be stored as ints. The five
    /// PLAY_START_nSEC entries sit in order between PLAY_START and PLAY_END.
    /// </summary>
    enum SEND_KEY_EVENT : int
    {
        NONE = 0,
        BEFORE_START = 1,
        PLAY_START = 2,
        PLAY_START_1SEC = 3,
        PLAY_START_2SEC = 4,
        PLAY_START_3SEC = 5,
        PLAY_START_4SEC = 6,
        PLAY_START_5SEC = 7,
        PLAY_END = 8,
        AFTER_END = 9,
        PAUSE_START = 10,
        PAUSE_END = 11,
        SEEK_START = 12,
        SEEK_END = 13,
        MAXMIZE = 14,
        NORMALIZE = 15,
        CHANGE_FULLSEC = 16,
    }
}
