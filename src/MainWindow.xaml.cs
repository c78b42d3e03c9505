using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;
using System.Diagnostics;



using KM_Factory.Exception;
using KM_Factory.Util;
using KM_PictureViewer.Common;
using KM_Factory.Xml;

using KM_PictureViewer.Option;
using KM_PictureViewer.VersionDialog;
using KM_PictureViewer.ConfigFile;
using KM_PictureViewer.SplashWindow;


namespace KM_PictureViewer
{
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// コンストラクタ
		/// スプラッシュ表示
		/// ログ書込み情報の取得
		/// 設定ファイルのチェック
		/// メニューボタンの編集
		/// DataContextを設定
		/// </summary>
		public MainWindow()
		{
			// The splash gets its own STA thread and dispatcher, so it keeps drawing while this
			// constructor does blocking setup. IsBackground keeps that thread from holding the
			// process open.
			Thread t = new Thread(ShowSplashWindow);
			t.SetApartmentState(ApartmentState.STA);
			t.IsBackground = true;
			t.Start();

			//パス情報の設定

			string cad_path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
			// The static paths are rewritten in place, so every later reader sees the full path. A
			// second MainWindow in the same process would prefix the folder again.
			ConstantValue.XML_FILE = cad_path + @"\" + ConstantValue.XML_FILE;
			ConstantValue.LOG_FILE = cad_path + @"\" + ConstantValue.LOG_FILE;

			//設定ファイルがない場合は作成する

			if (!File.Exists(ConstantValue.XML_FILE))
			{
				// The default file must exist before WriteStartLog and InitializeComponent. Both
				// read it, since Window_Initialized raised while the XAML loads calls
				// SetWindowPosition.
				ConfigFileCreater cfc = new ConfigFileCreater();
				cfc.Create();
			}

			//操作履歴の登録（.logが採用されていたら書き込む）

			WriteStartLog();

			//viewの初期化

			InitializeComponent();

			//プロパティの設定			

			SetDataContext();

			//Sub Menu Item追加

			AddMaxSizeMenuItem();

			//スプラッシュの破棄

			t.Abort();
		}

