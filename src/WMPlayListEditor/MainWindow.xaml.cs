/*
 * A window whose text box accepts a dropped file and lists every attribute name and value that
 * Windows Media Player reports for it. PreviewDragOver marks file drops as copyable, and Drop
 * reads the first path and fills the text box through GetInfo.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using WMPLib;

namespace WMPlayListEditor
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {

        public MainWindow()
        {
            InitializeComponent();
        }

        private void textBox1_DragOver(object sender, DragEventArgs e)
        {
        }

        private void textBox1_Drop(object sender, DragEventArgs e)
        {
            // The `as` cast yields null for non-file data, so such drops are ignored. When several
            // files are dropped, only the first is read.
            string[] fileNames = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (fileNames != null)
            {
                textBox1.Text = GetInfo(fileNames[0]);
            }         
        }

        private void textBox1_PreviewDragOver(object sender, DragEventArgs e)
        {
            // FileDropした場合、テキストを表示を表示するよう指定
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
                // Marking the preview event handled stops it from reaching later handlers that
                // skip handled events, so the Copy effect set here is the one that stands.
                e.Handled = true;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private string GetInfo(string path)
        {
            // 作成
            var wmp = new WindowsMediaPlayerClass();
            // ファイル名を指定
            var media = wmp.newMedia(path);
            // the number of attributes 
            var attriCount = media.attributeCount;
            // 属性を表示
            var sb = new StringBuilder();
            // Attribute indices run from 0 to attributeCount - 1. Each one becomes a line of the
            // form name「value」 followed by a newline.
            for (var attriNo = 0; attriNo < attriCount; attriNo++)
            {
                var attriName = media.getAttributeName(attriNo);
                sb.Append(attriName).Append("「").Append(media.getItemInfo(attriName)).Append("」\n");
            }

            // A new player instance is created for every drop and closed here once the attributes
            // have been read.
            wmp.close();

            return sb.ToString();
        }

    }
}
