using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

using WMPlayListEditor.media;
using WMPlayListEditor.vm;

namespace WMPlayListEditor.Tests
{
    public class PlayListViewModelTest
    {
        private static Media Music(string path, long seconds = 60)
        {
            return new Media() { Title = Path.GetFileNameWithoutExtension(path), FilePath = path, FileSize = 1024 * 1024, MusicLength = seconds };
        }

        private static string[] Paths(PlayListViewModel vm)
        {
            return vm.Musics.Select(m => m.FilePath).ToArray();
        }

        [Fact]
        public void DropAtEndAddsCopiesInOrder()
        {
            var vm = new PlayListViewModel();
            var dropped = new List<Media>() { Music("a.mp3"), Music("b.mp3") };

            vm.InsertMusic(dropped, -1);

            Assert.Equal(new[] { "a.mp3", "b.mp3" }, Paths(vm));
            Assert.NotSame(dropped[0], vm.Musics[0]);
        }

        [Fact]
        public void DropAtIndexInsertsBeforeThatTrackAndReorders()
        {
            var vm = new PlayListViewModel();
            vm.InsertMusic(new List<Media>() { Music("a.mp3"), Music("b.mp3"), Music("c.mp3") }, -1);

            vm.InsertMusic(new List<Media>() { Music("x.mp3"), Music("y.mp3") }, 1);
            Assert.Equal(new[] { "a.mp3", "x.mp3", "y.mp3", "b.mp3", "c.mp3" }, Paths(vm));

            // tracks of the list itself move: c to the top, then a onto its own place stays
            vm.InsertMusic(new List<Media>() { vm.Musics[4] }, 0);
            Assert.Equal(new[] { "c.mp3", "a.mp3", "x.mp3", "y.mp3", "b.mp3" }, Paths(vm));
            vm.InsertMusic(new List<Media>() { vm.Musics[1] }, 1);
            Assert.Equal(new[] { "c.mp3", "a.mp3", "x.mp3", "y.mp3", "b.mp3" }, Paths(vm));

            // a track dropped past the end goes last, once
            vm.InsertMusic(new List<Media>() { vm.Musics[0] }, 10);
            Assert.Equal(new[] { "a.mp3", "x.mp3", "y.mp3", "b.mp3", "c.mp3" }, Paths(vm));
        }

        [Fact]
        public void DeleteRemovesTheSelectedTracksOnly()
        {
            var vm = new PlayListViewModel();
            vm.InsertMusic(new List<Media>() { Music("a.mp3"), Music("a.mp3"), Music("b.mp3") }, -1);

            vm.DeletePlayList(new List<Media>() { vm.Musics[1], vm.Musics[2] });

            Assert.Equal(new[] { "a.mp3" }, Paths(vm));
        }

        [Fact]
        public void ModifiedAndSummaryFollowTheEdits()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var vm = new PlayListViewModel();
            Assert.False(vm.Modified);
            Assert.Equal("0 Musics: 0.00 MB, 0:00 mins.", vm.Summary);

            vm.InsertMusic(new List<Media>() { Music("a.mp3", 61), Music("b.mp3", 60) }, -1);
            Assert.True(vm.Modified);
            Assert.Equal("2 Musics: 2.00 MB, 2:01 mins.", vm.Summary);

            vm.DeletePlayList(vm.Musics.ToList());
            Assert.False(vm.Modified);

            vm.Title = "Drive";
            Assert.True(vm.Modified);
        }

        [Fact]
        public void SaveWritesTheWplBesideItsTracks()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            var vm = new PlayListViewModel();
            vm.InsertMusic(new List<Media>() { Music(Path.Combine(dir, "music", "a.mp3")), Music(Path.Combine(dir, "lists", "b.mp3")) }, -1);
            vm.Title = "Drive";
            vm.FilePath = Path.Combine(dir, "lists", "drive.wpl");
            Directory.CreateDirectory(Path.Combine(dir, "lists"));

            vm.Save.Execute(null);

            var smil = XDocument.Load(vm.FilePath).Root;
            Assert.Equal("Drive", smil.Element("head").Element("title").Value);
            Assert.Equal("2", smil.Element("head").Elements("meta").Single(e => (string)e.Attribute("name") == "ItemCount").Attribute("content").Value);
            Assert.Equal(new[] { Path.Combine("..", "music", "a.mp3"), "b.mp3" },
                smil.Descendants("media").Select(e => e.Attribute("src").Value).ToArray());
            Assert.False(vm.Modified);
            Directory.Delete(dir, true);
        }
    }
}
