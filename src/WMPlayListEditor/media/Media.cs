/*
 * Holds one track's title, path, size in bytes and length, plus its owning Album. MediaSummary
 * gives the same "5.00 MB, 4:05" style text as MusicListItem.Init.
 */
namespace WMPlayListEditor.media
{
    public class Media
    {
        public string Title { get; set; }
        public string FilePath { get; set; }
        public long FileSize { get; set; }
        public long MusicLength { get; set; }

        public Album Parent { get; set; }


        public string MediaSummary
        {
            get
            {
                string size =  (FileSize / 1024.0d / 1024.0d).ToString("0.00 MB");
                long sec  = MusicLength % 60;
                long min = (MusicLength - sec) / 60;
                string time = min + ":" + sec.ToString("00");

                return size + ", " + time;
            }
        }
    
        public Media()
        {
        }

        /// <summary>
        /// Gives a separate Media whose fields can be changed without touching this one. Parent
        /// gets the same value, so the copy still belongs to the same album.
        /// </summary>
        public Media Copy()
        {
            Media newObj = new Media();
            newObj.Title =  this.Title;
            newObj.FilePath =  this.FilePath;
            newObj.FileSize =  this.FileSize;
            newObj.MusicLength = this.MusicLength;
            newObj.Parent = this.Parent;

            return newObj;
        }
    }
}
