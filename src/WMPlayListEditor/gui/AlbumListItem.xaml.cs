/*
 * Shows one album's title, track count and small art, and turns a left-button press followed by
 * enough mouse movement into a drag started on the enclosing AlbumListPane. The press, move and
 * release handlers share the mouseDown flag and the start point. The flag is cleared once a drag
 * starts, so one press starts one drag attempt.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using WMPlayListEditor.media;
using WMPlayListEditor.gui;

namespace WMPlayListEditor.gui
{
    public partial class AlbumListItem : UserControl
    {
        public static readonly DependencyProperty AlbumInfoProperty =
          DependencyProperty.Register("AlbumInfo", typeof(Album), typeof(AlbumListItem));
        

        public Album AlbumInfo { get; set; }
        public RootPane Controller { get; set; }
        public string Artist {
            get {
                if (AlbumInfo == null) return "";
                return AlbumInfo.Artist;
            }
        }

        /// <summary>
        /// AlbumInfo must be set before this is called, because the album is read here without a
        /// null check.
        /// </summary>
        public void Init()
        {
            lblAlbumName.Content = AlbumInfo.Title;
            lblSummary.Content  = AlbumInfo.Medias.Count + " Musics.";
            imgAlbumArt.Source = AlbumInfo.AlbumArtSmall;
        }

        public AlbumListItem()
        {
            InitializeComponent();
        }


        private bool mouseDown;
        private Point dragStartPoint;
        
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.mouseDown = true;
            this.dragStartPoint = e.MouseDevice.GetPosition(null);
        }
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.mouseDown = false;
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.mouseDown)
            {
                var position = e.MouseDevice.GetPosition(null);
                // Manhattan distance: moving from (10,10) to (15,14) gives 5 + 4 = 9, which
                // exceeds 8 and starts a drag.
                var distance = Math.Abs(position.X - this.dragStartPoint.X) + Math.Abs(position.Y - this.dragStartPoint.Y);
                if (8 < distance)
                {
                    // Walks up the visual tree from the sender and hands this item to each
                    // AlbumListPane ancestor it finds.
                    for (DependencyObject o = (DependencyObject)sender; o != null; o = VisualTreeHelper.GetParent(o))
                    {
                        if (o is AlbumListPane)
                        {
                            var pane = (AlbumListPane)o;
                            pane.StartDragPlayList(this);
                        }
                    }
                    this.mouseDown = false;
                }
                // Every move while the button is held is marked handled, whether or not a drag
                // started.
                e.Handled = true;
            }
            
        }
     }
}
