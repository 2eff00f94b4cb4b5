/*
 * Starts the application: OnStartup builds a console logger, loads the configuration and fills the
 * static GlobalObject with it, the style brushes and fonts, a Windows Media Player instance and
 * two fallback images. Only after that does it create and show the main window, because RootPane
 * and the window read their resources from Global. Unloading that window shuts the application
 * down. OnExit then cancels, and waits for, any unfinished media loading task before closing the
 * player.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using WMPlayListEditor.config;
using WMPlayListEditor.gui;

using clUtils;
using clUtils.gui;
using clUtils.log;
using clUtils.util;

namespace WMPlayListEditor
{
    public partial class App : Application
    {
        /// <summary>
        /// Set once in OnStartup and read through Global, so it is null until startup has run.
        /// </summary>
        private static GlobalObject _global;
        public static GlobalObject Global
        {
            get
            {
                return _global;
            }
        }
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            base.OnStartup(e);

            var logger = LoggerFactory.CreateLogger("clUtils.log.ConsoleLogger");
            logger.OutputLogLevel = new LogLevel[] { LogLevel.Debug };
            var configLoader = new ConfigLoader();

            var config = configLoader.Load("");
            

            // Must be complete before CreateMainWindow runs, because that method reads
            // StyleResourceDictionary from Global.
            _global = new GlobalObject()
            {
                AppConfig = config,
                Logger = logger,
                StyleResourceDictionary = this.CreateStyleResources(),
                WMP = new WMPLib.WindowsMediaPlayerClass(),
                LargeNullImage = new BitmapImage(Commons.GetAbsoluteResourceUri("WMPlayListEditor", "/Resources/music_icon_large.png")),
                SmallNullImage = new BitmapImage(Commons.GetAbsoluteResourceUri("WMPlayListEditor", "/Resources/music_icon_small.png"))
            };
            var wnd = this.CreateMainWindow();
            // A WPF window is unloaded when it closes, so closing the main window ends the whole
            // application.
            wnd.Unloaded += (sender, args) => {
                Application.Current.Shutdown();
            };

            wnd.Show();
        
        }
        protected override void OnExit(ExitEventArgs e)
        {
            var task_info = Global.MediaLoadingTask;
            // Cancel blocks until the task ends, so loading has stopped before the player is
            // closed.
            if (!task_info.Task.IsCompleted) { task_info.Cancel(); }
            _global.WMP.close();
            base.OnExit(e);
        }
        private Window CreateMainWindow()
        {
            // The pane and the window get the same dictionary, so their styles resolve the keys
            // set in CreateStyleResources.
            var pane = new RootPane() { 
                Resources = Global.StyleResourceDictionary,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch
            };
            pane.Init();
            var window = new TransparentWindow()
            {
                Resources = Global.StyleResourceDictionary,
                VisibleTitleBar = true,
                Title = "PlayList Editor",
                VisibleCloseButton = true,
                Resizable = true,
                WindowContent = pane,
                Width = 1024,
                Height = 768
            };
            return window;
        }
        private ResourceDictionary CreateStyleResources()
        {
            var rd = new ResourceDictionary();
            // An alpha of 192 out of 255 makes the black background about 75 percent opaque.
            rd["Window_BackgroundColor"] = new SolidColorBrush(Color.FromArgb(192, 0, 0, 0));
            rd["Window_ForegroundColor"] = new SolidColorBrush(Colors.White);
            rd["Control_BackgroundColor"] = new SolidColorBrush(Colors.Transparent);
            rd["Control_ForegroundColor"] = new SolidColorBrush(Colors.White);
            rd["Control_CaptionFontSize"] = 24d;
            rd["Control_CaptionFontName"] = new FontFamily("Segoe UI");
            rd["Control_LabelFontSize"] = 18d;
            rd["Control_LabelFontName"] = new FontFamily("Segoe UI");
            return rd;
        }
    }
}
