/*
 * Shows the executing assembly's name in label1 and "Version " plus its version number in label3,
 * and closes when the left mouse button is released over the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KM_Factory.Exception;
using KM_Factory.Xml;
using KM_Factory.Util;


namespace KM_PictureViewer.VersionDialog
{
	public partial class VersionDialog : Window
	{
		public VersionDialog()
		{
			InitializeComponent();

			//プログラム名とバージョンをアセンブリから表示
			System.Reflection.AssemblyName name = System.Reflection.Assembly.GetExecutingAssembly().GetName();
			label1.Content = name.Name;
			label3.Content = "Version " + name.Version;
		}

		private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			Close();
		}
	}
}
