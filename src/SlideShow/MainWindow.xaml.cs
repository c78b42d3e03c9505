/*
 * Hosts the slide show window: on initialization it reads the log options, may write a start log
 * entry, and places the window from the XML settings file, falling back to 200, 200, 800 by 600.
 * SetScreenSaver can then override that placement for one monitor or for the box around all
 * monitors; both of those are borderless and topmost. Initialize hands the window to a
 * MainWindowViewModel and makes it the DataContext only when that model starts. On close the
 * placement is written back unless the window is borderless, then an end entry is written if the
 * start options left logging on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using KM_Factory.Xml;
using KM_Factory.Exception;
using KM_PictureViewer.Common;

namespace KM_PictureViewer.SlideShow {
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MainWindow : Window {
		/// <summary>
		/// スクリーンセーバーを起動するモニタの番号を設定します。
		/// </summary>
		private int monitarNo;
		/// <summary>
		/// Write-only; SetScreenSaver reads it as a 1-based monitor number, so it must be set
		/// before the full-screen case runs.
		/// </summary>
		public int MonitarNo {
			set { this.monitarNo = value; }
		}

		/// <summary>
		/// 構築します。
		/// </summary>
		public MainWindow() {
			InitializeComponent();
		}

		/// <summary>
		/// ビュー情報を取得設定します。
		/// </summary>
		public Boolean Initialize() {
			// The model uses this window to read its size, add views to its canvas and close it;
			// it reads Width and Height during Initialize, so placement must already be settled.
			MainWindowViewModel model = new MainWindowViewModel(this);
			if( model.Initialize() ) {
				// Bindings see the model only once it has started; on failure the DataContext
				// stays unset and the caller gets false.
				this.DataContext = model;
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// ウィンドウの初期化が完了した時に発生します。
		/// </summary>
		private void Window_Initialized( object sender, EventArgs e ) {
			//ログを書き込みます
			WriteStartLog();
			//ウィンドウ位置を決定します
			SetWindowPosition();
		}

		/// <summary>
		/// An argument that matches no case leaves the window as it is.
		/// </summary>
		public void SetScreenSaver(string arg) {
			switch (arg) {
				//通常モード:Xmlファイルで指定された座標とサイズを用いる
				case ConstantValue.SLIDE_SHOW_NORMAL:
					// Reapplies the stored placement, which Window_Initialized has already applied
					// once.
					SetWindowPosition();
					break;
				case ConstantValue.SLIDE_SHOW_MAX:
					System.Windows.Forms.Screen[] screens =System.Windows.Forms.Screen.AllScreens;
					// The window is placed on the chosen monitor's bounds, so it covers that
					// monitor and nothing else. Bounds are in pixels, so scale turns them into
					// device-independent units.
					double scale = SystemParameters.PrimaryScreenWidth / System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
					// Indexing with monitarNo - 1 makes monitor 1 the first entry of AllScreens;
					// at 150% scaling a 2880-pixel-wide primary screen gives PrimaryScreenWidth
					// 1920 and a scale of 2/3, so a bound at X 2880 becomes a Left of 1920.
					this.Top = screens[monitarNo - 1].Bounds.Y * scale;
					this.Left = screens[monitarNo - 1].Bounds.X * scale;
					this.Width = screens[monitarNo - 1].Bounds.Width * scale;
					this.Height = screens[monitarNo - 1].Bounds.Height * scale;
					// The borderless style also makes Window_Closed skip saving, so the stored
					// normal placement survives a full-screen run.
					this.WindowStyle = WindowStyle.None;
					this.Topmost = true;
					break;
				case ConstantValue.SLIDE_SHOW_ALL_MONITOR:
					this.WindowStyle = WindowStyle.None;
					System.Windows.Forms.Screen[] screens2 = System.Windows.Forms.Screen.AllScreens;
					// Starting all four at 0 keeps the origin inside the box even when every
					// screen lies to one side of it.
					int left = 0;
					int top = 0;
					int right = 0;
					int bottom = 0;
					// The result covers the box around all screens, negative offsets included;
					// for two 1920x1080 screens side by side it is 3840 by 1080.
					for (int i = 0; i < screens2.Length; i++) {
						System.Drawing.Rectangle rectangle = screens2[i].Bounds;
						left = Math.Min(left, rectangle.Left);
						top = Math.Min(top, rectangle.Top);
						right = Math.Max(right, rectangle.Right);
						bottom = Math.Max(bottom, rectangle.Bottom);
					}
					// The extra 14 pixels and the offset of -7 at top and left widen the window by
					// 7 pixels on each side; the box is scaled from pixels to device-independent
					// units as in the "Max" case.
					double scale2 = SystemParameters.PrimaryScreenWidth / System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
					// Example at scale 1 with screens at X -1920 and 0, each 1920 by 1080: Width
					// 3854, Height 1094, Top -7, Left -1927.
					this.Width = (right - left) * scale2 + 14;
					this.Height = (bottom - top) * scale2 + 14;
					this.Top = top * scale2 - 7; this.Left = left * scale2 - 7;
					this.Topmost = true;
					break;
			}
		}

		/// <summary>
		/// 起動ログを書き込みます
		/// </summary>
		private void WriteStartLog() {
			//スクリーンセーバーオプションの獲得
			try {
				// The using block disposes the parser on the early return as well.
				using( SeekableXmlParser parser = new SeekableXmlParser( ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false ) ) {
					String write;
					// When the write attribute is missing, LOG_WRITE keeps its prior value and the
					// mode is still read.
					if( parser.GetNodeAttributeString( "option/log", "write", out write ) ) {
						if( write == "true" ) {
							ConstantValue.LOG_WRITE = true;
						} else {
							ConstantValue.LOG_WRITE = false;
							// Returning here skips both the mode and the start entry, and
							// WriteEndLog later writes nothing because LOG_WRITE is false.
							return;
						}
					}
					String write_option;
					// The "mode" attribute chooses the log mode: "override" overwrites, any other
					// value appends.
					if( parser.GetNodeAttributeString( "option/log", "mode", out write_option ) ) {
						if( write_option == "override" ) {
							ConstantValue.LOG_APPEND = false;
						} else {
							ConstantValue.LOG_APPEND = true;
						}
					}
				}
			} catch( ExceptionInformation ei ) {
				// On a failed settings read, both flags fall back to true, so logging goes on in
				// append mode.
				MessageBox.Show( ConstantValue.XML_FILE + "より option/log, write 属性の取得が出来なかったので、ログは追加モードで書き込みます" );
				ExceptionDialog ed = new ExceptionDialog( ei );
				ed.ShowDialog();
				ConstantValue.LOG_WRITE = true;
				ConstantValue.LOG_APPEND = true;
			}
			//書き込む
			try {
				// The start entry carries code 0 and id SlideShow.MainWindow_001; LOG_APPEND, as
				// just read from the mode, is handed to the writer.
				using( ExceptionLogWriter writer = new ExceptionLogWriter( new ExceptionInformation( 0, "SlideShow.MainWindow_001", "SlideShow.MainWindow started" ), ConstantValue.LOG_FILE, ConstantValue.LOG_APPEND ) ) {
					writer.Write();
				}
			} catch( ExceptionInformation ei ) {
				MessageBox.Show( ConstantValue.LOG_FILE + "に書き込めません" );
				ExceptionDialog ed = new ExceptionDialog( ei );
				ed.ShowDialog();
				// After a failed write, both flags are forced to true, as after the failed read
				// above.
				ConstantValue.LOG_APPEND = true;
				ConstantValue.LOG_WRITE = true;
			}
		}

		/// <summary>
		/// Seekable-XMLファイルより、表示座標およびサイズを取得し、
		/// </summary>
		private void SetWindowPosition() {
			try {
				// Each attribute falls back on its own, so a file that has only top gets that top
				// plus the defaults for the rest.
				using( SeekableXmlParser parser = new SeekableXmlParser( ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false ) ) {
					int top;
					if( !parser.GetNodeAttributeInt( "option/slide-show/window", "top", out top ) ) {
						top = 200;
					}
					int left;
					if( !parser.GetNodeAttributeInt( "option/slide-show/window", "left", out left ) ) {
						left = 200;
					}
					int height;
					if( !parser.GetNodeAttributeInt( "option/slide-show/window", "height", out height ) ) {
						height = 600;
					}
					int width;
					if( !parser.GetNodeAttributeInt( "option/slide-show/window", "width", out width ) ) {
						width = 800;
					}
					// Values are applied as they are, without the pixel-to-unit scaling that
					// SetScreenSaver uses.
					this.Top = top;
					this.Left = left;
					this.Height = height;
					this.Width = width;
				}
			} catch( ExceptionInformation ei ) {
				ExceptionDialog ed = new ExceptionDialog( ei );
				ed.ShowDialog();
				// This entry is appended whatever LOG_WRITE and LOG_APPEND hold.
				using( ExceptionLogWriter writer = new ExceptionLogWriter( ei, ConstantValue.LOG_FILE, true ) ) {
					writer.Write();
				}
				MessageBox.Show( "規定値を用いてスタートします" );
				// On a read failure all four defaults are used, even for attributes that were read
				// before the failure.
				this.Top = 200;
				this.Left = 200;
				this.Height = 600;
				this.Width = 800;
			}
		}
		
		/// <summary>
		/// ウィンドウが閉じた時に発生します。
		/// </summary>
		private void Window_Closed( object sender, EventArgs e ) {
			//変更した座標を保存します（全画面のモードでは、等倍の座標を残します）
			if( this.WindowStyle != WindowStyle.None ) SaveWindowPosition();
			//終了ログを書き込みます
			WriteEndLog();
		}

		/// <summary>
		/// SeekableXMLを表示座標に書き込み保存する
		/// </summary>
		private void SaveWindowPosition() {
			try {
				// The cast truncates toward zero, so a Left of 200.7 is stored as 200.
				int top = (int)this.Top;
				int left = (int)this.Left;
				int height = (int)this.Height;
				int width = (int)this.Width;
				using( SeekableXmlParser parser = new SeekableXmlParser( ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false ) ) {
					parser.SetNodeAttributeInt( "option/slide-show/window", "top", top );
					parser.SetNodeAttributeInt( "option/slide-show/window", "left", left );
					parser.SetNodeAttributeInt( "option/slide-show/window", "height", height );
					parser.SetNodeAttributeInt( "option/slide-show/window", "width", width );
					// Save runs only after all four attributes are set; an exception on any of
					// them skips it.
					parser.Save();
				}
			} catch( ExceptionInformation ei ) {
				ExceptionDialog ed = new ExceptionDialog( ei );
				ed.ShowDialog();
				using( ExceptionLogWriter writer = new ExceptionLogWriter( ei, ConstantValue.LOG_FILE, true ) ) {
					writer.Write();
				}
			}
		}

		/// <summary>
		/// 終了ログを書き込みます
		/// </summary>
		private void WriteEndLog() {
			try {
				if(ConstantValue.LOG_WRITE) {
					// The end entry is always appended, while the start entry follows LOG_APPEND.
					using( ExceptionLogWriter writer = new ExceptionLogWriter( new ExceptionInformation( 0, "SlideShow.MainWindow_002", "MainWindow ended" ), ConstantValue.LOG_FILE, true ) ) {
						writer.Write();
					}
				}
			} catch( ExceptionInformation ei ) {
				MessageBox.Show( ConstantValue.LOG_FILE + "に書き込めません" );
				ExceptionDialog ed = new ExceptionDialog( ei );
				ed.ShowDialog();
			}
		}
	}
}
