/*
 * Gathers the application's shared constants: picture file extensions, folder-type codes, the
 * string forms of check box states and sub-folder search flags, slide show mode codes, rotation
 * angles and the names of the config and log files. Most are const, but XML_FILE, LOG_WRITE,
 * LOG_FILE and LOG_APPEND are plain static fields, so code can change them at run time and every
 * later reader sees the new value.
 */
using System.Windows;


namespace KM_PictureViewer.Common
{
	/// <summary>
	/// 定数値クラスです。
	/// </summary>
	public sealed class ConstantValue
	{
		/// <summary>
		/// Each member's value is the number of that choice, e.g. TimeIndex4 is 30; the member name
		/// only gives its position in the list.
		/// </summary>
		public enum DISPLAY_TIME { TimeIndex0 = 5, TimeIndex1 = 10, TimeIndex2 = 15,TimeIndex3 = 20,TimeIndex4 = 30,TimeIndex5 = 60,TimeIndex6 = 999 };

		// クラス定数
		public const string EXTENSION_JPG = ".jpg";
		public const string EXTENSION_JPEG = ".jpeg";
		public const string EXTENSION_BMP = ".bmp";
		public const string EXTENSION_GIF = ".gif";
		public const string EXTENSION_TIFF = ".tiff";
		public const string EXTENSION_PNG = ".png";

		#region 文字列 定数
		public const string DESKTOP = "Desktop";
		public const string COMPUTER = "Computer";
		#endregion

		#region フォルダタイプ 定数
		public const int FOLDER_TYPE_DESKTOP = 1;				// デスクトップ
		public const int FOLDER_TYPE_PHYSICAL_DESKTOP = 2;		// デスクトップ下の物理デスクトップ
		public const int FOLDER_TYPE_LOGIN_USER_FOLDER = 3;		// ログインユーザーフォルダ
		public const int FOLDER_TYPE_PUBLIC_USER_FOLDER = 4;	// パブリックユーザーフォルダ
		public const int FOLDER_TYPE_COMPUTER = 5;				// コンピュータ
		public const int FOLDER_TYPE_LOGICAL_DRIVE = 6;			// 論理ドライブ
		public const int FOLDER_TYPE_NORMAL = 7;				// 通常フォルダ
		public const int FOLDER_TYPE_CD = 8;					// CD/DVD ドライブ
		#endregion

		#region チェックボックスのチェック状態 定数
		/// <summary>
		/// CheckBoxInitializerBase writes these three strings to the config for the true, false and
		/// null states; when reading back it maps any string other than "true" or "false" to null.
		/// </summary>
		public const string CHECK_BOX_STATE_TRUE = "true";
		public const string CHECK_BOX_STATE_NULL = "null";
		public const string CHECK_BOX_STATE_FALSE = "false";
		#endregion

		#region スプラッシュウィンドウ立ち上げ時の引数値 定数
		public const string SPLASH_WINDOW_ARGUMENT = "StartByKM_PictureViewer.MainWindowViewModel";
		#endregion

		#region サブフォルダ探索値 定数
		public const string SEARCH_SUB_FOLDER = "true";
		public const string SEARCH_SUB_FOLDER_NOT = "false";
		#endregion

		#region 角度 定数
		public static readonly int[] ANGLE = new int[] { 5, 10, 15, 20, 30, 45, 60, 90, 180 };
		#endregion

		#region コンフィグファイル 定数
		public static string XML_FILE = "KM_PictureViewer.config.xml";
		#endregion

		#region スライドショー処理方法識別 定数
		public const string SLIDE_SHOW_FLOW = "1";
		public const string SLIDE_SHOW_PAN = "2";
		public const string SLIDE_SHOW_ZOOM = "3";
		public const string SLIDE_SHOW_SLIDE = "4";
		public const string SLIDE_SHOW_RANDOM = "5";
		#endregion

		#region スライドショー画面モード 定数
		public const string SLIDE_SHOW_NORMAL = "Normal";
		public const string SLIDE_SHOW_MAX = "Max";
		public const string SLIDE_SHOW_ALL_MONITOR = "AllMonitar";
		#endregion

		#region ログ情報 定数
		/// <summary>
		/// PictureSearcher and PictureGetter pass LOG_APPEND to their log writers, whereas
		/// CheckBoxInitializerBase passes true in its place.
		/// </summary>
		public static bool LOG_WRITE = true;
		public static string LOG_FILE = "KM_PictureViewer.log";
		public static bool LOG_APPEND = false;
		#endregion
		}
}
