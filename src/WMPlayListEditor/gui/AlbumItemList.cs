/*
 * Binding converter that shows an album list item's artist. It yields an empty string for anything
 * that is not an AlbumListItem or has no AlbumInfo, and ConvertBack throws, so only one-way
 * bindings work.
 */
using System;
using System.Windows.Data;

using WMPlayListEditor.media;

namespace WMPlayListEditor.gui
{
    public class AlbumItemList : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var item = value as AlbumListItem;
            if (item != null)
            {
                if (item.AlbumInfo == null) return "";
                return item.AlbumInfo.Artist;
            }
            return "";
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
