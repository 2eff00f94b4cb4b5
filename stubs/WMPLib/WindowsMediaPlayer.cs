// Stand-in for WMPLib, the COM library of Windows Media Player (a host program not on every machine):
// a media's "Title" and "Duration" (seconds) are read from the file by TagLibSharp.
using System;
using System.Collections.Generic;
using System.IO;

namespace WMPLib
{
    public interface IWMPMedia
    {
        int attributeCount { get; }
        string getAttributeName(int lIndex);
        string getItemInfo(string bstrItemName);
    }

    public interface WindowsMediaPlayer
    {
        IWMPMedia newMedia(string bstrURL);
        void close();
    }

    public class WindowsMediaPlayerClass : WindowsMediaPlayer
    {
        public IWMPMedia newMedia(string bstrURL)
        {
            return new WMPMedia(bstrURL);
        }

        public void close()
        {
            // Every file is closed as soon as it is read: nothing is left open.
        }
    }

    internal class WMPMedia : IWMPMedia
    {
        private readonly List<string> _names = new List<string>();
        private readonly Dictionary<string, string> _items = new Dictionary<string, string>();

        public WMPMedia(string path)
        {
            string title = null;
            try
            {
                using (var file = TagLib.File.Create(path))
                {
                    title = file.Tag.Title;
                    this.Add("Duration", file.Properties.Duration.TotalSeconds.ToString());
                }
            }
            catch (Exception)
            {
                // An unreadable file keeps its name and has no duration.
            }
            this.Add("Title", string.IsNullOrEmpty(title) ? Path.GetFileNameWithoutExtension(path) : title);
        }

        private void Add(string name, string value)
        {
            this._names.Add(name);
            this._items[name] = value;
        }

        public int attributeCount
        {
            get { return this._names.Count; }
        }

        public string getAttributeName(int lIndex)
        {
            return this._names[lIndex];
        }

        public string getItemInfo(string bstrItemName)
        {
            string value;
            return this._items.TryGetValue(bstrItemName, out value) ? value : "";
        }
    }
}
