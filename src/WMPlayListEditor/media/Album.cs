/*
 * An album model that raises change notifications for its media list and its two album art images,
 * using the string constants as property names. Setting Medias also notifies Summary, which is
 * computed from the list count. Title, Artist and DirPath raise no notifications.
 */
using System.Collections.Generic;
using Microsoft.WindowsAPICodePack.Shell;
using System.Windows;
using System.Windows.Media;
using System;
using clUtils.mvvm;

namespace WMPlayListEditor.media
{
    public class Album : ViewModelBase
    {
        /// <summary>
        /// These strings are passed to RaisePropertyChanged and match the names of the properties
        /// they announce.
        /// </summary>
        public static readonly string ALBUM_MEDIAS = "Medias";
        public static readonly string ALBUM_ALBUMART = "AlbumArt";
        public static readonly string ALBUM_ALBUMART_SMALL = "AlbumArtSmall";
        public static readonly string ALBUM_SUMMARY_STRING = "Summary";

        public string Title { get; set; }
        public string Artist { get; set; }
        public string DirPath { get; set; }

        private List<Media> _medias = null;
        public List<Media> Medias 
        {
            get { return _medias; }
            set
            {
                _medias = value;
                RaisePropertyChanged(ALBUM_MEDIAS);
                // Summary has no setter, so this extra notification is how bindings to it refresh.
                RaisePropertyChanged(ALBUM_SUMMARY_STRING);
            }
        }

        private ImageSource _albumart = null;
        public ImageSource AlbumArt
        {
            get { return _albumart; }
            set { 
                _albumart = value;
                RaisePropertyChanged(ALBUM_ALBUMART);
            }
        }

        private ImageSource _albumartSmall = null;
        public ImageSource AlbumArtSmall
        {
            get { return _albumartSmall; }
            set
            {
                _albumartSmall = value;
                RaisePropertyChanged(ALBUM_ALBUMART_SMALL);
            }
        }

        public String Summary 
        {
            get
            {
                // Medias must be non-null before Summary is read. For example, an empty list gives
                // "Loading..." and a list of 12 gives "12 Musics.".
                if (0 >= Medias.Count) { return "Loading..."; }
                return Medias.Count.ToString() + " Musics.";
            }
        }


        public Album()
        {
        }
    }
}
