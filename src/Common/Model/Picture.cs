using System;
using System.IO;
using System.Windows.Media.Imaging;


namespace KM_PictureViewer.Common.Model
{
	/// <summary>
	/// Wraps a FileInfo. FileInfo caches attributes on first access, so Size and LastUpdate don't
	/// follow later changes to the file.
	/// </summary>
	public class Picture
	{
		#region 内部変数(internal field)
		// 内部変数
		FileInfo pictureFile;
		#endregion


		#region 内部プロパティ(internal Property)
		/// <summary>
		/// 画像フルパス、画像ファイル、画像ファイルサイズ、画像ファイル最終更新日時を取得する
		/// </summary>
		public string Path
		{
			get
			{
				return this.pictureFile.FullName;
			}
		}
		public BitmapSource Image
		{
			get
			{
				// Opens the file anew on every read, for reading only and while others may have it
				// open, decodes it as JPEG and returns only its embedded thumbnail.
				using (FileStream fs = new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					JpegBitmapDecoder decoder = new JpegBitmapDecoder(fs, BitmapCreateOptions.None, BitmapCacheOption.Default);
					return decoder.Thumbnail;
				}
			}
		}
		public string Directory
		{
			get
			{
				return this.pictureFile.DirectoryName;
			}
		}
		public string FileName
		{
			get
			{
				return this.pictureFile.Name;
			}
		}
		public string Extension
		{
			get
			{
				return this.pictureFile.Extension;
			}
		}
		public long SizeText
		{
			get
			{
				return this.pictureFile.Length;
			}
		}
		public long Size
		{
			get
			{
				return this.pictureFile.Length;
			}
		}
		// リストボックスに表示する最終更新日
		public string LastUpdateText
		{
			get
			{
				// FFF prints nothing when the fraction is zero, so whole-second times get an
				// explicit "000". For example, 12:30:05.000 shows as 12:30:05:000.
				if (this.LastUpdate.Millisecond > 0)
				{
					return this.pictureFile.LastWriteTime.ToString("yyyy/MM/dd    HH:mm:ss:FFF");
				}
				return this.pictureFile.LastWriteTime.ToString("yyyy/MM/dd    HH:mm:ss:000");
			}
		}
		// 並び替え用の最終更新日
		public DateTime LastUpdate
		{
			get
			{
				return this.pictureFile.LastWriteTime;
			}
		}
		#endregion


		#region コンストラクタ
		/// <summary>
		/// 指定されたパスで、Picture クラスの新しいインスタンスを初期化します。
		/// </summary>
		public Picture(string path)
		{
			// 内部変数
			this.pictureFile = new FileInfo(path);
		}
		#endregion
	}
}
