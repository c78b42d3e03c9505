/*
 * Adds to the opacity view model the start and end values and the durations for moving a picture
 * along the top and left axes, each defaulting to a 30-second run from 0 to 0. Every setter stores
 * the value and raises a change notification under the property's name, so bound animations see
 * values set after the view is created.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

using KM_Factory.Exception;
using KM_Factory.Xml;
using KM_PictureViewer.Common;
using KM_PictureViewer.Common.ViewModel;
using KM_PictureViewer.SlideShow.ViewModel;

namespace KM_PictureViewer.SlideShow.ViewModel {
	/// <summary>
	/// スライドショーで一定方向に流す描画オブジェクトのビューモデル
	/// </summary>
	public class FlowPictureViewModel : OpacityPictureViewModel {
		/// <summary>
		/// アニメーションのfromで指定する値を取得設定します
		/// </summary>
		private Double topFromValue;
		public Double TopFromValue {
			get {
				return this.topFromValue;
			}
			set {
				// The notification name must match the property name for the binding to update.
				topFromValue = value;
				RaisePropertyChanged( "TopFromValue" );
			}
		}

		/// <summary>
		/// アニメーションのtoで指定する値を取得設定します
		/// </summary>
		private Double topToValue;
		public Double TopToValue {
			get {
				return this.topToValue;
			}
			set {
				topToValue = value;
				RaisePropertyChanged( "TopToValue" );
			}
		}

		/// <summary>
		/// アニメーションの再生時間を取得設定します
		/// </summary>
		private Duration topDuration = new Duration( new TimeSpan( 0, 0, 30 ) );
		/// <summary>
		/// The 30-second default is six times the 5-second Duration inherited from
		/// OpacityPictureViewModel.
		/// </summary>
		public Duration TopDuration {
			get {
				return this.topDuration;
			}
			set {
				topDuration = value;
				RaisePropertyChanged( "TopDuration" );
			}
		}


		/// <summary>
		/// アニメーションのfromで指定する値を取得設定します
		/// </summary>
		private Double leftFromValue;
		public Double LeftFromValue {
			get {
				return this.leftFromValue;
			}
			set {
				leftFromValue = value;
				RaisePropertyChanged( "LeftFromValue" );
			}
		}

		/// <summary>
		/// アニメーションのtoで指定する値を取得設定します
		/// </summary>
		private Double leftToValue;
		public Double LeftToValue {
			get {
				return this.leftToValue;
			}
			set {
				leftToValue = value;
				RaisePropertyChanged( "LeftToValue" );
			}
		}

		/// <summary>
		/// アニメーションの再生時間を取得設定します
		/// </summary>
		private Duration leftDuration = new Duration( new TimeSpan( 0, 0, 30 ) );
		/// <summary>
		/// Top and left durations are separate, so the two axes can finish at different times.
		/// </summary>
		public Duration LeftDuration {
			get {
				return this.leftDuration;
			}
			set {
				leftDuration = value;
				RaisePropertyChanged( "LeftDuration" );
			}
		}

		/// <summary>
		/// 構築します。
		/// </summary>
		public FlowPictureViewModel() {
			//指定時間の間で、指定した画像を流す
		}
	}
}
