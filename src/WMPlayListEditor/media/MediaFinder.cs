/*
 * Scans directory trees for .mp3, .wav and .wma files and turns each directory that holds one into
 * an Album, taking the artist from the parent directory's name. Load only builds the album shells,
 * with placeholder art and an empty track list, and sorts them by artist and then title.
 * LoadAlbumDetailAsync is then run over that collection in the background to read track tags
 * through the shared Windows Media Player object and find album art, and it removes albums that
 * turn out to be empty. Progress reaches an IMediaLoadingNotifier through the supplied scheduler.
 * PlayList holds an ordered list of Media and compares playlists by title and track paths.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WMPLib;

namespace WMPlayListEditor.media
{
	public class MediaFinder
	{
		/// <summary>メディア情報更新のインターバル</summary>
		static readonly private int MEDIA_UPDATE_INTERVAL = 4;
		/// <summary>検索対象メディアファイルの拡張子</summary>
		static readonly private HashSet<string> mediaFileExt = new HashSet<string>()
		{
			".mp3", ".wav", ".wma"
		};

		/// <summary>検索対象のメディアファイルを検索する</summary>
		/// <param name="paths">検索対象のディレクトリのパス(複数可)</param>
		/// <returns>アーティスト順に並んだアルバムリスト</returns>
		public List<Album> Load(string[] paths)
		{
			var albums = new List<Album>();
			foreach (var path in paths)
			{
				albums.AddRange(this.Load(path));
			}
			// Each per-root list is sorted only within itself, so the merged list is sorted again;
			// a root given twice yields its albums twice.
			return (new List<Album>(albums.OrderBy(al => al.Artist).ThenBy(al => al.Title)));
		}

		/// <summary>検索対象のメディアファイルを検索する</summary>
		/// <param name="path">検索対象のディレクトリのパス</param>
		/// <returns>アーティスト順に並んだアルバムリスト</returns>
		public List<Album> Load(string path)
		{
			//検索対象ディレクトリのフルパスリスト。
			List<string> maybeAlbumDirs = this.FindDirectories(path);
			//アルバムリスト生成
			List<Album> albums = this.CreateAlbumList(maybeAlbumDirs, path);

			return (albums);
		}

		/// <summary>アルバムリストを生成する</summary>
		/// <param name="maybeAlbumDirs">メディアが存在しそうなディレクトリのリスト</param>
		/// <param name="baseDir">起点となるディレクトリ</param>
		/// <returns>アルバムリスト</returns>
		private List<Album> CreateAlbumList(List<string> maybeAlbumDirs, string baseDir)
		{
			var albums = new List<Album>();
			// Candidates are subdirectories at any depth but not the root itself, so media lying
			// directly in the root are not found; directories without media give null and are
			// skipped.
			foreach (var albumDir in maybeAlbumDirs)
			{
				var album = this.CreateAlbum(albumDir, baseDir);
				if (album != null)
				{
					albums.Add(album);
				}
			}

			return (new List<Album>(albums.OrderBy(al => al.Artist).ThenBy(al => al.Title)));
		}

		/// <summary>ディレクトリを基にアルバム情報を生成する</summary>
		/// <remarks>メディアファイルの読み込みは行わない</remarks>
		/// <param name="albumDir">アルバム名のディレクトリ</param>
		/// <param name="baseDir">起点となるディレクトリ</param>
		/// <returns>アルバム情報</returns>
		private Album CreateAlbum(string albumDir, string baseDir)
		{
			var medias = this.FindMediaFiles(albumDir);
			if (medias.Count == 0)
			{
				//メディアが存在しないので空アルバムを返して終了
				return (null);
			}
			DirectoryInfo albumInfo = new DirectoryInfo(albumDir);

			// With base "C:\Music", "C:\Music\Beatles\Abbey Road" gets artist "Beatles" and
			// "C:\Music\Abbey Road" gets "(Undefined Artist)"; for deeper nesting only the
			// immediate parent's name is used.
			var artist = albumInfo.Parent.FullName.Equals(baseDir) ? "(Undefined Artist)" : albumInfo.Parent.Name;
			var album = new Album()
			{
				DirPath = albumInfo.FullName,
				Title = albumInfo.Name,
				Artist = artist,

				//アルバムアート
				AlbumArt = App.Global.LargeNullImage,
				AlbumArtSmall = App.Global.SmallNullImage,

				//メディアファイル
				Medias = new List<Media>()
			};

			return album;
		}

		/// <summary>アルバムの詳細情報を読み込む</summary>
		public TaskInfo LoadAlbumDetailAsync(ObservableCollection<Album> albums, IMediaLoadingNotifier notifier, TaskScheduler scheduler)
		{
			// Returned inside TaskInfo so the caller can cancel; the token is checked before each
			// album.
			var cancel = new CancellationTokenSource();

			Task task = Task.Factory.StartNew(() =>
			{
				notifier.Start();
				System.Threading.Thread.Sleep(10);
				
				//読み込み
				int i=0, loadIndex = 0;
				// Count is read again on each pass because removals shrink the collection. For [A,
				// B, C] with B empty, A is kept and i becomes 1, B is removed, and C moves to
				// index 1 and is handled next.
				while (i<albums.Count)
				{
					cancel.Token.ThrowIfCancellationRequested();
					var al = albums[i];

					//アルバム毎のメディアを読み込む
					int count = this.LoadMediaDetail(al, scheduler);
					//各アルバムのメディアファイル数・アルバムアート情報読み込み完了

					if (0 < count)
					{
						i++;
					}
					else
					{
						//プレイリストに未対応の列が表示されたり、アルバムアートが選択できないと困るので
						albums.RemoveAt(i);
					}

					//読み込みステータスの更新タイミングを間引く
					loadIndex++;
					// Removed albums count too; after 4 albums Notify(4) is queued on the
					// scheduler, and the last 1 to 3 albums get no Notify before Completed.
					if (loadIndex == MediaFinder.MEDIA_UPDATE_INTERVAL)
					{
						Task.Factory.StartNew(() =>
						{
							notifier.Notify(loadIndex);
						}, System.Threading.CancellationToken.None, TaskCreationOptions.None, scheduler);
						System.Threading.Thread.Sleep(5);
						loadIndex = 0;
					}
				}
				notifier.Completed();

			}, cancel.Token);

			return new TaskInfo() { Task = task, Canceller = cancel };
		}

		/// <summary>アルバムの詳細情報が読み込む</summary>
		/// <param name="al">読み込み対象のアルバム</param>
		/// <param name="uiThreadTask">UIスレッドで実行するためのタスク</param>
		/// <returns>アルバムファイル数</returns>
		private int LoadMediaDetail(Album al, TaskScheduler uiThreadTask)
		{
			// The directory is scanned again because CreateAlbum kept no file list; if no media
			// remain, 0 is returned and the caller drops the album.
			var medias = this.FindMediaFiles(al.DirPath);
			if (medias.Count == 0)
			{
				return 0;
			}

			//アルバムアート
			Task.Factory.StartNew(() =>
				{
					// Runs on the supplied scheduler and is not awaited, so the art may be set
					// after Medias has already been filled.
					al.AlbumArt = LoadAlbumArt(al.DirPath, false);
					al.AlbumArtSmall = LoadAlbumArt(al.DirPath, true);
				}
				, CancellationToken.None, TaskCreationOptions.None, uiThreadTask);

			//メディアファイル
			var details = new List<Media>();
			foreach (var mediaFilePath in medias)
			{
				// Each track gets a back link to its album through Parent.
				var detail = this.GetMediaInfo(mediaFilePath);
				detail.Parent = al;
				details.Add(detail);
			}
			// The track list is replaced as a whole rather than added to.
			al.Medias = details;

			return details.Count;
		}

		/// <summary>メディアファイルの検索</summary>
		/// <param name="albumDir">アルバム名のディレクトリ</param>
		/// <returns>検索でヒットしたメディアファイルのフルパスのリスト</returns>
		private List<string> FindMediaFiles(string albumDir)
		{
			var ret = new List<string>();

			DirectoryInfo dir = new DirectoryInfo(albumDir);
			// Only the files directly in this directory are checked; subdirectories are searched
			// by FindDirectories.
			foreach (var file in dir.GetFiles())
			{
				var ext = file.Extension.ToLower();
				if (mediaFileExt.Contains(ext))
				{
					ret.Add(file.FullName);
				}
			}

			return ret;
		}

		/// <summary>メディアを格納しているディレクトリの検索</summary>
		/// <param name="path">起点となるディレクトリのパス</param>
		/// <returns>検索でヒットしたディレクトリのリスト</returns>
		private List<string> FindDirectories(string path)
		{
			var dirs = new List<string>();

			DirectoryInfo dir = new DirectoryInfo(path);
			DirectoryInfo[] subDirs = dir.GetDirectories();
			foreach (var sdir in subDirs)
			{
				dirs.Add(sdir.FullName);
				// Depth first, with each directory before its descendants: A, A\B, A\B\C, then D.
				dirs.AddRange(this.FindDirectories(sdir.FullName));
			}

			return dirs;
		}

		/// <summary>メディアの情報取得</summary>
		/// <param name="mediaFilePath">メディアのフルパス</param>
		/// <returns>メディア情報</returns>
		private Media GetMediaInfo(string mediaFilePath)
		{
			var file = new FileInfo(mediaFilePath);

			// Tags are read through the shared WMP instance on App.Global.
			IWMPMedia mediaInfo = App.Global.WMP.newMedia(mediaFilePath);

			var title = mediaInfo.getItemInfo("Title");

			var tracklen = mediaInfo.getItemInfo("Duration");
			long musicLength = 0;
			// The Duration text is parsed with the current culture and truncated, so "245.7" gives
			// 245; a missing or unparsable value leaves 0.
			if (tracklen != null)
			{
				double duration = 0;
				if (double.TryParse(tracklen, out duration))
				{
					musicLength = (long)Math.Truncate(duration);
				}
			}

			return new Media()
			{
				FilePath = mediaFilePath,
				Title = title,
				FileSize = file.Length,
				MusicLength = musicLength,
			};
		}

		/// <summary>アルバムアートを読み込む</summary>
		/// <param name="albumPath">アルバムのディレクトリ</param>
		/// <param name="smallImage">小さい画像の場合はtrue</param>
		/// <returns>アルバムアートの画像Imageオブジェクト</returns>
		public ImageSource LoadAlbumArt(string albumPath, bool smallImage)
		{
			// Patterns are tried in order, and the first one with any match wins, using its first
			// file. The small list tries the "AlbumArt*.*" wildcard before "Folder.*", while the
			// large list prefers "Folder.*".
			string[] searchPatterns = null;
			if (smallImage)
			{
				searchPatterns = new string[] { 
					"AlbumArtSmall.*", 
					"AlbumArtSmall_{????????-????-????-????-????????????}_Small.*", 
					"AlbumArt*.*", 
					"Folder.*" 
				};
			}
			else
			{
				searchPatterns = new string[] { 
					"AlbumArt.*", 
					"AlbumArt_{????????-????-????-????-????????????}_Large.*", 
					"Folder.*", 
					"AlbumArt*.*" 
				};
			}

			DirectoryInfo dir = new DirectoryInfo(albumPath);
			foreach (var pattern in searchPatterns)
			{
				var files = dir.GetFiles(pattern);
				if (0 < files.Length)
				{
					//ファイルを見つけたらループ終了
					return new BitmapImage(new Uri(files[0].FullName));
				}
			}

			//最後までファイルが見つからなかったらNullImgeを使う
			if (smallImage)
			{
				return App.Global.SmallNullImage;
			}
			else
			{
				return App.Global.LargeNullImage;
			}
		}

		/// <summary>メディアファイルを読み込む</summary>
		/// <param name="mediaFilePath">メディアファイルのフルパス</param>
		/// <param name="baseDir">基底ディレクトリのフルパス</param>
		/// <returns>メディア情報</returns>
		public Media LoadMediaDirectly(string mediaFilePath, string baseDir)
		{
			// A missing file gives null. The album is built from the file's own directory and gets
			// only its small art, so the large art stays the placeholder; Parent is null when that
			// directory has no file with a listed extension.
			var fi = new FileInfo(mediaFilePath);
			if (!fi.Exists) return null;

			var media = this.GetMediaInfo(mediaFilePath);

			var album = this.CreateAlbum(fi.Directory.FullName, baseDir);
			if (album != null) album.AlbumArtSmall = LoadAlbumArt(fi.Directory.FullName, true);
			media.Parent = album;

			return media;
		}
	}

	/// <summary>プレイリスト情報</summary>
	public class PlayList
	{
		/// <summary>タイトル</summary>
		public string Title { get; set; }
		/// <summary>ファイルパス</summary>
		public string FilePath { get; set; }
		/// <summary>楽曲</summary>
		public List<Media> Musics { get; set; }

		/// <summary>デフォルトコンストラクタ</summary>
		public PlayList()
		{
			this.Musics = new List<Media>();
		}

		/// <summary>等値判定</summary>
		/// <param name="obj">判定対象</param>
		/// <returns>等値の場合はtrue</returns>
		public override bool Equals(object obj)
		{
			// The exact type is required, so a subclass instance never compares equal. The title
			// and the track paths are compared in order, and the playlist's own FilePath is not.
			if (obj == null || !obj.GetType().Equals(typeof(PlayList))) return false;
			var comp = (PlayList)obj;

			//プレイリストのタイトルが一致しているか
			if (this.Title != comp.Title) return false;

			//楽曲数が一致しているか
			if (this.Musics.Count != comp.Musics.Count) return false;

			//各楽曲のファイル名一致しているかを確認
			for (int i = 0, max = this.Musics.Count; i < max; i++)
			{
				if (this.Musics[i].FilePath != comp.Musics[i].FilePath)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>ハッシュコードの取得</summary>
		/// <returns>ハッシュコード</returns>
		public override int GetHashCode()
		{
			return this.FilePath.GetHashCode();
		}

		/// <summary>コピー</summary>
		/// <returns>コピー後の新規オブジェクト</returns>
		public PlayList Copy()
		{
			// Shallow copy: a new track list that holds the same Media objects, so edits to one
			// track show in both lists.
			var copy = new PlayList();
			copy.Title = this.Title;
			copy.FilePath = this.FilePath;
			foreach (var m in this.Musics)
			{
				copy.Musics.Add(m);
			}
			return copy;
		}
	}

	/// <summary>メディアファイルの読み込み状態の通知インターフェース</summary>
	public interface IMediaLoadingNotifier
	{
		/// <summary>処理開始</summary>
		void Start();

		/// <summary>実行中の通知</summary>
		/// <param name="loadCount">通知タイミングの間に読み込んだ完了したファイル数</param>
		void Notify(int loadCount);

		/// <summary>処理完了</summary>
		void Completed();
	}
}
