using System.Windows;
using System.Windows.Controls;
using KM_PictureViewer.SlideShow.ViewModel;

namespace KM_PictureViewer.SlideShow.View {
	/// <summary>
	/// OpacityPictureView.xaml の相互作用ロジック
	/// </summary>
	public partial class OpacityPictureView : UserControl {
		/// <summary>
		/// 構築します。
		/// </summary>
		public OpacityPictureView() {
			// Its storyboards and image are declared in the XAML.
			InitializeComponent();
		}
	}
}
