namespace WMPlayListEditor.config
{
    public class Config
    {
        public string[] MudicDirPaths { get; set; }
        public string PlaylistPath { get; set; }
        
    }
}
