/*
 * Orders Picture objects for a sort by path, file name, size or last-write time, ascending or
 * descending, or in a random order. Compare checks the order first: random ignores the field, and
 * otherwise it dispatches on the field to a helper that swaps its operands for any order other
 * than ascending.
 */
using System;
using System.Collections.Generic;
using KM_PictureViewer.Common.Model;


namespace KM_PictureViewer.Common.Model
{
	class PictureComparer : IComparer<Picture>
	{
		// 並び替え基準
		public const int SORT_PATH = 1;
		/// <summary>
		/// Here 3 is size and 4 is last update, the reverse of the numbering of PictureGetter's
		/// SEQUENCE_UPDATE and SEQUENCE_SIZE.
		/// </summary>
		public const int SORT_FILE = 2;
		public const int SORT_SIZE = 3;
		public const int SORT_LAST_UPDATE = 4;
		// 並び替えの順番
		public const int SORT_ASCENDING = 11;
		public const int SORT_DESCENDING = 12;
		public const int SORT_RANDOM = 13;
		private int sortItem = SORT_PATH;
		private int sortOrder = SORT_RANDOM;

		Random random;
		// ランダムの並び替えで画像ごとに一度だけ引いた乱数
		Dictionary<Picture, int> randomKeys = new Dictionary<Picture, int>();


		public int SortItem
		{
			set
			{
				this.sortItem = value;
			}
		}
		public int SortOrder
		{
			set
			{
				this.sortOrder = value;
			}
		}


		public PictureComparer(int sortItem, int sortOrder)
		{
			// 内部変数
			this.sortItem = sortItem;
			this.sortOrder = sortOrder;
			
			this.random = new Random();
		}

		// 並び替え処理
		public int Compare(Picture pictureA, Picture pictureB)
		{
			// ランダム
			if (this.sortOrder == SORT_RANDOM)
			{
				// Random ignores the field. Each picture draws its random key once, so the order
				// stays the same through a whole sort.
				if (!this.randomKeys.ContainsKey(pictureA))
					this.randomKeys[pictureA] = this.random.Next();
				if (!this.randomKeys.ContainsKey(pictureB))
					this.randomKeys[pictureB] = this.random.Next();
				// randomKeys is never cleared, so the same Picture objects keep their relative
				// order in later sorts with this comparer; equal draws compare as 0.
				return this.randomKeys[pictureA].CompareTo(this.randomKeys[pictureB]);
			}

			// 並び替え項目
			switch (this.sortItem)
			{
				case SORT_PATH:
					return SortPath(pictureA, pictureB);
				case SORT_FILE:
					return SortFile(pictureA, pictureB);
				case SORT_SIZE:
					return SortSize(pictureA, pictureB);
				// Any field value other than 1, 2 or 3, SORT_LAST_UPDATE included, sorts by
				// last-write time.
				default:
					return SortLastUpdate(pictureA, pictureB);
			}
		}

		private int SortPath(Picture pictureA, Picture pictureB)
		{
			switch (sortOrder)
			{
				case SORT_ASCENDING:
					// StringSort with the current UI culture puts hyphens, apostrophes and other
					// symbols before letters and digits.
					return string.Compare(pictureA.Path, pictureB.Path, System.Globalization.CultureInfo.CurrentUICulture, System.Globalization.CompareOptions.StringSort);
				// Any order other than SORT_ASCENDING swaps the operands, which gives descending
				// order.
				default:
					return string.Compare(pictureB.Path, pictureA.Path, System.Globalization.CultureInfo.CurrentUICulture, System.Globalization.CompareOptions.StringSort);
			}
		}
		private int SortFile(Picture pictureA, Picture pictureB)
		{
			switch (sortOrder)
			{
				case SORT_ASCENDING:
					// string.CompareTo compares with the current culture.
					return pictureA.FileName.CompareTo(pictureB.FileName);
				default:
					return pictureB.FileName.CompareTo(pictureA.FileName);
			}
		}
		private int SortSize(Picture pictureA, Picture pictureB)
		{
			switch (sortOrder)
			{
				case SORT_ASCENDING:
					// Returns -1, 0 or 1 explicitly; e.g. sizes 100 and 200 give -1 ascending and
					// 1 descending.
					if (pictureA.Size < pictureB.Size)
					{
						return -1;
					}
					else if (pictureA.Size == pictureB.Size)
					{
						return 0;
					}
					else
					{
						return 1;
					}
				default:
					if (pictureA.Size < pictureB.Size)
					{
						return 1;
					}
					else if (pictureA.Size == pictureB.Size)
					{
						return 0;
					}
					else
					{
						return -1;
					}
			}
		}
		private int SortLastUpdate(Picture pictureA, Picture pictureB)
		{
			switch (sortOrder)
			{
				case SORT_ASCENDING:
					return pictureA.LastUpdate.CompareTo(pictureB.LastUpdate);
				default:
					return pictureB.LastUpdate.CompareTo(pictureA.LastUpdate);
			}
		}
	}
}
