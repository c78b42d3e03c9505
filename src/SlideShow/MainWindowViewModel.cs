/*
 * Drives the slide show. Initialize reads the background, the list of display methods and the
 * picture limit from the XML settings, builds a PictureViewCreater sized to the window, and asks
 * it once for a view of each configured method, failing if any comes back null. A DispatcherTimer
 * then calls DisplayPicture, which removes the oldest views beyond the limit, adds one new view of
 * a randomly chosen method to the window's canvas and retunes the interval. Pause, restart and
 * exit commands move a shared state field between display, pause and exit, and a tick draws only
 * in display.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using KM_PictureViewer.Common;
using KM_PictureViewer.Common.ViewModel;
using KM_PictureViewer.SlideShow.Model;
using KM_PictureViewer.SlideShow.View;
using KM_Factory.Exception;
using KM_Factory.Xml;
using KM_PictureViewer.SlideShow.ViewModel;
//タイマー
using System.Windows.Threading;

namespace KM_PictureViewer.SlideShow {
	/// <summary>
	/// MainWindow.xaml ビジネスロジックを担当するクラスです
	/// </summary>
	public class MainWindowViewModel : ViewModelAbstract {
		/// <summary>
		/// キャンバスに描画する Viewオブジェクトを生成します
		/// </summary>
		private PictureViewCreater viewCreater;

		///<summary>
		///背景色を取得設定します
		///</summary>
		public String BackgroundColor {
			// Read by bindings on the DataContext; Initialize replaces the default only when the
			// background attribute exists.
			get { return background; }
			set { this.background = value; }
		}
		private String background = "cyan";

		/// <summary>
		/// 描画された、Viewオブジェクトが存在するかどうかを確認するのに用います。
		/// </summary>
		private int count;

		/// <summary>
		/// Viewオブジェクトの破棄タイミングを計に用います
		/// </summary>
		private DispatcherTimer timer;

		/// <summary>
		/// 表示方法のリストを取得は登録します
		/// </summary>
		private String[] howDisplay;

		/// <summary>
		/// 描画先のウィンドウです。
		/// </summary>
		private MainWindow mainWindow;

		/// <summary>
		/// ランダムクラスの先見を行います。
		/// </summary>
		private Random random = new Random( );

		///<summary>
		/// Viewオブジェクトの最大描画数を取得設定します
		///</summary>
		private int pictureMax = 1;

		/// <summary>
		/// DisplayPicture draws only in STATE_DISPLAY; PauseCommand is enabled only in that state
		/// and RestartCommand only in STATE_PAUSE.
		/// </summary>
		private const int STATE_DISPLAY = 1;
		private const int STATE_PAUSE = 2;
		private const int STATE_EXIT = 3;
		/// <summary>
		/// Stays 0 until Initialize succeeds, so neither pause nor restart is enabled before then.
		/// </summary>
		private int state;

		/// <summary>
		/// 構築します。
		/// </summary>
		public MainWindowViewModel( MainWindow mainWindow ) {
			// Kept so the model can read the window size, add views to canvas1 and close the
			// window.
			this.mainWindow = mainWindow;
		}

		/// <summary>
		/// キャンバス内に描画します
		/// </summary>
		private void DisplayPicture( object sender, EventArgs e ) {
			// Exit does not stop the timer, so later ticks still arrive and return here.
			if( state != STATE_DISPLAY ) return;

			// Views sit on the canvas in the order they were added, so index 0 is the oldest. With
			// pictureMax 1 the canvas reaches two views; the third tick sees count 2, removes one
			// and adds another.
			while( count > pictureMax ) {
				mainWindow.canvas1.Children.RemoveAt( 0 );
				count--;
			}

			FlowPictureView flowPictureView;  OpacityPictureView opacityPictureView;
			ZoomPictureView zoomPictureView; SlidePictureView slidePictureView;
			int numberDisplay = howDisplay.Length;
			// The upper bound of Next is exclusive, so every entry of howDisplay can be chosen;
			// Initialize never leaves the list empty.
			int displayMethodIndex = random.Next( 0, numberDisplay );
			// SLIDE_SHOW_RANDOM has no case here, so it and any unrecognised entry fall to the
			// default branch.
			switch( howDisplay[ displayMethodIndex ] ) {
				case ConstantValue.SLIDE_SHOW_FLOW:
					flowPictureView = viewCreater.GetNextFlowPictureView( mainWindow.Width, mainWindow.Height );
					mainWindow.canvas1.Children.Add( flowPictureView );
					break;
				case ConstantValue.SLIDE_SHOW_PAN:
					opacityPictureView = viewCreater.GetNextOpacityPictureView( mainWindow.Width, mainWindow.Height );
					mainWindow.canvas1.Children.Add( opacityPictureView );
					break;
				case ConstantValue.SLIDE_SHOW_ZOOM:
					zoomPictureView = viewCreater.GetNextZoomPictureView( mainWindow.Width, mainWindow.Height );
					mainWindow.canvas1.Children.Add( zoomPictureView );
					break;
				case ConstantValue.SLIDE_SHOW_SLIDE:
					slidePictureView = viewCreater.GetNextSlideFlowPictureView( mainWindow.Width, mainWindow.Height );
					mainWindow.canvas1.Children.Add( slidePictureView );
					break;
				default:
					// Next(1, 3) returns 1 or 2, so flow and opacity views each come up about half
					// the time.
					if( random.Next( 1, 3 ) == 1 ) {
						flowPictureView = viewCreater.GetNextFlowPictureView( mainWindow.Width, mainWindow.Height );
						mainWindow.canvas1.Children.Add( flowPictureView );
					} else {
						opacityPictureView = viewCreater.GetNextOpacityPictureView( mainWindow.Width, mainWindow.Height );
						mainWindow.canvas1.Children.Add( opacityPictureView );
					}
					break;
			}

			//pictureMaxによる画像平均描画時間を保障します
			if( pictureMax <= 2 ) {
				// A view survives pictureMax + 1 ticks, so the interval sets how long it stays:
				// pictureMax 8 gives 4-second ticks and about 36 seconds per view, and pictureMax
				// 1 gives 16-second ticks and about 32 seconds.
				timer.Interval = new TimeSpan( 0, 0, 16 );
			} else if( pictureMax <= 4 ) {
				timer.Interval = new TimeSpan( 0, 0, 8 );
			} else if( pictureMax <= 8 ) {
				timer.Interval = new TimeSpan( 0, 0, 4 );
			} else if( pictureMax <= 16 ) {
				timer.Interval = new TimeSpan( 0, 0, 2 );
			} else {
				timer.Interval = new TimeSpan( 0, 0, 1 );
			}
			// Incremented after the add, so count equals the number of views this method has
			// placed and not yet removed.
			count++;
		}

		/// <summary>
		/// ウィンドウを初期化します。
		/// </summary>
		public Boolean Initialize() {
			//設定ファイルを読んで、各種処理情報を取得します
			try {
				using( SeekableXmlParser parser = new SeekableXmlParser( ConstantValue.XML_FILE, ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND ) ) {
					String backgroundColor;
					if( parser.GetNodeAttributeString( "option/slide-show/window", "background", out backgroundColor ) ) {
						background = backgroundColor;
					}
					String displayMethod = String.Empty;
					// A missing or empty attribute gives an empty list, which means all four
					// methods, as in the options dialog.
					parser.GetNodeAttributeString( "option/slide-show/picture-display", "how", out displayMethod );
					// Entries are split on semicolons and empty pieces are dropped, so "a;;b;"
					// gives two entries.
					howDisplay = displayMethod.Split( new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries );
					if( howDisplay.Length == 0 ) howDisplay = new String[] { ConstantValue.SLIDE_SHOW_FLOW, ConstantValue.SLIDE_SHOW_PAN, ConstantValue.SLIDE_SHOW_ZOOM, ConstantValue.SLIDE_SHOW_SLIDE };

					int maxCountIndex;
					// pictureMax starts at 1 and doubles once per step of the index: an index of 3
					// gives 8, and 0 or less leaves 1.
					parser.GetNodeAttributeInt( "option/slide-show/picture-display", "max-count-index", out maxCountIndex );
					for( int i = 0; i < maxCountIndex; i++ ) {
						pictureMax *= 2;
					}
				}
				//Viewオブジェクトを動的生成するクラスの構築
				viewCreater = new PictureViewCreater( mainWindow.Width, mainWindow.Height );
				//コマンドをアサインします
				SetCommand( );
				//Viewオブジェクト生成できるかどうか確認するのにモデルを生成して一度破棄します
				for( int i = 0; i < howDisplay.Length; i++ ) {
					switch( howDisplay[ i ] ) {
						// Random ("5") shows flow or opacity views, so it is checked as flow is.
						case ConstantValue.SLIDE_SHOW_RANDOM:
						case ConstantValue.SLIDE_SHOW_FLOW:
							if( viewCreater.GetNextFlowPictureView( mainWindow.Width, mainWindow.Height ) == null ) {
								MessageBox.Show( "表示すべき画像が選択されてません。", "MainWindowViewModel_001", MessageBoxButton.OK, MessageBoxImage.Asterisk );
								return false;
							}
							break;
						case ConstantValue.SLIDE_SHOW_PAN:
							if( viewCreater.GetNextOpacityPictureView( mainWindow.Width, mainWindow.Height ) == null ) {
								MessageBox.Show( "表示すべき画像が選択されてません。", "MainWindowViewModel_002", MessageBoxButton.OK, MessageBoxImage.Asterisk );
								return false;
							}
							break;
						case ConstantValue.SLIDE_SHOW_ZOOM:
							if( viewCreater.GetNextZoomPictureView( mainWindow.Width, mainWindow.Height ) == null ) {
								MessageBox.Show( "表示すべき画像が選択されてません。", "MainWindowViewModel_003", MessageBoxButton.OK, MessageBoxImage.Asterisk );
								return false;
							}
							break;
						case ConstantValue.SLIDE_SHOW_SLIDE:
							if( viewCreater.GetNextSlideFlowPictureView( mainWindow.Width, mainWindow.Height ) == null ) {
								MessageBox.Show( "表示すべき画像が選択されてません。", "MainWindowViewModel_004", MessageBoxButton.OK, MessageBoxImage.Asterisk );
								return false;
							}
							break;
					}
				}
				//描画回数を初期化
				count = 0;
				//5秒間隔でタイマーを使い描画処理を半永久的にループする
				timer = new DispatcherTimer( DispatcherPriority.Normal );
				// A DispatcherTimer raises Tick on the dispatcher thread, so the handler may
				// change the canvas directly.
				timer.Tick += DisplayPicture;
				// The first tick comes after 5 seconds; from then on DisplayPicture sets the
				// interval from pictureMax.
				timer.Interval = new System.TimeSpan( 0, 0, 5 );
				timer.Start( );
				state = STATE_DISPLAY;

				return true;
			} catch( ExceptionInformation ei ) {
				// Failures here are logged but not shown; the caller only sees false.
				using( ExceptionLogWriter writer = new ExceptionLogWriter( ei, ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND ) ) {
					writer.Write( );
				}
				return false;
			} catch( Exception e ) {
				// Any other exception is wrapped with code 5 and the same background message,
				// wherever it arose.
				using( ExceptionLogWriter writer = new ExceptionLogWriter( new ExceptionInformation( 5, "MainWindowViewModel_005", "Backgroundオプション取得失敗", e ), ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND ) ) {
					writer.Write( );
				}
				return false;
			}
		}

		/// <summary>
		/// このウィンドウにおけるコマンドを設定します
		/// </summary>
		private void SetCommand( ) {
			// Each call builds new command objects and replaces the dependency properties, so
			// bindings receive fresh commands whose handlers read the current state.
			ExitCommand = new CommandDelegate( );
			ExitCommand.CanExecuteTargets += ExitCommandCanExecuteHandler;
			ExitCommand.ExecuteTargets += ExitCommandExecuteHandler;

			PauseCommand = new CommandDelegate( );
			PauseCommand.CanExecuteTargets += PauseCommandCanExecuteHandler;
			PauseCommand.ExecuteTargets += PauseCommandExecuteHandler;

			RestartCommand = new CommandDelegate( );
			RestartCommand.CanExecuteTargets += RestartCommandCanExecuteHandler;
			RestartCommand.ExecuteTargets += RestartCommandExecuteHandler;
		}

		/// <summary>
		/// 終了コマンドを取得設定します
		/// </summary>
		public CommandDelegate ExitCommand {
			get { return ( CommandDelegate ) GetValue( ExitCommandProperty ); }
			set { SetValue( ExitCommandProperty, value ); }
		}
		public static readonly DependencyProperty ExitCommandProperty = DependencyProperty.Register( "ExitCommand", typeof( CommandDelegate ), typeof( MainWindowViewModel ) );

		/// <summary>
		/// コマンドの実行可否を監視するハンドラです
		/// </summary>
		private Boolean ExitCommandCanExecuteHandler( ) {
			// Exit is enabled in every state.
			return true;
		}

		/// <summary>
		/// コマンドの実行を監視するハンドラです
		/// </summary>
		private void ExitCommandExecuteHandler( object parameter ) {
			// Setting exit first makes any tick that still arrives return without drawing; Close
			// then raises the window's Closed event.
			this.state = STATE_EXIT;
			mainWindow.Close( );
		}


		/// <summary>
		/// 一時停止コマンドを取得設定します
		/// </summary>
		public CommandDelegate PauseCommand {
			get { return ( CommandDelegate ) GetValue( PauseCommandProperty ); }
			set { SetValue( PauseCommandProperty, value ); }
		}
		public static readonly DependencyProperty PauseCommandProperty = DependencyProperty.Register( "PauseCommand", typeof( CommandDelegate ), typeof( MainWindowViewModel ) );

		/// <summary>
		/// コマンドの実行可否を監視するハンドラです
		/// </summary>
		private Boolean PauseCommandCanExecuteHandler( ) {
			if( state == STATE_DISPLAY ) return true;
			return false;
		}

		/// <summary>
		/// コマンドの実行を監視するハンドラです
		/// </summary>
		private void PauseCommandExecuteHandler( object parameter ) {
			// Stopping the timer halts new views; views already on the canvas stay.
			timer.Stop( );
			state = STATE_PAUSE;
			// Rebuilding the commands lets bound controls see that pause is now disabled and
			// restart enabled.
			SetCommand( );
		}


		/// <summary>
		/// 再開コマンドを取得設定します
		/// </summary>
		public CommandDelegate RestartCommand {
			get { return ( CommandDelegate ) GetValue( RestartCommandProperty ); }
			set { SetValue( RestartCommandProperty, value ); }
		}
		public static readonly DependencyProperty RestartCommandProperty = DependencyProperty.Register( "RestartCommand", typeof( CommandDelegate ), typeof( MainWindowViewModel ) );

		/// <summary>
		/// コマンドの実行可否を監視するハンドラです
		/// </summary>
		private Boolean RestartCommandCanExecuteHandler( ) {
			if( state == STATE_PAUSE ) return true;
			return false;
		}

		/// <summary>
		/// コマンドの実行を監視するハンドラです
		/// </summary>
		private void RestartCommandExecuteHandler( object parameter ) {
			// Ticks resume with the interval last set by DisplayPicture.
			timer.Start( );
			state = STATE_DISPLAY;
			// Rebuilt again so that pause becomes available and restart unavailable.
			SetCommand( );
		}
	}
}
