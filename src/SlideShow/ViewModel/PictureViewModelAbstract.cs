/*
 * Base for the picture view models: it holds the image path and border width with change
 * notification, and a rotation range whose getter returns a new random angle on each read.
 */
using System;

using KM_PictureViewer.Common;
using KM_PictureViewer.Common.ViewModel;

namespace KM_PictureViewer.SlideShow.ViewModel {
	/// <summary>
	/// 表示クラスのビューモデルです
	/// </summary>
	public abstract class PictureViewModelAbstract : ViewModelAbstract {
		/// <summary>
		/// 画像のパスを取得設定します
		/// </summary>
		private String imagePath;
		public String ImagePath {
			get {
				return this.imagePath;
			}
			set {
				imagePath = value;
				RaisePropertyChanged( "ImagePath" );
			}
		}

		/// <summary>
		/// 画像のボーダーの幅を取得設定します
		/// </summary>
		private int borderThickness = 5;
		public int BorderThickness {
			get {
				return this.borderThickness;
			}
			set {
				borderThickness = value;
				RaisePropertyChanged( "BorderThickness" );
			}
		}

		/// <summary>
		/// 画像の回転度の範囲を取得設定します
		/// </summary>
		private int angleValue;
		public int AngleValue {
			get {
				// Next excludes its upper bound, so a range of 10 yields -10 to 9 and a range of 0
				// yields 0; a negative range makes Next throw because its minimum would exceed its
				// maximum.
				return random.Next(angleValue * -1, angleValue);
			}
			set {
				angleValue = value;
				RaisePropertyChanged( "AngleValue" );
			}
		}

		/// <summary>
		/// ランダムの先見クラス
		/// </summary>
		private Random random = new Random();

		/// <summary>
		/// 構築します。
		/// </summary>
		protected PictureViewModelAbstract() {
		}
	}
}
