/*
 * A playlist list box that accepts drops of Media lists or Album objects and inserts them through
 * PlayListViewModel at the drop point. It shows an insert adorner while a drag is over an item,
 * deletes the selected entries when Delete is pressed, and starts drags of its own selection at a
 * PlayListItem's request. Drops and deletes only take effect when DataContext is a
 * PlayListViewModel and are otherwise ignored.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using WMPlayListEditor.gui.util;


namespace WMPlayListEditor.gui
{
    /// <summary>
    /// PlayListPane.xaml の相互作用ロジック
    /// </summary>
    public partial class PlayListPane : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The adorner currently shown for the drag, or null when none is shown.
        /// </summary>
        ListBoxInsertAdorner _insertAdorner;

        #region Constructor & Init
        public PlayListPane()
        {
            InitializeComponent();
        }
        public void Init()
        {

        }
        #endregion

        #region Drag Drop
        private void lbPlayList_DragEnter(object sender, DragEventArgs e)
        {
            // Null when the pointer is over no item, such as the empty area below the last row, in
            // which case no adorner is shown.
            var dropPositionItem = ListBoxUtil.GetListBoxItem(lbPlayList, e.GetPosition(lbPlayList));
            if (dropPositionItem == null)
            {
                return;
            }

            ShowAdorner(dropPositionItem);
        }

        private void lbPlayList_DragOver(object sender, DragEventArgs e)
        {
            // Only the two payload types produced by this pane and AlbumListPane are accepted;
            // anything else, such as files, gets None.
            if (e.Data.GetDataPresent(typeof(List<media.Media>)) ||
                e.Data.GetDataPresent(typeof(media.Album)))
            {
                e.Effects = DragDropEffects.Copy;
                e.Handled = true;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void lbPlayList_Drop(object sender, DragEventArgs e)
        {
            // Removed first, so the adorner disappears whatever the payload turns out to be.
            HideAdorner();

            if (e.Data.GetDataPresent(typeof(List<media.Media>)))
            {
                var source = (List<media.Media>)e.Data.GetData(typeof(List<media.Media>));
                var viewModel = (this.DataContext as vm.PlayListViewModel);

                if (viewModel != null)
                {
                    // The insert position is worked out again from the drop point, not taken from
                    // the item where the drag entered.
                    viewModel.InsertMusic(source, ListBoxUtil.GetListBoxItemIndex(lbPlayList, e.GetPosition(lbPlayList)));
                }
            }

            // This check is separate from the one above, so a data object carrying both formats
            // would be inserted twice.
            if (e.Data.GetDataPresent(typeof(media.Album)))
            {
                var source = (media.Album)e.Data.GetData(typeof(media.Album));
                var viewModel = (this.DataContext as vm.PlayListViewModel);

                if (viewModel != null)
                {
                    viewModel.InsertMusic(source, ListBoxUtil.GetListBoxItemIndex(lbPlayList, e.GetPosition(lbPlayList)));
                }
            }


        }

        private void lbPlayList_DragLeave(object sender, DragEventArgs e)
        {
            HideAdorner();
        }
        private void lbPlayList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                vm.PlayListViewModel viewModel = this.DataContext as vm.PlayListViewModel;
                if (viewModel != null)
                {
                    // Passes every selected entry; with nothing selected, the list is empty.
                    viewModel.DeletePlayList(GetSelectedPlaylistItem());
                }
            }

        }
        private List<media.Media> GetSelectedPlaylistItem()
        {
            var dragData = new List<media.Media>();

            // Every selected item is cast to Media, so the list box must hold Media objects.
            foreach (Object item in this.lbPlayList.SelectedItems)
            {
                dragData.Add((media.Media)item);
            }

            return dragData;
        }

        public void StartDragPlayList(Control dragItem)
        {
            // A drop back onto this same list box goes through the List<Media> branch of
            // lbPlayList_Drop.
            DragDrop.DoDragDrop(dragItem, GetSelectedPlaylistItem(), DragDropEffects.Copy);
        }

        private void ShowAdorner(ListBoxItem dropPositionItem)
        {
            _insertAdorner = new ListBoxInsertAdorner(dropPositionItem);
        }

        private void HideAdorner()
        {
            // The null check lets both Drop and DragLeave call this, in either order, whether or
            // not an adorner exists.
            if (_insertAdorner != null)
            {
                _insertAdorner.Detach();
                _insertAdorner = null;
            }
        }
        #endregion // Drag Drop

    }
}
