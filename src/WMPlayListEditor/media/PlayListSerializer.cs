/*
 * Writes and reads Windows Media Player playlists as WPL (SMIL) XML. Save emits a wpl processing
 * instruction and a smil root holding a head with generator, item count and title, then a body/seq
 * with one media element per track. Each media src is made relative to the playlist file. Load
 * parses the same layout and turns each src back into an absolute path against the playlist file.
 * It rebuilds Media objects through MediaFinder and drops any that come back null, so a loaded
 * playlist can hold fewer tracks than the file lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;

using clUtils.io;
using WMPlayListEditor;
using WMPlayListEditor.media;

namespace WMPlayListEditor.media
{
    public class PlayListSerializer
    {

        public static bool Save(PlayList target, string path)
        {
            var writer = new XmlTextWriter(path, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteProcessingInstruction("wpl","version=\"1.0\"");
            writer.WriteStartElement("smil");
            WriteHeader(writer, target);
            WriteBody(writer, target, path);
            writer.WriteEndElement();
            writer.Close();
            return true;
        }
        private static void WriteHeader(XmlTextWriter writer, PlayList target)
        {
            writer.WriteStartElement("head");
            writer.WriteStartElement("meta");
            writer.WriteAttributeString("name", "Generator");
            writer.WriteAttributeString("content", "Team BraraVio WMP Playlist Editor");
            writer.WriteEndElement();
            writer.WriteStartElement("meta");
            writer.WriteAttributeString("name", "ItemCount");
            writer.WriteAttributeString("content", target.Musics.Count.ToString());
            writer.WriteEndElement();
            writer.WriteElementString("title", target.Title);
            // This closes head. Each WriteEndElement closes the most recently opened element, so
            // the start and end calls must stay paired in this order.
            writer.WriteEndElement();
        }
        private static void WriteBody(XmlTextWriter writer, PlayList target, string savePath)
        {
            writer.WriteStartElement("body");
            writer.WriteStartElement("seq");
            foreach (var m in target.Musics)
            {
                WriteMusic(writer, m, savePath);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        private static void WriteMusic(XmlTextWriter writer, Media music, string savePath)
        {
            writer.WriteStartElement("media");
            // src is stored relative to the playlist file path, and Load resolves it against that
            // same path.
            var path = FileUtil.GetRelativePath(savePath, music.FilePath);
            writer.WriteAttributeString("src", path);
            writer.WriteEndElement();
        }

        public static PlayList Load(string path)
        {
            var fileInfo = new FileInfo(path);

            // Checked up front so that a missing file gives a message naming the path.
            if (!fileInfo.Exists) throw new FileNotFoundException("Playlist\n" + path + "\nnot found.");

            XPathDocument doc;
            // DTDs are skipped and no resolver is set, so parsing fetches no external resources.
            var settings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (var reader = XmlReader.Create(path, settings))
            {
                doc = new XPathDocument(reader);
            }
            var nav = doc.CreateNavigator();
            var result = new PlayList()
            {
                Title = clUtils.xml.XmlUtil.GetNodeString(nav, "/smil/head/title"),
                FilePath = path
            };

            var finder = new MediaFinder();
            var musics = new List<Media>();
            // MediaFinder receives the first configured music directory as its base directory.
            var baseDir = App.Global.AppConfig.MusicDirPaths[0];
            var music = nav.Select("/smil/body/seq/media");
            while (music.MoveNext()) {
                var src = music.Current.GetAttribute("src", string.Empty);
                if (src == null) continue;
                var absoluteSrc = FileUtil.GetAbsolutePath(src, path);
                var m = finder.LoadMediaDirectly(absoluteSrc,baseDir);
                if (m != null) musics.Add(m);
            }
            result.Musics = musics;
            return result;
        }

    }
}
