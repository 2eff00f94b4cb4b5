/*
 * Backs the playlist editor. It wraps the PlayList being edited, exposes its path, title, tracks
 * and a size/length summary for binding, and implements the New, Open, Save and Save As commands.
 * Each assignment to EditPlayList stores a copy as a baseline, and Modified compares the current
 * list with it; saving therefore reassigns EditPlayList to reset that baseline. New and Open first
 * go through ConfirmSaveModified, which can save or abort. Edits either replace the track list
 * through the Musics setter or change it in place and raise the list, modified and summary
 * notifications themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;

using System.Windows.Forms;

using WMPlayListEditor.media;

using clUtils.mvvm;
using clUtils.gui;

namespace WMPlayListEditor.vm
{
    public class PlayListViewModel : ViewModelBase
    {
        /// <summary>
        /// These are property names passed to RaisePropertyChanged; they must match the property
        /// names exactly for bindings to refresh.
        /// </summary>
        public readonly string PLAYLIST = "EditPlayList";
        public readonly string PLAYLIST_PATH = "FilePath";
        public readonly string PLAYLIST_TITLE = "Title";
        public readonly string PLAYLIST_LIST = "Musics";
        public readonly string PLAYLIST_MODIFIED = "Modified";
        public readonly string PLAYLIST_SUMMARY = "Summary";

        public readonly string COMMAND_NEW = "Command.New";
        public readonly string COMMAND_OPEN = "Command.Open";
        public readonly string COMMAND_SAVE = "Command.Save";
        public readonly string COMMAND_SAVEAS = "Command.SaveAs";

        private PlayList _currentPlayList;
        /// <summary>
        /// Baseline copy taken on each EditPlayList assignment; Modified compares against it.
        /// </summary>
        private PlayList _previousPlayList;


        public PlayList EditPlayList 
        { 
            get { return this._currentPlayList; } 
            set 
            {
                this._currentPlayList = value;
                // value must not be null, since Copy is called on it. Every call to this setter
                // re-takes the baseline, so Modified is measured from this point.
                this._previousPlayList = value.Copy();
                RaisePropertyChanged(PLAYLIST_PATH);
                RaisePropertyChanged(PLAYLIST_TITLE);
                RaisePropertyChanged(PLAYLIST_LIST);
                RaisePropertyChanged(PLAYLIST_MODIFIED);
                RaisePropertyChanged(PLAYLIST_SUMMARY);
            } 
        }
        public string FilePath 
        {
            get {
                // Placeholder text for a playlist that has not been saved yet. SaveImpl checks the
                // underlying FilePath for null, not this property.
                if (this._currentPlayList.FilePath == null) return "New File";
                return this._currentPlayList.FilePath; 
            }
            set
            {
                this._currentPlayList.FilePath = value;
                RaisePropertyChanged(PLAYLIST_PATH);
            }
        }
        public string Title
        {
            get {
                if (this._currentPlayList.Title == null) return "Untitled Playlist";
                return this._currentPlayList.Title; 
            }
            set
            {
                this._currentPlayList.Title = value;
                RaisePropertyChanged(PLAYLIST_TITLE);
                // Modified is raised again because a title edit can change it.
                RaisePropertyChanged(PLAYLIST_MODIFIED);
            }
        }
        public ObservableCollection<Media> Musics
        {
            get
            {
                // A new collection is returned on each read, so adding to it changes nothing until
                // it is assigned back through the setter, as AddMusic does.
                var result = new ObservableCollection<Media>();
                foreach (var m in this._currentPlayList.Musics) result.Add(m);
                return result;
            }
            set
            {
                // Copies into a new List, so the caller's collection is not kept as the playlist's
                // list.
                var musics = new List<Media>();
                foreach (var m in value) musics.Add(m);
                this._currentPlayList.Musics = musics;
                RaisePropertyChanged(PLAYLIST_LIST);
                RaisePropertyChanged(PLAYLIST_MODIFIED);
                RaisePropertyChanged(PLAYLIST_SUMMARY);
            }
        }
        public string Summary
        {
            get {
                var summary = new StringBuilder();
                summary.Append(_currentPlayList.Musics.Count + " Musics: ");
                // Bytes to megabytes: 5,242,880 bytes gives 5.00 MB.
                summary.Append((this.GetTotalSize() /1024.0 / 1024.0).ToString("0.00 MB") + ", ");
                var seconds = this.GetTotalTime();
                // The total is treated as seconds: 245 gives second 5 and minutes 4, shown as
                // "4:05 mins.".
                var second = seconds % 60;
                var minutes = (seconds - second) / 60;
                summary.Append(minutes + ":" + second.ToString("00") + " mins.");
                return summary.ToString();
            }
        }

        public bool Modified
        {
            get
            {
                return ! this._currentPlayList.Equals(this._previousPlayList);
            }
        }

        public DelegateCommand CreateNew
        {
            get
            {
                return GetDelegateCommand(COMMAND_NEW, CreateNewImpl);
            }
        }
        public DelegateCommand Open
        {
            get { return GetDelegateCommand(COMMAND_OPEN,OpenImpl); }
        }
        public DelegateCommand Save
        {
            get { return GetDelegateCommand(COMMAND_SAVE,SaveImpl); }
        }
        public DelegateCommand SaveAs
        {
            get { return GetDelegateCommand(COMMAND_SAVEAS,SaveAsImpl); }
        }


        public PlayListViewModel()
        {
            this.EditPlayList = new PlayList();
        }
        #region method from command

        private void CreateNewImpl()
        {
            // Nothing changes if the user cancels or a requested save does not happen.
            if (this.ConfirmSaveModified())
            {
                this.EditPlayList = new PlayList();
            }
        }
        private void OpenImpl()
        {
            if (this.ConfirmSaveModified())
            {
                var dialogOpen = new OpenFileDialog()
                {
                    Filter = "Playlist (*.wpl)|*.wpl|All Files (*.*)|*.*",
                    CheckFileExists = true,
                    CheckPathExists = true
                };
                using (dialogOpen)
                {
                    if (dialogOpen.ShowDialog() == DialogResult.OK)
                    {
                        // Load throws FileNotFoundException if the file no longer exists.
                        // Otherwise the loaded playlist becomes both the edited list and the new
                        // baseline.
                        this.EditPlayList = PlayListSerializer.Load(dialogOpen.FileName);
                    }
                }
            }
        }
        private void SaveImpl()
        {
            // A playlist that was never saved has no path, so it goes through Save As instead.
            if (this._currentPlayList.FilePath != null)
            {
                PlayListSerializer.Save(this._currentPlayList, this._currentPlayList.FilePath);
                // Reassigning the same object re-copies the baseline, so Modified now compares
                // against the saved state.
                this.EditPlayList = this._currentPlayList;
            }
            else this.SaveAsImpl();
        }
        private void SaveAsImpl()
        {
            var dialogSave = new SaveFileDialog()
            {
                Filter = "Playlist (*.wpl)|*.wpl|All Files (*.*)|*.*",
                OverwritePrompt = true
            };
            using (dialogSave)
            {
                if (dialogSave.ShowDialog() == DialogResult.OK)
                {
                    PlayListSerializer.Save(this._currentPlayList,dialogSave.FileName);
                    // The path is recorded only after the dialog is confirmed, so later Save calls
                    // write to this file without asking.
                    this._currentPlayList.FilePath = dialogSave.FileName;
                    this.EditPlayList = this._currentPlayList;
                }
            }
        }

        private bool ConfirmSaveModified()
        {
            if (this.Modified)
            {
                var result = MessageBox.Show("Current Playlist is Modified.\nSave Now?", "Save", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (result)
                {
                    case System.Windows.Forms.DialogResult.Yes:
                        this.SaveImpl();
                        // If the save did not happen, for example when Save As was cancelled, the
                        // list is still modified and the caller's action is abandoned.
                        return !this.Modified;
                    case System.Windows.Forms.DialogResult.No:
                        return true;
                    case System.Windows.Forms.DialogResult.Cancel:
                        return false;
                    default: return true;
                }
            }
            else
            {
                return true;
            }
        }
        
        #endregion

        /// <summary>
        /// 対象Musicsを削除します。
        /// </summary>
        /// <param name="musics">削除するMedia</param>
        public void DeletePlayList(IList<Media> musics)
        {
            // Each item in musics removes only the first entry that is == to it; items that are
            // not found are ignored.
            foreach (var toDelete in musics)
            {
                for (int i = 0; i < this._currentPlayList.Musics.Count; i++)
                {
                    if (this._currentPlayList.Musics[i] == toDelete)
                    {
                        this._currentPlayList.Musics.RemoveAt(i);
                        break;
                    }
                }
            }
            // The list is changed in place, so the notifications are raised here rather than
            // through the Musics setter.
            RaisePropertyChanged(PLAYLIST_LIST);
            RaisePropertyChanged(PLAYLIST_MODIFIED);
            RaisePropertyChanged(PLAYLIST_SUMMARY);
        }

        public void AddMusic(List<Media> musics)
        {
            var currentMusics = this.Musics;
            foreach (var item in musics)
            {
                // Each track is added as a copy rather than as the source object.
                currentMusics.Add(item.Copy());
            }
            // Assigning back triggers the setter's list, modified and summary notifications.
            this.Musics = currentMusics;
        }
        public void AddMusic(Album album)
        {
            this.AddMusic(album.Medias);
        }
        public void InsertMusic(List<Media> musics, int index)
        {

            var currentList = this._currentPlayList.Musics;

            Media nextMusic = null;
            // An index outside the list means there is no anchor, so the tracks are appended.
            if (index < 0 || currentList.Count <= index) {
                nextMusic = null;
            }
            else
            {

                // The anchor is the first entry at or after index that is not itself being moved,
                // so it survives the removal below. For example, with list A,B,C,D, moving B to
                // index 1 skips B and anchors on C. Removing B gives A,C,D, and inserting before C
                // gives A,B,C,D.
                int i = index;
                while (i < currentList.Count && musics.Contains(currentList[i])) { i++; }
                if (i < currentList.Count) nextMusic = currentList[i];
            }
            // 挿入先の対象は一度リストから削除する。
            foreach (var item in musics)
            {
                var count = currentList.Count;
                // The loop stops at the first match, so it never reads past the shortened list.
                for (int i = 0; i < count; i++)
                {
                    if (currentList[i] == item) { currentList.RemoveAt(i); break; }
                }
            }
            // 対象をリストに挿入する。
            if (nextMusic != null)
            {
                // The anchor's position is looked up after the removal, since removing earlier
                // entries shifts it.
                var insertIndex = currentList.IndexOf(nextMusic);
                foreach (var item in musics)
                {
                    currentList.Insert(insertIndex, item);
                    insertIndex++;
                }
                this.RaisePropertyChanged(this.PLAYLIST_LIST);
                this.RaisePropertyChanged(this.PLAYLIST_MODIFIED);
                this.RaisePropertyChanged(this.PLAYLIST_SUMMARY);
            }
            else
            {
                // Without an anchor the tracks go through AddMusic, which appends copies of them.
                this.AddMusic(musics);
            }


        }
        public void InsertMusic(Album album, int index)
        {
            this.InsertMusic(album.Medias, index);
        }

        /// <summary>
        /// Totals each track's FileSize, which Summary formats as megabytes.
        /// </summary>
        private long GetTotalSize()
        {
            long size = 0;
            foreach (var item in this._currentPlayList.Musics)
            {
                size += item.FileSize;
            }
            return size;
        }
        /// <summary>
        /// Totals each track's MusicLength, which Summary formats as minutes and seconds.
        /// </summary>
        private long GetTotalTime()
        {
            long length = 0;
            foreach(var item in this._currentPlayList.Musics){
                length += item.MusicLength;
            }
            return length;
        }

    }
}
