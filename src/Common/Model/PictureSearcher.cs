/*
 * Finds files whose extension matches a configured list and collects them as Picture objects in a
 * static list keyed by full path, shared by every instance including PictureGetter. Search walks
 * sub-folders depth first when enabled, adds results without clearing earlier ones, and logs
 * failures instead of throwing; ClearPictures empties the shared list before a fresh search.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using KM_Factory.Exception;


namespace KM_PictureViewer.Common.Model
{
	public class PictureSearcher
	{
		#region 内部変数
		private string[] extensions;
		private bool searchSubFolder;
		static private SortedList<object, Picture> pictures = new SortedList<object, Picture>();
		#endregion

		#region プロパティ
		public SortedList<object, Picture> Pictures
		{
			get
			{
				return pictures;
			}
		}
		#endregion

		#region プロパティ
		public string[] Extensions
		{
			set
			{
				this.extensions = value;
			}
		}
		public bool SearchSubFolder
		{
			set
			{
				this.searchSubFolder = value;
			}
		}
		#endregion


		#region コンストラクタ
		public PictureSearcher(string[] extensions, bool searchSubDirectory)
		{
			this.extensions = extensions;
			this.searchSubFolder = searchSubDirectory;
		}
		#endregion


		private bool CanSearch(string folder)
		{
			// Four characters or fewer is treated as a drive root, e.g. "C:\", and a drive that is
			// not ready is skipped; the "Computer" node is skipped too.
			if (folder.Length <= 4)
			{
				DriveInfo di = new DriveInfo(folder);
				if (!di.IsReady)
				{
					return false;
				}
			}
			else if (folder == ConstantValue.COMPUTER)
			{
				return false;
			}
			return true;
		}
		public void Search(string folder)
		{
			try
			{
				// 探索できないフォルダの場合探索処理終了
				if (!CanSearch(folder))
				{
					return;
				}

				// 探索するフォルダの下位にあるフォルダから探索
				if (this.searchSubFolder)
				{
					string[] subFolders = Directory.GetDirectories(folder);
					foreach (string subFolder in subFolders)
					{
						// Each recursive call has its own try, so a failing sub-folder is logged
						// and its siblings are still searched.
						Search(subFolder);
					}
				}
				
				// 探索するフォルダ内で探索
				string[] files = Directory.GetFiles(folder);
				foreach (string file in files)
				{
					FileInfo fi = new FileInfo(file);
					foreach (string extension in this.extensions)
					{
						// Comparison ignores case, e.g. PHOTO.JPG matches ".jpg"; the ContainsKey
						// check keeps a single entry when an extension is listed twice or a folder
						// is searched again.
						if (fi.Extension.ToLower() == extension.ToLower())
						{
							Picture picture = new Picture(file);
							if (!pictures.ContainsKey(picture.Path))
							{
								pictures.Add(picture.Path, picture);
							}
						}
					}
				}
			}
			catch (ExceptionInformation ei)
			{
				WriteErrorLog(ei);
			}
			catch (Exception e)
			{
				string s;
				s = "画像ファイルの検索で失敗\t";
				s += "検索フォルダ => " + folder;
				ExceptionInformation ei = new ExceptionInformation(9, "PictureSearcher_001", s, e);
				WriteErrorLog(ei);
			}
		}
		private void WriteErrorLog(ExceptionInformation ei)
		{
			using (ExceptionLogWriter elw = new ExceptionLogWriter(ei, ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND))
			{
				elw.Write();
			}
		}
		/// <summary>
		/// Lists only the given folder into a new list, leaving the shared list alone; with no
		/// duplicate check, an extension listed twice makes Add throw ArgumentException, and
		/// nothing is caught here.
		/// </summary>
		public void Search(string folder, string[] extensions, out SortedList<object, Picture> pictures)
		{
			pictures = new SortedList<object, Picture>();
			string[] files = Directory.GetFiles(folder);
			foreach (string file in files)
			{
				FileInfo fi = new FileInfo(file);
				foreach (string extension in extensions)
				{
					if (fi.Extension.ToLower() == extension.ToLower())
					{
						Picture picture = new Picture(file);
						pictures.Add(picture.Path, picture);
					}
				}
			}
		}
		public void ClearPictures()
		{
			pictures.Clear();
		}
	}
}
