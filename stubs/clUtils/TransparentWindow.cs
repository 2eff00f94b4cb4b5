// Stand-in for clUtils.gui.TransparentWindow, from the author's own utility library (not published):
// a borderless, see-through window with its own title bar, close button and resize grip.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace clUtils.gui
{
    public class TransparentWindow : Window
    {
        private readonly DockPanel _titleBar = new DockPanel() { Visibility = Visibility.Collapsed };
        private readonly Button _closeButton = new Button() { Content = "X", Visibility = Visibility.Collapsed };
        private readonly ContentControl _body = new ContentControl();

        public TransparentWindow()
        {
            this.WindowStyle = WindowStyle.None;
            this.AllowsTransparency = true;
            this.ResizeMode = ResizeMode.NoResize;
            this.SetResourceReference(BackgroundProperty, "Window_BackgroundColor");
            this.SetResourceReference(ForegroundProperty, "Window_ForegroundColor");

            var title = new TextBlock() { Margin = new Thickness(4) };
            title.SetBinding(TextBlock.TextProperty, new Binding("Title") { Source = this });
            this._closeButton.Click += (sender, e) => this.Close();
            DockPanel.SetDock(this._closeButton, Dock.Right);
            this._titleBar.Children.Add(this._closeButton);
            this._titleBar.Children.Add(title);
            this._titleBar.MouseLeftButtonDown += (sender, e) => this.DragMove();

            var root = new DockPanel();
            DockPanel.SetDock(this._titleBar, Dock.Top);
            root.Children.Add(this._titleBar);
            root.Children.Add(this._body);
            this.Content = root;
        }

        public bool VisibleTitleBar
        {
            get { return this._titleBar.Visibility == Visibility.Visible; }
            set { this._titleBar.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool VisibleCloseButton
        {
            get { return this._closeButton.Visibility == Visibility.Visible; }
            set { this._closeButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool Resizable
        {
            get { return this.ResizeMode == ResizeMode.CanResizeWithGrip; }
            set { this.ResizeMode = value ? ResizeMode.CanResizeWithGrip : ResizeMode.NoResize; }
        }

        public object WindowContent
        {
            get { return this._body.Content; }
            set { this._body.Content = value; }
        }
    }
}
