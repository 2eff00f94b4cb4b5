/*
 * Shows a list of albums and passes each newly selected Album to the RootPane controller. It can
 * also start a copy drag whose payload is the selected Album object.
 */
using System.Windows;
using System.Windows.Controls;
using WMPlayListEditor.media;
using WMPlayListEditor.vm;

namespace WMPlayListEditor.gui
{
    /// <summary>
    /// AlbumListPane.xaml の相互作用ロジック
    /// </summary>
    public partial class AlbumListPane : System.Windows.Controls.UserControl
    {
        #region Constructor & Init

        /// <summary>
        /// Must be set before the first selection change, because the handler calls it without a
        /// null check.
        /// </summary>
        public RootPane Controller { get; set; }

        public void Init()
        {

        }

        public AlbumListPane()
        {
            InitializeComponent();
        }

        #endregion Constructor & Init

        #region Event
        private void lbAlbums_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when the selection is cleared, so returning here avoids casting
            // a null item and passing it on.
            if (lbAlbums.SelectedIndex == -1) { return; }
            Album selected = (Album)this.lbAlbums.SelectedItem;
            Controller.SelectAlbum(selected);
        }
        #endregion Event

        #region DragDrop
        /// <summary>
        /// Does nothing when no album is selected. PlayListPane's drop handler recognises the Album
        /// payload by its type.
        /// </summary>
        public void StartDragPlayList(Control dragItem)
        {
            var item = GetSelectedMediaListItem();
            if(item != null){
                DragDrop.DoDragDrop(dragItem, item, DragDropEffects.Copy);
            }
        }

        private Album GetSelectedMediaListItem()
        {
            if (0 <= lbAlbums.SelectedIndex)
            {
                Album selected = (Album)this.lbAlbums.SelectedItem;
                return selected;
            }
            return null;
        }

        #endregion //DragDrop
    }
}