		/// <summary>
		/// MainWindow.xaml DataContextを設定
		/// </summary>
		private void SetDataContext()
		{
			try
			{
				// If the view model throws ExceptionInformation, it is shown and logged, and
				// DataContext stays unset.
				MainWindowViewModel vm = new MainWindowViewModel(this);
				this.DataContext = vm;
			}
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理

				ExceptionDialog ed = new ExceptionDialog(x);
				ed.ShowDialog();
				using (ExceptionLogWriter elw = new ExceptionLogWriter(x, ConstantValue.LOG_FILE, ConstantValue.LOG_WRITE))
				{
					elw.Write();
				}
			}
		}

		/// <summary>
		/// メニュー項目へモニター名称を追加
		/// </summary>

		private void AddMaxSizeMenuItem()
		{
			System.Windows.Forms.Screen[] screens = System.Windows.Forms.Screen.AllScreens; //電源Offのスクリーンは含まない

			// Monitor entries are added only when more than one screen is active, so a single
			// screen leaves the max-size menu empty. Numbers run from 1 to the screen count and
			// travel as CommandParameter to SlideShowMax_Click.
			if (1 < screens.Length)
			{
				for (int i = 1; i <= screens.Length; i++)
				{
					MenuItem mi = new MenuItem();

					mi.Header = "Monitar " + i.ToString();
					mi.Click += new RoutedEventHandler(SlideShowMax_Click);
					mi.CommandParameter = i;
					MenuItem_MaxSize.Items.Add(mi);
				}
			}
		}

		/// <summary>
		/// スプラッシュ表示 </summary>

		private void ShowSplashWindow()
		{
			SplashWindow.SplashWindow spw = new SplashWindow.SplashWindow();
			spw.Show();
			// Run pumps messages for the splash on this thread and returns only when its
			// dispatcher shuts down.
			System.Windows.Threading.Dispatcher.Run();
		}


		#region Lifetimeに関するメソッドリスト

		/// <summary>
		/// ウィンドウの初期化完了後に実行されるメソッド
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>

		private void Window_Initialized(object sender, EventArgs e)
		{			
			//ウィンドウ設定．
			
			SetWindowPosition();
		}

		/// <summary>
		/// ログへ起動情報を書き込むメソッド
		/// </summary>

		private void WriteStartLog()
		{
			try
			{
				using (SeekableXmlParser xml = new SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
				{
					string writeFlag = string.Empty;
					// When the attribute is absent, LOG_WRITE keeps its prior value. Only the
					// exact string "true" enables logging. Any other value disables it and returns
					// before the start entry is written.
					if (xml.GetNodeAttributeString("option/log", "write", out writeFlag))
					{
						// 設定ファイルで指示があれば、ログ書込みの是非をセットする 

						if (writeFlag == "true")
						{
							ConstantValue.LOG_WRITE = true;
						}
						else
						{
							ConstantValue.LOG_WRITE = false;
							return;
						}
					}


					string appendFlag = string.Empty;
					// Whichever branch runs, LOG_APPEND leaves this block false, so the start
					// entry replaces the log file. Later writes pass true and append.
					if (xml.GetNodeAttributeString("option/log", "mode", out appendFlag))
					{
						// 設定ファイルで指示があれば、ログ追加モードをセットする 

						if (appendFlag == "override")
						{
							ConstantValue.LOG_APPEND = false;
						}
						else
						{
							ConstantValue.LOG_APPEND = true;
						}

						//一連の起動では、一度目のログ書き込み時にoverrideされ追加モードへ移行させる。
						ConstantValue.LOG_APPEND = false;
					}

				}
			}
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理
				// When the settings cannot be read, logging is forced on in append mode, so the
				// start entry is still written.
				MessageBox.Show(ConstantValue.XML_FILE + "より option/log, write 属性の取得が出来なかったので、ログは追加モードで書き込みます");

				ExceptionDialog ed = new ExceptionDialog(x);
				ed.ShowDialog();
				ConstantValue.LOG_WRITE = true;
				ConstantValue.LOG_APPEND = true;
			}


			try
			{
				// Gated by nothing but reaching this point. It uses the append mode decided above.
				using (ExceptionLogWriter elw = new ExceptionLogWriter(new ExceptionInformation(0, "MainWindow_001", "MainWindow started"), ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND))
				{
					elw.Write();

				}
			}
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理

				MessageBox.Show(ConstantValue.LOG_FILE + "に書き込めません");

				ExceptionDialog ed = new ExceptionDialog(x);
				ed.ShowDialog();
				ConstantValue.LOG_APPEND = true;

				ConstantValue.LOG_WRITE = true;
			}
		}

		/// <summary>
		/// ウィンドウポジションを設定ファイルの値へセットするメソッド
		/// </summary>
        
		private void SetWindowPosition()
		{
			try
			{
				using (SeekableXmlParser xml = new SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
				{
					int top = 0;
					// Each attribute falls back on its own. A file holding only top=50 starts at
					// top 50, left 200, with size 800 by 600.
					if (!xml.GetNodeAttributeInt("option/main-window/start-up", "top", out top))
					{
						//取得に失敗したしたら、既定値とする
						top = 200;
					}
											
					int left = 0;
					if (!xml.GetNodeAttributeInt("option/main-window/start-up", "left", out left))
					{
						//取得に失敗したしたら、既定値とする
						left = 200;
					}

					int height = 0;
					if (!xml.GetNodeAttributeInt("option/main-window/start-up", "height", out height))
					{
						//取得に失敗したしたら、既定値とする
						height = 600;
					}

					int width = 0;
					if (!xml.GetNodeAttributeInt("option/main-window/start-up", "width", out width))
					{
						//取得に失敗したしたら、既定値とする
						width = 800;
					}

					//設定値をセットする
						
					Top = top;
					Left = left;
					this.Height = height;
					this.Width = width;
				}
			}
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理

				ExceptionDialog ed = new ExceptionDialog(x);
				ed.ShowDialog();

				//エラーログへ書込み
				using (ExceptionLogWriter elw = new ExceptionLogWriter(x, ConstantValue.LOG_FILE, true))
				{
					elw.Write();
				}

				MessageBox.Show("規定値を用いてスタートします");

				// A read failure resets only the size. Top and Left keep their current values.
				this.Height = 600;
				this.Width = 800;
			}
		}



		/// <summary>
		/// ウィンドウがクローズする直前に実行されるメソッド
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// フォルダーツリーの展開状態と表示設定をxmlへ保存するメソッド
		/// </summary>

		private void SaveFolderTreeProperty()
		{
			try
			{
				//ツリーの展開状態を取得して、設定ファイルのexpanded要素へ保存

				PictureExplorer.Model.ExpandedFolderInitializer efi = new PictureExplorer.Model.ExpandedFolderInitializer();
				// Expansion state is saved before display settings. Both share one try, so a
				// failure in the first skips the second.
				efi.SaveFolders();

				//表示設定を取得して、設定ファイルのdisplay要素へ保存する。

				Common.Model.CheckBoxInitializerBase cbsf = new Common.Model.CheckBoxInitializerBase();
				cbsf.SaveFolders();
			}
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理

				//エラーログへ書込み
				using (ExceptionLogWriter elw = new ExceptionLogWriter(x, ConstantValue.LOG_FILE, ConstantValue.LOG_WRITE))
				{
					elw.Write();
				}
				
				ExceptionDialog ed = new ExceptionDialog(x);
				ed.ShowDialog();
			}
		}

		/// <summary>
		/// 現在のウィンドウサイズとポジションをxmlへ保存するメソッド
		/// </summary>

		private void SaveWindowPosition()
		{
			try
			{
				//ウィンドウサイズとポジションを取得して、設定ファイルへ保存

				int top = (int)Top;
				
				int left = (int)Left;
					
				int height = (int)Height;

				int width = (int)Width;

				using (SeekableXmlParser xml = new SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
				{
					xml.SetNodeAttributeInt("option/main-window/start-up", "top", top);
					xml.SetNodeAttributeInt("option/main-window/start-up", "left", left);
					xml.SetNodeAttributeInt("option/main-window/start-up", "height", height);
					xml.SetNodeAttributeInt("option/main-window/start-up", "width", width);

					// All four attributes reach the file in one save. A failure leaves the stored
					// position unchanged.
					xml.Save();
				}
			}
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理

				ExceptionDialog ed = new ExceptionDialog(x);
				ed.ShowDialog();

				//エラーログへ書込み
				using (ExceptionLogWriter elw = new ExceptionLogWriter(x, ConstantValue.LOG_FILE, true))
				{
					elw.Write();
				}
			}
		}

		/// <summary>
		/// 操作履歴としてログへ情報を書き込むメソッド
		/// </summary>

		private void WriteEndLog()
		{
			try
			{
				if (ConstantValue.LOG_WRITE)
				{
					// The end entry follows LOG_WRITE and always appends, so it lands after the
					// start entry. The two blank lines separate one run from the next.
					using (ExceptionLogWriter elw = new ExceptionLogWriter(new ExceptionInformation(0, "MainWindow_002", "MainWindow ended"), ConstantValue.LOG_FILE, true))
					{
						elw.Write();
						elw.WriteNewLine(2); // 2行空ける
					}
				}
			}
			
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理

				MessageBox.Show(ConstantValue.LOG_FILE + "に書き込めません");

				ExceptionDialog ed = new ExceptionDialog(x);
				ed.ShowDialog();
			}
		}


		/// <summary>
		/// ウィンドウが破棄された後に実行されるメソッド
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>

		private void Window_Closed(object sender, EventArgs e)
		{
			//ポジション情報保存			
			
			SaveWindowPosition();
			
			//フォルダーツリー情報保存
			SaveFolderTreeProperty();

			//ログ書込み			
			
			WriteEndLog();
		}
	
		#endregion Lifetimeに関するメソッドリスト




		#region Eventに関する処理


		/// <summary>
		///通常サイズ（等倍）のスクリーンセーバーを開始するイベント
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>
		
		private void SlideShowNormal_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				//現在のフォルダーツリーの表示状態をinitialize.xmlへ保存する

				Common.Model.CheckBoxInitializerBase cf = new Common.Model.CheckBoxInitializerBase();
				// The current tree selection is written to the settings file before the slideshow
				// window is constructed.
				cf.SaveFolders();

				//スクリーンセーバーを開始			

				KM_PictureViewer.SlideShow.MainWindow ss = new KM_PictureViewer.SlideShow.MainWindow();

				//スクリーンセーバーの初期化 initializeに失敗したら終了

				if (ss.Initialize())
				{
					ss.SetScreenSaver(ConstantValue.SLIDE_SHOW_NORMAL);
					ss.Show();
				}
				else
				{
					// When Initialize fails, the window still gets its mode, then is closed
					// without ever being shown.
					ss.SetScreenSaver(ConstantValue.SLIDE_SHOW_NORMAL);
					ss.Close();

				}

			}
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理

				using (ExceptionLogWriter elw = new ExceptionLogWriter(x, ConstantValue.LOG_FILE, ConstantValue.LOG_WRITE))
				{
					elw.Write();
				}

				ExceptionDialog ed = new ExceptionDialog(x);
				ed.ShowDialog();
			}
		}



		/// <summary>
		/// モニターいっぱいにLimitデプスサイズのスクリーンセーバーを開始するイベント
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>
		
		private void SlideShowMax_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				//現在のフォルダーツリーの表示状態をinitialize.xmlへ保存する

				Common.Model.CheckBoxInitializerBase cf = new Common.Model.CheckBoxInitializerBase();
				cf.SaveFolders();

				//スクリーンセーバーを開始			

				KM_PictureViewer.SlideShow.MainWindow ss = new KM_PictureViewer.SlideShow.MainWindow();

				//スクリーンセーバーの初期化 initializeに失敗したら終了

				if (ss.Initialize())
				{
					// Only the sub-items built in AddMaxSizeMenuItem use this handler, so sender
					// is a MenuItem carrying a boxed int monitor number. MonitarNo is set before
					// SetScreenSaver(SLIDE_SHOW_MAX).
					int monitorNo = (int)((MenuItem)sender).CommandParameter;

					ss.MonitarNo = monitorNo;
					ss.SetScreenSaver(ConstantValue.SLIDE_SHOW_MAX);
					ss.Show();
				}
				else
				{
					
					int monitorNo = (int)((MenuItem)sender).CommandParameter;
					
					ss.MonitarNo = monitorNo;
					ss.SetScreenSaver(ConstantValue.SLIDE_SHOW_MAX);
					ss.Close();

				}

			}
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理

				using (ExceptionLogWriter elw = new ExceptionLogWriter(x, ConstantValue.LOG_FILE, ConstantValue.LOG_WRITE))
				{
					elw.Write();
				}

				ExceptionDialog ed = new ExceptionDialog(x);
				ed.ShowDialog();
			}
		}


		/// <summary>
		/// 全モニターにLimitデプスサイズで表示させたイメージのスクリーンセーバーを開始するイベント
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>
		
		private void SlideShowAllMonitar_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				//現在のフォルダーツリーの表示状態をinitialize.xmlへ保存する

				Common.Model.CheckBoxInitializerBase cf = new Common.Model.CheckBoxInitializerBase();
				cf.SaveFolders();

				//スクリーンセーバーを開始			

				KM_PictureViewer.SlideShow.MainWindow ss = new KM_PictureViewer.SlideShow.MainWindow();

				//スクリーンセーバーの初期化 initializeに失敗したら終了

				if (ss.Initialize())
				{

					ss.SetScreenSaver(ConstantValue.SLIDE_SHOW_ALL_MONITOR);
					ss.Show();
				}
				else
				{
					ss.SetScreenSaver(ConstantValue.SLIDE_SHOW_ALL_MONITOR);
					ss.Close();

				}

			}
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理

				using (ExceptionLogWriter elw = new ExceptionLogWriter(x, ConstantValue.LOG_FILE, ConstantValue.LOG_WRITE))
				{
					elw.Write();
				}

				ExceptionDialog ed = new ExceptionDialog(x);
				ed.ShowDialog();
			}
		}

		/// <summary>
		/// オプションを開くイベント
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>

		private void Option_Click(object sender, RoutedEventArgs e)
		{
			//オプション設定ウィンドウを開く
			KM_PictureViewer.Option.OptionView ov = new KM_PictureViewer.Option.OptionView();

			//オプション設定ウィンドウをマウスポインターの位置へ
			System.Drawing.Point p = System.Windows.Forms.Cursor.Position;
			// The dialog's top-left corner goes to the pointer, read in screen pixels and turned
			// into this window's device-independent units.
			System.Windows.Media.Matrix fromDevice = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
			ov.Left = p.X * fromDevice.M11;
			p = System.Windows.Forms.Cursor.Position;
			ov.Top = p.Y * fromDevice.M22;

			//オプションウィンドウを表示
			bool? dr = ov.ShowDialog();

			//dr がtrueの場合（オプション変更があったら）
			//モデルを再初期化してViewModelを再セット（ターゲットファイルに変化があったかもしれないので、作り直し）


			if (dr == true)
			{
				//PictureExplorer内で、ツリーを構築して、ViewModelを初期化
				PictureExplorer.ViewModel.PictureExplorerViewModel vm = (PictureExplorer.ViewModel.PictureExplorerViewModel)this.pictureExplorer1.DataContext;
				// Only an OK result (true) rebuilds the tree. Both false and null leave the
				// current tree as it is.
				vm.Reset();
			}
		}



		/// <summary>
		/// F5キーでフォルダーツリーを再構築するイベント
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>
		private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// Only F5 rebuilds. PreviewKeyDown sees the key before the focused control, and the
			// event is left unhandled.
			if (e.Key == System.Windows.Input.Key.F5)
			{
				//PictureExplorer内で、ツリーを構築して、ViewModelを初期化
				PictureExplorer.ViewModel.PictureExplorerViewModel vm = (PictureExplorer.ViewModel.PictureExplorerViewModel)this.pictureExplorer1.DataContext;
				vm.Reset();
			}
		}


		/// <summary>
		/// バージョン情報を表示するイベント
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>

		private void VersionDialog_Click(object sender, RoutedEventArgs e)
		{
			//バージョン情報を開く

			VersionDialog.VersionDialog vd = new VersionDialog.VersionDialog();
			vd.ShowDialog();
		}

		/// <summary>
		/// 使い方を表示するイベント
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>

		private void HowToUse_Click(object sender, RoutedEventArgs e)
		{
			//使い方のページを開く

			System.Diagnostics.Process.Start("http://www.software-site.example/Content/Software/KM_PictureViewer/KM_PictureViewer.php");

		}

		#endregion Eventに関する処理


	}
	#region LifetimeクラスでViewModelを生成

	/// <summary>
	/// LifetimeクラスでViewModelを生成。
	/// </summary>
	class MainWindowViewModel : KM_PictureViewer.Common.ViewModel.ViewModelAbstract
	{
		#region Dependency Properties
		/// <summary>
		/// GetValue and SetValue on this property require ViewModelAbstract to be a
		/// DependencyObject.
		/// </summary>
		public static readonly DependencyProperty SetScreenSaverCommandProperty = DependencyProperty.Register("SetScreenSaverCommand", typeof(CommandDelegate), typeof(MainWindowViewModel));

		#endregion Dependency Properties

		/// <summary>
		/// ファイル＞終了 のハンドラー </summary>
		private EventHandler ExitHandler;

		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// 終了メニューとスクリーンセーバー設定コマンドのハンドラーの登録
		/// </summary>

		public MainWindowViewModel(MainWindow mainWindow) : base()
		{
			//終了メニュー
			SetMenuCommandEnable(mainWindow);

			//スクリーンセーバーの設定メニュー
			SetScreenSaverCommand = new CommandDelegate();
			SetScreenSaverCommand.CanExecuteTargets += SetScreenSaverCommandCanExecuteHandler;
			SetScreenSaverCommand.ExecuteTargets += SetScreenSaverCommandExecuteHandler;
		}


		/// <summary>
		/// 以下のメニューを操作可能にするメソッド
		/// ・ファイル>終了
		/// </summary>
		/// <param name="mainWindow"></param>
		public void SetMenuCommandEnable(MainWindow mainWindow)
		{		
			//ファイル＞終了
			// The handler is kept in a field so the lambda can refer to itself, and so
			// SetMenuCommandDisable removes this same one. It unsubscribes before closing, so a
			// repeated Request cannot close the window twice.
			ExitHandler = ((c, e) =>
			{
				Request -= ExitHandler;
				mainWindow.Close();
			});
			Request += ExitHandler;

		}


		public void SetMenuCommandDisable(MainWindow mainWindow)
		{
			//ファイル＞終了
			Request -= ExitHandler;
		}


		#endregion Constructor


		#region Public Properties



		/// <summary>
		/// スクリーンセーバー設定の登録 </summary>

		public CommandDelegate SetScreenSaverCommand
		{
			get { return (CommandDelegate)GetValue(SetScreenSaverCommandProperty); }
			set { SetValue(SetScreenSaverCommandProperty, value); }
		}

		/// <summary>
		/// スクリーンセーバー設定の実行可否 </summary>

		private bool SetScreenSaverCommandCanExecuteHandler()
		{
			//いつでも実行可能

			return true;
		}

		/// <summary>
		/// スクリーンセーバーの設定 </summary>

		private void SetScreenSaverCommandExecuteHandler(object parameter)

		{
			// The copy runs only after OK. The executable is written under the .scr name Windows
			// uses for screensavers, with its library beside it, and existing files are
			// overwritten. Source names are taken from the program's own folder. A failed copy
			// (no administrator rights, say) is logged and shown.
			if (MessageBox.Show("スクリーンセーバーの設定を行います。", "MainWindowViewModel_001", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
			{
				string programFile = "KM_PictureViewer.exe";
				string screenSaverFile = "KM_PictureViewer.scr";
				string libraryFile = "KM_Factory.dll";

				string system = Environment.GetFolderPath(System.Environment.SpecialFolder.System);
				string own = AppDomain.CurrentDomain.BaseDirectory;

				try
				{
					File.Copy(Path.Combine(own, programFile), system + @"\" + screenSaverFile, true);

					File.Copy(Path.Combine(own, libraryFile), system + @"\" + libraryFile, true);
				}
				catch (System.Exception y)
				{ //catch内 例外発生後の処理

					ExceptionInformation x = new ExceptionInformation(5, "MainWindowViewModel_002", "スクリーンセーバーの設定に失敗", y);
					using (ExceptionLogWriter elw = new ExceptionLogWriter(x, ConstantValue.LOG_FILE, ConstantValue.LOG_WRITE))
					{
						elw.Write();
					}

					ExceptionDialog ed = new ExceptionDialog(x);
					ed.ShowDialog();
				}
			}

		}
			
		#endregion Public Properties
	}

	#endregion LifetimeクラスでViewModelを生成
}
