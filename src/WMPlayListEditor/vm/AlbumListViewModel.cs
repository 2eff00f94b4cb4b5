/*
 * Holds the album collection for the album list and reports loading progress. As an
 * IMediaLoadingNotifier it expects Start, then any number of Notify calls, then Completed. The
 * Loading and AlbumsProgress setters raise no change events, so each of those three methods raises
 * the notifications the view needs itself.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using clUtils.mvvm;
using System.Windows;

using WMPlayListEditor.media;

namespace WMPlayListEditor.vm
{
    public class AlbumListViewModel : ViewModelBase , IMediaLoadingNotifier
    {
        
        public static readonly string ALBUMLIST_ALBUMS = "Albums";
        public static readonly string ALBUMLIST_ALBUMS_COUNT = "AlbumsCount";
        public static readonly string ALBUMLIST_ALBUMS_PROGRESS = "AlbumsProgress";
        public static readonly string ALBUMLIST_ALBUMS_PROGRESSVISIBILITY = "ProgressbarVisibility";
        public static readonly string ALBUMLIST_NOWLOADING = "Loading";



        private ObservableCollection<Album> _albums;

        public void Start()
        {
            this.Loading = true;
            this.AlbumsProgress = 0;
            RaisePropertyChanged(ALBUMLIST_ALBUMS_COUNT);
            RaisePropertyChanged(ALBUMLIST_ALBUMS_PROGRESS);
            RaisePropertyChanged(ALBUMLIST_ALBUMS_PROGRESSVISIBILITY);
        }
        public void Notify(int loadCount)
        {
            // Progress accumulates from zero: after Start, calling Notify(5) and then Notify(3)
            // leaves AlbumsProgress at 8.
            this.AlbumsProgress += loadCount;
            RaisePropertyChanged(ALBUMLIST_ALBUMS_PROGRESS);
            RaisePropertyChanged(ALBUMLIST_ALBUMS);
        }
        public void Completed()
        {
            // Assigning the same collection back only raises the Albums notification through the
            // setter.
            this.Albums = this._albums;
            this.Loading = false;
            RaisePropertyChanged(ALBUMLIST_ALBUMS);
            RaisePropertyChanged(ALBUMLIST_ALBUMS_PROGRESS);
            RaisePropertyChanged(ALBUMLIST_ALBUMS_PROGRESSVISIBILITY);
        }
        public bool Loading { get; set; }
        public Visibility ProgressbarVisibility
        {
            get
            {
                // Derived from Loading, so the view sees it change only when Start or Completed
                // raise it.
                return Loading ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public double AlbumsProgress { get; set; }
        public double AlbumsCount
        {
            get
            {
                // Read live from Albums, with no change event of its own apart from the one that
                // Start raises.
                return this.Albums.Count;
            }
        }
        public ObservableCollection<Album> Albums
        {
            get
            {
                return this._albums;
            }
            set
            {
                this._albums = value;
                RaisePropertyChanged(ALBUMLIST_ALBUMS);
            }
        }
        /// <summary>
        /// Converts to and from a plain list. The getter returns a snapshot copy, and the setter
        /// replaces Albums with a new collection, which raises its change.
        /// </summary>
        public List<Album> AlbumList
        {
            get
            {
                var result = new List<Album>();
                foreach (var item in this.Albums) result.Add(item);
                return result;
            }
            set
            {
                var albums = new ObservableCollection<Album>();
                foreach (var item in value)albums.Add(item);
                this.Albums = albums;
            }
        }
        public Album SelectedItem { get; set; }

        public AlbumListViewModel()
        {
            this._albums = new ObservableCollection<Album>();
        }

    }
}
