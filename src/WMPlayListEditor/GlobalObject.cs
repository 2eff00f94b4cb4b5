/*
 * Holds the objects shared across the application. App.OnStartup builds it once and it is reached
 * through App.Global; MediaLoadingTask is not set there.
 */
using System.Windows;
using System.Windows.Media.Imaging;

using WMPlayListEditor.config;

namespace WMPlayListEditor
{
    public class GlobalObject
    {
        public Config AppConfig { get; set; }
        public clUtils.log.ILogger Logger { get; set; }
        public WMPLib.WindowsMediaPlayer WMP { get; set; }
        public TaskInfo MediaLoadingTask { get; set; }
        public ResourceDictionary StyleResourceDictionary { get; set; }
        public BitmapImage LargeNullImage {get;set;}
        public BitmapImage SmallNullImage {get;set;}

    }
}
