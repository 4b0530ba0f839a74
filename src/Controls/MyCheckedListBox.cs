using System.Windows.Forms;

namespace FenneVan.Controls
{
    /// <summary>
    /// 設定パネルで使うチェック付きリストボックス
    /// </summary>
    public class MyCheckedListBox : CheckedListBox
    {
    }
}
