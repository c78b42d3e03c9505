/*
 * Loads the splash window's XAML layout; it has no behavior of its own.
 */
using System.Windows;

namespace KM_PictureViewer.SplashWindow
{
	/// <summary>
	/// SplashWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class SplashWindow : Window
	{
		public SplashWindow()
		{
			InitializeComponent();
		}
	}
}
