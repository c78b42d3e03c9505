using System.Windows;
using System.Windows.Controls;
using KM_PictureViewer.SlideShow.ViewModel;

namespace KM_PictureViewer.SlideShow.View {
	/// <summary>
	/// FlowPictureView.xaml の相互作用ロジック
	/// </summary>
	public partial class FlowPictureView : UserControl {
		/// <summary>
		/// 構築します
		/// </summary>
		public FlowPictureView() {
			// Its storyboards and image are declared in the XAML.
			InitializeComponent();
		}
	}
}
