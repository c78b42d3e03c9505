using System.Windows;
using System.Windows.Controls;
using KM_PictureViewer.SlideShow.ViewModel;

namespace KM_PictureViewer.SlideShow.View {
	/// <summary>
	/// SlidePictureView.xaml の相互作用ロジック
	/// </summary>
	public partial class SlidePictureView : UserControl {
		/// <summary>
		/// 構築します
		/// </summary>
		public SlidePictureView() {
			// The rotation angle is set through AngleRotation in the XAML.
			InitializeComponent();
		}
	}
}
