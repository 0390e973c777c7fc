/*
 * Wraps a TS file for the playlist view and builds its display row on the first call, then hands
 * back that same ListViewItem object on every later call.
 */
using System.Windows.Forms;

namespace tsfile2u
{
    /// <summary>
    /// プレイリストに登録するTSファイル
    /// </summary>
    internal class ClassTsFilePlayListData : ClassTsFile
    {
        private ListViewItem lvi = null;

        internal ClassTsFilePlayListData(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// プレイリストに表示する項目（名前、更新日時、サイズ、時間、フルパス）
        /// 同じファイルには常に同じ項目を返す
        /// </summary>
        internal ListViewItem getListViewItem()
        {
            // The row is built once, so later changes to the file's name, time, size or length
            // never reach the cached item.
            if (lvi == null)
            {
                lvi = new ListViewItem(new string[] { this.FileName, this.LastUpdateTime.ToString("yyyy/MM/dd HH:mm:ss"), this.FileLength.ToString("#,0"), this.getMovieTime(), this.FullName });
            }
            return lvi;
        }
    }
}
