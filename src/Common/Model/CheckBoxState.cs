/*
 * Pairs a folder's full path with its three-way check state; the path is fixed at construction
 * while the state can be changed, which CheckBoxInitializerBase.AddFolder does in place.
 */
using System.Windows.Controls;


namespace KM_PictureViewer.Common.Model
{
	/// <summary>
	/// チェックされているフォルダの名前と、チェックの状態を保持します。
	/// </summary>
	public class CheckBoxState
	{
		#region 内部変数(internal field)
		// 内部変数
		private string fullPath;
		private bool? state;
		#endregion


		#region 内部プロパティ(internal Property)
		/// <summary>
		/// フォルダのフルパスを取得します。
		/// </summary>
		public string FullPath
		{
			get
			{
				return this.fullPath;
			}
		}
		/// <summary>
		/// true is checked, false unchecked, and null a mix of both below this folder, as Compare's
		/// documentation states.
		/// </summary>
		public bool? State
		{
			get
			{
				return this.state;
			}
			set
			{
				this.state = value;
			}
		}
		#endregion


		#region コンストラクタ
		/// <summary>
		/// 指定されたフルパスとチェック状態で、CheckBoxState クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="fullPath">フォルダのフルパス</param>
		/// <param name="state">チェックの状態</param>
		public CheckBoxState(string fullPath, bool? state)
		{
			// 内部変数
			this.fullPath = fullPath;
			this.state = state;
		}
		#endregion
	}
}
