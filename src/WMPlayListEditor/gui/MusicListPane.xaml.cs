/*
 * Shows the tracks of one album as MusicListItem rows, plays a selected track for preview, and
 * starts drags of the selected tracks. Reload rebuilds the header labels and the row list from
 * AlbumInfo. The preview buttons drive a single MediaPlayer whose current track is kept in
 * testPlaying. Rows call StartDragPlayList when the pointer moves far enough. Init must run before
 * any preview, since it creates the player.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using WMPlayListEditor.media;
using System.Windows.Documents;

namespace WMPlayListEditor.gui
{
    /// <summary>
    /// MusicListPane.xaml の相互作用ロジック
    /// </summary>
    public partial class MusicListPane : System.Windows.Controls.UserControl
    {
        MediaPlayer wmp;
        Media testPlaying;

        public Album AlbumInfo { get; set; }

        public RootPane Controller { get; set; }

        #region Constructor & Init
        public MusicListPane()
        {
            InitializeComponent();
        }
        public void Init()
        {
            wmp = new MediaPlayer();
            testPlaying = null;
            Reload();
        }

        /// <summary>
        /// Group descriptions are cleared before the null check so repeated calls never stack
        /// groupings. With no album the method returns and leaves the previous labels and items in
        /// place.
        /// </summary>
        public void Reload()
        {
            var view = lbMusics.Items;
            view.GroupDescriptions.Clear();
            if (AlbumInfo == null) { return; }

            //============================
            // 表示設定
            //============================
            lblArtistName.Content = AlbumInfo.Artist;
            lblAlbumName.Content = AlbumInfo.Title;
            lblAlbumPath.Text = AlbumInfo.DirPath;
            lblMusicCount.Content = AlbumInfo.Medias.Count + " Musics";
            lblMusicLength.Content = GetMusicTotalLength(AlbumInfo.Medias);
            imgAlbumArt.Source = AlbumInfo.AlbumArt;

            // Rows are built in the same order as AlbumInfo.Medias, which is what lets the preview
            // button map SelectedIndex straight back into Medias.
            List<MusicListItem> items = new List<MusicListItem>();
            foreach (Media i in AlbumInfo.Medias)
            {
                MusicListItem item = new MusicListItem();
                item.MediaInfo = i;
                item.Init();
                items.Add(item);
            }

            view.GroupDescriptions.Add(new PropertyGroupDescription() { Converter = new AlbumItemList() });
            lbMusics.ItemsSource = items;
        }
        /// <summary>
        /// Adds up MusicLength as seconds and formats minutes without wrapping to hours. Lengths
        /// 200 and 185 give 385, shown as "6:25", and a total of 3700 shows as "61:40".
        /// </summary>
        private string GetMusicTotalLength(List<Media> mediaList)
        {

            long length = 0;
            foreach (Media m in mediaList)
            {
                length += m.MusicLength;
            }

            long sec = length % 60;
            long min = (length - sec) / 60;
            string time = min + ":" + sec.ToString("00");

            return time;
        }


        #endregion Constructor & Init
        #region Mouse Event
        private void btnTestPlay_Click(object sender, RoutedEventArgs e)
        {
            if (testPlaying != null)
            {
                // 試聴中の場合は停止する
                StopTest();
            }
            if (lbMusics.SelectedIndex < 0)
            {
                // アイテム未選択なら、何もしない
                return;
            }

            Media play = AlbumInfo.Medias[lbMusics.SelectedIndex];
            PlayTest(play);
            testPlaying = play;
        }
        private void btnTestStop_Click(object sender, RoutedEventArgs e)
        {
            StopTest();
        }
        #endregion //Mouse Event
        private void PlayTest(Media play)
        {
            // The Uri constructor needs an absolute path here, and opening a new source replaces
            // whatever the player held.
            wmp.Open(new Uri(play.FilePath));
            wmp.Play();
            testPlaying = play;
        }

        private void StopTest()
        {
            // Stop is issued only while a preview is recorded, so a second press of the stop
            // button does nothing.
            if (testPlaying != null)
            {
                wmp.Stop();
                testPlaying = null;
            }
        }

        #region DragDrop
        public void StartDragPlayList(Control dragItem)
        {
            // DoDragDrop blocks until the drop completes or is cancelled, and it offers the
            // selected tracks as a List<Media> with only the copy effect.
            DragDrop.DoDragDrop(dragItem, GetSelectedMediaListItem(), DragDropEffects.Copy);
        }

        private List<Media> GetSelectedMediaListItem()
        {
            List<Media> selected = new List<Media>();
            // The cast holds because Reload sets ItemsSource only to lists of MusicListItem.
            foreach (MusicListItem i in this.lbMusics.SelectedItems )
            {
                selected.Add(i.MediaInfo);                
            }
            return selected;
        }

        #endregion //DragDrop
    }
}
