using System.Windows;
using System.Windows.Controls;
using KM_PictureViewer.SlideShow.ViewModel;

namespace KM_PictureViewer.SlideShow.View {
	/// <summary>
	/// ZoomPictureView.xaml の相互作用ロジック
	/// </summary>
	public partial class ZoomPictureView : UserControl {
		/// <summary>
		/// 構築します
		/// </summary>
		public ZoomPictureView() {
			// Its storyboards and image are declared in the XAML.
			InitializeComponent();
		}
	}
}
