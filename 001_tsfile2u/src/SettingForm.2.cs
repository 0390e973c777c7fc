using System.Resources;
using System.Windows.Forms;

namespace tsfile2u
{
    public partial class SettingForm : Form
    {
        #region 録画中だったらresumeするための
        /// <summary>
        /// Pairs a file path with a resume position in seconds, so a file still being recorded can
        /// be processed later.
        /// </summary>
        private class clsResume
        {
            public clsResume()
            {
            }
            internal int resume_sec = 0;
            internal string filepath = "";
        }
        #endregion

        #region 変換対象拡張子のenum

        internal enum ExtensionType
        {
            /// <summary>
            /// NONE is the first member, so an unset ExtensionType defaults to it.
            /// </summary>
            NONE,
            MPEG2TS,
            SJIS_TEXT,
            UTF8_TEXT,
        }

        #endregion
    }
}
