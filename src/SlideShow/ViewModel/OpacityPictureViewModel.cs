/*
 * Holds the animation settings and canvas position for a picture that fades: by default, opacity
 * goes from 0.1 to 1 over 5 seconds, reverses automatically, uses FillBehavior Stop, and sits at
 * top 64 and left 256. Each setter stores its value and raises a change notification named after
 * the property.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

using KM_Factory.Exception;
using KM_Factory.Xml;
using KM_PictureViewer.Common;
using KM_PictureViewer.Common.ViewModel;

namespace KM_PictureViewer.SlideShow.ViewModel {
	/// <summary>
	/// スライドショーで透明度を操作する描画オブジェクトのビューモデル
	/// </summary>
	public class OpacityPictureViewModel : PictureViewModelAbstract {
		/// <summary>
		/// アニメーションのfromで指定する値を取得設定します
		/// </summary>
		private Double fromValue = 0.1;
		public Double FromValue {
			get {
				return this.fromValue;
			}
			set {
				fromValue = value;
				RaisePropertyChanged( "FromValue" );
			}
		}

		/// <summary>
		/// アニメーションのtoで指定する値を取得設定します
		/// </summary>
		private Double toValue = 1;
		public Double ToValue {
			get {
				return this.toValue;
			}
			set {
				toValue = value;
				RaisePropertyChanged( "ToValue" );
			}
		}

		/// <summary>
		///アニメーションの継続動作を取得設定します
		/// </summary>
		private FillBehavior fillBehavior = FillBehavior.Stop;
		/// <summary>
		/// FillBehavior.Stop returns the animated property to its base value once the animation
		/// ends, instead of holding the last value.
		/// </summary>
		public FillBehavior FillBehavior {
			get {
				return this.fillBehavior;
			}
			set {
				fillBehavior = value;
				RaisePropertyChanged( "FillBehavior" );
			}
		}

		/// <summary>
		/// アニメーションの自動反転を取得設定します
		/// </summary>
		private Boolean autoReverse = true;
		/// <summary>
		/// With AutoReverse true the animation runs forward and then back, so the default cycle
		/// lasts 10 seconds rather than 5.
		/// </summary>
		public Boolean AutoReverse {
			get {
				return this.autoReverse;
			}
			set {
				autoReverse = value;
				RaisePropertyChanged( "AutoReverse" );
			}
		}

		/// <summary>
		/// アニメーションの再生時間を取得設定します
		/// </summary>
		private Duration duration = new Duration(new TimeSpan(0,0,5));
		public Duration Duration {
			get {
				return this.duration;
			}
			set {
				duration = value;
				RaisePropertyChanged( "Duration" );
			}
		}

		/// <summary>
		/// キャンバス上の上端座標を取得設定します
		/// </summary>
		private Double canvasTop = 64;
		/// <summary>
		/// Canvas position is in device-independent units; FlowPictureViewModel inherits it
		/// alongside its own top and left animation values.
		/// </summary>
		public Double CanvasTop {
			get {
				return this.canvasTop;
			}
			set {
				canvasTop = value;
				RaisePropertyChanged( "CanvasTop" );
			}
		}

		/// <summary>
		/// キャンバス上の左端座標を取得設定します
		/// </summary>
		private Double canvasLeft = 256;
		public Double CanvasLeft {
			get {
				return this.canvasLeft;
			}
			set {
				canvasLeft = value;
				RaisePropertyChanged( "CanvasLeft" );
			}
		}

		/// <summary>
		/// 構築します。
		/// </summary>
		public OpacityPictureViewModel() {
			//指定時間の間。指定した透明度で表示する
		}
	}
}
