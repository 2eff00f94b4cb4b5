/*
 * Builds a Config from the user's Windows music library. Each folder in the library becomes a
 * music directory, and the playlist directory is a "playlists" folder under My Music.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Taskbar;


namespace WMPlayListEditor.config
{
    public class ConfigLoader
    {

        public Config Load(string filePath)
        {
            var playlistDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), "playlists");
            var result = new Config()
            {
                MusicDirPaths = this.GetMusicLibraryPaths(),
                PlaylistPath = playlistDir
            };
            return result;
        }
        private string[] GetMusicLibraryPaths()
        {
            var dirs = new List<string>();
            using (var musicLib = ShellLibrary.Load(KnownFolders.MusicLibrary,true))
            {
                foreach (var folder in musicLib) { dirs.Add(folder.Path); }
            }
            // An empty library falls back to My Music, so the returned array always has at least
            // one entry.
            if (dirs.Count == 0) dirs.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic));
            return dirs.ToArray();
        }
    }
}
