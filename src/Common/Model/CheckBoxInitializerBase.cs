/*
 * Keeps the check state of folder tree entries in one static list shared by every instance, and
 * loads it from and saves it to the config file. GetFolders reads entries folder000, folder001 and
 * so on under option/folder-tree/is-checked-folder, up to the stored count, only when that node's
 * use attribute is "true". AddFolder, RemoveFolder and Clear edit the list as the tree changes,
 * Compare answers a path's state, and SaveFolders rewrites the config entries from the list.
 * Failures while reading or saving are caught and written to the log file instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using KM_Factory.Xml;
using KM_Factory.Exception;
using KM_Factory.Util;


namespace KM_PictureViewer.Common.Model
{
	public class CheckBoxInitializerBase
	{
		#region クラス変数(static fields)
		/// <summary>
		/// Empty until GetFolders has read the config file, so Clear, Compare, AddFolder,
		/// RemoveFolder and SaveFolders work even when that read fails or has not run.
		/// </summary>
		static private List<CheckBoxState> checkedFolders = new List<CheckBoxState>();

		#endregion


		#region クラスプロパティ(static Property)
		/// <summary>
		/// チェックされているか否かを表すデータのコレクションを返す
		/// </summary>
		public List<CheckBoxState> CheckedFolders
		{
			get
			{
				// Returns the shared list itself, not a copy, so changes a caller makes show up in
				// every instance.
				return checkedFolders;
			}
		}
		#endregion


		#region パブリックメソッド(public Method)
		/// <summary>
		/// チェックされているフォルダのフルパスのコレクションをコンフィグから取得します。
		/// </summary>
		public void GetFolders()
		{
			try
			{
				using (SeekableXmlParser sxp = new SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
				{
					// Builds into a local list and swaps it in at the end, so a read that throws
					// leaves the previous shared list untouched.
					List<CheckBoxState> checkedFolders = new List<CheckBoxState>();

					// チェックされているフォルダの保持データ使用の有無
					string useCheckedFolders;
					// When use is missing or not "true", nothing is read and the shared list is
					// replaced with an empty one.
					if ((sxp.GetNodeAttributeString("option/folder-tree/is-checked-folder", "use", out useCheckedFolders)) && (useCheckedFolders == "true"))
					{
						int count;
						bool? b = false;
						if (sxp.GetNodeAttributeInt("option/folder-tree/is-checked-folder", "count", out count))
						{
						
							// チェックされているフォルダ を チェックされているフォルダのリスト に追加し、チェックボックスの状態をセットする
							for (int i = 0; i < count; i++)
							{
								// Entry names are zero-padded to three digits, e.g. i = 7 gives
								// folder007, matching what SaveFolders writes.
								string fNo = "folder" + i.ToString("d3");

								string fullPath;
								string state;
								// An entry that lacks its path or state is skipped.
								if ((sxp.GetNodeAttributeString("option/folder-tree/is-checked-folder/" + fNo, "path", out fullPath)) && (sxp.GetNodeAttributeString("option/folder-tree/is-checked-folder/" + fNo, "state", out state)))
								{

									#region チェックボックスの状態に対応
									// A stored state of "null", or any other unknown text, becomes
									// null.
									switch (state)
									{
										case ConstantValue.CHECK_BOX_STATE_TRUE:
											b = true;
											break;

										case ConstantValue.CHECK_BOX_STATE_FALSE:
											b = false;
											break;

										default :
											b = null;
											break;
									}
									#endregion

									checkedFolders.Add(new CheckBoxState(fullPath, b));
								}
							}
						}
					}
					CheckBoxInitializerBase.checkedFolders = checkedFolders;
				}
			}
			catch (ExceptionInformation ei)
			{
				WriteErrorLog(ei);
			}
			catch (Exception e)
			{
				// Any other exception is wrapped with code CheckBoxInitializer_001 so both catch
				// paths log through the same writer.
				ExceptionInformation ei = new ExceptionInformation(5, "CheckBoxInitializer_001", "チェックすべきフォルダのフルパスのコレクションの取得で例外発生", e);
				WriteErrorLog(ei);
			}
		}
		/// <summary>
		/// チェックすべきフォルダのフルパスのリストをクリアします。
		/// </summary>
		/// <returns>
		/// なし
		/// </returns>
		public void Clear()
		{
			CheckBoxInitializerBase.checkedFolders.Clear();
		}
		/// <summary>
		/// チェックすべきフォルダのフルパスのリストと、指定されたフルパスを比較し、そのフォルダがチェックされているかどうかを判断します。
		/// </summary>
		/// <param name="fullPath">チェックされているかどうか判断するフォルダのフルパス</param>
		/// <returns>
		/// チェックの状態を示す値を返します。
		/// true	：チェックされている
		/// false	：チェックされていない
		/// null	：下位層で、チェックされているフォルダ、チェックされていないフォルダが存在する
		/// </returns>
		public bool? Compare(string fullPath)
		{
			// Linear search on exact, case-sensitive path text; a path not in the list counts as
			// unchecked and gives false.
			foreach (CheckBoxState cbs in checkedFolders)
			{
				if (fullPath == cbs.FullPath)
					return cbs.State;
			}
			return false;
		}
		#endregion


		private void WriteErrorLog(ExceptionInformation ei)
		{
			// Passes true instead of ConstantValue.LOG_APPEND, unlike the log writers in
			// PictureSearcher and PictureGetter.
			using (ExceptionLogWriter elw = new ExceptionLogWriter(ei, ConstantValue.LOG_FILE, true))
			{
				elw.Write();
			}
		}


		#region コンストラクタ/デストラクタ
		public CheckBoxInitializerBase()
		{

		}
		#endregion

		/// <summary>
		/// ツリーに追加したチェックされている、チェックされないフォルダを、チェックされているフォルダのリストに追加します。
		/// </summary>
		/// <param name="checkedFolder">フォルダのフルパス</param>
		/// <param name="state">チェックの状態(true：チェックされてる、false:チェックされてない)</param>
		/// <returns>
		/// チェックされているフォルダのリストのアイテム数
		/// </returns>
		public int AddFolder(string checkedFolder, bool? state)
		{
			// A path already present has its state overwritten instead of gaining a second entry,
			// so each path appears at most once.
			for (int i = 0; i < checkedFolders.Count; i++)
			{
				if (checkedFolders[i].FullPath == checkedFolder)
				{
					checkedFolders[i].State = state;
					return checkedFolders.Count;
				}
			}
			checkedFolders.Add(new CheckBoxState(checkedFolder, state));
			return checkedFolders.Count;
		}
		public bool RemoveFolder(string checkedFolder)
		{
			for (int i = 0; i < checkedFolders.Count; i++)
			{
				// Matches the exact path, as AddFolder and Compare do, and removes only that entry.
				if (checkedFolders[i].FullPath == checkedFolder)
				{
					checkedFolders.RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// チェックされているフォルダのフルパスのコレクションをコンフィグに保存します。
		/// </summary>
		public void SaveFolders()
		{
			try
			{
				using (SeekableXmlParser sxp = new SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
				{
					// チェックされているフォルダの保持データ使用の有無
					string useCheckedFolders;
				
					// When use is not "true" nothing is saved, and if clearing the old children
					// fails the method also returns without writing.
					if ((sxp.GetNodeAttributeString("option/folder-tree/is-checked-folder", "use", out useCheckedFolders)) && (useCheckedFolders == "true"))
					{
						// チェックされているフォルダのデータ全て削除
						if (!sxp.RemoveAllChildren("option/folder-tree/is-checked-folder"))
							return;
					
						// チェックされている フォルダのデータ数分保存
						string fNo;

						// 保存内容
						string[] keys = new string[] { "path", "state" };
						string[] values = new string[2];

						int i = 0;
						// i is declared outside the loop so that after a failed Append it holds
						// the number of entries actually written.
						for (; i < checkedFolders.Count; i++)
						{
							fNo = "folder" + i.ToString("d3");
							values[0] = checkedFolders[i].FullPath;
							switch (checkedFolders[i].State)
							{
								case true :
									values[1] = ConstantValue.CHECK_BOX_STATE_TRUE;
									break;
								case false :
									values[1] = ConstantValue.CHECK_BOX_STATE_FALSE;
									break;
								case null:
									values[1] = ConstantValue.CHECK_BOX_STATE_NULL;
									break;
							}
							// Stopping at the first failed append keeps the numbering gapless, so
							// the count saved after the loop matches folder000 up to the last
							// written entry; e.g. a failure at i = 4 saves count 4.
							if (!sxp.Append("option/folder-tree/is-checked-folder", fNo, keys, values))
								break;
						}
					
						// チェックされているフォルダの件数保存
						sxp.SetNodeAttributeInt("option/folder-tree/is-checked-folder", "count", i);
						// コンフィグファイル 保存
						sxp.Save();
					}
				}
			}
			catch (ExceptionInformation ei)
			{
				WriteErrorLog(ei);
			}
			catch (Exception e)
			{
				ExceptionInformation ei = new ExceptionInformation(5, "CheckBoxInitializer_003", "チェックすべきフォルダのフルパスのコレクションの保存で例外発生", e);
				WriteErrorLog(ei);
			}
		}
	}
}
