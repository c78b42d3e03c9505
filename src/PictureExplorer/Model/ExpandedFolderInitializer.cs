/*
 * Keeps one process-wide list of folder full paths that should show as expanded in a folder tree,
 * and loads it from and saves it to the XML settings file under
 * option/folder-tree/expanded-folder. GetFolders fills the shared list, but only when that node's
 * "use" attribute is "true". AddFolder and RemoveFolder change the list as folders open and close,
 * and Compare tests whether a path is in it. SaveFolders writes the list back as child nodes.
 * Errors while loading or saving go to the log file, and a failure to write that log is shown in a
 * dialog. FolderComparer orders DirectoryInfo objects by full path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;

using KM_Factory.Exception;
using KM_Factory.Xml;

using KM_PictureViewer.Common;


namespace KM_PictureViewer.PictureExplorer.Model
{
    /// <summary>
    /// 展開すべきフォルダのフルパスのコレクション
    /// </summary>
    public class ExpandedFolderInitializer
    {
        /// <summary>
        /// Static, so every instance shares and changes the same list. It is empty until
        /// GetFolders has read the config file, so the other methods work even when that read
        /// fails or has not run.
        /// </summary>
        static List<string> ExpandedFolders = new List<string>();

        public ExpandedFolderInitializer()
        {
        }

        /// <summary>
        /// Paths are collected in a local list and swapped into the shared list only after the
        /// whole read succeeds, so an exception partway through leaves the earlier contents in
        /// place. A file that opens but has "use" not equal to "true", or has no count, clears the
        /// shared list.
        /// </summary>
        public void GetFolders()
        {
            try
            {
                List<string> expandedFolders = new List<string>();


                using (SeekableXmlParser parser = new SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
                {
                    string use ;
                    
                    if (parser.GetNodeAttributeString("option/folder-tree/expanded-folder", "use", out use) && use == "true")
                    {
                        int count;
                        
                        if (parser.GetNodeAttributeInt("option/folder-tree/expanded-folder", "count" , out count))
                        {
                            for (int i = 0; i < count; i++)
                            {
                                // Child nodes are named by a zero-padded three-digit index, so i =
                                // 7 gives "folder007" and i = 1000 gives "folder1000". SaveFolders
                                // uses the same naming, so the two must change together.
                                string node = "folder" + i.ToString("d3");

                                string path;

                                // A node that is missing or has no path is skipped and the loop
                                // goes on, so a count larger than the stored nodes just yields
                                // fewer paths.
                                if(parser.GetNodeAttributeString("option/folder-tree/expanded-folder/" + node , "path" , out path))
                                {
                                    expandedFolders.Add(path);
                                }
                            }
                        }
                    }
                    
                    ExpandedFolders = expandedFolders;
                }
            }
            catch (ExceptionInformation ex)
            {
                WriteErrorLog(ex);
            }
            catch (Exception ex)
            {
                ExceptionInformation ei =
                        new ExceptionInformation(5, 
                            "ExpandFolderInitializer_001",
                            "Expandすべきフォルダのフルパスのコレクションの取得で例外発生",
                            ex);

                WriteErrorLog(ei);
            }
        }


        /// <summary>
        /// Linear scan with exact, case-sensitive string equality. An empty list returns false.
        /// </summary>
        public bool Compare(string fullPath)
        {
            foreach (string str in ExpandedFolders)
            {
                if (fullPath == str)
                    return true;
            }

            return false;
        }



        /// <summary>
        /// Appends the exception to the log file. If that write throws, the error is shown in a
        /// modal dialog instead of being passed to the caller.
        /// </summary>
        void WriteErrorLog(ExceptionInformation ei)
        {
            try
            {
                using (ExceptionLogWriter writer = new ExceptionLogWriter(
                        ei, ConstantValue.LOG_FILE, true))
                {
                    writer.Write();
                }
            }
            catch (ExceptionInformation ex)
            {
                ExceptionDialog dialog = new ExceptionDialog(ex);

                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionInformation exInfo =
                        new ExceptionInformation(5,
                            "ExpandFolderInitializer_002",
                            "エラーログの書き出しで例外発生",
                            ex);

                ExceptionDialog dialog = 
                        new ExceptionDialog(exInfo);

                dialog.ShowDialog();
            }
        }
        
        /// <summary>
        /// ExpandしたFolderのパスを登録する
        /// </summary>
        /// <param name="expandedFolder">ExpandしたフォルダのFullName</param>
        /// <returns>登録したのち、コレクションの個数</returns>
        public int AddFolder(string expandedFolder)
        {
            // Duplicates are not checked, so adding a path twice stores it twice, and a single
            // RemoveFolder call then removes only one copy.
            ExpandedFolders.Add(expandedFolder);

            return ExpandedFolders.Count;
        }

        public bool RemoveFolder(string closeFolder)
        {
            // Removes only the first equal entry and returns false when the path is absent.
            return ExpandedFolders.Remove(closeFolder);
        }


        /// <summary>
        /// 展開しているフォルダのフルパスをXMLファイルに保存する
        /// </summary>
        public void SaveFolders()
        {
            try
            {



                using (SeekableXmlParser parser = new SeekableXmlParser(ConstantValue.XML_FILE, ConstantValue.LOG_FILE, false))
                {
                    //「Expandするフォルダ情報の保存」が「true」ならば
                    string use;
                    
                    // When "use" is not "true", nothing is written and the file keeps its existing
                    // nodes.
                    if (parser.GetNodeAttributeString("option/folder-tree/expanded-folder", "use", out use) && use == "true")
                    {
                        // 一度、子ノードを削除する。
                        // （チェック状態が変化しているからねぇ・・削除して再度記録するのが間違いないのではないか）
                        if (!parser.RemoveAllChildren("option/folder-tree/expanded-folder"))
                            return;

                        string node;
                        // i is declared outside the loop so it ends as the number of nodes
                        // actually appended. If Append fails at index 5, count is written as 5,
                        // which matches folder000 to folder004, the nodes GetFolders will read
                        // back.
                        int i = 0;

                        for (; i < ExpandedFolders.Count; i++)
                        {
                            node = "folder" + i.ToString("d3");

                            // サブノード（フォルダ情報）を追加し、フォルダのフルパスを属性として記録する。
                            if (!parser.Append("option/folder-tree/expanded-folder", node, "path", ExpandedFolders[i]))
                                break;
                        }

                        parser.SetNodeAttributeInt("option/folder-tree/expanded-folder", "count", i);
                        parser.Save();
                    }
                }
            }
            catch (ExceptionInformation ex)
            {
                WriteErrorLog(ex);
            }
            catch (Exception ex)
            {
                ExceptionInformation ei =
                        new ExceptionInformation(5,
                            "ExpandFolderInitializer_003",
                            "チェックすべきフォルダのフルパスのコレクションの保存で例外発生",
                            ex);

                WriteErrorLog(ei);
            }
        }

    }

    class FolderComparer : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            DirectoryInfo _x = x as DirectoryInfo;
            DirectoryInfo _y = y as DirectoryInfo;

            // Both arguments are expected to be DirectoryInfo. The comparison is culture-sensitive
            // with StringSort, so hyphens and apostrophes sort as symbols before letters and
            // digits.
            return String.Compare(_x.FullName, _y.FullName, CultureInfo.CurrentCulture, CompareOptions.StringSort);
        }
    }
}
