using System;
using System.Windows;

using KM_PictureViewer;
using KM_Factory.Exception;
using KM_PictureViewer.Common;

namespace KM_PictureViewer
{
	/// <summary>
	/// App.xaml の相互作用ロジック
	/// </summary>
	public partial class App : Application
	{

		/// <summary>
		/// 起動時に実行されるメソッド
		/// </summary>
		/// <param name="sender">イベント発行者オブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>

		private void Start(object sender, StartupEventArgs e)
		{
			try
			{
				//コマンドライン処理 

				if (e.Args.Length >= 1)
				{
					// Only the first argument picks the mode. It is lowered with the invariant
					// culture, so "/C" and "/c" match in every locale, and a window handle that
					// follows a colon, as in "/c:1234", is cut off.
					switch (e.Args[0].ToLower(System.Globalization.CultureInfo.InvariantCulture).Split(':')[0])
					{
						case "/c":
							//スクリーンセーバー設定 
							ShowOptionDialog();
							break;
						case "/p":
							//スクリーンセーバーのプレビュー設定
							ShowPreview();
							break;
						// Any other first argument, /s included, starts the slideshow. A second
						// argument is passed on, or an empty string when there is none.
						default:
							// /s や /S が指定された場合で ＞スクリーンセーバー本体 の実行
							StartScreenSaver(e.Args.Length > 1 ? e.Args[1] : string.Empty);
							break;
					}
				}
				else
				{
					ShowMainWindow();
				}
			}
			catch (ExceptionInformation x)
			{ //catch内 例外発生後の処理

				WriteErrorLog(x);
			}
			catch (System.Exception y)
			{ //catch内 例外発生後の処理

				// Other exceptions are wrapped with level 9 and a fixed id, so they reach the same
				// log writer.
				ExceptionInformation x = new ExceptionInformation(9, "KM_PictureViewer.SlideShow.App_001", "例外発生", y);

				WriteErrorLog(x);				
			}
		}


		/// <summary>
		/// 起動時にエラー出力するメソッド
		/// </summary>
		/// <param name="ei">例外情報オブジェクト</param>

		private void WriteErrorLog(ExceptionInformation ei)
		{
			using(ExceptionLogWriter elw = new ExceptionLogWriter(ei, ConstantValue.LOG_FILE, true))
			{
				elw.Write();
			}
		}


		/// <summary>
		/// メインウィンドウを表示 </summary>
				
		private void ShowMainWindow()
		{
			MainWindow w = new MainWindow();

			w.Show();
		}


		/// <summary>
		/// スクリーンセーバーの設定ウィンドウを表示
		/// </summary>

		private void ShowOptionDialog()
		{
			MainWindow w = new MainWindow();

			w.ShowDialog();
		}

		/// <summary>
		/// プレビューウィンドウを表示 </summary>

		private void ShowPreview()
		{
			MessageBox.Show("preview");
		}


		/// <summary>
		/// スクリーンセーバーを開始 </summary>
		/// <param name="arg">コマンドライン引数</param>
	
		private void StartScreenSaver(string arg)
		{
			//パス情報の設定（MainWindowと同じ共通アプリケーションデータフォルダ）

			string cad_path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
			ConstantValue.XML_FILE = cad_path + @"\" + ConstantValue.XML_FILE;
			ConstantValue.LOG_FILE = cad_path + @"\" + ConstantValue.LOG_FILE;

			KM_PictureViewer.SlideShow.MainWindow w = new KM_PictureViewer.SlideShow.MainWindow();

			//スクリーンセーバーの初期化 initializeに失敗したら終了

			if (!w.Initialize())
			{
				Shutdown();
				return;
			}

			//全モニターを覆い、子ウィンドウを常に前面表示にする。

			w.SetScreenSaver(ConstantValue.SLIDE_SHOW_ALL_MONITOR);
			w.ShowDialog();
		}

	}
}
