/*
 * A playlist row that can start a drag. A left-button press records the pointer position, and
 * moving more than 8 units away while the button is held makes it ask its PlayListPane ancestor to
 * drag the pane's current selection. Releasing the button first cancels the pending drag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WMPlayListEditor.media;

namespace WMPlayListEditor.gui
{
    /// <summary>
    /// PlayListItem.xaml の相互作用ロジック
    /// </summary>
    public partial class PlayListItem : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// True only between a left-button press on this control and either its release or the
        /// start of a drag.
        /// </summary>
        bool mouseDown;
        Point dragStartPoint;
        
        public static readonly DependencyProperty MediaInfoProperty
                = DependencyProperty.Register("MediaInfo", typeof(Media),
                typeof(PlayListItem), new PropertyMetadata(null));
        public Media MediaInfo { get; set; }

        public PlayListItem()
        {
            InitializeComponent();
        }

        #region Event

        private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            mouseDown = true;
            // Both this point and the one in MouseMove use null as the reference element, so the
            // two can be compared directly.
            dragStartPoint = e.MouseDevice.GetPosition(null);
        }

        private void UserControl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            mouseDown = false;
        }

        private void UserControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (mouseDown == true)
            {
                Point pt = e.MouseDevice.GetPosition(null);
                // This is the sum of the horizontal and vertical moves. For example, 5 right and 4
                // down gives 9, which exceeds 8 and starts a drag, while 4 and 4 gives exactly 8,
                // which does not.
                double distance = Math.Abs(pt.X - dragStartPoint.X) + Math.Abs(pt.Y - dragStartPoint.Y);
                if (8.0 < distance)
                {
                    // 最終移動座標が、マウスダウン座標より、ある程度移動したならば、
                    // 親（PlayListPane）にドラッグドロップ開始を通知する
                    DependencyObject parent = (DependencyObject)sender;
                    // The walk continues to the root instead of stopping at the first match. The
                    // dragged data is the pane's selection, not this row's MediaInfo.
                    while (parent != null)
                    {
                        if (parent is PlayListPane)
                        {
                            PlayListPane pane = (PlayListPane)parent;
                            pane.StartDragPlayList(this);
                        }
                        parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
                    }

                    // Cleared so that later moves do not start another drag until the button is
                    // pressed again.
                    mouseDown = false;
                }
                // Handled whenever the button is held, even below the threshold.
                e.Handled = true;
            }
        }
        #endregion Event

    }
}
