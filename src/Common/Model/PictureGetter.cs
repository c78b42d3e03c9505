/*
 * Extends PictureSearcher to hand out found pictures one at a time in a chosen sequence. Search
 * fills the shared picture list keyed by path. CreatePictureList then validates the field and
 * order, builds a sorted copy keyed by file name, last-write time or size, and sets the start
 * index. GetNext moves index according to the order and reads from the list for the current field.
 * Calls must follow that order, because the setters only store validated values and neither
 * rebuild lists nor reset index; invalid field or order values are logged and replaced with path
 * and random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KM_PictureViewer.Common.Model;
using KM_Factory.Util;


namespace KM_PictureViewer.Common.Model
{
	public class PictureGetter :PictureSearcher
	{
		#region PictureGetterプロパティ
		public int SequenceBy
		{
			set
			{
				this.sequenceBy = CheckSequenceBy(value);
			}
		}
		public int Sequence
		{
			set
			{
				this.sequence = CheckSequence(value);
			}
		}
		#endregion


		#region PictureGetterコンストラクタ
		public PictureGetter(string[] extensions, bool searchSubFolder) : base(extensions, searchSubFolder)
		{
		}
		#endregion

		#region 並び替え基準
		public const int SEQUENCE_PATH = 1;
		public const int SEQUENCE_FILE = 2;
		public const int SEQUENCE_UPDATE = 3;
		public const int SEQUENCE_SIZE = 4;
		#endregion

		#region 並びの順
		public const int ASCENDING = 11;
		public const int DESCENDING = 12;
		public const int RANDOM = 13;
		#endregion


		private int sequenceBy = SEQUENCE_FILE;
		private int sequence = RANDOM;


		#region 並び替えのパターン
		// リストを作るパターン
		// パス→(ABC順_Asending, CBA順_Descending, ランダム_Random)
		// パスの基準でリストに加えたら並び替えられる

		// ファイル名→(ABC順_Asending, CBA順_Descending, ランダム_Random)
		// ファイル名の基準でリストに加えたら並び替えられる

		// 最終更新日→(最終更新日古い順_Asending, 最終更新日新しい順_Descending, ランダム_Random)
		// 最終更新日の基準でリストに加えたら並び替えられる

		// サイズ→(サイズが小さい順_Asending, サイズが大きい順_Descending, ランダム_Random)
		// サイズの基準でリストに加えたら並び替えられる
		#endregion


		SortedList<object, Picture> pathSortedPictures = new SortedList<object, Picture>();
		/// <summary>
		/// Each list is keyed by its field and then the path, so SortedList keeps it in ascending
		/// field order, and two files with the same name, time or size both stay in it.
		/// </summary>
		SortedList<object, Picture> fileSortedPictures = new SortedList<object, Picture>();
		SortedList<object, Picture> updateSortedPictures = new SortedList<object, Picture>();
		SortedList<object, Picture> sizeSortedPictures = new SortedList<object, Picture>();


		/// <summary>
		/// -1 means before the first picture, so an ascending GetNext right after construction
		/// returns index 0.
		/// </summary>
		int index = -1;
		Random random = new Random();


		// find画像を探索
		public void Search(string folder)
		{
			// 親Search
			base.Search(folder);

			// パスの文字リスト
			this.pathSortedPictures = this.Pictures;
		}

		/// <summary>
		/// 並び替え基準と並び順で画像リストを作成します。
		/// </summary>
		public void CreatePictureList(int sequenceBy, int sequence)
		{
			// プロパティ
			this.sequenceBy = CheckSequenceBy(sequenceBy);
			this.sequence = CheckSequence(sequence);
	

			#region 並び替え基準項目のリスト
			// Each case fills only its own list; GetNext later reads the list matching sequenceBy,
			// so the two must agree.
			switch (this.sequenceBy)
			{
				case SEQUENCE_PATH:
					CreatePathSortedList();
					break;
				case SEQUENCE_FILE:
					CreateFileSortedList();
					break;
				case SEQUENCE_UPDATE:
					CreateUpdateSortedList();
					break;
				default:	// SEQUENCE_SIZE:
					CreateSizeSortedList();
					break;
			}
			#endregion


			#region 次の画像のインデックス
			// Descending and random start past the last index, e.g. 10 for 10 pictures. GetNext
			// moves the index before reading it, so descending begins with the last picture.
			// Ascending keeps whatever index was left from earlier calls.
			if ((this.sequence == DESCENDING) || (this.sequence == RANDOM))		// 降順、ランダムのみ開始位置を最後にする
			{
				this.index = this.pathSortedPictures.Count;
			}
			#endregion
		}


		// 並び替え基準のチェック
		private int CheckSequenceBy(int value)
		{
			switch (value)
			{
				case SEQUENCE_PATH:
				case SEQUENCE_FILE:
				case SEQUENCE_UPDATE:
				case SEQUENCE_SIZE:
					return value;
				default:
					// Logs the rejected value under code PictureGetter_001 and falls back to path;
					// e.g. 7 is logged and 1 is returned.
					using (LogWriter lw = new LogWriter(ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND))
					{
						StringBuilder sb = new StringBuilder();
						sb.Append("PictureGetter_001\t並び替え項目キーが変\t並び替え項目キー => ");
						sb.Append(value.ToString());
						lw.Write(sb.ToString());
					}
					return SEQUENCE_PATH;
			}
		}

		// 並び替えのチェック
		private int CheckSequence(int value)
		{
			switch (value)
			{
				case ASCENDING:
				case DESCENDING:
				case RANDOM:
					return value;
				default:
					// Any order other than 11, 12 or 13 is logged as PictureGetter_002 and
					// replaced by random.
					using (LogWriter lw = new LogWriter(ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND))
					{
						StringBuilder sb = new StringBuilder();
						sb.Append("PictureGetter_002\t並び替えキーが変\t並び替えキー => ");
						sb.Append(value.ToString());
						lw.Write(sb.ToString());
					}
					return RANDOM;
			}
		}


		public Picture GetNext()
		{
			// Returns null when no pictures were found, so callers must check for null before
			// showing a picture.
			if (this.pathSortedPictures.Count == 0)
			{
				return null;
			}

			Picture picture;
			switch (this.sequenceBy)
			{
				case SEQUENCE_PATH:
					switch (this.sequence)
					{
						case ASCENDING:
							// Ascending wraps: with 10 pictures, index 9 goes to 0, and from the
							// initial -1 the first call gives 0.
							if (this.index < this.pathSortedPictures.Count - 1)
							{
								this.index++;
							}
							else
							{
								this.index = 0;
							}
							break;
						case DESCENDING:
							// Descending wraps the other way: from the start value 10 the first
							// call gives 9, and 0 goes back to 9.
							if (0 < this.index)
							{
								this.index--;
							}
							else
							{
								this.index = this.pathSortedPictures.Count - 1;
							}
							break;
						default:	// RANDOM
							// Draws from 0 to Count - 1 independently on each call, so a picture
							// can repeat before others are shown.
							this.index = random.Next(this.pathSortedPictures.Count);
							break;
					}
					picture = this.pathSortedPictures.ElementAt(this.index).Value;
					break;

				// The bounds in this case and the next two use pathSortedPictures.Count; each
				// sorted list is built from that list, so both counts match right after
				// CreatePictureList.
				case SEQUENCE_FILE:
					switch (this.sequence)
					{
						case ASCENDING:
							if (this.index < this.pathSortedPictures.Count - 1)
							{
								this.index++;
							}
							else
							{
								this.index = 0;
							}
							break;
						case DESCENDING:
							if (0 < this.index)
							{
								this.index--;
							}
							else
							{
								this.index = this.pathSortedPictures.Count - 1;
							}
							break;
						default:	// RANDOM
							this.index = random.Next(this.pathSortedPictures.Count);
							break;
					}
					// ElementAt picks by position and the tuple keys sort ascending, so descending
					// just walks these positions backward.
					picture = this.fileSortedPictures.ElementAt(this.index).Value;
					break;

				case SEQUENCE_UPDATE:
					switch (this.sequence)
					{
						case ASCENDING:
							if (this.index < this.pathSortedPictures.Count - 1)
							{
								this.index++;
							}
							else
							{
								this.index = 0;
							}
							break;
						case DESCENDING:
							if (0 < this.index)
							{
								this.index--;
							}
							else
							{
								this.index = this.pathSortedPictures.Count - 1;
							}
							break;
						default:	// RANDOM
							this.index = random.Next(this.pathSortedPictures.Count);
							break;
					}
					picture = this.updateSortedPictures.ElementAt(this.index).Value;
					break;

				default:	// SEQUENCE_SIZE
					switch (this.sequence)
					{
						case ASCENDING:
							if (this.index < this.pathSortedPictures.Count - 1)
							{
								this.index++;
							}
							else
							{
								this.index = 0;
							}
							break;
						case DESCENDING:
							if (0 < this.index)
							{
								this.index--;
							}
							else
							{
								this.index = this.pathSortedPictures.Count - 1;
							}
							break;
						default:	// RANDOM
							this.index = random.Next(this.pathSortedPictures.Count);
							break;
					}
					picture = this.sizeSortedPictures.ElementAt(this.index).Value;
					break;
			}
			return picture;
		}


		// パスのリスト作成
		private void CreatePathSortedList()
		{
		}

		// ファイル名のリスト作成
		private void CreateFileSortedList()
		{
			// Rebinds pathSortedPictures to the shared list so the sorted copy covers everything
			// Search has found so far.
			this.pathSortedPictures = this.Pictures;
			// Cleared first so a rebuild after another Search leaves no stale entries.
			this.fileSortedPictures.Clear();
			foreach (Picture picture in this.pathSortedPictures.Values)
			{
				this.fileSortedPictures.Add(Tuple.Create(picture.FileName, picture.Path), picture);
			}
		}

		// 最終更新日のリスト作成
		private void CreateUpdateSortedList()
		{
			// Same pattern as the file name list; the DateTime keys put the oldest file first.
			this.pathSortedPictures = this.Pictures;
			this.updateSortedPictures.Clear();
			foreach (Picture picture in this.pathSortedPictures.Values)
			{
				this.updateSortedPictures.Add(Tuple.Create(picture.LastUpdate, picture.Path), picture);
			}
		}

		// サイズのリスト作成
		private void CreateSizeSortedList()
		{
			this.pathSortedPictures = this.Pictures;
			this.sizeSortedPictures.Clear();
			foreach (Picture picture in this.pathSortedPictures.Values)
			{
				this.sizeSortedPictures.Add(Tuple.Create(picture.Size, picture.Path), picture);
			}
		}
	}
}
