/*
 * Shows one track as a list row and turns a left-button press followed by a pointer move into a
 * drag request. MouseLeftButtonDown records the start point and arms the mouseDown flag. MouseMove
 * checks how far the pointer has gone, and once it passes the threshold it walks up the visual
 * tree to hand the drag to the enclosing MusicListPane. Button-up disarms the flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using WMPlayListEditor.media;

namespace WMPlayListEditor.gui
{
    /// <summary>
    /// MusicListItem.xaml の相互作用ロジック
    /// </summary>
    public partial class MusicListItem : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set on left-button down and cleared on button up or once a drag starts, so a single
        /// press starts at most one drag.
        /// </summary>
        bool mouseDown;
        Point dragStartPoint;

        public Media MediaInfo { get; set; }

        /// <summary>
        /// MediaInfo must be set before calling. MusicLength is treated as seconds, so 245 gives
        /// sec 5, min 4 and "4:05", and 5242880 bytes shows as "5.00 MB".
        /// </summary>
        public void Init()
        {
            this.lblMusicName.Content = MediaInfo.Title;

            string size =  (MediaInfo.FileSize / 1024.0d / 1024.0d).ToString("0.00 MB");
            long sec  = MediaInfo.MusicLength % 60;
            long min = (MediaInfo.MusicLength - sec) / 60;
            string time = min + ":" + sec.ToString("00");

            this.lblSummary.Content =  size + ", " + time;
        }

        #region Constructor & Init
        public MusicListItem()
        {
            InitializeComponent();
        }

        #endregion

        private void UserControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (mouseDown == true) { 
                Point pt = e.MouseDevice.GetPosition(null);
                // This is the sum of horizontal and vertical travel, both measured against the
                // same root, so moving 5 right and 4 down gives 9 and starts a drag.
                double distance = Math.Abs(pt.X - dragStartPoint.X) + Math.Abs(pt.Y - dragStartPoint.Y);
                if(8.0 < distance){
                    // 最終移動座標が、マウスダウン座標より、ある程度移動したならば、
                    // 親（MusicListPane）にドラッグドロップ開始を通知する
                    DependencyObject parent = (DependencyObject)sender;
                    // The walk does not stop at the first match, so every MusicListPane ancestor
                    // up to the root is asked to start a drag.
                    while (parent != null)
                    {
                        if (parent is MusicListPane)
                        {
                            MusicListPane pane = (MusicListPane)parent;
                            pane.StartDragPlayList(this);
                        }
                        parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
                    }

                    mouseDown = false;
                }
                // Every move is marked handled while the button is armed, so it does not bubble on
                // to ancestors.
                e.Handled = true;
            }
        }

        private void UserControl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            mouseDown = false;
        }

        private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            mouseDown = true;
            dragStartPoint = e.MouseDevice.GetPosition(null);
        }
    }
}
