// Stand-in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Shell and .Taskbar), which is
// not served: the Music library is read as the user's Music folder, where it exists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public static class KnownFolders
    {
        public static Environment.SpecialFolder MusicLibrary
        {
            get { return Environment.SpecialFolder.MyMusic; }
        }
    }

    public class ShellFileSystemFolder
    {
        public string Path { get; set; }
    }

    public class ShellLibrary : IEnumerable<ShellFileSystemFolder>, IDisposable
    {
        private readonly List<ShellFileSystemFolder> _folders = new List<ShellFileSystemFolder>();

        /// <summary>The library of the known folder: that folder alone, where it exists.</summary>
        public static ShellLibrary Load(Environment.SpecialFolder knownFolder, bool isReadOnly)
        {
            var library = new ShellLibrary();
            var path = Environment.GetFolderPath(knownFolder);
            if (path.Length != 0 && Directory.Exists(path))
            {
                library._folders.Add(new ShellFileSystemFolder() { Path = path });
            }
            return library;
        }

        public IEnumerator<ShellFileSystemFolder> GetEnumerator()
        {
            return this._folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.WindowsAPICodePack.Taskbar
{
}
