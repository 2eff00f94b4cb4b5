/*
 * Builds the main screen by creating the playlist, track list and album list panes inside their
 * XAML containers, then starts loading album details once the control has loaded. Init must run
 * before Loaded, because the Loaded handler reads the album pane back from its container.
 * SelectAlbum passes a chosen album to the track list pane for Reload.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WMPlayListEditor.media;
using WMPlayListEditor.vm;

namespace WMPlayListEditor.gui
{
    /// <summary>
    /// RootPane.xaml の相互作用ロジック
    /// </summary>
    public partial class RootPane : System.Windows.Controls.UserControl
    {
        TaskScheduler uiThread;

        public RootPane()
        {
            InitializeComponent();
        }

        public void Init()
        {
            // FromCurrentSynchronizationContext throws if the calling thread has no
            // synchronization context, so Init has to be called on the UI thread.
            uiThread = TaskScheduler.FromCurrentSynchronizationContext();

            //=======================================
            // プレイリスト作成画面
            //=======================================

            // ① プレイリスト画面初期化処理
            var playlistPane = new PlayListPane()
            {
                Resources = App.Global.StyleResourceDictionary,
                DataContext = new PlayListViewModel()
            };
            // playListPane here is the XAML container, not the local playlistPane; the same holds
            // for musicListPane and albumListPane below.
            playListPane.Children.Add(playlistPane);
            playlistPane.Init();
            
            // ②楽曲リスト画面初期化処理
            var musiclistPane = new MusicListPane()
            {
                Resources = App.Global.StyleResourceDictionary,
                Controller = this,
            };
            this.musicListPane.Children.Add(musiclistPane);
            musiclistPane.Init();

            //=======================================
            // アルバムリスト画面
            //=======================================

            // ①アルバムファインダで楽曲ファイル検索
            MediaFinder finder = new MediaFinder();

            // Load runs inline on the configured music directories, so Init waits for the album
            // list before the pane is created.
            AlbumListViewModel albumlistVM = new AlbumListViewModel()
            {
                AlbumList = finder.Load(App.Global.AppConfig.MusicDirPaths)
            };

            // ②アルバムリスト画面初期化処理
            var albumlistPane = new AlbumListPane()
            {
                Resources = App.Global.StyleResourceDictionary,
                Controller = this,
                DataContext = albumlistVM
            };
            albumListPane.Children.Add(albumlistPane);
            albumlistPane.Init();
        }

        public void SelectAlbum(media.Album selected)
        {
            // Children[0] throws on an empty container. If the first child is not a MusicListPane,
            // the as cast yields null and nothing happens.
            var musiclistPane = musicListPane.Children[0] as MusicListPane;
            if (musiclistPane != null)
            {
                musiclistPane.AlbumInfo = selected;
                musiclistPane.Reload();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //==================================================
            // アルバムリストの内容を元に、楽曲リストを更新
            // (画面起動後、楽曲情報検索処理を非同期実行)
            //==================================================

            // ① アルバムリストを取得
            var listPane = (AlbumListPane)this.albumListPane.Children[0];
            AlbumListViewModel albumlistVM = (AlbumListViewModel)listPane.DataContext;

            // ② 楽曲情報の検索を非同期で開始
            MediaFinder finder = new MediaFinder();
            // The scheduler passed here is bound to the UI thread, and the running task is kept in
            // App.Global.MediaLoadingTask instead of being awaited.
            App.Global.MediaLoadingTask = finder.LoadAlbumDetailAsync(
                                                albumlistVM.Albums , albumlistVM, TaskScheduler.FromCurrentSynchronizationContext());

        }

    }
}
