/*
 * Holds the music folder paths and the playlist folder path that ConfigLoader fills in.
 */
namespace WMPlayListEditor.config
{
    public class Config
    {
        public string[] MusicDirPaths { get; set; }
        public string PlaylistPath { get; set; }
        
    }
}
